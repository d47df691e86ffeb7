/*
 * Adds a 448-byte block at offset 107272, checksummed at 107720, holding eight 56-byte alarm
 * entries. It also handles two more 192-entry byte arrays and one byte inside the first 103352
 * bytes. Besides its own block, LoadBinNx here checks the whole-binary sum before setting any
 * property. Save runs the v31x save first; it writes the arrays, the byte at 76210 and the alarm
 * entries, then rewrites the whole-binary sum and then the block sum. The CSV path emits the array
 * bytes as decimal text plus the alarm fields, and the version word 64749 and size 107724 mark
 * this layout.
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
    public class DataFileNx10v40x : DataFileNx10v31x
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DataFileNx10v40x()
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
            UInt16 xsum;
            UInt16 xrdat;
            int intIdx;
            string strTmp;
            Byte* tmpPtr;
            // nResult carries the base result through the chain.
            int nResult;

            // バイナリ形式読み込み
            nResult = base.LoadBinNx(pDat, nFileSize, propRec);
            // All earlier blocks are loaded and checked before either sum here.
            if (3000 != nResult)
            {
                return (nResult);
            }

            // チェックサム(全体)
            xsum = SETUP_SumValue(((Byte*)pDat), 103352);
            // The sum of bytes 0 to 103351 must equal the word stored at 103352. The saves in
            // v11x, v30x and this class all write that word.
            xrdat = *(UInt16*)((Byte*)pDat + 103352);
            if (xsum != xrdat)
            {
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 84, xsum, xrdat));

                // Both mismatches return 3023 and differ only in the number logged.
                return 3023;
            }

            // チェックサム
            xsum = SETUP_SumValue(((Byte*)pDat + 107272), 448);
            // The block spans 107272 to 107719, which is exactly 8 entries of 56 bytes, and the
            // sum word follows at 107720.
            xrdat = *(UInt16*)((Byte*)pDat + 107720);
            if (xsum != xrdat)
            {
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 94, xsum, xrdat));

                return 3023;
            }

            // データセット
            // 192
            intIdx = 0;
            // tmpPtr points at entry 0's byte for property 1024, and the byte for 1023 sits 34
            // bytes earlier. So entry i uses 423 + 376 * i and 457 + 376 * i, next to the v30x
            // byte at 422 + 376 * i.
            tmpPtr = ((Byte*)pDat + 457);
            while (intIdx < 192)
            {
                propRec.SetValue(1023, intIdx, *(tmpPtr - 34));  // PRIVACY対象カメラ
                propRec.SetValue(1024, intIdx, *tmpPtr);  // PRIVACY対象ペア出力CH

                intIdx++;
                // The 376-byte stride matches the v30x array loop.
                tmpPtr += 376;
            }

            // This single byte lies inside the first 103352 bytes and is covered by the
            // whole-binary sum checked above.
            propRec.SetValue(1025, *((Byte*)pDat + 76210));  // サムネイル画像の表示カメラ

            // マルチアラーム情報
            intIdx = 0;
            // tmpPtr starts on entry 0's 16-bit ID, and its 49-byte name begins 0x34 (52) bytes
            // earlier at 107272. So entry i has its name at 107272 + 56 * i and its ID at 107324 +
            // 56 * i; the last ID (i = 7) is at 107716.
            tmpPtr = (Byte*)pDat + 107324;
            while (intIdx < 8)
            {

                // 名前
                strTmp = GetStringUtf8(tmpPtr - 0x34, 49);
                // The indexed SetValue stores one name per alarm entry.
                propRec.SetValue(1026, intIdx, strTmp);

                // メッセージID
                propRec.SetValue(1027, intIdx, *(UInt16*)tmpPtr);

                intIdx++;
                // The stride covers 52 bytes up to the ID, 2 bytes for the ID and 2 more, which is
                // 56 in all.
                tmpPtr += 56;
            }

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
            // Only the low byte of each array value is stored.
            Int32 intWK32 = 0;
            int funcResult;
            Encoding enc;
            string strTmp = null;

            // バイナリ形式保存
            funcResult = base.SaveBinNx(pDat, nFileSize, propRec);
            // The SNMP, v30x and v11x blocks are written before the bytes below.
            if (3000 != funcResult)
            {
                return (funcResult);
            }
            // UTF-8 is used for the alarm names, matching the GetStringUtf8 read in LoadBinNx.
            enc = Encoding.GetEncoding("utf-8");

            // CALL SETUPVERDATAFILE0時点　wVersionにはセットされていないため直値でセット
            *(UInt32*)(pDat) = 0xE77EE77E;

            // データ、チェックサム

            // 192
            // 先頭位置を退避
            intIdx = 0;
            // These are the same offsets as the load loop: 423 + 376 * i and 457 + 376 * i.
            tmpPtr = ((Byte*)pDat + 457);
            while (intIdx < 192)
            {
                propRec.GetValue(1023, intIdx, ref intWK32);  // PRIVACY対象カメラ
                *(sbyte*)(tmpPtr - 34) = (sbyte)intWK32;
                propRec.GetValue(1024, intIdx, ref intWK32);  // PRIVACY対象ペア出力CH
                *(sbyte*)tmpPtr = (sbyte)intWK32;

                intIdx++;
                // All 192 entries stay below offset 103352, so the whole-binary sum must be
                // rewritten afterwards.
                tmpPtr += 376;
            }

            // サムネイル画像の表示カメラ
            propRec.GetValue(1025, ref intWK32);
            *(sbyte*)((Byte*)pDat + 76210) = (sbyte)intWK32;

            // マルチアラーム情報
            intIdx = 0;
            // tmpPtr starts on entry 0's ID, just as in LoadBinNx.
            tmpPtr = (Byte*)pDat + 107324;
            while (intIdx < 8)
            {
                // 名前
                propRec.GetValue(1026, intIdx, ref strTmp);
                // Up to 49 UTF-8 bytes of the name are copied into the field 52 bytes before the
                // ID; an empty name skips the copy.
                byte[] bytTmp = enc.GetBytes(strTmp);
                int index = 0;
                if (bytTmp.Length > 0)
                {
                    Byte* tmpPtr2 = tmpPtr - 0x34;
                    while (index < bytTmp.Length && index < 49)
                    {
                        *(tmpPtr2 + index) = bytTmp[index];
                        index++;
                    }
                }

                // メッセージID
                propRec.GetValue(1027, intIdx, ref intWK32);
                *(Int16*)(tmpPtr) = (Int16)intWK32;

                // The ID is stored as its low 16 bits, and the loads read it back unsigned, so
                // 65535 is stored as 0xFFFF and read back as 65535.
                intIdx++;
                tmpPtr += 56;
            }

            *(UInt16*)((Byte*)pDat + 103352) = SETUP_SumValue((Byte*)pDat, 103352);
            *(UInt16*)((Byte*)pDat + 107720) = SETUP_SumValue(((Byte*)pDat + 107272), 448);

            // Both sums are written after every write: the whole-binary sum covers the arrays and
            // the byte at 76210, and the block sum covers the alarm entries.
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
            Int32 intIdx, intTmp;
            int ret;
            Bus.AdminConsole.AcDocument.RecProperties propRec;

            ret = base.LoadBinCsvNx(pDat, nFileSize, ref recProp, model);
            // Records from every earlier layout are already in recProp at this point.
            if (3000 != ret)
            {
                return ret;
            }

            // Records are added only for version 64749 or lower; older files skip them.
            if (64749 >= *(UInt16*)((Byte*)pDat + 4))
            {
                propRec = new Bus.AdminConsole.AcDocument.RecPropertiesNx1V40x();
                // The property set is used only to format the byte at 76210 through GetString.
                propRec.InitFuncs(true);

                strTmp = null;
                UInt16 xsum;
                UInt16 xrdat;

                // チェックサム
                xsum = SETUP_SumValue(((Byte*)pDat + 107272), 448);
                xrdat = *(UInt16*)((Byte*)pDat + 107720);
                if (xsum != xrdat)
                {
                    AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 437, xsum, xrdat));

                    // Only the block sum is checked on this path, not the whole-binary sum.
                    return 3023;
                }

                // csv作成
                // 192
                Byte* tmpPtr = (Byte*)pDat + 457;
                // The loop writes two records per index, 384 in all, with each raw byte written as
                // decimal text instead of going through GetString.
                for (intTmp = 0; intTmp < 192; intTmp++)
                {
                    strTmp = ((int)(*(tmpPtr - 34))).ToString();
                    using (RecStructData rs = new RecStructData("sNW_Cam.sNWCamSet[" + intTmp + "].bPrivacyRecCam", strTmp, 6010012, 6030246, 6030245, -1, -1))
                    {
                        recProp.Add(rs);
                    }
                    strTmp = ((int)(*tmpPtr)).ToString();
                    using (RecStructData rs = new RecStructData("sNW_Cam.sNWCamSet[" + intTmp + "].bPrivacyPairCH ", strTmp, 6010012, 6030246, 6030245, -1, -1))
                    {
                        recProp.Add(rs);
                    }
                    // The 376-byte stride keeps both pointers on the same entry as in LoadBinNx.
                    tmpPtr += 376;
                }

                // かめらを画像を表示
                if (0 != propRec.GetString(1025, *((Byte*)pDat + 76210), ref strTmp))
                {
                    strTmp = string.Empty;
                }
                // If GetString returns nonzero, this record gets an empty value.
                using (RecStructData rs = new RecStructData("sRecEvent.sEventSetup.bViewCam", strTmp, 6010013, 6040001, 6040391, -1, -1, -1))
                {
                    recProp.Add(rs);
                }

                // マルチアラーム情報
                intIdx = 0;
                // The layout is the same as in LoadBinNx: the name is 52 bytes before tmpPtr and
                // the ID is at tmpPtr.
                tmpPtr = (Byte*)pDat + 107324;
                while (intIdx < 8)
                {

                    // 名前
                    strTmp = GetStringUtf8(tmpPtr - 0x34, 49);
                    using (RecStructData rs = new RecStructData("sExtAlarm.sAlarm[" + intIdx + "].bName", strTmp, 6010013, 6040388, 6040131, -1, -1))
                    {
                        recProp.Add(rs);
                    }

                    // メッセージID
                    intTmp = *(UInt16*)(tmpPtr);
                    // The ID is read unsigned, so its text ranges from 0 to 65535.
                    strTmp = intTmp.ToString();
                    using (RecStructData rs = new RecStructData("sExtAlarm.sAlarm[" + intIdx + "].wMsgId ", strTmp, 6010013, 6040388, 6040389, -1, -1))
                    {
                        recProp.Add(rs);
                    }

                    intIdx++;
                    // After 8 entries, tmpPtr has moved 448 bytes to the sum word's offset,
                    // 107720, and the loop stops.
                    tmpPtr += 56;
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
            if (3000 != nResult)
            {
                // A version failure returns without checking the size.
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 245, *(UInt16*)(pFileBuf + 4)));

                return (nResult);
            }

            // サイズチェック
            nResult = CheckSizeBin(dwFileLen);
            if (3000 != nResult)
            {
                AppLog.Write("Size Error!:" + 253);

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
            // 64749 is 0xFCED, the lowest version in this chain.
            return 64749;
        }

        /// <summary>
        /// ヒョウジャクファイルサイズチェック
        /// </summary>
        /// <returns>ヒョウジャクファイルサイズ</returns>
        protected override int GeFileSizeNx4()
        {
            // This is 107720 + 4, and it equals the length CheckSizeBinAll accepts.
            return 107724;
        }

        /// <summary>
        /// ソフトバージョン情報セット
        /// </summary>
        /// <param name="pDat">ヒョウジャク情報</param>
        /// <returns>成功：Const_DATAFILE.CNST_FILE_RESULT_SUCCESS 失敗：Others</returns>
        protected override unsafe int SetupVerBin(void* pDat)
        {
            UInt16 uiVer;

            // Offset 6 gets 0xED + 0xFC = 237 + 252 = 489.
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

            // Every earlier layout's version (64750 to 64752) passes this test and is judged by
            // the base overrides.
            if (GetSoftwareVersion() <= uiFileVer)
            {

                // ファイルバージョンチェック
                intResult = CheckVerBinAll(*(UInt16*)(pFileBuf + 4));
                if (3000 != intResult)
                {
                    AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 286, *(UInt16*)(pFileBuf + 4)));

                    return (intResult);
                }

                // サイズチェック
                intResult = CheckSizeBinAll(dwFileLen);
                if (3000 != intResult)
                {
                    AppLog.Write("Size Error!:" + 294);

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
            // Versions 64750 to 64752 are accepted further down the chain.
            if (64749 != fileVersion)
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
            // The lengths 107272, 107188 and 107176 are accepted by the base overrides.
            if (107724 != len)
            {
                return base.CheckSizeBinAll(len);
            }

            return 3000;
        }

    }
}
