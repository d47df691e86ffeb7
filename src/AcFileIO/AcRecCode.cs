namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// レコードコード
    /// </summary>
    public static class AcRecCode
    {
        /// <summary>
        /// レコードの添字
        /// </summary>
        public static class RecErr
        {
            /// <summary>添字なし</summary>
            public const int NONE = -1;
        }
    }
}
