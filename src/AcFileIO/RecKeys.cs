/*
 * Gives fixed integer keys to setting items, one named constant per item, so other code can refer
 * to a setting by name instead of by number. The values are unique and rise with declaration order
 * from 766 to 842, with one value skipped, while EDIT_FILE_MODEL_SELECT stands apart at 280.
 */
namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// NV300/NV250 v1.1 以降の設定キー(値は NV300 v1.2/v1.4 が同じ項目に使うキー。v1.1 の 4 項目は他の NV キーと重ならない値)
    /// </summary>
    public static class RecKeys
    {
        /// <summary>
        /// Any code that stores or looks settings up by number depends on these exact values, so
        /// renumbering one constant points that code at a different setting.
        /// </summary>
        public const int EDIT_FILE_MODEL_SELECT = 280;
        public const int EDIT_FILE_NET_CTRL_TYPE = 766;
        /// <summary>
        /// Seven consecutive keys, 767 to 773, numbered in the same order as their values, so
        /// EDIT_FILE_NODE_MAC_1 + n - 1 gives the n-th one.
        /// </summary>
        public const int EDIT_FILE_NODE_MAC_1 = 767;
        public const int EDIT_FILE_NODE_MAC_2 = 768;
        public const int EDIT_FILE_NODE_MAC_3 = 769;
        public const int EDIT_FILE_NODE_MAC_4 = 770;
        public const int EDIT_FILE_NODE_MAC_5 = 771;
        public const int EDIT_FILE_NODE_MAC_6 = 772;
        public const int EDIT_FILE_NODE_MAC_7 = 773;
        public const int EDIT_FILE_CAM_ID = 774;
        public const int EDIT_FILE_CAM_SETTING_1 = 775;
        public const int EDIT_FILE_CAM_SETTING_2 = 776;
        /// <summary>
        /// Fourteen consecutive keys, 777 to 790: EDIT_FILE_CAM_MAC_1 + n - 1 gives the n-th, for
        /// example n = 14 gives 790.
        /// </summary>
        public const int EDIT_FILE_CAM_MAC_1 = 777;
        public const int EDIT_FILE_CAM_MAC_2 = 778;
        public const int EDIT_FILE_CAM_MAC_3 = 779;
        public const int EDIT_FILE_CAM_MAC_4 = 780;
        public const int EDIT_FILE_CAM_MAC_5 = 781;
        public const int EDIT_FILE_CAM_MAC_6 = 782;
        public const int EDIT_FILE_CAM_MAC_7 = 783;
        public const int EDIT_FILE_CAM_MAC_8 = 784;
        public const int EDIT_FILE_CAM_MAC_9 = 785;
        public const int EDIT_FILE_CAM_MAC_10 = 786;
        public const int EDIT_FILE_CAM_MAC_11 = 787;
        public const int EDIT_FILE_CAM_MAC_12 = 788;
        public const int EDIT_FILE_CAM_MAC_13 = 789;
        public const int EDIT_FILE_CAM_MAC_14 = 790;
        public const int EDIT_FILE_MTU_SIZE_SETUP_SETTING = 791;
        public const int EDIT_FILE_MTU_SIZE_CAMERA_SETTING = 792;
        public const int EDIT_FILE_SEARCH_IP_PORT = 793;
        /// <summary>
        /// Six consecutive keys, 794 to 799, directly after the port key at 793.
        /// </summary>
        public const int EDIT_FILE_SEARCH_IP_1 = 794;
        public const int EDIT_FILE_SEARCH_IP_2 = 795;
        public const int EDIT_FILE_SEARCH_IP_3 = 796;
        public const int EDIT_FILE_SEARCH_IP_4 = 797;
        public const int EDIT_FILE_SEARCH_IP_5 = 798;
        public const int EDIT_FILE_SEARCH_IP_6 = 799;
        /// <summary>
        /// The NSU group is eight setting keys (800 to 807) followed by enable flag, type, item
        /// flag and item value (808 to 811). The CMU, CONF and TAKEOVER groups below end with the
        /// same four-key tail after three setting keys each.
        /// </summary>
        public const int EDIT_FILE_NSU_SETTING_1 = 800;
        public const int EDIT_FILE_NSU_SETTING_2 = 801;
        public const int EDIT_FILE_NSU_SETTING_3 = 802;
        public const int EDIT_FILE_NSU_SETTING_4 = 803;
        public const int EDIT_FILE_NSU_SETTING_5 = 804;
        public const int EDIT_FILE_NSU_SETTING_6 = 805;
        public const int EDIT_FILE_NSU_SETTING_7 = 806;
        public const int EDIT_FILE_NSU_SETTING_8 = 807;
        public const int EDIT_FILE_NSU_ENABLE_FLAG = 808;
        public const int EDIT_FILE_NSU_TYPE = 809;
        public const int EDIT_FILE_NSU_ITEM_FLAG = 810;
        public const int EDIT_FILE_NSU_ITEM_VALUE = 811;
        public const int EDIT_FILE_CMU_SETTING_1 = 812;
        public const int EDIT_FILE_CMU_SETTING_2 = 813;
        public const int EDIT_FILE_CMU_SETTING_3 = 814;
        public const int EDIT_FILE_CMU_ENABLE_FLAG = 815;
        public const int EDIT_FILE_CMU_TYPE = 816;
        public const int EDIT_FILE_CMU_ITEM_FLAG = 817;
        public const int EDIT_FILE_CMU_ITEM_VALUE = 818;
        public const int EDIT_FILE_CONF_SETTING_1 = 819;
        public const int EDIT_FILE_CONF_SETTING_2 = 820;
        public const int EDIT_FILE_CONF_SETTING_3 = 821;
        public const int EDIT_FILE_CONF_ENABLE_FLAG = 822;
        public const int EDIT_FILE_CONF_TYPE = 823;
        public const int EDIT_FILE_CONF_ITEM_FLAG = 824;
        public const int EDIT_FILE_CONF_ITEM_VALUE = 825;
        /// <summary>
        /// 827 is not assigned: TAKEOVER_SETTING_1 is 826 and TAKEOVER_SETTING_2 is 828, so adding
        /// an offset to EDIT_FILE_TAKEOVER_SETTING_1 does not reach the later members of this
        /// group; use the named constants.
        /// </summary>
        public const int EDIT_FILE_TAKEOVER_SETTING_1 = 826;
        public const int EDIT_FILE_TAKEOVER_SETTING_2 = 828;
        public const int EDIT_FILE_TAKEOVER_SETTING_3 = 829;
        public const int EDIT_FILE_TAKEOVER_ENABLE_FLAG = 830;
        public const int EDIT_FILE_TAKEOVER_TYPE = 831;
        public const int EDIT_FILE_TAKEOVER_ITEM_FLAG = 832;
        public const int EDIT_FILE_TAKEOVER_ITEM_VALUE = 833;
        /// <summary>
        /// The remaining keys are single settings, 834 to 842 in a row with no gap.
        /// </summary>
        public const int EDIT_FILE_SNTP_USE_FLAG = 834;
        public const int EDIT_FILE_TAKE_OVER_FLAG = 835;
        public const int EDIT_FILE_SMB_PORT = 836;
        public const int EDIT_FILE_SMB_USE_FLAG = 837;
        public const int EDIT_FILE_SMB_SETTING = 838;
        public const int EDIT_FILE_CAM_DETECT = 839;
        public const int EDIT_FILE_PRESET_NAME = 840;
        public const int EDIT_FILE_TOTAL_BITRATE = 841;
        public const int EDIT_FILE_UNIT_BITRATE = 842;
    }
}
