/*
 * Extends the base setup-file handling with one 40-byte block at offset 120856. The block holds a
 * mode byte and a 33-byte UTF-8 password and is guarded by a 16-bit sum stored right after it at
 * 120896. The load, save and CSV overrides each run the base version first and return its code
 * unchanged unless it is 3000, the value the int-returning methods here use for success; only then
 * do they handle the block. Version 65011 and size 120900 identify this format. CheckVerBinAll and
 * CheckSizeBinAll accept exactly those values and pass any other to the base class, so derived
 * formats lengthen a chain of accepted versions and sizes.
 */
using Lorvolin.Bus.AdminConsole.AcDocument;
using Lorvolin.Bus.AdminConsole.AcFileIO;
using System;
using System.Collections.Generic;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// DataFileNx30v20xクラス（動体検知設定有り)
    /// </summary>
    public class DataFileNx30v20x : SetupDataFileV10
    {
        #region Constructor & Destructor
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DataFileNx30v20x()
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

            //基本のLoad
            var nLoadRet = base.LoadBinNx(pDat, nFileSize, propRec);
            // Stops when the base load fails, so nothing in this block is read from a file a lower
            // level already rejected.
            if (3000 != nLoadRet) return nLoadRet;

            //Check Sum チェック
            var pActDetMon = (byte*)pDat + 120856;
            // Recomputes the sum over the 40 bytes from 120856. The password field at 120860 ends
            // 37 bytes into that range (4 + 33), so both fields this method reads are covered by
            // it.
            wsiSumCal = SETUP_SumValue(pActDetMon, 40u);
            // The stored sum is the 16-bit word right after the block (120856 + 40 = 120896),
            // still inside the 120900-byte file size.
            wsiSumFile = *(ushort*)((byte*)pDat + 120896);

            // A mismatch returns 3023 before anything is written to propRec, so a corrupt block
            // leaves the properties as the base load set them.
            if (wsiSumCal != wsiSumFile)
            {
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 73, wsiSumCal, wsiSumFile));
                return 3023;
            }

            //動体設定
            propRec.SetValue((int)E_RECE.M_REC_ACTDETMON_MODE, *pActDetMon);


            //添付ファイル設定のパスワード
            var strPwd = this.GetStringUtf8((byte*)pDat + 120860, 33);
            propRec.SetValue((int)E_RECE.M_REC_ATT_LODING_PASSWORD, strPwd);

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
            byte[] bufPPWD;
            int nMode = 0;

            //基本のSave
            var nSaveRet = base.SaveBinNx(pDat, nFileSize, propRec);
            // This method's own writes happen only after the base save reports 3000.
            if (3000 != nSaveRet) return nSaveRet;

            var utf8 = System.Text.Encoding.GetEncoding("utf-8");

            *(int*)pDat = unchecked((int)0xE77EE77E);

            //動体設定
            var pActDetMon = (byte*)pDat + 120856;
            // nMode starts at 0, so 0 is written if GetValue leaves it unchanged; the cast to
            // sbyte keeps only the low 8 bits of the value.
            propRec.GetValue((int)E_RECE.M_REC_ACTDETMON_MODE, ref nMode);
            *(sbyte*)pActDetMon = (sbyte)nMode;

            //添付ファイル設定
            string strPwd = null;
            propRec.GetValue((int)E_RECE.M_REC_ATT_LODING_PASSWORD, ref strPwd);
            bufPPWD = utf8.GetBytes(strPwd);
            var pPwd = (byte*)pDat + 120860;
            // The limit counts encoded UTF-8 bytes, not characters: at most 33 bytes are copied,
            // and bytes of the field past the encoded length keep whatever the buffer already
            // held.
            var nPwdLen = Math.Min(bufPPWD.Length, 33);
            for (var i = 0; (nPwdLen > i); ++i)
            {
                pPwd[i] = bufPPWD[i];
            }

            //Check Sum 設定
            *(ushort*)((byte*)pDat + 120896) = SETUP_SumValue(pActDetMon, 40u);

            // The block sum written just above comes after both fields are stored, because its
            // 40-byte range contains the mode byte and the password bytes.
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
            string strPwd = null;

            //基本のLoad
            var nLoadRet = base.LoadBinCsvNx(pDat, nFileSize, ref recProp, model);
            if (3000 != nLoadRet) return nLoadRet;

            // The word at offset 4 is the file version. The derived formats write the lower values
            // 65010 and 65009, so this test admits 65011 and those, while a higher word gets only
            // the base records.
            if (65011 >= *(ushort*)((byte*)pDat + 4))
            {
                //Check Sum チェック
                var pActDetMon = (byte*)pDat + 120856;
                ushort wsiSumCal = SETUP_SumValue(pActDetMon, 40u);
                ushort wsiSumFile = *(ushort*)((byte*)pDat + 120896);

                // A bad sum returns 3023, but records the base level already added to recProp stay
                // in the list.
                if (wsiSumCal != wsiSumFile)
                {
                    AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 365, wsiSumCal, wsiSumFile));
                    return 3023;
                }

                IDisposable item;
                // This RecPropertiesNx3V20x instance is used only to turn raw setting bytes into
                // their CSV text through GetString.
                var recPropIds = new RecPropertiesNx3V20x();
                recPropIds.InitFuncs(true);

                string strData = null;

                //動体設定
                if (0 != recPropIds.GetString((int)E_RECE.M_REC_ACTDETMON_MODE, *pActDetMon, ref strData))
                {
                    // A non-zero GetString result means no text was produced, and the value
                    // becomes empty rather than keeping an earlier string.
                    strData = string.Empty;
                }

                // The record carries its setting path, its text and the CSV title and item enum
                // values that place it in the output.
                var item0 = new RecStructData("sHddViewer.bMode", strData, (int)CSV_TITLE_E.E_CSV_HDDVIEWER, (int)CSV_ITEM_E.E_CSV_HDDVIEWER_ITE, (int)CSV_ITEM_E.E_CSV_HDDVIEWER_ACTDETMON_MODE, -1, -1);
                recProp.Add(item0);
                // The as-cast yields null when RecStructData does not implement IDisposable, and
                // then nothing is disposed.
                item = item0 as IDisposable;
                if (null != item) item.Dispose();


                //添付ファイル設定のパスワード
                strPwd = GetStringUtf8((byte*)pDat + 120860, 33);

                // The password goes into the CSV as read from the file, without a GetString
                // conversion.
                var item1 = new RecStructData("sHddViewer.bPassword", strPwd, (int)CSV_TITLE_E.E_CSV_HDDVIEWER, (int)CSV_ITEM_E.E_CSV_HDDVIEWER_ITE, (int)CSV_ITEM_E.E_CSV_HDDVIEWER_ATT_PASSWORD, -1, -1);
                recProp.Add(item1);
                item = item1 as IDisposable;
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
            // The version is checked before the size, so a file wrong in both is logged and
            // rejected as a version error.
            if (3000 != nRet)
            {
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 169, *(ushort*)(pFileBuf + 4)));
                return nRet;
            }

            //ファイルサイズチェック
            nRet = CheckSizeBin(dwFileLen);
            if (3000 != nRet)
            {
                AppLog.Write("Size Error!:" + 177);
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
            // This format writes 65011 at offset 4. SetupVerBin and the CSV check read it through
            // this virtual method, so a derived instance supplies its own number.
            return 65011;
        }

        /// <summary>
        /// 配列サイズを返す(NX4専用)
        /// </summary>
        /// <returns>配列サイズ</returns>
        protected override int GeFileSizeNx4()
        {
            // The block sum at 120896 ends at 120898 within this size, and the next format's added
            // block starts at exactly offset 120900.
            return 120900;
        }

        /// <summary>
        /// バージョンをバイナリに設定する(NX専用)
        /// </summary>
        /// <param name="pDat">[in](void*)書込データ構造体へのポインタ</param>
        /// <returns>int</returns>
        protected unsafe override int SetupVerBin(void* pDat)
        {
            // Offset 4 gets the version word and offset 6 the sum of its two bytes: 65011 is 253 *
            // 256 + 243, so 496 is stored.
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

            // The byte at offset 8 must be 17; any other value ends the check with 3014 before the
            // version is read.
            if (*(pFileBuf + 8) != 17)
            {
                //カメラ台数エラー
                return 3014;
            }

            //バージョンチェック
            ushort wsiSfwWord = *(ushort*)(pFileBuf + 4);
            // Version and size are checked only when the file's word is at least this format's
            // 65011; a smaller word skips both checks and the method returns 3000.
            if (this.GetSoftwareVersion() <= wsiSfwWord)
            {
                // CheckVerBinAll and CheckSizeBinAll are virtual, so on a derived instance the
                // most derived override runs first and walks down the chain.
                nRet = this.CheckVerBinAll(wsiSfwWord);
                if (3000 != nRet)
                {
                    AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 210, *(ushort*)(pFileBuf + 4)));
                    return nRet;
                }

                //ファイルサイズチェック
                nRet = this.CheckSizeBinAll(dwFileLen);
                if (3000 != nRet)
                {
                    AppLog.Write("Size Error!:" + 218);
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
            // Accepts exactly 65011; every other value is decided by the base class's check.
            if (65011 != fileVersion)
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
            // Accepts exactly 120900 bytes and otherwise defers to the base class's size check.
            if (120900 != len)
            {
                return base.CheckSizeBinAll(len);
            }
            return 3000;
        }
        #endregion [protected] BIN Valid Functions
        #endregion  Virtual Members
   }
}
