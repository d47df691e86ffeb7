/*
 * Extends the Default_V30n layout with SNMP settings: three single-byte values, SnmpUserName,
 * SnmpAuthType and SnmpEncType, and two fixed-size UTF-8 password fields. Load, save and CSV
 * export each run the v30x step first and then handle these fields. An 80-byte block starting at
 * OFS_bSnmpUserName is protected by a 16-bit sum stored at OFS_AddDataSum_27, which is checked on
 * load and export and rewritten on save. Version and size acceptance add Default_V31n and
 * FILESIZE_SETNWSAVEBIN_44 on top of whatever the base accepts.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Collections.Generic;
using Lorvolin.Bus.AdminConsole.AcDocument;
using Lorvolin.Csv;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// Derives from DataFileNx20v30x, so every step below starts with that class's handling of the
    /// export-privacy and St2Disable fields.
    /// </summary>
    public class DataFileNx20v31x : DataFileNx20v30x
    {
        public DataFileNx20v31x()
        {
        }

        /// <summary>
        /// Base decoding runs first, including the v30x section check. Then the 80-byte SNMP block
        /// is checked before any SNMP field is decoded into propRec.
        /// </summary>
        protected override unsafe int LoadBinNx(void* pDat, int nFileSize, RecProperties propRec)
        {
            int ret;

            // Any base error, such as a bad v30x section sum, is returned unchanged and no SNMP
            // property is set.
            ret = base.LoadBinNx(pDat, nFileSize, propRec);
            if (ret != NiErr.NIERR_SUCCESS)
            {
                return ret;
            }

            UInt16 calcSum, readSum;

            // Sums the 80 bytes starting at OFS_bSnmpUserName and compares the result with the
            // word at OFS_AddDataSum_27. A mismatch logs both values and returns
            // SETUPNX_ERR_SETFILE.
            calcSum = SETUP_SumValue((byte*)pDat + (uint)eOffsetNx.OFS_bSnmpUserName, 80);

            readSum = *(ushort*)((byte*)pDat + (uint)eOffsetNx.OFS_AddDataSum_27);
            if (calcSum != readSum)
            {
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 76, calcSum, readSum));
                return NiErr.SETUPNX_ERR_SETFILE;
            }

            // The three option bytes are stored as plain integers. Their text forms come only from
            // GetString in the CSV path.
            propRec.SetValue((int)ePropListNx20v31x.SnmpUserName, *((byte*)pDat + (uint)eOffsetNx.OFS_bSnmpUserName));
            propRec.SetValue((int)ePropListNx20v31x.SnmpAuthType, *((byte*)pDat + (uint)eOffsetNx.OFS_bSnmpAuthType));
            propRec.SetValue((int)ePropListNx20v31x.SnmpEncType, *((byte*)pDat + (uint)eOffsetNx.OFS_bSnmpEncType));

            string strOut;
            // Each password is decoded from a fixed byte span: SIZ_D_szSnmpPassWord bytes here and
            // SIZ_D_szSnmpEncPassWord bytes for the encryption password.
            strOut = GetStringUtf8((byte*)pDat + (uint)eOffsetNx.OFS_szSnmpPassWord, (int)eOffsetNx.SIZ_D_szSnmpPassWord);
            propRec.SetValue((int)ePropListNx20v31x.SnmpPassWord, strOut);

            strOut = GetStringUtf8((byte*)pDat + (uint)eOffsetNx.OFS_szSnmpEncPassWord, (int)eOffsetNx.SIZ_D_szSnmpEncPassWord);
            propRec.SetValue((int)ePropListNx20v31x.SnmpEncPassWord, strOut);

            return NiErr.NIERR_SUCCESS;
        }

        /// <summary>
        /// Encodes the SNMP fields after the v30x save and writes the 80-byte section sum last.
        /// This override leaves the main sum at OFS_SUM as the base step wrote it.
        /// </summary>
        protected override unsafe int SaveBinNx(void* pDat, int nFileSize, RecProperties propRec)
        {
            int ret;

            // The base save must succeed first, because its output is the buffer these fields are
            // written into.
            ret = base.SaveBinNx(pDat, nFileSize, propRec);
            if (ret != NiErr.NIERR_SUCCESS)
            {
                return ret;
            }

            Encoding enc;
            // UTF-8 matches the GetStringUtf8 decoding used in LoadBinNx, so passwords round-trip.
            enc = Encoding.GetEncoding("utf-8");

            *(int*)pDat = DSO_BIN_SIGN;

            // iBuf carries each option value and iCnt indexes password bytes. Options keep only
            // their low 8 bits, so 257 is stored as 1.
            int iBuf = 0, iCnt;
            string strBuf = null;

            propRec.GetValue((int)ePropListNx20v31x.SnmpUserName, ref iBuf);
            *(sbyte*)((byte*)pDat + (uint)eOffsetNx.OFS_bSnmpUserName) = (sbyte)iBuf;

            propRec.GetValue((int)ePropListNx20v31x.SnmpAuthType, ref iBuf);
            *(sbyte*)((byte*)pDat + (uint)eOffsetNx.OFS_bSnmpAuthType) = (sbyte)iBuf;

            propRec.GetValue((int)ePropListNx20v31x.SnmpEncType, ref iBuf);
            *(sbyte*)((byte*)pDat + (uint)eOffsetNx.OFS_bSnmpEncType) = (sbyte)iBuf;

            // GetBytes throws ArgumentNullException if strBuf is still null. Only min(byte length,
            // SIZ_D_szSnmpPassWord) bytes are copied, so with a 16-byte field a 20-byte text keeps
            // its first 16 bytes. A cut at a byte boundary can split a multi-byte character, and
            // no terminator is written.
            propRec.GetValue((int)ePropListNx20v31x.SnmpPassWord, ref strBuf);
            byte[] arrPassWord = enc.GetBytes(strBuf);
            // Bytes after a shorter text keep whatever the buffer already held.
            for (iCnt = 0; iCnt < Math.Min(arrPassWord.Length, (int)eOffsetNx.SIZ_D_szSnmpPassWord); iCnt++)
            {
                *((byte*)pDat + (uint)eOffsetNx.OFS_szSnmpPassWord + iCnt) = arrPassWord[iCnt];
            }

            // strBuf is reused here. The encryption password gets the same length-limited copy
            // into its own SIZ_D_szSnmpEncPassWord-byte field.
            propRec.GetValue((int)ePropListNx20v31x.SnmpEncPassWord, ref strBuf);
            byte[] arrEncPassWord = enc.GetBytes(strBuf);
            for (iCnt = 0; iCnt < Math.Min(arrEncPassWord.Length, (int)eOffsetNx.SIZ_D_szSnmpEncPassWord); iCnt++)
            {
                *((byte*)pDat + (uint)eOffsetNx.OFS_szSnmpEncPassWord + iCnt) = arrEncPassWord[iCnt];
            }

            *(ushort*)((byte*)pDat + (uint)eOffsetNx.OFS_AddDataSum_27) = SETUP_SumValue((byte*)pDat + (uint)eOffsetNx.OFS_bSnmpUserName, 80);

            return NiErr.NIERR_SUCCESS;
        }

        /// <summary>
        /// Adds CSV rows for the SNMP fields when the file version is at most Default_V31n, after
        /// checking the 80-byte block sum. On a mismatch it returns SETUPNX_ERR_SETFILE, and the
        /// base rows stay in recProp.
        /// </summary>
        protected override unsafe int LoadBinCsvNx(void* pDat, int nFileSize, ref List<RecStructData> recProp, string model)
        {
            string strTmp = null;

            int ret;
            ret = base.LoadBinCsvNx(pDat, nFileSize, ref recProp, model);
            if (ret != NiErr.NIERR_SUCCESS)
            {
                return ret;
            }

            // A file whose version word is above Default_V31n gets no SNMP rows from this
            // override.
            if ((ushort)nSoftwareVersionNX.Default_V31n >= *(ushort*)((byte*)pDat + (uint)eOffsetNx.OFS_wFileVersion))
            {
                RecProperties objRec;

                // RecPropertiesNx2V31x supplies the value-to-text mapping for the three option
                // bytes.
                objRec = new RecPropertiesNx2V31x();
                objRec.InitFuncs(true);

                strTmp = null;

                {
                    // Repeats the LoadBinNx block check, because the CSV path reads the file
                    // without going through LoadBinNx.
                    UInt16 calcSum, readSum;
                    calcSum = SETUP_SumValue((byte*)pDat + (uint)eOffsetNx.OFS_bSnmpUserName, 80);

                    readSum = *(ushort*)((byte*)pDat + (uint)eOffsetNx.OFS_AddDataSum_27);
                    if (calcSum != readSum)
                    {
                        AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 396, calcSum, readSum));
                        return NiErr.SETUPNX_ERR_SETFILE;
                    }
                }

                // A nonzero GetString return blanks the value, so text from an earlier row is
                // never carried into this one.
                if (objRec.GetString((int)ePropListNx20v31x.SnmpUserName, *((byte*)pDat + (uint)eOffsetNx.OFS_bSnmpUserName), ref strTmp) != 0) strTmp = string.Empty;
                RecStructData data = new RecStructData("sNwSnmpExt.bUserName", strTmp,
                    6010015, 6060047, 6060110, -1, -1);
                recProp.Add(data);

                if (objRec.GetString((int)ePropListNx20v31x.SnmpAuthType, *((byte*)pDat + (uint)eOffsetNx.OFS_bSnmpAuthType), ref strTmp) != 0) strTmp = string.Empty;
                RecStructData data2 = new RecStructData("sNwSnmpExt.bAuthType", strTmp,
                    6010015, 6060047, 6060117, -1, -1);
                recProp.Add(data2);

                if (objRec.GetString((int)ePropListNx20v31x.SnmpEncType, *((byte*)pDat + (uint)eOffsetNx.OFS_bSnmpEncType), ref strTmp) != 0) strTmp = string.Empty;
                RecStructData data3 = new RecStructData("sNwSnmpExt.bEncType", strTmp,
                    6010015, 6060047, 6060120, -1, -1);
                recProp.Add(data3);


                // Password rows hold the decoded UTF-8 text directly, with no GetString lookup.
                strTmp = GetStringUtf8((byte*)pDat + (uint)eOffsetNx.OFS_szSnmpPassWord, (int)eOffsetNx.SIZ_D_szSnmpPassWord);
                RecStructData data4 = new RecStructData("sNwSnmpExt.bUserName", strTmp,
                    6010015, 6060047, 6000254, -1, -1);
                recProp.Add(data4);


                strTmp = GetStringUtf8((byte*)pDat + (uint)eOffsetNx.OFS_szSnmpEncPassWord, (int)eOffsetNx.SIZ_D_szSnmpEncPassWord);
                RecStructData data5 = new RecStructData("sNwSnmpExt.bPassword", strTmp,
                    6010015, 6060047, 6000255, -1, -1);
                recProp.Add(data5);
            }

            return NiErr.NIERR_SUCCESS;
        }

        /// <summary>
        /// Checks the version word with CheckVerBin, then the length with CheckSizeBin, and returns
        /// the first failing code after logging it.
        /// </summary>
        protected override unsafe int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
        {
            int lRet;

            lRet = CheckVerBin(*(UInt16*)(pFileBuf + (uint)eOffsetNx.OFS_wFileVersion));
            if (NiErr.NIERR_SUCCESS != lRet)
            {
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 204, *(UInt16*)(pFileBuf + (uint)eOffsetNx.OFS_wFileVersion)));
                return lRet;
            }

            lRet = CheckSizeBin(dwFileLen);
            if (NiErr.NIERR_SUCCESS != lRet)
            {
                AppLog.Write("Size Error!:" + 212);
                return lRet;
            }

            return NiErr.NIERR_SUCCESS;
        }

        /// <summary>
        /// Overrides the v30x version, so SetupVerBin and ValidSetupFileBinCsv use Default_V31n for
        /// this class and any class derived from it.
        /// </summary>
        protected override ushort GetSoftwareVersion()
        {
            return (ushort)nSoftwareVersionNX.Default_V31n;
        }

        /// <summary>
        /// Reports FILESIZE_SETNWSAVEBIN_44, the length CheckSizeBinAll accepts without asking the
        /// base.
        /// </summary>
        protected override int GeFileSizeNx4()
        {
            return (int)eFileSizeNx.FILESIZE_SETNWSAVEBIN_44;
        }

        /// <summary>
        /// Writes the version word and then a check word equal to the sum of its two bytes, so
        /// 0xABCD gives 0xAB + 0xCD = 0x178.
        /// </summary>
        protected override unsafe int SetupVerBin(void* pDat)
        {
            ushort wFileVer;
            Int16 shSum;

            wFileVer = GetSoftwareVersion();
            *(UInt16*)((byte*)pDat + (uint)eOffsetNx.OFS_wFileVersion) = wFileVer;

            // The largest possible sum is 0xFF + 0xFF = 0x1FE, so the Int16 cast never overflows.
            shSum = (Int16)((wFileVer & 0xff) + (wFileVer >> 8));
            *(Int16*)((byte*)pDat + (uint)eOffsetNx.OFS_wFileVersion + 2) = shSum;
            return NiErr.NIERR_SUCCESS;
        }

        /// <summary>
        /// First requires MODEL_TYPE_NX2 at byte 8. The version and size tests run only when the
        /// file version is at least Default_V31n; older files return NIERR_SUCCESS here.
        /// </summary>
        protected override unsafe int ValidSetupFileBinCsv(byte* pFileBuf, int dwFileLen)
        {
            ushort wFileVersion;
            int liRet;

            //FileType
            if (*(pFileBuf + 8) != MODEL_TYPE_NX2)
            {
                return NiErr.NIERR_SET_ID_ERROR;
            }

            wFileVersion = *(ushort*)(pFileBuf + (uint)eOffsetNx.OFS_wFileVersion);
            // For example, a Default_V30n file does not reach CheckVerBinAll or CheckSizeBinAll
            // through this method.
            if (GetSoftwareVersion() <= wFileVersion)
            {
                liRet = CheckVerBinAll(wFileVersion);
                if (NiErr.NIERR_SUCCESS != liRet)
                {
                    AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 245, *(UInt16*)(pFileBuf + (uint)eOffsetNx.OFS_wFileVersion)));
                    return liRet;
                }

                liRet = CheckSizeBinAll(dwFileLen);
                if (NiErr.NIERR_SUCCESS != liRet)
                {
                    AppLog.Write("Size Error!:" + 253);
                    return liRet;
                }
            }

            return NiErr.NIERR_SUCCESS;
        }

        /// <summary>
        /// Accepts Default_V31n directly. Any other version, such as Default_V30n, goes to the v30x
        /// check, which accepts its own version or defers again.
        /// </summary>
        protected override int CheckVerBinAll(ushort fileVersion)
        {
            if (fileVersion != (ushort)nSoftwareVersionNX.Default_V31n)
            {
                return base.CheckVerBinAll(fileVersion);
            }

            return NiErr.NIERR_SUCCESS;
        }

        /// <summary>
        /// Accepts FILESIZE_SETNWSAVEBIN_44 directly and sends any other length down the base
        /// chain.
        /// </summary>
        protected override int CheckSizeBinAll(int len)
        {
            if ((int)eFileSizeNx.FILESIZE_SETNWSAVEBIN_44 != len)
            {
                return base.CheckSizeBinAll(len);
            }

            return NiErr.NIERR_SUCCESS;
        }
    }
}
