namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// NX セットアップファイル定義(NX200 v4.2、v4.3)
    /// </summary>
    public static class AcFileDataDef
    {
        /// <summary>バージョンのオフセット</summary>
        public const int NX_VERSION_OFFSET = 4;
        /// <summary>バージョンのバイト和のオフセット</summary>
        public const int NX_ASTFLAG_OFFSET = 6;
        /// <summary>機種コードのオフセット</summary>
        public const int NX_MODEL_OFFSET = 8;
        /// <summary>機種コード(NX200)</summary>
        public const int NX_MODEL_ANNAPURNA = 18;
        /// <summary>ソフトバージョン(v4.2)</summary>
        public const ushort NX_VERSION_BIN_V_4_2 = 65260;
        /// <summary>ソフトバージョン(v4.3)</summary>
        public const ushort NX_VERSION_BIN_V_4_3 = 65259;
        /// <summary>ファイルサイズ(v4.2)</summary>
        public const int NX_FILE_SIZE_BIN_T5_V4_2 = 125896;
        /// <summary>ファイルサイズ(v4.3)</summary>
        public const int NX_FILE_SIZE_BIN_T5_V4_3 = 125908;
    }
}
