/*
 * Checks and decodes a fixed-layout binary setup image of 107164 bytes into a RecProperties
 * record, and stamps the version header onto an image. LoadBinNx first verifies six checksummed
 * regions, each followed by its stored 16-bit sum. Only when all six match does it copy fields at
 * fixed byte offsets into propRec through SetValue, using loops for repeated records.
 * ValidSetupFileBin and ValidSetupFileBinCsv gate a buffer by the version word at offset 4 and by
 * its length. SetupVerBin writes that same version word plus a word derived from it at offset 6.
 * GetSoftwareVersion and GeFileSizeNx4 supply the constants these checks compare against, so the
 * layout, size and version values must change together.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    // ファイル読み込みクラス NX10v10以降
    public partial class SetupFileLoader : DataFileNx100
    {

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ(既定値設定)
        /// </summary>
        public SetupFileLoader()
        {
        }
        #endregion

        /// <summary>
        /// Reads every field straight from memory with pointer casts, so multi-byte values come out
        /// in the machine's native byte order and no offset is bounds-checked. The highest bytes
        /// touched are the checksum word at 107160 and 107161, so pDat must point at no fewer than
        /// 107162 readable bytes; the 107164 size from GeFileSizeNx4 covers that. Returns
        /// AC_CHECK_SUM_ERROR at the first region whose sum does not match, otherwise AC_OK after
        /// filling propRec.
        /// </summary>
        protected override unsafe int LoadBinNx(void *pDat, int nFileSize, RecProperties propRec)
        {
            // Besides carrying the status, nRet is reused below as the record index for most
            // loops, so after a loop it holds the loop count rather than a status code.
            int nRet;
            // Scratch holder for each decoded string before it is stored.
            string strTmpData;
            // Byte-typed inner index. Every loop it drives stops at 192 or below, and a bound
            // raised to 256 or more would never end because the byte wraps back to 0.
            byte	i;
            // Cursor for the strided record loops. Each such loop sets its own starting address,
            // so no position carries over from one loop to the next.
            void    *p;

            // Receives the six raw bytes of each SW record. A new array is made on each pass, so
            // each record gets its own buffer.
            byte[] bitArr;

            // CheckSum(SYS)
            UInt16 usSum;	//サムチェックの結果
            // Stored sums are read as native-order UInt16 values straight from the buffer, right
            // after the region they cover.
            UInt16 usLoad;	//ファイル格納データ
            // The SYS region covers bytes 0 through 103351 and its sum sits right after it at
            // 103352. All six regions are checked before any SetValue call, so a checksum failure
            // leaves propRec untouched by this method.
            usSum = SETUP_SumValue((byte*)pDat, 103352);
            usLoad = *(UInt16*)((byte*)pDat + 103352);
            if (usSum != usLoad)
            {
                // Each region logs a different leading number, so the failing region can be told
                // apart in the log, along with the computed and stored sums in hex.
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 78, usSum, usLoad));
                return (Int32)EcAcStatus.AC_CHECK_SUM_ERROR;
            }

            // CheckSum (DWD_IP)
            usSum = SETUP_SumValue(((byte*)pDat + 103356), 12);
            // DWD_IP covers the 12 bytes from 103356 through 103367, which hold the port pair,
            // address and mask read near the end of this method. Its sum is at 103368, followed by
            // two bytes of gap before the next region.
            usLoad = *(UInt16*)((byte*)pDat + 103368);

            if (usSum != usLoad)
            {
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 89, usSum, usLoad));
                return (Int32)EcAcStatus.AC_CHECK_SUM_ERROR;
            }

            // CheckSum (DWD_SIP)
            usSum = SETUP_SumValue(((byte*)pDat + 103372), 1368);
            // DWD_SIP spans 103372 through 104739, which holds the QoS, Web link and CTI fields
            // decoded later. Its sum at 104740 directly follows the last CTI string field.
            usLoad = *(UInt16*)((byte*)pDat + 104740);

            if (usSum != usLoad)
            {
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 101, usSum, usLoad));
                return (Int32)EcAcStatus.AC_CHECK_SUM_ERROR;
            }

            // CheckSum (NAT)
            usSum = SETUP_SumValue(((byte*)pDat + 104744), 40);
            // NAT spans the 40 bytes from 104744 through 104783, which hold the UPnP flag byte and
            // user name string read later.
            usLoad = *(UInt16*)((byte*)pDat + 104784);

            if (usSum != usLoad)
            {
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 111, usSum, usLoad));
                return (Int32)EcAcStatus.AC_CHECK_SUM_ERROR;
            }

            // CheckSum (FLAT_NAT)
            usSum = SETUP_SumValue(((byte*)pDat + 104788), 320);
            // FLAT_NAT spans 320 bytes, which is exactly the twenty 16-byte extension conversion
            // records read later.
            usLoad = *(UInt16*)((byte*)pDat + 105108);

            if (usSum != usLoad)
            {
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 121, usSum, usLoad));
                return (Int32)EcAcStatus.AC_CHECK_SUM_ERROR;
            }

            // CheckSum (NAT PF)
            usSum = SETUP_SumValue(((byte*)pDat + 105112), 2048);
            // NAT PF spans 2048 bytes, the 32 by 16 table of 4-byte entries decoded last. Its sum
            // at 107160 is the final word this method reads.
            usLoad = *(UInt16*)((byte*)pDat + 107160);

            if (usSum != usLoad)
            {
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 131, usSum, usLoad));
                return (Int32)EcAcStatus.AC_CHECK_SUM_ERROR;
            }



            // システムID（拡張回線1 超再生更新通知機能）
            propRec.SetValue(RecIndex.REC8004_No, (Int32)(*(byte*)((byte*)pDat + 8))); 
            // システムID（拡張回線2 超再生更新通知機能）
            propRec.SetValue(RecIndex.REC8005_No, (Int32)(*(byte*)((byte*)pDat + 9))); 
            // システムID（拡張ｵﾌﾟｼｮﾝ優先接続「TEL1」 超再生更新通知機能）
            propRec.SetValue(RecIndex.REC8006_No, (Int32)(*(byte*)((byte*)pDat + 10))); 
            // システムID（拡張ｵﾌﾟｼｮﾝ優先接続「TEL2」 超再生更新通知機能）
            propRec.SetValue(RecIndex.REC8007_No, (Int32)(*(byte*)((byte*)pDat + 11))); 
            // 禁則条件プロファイル
            propRec.SetValue(RecIndex.REC8008_PF,  (Int32)(*(UInt16*)((byte*)pDat + 6)));
            // SIP遠距離発着信有効
            propRec.SetValue(RecIndex.REC8104_National, (Int32)(*(byte*)((byte*)pDat + 12)));
            // UPnP外線機能
            propRec.SetValue(RecIndex.REC8164_NoUse, (Int32)(*(byte*)((byte*)pDat + 16)));
            // 同時通話使用制限機能
            propRec.SetValue(RecIndex.REC8166_No, (Int32)(*(byte*)((byte*)pDat + 17)));
            // 外線発信時のダイヤル切断設定
            propRec.SetValue(RecIndex.REC8194_Disconectset, (Int32)(*(byte*)((byte*)pDat + 18)));
            // 外線呼び出し回数設定
            propRec.SetValue(RecIndex.REC8168_No, (Int32)(*(byte*)((byte*)pDat + 19)));
            // ローカルエリア設定
            propRec.SetValue(RecIndex.REC8350_Tonenpa, (Int32)(*(byte*)((byte*)pDat + 20)));
            // 市外局番
            propRec.SetValue(RecIndex.REC10000_SCNo,  (Int32)(*(UInt16*)((byte*)pDat + 24)));
            // 市内局番１
            propRec.SetValue(RecIndex.REC10001_SCNo, (Int32)(*(UInt16*)((byte*)pDat + 32)));
            // 市内局番２
            propRec.SetValue(RecIndex.REC10002_SCNo, (Int32)(*(UInt16*)((byte*)pDat + 34)));
            // 市内局番３
            propRec.SetValue(RecIndex.REC10003_SCNo, (Int32)(*(UInt16*)((byte*)pDat + 28)));
            // 市内局番４
            propRec.SetValue(RecIndex.REC10004_SCNo, (Int32)(*(UInt16*)((byte*)pDat + 30)));
            // 市内局番５
            propRec.SetValue(RecIndex.REC10005_SCNo, (Int32)(*(UInt16*)((byte*)pDat + 26)));
            // 市内局番６
            propRec.SetValue(RecIndex.REC10006_SCNo, (Int32)(*(UInt16*)((byte*)pDat + 36)));
            // 市内局番７
            propRec.SetValue(RecIndex.REC10007_SCNo, (Int32)(*(UInt16*)((byte*)pDat + 44)));
            // 市内局番８
            propRec.SetValue(RecIndex.REC10008_SCNo, (Int32)(*(UInt16*)((byte*)pDat + 46)));
            // 市内局番９
            propRec.SetValue(RecIndex.REC10009_SCNo, (Int32)(*(UInt16*)((byte*)pDat + 40)));
            // 市内局番１０
            propRec.SetValue(RecIndex.REC10010_SCNo, (Int32)(*(UInt16*)((byte*)pDat + 42)));
            // 市内局番１１
            propRec.SetValue(RecIndex.REC10011_SCNo, (Int32)(*(UInt16*)((byte*)pDat + 38)));
            // 市内局番１２
            propRec.SetValue(RecIndex.REC10012_SCNo, (Int32)(*(UInt16*)((byte*)pDat + 48)));
            // 市内局番１３
            propRec.SetValue(RecIndex.REC10013_SCNo, (Int32)(*(UInt16*)((byte*)pDat + 50)));
            // 市内局番１４
            propRec.SetValue(RecIndex.REC10014_SCNo, (Int32)(*(UInt16*)((byte*)pDat + 52)));
            // 市内局番１５
            propRec.SetValue(RecIndex.REC10015_SCNo, (Int32)(*(UInt16*)((byte*)pDat + 54)));
            // 市内局番１６
            propRec.SetValue(RecIndex.REC10016_SCNo, (Int32)(*(UInt16*)((byte*)pDat + 56)));
            // 市内局番１７
            propRec.SetValue(RecIndex.REC10017_SCNo, (Int32)(*(UInt16*)((byte*)pDat + 58)));
            // 市内局番１８
            propRec.SetValue(RecIndex.REC10018_SCNo, (Int32)(*(UInt16*)((byte*)pDat + 60)));
            // 市内局番１９
            propRec.SetValue(RecIndex.REC10019_SCNo, (Int32)(*(UInt16*)((byte*)pDat + 62)));
            // 市内局番２０
            propRec.SetValue(RecIndex.REC10020_SCNo, (Int32)(*(UInt16*)((byte*)pDat + 64)));
            // 市内局番２１
            propRec.SetValue(RecIndex.REC10021_SCNo, (Int32)(*(UInt16*)((byte*)pDat + 66)));
            // 市内局番２２
            propRec.SetValue(RecIndex.REC10022_SCNo, (Int32)(*(UInt16*)((byte*)pDat + 68)));
            // 市内局番２３
            propRec.SetValue(RecIndex.REC10023_SCNo, (Int32)(*(UInt16*)((byte*)pDat + 70)));

            // PIAFS通信使用無し制限
            propRec.SetValue(RecIndex.REC10035_PF, (Int32)(*(byte*)((byte*)pDat + 72)));
            // 公衆電話による通話制限
            propRec.SetValue(RecIndex.REC10036_PF, (Int32)(*(byte*)((byte*)pDat + 73)));
            // SW種別
            propRec.SetValue(RecIndex.REC8412_SW_Category, (Int32)(*(byte*)((byte*)pDat + 80)));
            // ポーズ時間
            propRec.SetValue(RecIndex.REC8434_SW_PCD, (Int32)(*(byte*)((byte*)pDat + 81)));
            // SIP-SW種別
            propRec.SetValue(RecIndex.REC8416_SW_Category, (Int32)(*(byte*)((byte*)pDat + 82)));

            // SW内容
            nRet = 0;
            // Reads 192 SW records at a 376-byte stride, with p starting at byte 86. The first
            // field of each record is read one byte before p. The last byte any record uses is p +
            // 370, which for n = 191 is 86 + 191 * 376 + 370 = 72272, just below the license area
            // at 72276. i only bounds the loop; nRet supplies the record index passed to SetValue.
            for (i = 0, p = (void*)((byte*)pDat + (UInt32)86); i < 192; i++, nRet++, p = (void*)((byte*)p + (UInt32)376))
            {
                // Read from p - 1, so for n = 0 this is byte 85 and for n = 1 it is byte 461.
                propRec.SetValue(RecIndex.REC10068_NameSW, nRet, (Int32)(*(byte*)((byte*)p - 1 )));

                propRec.SetValue(RecIndex.REC10069_HubType, nRet, (Int32)(*(byte*)((byte*)p + 0)));
                propRec.SetValue(RecIndex.REC10070_SelHold, nRet, (Int32)(*(byte*)((byte*)p + 1)));
                // A 33-byte name field from p + 2 through p + 34. The timer byte follows
                // immediately at p + 35.
                strTmpData = GetStringUtf8(((byte*)p + (UInt32)2), 32 + 1);
                propRec.SetValue(RecIndex.REC10152_NameSW, nRet, strTmpData);

                propRec.SetValue(RecIndex.REC10129_Timer, nRet, (Int32)(*(Byte*)((byte*)p + (UInt32)35)));
                // A UInt16 at p + 36, followed by the 256-byte URL field that fills p + 38 through
                // p + 293.
                propRec.SetValue(RecIndex.REC10098_SIPHoldType, nRet, (Int32)(*(UInt16*)((byte*)p + (UInt32)36)));
                strTmpData = GetStringUtf8(((byte*)p + (UInt32)38), 255 + 1);
                propRec.SetValue(RecIndex.REC10099_HoldMusicUrl, nRet, strTmpData);

                // The six raw bytes at p + 294 through p + 299 are copied into a new array and
                // stored whole, not converted to a number.
                bitArr = new byte[6];
                for (int v = 0; v < bitArr.GetLength(0); v++)
                {
                    // Copies one byte at a time, so the six bytes keep their file order in the
                    // array.
                    bitArr[v] = *(byte*)((byte*)p + (UInt32)294 + v);
                }
                propRec.SetValue(RecIndex.REC10105_SipUaResFeatureCode, nRet, bitArr);

                // A UInt16 at p + 300, then a 33-byte string from p + 302 through p + 334.
                propRec.SetValue(RecIndex.REC10130_SkypeHoldWaitTime, nRet, (Int32) (*(UInt16*)((byte*)p + (UInt32)300)));
                strTmpData = GetStringUtf8(((byte*)p + (UInt32)302), 32 + 1);
                propRec.SetValue(RecIndex.REC10111_SkypeHoldMusic, nRet, strTmpData);

                // A byte at p + 335. The next string starts at p + 338, so p + 336 and p + 337 are
                // not read.
                propRec.SetValue(RecIndex.REC10139_SkypeUseHoldRetrieveMethod, nRet, (Int32)(*(byte*)((byte*)p + (UInt32)335)));
                strTmpData = GetStringUtf8(((byte*)p + (UInt32)338), 32 + 1);
                propRec.SetValue(RecIndex.REC10140_SkypeUseHoldRetrieveMethod, nRet, strTmpData);

            }

            //表示設定追加分
            // ライセンスステータス
            for (nRet = 0; nRet < 16; nRet++)
            {
                // Sixteen single-byte statuses at 72276 through 72291, one per index.
                propRec.SetValue(RecIndex.REC11001_LicenseStatus, nRet, (int)(*(Byte*)((byte*)pDat + 72276 + (UInt32)nRet)));
            }
            // ライセンスステータス
            for (nRet = 0; nRet < 16; nRet++)
            {
                // Sixteen 4-byte entries starting at 72292. Only bytes 0 and 1 of each entry are
                // read; for example, index 2 reads 72300 and 72301 and skips 72302 and 72303.
                propRec.SetValue(RecIndex.REC11002_LicenseExpirationDays, nRet, (int)(*(Byte*)((byte*)pDat + 72292 + (UInt32)nRet * 4)));
                propRec.SetValue(RecIndex.REC11003_License_Length, nRet, (int)(*(Byte*)((byte*)pDat + 72293 + (UInt32)nRet * 4)));
            }
            // 起動回数
            for (nRet = 0; nRet < 2; nRet++)
            {
                // Two 52-byte records starting at 72356: a byte at +0, then UInt16 fields from +4
                // through +50. The order of fields in the record differs from the order of the
                // calls. For example, minute is at +6, day at +8 and hour at +10, all ahead of
                // year at +12 and month at +14. When a field is moved, match its offset rather
                // than its neighbours' order. For index 1, the maximum is read at 72360 + 52 =
                // 72412.
                propRec.SetValue(RecIndex.REC11004_ActivationFrequency, nRet, (int)(*(Byte*)((byte*)pDat + 72356 + (UInt32)nRet * 52)));
                propRec.SetValue(RecIndex.REC11005_ActivationFrequency_MaxFrequency, nRet, (int)(*(UInt16*)((byte*)pDat + 72360 + (UInt32)nRet * 52)));
                propRec.SetValue(RecIndex.REC11006_ActivationFrequency_MaxFrequencyYear, nRet, (int)(*(UInt16*)((byte*)pDat + 72368 + (UInt32)nRet * 52)));
                propRec.SetValue(RecIndex.REC11007_ActivationFrequency_MaxFrequencyMonth, nRet, (int)(*(UInt16*)((byte*)pDat + 72370 + (UInt32)nRet * 52)));
                propRec.SetValue(RecIndex.REC11008_ActivationFrequency_MaxFrequencyDay, nRet, (int)(*(UInt16*)((byte*)pDat + 72364 + (UInt32)nRet * 52)));
                propRec.SetValue(RecIndex.REC11009_ActivationFrequency_MaxFrequencyHour, nRet, (int)(*(UInt16*)((byte*)pDat + 72366 + (UInt32)nRet * 52)));
                propRec.SetValue(RecIndex.REC11010_ActivationFrequency_MaxFrequencyMinute, nRet, (int)(*(UInt16*)((byte*)pDat + 72362 + (UInt32)nRet * 52)));
                propRec.SetValue(RecIndex.REC11011_ActivationFrequency_CurrentFrequency, nRet, (int)(*(UInt16*)((byte*)pDat + 72372 + (UInt32)nRet * 52)));
                propRec.SetValue(RecIndex.REC11012_ActivationFrequency_YearRemaining, nRet, (int)(*(UInt16*)((byte*)pDat + 72380 + (UInt32)nRet * 52)));
                propRec.SetValue(RecIndex.REC11013_ActivationFrequency_MonthRemaining, nRet, (int)(*(UInt16*)((byte*)pDat + 72382 + (UInt32)nRet * 52)));
                propRec.SetValue(RecIndex.REC11014_ActivationFrequency_DayRemaining, nRet, (int)(*(UInt16*)((byte*)pDat + 72376 + (UInt32)nRet * 52)));
                propRec.SetValue(RecIndex.REC11015_ActivationFrequency_HourRemaining, nRet, (int)(*(UInt16*)((byte*)pDat + 72378 + (UInt32)nRet * 52)));
                propRec.SetValue(RecIndex.REC11016_ActivationFrequency_MinuteRemaining, nRet, (int)(*(UInt16*)((byte*)pDat + 72374 + (UInt32)nRet * 52)));
                // Info01 through Info12 are twelve consecutive UInt16 values at +28 through +50,
                // filling the record up to its 52-byte end.
                propRec.SetValue(RecIndex.REC11016_ActivationFrequency_Info01, nRet, (int)(*(UInt16*)((byte*)pDat + 72384 + (UInt32)nRet * 52)));
                propRec.SetValue(RecIndex.REC11016_ActivationFrequency_Info02, nRet, (int)(*(UInt16*)((byte*)pDat + 72386 + (UInt32)nRet * 52)));
                propRec.SetValue(RecIndex.REC11016_ActivationFrequency_Info03, nRet, (int)(*(UInt16*)((byte*)pDat + 72388 + (UInt32)nRet * 52)));
                propRec.SetValue(RecIndex.REC11016_ActivationFrequency_Info04, nRet, (int)(*(UInt16*)((byte*)pDat + 72390 + (UInt32)nRet * 52)));
                propRec.SetValue(RecIndex.REC11016_ActivationFrequency_Info05, nRet, (int)(*(UInt16*)((byte*)pDat + 72392 + (UInt32)nRet * 52)));
                propRec.SetValue(RecIndex.REC11016_ActivationFrequency_Info06, nRet, (int)(*(UInt16*)((byte*)pDat + 72394 + (UInt32)nRet * 52)));
                propRec.SetValue(RecIndex.REC11016_ActivationFrequency_Info07, nRet, (int)(*(UInt16*)((byte*)pDat + 72396 + (UInt32)nRet * 52)));
                propRec.SetValue(RecIndex.REC11016_ActivationFrequency_Info08, nRet, (int)(*(UInt16*)((byte*)pDat + 72398 + (UInt32)nRet * 52)));
                propRec.SetValue(RecIndex.REC11016_ActivationFrequency_Info09, nRet, (int)(*(UInt16*)((byte*)pDat + 72400 + (UInt32)nRet * 52)));
                propRec.SetValue(RecIndex.REC11016_ActivationFrequency_Info10, nRet, (int)(*(UInt16*)((byte*)pDat + 72402 + (UInt32)nRet * 52)));
                propRec.SetValue(RecIndex.REC11016_ActivationFrequency_Info11, nRet, (int)(*(UInt16*)((byte*)pDat + 72404 + (UInt32)nRet * 52)));
                propRec.SetValue(RecIndex.REC11016_ActivationFrequency_Info12, nRet, (int)(*(UInt16*)((byte*)pDat + 72406 + (UInt32)nRet * 52)));
            }
            // 起動回数
            for (nRet = 0; nRet < 16; nRet++)
            {
                // Sixteen 8-byte records starting at 72460: bytes at +0, +1, +4 and +5, and a
                // UInt16 at +2. The last record ends at 72587, just before the 33-byte license
                // code at 72588.
                propRec.SetValue(RecIndex.REC11017_SetupPermitted, nRet, (int)(*(Byte*)((byte*)pDat + 72460 + (UInt32)nRet * 8)));
                propRec.SetValue(RecIndex.REC11018_MntPermitted, nRet, (int)(*(Byte*)((byte*)pDat + 72461 + (UInt32)nRet * 8)));
                propRec.SetValue(RecIndex.REC11019_MaxRegister, nRet, (int)(*(UInt16*)((byte*)pDat + 72462 + (UInt32)nRet * 8)));
                propRec.SetValue(RecIndex.REC11020_RegCount, nRet, (int)(*(Byte*)((byte*)pDat + 72464 + (UInt32)nRet * 8)));
                propRec.SetValue(RecIndex.REC11021_UseCount, nRet, (int)(*(Byte*)((byte*)pDat + 72465 + (UInt32)nRet * 8)));
            }
            // ライセンスコードリスト
            propRec.SetValue(RecIndex.REC11022_LicenseCode, GetStringUtf8(((byte*)pDat + 72588 + (UInt32)0), 32 + 1));
            // Web認証
            for (nRet = 0; nRet < 7; nRet++)
            {
                // Seven bytes at 72624 through 72630. Byte 72631 is not read.
                propRec.SetValue(RecIndex.REC10455_StationRegistLimit, nRet, (int)(*(Byte*)((byte*)pDat + 72624 + (UInt32)nRet)));
            }
            // Web認証
            for (nRet = 0; nRet < 6; nRet++)
            {
                // Six 16-byte records starting at 72632, reading offsets +0 through +4, +8, +9,
                // +12 and +13. The (UInt32)0 terms add nothing. The last record ends at 72727,
                // where the next table begins.
                propRec.SetValue(RecIndex.REC10456_Enbl, nRet, (int)(*(Byte*)((byte*)pDat + 72632 + (UInt32)0 + (UInt32)nRet * 16)));
                propRec.SetValue(RecIndex.REC10457_Iactv, nRet, (int)(*(Byte*)((byte*)pDat + 72633 + (UInt32)0 + (UInt32)nRet * 16)));
                propRec.SetValue(RecIndex.REC10458_DIPDirection_Config, nRet, (int)(*(Byte*)((byte*)pDat + 72634 + (UInt32)0 + (UInt32)nRet * 16)));
                propRec.SetValue(RecIndex.REC10459_Port, nRet, (int)(*(Byte*)((byte*)pDat + 72635 + (UInt32)0 + (UInt32)nRet * 16)));
                propRec.SetValue(RecIndex.REC10460_UrlSelect, nRet, (int)(*(Byte*)((byte*)pDat + 72636 + (UInt32)0 + (UInt32)nRet * 16)));
                propRec.SetValue(RecIndex.REC10461_RoamingReject, nRet, (int)(*(Byte*)((byte*)pDat + 72640 + (UInt32)0 + (UInt32)nRet * 16)));
                propRec.SetValue(RecIndex.REC10462_BridgeLineNo, nRet, (int)(*(Byte*)((byte*)pDat + 72641 + (UInt32)0 + (UInt32)nRet * 16)));
                propRec.SetValue(RecIndex.REC10463_AnonymsRejUse, nRet, (int)(*(Byte*)((byte*)pDat + 72644 + (UInt32)0 + (UInt32)nRet * 16)));
                propRec.SetValue(RecIndex.REC10464_QuickLogin, nRet, (int)(*(Byte*)((byte*)pDat + 72645 + (UInt32)0 + (UInt32)nRet * 16)));
            }

            #region Web認証

            // Web認証
            for (nRet = 0; nRet < 16; nRet++)
            {
                // Sixteen 204-byte records starting at 72728. The first seven bytes are stored
                // under a two-level index, record then digit slot, using the byte counter i. Two
                // timer bytes follow at +8 and +9.
                for (i = 0; i < 7; i++)
                {
                    propRec.SetValue(RecIndex.REC10465_NumDial, nRet, i, (int)(*(Byte*)((byte*)pDat + 72728 + (UInt32)0 + i + (UInt32)nRet * 204)));
                }

                propRec.SetValue(RecIndex.REC10466_RejTimer1, nRet, (int)(*(Byte*)((byte*)pDat + 72736 + (UInt32)0 + (UInt32)nRet * 204)));
                propRec.SetValue(RecIndex.REC10467_RejTimer2, nRet, (int)(*(Byte*)((byte*)pDat + 72737 + (UInt32)0 + (UInt32)nRet * 204)));

                // After that, each record holds 2 by 6 sub-entries of 16 bytes starting at +12.
                // Since 12 + 12 * 16 = 204, they fill the stride exactly, and the table ends at
                // 75991.
                for (i = 0; i < 2; i++)
                {
                    for (UInt32 k = 0; k < 6; k++)
                    {
                        // A sub-entry starts at 72740 + nRet * 204 + (i * 6 + k) * 16. For nRet =
                        // 1, i = 1, k = 2 that is 72740 + 204 + 128 = 73072. Each sub-entry uses
                        // bytes +0 through +4, +8, +9, +12 and +13, the same shape as the six
                        // records read just before this table.
                        propRec.SetValue(RecIndex.REC10468_Trigger, (Int32)nRet, (Int32)i, (Int32)k, (int)(*(Byte*)((byte*)pDat + 72740 + (UInt32)nRet * 204 + ((UInt32)i * 6 + k) * 16)));
                        propRec.SetValue(RecIndex.REC10469_DIPType, (Int32)nRet, (Int32)i, (Int32)k, (int)(*(Byte*)((byte*)pDat + 72741 + (UInt32)nRet * 204 + ((UInt32)i * 6 + k) * 16)));
                        propRec.SetValue(RecIndex.REC10470_AccessPermission, (Int32)nRet, (Int32)i, (Int32)k, (int)(*(Byte*)((byte*)pDat + 72742 + (UInt32)nRet * 204 + ((UInt32)i * 6 + k) * 16)));
                        propRec.SetValue(RecIndex.REC10471_LCR, (Int32)nRet, (Int32)i, (Int32)k, (int)(*(Byte*)((byte*)pDat + 72743 + (UInt32)nRet * 204 + ((UInt32)i * 6 + k) * 16)));
                        propRec.SetValue(RecIndex.REC10472_ExchangeLine, (Int32)nRet, (Int32)i, (Int32)k, (int)(*(Byte*)((byte*)pDat + 72744 + (UInt32)nRet * 204 + ((UInt32)i * 6 + k) * 16)));
                        propRec.SetValue(RecIndex.REC10473_MobileDenyKbnOP, (Int32)nRet, (Int32)i, (Int32)k, (int)(*(Byte*)((byte*)pDat + 72748 + (UInt32)nRet * 204 + ((UInt32)i * 6 + k) * 16)));
                        propRec.SetValue(RecIndex.REC10474_MobileDupSel, (Int32)nRet, (Int32)i, (Int32)k, (int)(*(Byte*)((byte*)pDat + 72749 + (UInt32)nRet * 204 + ((UInt32)i * 6 + k) * 16)));
                        propRec.SetValue(RecIndex.REC10475_MobileSel, (Int32)nRet, (Int32)i, (Int32)k, (int)(*(Byte*)((byte*)pDat + 72752 + (UInt32)nRet * 204 + ((UInt32)i * 6 + k) * 16)));
                        propRec.SetValue(RecIndex.REC10476_AISelect, (Int32)nRet, (Int32)i, (Int32)k, (int)(*(Byte*)((byte*)pDat + 72753 + (UInt32)nRet * 204 + ((UInt32)i * 6 + k) * 16)));
                    }

                }
            }

            #endregion

            //表示設定追加分
            // 帯域制御設定DSCP
            propRec.SetValue(RecIndex.REC10733_DSCP, (Int32)(*(UInt16*)((byte*)pDat + 75992)));
            // 帯域制御設定DSCP優先制御切替間隔
            propRec.SetValue(RecIndex.REC10734_DSCP, (Int32)(*(Byte*)((byte*)pDat + 75994)));
            // 帯域制御設定DSCP優先制御が適用される帯域(上限)
            propRec.SetValue(RecIndex.REC10751_DSCP, (Int32)(*(Byte*)((byte*)pDat + 75995)));
            // 帯域制御設定DSCP優先定義１
            for (nRet = 0; nRet < 16; nRet++)
            {
                // Sixteen 12-byte records starting at 75996: a UInt16 at +0, six bytes at +2
                // through +7, and start and end UInt16 values at +8 and +10. The table ends at
                // 76187.
                propRec.SetValue(RecIndex.REC10767_DSCP_Vlaue, nRet, (Int32)(*(UInt16*)((byte*)pDat + 75996 + (UInt32)nRet * 12)));
                propRec.SetValue(RecIndex.REC10735_DSCP_PRIORITY, nRet, (Int32)(*(Byte*)((byte*)pDat + 75998 + (UInt32)nRet * 12)));
                propRec.SetValue(RecIndex.REC10736_DSCP, nRet, (Int32)(*(Byte*)((byte*)pDat + 75999 + (UInt32)nRet * 12)));
                propRec.SetValue(RecIndex.REC10737_DSCP, nRet, (Int32)(*(Byte*)((byte*)pDat + 76000 + (UInt32)nRet * 12)));
                propRec.SetValue(RecIndex.REC10738_DSCP, nRet, (Int32)(*(Byte*)((byte*)pDat + 76001 + (UInt32)nRet * 12)));
                propRec.SetValue(RecIndex.REC10739_DSCP, nRet, (Int32)(*(Byte*)((byte*)pDat + 76002 + (UInt32)nRet * 12)));
                propRec.SetValue(RecIndex.REC10740_DSCP, nRet, (Int32)(*(Byte*)((byte*)pDat + 76003 + (UInt32)nRet * 12)));
                propRec.SetValue(RecIndex.REC10768_DSCP_PortRangeStart, nRet, (Int32)(*(UInt16*)((byte*)pDat + 76004 + (UInt32)nRet * 12)));
                propRec.SetValue(RecIndex.REC10769_DSCP_PortRangeEnd, nRet, (Int32)(*(UInt16*)((byte*)pDat + 76006 + (UInt32)nRet * 12)));
            }
            // アプリケーション定義リスト
            for (nRet = 0; nRet < 16; nRet++)
            {
                // Sixteen bytes at 76188 through 76203, directly after the DSCP records.
                propRec.SetValue(RecIndex.REC10770_AppDefList, nRet, (Int32)(*(Byte*)((byte*)pDat + 76188 + (UInt32)nRet)));
            }
            // 帯域制御設定(セキュリティ)
            propRec.SetValue(RecIndex.REC10705_FilteringUse_No, (Int32)(*(Byte*)((byte*)pDat + 76204)));
            // 帯域制御設定(簡易)
            propRec.SetValue(RecIndex.REC10747_L2PriorityDropUse, (Int32)(*(Byte*)((byte*)pDat + 76205)));
            // プリフェッチ速度設定
            propRec.SetValue(RecIndex.REC10730_ReadSpeedPriority, (Int32)(*(Byte*)((byte*)pDat + 76206)));
            // プリフェッチ優先適用帯域(上限)
            propRec.SetValue(RecIndex.REC10733_ReadSpeedPriorityBand, (Int32)(*(Byte*)((byte*)pDat + 76207)));
            // リモートアクセス優先度
            propRec.SetValue(RecIndex.REC10752_RSAPf0_PF, (Int32)(*(Byte*)((byte*)pDat + 76208)));
            // リモートアクセス優先度識別用ポート番号使用
            propRec.SetValue(RecIndex.REC10741_RSAPf1_Use, (Int32)(*(Byte*)((byte*)pDat + 76209)));
            // リモートアクセス優先度優先度
            for (nRet = 0; nRet < 4; nRet++)
            {
                // Four bytes at 76212 through 76215. Bytes 76210 and 76211 are not read.
                propRec.SetValue(RecIndex.REC10753_RSAPf_TOS_P, nRet, (Int32)(*(Byte*)((byte*)pDat + 76212 + (UInt32)nRet)));
            }
            // リモートアクセス優先度論理回線番号
            propRec.SetValue(RecIndex.REC10738_RSAPf_LInNo, (Int32)(*(Byte*)((byte*)pDat + 76216)));
            // リモートアクセス優先度ポート番号
            propRec.SetValue(RecIndex.REC10742_RSAPf_Port, (Int32)(*(Byte*)((byte*)pDat + 76217)));
            // アプリケーション定義リスト(レート制限)
            for (nRet = 0; nRet < 16; nRet++)
            {
                // Sixteen 68-byte records starting at 76220. Each has two bytes at +0 and +1, then
                // 16 four-byte pairs from +4; each pair is a byte at +4 + i * 4 and a UInt16 two
                // bytes later. For nRet = 2, i = 3 the byte is at 76220 + 136 + 4 + 12 = 76372.
                // The table ends at 77307.
                propRec.SetValue(RecIndex.REC10731_PriorName, nRet, (Int32)(*(Byte*)((byte*)pDat + 76220 + (UInt32)nRet * 68)));
                propRec.SetValue(RecIndex.REC10732_RateControl, nRet, (Int32)(*(Byte*)((byte*)pDat + 76221 + (UInt32)nRet * 68)));

                for (i = 0; i < 16; i++)
                {
                    // Each pair is stored under a two-level index, record first, then slot within
                    // the record.
                    propRec.SetValue(RecIndex.REC10733_RateControl_DSCP, (Int32)nRet, (Int32)i, (Int32)(*(Byte*)((byte*)pDat + 76224 + (UInt32)i * 4 + (UInt32)nRet * 68)));
                    propRec.SetValue(RecIndex.REC10734_RateControl_band, (Int32)nRet, (Int32)i, (Int32)(*(UInt16*)((byte*)pDat + 76226 + (UInt32)i * 4 + (UInt32)nRet * 68)));

                }
            }
            // アプリケーション定義リスト(超低遅延)
            propRec.SetValue(RecIndex.REC10743_LowLatencyUse, (Int32)(*(Byte*)((byte*)pDat + 77308)));
            // The enable and band bytes at 77308 and 77309 are followed by sixteen 68-byte records
            // from 77312, with the same shape as the rate-limit table: two bytes, then 16
            // byte-plus-UInt16 pairs.
            propRec.SetValue(RecIndex.REC10744_LowLatencyBand, (Int32)(*(Byte*)((byte*)pDat + 77309)));
            for (nRet = 0; nRet < 16; nRet++)
            {
                propRec.SetValue(RecIndex.REC10735_PriorName, nRet, (Int32)(*(Byte*)((byte*)pDat + 77312 + (UInt32)nRet * 68)));
                propRec.SetValue(RecIndex.REC10736_ifPriority, nRet, (Int32)(*(Byte*)((byte*)pDat + 77313 + (UInt32)nRet * 68)));

                for (i = 0; i < 16; i++)
                {
                    propRec.SetValue(RecIndex.REC10737_afClassDSCP, (Int32)nRet, (Int32)i, (Int32)(*(Byte*)((byte*)pDat + 77316 + (UInt32)i * 4 + (UInt32)nRet * 68)));
                    propRec.SetValue(RecIndex.REC10738_afClassPort, (Int32)nRet, (Int32)i, (Int32)(*(UInt16*)((byte*)pDat + 77318 + (UInt32)i * 4 + (UInt32)nRet * 68)));

                }
            }

            // アプリケーション定義リスト(文書秘匿)
            propRec.SetValue(RecIndex.REC10745_DocConfiUse, (Int32)(*(Byte*)((byte*)pDat + 78400)));
            // Same 68-byte shape again, but with 128 records starting at 78404. The table runs to
            // 87107, so the next field is at 87108.
            propRec.SetValue(RecIndex.REC10746_DocConfiBand, (Int32)(*(Byte*)((byte*)pDat + 78401)));
            for (nRet = 0; nRet < 128; nRet++)
            {
                propRec.SetValue(RecIndex.REC10739_PriorName, nRet, (Int32)(*(Byte*)((byte*)pDat + 78404 + (UInt32)nRet * 68)));
                propRec.SetValue(RecIndex.REC10740_ifPriority, nRet, (Int32)(*(Byte*)((byte*)pDat + 78405 + (UInt32)nRet * 68)));

                for (i = 0; i < 16; i++)
                {
                    propRec.SetValue(RecIndex.REC10741_DSCP, (Int32)nRet, (Int32)i, (Int32)(*(Byte*)((byte*)pDat + 78408 + (UInt32)i * 4 + (UInt32)nRet * 68)));
                    propRec.SetValue(RecIndex.REC10742_afClassPort, (Int32)nRet, (Int32)i, (Int32)(*(UInt16*)((byte*)pDat + 78410 + (UInt32)i * 4 + (UInt32)nRet * 68)));

                }
            }

            // 帯域管理 通信 宛先通信量の割合
            propRec.SetValue(RecIndex.REC11223_LKSpeedTblRatio, (Int32)(*(Byte*)((byte*)pDat + 87108)));
            // 帯域管理 通信 転送速度設定方法
            propRec.SetValue(RecIndex.REC11226_LKSpeedTblType, (Int32)(*(Byte*)((byte*)pDat + 87109)));
            // 帯域管理 通信 ダミーパケット(DPD)の送信
            propRec.SetValue(RecIndex.REC11237_DPDUse, (Int32)(*(Byte*)((byte*)pDat + 87110)));
            // The first three values come from four 4-byte records at 87112 through 87127, reading
            // bytes +0 to +2. The last two come from a parallel set of four records at 87128
            // through 87143. Both sets are indexed by nRet.
            for (nRet = 0; nRet < 4; nRet++)
            {
                propRec.SetValue(RecIndex.REC11229_DPD_Timer, nRet, (Int32)(*(Byte*)((byte*)pDat + 87112 + (UInt32)nRet * 4)));
                propRec.SetValue(RecIndex.REC11230_DPD_Retry, nRet, (Int32)(*(Byte*)((byte*)pDat + 87113 + (UInt32)nRet * 4)));
                propRec.SetValue(RecIndex.REC13399_DPD_WaitResTime, nRet, (Int32)(*(Byte*)((byte*)pDat + 87114 + (UInt32)nRet * 4)));
                propRec.SetValue(RecIndex.REC13400_DPD_NoResTime, nRet, (Int32)(*(Byte*)((byte*)pDat + 87128 + (UInt32)nRet * 4)));
                propRec.SetValue(RecIndex.REC13401_DPD_NoResRetry, nRet, (Int32)(*(Byte*)((byte*)pDat + 87129 + (UInt32)nRet * 4)));
            }
            // 帯域管理 本設定ファイル受信時 キー情報クリア
            propRec.SetValue(RecIndex.REC11240_IPsecRxClear, (Int32)(*(Byte*)((byte*)pDat + 87144)));
            // 帯域管理 本設定ファイル受信時 QoS情報クリア
            propRec.SetValue(RecIndex.REC11242_QoSRxClear, (Int32)(*(Byte*)((byte*)pDat + 87145)));
            // 帯域管理 本設定ファイル受信時 QoS情報クリアまでの時間
            propRec.SetValue(RecIndex.REC11243_QoSRxClearTimer, (Int32)(*(UInt16*)((byte*)pDat + 87146)));
            // 帯域管理 ホワイトリスト送信要求時の最大遅延時間（キー情報）
            for (nRet = 0; nRet < 16; nRet++)
            {
                // The offset 87164 + nRet - 16 runs from 87148 through 87163, the sixteen bytes
                // just before the second table at 87164 through 87179.
                propRec.SetValue(RecIndex.REC11249_WLtReqTimer, nRet, (Int32)(*(Byte*)((byte*)pDat + 87164 + (UInt32)nRet - 16)));
            }
            for (nRet = 0; nRet < 16; nRet++)
            {
                propRec.SetValue(RecIndex.REC11250_WLtReqTimer, nRet, (Int32)(*(Byte*)((byte*)pDat + 87164 + (UInt32)nRet)));
            }
            // 帯域管理 ホワイトリスト送信電文の起動遅延時間（キー情報）
            propRec.SetValue(RecIndex.REC11251_WLtTxTime, (Int32)(*(Byte*)((byte*)pDat + 87180 + 0)));
            // 帯域管理 ホワイトリスト送信電文の起動遅延時間 単位（キー情報）
            propRec.SetValue(RecIndex.REC11252_WLtTxTime, (Int32)(*(Byte*)((byte*)pDat + 87180 + 1)));
            // 帯域管理 ホワイトリスト送信電文の再送時間（キー情報）
            propRec.SetValue(RecIndex.REC13402_WLTTimerGap, (Int32)(*(Byte*)((byte*)pDat + 87180 + 2)));
            // 帯域管理 ホワイトリスト送信電文の再送時間 単位（キー情報）
            propRec.SetValue(RecIndex.REC13403_WLTTimerGap, (Int32)(*(Byte*)((byte*)pDat + 87180 + 3)));
            // Thirty 4-byte records starting at 87184, reading bytes +0 to +2 of each. The last
            // record ends at 87303.
            for (nRet = 0; nRet < 30; nRet++)
            {
                propRec.SetValue(RecIndex.REC11253_WLtKeyIPRetry, nRet, (Int32)(*(Byte*)((byte*)pDat + 87184 + (UInt32)nRet * 4)));
                propRec.SetValue(RecIndex.REC11254_WLtKeyIPWait, nRet, (Int32)(*(Byte*)((byte*)pDat + 87185 + (UInt32)nRet * 4)));
                propRec.SetValue(RecIndex.REC13404_WLtKeyIPTimerGap, nRet, (Int32)(*(Byte*)((byte*)pDat + 87186 + (UInt32)nRet * 4)));
            }

            // 帯域管理 本設定ファイル受信時 ホワイトリスト情報クリア
            propRec.SetValue(RecIndex.REC11271_ClearWL, (Int32)(*(Byte*)((byte*)pDat + 87304)));
            // The value and its unit byte sit next to each other at 87304 and 87305.
            propRec.SetValue(RecIndex.REC11271_ClearWLUnit, (Int32)(*(Byte*)((byte*)pDat + 87305)));
            // 帯域管理 本設定ファイル受信時 ホワイトリスト情報クリアまでの時間（ホワイトリスト）
            for (nRet = 0; nRet < 16; nRet++)
            {
                // Sixteen 49-byte string fields at a 52-byte stride starting at 87308. The last
                // stride ends at 88139, right before the byte at 88140.
                propRec.SetValue(RecIndex.REC11272_WLtClearTimer, nRet, (GetStringUtf8(((byte*)pDat + 87308 + (UInt32)nRet * 52), 49)));
            }

            // 禁則条件プロファイル
            propRec.SetValue(RecIndex.REC11273_ForbiddenPF, (Int32)(*(Byte*)((byte*)pDat + 88140)));
            // 超再生更新通知機能設定
            propRec.SetValue(RecIndex.REC11274_SuperPlaybackIend, (Int32)(*(Byte*)((byte*)pDat + 88141)));
            // 自拠点の優先パケット送信種別
            propRec.SetValue(RecIndex.REC11214_QoSPFType, (Int32)(*(Byte*)((byte*)pDat + 88142)));
            // 相手拠点のポートとプレフィクスの対応テーブル
            for (nRet = 0; nRet < 16; nRet++)
            {
                // Sixteen bytes at 88144 through 88159.
                propRec.SetValue(RecIndex.REC11221_PortPreTable, nRet, (Int32)(*(Byte*)((byte*)pDat + 88144 + (UInt32)nRet)));
            }
            // 相手拠点の禁則プロファイルと送信間隔
            propRec.SetValue(RecIndex.REC11275_RelayPFID, (Int32)(*(Byte*)((byte*)pDat + 88160)));
            // Three timer bytes at 88161 through 88163 follow the profile id byte.
            propRec.SetValue(RecIndex.REC11276_RelayPFTimer, (Int32)(*(Byte*)((byte*)pDat + 88161)));
            propRec.SetValue(RecIndex.REC11277_RelayPFTimer, (Int32)(*(Byte*)((byte*)pDat + 88162)));
            propRec.SetValue(RecIndex.REC11278_RelayPFTimer, (Int32)(*(Byte*)((byte*)pDat + 88163)));
            // 拠点特定ビット送信間隔
            for (nRet = 0; nRet < 40; nRet++)
            {
                // Forty bytes at 88168 through 88207.
                propRec.SetValue(RecIndex.REC11208_StationBit, nRet, (Int32)(*(Byte*)((byte*)pDat + 88168 + (UInt32)nRet)));
            }

            // 帯域管理 通信 超再生 更新通知中断処理
            propRec.SetValue(RecIndex.REC11279_SpPlay_Action, (Int32)(*(Byte*)((byte*)pDat + 88208 + 0)));
            // 帯域制御対象時の動作
            propRec.SetValue(RecIndex.REC13413_BWC_Err, (1 == *(Byte*)((byte*)pDat + 88209 + 0)));
            // 帯域制御優先制御適用時の動作
            propRec.SetValue(RecIndex.REC11266_2PriorityErr, (Int32)(*(Byte*)((byte*)pDat + 88212 + 0)));
            // 帯域制御帯域問合せ応答失敗リトライ時間	
            propRec.SetValue(RecIndex.REC11265_QoSCTLRetryTime, (Int32)(*(Byte*)((byte*)pDat + 88213 + 0)));
            // プリフェッチ 帯域制御エラー発生時の動作（優先接続	
            propRec.SetValue(RecIndex.REC11265_PrefetchBWC, (Int32)(*(Byte*)((byte*)pDat + 88214 + 0)));
            // 拠点ごと遅延時間の搭載
            for (nRet = 0; nRet < 16; nRet++)
            {
                // Sixteen bytes at 88216 through 88231.
                propRec.SetValue(RecIndex.REC11284_FunctionMasterTimer, nRet, (Int32)(*(Byte*)((byte*)pDat + 88216 + (UInt32)nRet + 0)));
            }
            // 拠点ごと遅延時間送信区切り
            propRec.SetValue(RecIndex.REC11285_FunctionTimerSpace, (Int32)(*(Byte*)((byte*)pDat + 88232 + 0)));
            // 拠点ごと遅延時間送信区切りの単位
            propRec.SetValue(RecIndex.REC11286_FunctionTimerSpace, (Int32)(*(Byte*)((byte*)pDat + 88233 + 0)));
            // プリフェッチ 拠点ごと効率ビットの搭載
            for (nRet = 0; nRet < 16; nRet++)
            {
                // Sixteen bytes at 88236 through 88251.
                propRec.SetValue(RecIndex.REC11287_SpecialBit, nRet, (Int32)(*(Byte*)((byte*)pDat + 88236 + (UInt32)nRet + 0)));
            }
            for (nRet = 0; nRet < 8; nRet++)
            {
                // Eight 49-byte strings at a 52-byte stride, from 88252 to 88667.
                propRec.SetValue(RecIndex.REC11288_NodeNumber, nRet, (GetStringUtf8(((byte*)pDat + 88252 + (UInt32)nRet * 52), 49)));

            }
            // 拠点通信量制御を行う上限値 /グループ LAN→WAN
            propRec.SetValue(RecIndex.REC11331_UpLimitUse, (Int32)(*(Byte*)((byte*)pDat + 88668)));
            // 拠点通信量制御が適用される帯域(上限値) /グループ WAN→LAN
            propRec.SetValue(RecIndex.REC11331_DownLimitUse, (Int32)(*(Byte*)((byte*)pDat + 88669)));
            // 拠点通信量制御 リトライ回数
            propRec.SetValue(RecIndex.REC11349_LimitRetry, (Int32)(*(Byte*)((byte*)pDat + 88670)));
            // 帯域割合計算を行う
            propRec.SetValue(RecIndex.REC13392_L2CTR_SpPlayPer, (Int32)(*(Byte*)((byte*)pDat + 88676)));
            // Stored as a bool that is true only when the byte is exactly 1; any other value,
            // including 2 or 255, becomes false. The other 1 == comparisons in this method follow
            // the same rule.
            propRec.SetValue(RecIndex.REC11329_MobileUpLimitUse, (1 == *(Byte*)((byte*)pDat + 88677)));
            // 可変10
            propRec.SetValue(RecIndex.REC11351_MobileDownLimitUse, (Int32)(*(Byte*)((byte*)pDat + 88678)));
            // 可変11
            propRec.SetValue(RecIndex.REC11352_MobileLimitRetry, (Int32)(*(Byte*)((byte*)pDat + 88679)));
            // 帯域管理 可変12 帯域割合出力モード
            propRec.SetValue(RecIndex.REC13396_L2CTR_Change_State, (Int32)(*(UInt16*)((byte*)pDat + 88680)));
            // 帯域管理 可変13 品質劣化定義
            propRec.SetValue(RecIndex.REC13397_L2CTR_QualityDegradation, (Int32)(*(UInt16*)((byte*)pDat + 88682)));
            // Three 4-byte buffers, allocated before the loop and refilled on each of its three
            // passes.
            byte[] upLimitArr = new byte[4];
            byte[] downLimitArr = new byte[4];
            byte[] lanBandArr = new byte[4];
            // Three 16-byte group records starting at 88688: up limit at +0, down limit at +4, LAN
            // band at +8, then a flag byte at +12 and a byte at +13. The offsets are written
            // relative to 88700, so 88700 - 8 - 4 gives 88688 for the up limit. For nRet = 1 the
            // down limit starts at 88700 - 8 + 16 = 88708.
            for (nRet = 0; nRet < 3; nRet++)
            {
                for (i = 0; i < 4; i++)
                {
                    upLimitArr[i] = *(byte*)((byte*)pDat + 88700 + (UInt32)i - 8 + (UInt32)nRet * 16 - 4);
                }
                propRec.SetValue(RecIndex.REC13394_L2CTR_UpLimit, nRet, upLimitArr);

                for (i = 0; i < 4; i++)
                {
                    downLimitArr[i] = *(byte*)((byte*)pDat + 88700 + (UInt32)i - 8 + (UInt32)nRet * 16);
                }
                propRec.SetValue(RecIndex.REC13395_L2CTR_DownLimit, nRet, downLimitArr);

                for (i = 0; i < 4; i++)
                {
                    lanBandArr[i] = *(byte*)((byte*)pDat + 88700 + (UInt32)i - 8 + (UInt32)nRet * 16 + 4);
                }
                propRec.SetValue(RecIndex.REC13393_LanCTRBand, nRet, lanBandArr);

                // The flag byte at 88700 + nRet * 16, which is +12 in the record, becomes a bool
                // by the exactly-1 rule.
                propRec.SetValue(RecIndex.REC11332_LimitMethod, nRet, (1 == *(byte*)((byte*)pDat + 88700 + (UInt32)nRet * 16) ));
                propRec.SetValue(RecIndex.REC11353_MobileLimitMethod, nRet, (Int32)(*(byte*)((byte*)pDat + 88701 + (UInt32)nRet * 16)));

            }
            // 目標値再計算時間
            propRec.SetValue(RecIndex.REC11350_RecalcTimer, (Int32)(*(byte*)((byte*)pDat + 88736)));
            // 目標値計算最大値制限
            propRec.SetValue(RecIndex.REC11333_NLimitUse, (1 == *(byte*)((byte*)pDat + 88737)));
            // The limit value follows its enable flag at 88737.
            propRec.SetValue(RecIndex.REC11334_NLimitValue, (Int32)(*(byte*)((byte*)pDat + 88738)));

            // Two 64-byte tables filled in one loop: send from 88740 through 88803 and receive
            // from 88804 through 88867. Each is stored as a raw byte array.
            byte[] SendWordSizeTbl = new byte[64];
            byte[] RecvWordSizeTbl = new byte[64];
            for (i = 0; i < 64; i++)
            {
                SendWordSizeTbl[i] = *(byte*)((byte*)pDat + 88804 - 64 + (UInt32)i);
                RecvWordSizeTbl[i] = *(byte*)((byte*)pDat + 88804 + (UInt32)i);
            }
            propRec.SetValue(RecIndex.REC11340_LANto_SendWordSizeTbl, SendWordSizeTbl);
            propRec.SetValue(RecIndex.REC11341_WANtoLAN_RecvWordSizeTbl, RecvWordSizeTbl);

            // 帯域割合計算で使用するWNC更新間隔
            propRec.SetValue(RecIndex.REC13398_L2CTR_RateCalcuTimer, (Int32)(*(byte*)((byte*)pDat + 88868 + 0)));

            // Three consecutive strings starting at 88872: two of 64 bytes and one of 256, ending
            // at 89255. The same 64, 64, 256 pattern repeats at 89260 for the bind settings.
            propRec.SetValue(RecIndex.REC11342_PluginPath, (GetStringUtf8(((byte*)pDat + 88872 + 64 * 0), 64)));
            propRec.SetValue(RecIndex.REC11343_PluginPath, (GetStringUtf8(((byte*)pDat + 88872 + 64 * 1), 64)));
            propRec.SetValue(RecIndex.REC11344_PluginCmd, (GetStringUtf8(((byte*)pDat + 88872 + 64 * 2), 256)));

            // QoSフィルタ設定を起動時に設定
            propRec.SetValue(RecIndex.REC10696_QoSFilter_Bind, (Int32)(*(byte*)((byte*)pDat + 89256)));

            propRec.SetValue(RecIndex.REC11356_BindPluginPath, (GetStringUtf8(((byte*)pDat + 89260 + 64 * 0), 64)));
            propRec.SetValue(RecIndex.REC11357_BindPluginPath, (GetStringUtf8(((byte*)pDat + 89260 + 64 * 1), 64)));
            propRec.SetValue(RecIndex.REC11358_BindlPluginCmd, (GetStringUtf8(((byte*)pDat + 89260 + 64 * 2), 256)));

            // QoSフィルタ設定
            propRec.SetValue(RecIndex.REC11361_LowLatencySet, (Int32)(*(byte*)((byte*)pDat + 89644 + 0)));
            // Byte 89645 maps to true only when it equals 1. This explicit branch gives the same
            // result as the 1 == comparisons around it.
            if ((Int32)(*(byte*)((byte*)pDat + 89645)) == 1)
            {
                propRec.SetValue(RecIndex.REC11362_SpeedPriority, true);
            }
            else
            {
                propRec.SetValue(RecIndex.REC11362_SpeedPriority, false);
            }
            propRec.SetValue(RecIndex.REC11362_SpeedPriorityBandSet, (1 == *(byte*)((byte*)pDat + 89646)));
            propRec.SetValue(RecIndex.REC11608_DocConfiPriorP, (1 == *(byte*)((byte*)pDat + 89647)));
            // A UInt16 at 89652 after the flags at 89644 through 89647. Bytes 89648 to 89651 are
            // not read.
            propRec.SetValue(RecIndex.REC11363_DocConfiBand, (Int32)(*(UInt16*)((byte*)pDat + 89652 + 0)));
            propRec.SetValue(RecIndex.REC11609_DocConfiBandSet, (Int32)(*(byte*)((byte*)pDat + 89654 + 0)));

            // Two 512-byte fields back to back at 89660 and 90172, ending at 90683.
            propRec.SetValue(RecIndex.REC11365_DocConfiSVRIP, (GetStringUtf8(((byte*)pDat + 89660 + (UInt32)0), 512)));
            propRec.SetValue(RecIndex.REC11366_DocConfiSVRIP2, (GetStringUtf8(((byte*)pDat + 90172 + (UInt32)0), 512)));
            // The cycle is a UInt16 at 90684 and the connect cycle a byte at 90686. The next pair
            // of 512-byte fields starts at 90692.
            propRec.SetValue(RecIndex.REC11367_KeyExCycle, (Int32)(*(UInt16*)((byte*)pDat + 90684 + 0)));
            propRec.SetValue(RecIndex.REC11369_KeyExConnectCycle, (Int32)(*(byte*)((byte*)pDat + 90686 + 0)));
            // 512-byte fields at 90692 and 91204, ending at 91715.
            propRec.SetValue(RecIndex.REC11370_DocConfiPSKKey, (GetStringUtf8(((byte*)pDat + 90692 + (UInt32)0), 512)));
            propRec.SetValue(RecIndex.REC11372_DocConfiPSKKey, (GetStringUtf8(((byte*)pDat + 91204 + (UInt32)0), 512)));
            propRec.SetValue(RecIndex.REC11374_RetryExCycle, (Int32)(*(UInt16*)((byte*)pDat + 91716 + 0)));
            propRec.SetValue(RecIndex.REC11377_InitRetryCount, (Int32)(*(byte*)((byte*)pDat + 91718 + 0)));
            // A 256-byte field from 91724 through 91979.
            propRec.SetValue(RecIndex.REC11381_ltOutServerInAddress, (GetStringUtf8(((byte*)pDat + 91724 + (UInt32)0), 256)));
            // A UInt16 at 91980 and two bytes at 91982 and 91983, stored under three separate
            // keys.
            propRec.SetValue(RecIndex.REC11510_RekeyingTimer, (Int32)(*(UInt16*)((byte*)pDat + 91980 + 0)));
            propRec.SetValue(RecIndex.REC11511_RekeyingTimer, (Int32)(*(byte*)((byte*)pDat + 91982 + 0)));
            propRec.SetValue(RecIndex.REC11610_RekeyingTimer, (Int32)(*(byte*)((byte*)pDat + 91983 + 0)));
            // Two 256-byte fields at 91984 and 92240. Then come two 33-byte fields at 92496 and
            // 92532, each followed by three unread bytes, and a 128-byte field at 92568.
            propRec.SetValue(RecIndex.REC11378_CertSrcNAT, (GetStringUtf8(((byte*)pDat + 91984 + (UInt32)0), 256)));
            propRec.SetValue(RecIndex.REC11520_NewAutKey, (GetStringUtf8(((byte*)pDat + 92240 + (UInt32)0), 256)));
            propRec.SetValue(RecIndex.REC11379_UpdateSrcNAT, (GetStringUtf8(((byte*)pDat + 92496 + (UInt32)0), 32 + 1)));
            propRec.SetValue(RecIndex.REC11521_NewAutKey, (GetStringUtf8(((byte*)pDat + 92532 + (UInt32)0), 32 + 1)));
            propRec.SetValue(RecIndex.REC11380_UpdatePassNAT, (GetStringUtf8(((byte*)pDat + 92568 + (UInt32)0), 128)));

            // Four 260-byte records. Each has a 256-byte address at 92696 + nRet * 260 (written as
            // 92952 - 256), then two bytes at +256 and +257. For nRet = 1 the address starts at
            // 92956 and its check byte is at 93212. The table ends at 93735.
            for (nRet = 0; nRet < 4; nRet++)
            {
                propRec.SetValue(RecIndex.REC11382_FileServerAdrs, (Int32)nRet, (GetStringUtf8(((byte*)pDat + 92952 + (UInt32)nRet * 260 - 256), 256)));
                propRec.SetValue(RecIndex.REC11384_FileServChk, (Int32)nRet, (Int32)(*(byte*)((byte*)pDat + 92952 + (UInt32)nRet * 260)));
                propRec.SetValue(RecIndex.REC11527_FileServAccessNum, (Int32)nRet, (Int32)(*(byte*)((byte*)pDat + 92952 + (UInt32)nRet * 260 + 1)));

            }

            // SDE server used
            propRec.SetValue(RecIndex.REC11385_SDEServerUsed, (Int32)(*(UInt16*)((byte*)pDat + 93736)));

            // SDE server used
            propRec.SetValue(RecIndex.REC11385_SDEServerAccessNum, (Int32)(*(byte*)((byte*)pDat + 93738)));


            // Eight 256-byte URLs from 93740 through 95787. They follow a UInt16 at 93736 and a
            // byte at 93738.
            for (nRet = 0; nRet < 8; nRet++)
            {
                propRec.SetValue(RecIndex.REC11386_SDEServerURL, (Int32)nRet, (GetStringUtf8(((byte*)pDat + 93740 + (UInt32)nRet * 256), 256)));
            }

            // webproxyチェック
            propRec.SetValue(RecIndex.REC11415_WebProxyChk, (1 == *(byte*)((byte*)pDat + 95788)));

            // Webproxy
            propRec.SetValue(RecIndex.REC11536_WebProxyAdrs, (GetStringUtf8(((byte*)pDat + 95792 + (UInt32)0), 256)));

            // Web Capture
            propRec.SetValue(RecIndex.REC11545_CapDirUrl, (GetStringUtf8(((byte*)pDat + 96048 + (UInt32)0), 256)));

            // Web Capture
            propRec.SetValue(RecIndex.REC11553_CapDirPort, (GetStringUtf8(((byte*)pDat + 96304 + (UInt32)0), 32 + 1)));

            // Web Capture
            propRec.SetValue(RecIndex.REC11546_Referer, (GetStringUtf8(((byte*)pDat + 96340 + (UInt32)0), 256)));

            // Web Capture
            propRec.SetValue(RecIndex.REC11547_AccLimitUrl, (GetStringUtf8(((byte*)pDat + 96596 + (UInt32)0), 256)));

            // Web Capture
            propRec.SetValue(RecIndex.REC11550_CookieCert1, (GetStringUtf8(((byte*)pDat + 96852 + (UInt32)0), 256)));

            // Web Capture
            propRec.SetValue(RecIndex.REC11550_CookieCert2, (GetStringUtf8(((byte*)pDat + 97108 + (UInt32)0), 256)));

            // Web Capture
            propRec.SetValue(RecIndex.REC11554_AccTout, (GetStringUtf8(((byte*)pDat + 97364 + (UInt32)0), 32 + 1)));

            // Web Capture
            propRec.SetValue(RecIndex.REC11555_LmtTout, (GetStringUtf8(((byte*)pDat + 97400 + (UInt32)0), 32 + 1)));

            // Web Capture
            propRec.SetValue(RecIndex.REC11556_AccNum, (Int32)(*(byte*)((byte*)pDat + 97436 + (UInt32)0)));

            // Web Capture
            propRec.SetValue(RecIndex.REC11557_NormalUrl, (GetStringUtf8(((byte*)pDat + 97440 + (UInt32)0), 256)));

            // Web Capture
            propRec.SetValue(RecIndex.REC11558_ReservedUrl2, (Int32)(*(byte*)((byte*)pDat + 97696 + (UInt32)0)));

            // Web Capture
            propRec.SetValue(RecIndex.REC11559_UseLIP, (Int32)(*(byte*)((byte*)pDat + 97700 + (UInt32)0)));

            // Web Capture
            propRec.SetValue(RecIndex.REC11551_Cookie, (Int32)(*(byte*)((byte*)pDat + 97701 + (UInt32)0)));

            // Web Capture
            propRec.SetValue(RecIndex.REC11557_ReservedUrl2, (Int32)(*(byte*)((byte*)pDat + 97704 + (UInt32)0)));

            // Web Capture
            propRec.SetValue(RecIndex.REC11558_WebProxy, (Int32)(*(UInt16*)((byte*)pDat + 97706 + (UInt32)0)));

            // Web Capture
            propRec.SetValue(RecIndex.REC11559_Certificate, (GetStringUtf8(((byte*)pDat + 97708 + (UInt32)0), 256)));

            // Web Capture
            propRec.SetValue(RecIndex.REC11563_CertificateDist, (GetStringUtf8(((byte*)pDat + 97964 + (UInt32)0), 256)));

            // Web Log
            propRec.SetValue(RecIndex.REC11597_UseWebLog, (Int32)(*(byte*)((byte*)pDat + 98220 + 0)));

            // Sixteen UInt16 values at 98224 through 98255. The (UInt32)0 term adds nothing.
            for (nRet = 0; nRet < 16; nRet++)
            {
                propRec.SetValue(RecIndex.REC11598_MinSize, nRet, (Int32)(*(UInt16*)((byte*)pDat + 98224 + (UInt32)0 + (UInt32)nRet * 2)));

            }

            // Web Log
            propRec.SetValue(RecIndex.REC11599_LoginUserUrl, (Int32)(*(byte*)((byte*)pDat + 98256 + 0)));

            // Web Log
            propRec.SetValue(RecIndex.REC11600_PropTime, (Int32)(*(UInt16*)((byte*)pDat + 98258 + 0)));


            // QoSパケット情報(公知ポート)
            propRec.SetValue(RecIndex.REC10688_ArfLogPort, (1 == *(byte*)((byte*)pDat + 98264)));
            // Flags at 98264, 98265, 98267 and 98268 become bools by the exactly-1 rule, while
            // 98266 is kept as a number.
            propRec.SetValue(RecIndex.REC10688_ArfLogPort_Tcp, (1 == *(byte*)((byte*)pDat + 98265)));

            // QoSパケット情報(公知ポート)
            propRec.SetValue(RecIndex.REC10688_ArfLogPort_Priority, (Int32)(*(byte*)((byte*)pDat + 98266)));

            // QoSパケット情報(公知ポート)
            propRec.SetValue(RecIndex.REC10688_ArfLogPort_Udp, (1 == *(byte*)((byte*)pDat + 98267)));

            // QoSパケット情報(公知ポート)
            propRec.SetValue(RecIndex.REC10688_ArfLogPort_Boot, (1 == *(byte*)((byte*)pDat + 98268)));

            // QoSパケット情報(公知ポート)
            for (nRet = 0; nRet < 4; nRet++)
            {
                // Four 8-byte records starting at 98272, each supplying seven flags at +0 through
                // +6. Every flag is a bool that is true only for byte value 1.
                propRec.SetValue(RecIndex.REC10689_BootTcp_Use, nRet, (1 == *(byte*)((byte*)pDat + 98272 + (UInt32)nRet * 8)));
                propRec.SetValue(RecIndex.REC10690_BootUdp_Use, nRet, (1 == *(byte*)((byte*)pDat + 98273 + (UInt32)nRet * 8)));
                propRec.SetValue(RecIndex.REC10691_BootTcpPriority1_Use, nRet, (1 == *(byte*)((byte*)pDat + 98274 + (UInt32)nRet * 8)));
                propRec.SetValue(RecIndex.REC10692_BootUdpPriority1_3_Use, nRet, (1 == *(byte*)((byte*)pDat + 98275 + (UInt32)nRet * 8)));
                propRec.SetValue(RecIndex.REC10693_BootTcp_Port0to15, nRet, (1 == *(byte*)((byte*)pDat + 98276 + (UInt32)nRet * 8)));
                propRec.SetValue(RecIndex.REC10695_BootTcpPriority2_Use, nRet, (1 == *(byte*)((byte*)pDat + 98277 + (UInt32)nRet * 8)));
                propRec.SetValue(RecIndex.REC10696_BootUdpPriority2_Use, nRet, (1 == *(byte*)((byte*)pDat + 98278 + (UInt32)nRet * 8)));

                // p is repointed to a separate 64-byte block for each nRet, starting at 98304.
                // Each block holds 16 flags, one every 4 bytes, so flag z of block nRet is at
                // 98304 + nRet * 64 + z * 4; block 1, flag 3 is at 98380. The blocks end at 98559.
                p = (void*)((byte*)pDat + 98304 + (UInt32)nRet * 64);
                for (UInt32 z = 0; z < 16; z++)
                {
                    // Stored under a two-level index, block first, then port slot.
                    propRec.SetValue(RecIndex.REC10694_BootUdp_Port0to15, nRet, (int)z, (1 == *(byte*)((byte*)p + z * 4)));
                }

            }

            // QoSパケット情報(文書秘匿)
            propRec.SetValue(RecIndex.REC10682_DocInd_Name, 0, (GetStringUtf8(((byte*)pDat + 98560), 32 + 1)));
            // QoSパケット情報(文書秘匿)
            propRec.SetValue(RecIndex.REC10683_DocTcp_Name, 0, (GetStringUtf8(((byte*)pDat + 98596), 32 + 1)));
            // QoSパケット情報(文書秘匿)
            propRec.SetValue(RecIndex.REC10684_DocTcp_Name, 0, (1 == *(byte*)((byte*)pDat + 98632)));
            // QoSパケット情報(文書秘匿)
            propRec.SetValue(RecIndex.REC10685_DocTcp_Dscp_Pri, 0, (Int32)(*(byte*)((byte*)pDat + 98633)));
            // QoSパケット情報(文書秘匿)
            propRec.SetValue(RecIndex.REC10686_DocTcp_Class, 0, (Int32)(*(byte*)((byte*)pDat + 98634)));
            // QoSパケット情報(文書秘匿)
            propRec.SetValue(RecIndex.REC10677_DocTcp_Port, 0, (Int32)(*(byte*)((byte*)pDat + 98635)));

            // QoSパケット情報(文書秘匿)
            nRet = 0;
            // Thirty-two 76-byte records. p starts at 98672, which is the second string of record
            // 0, so the first string is read at p - 36, that is 98636. Each record holds two
            // 33-byte strings 36 bytes apart and four bytes at p + 36 through p + 39, giving 36 +
            // 36 + 4 = 76. The last record ends at 101067.
            for (p = (void*)((byte*)pDat + 98672); nRet < 32; nRet++, p = (void*)((byte*)p + (UInt32)76))
            {
                propRec.SetValue(RecIndex.REC10693_DocTcp_StartPort, nRet, (GetStringUtf8(((byte*)p - (UInt32)36), 32 + 1)));
                propRec.SetValue(RecIndex.REC10682_DocTcp_EndPort, nRet, (GetStringUtf8(((byte*)p + (UInt32)0), 32 + 1)));
                propRec.SetValue(RecIndex.REC10683_DocTcp_Use, nRet, (1 == *(byte*)((byte*)p + (UInt32)36)));
                propRec.SetValue(RecIndex.REC10684_DocTcp_Dscp_Pri, nRet, (Int32)(*(byte*)((byte*)p + (UInt32)37)));
                propRec.SetValue(RecIndex.REC10685_DocTcp_Class, nRet, (Int32)(*(byte*)((byte*)p + (UInt32)38)));
                propRec.SetValue(RecIndex.REC10667_DocTcp_Port, nRet, (Int32)(*(byte*)((byte*)p + (UInt32)39)));
            }

            // QoSパケット情報(リモートアクセス)
            propRec.SetValue(RecIndex.REC10703_RSAPf_TCP_Name, (GetStringUtf8(((byte*)pDat + 101068), 32 + 1)));
            // QoSパケット情報(リモートアクセス)
            propRec.SetValue(RecIndex.REC10704_RSAPf_UDP_Name, (GetStringUtf8(((byte*)pDat + 101104), 32 + 1)));

            // QoSパケット情報(リモートアクセス)
            nRet = 0;
            // Thirty-two 68-byte records. p starts at 101204 and the 64-byte string is read at p -
            // 64, so record 0 begins at 101140. Three bytes follow at p + 0 through p + 2. Record
            // 31 ends at 103315, just before the single bytes from 103316.
            for (p = (void*)((byte*)pDat + 101204); nRet < 32; nRet++, p = (void*)((byte*)p + (UInt32)68))
            {
                propRec.SetValue(RecIndex.REC10704_RSAPf_TCP_Port, nRet, (GetStringUtf8(((byte*)p - (UInt32)64), 64)));
                propRec.SetValue(RecIndex.REC10705_Rsa_TOS_Use, nRet, (1 == *(byte*)((byte*)p + (UInt32)0)));
                propRec.SetValue(RecIndex.REC10706_Rsa_TOS_P, nRet, (Int32)(*(byte*)((byte*)p + (UInt32)1)));
                propRec.SetValue(RecIndex.REC10707_Rsa_LineNo, nRet, (Int32)(*(byte*)((byte*)p + (UInt32)2)));
            }

            // QoSパケット情報(リモートアクセス)
            propRec.SetValue(RecIndex.REC10693_RSAPf_Port, (Int32)(*(byte*)((byte*)pDat + 103316)));
            // QoSパケット情報(リモートアクセス)
            propRec.SetValue(RecIndex.REC10694_RSAPf_Port, (Int32)(*(byte*)((byte*)pDat + 103317)));
            // QoSパケット情報(リモートアクセス)
            propRec.SetValue(RecIndex.REC10695_RSAPf_Port, (Int32)(*(byte*)((byte*)pDat + 103318)));
            // QoSパケット情報(リモートアクセス)
            propRec.SetValue(RecIndex.REC10696_RSAPf_Port, (Int32)(*(byte*)((byte*)pDat + 103319)));
            // QoSパケット情報(リモートアクセス)
            propRec.SetValue(RecIndex.REC10367_RSAPf_Port, (Int32)(*(byte*)((byte*)pDat + 103320)));
            // QoSパケット情報(リモートアクセス)
            propRec.SetValue(RecIndex.REC10698_IN1_Priorty_Use, (1 == *(byte*)((byte*)pDat + 103321)));
            // QoSパケット情報(リモートアクセス)
            propRec.SetValue(RecIndex.REC10699_IN1_Priorty_Use, (1 == *(byte*)((byte*)pDat + 103322)));
            // QoSパケット情報(リモートアクセス)
            propRec.SetValue(RecIndex.REC10698_IN2_Priorty, (Int32)(*(byte*)((byte*)pDat + 103323)));
            // QoSパケット情報(リモートアクセス)
            propRec.SetValue(RecIndex.REC10699_DSCP_Priorty, (Int32)(*(byte*)((byte*)pDat + 103324)));
            // QoSパケット情報(リモートアクセス)
            propRec.SetValue(RecIndex.REC10715_ClassSelector0, (Int32)(*(byte*)((byte*)pDat + 103328)));
            // QoSパケット情報(リモートアクセス)
            propRec.SetValue(RecIndex.REC10716_ClassSelector1, (Int32)(*(byte*)((byte*)pDat + 103329)));
            // QoSパケット情報(リモートアクセス)
            propRec.SetValue(RecIndex.REC10717_ClassSelector2, (Int32)(*(byte*)((byte*)pDat + 103330)));
            // QoSパケット情報(リモートアクセス)
            propRec.SetValue(RecIndex.REC10718_ClassSelector1, (Int32)(*(byte*)((byte*)pDat + 103331)));
            // QoSパケット情報(リモートアクセス)
            propRec.SetValue(RecIndex.REC10719_ClassSelector1, (Int32)(*(byte*)((byte*)pDat + 103332)));
            // QoSパケット情報(リモートアクセス)
            propRec.SetValue(RecIndex.REC10720_ClassSelector1, (Int32)(*(byte*)((byte*)pDat + 103333)));
            // QoSパケット情報(リモートアクセス)
            propRec.SetValue(RecIndex.REC10721_ClassSelector1, (Int32)(*(byte*)((byte*)pDat + 103334)));
            // QoSパケット情報(リモートアクセス)
            propRec.SetValue(RecIndex.REC10722_ClassSelector1, (Int32)(*(byte*)((byte*)pDat + 103335)));
            // QoSパケット情報(リモートアクセス)
            for (nRet = 0; nRet < 16; nRet++)
            {
                // Sixteen bytes at 103336 through 103351, the last bytes inside the SYS checksum
                // region.
                propRec.SetValue(RecIndex.REC10723_IN2_Priorty, nRet, (Int32)(*(byte*)((byte*)pDat + 103336 + (UInt32)nRet)));
            }

            // QoSパケット情報(リモートアクセス)
            propRec.SetValue(RecIndex.REC10724_IN2_StartPort, (Int32)(*(UInt16*)((byte*)pDat + 103356)));
            // QoSパケット情報(リモートアクセス)
            propRec.SetValue(RecIndex.REC10725_IN2_EndPort, (Int32)(*(UInt16*)((byte*)pDat + 103358)));
            // QoSパケット情報(リモートアクセス)
            propRec.SetValue(RecIndex.REC10726_IN2_IPaddr, *(Int32*)((byte*)pDat + 103360));
            // QoSパケット情報(リモートアクセス)
            propRec.SetValue(RecIndex.REC10727_IN2_NetMask, *(Int32*)((byte*)pDat + 103364));

            // QoSパケット情報(リモートアクセス)
            propRec.SetValue(RecIndex.REC10321_QoSFil_Kind, (Int32)(*(byte*)((byte*)pDat + 88164)));
            // QoSパケット情報(リモートアクセス)
            propRec.SetValue(RecIndex.REC10322_QosFil_LineNo, (Int32)(*(byte*)((byte*)pDat + 88671)));
            // QoSパケット情報(リモートアクセス)
            propRec.SetValue(RecIndex.REC10713_IN1_ClassSelector, (Int32)(*(byte*)((byte*)pDat + 103372)));
            // QoSパケット情報(リモートアクセス)
            propRec.SetValue(RecIndex.REC10696_IN2_Intfc, (Int32)(*(byte*)((byte*)pDat + 103373)));
            // QoSパケット情報(リモートアクセス)
            propRec.SetValue(RecIndex.REC10697_USE_PrefMatch, (Int32)(*(byte*)((byte*)pDat + 103374)));

            // QoSパケット情報(リモートアクセス)
            for (nRet = 0; nRet < 16; nRet++)
            {
                // Sixteen bytes at 103376 through 103391, inside the DWD_SIP region.
                propRec.SetValue(RecIndex.REC10698_IN1_Priorty, nRet, (Int32)(*(byte*)((byte*)pDat + 103376 + (UInt32)nRet)));
            }

            // Web連携機能
            for (nRet = 0; nRet < 2; nRet++)
            {
                // Two 324-byte records starting at 103392. Each has a byte at +0 (written as
                // 103396 - 4), 64 raw bytes at +4 and a 256-byte string at +68. Since 4 + 64 + 256
                // = 324, the second record starts at 103716.
                propRec.SetValue(RecIndex.REC10701_WebAdoPort_ListenPort, nRet, (Int32)(*(byte*)((byte*)pDat + 103396 + (UInt32)nRet * 324 - 4)));

                // A new 64-byte array for each record, stored raw rather than as a string.
                byte[] bytes = new byte[64];
                for (i = 0; i < 64; i++)
                {
                    bytes[i] = *(byte*)((byte*)pDat + 103396 + (UInt32)i + (UInt32)nRet * 324);
                }
                propRec.SetValue(RecIndex.REC10702_Ip, nRet, bytes);

                propRec.SetValue(RecIndex.REC10703_Path, nRet, (GetStringUtf8(((byte*)pDat + 103396 + 64 + (UInt32)nRet * 324), 256)));
            }

            // Web連携機能
            for (nRet = 0; nRet < 2; nRet++)
            {
                // Two 8-byte records starting at 104040 (written as 104041 - 1), reading +0, +1,
                // +4 and +5. The second record reads 104048, 104049, 104052 and 104053.
                propRec.SetValue(RecIndex.REC10207_FeatureType, nRet, (Int32)(*(byte*)((byte*)pDat + 104041 + (UInt32)nRet * 8 - 1)));
                propRec.SetValue(RecIndex.REC10208_FeatureCode, nRet, (Int32)(*(byte*)((byte*)pDat + 104041 + (UInt32)nRet * 8)));
                propRec.SetValue(RecIndex.REC10209_Val1, nRet, (Int32)(*(byte*)((byte*)pDat + 104041 + (UInt32)nRet * 8 + 3)));
                propRec.SetValue(RecIndex.REC10221_Val2, nRet, (Int32)(*(byte*)((byte*)pDat + 104041 + (UInt32)nRet * 8 + 4)));
            }

            // Web連携機能
            propRec.SetValue(RecIndex.REC10674_CtiCheckInterval_No, (Int32)(*(byte*)((byte*)pDat + 104056)));

            // 外線着信呼出し設定(Web連携機能)
            for (nRet = 0; nRet < 5; nRet++)
            {
                // Five 136-byte records starting at 104060. Each has 64 raw bytes (written as
                // 104124 - 64), then two 33-byte strings at +64 and +100. Record 4 ends at 104739,
                // just before the DWD_SIP checksum.
                byte[] bytes = new byte[64];
                for (i = 0; i < 64; i++)
                {
                    bytes[i] = *(byte*)((byte*)pDat + 104124 + (UInt32)i - 64 + (UInt32)nRet * 136);
                }
                propRec.SetValue(RecIndex.REC13200_CtiOptionDest_Port, nRet, bytes);
                propRec.SetValue(RecIndex.REC13198_CtiOptionDest_UsrName, nRet, (GetStringUtf8(((byte*)pDat + 104124 + (UInt32)nRet * 136), 32 + 1)));
                propRec.SetValue(RecIndex.REC13199_CtiOptionDest_Psswd, nRet, (GetStringUtf8(((byte*)pDat + 104124 + 36 + (UInt32)nRet * 136), 32 + 1)));
            }

            // UPnP(ruter)機能
            propRec.SetValue(RecIndex.REC13306_Use_Nonez_ConnectionGW, (Int32)(*(byte*)((byte*)pDat + 104744)));

            // UPnP(ruter)機能
            propRec.SetValue(RecIndex.REC13307_Username_Nonez_ConnectionGW, (GetStringUtf8(((byte*)pDat + 104748), 32 + 1)));

            // 拡張番号変換機能
            for (nRet = 0; nRet < 20; nRet++)
            {
                // Twenty 16-byte records starting at 104788 (written as 104792 - 4). Each has a
                // byte at +0 and three 4-byte arrays at +4, +8 and +12, with new arrays made for
                // each record.
                propRec.SetValue(RecIndex.REC13454_UseBitkirobi_ExtensionConvert, nRet, (Int32)(*(byte*)((byte*)pDat + 104792 + (UInt32)nRet * 16 - 4)));

                byte[] FromExtensionTable = new byte[4];
                byte[] ToBitMask = new byte[4];
                byte[] ContactTbl = new byte[4];

                for (i = 0; i < 4; i++)
                {
                    FromExtensionTable[i] = *(byte*)((byte*)pDat + 104792 + (UInt32)nRet * 16 + (UInt32)i);
                }
                propRec.SetValue(RecIndex.REC13456_FromExtensionTable, nRet, FromExtensionTable);

                for (i = 0; i < 4; i++)
                {
                    ToBitMask[i] = *(byte*)((byte*)pDat + 104792 + (UInt32)nRet * 16 + 4 + (UInt32)i);
                }
                propRec.SetValue(RecIndex.REC13457_FromExtensionTable, nRet, ToBitMask);

                for (i = 0; i < 4; i++)
                {
                    ContactTbl[i] = *(byte*)((byte*)pDat + 104792 + (UInt32)nRet * 16 + 8 + (UInt32)i);
                }
                propRec.SetValue(RecIndex.REC13458_ContactTbl, nRet, ContactTbl);
            }

            // PF
            for (nRet = 0; nRet < 32; nRet++)
            {
                // Thirty-two rows of sixteen 4-byte entries starting at 105112. Entry (nRet, i) is
                // at 105112 + nRet * 64 + i * 4; for example, row 2, entry 5 is at 105260.
                for (i = 0; i < 16; i++)
                {
                    // Turns two flag bytes into one of three codes. If the first byte is 1 and the
                    // second is 1, the code is 0. If the first byte is 1 and the second is
                    // anything else, the code is 1. If the first byte is anything other than 1,
                    // the code is 2 and the second byte is not examined.
                    if (1 == *(byte*)((byte*)pDat + 105112 + (UInt32)nRet * 64 + (UInt32)i * 4))
                    {
                        if (1 == *(byte*)((byte*)pDat + 105112 + (UInt32)nRet * 64 + (UInt32)i * 4 + 1))
                        {
                            propRec.SetValue(RecIndex.REC13433_CheckSpecificBits, nRet, (int)i, (int)0);
                        }
                        else
                        {
                            propRec.SetValue(RecIndex.REC13433_CheckSpecificBits, nRet, (int)i, (int)1);
                        }
                    }
                    else
                    {
                        propRec.SetValue(RecIndex.REC13433_CheckSpecificBits, nRet, (int)i, (int)2);
                    }
                }
            }

            // Reached only after all six checksums matched and every field was copied.
            return (Int32)EcAcStatus.AC_OK;
        }

        /// <summary>
        /// The version is checked before the length, so a buffer wrong in both reports the version
        /// error. CheckVerBin receives the native-order UInt16 at offset 4.
        /// </summary>
        protected override unsafe int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
        {
            Int32 nRet;
            
            nRet = CheckVerBin(*(UInt16*)(pFileBuf + 4));
            if (((Int32)EcAcStatus.AC_OK) != nRet)
            {
                // The log shows the version word in hex together with a fixed number that marks
                // this check site.
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 3332, (*(UInt16*)(pFileBuf + 4))));
                return nRet;
            }
            nRet = CheckSizeBin(dwFileLen);
            if (((Int32)EcAcStatus.AC_OK) != nRet)
            {
                AppLog.Write(string.Format("Size Error!:{0:D}", 3340));
                return nRet;
            }

            return (Int32)EcAcStatus.AC_OK;
        }

        /// <summary>
        /// The version word that SetupVerBin stamps at offset 4 and that ValidSetupFileBinCsv
        /// compares file versions against. CheckVerBinAll accepts the same literal, so both must
        /// change together.
        /// </summary>
        protected override UInt16 GetSoftwareVersion()
        {
            return (0xFCF1);
        }

        /// <summary>
        /// Total image size in bytes: six checksummed regions ending with the NAT PF sum at 107160,
        /// plus two trailing bytes. CheckSizeBinAll compares lengths against the same literal.
        /// </summary>
        protected override Int32 GeFileSizeNx4()
        {
            return (107164);
        }

        /// <summary>
        /// Writes the version at offset 4 and, at offset 6, the sum of its low and high bytes. For
        /// 0xFCF1 that is 0xF1 + 0xFC = 241 + 252 = 493 (0x01ED); the sum of two bytes is at most
        /// 510, so it fits the Int16. LoadBinNx reads the same two bytes at offset 6 as the
        /// REC8008_PF value. Both words lie inside the SYS checksum region, so a SYS sum computed
        /// before this call may no longer match.
        /// </summary>
        protected override unsafe int SetupVerBin(void *pDat)
        {
            // The version is fetched once, so both written words derive from the same value.
            UInt16 tVer = GetSoftwareVersion();
            *(UInt16*)((byte*)pDat + 4) = tVer;
            *(Int16*)((byte*)pDat + 6) = (Int16)((tVer & 0xFF) + (tVer >> 8));

            return (Int32)EcAcStatus.AC_OK;
        }

        /// <summary>
        /// Requires byte 8 to equal 19 before any other check, returning AC_LOAD_BIN_CODE_ERROR
        /// otherwise. LoadBinNx reads the same byte as REC8004_No.
        /// </summary>
        protected override unsafe int ValidSetupFileBinCsv(byte* pFileBuf, int dwFileLen)
        {
            Int32 nRet;
            if( 19 != *(pFileBuf + 8))
            {
                return (Int32)EcAcStatus.AC_LOAD_BIN_CODE_ERROR;
            }

            UInt16 usVer;
            usVer = *(UInt16*)(pFileBuf + 4);
            // Only files whose version is at least GetSoftwareVersion are checked further; older
            // versions return AC_OK with no size check. Because CheckVerBinAll accepts only
            // 0xFCF1, a version of 0xFCF2 or above fails with
            // AC_NOTIFY_FORM_NOT_SUITABLE_FOR_CONFIG, so only an exact match reaches the size
            // check.
            if (GetSoftwareVersion() <= usVer)
            {
                nRet = CheckVerBinAll(usVer);
                if( ((Int32)EcAcStatus.AC_OK) != nRet)
                {
                    AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 3373, (*(UInt16*)(pFileBuf + 4))));
                    return nRet;
                }
                // The size must then be exactly 107164 bytes, the value GeFileSizeNx4 also
                // returns.
                nRet = CheckSizeBinAll(dwFileLen);
                if (((Int32)EcAcStatus.AC_OK) != nRet)
                {
                    AppLog.Write(string.Format("Size Error!:{0:D}", 3381));
                    return nRet;
                }
                
            }

            return (Int32)EcAcStatus.AC_OK;
        }

        #region パネリリース以前のソフトバージョンが送ってくるデータ（csvファイル）のValidationチェック（サイズ）
        /// <summary>
        /// バージョンチェック
        /// </summary>
        /// <param name="fileVersion">ファイルバージョン</param>
        protected virtual int CheckVerBinAll(UInt16 fileVersion)
        {
            int	retVal;

			// Requires exact equality with the literal that GetSoftwareVersion returns; no range
			// of versions is accepted. Being virtual, this check can be replaced by an override.
			if ( 0xFCF1 == fileVersion)
				retVal = (Int32)EcAcStatus.AC_OK;
            else
                retVal = (Int32)EcAcStatus.AC_NOTIFY_FORM_NOT_SUITABLE_FOR_CONFIG;

            return retVal;
        }
        /// <summary>
        /// サイズチェック
        /// </summary>
        /// <param name="len">ファイルサイズ</param>
        protected virtual int CheckSizeBinAll(int len)
        {
			int	retVal;

			// Requires exact equality; a length even one byte short or long gives
			// AC_NOTIFY_FILESIZE_ERROR.
			if ( 107164 == len)
				retVal = (Int32)EcAcStatus.AC_OK;
			else
				retVal = (Int32)EcAcStatus.AC_NOTIFY_FILESIZE_ERROR;

            return retVal;
            
        }
        #endregion
    }
}
