/*
 * Adds one byte at offset 292897 to the DataFileNx40v41x layout for files whose version word is
 * 65515 (0xFFEB), keeping the 320872-byte size. The byte has no block sum of its own, so save
 * refreshes only the sum at 301912 after writing it. Load, save and CSV each run the full base
 * chain first and stop on any code other than 3000. The validation overrides add 65515 to the
 * accepted versions; the size is unchanged, so both this class and the base accept 320872.
 */
using System;
using System.Collections.Generic;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// Nxシリーズ 4.0.0.XX版を処理する為のクラス
    /// </summary>
    public class DataFileNx40v42x : DataFileNx40v41x
    {
        public DataFileNx40v42x()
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
            // The 40x and 41x fields, with their sums, are handled before this byte.
            int n = base.LoadBinNx(pDat, nFileSize, propRec);
            if (n != 3000)
            {
                return n;
            }

            // The single byte at 292897 is stored under item 1030 without an index.
            propRec.SetValue(1030, *((byte*)pDat + 292897));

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
            // Base writes and sums come first; this layer adds only one byte.
            int n = base.SaveBinNx(pDat, nFileSize, propRec);
            if (n != 3000)
            {
                return n;
            }


            var enc = System.Text.Encoding.GetEncoding("utf-8");

            // ファイルのIDやインデックス情報を設定
            *(int*)pDat = AcConst.LIC_ID;
            int retVal = 0;

            // Item 1030 is cut to its low byte. The sum at 301912 is then recomputed, and it must
            // come after this write to match the buffer.
            propRec.GetValue(1030, ref retVal);
            *((byte*)pDat + 292897) = (byte)retVal;


            *(ushort*)((byte*)pDat + 301912) = SETUP_SumValue((byte*)pDat, SETUP_Off_psnESMOUT);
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


            // Entries from 40x and 41x are added first.
            int n = base.LoadBinCsvNx(pDat, nFileSize, ref recProp, model);
            if (n != 3000)
            {
                return n;
            }

            // 0xFFEB is 65515. Files with that version word or a smaller one get this entry, and
            // no block sum is checked for it.
            if (0xFFEB >= *(ushort*)((byte*)pDat + 4))
            {
                RecProperties propRec = new RecPropertiesNx4V42x();
                propRec.InitFuncs(true);

                str = null;


                // A nonzero result from GetString leaves an empty value.
                if (propRec.GetString(1030, *((byte*)pDat + 292897), ref str) != 0)
                {
                    str = string.Empty;
                }

                using (RecStructData structData = new RecStructData("sNWSetup.sNwSnmp.bSubNetOnly", str,
                    6010015, 6060047, 6060123, -1, -1, -1))
                {
                    recProp.Add(structData);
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
            // Version is checked first, then size.
            int n = CheckVerBin(*(ushort*)(pFileBuf + 4));
            if (n != 3000)
            {
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 158, *(ushort*)(pFileBuf + 4)));
                return n;
            }
            n = CheckSizeBin(dwFileLen);
            if (n != 3000)
            {
                AppLog.Write("Size Error!:" + 166);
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
            // 0xFFEB is one below the 41x value.
            return 65515;
        }
        protected override int GeFileSizeNx4()
        {
                // Unchanged from 41x because this layer appends no bytes.
                return 320872;
        }
        /// <summary>
        /// 現在使用しているソフトウェアバージョンをファイルに設定します
        /// </summary>
        /// <param name="pDat">設定するファイル</param>
        /// <returns>正常に設定が完了した場合 3000を返します。</returns>
        protected override unsafe int SetupVerBin(void* pDat)
        {
            // 0xFFEB gives 255 + 235 = 490 at offset 6.
            ushort wVer = this.GetSoftwareVersion();
            *((ushort*)((byte*)pDat + 4)) = wVer;
            *((ushort*)((byte*)pDat + 6)) = (ushort)((wVer & 255) + ((wVer >> 8) & 255));
            return 3000;
        }

        /// <summary>
        /// A version word below 65515 passes at once. 65515 and above go through the version and
        /// size chains.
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
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 239, *(ushort*)(pFileBuf + 4)));
                return n;
            }
            // サイズの確認
            int n2 = this.CheckSizeBinAll(dwFileLen);
            if (n2 != 3000)
            {
                AppLog.Write("Size Error!:" + 247);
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
            // An exact match on 65515 passes; otherwise the 41x and 40x values are tried.
            if (65515 != fileVersion)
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
            // 320872 is accepted both here and in 41x, so the fall-through only matters for
            // 320860.
            if (320872 != len)
            {
                return base.CheckSizeBinAll(len);
            }
            return 3000;
        }
        #endregion
    }
}
