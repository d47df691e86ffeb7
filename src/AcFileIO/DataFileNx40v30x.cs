/*
 * Adds the v30x layer on top of DataFileNx40v24x. It handles an SNMPV3_ENABLE byte at 320312,
 * inside an 8-byte block whose checksum is at 320320, plus one byte per list entry laid out from
 * POS_EV_SURV_SNMPV3_USRLIST_START. LoadBinNx verifies the block, then stores the enable byte and
 * the list bytes into RecProperties. SaveBinNx writes them back and recomputes the block sum and
 * the sum at 301912. LoadBinCsvNx emits a row only for the enable byte, and the version, size and
 * header overrides follow the parent's pattern with this layer's constants.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    public class DataFileNx40v30x : DataFileNx40v24x
    {
        public DataFileNx40v30x()
        {
            // Nothing to do.
        }
        /// <summary>
        /// バイナリファイルデータを展開
        /// </summary>
        /// <param name="pDat">ファイルデータ領域ポインタ</param>
        /// <param name="nFileSize">ファイルサイズ</param>
        /// <param name="propRec">レコーダデータ</param>
        /// <returns>データ取得結果</returns>
        protected override unsafe int LoadBinNx(void* pDat, int nFileSize, RecProperties propRec)
        {
            // Older layers, down to the v23x camera block, load first. Any of their error codes is
            // returned before this layer reads anything.
            int result = base.LoadBinNx(pDat, nFileSize, propRec);
            if (result != AcConst.NO_ERR) return result;


            ushort readCheckSum;
            ushort bgCheckSum;
            int workPos;

            readCheckSum = *(ushort*)((byte*)pDat + 320320);
            // The 8 bytes from 320312 to 320319 are summed and compared with the word at 320320,
            // directly after them. A mismatch stops the load.
            bgCheckSum = SETUP_SumValue((byte*)pDat + 320312, 8);
            if (bgCheckSum != readCheckSum)
            {
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 76, bgCheckSum, readCheckSum));
                return AcConst.RC_ERR_CHECKSUMERR;
            }
            *((ushort*)((byte*)pDat + 301912)) = SETUP_SumValue((byte*)pDat, SETUP_Off_psnESMOUT);

            // The enable flag is the first byte of the checksummed block.
            propRec.SetValue(RecPropertiesNx4V30x.SNMPV3_ENABLE
                  , *((byte*)pDat + 320312));
            workPos = 0;
            // Entry i is read from POS_EV_SURV_SNMPV3_USRLIST_START + i × EV_SURV_USRLIST_SIZE, so
            // entry 2 sits two strides past the start. Only the first byte of each entry is used.
            for (int i = 0; i < RecPropertiesNx4V30x.EV_SURV_SNMPV3_USRLIST_COUNT; i++)
            {
                workPos = RecPropertiesNx4V30x.POS_EV_SURV_SNMPV3_USRLIST_START + (i * RecPropertiesNx4V30x.EV_SURV_USRLIST_SIZE);
                propRec.SetValue(RecPropertiesNx4V30x.SECT_EV_SURV_SNMPV3_LIST, i
                       , *((byte*)pDat + workPos));
            }
            return (int)AcConst.RC_ERR.NO_ERR;
        }
        /// <summary>
        /// バイナリファイル領域に設定
        /// </summary>
        /// <param name="pDat">ファイルデータ領域ポインタ</param>
        /// <param name="nFileSize">ファイルサイズ</param>
        /// <param name="propRec">レコーダデータ</param>
        /// <returns>データ取得結果</returns>
        protected override unsafe int SaveBinNx(void* pDat, int nFileSize, RecProperties propRec)
        {
            // Base layers write first, so the sum at 301912 below is computed after every layer's
            // bytes are in place.
            int result = base.SaveBinNx(pDat, nFileSize, propRec);
            if (result != AcConst.NO_ERR) return result;

            var encoder = Encoding.GetEncoding("utf-8");

            // wData is reused for every GetValue, and wPos for each list offset. Only the low byte
            // of wData is stored.
            int wData = 0;
            int wPos = 0;

            *((Int32*)pDat) = AcConst.LIC_ID;

            propRec.GetValue(RecPropertiesNx4V30x.SNMPV3_ENABLE, ref wData);
            *((sbyte*)pDat + 320312) = (sbyte)wData;
            wPos = 0;
            // Uses the same offsets as the load loop, so entry i goes back to the byte it was read
            // from.
            for (int i = 0; i < RecPropertiesNx4V30x.EV_SURV_SNMPV3_USRLIST_COUNT; i++)
            {
                wPos = RecPropertiesNx4V30x.POS_EV_SURV_SNMPV3_USRLIST_START + (i * RecPropertiesNx4V30x.EV_SURV_USRLIST_SIZE);
                propRec.GetValue(RecPropertiesNx4V30x.SECT_EV_SURV_SNMPV3_LIST, i, ref wData);
                *((sbyte*)pDat + wPos) = (sbyte)wData;
            }
            // チェックサム値作成
            *((ushort*)((byte*)pDat + 320320)) = SETUP_SumValue((byte*)pDat + 320312, 8);
            *((ushort*)((byte*)pDat + 301912)) = SETUP_SumValue((byte*)pDat, SETUP_Off_psnESMOUT);


            return (int)AcConst.RC_ERR.NO_ERR;
        }

        /// <summary>
        /// Appends one row, for the enable flag, after the base layers' rows. The list entries get
        /// no CSV rows.
        /// </summary>
        protected override unsafe int LoadBinCsvNx(void* pDat, int nFileSize, ref List<RecStructData> recProp, string model)
        {
            int result = base.LoadBinCsvNx(pDat, nFileSize, ref recProp, model);
            if (result != AcConst.NO_ERR) return result;

            RecPropertiesNx4V30x recData;
            string workString = null;

            // Files newer than this layer's SOFT_VERSION get no row, and NO_ERR is returned.
            if (*((UInt16*)((byte*)pDat + 4)) <= AcDefNx40V30x.SOFT_VERSION)
            {
                recData = new RecPropertiesNx4V30x();
                recData.InitFuncs(true);     // 機能初期化
                workString = null;

                ushort readCheckSum;
                ushort bgCheckSum;

                // This is the same block check as in LoadBinNx. Rows from the base layers remain
                // in recProp if it fails.
                readCheckSum = *(ushort*)((byte*)pDat + 320320);
                bgCheckSum = SETUP_SumValue((byte*)pDat + 320312, 8);
                if (bgCheckSum != readCheckSum)
                {
                    AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 399, bgCheckSum, readCheckSum));
                    return AcConst.RC_ERR_CHECKSUMERR;
                }
                // A nonzero GetString result leaves the row's value empty instead of dropping the
                // row.
                if (recData.GetString(RecPropertiesNx4V30x.SNMPV3_ENABLE
                                        , *((byte*)pDat + 320312), ref workString) != 0)
                {
                    workString = string.Empty;
                }
                // The row's category is the literal 6030002 rather than a named AcCsvTag constant,
                // and all three index arguments are -1.
                RecStructData recStru = new RecStructData(string.Format("{0}", "sNwCamComExt.bSt2Disable")
                    , workString
                    , AcCsvTag.ITEM_ADMIN_CONSOLE_SETUP_NET_CAMERA_COMMON_SETTING_SNMPV3_ENABLE
                    , 6030002, AcCsvTag.SHEET_NET_CAMERA_COM_SNMPV3_ENABLE, -1, -1, -1);
                recProp.Add(recStru);
            }
            return (int)AcConst.RC_ERR.NO_ERR;
        }
        /// <summary>
        /// バイナリファイル サイズ、バージョンチェック
        /// </summary>
        /// <param name="pFileBuf">レコーダ設定データバイナリ</param>
        /// <param name="dwFileLen">レコーダ設定データバイナリ長</param>
        /// <returns>取得結果(valid, invalid)</returns>
        protected override unsafe int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
        {
            // Checks the version first, then the length; the logged markers are the only
            // difference from the parent override.
            int result = 0;

            result = CheckVerBin(*((UInt16*)(pFileBuf + 4)));
            if (AcConst.RC_ERR.NO_ERR != (AcConst.RC_ERR)result)
            {
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 208, *((UInt16*)(pFileBuf + 4))));
                return result;
            }


            result = CheckSizeBin(dwFileLen);
            if (AcConst.RC_ERR.NO_ERR != (AcConst.RC_ERR)result)
            {
                AppLog.Write("Size Error!:" + 216.ToString());
                return result;
            }

            return (int)AcConst.RC_ERR.NO_ERR;
        }
        /// <summary>
        /// ソフトウェアバージョンを取得
        /// </summary>
        /// <returns>ソフトウェアバージョン</returns>
        protected override UInt16 GetSoftwareVersion()
        {
            // Used as both the header version written by SetupVerBin and the threshold for the CSV
            // checks.
            return AcDefNx40V30x.SOFT_VERSION; //Ver.3.00x
        }
        /// <summary>
        /// ファイルサイズを取得
        /// </summary>
        /// <returns>ソフトウェアバージョンのファイルサイズ</returns>
        protected override int GeFileSizeNx4()
        {
            return AcDefNx40V30x.SETUP_FILESIZE;
        }
        /// <summary>
        /// ソフトウェアバージョンを設定
        /// </summary>
        /// <param name="pDat">レコーダ設定データバイナリ</param>
        protected override unsafe int SetupVerBin(void* pDat)
        {
            // Writes the version at offset 4 and the sum of its low and high bytes at offset 6.
            ushort ver = GetSoftwareVersion();
            *((UInt16*)((byte*)pDat + 4)) = ver;
            *((short*)((byte*)pDat + 6)) = (short)((ver & 0xFF) + (ver >> 8));


            return (int)AcConst.RC_ERR.NO_ERR;
        }

        /// <summary>
        /// CSVファイル サイズ、バージョンチェック
        /// </summary>
        /// <param name="pFileBuf">レコーダ設定データバイナリ</param>
        /// <param name="dwFileLen">レコーダ設定データバイナリ長</param>
        /// <returns>取得結果(valid, invalid)</returns>
        protected override unsafe int ValidSetupFileBinCsv(byte* pFileBuf, int dwFileLen)
        {
            // A single byte at offset 8 must equal AGENCY_CODE before any version test.
            Int32 agencyCode = *(pFileBuf + 8);
            if (agencyCode != AcConst.AGENCY_CODE)
            {
                return (int)AcConst.RC_ERR.ACCSV_WRONG_AGENCY;
            }

            int result = 0;
            ushort ver = *((ushort*)(pFileBuf + 4));
            ushort newVer = GetSoftwareVersion();

            // Only files at or above this layer's version have their version and length checked;
            // older files return NO_ERR.
            if (newVer <= ver)
            {
                result = CheckVerBinAll(ver);
                if (AcConst.RC_ERR.NO_ERR != (AcConst.RC_ERR)result)
                {
                    AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 289, *((UInt16*)(pFileBuf + 4))));
                    return result;
                }

                result = CheckSizeBinAll(dwFileLen);
                if (AcConst.RC_ERR.NO_ERR != (AcConst.RC_ERR)result)
                {
                    AppLog.Write("Size Error!:" + 297.ToString());
                    return result;
                }
            }
            return (int)AcConst.RC_ERR.NO_ERR;
        }

        /// <summary>
        /// If the version is not this layer's, the v24x and older overrides are tried in turn.
        /// </summary>
        protected override int CheckVerBinAll(UInt16 fileVersion)
        {
            if (AcDefNx40V30x.SOFT_VERSION == fileVersion)
            {
                return (int)AcConst.RC_ERR.NO_ERR;
            }
            return base.CheckVerBinAll(fileVersion);
        }

        /// <summary>
        /// An exact match with this layer's CSV_FILESIZE passes; any other length is judged by the
        /// parent chain.
        /// </summary>
        protected override int CheckSizeBinAll(int len)
        {
            if (AcDefNx40V30x.CSV_FILESIZE == len)
            {
                return (int)AcConst.RC_ERR.NO_ERR;
            }
            return base.CheckSizeBinAll(len);
        }

    }
}
