/*
 * Writes a v1.0 setup image and checks one on load, both through raw pointers into the file
 * buffer. SaveBinNx reads each setting from RecProperties by numeric key, plus one to three
 * indices for repeated items, and stores it at a fixed byte offset as a byte, a 16-bit or 32-bit
 * integer, a bool byte, a UTF-8 text field or a copied byte array. Once every setting is stored,
 * it writes three checksums from SETUP_SumValue and a four-byte signature at offset 0.
 * LoadBinCsvNx recomputes the same three sums over the same ranges and rejects the image if any
 * differs; it adds no records.
 */
using System.Collections.Generic;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    unsafe public partial class SetupDataFileV10
    {
        #region bin output

        /// <summary>
        /// 設定をバイナリに書き込む(LoadBinNx と同じ位置・幅に全キーを書き、v1.0 の各チェックサムを設定する)
        /// </summary>
        /// <param name="pDat">[in]書込データ(0 埋め、バージョン設定済み)</param>
        /// <param name="nFileSize">[in]ファイルサイズ</param>
        /// <param name="propRec">[in]書き込む設定</param>
        /// <returns>成功：3000</returns>
        protected override int SaveBinNx(void* pDat, int nFileSize, RecProperties propRec)
        {
            // i, j and k index one-, two- and three-level repeated items. iVal, bVal and strVal
            // are shared by every lookup, so each store writes whatever the GetValue call just
            // before it left in that variable.
            int i, j, k;
            int iVal = 0;
            bool bVal = false;
            string strVal = null;
            // Every offset below is counted from pTop. The furthest write is the two-byte checksum
            // at 120852, so pDat must provide at least 120854 bytes.
            byte* pTop = (byte*)pDat;
            byte* pRec;
            byte* pSub;
            byte[] abyData;

            // A (byte) cast keeps only the low 8 bits, so 300 is stored as 44 and -1 as 255. A
            // (ushort) cast keeps the low 16 bits, so 70000 becomes 4464. Multi-byte stores go
            // through pointer casts in the machine's byte order.
            propRec.GetValue(477, ref iVal);
            *(pTop + 8) = (byte)iVal;
            propRec.GetValue(478, ref iVal);
            *(pTop + 9) = (byte)iVal;
            propRec.GetValue(479, ref iVal);
            *(pTop + 10) = (byte)iVal;
            propRec.GetValue(480, ref iVal);
            *(pTop + 11) = (byte)iVal;
            // Key 481 is read after 477 to 480 but stored before them, at bytes 6 and 7. No two
            // fields overlap, so store pairs can be reordered as long as each key keeps its
            // offset.
            propRec.GetValue(481, ref iVal);
            *((ushort*)(pTop + 6)) = (ushort)iVal;
            propRec.GetValue(461, ref iVal);
            *(pTop + 12) = (byte)iVal;
            propRec.GetValue(20, ref iVal);
            *(pTop + 16) = (byte)iVal;
            propRec.GetValue(22, ref iVal);
            *(pTop + 17) = (byte)iVal;
            propRec.GetValue(441, ref iVal);
            *(pTop + 18) = (byte)iVal;
            propRec.GetValue(26, ref iVal);
            *(pTop + 19) = (byte)iVal;
            propRec.GetValue(861, ref iVal);
            *(pTop + 20) = (byte)iVal;
            // Keys 862 to 873 do not land in rising order. Relative to byte 24 they go 862 at +0,
            // 867 at +2, 865 at +4, 866 at +6, 863 at +8, 864 at +10, 868 at +12, 873 at +14, 871
            // at +16, 872 at +18, 869 at +20 and 870 at +22; only 874 to 885 then follow in key
            // order at 48 to 70. Sorting these lines by key and renumbering the offsets would move
            // values.
            propRec.GetValue(862, ref iVal);
            *((ushort*)(pTop + 24)) = (ushort)iVal;
            propRec.GetValue(863, ref iVal);
            *((ushort*)(pTop + 32)) = (ushort)iVal;
            propRec.GetValue(864, ref iVal);
            *((ushort*)(pTop + 34)) = (ushort)iVal;
            propRec.GetValue(865, ref iVal);
            *((ushort*)(pTop + 28)) = (ushort)iVal;
            propRec.GetValue(866, ref iVal);
            *((ushort*)(pTop + 30)) = (ushort)iVal;
            propRec.GetValue(867, ref iVal);
            *((ushort*)(pTop + 26)) = (ushort)iVal;
            propRec.GetValue(868, ref iVal);
            *((ushort*)(pTop + 36)) = (ushort)iVal;
            propRec.GetValue(869, ref iVal);
            *((ushort*)(pTop + 44)) = (ushort)iVal;
            propRec.GetValue(870, ref iVal);
            *((ushort*)(pTop + 46)) = (ushort)iVal;
            propRec.GetValue(871, ref iVal);
            *((ushort*)(pTop + 40)) = (ushort)iVal;
            propRec.GetValue(872, ref iVal);
            *((ushort*)(pTop + 42)) = (ushort)iVal;
            propRec.GetValue(873, ref iVal);
            *((ushort*)(pTop + 38)) = (ushort)iVal;
            propRec.GetValue(874, ref iVal);
            *((ushort*)(pTop + 48)) = (ushort)iVal;
            propRec.GetValue(875, ref iVal);
            *((ushort*)(pTop + 50)) = (ushort)iVal;
            propRec.GetValue(876, ref iVal);
            *((ushort*)(pTop + 52)) = (ushort)iVal;
            propRec.GetValue(877, ref iVal);
            *((ushort*)(pTop + 54)) = (ushort)iVal;
            propRec.GetValue(878, ref iVal);
            *((ushort*)(pTop + 56)) = (ushort)iVal;
            propRec.GetValue(879, ref iVal);
            *((ushort*)(pTop + 58)) = (ushort)iVal;
            propRec.GetValue(880, ref iVal);
            *((ushort*)(pTop + 60)) = (ushort)iVal;
            propRec.GetValue(881, ref iVal);
            *((ushort*)(pTop + 62)) = (ushort)iVal;
            propRec.GetValue(882, ref iVal);
            *((ushort*)(pTop + 64)) = (ushort)iVal;
            propRec.GetValue(883, ref iVal);
            *((ushort*)(pTop + 66)) = (ushort)iVal;
            propRec.GetValue(884, ref iVal);
            *((ushort*)(pTop + 68)) = (ushort)iVal;
            propRec.GetValue(885, ref iVal);
            *((ushort*)(pTop + 70)) = (ushort)iVal;
            propRec.GetValue(24, ref iVal);
            *(pTop + 72) = (byte)iVal;
            propRec.GetValue(25, ref iVal);
            *(pTop + 73) = (byte)iVal;
            propRec.GetValue(462, ref iVal);
            *(pTop + 80) = (byte)iVal;
            propRec.GetValue(482, ref iVal);
            *(pTop + 81) = (byte)iVal;
            propRec.GetValue(463, ref iVal);
            *(pTop + 82) = (byte)iVal;

            // These are 192 records of 376 bytes each. pRec points one byte into its record, so
            // the first field is at pRec - 1: record 0 starts at 85 and record 191 at 85 + 191 ×
            // 376 = 71901. Record 191's last text field ends at 71902 + 338 + 32 = 72272, before
            // the key 887 array at 72276.
            for (i = 0; i < 192; i++)
            {
                pRec = pTop + 86 + (i * 376);
                propRec.GetValue(484, i, ref iVal);
                *(pRec - 1) = (byte)iVal;
                propRec.GetValue(485, i, ref iVal);
                *pRec = (byte)iVal;
                propRec.GetValue(486, i, ref iVal);
                *(pRec + 1) = (byte)iVal;
                // Each text field is passed to SetStringUtf8 with the width reserved for its slot.
                // Here that is 33 bytes from pRec + 2, and key 886 starts right after it at pRec +
                // 35.
                propRec.GetValue(487, i, ref strVal);
                SetStringUtf8(pRec + 2, 33, strVal);
                propRec.GetValue(886, i, ref iVal);
                *(pRec + 35) = (byte)iVal;
                propRec.GetValue(488, i, ref iVal);
                *((ushort*)(pRec + 36)) = (ushort)iVal;
                propRec.GetValue(489, i, ref strVal);
                SetStringUtf8(pRec + 38, 256, strVal);
                // A new six-byte array is passed for each record, and exactly six bytes are copied
                // to pRec + 294 through pRec + 299. They fill the space between the 256-byte text
                // at pRec + 38 and the 16-bit value at pRec + 300.
                abyData = new byte[6];
                propRec.GetValue(490, i, ref abyData);
                for (j = 0; j < 6; j++)
                {
                    *(pRec + 294 + j) = abyData[j];
                }
                propRec.GetValue(491, i, ref iVal);
                *((ushort*)(pRec + 300)) = (ushort)iVal;
                propRec.GetValue(492, i, ref strVal);
                SetStringUtf8(pRec + 302, 33, strVal);
                propRec.GetValue(493, i, ref strVal);
                SetStringUtf8(pRec + 338, 33, strVal);
            }
            // These 32 single bytes fill 72276 to 72307, right after the 192 records; the key
            // 888/889 pairs then start at 72308.
            for (i = 0; i < 32; i++)
            {
                propRec.GetValue(887, i, ref iVal);
                *(pTop + 72276 + i) = (byte)iVal;
            }
            // Each entry uses 2 of its 4 bytes: for i = 1, key 888 goes to 72312 and key 889 to
            // 72313.
            for (i = 0; i < 32; i++)
            {
                pRec = pTop + 72309 + (i * 4);
                propRec.GetValue(888, i, ref iVal);
                *(pRec - 1) = (byte)iVal;
                propRec.GetValue(889, i, ref iVal);
                *pRec = (byte)iVal;
            }
            // These are two 52-byte blocks whose first byte sits 4 before pRec, at 72436 and
            // 72488. Keys 891 to 902 follow the same key-to-offset order as header keys 862 to
            // 873: 891 at +0, 896 at +2, 894 at +4, 895 at +6, 892 at +8, 893 at +10, and so on.
            // Keys 903 to 914 then run in key order at +24 to +46.
            for (i = 0; i < 2; i++)
            {
                pRec = pTop + 72440 + (i * 52);
                propRec.GetValue(890, i, ref iVal);
                *(pRec - 4) = (byte)iVal;
                propRec.GetValue(891, i, ref iVal);
                *((ushort*)pRec) = (ushort)iVal;
                propRec.GetValue(892, i, ref iVal);
                *((ushort*)(pRec + 8)) = (ushort)iVal;
                propRec.GetValue(893, i, ref iVal);
                *((ushort*)(pRec + 10)) = (ushort)iVal;
                propRec.GetValue(894, i, ref iVal);
                *((ushort*)(pRec + 4)) = (ushort)iVal;
                propRec.GetValue(895, i, ref iVal);
                *((ushort*)(pRec + 6)) = (ushort)iVal;
                propRec.GetValue(896, i, ref iVal);
                *((ushort*)(pRec + 2)) = (ushort)iVal;
                propRec.GetValue(897, i, ref iVal);
                *((ushort*)(pRec + 12)) = (ushort)iVal;
                propRec.GetValue(898, i, ref iVal);
                *((ushort*)(pRec + 20)) = (ushort)iVal;
                propRec.GetValue(899, i, ref iVal);
                *((ushort*)(pRec + 22)) = (ushort)iVal;
                propRec.GetValue(900, i, ref iVal);
                *((ushort*)(pRec + 16)) = (ushort)iVal;
                propRec.GetValue(901, i, ref iVal);
                *((ushort*)(pRec + 18)) = (ushort)iVal;
                propRec.GetValue(902, i, ref iVal);
                *((ushort*)(pRec + 14)) = (ushort)iVal;
                propRec.GetValue(903, i, ref iVal);
                *((ushort*)(pRec + 24)) = (ushort)iVal;
                propRec.GetValue(904, i, ref iVal);
                *((ushort*)(pRec + 26)) = (ushort)iVal;
                propRec.GetValue(905, i, ref iVal);
                *((ushort*)(pRec + 28)) = (ushort)iVal;
                propRec.GetValue(906, i, ref iVal);
                *((ushort*)(pRec + 30)) = (ushort)iVal;
                propRec.GetValue(907, i, ref iVal);
                *((ushort*)(pRec + 32)) = (ushort)iVal;
                propRec.GetValue(908, i, ref iVal);
                *((ushort*)(pRec + 34)) = (ushort)iVal;
                propRec.GetValue(909, i, ref iVal);
                *((ushort*)(pRec + 36)) = (ushort)iVal;
                propRec.GetValue(910, i, ref iVal);
                *((ushort*)(pRec + 38)) = (ushort)iVal;
                propRec.GetValue(911, i, ref iVal);
                *((ushort*)(pRec + 40)) = (ushort)iVal;
                propRec.GetValue(912, i, ref iVal);
                *((ushort*)(pRec + 42)) = (ushort)iVal;
                propRec.GetValue(913, i, ref iVal);
                *((ushort*)(pRec + 44)) = (ushort)iVal;
                propRec.GetValue(914, i, ref iVal);
                *((ushort*)(pRec + 46)) = (ushort)iVal;
            }
            // These are 32 eight-byte entries starting at 72540. Key 917 is a 16-bit value at pRec
            // + 1, an odd address, so it fills pRec + 1 and pRec + 2 between the single bytes at
            // pRec and pRec + 3.
            for (i = 0; i < 32; i++)
            {
                pRec = pTop + 72541 + (i * 8);
                propRec.GetValue(915, i, ref iVal);
                *(pRec - 1) = (byte)iVal;
                propRec.GetValue(916, i, ref iVal);
                *pRec = (byte)iVal;
                propRec.GetValue(917, i, ref iVal);
                *((ushort*)(pRec + 1)) = (ushort)iVal;
                propRec.GetValue(918, i, ref iVal);
                *(pRec + 3) = (byte)iVal;
                propRec.GetValue(919, i, ref iVal);
                *(pRec + 4) = (byte)iVal;
            }
            // One 33-byte text at 72796 to 72828, then seven bytes for key 495 at 72832 to 72838.
            propRec.GetValue(920, ref strVal);
            SetStringUtf8(pTop + 72796, 33, strVal);
            for (i = 0; i < 7; i++)
            {
                propRec.GetValue(495, i, ref iVal);
                *(pTop + 72832 + i) = (byte)iVal;
            }
            // These are six 16-byte entries whose first byte is at pRec - 1 (72840, 72856 and so
            // on). Inside each entry, pRec + 4 to + 6, + 9 to + 10 and + 13 to + 14 are not
            // written and keep the buffer's prior contents. The 923/924/506 to 512 sub-entries
            // below reuse these same offsets.
            for (i = 0; i < 6; i++)
            {
                pRec = pTop + 72841 + (i * 16);
                propRec.GetValue(921, i, ref iVal);
                *(pRec - 1) = (byte)iVal;
                propRec.GetValue(922, i, ref iVal);
                *pRec = (byte)iVal;
                propRec.GetValue(496, i, ref iVal);
                *(pRec + 1) = (byte)iVal;
                propRec.GetValue(497, i, ref iVal);
                *(pRec + 2) = (byte)iVal;
                propRec.GetValue(498, i, ref iVal);
                *(pRec + 3) = (byte)iVal;
                propRec.GetValue(499, i, ref iVal);
                *(pRec + 7) = (byte)iVal;
                propRec.GetValue(500, i, ref iVal);
                *(pRec + 8) = (byte)iVal;
                propRec.GetValue(501, i, ref iVal);
                *(pRec + 11) = (byte)iVal;
                propRec.GetValue(502, i, ref iVal);
                *(pRec + 12) = (byte)iVal;
            }
            // These are 16 blocks of 204 bytes. Each starts with seven bytes of key 503 at pRec -
            // 8 to pRec - 2, then keys 504 and 505, then 2 × 6 sub-entries of 16 bytes. Sub-entry
            // (j, k) is number j × 6 + k: for i = 0, j = 1 and k = 2, pSub = 72944 + 5 + 8 × 16 =
            // 73077.
            for (i = 0; i < 16; i++)
            {
                pRec = pTop + 72944 + (i * 204);
                for (j = 0; j < 7; j++)
                {
                    propRec.GetValue(503, i, j, ref iVal);
                    *(pRec - 8 + j) = (byte)iVal;
                }
                propRec.GetValue(504, i, ref iVal);
                *pRec = (byte)iVal;
                propRec.GetValue(505, i, ref iVal);
                *(pRec + 1) = (byte)iVal;
                for (j = 0; j < 2; j++)
                {
                    for (k = 0; k < 6; k++)
                    {
                        pSub = pRec + 5 + (((j * 6) + k) * 16);
                        propRec.GetValue(923, i, j, k, ref iVal);
                        *(pSub - 1) = (byte)iVal;
                        propRec.GetValue(924, i, j, k, ref iVal);
                        *pSub = (byte)iVal;
                        propRec.GetValue(506, i, j, k, ref iVal);
                        *(pSub + 1) = (byte)iVal;
                        propRec.GetValue(507, i, j, k, ref iVal);
                        *(pSub + 2) = (byte)iVal;
                        propRec.GetValue(508, i, j, k, ref iVal);
                        *(pSub + 3) = (byte)iVal;
                        propRec.GetValue(509, i, j, k, ref iVal);
                        *(pSub + 7) = (byte)iVal;
                        propRec.GetValue(510, i, j, k, ref iVal);
                        *(pSub + 8) = (byte)iVal;
                        propRec.GetValue(511, i, j, k, ref iVal);
                        *(pSub + 11) = (byte)iVal;
                        propRec.GetValue(512, i, j, k, ref iVal);
                        *(pSub + 12) = (byte)iVal;
                    }
                }
            }
            // The last 204-byte block ends at 76199 (pRec for i = 15 is 76004, plus 204 - 8), so
            // key 520's 16-bit value starts the next area at 76200.
            propRec.GetValue(520, ref iVal);
            *((ushort*)(pTop + 76200)) = (ushort)iVal;
            propRec.GetValue(521, ref iVal);
            *(pTop + 76202) = (byte)iVal;
            propRec.GetValue(925, ref iVal);
            *(pTop + 76203) = (byte)iVal;
            // These are 32 twelve-byte entries. Key 1015 is a 16-bit value two bytes before pRec,
            // so entry 0 uses 76204 and 76205 for it and 76206 to 76211 for keys 523 to 528. The
            // 16-bit keys 926 and 927 follow at pRec + 6 and pRec + 8.
            for (i = 0; i < 32; i++)
            {
                pRec = pTop + 76206 + (i * 12);
                propRec.GetValue(1015, i, ref iVal);
                *((ushort*)(pRec - 2)) = (ushort)iVal;
                propRec.GetValue(523, i, ref iVal);
                *pRec = (byte)iVal;
                propRec.GetValue(524, i, ref iVal);
                *(pRec + 1) = (byte)iVal;
                propRec.GetValue(525, i, ref iVal);
                *(pRec + 2) = (byte)iVal;
                propRec.GetValue(526, i, ref iVal);
                *(pRec + 3) = (byte)iVal;
                propRec.GetValue(527, i, ref iVal);
                *(pRec + 4) = (byte)iVal;
                propRec.GetValue(528, i, ref iVal);
                *(pRec + 5) = (byte)iVal;
                propRec.GetValue(926, i, ref iVal);
                *((ushort*)(pRec + 6)) = (ushort)iVal;
                propRec.GetValue(927, i, ref iVal);
                *((ushort*)(pRec + 8)) = (ushort)iVal;
            }
            for (i = 0; i < 32; i++)
            {
                propRec.GetValue(928, i, ref iVal);
                *(pTop + 76588 + i) = (byte)iVal;
            }
            propRec.GetValue(529, ref iVal);
            *(pTop + 76620) = (byte)iVal;
            propRec.GetValue(530, ref iVal);
            *(pTop + 76621) = (byte)iVal;
            propRec.GetValue(531, ref iVal);
            *(pTop + 76622) = (byte)iVal;
            propRec.GetValue(532, ref iVal);
            *(pTop + 76623) = (byte)iVal;
            propRec.GetValue(533, ref iVal);
            *(pTop + 76624) = (byte)iVal;
            propRec.GetValue(929, ref iVal);
            *(pTop + 76625) = (byte)iVal;
            // These are four bytes at 76628 to 76631; the two bytes between key 929 and this array
            // are not written.
            for (i = 0; i < 4; i++)
            {
                propRec.GetValue(930, i, ref iVal);
                *(pTop + 76628 + i) = (byte)iVal;
            }
            // These two single bytes come just ahead of the first 132-byte record area; the other
            // two areas below have the same pairs (541/543 and 548/550).
            propRec.GetValue(534, ref iVal);
            *(pTop + 76632) = (byte)iVal;
            propRec.GetValue(536, ref iVal);
            *(pTop + 76633) = (byte)iVal;
            // Three areas share this layout (keys 537 to 540 here, 544 to 547 and 551 to 554
            // below). Each 132-byte record holds bytes at pRec - 1 and pRec, then 32 four-byte
            // slots from pRec + 3, each with a byte at its start and a 16-bit value two bytes in.
            // For i = 31 and j = 31 the slot is 76637 + 4092 + 3 + 124 = 80856, and its value ends
            // at 80859, before key 541 at 80860.
            for (i = 0; i < 32; i++)
            {
                pRec = pTop + 76637 + (i * 132);
                propRec.GetValue(537, i, ref iVal);
                *(pRec - 1) = (byte)iVal;
                propRec.GetValue(538, i, ref iVal);
                *pRec = (byte)iVal;
                for (j = 0; j < 32; j++)
                {
                    pSub = pRec + 3 + (j * 4);
                    propRec.GetValue(539, i, j, ref iVal);
                    *pSub = (byte)iVal;
                    propRec.GetValue(540, i, j, ref iVal);
                    *((ushort*)(pSub + 2)) = (ushort)iVal;
                }
            }
            propRec.GetValue(541, ref iVal);
            *(pTop + 80860) = (byte)iVal;
            propRec.GetValue(543, ref iVal);
            *(pTop + 80861) = (byte)iVal;
            // This second area of the same layout holds 32 records from 80864 to 85087, so key 548
            // follows at 85088.
            for (i = 0; i < 32; i++)
            {
                pRec = pTop + 80865 + (i * 132);
                propRec.GetValue(544, i, ref iVal);
                *(pRec - 1) = (byte)iVal;
                propRec.GetValue(545, i, ref iVal);
                *pRec = (byte)iVal;
                for (j = 0; j < 32; j++)
                {
                    pSub = pRec + 3 + (j * 4);
                    propRec.GetValue(546, i, j, ref iVal);
                    *pSub = (byte)iVal;
                    propRec.GetValue(547, i, j, ref iVal);
                    *((ushort*)(pSub + 2)) = (ushort)iVal;
                }
            }
            propRec.GetValue(548, ref iVal);
            *(pTop + 85088) = (byte)iVal;
            propRec.GetValue(550, ref iVal);
            *(pTop + 85089) = (byte)iVal;
            // This third area has the same layout but 128 records. The last slot of record 127
            // ends at 101987, just before key 555 at 101988.
            for (i = 0; i < 128; i++)
            {
                pRec = pTop + 85093 + (i * 132);
                propRec.GetValue(551, i, ref iVal);
                *(pRec - 1) = (byte)iVal;
                propRec.GetValue(552, i, ref iVal);
                *pRec = (byte)iVal;
                for (j = 0; j < 32; j++)
                {
                    pSub = pRec + 3 + (j * 4);
                    propRec.GetValue(553, i, j, ref iVal);
                    *pSub = (byte)iVal;
                    propRec.GetValue(554, i, j, ref iVal);
                    *((ushort*)(pSub + 2)) = (ushort)iVal;
                }
            }
            propRec.GetValue(555, ref iVal);
            *(pTop + 101988) = (byte)iVal;
            propRec.GetValue(557, ref iVal);
            *(pTop + 101989) = (byte)iVal;
            propRec.GetValue(558, ref iVal);
            *(pTop + 101990) = (byte)iVal;
            // These are four entries with stride 4, but their fields reach pRec + 16. Keys 559,
            // 560 and 931 fill 101992 to 102006, while keys 932 and 933 for entry i land at 102008
            // + 4i and 102009 + 4i. The second set forms a run of entries at 102008 to 102021.
            for (i = 0; i < 4; i++)
            {
                pRec = pTop + 101993 + (i * 4);
                propRec.GetValue(559, i, ref iVal);
                *(pRec - 1) = (byte)iVal;
                propRec.GetValue(560, i, ref iVal);
                *pRec = (byte)iVal;
                propRec.GetValue(931, i, ref iVal);
                *(pRec + 1) = (byte)iVal;
                propRec.GetValue(932, i, ref iVal);
                *(pRec + 15) = (byte)iVal;
                propRec.GetValue(933, i, ref iVal);
                *(pRec + 16) = (byte)iVal;
            }
            propRec.GetValue(563, ref iVal);
            *(pTop + 102024) = (byte)iVal;
            propRec.GetValue(564, ref iVal);
            *(pTop + 102025) = (byte)iVal;
            propRec.GetValue(565, ref iVal);
            *((ushort*)(pTop + 102026)) = (ushort)iVal;
            // One loop fills two 32-byte arrays: key 934 at 102028 + i (written as 102060 - 32 +
            // i) and key 935 at 102060 + i. The first starts right after key 565's 16-bit value at
            // 102026 to 102027.
            for (i = 0; i < 32; i++)
            {
                propRec.GetValue(934, i, ref iVal);
                *(pTop + 102060 + i - 32) = (byte)iVal;
                propRec.GetValue(935, i, ref iVal);
                *(pTop + 102060 + i) = (byte)iVal;
            }
            propRec.GetValue(936, ref iVal);
            *(pTop + 102092) = (byte)iVal;
            propRec.GetValue(937, ref iVal);
            *(pTop + 102093) = (byte)iVal;
            propRec.GetValue(938, ref iVal);
            *(pTop + 102094) = (byte)iVal;
            propRec.GetValue(939, ref iVal);
            *(pTop + 102095) = (byte)iVal;
            // These are 30 four-byte entries from 102096; entry 29 ends at 102214 (pRec 102213 +
            // 1), and key 943 follows at 102216.
            for (i = 0; i < 30; i++)
            {
                pRec = pTop + 102097 + (i * 4);
                propRec.GetValue(940, i, ref iVal);
                *(pRec - 1) = (byte)iVal;
                propRec.GetValue(941, i, ref iVal);
                *pRec = (byte)iVal;
                propRec.GetValue(942, i, ref iVal);
                *(pRec + 1) = (byte)iVal;
            }
            propRec.GetValue(943, ref iVal);
            *(pTop + 102216) = (byte)iVal;
            propRec.GetValue(567, ref iVal);
            *(pTop + 102217) = (byte)iVal;
            // These are 32 text slots 52 bytes apart, with 49 passed as the width. Slot 31 starts
            // at 102220 + 1612 = 103832, and its 49 bytes end at 103880, before key 944 at 103884.
            for (i = 0; i < 32; i++)
            {
                propRec.GetValue(568, i, ref strVal);
                SetStringUtf8(pTop + 102220 + (i * 52), 49, strVal);
            }
            propRec.GetValue(944, ref iVal);
            *(pTop + 103884) = (byte)iVal;
            propRec.GetValue(945, ref iVal);
            *(pTop + 103885) = (byte)iVal;
            propRec.GetValue(946, ref iVal);
            *(pTop + 103886) = (byte)iVal;
            for (i = 0; i < 32; i++)
            {
                propRec.GetValue(947, i, ref iVal);
                *(pTop + 103888 + i) = (byte)iVal;
            }
            propRec.GetValue(948, ref iVal);
            *(pTop + 103920) = (byte)iVal;
            propRec.GetValue(949, ref iVal);
            *(pTop + 103921) = (byte)iVal;
            propRec.GetValue(950, ref iVal);
            *(pTop + 103922) = (byte)iVal;
            propRec.GetValue(951, ref iVal);
            *(pTop + 103923) = (byte)iVal;
            for (i = 0; i < 40; i++)
            {
                propRec.GetValue(952, i, ref iVal);
                *(pTop + 103928 + i) = (byte)iVal;
            }
            propRec.GetValue(953, ref iVal);
            *(pTop + 103968) = (byte)iVal;
            // A bool setting is stored as one byte, 1 for true and 0 for false.
            propRec.GetValue(572, ref bVal);
            *(pTop + 103969) = (byte)(bVal ? 1 : 0);
            propRec.GetValue(569, ref iVal);
            *(pTop + 103972) = (byte)iVal;
            propRec.GetValue(571, ref iVal);
            *(pTop + 103973) = (byte)iVal;
            propRec.GetValue(954, ref iVal);
            *(pTop + 103974) = (byte)iVal;
            for (i = 0; i < 32; i++)
            {
                propRec.GetValue(573, i, ref iVal);
                *(pTop + 103976 + i) = (byte)iVal;
            }
            propRec.GetValue(955, ref iVal);
            *(pTop + 104008) = (byte)iVal;
            propRec.GetValue(956, ref iVal);
            *(pTop + 104009) = (byte)iVal;
            for (i = 0; i < 32; i++)
            {
                propRec.GetValue(957, i, ref iVal);
                *(pTop + 104012 + i) = (byte)iVal;
            }
            // These use the same 52-byte spacing and width 49 as the key 568 texts: eight slots
            // from 104044, the last ending at 104456.
            for (i = 0; i < 8; i++)
            {
                propRec.GetValue(958, i, ref strVal);
                SetStringUtf8(pTop + 104044 + (i * 52), 49, strVal);
            }
            propRec.GetValue(959, ref iVal);
            *(pTop + 104460) = (byte)iVal;
            propRec.GetValue(960, ref iVal);
            *(pTop + 104461) = (byte)iVal;
            propRec.GetValue(961, ref iVal);
            *(pTop + 104462) = (byte)iVal;
            propRec.GetValue(588, ref iVal);
            *(pTop + 104468) = (byte)iVal;
            propRec.GetValue(589, ref bVal);
            *(pTop + 104469) = (byte)(bVal ? 1 : 0);
            propRec.GetValue(962, ref iVal);
            *(pTop + 104470) = (byte)iVal;
            propRec.GetValue(963, ref iVal);
            *(pTop + 104471) = (byte)iVal;
            propRec.GetValue(590, ref iVal);
            *((ushort*)(pTop + 104472)) = (ushort)iVal;
            propRec.GetValue(591, ref iVal);
            *((ushort*)(pTop + 104474)) = (ushort)iVal;
            // These are three 16-byte entries. The four-byte arrays for keys 592, 593 and 594 go
            // to pRec - 12, - 8 and - 4, then bool 595 and byte 964 go to pRec and pRec + 1; for i
            // = 0 that is 104480 to 104493. Each array is created with four bytes, and exactly
            // four are copied from it.
            for (i = 0; i < 3; i++)
            {
                pRec = pTop + 104492 + (i * 16);
                byte[] abyData1 = new byte[4];
                byte[] abyData2 = new byte[4];
                byte[] abyData3 = new byte[4];
                propRec.GetValue(592, i, ref abyData1);
                propRec.GetValue(593, i, ref abyData2);
                propRec.GetValue(594, i, ref abyData3);
                for (j = 0; j < 4; j++)
                {
                    *(pRec - 12 + j) = abyData1[j];
                    *(pRec - 8 + j) = abyData2[j];
                    *(pRec - 4 + j) = abyData3[j];
                }
                propRec.GetValue(595, i, ref bVal);
                *pRec = (byte)(bVal ? 1 : 0);
                propRec.GetValue(964, i, ref iVal);
                *(pRec + 1) = (byte)iVal;
            }
            propRec.GetValue(965, ref iVal);
            *(pTop + 104528) = (byte)iVal;
            propRec.GetValue(596, ref bVal);
            *(pTop + 104529) = (byte)(bVal ? 1 : 0);
            propRec.GetValue(597, ref iVal);
            *(pTop + 104530) = (byte)iVal;
            // Two 64-byte arrays are copied side by side to 104532 to 104595 and 104596 to 104659,
            // then key 600 follows at 104660.
            byte[] abyData4 = new byte[64];
            byte[] abyData5 = new byte[64];
            propRec.GetValue(598, ref abyData4);
            propRec.GetValue(599, ref abyData5);
            for (j = 0; j < 64; j++)
            {
                *(pTop + 104532 + j) = abyData4[j];
                *(pTop + 104596 + j) = abyData5[j];
            }
            propRec.GetValue(600, ref iVal);
            *(pTop + 104660) = (byte)iVal;
            // These text widths equal their slot sizes, with no gap: 104664 + 64 = 104728, + 64 =
            // 104792, + 256 = 105048, where key 966 sits.
            propRec.GetValue(601, ref strVal);
            SetStringUtf8(pTop + 104664, 64, strVal);
            propRec.GetValue(602, ref strVal);
            SetStringUtf8(pTop + 104728, 64, strVal);
            propRec.GetValue(603, ref strVal);
            SetStringUtf8(pTop + 104792, 256, strVal);
            propRec.GetValue(966, ref iVal);
            *(pTop + 105048) = (byte)iVal;
            propRec.GetValue(967, ref strVal);
            SetStringUtf8(pTop + 105052, 64, strVal);
            propRec.GetValue(968, ref strVal);
            SetStringUtf8(pTop + 105116, 64, strVal);
            propRec.GetValue(969, ref strVal);
            SetStringUtf8(pTop + 105180, 256, strVal);
            propRec.GetValue(604, ref iVal);
            *(pTop + 105436) = (byte)iVal;
            propRec.GetValue(605, ref bVal);
            *(pTop + 105437) = (byte)(bVal ? 1 : 0);
            propRec.GetValue(606, ref bVal);
            *(pTop + 105438) = (byte)(bVal ? 1 : 0);
            propRec.GetValue(607, ref bVal);
            *(pTop + 105439) = (byte)(bVal ? 1 : 0);
            propRec.GetValue(608, ref iVal);
            *((ushort*)(pTop + 105444)) = (ushort)iVal;
            propRec.GetValue(609, ref iVal);
            *(pTop + 105446) = (byte)iVal;
            // Two 512-byte texts sit back to back: 105452 + 512 = 105964, + 512 = 106476, where
            // key 612's 16-bit value starts.
            propRec.GetValue(610, ref strVal);
            SetStringUtf8(pTop + 105452, 512, strVal);
            propRec.GetValue(611, ref strVal);
            SetStringUtf8(pTop + 105964, 512, strVal);
            propRec.GetValue(612, ref iVal);
            *((ushort*)(pTop + 106476)) = (ushort)iVal;
            propRec.GetValue(613, ref iVal);
            *(pTop + 106478) = (byte)iVal;
            propRec.GetValue(614, ref strVal);
            SetStringUtf8(pTop + 106484, 512, strVal);
            propRec.GetValue(615, ref strVal);
            SetStringUtf8(pTop + 106996, 512, strVal);
            propRec.GetValue(616, ref iVal);
            *((ushort*)(pTop + 107508)) = (ushort)iVal;
            propRec.GetValue(617, ref iVal);
            *(pTop + 107510) = (byte)iVal;
            propRec.GetValue(618, ref strVal);
            SetStringUtf8(pTop + 107516, 256, strVal);
            propRec.GetValue(619, ref iVal);
            *((ushort*)(pTop + 107772)) = (ushort)iVal;
            propRec.GetValue(620, ref iVal);
            *(pTop + 107774) = (byte)iVal;
            propRec.GetValue(621, ref iVal);
            *(pTop + 107775) = (byte)iVal;
            propRec.GetValue(622, ref strVal);
            SetStringUtf8(pTop + 107776, 256, strVal);
            propRec.GetValue(623, ref strVal);
            SetStringUtf8(pTop + 108032, 256, strVal);
            propRec.GetValue(624, ref strVal);
            SetStringUtf8(pTop + 108288, 33, strVal);
            propRec.GetValue(625, ref strVal);
            SetStringUtf8(pTop + 108324, 33, strVal);
            propRec.GetValue(626, ref strVal);
            SetStringUtf8(pTop + 108360, 128, strVal);
            // These are four 260-byte entries, each a 256-byte text ending just before pRec
            // followed by two bytes. Entry 0 starts at 108488, directly after key 626's 128-byte
            // text (108360 + 128), and entry 3 ends at 109525.
            for (i = 0; i < 4; i++)
            {
                pRec = pTop + 108744 + (i * 260);
                propRec.GetValue(627, i, ref strVal);
                SetStringUtf8(pRec - 256, 256, strVal);
                propRec.GetValue(628, i, ref iVal);
                *pRec = (byte)iVal;
                propRec.GetValue(629, i, ref iVal);
                *(pRec + 1) = (byte)iVal;
            }
            propRec.GetValue(630, ref iVal);
            *((ushort*)(pTop + 109528)) = (ushort)iVal;
            propRec.GetValue(631, ref iVal);
            *(pTop + 109530) = (byte)iVal;
            // Eight 256-byte text slots run from 109532 to 111579, just before bool 633 at 111580.
            for (i = 0; i < 8; i++)
            {
                propRec.GetValue(632, i, ref strVal);
                SetStringUtf8(pTop + 109532 + (i * 256), 256, strVal);
            }
            propRec.GetValue(633, ref bVal);
            *(pTop + 111580) = (byte)(bVal ? 1 : 0);
            propRec.GetValue(634, ref strVal);
            SetStringUtf8(pTop + 111584, 256, strVal);
            propRec.GetValue(635, ref strVal);
            SetStringUtf8(pTop + 111840, 256, strVal);
            propRec.GetValue(636, ref strVal);
            SetStringUtf8(pTop + 112096, 33, strVal);
            propRec.GetValue(637, ref strVal);
            SetStringUtf8(pTop + 112132, 256, strVal);
            propRec.GetValue(638, ref strVal);
            SetStringUtf8(pTop + 112388, 256, strVal);
            propRec.GetValue(639, ref strVal);
            SetStringUtf8(pTop + 112644, 256, strVal);
            propRec.GetValue(640, ref strVal);
            SetStringUtf8(pTop + 112900, 256, strVal);
            propRec.GetValue(641, ref strVal);
            SetStringUtf8(pTop + 113156, 33, strVal);
            propRec.GetValue(642, ref strVal);
            SetStringUtf8(pTop + 113192, 33, strVal);
            propRec.GetValue(643, ref iVal);
            *(pTop + 113228) = (byte)iVal;
            propRec.GetValue(644, ref strVal);
            SetStringUtf8(pTop + 113232, 256, strVal);
            propRec.GetValue(645, ref iVal);
            *(pTop + 113488) = (byte)iVal;
            propRec.GetValue(646, ref iVal);
            *(pTop + 113492) = (byte)iVal;
            propRec.GetValue(647, ref iVal);
            *(pTop + 113493) = (byte)iVal;
            propRec.GetValue(648, ref iVal);
            *(pTop + 113496) = (byte)iVal;
            propRec.GetValue(649, ref iVal);
            *((ushort*)(pTop + 113498)) = (ushort)iVal;
            propRec.GetValue(650, ref strVal);
            SetStringUtf8(pTop + 113500, 256, strVal);
            propRec.GetValue(651, ref strVal);
            SetStringUtf8(pTop + 113756, 256, strVal);
            propRec.GetValue(970, ref iVal);
            *(pTop + 114012) = (byte)iVal;
            for (i = 0; i < 32; i++)
            {
                propRec.GetValue(971, i, ref iVal);
                *((ushort*)(pTop + 114016 + (i * 2))) = (ushort)iVal;
            }
            propRec.GetValue(972, ref iVal);
            *(pTop + 114080) = (byte)iVal;
            propRec.GetValue(973, ref iVal);
            *((ushort*)(pTop + 114082)) = (ushort)iVal;
            propRec.GetValue(652, ref bVal);
            *(pTop + 114088) = (byte)(bVal ? 1 : 0);
            propRec.GetValue(653, ref bVal);
            *(pTop + 114089) = (byte)(bVal ? 1 : 0);
            propRec.GetValue(654, ref iVal);
            *(pTop + 114090) = (byte)iVal;
            propRec.GetValue(655, ref bVal);
            *(pTop + 114091) = (byte)(bVal ? 1 : 0);
            propRec.GetValue(656, ref bVal);
            *(pTop + 114092) = (byte)(bVal ? 1 : 0);
            // These are four entries of seven bools from 114096 (pRec - 1), with stride 8. The
            // inner loop writes key 664 into a separate area, one byte per four-byte slot, at
            // 114128 + (i × 32 + j) × 4; i = 3 and j = 31 give 114128 + 127 × 4 = 114636.
            for (i = 0; i < 4; i++)
            {
                pRec = pTop + 114097 + (i * 8);
                propRec.GetValue(657, i, ref bVal);
                *(pRec - 1) = (byte)(bVal ? 1 : 0);
                propRec.GetValue(658, i, ref bVal);
                *pRec = (byte)(bVal ? 1 : 0);
                propRec.GetValue(659, i, ref bVal);
                *(pRec + 1) = (byte)(bVal ? 1 : 0);
                propRec.GetValue(660, i, ref bVal);
                *(pRec + 2) = (byte)(bVal ? 1 : 0);
                propRec.GetValue(661, i, ref bVal);
                *(pRec + 3) = (byte)(bVal ? 1 : 0);
                propRec.GetValue(662, i, ref bVal);
                *(pRec + 4) = (byte)(bVal ? 1 : 0);
                propRec.GetValue(663, i, ref bVal);
                *(pRec + 5) = (byte)(bVal ? 1 : 0);
                for (j = 0; j < 32; j++)
                {
                    propRec.GetValue(664, i, j, ref bVal);
                    *(pTop + 114128 + (((i * 32) + j) * 4)) = (byte)(bVal ? 1 : 0);
                }
            }
            // These lookups pass index 0 explicitly, unlike the other single settings, so each
            // reads the first element of an indexed setting.
            propRec.GetValue(665, 0, ref strVal);
            SetStringUtf8(pTop + 114640, 33, strVal);
            propRec.GetValue(666, 0, ref strVal);
            SetStringUtf8(pTop + 114676, 33, strVal);
            propRec.GetValue(667, 0, ref bVal);
            *(pTop + 114712) = (byte)(bVal ? 1 : 0);
            propRec.GetValue(668, 0, ref iVal);
            *(pTop + 114713) = (byte)iVal;
            propRec.GetValue(669, 0, ref iVal);
            *(pTop + 114714) = (byte)iVal;
            // These are 32 entries 76 bytes apart, each two 33-byte texts at pRec - 36 and pRec
            // followed by a bool and two bytes. Entry 0 starts at 114716, after key 669 at 114714
            // and one unwritten byte; entry 31 ends at 117146.
            for (i = 0; i < 32; i++)
            {
                pRec = pTop + 114752 + (i * 76);
                propRec.GetValue(670, i, ref strVal);
                SetStringUtf8(pRec - 36, 33, strVal);
                propRec.GetValue(671, i, ref strVal);
                SetStringUtf8(pRec, 33, strVal);
                propRec.GetValue(672, i, ref bVal);
                *(pRec + 36) = (byte)(bVal ? 1 : 0);
                propRec.GetValue(673, i, ref iVal);
                *(pRec + 37) = (byte)iVal;
                propRec.GetValue(674, i, ref iVal);
                *(pRec + 38) = (byte)iVal;
            }
            propRec.GetValue(675, ref strVal);
            SetStringUtf8(pTop + 117148, 33, strVal);
            propRec.GetValue(676, ref strVal);
            SetStringUtf8(pTop + 117184, 33, strVal);
            // These are 32 entries 68 bytes apart, each a 64-byte text ending just before pRec and
            // three bytes from pRec. Entry 0's text starts at 117220, and entry 31 ends at 117284
            // + 2108 + 2 = 119394, before key 681 at 119396.
            for (i = 0; i < 32; i++)
            {
                pRec = pTop + 117284 + (i * 68);
                propRec.GetValue(677, i, ref strVal);
                SetStringUtf8(pRec - 64, 64, strVal);
                propRec.GetValue(678, i, ref bVal);
                *pRec = (byte)(bVal ? 1 : 0);
                propRec.GetValue(679, i, ref iVal);
                *(pRec + 1) = (byte)iVal;
                propRec.GetValue(680, i, ref iVal);
                *(pRec + 2) = (byte)iVal;
            }
            propRec.GetValue(681, ref iVal);
            *(pTop + 119396) = (byte)iVal;
            propRec.GetValue(682, ref iVal);
            *(pTop + 119397) = (byte)iVal;
            propRec.GetValue(683, ref iVal);
            *(pTop + 119398) = (byte)iVal;
            propRec.GetValue(684, ref iVal);
            *(pTop + 119399) = (byte)iVal;
            propRec.GetValue(685, ref iVal);
            *(pTop + 119400) = (byte)iVal;
            propRec.GetValue(686, ref bVal);
            *(pTop + 119401) = (byte)(bVal ? 1 : 0);
            propRec.GetValue(687, ref bVal);
            *(pTop + 119402) = (byte)(bVal ? 1 : 0);
            propRec.GetValue(975, ref iVal);
            *(pTop + 119403) = (byte)iVal;
            propRec.GetValue(976, ref iVal);
            *(pTop + 119404) = (byte)iVal;
            propRec.GetValue(688, ref iVal);
            *(pTop + 119408) = (byte)iVal;
            propRec.GetValue(689, ref iVal);
            *(pTop + 119409) = (byte)iVal;
            propRec.GetValue(690, ref iVal);
            *(pTop + 119410) = (byte)iVal;
            propRec.GetValue(691, ref iVal);
            *(pTop + 119411) = (byte)iVal;
            propRec.GetValue(692, ref iVal);
            *(pTop + 119412) = (byte)iVal;
            propRec.GetValue(693, ref iVal);
            *(pTop + 119413) = (byte)iVal;
            propRec.GetValue(694, ref iVal);
            *(pTop + 119414) = (byte)iVal;
            propRec.GetValue(695, ref iVal);
            *(pTop + 119415) = (byte)iVal;
            for (i = 0; i < 32; i++)
            {
                propRec.GetValue(979, i, ref iVal);
                *(pTop + 119416 + i) = (byte)iVal;
            }
            // These four values, 16-bit at 119452 and 119454 and 32-bit at 119456 and 119460, are
            // the 12 bytes covered by the checksum stored at 119464. The int stores write iVal
            // whole, with no truncation.
            propRec.GetValue(980, ref iVal);
            *((ushort*)(pTop + 119452)) = (ushort)iVal;
            propRec.GetValue(981, ref iVal);
            *((ushort*)(pTop + 119454)) = (ushort)iVal;
            propRec.GetValue(982, ref iVal);
            *((int*)(pTop + 119456)) = iVal;
            propRec.GetValue(983, ref iVal);
            *((int*)(pTop + 119460)) = iVal;
            // Keys 984 and 985 are written here although their offsets lie in earlier areas:
            // 103924, between key 951 and the key 952 array, and 104463, right after key 961. Both
            // lie inside the header checksum's range, so they, like every other store, must come
            // before the checksum lines at the end.
            propRec.GetValue(984, ref iVal);
            *(pTop + 103924) = (byte)iVal;
            propRec.GetValue(985, ref iVal);
            *(pTop + 104463) = (byte)iVal;
            // From 119468, every byte through 120851 belongs to the 1384-byte range whose checksum
            // is stored at 120852.
            propRec.GetValue(986, ref iVal);
            *(pTop + 119468) = (byte)iVal;
            propRec.GetValue(987, ref iVal);
            *(pTop + 119469) = (byte)iVal;
            propRec.GetValue(988, ref iVal);
            *(pTop + 119470) = (byte)iVal;
            for (i = 0; i < 32; i++)
            {
                propRec.GetValue(989, i, ref iVal);
                *(pTop + 119472 + i) = (byte)iVal;
            }
            // These are two 324-byte entries: a byte at pRec - 4, a 64-byte array copied to pRec,
            // and a 256-byte text at pRec + 64. Entry 1 ends at 119832 + 319 = 120151, just before
            // the key 993 entries.
            for (i = 0; i < 2; i++)
            {
                pRec = pTop + 119508 + (i * 324);
                propRec.GetValue(990, i, ref iVal);
                *(pRec - 4) = (byte)iVal;
                abyData = new byte[64];
                propRec.GetValue(991, i, ref abyData);
                for (j = 0; j < 64; j++)
                {
                    *(pRec + j) = abyData[j];
                }
                propRec.GetValue(992, i, ref strVal);
                SetStringUtf8(pRec + 64, 256, strVal);
            }
            // These are two eight-byte entries at 120152 and 120160, with bytes at pRec - 1, pRec,
            // pRec + 3 and pRec + 4; key 997 follows at 120168.
            for (i = 0; i < 2; i++)
            {
                pRec = pTop + 120153 + (i * 8);
                propRec.GetValue(993, i, ref iVal);
                *(pRec - 1) = (byte)iVal;
                propRec.GetValue(994, i, ref iVal);
                *pRec = (byte)iVal;
                propRec.GetValue(995, i, ref iVal);
                *(pRec + 3) = (byte)iVal;
                propRec.GetValue(996, i, ref iVal);
                *(pRec + 4) = (byte)iVal;
            }
            propRec.GetValue(997, ref iVal);
            *(pTop + 120168) = (byte)iVal;
            // These are five 136-byte entries, each a 64-byte array ending just before pRec and
            // two 33-byte texts at pRec and pRec + 36. Entry 0's array starts at 120172, and entry
            // 4's last text ends at 120780 + 36 + 32 = 120848, inside the range that stops at
            // 120851.
            for (i = 0; i < 5; i++)
            {
                pRec = pTop + 120236 + (i * 136);
                abyData = new byte[64];
                propRec.GetValue(998, i, ref abyData);
                for (j = 0; j < 64; j++)
                {
                    *(pRec - 64 + j) = abyData[j];
                }
                propRec.GetValue(999, i, ref strVal);
                SetStringUtf8(pRec, 33, strVal);
                propRec.GetValue(1000, i, ref strVal);
                SetStringUtf8(pRec + 36, 33, strVal);
            }

            // checksum(ヘッダは最後)
            *((ushort*)(pTop + 119464)) = SETUP_SumValue(pTop + 119452, 12);
            *((ushort*)(pTop + 120852)) = SETUP_SumValue(pTop + 119468, 1384);
            *((uint*)pTop) = 0xE77EE77E;
            *((ushort*)(pTop + 119448)) = SETUP_SumValue(pTop, 119448);

            // The checksum stores just above must stay after every setting store. The signature at
            // offset 0 lies inside the header range 0 to 119447, so it is written before that sum,
            // while the sums at 119464 and 120852 lie outside every summed range. The method
            // returns 3000 in every case.
            return (3000);
        }

        #endregion

        #region csv

        /// <summary>
        /// CSV レコード読込(v1.0 の各チェックサムを確認する。v1.0 の項目のレコードはない)
        /// </summary>
        /// <param name="pDat">[in]ファイルデータ</param>
        /// <param name="nFileSize">[in]ファイルサイズ</param>
        /// <param name="recProp">[in]レコードの追加先</param>
        /// <param name="model">[in]機種</param>
        /// <returns>成功：3000、チェックサム不正：3023</returns>
        protected override int LoadBinCsvNx(void* pDat, int nFileSize, ref List<RecStructData> recProp, string model)
        {
            byte* pTop = (byte*)pDat;

            // Sums the same three ranges SaveBinNx fills and compares each result with its stored
            // 16-bit value; || stops at the first mismatch. The signature at offset 0 is checked
            // only through the first sum. Changing an offset or length here or in SaveBinNx
            // without the other makes every saved image fail.
            if (SETUP_SumValue(pTop, 119448) != *((ushort*)(pTop + 119448))
                || SETUP_SumValue(pTop + 119452, 12) != *((ushort*)(pTop + 119464))
                || SETUP_SumValue(pTop + 119468, 1384) != *((ushort*)(pTop + 120852)))
            {
                AppLog.Write("CheckSum Error!: v1.0 CSV");
                return (3023);
            }

            // On success recProp and model are not touched, so the list comes back as it was
            // passed in.
            return (3000);
        }

        #endregion
    }
}
