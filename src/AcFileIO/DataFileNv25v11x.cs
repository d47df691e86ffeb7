/*
 * Extends the 103268-byte layout with a tail holding a bitrate value and unit byte, four detect
 * flags and a 32-byte preset name. Both load and save call the base first and stop with its code
 * if it fails, so the base region is handled before these bytes. The version and size checks
 * accept this layout (65532, 103304 bytes) or fall back to the base values. As a result, a 65533
 * image of 103268 bytes also passes validation.
 */
using System;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// NV25v11xファイルクラス
    /// </summary>   
    public class DataFileNv25v11x : DataFileNv25v10x
    {
        /// <summary>
        /// バイナリーイメージから設定を読み込む(v1.1 部：ビットレート、検知、プリセット名)
        /// </summary>
        /// <param name="pDat">バイナリーイメージのポインタ</param>
        /// <param name="nFileSize">ファイルサイズ</param>
        /// <returns>CfileIo.RET_OK:成功</returns>
        unsafe protected override int LoadBinNv(void* pDat, int nFileSize, RecProperties propRec)
        {
            // The base fills propRec with its part of the image first; a failure there returns its
            // code without reading the tail.
            int lRtn = base.LoadBinNv(pDat, nFileSize, propRec);
            if (CfileIo.RET_OK != lRtn)
            {
                /* 異常終了 */
                return lRtn;
            }

            /* BIT RATE Value */
            propRec.SetValue(RecKeys.EDIT_FILE_TOTAL_BITRATE, *((byte*)pDat + 103256));

            /* BIT RATE UNIT */
            propRec.SetValue(RecKeys.EDIT_FILE_UNIT_BITRATE, *((byte*)pDat + 103257));

            /* TP IN DETECT */
            for (int i = 0; i < 4; i++)
            {
                // A detect flag loads as true only when the byte is exactly 0x01; 0x00, 0xFF or
                // any other value load as false, and saving writes back only 0x01 or 0x00.
                propRec.SetValue(RecKeys.EDIT_FILE_CAM_DETECT, i, 0x01 == *((byte*)pDat + 103260 + i));
            }
            
            /* PRESET NAME */
            for (int i = 0; i < 32; i++)
            {
                // The preset name occupies 103268..103299, which leaves 103264..103267, after the
                // four detect bytes, untouched by both load and save.
                propRec.SetValue(RecKeys.EDIT_FILE_PRESET_NAME, i, *((byte*)pDat + 103268 + i));
            }

            return CfileIo.RET_OK;
        }

        /// <summary>
        /// CNEバイナリーイメージに変換する(v1.1 部：ビットレート、検知、プリセット名)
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

            // Every int is narrowed with (byte), so only its low 8 bits reach the image; for
            // example, 300 is stored as 44.
            int val = 0;
            bool rslt = false;

            /* BIT RATE Value */
            propRec.GetValue(RecKeys.EDIT_FILE_TOTAL_BITRATE, ref val);
            *((byte*)pDat + 103256) = (byte)val;

            /* BIT RATE UNIT */
            propRec.GetValue(RecKeys.EDIT_FILE_UNIT_BITRATE, ref val);
            *((byte*)pDat + 103257) = (byte)val;

            /* TP IN DETECT */
            for (int i = 0; i < 4; i++)
            {
                propRec.GetValue(RecKeys.EDIT_FILE_CAM_DETECT, i, ref rslt);
                *((byte*)pDat + 103260 + i) = (byte)(rslt ? 0x01 : 0x00);
            }

            /* PRESET NAME */
            for (int i = 0; i < 32; i++)
            {
                propRec.GetValue(RecKeys.EDIT_FILE_PRESET_NAME, i, ref val);
                *((byte*)pDat + 103268 + i) = (byte)val;
            }

            return CfileIo.RET_OK;
        }

        protected override int GeFileSizeNv()
        {
            return 103304;
        }

        protected override int CheckVerBin(ushort fileVersion)
        {
            // Accepts 65532 directly. Any other value goes to the base check, so 65533 also
            // succeeds and everything else returns 3024.
            if (65532 != fileVersion)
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
            // Same fallback as the version check: 103304 or the base's 103268 succeed, and any
            // other length returns 3022.
            if (103304 != len)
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
                AppLog.Write(String.Format("File Version Error!::{0:D} 0x{1:X2}", 246, Endian(*(ushort*)(pFileBuf + 4))));
                return rst;
            }

            rst = CheckSizeBin(dwFileLen);
            if (rst != CfileIo.RET_OK)
            {
                AppLog.Write("Size Error!:" + 254);
                return rst;
            }

            return CfileIo.RET_OK;
        }

        protected override uint GetSoftwareVersion()
        {
            return 65532u;
        }
    }
}
