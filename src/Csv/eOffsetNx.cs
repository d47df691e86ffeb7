namespace Lorvolin.Csv
{
    /// <summary>
    /// NX200 セットアップファイルのオフセットとサイズ(バイト)
    /// </summary>
    public enum eOffsetNx
    {
        /// <summary>ファイルバージョン</summary>
        OFS_wFileVersion = 4,
        /// <summary>カメラ拡張設定(192 件、1 件 376 バイト)</summary>
        OFS_bCameraComExt = 422,
        /// <summary>表示カメラ</summary>
        OFS_ViewCam = 76626,
        /// <summary>PoE 供給異常検知</summary>
        OFS_PoeSupErrDetect = 119405,
        /// <summary>チェックサム</summary>
        OFS_SUM = 119448,
        /// <summary>プライバシー出力</summary>
        OFS_bExportPrivacy = 125336,
        /// <summary>追加データチェックサム(v3.0)</summary>
        OFS_AddDataSum80 = 125344,
        /// <summary>SNMP ユーザー名</summary>
        OFS_bSnmpUserName = 125348,
        /// <summary>SNMP 認証方式</summary>
        OFS_bSnmpAuthType = 125349,
        /// <summary>SNMP 暗号方式</summary>
        OFS_bSnmpEncType = 125350,
        /// <summary>SNMP パスワード</summary>
        OFS_szSnmpPassWord = 125356,
        /// <summary>SNMP パスワードのサイズ</summary>
        SIZ_D_szSnmpPassWord = 33,
        /// <summary>SNMP 暗号パスワード</summary>
        OFS_szSnmpEncPassWord = 125392,
        /// <summary>SNMP 暗号パスワードのサイズ</summary>
        SIZ_D_szSnmpEncPassWord = 33,
        /// <summary>追加データチェックサム(v3.1)</summary>
        OFS_AddDataSum_27 = 125428,
        /// <summary>外部モニター保存カメラ(8 件、1 件 56 バイト)</summary>
        OFS_SaveExtMonitorCam = 125432,
        /// <summary>追加データチェックサム(v4.0)</summary>
        OFS_AddDataSum448 = 125880,
        /// <summary>GPIO 拡張(8 バイト)</summary>
        OFS_GpioExt = 125884,
        /// <summary>追加データチェックサム(v4.1)</summary>
        OFS_AddDataSum8 = 125892,
    }

    /// <summary>
    /// NX200 v3.0 のカメラ拡張設定内オフセット
    /// </summary>
    public enum eOffsetNxV30x
    {
        /// <summary>ストリーム 2 無効</summary>
        OFS_bSt2Disable = 0,
        /// <summary>カメラ 1 件のサイズ</summary>
        SIZ_CHANNEL_EXT = 376,
    }

    /// <summary>
    /// NX200 v4.0 のカメラ拡張設定、アラーム内オフセット
    /// </summary>
    public enum eOffsetNxV40x
    {
        /// <summary>プライバシー録画カメラ</summary>
        OFS_bPrivacyRecCam = 1,
        /// <summary>プライバシーペア CH</summary>
        OFS_bOpPrivacyPairCH = 35,
        /// <summary>カメラ 1 件のサイズ</summary>
        SIZ_CHANNEL_EXT = 376,
        /// <summary>アラーム内のメッセージ ID のオフセット(名称は先頭から)</summary>
        OFS_wMsgId = 52,
        /// <summary>名称のサイズ</summary>
        SIZ_szName = 49,
        /// <summary>アラーム 1 件のサイズ</summary>
        SIZ_ALARM = 56,
    }

    /// <summary>
    /// NX200 のファイルサイズ
    /// </summary>
    public enum eFileSizeNx
    {
        /// <summary>v3.0</summary>
        FILESIZE_SETNWSAVEBIN_43 = 125348,
        /// <summary>v3.1</summary>
        FILESIZE_SETNWSAVEBIN_44 = 125432,
        /// <summary>v4.0</summary>
        FILESIZE_SETNWSAVEBIN_45 = 125884,
        /// <summary>v4.1</summary>
        FILESIZE_SETNWSAVEBIN_46 = 125896,
    }
}
