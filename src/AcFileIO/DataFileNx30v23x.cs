/*
 * Adds user camera permissions to the 65010 format. The main part is a 4096-byte table at offset
 * 121224 of 32 x 32 four-byte entries, guarded by a 16-bit sum at 125320. There is also one byte
 * per user every 76 bytes from 114791, plus one byte at 114715. Loading checks the table sum and
 * turns the first two bytes of each entry into one code, 0, 1 or 2, in propRec. Saving maps the
 * code back to two bytes and rewrites the table and header sums. The CSV path emits the two raw
 * bytes as separate records, and version 65009 with size 125324 join the accepted chain.
 */
using Lorvolin.Bus.AdminConsole.AcDocument;
using Lorvolin.Bus.AdminConsole.AcFileIO;
using System;
using System.Collections.Generic;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// DataFileNx30v23xクラス（ユーザ別カメラ表示・操作権限設定）
    /// </summary>
    public class DataFileNx30v23x : DataFileNx30v22x
    {
        #region Constructor & Destructor
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DataFileNx30v23x()
        { }
        #endregion

        #region  Virtual Members
        #region [protected] BIN Load Functions
        /// <summary>
        /// BINファイルの情報をxXmlPropertyに記録する仮想関数(NX専用)
        /// </summary>
        /// <param name="pDat">[in](void*)</param>
        /// <param name="nFileSize">[in](int)ファイルサイズ</param>
        /// <param name="propRec">[in]RecProperties型</param>
        /// <returns>int</returns>
        protected unsafe override int LoadBinNx(void* pDat, int nFileSize, RecProperties propRec)
        {
            ushort wsiSumCal;                                                   //Check Sum 計算値
            ushort wsiSumFile;                                                  //Check Sum ファイル値
            int i, j;

            //基本のLoad
            var nLoadRet = base.LoadBinNx(pDat, nFileSize, propRec);
            if (3000 != nLoadRet) return nLoadRet;

            //Check Sum チェック
            var pCamPartition = (byte*)pDat + 121224;
            // The table is 32 * 32 entries of 4 bytes, 4096 bytes from 121224, with its sum stored
            // directly after it at 125320.
            wsiSumCal = SETUP_SumValue(pCamPartition, 4096u);
            wsiSumFile = *(ushort*)((byte*)pDat + 125320);

            // The sum is verified before any value is set, so on 3023 propRec holds only what the
            // inherited loads set.
            if (wsiSumCal != wsiSumFile)
            {
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 74, wsiSumCal, wsiSumFile));
                return 3023;
            }

            //ユーザ初期選択画面
            var pAddUsr = (byte*)pDat + 114791;
            // User i's byte is at 114791 + i * 76. User 31 is at 117147, inside the header range
            // summed on save.
            for (i = 0; i < 32; i++)
            {
                propRec.SetValue((int)E_RECE.M_REC_DISP_INIT_PAGE_USR, i, pAddUsr[i * 76]);
            }

            //カメラ操作権限＆映像表示一括設定
            for (j = 0; j < 32; j++)
            {
                for (i = 0; i < 32; i++)
                {
                    // Entry (j, i) is at (j * 32 + i) * 4 from the table start: j = 2, i = 5 gives
                    // 276, offset 121500. The CSV path walks the same order with j as the sUsr
                    // index.
                    var pCam = pCamPartition + (j * 32 + i) * 4;
                    // Code 0 needs both bytes equal to 1. Code 1 means byte 0 is 1 and byte 1 is
                    // anything else, and code 2 means byte 0 is not 1; bytes 2 and 3 are not read.
                    if (1 == pCam[0])
                    {
                        if (1 == pCam[1])
                        {
                            propRec.SetValue((int)E_RECE.M_REC_DISP_CTRL_AUTHORITY, j, i, 0);
                        }
                        else
                        {
                            propRec.SetValue((int)E_RECE.M_REC_DISP_CTRL_AUTHORITY, j, i, 1);
                        }
                    }
                    else
                    {
                        propRec.SetValue((int)E_RECE.M_REC_DISP_CTRL_AUTHORITY, j, i, 2);
                    }
                }
            }
            // The single byte at 114715 is stored under index 0 of its property.
            propRec.SetValue((int)E_RECE.M_REC_CAMPARAM_SETMODE_ADMIN, 0, *((byte*)pDat + 114715));

            return 3000;
        }

        #endregion [protected] BIN Load Functions

        #region [protected] BIN Save Functions
        /// <summary>
        /// xXmlPropertyの情報をBINファイルに記録する仮想関数(NX専用)
        /// </summary>
        /// <param name="pDat">[in](void*)</param>
        /// <param name="nFileSize">[in](int)ファイルサイズ</param>
        /// <param name="propRec">[in]RecProperties型</param>
        /// <returns>int</returns>
        protected unsafe override int SaveBinNx(void* pDat, int nFileSize, RecProperties propRec)
        {
            int i, j;
            int nValue = 0;

            //基本のSave
            var nSaveRet = base.SaveBinNx(pDat, nFileSize, propRec);
            if (3000 != nSaveRet) return nSaveRet;

            *(int*)pDat = unchecked((int)0xE77EE77E);

            //ユーザ初期選択画面
            var pAddUsr = (byte*)pDat + 114791;
            for (i = 0; i < 32; i++)
            {
                // Each user's value is narrowed to a signed byte at that user's 76-byte stride.
                propRec.GetValue((int)E_RECE.M_REC_DISP_INIT_PAGE_USR, i, ref nValue);
                *(sbyte*)(pAddUsr + i * 76) = (sbyte)nValue;
            }

            //カメラ操作権限＆映像表示一括設定
            var pCamPartition = (byte*)pDat + 121224;
            for (j = 0; j < 32; j++)
            {
                for (i = 0; i < 32; i++)
                {
                    var pCam = pCamPartition + (j * 32 + i) * 4;
                    propRec.GetValue((int)E_RECE.M_REC_DISP_CTRL_AUTHORITY, j, i, ref nValue);
                    // Code 0 writes 1,1, code 1 writes 1,0 and any other code writes 0,0, so a
                    // loaded entry of 1,2 is saved back as 1,0. Bytes 2 and 3 of each entry are
                    // left as they are.
                    if (0 == nValue)
                    {
                        pCam[0] = 1;
                        pCam[1] = 1;
                    }
                    else if (1 == nValue)
                    {
                        pCam[0] = 1;
                        pCam[1] = 0;
                    }
                    else
                    {
                        pCam[0] = 0;
                        pCam[1] = 0;
                    }
                }
            }
            // The index-0 value goes back to the byte at 114715 that LoadBinNx reads.
            propRec.GetValue((int)E_RECE.M_REC_CAMPARAM_SETMODE_ADMIN, 0, ref nValue);
            *(sbyte*)((byte*)pDat + 114715) = (sbyte)nValue;

            //Check Sum 設定
            *(ushort*)((byte*)pDat + 125320) = SETUP_SumValue(pCamPartition, 4096u);

            //Header Check Sum 設定
            *(ushort*)((byte*)pDat + 119448) = SETUP_SumValue((byte*)pDat, 119448u);

            // The table sum and then the header sum are written last. The header sum over the
            // first 119448 bytes covers the user bytes and the byte at 114715, so it is redone
            // after those writes even though the inherited save already wrote it.
            return 3000;
        }
        #endregion [protected] BIN Save Functions

        #region [protected] CSV  Load Functions
        /// <summary>
        /// BINファイルの情報をCSV用レコードに記録する仮想関数(NX専用)
        /// </summary>
        /// <param name="pDat">[in](void*)</param>
        /// <param name="nFileSize">[in](int)ファイルサイズ</param>
        /// <param name="recProp">[in](List&lt;RecStructData&gt;)</param>
        /// <param name="model">[in](string)機種</param>
        /// <returns>int</returns>
        protected unsafe override int LoadBinCsvNx(void* pDat, int nFileSize, ref List<RecStructData> recProp, string model)
        {
            int i;
            string strData = null;

            //基本のLoad
            var nLoadRet = base.LoadBinCsvNx(pDat, nFileSize, ref recProp, model);
            if (3000 != nLoadRet) return nLoadRet;

            // Records for this level are added only for version words of 65009 or lower; 65010 and
            // 65011 files get only the inherited records.
            if (65009 >= *(ushort*)((byte*)pDat + 4))
            {
                IDisposable item;
                // recPropIds serves only to convert raw bytes into CSV text through GetString.
                var recPropIds = new RecPropertiesNx3V23x();
                recPropIds.InitFuncs(true);
                strData = null;

                //Check Sum チェック
                var pCamPartition = (byte*)pDat + 121224;
                ushort wsiSumCal = SETUP_SumValue(pCamPartition, 4096u);
                ushort wsiSumFile = *(ushort*)((byte*)pDat + 125320);

                // A bad table sum returns 3023 after the inherited levels have already added their
                // records.
                if (wsiSumCal != wsiSumFile)
                {
                    AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 468, wsiSumCal, wsiSumFile));
                    return 3023;
                }

                //ユーザ初期選択画面
                var pAddUsr = (byte*)pDat + 114791;
                for (i = 0; i < 32; i++)
                {
                    if (0 != recPropIds.GetString((int)E_RECE.M_REC_DISP_INIT_PAGE_USR, pAddUsr[i * 76], ref strData))
                    {
                        // A failed conversion leaves an empty value instead of the previous user's
                        // text.
                        strData = string.Empty;
                    }

                    // One record per user, 32 in all, with the user index both in the path and
                    // among the ids.
                    var item0 = new RecStructData("pBinDat->sUserSetup.sAddUsr["+ i +"].bCamParMode"
                                                                            , strData
                                                                            , (int)CSV_TITLE_E.E_CSV_USER_SETUP
                                                                            , (int)CSV_ITEM_E.E_CSV_USER_SETUP_ADDUSR
                                                                            , (int)CSV_ITEM_E.E_CSV_USER_SETUP_CAM_PARTITION
                                                                            , -1
                                                                            , i
                                                                            , -1
                                                                            , 1);
                    recProp.Add(item0);
                    item = item0 as IDisposable;
                    if (null != item) item.Dispose();
                }

                //カメラ操作権限＆映像表示
                int nDisp;
                // pCam walks the table in file order and moves 4 bytes per camera, so the two
                // loops cover all 4096 bytes.
                byte* pCam = pCamPartition;
                for (int nUsr = 0; nUsr < 32; ++nUsr)
                {
                    for (int nCam = 0; nCam < 32; ++nCam)
                    {
                        // 映像表示
                        nDisp = (*pCam);
                        // Byte 0 is written as its decimal number, not through GetString and not
                        // as the 0/1/2 code LoadBinNx builds.
                        strData = nDisp.ToString();
                        var item2 = new RecStructData("pBinDat->sCamPartition.sUsr[" + nUsr + "].sCam[" + nCam + "].bDisp"
                                                                                        , strData
                                                                                        , (int)CSV_ITEM_E.E_CSV_USER_SETUP_CAM_PARTITION
                                                                                        , (int)CSV_ITEM_E.E_CSV_USER_SETUP_VIEWMON_CAM_PART
                                                                                        , (int)CSV_ITEM_E.E_CSV_USER_SETUP_CAM_DISP
                                                                                        , -1
                                                                                        , nUsr
                                                                                        , nCam
                                                                                        , 1
                                                                                        , 1
                                                                                        );
                        recProp.Add(item2);
                        item = item2 as IDisposable;
                        if (null != item) item.Dispose();

                        // カメラ操作権限
                        nDisp = (*(pCam + 1));
                        // Byte 1 follows the same rule, so each user-camera pair adds two records,
                        // 2048 for the whole table.
                        strData = nDisp.ToString();
                        var item3 = new RecStructData("pBinDat->sCamPartition.sUsr[" + nUsr + "].sCam[" + nCam + "].bCtrl"
                                                                                        , strData
                                                                                        , (int)CSV_ITEM_E.E_CSV_USER_SETUP_CAM_PARTITION
                                                                                        , (int)CSV_ITEM_E.E_CSV_USER_SETUP_VIEWMON_CAM_PART
                                                                                        , (int)CSV_ITEM_E.E_CSV_USER_SETUP_CAM_CTRL
                                                                                        , -1
                                                                                        , nUsr
                                                                                        , nCam
                                                                                        , 1
                                                                                        , 1
                                                                                        );
                        recProp.Add(item3);
                        item = item3 as IDisposable;
                        if (null != item) item.Dispose();

                        pCam += 4;
                    }
                }

                //カメラパラメータ設定(管理者)
                if (0 != recPropIds.GetString((int)E_RECE.M_REC_CAMPARAM_SETMODE_ADMIN, *((byte*)pDat + 114715), ref strData))
                {
                    strData = string.Empty;
                }

                // The byte at 114715 goes through GetString and becomes the single admin record
                // with index 0.
                var item4 = new RecStructData("pBinDat->sUserSetup.sAddAdmin[0].bCamParMode"
                                                                        , strData
                                                                        , (int)CSV_TITLE_E.E_CSV_USER_SETUP
                                                                        , (int)CSV_ITEM_E.E_CSV_USER_SETUP_ADDADM
                                                                        , (int)CSV_ITEM_E.E_CSV_USER_SETUP_CAM_PARTITION
                                                                        , -1
                                                                        , 0
                                                                        , -1
                                                                        , 1);
                recProp.Add(item4);                                                                                                                                     //ﾕｰｻﾞ設定→管理者設定→管理者補助設定
                item = item4 as IDisposable;
                if (null != item) item.Dispose();

            }
            return 3000;
        }
        #endregion [protected] CSV  Load Functions

        #region [protected] BIN Valid Functions
        /// <summary>
        /// BIN設定ファイルの有効性チェックを行う関数(NX専用)
        /// </summary>
        /// <param name="pFileBuf">[in](byte*)ファイルバッファ</param>
        /// <param name="dwFileLen">[in](int)ファイルサイズ</param>
        /// <returns>int</returns>
        protected unsafe override int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
        {
            int nRet;

            //バージョンチェック
            nRet = CheckVerBin(*(ushort*)(pFileBuf + 4));
            // Version first, then size; each failure is logged and its code returned unchanged.
            if (3000 != nRet)
            {
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 264, *(ushort*)(pFileBuf + 4)));
                return nRet;
            }

            //ファイルサイズチェック
            nRet = CheckSizeBin(dwFileLen);
            if (3000 != nRet)
            {
                AppLog.Write("Size Error!:" + 272);
                return nRet;
            }

            return 3000;
        }

        /// <summary>
        /// バージョンを返す関数(NX専用)
        /// </summary>
        /// <returns>ushort</returns>
        protected override ushort GetSoftwareVersion()
        {
            // 65009 is one below the parent's 65010 and is the word SetupVerBin writes.
            return 65009;
        }

        /// <summary>
        /// 配列サイズを返す(NX4専用)
        /// </summary>
        /// <returns>配列サイズ</returns>
        protected override int GeFileSizeNx4()
        {
            // 125324 is 121224 + 4096 table bytes + the 2-byte sum at 125320 + 2 more bytes.
            return 125324;
        }

        /// <summary>
        /// バージョンをバイナリに設定する(NX専用)
        /// </summary>
        /// <param name="pDat">[in](void*)書込データ構造体へのポインタ</param>
        /// <returns>int</returns>
        protected unsafe override int SetupVerBin(void* pDat)
        {
            // 65009 is 253 * 256 + 241, so offset 6 gets 494.
            var usVersion = this.GetSoftwareVersion();
            *(ushort*)((byte*)pDat + 4) = usVersion;
            *(short*)((byte*)pDat + 6) = (short)((usVersion & 0xFF) + (usVersion >> 8));

            return 3000;
        }

        /// <summary>
        /// CSV設定ファイルの有効性チェックを行う関数(NX専用)
        /// </summary>
        /// <param name="pFileBuf">[in](byte*)ファイルバッファ</param>
        /// <param name="dwFileLen">[in](int)ファイルサイズ</param>
        /// <returns>int</returns>
        protected unsafe override int ValidSetupFileBinCsv(byte* pFileBuf, int dwFileLen)
        {
            int nRet;

            // Same test of the byte at offset 8 against 17, returning 3014 otherwise.
            if (*(pFileBuf + 8) != 17)
            {
                //カメラ台数エラー
                return 3014;
            }

            //バージョンチェック
            ushort wsiSfwWord = *(ushort*)(pFileBuf + 4);
            // Version and size are checked for any word of 65009 or more, so 65010 and 65011 files
            // also go through the chain; a lower word skips both checks.
            if (this.GetSoftwareVersion() <= wsiSfwWord)
            {
                nRet = this.CheckVerBinAll(wsiSfwWord);
                if (3000 != nRet)
                {
                    AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 305, *(ushort*)(pFileBuf + 4)));
                    return nRet;
                }

                //ファイルサイズチェック
                nRet = this.CheckSizeBinAll(dwFileLen);
                if (3000 != nRet)
                {
                    AppLog.Write("Size Error!:" + 313);
                    return nRet;
                }
            }

            return 3000;
        }

        /// <summary>
        /// バージョンチェック(NX専用)
        /// </summary>
        /// <param name="fileVersion">[in](ushort)バージョン</param>
        /// <returns>int</returns>
        protected override int CheckVerBinAll(ushort fileVersion)
        {
            // Accepts 65009 here; the parent overrides then accept 65010 and 65011 in turn.
            if (65009 != fileVersion)
            {
                return base.CheckVerBinAll(fileVersion);
            }
            return 3000;
        }

        /// <summary>
        /// サイズチェック(NX専用)
        /// </summary>
        /// <param name="len">[in](int)サイズ</param>
        /// <returns>int</returns>
        protected override int CheckSizeBinAll(int len)
        {
            // Accepts 125324 here; 121224 and 120900 are accepted further down the chain.
            if (125324 != len)
            {
                return base.CheckSizeBinAll(len);
            }
            return 3000;
        }
        #endregion [protected] BIN Valid Functions
        #endregion  Virtual Members
    }
}
