namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    using System;
    using System.IO;

    /// <summary>
    /// 共有インスタンス
    /// </summary>
    public static partial class SharedInstance
    {
        /// <summary>
        /// アプリケーションログ(null の時は書き込まない)
        /// </summary>
        public static AcLogFile AppLog = new AcLogFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AcFileIO.log"));
    }
}
