namespace Lorvolin.Bus.AdminConsole.Distributions
{
    // DataFileNx40v20x.cs、DataFileNx40v21x.cs、DataFileNx40v22x.cs が using する名前空間(使う型はない)
}
