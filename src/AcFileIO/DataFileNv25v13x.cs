/*
 * Widens the accepted layout to 133916 bytes with version 65530, while inheriting all reading and
 * writing from DataFileNv25v12x. That inherited code fills the image only up to offset 133836.
 * Because the version and size checks fall back through the parent chain, images of the four
 * earlier NV25 layouts pass validation too.
 */
using System;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// NV25v13xファイルクラス
    /// </summary>   
    public class DataFileNv25v13x : DataFileNv25v12x
    {

        protected override int GeFileSizeNv()
        {
            return 133916;
        }

        protected override int CheckVerBin(ushort fileVersion)
        {
            // Only 65530 is new here; 65531, 65532 and 65533 succeed through base, and anything
            // else returns 3024.
            if (65530 != fileVersion)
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
            // Accepts 133916 bytes or any parent size (133836, 103304, 103268).
            if (133916 != len)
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
                AppLog.Write(String.Format("File Version Error!::{0:D} 0x{1:X2}", 387, Endian(*(ushort*)(pFileBuf + 4))));
                return rst;
            }

            rst = CheckSizeBin(dwFileLen);
            if (rst != CfileIo.RET_OK)
            {
                AppLog.Write("Size Error!:" + 395);
                return rst;
            }

            return CfileIo.RET_OK;
        }

        protected override uint GetSoftwareVersion()
        {
            return 65530u;
        }
    }
}
