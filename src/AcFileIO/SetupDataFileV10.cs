/*
 * Checks and parses one fixed-layout binary setup image of 120856 bytes, copying its fields into a
 * RecProperties record keyed by numeric property id. LoadBinNx first verifies three ushort
 * checksums over separate byte ranges. It then walks hard-coded offsets: bytes and ushorts are
 * widened to int, bytes equal to 1 become bools, and fixed-width text slots and raw byte arrays
 * are copied out. The validation methods check the header version at offset 4 and the buffer
 * length before a buffer is used. SetupVerBin stamps the 65012 version that those checks compare
 * against. The int status methods here return 3000 for success.
 */
using System.Data.Common;
using System.IO;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    unsafe public partial class SetupDataFileV10:DataFileNx300
    {
        public SetupDataFileV10():base()
        {
        }

        #region bin

        /// <summary>
        /// Returns 3023 before any SetValue call when a checksum disagrees, and otherwise copies
        /// every field and returns 3000. nFileSize is never read. Every access is at a fixed offset
        /// reaching byte 120853, so the buffer must hold at least that many bytes. Multi-byte
        /// fields are read through pointer casts, so they use the machine's native byte order.
        /// </summary>
        protected override int LoadBinNx(void *pDat, int nFileSize, RecProperties propRec)
        {
            int i, j, k;
            bool bVal;
            string strVal;
            byte* pTop = (byte*)pDat;
            byte* pRec;
            byte* pSub;
            byte[] abyData;

            // checksum
            var usSum = SETUP_SumValue(pTop, 119448);
            var usFileSum = *((ushort*)(pTop + 119448));
            if (usSum != usFileSum)
            {
                // The second format argument differs for each region (78, 89, 101), so the log
                // shows which check failed even though all three return 3023.
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]",
                                           78, usSum, usFileSum));
                return (3023);
            }
            // The second region is the 12 bytes from 119452 to 119463, which hold ids 980 to 983,
            // with its sum at 119464. Bytes 119450 and 119451, between the first sum and this
            // region, are covered by no checksum.
            usSum = SETUP_SumValue((pTop + 119452), 12);
            usFileSum = *((ushort*)(pTop + 119464));
            if (usSum != usFileSum)
            {
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]",
                                           89, usSum, usFileSum));
                return (3023);
            }
            // The third region is the 1384 bytes from 119468 to 120851, which hold ids 986 to
            // 1000, with its sum at 120852. The two bytes after that, up to the 120856 total, are
            // never read.
            usSum = SETUP_SumValue((pTop + 119468), 1384);
            usFileSum = *((ushort*)(pTop + 120852));
            if (usSum != usFileSum)
            {
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]",
                                           101, usSum, usFileSum));
                return (3023);
            }

            // The version at offset 4 is not stored. The ushort at 6 is the byte-sum that
            // SetupVerBin writes. Offset 8 is the byte that ValidSetupFileBinCsv requires to equal
            // 17.
            propRec.SetValue(477, (int)(*(pTop + 8)));
            propRec.SetValue(478, (int)(*(pTop + 9)));
            propRec.SetValue(479, (int)(*(pTop + 10)));
            propRec.SetValue(480, (int)(*(pTop + 11)));
            propRec.SetValue(481, (int)(*((ushort*)(pTop + 6))));
            propRec.SetValue(461, (int)(*(pTop + 12)));
            propRec.SetValue(20, (int)(*(pTop + 16)));
            propRec.SetValue(22, (int)(*(pTop + 17)));
            propRec.SetValue(441, (int)(*(pTop + 18)));
            propRec.SetValue(26, (int)(*(pTop + 19)));
            propRec.SetValue(861, (int)(*(pTop + 20)));
            // Ids are not in offset order: 862 to 868 read 24, 32, 34, 28, 30, 26, 36, and 869 to
            // 873 read 44, 46, 40, 42, 38. An id-to-offset change must be checked against each
            // line.
            propRec.SetValue(862, (int)(*((ushort*)(pTop + 24))));
            propRec.SetValue(863, (int)(*((ushort*)(pTop + 32))));
            propRec.SetValue(864, (int)(*((ushort*)(pTop + 34))));
            propRec.SetValue(865, (int)(*((ushort*)(pTop + 28))));
            propRec.SetValue(866, (int)(*((ushort*)(pTop + 30))));
            propRec.SetValue(867, (int)(*((ushort*)(pTop + 26))));
            propRec.SetValue(868, (int)(*((ushort*)(pTop + 36))));
            propRec.SetValue(869, (int)(*((ushort*)(pTop + 44))));
            propRec.SetValue(870, (int)(*((ushort*)(pTop + 46))));
            propRec.SetValue(871, (int)(*((ushort*)(pTop + 40))));
            propRec.SetValue(872, (int)(*((ushort*)(pTop + 42))));
            propRec.SetValue(873, (int)(*((ushort*)(pTop + 38))));
            propRec.SetValue(874, (int)(*((ushort*)(pTop + 48))));
            propRec.SetValue(875, (int)(*((ushort*)(pTop + 50))));
            propRec.SetValue(876, (int)(*((ushort*)(pTop + 52))));
            propRec.SetValue(877, (int)(*((ushort*)(pTop + 54))));
            propRec.SetValue(878, (int)(*((ushort*)(pTop + 56))));
            propRec.SetValue(879, (int)(*((ushort*)(pTop + 58))));
            propRec.SetValue(880, (int)(*((ushort*)(pTop + 60))));
            propRec.SetValue(881, (int)(*((ushort*)(pTop + 62))));
            propRec.SetValue(882, (int)(*((ushort*)(pTop + 64))));
            propRec.SetValue(883, (int)(*((ushort*)(pTop + 66))));
            propRec.SetValue(884, (int)(*((ushort*)(pTop + 68))));
            propRec.SetValue(885, (int)(*((ushort*)(pTop + 70))));
            propRec.SetValue(24, (int)(*(pTop + 72)));
            propRec.SetValue(25, (int)(*(pTop + 73)));
            // Bytes 74 to 79 and 83 to 84 are not read. The first of the 192 records below starts
            // at 85.
            propRec.SetValue(462, (int)(*(pTop + 80)));
            propRec.SetValue(482, (int)(*(pTop + 81)));
            propRec.SetValue(463, (int)(*(pTop + 82)));

            // There are 192 records of 376 bytes starting at offset 85. pRec points one byte past
            // each record's start, so the first byte is read at pRec - 1 and every other field is
            // an offset from pRec. For i = 2, pRec = 86 + 752 = 838, and the first byte is at 837.
            for (i = 0; i < 192; i++)
            {
                pRec = pTop + 86 + (i * 376);
                propRec.SetValue(484, i, (int)(*(pRec - 1)));
                propRec.SetValue(485, i, (int)(*pRec));
                propRec.SetValue(486, i, (int)(*(pRec + 1)));
                // Text slots have a fixed width. GetStringUtf8 gets the slot's byte count (33
                // here, 256 at pRec + 38), and the next field starts at a fixed offset whatever
                // the text length.
                strVal = GetStringUtf8(pRec + 2, 33);
                propRec.SetValue(487, i, strVal);
                propRec.SetValue(886, i, (int)(*(pRec + 35)));
                propRec.SetValue(488, i, (int)(*((ushort*)(pRec + 36))));
                strVal = GetStringUtf8(pRec + 38, 256);
                propRec.SetValue(489, i, strVal);
                // A new 6-byte array is made for each record and filled from pRec + 294 to pRec +
                // 299.
                abyData = new byte[6];
                for (j = 0; j < abyData.Length; j++)
                {
                    abyData[j] = *(pRec + 294 + j);
                }
                propRec.SetValue(490, i, abyData);
                propRec.SetValue(491, i, (int)(*((ushort*)(pRec + 300))));
                strVal = GetStringUtf8(pRec + 302, 33);
                propRec.SetValue(492, i, strVal);
                strVal = GetStringUtf8(pRec + 338, 33);
                propRec.SetValue(493, i, strVal);
            }
            // Thirty-two single bytes, at 72276 to 72307.
            for (i = 0; i < 32; i++)
            {
                propRec.SetValue(887, i, (int)(*(pTop + 72276 + i)));
            }
            // There are 32 entries of 4 bytes from 72308. Only the first two bytes of each are
            // read, at pRec - 1 and pRec.
            for (i = 0; i < 32; i++)
            {
                pRec = pTop + 72309 + (i * 4);
                propRec.SetValue(888, i, (int)(*(pRec - 1)));
                propRec.SetValue(889, i, (int)(*pRec));
            }
            // There are two 52-byte blocks, starting at 72436 and 72488. Each has the same shape
            // as the bytes at 20 to 71 read into ids 861 to 885: one byte at pRec - 4, then 24
            // ushorts from pRec to pRec + 46, assigned in the same shuffled order as ids 862 to
            // 885.
            for (i = 0; i < 2; i++)
            {
                pRec = pTop + 72440 + (i * 52);
                propRec.SetValue(890, i, (int)(*(pRec - 4)));
                propRec.SetValue(891, i, (int)(*((ushort*)pRec)));
                propRec.SetValue(892, i, (int)(*((ushort*)(pRec + 8))));
                propRec.SetValue(893, i, (int)(*((ushort*)(pRec + 10))));
                propRec.SetValue(894, i, (int)(*((ushort*)(pRec + 4))));
                propRec.SetValue(895, i, (int)(*((ushort*)(pRec + 6))));
                propRec.SetValue(896, i, (int)(*((ushort*)(pRec + 2))));
                propRec.SetValue(897, i, (int)(*((ushort*)(pRec + 12))));
                propRec.SetValue(898, i, (int)(*((ushort*)(pRec + 20))));
                propRec.SetValue(899, i, (int)(*((ushort*)(pRec + 22))));
                propRec.SetValue(900, i, (int)(*((ushort*)(pRec + 16))));
                propRec.SetValue(901, i, (int)(*((ushort*)(pRec + 18))));
                propRec.SetValue(902, i, (int)(*((ushort*)(pRec + 14))));
                propRec.SetValue(903, i, (int)(*((ushort*)(pRec + 24))));
                propRec.SetValue(904, i, (int)(*((ushort*)(pRec + 26))));
                propRec.SetValue(905, i, (int)(*((ushort*)(pRec + 28))));
                propRec.SetValue(906, i, (int)(*((ushort*)(pRec + 30))));
                propRec.SetValue(907, i, (int)(*((ushort*)(pRec + 32))));
                propRec.SetValue(908, i, (int)(*((ushort*)(pRec + 34))));
                propRec.SetValue(909, i, (int)(*((ushort*)(pRec + 36))));
                propRec.SetValue(910, i, (int)(*((ushort*)(pRec + 38))));
                propRec.SetValue(911, i, (int)(*((ushort*)(pRec + 40))));
                propRec.SetValue(912, i, (int)(*((ushort*)(pRec + 42))));
                propRec.SetValue(913, i, (int)(*((ushort*)(pRec + 44))));
                propRec.SetValue(914, i, (int)(*((ushort*)(pRec + 46))));
            }
            // There are 32 entries of 8 bytes from 72540: bytes at pRec - 1 and pRec, a ushort at
            // pRec + 1, then bytes at pRec + 3 and pRec + 4.
            for (i = 0; i < 32; i++)
            {
                pRec = pTop + 72541 + (i * 8);
                propRec.SetValue(915, i, (int)(*(pRec - 1)));
                propRec.SetValue(916, i, (int)(*pRec));
                propRec.SetValue(917, i, (int)(*((ushort*)(pRec + 1))));
                propRec.SetValue(918, i, (int)(*(pRec + 3)));
                propRec.SetValue(919, i, (int)(*(pRec + 4)));
            }
            // A 33-byte text slot at 72796 comes first, then seven single bytes at 72832 to 72838
            // under id 495.
            strVal = GetStringUtf8(pTop + 72796, 33);
            propRec.SetValue(920, strVal);
            for (i = 0; i < 7; i++)
            {
                propRec.SetValue(495, i, (int)(*(pTop + 72832 + i)));
            }
            // There are six 16-byte entries from 72840. The bytes at pRec + 4 to + 6, + 9, + 10, +
            // 13 and + 14 are not read. The same 16-byte shape repeats in the grid inside the
            // 204-byte blocks below.
            for (i = 0; i < 6; i++)
            {
                pRec = pTop + 72841 + (i * 16);
                propRec.SetValue(921, i, (int)(*(pRec - 1)));
                propRec.SetValue(922, i, (int)(*pRec));
                propRec.SetValue(496, i, (int)(*(pRec + 1)));
                propRec.SetValue(497, i, (int)(*(pRec + 2)));
                propRec.SetValue(498, i, (int)(*(pRec + 3)));
                propRec.SetValue(499, i, (int)(*(pRec + 7)));
                propRec.SetValue(500, i, (int)(*(pRec + 8)));
                propRec.SetValue(501, i, (int)(*(pRec + 11)));
                propRec.SetValue(502, i, (int)(*(pRec + 12)));
            }
            // There are sixteen 204-byte blocks starting at 72936. Seven bytes at pRec - 8 to pRec
            // - 2 go to id 503 indexed by (i, j). Two bytes follow at pRec and pRec + 1, then a 2
            // by 6 grid of 16-byte entries fills the rest of the block.
            for (i = 0; i < 16; i++)
            {
                pRec = pTop + 72944 + (i * 204);
                for (j = 0; j < 7; j++)
                {
                    propRec.SetValue(503, i, j, (int)(*(pRec - 8 + j)));
                }
                propRec.SetValue(504, i, (int)(*pRec));
                propRec.SetValue(505, i, (int)(*(pRec + 1)));
                for (j = 0; j < 2; j++)
                {
                    for (k = 0; k < 6; k++)
                    {
                        // Grid entries are numbered row by row as j * 6 + k, starting at pRec + 4.
                        // For j = 1 and k = 2, the entry number is 8, so pSub = pRec + 5 + 128 =
                        // pRec + 133 and the entry's first byte is at pRec + 132.
                        pSub = pRec + 5 + (((j * 6) + k) * 16);
                        propRec.SetValue(923, i, j, k, (int)(*(pSub - 1)));
                        propRec.SetValue(924, i, j, k, (int)(*pSub));
                        propRec.SetValue(506, i, j, k, (int)(*(pSub + 1)));
                        propRec.SetValue(507, i, j, k, (int)(*(pSub + 2)));
                        propRec.SetValue(508, i, j, k, (int)(*(pSub + 3)));
                        propRec.SetValue(509, i, j, k, (int)(*(pSub + 7)));
                        propRec.SetValue(510, i, j, k, (int)(*(pSub + 8)));
                        propRec.SetValue(511, i, j, k, (int)(*(pSub + 11)));
                        propRec.SetValue(512, i, j, k, (int)(*(pSub + 12)));
                    }
                }
            }
            // Offset 76200 is exactly 72936 + 16 * 204, the first byte after the last block.
            propRec.SetValue(520, (int)(*((ushort*)(pTop + 76200))));
            propRec.SetValue(521, (int)(*(pTop + 76202)));
            propRec.SetValue(925, (int)(*(pTop + 76203)));
            // There are 32 entries of 12 bytes from 76204. A ushort sits at pRec - 2, six bytes at
            // pRec to pRec + 5, and ushorts at pRec + 6 and pRec + 8. The table ends at 76587.
            for (i = 0; i < 32; i++)
            {
                pRec = pTop + 76206 + (i * 12);
                propRec.SetValue(1015, i, (int)(*((ushort*)(pRec - 2))));
                propRec.SetValue(523, i, (int)(*pRec));
                propRec.SetValue(524, i, (int)(*(pRec + 1)));
                propRec.SetValue(525, i, (int)(*(pRec + 2)));
                propRec.SetValue(526, i, (int)(*(pRec + 3)));
                propRec.SetValue(527, i, (int)(*(pRec + 4)));
                propRec.SetValue(528, i, (int)(*(pRec + 5)));
                propRec.SetValue(926, i, (int)(*((ushort*)(pRec + 6))));
                propRec.SetValue(927, i, (int)(*((ushort*)(pRec + 8))));
            }
            for (i = 0; i < 32; i++)
            {
                propRec.SetValue(928, i, (int)(*(pTop + 76588 + i)));
            }
            // Six single bytes at 76620 to 76625 are followed by four bytes for id 930 at 76628 to
            // 76631. Bytes 76626 and 76627 are not read.
            propRec.SetValue(529, (int)(*(pTop + 76620)));
            propRec.SetValue(530, (int)(*(pTop + 76621)));
            propRec.SetValue(531, (int)(*(pTop + 76622)));
            propRec.SetValue(532, (int)(*(pTop + 76623)));
            propRec.SetValue(533, (int)(*(pTop + 76624)));
            propRec.SetValue(929, (int)(*(pTop + 76625)));
            for (i = 0; i < 4; i++)
            {
                propRec.SetValue(930, i, (int)(*(pTop + 76628 + i)));
            }
            propRec.SetValue(534, (int)(*(pTop + 76632)));
            propRec.SetValue(536, (int)(*(pTop + 76633)));
            // There are 32 entries of 132 bytes from 76636. Each has two bytes, then an unread
            // byte at pRec + 1, then 32 four-byte slots holding a byte at pSub and a ushort at
            // pSub + 2. The next two tables use the same shape: 32 entries from 80864, and 128
            // entries from 85092 ending at 101987.
            for (i = 0; i < 32; i++)
            {
                pRec = pTop + 76637 + (i * 132);
                propRec.SetValue(537, i, (int)(*(pRec - 1)));
                propRec.SetValue(538, i, (int)(*pRec));
                for (j = 0; j < 32; j++)
                {
                    pSub = pRec + 3 + (j * 4);
                    propRec.SetValue(539, i, j, (int)(*pSub));
                    propRec.SetValue(540, i, j, (int)(*((ushort*)(pSub + 2))));
                }
            }
            propRec.SetValue(541, (int)(*(pTop + 80860)));
            propRec.SetValue(543, (int)(*(pTop + 80861)));
            for (i = 0; i < 32; i++)
            {
                pRec = pTop + 80865 + (i * 132);
                propRec.SetValue(544, i, (int)(*(pRec - 1)));
                propRec.SetValue(545, i, (int)(*pRec));
                for (j = 0; j < 32; j++)
                {
                    pSub = pRec + 3 + (j * 4);
                    propRec.SetValue(546, i, j, (int)(*pSub));
                    propRec.SetValue(547, i, j, (int)(*((ushort*)(pSub + 2))));
                }
            }
            propRec.SetValue(548, (int)(*(pTop + 85088)));
            propRec.SetValue(550, (int)(*(pTop + 85089)));
            for (i = 0; i < 128; i++)
            {
                pRec = pTop + 85093 + (i * 132);
                propRec.SetValue(551, i, (int)(*(pRec - 1)));
                propRec.SetValue(552, i, (int)(*pRec));
                for (j = 0; j < 32; j++)
                {
                    pSub = pRec + 3 + (j * 4);
                    propRec.SetValue(553, i, j, (int)(*pSub));
                    propRec.SetValue(554, i, j, (int)(*((ushort*)(pSub + 2))));
                }
            }
            propRec.SetValue(555, (int)(*(pTop + 101988)));
            propRec.SetValue(557, (int)(*(pTop + 101989)));
            propRec.SetValue(558, (int)(*(pTop + 101990)));
            // Ids 559, 560 and 931 come from four 4-byte entries at 101992 to 102007. Ids 932 and
            // 933, at pRec + 15 and pRec + 16, read a second set of 4-byte entries at 102008 to
            // 102023 that shares the loop index.
            for (i = 0; i < 4; i++)
            {
                pRec = pTop + 101993 + (i * 4);
                propRec.SetValue(559, i, (int)(*(pRec - 1)));
                propRec.SetValue(560, i, (int)(*pRec));
                propRec.SetValue(931, i, (int)(*(pRec + 1)));
                propRec.SetValue(932, i, (int)(*(pRec + 15)));
                propRec.SetValue(933, i, (int)(*(pRec + 16)));
            }
            propRec.SetValue(563, (int)(*(pTop + 102024)));
            propRec.SetValue(564, (int)(*(pTop + 102025)));
            propRec.SetValue(565, (int)(*((ushort*)(pTop + 102026))));
            // Two 32-byte arrays share one loop. Id 934 reads 102028 + i, written as 102060 + i -
            // 32, and id 935 reads 102060 + i.
            for (i = 0; i < 32; i++)
            {
                propRec.SetValue(934, i, (int)(*(pTop + 102060 + i - 32)));
                propRec.SetValue(935, i, (int)(*(pTop + 102060 + i)));
            }
            propRec.SetValue(936, (int)(*(pTop + 102092)));
            propRec.SetValue(937, (int)(*(pTop + 102093)));
            propRec.SetValue(938, (int)(*(pTop + 102094)));
            propRec.SetValue(939, (int)(*(pTop + 102095)));
            // There are thirty 4-byte entries from 102096, each with three bytes read. The table
            // ends at 102215.
            for (i = 0; i < 30; i++)
            {
                pRec = pTop + 102097 + (i * 4);
                propRec.SetValue(940, i, (int)(*(pRec - 1)));
                propRec.SetValue(941, i, (int)(*pRec));
                propRec.SetValue(942, i, (int)(*(pRec + 1)));
            }
            propRec.SetValue(943, (int)(*(pTop + 102216)));
            propRec.SetValue(567, (int)(*(pTop + 102217)));
            // There are 32 text slots of 49 bytes on a 52-byte stride from 102220. The stride
            // alone places each slot, so index 1 starts at 102272 and the table ends at 103883.
            for (i = 0; i < 32; i++)
            {
                strVal = GetStringUtf8(pTop + 102220 + (i * 52), 49);
                propRec.SetValue(568, i, strVal);
            }
            propRec.SetValue(944, (int)(*(pTop + 103884)));
            propRec.SetValue(945, (int)(*(pTop + 103885)));
            propRec.SetValue(946, (int)(*(pTop + 103886)));
            for (i = 0; i < 32; i++)
            {
                propRec.SetValue(947, i, (int)(*(pTop + 103888 + i)));
            }
            propRec.SetValue(948, (int)(*(pTop + 103920)));
            propRec.SetValue(949, (int)(*(pTop + 103921)));
            propRec.SetValue(950, (int)(*(pTop + 103922)));
            propRec.SetValue(951, (int)(*(pTop + 103923)));
            // The 40 bytes at 103928 to 103967 go to id 952. Byte 103924, just before them, is
            // read further down as id 984.
            for (i = 0; i < 40; i++)
            {
                propRec.SetValue(952, i, (int)(*(pTop + 103928 + i)));
            }
            propRec.SetValue(953, (int)(*(pTop + 103968)));
            // A byte reads as true only when it is exactly 1. The values 0, 2 and every other
            // value read as false.
            bVal = (*(pTop + 103969) == 1);
            propRec.SetValue(572, bVal);
            propRec.SetValue(569, (int)(*(pTop + 103972)));
            propRec.SetValue(571, (int)(*(pTop + 103973)));
            propRec.SetValue(954, (int)(*(pTop + 103974)));
            for (i = 0; i < 32; i++)
            {
                propRec.SetValue(573, i, (int)(*(pTop + 103976 + i)));
            }
            propRec.SetValue(955, (int)(*(pTop + 104008)));
            propRec.SetValue(956, (int)(*(pTop + 104009)));
            for (i = 0; i < 32; i++)
            {
                propRec.SetValue(957, i, (int)(*(pTop + 104012 + i)));
            }
            // Eight more 49-byte text slots on a 52-byte stride fill 104044 to 104459.
            for (i = 0; i < 8; i++)
            {
                strVal = GetStringUtf8(pTop + 104044 + (i * 52), 49);
                propRec.SetValue(958, i, strVal);
            }
            // Byte 104463, after id 961, is read further down as id 985. Bytes 104464 to 104467
            // are not read.
            propRec.SetValue(959, (int)(*(pTop + 104460)));
            propRec.SetValue(960, (int)(*(pTop + 104461)));
            propRec.SetValue(961, (int)(*(pTop + 104462)));
            propRec.SetValue(588, (int)(*(pTop + 104468)));
            bVal = (*(pTop + 104469) == 1);
            propRec.SetValue(589, bVal);
            propRec.SetValue(962, (int)(*(pTop + 104470)));
            propRec.SetValue(963, (int)(*(pTop + 104471)));
            propRec.SetValue(590, (int)(*((ushort*)(pTop + 104472))));
            propRec.SetValue(591, (int)(*((ushort*)(pTop + 104474))));
            // There are three 16-byte entries. With pRec at 104492 + 16i, three 4-byte fields sit
            // at pRec - 12, pRec - 8 and pRec - 4, followed by a flag at pRec and a byte at pRec +
            // 1. Entry 0 therefore covers 104480 to 104495.
            byte[] abyData1 = new byte[4];
            byte[] abyData2 = new byte[4];
            byte[] abyData3 = new byte[4];
            for (i = 0; i < 3; i++)
            {
                pRec = pTop + 104492 + (i * 16);
                for (j = 0; j < 4; j++)
                {
                    abyData1[j] = *(pRec - 12 + j);
                    abyData2[j] = *(pRec - 8 + j);
                    abyData3[j] = *(pRec - 4 + j);
                }
                propRec.SetValue(592, i, abyData1);
                propRec.SetValue(593, i, abyData2);
                propRec.SetValue(594, i, abyData3);
                bVal = (*pRec == 1);
                propRec.SetValue(595, i, bVal);
                propRec.SetValue(964, i, (int)(*(pRec + 1)));
            }
            propRec.SetValue(965, (int)(*(pTop + 104528)));
            bVal = (*(pTop + 104529) == 1);
            propRec.SetValue(596, bVal);
            propRec.SetValue(597, (int)(*(pTop + 104530)));
            // Two 64-byte raw blocks are copied side by side in one loop: 104532 to 104595 and
            // 104596 to 104659.
            byte[] abyData4 = new byte[64];
            byte[] abyData5 = new byte[64];
            for (j = 0; j < 64; j++)
            {
                abyData4[j] = *(pTop + 104532 + j);
                abyData5[j] = *(pTop + 104596 + j);
            }
            propRec.SetValue(598, abyData4);
            propRec.SetValue(599, abyData5);
            propRec.SetValue(600, (int)(*(pTop + 104660)));
            // Text slots here are 64, 256 or 512 bytes at fixed offsets. The group of two 64-byte
            // slots and one 256-byte slot appears twice, at 104664 for ids 601 to 603 and at
            // 105052 for ids 967 to 969.
            strVal = GetStringUtf8(pTop + 104664, 64);
            propRec.SetValue(601, strVal);
            strVal = GetStringUtf8(pTop + 104728, 64);
            propRec.SetValue(602, strVal);
            strVal = GetStringUtf8(pTop + 104792, 256);
            propRec.SetValue(603, strVal);
            propRec.SetValue(966, (int)(*(pTop + 105048)));
            strVal = GetStringUtf8(pTop + 105052, 64);
            propRec.SetValue(967, strVal);
            strVal = GetStringUtf8(pTop + 105116, 64);
            propRec.SetValue(968, strVal);
            strVal = GetStringUtf8(pTop + 105180, 256);
            propRec.SetValue(969, strVal);
            propRec.SetValue(604, (int)(*(pTop + 105436)));
            bVal = (*(pTop + 105437) == 1);
            propRec.SetValue(605, bVal);
            bVal = (*(pTop + 105438) == 1);
            propRec.SetValue(606, bVal);
            bVal = (*(pTop + 105439) == 1);
            propRec.SetValue(607, bVal);
            // A ushort and a byte come before each pair of 512-byte text slots: ids 608 and 609 at
            // 105444, and ids 612 and 613 at 106476.
            propRec.SetValue(608, (int)(*((ushort*)(pTop + 105444))));
            propRec.SetValue(609, (int)(*(pTop + 105446)));
            strVal = GetStringUtf8(pTop + 105452, 512);
            propRec.SetValue(610, strVal);
            strVal = GetStringUtf8(pTop + 105964, 512);
            propRec.SetValue(611, strVal);
            propRec.SetValue(612, (int)(*((ushort*)(pTop + 106476))));
            propRec.SetValue(613, (int)(*(pTop + 106478)));
            strVal = GetStringUtf8(pTop + 106484, 512);
            propRec.SetValue(614, strVal);
            strVal = GetStringUtf8(pTop + 106996, 512);
            propRec.SetValue(615, strVal);
            propRec.SetValue(616, (int)(*((ushort*)(pTop + 107508))));
            propRec.SetValue(617, (int)(*(pTop + 107510)));
            strVal = GetStringUtf8(pTop + 107516, 256);
            propRec.SetValue(618, strVal);
            propRec.SetValue(619, (int)(*((ushort*)(pTop + 107772))));
            propRec.SetValue(620, (int)(*(pTop + 107774)));
            propRec.SetValue(621, (int)(*(pTop + 107775)));
            strVal = GetStringUtf8(pTop + 107776, 256);
            propRec.SetValue(622, strVal);
            strVal = GetStringUtf8(pTop + 108032, 256);
            propRec.SetValue(623, strVal);
            strVal = GetStringUtf8(pTop + 108288, 33);
            propRec.SetValue(624, strVal);
            strVal = GetStringUtf8(pTop + 108324, 33);
            propRec.SetValue(625, strVal);
            strVal = GetStringUtf8(pTop + 108360, 128);
            propRec.SetValue(626, strVal);
            // There are four 260-byte entries from 108488. Each is a 256-byte text slot at pRec -
            // 256 followed by two bytes at pRec and pRec + 1, and the table ends at 109527.
            for (i = 0; i < 4; i++)
            {
                pRec = pTop + 108744 + (i * 260);
                strVal = GetStringUtf8(pRec - 256, 256);
                propRec.SetValue(627, i, strVal);
                propRec.SetValue(628, i, (int)(*pRec));
                propRec.SetValue(629, i, (int)(*(pRec + 1)));
            }
            propRec.SetValue(630, (int)(*((ushort*)(pTop + 109528))));
            propRec.SetValue(631, (int)(*(pTop + 109530)));
            // Eight 256-byte text slots are packed back to back from 109532 to 111579.
            for (i = 0; i < 8; i++)
            {
                strVal = GetStringUtf8(pTop + 109532 + (i * 256), 256);
                propRec.SetValue(632, i, strVal);
            }
            bVal = (*(pTop + 111580) == 1);
            propRec.SetValue(633, bVal);
            strVal = GetStringUtf8(pTop + 111584, 256);
            propRec.SetValue(634, strVal);
            strVal = GetStringUtf8(pTop + 111840, 256);
            propRec.SetValue(635, strVal);
            strVal = GetStringUtf8(pTop + 112096, 33);
            propRec.SetValue(636, strVal);
            strVal = GetStringUtf8(pTop + 112132, 256);
            propRec.SetValue(637, strVal);
            strVal = GetStringUtf8(pTop + 112388, 256);
            propRec.SetValue(638, strVal);
            strVal = GetStringUtf8(pTop + 112644, 256);
            propRec.SetValue(639, strVal);
            strVal = GetStringUtf8(pTop + 112900, 256);
            propRec.SetValue(640, strVal);
            strVal = GetStringUtf8(pTop + 113156, 33);
            propRec.SetValue(641, strVal);
            strVal = GetStringUtf8(pTop + 113192, 33);
            propRec.SetValue(642, strVal);
            propRec.SetValue(643, (int)(*(pTop + 113228)));
            strVal = GetStringUtf8(pTop + 113232, 256);
            propRec.SetValue(644, strVal);
            propRec.SetValue(645, (int)(*(pTop + 113488)));
            propRec.SetValue(646, (int)(*(pTop + 113492)));
            propRec.SetValue(647, (int)(*(pTop + 113493)));
            propRec.SetValue(648, (int)(*(pTop + 113496)));
            propRec.SetValue(649, (int)(*((ushort*)(pTop + 113498))));
            strVal = GetStringUtf8(pTop + 113500, 256);
            propRec.SetValue(650, strVal);
            strVal = GetStringUtf8(pTop + 113756, 256);
            propRec.SetValue(651, strVal);
            propRec.SetValue(970, (int)(*(pTop + 114012)));
            // Thirty-two ushorts, at 114016 to 114079.
            for (i = 0; i < 32; i++)
            {
                propRec.SetValue(971, i, (int)(*((ushort*)(pTop + 114016 + (i * 2)))));
            }
            propRec.SetValue(972, (int)(*(pTop + 114080)));
            propRec.SetValue(973, (int)(*((ushort*)(pTop + 114082))));
            bVal = (*(pTop + 114088) == 1);
            propRec.SetValue(652, bVal);
            bVal = (*(pTop + 114089) == 1);
            propRec.SetValue(653, bVal);
            propRec.SetValue(654, (int)(*(pTop + 114090)));
            bVal = (*(pTop + 114091) == 1);
            propRec.SetValue(655, bVal);
            bVal = (*(pTop + 114092) == 1);
            propRec.SetValue(656, bVal);
            // There are four 8-byte entries from 114096, each with seven flags at pRec - 1 to pRec
            // + 5. Each entry also gets a 32-flag row from a table at 114128 with a 4-byte stride,
            // and the inner loop addresses that table from pTop, not pRec. For i = 1 and j = 3,
            // the flag is at 114128 + (32 + 3) * 4 = 114268.
            for (i = 0; i < 4; i++)
            {
                pRec = pTop + 114097 + (i * 8);
                bVal = (*(pRec - 1) == 1);
                propRec.SetValue(657, i, bVal);
                bVal = (*pRec == 1);
                propRec.SetValue(658, i, bVal);
                bVal = (*(pRec + 1) == 1);
                propRec.SetValue(659, i, bVal);
                bVal = (*(pRec + 2) == 1);
                propRec.SetValue(660, i, bVal);
                bVal = (*(pRec + 3) == 1);
                propRec.SetValue(661, i, bVal);
                bVal = (*(pRec + 4) == 1);
                propRec.SetValue(662, i, bVal);
                bVal = (*(pRec + 5) == 1);
                propRec.SetValue(663, i, bVal);
                for (j = 0; j < 32; j++)
                {
                    bVal = (*(pTop + 114128 + (((i * 32) + j) * 4)) == 1);
                    propRec.SetValue(664, i, j, bVal);
                }
            }
            strVal = GetStringUtf8(pTop + 114640, 33);
            // The bytes from 114640 to 114714 have the same shape as each of the 32 entries below
            // (text, text at +36, flag and two bytes at +72). They are stored at index 0 of their
            // own ids, 665 to 669.
            propRec.SetValue(665, 0, strVal);
            strVal = GetStringUtf8(pTop + 114676, 33);
            propRec.SetValue(666, 0, strVal);
            bVal = (*(pTop + 114712) == 1);
            propRec.SetValue(667, 0, bVal);
            propRec.SetValue(668, 0, (int)(*(pTop + 114713)));
            propRec.SetValue(669, 0, (int)(*(pTop + 114714)));
            // There are 32 entries of 76 bytes from 114716. Each has two 33-byte text slots at
            // pRec - 36 and pRec, then a flag and two bytes at pRec + 36 to pRec + 38. The table
            // ends at 117147.
            for (i = 0; i < 32; i++)
            {
                pRec = pTop + 114752 + (i * 76);
                strVal = GetStringUtf8(pRec - 36, 33);
                propRec.SetValue(670, i, strVal);
                strVal = GetStringUtf8(pRec, 33);
                propRec.SetValue(671, i, strVal);
                bVal = (*(pRec + 36) == 1);
                propRec.SetValue(672, i, bVal);
                propRec.SetValue(673, i, (int)(*(pRec + 37)));
                propRec.SetValue(674, i, (int)(*(pRec + 38)));
            }
            strVal = GetStringUtf8(pTop + 117148, 33);
            propRec.SetValue(675, strVal);
            strVal = GetStringUtf8(pTop + 117184, 33);
            propRec.SetValue(676, strVal);
            // There are 32 entries of 68 bytes from 117220. Each has a 64-byte text slot at pRec -
            // 64, then a flag at pRec and bytes at pRec + 1 and pRec + 2.
            for (i = 0; i < 32; i++)
            {
                pRec = pTop + 117284 + (i * 68);
                strVal = GetStringUtf8(pRec - 64, 64);
                propRec.SetValue(677, i, strVal);
                bVal = (*pRec == 1);
                propRec.SetValue(678, i, bVal);
                propRec.SetValue(679, i, (int)(*(pRec + 1)));
                propRec.SetValue(680, i, (int)(*(pRec + 2)));
            }
            // These are the last singles of the first region, at 119396 to 119404 and 119408 to
            // 119415. The 32 bytes for id 979 at 119416 to 119447 end exactly where the first
            // checksum's coverage ends.
            propRec.SetValue(681, (int)(*(pTop + 119396)));
            propRec.SetValue(682, (int)(*(pTop + 119397)));
            propRec.SetValue(683, (int)(*(pTop + 119398)));
            propRec.SetValue(684, (int)(*(pTop + 119399)));
            propRec.SetValue(685, (int)(*(pTop + 119400)));
            bVal = (*(pTop + 119401) == 1);
            propRec.SetValue(686, bVal);
            bVal = (*(pTop + 119402) == 1);
            propRec.SetValue(687, bVal);
            propRec.SetValue(975, (int)(*(pTop + 119403)));
            propRec.SetValue(976, (int)(*(pTop + 119404)));
            propRec.SetValue(688, (int)(*(pTop + 119408)));
            propRec.SetValue(689, (int)(*(pTop + 119409)));
            propRec.SetValue(690, (int)(*(pTop + 119410)));
            propRec.SetValue(691, (int)(*(pTop + 119411)));
            propRec.SetValue(692, (int)(*(pTop + 119412)));
            propRec.SetValue(693, (int)(*(pTop + 119413)));
            propRec.SetValue(694, (int)(*(pTop + 119414)));
            propRec.SetValue(695, (int)(*(pTop + 119415)));
            for (i = 0; i < 32; i++)
            {
                propRec.SetValue(979, i, (int)(*(pTop + 119416 + i)));
            }
            // These four values are the whole 12-byte second checksum region. Ids 982 and 983 are
            // read as signed 32-bit ints with no cast.
            propRec.SetValue(980, (int)(*((ushort*)(pTop + 119452))));
            propRec.SetValue(981, (int)(*((ushort*)(pTop + 119454))));
            propRec.SetValue(982, *((int*)(pTop + 119456)));
            propRec.SetValue(983, *((int*)(pTop + 119460)));
            // Ids 984 and 985 read offsets inside the first region (103924 and 104463), which sit
            // next to fields read much earlier.
            propRec.SetValue(984, (int)(*(pTop + 103924)));
            propRec.SetValue(985, (int)(*(pTop + 104463)));
            // From here on, every field lies in the third checksum region.
            propRec.SetValue(986, (int)(*(pTop + 119468)));
            propRec.SetValue(987, (int)(*(pTop + 119469)));
            propRec.SetValue(988, (int)(*(pTop + 119470)));
            for (i = 0; i < 32; i++)
            {
                propRec.SetValue(989, i, (int)(*(pTop + 119472 + i)));
            }
            // There are two 324-byte entries from 119504. Each has a byte at pRec - 4, a 64-byte
            // raw array at pRec and a 256-byte text slot at pRec + 64, and the table ends at
            // 120151.
            for (i = 0; i < 2; i++)
            {
                pRec = pTop + 119508 + (i * 324);
                propRec.SetValue(990, i, (int)(*(pRec - 4)));
                abyData = new byte[64];
                for (j = 0; j < 64; j++)
                {
                    abyData[j] = *(pRec + j);
                }
                propRec.SetValue(991, i, abyData);
                strVal = GetStringUtf8(pRec + 64, 256);
                propRec.SetValue(992, i, strVal);
            }
            // There are two 8-byte entries from 120152, using the bytes at positions 0, 1, 4 and 5
            // of each.
            for (i = 0; i < 2; i++)
            {
                pRec = pTop + 120153 + (i * 8);
                propRec.SetValue(993, i, (int)(*(pRec - 1)));
                propRec.SetValue(994, i, (int)(*pRec));
                propRec.SetValue(995, i, (int)(*(pRec + 3)));
                propRec.SetValue(996, i, (int)(*(pRec + 4)));
            }
            propRec.SetValue(997, (int)(*(pTop + 120168)));
            // There are five 136-byte entries from 120172. Each has a 64-byte raw array at pRec -
            // 64 and 33-byte text slots at pRec and pRec + 36. The last entry ends at 120851, just
            // before the third sum.
            for (i = 0; i < 5; i++)
            {
                pRec = pTop + 120236 + (i * 136);
                abyData = new byte[64];
                for (j = 0; j < 64; j++)
                {
                    abyData[j] = *(pRec - 64 + j);
                }
                propRec.SetValue(998, i, abyData);
                strVal = GetStringUtf8(pRec, 33);
                propRec.SetValue(999, i, strVal);
                strVal = GetStringUtf8(pRec + 36, 33);
                propRec.SetValue(1000, i, strVal);
            }

            return (3000);
        }

        #endregion

        #region validation
        /// <summary>
        /// The ushort at offset 4 goes to CheckVerBin, and only if that returns 3000 is dwFileLen
        /// passed to CheckSizeBin. The first result other than 3000 is logged and returned
        /// unchanged.
        /// </summary>
        protected override int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
        {
            int iRet = CheckVerBin(*((ushort*)(pFileBuf + 4)));
            if (3000 != iRet)
            {
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 3105,
                                           (*((ushort*)(pFileBuf + 4)))));
                return iRet;
            }
            else
            {
                iRet = CheckSizeBin(dwFileLen);
                if (3000 != iRet)
                {
                    AppLog.Write("Size Error!:" + 3113);
                    return iRet;
                }
            }
            return (3000);
        }

        /// <summary>
        /// CheckVerBinAll compares against its own literal 65012 rather than calling this method,
        /// so both must change together.
        /// </summary>
        protected override ushort GetSoftwareVersion()
        {
            return 65012;
        }

        /// <summary>
        /// This total matches the literal in CheckSizeBinAll and the layout LoadBinNx reads, whose
        /// last checksum ends at byte 120853.
        /// </summary>
        protected override int GeFileSizeNx4()
        {
            return 120856;
        }

        #region bin output

        /// <summary>
        /// Writes the version at offset 4 and, at offset 6, the sum of its low and high bytes.
        /// 65012 is 0xFDF4, so 0xF4 + 0xFD = 244 + 253 = 497 is written. The sum is at most 510, so
        /// it fits in the 16-bit slot, and LoadBinNx later reads it back as id 481.
        /// </summary>
        protected override int SetupVerBin(void* pDat)
        {
            ushort usVersion = GetSoftwareVersion();
            *((ushort*)((byte*)pDat + 4)) = usVersion;
            *((short*)((byte*)pDat + 6)) = (short)((usVersion & 0xff) + (usVersion >> 8));
            return (3000);
        }

        #endregion

        #endregion

        #region csv
        /// <summary>
        /// Runs the checks in a fixed order. Byte 8 must equal 17, or the result is 3014. A version
        /// below GetSoftwareVersion returns 3000 at once, with no version or size check. Otherwise
        /// the version must be exactly 65012, or the result is 3024, and the length must be exactly
        /// 120856, or the result is 3022. Versions above 65012 therefore fail, while lower versions
        /// pass whatever the length.
        /// </summary>
        protected override int ValidSetupFileBinCsv(byte* pFileBuf, int dwFileLen)
        {
            int iRet = 3000;
            if(*(pFileBuf+8)!=17)
            {
              return(3014);
            }
            ushort usVersion=*((ushort*)(pFileBuf+4));
            if(usVersion<(ushort)GetSoftwareVersion())
            {
              return(3000);
            }
            iRet = CheckVerBinAll(usVersion);
            if (3000 != iRet)
            {
                AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}", 3146,
                                           (*((ushort*)(pFileBuf + 4)))));
                return iRet;
            }
            else
            {
                iRet = CheckSizeBinAll(dwFileLen);
                if (3000 != iRet)
                {
                    AppLog.Write("Size Error!:" + 3154);
                    return iRet;
                }
            }
            return (3000);
        }

        /// <summary>
        /// This is an exact match: any version other than 65012 returns 3024.
        /// </summary>
        protected virtual int CheckVerBinAll(System.UInt16 fileVersion)
        {
            int iRet = 3000;

            if(fileVersion == 65012)
            {
                iRet = 3000;
            }
            else
            {
                iRet = 3024;
            }

            return(iRet);
        }

        /// <summary>
        /// This is an exact match: 120856 returns 3000, and any shorter or longer length returns
        /// 3022.
        /// </summary>
        protected virtual int CheckSizeBinAll(int len)
        {
            int iRet = 3000;

            if(120856 == len)
            {
                iRet = 3000;
            }
            else
            {
                iRet = 3022;
            }
            return(iRet);

        }
        #endregion
    }
}
