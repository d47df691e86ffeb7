namespace Lorvolin.Bus.AdminConsole.AcDocument
{
    /// <summary>
    /// 設定値の格納(NV300 v1.0)
    /// </summary>
    public class RecPropertiesNv3V10x : RecProperties
    {
    }
}
