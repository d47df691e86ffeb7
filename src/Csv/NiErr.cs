namespace Lorvolin.Csv
{
    /// <summary>
    /// 処理結果(NX200 v3.0～v4.1)
    /// </summary>
    public static class NiErr
    {
        /// <summary>正常</summary>
        public const int NIERR_SUCCESS = 3000;
        /// <summary>機種不一致</summary>
        public const int NIERR_SET_ID_ERROR = 3014;
        /// <summary>チェックサム不正</summary>
        public const int SETUPNX_ERR_SETFILE = 3023;
    }
}
