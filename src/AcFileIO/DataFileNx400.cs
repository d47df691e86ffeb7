/*
 * Holds the parts shared by the NX400-family Setup.dat handlers: a byte-inverting writer, a
 * LoadBinNx that does nothing, the 16-bit checksum routines and the size checks. The
 * version-specific classes override LoadBinCsvNx and ValidSetupFileBinCsv, and call SETUP_SumValue
 * to verify or refresh the sums stored in the file. SETUP_SumValue splits a range into pieces of
 * at most 0x8000 bytes, takes a complemented 16-bit sum of each with SETUP_getCksumBad, then folds
 * and complements the total. CheckSizeBin reads the expected length through the virtual
 * GeFileSizeNx4, so each subclass supplies its own.
 */
using System;
using System.Collections.Generic;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// NX400共通 Setup.dat操作クラス
    /// </summary>
    public abstract partial class DataFileNx400 : DataFileCtrlNx
    {
        /// <summary>
        /// パラメータテーブル
        /// </summary>
        protected List<RecStructData> m_fRecPropNx4;

        /// <summary>
        /// Setup.datCSVファイルを読み込む
        /// </summary>
        /// <param name="pDat">モデルにリンクしたCSV</param>
        /// <param name="nFileSize">バイナリファイルのサイズ</param>
        /// <param name="recProp">パラメータテーブル</param>
        /// <param name="model">モデル名</param>
        /// <returns>処理結果</returns>
        protected abstract override unsafe int LoadBinCsvNx(void* pDat, int nFileSize, ref List<RecStructData> recProp, string model);

        /// <summary>
        /// バイナリCSVファイルをチェックする
        /// </summary>
        /// <param name="pFileBuf">ファイルの先頭ポインタ</param>
        /// <param name="dwFileLen">ファイルサイズ</param>
        /// <returns>処理結果</returns>
        protected abstract override unsafe int ValidSetupFileBinCsv(byte* pFileBuf, int dwFileLen);

        /// <summary>
        /// コンストラクター
        /// </summary>
        public DataFileNx400()
        {
        }

        /// <summary>
        /// バイナリのsetupファイルを書き込む Nx400
        /// </summary>
        /// <param name="binFileName">バイナリファイル名</param>
        /// <param name="buf">書き出すデータ配列</param>
        /// <param name="bufLen">書き出しデータの長さ</param>
        /// <returns>処理結果</returns>
        unsafe protected override int WriteBinary(string binFileName, byte* buf, int bufLen)
        {
            // Every byte of buf is inverted in place (0x00 becomes 0xFF, 0x3C becomes 0xC3) before
            // the parent writes it, so the caller's buffer holds the inverted data afterwards;
            // with a bufLen of zero or less, the data is passed on untouched.
            int i = 0;
            if (0 < bufLen)
            {
                do
                {
                    *(buf + i) = (byte)(~(*(buf + i) & 0xff));
                    i++;
                } while (i < bufLen);
            }
            return base.WriteBinary(binFileName, buf, bufLen);
        }

        /// <summary>
        /// SetupをLoadする。
        /// 各ファームバージョン固有の処理を仮想化して処理する。
        /// </summary>
        /// <param name="pDat">モデルにリンクしたCSV</param>
        /// <param name="nFileSize">バイナリファイルのサイズ</param>
        /// <param name="propRec">書き込むデータテーブル</param>
        /// <returns>処理結果</returns>
        protected override unsafe int LoadBinNx(void* pDat, int nFileSize, RecProperties propRec)
        {
            // Returns success without reading pDat or touching propRec.
            return (int)ResultCodes.ERR_CODE_SUCCESS;
        }

        /// <summary>
        /// 符号を反転させる
        /// </summary>
        /// <param name="nValue">数値</param>
        /// <returns>符号反転した数値</returns>
        protected int ReverseBits(int nValue)
        {
            // This is a bitwise complement, not a negation: 5 gives -6 and 0 gives -1.
            return ~nValue;
        }

        /// <summary>
        /// 符号を反転させる
        /// </summary>
        /// <param name="dwValue">数値</param>
        /// <returns>符号反転した数値</returns>
        protected uint ReverseBits(uint dwValue)
        {
            // Bitwise complement: 0 gives 0xFFFFFFFF and 0xFFFFFFFF gives 0.
            return ~dwValue;
        }

        /// <summary>
        /// チェックサムチェック
        /// 検証
        /// </summary>
        /// <param name="dataPtr">データPtr</param>
        /// <param name="uiDataSize">データサイズ</param>
        /// <returns>チェック判定</returns>
        unsafe protected virtual ushort SETUP_SumValue(Byte* dataPtr, UInt32 uiDataSize)
        {
            // For example, 119448 bytes are summed as pieces of 32768, 32768, 32768 and 21144
            // bytes, each starting 0x8000 bytes after the previous one; a size of 0 skips the loop
            // and returns 0xFFFF.
            uint uiSum = 0u;
             uint _uiSize;
            UInt32 uiCount = 0u;
            if (uiDataSize != 0)
            {
                do
                {
                    if (uiDataSize <= 0x8000)
                    {
                        _uiSize = uiDataSize;
                    }
                    else
                    {
                        _uiSize = 0x8000;
                    }
                    // Each piece's result is already complemented, and these 16-bit results are
                    // added together in uiSum.
                    uiSum = SETUP_getCksumBad(dataPtr + uiCount, _uiSize) + uiSum;
                    uiDataSize -= _uiSize;
                    uiCount = _uiSize + uiCount;
                }
                while (uiDataSize != 0);
            }
            // Carries above bit 15 are folded back once here and again in the return, and the
            // result is complemented and truncated to 16 bits.
            uiSum = (uiSum >> 16) + (uiSum & 0xFFFF);
            return (ushort)(~((uiSum >> 16) + uiSum));
        }

        /// <summary>
        /// SETUP_SumValue passes at most 0x8000 bytes per call, so each of the two word
        /// accumulators takes at most 8192 words and stays far below the uint limit.
        /// </summary>
        unsafe protected ushort SETUP_getCksumBad(void* data, UInt32 nbytes)
        {
            uint sum0;
            uint i;
            byte* ptr;
            sum0 = 0;
            ptr = (byte*)data;

            // If the start address is odd, the first byte is taken on its own and shifted into the
            // high 8 bits, so the remaining words are read from an even address.
            if ((((uint)data) & 1) != 0)
            {
                sum0 = (uint)(*((byte*)data)) << 8;
                ptr = (byte*)data + 1;
                nbytes--;
            }
            uint sum2;
            uint sum1 = 0;
            sum2 = 0;
            i = 0;
            // Full 16-bit words are read in native byte order, two per pass, into separate
            // accumulators.
            uint nWords = nbytes >> 1;
            if (2 <= nWords)
            {
                // Trace: nWords 5 gives iLast 4, so passes at i 0 and 2 cover words 0 to 3, i ends
                // at 4, and word 4 is added below; with nWords 4, words 0 to 3 are covered and
                // nothing is left over.
                uint iLast = nWords - 1;
                do
                {
                    sum1 = *(ushort*)(ptr + i * 2) + sum1;
                    sum2 = *(ushort*)(ptr + i * 2 + 2) + sum2;
                    i = i + 2;
                }
                while (i < iLast);
            }
            if (i < nWords)
            {
                sum0 = *(ushort*)(ptr + i * 2) + sum0;
            }
            sum0 = sum2 + sum1 + sum0;
            // A trailing odd byte is added unshifted, into the low 8 bits.
            if (nbytes % 2 != 0) 
            {
                sum0 = *(ptr + nbytes - 1) + sum0;
            }
            // Two folds bring all carries into 16 bits before the complement.
            sum0 = (sum0 >> 16) + (sum0 & 0xFFFF);
            return (ushort)(~((sum0 >> 16) + (sum0 & 0xFFFF)));
        }

        /// <summary>
        /// ファイルサイズチェック
        /// サイズが正しいかどうかを解析する
        /// </summary>
        /// <param name="len">ファイルサイズ</param>
        /// <param name="model">モデル名(出力)</param>
        /// <returns>筐体カテゴリ</returns>
        protected override UInt16 CheckSizeBinNx4(int len, ref string model)
        {
            // Returns 65535 and leaves model untouched, unless len is exactly 301916, which yields
            // 65526 and model "NX400".
            UInt16 nwork = 65535;
            if (301916 == len)
            {
                nwork = 65526;
                model = "NX400";
            }
            return nwork;
        }

        /// <summary>
        /// ファイルサイズチェックでバージョンを取得用
        /// サイズが正しいかどうかを解析する
        /// </summary>
        /// <param name="len">チェックするファイルサイズ</param>
        /// <returns>処理結果</returns>
        protected override int CheckSizeBin(int len)
        {
            int nResult;
            // GeFileSizeNx4 is virtual, so the length compared is the one returned by the concrete
            // subclass, such as 125908 for the v43 handler.
            if (GeFileSizeNx4() == len)
            {
                nResult = (int)ResultCodes.ERR_CODE_SUCCESS;
            }
            else
            {
                nResult = (int)ResultCodes.ERR_FILE_SIZE;
            }

            return nResult;
        }
    }
}
