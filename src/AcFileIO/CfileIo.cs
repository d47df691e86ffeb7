namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// 処理結果(NV300、NV250)
    /// </summary>
    public static class CfileIo
    {
        /// <summary>正常</summary>
        public const int RET_OK = 3000;
    }
}
