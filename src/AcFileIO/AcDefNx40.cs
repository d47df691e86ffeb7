namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// NX400 v2.3 の定義
    /// </summary>
    public static class AcDefNx40V23x
    {
        /// <summary>ソフトウェアバージョン</summary>
        public const ushort SOFT_VERSION = 0xFFF1;

        /// <summary>設定ファイルのサイズ</summary>
        public const int SETUP_FILESIZE = 320300;

        /// <summary>設定ファイルのサイズ(CSV用)</summary>
        public const int CSV_FILESIZE = 320300;
    }

    /// <summary>
    /// NX400 v2.4 の定義
    /// </summary>
    public static class AcDefNx40V24x
    {
        /// <summary>ソフトウェアバージョン</summary>
        public const ushort SOFT_VERSION = 0xFFF0;

        /// <summary>設定ファイルのサイズ</summary>
        public const int SETUP_FILESIZE = 320312;

        /// <summary>設定ファイルのサイズ(CSV用)</summary>
        public const int CSV_FILESIZE = 320312;
    }

    /// <summary>
    /// NX400 v3.0 の定義
    /// </summary>
    public static class AcDefNx40V30x
    {
        /// <summary>ソフトウェアバージョン</summary>
        public const ushort SOFT_VERSION = 0xFFEF;

        /// <summary>設定ファイルのサイズ</summary>
        public const int SETUP_FILESIZE = 320324;

        /// <summary>設定ファイルのサイズ(CSV用)</summary>
        public const int CSV_FILESIZE = 320324;
    }

    /// <summary>
    /// NX400 v3.1 の定義
    /// </summary>
    public static class AcDefNx40V31x
    {
        /// <summary>ソフトウェアバージョン</summary>
        public const ushort SOFT_VERSION = 0xFFEE;

        /// <summary>設定ファイルのサイズ</summary>
        public const int SETUP_FILESIZE = 320408;

        /// <summary>設定ファイルのサイズ(CSV用)</summary>
        public const int CSV_FILESIZE = 320408;
    }
}
