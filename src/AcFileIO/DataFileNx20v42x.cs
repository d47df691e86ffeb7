/*
 * Extends the version-4.1 setup file handler with one more field, a subnet-only flag stored as a
 * single byte at offset 112129, and raises the expected version and file size to the 4.2
 * constants. Each load, save and listing override calls the base implementation first and returns
 * at once on any non-OK status, so the older fields are handled before this class adds its own.
 * Saving rewrites the signature and computes the setup checksum last, so the checksum covers the
 * new flag. The version and size checks accept exactly the 4.2 values and leave any other value to
 * the base implementation.
 */
using System;
using System.Text;
using System.Data;
using System.IO;
using System.Collections.Generic;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    #region "DataFileNx20v42x"

    public class DataFileNx20v42x : DataFileNx20v41x
    {
        #region DataFileNx20v42x

        unsafe public DataFileNx20v42x()
        {
        }

        unsafe protected override int LoadBinNx(void* pDat, int nFileSize, RecProperties propRec)
        {
            // The base reads all earlier fields first; if it fails, its status is returned
            // unchanged and the flag byte is never read.
            int ret = base.LoadBinNx(pDat, nFileSize, propRec);

            if (ret != (int)AcRtnStatus.RT_OK)
            {
                return ret;
            }

            // The raw byte at offset 112129 is passed on with no range check at this level.
            propRec.SetValue((int)AcCSVReadWrite.enumNWSetup.BOOL_SNWSETUP_SNWSNMP_BSUBNETONLY,
                             ((byte*)pDat)[112129]);

            return ret;
        }

        unsafe protected override int SaveBinNx(void* pDat, int nFileSize, RecProperties propRec)
        {
            // Base fields are written first so the checksum computed at the end of this method
            // covers them as well.
            int ret = base.SaveBinNx(pDat, nFileSize, propRec);
            if (ret != (int)AcRtnStatus.RT_OK)
            {
                return ret;
            }

            // Ident
            *(int*)pDat = DSO_BIN_SIGN;

            // SubNetOnly
            int tmpValue = 0;
            // GetValue fills tmpValue by reference and the cast keeps only its low byte. The
            // checksum is then computed over bytes 0 to 119447 and stored at byte offset 119448
            // (ushort index 59724), so it includes both the signature and this flag.
            propRec.GetValue((int)AcCSVReadWrite.enumNWSetup.BOOL_SNWSETUP_SNWSNMP_BSUBNETONLY, ref tmpValue);
            ((sbyte*)pDat)[112129] =
                (sbyte)(tmpValue);

            // Setup Checksum
            ((ushort*)pDat)[119448 / 2] =
                SETUP_SumValue((byte*)pDat, 119448u);
            return ret;
        }

        // NXセットアップファイル(.bin)⇒データベース
        unsafe protected override int LoadBinCsvNx(void* pDat, int nFileSize, ref List<RecStructData> recProp, string model)
        {
            string recStr = null;
            int ret;
            // The base appends its own entries to recProp first; on failure nothing is added here.
            ret = base.LoadBinCsvNx(pDat, nFileSize, ref recProp, model);
            if (ret != (int)AcRtnStatus.RT_OK)
            {
                return ret;
            }

            // bSubNetOnlyサブネット外からのアクセスを禁止
            if (AcFileDataDef.NX_VERSION_BIN_V_4_2 >= ((ushort*)pDat)[AcFileDataDef.NX_VERSION_OFFSET / 2])
            {
                RecPropertiesNx2V42x propNx2v42x = new RecPropertiesNx2V42x();
                propNx2v42x.InitFuncs(true);
                recStr = null;
                // GetString turns the raw byte into display text through the 4.2 property table; a
                // nonzero status leaves empty text in the entry instead of failing the load.
                if (propNx2v42x.GetString((int)AcCSVReadWrite.enumNWSetup.BOOL_SNWSETUP_SNWSNMP_BSUBNETONLY, ((byte*)pDat)[112129], ref recStr) != 0)
                {
                    recStr = string.Empty;
                }

                RecStructData _recStructData = new RecStructData(
                                "sNWSetup.sNwSnmp.bSubNetOnly",
                                recStr,
                                (int)AcConversionTable.TBL_CONTROL_ENABLE_DISABLE,
                                (int)AcConversionTable.control_subnet_only_description_csv,
                                (int)AcConversionTable.control_subnet_only_description_csv_look,
                                -1,
                                -1,
                                -1);
                recProp.Add(
                            _recStructData
                            );

                var recStructData = _recStructData as IDisposable;
                if (recStructData != null)
                {
                    recStructData.Dispose();
                }
            }




            return ret;
        }

        unsafe protected override int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
        {
            int nRtn;

            // The version is checked before the size, so a file with both wrong reports only the
            // version error.
            nRtn = CheckVerBin(((ushort*)pFileBuf)[AcFileDataDef.NX_VERSION_OFFSET / 2]);
            if (AcRtnStatus.RT_OK != nRtn)
            {
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 158,
                    ((ushort*)pFileBuf)[AcFileDataDef.NX_VERSION_OFFSET / 2]));
                return nRtn;
            }

            nRtn = CheckSizeBin(dwFileLen);
            if (AcRtnStatus.RT_OK != nRtn)
            {
                AppLog.Write("Size Error!:" + 166);
                return nRtn;
            }

            return (int)AcRtnStatus.RT_OK;
        }

        protected override ushort GetSoftwareVersion()
        {
            // Virtual hook read by SetupVerBin and ValidSetupFileBinCsv; the 4.3 subclass
            // overrides it to move both the written and the compared version forward.
            return AcFileDataDef.NX_VERSION_BIN_V_4_2;
        }
        protected override int GeFileSizeNx4()
        {
            // CheckSizeBin in the NX300 base requires the file length to equal this value exactly.
            return AcFileDataDef.NX_FILE_SIZE_BIN_T5_V4_2;
        }

        unsafe protected override int SetupVerBin(void* pDat)
        {
            // The version comes from the virtual GetSoftwareVersion, so a subclass stamps its own
            // version. The word at NX_ASTFLAG_OFFSET receives the sum of the version's two bytes;
            // a version word of 0x0102, for example, gives 0x01 + 0x02 = 3.
            ushort nNewVer = GetSoftwareVersion();
            // バージョン設定
            ((ushort*)pDat)[AcFileDataDef.NX_VERSION_OFFSET / 2] = nNewVer;
            ((short*)pDat)[AcFileDataDef.NX_ASTFLAG_OFFSET / 2] =
                (short)((nNewVer & 0x00ff) + ((nNewVer >> 8) & 0x00ff));

            return AcRtnStatus.RT_OK;
        }

        unsafe protected override int ValidSetupFileBinCsv(byte* pFileBuf, int dwFileLen)
        {
            //モデル判定
            if (pFileBuf[AcFileDataDef.NX_MODEL_OFFSET] != AcFileDataDef.NX_MODEL_ANNAPURNA)
            {
                // The model byte is checked before anything else, so a wrong model is reported
                // even when the version is also wrong.
                return AcRtnStatus.RT_MODEL_INCONSISTENCY_ERROR;
            }

            int nRtn;
            ushort tmpValue = ((ushort*)pFileBuf)[AcFileDataDef.NX_VERSION_OFFSET / 2];
            // Files older than this class's version skip both checks and pass. Files at this
            // version or newer must pass both the version check and the size check.
            if (GetSoftwareVersion() <= tmpValue)
            {
                nRtn = CheckVerBinAll(tmpValue);
                if (AcRtnStatus.RT_OK != nRtn)
                {
                    AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 199,
                        ((ushort*)pFileBuf)[AcFileDataDef.NX_VERSION_OFFSET / 2]));
                    return nRtn;
                }

                nRtn = CheckSizeBinAll(dwFileLen);
                if (AcRtnStatus.RT_OK != nRtn)
                {
                    AppLog.Write("Size Error!:" + 207);
                    return nRtn;
                }

            }
            return AcRtnStatus.RT_OK;
        }

        protected override int CheckVerBinAll(ushort fileVersion)
        {
            // Exactly 4.2 is accepted here; any other value is left to the base class to decide.
            if (AcFileDataDef.NX_VERSION_BIN_V_4_2 != fileVersion) return base.CheckVerBinAll(fileVersion);
            return (int)AcRtnStatus.RT_OK;
        }

        protected override int CheckSizeBinAll(int len)
        {
            // Exactly the 4.2 size is accepted here; any other length is left to the base class to
            // decide.
            if (AcFileDataDef.NX_FILE_SIZE_BIN_T5_V4_2 != len) return base.CheckSizeBinAll(len);
            return (int)AcRtnStatus.RT_OK;
        }
        #endregion
    }
    #endregion
}
