/*
 * Adds the version 2.3 fields of the Nx2 setup binary on top of the v2.2 handler. These are a
 * camera-partition mode byte for 32 added users and one admin, and a 32 × 32 table of per-user
 * camera cells. As in the parent, each override runs its base first and stops on the base's error,
 * so older data is processed before these fields. LoadBinNx maps each 4-byte camera cell to 0, 1
 * or 2 and SaveBinNx maps those back to two flag bytes. LoadBinCsvNx instead emits the two raw
 * flag bytes as separate text records. The check overrides accept the v2.3 version and whole-file
 * size and defer everything else to the v2.2 ones.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    //********************************************************************
    /// <summary>
    /// DataFileNx20v23x クラス
    /// </summary>
    //********************************************************************
    public class DataFileNx20v23x : DataFileNx20v22x
    {
        #region コンストラクタ
        //====================================================================
        //コンストラクタ(DataFileNx20v23x クラス)()
        //====================================================================
        public DataFileNx20v23x()
            : base()
        {
        }

        #endregion
        #region "Nx2.0 セットアップBIN変換"
        #region "ファイル => メモリ"
        //--------------------------------------
        // Binデータ変換(Nx2系 v2.3)
        //--------------------------------------
        protected override unsafe int LoadBinNx(
              void* pDat                      // SETUP BINデータ
            , int nFileSize                   // FileSize
            , RecProperties propRec           // 値
            )
        {
            // Reads the v2.3 fields from pDat into propRec, but only after the v2.2 read and its
            // base have succeeded.
            int cnt1;
            int cnt2;
            int ret;
            void* p_wk1;
            void* p_wk2;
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
            u16_sum = SETUP_SumValue((byte*)pDat + DSO_BIN_DAT_NX2_V22_FILE_SIZE, (uint)(DSO_BIN_DAT_NX2_V23_PARTITION_FILE_SIZE - DSO_BIN_DAT_NX2_V22_FILE_SIZE));
            // The summed range runs from DSO_BIN_DAT_NX2_V22_FILE_SIZE up to, but not including,
            // DSO_BIN_DAT_NX2_V23_PARTITION_FILE_SIZE. The stored word lies at that end offset, so
            // the v2.3 block is verified before any v2.3 field is set.
            u16_sum_f = *(UInt16*)((byte*)pDat + DSO_BIN_DAT_NX2_V23_PARTITION_FILE_SIZE);
            if (u16_sum != u16_sum_f)
            {
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 75, u16_sum, u16_sum_f));
                return RET_ERR_SJFILE;
            }

            //----------------------------
            // ユーザー追加
            //----------------------------
            cnt1 = 0;
            // 32 added users, one byte each, 76 bytes apart from 114791, so the last byte read is
            // at 114791 + 31 × 76 = 117147.
            p_wk1 = (byte*)pDat + 114791;
            do
            {
                propRec.SetValue(APP_COMMON_ADDUSER
                              , cnt1
                              , *(byte*)p_wk1);
                cnt1++;
                p_wk1 = (byte*)p_wk1 + 76;
            } while (cnt1 < 32);

            //----------------------------
            // カメラ別設定
            //----------------------------
            cnt1 = 0;
            // Camera cells are 4 bytes each, 32 per user for 32 users. That is 4096 bytes, from
            // 121224 to 125319, and only the first two bytes of each cell are read.
            p_wk1 = (byte*)pDat + 121224;
            do
            {
                cnt2 = 0;
                // p_wk2 walks one user's 32 cells, and p_wk1 then takes its end position, so each
                // user row starts 128 bytes after the previous one.
                p_wk2 = p_wk1;
                do
                {
                    // A cell is read as its first and second byte. It maps to 0 for (1, 1) and to
                    // 1 when only the first byte is 1, for example (1, 0) or (1, 5). It maps to 2
                    // whenever the first byte is not 1, whatever the second holds.
                    if ((*(byte*)p_wk2 == 0x01) && (*((byte*)p_wk2 + 1) == 0x01))
                    {
                        propRec.SetValue(
                              APP_CAMPARTI_INFO
                            , cnt1
                            , cnt2
                            , 0);
                    }
                    else if (*(byte*)p_wk2 == 0x01)
                    {
                        propRec.SetValue(APP_CAMPARTI_INFO
                            , cnt1
                            , cnt2
                            , 1);
                    }
                    else
                    {
                        propRec.SetValue(APP_CAMPARTI_INFO
                            , cnt1
                            , cnt2
                            , 2);
                    }
                    cnt2++;
                    p_wk2 = (byte*)p_wk2 + 4;
                } while (cnt2 < 32);
                cnt1++;
                p_wk1 = p_wk2;
            } while (cnt1 < 32);

            //----------------------------
            // 管理者追加
            //----------------------------
            propRec.SetValue(APP_COMMON_ADDADMIN
                          , 0
                          , *((byte*)pDat + 114715));

            // Above, the admin's mode is taken from the single byte at 114715 and stored under
            // index 0 of APP_COMMON_ADDADMIN.
            return RET_OK;
        }

        //--------------------------------------
        // BINファイルに保存(Nx2系 v2.3)
        //--------------------------------------
        protected override unsafe int SaveBinNx(
              void* pDat                      // SETUP BINデータ
            , int nFileSize                   // FileSize
            , RecProperties propRec           // 値
            )
        {
            // Writes the v2.3 fields after the v2.2 save and its base, then recomputes the v2.3
            // block sum and the sum of bytes 0-119447.
            int cnt1;
            int cnt2;
            int ret;
            void* p_wk1;
            void* p_wk2;
            int wk_int = 0;

            //=======================
            // セットアップFile書込
            //=======================
            ret = base.SaveBinNx(pDat, nFileSize, propRec);
            // Returning the base error leaves the v2.3 fields and checksums as the base left them.
            if (ret != RET_OK)
            {
                return ret;
            }

            // サイン
            *(int*)pDat = DSO_BIN_SIGN;

            //----------------------------
            // ユーザー追加
            //----------------------------
            cnt1 = 0;
            // Each added user's value is cut to its low byte at 114791 + 76 × index, the same
            // offsets LoadBinNx reads.
            p_wk1 = (byte*)pDat + 114791;
            do
            {
                propRec.GetValue(APP_COMMON_ADDUSER
                              , cnt1
                              , ref wk_int);
                *(byte*)p_wk1 = (byte)wk_int;
                cnt1++;
                p_wk1 = (byte*)p_wk1 + 76;
            } while (cnt1 < 32);

            //----------------------------
            // カメラ別設定
            //----------------------------
            cnt1 = 0;
            p_wk1 = (byte*)pDat + 121224;
            do
            {
                cnt2 = 0;
                p_wk2 = p_wk1;
                do
                {
                    propRec.GetValue(APP_CAMPARTI_INFO, cnt1, cnt2, ref wk_int);

                    // Inverse of the LoadBinNx mapping: 0 writes (1, 1), 1 writes (1, 0) and any
                    // other value writes (0, 0). A file cell (0, 1) therefore loads as 2 and is
                    // saved back as (0, 0). Bytes 2-3 of every cell are never written.
                    if (wk_int == 0)
                    {
                        *(byte*)p_wk2 = 0x01;
                        *((byte*)p_wk2 + 1) = 0x01;
                    }
                    else if (wk_int == 1)
                    {
                        *(byte*)p_wk2 = 0x01;
                        *((byte*)p_wk2 + 1) = 0x00;
                    }
                    else
                    {
                        *(byte*)p_wk2 = 0x00;
                        *((byte*)p_wk2 + 1) = 0x00;
                    }
                    cnt2++;
                    p_wk2 = (byte*)p_wk2 + 4;
                } while (cnt2 < 32);
                cnt1++;
                p_wk1 = p_wk2;
            } while (cnt1 < 32);

            //----------------------------
            // 管理者追加
            //----------------------------
            propRec.GetValue(APP_COMMON_ADDADMIN, 0, ref wk_int);
            *((byte*)pDat + 114715) = (byte)wk_int;

            //=======================
            // CheckSum算出
            //=======================
            *(UInt16*)((byte*)pDat + DSO_BIN_DAT_NX2_V23_PARTITION_FILE_SIZE) = SETUP_SumValue((byte*)pDat + DSO_BIN_DAT_NX2_V22_FILE_SIZE, (uint)(DSO_BIN_DAT_NX2_V23_PARTITION_FILE_SIZE - DSO_BIN_DAT_NX2_V22_FILE_SIZE));
            *(UInt16*)((byte*)pDat + 119448) = SETUP_SumValue((byte*)pDat, 119448);

            // Above, the v2.3 block sum is stored at DSO_BIN_DAT_NX2_V23_PARTITION_FILE_SIZE. The
            // sum at 119448 has to be redone after the base's because the added-user bytes
            // (114791-117147) and the admin byte (114715) lie inside bytes 0-119447.
            return RET_OK;
        }


        #endregion
        #region "ファイル => テキスト"
        //--------------------------------------
        // Binファイル ⇒ CSV(v2.3)
        //--------------------------------------
        protected override unsafe int LoadBinCsvNx(
              void* pDat                      // SETUP BINデータ
            , int nFileSize                   // FileSize
            , ref List<RecStructData> recProp // Record構造体
            , string model                    // モデル情報
            )
        {
            // Appends the v2.3 text records after those of the base. Single bytes are turned into
            // text through a new RecPropertiesNx2V23x, whose values are never set.
            string strCon;
            int cnt1;
            int cnt2;
            int ret;
            RecStructData record;
            void* p_wk1;
            void* p_wk2;
            RecProperties propRec = null;

            ret = base.LoadBinCsvNx(pDat, nFileSize, ref recProp, model);
            if (ret != RET_OK)
            {
                return ret;
            }

            // Runs only when the version word at offset 4 does not exceed NX2_VER_BIN_FLE023.
            // Otherwise only the base records remain and RET_OK is returned.
            if (NX2_VER_BIN_FLE023 >= *(UInt16*)((byte*)pDat + 4))
            {
                propRec = new RecPropertiesNx2V23x();
                propRec.InitFuncs(true);

                strCon = null;

                //=======================
                // CheckSum算出
                //=======================
                UInt16 u16_sum = SETUP_SumValue((byte*)pDat + DSO_BIN_DAT_NX2_V22_FILE_SIZE, (uint)(DSO_BIN_DAT_NX2_V23_PARTITION_FILE_SIZE - DSO_BIN_DAT_NX2_V22_FILE_SIZE));
                // A checksum mismatch returns RET_ERR_SJFILE but keeps the base records already in
                // recProp.
                UInt16 u16_sum_f = *(UInt16*)((byte*)pDat + DSO_BIN_DAT_NX2_V23_PARTITION_FILE_SIZE);
                if (u16_sum != u16_sum_f)
                {
                    AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 457, u16_sum, u16_sum_f));
                    return RET_ERR_SJFILE;
                }

                //----------------------------
                // ユーザー追加
                //----------------------------
                cnt1 = 0;
                p_wk1 = (byte*)pDat + 114791;
                do
                {
                    int iWk = *(byte*)p_wk1;
                    // A lookup failure gives an empty value, so the text of a previous entry is
                    // never reused.
                    if (propRec.GetString(APP_COMMON_ADDUSER, iWk, ref strCon) != 0)
                    {
                        strCon = string.Empty;
                    }


                    // The user index appears both in the key and in idx2, and the trailing 1 marks
                    // the value as formatted.
                    record = new RecStructData("pBinDat->sUserSetup.sAddUsr[" + cnt1 + "].bCamParMode"
                         , strCon
                         , 6010016   // 設定条件
                         , 6070001   // GUIContainer
                         , 6070121   // GUIComponent
                         , -1        // idx1
                         , cnt1      // idx2
                         , -1        // idx3
                         , 1        // フォーマットあり
                    );
                    recProp.Add(record);
                    (record as IDisposable)?.Dispose();
                    cnt1++;
                    p_wk1 = (byte*)p_wk1 + 76;
                } while (cnt1 < 32);

                //----------------------------
                // カメラ別設定
                //----------------------------
                cnt1 = 0;
                p_wk1 = (byte*)pDat + 121224;
                do
                {
                    cnt2 = 0;
                    p_wk2 = p_wk1;
                    do
                    {
                        // Unlike LoadBinNx, the cells are not collapsed to 0, 1 or 2. Byte 0 is
                        // emitted as the bDisp text and byte 1 as the bCtrl text, each in plain
                        // decimal, so a cell (1, 0) gives "1" and "0".
                        int wk1 = *(byte*)p_wk2;
                        strCon = wk1.ToString();
                        // Both cell records carry the user in idx2 and the camera in idx3 plus one
                        // more trailing 1, so this loop adds 32 × 32 × 2 = 2048 records.
                        record = new RecStructData(
                             "pBinDat->sCamPartition.sUsr[" + cnt1 + "].sCam[" + cnt2 + "].bDisp"
                           , strCon
                           , 6070121   // 設定条件
                           , 6070123   // GUIContainer
                           , 6070126   // GUIComponent
                           , -1        // idx1
                           , cnt1      // idx2
                           , cnt2      // idx3
                           , 1         // フォーマットあり
                           , 1);
                        recProp.Add(record);
                        (record as IDisposable)?.Dispose();
                        int wk2 = *((byte*)p_wk2 + 1);
                        strCon = wk2.ToString();
                        record = new RecStructData(
                             "pBinDat->sCamPartition.sUsr[" + cnt1 + "].sCam[" + cnt2 + "].bCtrl"
                           , strCon
                           , 6070121   // 設定条件
                           , 6070123   // GUIContainer
                           , 6060078 // GUIComponent
                           , -1      // idx1
                           , cnt1    // idx2
                           , cnt2    // idx3
                           , 1       // フォーマットあり
                           , 1);
                        recProp.Add(record);
                        (record as IDisposable)?.Dispose();
                        cnt2++;
                        p_wk2 = (byte*)p_wk2 + 4;
                    } while (cnt2 < 32);
                    cnt1++;
                    p_wk1 = p_wk2;
                } while (cnt1 < 32);

                //----------------------------
                // 管理者追加
                //----------------------------
                if (propRec.GetString(APP_COMMON_ADDADMIN, *((byte*)pDat + 114715), ref strCon) != 0)
                {
                    strCon = string.Empty;
                }

                // The admin record uses index 0 in the key and in idx2, with GUIContainer 6070002
                // where the added users use 6070001.
                record = new RecStructData("pBinDat->sUserSetup.sAddAdmin[0].bCamParMode"
                     , strCon
                     , 6010016   // 設定条件
                     , 6070002   // GUIContainer
                     , 6070121   // GUIComponent
                     , -1        // idx1
                     , 0         // idx2
                     , -1        // idx3
                     , 1         // フォーマットあり

                );
                recProp.Add(record);
                (record as IDisposable)?.Dispose();
            }

            return RET_OK;
        }
        #endregion
        #region "テキスト => ファイル"
        //--------------------------------------
        // バイナリをチェック(Nx2系 v2.3)
        //--------------------------------------
        protected override unsafe int ValidSetupFileBin(
              byte* pFileBuf                  // マップイメージ
            , int dwFileLen                   // ファイルサイズ
            )
        {
            // Version is checked before size, and no model byte check is made on this path.
            int ret;
            ret = this.CheckVerBin(*(UInt16*)(pFileBuf + 4));
            if (ret != RET_OK)
            {
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 264, *(UInt16*)(pFileBuf + 4)));
                return ret;
            }

            ret = this.CheckSizeBin(dwFileLen);
            if (ret != RET_OK)
            {
                AppLog.Write(string.Format("Size Error!:{0:D}", 272));
                return ret;
            }

            return RET_OK;
        }
    
        //--------------------------------------
        // バージョン設定
        //--------------------------------------
        protected override UInt16 GetSoftwareVersion()
        {
            return NX2_VER_BIN_FLE023;
        }

        //--------------------------------------
        // ファイルサイズ設定
        //--------------------------------------
        protected override int GeFileSizeNx4()
        {
            return DSO_BIN_DAT_NX2_V23_FILE_SIZE;
        }

        //--------------------------------------
        // バージョン設定
        //--------------------------------------
        protected override unsafe int SetupVerBin(
            void* pDat                        // SETUPデータ
            )
        {
            // Same version word and byte sum as the v2.2 method. The version here is
            // NX2_VER_BIN_FLE023, so the sum at offset 6 changes with it.
            UInt16 version = this.GetSoftwareVersion();
            *(UInt16*)((byte*)pDat + 4) = version;
            *(Int16*)((byte*)pDat + 6) = (Int16)((version & 0xFF) + (version >> 8));

            return RET_OK;
        }

        //--------------------------------------
        // バイナリをチェック(Nx2系 v2.3)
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
            // Files whose version word is below NX2_VER_BIN_FLE023 skip both whole-file checks and
            // pass.
            if (this.GetSoftwareVersion() <= u16SoftVer)
            {
                ret = this.CheckVerBinAll(u16SoftVer);
                if (ret != RET_OK)
                {
                    AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 305, *(UInt16*)(pFileBuf + 4)));
                    return ret;
                }

                ret = this.CheckSizeBinAll(dwFileLen);
                if (ret != RET_OK)
                {
                    AppLog.Write(string.Format("Size Error!:{0:d}", 313));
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
            // Accepts NX2_VER_BIN_ALL023. Any other value falls to the v2.2 check and from there
            // to its base.
            if (NX2_VER_BIN_ALL023 != fileVersion)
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
            // Accepts DSO_BIN_DAT_NX2_V23_FILE_SIZE_ALL, and otherwise any length the v2.2 chain
            // accepts.
            if (DSO_BIN_DAT_NX2_V23_FILE_SIZE_ALL != len)
            {
                return base.CheckSizeBinAll(len);
            }
            return RET_OK;
        }
        #endregion
        #endregion
    }
}
