/*
 * Extends the inherited setup file format with a further block of settings that starts at offset
 * 103300, giving a 133832-byte file whose software and file version is 65532. MakeBinary lets the
 * base class fill the earlier part first. It then copies numbered properties from RecProperties
 * into fixed offsets of the new block and ends with a 16-bit checksum over that block. LoadBinNv
 * mirrors this: the base reads first, then the same start offset is handed to LoadBinNvV12x. The
 * size and version checks accept this format's own values and otherwise defer to the base class,
 * so files of the older formats still pass validation.
 */
namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    using System;
    using System.IO;
    using Lorvolin.Bus.AdminConsole;
    using Lorvolin.Bus.AdminConsole.AcDocument;

    /// <summary>
    /// 設定ファイル(Ｖ3.0NV7.9対応)
    /// </summary>
    public class DataFileNv30v12x : DataFileNv30v11x
    {
        /// <summary>
        /// ﾊﾞｲﾅﾘﾌｧｲﾙ書き込み用
        /// </summary>
        protected override unsafe int MakeBinary(void* pDat, int nFileSize, RecProperties propRec)
        {
            int d, t1, t2;
            int rc;
            int tmp = 0;
            byte* p;
            byte* q;
            ushort sum;

            // The base class writes every field below offset 103300 first. If it fails, its code
            // is returned unchanged and nothing in the new block is written.
            rc = base.MakeBinary(pDat, nFileSize, propRec);
            if (rc != (int)ProcessStatus.SUCCESS)
            {
                return rc;
            }

            // Seven single-byte values go to 103300..103306. Each cast to sbyte keeps only the low
            // 8 bits of the property value, so 300 is stored as 44.
            for (d = 0; d < 7; d++)
            {
                propRec.GetValue(766, d, ref tmp);
                *(sbyte*)((byte*)pDat + 103300 + d) = (sbyte)tmp;
            }

            for (d = 0; d < 3; d++)
            {
                // Three 12-byte records start at 103308, so d = 2 starts at 103332. Bytes 3, 6, 7,
                // 10 and 11 of each record are not written by this method.
                p = (byte*)pDat + 103308 + 12 * d;

                // Each property number is read with the record index d and written to its fixed
                // byte within the record.
                propRec.GetValue(767, d, ref tmp);
                *(sbyte*)(p) = (sbyte)tmp;

                propRec.GetValue(768, d, ref tmp);
                *(sbyte*)(p + 1) = (sbyte)tmp;

                propRec.GetValue(769, d, ref tmp);
                *(sbyte*)(p + 2) = (sbyte)tmp;

                propRec.GetValue(770, d, ref tmp);
                *(sbyte*)(p + 4) = (sbyte)tmp;

                propRec.GetValue(771, d, ref tmp);
                *(sbyte*)(p + 5) = (sbyte)tmp;

                propRec.GetValue(772, d, ref tmp);
                *(sbyte*)(p + 8) = (sbyte)tmp;

                propRec.GetValue(773, d, ref tmp);
                *(sbyte*)(p + 9) = (sbyte)tmp;
            }

            for (d = 0; d < 4; d++)
            {
                // Four 156-byte records start at 103344. For example, d = 3 starts at 103812, and
                // the last record ends at 103968, where the next field begins.
                p = (byte*)pDat + 103344 + 156 * d;

                // Seven values indexed by t1 fill bytes 0 to 6 of the record.
                for (t1 = 0; t1 < 7; t1++)
                {
                    propRec.GetValue(774, d, t1, ref tmp);
                    *(sbyte*)(p + t1) = (sbyte)tmp;
                }

                propRec.GetValue(775, d, ref tmp);
                *(sbyte*)(p + 8) = (sbyte)tmp;

                propRec.GetValue(776, d, ref tmp);
                *(sbyte*)(p + 9) = (sbyte)tmp;

                for (t1 = 0; t1 < 2; t1++)
                {
                    for (t2 = 0; t2 < 3; t2++)
                    {
                        // Sub-records are 12 bytes apart inside a 72-byte group for each t1, and
                        // each has a second set of fields 36 bytes further on. For t1 = 1, t2 = 2,
                        // q is p + 108 and the last byte written is p + 153, still inside the
                        // 156-byte record.
                        q = p + 12 + 72 * t1 + 12 * t2;

                        propRec.GetValue(777, d, t1, t2, ref tmp);
                        *(sbyte*)(q) = (sbyte)tmp;

                        propRec.GetValue(778, d, t1, t2, ref tmp);
                        *(sbyte*)(q + 1) = (sbyte)tmp;

                        propRec.GetValue(779, d, t1, t2, ref tmp);
                        *(sbyte*)(q + 2) = (sbyte)tmp;

                        propRec.GetValue(780, d, t1, t2, ref tmp);
                        *(sbyte*)(q + 4) = (sbyte)tmp;

                        propRec.GetValue(781, d, t1, t2, ref tmp);
                        *(sbyte*)(q + 5) = (sbyte)tmp;

                        propRec.GetValue(782, d, t1, t2, ref tmp);
                        *(sbyte*)(q + 8) = (sbyte)tmp;

                        propRec.GetValue(783, d, t1, t2, ref tmp);
                        *(sbyte*)(q + 9) = (sbyte)tmp;

                        propRec.GetValue(784, d, t1, t2, ref tmp);
                        *(sbyte*)(q + 36) = (sbyte)tmp;

                        propRec.GetValue(785, d, t1, t2, ref tmp);
                        *(sbyte*)(q + 37) = (sbyte)tmp;

                        propRec.GetValue(786, d, t1, t2, ref tmp);
                        *(sbyte*)(q + 38) = (sbyte)tmp;

                        propRec.GetValue(787, d, t1, t2, ref tmp);
                        *(sbyte*)(q + 40) = (sbyte)tmp;

                        propRec.GetValue(788, d, t1, t2, ref tmp);
                        *(sbyte*)(q + 41) = (sbyte)tmp;

                        propRec.GetValue(789, d, t1, t2, ref tmp);
                        *(sbyte*)(q + 44) = (sbyte)tmp;

                        propRec.GetValue(790, d, t1, t2, ref tmp);
                        *(sbyte*)(q + 45) = (sbyte)tmp;
                    }
                }
            }

            // A 16-bit value at 103968 goes through Endian, as every two-byte field in this method
            // does. The ushort cast keeps only the low 16 bits of the property value.
            propRec.GetValue(791, ref tmp);
            *(ushort*)((byte*)pDat + 103968) = Endian((ushort)tmp);

            propRec.GetValue(792, ref tmp);
            *(sbyte*)((byte*)pDat + 103970) = (sbyte)tmp;

            // 32 eight-byte records start at 103972: a 16-bit value followed by six single bytes.
            // They end at 104228, where the single-byte fields start.
            for (d = 0; d < 32; d++)
            {
                p = (byte*)pDat + 103972 + 8 * d;

                propRec.GetValue(793, d, ref tmp);
                *(ushort*)(p) = Endian((ushort)tmp);

                propRec.GetValue(794, d, ref tmp);
                *(sbyte*)(p + 2) = (sbyte)tmp;

                propRec.GetValue(795, d, ref tmp);
                *(sbyte*)(p + 3) = (sbyte)tmp;

                propRec.GetValue(796, d, ref tmp);
                *(sbyte*)(p + 4) = (sbyte)tmp;

                propRec.GetValue(797, d, ref tmp);
                *(sbyte*)(p + 5) = (sbyte)tmp;

                propRec.GetValue(798, d, ref tmp);
                *(sbyte*)(p + 6) = (sbyte)tmp;

                propRec.GetValue(799, d, ref tmp);
                *(sbyte*)(p + 7) = (sbyte)tmp;
            }

            propRec.GetValue(800, ref tmp);
            *(sbyte*)((byte*)pDat + 104228) = (sbyte)tmp;

            propRec.GetValue(801, ref tmp);
            *(sbyte*)((byte*)pDat + 104229) = (sbyte)tmp;

            propRec.GetValue(802, ref tmp);
            *(sbyte*)((byte*)pDat + 104230) = (sbyte)tmp;

            propRec.GetValue(803, ref tmp);
            *(sbyte*)((byte*)pDat + 104231) = (sbyte)tmp;

            propRec.GetValue(804, ref tmp);
            *(sbyte*)((byte*)pDat + 104232) = (sbyte)tmp;

            // Offsets 104233 to 104235 are not written here; the next field is at 104236.
            propRec.GetValue(805, ref tmp);
            *(sbyte*)((byte*)pDat + 104236) = (sbyte)tmp;

            propRec.GetValue(806, ref tmp);
            *(sbyte*)((byte*)pDat + 104237) = (sbyte)tmp;

            propRec.GetValue(807, ref tmp);
            *(sbyte*)((byte*)pDat + 104238) = (sbyte)tmp;

            for (d = 0; d < 32; d++)
            {
                // 32 records of 132 bytes each: two header bytes, two unwritten bytes, then 32
                // four-byte entries. Each entry holds one byte plus a 16-bit value at entry offset
                // 2. The table spans 104240 to 108464.
                p = (byte*)pDat + 104240 + 132 * d;

                propRec.GetValue(808, d, ref tmp);
                *(sbyte*)(p) = (sbyte)tmp;

                propRec.GetValue(809, d, ref tmp);
                *(sbyte*)(p + 1) = (sbyte)tmp;

                for (t1 = 0; t1 < 32; t1++)
                {
                    q = p + 4 + 4 * t1;

                    propRec.GetValue(810, d, t1, ref tmp);
                    *(sbyte*)(q) = (sbyte)tmp;

                    propRec.GetValue(811, d, t1, ref tmp);
                    *(ushort*)(q + 2) = Endian((ushort)tmp);
                }
            }

            propRec.GetValue(812, ref tmp);
            *(sbyte*)((byte*)pDat + 108464) = (sbyte)tmp;

            propRec.GetValue(813, ref tmp);
            *(sbyte*)((byte*)pDat + 108465) = (sbyte)tmp;

            propRec.GetValue(814, ref tmp);
            *(sbyte*)((byte*)pDat + 108466) = (sbyte)tmp;

            // Same 132-byte record layout as the previous table, with 32 records from 108468 to
            // 112692.
            for (d = 0; d < 32; d++)
            {
                p = (byte*)pDat + 108468 + 132 * d;

                propRec.GetValue(815, d, ref tmp);
                *(sbyte*)(p) = (sbyte)tmp;

                propRec.GetValue(816, d, ref tmp);
                *(sbyte*)(p + 1) = (sbyte)tmp;

                for (t1 = 0; t1 < 32; t1++)
                {
                    q = p + 4 + 4 * t1;

                    propRec.GetValue(817, d, t1, ref tmp);
                    *(sbyte*)(q) = (sbyte)tmp;

                    propRec.GetValue(818, d, t1, ref tmp);
                    *(ushort*)(q + 2) = Endian((ushort)tmp);
                }
            }

            propRec.GetValue(819, ref tmp);
            *(sbyte*)((byte*)pDat + 112692) = (sbyte)tmp;

            propRec.GetValue(820, ref tmp);
            *(sbyte*)((byte*)pDat + 112693) = (sbyte)tmp;

            propRec.GetValue(821, ref tmp);
            *(sbyte*)((byte*)pDat + 112694) = (sbyte)tmp;

            // Same record layout but with 128 records, so this table is 16896 bytes long and runs
            // from 112696 to 129592.
            for (d = 0; d < 128; d++)
            {
                p = (byte*)pDat + 112696 + 132 * d;

                propRec.GetValue(822, d, ref tmp);
                *(sbyte*)(p) = (sbyte)tmp;

                propRec.GetValue(823, d, ref tmp);
                *(sbyte*)(p + 1) = (sbyte)tmp;

                for (t1 = 0; t1 < 32; t1++)
                {
                    q = p + 4 + 4 * t1;

                    propRec.GetValue(824, d, t1, ref tmp);
                    *(sbyte*)(q) = (sbyte)tmp;

                    propRec.GetValue(825, d, t1, ref tmp);
                    *(ushort*)(q + 2) = Endian((ushort)tmp);
                }
            }

            propRec.GetValue(826, ref tmp);
            *(sbyte*)((byte*)pDat + 129592) = (sbyte)tmp;

            propRec.GetValue(828, ref tmp);
            *(sbyte*)((byte*)pDat + 129593) = (sbyte)tmp;

            propRec.GetValue(829, ref tmp);
            *(sbyte*)((byte*)pDat + 129594) = (sbyte)tmp;

            // 32 more records of the same layout, from 129596 to 133820.
            for (d = 0; d < 32; d++)
            {
                p = (byte*)pDat + 129596 + 132 * d;

                propRec.GetValue(830, d, ref tmp);
                *(sbyte*)(p) = (sbyte)tmp;

                propRec.GetValue(831, d, ref tmp);
                *(sbyte*)(p + 1) = (sbyte)tmp;

                for (t1 = 0; t1 < 32; t1++)
                {
                    q = p + 4 + 4 * t1;

                    propRec.GetValue(832, d, t1, ref tmp);
                    *(sbyte*)(q) = (sbyte)tmp;

                    propRec.GetValue(833, d, t1, ref tmp);
                    *(ushort*)(q + 2) = Endian((ushort)tmp);
                }
            }

            propRec.GetValue(834, ref tmp);
            *(sbyte*)((byte*)pDat + 133820) = (sbyte)tmp;

            propRec.GetValue(835, ref tmp);
            *(sbyte*)((byte*)pDat + 133821) = (sbyte)tmp;

            propRec.GetValue(836, ref tmp);
            *(ushort*)((byte*)pDat + 133822) = Endian((ushort)tmp);

            propRec.GetValue(837, ref tmp);
            *(sbyte*)((byte*)pDat + 133824) = (sbyte)tmp;

            propRec.GetValue(838, ref tmp);
            *(sbyte*)((byte*)pDat + 133825) = (sbyte)tmp;

            // チェックサム
            sum = SETUP_SumValue((byte*)pDat + 103300, 30528);
            *(ushort*)((byte*)pDat + 133828) = Endian(sum);

            // At this point the checksum covers the 30528 bytes from 103300 through 133827, ending
            // exactly where the checksum itself is stored at 133828.
            return ((int)ProcessStatus.SUCCESS);
        }

        /// <summary>
        /// ﾊﾞｲﾅﾘﾌｧｲﾙ読み込み用(v1.2 部)
        /// </summary>
        protected override unsafe int LoadBinNv(void* pDat, int nFileSize, RecProperties propRec)
        {
            int rc;

            // The base reads the earlier part of the file first. If that fails, the newer block is
            // not parsed.
            rc = base.LoadBinNv(pDat, nFileSize, propRec);
            if (rc != (int)ProcessStatus.SUCCESS)
            {
                return rc;
            }

            // LoadBinNvV12x receives the same start offset, 103300, that MakeBinary writes the
            // block at, so the two must keep the same layout.
            return this.LoadBinNvV12x((byte*)pDat + 103300, propRec);
        }

        /// <summary>
        /// ファイルサイズ取得
        /// </summary>
        protected override int GeFileSizeNv()
        {
            // This is the same length that CheckSizeBin accepts as this format's own. MakeBinary's
            // last write is the checksum at 133828..133829.
            return 133832;
        }

        /// <summary>
        /// ファイルサイズチェック
        /// </summary>
        protected override int CheckSizeBin(int len)
        {
            int rc;

            // An exact match with this format's size succeeds. Any other length is passed to the
            // base check, so older format sizes are still accepted. Only if that also fails is
            // ERR_FORMAT_SIZE returned, replacing the base's own code.
            if (133832 == len)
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
            // Version 65532, the value GetSoftwareVersion returns, is accepted directly. Other
            // versions go to the base check, and ERR_FORMAT_VERSION is returned only if that fails
            // too.
            if (65532 == fileVersion)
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
            // The version is read from bytes 4 and 5 of the buffer through Endian and checked
            // before the size. A file with a wrong version is therefore reported as a version
            // error even if its length is also wrong. The checksum is not verified here.
            int rc = 0;

            // ファイルバージョンチェック
            if ((rc = this.CheckVerBin(Endian(*((ushort*)((byte*)pFileBuf + 4))))) != (int)ProcessStatus.SUCCESS)
            {
                // The version is read again for the log and shown in hex next to a fixed code
                // number.
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 1131, Endian(*((ushort*)((byte*)pFileBuf + 4)))));
                return (rc);
            }

            // ファイルサイズチェック
            if ((rc = this.CheckSizeBin(dwFileLen)) != (int)ProcessStatus.SUCCESS)
            {
                AppLog.Write(string.Format("Size Error!:{0:D}", 1139));
                return (rc);
            }

            // rc holds SUCCESS here, since both checks passed.
            return (rc);
        }

        /// <summary>
        /// ソフトバージョン
        /// </summary>
        protected override uint GetSoftwareVersion()
        {
            // This is the same value that CheckVerBin accepts as this format's own version.
            return 65532;
        }
    }
}
