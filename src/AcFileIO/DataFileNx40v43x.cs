/*
 * Adds an 8-byte block at 320872, with its own sum at 320880, for files whose version word is
 * 65514 (0xFFEA), and grows the size to 320884. Only the first byte of the block is read and
 * written, under item 1031; load checks the sum before using it, and save writes the byte and then
 * the sum. The CSV path lists that byte and element 3 of the array read by DataFileNx40v41x. As in
 * the base classes, each override runs the base chain first and stops on any code other than 3000.
 * The validation overrides add this version and size to the accepted set.
 */
using System;
using System.Collections.Generic;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// Nxシリーズ 4.0.0.XX版を処理する為のクラス
    /// </summary>
    public class DataFileNx40v43x : DataFileNx40v42x
    {
        public DataFileNx40v43x()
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
            // All earlier layers, with their sums, are loaded first.
            int n = base.LoadBinNx(pDat, nFileSize, propRec);
            if (n != 3000)
            {
                return n;
            }

            // Sums bytes 320872 through 320879 and compares the result with the word at 320880.
            // Only byte 320872 of the block is then stored, under 1031.
            ushort wSum = SETUP_SumValue((byte*)pDat + 320872, 8);
            ushort wFileSum = *(ushort*)((byte*)pDat + 320880);
            if (wSum != wFileSum)
            {
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 74, wSum, wFileSum));
				return 3023;
            }


            // Eve[event_onvif]
            propRec.SetValue(1031, *((byte*)pDat + 320872));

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
            // Base writes, including the sum at 301912, are done before this block.
            int n = base.SaveBinNx(pDat, nFileSize, propRec);
            if (n != 3000)
            {
                return n;
            }

            var enc = System.Text.Encoding.GetEncoding("utf-8");
            // ファイルのIDやインデックス情報を設定
            *(int*)pDat = AcConst.LIC_ID;
            // Item 1031 goes into the first byte of the 8-byte block, and the block's sum at
            // 320880 is recomputed after it. The other seven bytes are summed as they already
            // stand in the buffer.
            int retVal = 0;

            // Eve[event_onvif]
            propRec.GetValue(1031, ref retVal);
            *((byte*)pDat + 320872) = (byte)retVal;

            *(ushort*)((byte*)pDat + 320880) = SETUP_SumValue((byte*)pDat + 320872, 8);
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

            // Entries from every earlier layer come first.
            int n = base.LoadBinCsvNx(pDat, nFileSize, ref recProp, model);
            if (n != 3000)
            {
                return n;
            }

            // 0xFFEA is 65514. Files with that version word or a smaller one get the entries
            // below.
            if (0xFFEA >= *(ushort*)((byte*)pDat + 4))
            {
                RecProperties propRec = new RecPropertiesNx4V43x();
                propRec.InitFuncs(true);

                str = null;


                {


                    // Same block test as in LoadBinNx. A mismatch returns 3023 after the base
                    // entries were added.
                    ushort wSum = SETUP_SumValue((byte*)pDat + 320872, 8);
                    ushort wFileSum = *(ushort*)((byte*)pDat + 320880);
                    if (wSum != wFileSum)
                    {
                        AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 348, wSum, wFileSum));
                        return 3023;
                    }

                    // Eve[event_onvif]
                    if (propRec.GetString(1031, *((byte*)pDat + 320872), ref str) != 0)
                    {
                        str = string.Empty;
                    }

                    using (RecStructData structData = new RecStructData("sEventOnvif.bEveRecExtend", str,
                        6010013, 6040001, 6050002, 6040393, -1, -1))
                    {
                        recProp.Add(structData);
                    }



                    // Array element 3, byte 320863, is translated with item 1029 through the
                    // RecPropertiesNx4V43x instance.
                    if (propRec.GetString(1029, *((byte*)pDat + 320863), ref str) != 0)
                    {
                        str = string.Empty;
                    }

                    using (RecStructData structData = new RecStructData("sSecPcTls.bVersion[" + 3 + "]", str,
                       6010019, 6040279, 6040281, 6000393, -1, -1))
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
            // Version is checked before size.
            int n = CheckVerBin(*(ushort*)(pFileBuf + 4));
            if (n != 3000)
            {
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 157, *(ushort*)(pFileBuf + 4)));
                return n;
            }
            n = CheckSizeBin(dwFileLen);
            if (n != 3000)
            {
                AppLog.Write("Size Error!:" + 165);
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
            // 0xFFEA is one below the 42x value.
            return 65514;
        }
        protected override int GeFileSizeNx4()
        {
                // 320872 plus the 8-byte block, its 2-byte sum and 2 more bytes gives 320884.
                return 320884;
        }
        /// <summary>
        /// 現在使用しているソフトウェアバージョンをファイルに設定します
        /// </summary>
        /// <param name="pDat">設定するファイル</param>
        /// <returns>正常に設定が完了した場合 3000を返します。</returns>
        protected override unsafe int SetupVerBin(void* pDat)
        {
            // 0xFFEA gives 255 + 234 = 489 at offset 6.
            ushort wVer = this.GetSoftwareVersion();
            *((ushort*)((byte*)pDat + 4)) = wVer;
            *((ushort*)((byte*)pDat + 6)) = (ushort)((wVer & 255) + ((wVer >> 8) & 255));
            return 3000;
        }

        /// <summary>
        /// The agency byte is checked first (3014 on mismatch). A version word below 65514 then
        /// passes at once. 65514 and above is checked against 65514, 65515, 65516 and 65517 in turn
        /// and then the base.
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
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 238, *(ushort*)(pFileBuf + 4)));
                return n;
            }
            // サイズの確認
            int n2 = this.CheckSizeBinAll(dwFileLen);
            if (n2 != 3000)
            {
                AppLog.Write("Size Error!:" + 246);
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
            // An exact match on 65514 passes; other values go to the earlier versions through the
            // base.
            if (65514 != fileVersion)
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
            // 320884 passes here, and 320872 and 320860 are accepted further down the chain.
            if (320884 != len)
            {
                return base.CheckSizeBinAll(len);
            }
            return 3000;
        }
        #endregion
    }
}
