/*
 * Serves as the base for the NX setup file handlers. It inverts every byte of a buffer before
 * passing it to the inherited writer, computes the 16-bit folded, complemented checksums that the
 * version classes store, and checks file sizes. LoadBinNx here loads nothing and returns OK, so a
 * derived override that calls it starts from an OK status. SETUP_SumValue splits the data into
 * chunks of at most 32768 bytes, adds each chunk's SETUP_getCksumBad result, folds the carries and
 * complements the total. The expected file size comes from the virtual GeFileSizeNx4, which each
 * version class overrides.
 */
using System;
using System.Collections.Generic;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    #region "DataFileNx300"

    public abstract partial class DataFileNx300 : DataFileCtrlNx
    {
        protected List<RecStructData> m_fRecPropNx4;   // IFファイルの定義配列

        public DataFileNx300()
        {
        }

        #region oveerride methods

        #region override methods about DataFileNx300

        // NX処理共通
        unsafe protected override int WriteBinary(string binFileName, byte* buf, int bufLen)
        {
            // Each byte is replaced in place with its bitwise complement, so 0x3C becomes 0xC3,
            // and the caller's buffer holds inverted data afterwards. A length of 0 or less skips
            // the loop.
            int nIndex = 0;

            if ((0 < bufLen))
            {
                do
                {
                    ((sbyte*)buf)[nIndex] = (sbyte)(~(buf[nIndex]));
                    ++nIndex;
                }
                while (nIndex < bufLen);
            }

            // The inherited writer receives the already inverted bytes.
            return base.WriteBinary(binFileName, buf, bufLen);
        }

        unsafe protected override int LoadBinNx(void* pDat, int nFileSize, RecProperties propRec)
        {
            // No fields exist at this level, so propRec is left untouched.
            return (int)AcRtnStatus.RT_OK;
        }

        /// <summary>
        /// Kept abstract, so every concrete version class must supply its own CSV listing.
        /// </summary>
        protected abstract override unsafe int LoadBinCsvNx(void* pDat, int nFileSize, ref List<RecStructData> recProp, string model);

        #endregion

        protected abstract override unsafe int ValidSetupFileBinCsv(byte* pFileBuf, int dwFileLen);

        /// <summary>
        /// 各バイト列の各ビットを反転したものを返す
        /// </summary>
        /// <param name="nValue">入力</param>
        /// <returns>各ビットを反転したもの</returns>
        protected int ReverseBits(int nValue)
        {
            // Complements every bit without changing bit order; 0x0000000F becomes 0xFFFFFFF0,
            // which is -16 as an int.
            return ~nValue;
        }

        /// <summary>
        /// 各バイト列の各ビットを反転したものを返す
        /// </summary>
        /// <param name="dwValue">入力</param>
        /// <returns>各ビットを反転したもの</returns>
        protected uint ReverseBits(uint dwValue)
        {
            return ~dwValue;
        }

        /// <summary>
        /// チェックサム計算
        /// </summary>
        /// <param name="dataPtr">データへのポインタ</param>
        /// <param name="uiDataSize">データサイズ</param>
        /// <returns>算出されたチェックサム</returns>
        unsafe protected virtual ushort SETUP_SumValue(byte* dataPtr, uint uiDataSize)
        {
            // A size of 70000 is processed as chunks of 32768, 32768 and 4464. A size of 0 skips
            // the loop and returns 0xFFFF.
            uint offset = 0, sumvalue = 0;
            uint sumhb = 0, count;

            if (uiDataSize != 0)
            {
                do
                {
                    // おおきすぎるとオーバーフロー
                    if (uiDataSize < 32768)
                        count = uiDataSize;
                    else
                        count = 32768;

                    // Because 32768 is even, every chunk starts at an address with the same parity
                    // as dataPtr, and that parity decides the path taken in SETUP_getCksumBad.
                    // Each chunk result is already complemented before it is added.
                    sumhb = SETUP_getCksumBad((dataPtr + offset), count);
                    sumvalue += sumhb;
                    uiDataSize -= count;
                    offset += count;
                } while (uiDataSize != 0);
            }

            // 二度
            sumhb = (sumvalue >> 16) + (sumvalue & 0xffff);
            // Two folds bring the carries back into 16 bits. For example, 0x0001FFFF becomes
            // 0x10000, then 0x10001, and the complement masked to 16 bits is 0xFFFE.
            return (ushort)((~((sumhb >> 16) + sumhb)) & 0xffff);
        }

        /// <summary>
        /// チェックサム取得
        /// </summary>
        /// <param name="data">データへのポインタ</param>
        /// <param name="nbytes">データサイズ</param>
        /// <returns>算出されたチェックサム</returns>
        unsafe protected ushort SETUP_getCksumBad(/*unsigned short*/void* data, uint nbytes)
        {
            uint sum = 0, sum1, sum2;
            byte* pdata = (byte*)data;

            // The branch depends on the pointer's actual address, not on an offset within the
            // file. A leading odd-address byte is added as the high half of a word.
            if (((long)pdata & 1) > 0)
            {
                sum = ((uint)(*pdata)) << 8;
                pdata = pdata + 1;
                nbytes = nbytes - 1;
            }
            // Words are read through ushort pointers, so they use the machine's native byte order.
            uint nwords = nbytes >> 1;

            // 先ず、重複を消す。評価の高速化を計ります。
            sum1 = 0;
            sum2 = 0;
            uint i = 0;
            if (nwords >= 2)
            {
                // The nwords >= 2 guard prevents nwords - 1 from wrapping to a huge uint when
                // nwords is 0. With 5 words, the loop covers words 0 to 3 and leaves i at 4 for
                // the check below; with 4 words, nothing is left over.
                for (i = 0; i < (nwords - 1); i += 2)
                {
                    sum1 = *(ushort*)(pdata + i * 2) + sum1;
                    sum2 = *(ushort*)(pdata + (i + 1) * 2) + sum2;
                }
            }

            // 残余のバイトのためにweとしてベアを保持します
            if (i < nwords)
            {
                // This adds the single word left over when the word count is odd.
                sum = *(ushort*)(pdata + i * 2) + sum;
            }

            // アイテムを追加
            sum = sum2 + sum1 + sum;

            // 奇数バイトに最終バイトのMSBを追加
            if ((nbytes & 1).Equals(1))
            {
                // A trailing odd byte is added as a low byte.
                sum = (*(pdata + nbytes - 1) + sum);        // MSB set to zero
            }

            // エンドイアン中立性を明確にするために、バイトに分割された最下位バイトを使用してachieve。
            sum1 = (sum >> 16) + (sum & 0xFFFF);
            // The second fold absorbs any carry produced by the first, and then the result is
            // complemented.
            sum2 = (sum1 >> 16) + sum1;
            return (ushort)~sum2;
        }

        protected override ushort CheckSizeBinNx4(int len, ref string model)
        {
            // 0xFFFF is returned for any length other than 120856, and model is left unchanged in
            // that case.
            ushort nRtn = 0xFFFF;

            if (120856 == len)
            {
                nRtn = 65012;
                model = "NX300";
            }

            return nRtn;
        }

        protected override int CheckSizeBin(int len)
        {
            int nRtn;

            // Only an exact match with the subclass's GeFileSizeNx4 value passes.
            if (GeFileSizeNx4() == len)
            {
                nRtn = AcRtnStatus.RT_OK;
            }
            else
            {
                nRtn = AcRtnStatus.RT_FILE_SIZE_ERROR;
            }

            return nRtn;
        }

        #endregion
    }
    #endregion
}
