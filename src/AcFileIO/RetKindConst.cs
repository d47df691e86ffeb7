namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// 処理結果(NX400 v2.0～v2.2)
    /// </summary>
    public static class RetKindConst
    {
        /// <summary>正常終了</summary>
        public const int RET_COMMPLETE = 3000;
    }
}
