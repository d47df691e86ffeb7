/*
 * Extends the Default_V31n layout with two more bytes for each of 192 channel records
 * (PrivacyRecCam and PrivacyPairCH), a single ViewCam byte, and 8 alarm records that each hold a
 * UTF-8 name followed by a 16-bit message id. Load, save and CSV export run the v31x step first
 * and then handle these fields. The 8 * 56 = 448 bytes starting at OFS_SaveExtMonitorCam are
 * protected by a 16-bit sum stored at OFS_AddDataSum448. Version and size acceptance add
 * Default_V40n and FILESIZE_SETNWSAVEBIN_45 to the base chain.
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
    /// Derives from DataFileNx20v31x, so each step below starts with the v30x and v31x handling.
    /// </summary>
    public class DataFileNx20v40x : DataFileNx20v31x
    {
        public DataFileNx20v40x()
        {
        }

        /// <summary>
        /// Decodes this layout's fields after the base layouts. Returns the base error, or
        /// SETUPNX_ERR_SETFILE when the 448-byte block sum does not match.
        /// </summary>
        protected override unsafe int LoadBinNx(void* pDat, int nFileSize, RecProperties propRec)
        {
            int ret;

            // Any base failure, including a bad v30x or v31x section sum, ends the load here.
            ret = base.LoadBinNx(pDat, nFileSize, propRec);
            if (ret != NiErr.NIERR_SUCCESS)
            {
                return ret;
            }

            UInt16 calcSum, readSum;

                // Sums 8 * 56 = 448 bytes starting at OFS_SaveExtMonitorCam and compares the
                // result with the word at OFS_AddDataSum448.
                calcSum = SETUP_SumValue((byte*)pDat + (uint)eOffsetNx.OFS_SaveExtMonitorCam, 8 * 56);

            readSum = *(ushort*)((byte*)pDat + (uint)eOffsetNx.OFS_AddDataSum448);
            if (calcSum != readSum)
            {
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 75, calcSum, readSum));
                return NiErr.SETUPNX_ERR_SETFILE;
            }



            {
                int i;
                byte* p;

                // Each channel loop starts at its own field offset inside the extended camera
                // block and steps by eOffsetNxV40x.SIZ_CHANNEL_EXT. So PrivacyPairCH for channel i
                // is at OFS_bCameraComExt + OFS_bOpPrivacyPairCH + i * SIZ_CHANNEL_EXT.
                p = (byte*)pDat + (uint)eOffsetNx.OFS_bCameraComExt + (uint)eOffsetNxV40x.OFS_bPrivacyRecCam + (uint)eOffsetNxV40x.SIZ_CHANNEL_EXT * 0;
                for (i = 0; i < 192; i++)
                {
                    propRec.SetValue((int)ePropListNx20v40x.PrivacyRecCam, i, *p);
                    p += (int)eOffsetNxV40x.SIZ_CHANNEL_EXT;
                }
                p = (byte*)pDat + (uint)eOffsetNx.OFS_bCameraComExt + (uint)eOffsetNxV40x.OFS_bOpPrivacyPairCH + (uint)eOffsetNxV40x.SIZ_CHANNEL_EXT * 0;
                for (i = 0; i < 192; i++)
                {
                    propRec.SetValue((int)ePropListNx20v40x.PrivacyPairCH, i, *p);
                    p += (int)eOffsetNxV40x.SIZ_CHANNEL_EXT;
                }
            }

            // ViewCam is a single byte, outside both the channel records and the alarm records.
            propRec.SetValue((int)ePropListNx20v40x.ViewCam, *((byte*)pDat + (uint)eOffsetNx.OFS_ViewCam));

            {
                int i;
                byte* p;
                string strOut;
                ushort wMsgId;
                // p points at record 0's wMsgId field, not at the record start. The name is read
                // at p - OFS_wMsgId, which is that record's start. Stepping by SIZ_ALARM keeps
                // both reads lined up, so record 2's name starts at OFS_SaveExtMonitorCam + 2 *
                // SIZ_ALARM.
                p = (byte*)pDat + (uint)eOffsetNx.OFS_SaveExtMonitorCam + (uint)eOffsetNxV40x.OFS_wMsgId;
                for (i = 0; i < 8; i++)
                {
                    strOut = GetStringUtf8(p - (uint)eOffsetNxV40x.OFS_wMsgId, (int)eOffsetNxV40x.SIZ_szName);
                    propRec.SetValue((int)ePropListNx20v40x.szName, i, strOut);

                    // The message id is read as a 16-bit word in the machine's byte order and
                    // stored without range checks.
                    wMsgId = *(ushort*)p;
                    propRec.SetValue((int)ePropListNx20v40x.wMsgId, i, wMsgId);

                    p += (int)eOffsetNxV40x.SIZ_ALARM;
                }
            }

            return NiErr.NIERR_SUCCESS;
        }

        /// <summary>
        /// Encodes the channel bytes, ViewCam and alarm records after the v31x save. It then writes
        /// the main sum over the first OFS_SUM bytes, and only after that the 448-byte section sum.
        /// </summary>
        protected override unsafe int SaveBinNx(void* pDat, int nFileSize, RecProperties propRec)
        {
            int ret;

            // Nothing is written for this layout unless the base save succeeded.
            ret = base.SaveBinNx(pDat, nFileSize, propRec);
            if (ret != NiErr.NIERR_SUCCESS)
            {
                return ret;
            }

            Encoding enc;
            enc = Encoding.GetEncoding("utf-8");

            *(int*)pDat = DSO_BIN_SIGN;

            // iBuf is shared by every integer property. Byte fields keep its low 8 bits and the
            // message ids keep its low 16 bits.
            int iBuf = 0;

            {
                int i;
                byte* p;
                // Uses the same starts and stride as LoadBinNx, so each channel byte round-trips.
                // A value of 256 would be stored as 0.
                p = (byte*)pDat + (uint)eOffsetNx.OFS_bCameraComExt + (uint)eOffsetNxV40x.OFS_bPrivacyRecCam + (uint)eOffsetNxV40x.SIZ_CHANNEL_EXT * 0;
                for (i = 0; i < 192; i++)
                {
                    propRec.GetValue((int)ePropListNx20v40x.PrivacyRecCam, i, ref iBuf);
                    *p = (byte)iBuf;
                    p += (int)eOffsetNxV40x.SIZ_CHANNEL_EXT;
                }
                p = (byte*)pDat + (uint)eOffsetNx.OFS_bCameraComExt + (uint)eOffsetNxV40x.OFS_bOpPrivacyPairCH + (uint)eOffsetNxV40x.SIZ_CHANNEL_EXT * 0;
                for (i = 0; i < 192; i++)
                {
                    propRec.GetValue((int)ePropListNx20v40x.PrivacyPairCH, i, ref iBuf);
                    *p = (byte)iBuf;
                    p += (int)eOffsetNxV40x.SIZ_CHANNEL_EXT;
                }
            }

            propRec.GetValue((int)ePropListNx20v40x.ViewCam, ref iBuf);
            *(sbyte*)((byte*)pDat + (uint)eOffsetNx.OFS_ViewCam) = (sbyte)iBuf;

            {
                int i, j;
                string strBuf = null;
                byte* p;
                byte[] pName;

                // Uses the same wMsgId-based pointer as LoadBinNx. Names are written from the
                // record start, p - OFS_wMsgId.
                p = (byte*)pDat + (uint)eOffsetNx.OFS_SaveExtMonitorCam + (uint)eOffsetNxV40x.OFS_wMsgId;
                for (i = 0; i < 8; i++)
                {
                    propRec.GetValue((int)ePropListNx20v40x.szName, i, ref strBuf);
                    // GetBytes throws ArgumentNullException if strBuf is null. At most SIZ_szName
                    // bytes are copied, with no terminator, and bytes past a shorter name keep
                    // their earlier contents.
                    pName = enc.GetBytes(strBuf);
                    for (j = 0; j < Math.Min(pName.Length, (int)eOffsetNxV40x.SIZ_szName); j++)
                    {
                        *(p - (uint)eOffsetNxV40x.OFS_wMsgId + j) = pName[j];
                    }

                    // The id keeps its low 16 bits, so 70000 is stored as 70000 - 65536 = 4464.
                    propRec.GetValue((int)ePropListNx20v40x.wMsgId, i, ref iBuf);
                    *(ushort*)p = (ushort)iBuf;

                    p += (int)eOffsetNxV40x.SIZ_ALARM;
                }
            }

            *(ushort*)((byte*)pDat + (uint)eOffsetNx.OFS_SUM) = SETUP_SumValue((byte*)pDat, (uint)eOffsetNx.OFS_SUM);
            *(ushort*)((byte*)pDat + (uint)eOffsetNx.OFS_AddDataSum448) = SETUP_SumValue((byte*)pDat + (uint)eOffsetNx.OFS_SaveExtMonitorCam, 8 * 56);

            return NiErr.NIERR_SUCCESS;
        }

        /// <summary>
        /// Appends CSV rows for this layout when the file version is at most Default_V40n, after
        /// the same 448-byte check as LoadBinNx. On a mismatch it returns SETUPNX_ERR_SETFILE and
        /// leaves the earlier rows in place.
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

            // A file with a version above Default_V40n gets no rows from this block.
            if ((ushort)nSoftwareVersionNX.Default_V40n >= *(ushort*)((byte*)pDat + (uint)eOffsetNx.OFS_wFileVersion))
            {
                RecProperties objRec;

                // RecPropertiesNx2V40x is needed only for the ViewCam text; the other fields are
                // exported as raw numbers or decoded text.
                objRec = new RecPropertiesNx2V40x();
                objRec.InitFuncs(true);

                strTmp = null;

                {
                    UInt16 calcSum, readSum;

                    calcSum = SETUP_SumValue((byte*)pDat + (uint)eOffsetNx.OFS_SaveExtMonitorCam, 8 * 56);

                    readSum = *(ushort*)((byte*)pDat + (uint)eOffsetNx.OFS_AddDataSum448);
                    if (calcSum != readSum)
                    {
                        AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 418, calcSum, readSum));
                        return NiErr.SETUPNX_ERR_SETFILE;
                    }
                }

                {
                    int i;
                    byte* p3;
                    byte* p4;
                    int iTmp;

                    // p3 and p4 walk the two channel fields in step, one SIZ_CHANNEL_EXT record at
                    // a time. Each byte is exported as decimal text without a GetString lookup, so
                    // a stored 5 becomes "5".
                    p3 = (byte*)pDat + (uint)eOffsetNx.OFS_bCameraComExt + (uint)eOffsetNxV40x.OFS_bPrivacyRecCam + (uint)eOffsetNxV40x.SIZ_CHANNEL_EXT * 0;
                    p4 = (byte*)pDat + (uint)eOffsetNx.OFS_bCameraComExt + (uint)eOffsetNxV40x.OFS_bOpPrivacyPairCH + (uint)eOffsetNxV40x.SIZ_CHANNEL_EXT * 0;
                    // Adds two rows per channel, 384 rows in all, each labelled with its channel
                    // index.
                    for (i = 0; i < 192; i++)
                    {
                        iTmp = *p3;
                        strTmp = iTmp.ToString();
                        RecStructData data3 = new RecStructData(string.Format("sNW_Cam.sNWCamSet[{0}].bPrivacyRecCam", i), strTmp,
                            6010012, 6030246, 6030245, -1, -1);
                        recProp.Add(data3);

                        iTmp = *p4;
                        strTmp = iTmp.ToString();
                        RecStructData data4 = new RecStructData(string.Format("sNW_Cam.sNWCamSet[{0}].bPrivacyPairCH ", i), strTmp,
                            6010012, 6030246, 6030245, -1, -1);
                        recProp.Add(data4);

                        p3 += (int)eOffsetNxV40x.SIZ_CHANNEL_EXT;
                        p4 += (int)eOffsetNxV40x.SIZ_CHANNEL_EXT;
                    }
                }


                // ViewCam goes through GetString, and a nonzero return leaves the row value empty.
                if (objRec.GetString((int)ePropListNx20v40x.ViewCam, *((byte*)pDat + (uint)eOffsetNx.OFS_ViewCam), ref strTmp) != 0) strTmp = string.Empty;
                RecStructData data = new RecStructData("sRecEvent.sEventSetup.bViewCam", strTmp,
                    6010013, 6040001, 6040391, -1, -1, -1);
                recProp.Add(data);


                {
                    int i;
                    byte* p2;
                    ushort wMsgId;
                    // Follows the LoadBinNx alarm walk: the name is taken from the record start
                    // and the 16-bit message id is written as decimal text.
                    p2 = (byte*)pDat + (uint)eOffsetNx.OFS_SaveExtMonitorCam + (uint)eOffsetNxV40x.OFS_wMsgId;

                    for (i = 0; i < 8; i++)
                    {
                        strTmp = GetStringUtf8(p2 - (uint)eOffsetNxV40x.OFS_wMsgId, (int)eOffsetNxV40x.SIZ_szName);
                        RecStructData data2 = new RecStructData(string.Format("sExtAlarm.sAlarm[{0}].bName", i), strTmp,
                            6010013, 6040388, 6040131, -1, -1);
                        recProp.Add(data2);

                        wMsgId = *(ushort*)p2;
                        strTmp = wMsgId.ToString();
                        data = new RecStructData(string.Format("sExtAlarm.sAlarm[{0}].wMsgId ", i), strTmp,
                            6010013, 6040388, 6040389, -1, -1);
                        recProp.Add(data);

                        p2 += (int)eOffsetNxV40x.SIZ_ALARM;
                    }
                }

            }

            return NiErr.NIERR_SUCCESS;
        }

        /// <summary>
        /// Checks the version with CheckVerBin and the length with CheckSizeBin, logging and
        /// returning the first nonzero code.
        /// </summary>
        protected override unsafe int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
        {
            int lRet;

            lRet = CheckVerBin(*(UInt16*)(pFileBuf + (uint)eOffsetNx.OFS_wFileVersion));
            if (NiErr.NIERR_SUCCESS != lRet)
            {
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 226, *(UInt16*)(pFileBuf + (uint)eOffsetNx.OFS_wFileVersion)));
                return lRet;
            }

            lRet = CheckSizeBin(dwFileLen);
            if (NiErr.NIERR_SUCCESS != lRet)
            {
                AppLog.Write("Size Error!:" + 234);
                return lRet;
            }

            return NiErr.NIERR_SUCCESS;
        }

        /// <summary>
        /// Sets Default_V40n as the version this class stamps and uses as the threshold in
        /// ValidSetupFileBinCsv.
        /// </summary>
        protected override ushort GetSoftwareVersion()
        {
            return (ushort)nSoftwareVersionNX.Default_V40n;
        }

        /// <summary>
        /// Reports FILESIZE_SETNWSAVEBIN_45, the length this class's CheckSizeBinAll accepts
        /// itself.
        /// </summary>
        protected override int GeFileSizeNx4()
        {
            return (int)eFileSizeNx.FILESIZE_SETNWSAVEBIN_45;
        }

        /// <summary>
        /// Writes the version word followed by the sum of its high and low bytes, which is at most
        /// 0x1FE, so it always fits the Int16 field.
        /// </summary>
        protected override unsafe int SetupVerBin(void* pDat)
        {
            ushort wFileVer;
            Int16 shSum;

            wFileVer = GetSoftwareVersion();
            *(UInt16*)((byte*)pDat + (uint)eOffsetNx.OFS_wFileVersion) = wFileVer;

            shSum = (Int16)((wFileVer & 0xff) + (wFileVer >> 8));
            *(Int16*)((byte*)pDat + (uint)eOffsetNx.OFS_wFileVersion + 2) = shSum;
            return NiErr.NIERR_SUCCESS;
        }

        /// <summary>
        /// Requires MODEL_TYPE_NX2 at byte 8. Only files at least as new as Default_V40n go through
        /// CheckVerBinAll and CheckSizeBinAll; older ones return NIERR_SUCCESS here.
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
            if (GetSoftwareVersion() <= wFileVersion)
            {
                liRet = CheckVerBinAll(wFileVersion);
                if (NiErr.NIERR_SUCCESS != liRet)
                {
                    AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 267, *(UInt16*)(pFileBuf + (uint)eOffsetNx.OFS_wFileVersion)));
                    return liRet;
                }

                liRet = CheckSizeBinAll(dwFileLen);
                if (NiErr.NIERR_SUCCESS != liRet)
                {
                    AppLog.Write("Size Error!:" + 275);
                    return liRet;
                }
            }

            return NiErr.NIERR_SUCCESS;
        }

        /// <summary>
        /// Default_V40n is accepted here, and every other version falls through to the v31x and
        /// earlier checks.
        /// </summary>
        protected override int CheckVerBinAll(ushort fileVersion)
        {
            if (fileVersion != (ushort)nSoftwareVersionNX.Default_V40n)
            {
                return base.CheckVerBinAll(fileVersion);
            }

            return NiErr.NIERR_SUCCESS;
        }

        /// <summary>
        /// FILESIZE_SETNWSAVEBIN_45 is accepted here, and every other length falls through to the
        /// base checks.
        /// </summary>
        protected override int CheckSizeBinAll(int len)
        {
            if ((int)eFileSizeNx.FILESIZE_SETNWSAVEBIN_45 != len)
            {
                return base.CheckSizeBinAll(len);
            }

            return NiErr.NIERR_SUCCESS;
        }
    }
}
