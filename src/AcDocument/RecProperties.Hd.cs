namespace Lorvolin.Bus.AdminConsole.AcDocument
{
    /// <summary>
    /// 設定値の格納(配列の要素数と値の範囲。機種のクラスが決める)
    /// </summary>
    public partial class RecProperties
    {
        /// <summary>
        /// 配列の要素数取得
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="length">要素数(機種のクラスが決めていないキーは 0)</param>
        public void GetArrayLength(int key, out int length)
        {
            length = this.ArrayLength(key);
        }

        /// <summary>
        /// 値の範囲チェック
        /// </summary>
        /// <returns>0：範囲内</returns>
        public int CheckValue(int key, int value)
        {
            int min = 0;
            int max = -1;

            this.ValueRange(key, ref min, ref max);
            return (min <= value && value <= max) ? 0 : 1;
        }

        /// <summary>
        /// 値の範囲チェック(条件の値で範囲は変わらない)
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="cond">条件(スケジュールの全動作)</param>
        /// <param name="value">値</param>
        /// <returns>0：範囲内</returns>
        public int CheckValue(int key, int cond, int value)
        {
            return this.CheckValue(key, value);
        }

        /// <summary>
        /// 配列の要素数(既定は 0)
        /// </summary>
        protected virtual int ArrayLength(int key)
        {
            return 0;
        }

        /// <summary>
        /// 値の範囲(既定は範囲なし：どの値も範囲外)
        /// </summary>
        protected virtual void ValueRange(int key, ref int min, ref int max)
        {
        }
    }
}
