/*
 * Adds the version-4.3 layout on top of the 4.2 handler: a one-byte extended event recording flag
 * at offset 125896, protected by its own checksum. That checksum covers the 8 bytes 125896 to
 * 125903 and is stored as a ushort at 125904. The CSV listing also gains an entry for the byte at
 * 125887. Loading and saving call the 4.2 base first and stop on its error, so every older field
 * is handled before the 4.3 block. The block checksum is verified before the flag is used and
 * rewritten after the flag is stored, and the version and size checks mirror the 4.2 class with
 * the 4.3 constants.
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
    #region "DataFileNx20v43x"

    public class DataFileNx20v43x : DataFileNx20v42x
    {
        #region DataFileNx20v43x
        /// <summary>
        /// コンストラクタ
        /// </summary>
        unsafe public DataFileNx20v43x()
        {
        }

        unsafe protected override int LoadBinNx(void* pDat, int nFileSize, RecProperties propRec)
        {
            // The 4.2 base, and through it the older classes, read their fields before the 4.3
            // block is examined.
            int ret = base.LoadBinNx(pDat, nFileSize, propRec);

            if (ret != (int)AcRtnStatus.RT_OK)
            {
                return ret;
            }

            // This 8-byte block checksum is separate from the main setup checksum. The block ends
            // at 125896 + 8 = 125904, exactly where the stored sum begins, so the sum word is not
            // part of its own input. On a mismatch both values are logged and
            // RT_FILE_CHECKSUM_ERROR is returned without setting the flag property.
            ushort uSum = SETUP_SumValue((byte*)pDat + 125896, 8);
            ushort uSumFile = ((ushort*)((byte*)pDat + 125904))[0];
            if (uSum != uSumFile)
            {
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 74, uSum, uSumFile));
                return AcRtnStatus.RT_FILE_CHECKSUM_ERROR;
            }

            // 拡張録画機能 0:OFF 1:ON
            propRec.SetValue((int)AcCSVReadWrite.enumNWSetup.BOOL_SNWSETUP_SEVENTONVIF_BEVERECEXTEND,
                             ((byte*)pDat)[125896]);

            return ret;
        }

        unsafe protected override int SaveBinNx(void* pDat, int nFileSize, RecProperties propRec)
        {
            // The 4.2 base computes its checksum over the first 119448 bytes; 125896 lies beyond
            // that range, so the byte written here does not change that checksum.
            int ret = base.SaveBinNx(pDat, nFileSize, propRec);
            if (ret != (int)AcRtnStatus.RT_OK)
            {
                return ret;
            }

            // Ident
            *(int*)pDat = DSO_BIN_SIGN;

            // EveRecExtend
            int tmpValue = 0;
            // Only the low byte of tmpValue is stored.
            propRec.GetValue((int)AcCSVReadWrite.enumNWSetup.BOOL_SNWSETUP_SEVENTONVIF_BEVERECEXTEND,
                ref tmpValue);
            // The block checksum below covers 8 bytes from this address; the other 7 bytes enter
            // the sum with whatever the buffer already holds.
            void* setupData = (byte*)pDat + 125896;
            *(sbyte*)(setupData) = (sbyte)(tmpValue);

            // Setup Checksum
            ((ushort*)pDat)[125904 / 2] =
                SETUP_SumValue((byte*)setupData, 8);
            return ret;
        }

        // NXセットアップファイル(.bin)⇒データベース
        unsafe protected override int LoadBinCsvNx(void* pDat, int nFileSize, ref List<RecStructData> recProp, string model)
        {
            string recStr = null;
            int ret;
            // Base entries are appended to recProp first, and they stay in the list even if the
            // checksum check below fails.
            ret = base.LoadBinCsvNx(pDat, nFileSize, ref recProp, model);
            if (ret != (int)AcRtnStatus.RT_OK)
            {
                return ret;
            }

            if (AcFileDataDef.NX_VERSION_BIN_V_4_3 >= ((ushort*)pDat)[AcFileDataDef.NX_VERSION_OFFSET / 2])
            {
                // A fresh 4.3 property table does the text conversion; InitFuncs(true) runs before
                // any GetString call on it.
                RecPropertiesNx2V43x propNx2v43x = new RecPropertiesNx2V43x();
                propNx2v43x.InitFuncs(true);
                recStr = null;

                // The block checksum is verified again because this path does not go through
                // LoadBinNx; on a mismatch the method returns before adding any 4.3 entry.
                ushort uSum = SETUP_SumValue((byte*)pDat + 125896, 8);
                ushort uSumFile = ((ushort*)((byte*)pDat + 125904))[0];
                if (uSum != uSumFile)
                {
                    AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 349, uSum, uSumFile));
                    return AcRtnStatus.RT_FILE_CHECKSUM_ERROR;
                }

                // 拡張録画機能
                if (propNx2v43x.GetString((int)AcCSVReadWrite.enumNWSetup.BOOL_SNWSETUP_SEVENTONVIF_BEVERECEXTEND, ((byte*)pDat)[125896], ref recStr) != 0)
                {
                    recStr = string.Empty;
                }
                // The entry names the field sEventOnvif.bEveRecExtend and uses the ON/OFF
                // conversion table; its text is the GetString result or empty text.
                RecStructData _recStructData = new RecStructData(
                                "sEventOnvif.bEveRecExtend",
                                recStr,
                                (int)AcConversionTable.TBL_CONTROL_ON_OFF,
                                (int)AcConversionTable.control_eve_rec_extend_csv,
                                (int)AcConversionTable.control_eve_rec_extend_csv_look,
                                (int)AcConversionTable.control_eve_rec_extend_description_csv,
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

                /// ssl用証明書の表示
                if (propNx2v43x.GetString((int)AcCSVReadWrite.enumNWSetup.BOOL_SSECPCTLS_BVERSION, ((byte*)pDat)[125887], ref recStr) != 0)
                {
                    // On a nonzero status the text is reset to empty, so the previous field's text
                    // is not carried into this entry.
                    recStr = string.Empty;
                }
                // The byte at 125887 lies before the checksummed block at 125896, so the checksum
                // check above does not cover it. The variable is reused for a new entry object.
                _recStructData =
                    new RecStructData(
                        "sSecPcTls.bVersion[3]",
                        recStr,
                        (int)AcConversionTable.TBL_SECPCTLS_BVERSION,
                        (int)AcConversionTable.control_secpctls_bversion_csv,
                        (int)AcConversionTable.control_secpctls_certificate_day_description_csv_view,
                        (int)AcConversionTable.value_secpctls_certificate_day_description_csv_view,
                        -1,
                        -1);

                recProp.Add(
                    _recStructData
                    );

                var recData = _recStructData as IDisposable;
                if (recData != null)
                {
                    recData.Dispose();
                }
            }
            return ret;
        }

        /// <summary>
        /// NXセットアップファイル(.bin)の確認
        /// </summary>
        /// <param name="pFileBuf">ファイルデータへのポインタ</param>
        /// <param name="dwFileLen">ファイルサイズ</param>
        /// <returns>処理結果</returns>
        unsafe protected override int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
        {
            int nRtn;

            // The version is checked before the size, so only the first failure is logged and
            // returned.
            nRtn = CheckVerBin(((ushort*)pFileBuf)[AcFileDataDef.NX_VERSION_OFFSET / 2]);
            if (AcRtnStatus.RT_OK != nRtn)
            {
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 157,
                    ((ushort*)pFileBuf)[AcFileDataDef.NX_VERSION_OFFSET / 2]));
                return nRtn;
            }

            nRtn = CheckSizeBin(dwFileLen);
            if (AcRtnStatus.RT_OK != nRtn)
            {
                AppLog.Write("Size Error!:" + 165);
                return nRtn;
            }
            return (int)AcRtnStatus.RT_OK;
        }

        protected override ushort GetSoftwareVersion()
        {
            // Returned to SetupVerBin and ValidSetupFileBinCsv, so both stamp and compare the 4.3
            // version on instances of this class.
            return AcFileDataDef.NX_VERSION_BIN_V_4_3;
        }

        protected override int GeFileSizeNx4()
        {
            // CheckSizeBin compares the file length against this value with exact equality.
            return AcFileDataDef.NX_FILE_SIZE_BIN_T5_V4_3;
        }

        /// <summary>
        /// バージョン情報のセットアップ
        /// </summary>
        /// <param name="pDat">データファイルのポインタ</param>
        /// <returns>処理結果</returns>
        unsafe protected override int SetupVerBin(void* pDat)
        {
            // The flag word is the sum of the two version bytes, computed exactly as in the 4.2
            // class.
            ushort nNewVer = GetSoftwareVersion();
            // バージョン設定
            ((ushort*)pDat)[AcFileDataDef.NX_VERSION_OFFSET / 2] = nNewVer;
            ((short*)pDat)[AcFileDataDef.NX_ASTFLAG_OFFSET / 2] =
                (short)((nNewVer & 0x00ff) + ((nNewVer >> 8) & 0x00ff));

            return (int)AcRtnStatus.RT_OK;
        }

        /// <summary>
        /// CSVファイル保存設定時の、NXセットアップファイルの確認
        /// </summary>
        /// <param name="pFileBuf">ファイルデータへのポインタ</param>
        /// <param name="dwFileLen">ファイルサイズ</param>
        /// <returns>処理結果</returns>
        unsafe protected override int ValidSetupFileBinCsv(byte* pFileBuf, int dwFileLen)
        {
            //モデル判定
            if (pFileBuf[AcFileDataDef.NX_MODEL_OFFSET] != AcFileDataDef.NX_MODEL_ANNAPURNA)
            {
                // A model mismatch is returned before the version is read.
                return AcRtnStatus.RT_MODEL_INCONSISTENCY_ERROR;
            }

            int nRtn;
            ushort tmpValue = ((ushort*)pFileBuf)[AcFileDataDef.NX_VERSION_OFFSET / 2];
            // Files older than 4.3 skip the version and size checks and return RT_OK.
            if (GetSoftwareVersion() <= tmpValue)
            {
                nRtn = CheckVerBinAll(tmpValue);
                if (AcRtnStatus.RT_OK != nRtn)
                {
                    AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 198,
                        ((ushort*)pFileBuf)[AcFileDataDef.NX_VERSION_OFFSET / 2]));
                    return nRtn;
                }

                nRtn = CheckSizeBinAll(dwFileLen);
                if (AcRtnStatus.RT_OK != nRtn)
                {
                    AppLog.Write("Size Error!:" + 206);
                    return nRtn;
                }
            }
            return AcRtnStatus.RT_OK;
        }

        protected override int CheckVerBinAll(ushort fileVersion)
        {
            // Exactly 4.3 is accepted; any other version goes to the 4.2 check.
            if (AcFileDataDef.NX_VERSION_BIN_V_4_3 != fileVersion) return base.CheckVerBinAll(fileVersion);
            return (int)AcRtnStatus.RT_OK;
        }

        protected override int CheckSizeBinAll(int len)
        {
            // Exactly the 4.3 size is accepted; any other length goes to the 4.2 check.
            if (AcFileDataDef.NX_FILE_SIZE_BIN_T5_V4_3 != len) return base.CheckSizeBinAll(len);
            return (int)AcRtnStatus.RT_OK;
        }


        #endregion
    }
    #endregion
}
