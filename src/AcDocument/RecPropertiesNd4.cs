namespace Lorvolin.Bus.AdminConsole.AcDocument
{
    /// <summary>
    /// 設定値の格納(ND400)
    /// </summary>
    public class RecPropertiesNd4 : RecProperties
    {
        /// <summary>
        /// ND400 設定キー
        /// </summary>
        public enum GcArrayId
        {
            /// <summary>ポートフォワーディング(要素数)</summary>
            GcArrayPortforwardPortNo = 1,
            /// <summary>ポートフォワーディングのポート</summary>
            GcArrayPortforwardPort,
        }
    }

    /// <summary>
    /// 設定値の格納(ND400 v5.6)
    /// </summary>
    public class RecPropertiesNd4V56x : RecPropertiesNd4
    {
    }
}
