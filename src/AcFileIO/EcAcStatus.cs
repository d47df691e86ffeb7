namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// 処理結果(NX100 v1.0)
    /// </summary>
    public enum EcAcStatus
    {
        /// <summary>正常</summary>
        AC_OK = 3000,
        /// <summary>機種コード不正</summary>
        AC_LOAD_BIN_CODE_ERROR = 3014,
        /// <summary>ファイルサイズ不正</summary>
        AC_NOTIFY_FILESIZE_ERROR = 3022,
        /// <summary>チェックサム不正</summary>
        AC_CHECK_SUM_ERROR = 3023,
        /// <summary>ファイルバージョン不正</summary>
        AC_NOTIFY_FORM_NOT_SUITABLE_FOR_CONFIG = 3024,
    }
}
