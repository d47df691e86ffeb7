namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// 処理結果(NX100、NV300 の基底)
    /// </summary>
    public enum ProcessStatus
    {
        /// <summary>妥当性チェック前(返されない)</summary>
        ERR_VALIDATE = -1,
        /// <summary>正常</summary>
        SUCCESS = 3000,
        /// <summary>ファイルサイズ不正</summary>
        ERR_FORMAT_SIZE = 3022,
        /// <summary>ファイルバージョン不正(古い)</summary>
        ERR_FORMAT_VERSION = 3024,
        /// <summary>ファイルバージョン不正(クラスより新しい)</summary>
        ERR_FORMAT_VERSION_RANGE_NX = 3025,
    }

    /// <summary>
    /// 処理結果(NX200、NX300)
    /// </summary>
    public static class AcRtnStatus
    {
        /// <summary>正常</summary>
        public const int RT_OK = 3000;
        /// <summary>機種不一致</summary>
        public const int RT_MODEL_INCONSISTENCY_ERROR = 3014;
        /// <summary>ファイルサイズ不正</summary>
        public const int RT_FILE_SIZE_ERROR = 3022;
        /// <summary>チェックサム不正</summary>
        public const int RT_FILE_CHECKSUM_ERROR = 3023;
    }

    /// <summary>
    /// 処理結果(NX300、NX400)
    /// </summary>
    public enum ResultCodes
    {
        /// <summary>正常</summary>
        ERR_CODE_SUCCESS = 3000,
        /// <summary>機種不一致</summary>
        ERR_DATA_TYPE = 3014,
        /// <summary>ファイルサイズ不正</summary>
        ERR_FILE_SIZE = 3022,
        /// <summary>チェックサム不正</summary>
        ERR_FILE_CRC = 3023,
    }
}
