namespace Lorvolin.Bus.AdminConsole.AcDocument
{
    /// <summary>
    /// 機種種別(別名 MODEL_TYPE の参照先。メンバーを使う箇所はない)
    /// </summary>
    public enum MODEL_TYPE
    {
    }
}
