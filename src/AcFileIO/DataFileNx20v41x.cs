/*
 * Extends the Default_V40n layout with a PoeSupErrDetect byte and 8 consecutive GpioExt bytes.
 * Load, save and CSV export run the v40x step first and then handle these fields. The 8 GpioExt
 * bytes have their own 16-bit sum at OFS_AddDataSum8, which is checked on load and export and
 * rewritten after the main sum on save. Version and size acceptance add Default_V41n and
 * FILESIZE_SETNWSAVEBIN_46 to the chain.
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
    /// Derives from DataFileNx20v40x, so every step first passes through the v30x, v31x and v40x
    /// handling.
    /// </summary>
    public class DataFileNx20v41x : DataFileNx20v40x
    {
        public DataFileNx20v41x()
        {
        }

        /// <summary>
        /// Returns the base error, SETUPNX_ERR_SETFILE when the GpioExt sum does not match, or
        /// NIERR_SUCCESS after storing the new fields in propRec.
        /// </summary>
        protected override unsafe int LoadBinNx(void* pDat, int nFileSize, RecProperties propRec)
        {
            int ret;

            ret = base.LoadBinNx(pDat, nFileSize, propRec);
            if (ret != NiErr.NIERR_SUCCESS)
            {
                return ret;
            }

            UInt16 calcSum, readSum;

            // The check covers the 8 GpioExt bytes and is compared with the word at
            // OFS_AddDataSum8.
            calcSum = SETUP_SumValue((byte*)pDat + (uint)eOffsetNx.OFS_GpioExt, 8);

            readSum = *(ushort*)((byte*)pDat + (uint)eOffsetNx.OFS_AddDataSum8);
            if (calcSum != readSum)
            {
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 75, calcSum, readSum));
                return NiErr.SETUPNX_ERR_SETFILE;
            }

            // PoeSupErrDetect is a single byte stored as a plain integer.
            propRec.SetValue((int)ePropListNx20v41x.PoeSupErrDetect, *((byte*)pDat + (uint)eOffsetNx.OFS_PoeSupErrDetect));

            {
                int i;
                byte* p;

                // GpioExt bytes are contiguous, one per index, so index i is at OFS_GpioExt + i
                // and the loop steps by one byte.
                p = (byte*)pDat + (uint)eOffsetNx.OFS_GpioExt;
                for (i = 0; i < 8; i++)
                {
                    propRec.SetValue((int)ePropListNx20v41x.GpioExt, i, *p);
                    p ++;
                }
            }


            return NiErr.NIERR_SUCCESS;
        }

        /// <summary>
        /// Writes PoeSupErrDetect and the 8 GpioExt bytes after the v40x save. It then writes the
        /// main sum over the first OFS_SUM bytes, and after that the 8-byte GpioExt sum.
        /// </summary>
        protected override unsafe int SaveBinNx(void* pDat, int nFileSize, RecProperties propRec)
        {
            int ret;

            ret = base.SaveBinNx(pDat, nFileSize, propRec);
            if (ret != NiErr.NIERR_SUCCESS)
            {
                return ret;
            }

            *(int*)pDat = DSO_BIN_SIGN;

            // Every value keeps only its low 8 bits when written, so -1 is stored as 0xFF.
            int iBuf = 0;

            propRec.GetValue((int)ePropListNx20v41x.PoeSupErrDetect, ref iBuf);
            *(sbyte*)((byte*)pDat + (uint)eOffsetNx.OFS_PoeSupErrDetect) = (sbyte)iBuf;

            {
                byte* p;

                // Writes the same 8 contiguous bytes that LoadBinNx reads, in index order.
                p = (byte*)pDat + (uint)eOffsetNx.OFS_GpioExt;
                for (int j = 0; j < 8;j++)
                {
                    propRec.GetValue((int)ePropListNx20v41x.GpioExt, j, ref iBuf);
                    *p = (byte)iBuf;
                    p++;
                }
            }

            *(ushort*)((byte*)pDat + (uint)eOffsetNx.OFS_SUM) = SETUP_SumValue((byte*)pDat, (uint)eOffsetNx.OFS_SUM);
            *(ushort*)((byte*)pDat + (uint)eOffsetNx.OFS_AddDataSum8) = SETUP_SumValue((byte*)pDat + (uint)eOffsetNx.OFS_GpioExt, 8);

            return NiErr.NIERR_SUCCESS;
        }

        /// <summary>
        /// Appends CSV rows for this layout when the file version is at most Default_V41n, after
        /// the 8-byte GpioExt check. On a mismatch it returns SETUPNX_ERR_SETFILE with the earlier
        /// rows kept.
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

            // A file whose version is above Default_V41n gets no rows from this block.
            if ((ushort)nSoftwareVersionNX.Default_V41n >= *(ushort*)((byte*)pDat + (uint)eOffsetNx.OFS_wFileVersion))
            {
                RecProperties objRec;

                // RecPropertiesNx2V41x provides the value-to-text lookups for PoeSupErrDetect and
                // GpioExt.
                objRec = new RecPropertiesNx2V41x();
                objRec.InitFuncs(true);

                strTmp = null;

                {
                    UInt16 calcSum, readSum;

                    calcSum = SETUP_SumValue((byte*)pDat + (uint)eOffsetNx.OFS_GpioExt, 8);

                    readSum = *(ushort*)((byte*)pDat + (uint)eOffsetNx.OFS_AddDataSum8);
                    if (calcSum != readSum)
                    {
                        AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 383, calcSum, readSum));
                        return NiErr.SETUPNX_ERR_SETFILE;
                    }
                }

                // A nonzero GetString return leaves the PoeSupErrDetect row value empty.
                if (objRec.GetString((int)ePropListNx20v41x.PoeSupErrDetect, *((byte*)pDat + (uint)eOffsetNx.OFS_PoeSupErrDetect), ref strTmp) != 0) strTmp = string.Empty;
                RecStructData data = new RecStructData("sMaintenance.bPoeSupErrDetect", strTmp,
                    6010017, 6080002, 6080235, -1, -1, -1);
                recProp.Add(data);


                {
                    int i;
                    byte* p2;
                    // Only GpioExt bytes 1 and 2 are exported. p2 starts one byte past
                    // OFS_GpioExt, the rows are labelled [1] and [2], and the fourth id is 6000391
                    // + i. Byte 0 and bytes 3 to 7 appear in no row.
                    p2 = (byte*)pDat + (uint)eOffsetNx.OFS_GpioExt + 1;

                    for (i = 0; i < 2; i++)
                    {
                        // Each byte is turned into text with the GpioExt lookup and blanked on a
                        // nonzero return.
                        if (objRec.GetString((int)ePropListNx20v41x.GpioExt, *p2, ref strTmp) != 0) strTmp = string.Empty;
                        RecStructData data2 = new RecStructData(string.Format("sSecPcTls.bVersion[{0}]", i+1), strTmp,
                            6010019, 6040279, 6040281, 6000391 + i, -1, -1);
                        recProp.Add(data2);

                        p2 ++;
                    }
                }

            }

            return NiErr.NIERR_SUCCESS;
        }

        /// <summary>
        /// Checks the version with CheckVerBin and the length with CheckSizeBin, returning and
        /// logging the first failure.
        /// </summary>
        protected override unsafe int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
        {
            int lRet;

            lRet = CheckVerBin(*(UInt16*)(pFileBuf + (uint)eOffsetNx.OFS_wFileVersion));
            if (NiErr.NIERR_SUCCESS != lRet)
            {
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 191, *(UInt16*)(pFileBuf + (uint)eOffsetNx.OFS_wFileVersion)));
                return lRet;
            }

            lRet = CheckSizeBin(dwFileLen);
            if (NiErr.NIERR_SUCCESS != lRet)
            {
                AppLog.Write("Size Error!:" + 199);
                return lRet;
            }

            return NiErr.NIERR_SUCCESS;
        }

        /// <summary>
        /// Gives Default_V41n as the version that SetupVerBin stamps and ValidSetupFileBinCsv
        /// compares against.
        /// </summary>
        protected override ushort GetSoftwareVersion()
        {
            return (ushort)nSoftwareVersionNX.Default_V41n;
        }

        /// <summary>
        /// Reports FILESIZE_SETNWSAVEBIN_46, the length CheckSizeBinAll accepts directly.
        /// </summary>
        protected override int GeFileSizeNx4()
        {
            return (int)eFileSizeNx.FILESIZE_SETNWSAVEBIN_46;
        }

        /// <summary>
        /// Writes the version word and a check word equal to the sum of its two bytes, for example
        /// 0x0102 gives 0x01 + 0x02 = 0x03.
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
        /// Requires MODEL_TYPE_NX2 at byte 8. The version and size tests run only for files at
        /// least as new as Default_V41n; older files return NIERR_SUCCESS.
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
                    AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 232, *(UInt16*)(pFileBuf + (uint)eOffsetNx.OFS_wFileVersion)));
                    return liRet;
                }

                liRet = CheckSizeBinAll(dwFileLen);
                if (NiErr.NIERR_SUCCESS != liRet)
                {
                    AppLog.Write("Size Error!:" + 240);
                    return liRet;
                }
            }

            return NiErr.NIERR_SUCCESS;
        }

        /// <summary>
        /// Default_V41n is accepted here, and other versions go down the chain to the older
        /// layouts.
        /// </summary>
        protected override int CheckVerBinAll(ushort fileVersion)
        {
            if (fileVersion != (ushort)nSoftwareVersionNX.Default_V41n)
            {
                return base.CheckVerBinAll(fileVersion);
            }

            return NiErr.NIERR_SUCCESS;
        }

        /// <summary>
        /// FILESIZE_SETNWSAVEBIN_46 is accepted here, and other lengths go to the v40x check and
        /// below.
        /// </summary>
        protected override int CheckSizeBinAll(int len)
        {
            if ((int)eFileSizeNx.FILESIZE_SETNWSAVEBIN_46 != len)
            {
                return base.CheckSizeBinAll(len);
            }

            return NiErr.NIERR_SUCCESS;
        }
    }
}
