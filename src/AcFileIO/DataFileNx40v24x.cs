/*
 * Adds the v24x layer on top of DataFileNx40v23x. It handles three single-byte settings: one at
 * 320300, inside an 8-byte block whose checksum is stored at 320308, and two at 284501 and 277287,
 * outside that block. LoadBinNx verifies the block sum, then copies the three bytes into
 * RecProperties. SaveBinNx writes them back and recomputes the block sum and the sum at 301912.
 * LoadBinCsvNx emits one CSV row per byte for files not newer than this layer, and the version and
 * size overrides follow the parent's pattern with this layer's constants.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Lorvolin.Bus.AdminConsole.AcDocument;
namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    public class DataFileNx40v24x : DataFileNx40v23x
    {
        public DataFileNx40v24x()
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
            // Every older layer, including the v23x camera block, is loaded and checked first. Its
            // error code is returned unchanged.
            int result = base.LoadBinNx(pDat, nFileSize, propRec);
            if (result != AcConst.NO_ERR) return result;

            ushort readCheckSum;
            ushort bgCheckSum;

            // EmgAudio
            readCheckSum = *(ushort*)((byte*)pDat + 320308);
            // The 8 bytes from 320300 to 320307 are summed and compared with the word at 320308,
            // which comes right after them. Only EMG_AUDIO_BEHAVIOR lies inside this block.
            bgCheckSum = SETUP_SumValue((byte*)pDat + 320300, 8);
            if (bgCheckSum != readCheckSum)
            {
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 75, bgCheckSum, readCheckSum));
                return AcConst.RC_ERR_CHECKSUMERR;
            }

            // Each setting is one raw byte passed on as it is. FACE_ALM_HIGHQUALITY uses a
            // RecPropertiesNx4V23x key but is read only in this layer.
            propRec.SetValue(RecPropertiesNx4V24x.EMG_AUDIO_BEHAVIOR
                     , *((byte*)pDat + 320300));
            propRec.SetValue(RecPropertiesNx4V24x.NO_FITMODE_FULLSCRN_MAIN_MONI_DISPLAY
                     , *((byte*)pDat + 284501));
            propRec.SetValue(RecPropertiesNx4V23x.FACE_ALM_HIGHQUALITY
         , *((byte*)pDat + 277287));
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
            // Base layers write first. This matters because they also rewrite the sum at 301912,
            // which this method then overwrites after its own bytes are in place.
            int result = base.SaveBinNx(pDat, nFileSize, propRec);
            if (result != AcConst.NO_ERR) return result;

            var encoder = Encoding.GetEncoding("utf-8");

            *((Int32*)pDat) = AcConst.LIC_ID;

            // workData is reused for each GetValue, and each write keeps only the low byte of the
            // int: a value of 257 would be stored as 1.
            Int32 workData = default(Int32);
            void* workPos;

            propRec.GetValue(RecPropertiesNx4V24x.EMG_AUDIO_BEHAVIOR, ref workData);
            // workPos keeps the start of the 8-byte block, so the checksum below is taken over the
            // same range that LoadBinNx checks.
            workPos = (byte*)pDat + 320300;
            *((sbyte*)workPos) = (sbyte)workData;

            propRec.GetValue(RecPropertiesNx4V24x.NO_FITMODE_FULLSCRN_MAIN_MONI_DISPLAY, ref workData);
            *((sbyte*)pDat + 284501) = (sbyte)workData;

            // This is the last field write. The block sum at 320308 and then the sum at 301912 are
            // computed after it, so each matches the bytes as finally written.
            propRec.GetValue(RecPropertiesNx4V23x.FACE_ALM_HIGHQUALITY, ref workData);
            *((sbyte*)pDat + 277287) = (sbyte)workData;

            // チェックサム値作成
            *((ushort*)((byte*)pDat + 320308)) = SETUP_SumValue((byte*)workPos, 8);
            *((ushort*)((byte*)pDat + 301912)) = SETUP_SumValue((byte*)pDat, SETUP_Off_psnESMOUT);


            return (int)AcConst.RC_ERR.NO_ERR;
        }

        /// <summary>
        /// Appends three rows after the base layers' rows: emergency audio behaviour, the no-fit
        /// full-screen display flag and face-alarm high quality.
        /// </summary>
        protected override unsafe int LoadBinCsvNx(void* pDat, int nFileSize, ref List<RecStructData> recProp, string model)
        {
            int result = base.LoadBinCsvNx(pDat, nFileSize, ref recProp, model);
            if (result != AcConst.NO_ERR) return result;

            RecPropertiesNx4V24x recData;
            string workString = null;

            // Files with a version newer than this layer's SOFT_VERSION get none of these rows,
            // and NO_ERR is returned.
            if (*((ushort*)((byte*)pDat + 4)) <= AcDefNx40V24x.SOFT_VERSION)
            {
                // This instance serves only as a lookup that turns the three raw bytes into
                // strings.
                recData = new RecPropertiesNx4V24x();
                recData.InitFuncs(true);     // 機能初期化

                workString = null;

                ushort readCheckSum;
                ushort bgCheckSum;

                // A checksum mismatch returns an error but leaves the rows already appended by
                // base layers in recProp.
                readCheckSum = *(ushort*)((byte*)pDat + 320308);
                bgCheckSum = SETUP_SumValue((byte*)pDat + 320300, 8);
                if (bgCheckSum != readCheckSum)
                {
                    AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 389, bgCheckSum, readCheckSum));
                    return AcConst.RC_ERR_CHECKSUMERR;
                }

                // When GetString returns nonzero the row still goes out, with an empty value.
                if (recData.GetString(RecPropertiesNx4V24x.EMG_AUDIO_BEHAVIOR
                                        , *((byte*)pDat + 320300), ref workString) != 0)
                {
                    workString = string.Empty;
                }
                // These rows use fixed labels with no index, so all three index arguments are -1.
                RecStructData recStru = new RecStructData(string.Format("{0}", "sEevntComExt.bEmgAudio")
                    , workString
                    , AcCsvTag.ITEM_SETTING1_SETUP_APP_EMG_AUDIO_BEHAVIOR
                    , AcCsvTag.CAT_SETTING1_OPERATION_SETUP, AcCsvTag.SHEET_EMG_EMGAUDIO_BEHAVIOR, -1, -1, -1);
                recProp.Add(recStru);

                if (recData.GetString(RecPropertiesNx4V24x.NO_FITMODE_FULLSCRN_MAIN_MONI_DISPLAY
                                         , *((byte*)pDat + 284501), ref workString) != 0)
                {
                    workString = string.Empty;
                }
                recStru = new RecStructData(string.Format("{0}", "sDisplay.sMainMoni.sExt.bNoFitModeFull")
                    , workString
                    , AcCsvTag.ITEM_SETTING1_SETUP_VISUAL
                    , AcCsvTag.CAT_SETTING1_PRE_SETUP, AcCsvTag.SHEET_TVOUT_NOFITMOUD_FULLSCRN_MAIN_MONI_DISPLAY, -1, -1, -1);
                recProp.Add(recStru);

                if (recData.GetString(RecPropertiesNx4V23x.FACE_ALM_HIGHQUALITY
                                         , *((byte*)pDat + 277287), ref workString) != 0)
                {
                    workString = string.Empty;
                }
                recStru = new RecStructData(string.Format("{0}", "sRecEvent.sFaceAlmSetup.bHighQuality")
                    , workString
                    , AcCsvTag.ITEM_SETTING1_SETUP_FACE_QUALITY
                    , AcCsvTag.CAT_SETTING1_REC_EVENT_SETUP, AcCsvTag.SHEET_FACEALM_HIGHQUALITY, -1, -1, -1);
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
            // Performs the same checks, in the same order, as the parent override; only the logged
            // marker numbers differ.
            int result = 0;

            result = CheckVerBin(*((UInt16*)(pFileBuf + 4)));
            if (AcConst.RC_ERR.NO_ERR != (AcConst.RC_ERR)result)
            {
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 196, *((UInt16*)(pFileBuf + 4))));
                return result;
            }


            result = CheckSizeBin(dwFileLen);
            if (AcConst.RC_ERR.NO_ERR != (AcConst.RC_ERR)result)
            {
                AppLog.Write("Size Error!:" + 204.ToString());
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
            // This version is used for the header written by SetupVerBin and as the threshold in
            // ValidSetupFileBinCsv.
            return AcDefNx40V24x.SOFT_VERSION;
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
            return AcDefNx40V24x.SETUP_FILESIZE;
        }
        /// <summary>
        /// ソフトウェアバージョンを設定
        /// </summary>
        /// <param name="pDat">レコーダ設定データバイナリ</param>
        protected override unsafe int SetupVerBin(void* pDat)
        {
            // Same header layout as the parent: the version at offset 4 and the sum of its two
            // bytes at offset 6.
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
            // The agency byte at offset 8 is checked before anything else, and a mismatch returns
            // ACCSV_WRONG_AGENCY.
            Int32 agencyCode = *(pFileBuf + 8);
            if (agencyCode != AcConst.AGENCY_CODE)
            {
                return (int)AcConst.RC_ERR.ACCSV_WRONG_AGENCY;
            }

            int result = 0;
            ushort ver = *((ushort*)(pFileBuf + 4));
            ushort newVer = GetSoftwareVersion();

            // Files older than this layer skip the version and size checks entirely and return
            // NO_ERR.
            if (newVer <= ver)
            {
                result = CheckVerBinAll(ver);
                if (AcConst.RC_ERR.NO_ERR != (AcConst.RC_ERR)result)
                {
                    AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 277, *((UInt16*)(pFileBuf + 4))));
                    return result;
                }

                result = CheckSizeBinAll(dwFileLen);
                if (AcConst.RC_ERR.NO_ERR != (AcConst.RC_ERR)result)
                {
                    AppLog.Write("Size Error!:" + 285.ToString());
                    return result;
                }
            }
            return (int)AcConst.RC_ERR.NO_ERR;
        }

        /// <summary>
        /// If the version is not this layer's, the v23x override is tried next, then its ancestors,
        /// so a file of either version passes.
        /// </summary>
        protected override int CheckVerBinAll(UInt16 fileVersion)
        {
            if (AcDefNx40V24x.SOFT_VERSION == fileVersion)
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
            if (AcDefNx40V24x.CSV_FILESIZE == len)
            {
                return (int)AcConst.RC_ERR.NO_ERR;
            }
            return base.CheckSizeBinAll(len);
        }

    }
}
