namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// CSVレコードのタグ(項目、カテゴリ、シート)(NX400 v2.3～v3.1)
    /// </summary>
    public static class AcCsvTag
    {
        // v2.3 カメラ区分
        /// <summary>項目: ビジョン権限 カメラ区分</summary>
        public const int ITEM_SETTING1_SETUP_VISON_AUTH_CAM_PARTITION_CAM_PAR = 6010016;
        /// <summary>カテゴリ: カメラ設定</summary>
        public const int CAT_SETTING1_CAMERA_SETUP = 6070001;
        /// <summary>シート: ユーザー権限 カメラ区分</summary>
        public const int SHEET_CAM_USERAD_AUTH_CAM_PARTITION_CAM_PAR = 6070121;
        /// <summary>項目: カメラ区分設定</summary>
        public const int ITEM_SETTING1_CURRENT_CAM_PARTITION_CAM_SETTING = 6070121;
        /// <summary>カテゴリ: 設定1</summary>
        public const int CAT_SETTING1_SETTING1 = 6070123;
        /// <summary>シート: カメラ表示</summary>
        public const int SHEET_CAM_AUTH_CAMERA_DISPLAY_CONTROL = 6070126;
        /// <summary>シート: カメラ制御</summary>
        public const int SHEET_CAM_AUTH_CAM_CONTROL = 6060078;

        // v2.4 緊急音声、全画面表示、顔検知画質
        /// <summary>項目: 緊急音声動作</summary>
        public const int ITEM_SETTING1_SETUP_APP_EMG_AUDIO_BEHAVIOR = 6040001;
        /// <summary>カテゴリ: 動作設定</summary>
        public const int CAT_SETTING1_OPERATION_SETUP = 6050002;
        /// <summary>シート: 緊急音声動作</summary>
        public const int SHEET_EMG_EMGAUDIO_BEHAVIOR = 6040383;
        /// <summary>項目: 表示</summary>
        public const int ITEM_SETTING1_SETUP_VISUAL = 6010014;
        /// <summary>カテゴリ: 事前設定</summary>
        public const int CAT_SETTING1_PRE_SETUP = 6050000;
        /// <summary>シート: メインモニタ全画面表示</summary>
        public const int SHEET_TVOUT_NOFITMOUD_FULLSCRN_MAIN_MONI_DISPLAY = 6050088;
        /// <summary>項目: 顔検知画質</summary>
        public const int ITEM_SETTING1_SETUP_FACE_QUALITY = 6010019;
        /// <summary>カテゴリ: 録画イベント設定</summary>
        public const int CAT_SETTING1_REC_EVENT_SETUP = 6040169;
        /// <summary>シート: 顔検知高画質</summary>
        public const int SHEET_FACEALM_HIGHQUALITY = 6040387;

        // v3.0 SNMPv3 有効
        /// <summary>項目: ネットワークカメラ共通 SNMPv3 有効</summary>
        public const int ITEM_ADMIN_CONSOLE_SETUP_NET_CAMERA_COMMON_SETTING_SNMPV3_ENABLE = 6010012;
        /// <summary>シート: ネットワークカメラ共通 SNMPv3 有効</summary>
        public const int SHEET_NET_CAMERA_COM_SNMPV3_ENABLE = 6030239;

        // v3.1 SNMPv3 セキュリティレベル
        /// <summary>項目: SNMP セキュリティレベル</summary>
        public const int ITEM_ADMIN_CONSOLE_SETUP_NET_SNMP_SECLEVEL = 6010015;
        /// <summary>項目: SNMP 認証方式</summary>
        public const int ITEM_ADMIN_CONSOLE_SETUP_NET_SNMP_SECLEVEL_AUTH_TYPE = 6010015;
        /// <summary>項目: SNMP 暗号方式</summary>
        public const int ITEM_ADMIN_CONSOLE_SETUP_NET_SNMP_SECLEVEL_ENCRYPT_TYPE = 6010015;
        /// <summary>項目: SNMP ユーザー名</summary>
        public const int ITEM_ADMIN_CONSOLE_SETUP_NET_SNMP_SECLEVEL_ENCRYPT_USER_NAME = 6010015;
        /// <summary>項目: SNMP パスワード</summary>
        public const int ITEM_ADMIN_CONSOLE_SETUP_NET_SNMP_SECLEVEL_ENCRYPT_PASSWORD = 6010015;
        /// <summary>カテゴリ: ネットワーク設定</summary>
        public const int CAT_ADMIN_CONSOLE_SETUP_NETWORK_SETUP = 6060047;
        /// <summary>シート: SNMPv3 セキュリティレベル</summary>
        public const int SHEET_NET_ADMINSNMP_SNMPV3_SECLEVEL = 6060110;
        /// <summary>シート: SNMPv3 認証方式</summary>
        public const int SHEET_NET_ADMINSNMP_SNMPV3_SECLEVEL_AUTH = 6060117;
        /// <summary>シート: SNMPv3 暗号方式</summary>
        public const int SHEET_NET_ADMINSNMP_SNMPV3_SECLEVEL_ENCRYPT = 6060120;
        /// <summary>シート: SNMPv3 ユーザー名</summary>
        public const int SHEET_ADMIN_SNMP_SNMPV3_SECLEVEL_ENCRYPT_USER = 6000254;
        /// <summary>シート: SNMPv3 パスワード</summary>
        public const int SHEET_ADMIN_SNMP_SNMPV3_SECLEVEL_ENCRYPT_PASSWORD = 6000255;
    }
}
