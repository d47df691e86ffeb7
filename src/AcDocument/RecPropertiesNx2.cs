namespace Lorvolin.Bus.AdminConsole.AcDocument
{
    /// <summary>
    /// 設定値の格納(NX200 v1.1)
    /// </summary>
    public class RecPropertiesNx2V11x : RecProperties
    {
    }

    /// <summary>
    /// 設定値の格納(NX200 v2.0)
    /// </summary>
    public class RecPropertiesNx2V20x : RecProperties
    {
    }

    /// <summary>
    /// 設定値の格納(NX200 v2.2)
    /// </summary>
    public class RecPropertiesNx2V22x : RecProperties
    {
    }

    /// <summary>
    /// 設定値の格納(NX200 v2.3)
    /// </summary>
    public class RecPropertiesNx2V23x : RecProperties
    {
    }

    /// <summary>
    /// 設定値の格納(NX200 v2.4)
    /// </summary>
    public class RecPropertiesNx2V24x : RecProperties
    {
    }

    /// <summary>
    /// 設定値の格納(NX200 v3.0)
    /// </summary>
    public class RecPropertiesNx2V30x : RecProperties
    {
    }

    /// <summary>
    /// 設定値の格納(NX200 v3.1)
    /// </summary>
    public class RecPropertiesNx2V31x : RecProperties
    {
    }

    /// <summary>
    /// 設定値の格納(NX200 v4.0)
    /// </summary>
    public class RecPropertiesNx2V40x : RecProperties
    {
    }

    /// <summary>
    /// 設定値の格納(NX200 v4.1)
    /// </summary>
    public class RecPropertiesNx2V41x : RecProperties
    {
    }

    /// <summary>
    /// 設定値の格納(NX200 v4.2)
    /// </summary>
    public class RecPropertiesNx2V42x : RecProperties
    {
    }

    /// <summary>
    /// 設定値の格納(NX200 v4.3)
    /// </summary>
    public class RecPropertiesNx2V43x : RecProperties
    {
    }
}
