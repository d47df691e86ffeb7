/*
 * Adds a model-select byte at offset 133916, guarded by its own 16-bit checksum, on top of the
 * DataFileNv25v13x layout. Saving writes the parent's data, then the model byte, then the
 * checksum. Loading reads the parent's data first and only then checks the sum. On a mismatch,
 * propRec already holds the parent's values but the model select is not set. The checks accept
 * version 65529 and 133924 bytes, or any earlier NV25 values.
 */
using System;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// NV25v14xファイルクラス
    /// </summary>   
    public class DataFileNv25v14x : DataFileNv25v13x
    {
        /// <summary>
        /// CNEバイナリーイメージに変換する
        /// </summary>
        /// <param name="pDat">出力先バッファのポインタ</param>
        /// <param name="nFileSize">出力するバッファのサイズ</param>
        /// <returns>CfileIo.RET_OK:成功</returns>
        unsafe protected override int MakeBinary(void* pDat, int nFileSize, RecProperties propRec)
        {
            int lRtn = base.MakeBinary(pDat, nFileSize, propRec);
            if (CfileIo.RET_OK != lRtn)
            {
                /* 異常終了 */
                return lRtn;
            }

            /* MODELSELECT */
            int i = 0;
            propRec.GetValue(RecKeys.EDIT_FILE_MODEL_SELECT, ref i);
            *((sbyte*)pDat + 133916) = (sbyte)i;

            // Both checksums are the sum of the same four bytes, 133916..133919, so they must be
            // computed after the model byte is written. The first is stored at 133920..133921 and
            // the second at 133912..133913, inside the parent's range.
            ushort csum;


            /* CHECKSUM */
            csum = SETUP_SumValue((byte*)pDat + 133916,
                4u);

            *(ushort*)((sbyte*)pDat + 133920) = Endian(csum);

            csum = SETUP_SumValue((byte*)pDat + 133916,
                4u);

            *(ushort*)((sbyte*)pDat + 133912) = Endian(csum);

            // lRtn is RET_OK at this point, because every other value has already been returned
            // above.
            return lRtn;
        }

        /// <summary>
        /// バイナリーイメージから設定を読み込む(v1.4 部)
        /// </summary>
        /// <param name="pDat">バイナリーイメージのポインタ</param>
        /// <param name="nFileSize">ファイルサイズ</param>
        /// <returns>CfileIo.RET_OK:成功</returns>
        unsafe protected override int LoadBinNv(void* pDat, int nFileSize, RecProperties propRec)
        {
            int lRtn = base.LoadBinNv(pDat, nFileSize, propRec);
            if (CfileIo.RET_OK != lRtn)
            {
                /* 異常終了 */
                return lRtn;
            }

            /* CHECKSUM */
            ushort csum = SETUP_SumValue((byte*)pDat + 133916, 4u);
            // The stored sum is passed through Endian before the comparison, matching how
            // MakeBinary stores it. A mismatch is logged with both values and returns 3023.
            ushort fsum = Endian(*(ushort*)((byte*)pDat + 133920));
            if (csum != fsum)
            {
                AppLog.Write(String.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 133920, csum, fsum));
                return 3023;
            }

            /* MODELSELECT */
            propRec.SetValue(RecKeys.EDIT_FILE_MODEL_SELECT, *((byte*)pDat + 133916));

            return CfileIo.RET_OK;
        }

        protected override int GeFileSizeNv()
        {
            return 133924;
        }

        protected override int CheckVerBin(ushort fileVersion)
        {

            // Accepts 65529 or any parent version; any other value returns 3024.
            if (65529 != fileVersion)
            {
                if (CfileIo.RET_OK != base.CheckVerBin(fileVersion))
                {
                    return 3024;
                }
            }
            return CfileIo.RET_OK;

        }

        protected override int CheckSizeBin(int len)
        {
            // Accepts 133924 bytes or any earlier NV25 size; any other length returns 3022.
            if (133924 != len)
            {
                if (CfileIo.RET_OK != base.CheckSizeBin(len))
                {
                    return 3022;
                }
            }
            return CfileIo.RET_OK;
        }

        protected override unsafe int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
        {
            int rst = CheckVerBin(Endian(*(ushort*)(pFileBuf + 4)));
            if (rst != CfileIo.RET_OK)
            {
                AppLog.Write(String.Format("File Version Error!::{0:D} 0x{1:X2}", 228, Endian(*(ushort*)(pFileBuf + 4))));
                return rst;
            }

            rst = CheckSizeBin(dwFileLen);
            if (rst != CfileIo.RET_OK)
            {
                AppLog.Write("Size Error!:" + 236);
                return rst;
            }

            return CfileIo.RET_OK;
        }

        protected override uint GetSoftwareVersion()
        {
            return 65529u;
        }
    }
}
