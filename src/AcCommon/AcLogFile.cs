/*
 * Appends timestamped lines to a UTF-8 text file at a path that callers may change at any time,
 * opening and closing the file on each write.
 */
namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// アプリケーションログ(テキストファイルへ1行ずつ追記する)
    /// </summary>
    public class AcLogFile
    {
        /// <summary>
        /// ログファイルのパス(設定)
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AcLogFile(string fileName)
        {
            this.FileName = fileName;
        }

        /// <summary>
        /// ログ書き込み
        /// </summary>
        public void Write(string text)
        {
            // Locking on the instance serializes writes from threads that share this object;
            // separate instances or processes writing the same file are not covered.
            lock (this)
            {
                File.AppendAllText(this.FileName, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff ") + text + Environment.NewLine, Encoding.UTF8);
            }
        }
    }
}
