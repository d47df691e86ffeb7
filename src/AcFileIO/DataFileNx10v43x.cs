/*
 * Extends the DataFileNx10v42x layout with an 8-byte block at offset 107736, past the end of the
 * 107736-byte files. The block has its own checksum at 107744, and the file size becomes 107748.
 * Only the block's first byte is used, as property 1031. The CSV export adds that field plus entry
 * 3 of the version array held in the DataFileNx10v41x block. Files are stamped 64746.
 */
using System;
using System.Collections.Generic;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	public class DataFileNx10v43x : DataFileNx10v42x
	{
		public DataFileNx10v43x()
		{
		}

		protected override unsafe int LoadBinNx(void* pDat, int nFileSize, RecProperties propRec)
		{
			int result = base.LoadBinNx(pDat, nFileSize, propRec);
			if (result != 3000)
			{
				return result;
			}
			// The block lies beyond the main checksum's range, so it is checked here before its
			// first byte is copied; a mismatch returns 3023.
			ushort sum = this.SETUP_SumValue((byte*)pDat + 107736, 8U);
			ushort fileSum = *(ushort*)((byte*)pDat + 107744);
			if (sum != fileSum)
			{
				AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 74, sum, fileSum));
				return 3023;
			}
			propRec.SetValue(1031, *((byte*)pDat + 107736));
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
			// Only the first byte is written. The other seven keep whatever the buffer already
			// holds, yet all eight bytes feed the checksum at 107744.
			int value = 0;
			propRec.GetValue(1031, ref value);
			byte* dataPtr = (byte*)pDat + 107736;
			*((sbyte*)dataPtr) = (sbyte)value;
			*(ushort*)((byte*)pDat + 107744) = this.SETUP_SumValue(dataPtr, 8U);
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
			// Stamps 64748 and 64747 belong to layouts without the block at 107736, so only a
			// stamp of 64746 or lower takes this branch.
			if (64746 >= *(ushort*)((byte*)pDat + 4))
			{
				RecProperties recProperties = new RecPropertiesNx1V43x();
				recProperties.InitFuncs(true);
				text = null;
				ushort sum = this.SETUP_SumValue((byte*)pDat + 107736, 8U);
				ushort fileSum = *(ushort*)((byte*)pDat + 107744);
				if (sum != fileSum)
				{
					AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 349, sum, fileSum));
					return 3023;
				}
				if (recProperties.GetString(1031, *((byte*)pDat + 107736), ref text) != 0)
				{
					text = string.Empty;
				}
				using (RecStructData rs = new RecStructData("sEventOnvif.bEveRecExtend", text, 6010013, 6040001, 6050002, 6040393, -1, -1))
				{
					recProp.Add(rs);
				}
				// Byte 107727 is entry 3 of the 8-byte block at 107724, whose checksum was
				// verified by the base call.
				if (recProperties.GetString(1029, *((byte*)pDat + 107727), ref text) != 0)
				{
					text = string.Empty;
				}
				using (RecStructData rs = new RecStructData("sSecPcTls.bVersion[" + 3 + "]", text, 6010019, 6040279, 6040281, 6000393, -1, -1))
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
				AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 157, *(ushort*)(pFileBuf + 4)));
				return result;
			}
			result = this.CheckSizeBin(dwFileLen);
			if (3000 != result)
			{
				AppLog.Write("Size Error!:" + 165);
				return result;
			}
			return 3000;
		}

		protected override ushort GetSoftwareVersion()
		{
			return 64746;
		}

		protected override int GeFileSizeNx4()
		{
			return 107748;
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
			// With a stamp of 64746 or above, the length must be 107748 or be accepted by the base
			// size checks.
			if ((uint)this.GetSoftwareVersion() <= (uint)fileVersion)
			{
				int verResult = this.CheckVerBinAll(fileVersion);
				if (3000 != verResult)
				{
					AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 198, *(ushort*)(pFileBuf + 4)));
					return verResult;
				}
				int sizeResult = this.CheckSizeBinAll(dwFileLen);
				if (3000 != sizeResult)
				{
					AppLog.Write("Size Error!:" + 206);
					return sizeResult;
				}
			}
			return 3000;
		}

		protected override int CheckVerBinAll(ushort fileVersion)
		{
			if (64746 != fileVersion)
			{
				return base.CheckVerBinAll(fileVersion);
			}
			return 3000;
		}

		protected override int CheckSizeBinAll(int len)
		{
			if (107748 != len)
			{
				return base.CheckSizeBinAll(len);
			}
			return 3000;
		}
	}
}
