/*
 * Adds an 80-byte block at offset 107188, checksummed at 107268, holding three single-byte
 * settings at 107188 to 107190 and two 33-byte UTF-8 string fields at 107196 and 107232. Load and
 * save run the v30x methods first and touch this block only afterwards. Everything written here
 * lies past offset 103352, except the value at offset 0, which the base already wrote before
 * taking its whole-binary sum. So saving recomputes only this block's checksum. The CSV path adds
 * five records read from the same offsets, and the version word 64750 and size 107272 mark this
 * layout.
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
    public class DataFileNx10v31x : DataFileNx10v30x
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DataFileNx10v31x()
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
            // xsum is computed from the buffer and xrdat is read from the file.
            UInt16 xsum;
            UInt16 xrdat;
            string strTmp;
            int nResult;

            // バイナリ形式読み込み
            nResult = base.LoadBinNx(pDat, nFileSize, propRec);
            // The v30x and v11x blocks are loaded and checked before this one.
            if (3000 != nResult)
            {
                return (nResult);
            }

            // チェックサム
            xsum = SETUP_SumValue(((Byte*)pDat + 107188), 80);
            // The block runs from 107188 to 107267 (80 bytes), and its sum word sits right after
            // it at 107268.
            xrdat = *(UInt16*)((Byte*)pDat + 107268);
            if (xsum != xrdat)
            {
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 74, xsum, xrdat));

                // Both string fields are skipped as well when the sum does not match.
                return 3023;
            }

            // データセット
            propRec.SetValue(1018, *((Byte*)pDat + 107188));  // SNMP ユーザー名
            propRec.SetValue(1019, *((Byte*)pDat + 107189));  // SNMP 認証方式
            propRec.SetValue(1020, *((Byte*)pDat + 107190));  // SNMP 暗号化方式

            // SNMP ユーザー名
            strTmp = GetStringUtf8((Byte*)pDat + 107196, 33);
            // The field at 107196 ends at 107228, leaving a gap before the next field at 107232.
            // Both fields are read with the same 33-byte length.
            propRec.SetValue(1021, strTmp);                      // SNMP ユーザー名

            // SNMP パスワード (未使用)
            strTmp = GetStringUtf8((Byte*)pDat + 107232, 33);
            // The field ends at 107264, before the sum word at 107268.
            propRec.SetValue(1022, strTmp);                      // SNMP パスワード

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
            Int32 intIdx;
            Byte* tmpPtr;
            Int32 intWK32 = 0;
            int funcResult;
            Encoding enc;
            // strTmp receives the two string properties in turn.
            string strTmp = null;

            // バイナリ形式保存
            funcResult = base.SaveBinNx(pDat, nFileSize, propRec);
            if (3000 != funcResult)
            {
                return (funcResult);
            }
            // UTF-8 is used here to write these fields, and GetStringUtf8 is used to read them
            // back.
            enc = Encoding.GetEncoding("utf-8");

            // CALL SETUPVERDATAFILE0時点　wVersionにはセットされていないため直値でセット
            *(UInt32*)(pDat) = 0xE77EE77E;

            // データセット
            propRec.GetValue(1018, ref intWK32);  // SNMP ユーザー名
            *(sbyte*)((Byte*)pDat + 107188) = (sbyte)intWK32;
            // Only each value's low byte is stored, so 257 is written as 1.
            propRec.GetValue(1019, ref intWK32);  // SNMP 認証方式
            *(sbyte*)((Byte*)pDat + 107189) = (sbyte)intWK32;
            propRec.GetValue(1020, ref intWK32);  // SNMP 暗号化方式
            *(sbyte*)((Byte*)pDat + 107190) = (sbyte)intWK32;

            // SNMP ユーザー名
            propRec.GetValue(1021, ref strTmp);  // SNMP ユーザー名
            // At most 33 bytes of the UTF-8 encoding are copied, so a 40-byte encoding keeps only
            // its first 33 bytes. An empty string skips the copy.
            byte[] bytTmp = enc.GetBytes(strTmp);
            intIdx = 0;
            if (bytTmp.Length > 0)
            {
                tmpPtr = (Byte*)pDat + 107196;
                // The loop stops at whichever is shorter, the encoding or the 33-byte field.
                while (intIdx < bytTmp.Length && intIdx < 33)
                {
                    *(tmpPtr + intIdx) = bytTmp[intIdx];
                    intIdx++;
                }
            }

            // SNMP パスワード (未使用)
            propRec.GetValue(1022, ref strTmp);
            // The second field follows the same rule at 107232.
            bytTmp = enc.GetBytes(strTmp);
            intIdx = 0;
            if (bytTmp.Length > 0)
            {
                tmpPtr = (Byte*)pDat + 107232;
                while (intIdx < bytTmp.Length && intIdx < 33)
                {
                    *(tmpPtr + intIdx) = bytTmp[intIdx];
                    intIdx++;
                }
            }

            *(UInt16*)((Byte*)pDat + 107268) = SETUP_SumValue(((Byte*)pDat + 107188), 80);

            // Only the block sum is recomputed, after both string fields are written, because none
            // of this block lies within the first 103352 bytes.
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
            string strTmp = null;
            int ret;
            Bus.AdminConsole.AcDocument.RecProperties propRec;

            ret = base.LoadBinCsvNx(pDat, nFileSize, ref recProp, model);
            // Base records from v30x and v11x come first in recProp.
            if (3000 != ret)
            {
                return ret;
            }

            // Records are added only for version 64750 or lower. v11x and v30x files (64752,
            // 64751) skip them.
            if (64750 >= *(UInt16*)((Byte*)pDat + 4))
            {
                propRec = new Bus.AdminConsole.AcDocument.RecPropertiesNx1V31x();

                // The property set exists only to turn the three bytes into text through
                // GetString.
                propRec.InitFuncs(true);

                strTmp = null;
                UInt16 xsum;
                UInt16 xrdat;

                // チェックサム
                xsum = SETUP_SumValue(((Byte*)pDat + 107188), 80);
                xrdat = *(UInt16*)((Byte*)pDat + 107268);
                if (xsum != xrdat)
                {
                    AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 395, xsum, xrdat));

                    // 3023 leaves the records the base already added in recProp.
                    return 3023;
                }

                // csv作成
                if (0 != propRec.GetString(1018, *((Byte*)pDat + 107188), ref strTmp))
                {
                    strTmp = string.Empty;
                }
                // Each GetString lookup that returns nonzero gives an empty value instead of
                // failing the load.
                using (RecStructData rs = new RecStructData("sNwSnmpExt.bUserName", strTmp, 6010015, 6060047, 6060110, -1, -1))
                {
                    recProp.Add(rs);
                }

                if (0 != propRec.GetString(1019, *((Byte*)pDat + 107189), ref strTmp))
                {
                    strTmp = string.Empty;
                }
                using (RecStructData rs = new RecStructData("sNwSnmpExt.bAuthType", strTmp, 6010015, 6060047, 6060117, -1, -1))
                {
                    recProp.Add(rs);
                }

                if (0 != propRec.GetString(1020, *((Byte*)pDat + 107190), ref strTmp))
                {
                    strTmp = string.Empty;
                }
                using (RecStructData rs = new RecStructData("sNwSnmpExt.bEncType", strTmp, 6010015, 6060047, 6060120, -1, -1))
                {
                    recProp.Add(rs);
                }

                // SNMP ユーザー名(未使用)
                strTmp = GetStringUtf8((Byte*)pDat + 107196, 33);
                // These records are read with the same GetStringUtf8 call and length as LoadBinNx,
                // so both paths give the same text for the same buffer.
                using (RecStructData rs = new RecStructData("sNwSnmpExt.bUserName", strTmp, 6010015, 6060047, 6000254, -1, -1))
                {
                    recProp.Add(rs);
                }

                // SNMP パスワード(未使用)
                strTmp = GetStringUtf8((Byte*)pDat + 107232, 33);
                // The second field is read at 107232 with the same 33-byte length.
                using (RecStructData rs = new RecStructData("sNwSnmpExt.bPassword", strTmp, 6010015, 6060047, 6000255, -1, -1))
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
            // The version is checked first, and a failure there returns without a size check.
            if (3000 != nResult)
            {
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 201, *(UInt16*)(pFileBuf + 4)));

                return (nResult);
            }

            // サイズチェック
            nResult = CheckSizeBin(dwFileLen);
            if (3000 != nResult)
            {
                AppLog.Write("Size Error!:" + 209);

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
            // 64750 is 0xFCEE, one below the v30x version.
            return 64750;
        }

        /// <summary>
        /// ヒョウジャクファイルサイズチェック
        /// </summary>
        /// <returns>ヒョウジャクファイルサイズ</returns>
        protected override int GeFileSizeNx4()
        {
            // This is 107268 + 4. The next layout's block starts at this offset.
            return 107272;
        }

        /// <summary>
        /// ソフトバージョン情報セット
        /// </summary>
        /// <param name="pDat">ヒョウジャク情報</param>
        /// <returns>成功：Const_DATAFILE.CNST_FILE_RESULT_SUCCESS 失敗：Others</returns>
        protected override unsafe int SetupVerBin(void* pDat)
        {
            UInt16 uiVer;

            // Offset 6 gets 0xEE + 0xFC = 238 + 252 = 490.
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
            if (*(pFileBuf + 8) != 19)
            {
                return 3014;
            }

            int intResult;

            UInt16 uiFileVer = *(UInt16*)(pFileBuf + 4);

            // v11x and v30x files (64752, 64751) pass this test and are judged by the base
            // overrides; 64750 is handled by the override below.
            if (GetSoftwareVersion() <= uiFileVer)
            {
                // ファイルバージョンチェック
                intResult = CheckVerBinAll(*(UInt16*)(pFileBuf + 4));
                if (3000 != intResult)
                {
                    AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 242, *(UInt16*)(pFileBuf + 4)));

                    return (intResult);
                }

                // サイズチェック
                intResult = CheckSizeBinAll(dwFileLen);
                if (3000 != intResult)
                {
                    AppLog.Write("Size Error!:" + 250);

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
            // Versions 64751 and 64752 are accepted further down the chain.
            if (64750 != fileVersion)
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
            // The lengths 107188 and 107176 are accepted by the base overrides.
            if (107272 != len)
            {
                return base.CheckSizeBinAll(len);
            }

            return 3000;
        }
    }
}
