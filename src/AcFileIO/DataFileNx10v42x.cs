/*
 * Extends the DataFileNx10v41x layout with one byte at offset 96337, mapped to property 1030, and
 * stamps files with 64747. The byte lies inside the range the main checksum covers. Loading
 * therefore relies on the base class's check, and saving must recompute that sum after storing the
 * byte. Validation follows the base pattern, using this class's stamp and the same 107736-byte
 * size.
 */
using System;
using System.Collections.Generic;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	public class DataFileNx10v42x : DataFileNx10v41x
	{
		public DataFileNx10v42x()
		{
		}

		protected override unsafe int LoadBinNx(void* pDat, int nFileSize, RecProperties propRec)
		{
			int result = base.LoadBinNx(pDat, nFileSize, propRec);
			if (result != 3000)
			{
				return result;
			}
			// There is no separate checksum here: the base call has already verified the sum over
			// bytes 0 to 103351, which include 96337.
			propRec.SetValue(1030, *((byte*)pDat + 96337));
			return 3000;
		}

		protected override unsafe int SaveBinNx(void* pDat, int nFileSize, RecProperties propRec)
		{
			int result = base.SaveBinNx(pDat, nFileSize, propRec);
			if (result != 3000)
			{
				return result;
			}
			*((int*)pDat) = -411113602;
			// The base call wrote the main checksum before this byte changed, so that sum is
			// computed again afterwards. The 8-byte block's checksum is unaffected.
			int value = 0;
			propRec.GetValue(1030, ref value);
			*((sbyte*)pDat + 96337) = (sbyte)value;
			*(ushort*)((byte*)pDat + 103352) = this.SETUP_SumValue((byte*)pDat, 103352U);
			return 3000;
		}

		protected override unsafe int LoadBinCsvNx(void* pDat, int nFileSize, ref List<RecStructData> recProp, string model)
		{
			string text = null;
			int result = base.LoadBinCsvNx(pDat, nFileSize, ref recProp, model);
			if (result != 3000)
			{
				return result;
			}
			// Files stamped 64748 (the DataFileNx10v41x layout) skip this entry; files stamped
			// 64747 or 64746 include it.
			if (64747 >= *(ushort*)((byte*)pDat + 4))
			{
				RecProperties recProperties = new RecPropertiesNx1V42x();
				recProperties.InitFuncs(true);
				text = null;
				if (recProperties.GetString(1030, *((byte*)pDat + 96337), ref text) != 0)
				{
					text = string.Empty;
				}
				using (RecStructData rs = new RecStructData("sNWSetup.sNwSnmp.bSubNetOnly", text, 6010015, 6060047, 6060123, -1, -1, -1))
				{
					recProp.Add(rs);
				}
			}
			return 3000;
		}

		protected override unsafe int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
		{
			int result = CheckVerBin(*(ushort*)(pFileBuf + 4));
			if (3000 != result)
			{
				AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 158, *(ushort*)(pFileBuf + 4)));
				return result;
			}
			result = this.CheckSizeBin(dwFileLen);
			if (3000 != result)
			{
				AppLog.Write("Size Error!:" + 166);
				return result;
			}
			return 3000;
		}

		protected override ushort GetSoftwareVersion()
		{
			return 64747;
		}

		protected override int GeFileSizeNx4()
		{
			return 107736;
		}

		protected override unsafe int SetupVerBin(void* pDat)
		{
			ushort version = this.GetSoftwareVersion();
			*(ushort*)((byte*)pDat + 4) = version;
			*((short*)pDat + 3) = (short)((version & 255) + (version >> 8));
			return 3000;
		}

		protected override unsafe int ValidSetupFileBinCsv(byte* pFileBuf, int dwFileLen)
		{
			if (*(pFileBuf + 8) != 19)
			{
				return 3014;
			}
			ushort fileVersion = *(ushort*)(pFileBuf + 4);
			// As in the base class, a stamp below 64747 passes without version or size checks.
			if ((uint)this.GetSoftwareVersion() <= (uint)fileVersion)
			{
				int verResult = this.CheckVerBinAll(fileVersion);
				if (3000 != verResult)
				{
					AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 199, *(ushort*)(pFileBuf + 4)));
					return verResult;
				}
				int sizeResult = this.CheckSizeBinAll(dwFileLen);
				if (3000 != sizeResult)
				{
					AppLog.Write("Size Error!:" + 207);
					return sizeResult;
				}
			}
			return 3000;
		}

		protected override int CheckVerBinAll(ushort fileVersion)
		{
			// Only an exact 64747 is accepted here, while the size 107736 is the same as the base
			// layout's.
			if (64747 != fileVersion)
			{
				return base.CheckVerBinAll(fileVersion);
			}
			return 3000;
		}

		protected override int CheckSizeBinAll(int len)
		{
			if (107736 != len)
			{
				return base.CheckSizeBinAll(len);
			}
			return 3000;
		}
	}
}
