/*
 * Validates an NV setup image against one exact layout: the 16-bit version word at offset 4,
 * passed through Endian, must equal 65533, and the total length must equal 103268 bytes. There is
 * no fallback to any other value, because the base here is DataFileNv300 and not another NV25
 * class. The later NV25 classes call these checks through base to widen what they accept.
 */
using System;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// NV25v10xファイルクラス
    /// </summary>   
    public class DataFileNv25v10x : DataFileNv300
    {
        protected override int GeFileSizeNv()
        {
            return 103268;
        }

        protected override int CheckVerBin(ushort fileVersion)
        {
            if (65533 != fileVersion)
            {
                return 3024;
            }
            else
            {
                return CfileIo.RET_OK;
            }
        }

        protected override int CheckSizeBin(int len)
        {
            if (103268 != len)
            {
                return 3022;
            }
            else
            {
                return CfileIo.RET_OK;
            }
        }

        protected override unsafe int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
        {
            // The version is checked before the size. A file that fails both checks is therefore
            // logged and rejected only as a version failure (3024), and its length is never
            // examined.
            int rst = CheckVerBin(Endian(*(ushort*)(pFileBuf + 4)));
            if (rst != CfileIo.RET_OK)
            {
                AppLog.Write(String.Format("File Version Error!::{0:D} 0x{1:X2}", 248, Endian(*(ushort*)(pFileBuf + 4))));
                return rst;
            }

            rst = CheckSizeBin(dwFileLen);
            if (rst != CfileIo.RET_OK)
            {
                AppLog.Write("Size Error!:" + 256);
                return rst;
            }

            return CfileIo.RET_OK;
        }

        protected override uint GetSoftwareVersion()
        {
            return 65533u;
        }
    }
}
