/*
 * Stores settings in one dictionary keyed by a setting key and up to three indexes; indexes not
 * given are filled with -1. Each typed getter returns 0 and the value when an entry exists and
 * holds that type. Otherwise it returns 1 and a default. Byte arrays are copied both when stored
 * and when read, so callers never share the stored array. Array lengths and value ranges live in
 * the other part of the class.
 */
namespace Lorvolin.Bus.AdminConsole.AcDocument
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// 設定値の格納(キーと最大 3 つのインデクスで int、bool、string、byte[] を持つ)
    /// </summary>
    public partial class RecProperties
    {
        /// <summary>
        /// インデクスなしを示す値
        /// </summary>
        private const int NO_INDEX = -1;

        /// <summary>
        /// 設定値
        /// </summary>
        private readonly Dictionary<Tuple<int, int, int, int>, object> m_values = new Dictionary<Tuple<int, int, int, int>, object>();

        /// <summary>
        /// 初期化
        /// </summary>
        public void InitFuncs(bool init)
        {
        }

        /// <summary>
        /// 設定値の表示文字列取得(10 進数の文字列)
        /// </summary>
        /// <returns>0：成功</returns>
        public int GetString(int key, int value, ref string text)
        {
            // The key is not used; the value is always formatted in invariant decimal.
            text = value.ToString(CultureInfo.InvariantCulture);
            return 0;
        }

        /// <summary>設定値登録</summary>
        public void SetValue(int key, int value) { this.Set(key, NO_INDEX, NO_INDEX, NO_INDEX, value); }

        /// <summary>設定値登録</summary>
        public void SetValue(int key, bool value) { this.Set(key, NO_INDEX, NO_INDEX, NO_INDEX, value); }

        /// <summary>設定値登録</summary>
        public void SetValue(int key, string value) { this.Set(key, NO_INDEX, NO_INDEX, NO_INDEX, value); }

        /// <summary>設定値登録</summary>
        public void SetValue(int key, byte[] value) { this.Set(key, NO_INDEX, NO_INDEX, NO_INDEX, value); }

        /// <summary>設定値登録</summary>
        public void SetValue(int key, int i, int value) { this.Set(key, i, NO_INDEX, NO_INDEX, value); }

        /// <summary>設定値登録</summary>
        public void SetValue(int key, int i, bool value) { this.Set(key, i, NO_INDEX, NO_INDEX, value); }

        /// <summary>設定値登録</summary>
        public void SetValue(int key, int i, string value) { this.Set(key, i, NO_INDEX, NO_INDEX, value); }

        /// <summary>設定値登録</summary>
        public void SetValue(int key, int i, byte[] value) { this.Set(key, i, NO_INDEX, NO_INDEX, value); }

        /// <summary>設定値登録</summary>
        public void SetValue(int key, int i, int j, int value) { this.Set(key, i, j, NO_INDEX, value); }

        /// <summary>設定値登録</summary>
        public void SetValue(int key, int i, int j, bool value) { this.Set(key, i, j, NO_INDEX, value); }

        /// <summary>設定値登録</summary>
        public void SetValue(int key, int i, int j, int k, int value) { this.Set(key, i, j, k, value); }

        /// <summary>設定値取得(0：設定あり)</summary>
        public int GetValue(int key, ref int value) { return this.Get(key, NO_INDEX, NO_INDEX, NO_INDEX, ref value, 0); }

        /// <summary>設定値取得(0：設定あり)</summary>
        public int GetValue(int key, ref bool value) { return this.Get(key, NO_INDEX, NO_INDEX, NO_INDEX, ref value, false); }

        /// <summary>設定値取得(0：設定あり)</summary>
        public int GetValue(int key, ref string value) { return this.Get(key, NO_INDEX, NO_INDEX, NO_INDEX, ref value, string.Empty); }

        /// <summary>設定値取得(0：設定あり)</summary>
        public int GetValue(int key, ref byte[] value) { return this.Get(key, NO_INDEX, NO_INDEX, NO_INDEX, ref value, value); }

        /// <summary>設定値取得(0：設定あり)</summary>
        public int GetValue(int key, int i, ref int value) { return this.Get(key, i, NO_INDEX, NO_INDEX, ref value, 0); }

        /// <summary>設定値取得(0：設定あり)</summary>
        public int GetValue(int key, int i, ref bool value) { return this.Get(key, i, NO_INDEX, NO_INDEX, ref value, false); }

        /// <summary>設定値取得(0：設定あり)</summary>
        public int GetValue(int key, int i, ref string value) { return this.Get(key, i, NO_INDEX, NO_INDEX, ref value, string.Empty); }

        /// <summary>設定値取得(0：設定あり)</summary>
        public int GetValue(int key, int i, ref byte[] value) { return this.Get(key, i, NO_INDEX, NO_INDEX, ref value, value); }

        /// <summary>設定値取得(0：設定あり)</summary>
        public int GetValue(int key, int i, int j, ref int value) { return this.Get(key, i, j, NO_INDEX, ref value, 0); }

        /// <summary>設定値取得(0：設定あり)</summary>
        public int GetValue(int key, int i, int j, ref bool value) { return this.Get(key, i, j, NO_INDEX, ref value, false); }

        /// <summary>設定値取得(0：設定あり)</summary>
        public int GetValue(int key, int i, int j, int k, ref int value) { return this.Get(key, i, j, k, ref value, 0); }

        /// <summary>
        /// 設定値登録(byte[] は複製を持つ)
        /// </summary>
        private void Set(int key, int i, int j, int k, object value)
        {
            // Cloning the byte[] keeps later changes to the caller's array out of the store.
            byte[] data = value as byte[];

            // Setting the same key and indexes again replaces the old entry. Storing null keeps a
            // null entry, and every getter treats that entry as missing.
            this.m_values[Tuple.Create(key, i, j, k)] = null == data ? value : data.Clone();
        }

        /// <summary>
        /// 設定値取得(なければ none を返す)
        /// </summary>
        private int Get<T>(int key, int i, int j, int k, ref T value, T none)
        {
            object stored;

            // Both the tuple and the type must match. SetValue(k, 0, x) is stored under (k, 0, -1,
            // -1), so GetValue(k, ref v) misses it. An int read through the bool getter returns 1
            // and false. An index of -1 is the same as no index.
            if (this.m_values.TryGetValue(Tuple.Create(key, i, j, k), out stored) && stored is T)
            {
                byte[] data = stored as byte[];
                // Clone on read as well, so the caller cannot change the stored array.
                value = null == data ? (T)stored : (T)data.Clone();
                return 0;
            }

            // The byte[] getters pass the caller's own array as none, so on a miss the caller
            // keeps what it preallocated.
            value = none;
            return 1;
        }
    }
}
