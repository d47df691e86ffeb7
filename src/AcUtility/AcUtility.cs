namespace Lorvolin.Bus.AdminConsole.AcUtility
{
    // DataFileNx100.cs、DataFileNx100.Property.cs が using する名前空間(使う型はない)
}
