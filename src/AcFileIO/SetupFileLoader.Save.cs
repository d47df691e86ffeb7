/*
 * Converts the settings held in a RecProperties object into a fixed-layout binary setup buffer,
 * and checks the checksums of such a buffer. SaveBinNx reads each value through propRec.GetValue,
 * casts it to the field's width and stores it at a hard-coded byte offset from pDat. It then
 * stamps the 32-bit marker at offset 0 and, last of all, computes a UInt16 sum for every row of
 * SectionsV10. LoadBinCsvNx walks the same SectionsV10 rows and compares each recomputed sum with
 * the one stored in the buffer. Each row of that shared table gives a start, a length and the
 * position of the sum, so both methods depend on the same layout.
 */
using System;
using System.Collections.Generic;

using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    // ファイル書き込みクラス NX10v10以降(LoadBinNx の逆)
    public partial class SetupFileLoader
    {
        /// <summary>
        /// v1.0 のチェックサム範囲(開始、長さ、サムの位置)。SYS は最後
        /// </summary>
        private static readonly int[,] SectionsV10 =
        {
            { 103356, 12, 103368 },     // DWD_IP
            { 103372, 1368, 104740 },   // DWD_SIP
            { 104744, 40, 104784 },     // NAT
            { 104788, 320, 105108 },    // FLAT_NAT
            { 105112, 2048, 107160 },   // NAT PF
            { 0, 103352, 103352 },      // SYS
        };

        /// <summary>
        /// ﾊﾞｲﾅﾘﾌｧｲﾙ書き込み用(LoadBinNx と同じ位置、同じ幅で書く)
        /// </summary>
        protected override unsafe int SaveBinNx(void* pDat, int nFileSize, RecProperties propRec)
        {
            // nRet holds no result in this method. It is the shared record index: it is reset to 0
            // before each loop and passed as the first index to the indexed GetValue overloads, so
            // the n-th record in propRec lands in the n-th slot of a fixed-stride area. The value
            // returned at the end is a constant.
            int nRet;
            // Receives every string setting in turn. Each string is passed to SetStringUtf8
            // together with a destination address and a width, so strings never go through nWk.
            string strTmpData = null;
            // i is a byte and serves as the inner counter of several loops, with limits of 192,
            // 64, 16, 7, 4 and 2. A byte wraps after 255, so any new limit used with i must stay
            // below 256, or the loop condition would never become false.
            byte i;
            // p is a moving record pointer used by the SW loop, the UDP port-flag blocks and the
            // two QoS port-string loops. Each loop steps p by the record stride, so fields are
            // written as small offsets from it, including negative ones where a record begins
            // before p.
            void* p;
            // Every numeric setting passes through nWk before being cast to the width of its
            // field. In the default unchecked context a (byte) cast keeps the low 8 bits and a
            // (UInt16) cast keeps the low 16 bits, so 300 is stored as 44 and 70000 as 4464. Only
            // the fields at 103360 and 103364 are written as full Int32 values.
            int nWk = 0;
            // Boolean settings pass through bWk and are always stored as a single byte: 1 for
            // true, 0 for false.
            bool bWk = false;

            // The header writes just below fill bytes 6 to 82, ahead of the SW area, and the local
            // area codes are not stored in index order: REC10001 goes to 32, REC10003 to 28 and
            // REC10005 to 26, while REC10012 to REC10023 run in order from 48 to 70, two bytes
            // apart.
            byte[] bitArr;


            // システムID（拡張回線1 超再生更新通知機能）
            propRec.GetValue(RecIndex.REC8004_No, ref nWk);
            *((byte*)pDat + 8) = (byte)nWk;
            // システムID（拡張回線2 超再生更新通知機能）
            propRec.GetValue(RecIndex.REC8005_No, ref nWk);
            *((byte*)pDat + 9) = (byte)nWk;
            // システムID（拡張ｵﾌﾟｼｮﾝ優先接続「TEL1」 超再生更新通知機能）
            propRec.GetValue(RecIndex.REC8006_No, ref nWk);
            *((byte*)pDat + 10) = (byte)nWk;
            // システムID（拡張ｵﾌﾟｼｮﾝ優先接続「TEL2」 超再生更新通知機能）
            propRec.GetValue(RecIndex.REC8007_No, ref nWk);
            *((byte*)pDat + 11) = (byte)nWk;
            // 禁則条件プロファイル
            propRec.GetValue(RecIndex.REC8008_PF, ref nWk);
            *(UInt16*)((byte*)pDat + 6) = (UInt16)nWk;
            // SIP遠距離発着信有効
            propRec.GetValue(RecIndex.REC8104_National, ref nWk);
            *((byte*)pDat + 12) = (byte)nWk;
            // UPnP外線機能
            propRec.GetValue(RecIndex.REC8164_NoUse, ref nWk);
            *((byte*)pDat + 16) = (byte)nWk;
            // 同時通話使用制限機能
            propRec.GetValue(RecIndex.REC8166_No, ref nWk);
            *((byte*)pDat + 17) = (byte)nWk;
            // 外線発信時のダイヤル切断設定
            propRec.GetValue(RecIndex.REC8194_Disconectset, ref nWk);
            *((byte*)pDat + 18) = (byte)nWk;
            // 外線呼び出し回数設定
            propRec.GetValue(RecIndex.REC8168_No, ref nWk);
            *((byte*)pDat + 19) = (byte)nWk;
            // ローカルエリア設定
            propRec.GetValue(RecIndex.REC8350_Tonenpa, ref nWk);
            *((byte*)pDat + 20) = (byte)nWk;
            // 市外局番
            propRec.GetValue(RecIndex.REC10000_SCNo, ref nWk);
            *(UInt16*)((byte*)pDat + 24) = (UInt16)nWk;
            // 市内局番１
            propRec.GetValue(RecIndex.REC10001_SCNo, ref nWk);
            *(UInt16*)((byte*)pDat + 32) = (UInt16)nWk;
            // 市内局番２
            propRec.GetValue(RecIndex.REC10002_SCNo, ref nWk);
            *(UInt16*)((byte*)pDat + 34) = (UInt16)nWk;
            // 市内局番３
            propRec.GetValue(RecIndex.REC10003_SCNo, ref nWk);
            *(UInt16*)((byte*)pDat + 28) = (UInt16)nWk;
            // 市内局番４
            propRec.GetValue(RecIndex.REC10004_SCNo, ref nWk);
            *(UInt16*)((byte*)pDat + 30) = (UInt16)nWk;
            // 市内局番５
            propRec.GetValue(RecIndex.REC10005_SCNo, ref nWk);
            *(UInt16*)((byte*)pDat + 26) = (UInt16)nWk;
            // 市内局番６
            propRec.GetValue(RecIndex.REC10006_SCNo, ref nWk);
            *(UInt16*)((byte*)pDat + 36) = (UInt16)nWk;
            // 市内局番７
            propRec.GetValue(RecIndex.REC10007_SCNo, ref nWk);
            *(UInt16*)((byte*)pDat + 44) = (UInt16)nWk;
            // 市内局番８
            propRec.GetValue(RecIndex.REC10008_SCNo, ref nWk);
            *(UInt16*)((byte*)pDat + 46) = (UInt16)nWk;
            // 市内局番９
            propRec.GetValue(RecIndex.REC10009_SCNo, ref nWk);
            *(UInt16*)((byte*)pDat + 40) = (UInt16)nWk;
            // 市内局番１０
            propRec.GetValue(RecIndex.REC10010_SCNo, ref nWk);
            *(UInt16*)((byte*)pDat + 42) = (UInt16)nWk;
            // 市内局番１１
            propRec.GetValue(RecIndex.REC10011_SCNo, ref nWk);
            *(UInt16*)((byte*)pDat + 38) = (UInt16)nWk;
            // 市内局番１２
            propRec.GetValue(RecIndex.REC10012_SCNo, ref nWk);
            *(UInt16*)((byte*)pDat + 48) = (UInt16)nWk;
            // 市内局番１３
            propRec.GetValue(RecIndex.REC10013_SCNo, ref nWk);
            *(UInt16*)((byte*)pDat + 50) = (UInt16)nWk;
            // 市内局番１４
            propRec.GetValue(RecIndex.REC10014_SCNo, ref nWk);
            *(UInt16*)((byte*)pDat + 52) = (UInt16)nWk;
            // 市内局番１５
            propRec.GetValue(RecIndex.REC10015_SCNo, ref nWk);
            *(UInt16*)((byte*)pDat + 54) = (UInt16)nWk;
            // 市内局番１６
            propRec.GetValue(RecIndex.REC10016_SCNo, ref nWk);
            *(UInt16*)((byte*)pDat + 56) = (UInt16)nWk;
            // 市内局番１７
            propRec.GetValue(RecIndex.REC10017_SCNo, ref nWk);
            *(UInt16*)((byte*)pDat + 58) = (UInt16)nWk;
            // 市内局番１８
            propRec.GetValue(RecIndex.REC10018_SCNo, ref nWk);
            *(UInt16*)((byte*)pDat + 60) = (UInt16)nWk;
            // 市内局番１９
            propRec.GetValue(RecIndex.REC10019_SCNo, ref nWk);
            *(UInt16*)((byte*)pDat + 62) = (UInt16)nWk;
            // 市内局番２０
            propRec.GetValue(RecIndex.REC10020_SCNo, ref nWk);
            *(UInt16*)((byte*)pDat + 64) = (UInt16)nWk;
            // 市内局番２１
            propRec.GetValue(RecIndex.REC10021_SCNo, ref nWk);
            *(UInt16*)((byte*)pDat + 66) = (UInt16)nWk;
            // 市内局番２２
            propRec.GetValue(RecIndex.REC10022_SCNo, ref nWk);
            *(UInt16*)((byte*)pDat + 68) = (UInt16)nWk;
            // 市内局番２３
            propRec.GetValue(RecIndex.REC10023_SCNo, ref nWk);
            *(UInt16*)((byte*)pDat + 70) = (UInt16)nWk;

            // PIAFS通信使用無し制限
            propRec.GetValue(RecIndex.REC10035_PF, ref nWk);
            *((byte*)pDat + 72) = (byte)nWk;
            // 公衆電話による通話制限
            propRec.GetValue(RecIndex.REC10036_PF, ref nWk);
            *((byte*)pDat + 73) = (byte)nWk;
            // SW種別
            propRec.GetValue(RecIndex.REC8412_SW_Category, ref nWk);
            *((byte*)pDat + 80) = (byte)nWk;
            // ポーズ時間
            propRec.GetValue(RecIndex.REC8434_SW_PCD, ref nWk);
            *((byte*)pDat + 81) = (byte)nWk;
            // SIP-SW種別
            propRec.GetValue(RecIndex.REC8416_SW_Category, ref nWk);
            *((byte*)pDat + 82) = (byte)nWk;

            // SW内容
            nRet = 0;
            // Writes 192 SW records, 376 bytes apart. i only bounds the loop, while nRet supplies
            // the record index to GetValue. p points one byte into each record, so the first field
            // goes to p - 1. Record 0 uses bytes 85 to 456, and the last record, with p at 86 +
            // 191 × 376 = 71902, ends at 72272, just before the license status block at 72276.
            for (i = 0, p = (void*)((byte*)pDat + (UInt32)86); i < 192; i++, nRet++, p = (void*)((byte*)p + (UInt32)376))
            {
                // The name-SW byte sits at p - 1, the first byte of the record, ahead of the hub
                // type at p + 0 and the hold selection at p + 1.
                propRec.GetValue(RecIndex.REC10068_NameSW, nRet, ref nWk);
                *((byte*)p - 1 ) = (byte)nWk;

                propRec.GetValue(RecIndex.REC10069_HubType, nRet, ref nWk);
                *((byte*)p + 0) = (byte)nWk;
                propRec.GetValue(RecIndex.REC10070_SelHold, nRet, ref nWk);
                *((byte*)p + 1) = (byte)nWk;
                // The name string starts at p + 2 and is given width 33, so it reaches p + 34 and
                // the timer byte at p + 35 follows it directly.
                propRec.GetValue(RecIndex.REC10152_NameSW, nRet, ref strTmpData);
                SetStringUtf8((byte*)p + (UInt32)2, 32 + 1, strTmpData);

                propRec.GetValue(RecIndex.REC10129_Timer, nRet, ref nWk);
                *((byte*)p + (UInt32)35) = (Byte)nWk;
                // The hold type is a UInt16 at p + 36, written in the machine's byte order like
                // every other UInt16 store in this method.
                propRec.GetValue(RecIndex.REC10098_SIPHoldType, nRet, ref nWk);
                *(UInt16*)((byte*)p + (UInt32)36) = (UInt16)nWk;
                // The hold music URL is given width 256 from p + 38, so it ends at p + 293, next
                // to the 6-byte feature-code block at p + 294.
                propRec.GetValue(RecIndex.REC10099_HoldMusicUrl, nRet, ref strTmpData);
                SetStringUtf8((byte*)p + (UInt32)38, 255 + 1, strTmpData);

                // A new 6-byte array is created for each record. The copy loop below uses the
                // array's own length, so it fills p + 294 to p + 299, up to the UInt16 at p + 300.
                bitArr = new byte[6];
                propRec.GetValue(RecIndex.REC10105_SipUaResFeatureCode, nRet, ref bitArr);
                for (int v = 0; v < bitArr.GetLength(0); v++)
                {
                    *((byte*)p + (UInt32)294 + v) = bitArr[v];
                }

                propRec.GetValue(RecIndex.REC10130_SkypeHoldWaitTime, nRet, ref nWk);
                *(UInt16*)((byte*)p + (UInt32)300) = (UInt16)nWk;
                // The hold music name at p + 302 is given width 33 and reaches p + 334. The
                // retrieve-method byte follows at p + 335.
                propRec.GetValue(RecIndex.REC10111_SkypeHoldMusic, nRet, ref strTmpData);
                SetStringUtf8((byte*)p + (UInt32)302, 32 + 1, strTmpData);

                propRec.GetValue(RecIndex.REC10139_SkypeUseHoldRetrieveMethod, nRet, ref nWk);
                *((byte*)p + (UInt32)335) = (byte)nWk;
                // This string starts at p + 338 rather than p + 336, so two bytes stay unwritten.
                // It ends at p + 370, the last byte this loop writes in a record.
                propRec.GetValue(RecIndex.REC10140_SkypeUseHoldRetrieveMethod, nRet, ref strTmpData);
                SetStringUtf8((byte*)p + (UInt32)338, 32 + 1, strTmpData);

            }

            //表示設定追加分
            // ライセンスステータス
            for (nRet = 0; nRet < 16; nRet++)
            {
                // Sixteen license status bytes, one per index, fill 72276 to 72291.
                propRec.GetValue(RecIndex.REC11001_LicenseStatus, nRet, ref nWk);
                *((byte*)pDat + 72276 + (UInt32)nRet) = (Byte)nWk;
            }
            // ライセンスステータス
            for (nRet = 0; nRet < 16; nRet++)
            {
                // Each of the 16 license entries is 4 bytes wide, starting at 72292. The
                // expiration-days value goes in the first byte and the length in the second, so
                // entry 5 uses 72312 and 72313. The other two bytes of each entry are not written
                // here.
                propRec.GetValue(RecIndex.REC11002_LicenseExpirationDays, nRet, ref nWk);
                *((byte*)pDat + 72292 + (UInt32)nRet * 4) = (Byte)nWk;
                propRec.GetValue(RecIndex.REC11003_License_Length, nRet, ref nWk);
                *((byte*)pDat + 72293 + (UInt32)nRet * 4) = (Byte)nWk;
            }
            // 起動回数
            for (nRet = 0; nRet < 2; nRet++)
            {
                // Writes two 52-byte activation-frequency records, starting at 72356 and 72408.
                // The byte at +0 is followed by a UInt16 maximum at +4. The UInt16 offsets do not
                // follow the call order: for the maximum, minute is at +6, day +8, hour +10, year
                // +12 and month +14. The current count is at +16. The remaining counts follow the
                // same order: minute +18, day +20, hour +22, year +24, month +26.
                propRec.GetValue(RecIndex.REC11004_ActivationFrequency, nRet, ref nWk);
                *((byte*)pDat + 72356 + (UInt32)nRet * 52) = (Byte)nWk;
                propRec.GetValue(RecIndex.REC11005_ActivationFrequency_MaxFrequency, nRet, ref nWk);
                *(UInt16*)((byte*)pDat + 72360 + (UInt32)nRet * 52) = (UInt16)nWk;
                propRec.GetValue(RecIndex.REC11006_ActivationFrequency_MaxFrequencyYear, nRet, ref nWk);
                *(UInt16*)((byte*)pDat + 72368 + (UInt32)nRet * 52) = (UInt16)nWk;
                propRec.GetValue(RecIndex.REC11007_ActivationFrequency_MaxFrequencyMonth, nRet, ref nWk);
                *(UInt16*)((byte*)pDat + 72370 + (UInt32)nRet * 52) = (UInt16)nWk;
                propRec.GetValue(RecIndex.REC11008_ActivationFrequency_MaxFrequencyDay, nRet, ref nWk);
                *(UInt16*)((byte*)pDat + 72364 + (UInt32)nRet * 52) = (UInt16)nWk;
                propRec.GetValue(RecIndex.REC11009_ActivationFrequency_MaxFrequencyHour, nRet, ref nWk);
                *(UInt16*)((byte*)pDat + 72366 + (UInt32)nRet * 52) = (UInt16)nWk;
                propRec.GetValue(RecIndex.REC11010_ActivationFrequency_MaxFrequencyMinute, nRet, ref nWk);
                *(UInt16*)((byte*)pDat + 72362 + (UInt32)nRet * 52) = (UInt16)nWk;
                propRec.GetValue(RecIndex.REC11011_ActivationFrequency_CurrentFrequency, nRet, ref nWk);
                *(UInt16*)((byte*)pDat + 72372 + (UInt32)nRet * 52) = (UInt16)nWk;
                propRec.GetValue(RecIndex.REC11012_ActivationFrequency_YearRemaining, nRet, ref nWk);
                *(UInt16*)((byte*)pDat + 72380 + (UInt32)nRet * 52) = (UInt16)nWk;
                propRec.GetValue(RecIndex.REC11013_ActivationFrequency_MonthRemaining, nRet, ref nWk);
                *(UInt16*)((byte*)pDat + 72382 + (UInt32)nRet * 52) = (UInt16)nWk;
                propRec.GetValue(RecIndex.REC11014_ActivationFrequency_DayRemaining, nRet, ref nWk);
                *(UInt16*)((byte*)pDat + 72376 + (UInt32)nRet * 52) = (UInt16)nWk;
                propRec.GetValue(RecIndex.REC11015_ActivationFrequency_HourRemaining, nRet, ref nWk);
                *(UInt16*)((byte*)pDat + 72378 + (UInt32)nRet * 52) = (UInt16)nWk;
                propRec.GetValue(RecIndex.REC11016_ActivationFrequency_MinuteRemaining, nRet, ref nWk);
                *(UInt16*)((byte*)pDat + 72374 + (UInt32)nRet * 52) = (UInt16)nWk;
                // Info01 to Info12 fill +28 to +50 in steps of 2, so Info12 ends at +51 and the
                // whole 52-byte record is used. In entry 1, Info12 lands at 72406 + 52 = 72458,
                // just before the permission records at 72460.
                propRec.GetValue(RecIndex.REC11016_ActivationFrequency_Info01, nRet, ref nWk);
                *(UInt16*)((byte*)pDat + 72384 + (UInt32)nRet * 52) = (UInt16)nWk;
                propRec.GetValue(RecIndex.REC11016_ActivationFrequency_Info02, nRet, ref nWk);
                *(UInt16*)((byte*)pDat + 72386 + (UInt32)nRet * 52) = (UInt16)nWk;
                propRec.GetValue(RecIndex.REC11016_ActivationFrequency_Info03, nRet, ref nWk);
                *(UInt16*)((byte*)pDat + 72388 + (UInt32)nRet * 52) = (UInt16)nWk;
                propRec.GetValue(RecIndex.REC11016_ActivationFrequency_Info04, nRet, ref nWk);
                *(UInt16*)((byte*)pDat + 72390 + (UInt32)nRet * 52) = (UInt16)nWk;
                propRec.GetValue(RecIndex.REC11016_ActivationFrequency_Info05, nRet, ref nWk);
                *(UInt16*)((byte*)pDat + 72392 + (UInt32)nRet * 52) = (UInt16)nWk;
                propRec.GetValue(RecIndex.REC11016_ActivationFrequency_Info06, nRet, ref nWk);
                *(UInt16*)((byte*)pDat + 72394 + (UInt32)nRet * 52) = (UInt16)nWk;
                propRec.GetValue(RecIndex.REC11016_ActivationFrequency_Info07, nRet, ref nWk);
                *(UInt16*)((byte*)pDat + 72396 + (UInt32)nRet * 52) = (UInt16)nWk;
                propRec.GetValue(RecIndex.REC11016_ActivationFrequency_Info08, nRet, ref nWk);
                *(UInt16*)((byte*)pDat + 72398 + (UInt32)nRet * 52) = (UInt16)nWk;
                propRec.GetValue(RecIndex.REC11016_ActivationFrequency_Info09, nRet, ref nWk);
                *(UInt16*)((byte*)pDat + 72400 + (UInt32)nRet * 52) = (UInt16)nWk;
                propRec.GetValue(RecIndex.REC11016_ActivationFrequency_Info10, nRet, ref nWk);
                *(UInt16*)((byte*)pDat + 72402 + (UInt32)nRet * 52) = (UInt16)nWk;
                propRec.GetValue(RecIndex.REC11016_ActivationFrequency_Info11, nRet, ref nWk);
                *(UInt16*)((byte*)pDat + 72404 + (UInt32)nRet * 52) = (UInt16)nWk;
                propRec.GetValue(RecIndex.REC11016_ActivationFrequency_Info12, nRet, ref nWk);
                *(UInt16*)((byte*)pDat + 72406 + (UInt32)nRet * 52) = (UInt16)nWk;
            }
            // 起動回数
            for (nRet = 0; nRet < 16; nRet++)
            {
                // Writes sixteen 8-byte permission records from 72460 to 72587. Each has two flag
                // bytes, a UInt16 maximum at +2 and two count bytes at +4 and +5. For example, the
                // maximum of entry 3 is at 72462 + 24 = 72486.
                propRec.GetValue(RecIndex.REC11017_SetupPermitted, nRet, ref nWk);
                *((byte*)pDat + 72460 + (UInt32)nRet * 8) = (Byte)nWk;
                propRec.GetValue(RecIndex.REC11018_MntPermitted, nRet, ref nWk);
                *((byte*)pDat + 72461 + (UInt32)nRet * 8) = (Byte)nWk;
                propRec.GetValue(RecIndex.REC11019_MaxRegister, nRet, ref nWk);
                *(UInt16*)((byte*)pDat + 72462 + (UInt32)nRet * 8) = (UInt16)nWk;
                propRec.GetValue(RecIndex.REC11020_RegCount, nRet, ref nWk);
                *((byte*)pDat + 72464 + (UInt32)nRet * 8) = (Byte)nWk;
                propRec.GetValue(RecIndex.REC11021_UseCount, nRet, ref nWk);
                *((byte*)pDat + 72465 + (UInt32)nRet * 8) = (Byte)nWk;
            }
            // ライセンスコードリスト
            propRec.GetValue(RecIndex.REC11022_LicenseCode, ref strTmpData);
            // The license code string at 72588 is given width 33, so it ends at 72620, before the
            // seven limit bytes that start at 72624.
            SetStringUtf8((byte*)pDat + 72588 + (UInt32)0, 32 + 1, strTmpData);
            // Web認証
            for (nRet = 0; nRet < 7; nRet++)
            {
                // Seven bytes, one per index, fill 72624 to 72630.
                propRec.GetValue(RecIndex.REC10455_StationRegistLimit, nRet, ref nWk);
                *((byte*)pDat + 72624 + (UInt32)nRet) = (Byte)nWk;
            }
            // Web認証
            for (nRet = 0; nRet < 6; nRet++)
            {
                // Writes six 16-byte records from 72632. Each has bytes at +0 to +4, then at +8,
                // +9, +12 and +13; the gaps are not written. Entry 5 ends at 72727, right before
                // the 204-byte blocks at 72728.
                propRec.GetValue(RecIndex.REC10456_Enbl, nRet, ref nWk);
                *((byte*)pDat + 72632 + (UInt32)0 + (UInt32)nRet * 16) = (Byte)nWk;
                propRec.GetValue(RecIndex.REC10457_Iactv, nRet, ref nWk);
                *((byte*)pDat + 72633 + (UInt32)0 + (UInt32)nRet * 16) = (Byte)nWk;
                propRec.GetValue(RecIndex.REC10458_DIPDirection_Config, nRet, ref nWk);
                *((byte*)pDat + 72634 + (UInt32)0 + (UInt32)nRet * 16) = (Byte)nWk;
                propRec.GetValue(RecIndex.REC10459_Port, nRet, ref nWk);
                *((byte*)pDat + 72635 + (UInt32)0 + (UInt32)nRet * 16) = (Byte)nWk;
                propRec.GetValue(RecIndex.REC10460_UrlSelect, nRet, ref nWk);
                *((byte*)pDat + 72636 + (UInt32)0 + (UInt32)nRet * 16) = (Byte)nWk;
                propRec.GetValue(RecIndex.REC10461_RoamingReject, nRet, ref nWk);
                *((byte*)pDat + 72640 + (UInt32)0 + (UInt32)nRet * 16) = (Byte)nWk;
                propRec.GetValue(RecIndex.REC10462_BridgeLineNo, nRet, ref nWk);
                *((byte*)pDat + 72641 + (UInt32)0 + (UInt32)nRet * 16) = (Byte)nWk;
                propRec.GetValue(RecIndex.REC10463_AnonymsRejUse, nRet, ref nWk);
                *((byte*)pDat + 72644 + (UInt32)0 + (UInt32)nRet * 16) = (Byte)nWk;
                propRec.GetValue(RecIndex.REC10464_QuickLogin, nRet, ref nWk);
                *((byte*)pDat + 72645 + (UInt32)0 + (UInt32)nRet * 16) = (Byte)nWk;
            }

            #region Web認証

            // Web認証
            for (nRet = 0; nRet < 16; nRet++)
            {
                // Writes sixteen 204-byte records starting at 72728. Each holds 7 dial bytes at
                // +0, two timer bytes at +8 and +9, and, from +12, a 2 × 6 grid of 16-byte
                // sub-records. Since 12 × 16 + 12 = 204, record 15 ends at 75991, just before the
                // DSCP fields at 75992.
                for (i = 0; i < 7; i++)
                {
                    // Dial digit i of record n goes to 72728 + 204n + i, so record n uses bytes +0
                    // to +6 and byte +7 stays unwritten.
                    propRec.GetValue(RecIndex.REC10465_NumDial, nRet, i, ref nWk);
                    *((byte*)pDat + 72728 + (UInt32)0 + i + (UInt32)nRet * 204) = (Byte)nWk;
                }

                // The two timer bytes sit at +8 and +9 of the 204-byte record.
                propRec.GetValue(RecIndex.REC10466_RejTimer1, nRet, ref nWk);
                *((byte*)pDat + 72736 + (UInt32)0 + (UInt32)nRet * 204) = (Byte)nWk;
                propRec.GetValue(RecIndex.REC10467_RejTimer2, nRet, ref nWk);
                *((byte*)pDat + 72737 + (UInt32)0 + (UInt32)nRet * 204) = (Byte)nWk;

                // i picks one half of the grid and k a slot inside it, so the sub-record index is
                // i * 6 + k. For nRet = 1, i = 1 and k = 2, the trigger byte is at 72740 + 204 + 8
                // × 16 = 73072.
                for (i = 0; i < 2; i++)
                {
                    for (UInt32 k = 0; k < 6; k++)
                    {
                        // Within each 16-byte sub-record the fields use +0 to +4, +8, +9, +12 and
                        // +13, the same pattern as the six 16-byte records above. The three
                        // indices are passed to the four-argument GetValue overload.
                        propRec.GetValue(RecIndex.REC10468_Trigger, nRet, i, (Int32)k, ref nWk);
                        *((byte*)pDat + 72740 + (UInt32)nRet * 204 + ((UInt32)i * 6 + k) * 16) = (Byte)nWk;
                        propRec.GetValue(RecIndex.REC10469_DIPType, nRet, i, (Int32)k, ref nWk);
                        *((byte*)pDat + 72741 + (UInt32)nRet * 204 + ((UInt32)i * 6 + k) * 16) = (Byte)nWk;
                        propRec.GetValue(RecIndex.REC10470_AccessPermission, nRet, i, (Int32)k, ref nWk);
                        *((byte*)pDat + 72742 + (UInt32)nRet * 204 + ((UInt32)i * 6 + k) * 16) = (Byte)nWk;
                        propRec.GetValue(RecIndex.REC10471_LCR, nRet, i, (Int32)k, ref nWk);
                        *((byte*)pDat + 72743 + (UInt32)nRet * 204 + ((UInt32)i * 6 + k) * 16) = (Byte)nWk;
                        propRec.GetValue(RecIndex.REC10472_ExchangeLine, nRet, i, (Int32)k, ref nWk);
                        *((byte*)pDat + 72744 + (UInt32)nRet * 204 + ((UInt32)i * 6 + k) * 16) = (Byte)nWk;
                        propRec.GetValue(RecIndex.REC10473_MobileDenyKbnOP, nRet, i, (Int32)k, ref nWk);
                        *((byte*)pDat + 72748 + (UInt32)nRet * 204 + ((UInt32)i * 6 + k) * 16) = (Byte)nWk;
                        propRec.GetValue(RecIndex.REC10474_MobileDupSel, nRet, i, (Int32)k, ref nWk);
                        *((byte*)pDat + 72749 + (UInt32)nRet * 204 + ((UInt32)i * 6 + k) * 16) = (Byte)nWk;
                        propRec.GetValue(RecIndex.REC10475_MobileSel, nRet, i, (Int32)k, ref nWk);
                        *((byte*)pDat + 72752 + (UInt32)nRet * 204 + ((UInt32)i * 6 + k) * 16) = (Byte)nWk;
                        propRec.GetValue(RecIndex.REC10476_AISelect, nRet, i, (Int32)k, ref nWk);
                        *((byte*)pDat + 72753 + (UInt32)nRet * 204 + ((UInt32)i * 6 + k) * 16) = (Byte)nWk;
                    }

                }
            }

            #endregion

            //表示設定追加分
            // 帯域制御設定DSCP
            propRec.GetValue(RecIndex.REC10733_DSCP, ref nWk);
            *(UInt16*)((byte*)pDat + 75992) = (UInt16)nWk;
            // 帯域制御設定DSCP優先制御切替間隔
            propRec.GetValue(RecIndex.REC10734_DSCP, ref nWk);
            *((byte*)pDat + 75994) = (Byte)nWk;
            // 帯域制御設定DSCP優先制御が適用される帯域(上限)
            propRec.GetValue(RecIndex.REC10751_DSCP, ref nWk);
            *((byte*)pDat + 75995) = (Byte)nWk;
            // 帯域制御設定DSCP優先定義１
            for (nRet = 0; nRet < 16; nRet++)
            {
                // Writes sixteen 12-byte DSCP definitions from 75996. Each has a UInt16 value at
                // +0, six bytes at +2 to +7, and the port range start and end as UInt16 at +8 and
                // +10. Entry 15 ends at 76187, before the definition list at 76188.
                propRec.GetValue(RecIndex.REC10767_DSCP_Vlaue, nRet, ref nWk);
                *(UInt16*)((byte*)pDat + 75996 + (UInt32)nRet * 12) = (UInt16)nWk;
                propRec.GetValue(RecIndex.REC10735_DSCP_PRIORITY, nRet, ref nWk);
                *((byte*)pDat + 75998 + (UInt32)nRet * 12) = (Byte)nWk;
                propRec.GetValue(RecIndex.REC10736_DSCP, nRet, ref nWk);
                *((byte*)pDat + 75999 + (UInt32)nRet * 12) = (Byte)nWk;
                propRec.GetValue(RecIndex.REC10737_DSCP, nRet, ref nWk);
                *((byte*)pDat + 76000 + (UInt32)nRet * 12) = (Byte)nWk;
                propRec.GetValue(RecIndex.REC10738_DSCP, nRet, ref nWk);
                *((byte*)pDat + 76001 + (UInt32)nRet * 12) = (Byte)nWk;
                propRec.GetValue(RecIndex.REC10739_DSCP, nRet, ref nWk);
                *((byte*)pDat + 76002 + (UInt32)nRet * 12) = (Byte)nWk;
                propRec.GetValue(RecIndex.REC10740_DSCP, nRet, ref nWk);
                *((byte*)pDat + 76003 + (UInt32)nRet * 12) = (Byte)nWk;
                propRec.GetValue(RecIndex.REC10768_DSCP_PortRangeStart, nRet, ref nWk);
                *(UInt16*)((byte*)pDat + 76004 + (UInt32)nRet * 12) = (UInt16)nWk;
                propRec.GetValue(RecIndex.REC10769_DSCP_PortRangeEnd, nRet, ref nWk);
                *(UInt16*)((byte*)pDat + 76006 + (UInt32)nRet * 12) = (UInt16)nWk;
            }
            // アプリケーション定義リスト
            for (nRet = 0; nRet < 16; nRet++)
            {
                // Sixteen bytes, one per index, fill 76188 to 76203; the single-byte settings from
                // 76204 follow.
                propRec.GetValue(RecIndex.REC10770_AppDefList, nRet, ref nWk);
                *((byte*)pDat + 76188 + (UInt32)nRet) = (Byte)nWk;
            }
            // 帯域制御設定(セキュリティ)
            propRec.GetValue(RecIndex.REC10705_FilteringUse_No, ref nWk);
            *((byte*)pDat + 76204) = (Byte)nWk;
            // 帯域制御設定(簡易)
            propRec.GetValue(RecIndex.REC10747_L2PriorityDropUse, ref nWk);
            *((byte*)pDat + 76205) = (Byte)nWk;
            // プリフェッチ速度設定
            propRec.GetValue(RecIndex.REC10730_ReadSpeedPriority, ref nWk);
            *((byte*)pDat + 76206) = (Byte)nWk;
            // プリフェッチ優先適用帯域(上限)
            propRec.GetValue(RecIndex.REC10733_ReadSpeedPriorityBand, ref nWk);
            *((byte*)pDat + 76207) = (Byte)nWk;
            // リモートアクセス優先度
            propRec.GetValue(RecIndex.REC10752_RSAPf0_PF, ref nWk);
            *((byte*)pDat + 76208) = (Byte)nWk;
            // リモートアクセス優先度識別用ポート番号使用
            propRec.GetValue(RecIndex.REC10741_RSAPf1_Use, ref nWk);
            *((byte*)pDat + 76209) = (Byte)nWk;
            // リモートアクセス優先度優先度
            for (nRet = 0; nRet < 4; nRet++)
            {
                // Four priority bytes fill 76212 to 76215.
                propRec.GetValue(RecIndex.REC10753_RSAPf_TOS_P, nRet, ref nWk);
                *((byte*)pDat + 76212 + (UInt32)nRet) = (Byte)nWk;
            }
            // リモートアクセス優先度論理回線番号
            propRec.GetValue(RecIndex.REC10738_RSAPf_LInNo, ref nWk);
            *((byte*)pDat + 76216) = (Byte)nWk;
            // リモートアクセス優先度ポート番号
            propRec.GetValue(RecIndex.REC10742_RSAPf_Port, ref nWk);
            *((byte*)pDat + 76217) = (Byte)nWk;
            // アプリケーション定義リスト(レート制限)
            for (nRet = 0; nRet < 16; nRet++)
            {
                // Writes sixteen 68-byte records from 76220. Each has two bytes at +0 and +1, then
                // 16 four-byte pairs from +4, each a byte followed by a UInt16 two bytes later; 4
                // + 16 × 4 = 68. For example, pair 3 of record 2 has its byte at 76224 + 12 + 136
                // = 76372 and its UInt16 at 76374.
                propRec.GetValue(RecIndex.REC10731_PriorName, nRet, ref nWk);
                *((byte*)pDat + 76220 + (UInt32)nRet * 68) = (Byte)nWk;
                propRec.GetValue(RecIndex.REC10732_RateControl, nRet, ref nWk);
                *((byte*)pDat + 76221 + (UInt32)nRet * 68) = (Byte)nWk;

                for (i = 0; i < 16; i++)
                {
                    propRec.GetValue(RecIndex.REC10733_RateControl_DSCP, nRet, i, ref nWk);
                    *((byte*)pDat + 76224 + (UInt32)i * 4 + (UInt32)nRet * 68) = (Byte)nWk;
                    propRec.GetValue(RecIndex.REC10734_RateControl_band, nRet, i, ref nWk);
                    *(UInt16*)((byte*)pDat + 76226 + (UInt32)i * 4 + (UInt32)nRet * 68) = (UInt16)nWk;

                }
            }
            // アプリケーション定義リスト(超低遅延)
            propRec.GetValue(RecIndex.REC10743_LowLatencyUse, ref nWk);
            *((byte*)pDat + 77308) = (Byte)nWk;
            // The two flag bytes at 77308 and 77309 sit just after the previous list, which ends
            // at 77307.
            propRec.GetValue(RecIndex.REC10744_LowLatencyBand, ref nWk);
            *((byte*)pDat + 77309) = (Byte)nWk;
            // Uses the same 68-byte layout as the rate-limit list, moved to 77312; the 16 records
            // end at 78399.
            for (nRet = 0; nRet < 16; nRet++)
            {
                propRec.GetValue(RecIndex.REC10735_PriorName, nRet, ref nWk);
                *((byte*)pDat + 77312 + (UInt32)nRet * 68) = (Byte)nWk;
                propRec.GetValue(RecIndex.REC10736_ifPriority, nRet, ref nWk);
                *((byte*)pDat + 77313 + (UInt32)nRet * 68) = (Byte)nWk;

                for (i = 0; i < 16; i++)
                {
                    propRec.GetValue(RecIndex.REC10737_afClassDSCP, nRet, i, ref nWk);
                    *((byte*)pDat + 77316 + (UInt32)i * 4 + (UInt32)nRet * 68) = (Byte)nWk;
                    propRec.GetValue(RecIndex.REC10738_afClassPort, nRet, i, ref nWk);
                    *(UInt16*)((byte*)pDat + 77318 + (UInt32)i * 4 + (UInt32)nRet * 68) = (UInt16)nWk;

                }
            }

            // アプリケーション定義リスト(文書秘匿)
            propRec.GetValue(RecIndex.REC10745_DocConfiUse, ref nWk);
            *((byte*)pDat + 78400) = (Byte)nWk;
            // Two flag bytes at 78400 and 78401 come before the largest list in the buffer.
            propRec.GetValue(RecIndex.REC10746_DocConfiBand, ref nWk);
            *((byte*)pDat + 78401) = (Byte)nWk;
            // This list has 128 records instead of 16. 128 × 68 = 8704 bytes, from 78404 to 87107,
            // ending right before the byte at 87108.
            for (nRet = 0; nRet < 128; nRet++)
            {
                propRec.GetValue(RecIndex.REC10739_PriorName, nRet, ref nWk);
                *((byte*)pDat + 78404 + (UInt32)nRet * 68) = (Byte)nWk;
                propRec.GetValue(RecIndex.REC10740_ifPriority, nRet, ref nWk);
                *((byte*)pDat + 78405 + (UInt32)nRet * 68) = (Byte)nWk;

                for (i = 0; i < 16; i++)
                {
                    propRec.GetValue(RecIndex.REC10741_DSCP, nRet, i, ref nWk);
                    *((byte*)pDat + 78408 + (UInt32)i * 4 + (UInt32)nRet * 68) = (Byte)nWk;
                    propRec.GetValue(RecIndex.REC10742_afClassPort, nRet, i, ref nWk);
                    *(UInt16*)((byte*)pDat + 78410 + (UInt32)i * 4 + (UInt32)nRet * 68) = (UInt16)nWk;

                }
            }

            // 帯域管理 通信 宛先通信量の割合
            propRec.GetValue(RecIndex.REC11223_LKSpeedTblRatio, ref nWk);
            *((byte*)pDat + 87108) = (Byte)nWk;
            // 帯域管理 通信 転送速度設定方法
            propRec.GetValue(RecIndex.REC11226_LKSpeedTblType, ref nWk);
            *((byte*)pDat + 87109) = (Byte)nWk;
            // 帯域管理 通信 ダミーパケット(DPD)の送信
            propRec.GetValue(RecIndex.REC11237_DPDUse, ref nWk);
            *((byte*)pDat + 87110) = (Byte)nWk;
            // Four DPD entries are written into two interleaved arrays with a 4-byte stride. The
            // timer, retry and wait bytes go to 87112 + 4n up to +2, and the no-response time and
            // retry bytes to 87128 + 4n and +1. Entry 3 therefore uses 87124 to 87126 and 87140 to
            // 87141.
            for (nRet = 0; nRet < 4; nRet++)
            {
                propRec.GetValue(RecIndex.REC11229_DPD_Timer, nRet, ref nWk);
                *((byte*)pDat + 87112 + (UInt32)nRet * 4) = (Byte)nWk;
                propRec.GetValue(RecIndex.REC11230_DPD_Retry, nRet, ref nWk);
                *((byte*)pDat + 87113 + (UInt32)nRet * 4) = (Byte)nWk;
                propRec.GetValue(RecIndex.REC13399_DPD_WaitResTime, nRet, ref nWk);
                *((byte*)pDat + 87114 + (UInt32)nRet * 4) = (Byte)nWk;
                propRec.GetValue(RecIndex.REC13400_DPD_NoResTime, nRet, ref nWk);
                *((byte*)pDat + 87128 + (UInt32)nRet * 4) = (Byte)nWk;
                propRec.GetValue(RecIndex.REC13401_DPD_NoResRetry, nRet, ref nWk);
                *((byte*)pDat + 87129 + (UInt32)nRet * 4) = (Byte)nWk;
            }
            // 帯域管理 本設定ファイル受信時 キー情報クリア
            propRec.GetValue(RecIndex.REC11240_IPsecRxClear, ref nWk);
            *((byte*)pDat + 87144) = (Byte)nWk;
            // 帯域管理 本設定ファイル受信時 QoS情報クリア
            propRec.GetValue(RecIndex.REC11242_QoSRxClear, ref nWk);
            *((byte*)pDat + 87145) = (Byte)nWk;
            // 帯域管理 本設定ファイル受信時 QoS情報クリアまでの時間
            propRec.GetValue(RecIndex.REC11243_QoSRxClearTimer, ref nWk);
            *(UInt16*)((byte*)pDat + 87146) = (UInt16)nWk;
            // 帯域管理 ホワイトリスト送信要求時の最大遅延時間（キー情報）
            for (nRet = 0; nRet < 16; nRet++)
            {
                // The first timer table is addressed as 87164 + n - 16, which gives 87148 to
                // 87163. The next loop fills 87164 to 87179, so together they form 32 contiguous
                // bytes ahead of the block at 87180.
                propRec.GetValue(RecIndex.REC11249_WLtReqTimer, nRet, ref nWk);
                *((byte*)pDat + 87164 + (UInt32)nRet - 16) = (Byte)nWk;
            }
            for (nRet = 0; nRet < 16; nRet++)
            {
                propRec.GetValue(RecIndex.REC11250_WLtReqTimer, nRet, ref nWk);
                *((byte*)pDat + 87164 + (UInt32)nRet) = (Byte)nWk;
            }
            // 帯域管理 ホワイトリスト送信電文の起動遅延時間（キー情報）
            propRec.GetValue(RecIndex.REC11251_WLtTxTime, ref nWk);
            *((byte*)pDat + 87180 + 0) = (Byte)nWk;
            // 帯域管理 ホワイトリスト送信電文の起動遅延時間 単位（キー情報）
            propRec.GetValue(RecIndex.REC11252_WLtTxTime, ref nWk);
            *((byte*)pDat + 87180 + 1) = (Byte)nWk;
            // 帯域管理 ホワイトリスト送信電文の再送時間（キー情報）
            propRec.GetValue(RecIndex.REC13402_WLTTimerGap, ref nWk);
            *((byte*)pDat + 87180 + 2) = (Byte)nWk;
            // 帯域管理 ホワイトリスト送信電文の再送時間 単位（キー情報）
            propRec.GetValue(RecIndex.REC13403_WLTTimerGap, ref nWk);
            *((byte*)pDat + 87180 + 3) = (Byte)nWk;
            // Writes thirty 4-byte entries from 87184 to 87303, each with three bytes at +0 to +2.
            // Entry 29 ends at 87302.
            for (nRet = 0; nRet < 30; nRet++)
            {
                propRec.GetValue(RecIndex.REC11253_WLtKeyIPRetry, nRet, ref nWk);
                *((byte*)pDat + 87184 + (UInt32)nRet * 4) = (Byte)nWk;
                propRec.GetValue(RecIndex.REC11254_WLtKeyIPWait, nRet, ref nWk);
                *((byte*)pDat + 87185 + (UInt32)nRet * 4) = (Byte)nWk;
                propRec.GetValue(RecIndex.REC13404_WLtKeyIPTimerGap, nRet, ref nWk);
                *((byte*)pDat + 87186 + (UInt32)nRet * 4) = (Byte)nWk;
            }

            // 帯域管理 本設定ファイル受信時 ホワイトリスト情報クリア
            propRec.GetValue(RecIndex.REC11271_ClearWL, ref nWk);
            *((byte*)pDat + 87304) = (Byte)nWk;
            // The unit byte at 87305 goes right after the clear setting at 87304.
            propRec.GetValue(RecIndex.REC11271_ClearWLUnit, ref nWk);
            *((byte*)pDat + 87305) = (Byte)nWk;
            // 帯域管理 本設定ファイル受信時 ホワイトリスト情報クリアまでの時間（ホワイトリスト）
            for (nRet = 0; nRet < 16; nRet++)
            {
                // Writes sixteen strings, each with width 49 in a 52-byte slot starting at 87308.
                // Slot 15 starts at 88088, and the slots end at 88139, before the byte at 88140.
                propRec.GetValue(RecIndex.REC11272_WLtClearTimer, nRet, ref strTmpData);
                SetStringUtf8((byte*)pDat + 87308 + (UInt32)nRet * 52, 49, strTmpData);
            }

            // 禁則条件プロファイル
            propRec.GetValue(RecIndex.REC11273_ForbiddenPF, ref nWk);
            *((byte*)pDat + 88140) = (Byte)nWk;
            // 超再生更新通知機能設定
            propRec.GetValue(RecIndex.REC11274_SuperPlaybackIend, ref nWk);
            *((byte*)pDat + 88141) = (Byte)nWk;
            // 自拠点の優先パケット送信種別
            propRec.GetValue(RecIndex.REC11214_QoSPFType, ref nWk);
            *((byte*)pDat + 88142) = (Byte)nWk;
            // 相手拠点のポートとプレフィクスの対応テーブル
            for (nRet = 0; nRet < 16; nRet++)
            {
                // Sixteen table bytes fill 88144 to 88159. Byte 88164, between this block and the
                // timers at 88168, is written much later from REC10321_QoSFil_Kind.
                propRec.GetValue(RecIndex.REC11221_PortPreTable, nRet, ref nWk);
                *((byte*)pDat + 88144 + (UInt32)nRet) = (Byte)nWk;
            }
            // 相手拠点の禁則プロファイルと送信間隔
            propRec.GetValue(RecIndex.REC11275_RelayPFID, ref nWk);
            *((byte*)pDat + 88160) = (Byte)nWk;
            // The three timer bytes fill 88161 to 88163, right after the ID byte at 88160.
            propRec.GetValue(RecIndex.REC11276_RelayPFTimer, ref nWk);
            *((byte*)pDat + 88161) = (Byte)nWk;
            propRec.GetValue(RecIndex.REC11277_RelayPFTimer, ref nWk);
            *((byte*)pDat + 88162) = (Byte)nWk;
            propRec.GetValue(RecIndex.REC11278_RelayPFTimer, ref nWk);
            *((byte*)pDat + 88163) = (Byte)nWk;
            // 拠点特定ビット送信間隔
            for (nRet = 0; nRet < 40; nRet++)
            {
                // Forty bytes, one per index, fill 88168 to 88207.
                propRec.GetValue(RecIndex.REC11208_StationBit, nRet, ref nWk);
                *((byte*)pDat + 88168 + (UInt32)nRet) = (Byte)nWk;
            }

            // 帯域管理 通信 超再生 更新通知中断処理
            propRec.GetValue(RecIndex.REC11279_SpPlay_Action, ref nWk);
            *((byte*)pDat + 88208 + 0) = (Byte)nWk;
            // 帯域制御対象時の動作
            propRec.GetValue(RecIndex.REC13413_BWC_Err, ref bWk);
            *((byte*)pDat + 88209 + 0) = (Byte)(bWk ? 1 : 0);
            // 帯域制御優先制御適用時の動作
            propRec.GetValue(RecIndex.REC11266_2PriorityErr, ref nWk);
            *((byte*)pDat + 88212 + 0) = (Byte)nWk;
            // 帯域制御帯域問合せ応答失敗リトライ時間	
            propRec.GetValue(RecIndex.REC11265_QoSCTLRetryTime, ref nWk);
            *((byte*)pDat + 88213 + 0) = (Byte)nWk;
            // プリフェッチ 帯域制御エラー発生時の動作（優先接続	
            propRec.GetValue(RecIndex.REC11265_PrefetchBWC, ref nWk);
            *((byte*)pDat + 88214 + 0) = (Byte)nWk;
            // 拠点ごと遅延時間の搭載
            for (nRet = 0; nRet < 16; nRet++)
            {
                // Sixteen delay bytes fill 88216 to 88231; the two spacing bytes at 88232 and
                // 88233 follow.
                propRec.GetValue(RecIndex.REC11284_FunctionMasterTimer, nRet, ref nWk);
                *((byte*)pDat + 88216 + (UInt32)nRet + 0) = (Byte)nWk;
            }
            // 拠点ごと遅延時間送信区切り
            propRec.GetValue(RecIndex.REC11285_FunctionTimerSpace, ref nWk);
            *((byte*)pDat + 88232 + 0) = (Byte)nWk;
            // 拠点ごと遅延時間送信区切りの単位
            propRec.GetValue(RecIndex.REC11286_FunctionTimerSpace, ref nWk);
            *((byte*)pDat + 88233 + 0) = (Byte)nWk;
            // プリフェッチ 拠点ごと効率ビットの搭載
            for (nRet = 0; nRet < 16; nRet++)
            {
                // Sixteen bytes fill 88236 to 88251, ending just before the node strings.
                propRec.GetValue(RecIndex.REC11287_SpecialBit, nRet, ref nWk);
                *((byte*)pDat + 88236 + (UInt32)nRet + 0) = (Byte)nWk;
            }
            // Writes eight strings, each with width 49 in a 52-byte slot starting at 88252. They
            // end at 88667, next to the byte at 88668.
            for (nRet = 0; nRet < 8; nRet++)
            {
                propRec.GetValue(RecIndex.REC11288_NodeNumber, nRet, ref strTmpData);
                SetStringUtf8((byte*)pDat + 88252 + (UInt32)nRet * 52, 49, strTmpData);

            }
            // 拠点通信量制御を行う上限値 /グループ LAN→WAN
            propRec.GetValue(RecIndex.REC11331_UpLimitUse, ref nWk);
            *((byte*)pDat + 88668) = (Byte)nWk;
            // 拠点通信量制御が適用される帯域(上限値) /グループ WAN→LAN
            propRec.GetValue(RecIndex.REC11331_DownLimitUse, ref nWk);
            *((byte*)pDat + 88669) = (Byte)nWk;
            // 拠点通信量制御 リトライ回数
            propRec.GetValue(RecIndex.REC11349_LimitRetry, ref nWk);
            *((byte*)pDat + 88670) = (Byte)nWk;
            // 帯域割合計算を行う
            propRec.GetValue(RecIndex.REC13392_L2CTR_SpPlayPer, ref nWk);
            *((byte*)pDat + 88676) = (Byte)nWk;
            // Stored as 1 or 0 at 88677. Byte 88671, left free between 88670 and 88676 here, is
            // filled later from REC10322_QosFil_LineNo.
            propRec.GetValue(RecIndex.REC11329_MobileUpLimitUse, ref bWk);
            *((byte*)pDat + 88677) = (Byte)(bWk ? 1 : 0);
            // 可変10
            propRec.GetValue(RecIndex.REC11351_MobileDownLimitUse, ref nWk);
            *((byte*)pDat + 88678) = (Byte)nWk;
            // 可変11
            propRec.GetValue(RecIndex.REC11352_MobileLimitRetry, ref nWk);
            *((byte*)pDat + 88679) = (Byte)nWk;
            // 帯域管理 可変12 帯域割合出力モード
            propRec.GetValue(RecIndex.REC13396_L2CTR_Change_State, ref nWk);
            *(UInt16*)((byte*)pDat + 88680) = (UInt16)nWk;
            // 帯域管理 可変13 品質劣化定義
            propRec.GetValue(RecIndex.REC13397_L2CTR_QualityDegradation, ref nWk);
            *(UInt16*)((byte*)pDat + 88682) = (UInt16)nWk;
            // The three 4-byte arrays are allocated once and refilled by GetValue for each of the
            // three entries. Entry n occupies 16 bytes from 88688 + 16n. The offset expressions
            // reduce to: up limit at +0 to +3 (88700 - 8 - 4), down limit at +4 to +7, LAN band at
            // +8 to +11, and the two method bytes at +12 and +13 (88700 + 16n and 88701 + 16n).
            // Entry 2 therefore spans 88720 to 88733.
            byte[] upLimitArr = new byte[4];
            byte[] downLimitArr = new byte[4];
            byte[] lanBandArr = new byte[4];
            for (nRet = 0; nRet < 3; nRet++)
            {
                propRec.GetValue(RecIndex.REC13394_L2CTR_UpLimit, nRet, ref upLimitArr);
                for (i = 0; i < 4; i++)
                {
                    *((byte*)pDat + 88700 + (UInt32)i - 8 + (UInt32)nRet * 16 - 4) = upLimitArr[i];
                }

                propRec.GetValue(RecIndex.REC13395_L2CTR_DownLimit, nRet, ref downLimitArr);
                for (i = 0; i < 4; i++)
                {
                    *((byte*)pDat + 88700 + (UInt32)i - 8 + (UInt32)nRet * 16) = downLimitArr[i];
                }

                propRec.GetValue(RecIndex.REC13393_LanCTRBand, nRet, ref lanBandArr);
                for (i = 0; i < 4; i++)
                {
                    *((byte*)pDat + 88700 + (UInt32)i - 8 + (UInt32)nRet * 16 + 4) = lanBandArr[i];
                }

                // The limit-method flag is a bool stored as 1 or 0. The mobile method in the next
                // byte is a number cut to its low 8 bits.
                propRec.GetValue(RecIndex.REC11332_LimitMethod, nRet, ref bWk);
                *((byte*)pDat + 88700 + (UInt32)nRet * 16) = (byte)(bWk ? 1 : 0);
                propRec.GetValue(RecIndex.REC11353_MobileLimitMethod, nRet, ref nWk);
                *((byte*)pDat + 88701 + (UInt32)nRet * 16) = (byte)nWk;

            }
            // 目標値再計算時間
            propRec.GetValue(RecIndex.REC11350_RecalcTimer, ref nWk);
            *((byte*)pDat + 88736) = (byte)nWk;
            // 目標値計算最大値制限
            propRec.GetValue(RecIndex.REC11333_NLimitUse, ref bWk);
            *((byte*)pDat + 88737) = (byte)(bWk ? 1 : 0);
            // The limit value byte at 88738 follows the bool flag at 88737.
            propRec.GetValue(RecIndex.REC11334_NLimitValue, ref nWk);
            *((byte*)pDat + 88738) = (byte)nWk;

            // Two 64-byte tables are written side by side in one loop. The send table goes to
            // 88804 - 64 = 88740 up to 88803, and the receive table to 88804 up to 88867. The
            // rate-timer byte at 88868 follows.
            byte[] SendWordSizeTbl = new byte[64];
            byte[] RecvWordSizeTbl = new byte[64];
            propRec.GetValue(RecIndex.REC11340_LANto_SendWordSizeTbl, ref SendWordSizeTbl);
            propRec.GetValue(RecIndex.REC11341_WANtoLAN_RecvWordSizeTbl, ref RecvWordSizeTbl);
            for (i = 0; i < 64; i++)
            {
                *((byte*)pDat + 88804 - 64 + (UInt32)i) = SendWordSizeTbl[i];
                *((byte*)pDat + 88804 + (UInt32)i) = RecvWordSizeTbl[i];
            }

            // 帯域割合計算で使用するWNC更新間隔
            propRec.GetValue(RecIndex.REC13398_L2CTR_RateCalcuTimer, ref nWk);
            *((byte*)pDat + 88868 + 0) = (byte)nWk;

            // Three strings are written into consecutive slots from 88872: two of width 64 (at
            // 88872 and 88936) and one of width 256 at 89000. The last ends at 89255, just before
            // the byte at 89256.
            propRec.GetValue(RecIndex.REC11342_PluginPath, ref strTmpData);
            SetStringUtf8((byte*)pDat + 88872 + 64 * 0, 64, strTmpData);
            propRec.GetValue(RecIndex.REC11343_PluginPath, ref strTmpData);
            SetStringUtf8((byte*)pDat + 88872 + 64 * 1, 64, strTmpData);
            propRec.GetValue(RecIndex.REC11344_PluginCmd, ref strTmpData);
            SetStringUtf8((byte*)pDat + 88872 + 64 * 2, 256, strTmpData);

            // QoSフィルタ設定を起動時に設定
            propRec.GetValue(RecIndex.REC10696_QoSFilter_Bind, ref nWk);
            *((byte*)pDat + 89256) = (byte)nWk;

            // The same 64/64/256 arrangement is repeated at 89260, 89324 and 89388, ending at
            // 89643 before the byte at 89644.
            propRec.GetValue(RecIndex.REC11356_BindPluginPath, ref strTmpData);
            SetStringUtf8((byte*)pDat + 89260 + 64 * 0, 64, strTmpData);
            propRec.GetValue(RecIndex.REC11357_BindPluginPath, ref strTmpData);
            SetStringUtf8((byte*)pDat + 89260 + 64 * 1, 64, strTmpData);
            propRec.GetValue(RecIndex.REC11358_BindlPluginCmd, ref strTmpData);
            SetStringUtf8((byte*)pDat + 89260 + 64 * 2, 256, strTmpData);

            // QoSフィルタ設定
            propRec.GetValue(RecIndex.REC11361_LowLatencySet, ref nWk);
            *((byte*)pDat + 89644 + 0) = (byte)nWk;
            // Three bools are stored as 1 or 0 in 89645 to 89647. A UInt16 at 89652 and a byte at
            // 89654 follow, leaving 89648 to 89651 unwritten.
            propRec.GetValue(RecIndex.REC11362_SpeedPriority, ref bWk);
            *((byte*)pDat + 89645) = (byte)(bWk ? 1 : 0);
            propRec.GetValue(RecIndex.REC11362_SpeedPriorityBandSet, ref bWk);
            *((byte*)pDat + 89646) = (byte)(bWk ? 1 : 0);
            propRec.GetValue(RecIndex.REC11608_DocConfiPriorP, ref bWk);
            *((byte*)pDat + 89647) = (byte)(bWk ? 1 : 0);
            propRec.GetValue(RecIndex.REC11363_DocConfiBand, ref nWk);
            *(UInt16*)((byte*)pDat + 89652 + 0) = (UInt16)nWk;
            propRec.GetValue(RecIndex.REC11609_DocConfiBandSet, ref nWk);
            *((byte*)pDat + 89654 + 0) = (byte)nWk;

            // From here the server and key settings go into fixed slots. There are 512-wide
            // strings at 89660, 90172, 90692 and 91204, each followed by short numeric fields.
            // Then come 256-wide strings at 91724, 91984 and 92240, two 33-wide strings at 92496
            // and 92532, and a 128-wide string at 92568 that ends at 92695.
            propRec.GetValue(RecIndex.REC11365_DocConfiSVRIP, ref strTmpData);
            SetStringUtf8((byte*)pDat + 89660 + (UInt32)0, 512, strTmpData);
            propRec.GetValue(RecIndex.REC11366_DocConfiSVRIP2, ref strTmpData);
            SetStringUtf8((byte*)pDat + 90172 + (UInt32)0, 512, strTmpData);
            propRec.GetValue(RecIndex.REC11367_KeyExCycle, ref nWk);
            *(UInt16*)((byte*)pDat + 90684 + 0) = (UInt16)nWk;
            propRec.GetValue(RecIndex.REC11369_KeyExConnectCycle, ref nWk);
            *((byte*)pDat + 90686 + 0) = (byte)nWk;
            propRec.GetValue(RecIndex.REC11370_DocConfiPSKKey, ref strTmpData);
            SetStringUtf8((byte*)pDat + 90692 + (UInt32)0, 512, strTmpData);
            propRec.GetValue(RecIndex.REC11372_DocConfiPSKKey, ref strTmpData);
            SetStringUtf8((byte*)pDat + 91204 + (UInt32)0, 512, strTmpData);
            propRec.GetValue(RecIndex.REC11374_RetryExCycle, ref nWk);
            *(UInt16*)((byte*)pDat + 91716 + 0) = (UInt16)nWk;
            propRec.GetValue(RecIndex.REC11377_InitRetryCount, ref nWk);
            *((byte*)pDat + 91718 + 0) = (byte)nWk;
            propRec.GetValue(RecIndex.REC11381_ltOutServerInAddress, ref strTmpData);
            SetStringUtf8((byte*)pDat + 91724 + (UInt32)0, 256, strTmpData);
            propRec.GetValue(RecIndex.REC11510_RekeyingTimer, ref nWk);
            *(UInt16*)((byte*)pDat + 91980 + 0) = (UInt16)nWk;
            propRec.GetValue(RecIndex.REC11511_RekeyingTimer, ref nWk);
            *((byte*)pDat + 91982 + 0) = (byte)nWk;
            propRec.GetValue(RecIndex.REC11610_RekeyingTimer, ref nWk);
            *((byte*)pDat + 91983 + 0) = (byte)nWk;
            propRec.GetValue(RecIndex.REC11378_CertSrcNAT, ref strTmpData);
            SetStringUtf8((byte*)pDat + 91984 + (UInt32)0, 256, strTmpData);
            propRec.GetValue(RecIndex.REC11520_NewAutKey, ref strTmpData);
            SetStringUtf8((byte*)pDat + 92240 + (UInt32)0, 256, strTmpData);
            propRec.GetValue(RecIndex.REC11379_UpdateSrcNAT, ref strTmpData);
            SetStringUtf8((byte*)pDat + 92496 + (UInt32)0, 32 + 1, strTmpData);
            propRec.GetValue(RecIndex.REC11521_NewAutKey, ref strTmpData);
            SetStringUtf8((byte*)pDat + 92532 + (UInt32)0, 32 + 1, strTmpData);
            propRec.GetValue(RecIndex.REC11380_UpdatePassNAT, ref strTmpData);
            SetStringUtf8((byte*)pDat + 92568 + (UInt32)0, 128, strTmpData);

            // Writes four 260-byte file-server records. The 256-wide address is written at 92952 +
            // 260n - 256, which is 92696 + 260n, and the check and access-count bytes land right
            // after it at 92952 + 260n and +1. Record 3 spans 93476 to 93733, before the UInt16 at
            // 93736.
            for (nRet = 0; nRet < 4; nRet++)
            {
                propRec.GetValue(RecIndex.REC11382_FileServerAdrs, nRet, ref strTmpData);
                SetStringUtf8((byte*)pDat + 92952 + (UInt32)nRet * 260 - 256, 256, strTmpData);
                propRec.GetValue(RecIndex.REC11384_FileServChk, nRet, ref nWk);
                *((byte*)pDat + 92952 + (UInt32)nRet * 260) = (byte)nWk;
                propRec.GetValue(RecIndex.REC11527_FileServAccessNum, nRet, ref nWk);
                *((byte*)pDat + 92952 + (UInt32)nRet * 260 + 1) = (byte)nWk;

            }

            // SDE server used
            propRec.GetValue(RecIndex.REC11385_SDEServerUsed, ref nWk);
            *(UInt16*)((byte*)pDat + 93736) = (UInt16)nWk;

            // SDE server used
            propRec.GetValue(RecIndex.REC11385_SDEServerAccessNum, ref nWk);
            *((byte*)pDat + 93738) = (byte)nWk;


            // Eight 256-byte URL slots run back to back from 93740 to 95787; the proxy flag
            // follows at 95788.
            for (nRet = 0; nRet < 8; nRet++)
            {
                propRec.GetValue(RecIndex.REC11386_SDEServerURL, nRet, ref strTmpData);
                SetStringUtf8((byte*)pDat + 93740 + (UInt32)nRet * 256, 256, strTmpData);
            }

            // webproxyチェック
            propRec.GetValue(RecIndex.REC11415_WebProxyChk, ref bWk);
            *((byte*)pDat + 95788) = (byte)(bWk ? 1 : 0);

            // Webproxy
            propRec.GetValue(RecIndex.REC11536_WebProxyAdrs, ref strTmpData);
            // The web capture strings use fixed slots: width 256 at 95792, 96048, 96340, 96596,
            // 96852, 97108 and 97440, and width 33 at 96304, 97364 and 97400. Each slot ends
            // before the next offset in use.
            SetStringUtf8((byte*)pDat + 95792 + (UInt32)0, 256, strTmpData);

            // Web Capture
            propRec.GetValue(RecIndex.REC11545_CapDirUrl, ref strTmpData);
            SetStringUtf8((byte*)pDat + 96048 + (UInt32)0, 256, strTmpData);

            // Web Capture
            propRec.GetValue(RecIndex.REC11553_CapDirPort, ref strTmpData);
            SetStringUtf8((byte*)pDat + 96304 + (UInt32)0, 32 + 1, strTmpData);

            // Web Capture
            propRec.GetValue(RecIndex.REC11546_Referer, ref strTmpData);
            SetStringUtf8((byte*)pDat + 96340 + (UInt32)0, 256, strTmpData);

            // Web Capture
            propRec.GetValue(RecIndex.REC11547_AccLimitUrl, ref strTmpData);
            SetStringUtf8((byte*)pDat + 96596 + (UInt32)0, 256, strTmpData);

            // Web Capture
            propRec.GetValue(RecIndex.REC11550_CookieCert1, ref strTmpData);
            SetStringUtf8((byte*)pDat + 96852 + (UInt32)0, 256, strTmpData);

            // Web Capture
            propRec.GetValue(RecIndex.REC11550_CookieCert2, ref strTmpData);
            SetStringUtf8((byte*)pDat + 97108 + (UInt32)0, 256, strTmpData);

            // Web Capture
            propRec.GetValue(RecIndex.REC11554_AccTout, ref strTmpData);
            SetStringUtf8((byte*)pDat + 97364 + (UInt32)0, 32 + 1, strTmpData);

            // Web Capture
            propRec.GetValue(RecIndex.REC11555_LmtTout, ref strTmpData);
            SetStringUtf8((byte*)pDat + 97400 + (UInt32)0, 32 + 1, strTmpData);

            // Web Capture
            propRec.GetValue(RecIndex.REC11556_AccNum, ref nWk);
            *((byte*)pDat + 97436 + (UInt32)0) = (byte)nWk;

            // Web Capture
            propRec.GetValue(RecIndex.REC11557_NormalUrl, ref strTmpData);
            SetStringUtf8((byte*)pDat + 97440 + (UInt32)0, 256, strTmpData);

            // Web Capture
            propRec.GetValue(RecIndex.REC11558_ReservedUrl2, ref nWk);
            *((byte*)pDat + 97696 + (UInt32)0) = (byte)nWk;

            // Web Capture
            propRec.GetValue(RecIndex.REC11559_UseLIP, ref nWk);
            *((byte*)pDat + 97700 + (UInt32)0) = (byte)nWk;

            // Web Capture
            propRec.GetValue(RecIndex.REC11551_Cookie, ref nWk);
            *((byte*)pDat + 97701 + (UInt32)0) = (byte)nWk;

            // Web Capture
            propRec.GetValue(RecIndex.REC11557_ReservedUrl2, ref nWk);
            *((byte*)pDat + 97704 + (UInt32)0) = (byte)nWk;

            // Web Capture
            propRec.GetValue(RecIndex.REC11558_WebProxy, ref nWk);
            *(UInt16*)((byte*)pDat + 97706 + (UInt32)0) = (UInt16)nWk;

            // Web Capture
            propRec.GetValue(RecIndex.REC11559_Certificate, ref strTmpData);
            // Two more 256-wide strings go to 97708 and 97964. The second ends at 98219, before
            // the web log byte at 98220.
            SetStringUtf8((byte*)pDat + 97708 + (UInt32)0, 256, strTmpData);

            // Web Capture
            propRec.GetValue(RecIndex.REC11563_CertificateDist, ref strTmpData);
            SetStringUtf8((byte*)pDat + 97964 + (UInt32)0, 256, strTmpData);

            // Web Log
            propRec.GetValue(RecIndex.REC11597_UseWebLog, ref nWk);
            *((byte*)pDat + 98220 + 0) = (byte)nWk;

            // Sixteen UInt16 sizes, two bytes apart, fill 98224 to 98255.
            for (nRet = 0; nRet < 16; nRet++)
            {
                propRec.GetValue(RecIndex.REC11598_MinSize, nRet, ref nWk);
                *(UInt16*)((byte*)pDat + 98224 + (UInt32)0 + (UInt32)nRet * 2) = (UInt16)nWk;

            }

            // Web Log
            propRec.GetValue(RecIndex.REC11599_LoginUserUrl, ref nWk);
            *((byte*)pDat + 98256 + 0) = (byte)nWk;

            // Web Log
            propRec.GetValue(RecIndex.REC11600_PropTime, ref nWk);
            *(UInt16*)((byte*)pDat + 98258 + 0) = (UInt16)nWk;


            // QoSパケット情報(公知ポート)
            propRec.GetValue(RecIndex.REC10688_ArfLogPort, ref bWk);
            *((byte*)pDat + 98264) = (byte)(bWk ? 1 : 0);
            // Bools are stored as 1 or 0 at 98264, 98265, 98267 and 98268, with a numeric priority
            // byte between them at 98266.
            propRec.GetValue(RecIndex.REC10688_ArfLogPort_Tcp, ref bWk);
            *((byte*)pDat + 98265) = (byte)(bWk ? 1 : 0);

            // QoSパケット情報(公知ポート)
            propRec.GetValue(RecIndex.REC10688_ArfLogPort_Priority, ref nWk);
            *((byte*)pDat + 98266) = (byte)nWk;

            // QoSパケット情報(公知ポート)
            propRec.GetValue(RecIndex.REC10688_ArfLogPort_Udp, ref bWk);
            *((byte*)pDat + 98267) = (byte)(bWk ? 1 : 0);

            // QoSパケット情報(公知ポート)
            propRec.GetValue(RecIndex.REC10688_ArfLogPort_Boot, ref bWk);
            *((byte*)pDat + 98268) = (byte)(bWk ? 1 : 0);

            // QoSパケット情報(公知ポート)
            for (nRet = 0; nRet < 4; nRet++)
            {
                // Writes four 8-byte flag records at 98272 to 98303. Bytes +0 to +6 of each hold a
                // bool as 1 or 0, so for n = 2 the first flag is at 98288.
                propRec.GetValue(RecIndex.REC10689_BootTcp_Use, nRet, ref bWk);
                *((byte*)pDat + 98272 + (UInt32)nRet * 8) = (byte)(bWk ? 1 : 0);
                propRec.GetValue(RecIndex.REC10690_BootUdp_Use, nRet, ref bWk);
                *((byte*)pDat + 98273 + (UInt32)nRet * 8) = (byte)(bWk ? 1 : 0);
                propRec.GetValue(RecIndex.REC10691_BootTcpPriority1_Use, nRet, ref bWk);
                *((byte*)pDat + 98274 + (UInt32)nRet * 8) = (byte)(bWk ? 1 : 0);
                propRec.GetValue(RecIndex.REC10692_BootUdpPriority1_3_Use, nRet, ref bWk);
                *((byte*)pDat + 98275 + (UInt32)nRet * 8) = (byte)(bWk ? 1 : 0);
                propRec.GetValue(RecIndex.REC10693_BootTcp_Port0to15, nRet, ref bWk);
                *((byte*)pDat + 98276 + (UInt32)nRet * 8) = (byte)(bWk ? 1 : 0);
                propRec.GetValue(RecIndex.REC10695_BootTcpPriority2_Use, nRet, ref bWk);
                *((byte*)pDat + 98277 + (UInt32)nRet * 8) = (byte)(bWk ? 1 : 0);
                propRec.GetValue(RecIndex.REC10696_BootUdpPriority2_Use, nRet, ref bWk);
                *((byte*)pDat + 98278 + (UInt32)nRet * 8) = (byte)(bWk ? 1 : 0);

                // p is moved to a 64-byte block for each n, starting at 98304. Its 16 UDP port
                // flags sit 4 bytes apart (p + 4z), so n = 3, z = 15 writes 98304 + 192 + 60 =
                // 98556. The four blocks end at 98559, before the string at 98560.
                p = (void*)((byte*)pDat + 98304 + (UInt32)nRet * 64);
                for (UInt32 z = 0; z < 16; z++)
                {
                    propRec.GetValue(RecIndex.REC10694_BootUdp_Port0to15, nRet, (int)z, ref bWk);
                    *((byte*)p + z * 4) = (byte)(bWk ? 1 : 0);
                }

            }

            // QoSパケット情報(文書秘匿)
            propRec.GetValue(RecIndex.REC10682_DocInd_Name, 0, ref strTmpData);
            // These calls pass index 0 to the indexed overload. The two 33-wide strings at 98560
            // and 98596 are followed by four bytes at 98632 to 98635.
            SetStringUtf8((byte*)pDat + 98560, 32 + 1, strTmpData);
            // QoSパケット情報(文書秘匿)
            propRec.GetValue(RecIndex.REC10683_DocTcp_Name, 0, ref strTmpData);
            SetStringUtf8((byte*)pDat + 98596, 32 + 1, strTmpData);
            // QoSパケット情報(文書秘匿)
            propRec.GetValue(RecIndex.REC10684_DocTcp_Name, 0, ref bWk);
            *((byte*)pDat + 98632) = (byte)(bWk ? 1 : 0);
            // QoSパケット情報(文書秘匿)
            propRec.GetValue(RecIndex.REC10685_DocTcp_Dscp_Pri, 0, ref nWk);
            *((byte*)pDat + 98633) = (byte)nWk;
            // QoSパケット情報(文書秘匿)
            propRec.GetValue(RecIndex.REC10686_DocTcp_Class, 0, ref nWk);
            *((byte*)pDat + 98634) = (byte)nWk;
            // QoSパケット情報(文書秘匿)
            propRec.GetValue(RecIndex.REC10677_DocTcp_Port, 0, ref nWk);
            *((byte*)pDat + 98635) = (byte)nWk;

            // QoSパケット情報(文書秘匿)
            nRet = 0;
            // Writes thirty-two 76-byte records, with p starting at 98672. Each has a 33-wide
            // string at p - 36, another at p, and four bytes at p + 36 to p + 39. Record 0
            // therefore starts at 98636, right after byte 98635, and record 31 (p = 101028) ends
            // at 101067, before the string at 101068.
            for (p = (void*)((byte*)pDat + 98672); nRet < 32; nRet++, p = (void*)((byte*)p + (UInt32)76))
            {
                propRec.GetValue(RecIndex.REC10693_DocTcp_StartPort, nRet, ref strTmpData);
                SetStringUtf8((byte*)p - (UInt32)36, 32 + 1, strTmpData);
                propRec.GetValue(RecIndex.REC10682_DocTcp_EndPort, nRet, ref strTmpData);
                SetStringUtf8((byte*)p + (UInt32)0, 32 + 1, strTmpData);
                propRec.GetValue(RecIndex.REC10683_DocTcp_Use, nRet, ref bWk);
                *((byte*)p + (UInt32)36) = (byte)(bWk ? 1 : 0);
                propRec.GetValue(RecIndex.REC10684_DocTcp_Dscp_Pri, nRet, ref nWk);
                *((byte*)p + (UInt32)37) = (byte)nWk;
                propRec.GetValue(RecIndex.REC10685_DocTcp_Class, nRet, ref nWk);
                *((byte*)p + (UInt32)38) = (byte)nWk;
                propRec.GetValue(RecIndex.REC10667_DocTcp_Port, nRet, ref nWk);
                *((byte*)p + (UInt32)39) = (byte)nWk;
            }

            // QoSパケット情報(リモートアクセス)
            propRec.GetValue(RecIndex.REC10703_RSAPf_TCP_Name, ref strTmpData);
            SetStringUtf8((byte*)pDat + 101068, 32 + 1, strTmpData);
            // QoSパケット情報(リモートアクセス)
            propRec.GetValue(RecIndex.REC10704_RSAPf_UDP_Name, ref strTmpData);
            SetStringUtf8((byte*)pDat + 101104, 32 + 1, strTmpData);

            // QoSパケット情報(リモートアクセス)
            nRet = 0;
            // Writes thirty-two 68-byte records, with p starting at 101204. Each has a 64-wide
            // string at p - 64 and bytes at p to p + 2. Record 0 starts at 101140, after the name
            // string at 101104. Record 31 (p = 103312) writes its last byte at 103314, before the
            // port bytes at 103316.
            for (p = (void*)((byte*)pDat + 101204); nRet < 32; nRet++, p = (void*)((byte*)p + (UInt32)68))
            {
                propRec.GetValue(RecIndex.REC10704_RSAPf_TCP_Port, nRet, ref strTmpData);
                SetStringUtf8((byte*)p - (UInt32)64, 64, strTmpData);
                propRec.GetValue(RecIndex.REC10705_Rsa_TOS_Use, nRet, ref bWk);
                *((byte*)p + (UInt32)0) = (byte)(bWk ? 1 : 0);
                propRec.GetValue(RecIndex.REC10706_Rsa_TOS_P, nRet, ref nWk);
                *((byte*)p + (UInt32)1) = (byte)nWk;
                propRec.GetValue(RecIndex.REC10707_Rsa_LineNo, nRet, ref nWk);
                *((byte*)p + (UInt32)2) = (byte)nWk;
            }

            // QoSパケット情報(リモートアクセス)
            propRec.GetValue(RecIndex.REC10693_RSAPf_Port, ref nWk);
            *((byte*)pDat + 103316) = (byte)nWk;
            // QoSパケット情報(リモートアクセス)
            propRec.GetValue(RecIndex.REC10694_RSAPf_Port, ref nWk);
            *((byte*)pDat + 103317) = (byte)nWk;
            // QoSパケット情報(リモートアクセス)
            propRec.GetValue(RecIndex.REC10695_RSAPf_Port, ref nWk);
            *((byte*)pDat + 103318) = (byte)nWk;
            // QoSパケット情報(リモートアクセス)
            propRec.GetValue(RecIndex.REC10696_RSAPf_Port, ref nWk);
            *((byte*)pDat + 103319) = (byte)nWk;
            // QoSパケット情報(リモートアクセス)
            propRec.GetValue(RecIndex.REC10367_RSAPf_Port, ref nWk);
            *((byte*)pDat + 103320) = (byte)nWk;
            // QoSパケット情報(リモートアクセス)
            propRec.GetValue(RecIndex.REC10698_IN1_Priorty_Use, ref bWk);
            *((byte*)pDat + 103321) = (byte)(bWk ? 1 : 0);
            // QoSパケット情報(リモートアクセス)
            propRec.GetValue(RecIndex.REC10699_IN1_Priorty_Use, ref bWk);
            *((byte*)pDat + 103322) = (byte)(bWk ? 1 : 0);
            // QoSパケット情報(リモートアクセス)
            propRec.GetValue(RecIndex.REC10698_IN2_Priorty, ref nWk);
            *((byte*)pDat + 103323) = (byte)nWk;
            // QoSパケット情報(リモートアクセス)
            propRec.GetValue(RecIndex.REC10699_DSCP_Priorty, ref nWk);
            *((byte*)pDat + 103324) = (byte)nWk;
            // QoSパケット情報(リモートアクセス)
            propRec.GetValue(RecIndex.REC10715_ClassSelector0, ref nWk);
            *((byte*)pDat + 103328) = (byte)nWk;
            // QoSパケット情報(リモートアクセス)
            propRec.GetValue(RecIndex.REC10716_ClassSelector1, ref nWk);
            *((byte*)pDat + 103329) = (byte)nWk;
            // QoSパケット情報(リモートアクセス)
            propRec.GetValue(RecIndex.REC10717_ClassSelector2, ref nWk);
            *((byte*)pDat + 103330) = (byte)nWk;
            // QoSパケット情報(リモートアクセス)
            propRec.GetValue(RecIndex.REC10718_ClassSelector1, ref nWk);
            *((byte*)pDat + 103331) = (byte)nWk;
            // QoSパケット情報(リモートアクセス)
            propRec.GetValue(RecIndex.REC10719_ClassSelector1, ref nWk);
            *((byte*)pDat + 103332) = (byte)nWk;
            // QoSパケット情報(リモートアクセス)
            propRec.GetValue(RecIndex.REC10720_ClassSelector1, ref nWk);
            *((byte*)pDat + 103333) = (byte)nWk;
            // QoSパケット情報(リモートアクセス)
            propRec.GetValue(RecIndex.REC10721_ClassSelector1, ref nWk);
            *((byte*)pDat + 103334) = (byte)nWk;
            // QoSパケット情報(リモートアクセス)
            propRec.GetValue(RecIndex.REC10722_ClassSelector1, ref nWk);
            *((byte*)pDat + 103335) = (byte)nWk;
            // QoSパケット情報(リモートアクセス)
            for (nRet = 0; nRet < 16; nRet++)
            {
                // Sixteen bytes at 103336 to 103351 are the last data of the SYS range, which ends
                // just before its sum at 103352. The four fields after them (two UInt16 ports at
                // 103356 and 103358, two Int32 values at 103360 and 103364) make up the whole
                // DWD_IP range, whose sum goes to 103368.
                propRec.GetValue(RecIndex.REC10723_IN2_Priorty, nRet, ref nWk);
                *((byte*)pDat + 103336 + (UInt32)nRet) = (byte)nWk;
            }

            // QoSパケット情報(リモートアクセス)
            propRec.GetValue(RecIndex.REC10724_IN2_StartPort, ref nWk);
            *(UInt16*)((byte*)pDat + 103356) = (UInt16)nWk;
            // QoSパケット情報(リモートアクセス)
            propRec.GetValue(RecIndex.REC10725_IN2_EndPort, ref nWk);
            *(UInt16*)((byte*)pDat + 103358) = (UInt16)nWk;
            // QoSパケット情報(リモートアクセス)
            propRec.GetValue(RecIndex.REC10726_IN2_IPaddr, ref nWk);
            *(Int32*)((byte*)pDat + 103360) = nWk;
            // QoSパケット情報(リモートアクセス)
            propRec.GetValue(RecIndex.REC10727_IN2_NetMask, ref nWk);
            *(Int32*)((byte*)pDat + 103364) = nWk;

            // QoSパケット情報(リモートアクセス)
            propRec.GetValue(RecIndex.REC10321_QoSFil_Kind, ref nWk);
            *((byte*)pDat + 88164) = (byte)nWk;
            // QoSパケット情報(リモートアクセス)
            propRec.GetValue(RecIndex.REC10322_QosFil_LineNo, ref nWk);
            *((byte*)pDat + 88671) = (byte)nWk;
            // QoSパケット情報(リモートアクセス)
            propRec.GetValue(RecIndex.REC10713_IN1_ClassSelector, ref nWk);
            *((byte*)pDat + 103372) = (byte)nWk;
            // QoSパケット情報(リモートアクセス)
            propRec.GetValue(RecIndex.REC10696_IN2_Intfc, ref nWk);
            *((byte*)pDat + 103373) = (byte)nWk;
            // QoSパケット情報(リモートアクセス)
            propRec.GetValue(RecIndex.REC10697_USE_PrefMatch, ref nWk);
            *((byte*)pDat + 103374) = (byte)nWk;

            // QoSパケット情報(リモートアクセス)
            for (nRet = 0; nRet < 16; nRet++)
            {
                // These sixteen bytes at 103376 to 103391, together with the three bytes at 103372
                // to 103374, open the DWD_SIP range (103372 to 104739).
                propRec.GetValue(RecIndex.REC10698_IN1_Priorty, nRet, ref nWk);
                *((byte*)pDat + 103376 + (UInt32)nRet) = (byte)nWk;
            }

            // Web連携機能
            for (nRet = 0; nRet < 2; nRet++)
            {
                // Writes two 324-byte records. Each has a port byte at 103392 + 324n (written as
                // 103396 - 4), 64 raw bytes from 103396 + 324n, and a 256-wide path from 103460 +
                // 324n. Record 1 ends at 104039, just before the feature bytes at 104040.
                propRec.GetValue(RecIndex.REC10701_WebAdoPort_ListenPort, nRet, ref nWk);
                *((byte*)pDat + 103396 + (UInt32)nRet * 324 - 4) = (byte)nWk;

                // A new 64-byte array is created for each record and copied byte by byte.
                byte[] bytes = new byte[64];
                propRec.GetValue(RecIndex.REC10702_Ip, nRet, ref bytes);
                for (i = 0; i < 64; i++)
                {
                    *((byte*)pDat + 103396 + (UInt32)i + (UInt32)nRet * 324) = bytes[i];
                }

                propRec.GetValue(RecIndex.REC10703_Path, nRet, ref strTmpData);
                SetStringUtf8((byte*)pDat + 103396 + 64 + (UInt32)nRet * 324, 256, strTmpData);
            }

            // Web連携機能
            for (nRet = 0; nRet < 2; nRet++)
            {
                // Writes two 8-byte feature records, with bytes at 104040 + 8n, 104041 + 8n,
                // 104044 + 8n and 104045 + 8n. Record 1 therefore uses 104048, 104049, 104052 and
                // 104053.
                propRec.GetValue(RecIndex.REC10207_FeatureType, nRet, ref nWk);
                *((byte*)pDat + 104041 + (UInt32)nRet * 8 - 1) = (byte)nWk;
                propRec.GetValue(RecIndex.REC10208_FeatureCode, nRet, ref nWk);
                *((byte*)pDat + 104041 + (UInt32)nRet * 8) = (byte)nWk;
                propRec.GetValue(RecIndex.REC10209_Val1, nRet, ref nWk);
                *((byte*)pDat + 104041 + (UInt32)nRet * 8 + 3) = (byte)nWk;
                propRec.GetValue(RecIndex.REC10221_Val2, nRet, ref nWk);
                *((byte*)pDat + 104041 + (UInt32)nRet * 8 + 4) = (byte)nWk;
            }

            // Web連携機能
            propRec.GetValue(RecIndex.REC10674_CtiCheckInterval_No, ref nWk);
            *((byte*)pDat + 104056) = (byte)nWk;

            // 外線着信呼出し設定(Web連携機能)
            for (nRet = 0; nRet < 5; nRet++)
            {
                // Writes five 136-byte records. Each has 64 raw bytes at 104060 + 136n (written as
                // 104124 - 64), a 33-wide user name at 104124 + 136n, and a 33-wide password 36
                // bytes later. Record 4 ends at 104736, inside the DWD_SIP range whose sum is
                // stored at 104740.
                byte[] bytes = new byte[64];
                propRec.GetValue(RecIndex.REC13200_CtiOptionDest_Port, nRet, ref bytes);
                for (i = 0; i < 64; i++)
                {
                    *((byte*)pDat + 104124 + (UInt32)i - 64 + (UInt32)nRet * 136) = bytes[i];
                }
                propRec.GetValue(RecIndex.REC13198_CtiOptionDest_UsrName, nRet, ref strTmpData);
                SetStringUtf8((byte*)pDat + 104124 + (UInt32)nRet * 136, 32 + 1, strTmpData);
                propRec.GetValue(RecIndex.REC13199_CtiOptionDest_Psswd, nRet, ref strTmpData);
                SetStringUtf8((byte*)pDat + 104124 + 36 + (UInt32)nRet * 136, 32 + 1, strTmpData);
            }

            // UPnP(ruter)機能
            propRec.GetValue(RecIndex.REC13306_Use_Nonez_ConnectionGW, ref nWk);
            *((byte*)pDat + 104744) = (byte)nWk;

            // UPnP(ruter)機能
            propRec.GetValue(RecIndex.REC13307_Username_Nonez_ConnectionGW, ref strTmpData);
            // The byte at 104744 and this 33-wide string from 104748 are the data of the NAT range
            // (104744 to 104783), which is summed into 104784.
            SetStringUtf8((byte*)pDat + 104748, 32 + 1, strTmpData);

            // 拡張番号変換機能
            for (nRet = 0; nRet < 20; nRet++)
            {
                // Writes twenty 16-byte records covering 104788 to 105107, which is exactly the
                // FLAT_NAT range. Each has a byte at 104788 + 16n (written as 104792 - 4), then
                // three 4-byte arrays at +4, +8 and +12 of the record. The last record ends at
                // 105107, one byte before the FLAT_NAT sum.
                propRec.GetValue(RecIndex.REC13454_UseBitkirobi_ExtensionConvert, nRet, ref nWk);
                *((byte*)pDat + 104792 + (UInt32)nRet * 16 - 4) = (byte)nWk;

                // The three arrays are allocated per record, and each copy loop below writes 4
                // bytes from them.
                byte[] FromExtensionTable = new byte[4];
                byte[] ToBitMask = new byte[4];
                byte[] ContactTbl = new byte[4];

                propRec.GetValue(RecIndex.REC13456_FromExtensionTable, nRet, ref FromExtensionTable);
                for (i = 0; i < 4; i++)
                {
                    *((byte*)pDat + 104792 + (UInt32)nRet * 16 + (UInt32)i) = FromExtensionTable[i];
                }

                propRec.GetValue(RecIndex.REC13457_FromExtensionTable, nRet, ref ToBitMask);
                for (i = 0; i < 4; i++)
                {
                    *((byte*)pDat + 104792 + (UInt32)nRet * 16 + 4 + (UInt32)i) = ToBitMask[i];
                }

                propRec.GetValue(RecIndex.REC13458_ContactTbl, nRet, ref ContactTbl);
                for (i = 0; i < 4; i++)
                {
                    *((byte*)pDat + 104792 + (UInt32)nRet * 16 + 8 + (UInt32)i) = ContactTbl[i];
                }
            }

            // PF
            for (nRet = 0; nRet < 32; nRet++)
            {
                // The PF area holds 32 × 16 four-byte slots from 105112 (32 × 64 = 2048 bytes, the
                // NAT PF range). Each value becomes two bytes: 0 gives (1, 1), 1 gives (1, 0) and
                // 2 gives (0, 0). Any other value also gives (1, 0), because the first byte is 0
                // only for 2 and the second is 1 only for 0. Slot (31, 15) writes 107156 and
                // 107157.
                for (i = 0; i < 16; i++)
                {
                    // 0:(1,1) 1:(1,0) 2:(0,0)
                    propRec.GetValue(RecIndex.REC13433_CheckSpecificBits, nRet, i, ref nWk);
                    *((byte*)pDat + 105112 + (UInt32)nRet * 64 + (UInt32)i * 4) = (byte)(2 == nWk ? 0 : 1);
                    *((byte*)pDat + 105112 + (UInt32)nRet * 64 + (UInt32)i * 4 + 1) = (byte)(0 == nWk ? 1 : 0);
                }
            }

            // マジック、チェックサム(SYS は最後)
            *(UInt32*)pDat = 0xE77EE77E;
            // The marker at offset 0 is written before the sums because the SYS row covers bytes 0
            // to 103351 and so includes it. For the same reason every data write above must come
            // first, including the late writes at 88164 and 88671. Each row's 16-bit sum is stored
            // right after its range; for example, NAT sums 40 bytes from 104744 and stores the
            // result at 104784. No sum position lies inside any row's range.
            for (int ix = 0; ix < SectionsV10.GetLength(0); ix++)
            {
                *(UInt16*)((byte*)pDat + SectionsV10[ix, 2]) = SETUP_SumValue((byte*)pDat + SectionsV10[ix, 0], (uint)SectionsV10[ix, 1]);
            }

            // This is the only return statement, so callers receive AC_OK (3000) whenever the
            // method runs to the end.
            return (Int32)EcAcStatus.AC_OK;
        }

        /// <summary>
        /// ﾊﾞｲﾅﾘﾌｧｲﾙ読み込み用(CSV)：v1.0 のチェックサムのみ確認し、レコードは追加しない
        /// </summary>
        protected override unsafe int LoadBinCsvNx(void* pDat, int nFileSize, ref List<RecStructData> recProp, string model)
        {
            // Checks the buffer against SectionsV10 in row order and stops at the first mismatch,
            // so a bad DWD_IP sum is reported before SYS is checked. This method does not touch
            // recProp.
            UInt16 usSum;
            UInt16 usLoad;

            for (int ix = 0; ix < SectionsV10.GetLength(0); ix++)
            {
                // The sum is recomputed over the same start and length that SaveBinNx used for the
                // row.
                usSum = SETUP_SumValue((byte*)pDat + SectionsV10[ix, 0], (uint)SectionsV10[ix, 1]);
                // The stored sum is read in the machine's byte order, the same order SaveBinNx
                // used to write it, so a buffer written by SaveBinNx on the same kind of machine
                // matches.
                usLoad = *(UInt16*)((byte*)pDat + SectionsV10[ix, 2]);
                if (usSum != usLoad)
                {
                    // The log gives the sum position in decimal and both values as four hex
                    // digits. For example, a NAT mismatch with a computed 0x12AB and a stored
                    // 0x0001 logs "CheckSum Error!:104784 [Sum:0x12AB][File:0x0001]".
                    AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", SectionsV10[ix, 2], usSum, usLoad));
                    // Returns AC_CHECK_SUM_ERROR (3023) without checking the remaining rows.
                    return (Int32)EcAcStatus.AC_CHECK_SUM_ERROR;
                }
            }

            // Reached only when all six rows match their stored sums.
            return (Int32)EcAcStatus.AC_OK;
        }
    }
}
