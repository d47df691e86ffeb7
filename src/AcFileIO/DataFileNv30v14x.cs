/*
 * Extends the v1.3 layout by eight bytes, to 133920, to carry setting 280 with its own checksum.
 * MakeBinary lets the base classes fill the first 133912 bytes. It then stores the setting at
 * 133912 and a 16-bit sum of bytes 133912–133915, passed through Endian, at 133916. LoadBinNv
 * reverses this and checks the sum before setting the value. Version 65530 and size 133920 are
 * accepted here, and other values fall through to the v1.3 checks.
 */
namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    using System;
    using System.IO;
    using Lorvolin.Bus.AdminConsole;
    using Lorvolin.Bus.AdminConsole.AcDocument;

    /// <summary>
    /// 設定ファイル(Ｖ3.0NV8.9対応)
    /// </summary>
    public class DataFileNv30v14x : DataFileNv30v13x
    {
        /// <summary>
        /// ﾊﾞｲﾅﾘﾌｧｲﾙ書き込み用
        /// </summary>
        protected override unsafe int MakeBinary(void* pDat, int nFileSize, RecProperties propRec)
        {
            int rc;
            int tmp = 0;
            void* p0;
            ushort sum;

            // The base layers write everything before offset 133912. If they fail, the code
            // returns before touching the new area.
            rc = base.MakeBinary(pDat, nFileSize, propRec);
            if (rc != (int)ProcessStatus.SUCCESS)
            {
                return rc;
            }

            // Setting 280 is narrowed to a signed byte, so 200 becomes −56, stored as 0xC8. Only
            // byte 133912 is written here. The checksum also covers 133913–133915 as the buffer
            // holds them.
            propRec.GetValue(280, ref tmp);
            p0 = (byte*)pDat + 133912;
            *((sbyte*)p0) = (sbyte)tmp;

            // チェックサム
            sum = SETUP_SumValue((byte*)p0, 4);
            *(ushort*)((byte*)pDat + 133916) = Endian(sum);

            return rc;
        }//!MakeBinary

        /// <summary>
        /// ﾊﾞｲﾅﾘﾌｧｲﾙ読み込み用(v1.4 部)
        /// </summary>
        protected override unsafe int LoadBinNv(void* pDat, int nFileSize, RecProperties propRec)
        {
            int rc;
            ushort calc_sum;
            ushort file_sum;

            // The base loaders parse the first 133912 bytes first. If they fail, the code returns
            // before the new checksum is read.
            rc = base.LoadBinNv(pDat, nFileSize, propRec);
            if (rc != (int)ProcessStatus.SUCCESS)
            {
                return rc;
            }

            // チェックサム
            calc_sum = SETUP_SumValue((byte*)pDat + 133912, 4);
            // The stored sum was written through Endian, so it is converted back before being
            // compared with a fresh sum over the same four bytes.
            file_sum = Endian(*(ushort*)((byte*)pDat + 133916));
            if (calc_sum != file_sum)
            {
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 133916, calc_sum, file_sum));
                // On a mismatch, 3023 is returned and setting 280 is not written to propRec.
                return 3023;
            }

            // The byte is read as unsigned, so a stored 0xC8 comes back as 200 and the value
            // always falls in 0–255.
            propRec.SetValue(280, (int)(*((byte*)pDat + 133912)));

            return rc;
        }

        /// <summary>
        /// ファイルサイズ取得
        /// </summary>
        protected override int GeFileSizeNv()
        {
            return 133920;
        }

        /// <summary>
        /// ファイルバージョンチェック
        /// </summary>
        protected override int CheckVerBin(ushort fileVersion)
        {
            int rc;
            // A version of 65530 succeeds here. Otherwise the v1.3 check accepts 65531 or whatever
            // its own base accepts.
            if (65530 == fileVersion)
            {
                rc = (int)ProcessStatus.SUCCESS;
            }
            else
            {
                // ファイルバージョンチェック
                if ((rc = base.CheckVerBin(fileVersion)) == (int)ProcessStatus.SUCCESS)
                {
                    return (rc);
                }

                rc = (int)ProcessStatus.ERR_FORMAT_VERSION;
            }
            return (rc);
        }

        /// <summary>
        /// ファイルサイズチェック
        /// </summary>
        protected override int CheckSizeBin(int len)
        {
            int rc;

            // The check accepts 133920, or any length the v1.3 chain accepts, such as 133912.
            if (133920 == len)
            {
                rc = (int)ProcessStatus.SUCCESS;
            }
            else
            {
                if ((rc = base.CheckSizeBin(len)) == (int)ProcessStatus.SUCCESS)
                {
                    return (rc);
                }

                rc = (int)ProcessStatus.ERR_FORMAT_SIZE;
            }

            return (rc);
        }

        /// <summary>
        /// 設定バックアップファイルレイアウトチェック
        /// </summary>
        protected override unsafe int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
        {
            // The steps match the v1.3 validation; only the numbers written to the log differ.
            int rc = 0;

            // ファイルバージョンチェック
            if ((rc = this.CheckVerBin(Endian(*((ushort*)((byte*)pFileBuf + 4))))) != (int)ProcessStatus.SUCCESS)
            {
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 234, Endian(*((ushort*)((byte*)pFileBuf + 4)))));
                return (rc);
            }

            // ファイルサイズチェック
            if ((rc = this.CheckSizeBin(dwFileLen)) != (int)ProcessStatus.SUCCESS)
            {
                AppLog.Write(string.Format("Size Error!:{0:D}", 242));
                return (rc);
            }

            return (rc);
        }

        /// <summary>
        /// ソフトバージョン
        /// </summary>
        protected override uint GetSoftwareVersion()
        {
            return 65530;
        }
    }
}
