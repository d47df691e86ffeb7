/*
 * Writes text to the shared application log, and skips the write when that log is null.
 */
namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    using Lorvolin.Bus.AdminConsole.AcCommon;

    /// <summary>
    /// アプリケーションログ(SharedInstance.AppLog へ書き込む)
    /// </summary>
    public static class AppLog
    {
        /// <summary>
        /// ログ書き込み
        /// </summary>
        public static void Write(string text)
        {
            // SharedInstance.AppLog is a public static field, so setting it to null turns logging
            // off.
            if (null != SharedInstance.AppLog)
            {
                SharedInstance.AppLog.Write(text);
            }
        }
    }
}
