/*
 * Extends the v1.2 settings file to a 133912-byte layout identified by version number 65531,
 * overriding only the size, version and validation members. The size and version checks accept
 * their own value first and otherwise fall back to whatever the base class accepts.
 * ValidSetupFileBin runs the version check and then the size check, and stops at the first
 * failure.
 */
namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    using System;
    using System.IO;
    using Lorvolin.Bus.AdminConsole;
    using Lorvolin.Bus.AdminConsole.AcDocument;

    /// <summary>
    /// 設定ファイル(Ｖ3.0NV8.4対応)
    /// </summary>
    public class DataFileNv30v13x : DataFileNv30v12x
    {
        /// <summary>
        /// ファイルサイズ取得
        /// </summary>
        protected override int GeFileSizeNv()
        {
            return 133912;
        }

        /// <summary>
        /// ファイルサイズチェック
        /// </summary>
        protected override int CheckSizeBin(int len)
        {
            int rc;

            // A len of 133912 succeeds directly. Any other length goes to the base check, and if
            // that also fails the result is ERR_FORMAT_SIZE, whatever code the base returned.
            if (133912 == len)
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
        /// ファイルバージョンチェック
        /// </summary>
        protected override int CheckVerBin(ushort fileVersion)
        {
            int rc;
            // A version of 65531 succeeds directly. Otherwise the base chain decides, and any
            // failure from it is reported as ERR_FORMAT_VERSION.
            if (65531 == fileVersion)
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
        /// 設定バックアップファイルレイアウトチェック
        /// </summary>
        protected override unsafe int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
        {
            // The version is the 16-bit value at byte offset 4, passed through Endian before the
            // comparison. CheckVerBin and CheckSizeBin are virtual, so a derived class's overrides
            // run here.
            int rc = 0;

            // ファイルバージョンチェック
            if ((rc = this.CheckVerBin(Endian(*((ushort*)((byte*)pFileBuf + 4))))) != (int)ProcessStatus.SUCCESS)
            {
                // The log line repeats the Endian-converted version read from offset 4.
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 396, Endian(*((ushort*)((byte*)pFileBuf + 4)))));
                return (rc);
            }

            // ファイルサイズチェック
            if ((rc = this.CheckSizeBin(dwFileLen)) != (int)ProcessStatus.SUCCESS)
            {
                AppLog.Write(string.Format("Size Error!:{0:D}", 404));
                return (rc);
            }

            return (rc);
        }

        /// <summary>
        /// ソフトバージョン
        /// </summary>
        protected override uint GetSoftwareVersion()
        {
            return 65531;
        }
    }
}
