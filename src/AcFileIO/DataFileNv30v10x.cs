/*
 * Fixes the NV30 base layout at 103256 bytes and version 65534 on top of DataFileNv300, whose
 * conversion it reuses unchanged. Both checks compare against an exact value with no fallback.
 * This makes it the narrowest layout in the NV30 chain, which DataFileNv30v11x widens.
 */
using System;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// NV30v10xファイルクラス
    /// </summary>   
    public class DataFileNv30v10x : DataFileNv300
    {
        /// <summary>
        /// CNEバイナリーイメージに変換する
        /// </summary>
        /// <param name="pDat">出力先バッファのポインタ</param>
        /// <param name="nFileSize">出力するバッファのサイズ</param>
        /// <returns>CfileIo.RET_OK:成功</returns>
        unsafe protected override int MakeBinary(void* pDat, int nFileSize, RecProperties propRec)
        {
            // MakeBinary adds nothing to the base conversion; it only forwards the base result,
            // returning RET_OK when the base succeeds.
            int lRtn = base.MakeBinary(pDat, nFileSize, propRec);
            if (CfileIo.RET_OK != lRtn)
            {
                /* 異常終了 */
                return lRtn;
            }

            return CfileIo.RET_OK;
        }

        protected override int GeFileSizeNv()
        {
            return 103256;
        }

        protected override int CheckSizeBin(int len)
        {
            if (103256 != len)
            {
                return 3022;
            }
            else
            {
                return CfileIo.RET_OK;
            }
        }

        protected override int CheckVerBin(ushort fileVersion)
        {
            if (65534 != fileVersion)
            {
                return 3024;
            }
            else
            {
                return CfileIo.RET_OK;
            }
        }

        protected override unsafe int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
        {
            // The 16-bit version at offset 4 is passed through Endian before CheckVerBin. Because
            // the version is tested first, an image wrong in both respects fails with 3024 and its
            // size is never checked.
            int rst = CheckVerBin(Endian(*(ushort*)(pFileBuf + 4)));
            if (rst != CfileIo.RET_OK)
            {
                AppLog.Write(String.Format("File Version Error!::{0:D} 0x{1:X2}", 176, Endian(*(ushort*)(pFileBuf + 4))));
                return rst;
            }

            rst = CheckSizeBin(dwFileLen);
            if (rst != CfileIo.RET_OK)
            {
                AppLog.Write("Size Error!:" + 184);
                return rst;
            }

            return CfileIo.RET_OK;
        }

        protected override uint GetSoftwareVersion()
        {
            return 65534u;
        }
    }
}
