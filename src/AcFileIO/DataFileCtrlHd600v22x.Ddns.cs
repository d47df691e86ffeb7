/*
 * Reads and writes the DDNS block at the end of a v2.2 HD600 setup file. LoadDdns copies the 2,340
 * bytes at offset 25,040 into GcArrayDdns. SaveDdns reopens an already saved file at the v2.2
 * size, sets the v2.2 version, writes the block, and writes the 27,380-byte buffer back. SaveDdns
 * needs the base file saved first.
 */
namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    using System;
    using System.Runtime.InteropServices;

    using Lorvolin.Bus.AdminConsole.AcDocument;
    using Lorvolin.Bus.AdminConsole.AcFileIO.DataFileHd600v22x;

    /// <summary>
    /// HD600v22x用のセットアップファイル制御(DDNS 設定)
    /// </summary>
    public partial class DataFileCtrlHd600v22x
    {
        /// <summary>
        /// DDNS 設定(v2.2 ファイルの +25,040 からの 2,340 バイト)を読み込みます。25,040 バイトのファイルでは何もしません。
        /// </summary>
        /// <param name="fileName">読み込むファイル名</param>
        /// <param name="propRec">設定保持クラス</param>
        /// <returns>成功：3000</returns>
        internal unsafe int LoadDdns(string fileName, RecProperties propRec)
        {
            return this.LoadBinary(fileName, false, 0, this.ValidSetupFileBin, (p, len) =>
            {
                // Only a buffer of the full v2.2 length carries DDNS. A 25,040-byte file leaves
                // GcArrayDdns as it was and still succeeds.
                if (HD_FILE_SIZE_V22 == len)
                {
                    byte[] ddns = new byte[HD_DDNS_SIZE];
                    Marshal.Copy((IntPtr)(p + HD_FILE_SIZE), ddns, 0, HD_DDNS_SIZE);
                    propRec.SetValue((int)GcArrayId.GcArrayDdns, ddns);
                }

                return EnAcErrorCode.DF_ERR_NONE;
            });
        }

        /// <summary>
        /// 保存済みのファイルに DDNS 設定を加え、v2.2 ファイル(27,380 バイト、バージョン 0xFFFD)にします。
        /// </summary>
        /// <param name="propRec">設定保持クラス</param>
        /// <param name="fileName">保存先ファイル名</param>
        /// <returns>成功：3000</returns>
        internal unsafe int SaveDdns(RecProperties propRec, string fileName)
        {
            // This zeroed array is kept when no DDNS value is stored, because GetValue returns the
            // caller's array on a miss, so zeros get written.
            byte[] ddns = new byte[HD_DDNS_SIZE];
            propRec.GetValue((int)GcArrayId.GcArrayDdns, ref ddns);

            return this.LoadBinary(fileName, false, HD_FILE_SIZE_V22, this.ValidSetupFileBin, (p, len) =>
            {
                *(ushort*)(p + 4) = Endian((ushort)FileFixedNum_HD6V22.SetupVersion);
                // The Math.Min cap stops a longer stored array from running past the file. A
                // shorter array fills only its own length.
                Marshal.Copy(ddns, 0, (IntPtr)(p + HD_FILE_SIZE), Math.Min(ddns.Length, HD_DDNS_SIZE));
                // The extended buffer replaces the file under the same name, so the file grows
                // from 25,040 to 27,380 bytes.
                return this.WriteBinary(fileName, p, HD_FILE_SIZE_V22);
            });
        }
    }
}
