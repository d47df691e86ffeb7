namespace Lorvolin.Csv
{
    /// <summary>
    /// NX200 のソフトバージョン(新しいほど小さい)
    /// </summary>
    public enum nSoftwareVersionNX
    {
        /// <summary>v3.0</summary>
        Default_V30n = 65264,
        /// <summary>v3.1</summary>
        Default_V31n = 65263,
        /// <summary>v4.0</summary>
        Default_V40n = 65262,
        /// <summary>v4.1</summary>
        Default_V41n = 65261,
    }

    /// <summary>
    /// NX200 v3.0 で追加したキー
    /// </summary>
    public enum ePropListNx20v30x
    {
        /// <summary>プライバシー出力</summary>
        ExportPrivacy = 1016,
        /// <summary>ストリーム 2 無効</summary>
        St2Disable = 1017,
    }

    /// <summary>
    /// NX200 v3.1 で追加したキー
    /// </summary>
    public enum ePropListNx20v31x
    {
        /// <summary>SNMP ユーザー名</summary>
        SnmpUserName = 1018,
        /// <summary>SNMP 認証方式</summary>
        SnmpAuthType = 1019,
        /// <summary>SNMP 暗号方式</summary>
        SnmpEncType = 1020,
        /// <summary>SNMP パスワード</summary>
        SnmpPassWord = 1021,
        /// <summary>SNMP 暗号パスワード</summary>
        SnmpEncPassWord = 1022,
    }

    /// <summary>
    /// NX200 v4.0 で追加したキー
    /// </summary>
    public enum ePropListNx20v40x
    {
        /// <summary>プライバシー録画カメラ</summary>
        PrivacyRecCam = 1023,
        /// <summary>プライバシーペア CH</summary>
        PrivacyPairCH = 1024,
        /// <summary>表示カメラ</summary>
        ViewCam = 1025,
        /// <summary>アラーム名称</summary>
        szName = 1026,
        /// <summary>アラームメッセージ ID</summary>
        wMsgId = 1027,
    }

    /// <summary>
    /// NX200 v4.1 で追加したキー
    /// </summary>
    public enum ePropListNx20v41x
    {
        /// <summary>PoE 供給異常検知</summary>
        PoeSupErrDetect = 1028,
        /// <summary>GPIO 拡張</summary>
        GpioExt = 1029,
    }
}
