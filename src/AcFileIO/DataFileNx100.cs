/*
 * Shared base for NX100 file handling: every byte is inverted just before a binary file is
 * written, the file size is recognised only by exact length, and a 16-bit checksum routine is
 * provided for subclasses. SETUP_SumValue splits data into chunks of at most 32768 bytes and
 * combines the per-chunk results of SETUP_getCksumBad. SETUP_getCksumBad sums 16-bit words with
 * carry folding and returns the complement.
 */
namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    using System.Collections.Generic;

    using Lorvolin.Bus.AdminConsole;
    using Lorvolin.Bus.AdminConsole.AcDocument;

    /// <summary>
    /// クラス(共通ﾌｧｲﾙ入出力(NX100用))
    /// </summary>
    public abstract class DataFileNx100 : DataFileCtrlNx
    {
        /// <summary>
        /// リスト（RecStrct）(NX100)
        /// </summary>
        protected List<RecStructData> m_fRecPropNx4;

        /// <summary>
        /// ﾊﾞｲﾅﾘﾌｧｲﾙ読み込み用(CSVレコードプロパティ＋ビットNX100用)
        /// </summary>
        protected abstract override unsafe int LoadBinCsvNx(void* pDat, int nFileSize, ref List<RecStructData> recProp, string model);

        /// <summary>
        /// 設定バックアップファイルレイアウトチェック(U2&amp;NX100)
        /// </summary>
        protected abstract override unsafe int ValidSetupFileBinCsv(byte* pFileBuf, int dwFileLen);

        /// <summary>
        /// 書出し(NX対応)
        /// </summary>
        protected override unsafe int WriteBinary(string binFileName, byte* buf, int bufLen)
        {
            // Every byte of the caller's buffer is complemented in place before the base write, so
            // the buffer no longer holds its original data afterwards. With bufLen of zero or
            // less, nothing is changed.
            int ix = 0;

            if (0 < bufLen)
            {
                do
                {
                    *(sbyte*)(buf + ix) = (sbyte)~*(buf + ix);
                } while (++ix < bufLen);
            }

            return base.WriteBinary(binFileName, buf, bufLen);
        }

        #region #3451

        /// <summary>
        /// ﾊﾞｲﾅﾘﾌｧｲﾙ読み込み用(NX網定義ファイルに基づいた形式)
        /// </summary>
        protected override unsafe int LoadBinNx(void* pDat, int nFileSize, RecProperties propRec)
        { 
            // Returns success without reading anything from pDat.
            return (int)ProcessStatus.SUCCESS;
        }
        
        /// <summary>
        /// ビットリバース
        /// </summary>
        protected int ReverseBits(int nValue)
        {
            // Returns the bitwise complement, so 0 becomes -1; the order of the bits is not
            // changed.
            return ~nValue;
        }
        
        /// <summary>
        /// ビットリバース
        /// </summary>
        protected uint ReverseBits(uint dwValue)
        {
            return ~dwValue;
        }
        #endregion #3451
        
        /// <summary>
        /// チェックサム算出
        /// </summary>
        protected virtual unsafe ushort SETUP_SumValue(byte* dataPtr, uint uiDataSize)
        {
            uint sumTemp = 0;
            uint targetSize;
            uint dataIndex = 0;
            // Each chunk is at most 0x8000 bytes, so 70000 bytes are summed as 32768, 32768 and
            // 4464. The 30528-byte block from the NV format fits in one chunk.
            while (uiDataSize > 0)
            {
                if (uiDataSize > 0x7FFF + 1)
                {
                    targetSize = 0x7FFF + 1;
                }
                else
                {
                    targetSize = uiDataSize;
                }
                sumTemp += SETUP_getCksumBad(&dataPtr[dataIndex], targetSize);
                uiDataSize -= targetSize;
                dataIndex += targetSize;
            }
            // The 32-bit total of the chunk results is folded twice into 16 bits before the final
            // complement.
            sumTemp = (sumTemp >> 16) + (sumTemp & 0xFFFF);
            return (ushort)~(ushort)((sumTemp >> 16) + sumTemp);
        }
        
        /// <summary>
        /// SETUP_getCksumBadと同等 net用に変更(キャストを修正)
        /// </summary>
        protected unsafe ushort SETUP_getCksumBad(void *data, uint nbytes)
        {
            uint sumTemp = 0;
            uint nIndex = 0;
            byte* dataPtr = ( byte* )data;

            // When the start address is odd, the first byte is taken as the high half of a word,
            // so the rest is read from an even address.
            if ((((int)data & 1)) != 0)
            {
                sumTemp = ( uint )dataPtr[0] << 8;
                dataPtr++;
                nbytes--;
            }

            uint loopCount = 0;
            uint sumTmp1 = 0;
            uint sumTmp2 = 0;
            // Words are summed two at a time into two accumulators. With 8 bytes there are 4 words
            // and loopCount is 3, so the loop reads words 0-1 and then 2-3. With 10 bytes, the
            // fifth word is added by the check below.
            if ((nbytes >> 1) >= 2)
            {
                loopCount = (nbytes >> 1) - 1;
                for (; nIndex < loopCount; nIndex += 2)
                {
                    // Words are read in the machine's native byte order.
                    sumTmp1 += *( ushort* )&dataPtr[nIndex * sizeof(ushort)];
                    sumTmp2 += *( ushort* )&dataPtr[ nIndex * sizeof( ushort ) + 2];
                }

            }
            if (nIndex < (nbytes >> 1))
            {
                sumTemp += *( ushort* )&dataPtr[nIndex * sizeof( ushort )];
            }
            sumTemp = sumTmp2 + sumTmp1 + sumTemp;
            if ((nbytes & 1) != 0)
            {
                // A trailing odd byte is added as a low-order value.
                sumTemp += dataPtr[nbytes - 1];
            }
            // Two folds bring any carries back into 16 bits before the complement.
            sumTemp = (sumTemp >> 16) + (sumTemp & 0xFFFF);
            return (ushort)~(ushort)((sumTemp >> 16) + (sumTemp & 0xFFFF));
        }
        
        /// <summary>
        /// ファイルサイズチェック
        /// </summary>
        protected override ushort CheckSizeBinNx4(int len, ref string model)
        {
            ushort sw = 0x0000FFFF;
           
            // Only a length of 107164 is recognised: model is set to NX100 and 64753 is returned.
            // Any other length returns 0xFFFF and leaves model unchanged.
            if (len == 107164)
            {
                sw = 64753;
                model = "NX100";
            }

            return (sw);
        }
        
        /// <summary>
        /// ファイルサイズチェック
        /// </summary>
        protected override int CheckSizeBin(int len)
        {
            int rc;

            // Only an exact match with GeFileSizeNx4 passes; no base check is consulted.
            if (this.GeFileSizeNx4() == len)
            {
                rc = (int)ProcessStatus.SUCCESS;
            }
            else
            {
                rc = (int)ProcessStatus.ERR_FORMAT_SIZE;
            }

            return (rc);
        }
    }
}
