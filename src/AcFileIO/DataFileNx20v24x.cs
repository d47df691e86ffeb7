/*
 * Adds the version 2.4 fields of the Nx2 setup binary on top of the v2.3 handler: three
 * single-byte settings for emergency audio, automatic aspect fit and high-quality face alarms.
 * Each override runs the v2.3 chain first and stops on its error code before touching its own
 * bytes, so a v2.4 load or save also covers every older field. LoadBinNx and SaveBinNx move the
 * three bytes between the image and a RecProperties, and SaveBinNx rewrites the v2.4 block sum and
 * the prefix sum afterwards. LoadBinCsvNx emits one text record per setting. The check overrides
 * add the v2.4 version and size to those the parents accept.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    //********************************************************************
    /// <summary>
    /// DataFileNx20v24x クラス
    /// </summary>
    //********************************************************************
    public class DataFileNx20v24x : DataFileNx20v23x
    {
        #region コンストラクタ
        //====================================================================
        //コンストラクタ(DataFileNx20v24x クラス)()
        //====================================================================
        public DataFileNx20v24x()
            : base()
        {
        }

        #endregion
        #region "Nx2.0 セットアップBIN変換"
        #region "ファイル => メモリ"
        //--------------------------------------
        // Binデータ変換(Nx2系 v2.4)
        //--------------------------------------
        protected override unsafe int LoadBinNx(
              void* pDat                      // SETUP BINデータ
            , int nFileSize                   // FileSize
            , RecProperties propRec           // 値
            )
        {
            // Reads the three v2.4 bytes after the v2.3 chain has loaded and verified its own
            // data.
            int ret;
            UInt16 u16_sum;
            UInt16 u16_sum_f;

            //=======================
            // セットアップFile読込
            //=======================
            ret = base.LoadBinNx(pDat, nFileSize, propRec);
            if (ret != RET_OK)
            {
                return ret;
            }

            //=======================
            // CheckSum算出
            //=======================
            u16_sum = SETUP_SumValue((byte*)pDat + DSO_BIN_DAT_NX2_V23x_FILE_SIZE, (uint)(DSO_BIN_DAT_NX2_V24_PARTITION_FILE_SIZE - DSO_BIN_DAT_NX2_V23x_FILE_SIZE));
            // The v2.4 block runs from DSO_BIN_DAT_NX2_V23x_FILE_SIZE up to
            // DSO_BIN_DAT_NX2_V24_PARTITION_FILE_SIZE, where the stored word is kept. A mismatch
            // returns RET_ERR_SJFILE before any of the three values is set.
            u16_sum_f = *(UInt16*)((byte*)pDat + DSO_BIN_DAT_NX2_V24_PARTITION_FILE_SIZE);
            if (u16_sum != u16_sum_f)
            {
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 73, u16_sum, u16_sum_f));
                return RET_ERR_SJFILE;
            }

            //----------------------------
            // 非常時音声
            //----------------------------
            propRec.SetValue(
                  APP_ALARMEV_EMGAUDIO
                , *((byte*)pDat + 125324));

            //--------------------
            // 縦横比を自動調整
            //--------------------
            propRec.SetValue(
                  APP_DISPLAY_NOFITMODEFULL
                , *((byte*)pDat + 103925));

            //----------------------------
            // 顔アラーム 高画質
            //----------------------------
            propRec.SetValue(
                  APP_ALARM_HIGHQUALITY
                , *((byte*)pDat + 101991));

            // Above, the settings use the SetValue form without an index, taking one byte each
            // from offsets 125324, 103925 and 101991.
            return RET_OK;
        }

        //--------------------------------------
        // BINファイルに保存(Nx2系 v2.4)
        //--------------------------------------
        protected override unsafe int SaveBinNx(
              void* pDat                      // SETUP BINデータ
            , int nFileSize                   // FileSize
            , RecProperties propRec           // 値
            )
        {
            // Writes the three v2.4 bytes after the older saves, then recomputes the v2.4 block
            // sum and the prefix sum.
            int ret;
            int wk_int = 0;
            byte* p_wk1;

            //=======================
            // セットアップFile書込
            //=======================
            ret = base.SaveBinNx(pDat, nFileSize, propRec);
            if (ret != RET_OK)
            {
                // A base failure leaves the buffer as the base left it, with no v2.4 byte or
                // checksum written.
                return ret;
            }

            // サイン
            *(int*)pDat = DSO_BIN_SIGN;

            //----------------------------
            // 非常時音声
            //----------------------------
            propRec.GetValue(APP_ALARMEV_EMGAUDIO, ref wk_int);
            // Each value is cut to its low byte and stored at the same offsets LoadBinNx reads.
            p_wk1 = (byte*)pDat + 125324;
            *p_wk1 = (byte)wk_int;

            //--------------------
            // 縦横比を自動調整
            //--------------------
            propRec.GetValue(APP_DISPLAY_NOFITMODEFULL, ref wk_int);
            *((byte*)pDat + 103925) = (byte)wk_int;

            //----------------------------
            // 顔アラーム 高画質
            //----------------------------
            propRec.GetValue(APP_ALARM_HIGHQUALITY, ref wk_int);
            *((byte*)pDat + 101991) = (byte)wk_int;

            //=======================
            // CheckSum算出
            //=======================
            *(UInt16*)((byte*)pDat + DSO_BIN_DAT_NX2_V24_PARTITION_FILE_SIZE) = SETUP_SumValue(p_wk1, (uint)(DSO_BIN_DAT_NX2_V24_PARTITION_FILE_SIZE - DSO_BIN_DAT_NX2_V23x_FILE_SIZE));
            *(UInt16*)((byte*)pDat + 119448) = SETUP_SumValue((byte*)pDat, 119448);

            // Above, the sum at 119448 is redone because offsets 101991 and 103925 lie inside
            // bytes 0-119447, which the base summed before they were written. Offset 125324 lies
            // outside that range.
            return RET_OK;
        }


        #endregion
        #region "ファイル => テキスト"
        //--------------------------------------
        // Binファイル ⇒ CSV(v2.4)
        //--------------------------------------
        protected override unsafe int LoadBinCsvNx(
              void* pDat                      // SETUP BINデータ
            , int nFileSize                   // FileSize
            , ref List<RecStructData> recProp // Record構造体
            , string model                    // モデル情報
            )
        {
            // Appends three text records after the base's. Bytes are turned into text through a
            // new RecPropertiesNx2V24x.
            string strCon;
            int ret;
            RecStructData record;
            RecProperties propRec = null;

            ret = base.LoadBinCsvNx(pDat, nFileSize, ref recProp, model);
            if (ret != RET_OK)
            {
                return ret;
            }

            // Runs only when the version word at offset 4 does not exceed NX2_VER_BIN_FLE024.
            // Otherwise only the base records remain and RET_OK is returned.
            if (NX2_VER_BIN_FLE024 >= *(UInt16*)((byte*)pDat + 4))
            {
                propRec = new RecPropertiesNx2V24x();
                propRec.InitFuncs(true);

                strCon = null;

                //=======================
                // CheckSum算出
                //=======================
                UInt16 u16_sum = SETUP_SumValue((byte*)pDat + DSO_BIN_DAT_NX2_V23x_FILE_SIZE, (uint)(DSO_BIN_DAT_NX2_V24_PARTITION_FILE_SIZE - DSO_BIN_DAT_NX2_V23x_FILE_SIZE));
                // A mismatch returns RET_ERR_SJFILE and keeps the base records already appended.
                UInt16 u16_sum_f = *(UInt16*)((byte*)pDat + DSO_BIN_DAT_NX2_V24_PARTITION_FILE_SIZE);
                if (u16_sum != u16_sum_f)
                {
                    AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 379, u16_sum, u16_sum_f));
                    return RET_ERR_SJFILE;
                }

                //----------------------------
                // 非常時音声
                //----------------------------
                if (propRec.GetString(APP_ALARMEV_EMGAUDIO, *((byte*)pDat + 125324), ref strCon) != 0)
                {
                    // A failed lookup yields an empty value instead of the previous text.
                    strCon = string.Empty;
                }

                // Each of the three records passes -1 for all three indexes and no format flag.
                record = new RecStructData(
                     "sEevntComExt.bEmgAudio"
                   , strCon
                   , 6040001   // 設定条件
                   , 6050002   // GUIContainer
                   , 6040383   // GUIComponent
                   , -1        // idx1
                   , -1        // idx2
                   , -1        // idx3
                );
                recProp.Add(record);
                (record as IDisposable)?.Dispose();

                //--------------------
                // 縦横比を自動調整
                //--------------------
                if (propRec.GetString(APP_DISPLAY_NOFITMODEFULL, *((byte*)pDat + 103925), ref strCon) != 0)
                {
                    strCon = string.Empty;
                }

                record = new RecStructData(
                     "sDisplay.sMainMoni.sExt.bNoFitModeFull"
                   , strCon
                   , 6010014   // 設定条件
                   , 6050000   // GUIContainer
                   , 6050088   // GUIComponent
                   , -1        // idx1
                   , -1        // idx2
                   , -1        // idx3
                );
                recProp.Add(record);
                (record as IDisposable)?.Dispose();

                //----------------------------
                // 顔アラーム 高画質
                //----------------------------
                if (propRec.GetString(APP_ALARM_HIGHQUALITY, *((byte*)pDat + 101991), ref strCon) != 0)
                {
                    strCon = string.Empty;
                }

                record = new RecStructData(
                     "sRecEvent.sFaceAlmSetup.bHighQuality"
                   , strCon
                   , 6010019   // 設定条件
                   , 6040169   // GUIContainer
                   , 6040387   // GUIComponent
                   , -1        // idx1
                   , -1        // idx2
                   , -1        // idx3

                );
                recProp.Add(record);
                (record as IDisposable)?.Dispose();
            }

            return RET_OK;
        }

        #endregion
        #region "テキスト => ファイル"
        //--------------------------------------
        // バイナリをチェック(Nx2系 v2.4)
        //--------------------------------------
        protected override unsafe int ValidSetupFileBin(
              byte* pFileBuf                  // マップイメージ
            , int dwFileLen                   // ファイルサイズ
            )
        {
            // Version is checked before size, and no model byte check is made on this path.
            int ret = this.CheckVerBin(*(UInt16*)(pFileBuf + 4));
            if (ret != RET_OK)
            {
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 185, *(UInt16*)(pFileBuf + 4)));
                return ret;
            }

            ret = this.CheckSizeBin(dwFileLen);
            if (ret != RET_OK)
            {
                AppLog.Write(string.Format("Size Error!:{0:D}", 193));
                return ret;
            }

            return RET_OK;
        }

        //--------------------------------------
        // バージョン設定
        //--------------------------------------
        protected override UInt16 GetSoftwareVersion()
        {
            return NX2_VER_BIN_FLE024;
        }

        //--------------------------------------
        // ファイルサイズ設定
        //--------------------------------------
        protected override int GeFileSizeNx4()
        {
            return DSO_BIN_DAT_NX2_V24_FILE_SIZE;
        }

        //--------------------------------------
        // バージョン設定
        //--------------------------------------
        protected override unsafe int SetupVerBin(
            void* pDat                        // SETUPデータ
            )
        {
            // Same version word and byte sum as the parents, with NX2_VER_BIN_FLE024 as the
            // version.
            UInt16 version = this.GetSoftwareVersion();
            *(UInt16*)((byte*)pDat + 4) = version;
            *(Int16*)((byte*)pDat + 6) = (Int16)((version & 0xFF) + (version >> 8));

            return RET_OK;
        }

        //--------------------------------------
        // バイナリをチェック(Nx2系 v2.4)
        //--------------------------------------
        protected override unsafe int ValidSetupFileBinCsv(
              byte* pFileBuf                  // マップイメージ
            , int dwFileLen                   // ファイルサイズ
            )
        {
            // The model byte comes first, and a non-Nx2 file returns RET_ERR_NOMODEL without a log
            // entry.
            if (MODEL_TYPE_NX2 != *(pFileBuf + 8))
            {
                return RET_ERR_NOMODEL;
            }

            int ret;
            UInt16 u16SoftVer = *(UInt16*)(pFileBuf + 4);
            // Files whose version word is below NX2_VER_BIN_FLE024 skip both whole-file checks and
            // pass.
            if (this.GetSoftwareVersion() <= u16SoftVer)
            {
                ret = this.CheckVerBinAll(u16SoftVer);
                if (ret != RET_OK)
                {
                    AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 226, *(UInt16*)(pFileBuf + 4)));
                    return ret;
                }

                ret = this.CheckSizeBinAll(dwFileLen);
                if (ret != RET_OK)
                {
                    AppLog.Write(string.Format("Size Error!:{0:D}", 234));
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
            // Accepts NX2_VER_BIN_ALL024 and otherwise any version the v2.3 chain accepts.
            if (NX2_VER_BIN_ALL024 != fileVersion)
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
            // Accepts DSO_BIN_DAT_NX2_V24_FILE_SIZE_ALL and otherwise any length the v2.3 chain
            // accepts.
            if (DSO_BIN_DAT_NX2_V24_FILE_SIZE_ALL != len)
            {
                return base.CheckSizeBinAll(len);
            }
            return RET_OK;
        }
        #endregion
        #endregion
    }
}
