namespace Lorvolin.Bus.AdminConsole.AcDocument
{
    /// <summary>
    /// 設定値の格納(NX400 v2.1)
    /// </summary>
    public class RecPropertiesNx4V21x : RecProperties
    {
    }

    /// <summary>
    /// 設定値の格納(NX400 v2.2)
    /// </summary>
    public class RecPropertiesNx4V22x : RecProperties
    {
    }

    /// <summary>
    /// 設定値の格納(NX400 v2.3)
    /// </summary>
    public class RecPropertiesNx4V23x : RecProperties
    {
        /// <summary>ユーザーのカメラ区分モード</summary>
        public const int SECT_USER_SETUP_VISION_CAM_PAR_MODE = 1008;
        /// <summary>カメラ区分 表示・制御(0：表示・制御、1：表示のみ、2：なし)</summary>
        public const int SECT_CAM_PARTITION_CAM_DISP = 1009;
        /// <summary>管理者のカメラ区分モード</summary>
        public const int SECT_USER_SETUP_ADMIN_CAM_PAR_MODE = 1010;
        /// <summary>カメラ区分 1 件の大きさ</summary>
        public const int CAM_REG_USER_SIZE = 4;
        /// <summary>顔検知高画質(v2.4)</summary>
        public const int FACE_ALM_HIGHQUALITY = 1014;
    }

    /// <summary>
    /// 設定値の格納(NX400 v2.4)
    /// </summary>
    public class RecPropertiesNx4V24x : RecProperties
    {
        /// <summary>緊急音声動作</summary>
        public const int EMG_AUDIO_BEHAVIOR = 1012;
        /// <summary>メインモニタ全画面表示</summary>
        public const int NO_FITMODE_FULLSCRN_MAIN_MONI_DISPLAY = 1013;
    }

    /// <summary>
    /// 設定値の格納(NX400 v3.0)
    /// </summary>
    public class RecPropertiesNx4V30x : RecProperties
    {
        /// <summary>SNMPv3 有効</summary>
        public const int SNMPV3_ENABLE = 1016;
        /// <summary>ユーザーごとの SNMPv3</summary>
        public const int SECT_EV_SURV_SNMPV3_LIST = 1017;
        /// <summary>ユーザー数</summary>
        public const int EV_SURV_SNMPV3_USRLIST_COUNT = 192;
        /// <summary>最初のユーザーの SNMPv3 の位置</summary>
        public const int POS_EV_SURV_SNMPV3_USRLIST_START = 422;
        /// <summary>ユーザー 1 件の大きさ</summary>
        public const int EV_SURV_USRLIST_SIZE = 376;
    }

    /// <summary>
    /// 設定値の格納(NX400 v3.1)
    /// </summary>
    public class RecPropertiesNx4V31x : RecProperties
    {
        /// <summary>SNMPv3 セキュリティレベル</summary>
        public const int SNMPV3_SEC_LEVEL = 1018;
        /// <summary>SNMPv3 認証方式</summary>
        public const int SNMPV3_SEC_AUTH = 1019;
        /// <summary>SNMPv3 暗号方式</summary>
        public const int SNMPV3_SEC_ENCRYPT = 1020;
        /// <summary>SNMPv3 ユーザー名</summary>
        public const int SNMPV3_USER_NAME = 1021;
        /// <summary>SNMPv3 パスワード</summary>
        public const int SNMPV3_USER_PSSWORD = 1022;
    }

    /// <summary>
    /// 設定値の格納(NX400 v4.0)
    /// </summary>
    public class RecPropertiesNx4V40x : RecProperties
    {
    }

    /// <summary>
    /// 設定値の格納(NX400 v4.1)
    /// </summary>
    public class RecPropertiesNx4V41x : RecProperties
    {
    }

    /// <summary>
    /// 設定値の格納(NX400 v4.2)
    /// </summary>
    public class RecPropertiesNx4V42x : RecProperties
    {
    }

    /// <summary>
    /// 設定値の格納(NX400 v4.3)
    /// </summary>
    public class RecPropertiesNx4V43x : RecProperties
    {
    }
}
