/*
 * Reads and writes the v23x layer of an Nx40 setup binary on top of DataFileNx40v22x. Each
 * override first runs the base method and returns at once on its error code, then handles only the
 * bytes this layer adds. LoadBinNx checks the checksum of the per-user camera block at 303912,
 * then copies the vision and admin mode bytes and one display state per user and camera into
 * RecProperties. SaveBinNx writes the same bytes back, then recomputes the block checksum at
 * 320296 and the sum stored at 301912. LoadBinCsvNx turns those bytes into labelled RecStructData
 * rows. The version and size checks accept this layer's constants and pass any other value down to
 * the base class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Lorvolin.Bus.AdminConsole.AcDocument;
namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    public class DataFileNx40v23x : DataFileNx40v22x
    {
        public DataFileNx40v23x()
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
            // Older layers load first. A non-NO_ERR result from any of them is returned unchanged,
            // and none of this layer's bytes are read.
            int result = base.LoadBinNx(pDat, nFileSize, propRec);
            if (result != AcConst.NO_ERR) return result;

            ushort bgCheckSum;
            ushort readCheckSum;
            int pntRec;

            // ファイルのチェックサム値と読み込んだチェックサム値が異なる場合エラー
            readCheckSum = *(ushort*)((byte*)pDat + 320296);
            // The word stored at 320296 must equal SETUP_SumValue over the block at 303912, with
            // SETUP_RegPartition.s_nCam.Length as its length argument. On a mismatch the load
            // stops before any of this layer's values reach propRec, though values set by the base
            // layers stay set.
            bgCheckSum = SETUP_SumValue((byte*)pDat + 303912, SETUP_RegPartition.s_nCam.Length);
            if (bgCheckSum != readCheckSum)
            {
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 75, bgCheckSum, readCheckSum));
                return AcConst.RC_ERR_CHECKSUMERR;
            }

            // There is one mode byte per entry of SETUP_Setup_bVisionSetup, and entries are
            // SETUP_FUNC_PARAM_NAME bytes apart. Entry 2, for example, is read from 297287 + 2 ×
            // SETUP_FUNC_PARAM_NAME.
            for (int i = 0; i < SETUP_Setup_bVisionSetup.Length; i++)
            {
                propRec.SetValue(RecPropertiesNx4V23x.SECT_USER_SETUP_VISION_CAM_PAR_MODE, i
                               , *((byte*)pDat + 297287 + i * AcSize.SetupRegisterNx4.SETUP_FUNC_PARAM_NAME));
            }

            // Users form the outer loop and cameras the inner. The record index is k × camera
            // count + j: with four cameras, user 1 camera 2 is record 6, which starts at 303912 +
            // 6 × CAM_REG_USER_SIZE. Only the first two bytes of each record are read.
            for (int k = 0; k < SETUP_RegUser.s_nUsr.Length; ++k)
            {
                for (int j = 0; j < SETUP_RegUserCam.s_nCam.Length; ++j)
                {
                    pntRec = (k * SETUP_RegUserCam.s_nCam.Length + j) * RecPropertiesNx4V23x.CAM_REG_USER_SIZE;
                    // The two bytes collapse to one value. First byte 1 and second byte 1 gives 0.
                    // First byte 1 and any other second byte gives 1. A first byte other than 1
                    // gives 2, whatever the second byte holds.
                    if (1 == *((byte*)pDat + 303912 + pntRec))
                    {
                        if (1 == *((byte*)pDat + 303912 + pntRec + 1))
                        {
                            propRec.SetValue(RecPropertiesNx4V23x.SECT_CAM_PARTITION_CAM_DISP, k, j, 0);
                        }
                        else
                        {
                            propRec.SetValue(RecPropertiesNx4V23x.SECT_CAM_PARTITION_CAM_DISP, k, j, 1);
                        }
                    }
                    else
                    {
                        propRec.SetValue(RecPropertiesNx4V23x.SECT_CAM_PARTITION_CAM_DISP, k, j, 2);
                    }
                }
            }

            // A single admin entry, index 0, is read from 297211, which lies outside the
            // checksummed camera block.
            propRec.SetValue(RecPropertiesNx4V23x.SECT_USER_SETUP_ADMIN_CAM_PAR_MODE, 0
                           , *((byte*)pDat + 297211));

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
            // The save mirrors the load chain: base layers write their bytes first, and a failure
            // from any of them is returned before this layer writes anything.
            int result = base.SaveBinNx(pDat, nFileSize, propRec);
            if (result != AcConst.NO_ERR) return result;

            // camParMode is reused as the out value of every GetValue below. Each write casts it
            // to sbyte, so only its low byte reaches the file.
            int camParMode = 0;
            var encoder = Encoding.GetEncoding("utf-8");

            *((Int32*)pDat) = AcConst.LIC_ID;

            // This is the inverse of the load loop, using the same start and stride, so a mode
            // read from entry i is written back to the same byte.
            for (int i = 0; i < SETUP_Setup_bVisionSetup.Length; i++)
            {
                propRec.GetValue(RecPropertiesNx4V23x.SECT_USER_SETUP_VISION_CAM_PAR_MODE, i, ref camParMode);
                *((sbyte*)pDat + 297287 + i * AcSize.SetupRegisterNx4.SETUP_FUNC_PARAM_NAME) = (sbyte)camParMode;
            }
            for (int k = 0; k < SETUP_RegUser.s_nUsr.Length; ++k)
            {
                for (int j = 0; j < SETUP_RegUserCam.s_nCam.Length; ++j)
                {
                    propRec.GetValue(RecPropertiesNx4V23x.SECT_CAM_PARTITION_CAM_DISP, k, j, ref camParMode);
                    // The single display value is turned back into two bytes: 0 becomes (1,1), 1
                    // becomes (1,0) and any other value becomes (0,0). A record holding (0,1)
                    // therefore loads as 2 and is saved as (0,0).
                    if (camParMode == 0)
                    {
                        *((sbyte*)pDat + 303912 + (k * SETUP_RegUserCam.s_nCam.Length + j) * RecPropertiesNx4V23x.CAM_REG_USER_SIZE)
                            = 1;
                        *((sbyte*)pDat + 303912 + (k * SETUP_RegUserCam.s_nCam.Length + j) * RecPropertiesNx4V23x.CAM_REG_USER_SIZE + 1)
                            = 1;
                    }
                    else if (camParMode == 1)
                    {
                        *((sbyte*)pDat + 303912 + (k * SETUP_RegUserCam.s_nCam.Length + j) * RecPropertiesNx4V23x.CAM_REG_USER_SIZE)
                            = 1;
                        *((sbyte*)pDat + 303912 + (k * SETUP_RegUserCam.s_nCam.Length + j) * RecPropertiesNx4V23x.CAM_REG_USER_SIZE + 1)
                            = 0;
                    }
                    else
                    {
                        *((sbyte*)pDat + 303912 + (k * SETUP_RegUserCam.s_nCam.Length + j) * RecPropertiesNx4V23x.CAM_REG_USER_SIZE)
                            = 0;
                        *((sbyte*)pDat + 303912 + (k * SETUP_RegUserCam.s_nCam.Length + j) * RecPropertiesNx4V23x.CAM_REG_USER_SIZE + 1)
                            = 0;
                    }
                }
            }

            // The admin mode is the last field written. After it, the camera block sum goes to
            // 320296, then the sum of the first SETUP_Off_psnESMOUT bytes from offset 0, where
            // LIC_ID was written, goes to 301912. Computing the sums before the field writes would
            // store values that no longer match the bytes.
            propRec.GetValue(RecPropertiesNx4V23x.SECT_USER_SETUP_ADMIN_CAM_PAR_MODE, 0, ref camParMode);
            *((sbyte*)pDat + 297211) = (sbyte)camParMode;

            // チェックサム値作成
            *((ushort*)((byte*)pDat + 320296)) = SETUP_SumValue((byte*)pDat + 303912, SETUP_RegPartition.s_nCam.Length);
            *((ushort*)((byte*)pDat + 301912)) = SETUP_SumValue((byte*)pDat, SETUP_Off_psnESMOUT);


            return (int)AcConst.RC_ERR.NO_ERR;
        }

        /// <summary>
        /// Appends this layer's CSV rows after the rows the base layers appended to the shared
        /// list. The order is fixed: vision modes, then a bDisp and bCtrl pair per user and camera,
        /// then the admin mode.
        /// </summary>
        protected override unsafe int LoadBinCsvNx(void* pDat, int nFileSize, ref List<RecStructData> recProp, string model)
        {
            int result = base.LoadBinCsvNx(pDat, nFileSize, ref recProp, model);
            if (result != AcConst.NO_ERR) return result;


            RecPropertiesNx4V23x recData;
            string workString = null;

            // Only files whose version word at offset 4 is not newer than this layer's
            // SOFT_VERSION get these rows. For a newer file the block is skipped and NO_ERR is
            // still returned.
            if (*((UInt16*)((byte*)pDat + 4)) <= AcDefNx40V23x.SOFT_VERSION)
            {
                // A fresh RecPropertiesNx4V23x with InitFuncs(true) is used only to turn raw bytes
                // into display strings through GetString. Nothing from the file is stored in it.
                recData = new RecPropertiesNx4V23x();
                recData.InitFuncs(true);

                workString = null;

                ushort bgCheckSum;
                ushort readCheckSum;

                // This is the same block checksum as in LoadBinNx. On a mismatch the rows already
                // appended by base layers stay in recProp, and the error code is returned.
                readCheckSum = *(ushort*)((byte*)pDat + 320296);
                bgCheckSum = SETUP_SumValue((byte*)pDat + 303912, SETUP_RegPartition.s_nCam.Length);
                if (bgCheckSum != readCheckSum)
                {
                    AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 461, bgCheckSum, readCheckSum));
                    return AcConst.RC_ERR_CHECKSUMERR;
                }

                for (int i = 0; i < SETUP_Setup_bVisionSetup.Length; i++)
                {
                    // A nonzero result from GetString means no string was found for this byte. The
                    // row is still added, with an empty value, rather than skipped.
                    if (recData.GetString(RecPropertiesNx4V23x.SECT_USER_SETUP_VISION_CAM_PAR_MODE, *((byte*)pDat + 297287 + i * AcSize.SetupRegisterNx4.SETUP_FUNC_PARAM_NAME), ref workString)
                        != 0)
                    {
                        workString = string.Empty;
                    }
                    // The row label is built from the index: i = 3 gives
                    // pBinDat->sUserSetup.sAddUsr[3].bCamParMode. The same i also goes into the
                    // row's index arguments.
                    RecStructData recStru = new RecStructData(
                            string.Format("{0}{1}{2}"
                        , "pBinDat->sUserSetup.sAddUsr[", i, "].bCamParMode")
                        , workString
                        , AcCsvTag.ITEM_SETTING1_SETUP_VISON_AUTH_CAM_PARTITION_CAM_PAR,
                        AcCsvTag.CAT_SETTING1_CAMERA_SETUP, AcCsvTag.SHEET_CAM_USERAD_AUTH_CAM_PARTITION_CAM_PAR, -1, i, -1, 1);

                    recProp.Add(recStru);
                }

                for (int k = 0; k < SETUP_RegUser.s_nUsr.Length; ++k)
                {
                    for (int j = 0; j < SETUP_RegUserCam.s_nCam.Length; ++j)
                    {
                        // Unlike the mode rows, these two raw bytes are written as decimal text
                        // with no GetString lookup and no 0/1/2 mapping, so a byte of 1 becomes
                        // the text 1.
                        string bDisp = ((int)*((byte*)pDat + 303912 + (k * SETUP_RegUserCam.s_nCam.Length + j) * RecPropertiesNx4V23x.CAM_REG_USER_SIZE)).ToString();
                        string bCtrl = ((int)*((byte*)pDat + 303912 + (k * SETUP_RegUserCam.s_nCam.Length + j) * RecPropertiesNx4V23x.CAM_REG_USER_SIZE + 1)).ToString();
                        // Each user and camera pair yields two rows, bDisp then bCtrl. Both carry
                        // k and j as indices but have different sheet tags.
                        RecStructData recStru = new RecStructData(
                                string.Format("{0}{1}{2}{3}{4}"
                            , "pBinDat->sCamPartition.sUsr[", k, "].sCam[", j, "].bDisp")
                            , bDisp
                            , AcCsvTag.ITEM_SETTING1_CURRENT_CAM_PARTITION_CAM_SETTING,
                            AcCsvTag.CAT_SETTING1_SETTING1, AcCsvTag.SHEET_CAM_AUTH_CAMERA_DISPLAY_CONTROL
                            , -1, k, j, 1, 1);

                        recProp.Add(recStru);
                        recStru = new RecStructData(
                                string.Format("{0}{1}{2}{3}{4}"
                            , "pBinDat->sCamPartition.sUsr[", k, "].sCam[", j, "].bCtrl")
                            , bCtrl
                            , AcCsvTag.ITEM_SETTING1_CURRENT_CAM_PARTITION_CAM_SETTING,
                            AcCsvTag.CAT_SETTING1_SETTING1, AcCsvTag.SHEET_CAM_AUTH_CAM_CONTROL
                            , -1, k, j, 1, 1);

                        recProp.Add(recStru);
                    }
                }

                // The admin row passes index 0 and the literal category 6070002 instead of a named
                // AcCsvTag constant.
                if (recData.GetString(RecPropertiesNx4V23x.SECT_USER_SETUP_ADMIN_CAM_PAR_MODE, *((byte*)pDat + 297211), ref workString)
                        != 0)
                {
                    workString = string.Empty;
                }
                RecStructData recStru2 = new RecStructData(
                        string.Format("{0}{1}{2}"
                    , "pBinDat->sUserSetup.sAddAdmin[", 0, "].bCamParMode")
                    , workString
                    , AcCsvTag.ITEM_SETTING1_SETUP_VISON_AUTH_CAM_PARTITION_CAM_PAR,
                    6070002, AcCsvTag.SHEET_CAM_USERAD_AUTH_CAM_PARTITION_CAM_PAR, -1, 0, -1, 1);

                recProp.Add(recStru2);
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
            int result = 0;

            result = CheckVerBin(*((UInt16*)(pFileBuf + 4)));
            if (AcConst.RC_ERR.NO_ERR != (AcConst.RC_ERR)result)
            {
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 268, *((UInt16*)(pFileBuf + 4))));
                return result;
            }

            result = CheckSizeBin(dwFileLen);
            if (AcConst.RC_ERR.NO_ERR != (AcConst.RC_ERR)result)
            {
                AppLog.Write("Size Error!:" + 276.ToString());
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
            // This value feeds SetupVerBin and ValidSetupFileBinCsv, so changing it changes both
            // the header that is written and the CSV version threshold.
            return AcDefNx40V23x.SOFT_VERSION; //Ver.2.23x
        }
        /// <summary>
        /// ファイルサイズを取得
        /// </summary>
        /// <returns>ソフトウェアバージョンのファイルサイズ</returns>
        /// <remarks>
        /// 2.22の時は301,912
        /// </remarks>
        protected override int GeFileSizeNx4()
        {
            return AcDefNx40V23x.SETUP_FILESIZE;
        }
        /// <summary>
        /// ソフトウェアバージョンを設定
        /// </summary>
        /// <param name="pDat">レコーダ設定データバイナリ</param>
        protected override unsafe int SetupVerBin(void* pDat)
        {
            // Writes the version word at offset 4 and, at offset 6, the sum of its low and high
            // bytes: a version of 0x0123 stores 0x0024 there. The sum is at most 0x1FE, so the
            // cast to short never changes it.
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
            // Only the single byte at offset 8 is read and widened. If it differs from
            // AGENCY_CODE, the file is rejected before any version check.
            Int32 agencyCode = *(pFileBuf + 8);
            if (agencyCode != AcConst.AGENCY_CODE)
            {
                return (int)AcConst.RC_ERR.ACCSV_WRONG_AGENCY;
            }

            int result = 0;
            UInt16 ver = *((UInt16*)(pFileBuf + 4));

            // Version and size are checked only when the file is at least this layer's version.
            // With this layer at 0x0120, for example, a file at 0x0110 skips both checks and gets
            // NO_ERR.
            if (GetSoftwareVersion() <= ver)
            {
                result = CheckVerBinAll(ver);
                if (AcConst.RC_ERR.NO_ERR != (AcConst.RC_ERR)result)
                {
                    AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 349, *((UInt16*)(pFileBuf + 4))));
                    return result;
                }

                result = CheckSizeBinAll(dwFileLen);
                if (AcConst.RC_ERR.NO_ERR != (AcConst.RC_ERR)result)
                {
                    AppLog.Write("Size Error!:" + 357.ToString());
                    return result;
                }
            }
            return (int)AcConst.RC_ERR.NO_ERR;
        }

        /// <summary>
        /// Accepts exactly this layer's version and otherwise asks the base class. The chain of
        /// overrides therefore accepts any version that this class or one of its ancestors matches.
        /// </summary>
        protected override int CheckVerBinAll(UInt16 fileVersion)
        {
            if (AcDefNx40V23x.SOFT_VERSION == fileVersion)
            {
                return (int)AcConst.RC_ERR.NO_ERR;
            }
            return base.CheckVerBinAll(fileVersion);
        }

        /// <summary>
        /// Same pattern for the length: an exact match with this layer's CSV_FILESIZE passes, and
        /// any other length is decided by the base class.
        /// </summary>
        protected override int CheckSizeBinAll(int len)
        {
            if (AcDefNx40V23x.CSV_FILESIZE == len)
            {
                return (int)AcConst.RC_ERR.NO_ERR;
            }
            return base.CheckSizeBinAll(len);
        }

    }
}
