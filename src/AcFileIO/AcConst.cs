namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// 定数(NX400 v2.3～v3.1)
    /// </summary>
    public static class AcConst
    {
        /// <summary>正常</summary>
        public const int NO_ERR = 3000;

        /// <summary>チェックサム不正</summary>
        public const int RC_ERR_CHECKSUMERR = 3023;

        /// <summary>機種コード(NX400)</summary>
        public const int AGENCY_CODE = 16;

        /// <summary>ファイル識別子(0xE77EE77E)</summary>
        public const int LIC_ID = unchecked((int)0xE77EE77E);

        /// <summary>
        /// 処理結果
        /// </summary>
        public enum RC_ERR
        {
            /// <summary>正常</summary>
            NO_ERR = 3000,
            /// <summary>機種不一致</summary>
            ACCSV_WRONG_AGENCY = 3014,
        }
    }
}
