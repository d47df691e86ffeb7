/*
 * Adds the v31x layer on top of DataFileNx40v30x. It covers an 80-byte block from 320324 that
 * holds three single-byte SNMPv3 settings at 320324 to 320326 and two 33-byte UTF-8 text fields at
 * 320332 and 320368. The block is guarded by a checksum at 320404, right after it. LoadBinNx
 * verifies the block, then copies the bytes and decoded strings into RecProperties. SaveBinNx
 * writes them back and recomputes the block sum, and LoadBinCsvNx turns the same five values into
 * CSV rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Lorvolin.Bus.AdminConsole.AcDocument;
namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    public class DataFileNx40v31x : DataFileNx40v30x
    {
        public DataFileNx40v31x()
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
            // Every older layer loads and is checked first, and any error code it returns is
            // passed on unchanged.
            int result = base.LoadBinNx(pDat, nFileSize, propRec);
            if (result != AcConst.NO_ERR) return result;

            string workString;
            ushort readCheckSum;
            ushort bgCheckSum;
            // The sum covers 320324 to 320403. Both text fields end inside that range (320332 + 33
            // = 320365 and 320368 + 33 = 320401), so they are covered by this checksum as well as
            // the three setting bytes.
            bgCheckSum = SETUP_SumValue((byte*)pDat + 320324, 80);
            readCheckSum = *(ushort*)((byte*)pDat + 320404);
            if (bgCheckSum != readCheckSum)
            {
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 76, bgCheckSum, readCheckSum));
                return AcConst.RC_ERR_CHECKSUMERR;
            }
            // The three settings are consecutive raw bytes, passed on as they are.
            propRec.SetValue(RecPropertiesNx4V31x.SNMPV3_SEC_LEVEL
                  , *((byte*)pDat + 320324));
            propRec.SetValue(RecPropertiesNx4V31x.SNMPV3_SEC_AUTH
                  , *((byte*)pDat + 320325));
            propRec.SetValue(RecPropertiesNx4V31x.SNMPV3_SEC_ENCRYPT
                  , *((byte*)pDat + 320326));
            // Each string is decoded from a fixed 33-byte field by GetStringUtf8. The password
            // field starts 36 bytes after the user name field.
            workString = GetStringUtf8((byte*)pDat + 320332, 33);
            propRec.SetValue(RecPropertiesNx4V31x.SNMPV3_USER_NAME
                 , workString);
            workString = GetStringUtf8((byte*)pDat + 320368, 33);
            propRec.SetValue(RecPropertiesNx4V31x.SNMPV3_USER_PSSWORD
                 , workString);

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
            // Base layers write their bytes, and their checksums, before this layer fills its
            // block.
            int result = base.SaveBinNx(pDat, nFileSize, propRec);
            if (result != AcConst.NO_ERR) return result;
            // wData is reused for the three settings, and stval for both strings.
            int wData;
            wData = 0;
            var encoder = Encoding.GetEncoding("utf-8");
            string stval = null;
            *((Int32*)pDat) = AcConst.LIC_ID;
            // Each setting is stored as a signed byte, so values above 127 wrap: 200 is stored as
            // the byte 0xC8.
            propRec.GetValue(RecPropertiesNx4V31x.SNMPV3_SEC_LEVEL, ref wData);
            *((sbyte*)pDat + 320324) = (sbyte)wData;
            propRec.GetValue(RecPropertiesNx4V31x.SNMPV3_SEC_AUTH, ref wData);
            *((sbyte*)pDat + 320325) = (sbyte)wData;
            propRec.GetValue(RecPropertiesNx4V31x.SNMPV3_SEC_ENCRYPT, ref wData);
            *((sbyte*)pDat + 320326) = (sbyte)wData;
            // The user name is encoded to UTF-8 and at most 33 bytes are copied, so a 40-byte name
            // keeps only its first 33 bytes. An empty string writes no bytes.
            propRec.GetValue(RecPropertiesNx4V31x.SNMPV3_USER_NAME, ref stval);
            byte[] bufafter = encoder.GetBytes(stval);
            if (bufafter.Length > 0)
            {
                int copyLen = Math.Min(bufafter.Length, 33);
                for (int i = 0; i < copyLen; i++)
                {
                    *((byte*)pDat + 320332 + i) = bufafter[i];
                }
            }
            // The password follows the same 33-byte copy rule, starting at 320368. After it, the
            // block sum is written to 320404.
            propRec.GetValue(RecPropertiesNx4V31x.SNMPV3_USER_PSSWORD, ref stval);
            bufafter = encoder.GetBytes(stval);
            if (bufafter.Length > 0)
            {
                int copyLen = Math.Min(bufafter.Length, 33);
                for (int i = 0; i < copyLen; i++)
                {
                    *((byte*)pDat + 320368 + i) = bufafter[i];
                }
            }
            // チェックサム値作成
            *((ushort*)((byte*)pDat + 320404)) = SETUP_SumValue((byte*)pDat + 320324, 80);
            return (int)AcConst.RC_ERR.NO_ERR;
        }

        /// <summary>
        /// Appends five rows after the base layers' rows: security level, authentication type,
        /// encryption type, user name and password, in that order.
        /// </summary>
        protected override unsafe int LoadBinCsvNx(void* pDat, int nFileSize, ref List<RecStructData> recProp, string model)
        {
            int result = base.LoadBinCsvNx(pDat, nFileSize, ref recProp, model);
            if (result != AcConst.NO_ERR) return result;

            RecPropertiesNx4V31x recData;
            string workString = null;


            // Files newer than this layer's SOFT_VERSION get none of these rows, and NO_ERR is
            // returned.
            if (*((UInt16*)((byte*)pDat + 4)) <= AcDefNx40V31x.SOFT_VERSION)
            {
                // This instance is used only to map the three setting bytes to strings.
                recData = new RecPropertiesNx4V31x();
                recData.InitFuncs(true);     // 機能初期化

                workString = null;
                ushort readCheckSum;
                ushort bgCheckSum;

                // This is the same 80-byte check as in LoadBinNx. On a mismatch, rows from the
                // base layers remain in recProp.
                bgCheckSum = SETUP_SumValue((byte*)pDat + 320324, 80);
                readCheckSum = *(ushort*)((byte*)pDat + 320404);
                if (bgCheckSum != readCheckSum)
                {
                    AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 395, bgCheckSum, readCheckSum));
                    return AcConst.RC_ERR_CHECKSUMERR;
                }
                // A nonzero GetString result gives the row an empty value rather than removing it.
                if (recData.GetString(RecPropertiesNx4V31x.SNMPV3_SEC_LEVEL
                                        , *((byte*)pDat + 320324), ref workString) != 0)
                {
                    workString = string.Empty;
                }
                // The three setting rows pass only two index arguments, both -1, to RecStructData.
                RecStructData recStruSLev = new RecStructData(string.Format("{0}", "sNwSnmpExt.bUserName")
                    , workString
                    , AcCsvTag.ITEM_ADMIN_CONSOLE_SETUP_NET_SNMP_SECLEVEL
                    , AcCsvTag.CAT_ADMIN_CONSOLE_SETUP_NETWORK_SETUP, AcCsvTag.SHEET_NET_ADMINSNMP_SNMPV3_SECLEVEL, -1, -1);

                recProp.Add(recStruSLev);
                if (recData.GetString(RecPropertiesNx4V31x.SNMPV3_SEC_AUTH
                                        , *((byte*)pDat + 320325), ref workString) != 0)
                {
                    workString = string.Empty;
                }
                RecStructData recStruSAuth = new RecStructData(string.Format("{0}", "sNwSnmpExt.bAuthType")
                    , workString
                    , AcCsvTag.ITEM_ADMIN_CONSOLE_SETUP_NET_SNMP_SECLEVEL_AUTH_TYPE
                    , AcCsvTag.CAT_ADMIN_CONSOLE_SETUP_NETWORK_SETUP, AcCsvTag.SHEET_NET_ADMINSNMP_SNMPV3_SECLEVEL_AUTH, -1, -1);
                recProp.Add(recStruSAuth);

                if (recData.GetString(RecPropertiesNx4V31x.SNMPV3_SEC_ENCRYPT
                                        , *((byte*)pDat + 320326), ref workString) != 0)
                {
                    workString = string.Empty;
                }
                RecStructData recStruEnc = new RecStructData(string.Format("{0}", "sNwSnmpExt.bEncType")
                    , workString
                    , AcCsvTag.ITEM_ADMIN_CONSOLE_SETUP_NET_SNMP_SECLEVEL_ENCRYPT_TYPE
                    , AcCsvTag.CAT_ADMIN_CONSOLE_SETUP_NETWORK_SETUP, AcCsvTag.SHEET_NET_ADMINSNMP_SNMPV3_SECLEVEL_ENCRYPT, -1, -1);
                recProp.Add(recStruEnc);

                // The user name and password rows take the decoded string directly, with no
                // GetString lookup, so an empty field yields whatever GetStringUtf8 returns for
                // it.
                workString = GetStringUtf8((byte*)pDat + 320332, 33);
                RecStructData recStruUser = new RecStructData(string.Format("{0}", "sNwSnmpExt.bUserName")
                   , workString
                   , AcCsvTag.ITEM_ADMIN_CONSOLE_SETUP_NET_SNMP_SECLEVEL_ENCRYPT_USER_NAME
                   , AcCsvTag.CAT_ADMIN_CONSOLE_SETUP_NETWORK_SETUP, AcCsvTag.SHEET_ADMIN_SNMP_SNMPV3_SECLEVEL_ENCRYPT_USER, -1, -1);
                recProp.Add(recStruUser);
                workString = GetStringUtf8((byte*)pDat + 320368, 33);
                RecStructData recStruPass = new RecStructData(string.Format("{0}", "sNwSnmpExt.bPassword")
                   , workString
                   , AcCsvTag.ITEM_ADMIN_CONSOLE_SETUP_NET_SNMP_SECLEVEL_ENCRYPT_PASSWORD
                   , AcCsvTag.CAT_ADMIN_CONSOLE_SETUP_NETWORK_SETUP, AcCsvTag.SHEET_ADMIN_SNMP_SNMPV3_SECLEVEL_ENCRYPT_PASSWORD, -1, -1);
                recProp.Add(recStruPass);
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
            // Checks the version, then the size, logging a fixed marker for whichever check fails
            // first.
            int result = 0;

            result = CheckVerBin(*((UInt16*)(pFileBuf + 4)));
            if (AcConst.RC_ERR.NO_ERR != (AcConst.RC_ERR)result)
            {
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 204, *((UInt16*)(pFileBuf + 4))));
                return result;
            }


            result = CheckSizeBin(dwFileLen);
            if (AcConst.RC_ERR.NO_ERR != (AcConst.RC_ERR)result)
            {
                AppLog.Write("Size Error!:" + 212.ToString());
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
            // This version drives the header written by SetupVerBin and the threshold in
            // ValidSetupFileBinCsv.
            return AcDefNx40V31x.SOFT_VERSION; //Ver.3.10x
        }
        /// <summary>
        /// ファイルサイズを取得
        /// </summary>
        /// <returns>ソフトウェアバージョンのファイルサイズ</returns>
        protected override int GeFileSizeNx4()
        {
            return AcDefNx40V31x.SETUP_FILESIZE;
        }
        /// <summary>
        /// ソフトウェアバージョンを設定
        /// </summary>
        /// <param name="pDat">レコーダ設定データバイナリ</param>
        protected override unsafe int SetupVerBin(void* pDat)
        {

            // The header gets the version at offset 4 and the sum of its two bytes at offset 6;
            // 0x0123 would give 0x0024.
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
            // The single byte at offset 8 must match AGENCY_CODE, or ACCSV_WRONG_AGENCY is
            // returned.
            Int32 agencyCode = *(pFileBuf + 8);
            if (agencyCode != AcConst.AGENCY_CODE)
            {
                return (int)AcConst.RC_ERR.ACCSV_WRONG_AGENCY;
            }

            int result = 0;
            ushort ver = *((ushort*)(pFileBuf + 4));
            ushort newVer = GetSoftwareVersion();

            // Files older than this layer skip the version and length checks and return NO_ERR.
            if (newVer <= ver)
            {
                result = CheckVerBinAll(ver);
                if (AcConst.RC_ERR.NO_ERR != (AcConst.RC_ERR)result)
                {
                    AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 285, *((UInt16*)(pFileBuf + 4))));
                    return result;
                }

                result = CheckSizeBinAll(dwFileLen);
                if (AcConst.RC_ERR.NO_ERR != (AcConst.RC_ERR)result)
                {
                    AppLog.Write("Size Error!:" + 293.ToString());
                    return result;
                }
            }
            return (int)AcConst.RC_ERR.NO_ERR;
        }

        /// <summary>
        /// If the version is not this layer's, the v30x override is asked next, then its ancestors
        /// in turn.
        /// </summary>
        protected override int CheckVerBinAll(UInt16 fileVersion)
        {
            if (AcDefNx40V31x.SOFT_VERSION == fileVersion)
            {
                return (int)AcConst.RC_ERR.NO_ERR;
            }
            return base.CheckVerBinAll(fileVersion);
        }

        /// <summary>
        /// An exact match with this layer's CSV_FILESIZE passes; any other length falls through to
        /// the parent chain.
        /// </summary>
        protected override int CheckSizeBinAll(int len)
        {
            if (AcDefNx40V31x.CSV_FILESIZE == len)
            {
                return (int)AcConst.RC_ERR.NO_ERR;
            }
            return base.CheckSizeBinAll(len);
        }

    }
}
