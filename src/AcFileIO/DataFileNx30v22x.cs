/*
 * Adds two settings on top of the 65011 format. The first is a byte per camera, stored every 376
 * bytes from offset 421 for 192 cameras. The second is 20 static-route entries of 16 bytes at
 * offset 120900, guarded by a 16-bit sum at 121220. Loading runs the inherited load, verifies the
 * route sum, then copies the camera bytes and route fields into propRec. Saving does the reverse,
 * then rewrites the route sum and the header sum over the first 119448 bytes. The CSV path appends
 * this level's records after the inherited ones, and version 65010 with size 121224 join the
 * accepted chain.
 */
using Lorvolin.Bus.AdminConsole.AcDocument;
using Lorvolin.Bus.AdminConsole.AcFileIO;
using System;
using System.Collections.Generic;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// DataFileNx30v22xクラス（接続先カメラ認証・静的ルート設定）
    /// </summary>
    public class DataFileNx30v22x : DataFileNx30v20x
    {
        #region Constructor & Destructor
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DataFileNx30v22x()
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
            byte[] abyIpv4;

            //基本のLoad
            var nLoadRet = base.LoadBinNx(pDat, nFileSize, propRec);
            // The inherited load, including the 65011 block and its own sum check, runs first, so
            // a file failing any lower level never reaches this code.
            if (3000 != nLoadRet) return nLoadRet;

            //Check Sum チェック
            wsiSumCal = SETUP_SumValue((byte*)pDat + 120900, 320u);
            // The route sum covers 20 entries of 16 bytes (320 bytes from 120900) and is stored
            // directly after them at 121220.
            wsiSumFile = *(ushort*)((byte*)pDat + 121220);

            // The sum is checked before any camera or route value is set, so on 3023 propRec holds
            // only what the inherited loads set.
            if (wsiSumCal != wsiSumFile)
            {
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 75, wsiSumCal, wsiSumFile));
                return 3023;
            }

            //接続先カメラ設定
            var pHttpAuth = (byte*)pDat + 421;
            // Camera i's byte sits at 421 + i * 376. The last one, i = 191, is at 72237, inside
            // the header range that SaveBinNx sums.
            for (i = 0; i < 192; i++)
            {
                propRec.SetValue((int)E_RECE.M_REC_NW_CAM_AUTH, i, pHttpAuth[i * 376]);
            }

            //静的ルート設定
            for (i = 0; i < 20; i++)
            {
                // Entry i starts at 120900 + i * 16. Byte 0 is the selection, bytes 4-7 the
                // address, 8-11 the mask and 12-15 the gateway; bytes 1-3 are not read.
                var pRoot = (byte*)pDat + 120900 + i * 16;
                propRec.SetValue((int)E_RECE.M_REC_STATIC_ROUTER_SEL, i, pRoot[0]);
                // A new array is allocated for each field, so no two SetValue calls receive the
                // same array instance.
                abyIpv4 = new byte[4];
                for (j = 0; j < 4; j++)
                {
                    abyIpv4[j] = pRoot[4 + j];
                }
                propRec.SetValue((int)E_RECE.M_REC_STATIC_ROUTER_IPADR, i, abyIpv4);
                abyIpv4 = new byte[4];
                for (j = 0; j < 4; j++)
                {
                    abyIpv4[j] = pRoot[8 + j];
                }
                propRec.SetValue((int)E_RECE.M_REC_STATIC_ROUTER_NETMASK, i, abyIpv4);
                abyIpv4 = new byte[4];
                for (j = 0; j < 4; j++)
                {
                    abyIpv4[j] = pRoot[12 + j];
                }
                propRec.SetValue((int)E_RECE.M_REC_STATIC_ROUTER_GATEWAY, i, abyIpv4);
            }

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
            byte[] abyIpv4;

            //基本のSave
            var nSaveRet = base.SaveBinNx(pDat, nFileSize, propRec);
            if (3000 != nSaveRet) return nSaveRet;

            *(int*)pDat = unchecked((int)0xE77EE77E);

            //接続先カメラ設定
            var pHttpAuth = (byte*)pDat + 421;
            // Each camera's value is narrowed to a signed byte, so only its low 8 bits reach the
            // file.
            for (i = 0; i < 192; i++)
            {
                propRec.GetValue((int)E_RECE.M_REC_NW_CAM_AUTH, i, ref nValue);
                *(sbyte*)(pHttpAuth + i * 376) = (sbyte)nValue;
            }

            //静的ルート設定
            for (i = 0; i < 20; i++)
            {
                var pRoot = (byte*)pDat + 120900 + i * 16;
                // Entries are written at the same offsets LoadBinNx reads, so a load followed by a
                // save keeps the layout.
                propRec.GetValue((int)E_RECE.M_REC_STATIC_ROUTER_SEL, i, ref nValue);
                *(sbyte*)pRoot = (sbyte)nValue;
                // A fresh 4-byte array is passed by ref for each field, and its first four bytes
                // are then copied into the entry.
                abyIpv4 = new byte[4];
                propRec.GetValue((int)E_RECE.M_REC_STATIC_ROUTER_IPADR, i, ref abyIpv4);
                for (j = 0; j < 4; j++)
                {
                    pRoot[4 + j] = abyIpv4[j];
                }
                abyIpv4 = new byte[4];
                propRec.GetValue((int)E_RECE.M_REC_STATIC_ROUTER_NETMASK, i, ref abyIpv4);
                for (j = 0; j < 4; j++)
                {
                    pRoot[8 + j] = abyIpv4[j];
                }
                abyIpv4 = new byte[4];
                propRec.GetValue((int)E_RECE.M_REC_STATIC_ROUTER_GATEWAY, i, ref abyIpv4);
                for (j = 0; j < 4; j++)
                {
                    pRoot[12 + j] = abyIpv4[j];
                }
            }

            //Check Sum 設定
            *(ushort*)((byte*)pDat + 121220) = SETUP_SumValue((byte*)pDat + 120900, 320u);

            //Header Check Sum 設定
            *(ushort*)((byte*)pDat + 119448) = SETUP_SumValue((byte*)pDat, 119448u);

            // Both sums above are written last because they cover bytes written earlier. The route
            // sum covers the 20 entries, and the header sum over the first 119448 bytes covers the
            // camera bytes (up to 72237) and the fixed value at offset 0.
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
            string strData = null;
            int i;
            int j;

            //基本のLoad
            var nLoadRet = base.LoadBinCsvNx(pDat, nFileSize, ref recProp, model);
            if (3000 != nLoadRet) return nLoadRet;

            // Records for this level are added only for version words of 65010 or lower, which
            // include the 65009 written by the derived format. A 65011 file gets only the
            // inherited records.
            if (65010 >= *(ushort*)((byte*)pDat + 4))
            {
                IDisposable item;
                // recPropIds serves only to convert raw setting bytes into CSV text through
                // GetString.
                var recPropIds = new RecPropertiesNx3V22x();
                recPropIds.InitFuncs(true);
                strData = null;

                //Check Sum チェック
                ushort wsiSumCal = SETUP_SumValue((byte*)pDat + 120900, 320u);
                ushort wsiSumFile = *(ushort*)((byte*)pDat + 121220);

                // A bad route sum returns 3023, but the inherited records already in recProp stay
                // there.
                if (wsiSumCal != wsiSumFile)
                {
                    AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 459, wsiSumCal, wsiSumFile));
                    return 3023;
                }

                //接続先カメラ設定
                var pHttpAuth = (byte*)pDat + 421;
                for (i = 0; i < 192; i++)
                {
                    if (0 != recPropIds.GetString((int)E_RECE.M_REC_NW_CAM_AUTH, pHttpAuth[i * 376], ref strData))
                    {
                        // A non-zero GetString result empties strData, so text from the previous
                        // camera is never reused.
                        strData = string.Empty;
                    }

                    // The camera index i appears both in the path and among the ids, giving one
                    // record per camera, 192 in all.
                    var item0 = new RecStructData("sNW_Cam.sNWCamSet["+ i +"].bHttpAuth"
                                                                            , strData
                                                                            , (int)CSV_TITLE_E.E_CSV_NW_CAM
                                                                            , (int)CSV_ITEM_E.E_CSV_NW_CAM_NWCAMSET
                                                                            , (int)CSV_ITEM_E.E_CSV_NW_CAM_HTTP_AUTH
                                                                            , -1
                                                                            , i
                                                                            , -1
                                                                            , 1);
                    recProp.Add(item0);                                                                                                                       //ﾈｯﾄﾜｰｸ設定→接続先カメラ
                    item = item0 as IDisposable;
                    if (null != item) item.Dispose();
                }

                //静的ルート設定
                for (i = 0; i < 20; i++)
                {
                    var pRoot = (byte*)pDat + 120900 + i * 16;
                    // The selection byte goes through GetString like the camera byte, while the
                    // three address fields below are written as plain dotted numbers.
                    if (0 != recPropIds.GetString((int)E_RECE.M_REC_STATIC_ROUTER_SEL, pRoot[0], ref strData))
                    {
                        strData = string.Empty;
                    }

                    var item1 = new RecStructData("sStaticRoot.sRoot["+ i +"].bRootOnOff"
                                                                            , strData
                                                                            , (int)CSV_TITLE_E.E_CSV_STATIC_ROOT
                                                                            , (int)CSV_ITEM_E.E_CSV_STATIC_ROOT_ROOT
                                                                            , -1
                                                                            , -1
                                                                            , -1);
                    recProp.Add(item1);
                    item = item1 as IDisposable;
                    if (null != item) item.Dispose();

                    // Each address is rebuilt as dotted decimal, with a dot only after the first
                    // three bytes: bytes 192, 168, 0, 1 give 192.168.0.1.
                    strData = string.Empty;
                    for (j = 0; j < 4; j++)
                    {
                        int tmp = pRoot[4 + j];
                        strData += tmp.ToString();
                        if (3 > j)
                        {
                            strData += ".";
                        }
                    }

                    //静的IPv4アドレス
                    var item2 = new RecStructData("sStaticRoot.sRoot["+ i +"].bIpAdr"
                                                                            , strData
                                                                            , (int)CSV_TITLE_E.E_CSV_STATIC_ROOT
                                                                            , (int)CSV_ITEM_E.E_CSV_STATIC_ROOT_ROOT
                                                                            , (int)CSV_ITEM_E.E_CSV_STATIC_ROOT_IPADR
                                                                            , -1
                                                                            , -1);
                    recProp.Add(item2);
                    item = item2 as IDisposable;
                    if (null != item) item.Dispose();


                    // strData is reset before each address, so digits from the previous field are
                    // not carried over.
                    strData = string.Empty;
                    for (j = 0; j < 4; j++)
                    {
                        int tmp = pRoot[8 + j];
                        strData += tmp.ToString();
                        if (3 > j)
                        {
                            strData += ".";
                        }
                    }

                    //サブネットマスク
                    var item3 = new RecStructData("sStaticRoot.sRoot["+ i +"].bNetMask"
                                                                            , strData
                                                                            , (int)CSV_TITLE_E.E_CSV_STATIC_ROOT
                                                                            , (int)CSV_ITEM_E.E_CSV_STATIC_ROOT_ROOT
                                                                            , (int)CSV_ITEM_E.E_CSV_STATIC_ROOT_NETMASK
                                                                            , -1
                                                                            , -1);
                    recProp.Add(item3);
                    item = item3 as IDisposable;
                    if (null != item) item.Dispose();

                    strData = string.Empty;
                    for (j = 0; j < 4; j++)
                    {
                        int tmp = pRoot[12 + j];
                        strData += tmp.ToString();
                        if (3 > j)
                        {
                            strData += ".";
                        }
                    }

                    //デフォルトゲートウェイ
                    var item4 = new RecStructData("sStaticRoot.sRoot["+ i +"].bGateWay"
                                                                            , strData
                                                                            , (int)CSV_TITLE_E.E_CSV_STATIC_ROOT
                                                                            , (int)CSV_ITEM_E.E_CSV_STATIC_ROOT_ROOT
                                                                            , (int)CSV_ITEM_E.E_CSV_STATIC_ROOT_GATEWAY
                                                                            , -1
                                                                            , -1);
                    // Each route adds four records, so the 20 entries add 80 records after the 192
                    // camera records.
                    recProp.Add(item4);
                    item = item4 as IDisposable;
                    if (null != item) item.Dispose();
                }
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
            // Version first, then size, as in the parent format; each failure is logged and its
            // code returned unchanged.
            if (3000 != nRet)
            {
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 255, *(ushort*)(pFileBuf + 4)));
                return nRet;
            }

            //ファイルサイズチェック
            nRet = CheckSizeBin(dwFileLen);
            if (3000 != nRet)
            {
                AppLog.Write("Size Error!:" + 263);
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
            // 65010 is one below the parent's 65011; SetupVerBin writes it and the CSV check
            // compares against it.
            return 65010;
        }

        /// <summary>
        /// 配列サイズを返す(NX4専用)
        /// </summary>
        /// <returns>配列サイズ</returns>
        protected override int GeFileSizeNx4()
        {
            // 121224 is 120900 + 320 route bytes + the 2-byte sum at 121220 + 2 more bytes, and
            // the next format's block starts here.
            return 121224;
        }

        /// <summary>
        /// バージョンをバイナリに設定する(NX専用)
        /// </summary>
        /// <param name="pDat">[in](void*)書込データ構造体へのポインタ</param>
        /// <returns>int</returns>
        protected unsafe override int SetupVerBin(void* pDat)
        {
            // Offset 6 gets the sum of the version's two bytes: 65010 is 253 * 256 + 242, so 495
            // is stored.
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

            // Same test of the byte at offset 8 against 17 as the parent format, returning 3014
            // otherwise.
            if (*(pFileBuf + 8) != 17)
            {
                //カメラ台数エラー
                return 3014;
            }

            //バージョンチェック
            ushort wsiSfwWord = *(ushort*)(pFileBuf + 4);
            // The checks run only for words of 65010 or more. A 65011 file is checked and accepted
            // through the parent's CheckVerBinAll, while 65009 or lower skips both checks and
            // returns 3000.
            if (this.GetSoftwareVersion() <= wsiSfwWord)
            {
                nRet = this.CheckVerBinAll(wsiSfwWord);
                if (3000 != nRet)
                {
                    AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 296, *(ushort*)(pFileBuf + 4)));
                    return nRet;
                }

                //ファイルサイズチェック
                nRet = this.CheckSizeBinAll(dwFileLen);
                if (3000 != nRet)
                {
                    AppLog.Write("Size Error!:" + 304);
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
            // Only 65010 is accepted here. For 65011 the parent override returns 3000, and other
            // values go further down the chain.
            if (65010 != fileVersion)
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
            // Only 121224 is accepted here. The parent override then accepts 120900, and other
            // sizes go further down the chain.
            if (121224 != len)
            {
                return base.CheckSizeBinAll(len);
            }
            return 3000;
        }
        #endregion [protected] BIN Valid Functions
        #endregion  Virtual Members
    }
}
