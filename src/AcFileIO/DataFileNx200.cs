/*
 * Provides the shared pieces of the derived setup-file classes: a byte-inverting write step, the
 * 16-bit checksum stored in their files, and length checks. LoadBinNx here reads nothing and
 * returns 3000, which ends the chain of base calls.
 */
using System.Collections.Generic;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
	public abstract class DataFileNx200 : DataFileCtrlNx
	{
		protected List<RecStructData> m_fRecPropNx4;

		/// <summary>
		/// Declared abstract again, so each concrete subclass must supply its own CSV export and
		/// CSV validation.
		/// </summary>
		protected abstract override unsafe int LoadBinCsvNx(void* pDat, int nFileSize, ref List<RecStructData> recProp, string model);

		protected abstract override unsafe int ValidSetupFileBinCsv(byte* pFileBuf, int dwFileLen);

		public DataFileNx200()
		{
		}

		protected override unsafe int WriteBinary(string binFileName, byte* buf, int bufLen)
		{
			// Every byte of the caller's buffer is inverted in place before the base write, so the
			// buffer no longer holds the plain data afterwards.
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

		/// <summary>
		/// Sums the data in chunks of at most 32768 bytes, each reduced by SETUP_getCksumBad, then
		/// folds the carries and complements the result. For example, 103352 bytes give chunks of
		/// 32768, 32768, 32768 and 5048.
		/// </summary>
		protected virtual unsafe ushort SETUP_SumValue(byte* dataPtr, uint uiDataSize)
		{
			uint sum = 0U;
			uint offset = 0U;
			if (uiDataSize != 0U)
			{
				do
				{
					uint chunkSize;
					if (uiDataSize <= 32768U)
					{
						chunkSize = uiDataSize;
					}
					else
					{
						chunkSize = 32768U;
					}
					uint chunk = chunkSize;
					sum = SETUP_getCksumBad(dataPtr + offset, chunk) + sum;
					uiDataSize -= chunk;
					offset += chunk;
				}
				while (uiDataSize != 0U);
			}
			sum = (sum >> 16) + (sum & 0xFFFFU);
			return (ushort)~((sum >> 16) + sum);
		}

		/// <summary>
		/// Adds 16-bit words in machine byte order, two at a time into two accumulators, then adds
		/// any leftover word and a trailing odd byte. An odd start address puts the first byte in
		/// the high half. The total is folded to 16 bits and complemented.
		/// </summary>
		protected unsafe ushort SETUP_getCksumBad(void* data, uint nbytes)
		{
			uint sum = 0U;
			byte* ptr = (byte*)data;
			if (((long)data & 1) != 0)
			{
				sum = (uint)(*(byte*)data) << 8;
				ptr = (byte*)data + 1;
				nbytes -= 1U;
			}
			uint sumOdd = 0U;
			uint sumEven = 0U;
			uint index = 0U;
			uint wordCount = nbytes >> 1;
			if (wordCount >= 2U)
			{
				uint pairEnd = wordCount - 1U;
				do
				{
					sumEven = (uint)(*(ushort*)(ptr + index * 2U)) + sumEven;
					sumOdd = (uint)(*(ushort*)(ptr + index * 2U + 2U)) + sumOdd;
					index += 2U;
				}
				while (index < pairEnd);
			}
			if (index < wordCount)
			{
				sum = (uint)(*(ushort*)(ptr + index * 2U)) + sum;
			}
			sum = sumOdd + sumEven + sum;
			if ((nbytes & 1U) != 0U)
			{
				sum = (uint)(*(ptr + (nbytes - 1U))) + sum;
			}
			sum = (sum >> 16) + (sum & 0xFFFFU);
			return (ushort)~((sum >> 16) + (sum & 0xFFFFU));
		}

		/// <summary>
		/// Only a length of 119452 yields 65270 and sets model; otherwise model is left as it was
		/// passed in.
		/// </summary>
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
