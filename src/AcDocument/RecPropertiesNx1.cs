namespace Lorvolin.Bus.AdminConsole.AcDocument
{
    /// <summary>
    /// 設定値の格納(NX100 v1.1)
    /// </summary>
    public class RecPropertiesNx1V11x : RecProperties
    {
    }

    /// <summary>
    /// 設定値の格納(NX100 v3.0)
    /// </summary>
    public class RecPropertiesNx1V30x : RecProperties
    {
    }

    /// <summary>
    /// 設定値の格納(NX100 v3.1)
    /// </summary>
    public class RecPropertiesNx1V31x : RecProperties
    {
    }

    /// <summary>
    /// 設定値の格納(NX100 v4.0)
    /// </summary>
    public class RecPropertiesNx1V40x : RecProperties
    {
    }

    /// <summary>
    /// 設定値の格納(NX100 v4.1)
    /// </summary>
    public class RecPropertiesNx1V41x : RecProperties
    {
    }

    /// <summary>
    /// 設定値の格納(NX100 v4.2)
    /// </summary>
    public class RecPropertiesNx1V42x : RecProperties
    {
    }

    /// <summary>
    /// 設定値の格納(NX100 v4.3)
    /// </summary>
    public class RecPropertiesNx1V43x : RecProperties
    {
    }
}
