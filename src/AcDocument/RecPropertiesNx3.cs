namespace Lorvolin.Bus.AdminConsole.AcDocument
{
    /// <summary>
    /// 設定値の格納(NX300 v2.0)
    /// </summary>
    public class RecPropertiesNx3V20x : RecProperties
    {
    }

    /// <summary>
    /// 設定値の格納(NX300 v2.2)
    /// </summary>
    public class RecPropertiesNx3V22x : RecProperties
    {
    }

    /// <summary>
    /// 設定値の格納(NX300 v2.3)
    /// </summary>
    public class RecPropertiesNx3V23x : RecProperties
    {
    }

    /// <summary>
    /// 設定値の格納(NX300 v2.4)
    /// </summary>
    public class RecPropertiesNx3V24x : RecProperties
    {
    }

    /// <summary>
    /// 設定値の格納(NX300 v3.0)
    /// </summary>
    public class RecPropertiesNx3V30x : RecProperties
    {
    }

    /// <summary>
    /// 設定値の格納(NX300 v3.1)
    /// </summary>
    public class RecPropertiesNx3V31x : RecProperties
    {
    }

    /// <summary>
    /// 設定値の格納(NX300 v4.0)
    /// </summary>
    public class RecPropertiesNx3V40x : RecProperties
    {
    }

    /// <summary>
    /// 設定値の格納(NX300 v4.1)
    /// </summary>
    public class RecPropertiesNx3V41x : RecProperties
    {
    }

    /// <summary>
    /// 設定値の格納(NX300 v4.2)
    /// </summary>
    public class RecPropertiesNx3V42x : RecProperties
    {
    }

    /// <summary>
    /// 設定値の格納(NX300 v4.3)
    /// </summary>
    public class RecPropertiesNx3V43x : RecProperties
    {
    }
}
