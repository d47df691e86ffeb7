/*
 * Reads and writes the version 2.2 fields of the Nx2 setup binary on top of the DataFileNx20v20x
 * handler. Those fields are one HTTP authentication byte for each of 192 entries and a 20-entry
 * static router table. Each override calls its base first and returns the base's error code
 * unchanged, so the base data is handled before any v2.2 field. LoadBinNx copies raw bytes into a
 * RecProperties, SaveBinNx writes them back and then rewrites both checksums, and LoadBinCsvNx
 * turns the same bytes into RecStructData text records. The check overrides look at the version
 * word at offset 4, the model byte at offset 8 and the file length, and CheckVerBinAll and
 * CheckSizeBinAll accept their own v2.2 value before deferring to the base.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    //********************************************************************
    /// <summary>
    /// DataFileNx200v22x クラス
    /// </summary>
    //********************************************************************
    public class DataFileNx20v22x : DataFileNx20v20x
    {
        #region コンストラクタ
        //====================================================================
        //コンストラクタ(DataFilex20_v22x クラス)()
        //====================================================================
        public DataFileNx20v22x()
            : base()
        {
        }

        #endregion
        #region "Nx2.0 セットアップBIN変換"
        #region "ファイル => メモリ"
        //--------------------------------------
        // Binデータ変換(v2.2)
        //--------------------------------------
        protected override unsafe int LoadBinNx(
              void* pDat                      // SETUP BINデータ
            , int nFileSize                   // FileSize
            , RecProperties propRec           // 値
            )
        {
            // Reads the v2.2 fields from the mapped image pDat into propRec. nFileSize is only
            // passed on to the base, and the buffer must span at least 121222 bytes because the
            // router checksum word is read at 121220.
            int mask_cnt;
            byte* by_p_wk;
            int cnt;
            int ip_cnt;
            int gate_cnt;
            byte* p_wk;
            byte[] wk_gat;
            byte[] wk_mask;
            byte[] wk_ip;
            UInt16 u16_sum;
            UInt16 u16_sum_f;

            //=======================
            // セットアップFile読込
            //=======================
            int ret = base.LoadBinNx(pDat, nFileSize, propRec);
            // If the base load fails, no v2.2 field is set and the base error code reaches the
            // caller as it is.
            if (ret != RET_OK)
            {
                return ret;
            }

            //=======================
            // CheckSum算出
            //=======================
            u16_sum = SETUP_SumValue((byte*)pDat + 120900, 320);
            // The 320 summed bytes run from 120900 to 121219, which is exactly 20 router entries
            // of 16 bytes. The stored word sits right after them at 121220, so a mismatch rejects
            // the file with RET_ERR_SJFILE before any v2.2 value is set.
            u16_sum_f = *(UInt16*)((byte*)pDat + 121220);
            if (u16_sum != u16_sum_f)
            {
                // Logs the computed and the stored sum as four hex digits each, next to a fixed
                // number for this check.
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 75, u16_sum, u16_sum_f));
                return RET_ERR_SJFILE;
            }

            //----------------------------
            // HTTP認証ID/PW
            //----------------------------
            cnt = 0;
            // One byte per entry for 192 entries, 376 bytes apart from offset 421, so the last
            // byte read is at 421 + 191 × 376 = 72237. The other 375 bytes of each entry are not
            // read here.
            p_wk = (byte*)pDat + 421;
            do
            {
                propRec.SetValue(APP_NWSETUP_HTTPIDPW, cnt, *p_wk);
                cnt++;
                p_wk += 376;
            } while (cnt < 192);

            //----------------------------
            // 固定ルータ設定
            //----------------------------
            cnt = 0;
            // by_p_wk points at each entry's IP, and the on/off slot starts 4 bytes before it.
            // Entry 0 therefore uses 120900 (on/off), 120904-120907 (IP), 120908-120911 (mask) and
            // 120912-120915 (gateway), and entry 1 starts at 120916. Only the first byte of the
            // on/off slot is read.
            by_p_wk = (byte*)pDat + 120904;
            do
            {
                propRec.SetValue(APP_NWSETUP_ROUTERON, cnt, *(by_p_wk - 4));

                // A new 4-byte array is made for each field of each entry, so SetValue never
                // receives the same array instance twice.
                wk_ip = new byte[4];
                ip_cnt = 0;
                do
                {
                    wk_ip[ip_cnt] = *(by_p_wk + ip_cnt);
                    ip_cnt++;
                } while (ip_cnt < 4);
                propRec.SetValue(APP_NWSETUP_ROUTERIP, cnt, wk_ip);

                wk_mask = new byte[4];
                mask_cnt = 0;
                do
                {
                    wk_mask[mask_cnt] = *(by_p_wk + 4 + mask_cnt);
                    mask_cnt++;
                } while (mask_cnt < 4);
                propRec.SetValue(APP_NWSETUP_ROUTERMASK, cnt, wk_mask);

                wk_gat = new byte[4];
                gate_cnt = 0;
                do
                {
                    wk_gat[gate_cnt] = *(by_p_wk + 8 + gate_cnt);
                    gate_cnt++;
                } while (gate_cnt < 4);
                propRec.SetValue(APP_NWSETUP_ROUTERGATE, cnt, wk_gat);

                cnt++;
                by_p_wk += 16;
            } while (cnt < 20);


            return RET_OK;
        }

        #endregion
        #region "メモリ => ファイル"
        //--------------------------------------
        // BINファイルに保存(v2.2)
        //--------------------------------------
        protected override unsafe int SaveBinNx(
              void* pDat                      // SETUP BINデータ
            , int nFileSize                   // FileSize
            , RecProperties propRec           // 値
            )
        {
            // Writes the v2.2 fields from propRec into pDat after the base has written its part of
            // the image, then recomputes both checksums from the final bytes.
            int mask_cnt;
            byte* by_p_wk;
            int cnt;
            int ip_cnt;
            int gate_cnt;
            byte* p_wk;
            byte[] wk_gat = null;
            byte[] wk_mask = null;
            byte[] wk_ip = null;
            int wk_int = 0;

            //=======================
            // セットアップFile書込
            //=======================
            int ret = base.SaveBinNx(pDat, nFileSize, propRec);
            // On a base failure the buffer stays as the base left it: no signature, field or
            // checksum is written here.
            if (ret != RET_OK)
            {
                return ret;
            }

            // サイン
            *(int*)pDat = DSO_BIN_SIGN;

            //----------------------------
            // HTTP認証ID/PW
            //----------------------------
            cnt = 0;
            // The signature int has just been stored in bytes 0-3. Each HTTP value is then cut to
            // its low byte at the same offsets LoadBinNx reads, so a value of 300 is stored as 44.
            p_wk = (byte*)pDat + 421;
            do
            {
                propRec.GetValue(APP_NWSETUP_HTTPIDPW, cnt, ref wk_int);
                *p_wk = (byte)wk_int;

                cnt++;
                p_wk += 376;
            } while (cnt < 192);

            //----------------------------
            // 固定ルータ設定
            //----------------------------
            cnt = 0;
            // Same 16-byte entry layout as in LoadBinNx: the first byte of the on/off slot, then
            // IP, mask and gateway. The other three bytes of the on/off slot keep whatever the
            // buffer already held.
            by_p_wk = (byte*)pDat + 120904;
            do
            {
                propRec.GetValue(APP_NWSETUP_ROUTERON, cnt, ref wk_int);
                *(by_p_wk - 4) = (byte)wk_int;

                // The array is pre-sized to 4 because the copy loop reads indexes 0-3 from
                // whatever GetValue leaves in it.
                wk_ip = new byte[4];
                propRec.GetValue(APP_NWSETUP_ROUTERIP, cnt, ref wk_ip);
                ip_cnt = 0;
                do
                {
                    *(by_p_wk + ip_cnt) = wk_ip[ip_cnt];
                    ip_cnt++;
                } while (ip_cnt < 4);
                wk_ip = null;

                wk_mask = new byte[4];
                propRec.GetValue(APP_NWSETUP_ROUTERMASK, cnt, ref wk_mask);
                mask_cnt = 0;
                do
                {
                    *(by_p_wk + 4 + mask_cnt) = wk_mask[mask_cnt];
                    mask_cnt++;
                } while (mask_cnt < 4);
                wk_mask = null;

                wk_gat = new byte[4];
                propRec.GetValue(APP_NWSETUP_ROUTERGATE, cnt, ref wk_gat);
                gate_cnt = 0;
                do
                {
                    *(by_p_wk + 8 + gate_cnt) = wk_gat[gate_cnt];
                    gate_cnt++;
                } while (gate_cnt < 4);
                wk_gat = null;

                cnt++;
                by_p_wk += 16;
            } while (cnt < 20);

            //=======================
            // CheckSum算出
            //=======================
            *(UInt16*)((byte*)pDat + 121220) = SETUP_SumValue((byte*)pDat + 120900, 320);
            *(UInt16*)((byte*)pDat + 119448) = SETUP_SumValue((byte*)pDat, 119448);

            // Above, the router block sum is stored at 121220 and the sum of bytes 0-119447 at
            // 119448. The second is needed because the signature and HTTP bytes written here lie
            // in that range. Neither sum covers the other, since 119448 is below 120900, so their
            // order does not matter.
            return RET_OK;
        }


        #endregion
        #region "ファイル => テキスト"
        //--------------------------------------
        // Binファイル ⇒ CSV(v2.2_00～)
        //--------------------------------------
        protected override unsafe int LoadBinCsvNx(
              void* pDat                      // SETUP BINデータ
            , int nFileSize                   // FileSize
            , ref List<RecStructData> recProp // Record構造体
            , string model                    // モデル情報を追加
            )
        {
            // Appends v2.2 text records to recProp after the base's records. A fresh
            // RecPropertiesNx2V22x is used only to turn single raw bytes into text through
            // GetString.
            string strCon = null;
            int ip_cnt;
            byte* by_p_wk;
            int cnt;
            int mask_cnt;
            int gate_cnt;
            RecStructData record;
            int wk_int;
            byte* p_wk;
            RecProperties propRec = null;

            int ret = base.LoadBinCsvNx(pDat, nFileSize, ref recProp, model);
            if (ret != RET_OK)
            {
                return ret;
            }

            // The v2.2 records are added only when the version word at offset 4 is not above
            // NX2_VER_BIN_FLE022. For a larger value the method returns RET_OK with just the base
            // records.
            if (NX2_VER_BIN_FLE022 >= *(UInt16*)((byte*)pDat + 4))
            {
                propRec = new RecPropertiesNx2V22x();
                propRec.InitFuncs(true);

                strCon = null;

                //=======================
                // CheckSum算出
                //=======================
                UInt16 u16_sum = SETUP_SumValue((byte*)pDat + 120900, 320);
                // Same checksum test as in LoadBinNx. On a mismatch RET_ERR_SJFILE is returned,
                // but the records the base already appended stay in recProp.
                UInt16 u16_sum_f = *(UInt16*)((byte*)pDat + 121220);
                if (u16_sum != u16_sum_f)
                {
                    AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 447, u16_sum, u16_sum_f));
                    return RET_ERR_SJFILE;
                }
                //----------------------------
                // HTTP認証ID/PW
                //----------------------------
                cnt = 0;
                p_wk = (byte*)pDat + 421;
                do
                {
                    // A nonzero GetString result sets the value to empty, so a failed lookup never
                    // carries over the text of the previous entry.
                    if (propRec.GetString(APP_NWSETUP_HTTPIDPW, *p_wk, ref strCon) != 0)
                    {
                        strCon = string.Empty;
                    }
                    // The entry index goes both into the key and into idx2, and the trailing 1
                    // marks the value as formatted.
                    record = new RecStructData("sNW_Cam.sNWCamSet[" + cnt + "].bHttpAuth"
                         , strCon
                         , 6010012   // 設定条件
                         , 6030000  // GUIContainer
                         , 6000184   // GUIComponent
                         , -1        // idx1
                         , cnt       // idx2
                         , -1        // idx3
                         , 1        // フォーマットあり
                    );
                    recProp.Add(record);
                    (record as IDisposable)?.Dispose();
                    cnt++;
                    p_wk += 376;
                } while (cnt < 192);

                //----------------------------
                // 固定ルータ設定
                //----------------------------
                cnt = 0;
                by_p_wk = (byte*)pDat + 120904;
                do
                {
                    // The on/off text comes from the first byte of the 4-byte slot before the IP,
                    // converted the same way as the HTTP bytes.
                    if (propRec.GetString(APP_NWSETUP_ROUTERON, *(by_p_wk - 4), ref strCon) != 0)
                    {
                        strCon = string.Empty;
                    }
                    // Router records pass -1 for both indexes and leave out the idx3 and format
                    // arguments the HTTP records use, so the entry number appears only in the key.
                    record = new RecStructData
                    (
                        "sStaticRoot.sRoot[" + cnt + "].bRootOnOff"
                     , strCon
                     , 6010015   // 設定条件
                     , 6060106   // GUIContainer
                     , -1        // GUIComponent
                     , -1        // idx1
                     , -1        // idx2
                    );
                    recProp.Add(record);
                    (record as IDisposable)?.Dispose();

                    strCon = string.Empty;
                    ip_cnt = 0;
                    do
                    {
                        wk_int = *(by_p_wk + ip_cnt);
                        strCon = strCon + wk_int.ToString();
                        if (ip_cnt < 3)
                        {
                            strCon = strCon + ".";
                        }
                        ip_cnt++;
                    } while (ip_cnt < 4);

                    record = new RecStructData
                    (
                       "sStaticRoot.sRoot[" + cnt + "].bIpAdr"
                     , strCon
                     , 6010015   // 設定条件
                     , 6060106   // GUIContainer
                     , 6060012   // GUIComponent
                     , -1        // idx1
                     , -1        // idx2

                    );
                    recProp.Add(record);
                    (record as IDisposable)?.Dispose();

                    strCon = string.Empty;
                    mask_cnt = 0;
                    do
                    {
                        wk_int = *(by_p_wk + 4 + mask_cnt);
                        strCon = strCon + wk_int.ToString();
                        if (mask_cnt < 3)
                        {
                            strCon = strCon + ".";
                        }
                        mask_cnt++;
                    } while (mask_cnt < 4);

                    record = new RecStructData
                    (
                        "sStaticRoot.sRoot[" + cnt + "].bNetMask"
                     , strCon
                     , 6010015   // 設定条件
                     , 6060106   // GUIContainer
                     , 6060013   // GUIComponent
                     , -1        // idx1
                     , -1        // idx2
                    );
                    recProp.Add(record);
                    (record as IDisposable)?.Dispose();

                    strCon = string.Empty;
                    gate_cnt = 0;
                    do
                    {
                        wk_int = *(by_p_wk + 8 + gate_cnt);
                        strCon = strCon + wk_int.ToString();
                        if (gate_cnt < 3)
                        {
                            strCon = strCon + ".";
                        }
                        gate_cnt++;
                    } while (gate_cnt < 4);

                    record = new RecStructData
                    (
                        "sStaticRoot.sRoot[" + cnt + "].bGateWay"
                      , strCon
                      , 6010015   // 設定条件
                      , 6060106   // GUIContainer
                      , 6060014   // GUIComponent
                      , -1        // idx1
                      , -1        // idx2

                    );
                    recProp.Add(record);
                    (record as IDisposable)?.Dispose();

                    cnt++;
                    by_p_wk += 16;
                } while (cnt < 20);
            }

            return RET_OK;
        }


        #endregion
        #region "テキスト => ファイル"
        //--------------------------------------
        // バイナリをチェック(Nx2系 v2.2)
        //--------------------------------------
        protected override unsafe int ValidSetupFileBin(
              byte* pFileBuf                  // マップイメージ
            , int dwFileLen                   // ファイルサイズ
            )
        {
            // Checks the version word before the length, so a file with both wrong reports only
            // the version error. No model byte check is made on this path.
            int ret = this.CheckVerBin(*(UInt16*)(pFileBuf + 4));
            if (ret != RET_OK)
            {
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 255, *(UInt16*)(pFileBuf + 4)));
                return ret;
            }

            ret = this.CheckSizeBin(dwFileLen);
            if (ret != RET_OK)
            {
                AppLog.Write(string.Format("Size Error!:{0:d}", 263));
                return ret;
            }

            return RET_OK;
        }

        //--------------------------------------
        // バージョン設定
        //--------------------------------------
        protected override UInt16 GetSoftwareVersion()
        {
            // Feeds SetupVerBin and the version gate in ValidSetupFileBinCsv.
            return NX2_VER_BIN_FLE022;
        }

        //--------------------------------------
        // ファイルサイズ設定
        //--------------------------------------
        protected override int GeFileSizeNx4()
        {
            return DSO_BIN_DAT_NX2_V22_FILE_SIZE;
        }

        //--------------------------------------
        // バージョン設定
        //--------------------------------------
        protected override unsafe int SetupVerBin(
            void* pDat                        // SETUPデータ
            )
        {
            // Stores the version word at offset 4 and, at offset 6, the sum of its two bytes. For
            // example, 0x0102 gives 0x02 + 0x01 = 3.
            UInt16 version = this.GetSoftwareVersion();
            *(UInt16*)((byte*)pDat + 4) = version;
            *(Int16*)((byte*)pDat + 6) = (Int16)((version & 0xFF) + (version >> 8));

            return RET_OK;
        }

        //--------------------------------------
        // バイナリをチェック(Nx2系 v2.2)
        //--------------------------------------
        protected override unsafe int ValidSetupFileBinCsv(
              byte* pFileBuf                  // マップイメージ
            , int dwFileLen                   // ファイルサイズ
            )
        {
            // The model byte at offset 8 is checked first, and a non-Nx2 file returns
            // RET_ERR_NOMODEL without a log entry.
            if (MODEL_TYPE_NX2 != *(pFileBuf + 8))
            {
                return RET_ERR_NOMODEL;
            }

            int ret;
            UInt16 u16SoftVer = *(UInt16*)(pFileBuf + 4);
            // Only files whose version word is at least NX2_VER_BIN_FLE022 go through the
            // whole-file version and size checks. An older file returns RET_OK without its length
            // being checked.
            if (this.GetSoftwareVersion() <= u16SoftVer)
            {
                ret = this.CheckVerBinAll(u16SoftVer);
                if (ret != RET_OK)
                {
                    AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 296, *(UInt16*)(pFileBuf + 4)));
                    return ret;
                }

                ret = this.CheckSizeBinAll(dwFileLen);
                if (ret != RET_OK)
                {
                    AppLog.Write(string.Format("Size Error!:{0:d}", 304));
                    return ret;
                }
            }

            return RET_OK;
        }

        //--------------------------------------
        // バージョンチェック
        //--------------------------------------
        protected override int CheckVerBinAll(UInt16 fileVersion)
        {
            // NX2_VER_BIN_ALL022 passes here, and every other value is judged by the base, so the
            // chain accepts any version an ancestor accepts.
            if (NX2_VER_BIN_ALL022 != fileVersion)
            {
                return base.CheckVerBinAll(fileVersion);
            }
            return RET_OK;
        }

        //--------------------------------------
        // サイズチェック
        //--------------------------------------
        protected override int CheckSizeBinAll(int len)
        {
            // DSO_BIN_DAT_NX2_V22_FILE_SIZE_ALL passes here, and any other length is left to the
            // base check.
            if (DSO_BIN_DAT_NX2_V22_FILE_SIZE_ALL != len)
            {
                return base.CheckSizeBinAll(len);
            }
            return RET_OK;
        }
        #endregion
        #endregion
    }
}
