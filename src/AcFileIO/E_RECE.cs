namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// NX300 設定キー(v2.0～v2.3 で追加された項目)
    /// </summary>
    public enum E_RECE
    {
        /// <summary>動体検知モード</summary>
        M_REC_ACTDETMON_MODE = 1001,
        /// <summary>添付ファイル設定のパスワード</summary>
        M_REC_ATT_LODING_PASSWORD = 1002,
        /// <summary>接続先カメラの HTTP 認証</summary>
        M_REC_NW_CAM_AUTH = 1003,
        /// <summary>静的ルートの選択</summary>
        M_REC_STATIC_ROUTER_SEL = 1004,
        /// <summary>静的ルートの IP アドレス</summary>
        M_REC_STATIC_ROUTER_IPADR = 1005,
        /// <summary>静的ルートのネットマスク</summary>
        M_REC_STATIC_ROUTER_NETMASK = 1006,
        /// <summary>静的ルートのゲートウェイ</summary>
        M_REC_STATIC_ROUTER_GATEWAY = 1007,
        /// <summary>ユーザ初期選択画面</summary>
        M_REC_DISP_INIT_PAGE_USR = 1008,
        /// <summary>カメラ操作権限＆映像表示</summary>
        M_REC_DISP_CTRL_AUTHORITY = 1009,
        /// <summary>管理者のカメラパラメータ設定モード</summary>
        M_REC_CAMPARAM_SETMODE_ADMIN = 1010,
    }

    /// <summary>
    /// NX300 設定キー(v4.1 FTP 設定)
    /// </summary>
    public enum sFtpCfg
    {
        /// <summary>PoE 給電異常検知</summary>
        bPoeSupErrDetect = 1028,
    }

    /// <summary>
    /// NX300 設定キー(v4.1 PC 通信 TLS)
    /// </summary>
    public enum sSecPcTls
    {
        /// <summary>TLS バージョン</summary>
        bVersion = 1029,
    }

    /// <summary>
    /// NX300 設定キー(v4.2 SNMP)
    /// </summary>
    public enum sNwSnmp
    {
        /// <summary>同一サブネットのみ</summary>
        bSubNetOnly = 1030,
    }

    /// <summary>
    /// NX300 設定キー(v4.3 イベント録画)
    /// </summary>
    public enum sEveRec
    {
        /// <summary>イベント録画延長</summary>
        bEveRecExtend = 1031,
    }
}
