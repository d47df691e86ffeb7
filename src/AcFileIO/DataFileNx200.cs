using System.Collections.Generic;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	public abstract class DataFileNx200 : DataFileCtrlNx
	{
		protected List<RecStructData> m_fRecPropNx4;

		protected abstract override unsafe int LoadBinCsvNx(void* pDat, int nFileSize, ref List<RecStructData> recProp, string model);

		protected abstract override unsafe int ValidSetupFileBinCsv(byte* pFileBuf, int dwFileLen);

		public DataFileNx200()
		{
		}

		protected override unsafe int WriteBinary(string binFileName, byte* buf, int bufLen)
		{
			int i = 0;
			if (0 < bufLen)
			{
				do
				{
					byte* pAddr = buf + i;
					*((sbyte*)pAddr) = (sbyte)(*pAddr ^ 0xFF);
					i++;
				}
				while (i < bufLen);
			}
			return base.WriteBinary(binFileName, buf, bufLen);
		}

		protected override unsafe int LoadBinNx(void* pDat, int nFileSize, RecProperties propRec)
		{
			return 3000;
		}

		protected int ReverseBits(int nValue)
		{
			return ~nValue;
		}

		protected uint ReverseBits(uint dwValue)
		{
			return ~dwValue;
		}

		protected virtual unsafe ushort SETUP_SumValue(byte* dataPtr, uint uiDataSize)
		{
			uint nbytes = 0U;
			uint num = 0U;
			if (uiDataSize != 0U)
			{
				do
				{
					uint num2;
					if (uiDataSize <= 32768U)
					{
						num2 = uiDataSize;
					}
					else
					{
						num2 = 32768U;
					}
					uint num3 = num2;
					nbytes = SETUP_getCksumBad(dataPtr + num, num3) + nbytes;
					uiDataSize -= num3;
					num += num3;
				}
				while (uiDataSize != 0U);
			}
			nbytes = (nbytes >> 16) + (nbytes & 0xFFFFU);
			return (ushort)~((nbytes >> 16) + nbytes);
		}

		protected unsafe ushort SETUP_getCksumBad(void* data, uint nbytes)
		{
			uint num = 0U;
			byte* ptr = (byte*)data;
			if (((long)data & 1) != 0)
			{
				num = (uint)(*(byte*)data) << 8;
				ptr = (byte*)data + 1;
				nbytes -= 1U;
			}
			uint num2 = 0U;
			uint num3 = 0U;
			uint num4 = 0U;
			uint num5 = nbytes >> 1;
			if (num5 >= 2U)
			{
				uint num6 = num5 - 1U;
				do
				{
					num3 = (uint)(*(ushort*)(ptr + num4 * 2U)) + num3;
					num2 = (uint)(*(ushort*)(ptr + num4 * 2U + 2U)) + num2;
					num4 += 2U;
				}
				while (num4 < num6);
			}
			if (num4 < num5)
			{
				num = (uint)(*(ushort*)(ptr + num4 * 2U)) + num;
			}
			num = num2 + num3 + num;
			if ((nbytes & 1U) != 0U)
			{
				num = (uint)(*(ptr + (nbytes - 1U))) + num;
			}
			num = (num >> 16) + (num & 0xFFFFU);
			return (ushort)~((num >> 16) + (num & 0xFFFFU));
		}

		protected override ushort CheckSizeBinNx4(int len, ref string model)
		{
			ushort num = 65525;
			if (119452 == len)
			{
				num = 65270;
				model = "NX200";
			}
			return num;
		}

		protected override int CheckSizeBin(int len)
		{
			int num;
			if (this.GeFileSizeNx4() == len)
			{
				num = 3000;
			}
			else
			{
				num = 3022;
			}
			return num;
		}
	}
}
