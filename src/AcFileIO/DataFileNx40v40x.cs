/*
 * Extends the version-3.1 reader/writer for setup files whose version word is 65517 (0xFFED) and
 * whose binary size is 320860. Each override runs the base class first and continues only when it
 * returned 3000, so this layer's fields sit on top of those the base already handled. Loading
 * checks a sum over the 448-byte block at 320408, then copies two bytes from each of 192 records,
 * one byte at 79122 and eight name/number pairs into propRec. Saving writes the same fields back
 * and then recomputes both sums. The CSV path turns the same raw bytes into labelled RecStructData
 * entries, and the validation overrides accept this version and size before deferring to the base
 * chain.
 */
using System;
using System.Collections.Generic;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// Nxシリーズ 4.0.0.XX版を処理する為のクラス
    /// </summary>
    public class DataFileNx40v40x : DataFileNx40v31x
    {
        public DataFileNx40v40x()
        {

        }
        #region バイナリファイル処理
        /// <summary>
        /// NWシリーズのファイル読み込みを行います
        /// </summary>
        /// <param name="pDat">ファイル情報</param>
        /// <param name="nFileSize">ファイルサイズ</param>
        /// <param name="propRec">読み込んだ内容を記録するところ</param>
        /// <returns>正常に終了した場合は 3000 を返します。</returns>
        protected override unsafe int LoadBinNx(void* pDat, int nFileSize, RecProperties propRec)
        {
            // Base fields are read first. Any code other than 3000, such as a checksum or size
            // error from an earlier layer, is passed through unchanged and nothing below runs.
            int n = base.LoadBinNx(pDat, nFileSize, propRec);
            if (n != 3000)
            {
                return n;
            }

            // The 448 bytes from 320408 up to 320856 are exactly the eight 56-byte alarm records
            // read below, and the stored sum follows them at 320856. A mismatch returns 3023
            // before any of this layer's values reach propRec.
            ushort wSum = SETUP_SumValue((byte*)pDat + 320408, 448);
            ushort wFileSum = *(ushort*)((byte*)pDat + 320856);
            if (wSum != wFileSum)
            {
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 75, wSum, wFileSum));
                return 3023;
            }
            // プライバシーゾーンAdd
            int ii = 0;
            // Records start at 423 with a stride of 376, and p points 34 bytes into each, so the
            // two bytes read are at record offsets 0 and 34. For the last of the 192 records, p is
            // 457 + 191 × 376 = 72273.
            byte* p = (byte*)pDat + 457;
            do
            {
                propRec.SetValue(1023, ii, *(p - 34));
                propRec.SetValue(1024, ii, *p);

                ii++;
                p += 376;
            } while (ii < 192);

            // A single byte at 79122 is stored under 1025 without an index.
            propRec.SetValue(1025, *((byte*)pDat + 79122));
            ii = 0;
            // q points at the number field of each 56-byte record, and the 49-byte UTF-8 name sits
            // 52 bytes before it. Record 0 has its name at 320408 and its number at 320460; record
            // 7 has them at 320800 and 320852.
            byte* q = (byte*)pDat + 320460;
            do
            {
                propRec.SetValue(1026, ii, GetStringUtf8(q - 52, 49));
                propRec.SetValue(1027, ii, *(ushort*)q);

                ii++;
                q += 56;
            } while (ii < 8);

            return 3000;
        }
        /// <summary>
        /// NWシリーズのファイル書き込みを行います
        /// </summary>
        /// <param name="pDat">ファイル情報</param>
        /// <param name="nFileSize">ファイルサイズ</param>
        /// <param name="propRec">読み込んだ内容を記録するところ</param>
        /// <returns>正常に終了した場合は 3000 を返します。</returns>
        protected override unsafe int SaveBinNx(void* pDat, int nFileSize, RecProperties propRec)
        {
            // Base fields are written first so this layer's writes and sums come last. A non-3000
            // code from the base is returned before anything here touches the buffer.
            int n = base.SaveBinNx(pDat, nFileSize, propRec);
            if (n != 3000)
            {
                return n;
            }



            var enc = System.Text.Encoding.GetEncoding("utf-8");

            // ファイルのIDやインデックス情報を設定
            *(int*)pDat = AcConst.LIC_ID;
            int retVal = 0;
            int index = 0;
            // Same 192-record layout as in LoadBinNx. Each value is truncated to its low byte, so
            // 300 is stored as 44.
            byte* cp = (byte*)pDat + 457;

            // PrivacyZoneの設定
            do
            {
                propRec.GetValue(1023, index, ref retVal);
                *(cp - 34) = (byte)retVal;

                propRec.GetValue(1024, index, ref retVal);
                *cp = (byte)retVal;

                index++;
                cp += 376;
            } while (index < 192);

            propRec.GetValue(1025, ref retVal);
            *((byte*)pDat + 79122) = (byte)retVal;

            index = 0;
            // tp walks the eight 56-byte alarm records exactly as q does in LoadBinNx.
            byte* tp = (byte*)pDat + 320460;
            string lpBuff = null;
            do
            {
                propRec.GetValue(1026, index, ref lpBuff);

                // データ変換(UTF-8へ)
                var buf = enc.GetBytes(lpBuff);

                // 文字列格納
                int copyLen = Math.Min(buf.Length, 49);
                // At most 49 bytes of the UTF-8 text are copied. If the byte just past the cut is
                // a continuation byte (10xxxxxx), the cut moves back so no character is split.
                // Example: 48 ASCII bytes followed by a 3-byte character give 51 bytes; copyLen
                // starts at 49, buf[49] is a continuation byte, so copyLen drops to 48 and the
                // whole character is left out.
                while (0 < copyLen && copyLen < buf.Length && (buf[copyLen] & 0xC0) == 0x80)
                {
                    copyLen--;
                }
                int i = 0;
                // An empty string gives copyLen 0, so the guard skips the copy; without it the
                // do-while would still run once.
                if (0 < copyLen)
                {
                    byte* wp = tp - 52;
                    do
                    {
                        *(wp + i) = buf[i];
                        i++;
                    } while (i < copyLen);
                }

                // 番号
                propRec.GetValue(1027, index, ref retVal);
                *(short*)tp = (short)retVal;

                index++;
                tp += 56;
            } while (index < 8);

            *(ushort*)((byte*)pDat + 301912) = SETUP_SumValue((byte*)pDat, SETUP_Off_psnESMOUT);
            *(ushort*)((byte*)pDat + 320856) = SETUP_SumValue((byte*)pDat + 320408, 448);
            // Both sums are written just above, after every field. The sum at 301912 starts at
            // byte 0, where LIC_ID was stored, and the block sum at 320856 covers the alarm
            // records written in the loop. Writing the block sum any earlier would leave a value
            // that LoadBinNx rejects with 3023.
            return 3000;
        }
        #endregion

        #region CSVファイル処理
        /// <summary>
        /// NWシリーズのCSV読み込みファイル読み込みを行います
        /// </summary>
        /// <param name="pDat">ファイル情報</param>
        /// <param name="nFileSize">ファイルサイズ</param>
        /// <param name="recProp">読み込んだ内容を記録するところ</param>
        /// <param name="model">カメラ名</param>
        /// <returns>正常に終了した場合は 3000 を返します。</returns>
        protected override unsafe int LoadBinCsvNx(void* pDat, int nFileSize, ref List<RecStructData> recProp, string model)
        {
            string str = null;
            int ii;

            // The base adds its own entries to recProp first; they remain in the list even if this
            // method later returns 3023.
            int n = base.LoadBinCsvNx(pDat, nFileSize, ref recProp, model);
            if (n != 3000)
            {
                return n;
            }

            // The versions returned by the classes here count down (65517, 65516, 65515, 65514),
            // so 0xFFED (65517) or lower selects files from this class or its subclasses. A file
            // with a larger version word gets no entries from this layer and still returns 3000.
            if (0xFFED >= *(ushort*)((byte*)pDat + 4))
            {
                // A RecPropertiesNx4V40x instance is used only to turn raw byte values into text
                // through GetString.
                RecProperties propRec = new RecPropertiesNx4V40x();
                propRec.InitFuncs(true);

                str = null;

                {


                    // Same block sum as in LoadBinNx. On a mismatch, the entries the base added
                    // stay in recProp but none from this layer are added.
                    ushort wSum = SETUP_SumValue((byte*)pDat + 320408, 448);
                    ushort wFileSum = *(ushort*)((byte*)pDat + 320856);
                    if (wSum != wFileSum)
                    {
                        AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 418, wSum, wFileSum));
                        return 3023;
                    }
                    // プライバシーゾーンAdd
                    ii = 0;
                    byte* p = (byte*)pDat + 457;
                    do
                    {
                        // Each camera record yields two entries whose raw byte is written as
                        // decimal text, for example 5 becomes "5", with no lookup through propRec.
                        str = (*(p - 34)).ToString();
                        using (RecStructData structData = new RecStructData("sNW_Cam.sNWCamSet[" + ii + "].bPrivacyRecCam", str,
                             6010012, 6030246, 6030245, -1, -1))
                        {
                            recProp.Add(structData);
                        }
                        int work = *p;
                        str = work.ToString();
                        using (RecStructData structData = new RecStructData("sNW_Cam.sNWCamSet[" + ii + "].bPrivacyPairCH ", str,
                             6010012, 6030246, 6030245, -1, -1))
                        {
                            recProp.Add(structData);
                        }

                        ii++;
                        p += 376;
                    } while (ii < 192);

                    // GetString maps the raw byte through item 1025. Any nonzero result leaves the
                    // entry with an empty string.
                    if (propRec.GetString(1025, *((byte*)pDat + 79122), ref str) != 0)
                    {
                        str = string.Empty;
                    }

                    using (RecStructData structData = new RecStructData("sRecEvent.sEventSetup.bViewCam", str,
                                6010013, 6040001, 6040391, -1, -1, -1))
                    {
                        recProp.Add(structData);
                    }

                    ii = 0;
                    byte* q = (byte*)pDat + 320460;
                    do {
                        // Each name is read as at most 49 UTF-8 bytes, starting 52 bytes before
                        // its number field.
                        str = GetStringUtf8(q - 52, 49);

                        using (RecStructData structData = new RecStructData("sExtAlarm.sAlarm[" + ii + "].bName", str,
                            6010013, 6040388, 6040131, -1, -1))
                        {
                            recProp.Add(structData);
                        }

                        int work = *(ushort*)q;
                        str = work.ToString();

                        using (RecStructData structData = new RecStructData("sExtAlarm.sAlarm[" + ii + "].wMsgId ", str,
                            6010013, 6040388, 6040389, -1, -1))
                        {
                            recProp.Add(structData);
                        }

                        ii++;
                        q += 56;
                    } while (ii < 8);

                }

            }

            return 3000;
        }
        #endregion



        #region 正常ファイルかの判断をします。
        /// <summary>
        /// バイナリファイルのバージョンとサイズが正常であるか確認します
        /// </summary>
        /// <param name="pFileBuf">ファイルｂ床下</param>
        /// <param name="dwFileLen">ファイルサイズ</param>
        /// <returns>正常に終了した場合は 3000 を返します。</returns>
        protected override unsafe int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
        {
            // Version is checked before size, so a file that fails both reports only the version
            // code.
            int n = CheckVerBin(*(ushort*)(pFileBuf + 4));
            if (n != 3000)
            {
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 227, *(ushort*)(pFileBuf + 4)));
                return n;
            }
            n = CheckSizeBin(dwFileLen);
            if (n != 3000)
            {
                AppLog.Write("Size Error!:" + 235);
                return n;
            }
            return 3000;
        }

        #endregion

        #region ファイルアクセス
        /// <summary>
        /// 現在のソフトウェアバージョンを安堵します
        /// </summary>
        /// <returns>現在のソフトウェアバージョン</returns>
        protected override ushort GetSoftwareVersion()
        {
            // 65517 is 0xFFED. SetupVerBin writes this value and the CSV paths compare against it.
            return 65517;
        }

        /// <summary>
        /// NXシリーズ4用の比較するサイズを取得します。
        /// </summary>
        /// <returns>NXシリーズ4用のファイルサイズ</returns>
        protected override int GeFileSizeNx4()
        {
            // Size this class expects. The 448-byte block and its 2-byte sum end at 320858, inside
            // this length.
            return 320860;
        }
        /// <summary>
        /// 現在使用しているソフトウェアバージョンをファイルに設定します
        /// </summary>
        /// <param name="pDat">設定するファイル</param>
        /// <returns>正常に設定が完了した場合 3000を返します。</returns>
        protected override unsafe int SetupVerBin(void* pDat)
        {
            // Offset 4 gets the version and offset 6 the sum of its two bytes: 0xFFED gives 0xFF +
            // 0xED = 255 + 237 = 492.
            ushort wVer = this.GetSoftwareVersion();
            *((ushort*)((byte*)pDat + 4)) = wVer;
            *((ushort*)((byte*)pDat + 6)) = (ushort)((wVer & 255) + ((wVer >> 8) & 255));
            return 3000;
        }

        /// <summary>
        /// Checks run in order: the agency byte at offset 8 (3014 on mismatch), then version, then
        /// size. A version word smaller than 65517, such as 65516, returns 3000 at once without the
        /// version or size check; 65517 or above continues.
        /// </summary>
        protected override unsafe int ValidSetupFileBinCsv(byte* pFileBuf, int dwFileLen)
        {

            // ソフトウェアバージョンとマスク情報の確認
            if (*(pFileBuf + 8) != AcConst.AGENCY_CODE)
            {
                return 3014;
            }
            // ソフトウェアバージョンの確認
            ushort fileVersion = *(ushort*)(pFileBuf + 4);
            if ((uint)this.GetSoftwareVersion() > (uint)fileVersion)
            {
                return 3000;
            }
            // An exact match on 65517 passes. Any other value goes to the base class's accepted
            // versions.
            int n = this.CheckVerBinAll(fileVersion);
            if (n != 3000)
            {
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 308, *(ushort*)(pFileBuf + 4)));
                return n;
            }
            // サイズの確認
            int n2 = this.CheckSizeBinAll(dwFileLen);
            if (n2 != 3000)
            {
                AppLog.Write("Size Error!:" + 316);
                return n2;
            }
            return 3000;
        }
        /// <summary>
        /// 通常バージョンかの確認を行います。
        /// </summary>
        /// <param name="fileVersion">前に取得した値。</param>
        /// <returns>正常に終了した場合は 3000 を返します。</returns>
        protected override int CheckVerBinAll(ushort fileVersion)
        {
            // Only this class's exact version is accepted here; each subclass puts its own value
            // in front of this chain.
            if (65517 != fileVersion)
            {
                return base.CheckVerBinAll(fileVersion);
            }
            return 3000;
        }

        /// <summary>
        /// 各ファイルサイズの確認を行います。
        /// </summary>
        /// <param name="len">各ファイル前取得した情報</param>
        /// <returns>正常に終了した場合は 3000 を返します。</returns>
        protected override int CheckSizeBinAll(int len)
        {
            // Same chaining as CheckVerBinAll: 320860 passes, and any other length goes to the
            // base sizes.
            if (320860 != len)
            {
                return base.CheckSizeBinAll(len);
            }
            return 3000;
        }
        #endregion
    }
}
