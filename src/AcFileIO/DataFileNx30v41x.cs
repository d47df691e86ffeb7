/*
 * Reads, writes and validates the Setup.dat binary image for one firmware generation by extending
 * the parent class's handlers. Each override runs the parent's version first and only then handles
 * the fields this level adds. These are one byte at offset 119405 and an 8-byte block at 125884,
 * which carries its own 16-bit sum at 125892; that sum is checked on load and refreshed on save.
 * On save, values are stored before checksums are recomputed, because each sum covers the bytes
 * just written. The version value 65004 and file size 125896 returned here feed the version, size
 * and CSV file checks, and derived classes chain back through these overrides the same way.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// NX30用 Setup.dat操作クラス
    /// ファームバージョンV41.XX用
    /// </summary>
    public class DataFileNx30v41x : DataFileNx30v40x
    {
        /// <summary>
        /// コンストラクター
        /// </summary>
        public DataFileNx30v41x()
        {
        }

        // ↓Override policies for each Ver ↓
        /// <summary>
        /// Setup.datをバイナリ形式から読み込む
        /// Overrideして各バージョンのポリシーを適用します
        /// </summary>
        /// <param name="pDat">バイナリファイルデータ</param>
        /// <param name="nFileSize">バイナリファイルのサイズ</param>
        /// <param name="propRec">格納するデータテーブル</param>
        /// <returns>処理結果</returns>
        protected override unsafe int LoadBinNx(void* pDat, int nFileSize, RecProperties propRec)
        {
            // The parent fills propRec first; any failure there is passed back unchanged, and none
            // of this level's fields are read.
            int nResult = base.LoadBinNx(pDat, nFileSize, propRec);
            if (nResult != (int)ResultCodes.ERR_CODE_SUCCESS)
            {
                // エラー
                return nResult;
            }

            // The 8-byte block at 125884 is summed with SETUP_SumValue and compared with the
            // 16-bit value stored right after it at 125892; a mismatch rejects the load before any
            // of its bytes reach propRec.
            ushort cksum_cur = SETUP_SumValue((Byte*)pDat + 125884, 8);
            ushort cksum_org = *(ushort*)((Byte*)pDat + 125892);
            if (cksum_cur != cksum_org)
            {
                // The fixed number 75 differs from the one logged by the same test in
                // LoadBinCsvNx, so the log shows which path failed.
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]"
                    , 75
                    , cksum_cur
                    , cksum_org
                ));
                return (int)ResultCodes.ERR_FILE_CRC;       // Error
            }

            // The single byte at offset 119405 is copied as-is into bPoeSupErrDetect.
            propRec.SetValue((int)sFtpCfg.bPoeSupErrDetect, *((Byte*)pDat + 119405));
            // Each of the 8 checksum-covered bytes becomes one element of bVersion: index 0 from
            // offset 125884 up to index 7 from 125891.
            for (int index = 0; index < 8; index++)
            {
                propRec.SetValue((int)sSecPcTls.bVersion, index, *((Byte*)pDat + 125884 + index));
            }

            return (int)ResultCodes.ERR_CODE_SUCCESS;
        }

        /// <summary>
        /// Setup.datファイルデータを書き込む
        /// Overrideして各バージョンのポリシーを適用します
        /// </summary>
        /// <param name="pDat">バイナリファイルデータ</param>
        /// <param name="nFileSize">バイナリファイルのサイズ</param>
        /// <param name="propRec">書き込むデータテーブル</param>
        /// <returns>処理結果</returns>
        protected override unsafe int SaveBinNx(void* pDat, int nFileSize, RecProperties propRec)
        {
            // The parent writes its fields first; only on success does this level overwrite the
            // header word and add its own fields.
            int nResult = base.SaveBinNx(pDat, nFileSize, propRec);
            if (nResult != (int)ResultCodes.ERR_CODE_SUCCESS)
            {
                // エラー
                return nResult;
            }

            // Identifier ID Header INFO
            *((UInt32*)(pDat)) = 0xE77EE77E;

            // The header word above and the byte below both lie inside the first 119448 bytes, so
            // they must be stored before the checksum at offset 119448 is recomputed further down;
            // a change made after that would leave the stored sum stale.
            int nVal = 0;
            propRec.GetValue((int)sFtpCfg.bPoeSupErrDetect, ref nVal);
            *((Byte*)pDat + 119405) = (Byte)nVal;

            // pVerify marks the start of the 8-byte block. Elements 0 to 7 of bVersion are
            // narrowed to one byte each, so a value above 255 keeps only its low 8 bits (300 is
            // stored as 44), and the block sum at 125892 is computed only after all 8 are written.
            Byte* pVerify = (Byte*)pDat + 125884;
            for (int index = 0; index < 8; index++)
            {
                propRec.GetValue((int)sSecPcTls.bVersion, index, ref nVal);
                *(pVerify + index) = (Byte)nVal;
            }

            // CheckSum Value
            *(UInt16*)((Byte*)pDat + 119448) = SETUP_SumValue((Byte*)pDat, 119448);

            // Verify Block Data SumValue
            *(UInt16*)((Byte*)pDat + 125892) = SETUP_SumValue(pVerify, 8);

            return (int)ResultCodes.ERR_CODE_SUCCESS;
        }

        // ↓Override policies for each Ver ↓
        /// <summary>
        /// Setup.datCSVファイルを読み込む
        /// </summary>
        /// <param name="pDat">モデルにリンクしたCSV</param>
        /// <param name="nFileSize">バイナリファイルのサイズ</param>
        /// <param name="recProp">パラメータテーブル</param>
        /// <param name="model">モデル名</param>
        /// <returns>処理結果</returns>
        unsafe protected override int LoadBinCsvNx(void* pDat, int nFileSize, ref List<RecStructData> recProp, string model)
        {
            string strWk = null;

            // The parent appends its own records to recProp first; on failure the list is returned
            // as the parent left it.
            int nResult = base.LoadBinCsvNx(pDat, nFileSize, ref recProp, model);
            if (nResult != (int)ResultCodes.ERR_CODE_SUCCESS)
            {
                // エラー
                return nResult;
            }

            // The UInt16 at offset 4 is the file's version value as written by SetupVerBin.
            // Records are added only when it is 65004 or lower, which covers this class's own
            // value and the values 65003 and 65002 used by the two derived classes, so their files
            // pass through here when their overrides call base.
            if (*(UInt16*)((Byte*)pDat + 4) <= 65004)
            {
                // recTemp is a scratch property table used only to turn raw byte values into
                // display strings through GetString, and InitFuncs(true) runs before any lookup.
                RecProperties recTemp = new RecPropertiesNx3V41x();
                recTemp.InitFuncs(true);

                strWk = null;

                // チェックサムを見る
                ushort cksum_cur = SETUP_SumValue((Byte*)pDat + 125884, 8);
                // This is the same block test as in LoadBinNx; here it stops record building, so a
                // corrupt block yields ERR_FILE_CRC instead of records built from it.
                ushort cksum_org = *(ushort*)((Byte*)pDat + 125892);
                if (cksum_cur != cksum_org)
                {
                    AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]"
                        , 396
                        , cksum_cur
                        , cksum_org
                    ));
                    return (int)ResultCodes.ERR_FILE_CRC;       // Error
                }

                // bPoeSupErrDetect
                if (recTemp.GetString((int)sFtpCfg.bPoeSupErrDetect, *((Byte*)pDat + 119405), ref strWk) != 0)
                {
                    // no data
                    strWk = string.Empty;
                }
                // A nonzero GetString result leaves strWk empty, but the record is still added,
                // with an empty value.
                RecStructData rec = new RecStructData("sMaintenance.bPoeSupErrDetect", strWk
                    , 6010017, 6080002, 6080235, -1, -1, -1);
                recProp.Add(rec);

                // Only elements 1 and 2 of bVersion (offsets 125885 and 125886) become records at
                // this level; the v43 derived class adds element 3 from 125887.
                if (recTemp.GetString((int)sSecPcTls.bVersion, *((Byte*)pDat + 125885), ref strWk) != 0)
                {
                    // no data
                    strWk = string.Empty;
                }
                rec = new RecStructData("sSecPcTls.bVersion[1]", strWk, 6010019,
                    6040279, 6040281,
                    6000391, -1, -1);
                recProp.Add(rec);

                if (recTemp.GetString((int)sSecPcTls.bVersion, *((Byte*)pDat + 125886), ref strWk) != 0)
                {
                    // no data
                    strWk = string.Empty;
                }
                rec = new RecStructData("sSecPcTls.bVersion[2]", strWk, 6010019,
                    6040279, 6040281,
                    6000392, -1, -1);
                recProp.Add(rec);
            }

            return (int)ResultCodes.ERR_CODE_SUCCESS;
        }

        // ↓Override policies for each Ver ↓
        /// <summary>
        /// Setupファイルをバイナリ形式でのチェック
        /// </summary>
        /// <param name="pFileBuf">チェックするデータのポインタ</param>
        /// <param name="dwFileLen">データサイズ</param>
        /// <returns>処理結果</returns>
        unsafe protected override int ValidSetupFileBin(Byte* pFileBuf, int dwFileLen)
        {
            // CheckVerBin judges the version value at offset 4 before the size is looked at, and
            // the log shows that value in hex.
            int nResult = CheckVerBin(*((UInt16*)(pFileBuf + 4)));
            if (nResult != (int)ResultCodes.ERR_CODE_SUCCESS)
            {
                // エラー
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}"
                    , 191
                    , *((UInt16*)(pFileBuf + 4))
                ));
                return nResult;
            }
            // CheckSizeBin compares dwFileLen with GeFileSizeNx4(), which is 125896 for this
            // class.
            nResult = CheckSizeBin(dwFileLen);
            if (nResult != (int)ResultCodes.ERR_CODE_SUCCESS)
            {
                // エラー
                AppLog.Write("Size Error!:" + 199);
                return nResult;
            }
            return (int)ResultCodes.ERR_CODE_SUCCESS;
        }

        /// <summary>
        /// SetupDataVersionを取得する
        /// </summary>
        /// <returns></returns>
        protected override ushort GetSoftwareVersion()
        {
            // SetupVerBin stamps this version value into saved files, and ValidSetupFileBinCsv and
            // CheckVerBinAll compare against it; the derived classes return the smaller values
            // 65003 and 65002.
            return 65004;
        }

        /// <summary>
        /// ファイルサイズを取得
        /// </summary>
        /// <returns></returns>
        protected override int GeFileSizeNx4()
        {
            // This is the expected length of a file of this generation; CheckSizeBin in the base
            // class reads it through this virtual call.
            return 125896;
        }

        // ↓Override policies for each Ver ↓
        /// <summary>
        /// バイナリのバージョン情報を書き込む
        /// </summary>
        /// <param name="pDat">バイナリファイルのスタート先頭アドレス</param>
        /// <returns>処理結果</returns>
        unsafe protected override int SetupVerBin(void* pDat)
        {
            // Offset 4 gets the version, and offset 6 gets the sum of its low and high bytes:
            // 65004 is 0xFDEC, so 0xEC + 0xFD = 236 + 253 = 489 is stored.
            ushort version = GetSoftwareVersion();
            *((ushort*)((Byte*)pDat + 4)) = version;
            *((ushort*)((Byte*)pDat + 4 + sizeof(UInt16))) = (ushort)((version & 0xFF) + (version >> 8));
            return (int)ResultCodes.ERR_CODE_SUCCESS;
        }

        /// <summary>
        /// バイナリCSVファイルをチェックする
        /// </summary>
        /// <param name="pFileBuf">ファイルの先頭ポインタ</param>
        /// <param name="dwFileLen">ファイルサイズ</param>
        /// <returns>処理結果</returns>
        unsafe protected override int ValidSetupFileBinCsv(byte* pFileBuf, int dwFileLen)
        {
            //File Type Check
            if (*(pFileBuf + 8) != 17)
            {
                // A file whose byte at offset 8 is not 17 is rejected with ERR_DATA_TYPE before
                // its version is read.
                return (int)ResultCodes.ERR_DATA_TYPE;
            }

            int nResult;
            ushort fileVer = *((UInt16*)(pFileBuf + 4));
            ushort nowVer = GetSoftwareVersion();
            // Checks run only when the file's version value is 65004 or higher; a file with a
            // lower value returns success here without any version or size check.
            if (nowVer <= fileVer)
            {
                // Version Check
                nResult = CheckVerBinAll(fileVer);
                if (nResult != (int)ResultCodes.ERR_CODE_SUCCESS)
                {
                    // エラー
                    AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}"
                        , 232
                        , *((UInt16*)(pFileBuf + 4))
                    ));
                    return nResult;
                }

                // File Size Check
                nResult = CheckSizeBinAll(dwFileLen);
                if (nResult != (int)ResultCodes.ERR_CODE_SUCCESS)
                {
                    // エラー
                    AppLog.Write("Size Error!:" + 240);
                    return nResult;
                }
            }
            return (int)ResultCodes.ERR_CODE_SUCCESS;
        }

        // ↓Override policies for each Ver ↓
        /// <summary>
        /// ファイルバージョンチェック
        /// </summary>
        /// <param name="fileVersion">チェックするバージョンデータ</param>
        /// <returns>処理結果</returns>
        protected override int CheckVerBinAll(ushort fileVersion)
        {
            // An exact match of 65004 is accepted here, and any other value is left to the
            // parent's implementation, so accepted values build up along the inheritance chain.
            if (65004 != fileVersion)
            {
                return base.CheckVerBinAll(fileVersion);
            }
            return (int)ResultCodes.ERR_CODE_SUCCESS;
        }

        // ↓Override policies for each Ver ↓
        /// <summary>
        /// ファイルサイズチェック
        /// サイズが正しいかどうかを解析する
        /// </summary>
        /// <param name="len">ファイルサイズ</param>
        /// <returns>処理結果</returns>
        protected override int CheckSizeBinAll(int len)
        {
            // Likewise, only 125896 is settled here, and other lengths go to the parent.
            if (125896 != len)
            {
                return base.CheckSizeBinAll(len);
            }
            return (int)ResultCodes.ERR_CODE_SUCCESS;
        }
        // ↑Override policies for each Ver ↑
    }
}
