/*
 * Adds the fields of version 65516 (0xFFEC) on top of DataFileNx40v40x and grows the expected
 * binary size to 320872. Load and save first run the full base chain and stop on any code other
 * than 3000. The new fields are one byte at 301901 and an 8-byte array at 320860, protected by its
 * own sum at 320868. Load verifies that sum before filling propRec, and save writes the fields and
 * then refreshes the sum at 301912 and the new sum. The CSV path lists the byte at 301901 and
 * array elements 1 and 2, and the validation overrides add this version and size to the accepted
 * set.
 */
using System;
using System.Collections.Generic;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// Nxシリーズ 4.0.0.XX版を処理する為のクラス
    /// </summary>
    public class DataFileNx40v41x : DataFileNx40v40x
    {
        public DataFileNx40v41x()
        {

        }
        #region バイナリファイル処理
        /// <summary>
        /// NWシリーズのファイル読み込みを行います
        /// </summary>
        /// <param name="pDat">ファイル情報</param>
        /// <param name="nFileSize">ファイルサイズ</param>
        /// <param name="propRec">読み込んだ内容を記録するところ</param>
        /// <returns>正常に終了した場合は 3000 を返します。</returns>
        protected override unsafe int LoadBinNx(void* pDat, int nFileSize, RecProperties propRec)
        {
            // All 40x fields, including its checksum test, are processed before this layer.
            int n = base.LoadBinNx(pDat, nFileSize, propRec);
            if (n != 3000)
            {
                return n;
            }

            // The 8-byte block from 320860 through 320867 is summed and compared with the word
            // stored right after it at 320868.
            ushort wSum = SETUP_SumValue((byte*)pDat + 320860, 8);
            ushort wFileSum = *(ushort*)((byte*)pDat + 320868);
            if (wSum != wFileSum)
            {
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 75, wSum, wFileSum));
                return 3023;
            }


            // 有線PoEカメラ SoftWare Version
            propRec.SetValue(1028, *((byte*)pDat + 301901));

            // Mike Version
            for (int i = 0; i < 8; i++)
            {
                // Each of the eight bytes goes to item 1029 at the same index; for example, byte
                // 320863 becomes index 3.
                propRec.SetValue(1029, i, *((byte*)pDat + 320860 + i));
            }

            return 3000;
        }

        /// <summary>
        /// NWシリーズのファイル書き込みを行います
        /// </summary>
        /// <param name="pDat">ファイル情報</param>
        /// <param name="nFileSize">ファイルサイズ</param>
        /// <param name="propRec">読み込んだ内容を記録するところ</param>
        /// <returns>正常に終了した場合は 3000 を返します。</returns>
        protected override unsafe int SaveBinNx(void* pDat, int nFileSize, RecProperties propRec)
        {
            // Because the base runs first, the 40x fields and sums are already in place. This
            // layer writes the ID at offset 0 again and adds its own fields.
            int n = base.SaveBinNx(pDat, nFileSize, propRec);
            if (n != 3000)
            {
                return n;
            }


            var enc = System.Text.Encoding.GetEncoding("utf-8");

            // ファイルのIDやインデックス情報を設定
            *(int*)pDat = AcConst.LIC_ID;
            int retVal = 0;

            // 有線PoEカメラ SoftWare Version
            propRec.GetValue(1028, ref retVal);
            *((byte*)pDat + 301901) = (byte)retVal;

            // Mike Version
            for (int i = 0; i < 8; i++)
            {
                // Each value is truncated to one byte, matching the single bytes LoadBinNx reads.
                propRec.GetValue(1029, i, ref retVal);
                *((byte*)pDat + 320860 + i) = (byte)retVal;
            }

            *(ushort*)((byte*)pDat + 301912) = SETUP_SumValue((byte*)pDat, SETUP_Off_psnESMOUT);
            *(ushort*)((byte*)pDat + 320868) = SETUP_SumValue((byte*)pDat + 320860, 8);
            // The sum at 301912 starts at byte 0 and is recomputed after the writes here. The
            // array's own sum is written after the array, so LoadBinNx finds the two equal.
            return 3000;
        }
        #endregion

        #region CSVファイル処理
        /// <summary>
        /// NWシリーズのCSV読み込みファイル読み込みを行います
        /// </summary>
        /// <param name="pDat">ファイル情報</param>
        /// <param name="nFileSize">ファイルサイズ</param>
        /// <param name="recProp">読み込んだ内容を記録するところ</param>
        /// <param name="model">カメラ名</param>
        /// <returns>正常に終了した場合は 3000 を返します。</returns>
        protected override unsafe int LoadBinCsvNx(void* pDat, int nFileSize, ref List<RecStructData> recProp, string model)
        {
            string str = null;

            // Base entries, including those of the 40x layer, are added first.
            int n = base.LoadBinCsvNx(pDat, nFileSize, ref recProp, model);
            if (n != 3000)
            {
                return n;
            }

            // 0xFFEC is 65516. Only files with that version word or a smaller one get the entries
            // below.
            if (0xFFEC >= *(ushort*)((byte*)pDat + 4))
            {
                RecProperties propRec = new RecPropertiesNx4V41x();
                propRec.InitFuncs(true);

                str = null;

                {
                    // Same array sum as in LoadBinNx. A mismatch returns 3023 with the base
                    // entries already in recProp.
                    ushort wSum = SETUP_SumValue((byte*)pDat + 320860, 8);
                    ushort wFileSum = *(ushort*)((byte*)pDat + 320868);
                    if (wSum != wFileSum)
                    {
                        AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 383, wSum, wFileSum));
                        return 3023;
                    }

                    // Raw byte 301901 is translated through item 1028; a nonzero result gives an
                    // empty string.
                    if (propRec.GetString(1028, *((byte*)pDat + 301901), ref str) != 0)
                    {
                        str = string.Empty;
                    }

                    using (RecStructData structData = new RecStructData("sMaintenance.bPoeSupErrDetect", str,
                        6010017, 6080002, 6080235, -1, -1, -1))
                    {
                        recProp.Add(structData);
                    }                



                    // Only array elements 1 and 2, bytes 320861 and 320862, become entries here.
                    if (propRec.GetString(1029, *((byte*)pDat + 320861), ref str) != 0)
                    {
                        str = string.Empty;
                    }

                    using (RecStructData structData = new RecStructData("sSecPcTls.bVersion[" + 1 + "]", str,
                       6010019, 6040279, 6040281, 6000391, -1, -1))
                    {
                        recProp.Add(structData);
                    }

                    if (propRec.GetString(1029, *((byte*)pDat + 320862), ref str) != 0)
                    {
                        str = string.Empty;
                    }

                    using (RecStructData structData = new RecStructData("sSecPcTls.bVersion[" + 2 + "]", str,
                       6010019, 6040279, 6040281, 6000392, -1, -1))
                    {
                        recProp.Add(structData);
                    }
                }

            }

            return 3000;
        }
        #endregion

        #region 正常ファイルかの判断をします。
        /// <summary>
        /// バイナリファイルのバージョンとサイズが正常であるか確認します
        /// </summary>
        /// <param name="pFileBuf">ファイルｂ床下</param>
        /// <param name="dwFileLen">ファイルサイズ</param>
        /// <returns>正常に終了した場合は 3000 を返します。</returns>
        protected override unsafe int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
        {
            // Version is checked before size, and each failure is logged with its own number and
            // code.
            int n = CheckVerBin(*(ushort*)(pFileBuf + 4));
            if (n != 3000)
            {
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 192, *(ushort*)(pFileBuf + 4)));
                return n;
            }
            n = CheckSizeBin(dwFileLen);
            if (n != 3000)
            {
                AppLog.Write("Size Error!:" + 200);
                return n;
            }
            return 3000;
        }

        #endregion

        #region ファイルアクセス
        /// <summary>
        /// 現在のソフトウェアバージョンを安堵します
        /// </summary>
        /// <returns>現在のソフトウェアバージョン</returns>
        protected override ushort GetSoftwareVersion()
        {
            // 0xFFEC is one below the base's value, which keeps the countdown ordering the CSV
            // checks rely on.
            return 65516;
        }
        protected override int GeFileSizeNx4()
        {
                // 320860 plus the 8-byte array, its 2-byte sum and 2 more bytes gives 320872.
                return 320872;
        }
        /// <summary>
        /// 現在使用しているソフトウェアバージョンをファイルに設定します
        /// </summary>
        /// <param name="pDat">設定するファイル</param>
        /// <returns>正常に設定が完了した場合 3000を返します。</returns>
        protected override unsafe int SetupVerBin(void* pDat)
        {
            // 0xFFEC gives 255 + 236 = 491 at offset 6.
            ushort wVer = this.GetSoftwareVersion();
            *((ushort*)((byte*)pDat + 4)) = wVer;
            *((ushort*)((byte*)pDat + 6)) = (ushort)((wVer & 255) + ((wVer >> 8) & 255));
            return 3000;
        }

        /// <summary>
        /// Same order as the base: agency byte, then version, then size. A version word below
        /// 65516, for example 65515, returns 3000 at once. 65517, a 40x file, goes to
        /// CheckVerBinAll, misses 65516 here and is accepted by the base.
        /// </summary>
        protected override unsafe int ValidSetupFileBinCsv(byte* pFileBuf, int dwFileLen)
        {

            // ソフトウェアバージョンとマスク情報の確認
            if (*(pFileBuf + 8) != AcConst.AGENCY_CODE)
            {
                return 3014;
            }
            // ソフトウェアバージョンの確認
            ushort fileVersion = *(ushort*)(pFileBuf + 4);
            if ((uint)this.GetSoftwareVersion() > (uint)fileVersion)
            {
                return 3000;
            }
            int n = this.CheckVerBinAll(fileVersion);
            if (n != 3000)
            {
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 273, *(ushort*)(pFileBuf + 4)));
                return n;
            }
            // サイズの確認
            int n2 = this.CheckSizeBinAll(dwFileLen);
            if (n2 != 3000)
            {
                AppLog.Write("Size Error!:" + 281);
                return n2;
            }
            return 3000;
        }
        /// <summary>
        /// 通常バージョンかの確認を行います。
        /// </summary>
        /// <param name="fileVersion">前に取得した値。</param>
        /// <returns>正常に終了した場合は 3000 を返します。</returns>
        protected override int CheckVerBinAll(ushort fileVersion)
        {
            // An exact match on 65516 passes; otherwise the check falls back to 40x, which accepts
            // 65517.
            if (65516 != fileVersion)
            {
                return base.CheckVerBinAll(fileVersion);
            }
            return 3000;
        }

        /// <summary>
        /// 各ファイルサイズの確認を行います。
        /// </summary>
        /// <param name="len">各ファイル前取得した情報</param>
        /// <returns>正常に終了した場合は 3000 を返します。</returns>
        protected override int CheckSizeBinAll(int len)
        {
            // 320872 passes here, and 320860 passes in the 40x override.
            if (320872 != len)
            {
                return base.CheckSizeBinAll(len);
            }
            return 3000;
        }
        #endregion
    }
}
