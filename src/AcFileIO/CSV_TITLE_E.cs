namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// CSV レコードのタイトル番号(NX300 v2.0～v2.3)
    /// </summary>
    public enum CSV_TITLE_E
    {
        /// <summary>接続先カメラ</summary>
        E_CSV_NW_CAM = 6010012,
        /// <summary>静的ルート</summary>
        E_CSV_STATIC_ROOT = 6010015,
        /// <summary>ユーザ設定</summary>
        E_CSV_USER_SETUP = 6010016,
        /// <summary>HDD ビューア</summary>
        E_CSV_HDDVIEWER = 6010017,
    }

    /// <summary>
    /// CSV レコードの項目番号(NX300 v2.0～v2.3)
    /// </summary>
    public enum CSV_ITEM_E
    {
        /// <summary>HDD ビューア</summary>
        E_CSV_HDDVIEWER_ITE = 6080001,
        /// <summary>HDD ビューア 動体検知モード</summary>
        E_CSV_HDDVIEWER_ACTDETMON_MODE = 6080203,
        /// <summary>HDD ビューア 添付ファイルのパスワード</summary>
        E_CSV_HDDVIEWER_ATT_PASSWORD = 6030015,
        /// <summary>接続先カメラ設定</summary>
        E_CSV_NW_CAM_NWCAMSET = 6030000,
        /// <summary>接続先カメラの HTTP 認証</summary>
        E_CSV_NW_CAM_HTTP_AUTH = 6000184,
        /// <summary>静的ルート</summary>
        E_CSV_STATIC_ROOT_ROOT = 6060106,
        /// <summary>静的ルートの IP アドレス</summary>
        E_CSV_STATIC_ROOT_IPADR = 6060012,
        /// <summary>静的ルートのネットマスク</summary>
        E_CSV_STATIC_ROOT_NETMASK = 6060013,
        /// <summary>静的ルートのゲートウェイ</summary>
        E_CSV_STATIC_ROOT_GATEWAY = 6060014,
        /// <summary>ユーザ追加</summary>
        E_CSV_USER_SETUP_ADDUSR = 6070001,
        /// <summary>管理者追加</summary>
        E_CSV_USER_SETUP_ADDADM = 6070002,
        /// <summary>カメラパーティション</summary>
        E_CSV_USER_SETUP_CAM_PARTITION = 6070121,
        /// <summary>ビューアモニタのカメラパーティション</summary>
        E_CSV_USER_SETUP_VIEWMON_CAM_PART = 6070123,
        /// <summary>映像表示</summary>
        E_CSV_USER_SETUP_CAM_DISP = 6070126,
        /// <summary>カメラ操作</summary>
        E_CSV_USER_SETUP_CAM_CTRL = 6060078,
    }
}
