/*
 * Reads and writes one layout of a fixed-size binary setup file, adding an 8-byte block at offset
 * 107164, with its own 16-bit checksum at 107172, on top of what SetupFileLoader handles. Each
 * load and save override calls the base method first and stops with the base result unless it is
 * 3000, so the base layout is handled before this block. Saving writes three property values, then
 * recomputes the block checksum and then the checksum over the first 103352 bytes. The validation
 * overrides tie the version word at offset 4 to 64752 and the length to 107176, and pass other
 * values to the base checks.
 */
namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    /// <summary>
    /// NxヒョウジャクデータファイルⅡ(共通)
    /// </summary>
    public class DataFileNx10v11x : SetupFileLoader
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DataFileNx10v11x()
        {
        }

        /// <summary>
        /// ヒョウジャクバイナリファイル読込
        /// </summary>
        /// <param name="pDat">設定情報映像</param>
        /// <param name="nFileSize">ファイルサイズ</param>
        /// <param name="propRec">プロパティ設定</param>
        /// <returns>成功：Const_DATAFILE.CNST_FILE_RESULT_SUCCESS</returns>
        protected override unsafe int LoadBinNx(void* pDat, int nFileSize, Bus.AdminConsole.AcDocument.RecProperties propRec)
        {
            // xsum is the sum computed from the buffer and xrdat is the sum stored in the file;
            // loading fails when they differ.
            UInt16 xsum;
            UInt16 xrdat;
            int nResult;

            // バイナリ形式読み込み
            nResult = base.LoadBinNx(pDat, nFileSize, propRec);
            // Any base result other than 3000 is returned unchanged, so this block is never read
            // after a failed base load.
            if (3000 != nResult)
            {
                return (nResult);
            }

            // チェックサム
            xsum = SETUP_SumValue(((Byte*)pDat + 107164), 8);
            // The stored sum is the word right after the 8-byte block: the block spans 107164 to
            // 107171 and the sum spans 107172 to 107173.
            xrdat = *(UInt16*)((Byte*)pDat + 107172);
            if (xsum != xrdat)
            {
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 73, xsum, xrdat));

                // A mismatch returns 3023 before any property is set, so propRec keeps only what
                // the base load put into it.
                return 3023;
            }

            // データセット
            propRec.SetValue(1012, *((Byte*)pDat + 107164));      // メンテ用IPアドレス機能
            // Only offset 107164 lies inside the checksummed block; the bytes at 88165 and 87111
            // lie inside the first 103352 bytes and are covered by the whole-binary sum instead.
            propRec.SetValue(1013, *((Byte*)pDat + 88165));       // 画面全体表示のアスペクト
            propRec.SetValue(1014, *((Byte*)pDat + 87111));       // 顔画像の画質

            return (3000);
        }

        /// <summary>
        /// ヒョウジャクバイナリファイル出力
        /// </summary>
        /// <param name="pDat">設定情報映像</param>
        /// <param name="nFileSize">ファイルサイズ</param>
        /// <param name="propRec">プロパティ設定</param>
        /// <returns>成功：Const_DATAFILE.CNST_FILE_RESULT_SUCCESS</returns>
        protected override unsafe int SaveBinNx(void* pDat, int nFileSize, Bus.AdminConsole.AcDocument.RecProperties propRec)
        {
            // intWK32 is reused for every GetValue, and only its low byte is stored, so a value of
            // 300 is written as 44.
            Int32 intWK32 = 0;
            int funcResult;

            // バイナリ形式保存
            funcResult = base.SaveBinNx(pDat, nFileSize, propRec);
            // The base save runs first, so the checksums computed at the end also cover the bytes
            // the base wrote.
            if (3000 != funcResult)
            {
                return (funcResult);
            }

            // CALL SETUPVERDATAFILE0時点　wVersionにはセットされていないため直値でセット
            *(UInt32*)(pDat) = 0xE77EE77E;

            // データ、チェックサム
            propRec.GetValue(1012, ref intWK32);
            *(sbyte*)((Byte*)pDat + 107164) = (sbyte)intWK32;
            // Offsets 88165 and 87111 fall inside the first 103352 bytes, which is why the
            // whole-binary checksum is recomputed after these writes.
            propRec.GetValue(1013, ref intWK32);
            *(sbyte*)((Byte*)pDat + 88165) = (sbyte)intWK32;
            // The order below matters: the block sum is taken after the byte at 107164 is set, and
            // the whole-binary sum comes last because it covers offset 0 and the two bytes written
            // here.
            propRec.GetValue(1014, ref intWK32);
            *(sbyte*)((Byte*)pDat + 87111) = (sbyte)intWK32;

            *(UInt16*)((Byte*)pDat + 107172) = SETUP_SumValue(((Byte*)pDat + 107164), 8);

            // バイナリ全体のチェックサム
            *(UInt16*)((Byte*)pDat + 103352) = SETUP_SumValue((Byte*)pDat, 103352);

            // Both checksums now match the buffer, so LoadBinNx passes its block check on the
            // saved data.
            return (3000);
        }

        /// <summary>
        /// ヒョウジャクCSVファイル読込
        /// </summary>
        /// <param name="pDat">設定情報映像</param>
        /// <param name="nFileSize">ファイルサイズ</param>
        /// <param name="recProp">RecStructData情報</param>
        /// <param name="model">モデル名</param>
        /// <returns>成功：Const_DATAFILE.CNST_FILE_RESULT_SUCCESS</returns>
        protected override unsafe int LoadBinCsvNx(void* pDat, int nFileSize, ref List<RecStructData> recProp, string model)
        {
            // strTmp receives each property's text from GetString and is reset to an empty string
            // when the lookup returns nonzero.
            string strTmp = null;
            int ret;
            Bus.AdminConsole.AcDocument.RecProperties propRec;

            ret = base.LoadBinCsvNx(pDat, nFileSize, ref recProp, model);
            if (3000 != ret)
            {
                return ret;
            }

            // Records are added only when the version word at offset 4 is 64752 or lower, which
            // covers this class's version and the smaller values the derived classes return. A
            // larger version leaves recProp as the base built it.
            if (64752 >= *(UInt16*)((Byte*)pDat + 4))
            {
                // This property set is new and is used only to turn raw bytes into text through
                // GetString; nothing from the buffer is stored in it.
                propRec = new Bus.AdminConsole.AcDocument.RecPropertiesNx1V11x();
                propRec.InitFuncs(true);

                strTmp = null;
                UInt16 xsum;
                UInt16 xrdat;
                // チェックサム
                xsum = SETUP_SumValue(((Byte*)pDat + 107164), 8);
                xrdat = *(UInt16*)((Byte*)pDat + 107172);
                if (xsum != xrdat)
                {
                    AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 377, xsum, xrdat));

                    // The records the base added stay in recProp when this returns 3023.
                    return 3023;
                }

                // csv作成
                if (0 != propRec.GetString(1012, *((Byte*)pDat + 107164), ref strTmp))
                {
                    strTmp = string.Empty;
                }
                // Each record is appended after the ones the base added, so the output follows the
                // class chain from base to derived.
                using (RecStructData rs = new RecStructData("sEevntComExt.bEmgAudio", strTmp, 6040001, 6050002, 6040383, -1, -1, -1))
                {
                    recProp.Add(rs);
                }

                if (0 != propRec.GetString(1013, *((Byte*)pDat + 88165), ref strTmp))
                {
                    strTmp = string.Empty;
                }
                using (RecStructData rs = new RecStructData("sDisplay.sMainMoni.sExt.bNoFitModeFull", strTmp, 6010014, 6050000, 6050088, -1, -1, -1))
                {
                    recProp.Add(rs);
                }

                if (0 != propRec.GetString(1014, *((Byte*)pDat + 87111), ref strTmp))
                {
                    strTmp = string.Empty;
                }
                using (RecStructData rs = new RecStructData("sRecEvent.sFaceAlmSetup.bHighQuality", strTmp, 6010019, 6040169, 6040387, -1, -1, -1))
                {
                    recProp.Add(rs);
                }
            }

            return (3000);
        }

        /// <summary>
        /// ヒョウジャクファイル妥当性チェック
        /// </summary>
        /// <param name="pFileBuf">ヒョウジャクファイル情報</param>
        /// <param name="dwFileLen">ファイルサイズ</param>
        /// <returns>成功：Const_DATAFILE.CNST_FILE_RESULT_SUCCESS</returns>
        protected override unsafe int ValidSetupFileBin(Byte* pFileBuf, int dwFileLen)
        {
            int nResult;

            // ファイルバージョンチェック
            nResult = CheckVerBin(*(UInt16*)(pFileBuf + 4));
            // The first failing check is logged and its code is returned; the size check runs only
            // once the version is accepted.
            if (3000 != nResult)
            {
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 185, *(UInt16*)(pFileBuf + 4)));

                return (nResult);
            }

            // サイズチェック
            nResult = CheckSizeBin(dwFileLen);
            if (3000 != nResult)
            {
                AppLog.Write("Size Error!:" + 193);

                return (nResult);
            }

            return (3000);
        }

        /// <summary>
        /// ヒョウジャクファイルソフトバージョン
        /// </summary>
        /// <returns>ヒョウジャクファイルソフトバージョン</returns>
        protected override UInt16 GetSoftwareVersion()
        {
            // The derived classes return 64751, 64750 and 64749, counting down. The comparisons in
            // LoadBinCsvNx and ValidSetupFileBinCsv rely on that ordering.
            return 64752;
        }

        /// <summary>
        /// ヒョウジャクファイルサイズチェック
        /// </summary>
        /// <returns>ヒョウジャクファイルサイズ</returns>
        protected override int GeFileSizeNx4()
        {
            // This is the checksum offset 107172 plus four bytes, and it equals the length that
            // CheckSizeBinAll accepts.
            return 107176;
        }

        /// <summary>
        /// ソフトバージョン情報セット
        /// </summary>
        /// <param name="pDat">ヒョウジャク情報</param>
        /// <returns>成功：Const_DATAFILE.CNST_FILE_RESULT_SUCCESS 失敗：Others</returns>
        protected override unsafe int SetupVerBin(void* pDat)
        {
            UInt16 uiVer;

            // The version goes at byte offset 4, where the validators read it. Offset 6 gets the
            // sum of its two bytes: 64752 is 0xFCF0, so 0xF0 + 0xFC = 240 + 252 = 492.
            uiVer = GetSoftwareVersion();
            *((UInt16*)pDat + 2) = uiVer;
            *((UInt16*)pDat + 3) = (UInt16)((uiVer & 0x00FF) + (uiVer >> 8));

            return (3000);
        }

        /// <summary>
        /// ヒョウジャクファイル妥当性チェック
        /// </summary>
        /// <param name="pFileBuf">ヒョウジャクファイル情報</param>
        /// <param name="dwFileLen">ファイルサイズ</param>
        /// <returns>成功：Const_DATAFILE.CNST_FILE_RESULT_SUCCESS</returns>
        protected override unsafe int ValidSetupFileBinCsv(Byte* pFileBuf, int dwFileLen)
        {
            // Byte 8 must be 19; otherwise 3014 is returned before the version is read.
            if (*(pFileBuf + 8) != 19)
            {
                return 3014;
            }

            int intResult;

            UInt16 uiFileVer = *(UInt16*)(pFileBuf + 4);

            // Both checks run only when the file's version is at least this class's. Smaller
            // version words, such as those the derived classes write, skip both checks and return
            // 3000.
            if (GetSoftwareVersion() <= uiFileVer)
            {
                // ファイルバージョンチェック
                intResult = CheckVerBinAll(*(UInt16*)(pFileBuf + 4));
                if (3000 != intResult)
                {
                    AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 226, *(UInt16*)(pFileBuf + 4)));

                    return (intResult);
                }

                // サイズチェック
                intResult = CheckSizeBinAll(dwFileLen);
                if (3000 != intResult)
                {
                    AppLog.Write("Size Error!:" + 234);

                    return (intResult);
                }
            }

            return (3000);
        }

        /// <summary>
        /// ファイルバージョンチェック
        /// </summary>
        /// <param name="fileVersion">ファイルのバージョン</param>
        /// <returns>成功：Const_DATAFILE.CNST_FILE_RESULT_SUCCESS</returns>
        protected override int CheckVerBinAll(UInt16 fileVersion)
        {
            // This class's exact version passes. Any other value goes to the base chain, so a
            // version that an ancestor accepts also passes.
            if (64752 != fileVersion)
            {
                return base.CheckVerBinAll(fileVersion);
            }

            return 3000;
        }

        /// <summary>
        /// ヒョウジャクファイルサイズチェック
        /// </summary>
        /// <param name="len">サイズ</param>
        /// <returns>成功：Const_DATAFILE.CNST_FILE_RESULT_SUCCESS　失敗：Const_DATAFILE.CNST_FILE_ERR_SIZE</returns>
        protected override int CheckSizeBinAll(int len)
        {
            // 107176 passes here and any other length is judged by the base; the size is checked
            // separately from the version.
            if (107176 != len)
            {
                return base.CheckSizeBinAll(len);
            }

            return 3000;
        }
    }
}
