namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	/// <summary>
	/// NX-V1.10 以降文件操作类.
	/// </summary>
	public class DataFileNx40v11x : SetupFileReader
	{
		/// <summary>
		/// Adds no state or behavior; everything comes from SetupFileReader.
		/// </summary>
		public DataFileNx40v11x() : base()
		{
		}
	}
}
