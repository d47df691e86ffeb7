namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// 定義(NX200 v1.1、v2.0)
    /// </summary>
    public static class Define
    {
        /// <summary>
        /// データファイル処理結果
        /// </summary>
        public enum DataFileError
        {
            /// <summary>正常</summary>
            OK = 3000,
            /// <summary>機種不一致</summary>
            INVALID_SETUP_CATEGORY = 3014,
            /// <summary>チェックサム不正</summary>
            SETUP_CHECKSUM_ERROR = 3023,
        }
    }
}
