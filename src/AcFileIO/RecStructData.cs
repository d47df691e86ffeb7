namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    using System;

    /// <summary>
    /// CSV レコード(設定名、設定値と GUI 情報)
    /// </summary>
    public class RecStructData : IDisposable
    {
        /// <summary>
        /// コンストラクタ(-1 はなし)
        /// </summary>
        /// <param name="name">設定名</param>
        /// <param name="value">設定値</param>
        /// <param name="condition">設定条件</param>
        /// <param name="guiContainer">GUIContainer</param>
        /// <param name="guiComponent">GUIComponent</param>
        /// <param name="idx1">idx1</param>
        /// <param name="idx2">idx2</param>
        /// <param name="idx3">idx3</param>
        /// <param name="format">フォーマット</param>
        /// <param name="flag">フラグ</param>
        public RecStructData(string name, string value, int condition, int guiContainer, int guiComponent, int idx1, int idx2, int idx3 = -1, int format = -1, int flag = -1)
        {
            this.Name = name;
            this.Value = value;
            this.Condition = condition;
            this.GuiContainer = guiContainer;
            this.GuiComponent = guiComponent;
            this.Idx1 = idx1;
            this.Idx2 = idx2;
            this.Idx3 = idx3;
            this.Format = format;
            this.Flag = flag;
        }

        /// <summary>設定名</summary>
        public string Name { get; private set; }

        /// <summary>設定値</summary>
        public string Value { get; private set; }

        /// <summary>設定条件</summary>
        public int Condition { get; private set; }

        /// <summary>GUIContainer</summary>
        public int GuiContainer { get; private set; }

        /// <summary>GUIComponent</summary>
        public int GuiComponent { get; private set; }

        /// <summary>idx1</summary>
        public int Idx1 { get; private set; }

        /// <summary>idx2</summary>
        public int Idx2 { get; private set; }

        /// <summary>idx3</summary>
        public int Idx3 { get; private set; }

        /// <summary>フォーマット</summary>
        public int Format { get; private set; }

        /// <summary>フラグ</summary>
        public int Flag { get; private set; }

        /// <summary>
        /// 破棄(リストに追加したレコードはそのまま残す)
        /// </summary>
        public void Dispose()
        {
        }
    }
}
