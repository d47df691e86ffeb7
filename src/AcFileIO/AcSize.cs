namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// 設定ファイルの領域の大きさ
    /// </summary>
    public static class AcSize
    {
        /// <summary>
        /// 登録設定(NX400)
        /// </summary>
        public static class SetupRegisterNx4
        {
            /// <summary>ユーザー設定 1 件の大きさ</summary>
            public const int SETUP_FUNC_PARAM_NAME = 76;
        }
    }
}
