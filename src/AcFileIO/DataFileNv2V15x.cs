/*
 * Declares the flag bits used for merge handling and a validation path that differs from its
 * siblings: it writes no log entries, and it accepts a 35168-byte length in addition to the sizes
 * of DataFileNv25v13x and its parents. It derives from DataFileNv25v13x, so LoadBinNv and
 * MakeBinary are inherited from that chain.
 */
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// NV2V15xファイルクラス
    /// </summary>
    public class DataFileNv2V15x : DataFileNv25v13x
    {
        /// <summary>
        /// 受け渡し用マージフラグ
        /// </summary>
        public enum MergeFlags_V15x : long
        {
            /// <summary>
            /// The enum is backed by long because SetupVerUpV150Flg and SetupCheckSumV150 use bits
            /// 32 and 33, beyond a 32-bit range. Each single flag is one bit, and the composite
            /// members are ORs of them.
            /// </summary>
            Dummy = 0,

            SetupChkFlg = (1L << 0),
            SetupSetupVer = (1L << 1),
            SetupSystem = (1L << 2),
            SetupNwCam = (1L << 3),
            SetupRecevent_Old = (1L << 4),
            SetupDisplay = (1L << 5),
            SetupNwSetupBaseLineSpeed = (1L << 6),
            SetupNwSetupBaseNetCtrl = (1L << 7),
            SetupNwSetupBaseFtpPort = (1L << 8),
            SetupNwSetupBaseHttpPortNum = (1L << 9),
            SetupNwSetupBaseIpv4 = (1L << 10),
            SetupNwSetupBaseIpv6 = (1L << 11),
            /// <summary>
            /// Combines bits 6 to 11, so SetupNwSetupBase equals 0xFC0.
            /// </summary>
            SetupNwSetupBase = (
                                  SetupNwSetupBaseLineSpeed | SetupNwSetupBaseNetCtrl |
                            SetupNwSetupBaseFtpPort | SetupNwSetupBaseHttpPortNum |
                            SetupNwSetupBaseIpv4 | SetupNwSetupBaseIpv6),

            SetupNwSetupDns = (1L << 12),
            SetupNwSetupMail = (1L << 13),
            SetupNwSetupPanP = (1L << 14),
            SetupNwSetupNtp = (1L << 15),
            SetupNwSetupSnmp = (1L << 16),
            SetupNwSetupFtp = (1L << 17),
            SetupNwSetupProxy = (1L << 18),
            /// <summary>
            /// Adds bits 12 to 18 to the base group, giving bits 6..18.
            /// </summary>
            SetupNwSetup = (
                              SetupNwSetupBase |
                              SetupNwSetupDns | SetupNwSetupMail | SetupNwSetupPanP |
                              SetupNwSetupNtp | SetupNwSetupSnmp | SetupNwSetupFtp |
                              SetupNwSetupProxy),
            SetupUserSetup = (1L << 20),
            SetupMaintenance = (1L << 21),
            SetupScheduleRec = (1L << 22),
            SetupCommunicate = (1L << 23),
            SetupEmergencyRec = (1L << 24),
            SetupCheckSum = (1L << 25),


            /// <summary>
            /// SetupALL leaves out SetupChkFlg, SetupSetupVer and SetupCheckSum. The versioned ALL
            /// values below add only the version-up flags, never the matching checksum bits, so
            /// checksum bits are set only when they are ORed in explicitly.
            /// </summary>
            SetupALL = (
                         SetupSystem | SetupNwCam | SetupRecevent_Old | SetupDisplay |
                         SetupNwSetup | SetupUserSetup | SetupMaintenance |
                         SetupScheduleRec | SetupCommunicate |
                         SetupEmergencyRec),

            SetupVerUpV120Flg = (1L << 28),
            SetupCheckSumV120 = (1L << 29),


            SetupV120ALL = (
                                SetupALL | SetupVerUpV120Flg),


            SetupVerUpV130Flg = (1L << 30),
            SetupCheckSumV130 = (1L << 31),


            SetupV130ALL = (
                                SetupV120ALL | SetupVerUpV130Flg),

            SetupVerUpV150Flg = (1L << 32),
            SetupCheckSumV150 = (1L << 33),
            
            /// <summary>
            /// SetupV150ALL is SetupALL plus bits 28, 30 and 32.
            /// </summary>
            SetupV150ALL = (
                                SetupV130ALL | SetupVerUpV150Flg),
        };


        unsafe protected override int LoadBin(string fileName, RecProperties propRec)
        {
            return CfileIo.RET_OK;
        }

        unsafe protected override int SaveBin(RecProperties PropRec, string strFileName)
        {
            return CfileIo.RET_OK;
        }

        /// <summary>
        /// バイナリーイメージと期待するファイルのバージョンおよび、サイズを比較する
        /// </summary>
        /// <param name="pFileBuf">バイナリーイメージ</param>
        /// <param name="dwFileLen">ファイルサイズ</param>
        unsafe protected override int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
        {

            // Unlike the sibling classes, this override writes no log entry on failure and returns
            // the check's code directly.
            int rst = CheckVerBin(Endian(*(ushort*)(pFileBuf + 4)));
            if (rst != CfileIo.RET_OK)
            {
                return rst;
            }

            rst = CheckSizeBin(dwFileLen);
            if (rst == CfileIo.RET_OK)
            {
                return CfileIo.RET_OK;
            }
            else
            {
                return rst;
            }
        }

        /// <summary>
        /// ファイルバージョンの検査
        /// </summary>
        protected override int CheckVerBin(ushort fileVersion)
        {
            // 65531 is also accepted by the DataFileNv25v12x check reached through base, so the
            // effective set is 65530..65533.
            if (65531 != fileVersion)
            {
                if (CfileIo.RET_OK != base.CheckVerBin(fileVersion))
                {
                    return 3024;
                }
            }
            return CfileIo.RET_OK;
        }

        /// <summary>
        /// サイズの検査
        /// </summary>
        protected override int CheckSizeBin(int len)
        {
            // Accepts 35168 bytes here; otherwise the DataFileNv25v13x chain decides, allowing
            // 133916, 133836, 103304 or 103268.
            if (35168 != len)
            {
                if (CfileIo.RET_OK != base.CheckSizeBin(len))
                {
                    return 3022;
                }
            }
            return CfileIo.RET_OK;
        }
    }
}
