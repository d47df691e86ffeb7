/*
 * Reads, writes and validates a setup-file layout that adds one byte at offset 103325 and an
 * 8-byte block at 107724 to the base layout. The 8-byte block has its own checksum at 107732.
 * Every load, save and CSV method first runs the base version and stops with that code unless it
 * is 3000, so the older fields are handled before this class's fields. Version and size checks
 * accept this class's exact stamp and size, and pass anything else to the base checks.
 */
using System;
using System.Collections.Generic;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	public class DataFileNx10v41x : DataFileNx10v40x
	{
		public DataFileNx10v41x()
		{
		}

		protected override unsafe int LoadBinNx(void* pDat, int nFileSize, RecProperties propRec)
		{
			int result = base.LoadBinNx(pDat, nFileSize, propRec);
			if (result != 3000)
			{
				return result;
			}
			// The main checksum covers bytes 0 to 103351 and is stored just after them. The 8-byte
			// block lies outside that range, so it is checked separately below.
			ushort sum = this.SETUP_SumValue((byte*)pDat, 103352U);
			ushort fileSum = *(ushort*)((byte*)pDat + 103352);
			if (sum != fileSum)
			{
				AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 84, sum, fileSum));
				return 3023;
			}
			sum = this.SETUP_SumValue((byte*)pDat + 107724, 8U);
			fileSum = *(ushort*)((byte*)pDat + 107732);
			if (sum != fileSum)
			{
				AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 94, sum, fileSum));
				return 3023;
			}
			propRec.SetValue(1028, *((byte*)pDat + 103325));
			int i = 0;
			do
			{
				propRec.SetValue(1029, i, *((byte*)pDat + 107724 + i));
				i++;
			}
			while (i < 8);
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
			// Values are cast to sbyte, so only their low 8 bits reach the file; for example, 300
			// is stored as 44.
			int value = 0;
			propRec.GetValue(1028, ref value);
			*((sbyte*)pDat + 103325) = (sbyte)value;
			// Both checksums are recomputed only after all stores, because the main sum's range
			// includes offset 103325.
			int i = 0;
			byte* versionPtr = (byte*)pDat + 107724;
			do
			{
				propRec.GetValue(1029, i, ref value);
				*((sbyte*)versionPtr + i) = (sbyte)value;
				i++;
			}
			while (i < 8);
			*(ushort*)((byte*)pDat + 103352) = this.SETUP_SumValue((byte*)pDat, 103352U);
			*(ushort*)((byte*)pDat + 107732) = this.SETUP_SumValue(versionPtr, 8U);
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
			// This branch runs only when the stamp at offset 4 is at most 64748. That holds for
			// this class's stamp and for 64747 and 64746, which its subclasses use.
			if (64748 >= *(ushort*)((byte*)pDat + 4))
			{
				RecProperties recProperties = new RecPropertiesNx1V41x();
				recProperties.InitFuncs(true);
				text = null;
				ushort sum = this.SETUP_SumValue((byte*)pDat + 107724, 8U);
				ushort fileSum = *(ushort*)((byte*)pDat + 107732);
				if (sum != fileSum)
				{
					AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 402, sum, fileSum));
					return 3023;
				}
				// A nonzero GetString result leaves the field as an empty string rather than
				// failing the load.
				if (recProperties.GetString(1028, *((byte*)pDat + 103325), ref text) != 0)
				{
					text = string.Empty;
				}
				using (RecStructData rs = new RecStructData("sMaintenance.bPoeSupErrDetect", text, 6010017, 6080002, 6080235, -1, -1, -1))
				{
					recProp.Add(rs);
				}
				// Only entries 1 and 2 of the 8-byte block are exported here; DataFileNx10v43x
				// adds entry 3.
				if (recProperties.GetString(1029, *((byte*)pDat + 107725), ref text) != 0)
				{
					text = string.Empty;
				}
				using (RecStructData rs = new RecStructData("sSecPcTls.bVersion[" + 1 + "]", text, 6010019, 6040279, 6040281, 6000391, -1, -1))
				{
					recProp.Add(rs);
				}
				if (recProperties.GetString(1029, *((byte*)pDat + 107726), ref text) != 0)
				{
					text = string.Empty;
				}
				using (RecStructData rs = new RecStructData("sSecPcTls.bVersion[" + 2 + "]", text, 6010019, 6040279, 6040281, 6000392, -1, -1))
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
				AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 210, *(ushort*)(pFileBuf + 4)));
				return result;
			}
			result = this.CheckSizeBin(dwFileLen);
			if (3000 != result)
			{
				AppLog.Write("Size Error!:" + 218);
				return result;
			}
			return 3000;
		}

		protected override ushort GetSoftwareVersion()
		{
			return 64748;
		}

		protected override int GeFileSizeNx4()
		{
			return 107736;
		}

		protected override unsafe int SetupVerBin(void* pDat)
		{
			// Stores the stamp at offset 4 and, at offset 6, the sum of its two bytes. For
			// example, 64748 is 0xFCEC, so 0xEC + 0xFC = 488.
			ushort version = this.GetSoftwareVersion();
			*(ushort*)((byte*)pDat + 4) = version;
			*((short*)pDat + 3) = (short)((version & 255) + (version >> 8));
			return 3000;
		}

		protected override unsafe int ValidSetupFileBinCsv(byte* pFileBuf, int dwFileLen)
		{
			// Byte 8 must be 19. The version and size checks run only when the stamp is not below
			// 64748, so a stamp of 64747 passes here without them.
			if (*(pFileBuf + 8) != 19)
			{
				return 3014;
			}
			ushort fileVersion = *(ushort*)(pFileBuf + 4);
			if ((uint)this.GetSoftwareVersion() <= (uint)fileVersion)
			{
				int verResult = this.CheckVerBinAll(fileVersion);
				if (3000 != verResult)
				{
					AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 251, *(ushort*)(pFileBuf + 4)));
					return verResult;
				}
				int sizeResult = this.CheckSizeBinAll(dwFileLen);
				if (3000 != sizeResult)
				{
					AppLog.Write("Size Error!:" + 259);
					return sizeResult;
				}
			}
			return 3000;
		}

		protected override int CheckVerBinAll(ushort fileVersion)
		{
			// An exact match is accepted; any other stamp is left to the base check, and the size
			// check below works the same way.
			if (64748 != fileVersion)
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
