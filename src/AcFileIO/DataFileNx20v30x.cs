/*
 * Reads, writes and validates the setup binary layout tagged Default_V30n on top of
 * DataFileNx20v24x. Each override first runs the matching base step and returns its error code
 * unchanged, then handles the fields this layout adds: one export-privacy byte and one St2Disable
 * byte for each of 192 channel records. The added fields have their own 16-bit sum, which is
 * checked on load and rewritten on save, next to the main sum at OFS_SUM. The version and size
 * checks accept this layout's exact values and pass every other value to the base class.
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
    /// Each virtual step extends the DataFileNx20v24x step instead of replacing it, and
    /// DataFileNx20v31x below builds on this class the same way.
    /// </summary>
    public class DataFileNx20v30x : DataFileNx20v24x
    {
        public DataFileNx20v30x()
        {
        }

        /// <summary>
        /// Decodes the added fields from the raw file image into propRec after the base layout is
        /// decoded. Returns NIERR_SUCCESS, the base error, or SETUPNX_ERR_SETFILE when the
        /// added-field sum does not match.
        /// </summary>
        protected override unsafe int LoadBinNx(void* pDat, int nFileSize, RecProperties propRec)
        {
            int ret;

            // The base fields must decode first; on any error nothing below touches propRec.
            ret = base.LoadBinNx(pDat, nFileSize, propRec);
            if (ret != NiErr.NIERR_SUCCESS)
            {
                return ret;
            }

            UInt16 calcSum, readSum;

            // The sum covers the 8 bytes that start at OFS_bExportPrivacy and is compared with the
            // 16-bit word stored at OFS_AddDataSum80. A mismatch rejects the whole file.
            calcSum = SETUP_SumValue((byte*)pDat + (uint)eOffsetNx.OFS_bExportPrivacy, 8);

            readSum = *(ushort*)((byte*)pDat + (uint)eOffsetNx.OFS_AddDataSum80);
            if (calcSum != readSum)
            {
                // X04 prints each sum as four hex digits, for example 0x00AF, so the computed and
                // stored values line up in the log.
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 76, calcSum, readSum));
                return NiErr.SETUPNX_ERR_SETFILE;
            }

            //set sum
            *(ushort*)((byte*)pDat + (uint)eOffsetNx.OFS_SUM) = SETUP_SumValue((byte*)pDat, (uint)eOffsetNx.OFS_SUM - 32);


            // The line above has just rewritten the main sum at OFS_SUM in pDat over the first
            // OFS_SUM - 32 bytes, so loading changes the caller's buffer.
            propRec.SetValue((int)ePropListNx20v30x.ExportPrivacy, *((byte*)pDat + (uint)eOffsetNx.OFS_bExportPrivacy));

            {
                int i;
                byte* p;
                // Channel 0's St2Disable byte is at OFS_bSt2Disable inside the extended camera
                // block, and the SIZ_CHANNEL_EXT * 0 term adds nothing. Channel i is read at that
                // start plus i * SIZ_CHANNEL_EXT, so channel 3 is at start + 3 * SIZ_CHANNEL_EXT.
                p = (byte*)pDat + (uint)eOffsetNx.OFS_bCameraComExt + (uint)eOffsetNxV30x.OFS_bSt2Disable + (uint)eOffsetNxV30x.SIZ_CHANNEL_EXT * 0;
                // The count of 192 is fixed and nFileSize is not checked, so the caller's buffer
                // must reach the last channel record.
                for (i = 0; i < 192; i++)
                {
                    propRec.SetValue((int)ePropListNx20v30x.St2Disable, i, *p);
                    p += (int)eOffsetNxV30x.SIZ_CHANNEL_EXT;
                }
            }

            return NiErr.NIERR_SUCCESS;
        }

        /// <summary>
        /// Encodes propRec into pDat in this order: the base layout, the signature at offset 0, the
        /// added bytes, the 8-byte section sum at OFS_AddDataSum80, and last the main sum over the
        /// first OFS_SUM bytes. The section sum is written before the main sum is taken, so the
        /// main sum includes it whenever OFS_AddDataSum80 lies below OFS_SUM.
        /// </summary>
        protected override unsafe int SaveBinNx(void* pDat, int nFileSize, RecProperties propRec)
        {
            int ret;

            // The base step must succeed first. After it, DSO_BIN_SIGN is written at offset 0
            // again over whatever the base left there.
            ret = base.SaveBinNx(pDat, nFileSize, propRec);
            if (ret != NiErr.NIERR_SUCCESS)
            {
                return ret;
            }

            *(int*)pDat = DSO_BIN_SIGN;

            // iBuf is reused for every property read. Each value keeps only its low 8 bits when
            // stored, so 300 (0x12C) is written as 0x2C, which is 44.
            int iBuf = 0;
            propRec.GetValue((int)ePropListNx20v30x.ExportPrivacy, ref iBuf);
            *(sbyte*)((byte*)pDat + (uint)eOffsetNx.OFS_bExportPrivacy) = (sbyte)iBuf;

            {
                int i;
                byte* p;
                // Uses the same start and SIZ_CHANNEL_EXT stride as LoadBinNx, so load and save
                // agree on where each channel's byte lives.
                p = (byte*)pDat + (uint)eOffsetNx.OFS_bCameraComExt + (uint)eOffsetNxV30x.OFS_bSt2Disable + (uint)eOffsetNxV30x.SIZ_CHANNEL_EXT * 0;
                for (i = 0; i < 192; i++)
                {
                    propRec.GetValue((int)ePropListNx20v30x.St2Disable, i, ref iBuf);
                    *p = (byte)iBuf;
                    p += (int)eOffsetNxV30x.SIZ_CHANNEL_EXT;
                }
            }
            
            *(ushort*)((byte*)pDat + (uint)eOffsetNx.OFS_AddDataSum80) = SETUP_SumValue((byte*)pDat + (uint)eOffsetNx.OFS_bExportPrivacy, 8);

            *(ushort*)((byte*)pDat + (uint)eOffsetNx.OFS_SUM) = SETUP_SumValue((byte*)pDat, (uint)eOffsetNx.OFS_SUM);
            return NiErr.NIERR_SUCCESS;
        }

        /// <summary>
        /// Appends CSV display rows to recProp after the base rows. Returns the base error, or
        /// SETUPNX_ERR_SETFILE on a section-sum mismatch.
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

            // Runs only when the file's version word is at most Default_V30n. A file with a higher
            // version gets no rows from this override.
            if ((ushort)nSoftwareVersionNX.Default_V30n >= *(ushort*)((byte*)pDat + (uint)eOffsetNx.OFS_wFileVersion))
            {
                RecProperties objRec;

                // This fresh RecPropertiesNx2V30x is used only to turn raw bytes into display text
                // through GetString, and InitFuncs(true) is called on it before any lookup.
                objRec = new RecPropertiesNx2V30x();
                objRec.InitFuncs(true);

                strTmp = null;

                {
                    UInt16 calcSum, readSum;

                    // This is the same 8-byte check as in LoadBinNx. A bad section ends the
                    // export, but rows the base has already added stay in recProp.
                    calcSum = SETUP_SumValue((byte*)pDat + (uint)eOffsetNx.OFS_bExportPrivacy, 8);

                    readSum = *(ushort*)((byte*)pDat + (uint)eOffsetNx.OFS_AddDataSum80);
                    if (calcSum != readSum)
                    {
                        AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 398, calcSum, readSum));
                        return NiErr.SETUPNX_ERR_SETFILE;
                    }
                }

                // GetString maps the stored ExportPrivacy byte to text. Any nonzero return sets
                // the row value to empty instead of keeping the earlier strTmp.
                if (objRec.GetString((int)ePropListNx20v30x.ExportPrivacy, *((byte*)pDat + (uint)eOffsetNx.OFS_bExportPrivacy), ref strTmp) != 0) strTmp = string.Empty;
                RecStructData data = new RecStructData("sNwCamComExt.bSt2Disable", strTmp,
                    6010012, 6030002, 6030239, -1, -1, -1);
                recProp.Add(data);
            }

            return NiErr.NIERR_SUCCESS;
        }

        /// <summary>
        /// Checks the version word with CheckVerBin and then the length with CheckSizeBin. It stops
        /// at the first failure and logs the version in hex.
        /// </summary>
        protected override unsafe int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
        {
            int lRet;

            lRet = CheckVerBin(*(UInt16*)(pFileBuf + (uint)eOffsetNx.OFS_wFileVersion));
            if (NiErr.NIERR_SUCCESS != lRet)
            {
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 206, *(UInt16*)(pFileBuf + (uint)eOffsetNx.OFS_wFileVersion)));
                return lRet;
            }

            lRet = CheckSizeBin(dwFileLen);
            if (NiErr.NIERR_SUCCESS != lRet)
            {
                AppLog.Write("Size Error!:" + 214);
                return lRet;
            }

            return NiErr.NIERR_SUCCESS;
        }

        /// <summary>
        /// SetupVerBin stamps this value and ValidSetupFileBinCsv compares against it. Subclasses
        /// override it, and SetupVerBin calls it virtually.
        /// </summary>
        protected override ushort GetSoftwareVersion()
        {
            return (ushort)nSoftwareVersionNX.Default_V30n;
        }

        /// <summary>
        /// Reports FILESIZE_SETNWSAVEBIN_43, the same length that CheckSizeBinAll accepts directly.
        /// </summary>
        protected override int GeFileSizeNx4()
        {
            return (int)eFileSizeNx.FILESIZE_SETNWSAVEBIN_43;
        }

        /// <summary>
        /// Writes this layout's version and, in the next 16-bit word, the sum of its two bytes. For
        /// version 0x1234 that word is 0x12 + 0x34 = 0x46.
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
        /// Compares the byte at offset 8 with MODEL_TYPE_NX2, and runs the full version and size
        /// tests only for files at least as new as Default_V30n. Does not call the base
        /// implementation.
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
            // If the file version is below Default_V30n, both checks below are skipped and the
            // method returns NIERR_SUCCESS.
            if (GetSoftwareVersion() <= wFileVersion)
            {
                liRet = CheckVerBinAll(wFileVersion);
                if (NiErr.NIERR_SUCCESS != liRet)
                {
                    AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 247, *(UInt16*)(pFileBuf + (uint)eOffsetNx.OFS_wFileVersion)));
                    return liRet;
                }

                liRet = CheckSizeBinAll(dwFileLen);
                if (NiErr.NIERR_SUCCESS != liRet)
                {
                    AppLog.Write("Size Error!:" + 255);
                    return liRet;
                }
            }

            return NiErr.NIERR_SUCCESS;
        }

        /// <summary>
        /// Accepts exactly Default_V30n and passes any other version to the base class, so the
        /// chain of layouts decides.
        /// </summary>
        protected override int CheckVerBinAll(ushort fileVersion)
        {
            if (fileVersion != (ushort)nSoftwareVersionNX.Default_V30n)
            {
                return base.CheckVerBinAll(fileVersion);
            }

            return NiErr.NIERR_SUCCESS;
        }

        /// <summary>
        /// Accepts exactly FILESIZE_SETNWSAVEBIN_43 and passes any other length to the base class
        /// check.
        /// </summary>
        protected override int CheckSizeBinAll(int len)
        {
            if ((int)eFileSizeNx.FILESIZE_SETNWSAVEBIN_43 != len)
            {
                return base.CheckSizeBinAll(len);
            }

            return NiErr.NIERR_SUCCESS;
        }
    }
}
