namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// CSV 読み書きの定義(NX200 v4.1～v4.3 のキー)
    /// </summary>
    public static class AcCSVReadWrite
    {
        /// <summary>
        /// ネットワーク設定のキー
        /// </summary>
        public enum enumNWSetup
        {
            /// <summary>SSL バージョン</summary>
            BOOL_SSECPCTLS_BVERSION = 1029,
            /// <summary>SNMP 同一サブネットのみ</summary>
            BOOL_SNWSETUP_SNWSNMP_BSUBNETONLY = 1030,
            /// <summary>拡張録画機能</summary>
            BOOL_SNWSETUP_SEVENTONVIF_BEVERECEXTEND = 1031,
        }
    }
}
