namespace Lorvolin.Bus.AdminConsole.AcFunction
{
    // DataFileNx4.cs が using する名前空間(使う型はない)
}
