/*
 * Reads and writes the fixed-layout binary settings image for the NV300 family. LoadBinNv first
 * checks a 16-bit end-around-carry checksum, then copies every field from a fixed byte offset into
 * a RecProperties store. MakeBinary walks the same offsets in the same order, takes each value out
 * of the store, writes it back, and stores the checksum last. LoadBinNvV12x applies the same
 * check-then-unpack pattern to a later section keyed by RecKeys. Multi-byte fields pass through
 * Endian on both paths, strings go through GetStringUtf8/SetStringUtf8 with fixed slot widths,
 * WriteBinary inverts every byte before the base writer runs, and CheckSizeBinNv3 classifies a
 * file by its length.
 */
using System.Collections.Generic;
using System.IO;
using System.Data.OleDb;

using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// Overrides the size, write, load and image-building hooks of DataFileCtrlNv. Each field is
    /// located only by its byte position, so the offsets in LoadBinNv and MakeBinary must stay
    /// identical field for field.
    /// </summary>
    public class DataFileNv300 : DataFileCtrlNv
    {
        protected RecPropertiesNv3V10x m_sPropRec;
        protected List<RecStructData> m_fRecPropNv3;

        // NV300系ファイルアクセスオブジェクト.
        public DataFileNv300()
        {
        }

        // ファイルサイズを取得(NVのみ).
        protected override int GeFileSizeNv()
        {
            // The same length that CheckSizeBinNv3 maps to 65534 with model NV300. LoadBinNv and
            // MakeBinary hard-code offsets up to the checksum word at 103252, so this value and
            // those offsets have to change together.
            return 103256;
        }

        // バイナリファイルを書き出し.
        protected unsafe override int WriteBinary(string binFileName, byte* buf, int bufLen)
        {
            int i;

            // データを反転させて書き出す
            for (i = 0; i < bufLen; i++)
            {
                // Each byte is replaced by its bitwise complement inside the caller's buffer, e.g.
                // 0x3C becomes 0xC3. The buffer is not restored afterwards, so after this call it
                // holds the inverted image. Inverting a second time gives back the original bytes.
                buf[i] = (byte)~buf[i];
            }

            // The base writer receives the already-inverted bytes, and its return code is passed
            // back unchanged.
            return base.WriteBinary(binFileName, buf, bufLen);
        }

        // NV300系バイナリファイル読み込み.
        protected unsafe override int LoadBinNv(void* pDat, int nFileSize, RecProperties propRec)
        {
            int i, j;
            string str;
            void* pPos;
            bool bFlag;
            byte[] bArray1;
            byte[] bArray2;
            byte[] bArray3;
            ushort calc_sum;
            ushort file_sum;
            // pPos1 to pPos6 are cursors for the tables further down. Those tables are walked by
            // advancing a pointer by the record size, instead of computing each offset from the
            // loop indices.
            void* pPos1;
            void* pPos2;
            void* pPos3;
            void* pPos4;
            void* pPos5;
            void* pPos6;

            //チェックサム
            calc_sum = SETUP_SumValue((byte*)pDat, 103251u);    // サムサイズはファイルサイズ-2-3
            // The sum covers offsets 0 through 103250, which ends exactly at the last SayDateFlag
            // byte read below. The stored word at 103252 is converted with the same Endian call
            // that MakeBinary uses to write it, so both values are compared in one byte order.
            file_sum = (ushort)Endian(*(ushort*)((byte*)pDat + 103252));
            // A mismatch returns before any SetValue call, so propRec keeps whatever it held
            // before. 3023 is the checksum-failure code, distinct from the 3000 returned at the
            // end on success.
            if (calc_sum != file_sum)
            {
                // The computed and stored sums are logged as four-digit hex, e.g.
                // [Sum:0x1A2B][File:0x1A2C], so the two values can be compared directly in the
                // log.
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 117, calc_sum, file_sum));
                return 3023;
            }
            //（ここから）
            //ポジション情報のパック
            propRec.SetValue(PropRecNv.PosFVMode, (int)(*((byte*)pDat + 8)));
            // Single-byte fields are widened to int unchanged, so they always arrive in the range
            // 0 to 255. MakeBinary writes them back with a (byte) cast at the same offset.
            propRec.SetValue(PropRecNv.PosF, (int)(*((byte*)pDat + 9)));
            propRec.SetValue(PropRecNv.PosV, (int)(*((byte*)pDat + 10)));
            propRec.SetValue(PropRecNv.PosPP, (int)(*((byte*)pDat + 11)));
            // PosPPRev is a two-byte field read without Endian, and MakeBinary also stores it
            // without Endian. It therefore round-trips in host byte order, while the version word
            // beside it at offset 4 is written through Endian.
            propRec.SetValue(PropRecNv.PosPPRev, (int)(*(ushort*)((byte*)pDat + 6)));
            // PosPPMode at 12 is the last position byte. Bytes 13 to 15 are not read, and the
            // lighting flags start at 16.
            propRec.SetValue(PropRecNv.PosPPMode, (int)(*((byte*)pDat + 12)));
            // （ここまで）

            //雷判定関連
            //（ここから）
            //雷判定 状態フラグ
            propRec.SetValue(PropRecNv.LightingLevel, (int)(*((byte*)pDat + 16)));
            propRec.SetValue(PropRecNv.LightingOp, (int)(*((byte*)pDat + 17)));
            propRec.SetValue(PropRecNv.LightingRevolution, (int)(*((byte*)pDat + 18)));
            // A flag is true only when its byte equals exactly 1; any other value, including 2 or
            // 0xFF, loads as false. MakeBinary writes true back as 1 and false as 0.
            propRec.SetValue(PropRecNv.LightingUsedFlag, 1 == (int)*((byte*)pDat + 19));
            //雷判定 小雨以音パターン
            propRec.SetValue(PropRecNv.LightingPatternLoLevel, (int)(*((byte*)pDat + 20)));
            // ここから、ヘッダー拡張部(固定データ)
            //雷判定 音パターン帯域
            for (byte i1 = 0; i1 < 10; i1++)
            {
                // Ten 32-byte records start at offset 24, each holding ten 16-bit words. The word
                // at 32 is followed by one at 40, so bytes 34 to 39 of the first record (and the
                // same bytes in later records) are skipped. For i1 = 9 the record starts at 312
                // and its last word occupies 336-337. Bytes 338-343 are then left alone, and
                // ProcessMode follows at 344.
                propRec.SetValue(PropRecNv.LightingLineData, i1, (int)Endian(*(ushort*)((byte*)pDat + 24 + i1 * 32)));
                propRec.SetValue(PropRecNv.LightingLineData_s, i1, (int)Endian(*(ushort*)((byte*)pDat + 26 + i1 * 32)));
                propRec.SetValue(PropRecNv.LightingLineData_e, i1, (int)Endian(*(ushort*)((byte*)pDat + 28 + i1 * 32)));
                propRec.SetValue(PropRecNv.LightingWindData, i1, (int)Endian(*(ushort*)((byte*)pDat + 30 + i1 * 32)));
                propRec.SetValue(PropRecNv.LightingWindData_s, i1, (int)Endian(*(ushort*)((byte*)pDat + 32 + i1 * 32)));
                propRec.SetValue(PropRecNv.LightingWindData_e, i1, (int)Endian(*(ushort*)((byte*)pDat + 40 + i1 * 32)));
                propRec.SetValue(PropRecNv.LightingWindBasic, i1, (int)Endian(*(ushort*)((byte*)pDat + 42 + i1 * 32)));
                propRec.SetValue(PropRecNv.LightingWindNosie, i1, (int)Endian(*(ushort*)((byte*)pDat + 44 + i1 * 32)));
                propRec.SetValue(PropRecNv.LightingWindHPS_Y, i1, (int)Endian(*(ushort*)((byte*)pDat + 46 + i1 * 32)));
                propRec.SetValue(PropRecNv.LightingWindLPS_Y, i1, (int)Endian(*(ushort*)((byte*)pDat + 48 + i1 * 32)));
            }
            // ここから、雷判定係数.
            propRec.SetValue(PropRecNv.ProcessMode, (int)(*((byte*)pDat + 344)));
            propRec.SetValue(PropRecNv.LightingLoProgressCount, (int)(*((byte*)pDat + 345)));
            // ECOv3 at 346 is the last single byte before the 64-entry table. Bytes 347 and 348
            // are not read, and the table's first enable flag sits at 349.
            propRec.SetValue(PropRecNv.ECOv3, (int)(*((byte*)pDat + 346)));
            // 64 entries of 376 bytes begin at 349, that is 350 minus one for the enable flag.
            // Entry 63 starts at 24037, and its last 33-byte string ends at 24408, just before the
            // thresholds at 24412. Relative to 350 + 376·i1 the fields are packed: Env at +2 to
            // +34, ECOv3 at +35, ImgSize at +36, ImgFile at +38 to +293, and then FV, ThrePoint,
            // ThreName and Used.
            for (byte i1 = 0; i1 < 64; i1++)
            {
                propRec.SetValue(PropRecNv.LightingLoEnableFlag, i1, (int)(*(((byte*)pDat + 350) - 1 + i1 * 376)));
                propRec.SetValue(PropRecNv.LightingLoF, i1, (int)(*(((byte*)pDat + 350) + 0 + i1 * 376)));
                propRec.SetValue(PropRecNv.LightingLoV, i1, (int)(*(((byte*)pDat + 350) + 1 + i1 * 376)));
                // The 33-byte width given here must match the SetStringUtf8 width for the same
                // slot in MakeBinary, because ECOv3 follows immediately at +35.
                str = GetStringUtf8(((byte*)pDat + 350) + 2 + i1 * 376, 33);
                propRec.SetValue(PropRecNv.LightingLoEnv, i1, str);
                propRec.SetValue(PropRecNv.LightingLoECOv3, i1, (int)(*(((byte*)pDat + 350) + 35 + i1 * 376)));
                propRec.SetValue(PropRecNv.LightingLoImgSize,  i1, (int)Endian(*(ushort*)((byte*)pDat + 350 + 36 + i1 * 376)));
                str = GetStringUtf8((byte*)pDat + 350 + 38 + i1 * 376, 256);
                propRec.SetValue(PropRecNv.LightingLoImgFile, i1, str);
                // bArray1 is reallocated for each of the 64 entries and filled from the six bytes
                // at +294 to +299, counted from 350 + 376·i1.
                bArray1 = new byte[6];
                for (i = 0; i < bArray1.GetLength(0); i++)
                {
                    bArray1[i] = *((byte*)pDat + 350 + 294 + i1 * 376 + i);
                }
                propRec.SetValue(PropRecNv.LightingLoFV, i1, bArray1);
                // ThrePoint is a 16-bit word at +300 read through Endian. The fields around it are
                // single bytes or fixed-width strings.
                propRec.SetValue(PropRecNv.LightingLoThrePoint,  i1, (int)Endian(*(ushort*)((byte*)pDat + 350 + 300 + i1 * 376)));
                str = GetStringUtf8((byte*)pDat + 350 + 302 + i1 * 376, 33);
                propRec.SetValue(PropRecNv.LightingLoThreName, i1, str);
                str = GetStringUtf8((byte*)pDat + 350 + 338 + i1 * 376, 33);
                propRec.SetValue(PropRecNv.LightingLoUsed, i1, str);
            }
            // （ここまで）

            //掻取関連
            //（ここから）
            for (byte i1 = 0; i1 < 7; i1++)
            {
                // Seven threshold bytes sit at 24412-24418. Bytes 24409-24411, between the
                // previous table and this one, are not read.
                propRec.SetValue(PropRecNv.IKAKIThreshold, i1, (int)(*((byte*)pDat + 24412 + i1)));
            }
            //ニュアンスIDL値制約
            for (byte i1 = 0; i1 < 3; i1++)
            {
                // Three 12-byte nuance records start at 24420. Each record uses its bytes +0, +1,
                // +2, +4, +5, +8 and +9. For i1 = 2 the record spans 24444-24455, with its last
                // field at 24453.
                propRec.SetValue(PropRecNv.Nuance_F_L, i1, (int)(*((byte*)pDat + 24421 - 1 + i1 * 12)));
                propRec.SetValue(PropRecNv.Nuance_F_R, i1, (int)(*((byte*)pDat + 24421 + 0 + i1 * 12)));
                propRec.SetValue(PropRecNv.Nuance_F_U, i1, (int)(*((byte*)pDat + 24421 + 1 + i1 * 12)));
                propRec.SetValue(PropRecNv.Nuance_F_V, i1, (int)(*((byte*)pDat + 24421 + 3 + i1 * 12)));
                propRec.SetValue(PropRecNv.Nuance_F_W, i1, (int)(*((byte*)pDat + 24421 + 4 + i1 * 12)));
                propRec.SetValue(PropRecNv.Nuance_F_I, i1, (int)(*((byte*)pDat + 24421 + 7 + i1 * 12)));
                propRec.SetValue(PropRecNv.Nuance_F_H, i1, (int)(*((byte*)pDat + 24421 + 8 + i1 * 12)));
            }
            //重み付け係数
            for (byte i1 = 0; i1 < 2; i1++)
            {
                // Two 156-byte weight blocks start at 24456. Each block opens with seven F_Level_V
                // bytes (24456-24462 for i1 = 0), followed by F_Level_E at 24464 and F_Level_F at
                // 24465.
                for (j = 0; j < 7; j++)
                {
                    propRec.SetValue(PropRecNv.F_Level_V, i1, j, (int)(*((byte*)pDat + 24464 - 8 + j + i1 * 156)));
                }
                propRec.SetValue(PropRecNv.F_Level_E, i1, (int)(*((byte*)pDat + 24464 + 0 + i1 * 156)));
                propRec.SetValue(PropRecNv.F_Level_F, i1, (int)(*((byte*)pDat + 24464 + 1 + i1 * 156)));
                for (j = 0; j < 2; j++)
                {
                    for (i = 0; i < 3; i++)
                    {
                        // pPos points one byte past each cell's first field, so the -1 offset
                        // reads F_Type_V. Cells step 12 bytes by i and 72 by j, but the fields
                        // from +35 to +44 land beyond the third cell's leading bytes, so the cells
                        // interleave. For i1 = 0, j = 0 the leading fields sit at 24468-24477,
                        // 24480-24489 and 24492-24501, and the +35 groups at 24504-24513,
                        // 24516-24525 and 24528-24537.
                        pPos = (byte*)pDat + 24464 + 5 + j * 72 + i * 12 + i1 * 156;
                        propRec.SetValue(PropRecNv.F_Type_V, i1, j, i, (int)(*((byte*)pPos - 1)));
                        propRec.SetValue(PropRecNv.F_Type_R, i1, j, i, (int)(*((byte*)pPos + 0)));
                        propRec.SetValue(PropRecNv.F_Type_E, i1, j, i, (int)(*((byte*)pPos + 1)));
                        propRec.SetValue(PropRecNv.F_Type_F, i1, j, i, (int)(*((byte*)pPos + 3)));
                        propRec.SetValue(PropRecNv.F_Type_Xcs_HN, i1, j, i, (int)(*((byte*)pPos + 4)));
                        propRec.SetValue(PropRecNv.F_Type_Ycs_DI, i1, j, i, (int)(*((byte*)pPos + 7)));
                        propRec.SetValue(PropRecNv.F_Type_Xcs_SC, i1, j, i, (int)(*((byte*)pPos + 8)));
                        propRec.SetValue(PropRecNv.F_Type_Ycs_DN, i1, j, i, (int)(*((byte*)pPos + 35)));
                        propRec.SetValue(PropRecNv.F_Type_Gma_X, i1, j, i, (int)(*((byte*)pPos + 36)));
                        propRec.SetValue(PropRecNv.F_Type_Gma_Y, i1, j, i, (int)(*((byte*)pPos + 37)));
                        propRec.SetValue(PropRecNv.F_Type_Gma_Z, i1, j, i, (int)(*((byte*)pPos + 39)));
                        propRec.SetValue(PropRecNv.F_Type_Cor_X, i1, j, i, (int)(*((byte*)pPos + 40)));
                        propRec.SetValue(PropRecNv.F_Type_Cor_Y, i1, j, i, (int)(*((byte*)pPos + 43)));
                        propRec.SetValue(PropRecNv.F_Type_Cor_Z, i1, j, i, (int)(*((byte*)pPos + 44)));
                    }
                }
            }
            // The last weight cell (i1 = 1, j = 1, i = 2) ends at 24765. This 16-bit margin at
            // 24768-24769 starts the next group.
            propRec.SetValue(PropRecNv.F_TemporaryMergin, (int)Endian(*(ushort*)((byte*)pDat + 24768)));
            propRec.SetValue(PropRecNv.F_FaceScale, (int)(*((byte*)pDat + 24770)));
            //ファジィ衣装制限
            for (byte i1 = 0; i1 < 32; i1++)
            {
                // 32 eight-byte records start at 24772: a 16-bit id at the start of each record,
                // then six single-byte limits. Record 31 spans 25020-25027, ending just before
                // FaceScaleLevel at 25028.
                propRec.SetValue(PropRecNv.FuzzyClothLimitId, i1, (int)Endian(*(ushort*)((byte*)pDat + 24774 - 2 + i1 * 8)));
                propRec.SetValue(PropRecNv.FuzzyClothLimitHead, i1, (int) (*((byte*)pDat + 24774 + i1 * 8 + 0)));
                propRec.SetValue(PropRecNv.FuzzyClothLimitHairLarge, i1, (int) (*((byte*)pDat + 24774 + i1 * 8 + 1)));
                propRec.SetValue(PropRecNv.FuzzyClothLimitHairSmall, i1, (int) (*((byte*)pDat + 24774 + i1 * 8 + 2)));
                propRec.SetValue(PropRecNv.FuzzyClothLimitNeck, i1, (int) (*((byte*)pDat + 24774 + i1 * 8 + 3)));
                propRec.SetValue(PropRecNv.FuzzyClothLimitBack, i1, (int) (*((byte*)pDat + 24774 + i1 * 8 + 4)));
                propRec.SetValue(PropRecNv.FuzzyClothLimitBody, i1, (int) (*((byte*)pDat + 24774 + i1 * 8 + 5)));
            }
            // T2-IDL
            propRec.SetValue(PropRecNv.FaceScaleLevel, (int)(*((byte*)pDat + 25028)));
            propRec.SetValue(PropRecNv.BodyLevel, (int)(*((byte*)pDat + 25029)));
            propRec.SetValue(PropRecNv.MouthLevel, (int)(*((byte*)pDat + 25030)));
            propRec.SetValue(PropRecNv.EyebrowLevel, (int)(*((byte*)pDat + 25031)));
            propRec.SetValue(PropRecNv.NeckLevel, (int)(*((byte*)pDat + 25032)));
            // LevelPoint jumps to 25036, so bytes 25033-25035 after NeckLevel are not read.
            propRec.SetValue(PropRecNv.LevelPoint, (int)(*((byte*)pDat + 25036)));
            propRec.SetValue(PropRecNv.ClothPoint, (int)(*((byte*)pDat + 25037)));
            propRec.SetValue(PropRecNv.CheekPoint, (int)(*((byte*)pDat + 25038)));
            //部位座標
            for (byte i1 = 0; i1 < 32; i1++)
            {
                // 32 part records of 132 bytes start at 25040. Each has ParnetNo at +0 and
                // PartLayerNo at +1, then 32 four-byte slots from +4; each slot holds a point byte
                // and, two bytes further on, a 16-bit id. Since 32 × 132 = 4224, the table ends at
                // 29263 and the next field is at 29264.
                propRec.SetValue(PropRecNv.ParnetNo, i1, (int)(*((byte*)pDat + 25041 + i1 * 132 - 1)));
                propRec.SetValue(PropRecNv.PartLayerNo, i1, (int)(*((byte*)pDat + 25041 + i1 * 132 + 0)));
                for (j = 0; j < 32; j++)
                {
                    propRec.SetValue(PropRecNv.PartPoint, i1, j, (int)(*((byte*)pDat + 25041 + 3 + i1 * 132 + 0 + j * 4)));
                    propRec.SetValue(PropRecNv.PartId, i1, j, (int)Endian(*(ushort*)((byte*)pDat + 25041 + 3 + i1 * 132 + 2 + j * 4)));
                }
            }
            //IDL調整用のTSの座標(顔・首・身体)
            propRec.SetValue(PropRecNv.T2Point_f, (int)(*((byte*)pDat + 29264)));
            propRec.SetValue(PropRecNv.T2Point_n, (int)(*((byte*)pDat + 29265)));
            propRec.SetValue(PropRecNv.T2Point_b, (int)(*((byte*)pDat + 29266)));
            // Same 132-byte record shape as the table above, starting at 29268 and ending at
            // 33491, just before T2Point_F_f at 33492.
            for (byte i1 = 0; i1 < 32; i1++)
            {
                propRec.SetValue(PropRecNv.Part_f_ParnetNo, i1, (int)(*((byte*)pDat + 29269 + i1 * 132 - 1)));
                propRec.SetValue(PropRecNv.Part_f_PartLayerNo, i1, (int)(*((byte*)pDat + 29269 + i1 * 132 + 0)));
                for (j = 0; j < 32; j++)
                {
                    propRec.SetValue(PropRecNv.Part_f_PartPoint, i1, j, (int)(*((byte*)pDat + 29269 + 3 + i1 * 132 + 0 + j * 4)));
                    propRec.SetValue(PropRecNv.Part_f_PartId, i1, j, (int)Endian(*(ushort*)((byte*)pDat + 29269 + 3 + i1 * 132 + 2 + j * 4)));
                }
            }
            propRec.SetValue(PropRecNv.T2Point_F_f, (int)(*((byte*)pDat + 33492)));
            propRec.SetValue(PropRecNv.T2Point_F_n, (int)(*((byte*)pDat + 33493)));
            propRec.SetValue(PropRecNv.T2Point_F_b, (int)(*((byte*)pDat + 33494)));
            // This table has 128 records rather than 32. It therefore spans 33496 to 50391 (128 ×
            // 132 = 16896 bytes), and the three cut bytes follow at 50392.
            for (byte i1 = 0; i1 < 128; i1++)
            {
                propRec.SetValue(PropRecNv.Specified_f_ParnetNo, i1, (int)(*((byte*)pDat + 33497 + i1 * 132 - 1)));
                propRec.SetValue(PropRecNv.Specified_f_PartLayerNo, i1, (int)(*((byte*)pDat + 33497 + i1 * 132 + 0)));
                for (j = 0; j < 32; j++)
                {
                    propRec.SetValue(PropRecNv.Specified_f_PartPoint, i1, j, (int)(*((byte*)pDat + 33497 + 3 + i1 * 132 + 0 + j * 4)));
                    propRec.SetValue(PropRecNv.Specified_f_PartId, i1, j, (int)Endian(*(ushort*)((byte*)pDat + 33497 + 3 + i1 * 132 + 2 + j * 4)));
                }
            }
            propRec.SetValue(PropRecNv.BodyL1CutTs, (int)(*((byte*)pDat + 50392)));
            propRec.SetValue(PropRecNv.FaceL2CutTs, (int)(*((byte*)pDat + 50393)));
            propRec.SetValue(PropRecNv.NeckL3CutTs, (int)(*((byte*)pDat + 50394)));
            // Another 32-record table of the same shape, covering 50396 to 54619. Slide follows at
            // 54620.
            for (byte i1 = 0; i1 < 32; i1++)
            {
                propRec.SetValue(PropRecNv.L1CutTS_ParnetNo, i1, (int)(*((byte*)pDat + 50397 + i1 * 132 - 1)));
                propRec.SetValue(PropRecNv.L1CutTS_PartLayerNo, i1, (int)(*((byte*)pDat + 50397 + i1 * 132 + 0)));
                for (j = 0; j < 32; j++)
                {
                    propRec.SetValue(PropRecNv.L1CutTS_PartPoint, i1, j, (int)(*((byte*)pDat + 50397 + 3 + i1 * 132 + 0 + j * 4)));
                    propRec.SetValue(PropRecNv.L1CutTS_PartId, i1, j, (int)Endian(*(ushort*)((byte*)pDat + 50397 + 3 + i1 * 132 + 2 + j * 4)));
                }
            }
            //インポート対象データネコ比重設定
            propRec.SetValue(PropRecNv.Slide, (int)(*((byte*)pDat + 54620)));
            propRec.SetValue(PropRecNv.PlayState, (int)(*((byte*)pDat + 54621)));
            // ArrowKeyStep is a 16-bit word at 54622-54623, between single-byte fields, so it goes
            // through Endian.
            propRec.SetValue(PropRecNv.ArrowKeyStep, (int)Endian(*(ushort*)((byte*)pDat + 54622)));
            propRec.SetValue(PropRecNv.RecPlayStart, (int)(*((byte*)pDat + 54624)));
            propRec.SetValue(PropRecNv.Dumy, (int)(*((byte*)pDat + 54625)));
            // 32 strings of up to 49 bytes are laid out on a 52-byte stride from 54628, so three
            // bytes after each string are skipped. The 32 slots fill 54628-56291.
            for (byte i1 = 0; i1 < 32; i1++)
            {
                str = GetStringUtf8((byte*)pDat + 54628 + i1 * 52, 49);
                propRec.SetValue(PropRecNv.PartOverwrite, i1, str);
            }
            propRec.SetValue(PropRecNv.PartOverwriteValue, (int)(*((byte*)pDat + 56292)));
            propRec.SetValue(PropRecNv.VVEffectLevel, (int)(*((byte*)pDat + 56293)));
            propRec.SetValue(PropRecNv.SimpleMode, 1 == *((byte*)pDat + 56294));
            //音声認識ガイド
            for (byte i1 = 0; i1 < 32; i1++)
            {
                // 32 guide bytes fill 56296-56327, directly before the run of single-byte flags
                // that starts at 56328.
                propRec.SetValue(PropRecNv.VVGuideData, i1, (int)(*((byte*)pDat + 56296 + i1)));
            }
            propRec.SetValue(PropRecNv.VColMute, 1 == *((byte*)pDat + 56328));
            propRec.SetValue(PropRecNv.VColEq, 1 == *((byte*)pDat + 56329));
            propRec.SetValue(PropRecNv.VColGate, 1 == *((byte*)pDat + 56330));
            propRec.SetValue(PropRecNv.VColLpf, 1 == *((byte*)pDat + 56331));
            propRec.SetValue(PropRecNv.PDAutoPlay, (int)(*((byte*)pDat + 56332)));
            propRec.SetValue(PropRecNv.CoefUse, 1 == *((byte*)pDat + 56333));
            propRec.SetValue(PropRecNv.EL_CutTS, 1 == *((byte*)pDat + 56334));
            propRec.SetValue(PropRecNv.TSTableCurPlay, 1 == *((byte*)pDat + 56335));
            propRec.SetValue(PropRecNv.UndoAddLipSync, 1 == *((byte*)pDat + 56336));
            propRec.SetValue(PropRecNv.PartIDEditable, 1 == *((byte*)pDat + 56337));
            propRec.SetValue(PropRecNv.PartIDi, 1 == *((byte*)pDat + 56338));
            propRec.SetValue(PropRecNv.OpMode, 1 == *((byte*)pDat + 56339));
            // 31 visibility flags are read, at 56340-56370, each true only for a byte equal to 1.
            for (byte i1 = 0; i1 < 31; i1++)
            {
                propRec.SetValue(PropRecNv.PartVisible, i1, 1 == *((byte*)pDat + 56340 + i1));
            }
            propRec.SetValue(PropRecNv.Variant1, (int)(*((byte*)pDat + 56372)));
            propRec.SetValue(PropRecNv.Variant2, (int)(*((byte*)pDat + 56373)));
            propRec.SetValue(PropRecNv.ProgramMode, 1 == *((byte*)pDat + 56374));
            // The two origin point ids are 16-bit words at 56376 and 56378, after ProgramMode at
            // 56374.
            propRec.SetValue(PropRecNv.iOriginPointID, (int)Endian(*(ushort*)((byte*)pDat + 56376)));
            propRec.SetValue(PropRecNv.jOriginPointID, (int)Endian(*(ushort*)((byte*)pDat + 56378)));
            bArray1 = new byte[4];
            bArray3 = new byte[4];
            bArray2 = new byte[4];
            // Two 16-byte window records. For window i, Min sits at 56380 + 16i, the current
            // position at 56384 + 16i, Max at 56388 + 16i and the maximize flag at 56392 + 16i.
            // Window 1 therefore occupies 56396-56408, and NuanceFuzzyUse follows at 56412.
            for (i = 0; i < 2; i++)
            {
                for (j = 0; j < 4; j++)
                {
                    bArray1[j] = *((byte*)pDat + 56392 - 12 + i * 16 + j);
                    bArray3[j] = *((byte*)pDat + 56392 - 8 + i * 16 + j);
                    bArray2[j] = *((byte*)pDat + 56392 - 4 + i * 16 + j);
                }
                propRec.SetValue(PropRecNv.WindowPositionMin, i, bArray1);
                propRec.SetValue(PropRecNv.WindowPosition, i, bArray3);
                propRec.SetValue(PropRecNv.WindowPositionMax, i, bArray2);
                bFlag = 1 == *((byte*)pDat + 56392 + 0 + i * 16);
                propRec.SetValue(PropRecNv.WindowPositionMaximize, i, bFlag);
            }
            bFlag = 1 == *((byte*)pDat + 56412);
            propRec.SetValue(PropRecNv.NuanceFuzzyUse, bFlag);
            propRec.SetValue(PropRecNv.TSJapaneseMenuPage, (int)(*((byte*)pDat + 56413)));
            bArray1 = new byte[64];
            bArray2 = new byte[64];
            // The search index occupies the 64 bytes 56416-56479 and the processed table the 64
            // bytes 56480-56543. Both are filled in one loop through the shared index i1.
            for (byte i1 = 0; i1 < 64; i1++)
            {
                bArray1[i1] = *((byte*)pDat + 56480 + i1 - 64);
                bArray2[i1] = *((byte*)pDat + 56480 + i1);
            }
            propRec.SetValue(PropRecNv.TSTablesSearchIndex, bArray1);
            propRec.SetValue(PropRecNv.TSTablesSearchProcced, bArray2);
            propRec.SetValue(PropRecNv.PartSnapValue, (int)(*((byte*)pDat + 56544)));
            // FaceFileName and FaceFileNamePath are 64-byte slots at 56548-56611 and 56612-56675.
            // A 256-byte symbol name follows and ends at 56931.
            str = GetStringUtf8((byte*)pDat + 56548, 64);
            propRec.SetValue(PropRecNv.FaceFileName, str);
            str = GetStringUtf8((byte*)pDat + 56612, 64);
            propRec.SetValue(PropRecNv.FaceFileNamePath, str);
            str = GetStringUtf8((byte*)pDat + 56676, 256);
            propRec.SetValue(PropRecNv.possibleSymbolName, str);
            propRec.SetValue(PropRecNv.FaceFileOutput, (int)(*((byte*)pDat + 56932)));
            propRec.SetValue(PropRecNv.AllMultiOverwrite, 1 == *((byte*)pDat + 56933));
            propRec.SetValue(PropRecNv.AllMultiTeethOver, 1 == *((byte*)pDat + 56934));
            propRec.SetValue(PropRecNv.AddTooth, 1 == *((byte*)pDat + 56935));
            // The X scroll values in this area are 16-bit words passed through Endian, while the
            // matching Y values are single bytes. In MakeBinary a Y above 255 keeps only its low
            // eight bits.
            propRec.SetValue(PropRecNv.FaceIDLScrollX, (int)Endian(*(ushort*)((byte*)pDat + 56940)));
            propRec.SetValue(PropRecNv.FaceIDLScrollY, (int)(*((byte*)pDat + 56942)));
            str = GetStringUtf8((byte*)pDat + 56948, 512);
            propRec.SetValue(PropRecNv.NekoukeFolder, str);
            // The file slot directly follows the 512-byte folder slot. The pair covers
            // 56948-57971, and the next scroll X sits at 57972.
            str = GetStringUtf8(((byte*)pDat + 56948) + 512, 512);
            propRec.SetValue(PropRecNv.NekoukeFile, str);
            propRec.SetValue(PropRecNv.IDLFaceScrollX, (int)Endian(*(ushort*)((byte*)pDat + 57972)));
            propRec.SetValue(PropRecNv.IDLFaceScrollY, (int)(*((byte*)pDat + 57974)));
            str = GetStringUtf8((byte*)pDat + 57980, 512);
            propRec.SetValue(PropRecNv.IDLFaceFolder, str);
            // Same folder-plus-file pairing, covering 57980-59003 and ending just before the
            // reference-face scroll X at 59004.
            str = GetStringUtf8(((byte*)pDat + 57980) + 512, 512);
            propRec.SetValue(PropRecNv.IDLFaceFile, str);
            propRec.SetValue(PropRecNv.ReferenceFaceScrollX, (int)Endian(*(ushort*)((byte*)pDat + 59004)));
            propRec.SetValue(PropRecNv.ReferenceFaceScrollY, (int)(*((byte*)pDat + 59006)));
            str = GetStringUtf8((byte*)pDat + 59012, 256);
            propRec.SetValue(PropRecNv.ReferenceFaceFileName, str);
            propRec.SetValue(PropRecNv.ReferenceFaceTemporaryMergin, (int)Endian(*(ushort*)((byte*)pDat + 59268)));
            propRec.SetValue(PropRecNv.ReferenceFaceScale, (int)(*((byte*)pDat + 59270)));
            propRec.SetValue(PropRecNv.ReferenceFacePositionValue, (int)(*((byte*)pDat + 59271)));
            str = GetStringUtf8((byte*)pDat + 59272, 256);
            propRec.SetValue(PropRecNv.ReferenceFacePositionFileName, str);
            str = GetStringUtf8((byte*)pDat + 59528, 256);
            propRec.SetValue(PropRecNv.ReferenceFacePositionFilePath, str);
            str = GetStringUtf8((byte*)pDat + 59784, 33);
            propRec.SetValue(PropRecNv.ReferenceFacePositionID, str);
            str = GetStringUtf8((byte*)pDat + 59820, 33);
            propRec.SetValue(PropRecNv.ReferenceFacePositionName, str);
            str = GetStringUtf8((byte*)pDat + 59856, 128);
            propRec.SetValue(PropRecNv.ReferenceFacePositionComment, str);
            // Four 260-byte records. Each has a 256-byte file name starting at 59984 + 260·i1,
            // then the value byte at 60240 + 260·i1 and the reverse byte one past it. Record 3's
            // last field is at 61021.
            for (byte i1 = 0; i1 < 4; i1++)
            {
                str = GetStringUtf8((byte*)pDat + 60240 - 256 + i1 * 260, 256);
                propRec.SetValue(PropRecNv.MultiOverwriteFaceFileName, i1, str);
                propRec.SetValue(PropRecNv.MultiOverwriteValue, i1, (int)(*((byte*)pDat + 60240 + i1 * 260)));
                propRec.SetValue(PropRecNv.MultiOverwriteReverce, i1, (int)(*((byte*)pDat + 60240 + 1 + i1 * 260)));
            }
            propRec.SetValue(PropRecNv.ParticipantIDL, (int)Endian(*(ushort*)((byte*)pDat + 61024)));
            propRec.SetValue(PropRecNv.AdjustmentValue, (int)(*((byte*)pDat + 61026)));
            // Eight contiguous 256-byte paths fill 61028-63075, so the folder-play flag that
            // follows is at 63076.
            for (byte i1 = 0; i1 < 8; i1++)
            {
                str = GetStringUtf8((byte*)pDat + 61028 + i1 * 256, 256);
                propRec.SetValue(PropRecNv.FacePositionAdjustFile, i1, str);
            }
            bFlag = (1 == *((byte*)pDat + 63076));
            propRec.SetValue(PropRecNv.PdFolderPlay, bFlag);
            str = GetStringUtf8((byte*)pDat + 63080, 256);
            propRec.SetValue(PropRecNv.PDPlayFile1, str);
            str = GetStringUtf8((byte*)pDat + 63336, 256);
            propRec.SetValue(PropRecNv.PDPlayFile2, str);
            str = GetStringUtf8((byte*)pDat + 63592, 33);
            propRec.SetValue(PropRecNv.PDPlayID, str);
            str = GetStringUtf8((byte*)pDat + 63628, 256);
            propRec.SetValue(PropRecNv.PDPlayMemo1, str);
            str = GetStringUtf8((byte*)pDat + 63884, 256);
            propRec.SetValue(PropRecNv.PDPlayMemo2, str);
            str = GetStringUtf8((byte*)pDat + 64140, 256);
            propRec.SetValue(PropRecNv.PDPlayFileBackup1, str);
            str = GetStringUtf8((byte*)pDat + 64396, 256);
            propRec.SetValue(PropRecNv.PDPlayFileBackup2, str);
            str = GetStringUtf8((byte*)pDat + 64652, 33);
            propRec.SetValue(PropRecNv.PDPlayIDBackup, str);
            str = GetStringUtf8((byte*)pDat + 64688, 33);
            propRec.SetValue(PropRecNv.PDPlayNameBackup, str);
            propRec.SetValue(PropRecNv.PDPlayPosition, (int)(*((byte*)pDat + 64724)));
            str = GetStringUtf8((byte*)pDat + 64728, 256);
            propRec.SetValue(PropRecNv.PDPlayComment, str);
            // Both enable values are read as plain ints rather than as 1 == byte flags, so values
            // other than 0 and 1 pass through unchanged.
            propRec.SetValue(PropRecNv.VVSyncroEnableFlag1, (int)(*((byte*)pDat + 64984)));
            propRec.SetValue(PropRecNv.VVSyncroEnableFlag2, (int)(*((byte*)pDat + 64988)));
            propRec.SetValue(PropRecNv.VVOverWarte, (int)(*((byte*)pDat + 64989)));
            propRec.SetValue(PropRecNv.VVSyncroTotal, (int)(*((byte*)pDat + 64992)));
            propRec.SetValue(PropRecNv.VVSyncroInterval, (int)Endian(*(ushort*)((byte*)pDat + 64994)));
            str = GetStringUtf8((byte*)pDat + 64996, 256);
            propRec.SetValue(PropRecNv.VVSyncroCategory, str);
            str = GetStringUtf8((byte*)pDat + 65252, 256);
            propRec.SetValue(PropRecNv.VVSyncroMessage, str);
            propRec.SetValue(PropRecNv.TalkVisible, 1 == *((byte*)pDat + 65508));
            propRec.SetValue(PropRecNv.TalkVisibleModel, 1 == *((byte*)pDat + 65509));
            propRec.SetValue(PropRecNv.TalkAnalysis, (int)(*((byte*)pDat + 65510)));
            propRec.SetValue(PropRecNv.TalkIDLJudgement, 1 == *((byte*)pDat + 65511));
            propRec.SetValue(PropRecNv.TalkJumpAtari, 1 == *((byte*)pDat + 65512));
            // pPos1 walks four 8-byte groups from 65516, seven flag bytes each. pPos2 starts at
            // 65548 and walks 128 four-byte slots, reading only the first byte of each. pPos2 is
            // not reset inside the outer loop, so group i1 covers slots 32·i1 to 32·i1 + 31. The
            // whole run ends at 66059, just before RecOrderID.
            pPos1 = (byte*)pDat + 65516;
            pPos2 = (byte*)pDat + 65548;
            for (byte i1 = 0; i1 < 4; i1++)
            {
                propRec.SetValue(PropRecNv.TalkVowel, i1, 1 == *((byte*)pPos1 + 0));
                propRec.SetValue(PropRecNv.TalkConsonant, i1, 1 == *((byte*)pPos1 + 1));
                propRec.SetValue(PropRecNv.TalkHyphen, i1, 1 == *((byte*)pPos1 + 2));
                propRec.SetValue(PropRecNv.TalkSeparator, i1, 1 == *((byte*)pPos1 + 3));
                propRec.SetValue(PropRecNv.TalkSpace, i1, 1 == *((byte*)pPos1 + 4));
                propRec.SetValue(PropRecNv.TalkSign, i1, 1 == *((byte*)pPos1 + 5));
                propRec.SetValue(PropRecNv.TalkEnd, i1, 1 == *((byte*)pPos1 + 6));
                for (byte i2 = 0; i2 < 32; i2++)
                {
                    propRec.SetValue(PropRecNv.TalkResult, i1, i2, 1 == *((byte*)pPos2 + 0));
                    pPos2 = (byte*)pPos2 + 4;
                }
                pPos1 = (byte*)pPos1 + 8;
            }
            str = GetStringUtf8((byte*)pDat + 66060, 33);
            // Only index 0 of the RecOrder ID, name, state and analysis keys is filled from this
            // single header. The per-entry list below uses separate keys.
            propRec.SetValue(PropRecNv.RecOrderID, 0, str);
            str = GetStringUtf8((byte*)pDat + 66096, 33);
            propRec.SetValue(PropRecNv.RecOrderName, 0, str);
            propRec.SetValue(PropRecNv.RecOrderState, 0, 1 == *((byte*)pDat + 66132));
            propRec.SetValue(PropRecNv.RecOrderAnalyzeResult, 0, (int)(*((byte*)pDat + 66133)));
            propRec.SetValue(PropRecNv.RecOrderAnalzeParam, 0, (int)(*((byte*)pDat + 66134)));
            // pPos3 points at each entry's ID, with the 33-byte file name 36 bytes before it.
            // Entries are 76 bytes apart, so entry 0 spans 66136-66210 and entry 15's last byte is
            // at 67350, just before PDPlayOrderID at 67352.
            pPos3 = (byte*)pDat + 66172;
            for (byte i1 = 0; i1 < 16; i1++)
            {
                str = GetStringUtf8((byte*)pPos3 - 36, 33);//Name
                propRec.SetValue(PropRecNv.RecOrderFilename, i1, str);
                str = GetStringUtf8((byte*)pPos3, 33);//Id
                propRec.SetValue(PropRecNv.RecOrderListID, i1, str);
                propRec.SetValue(PropRecNv.RecOrderListState, i1, 1 == *((byte*)pPos3 + 36));
                propRec.SetValue(PropRecNv.RecOrderListAnalyzeResult, i1, (int)(*((byte*)pPos3 + 37)));
                propRec.SetValue(PropRecNv.RecOrderListAnalzeParam, i1, (int)(*((byte*)pPos3 + 38)));
                pPos3 = (byte*)pPos3 + 76;
            }
            str = GetStringUtf8((byte*)pDat + 67352, 33);
            propRec.SetValue(PropRecNv.PDPlayOrderID, str);
            str = GetStringUtf8((byte*)pDat + 67388, 33);
            propRec.SetValue(PropRecNv.PDPlayOrderName, str);
            // pPos4 points at the flag byte that follows each 64-byte BGM file name. The eight
            // 68-byte records run from 67424 to 67967, with record 7's menu byte at 67966.
            pPos4 = (byte*)pDat + 67488;
            for (byte i1 = 0; i1 < 8; i1++)
            {
                str = GetStringUtf8((byte*)pPos4 - 64, 64);
                propRec.SetValue(PropRecNv.sBGMFileName, i1, str);
                propRec.SetValue(PropRecNv.sBGMEnablePlay, i1, 1 == *((byte*)pPos4 + 0));
                propRec.SetValue(PropRecNv.sBGMVolume, i1, (int)(*((byte*)pPos4 + 1)));
                propRec.SetValue(PropRecNv.sBGMMenu, i1, (int)(*((byte*)pPos4 + 2)));
                pPos4 = (byte*)pPos4 + 68;
            }
            propRec.SetValue(PropRecNv.TelopPlayType, (int)(*((byte*)pDat + 67968)));
            propRec.SetValue(PropRecNv.GuideCategory, (int)(*((byte*)pDat + 67969)));
            propRec.SetValue(PropRecNv.GuideType, (int)(*((byte*)pDat + 67970)));
            propRec.SetValue(PropRecNv.GuideVariable, (int)(*((byte*)pDat + 67971)));
            propRec.SetValue(PropRecNv.GuideDirect, (int)(*((byte*)pDat + 67972)));
            propRec.SetValue(PropRecNv.GuideSizeFixed, 1 == *((byte*)pDat + 67973));
            propRec.SetValue(PropRecNv.GuideVisible, 1 == *((byte*)pDat + 67974));
            // Indexing pDat as a byte array is the same single-byte read as the pointer form used
            // elsewhere.
            propRec.SetValue(PropRecNv.TalkMenuPage, (int)((byte*)pDat)[67976]);
            propRec.SetValue(PropRecNv.SeMenuPage, (int)((byte*)pDat)[67977]);
            propRec.SetValue(PropRecNv.SeMenuKind, (int)((byte*)pDat)[67978]);
            propRec.SetValue(PropRecNv.BGMLinkPage, (int)((byte*)pDat)[67979]);
            propRec.SetValue(PropRecNv.SeLinkPage, (int)((byte*)pDat)[67980]);
            propRec.SetValue(PropRecNv.SeSetTarget, (int)((byte*)pDat)[67981]);
            propRec.SetValue(PropRecNv.SeGetType, (int)((byte*)pDat)[67982]);
            propRec.SetValue(PropRecNv.SeSetType, (int)((byte*)pDat)[67983]);
            // 9 × 28 = 252 records of 16 bytes, with pPos5 sitting four bytes into each record.
            // The table spans 67984-72015 and is read with i2 varying fastest, so record (i1, i2)
            // starts at 67984 + 16·(28·i1 + i2).
            pPos5 = (byte*)pDat + 67988;
            for (byte i1 = 0; i1 < 9; i1++)
            {
                for (byte i2 = 0; i2 < 28; i2++)
                {
                    // The first two fields sit four and three bytes before pPos5. Bytes -2, -1,
                    // +2, +3 and +11 relative to pPos5 are not read.
                    propRec.SetValue(PropRecNv.SeBankNumWithKind, i1, i2, (int)((byte*)pPos5 - 4)[0]);
                    propRec.SetValue(PropRecNv.SeSentenceLength, i1, i2, (int)((byte*)pPos5 - 3)[0]);
                    propRec.SetValue(PropRecNv.SeGetVolume, i1, i2, (int)((byte*)pPos5 + 0)[0]);
                    propRec.SetValue(PropRecNv.SeGetPan, i1, i2, (int)((byte*)pPos5 + 1)[0]);
                    propRec.SetValue(PropRecNv.SeGetStart, i1, i2, (int)((byte*)pPos5 + 4)[0]);
                    propRec.SetValue(PropRecNv.SeGetLength, i1, i2, (int)((byte*)pPos5 + 5)[0]);
                    propRec.SetValue(PropRecNv.SeGetEcho, i1, i2, (int)((byte*)pPos5 + 6)[0]);
                    propRec.SetValue(PropRecNv.SeGetEqMode, i1, i2, (int)((byte*)pPos5 + 7)[0]);
                    propRec.SetValue(PropRecNv.SeGetNearbyWave, i1, i2, (int)((byte*)pPos5 + 8)[0]);
                    propRec.SetValue(PropRecNv.SeGetDelayTime, i1, i2, (int)((byte*)pPos5 + 9)[0]);
                    propRec.SetValue(PropRecNv.SeGetReverberationLevel, i1, i2, (int)((byte*)pPos5 + 10)[0]);
                    pPos5 = (byte*)pPos5 + 16;
                }
            }
            // pPos6 sits two bytes into each 48-byte record, just past the 16-bit bank number. The
            // 20 × 32 = 640 records span 72016-102735, mixing 16-bit words passed through Endian
            // with single bytes.
            pPos6 = (byte*)pDat + 72018;
            for (byte i1 = 0; i1 < 20; i1++)
            {
                for (byte i2 = 0; i2 < 32; i2++)
                {
                    // Fields run without gaps from pPos6 - 2 to pPos6 + 45, so every byte of each
                    // 48-byte record is read.
                    propRec.SetValue(PropRecNv.SeSetBanknum, i1, i2, (int)Endian(*(ushort*)((byte*)pPos6 - 2)));
                    propRec.SetValue(PropRecNv.SeSetSentence, i1, i2, (int)Endian(*(ushort*)((byte*)pPos6 + 0)));
                    propRec.SetValue(PropRecNv.SeSetVolume, i1, i2, (int)((byte*)pPos6 + 2)[0]);
                    propRec.SetValue(PropRecNv.SeSetPan, i1, i2, (int)((byte*)pPos6 + 3)[0]);
                    propRec.SetValue(PropRecNv.SeSetStart, i1, i2, (int)((byte*)pPos6 + 4)[0]);
                    propRec.SetValue(PropRecNv.SeSetLength, i1, i2, (int)((byte*)pPos6 + 5)[0]);
                    // Echo and EQ mode are 16-bit here but single bytes in the _S and copy groups
                    // below. Each field's width has to stay the same as in MakeBinary.
                    propRec.SetValue(PropRecNv.SeSetEcho, i1, i2, (int)Endian(*(ushort*)((byte*)pPos6 + 6)));
                    propRec.SetValue(PropRecNv.SeSetEqMode, i1, i2, (int)Endian(*(ushort*)((byte*)pPos6 + 8)));
                    propRec.SetValue(PropRecNv.SeSetNearbyWave, i1, i2, (int)((byte*)pPos6 + 10)[0]);
                    propRec.SetValue(PropRecNv.SeSetDelayTime, i1, i2, (int)((byte*)pPos6 + 11)[0]);
                    propRec.SetValue(PropRecNv.SeSetReverberationLevel, i1, i2, (int)((byte*)pPos6 + 12)[0]);
                    propRec.SetValue(PropRecNv.SeSetLEcho, i1, i2, (int)((byte*)pPos6 + 13)[0]);
                    propRec.SetValue(PropRecNv.SeDeleteStart, i1, i2, (int)Endian(*(ushort*)((byte*)pPos6 + 14)));
                    propRec.SetValue(PropRecNv.SeDeleteLength, i1, i2, (int)Endian(*(ushort*)((byte*)pPos6 + 16)));
                    propRec.SetValue(PropRecNv.SeSetBanknum_S, i1, i2, (int)((byte*)pPos6 + 18)[0]);
                    propRec.SetValue(PropRecNv.SeSetSentence_S, i1, i2, (int)((byte*)pPos6 + 19)[0]);
                    propRec.SetValue(PropRecNv.SeSetVolume_S, i1, i2, (int)((byte*)pPos6 + 20)[0]);
                    propRec.SetValue(PropRecNv.SeSetPan_S, i1, i2, (int)((byte*)pPos6 + 21)[0]);
                    propRec.SetValue(PropRecNv.SeSetStart_S, i1, i2, (int)Endian(*(ushort*)((byte*)pPos6 + 22)));
                    propRec.SetValue(PropRecNv.SeSetLength_S, i1, i2, (int)Endian(*(ushort*)((byte*)pPos6 + 24)));
                    propRec.SetValue(PropRecNv.SeSetEcho_S, i1, i2, (int)((byte*)pPos6 + 26)[0]);
                    propRec.SetValue(PropRecNv.SeSetEqMode_S, i1, i2, (int)((byte*)pPos6 + 27)[0]);
                    propRec.SetValue(PropRecNv.SeSetNearbyWave_S, i1, i2, (int)((byte*)pPos6 + 28)[0]);
                    propRec.SetValue(PropRecNv.SeSetDelayTime_S, i1, i2, (int)((byte*)pPos6 + 29)[0]);
                    propRec.SetValue(PropRecNv.SeSetReverberationLevel_S, i1, i2, (int)Endian(*(ushort*)((byte*)pPos6 + 30)));
                    propRec.SetValue(PropRecNv.SeSetLEcho_S, i1, i2, (int)Endian(*(ushort*)((byte*)pPos6 + 32)));
                    propRec.SetValue(PropRecNv.SeCopyBanknum, i1, i2, (int)((byte*)pPos6 + 34)[0]);
                    propRec.SetValue(PropRecNv.SeCopySentence, i1, i2, (int)((byte*)pPos6 + 35)[0]);
                    propRec.SetValue(PropRecNv.SeCopyVolume, i1, i2, (int)((byte*)pPos6 + 36)[0]);
                    propRec.SetValue(PropRecNv.SeCopyPan, i1, i2, (int)((byte*)pPos6 + 37)[0]);
                    propRec.SetValue(PropRecNv.SeCopyStart, i1, i2, (int)Endian(*(ushort*)((byte*)pPos6 + 38)));
                    propRec.SetValue(PropRecNv.SeCopyLength, i1, i2, (int)Endian(*(ushort*)((byte*)pPos6 + 40)));
                    propRec.SetValue(PropRecNv.SeCopyEcho, i1, i2, (int)((byte*)pPos6 + 42)[0]);
                    propRec.SetValue(PropRecNv.SeCopyEqMode, i1, i2, (int)((byte*)pPos6 + 43)[0]);
                    propRec.SetValue(PropRecNv.SeCopyNearbyWave, i1, i2, (int)((byte*)pPos6 + 44)[0]);
                    propRec.SetValue(PropRecNv.SeCopyDelayTime, i1, i2, (int)((byte*)pPos6 + 45)[0]);
                    pPos6 = (byte*)pPos6 + 48;
                }
            }
            // 30 four-byte records start at 102736, with three bytes read from each (+0, +1, +2).
            // Record 29 ends at 102854.
            for (byte i1 = 0; i1 < 30; i1++)
            {
                propRec.SetValue(PropRecNv.SelectedKeitaisoData, i1, (int)(*((byte*)pDat + 102737 + i1 * 4 + 0 - 1)));
                propRec.SetValue(PropRecNv.List_Indicate, i1, (int)(*((byte*)pDat + 102737 + i1 * 4 + 0)));
                propRec.SetValue(PropRecNv.Historyt, i1, (int)(*((byte*)pDat + 102737 + i1 * 4 + 2 - 1)));
            }
            // The eight single-byte settings fill 102856-102863 exactly, and the 32 axis words
            // after them fill 102864-102927.
            propRec.SetValue(PropRecNv.EL_MOVE_IntervalOn, (int)(*((byte*)pDat + 102856)));
            propRec.SetValue(PropRecNv.Eri_Kata_Teisei, (int)(*((byte*)pDat + 102857)));
            propRec.SetValue(PropRecNv.Eri_Kata_L_limit_up, (int)(*((byte*)pDat + 102858)));
            propRec.SetValue(PropRecNv.Eri_Kata_R_limit_up, (int)(*((byte*)pDat + 102859)));
            propRec.SetValue(PropRecNv.Eri_Kata_U_limit_up, (int)(*((byte*)pDat + 102860)));
            propRec.SetValue(PropRecNv.Eri_Kata_L_limit, (int)(*((byte*)pDat + 102861)));
            propRec.SetValue(PropRecNv.Eri_Kata_R_limit, (int)(*((byte*)pDat + 102862)));
            propRec.SetValue(PropRecNv.Eri_Kata_U_limit, (int)(*((byte*)pDat + 102863)));
            for (byte i1 = 0; i1 < 32; i1++)
            {
                propRec.SetValue(PropRecNv.Eri_Teisei_AxisX, i1, (int)Endian(*(ushort*)((byte*)pDat + 102864 + i1 * 2)));
            }
            propRec.SetValue(PropRecNv.SayDateCount, (int)(*((byte*)pDat + 102928)));
            // 32 ten-byte date records start at 102932: three 16-bit words at +0, +2 and +4, then
            // three bytes at +6, +7 and +8. Record 31 starts at 103242, and its last byte, 103250,
            // is the final byte included in the checksum.
            for (byte i1 = 0; i1 < 32; i1++)
            {
                propRec.SetValue(PropRecNv.SayDateCalendar, i1, (int)Endian(*(ushort*)((byte*)pDat + 102934 - 2 + i1 * 10)));
                propRec.SetValue(PropRecNv.SayDateOhryaku, i1, (int)Endian(*(ushort*)((byte*)pDat + 102934 + i1 * 10)));
                propRec.SetValue(PropRecNv.SayDateKyuJitsuFlag, i1, (int)Endian(*(ushort*)((byte*)pDat + 102934 + 2 + i1 * 10)));
                propRec.SetValue(PropRecNv.SayDateYoubi, i1, (int)((byte*)pDat)[102934 + 4 + i1 * 10]);
                propRec.SetValue(PropRecNv.SayDateGetsunen, i1, (int)((byte*)pDat)[102934 + 5 + i1 * 10]);
                propRec.SetValue(PropRecNv.SayDateFlag, i1, (int)((byte*)pDat)[102934 + 6 + i1 * 10]);
            }
            // 3000 reports success. It is the same value MakeBinary returns and checks for from
            // its base call.
            return 3000;
        }

        /// <summary>
        /// NV300系バイナリイメージ作成(LoadBinNv と同じ位置へ書き、バージョンと共通部のチェックサムを書く)
        /// </summary>
        /// <param name="pDat">出力先バッファのポインタ</param>
        /// <param name="nFileSize">出力するバッファのサイズ</param>
        /// <param name="propRec">書き出す設定</param>
        /// <returns>成功：3000</returns>
        protected unsafe override int MakeBinary(void* pDat, int nFileSize, RecProperties propRec)
        {
            int i, j;
            int rc;
            // tmp, str and bFlag are shared by every GetValue call below, so each write uses
            // whatever the preceding GetValue left in them. A call that leaves its ref argument
            // unchanged makes the previous field's value be written again.
            int tmp = 0;
            string str = string.Empty;
            void* pPos;
            bool bFlag = false;
            byte[] bArray1;
            byte[] bArray2;
            byte[] bArray3;
            ushort calc_sum;
            void* pPos1;
            void* pPos2;
            void* pPos3;
            void* pPos4;
            void* pPos5;
            void* pPos6;

            // The base class prepares the buffer first. Any code other than 3000 is returned at
            // once, before any field of this layout is written. On success, the low 16 bits of
            // GetSoftwareVersion go to offset 4 through Endian; LoadBinNv does not read that word
            // back.
            rc = base.MakeBinary(pDat, nFileSize, propRec);
            if (3000 != rc)
            {
                return rc;
            }

            //バージョン
            *(ushort*)((byte*)pDat + 4) = Endian((ushort)GetSoftwareVersion());

            //（ここから）
            //ポジション情報のパック
            propRec.GetValue(PropRecNv.PosFVMode, ref tmp);
            *((byte*)pDat + 8) = (byte)tmp;
            // Each GetValue and assignment pair writes one field to the offset LoadBinNv reads it
            // from. The (byte) cast keeps only the low eight bits, so 300 would be stored as 44.
            propRec.GetValue(PropRecNv.PosF, ref tmp);
            *((byte*)pDat + 9) = (byte)tmp;
            propRec.GetValue(PropRecNv.PosV, ref tmp);
            *((byte*)pDat + 10) = (byte)tmp;
            propRec.GetValue(PropRecNv.PosPP, ref tmp);
            *((byte*)pDat + 11) = (byte)tmp;
            // PosPPRev is cast to ushort and stored without Endian, matching the read in
            // LoadBinNv. A value of 70000 would be stored as 4464 after the cast.
            propRec.GetValue(PropRecNv.PosPPRev, ref tmp);
            *(ushort*)((byte*)pDat + 6) = (ushort)tmp;
            propRec.GetValue(PropRecNv.PosPPMode, ref tmp);
            *((byte*)pDat + 12) = (byte)tmp;
            // （ここまで）

            //雷判定関連
            //（ここから）
            //雷判定 状態フラグ
            propRec.GetValue(PropRecNv.LightingLevel, ref tmp);
            *((byte*)pDat + 16) = (byte)tmp;
            propRec.GetValue(PropRecNv.LightingOp, ref tmp);
            *((byte*)pDat + 17) = (byte)tmp;
            propRec.GetValue(PropRecNv.LightingRevolution, ref tmp);
            *((byte*)pDat + 18) = (byte)tmp;
            // Booleans are written as 1 or 0, and LoadBinNv maps exactly these two bytes back to
            // true and false.
            propRec.GetValue(PropRecNv.LightingUsedFlag, ref bFlag);
            *((byte*)pDat + 19) = (byte)(bFlag ? 1 : 0);
            //雷判定 小雨以音パターン
            propRec.GetValue(PropRecNv.LightingPatternLoLevel, ref tmp);
            *((byte*)pDat + 20) = (byte)tmp;
            // ここから、ヘッダー拡張部(固定データ)
            //雷判定 音パターン帯域
            for (byte i1 = 0; i1 < 10; i1++)
            {
                // Word fields are cut to 16 bits by the ushort cast and then passed through
                // Endian, the same conversion LoadBinNv applies when reading them.
                propRec.GetValue(PropRecNv.LightingLineData, i1, ref tmp);
                *(ushort*)((byte*)pDat + 24 + i1 * 32) = Endian((ushort)tmp);
                propRec.GetValue(PropRecNv.LightingLineData_s, i1, ref tmp);
                *(ushort*)((byte*)pDat + 26 + i1 * 32) = Endian((ushort)tmp);
                propRec.GetValue(PropRecNv.LightingLineData_e, i1, ref tmp);
                *(ushort*)((byte*)pDat + 28 + i1 * 32) = Endian((ushort)tmp);
                propRec.GetValue(PropRecNv.LightingWindData, i1, ref tmp);
                *(ushort*)((byte*)pDat + 30 + i1 * 32) = Endian((ushort)tmp);
                propRec.GetValue(PropRecNv.LightingWindData_s, i1, ref tmp);
                *(ushort*)((byte*)pDat + 32 + i1 * 32) = Endian((ushort)tmp);
                propRec.GetValue(PropRecNv.LightingWindData_e, i1, ref tmp);
                *(ushort*)((byte*)pDat + 40 + i1 * 32) = Endian((ushort)tmp);
                propRec.GetValue(PropRecNv.LightingWindBasic, i1, ref tmp);
                *(ushort*)((byte*)pDat + 42 + i1 * 32) = Endian((ushort)tmp);
                propRec.GetValue(PropRecNv.LightingWindNosie, i1, ref tmp);
                *(ushort*)((byte*)pDat + 44 + i1 * 32) = Endian((ushort)tmp);
                propRec.GetValue(PropRecNv.LightingWindHPS_Y, i1, ref tmp);
                *(ushort*)((byte*)pDat + 46 + i1 * 32) = Endian((ushort)tmp);
                propRec.GetValue(PropRecNv.LightingWindLPS_Y, i1, ref tmp);
                *(ushort*)((byte*)pDat + 48 + i1 * 32) = Endian((ushort)tmp);
            }
            // ここから、雷判定係数.
            propRec.GetValue(PropRecNv.ProcessMode, ref tmp);
            *((byte*)pDat + 344) = (byte)tmp;
            propRec.GetValue(PropRecNv.LightingLoProgressCount, ref tmp);
            *((byte*)pDat + 345) = (byte)tmp;
            propRec.GetValue(PropRecNv.ECOv3, ref tmp);
            *((byte*)pDat + 346) = (byte)tmp;
            for (byte i1 = 0; i1 < 64; i1++)
            {
                propRec.GetValue(PropRecNv.LightingLoEnableFlag, i1, ref tmp);
                *(((byte*)pDat + 350) - 1 + i1 * 376) = (byte)tmp;
                propRec.GetValue(PropRecNv.LightingLoF, i1, ref tmp);
                *(((byte*)pDat + 350) + 0 + i1 * 376) = (byte)tmp;
                propRec.GetValue(PropRecNv.LightingLoV, i1, ref tmp);
                *(((byte*)pDat + 350) + 1 + i1 * 376) = (byte)tmp;
                // SetStringUtf8 gets the slot width, 33 bytes here. It must match the
                // GetStringUtf8 width in LoadBinNv, because ECOv3 follows at +35.
                propRec.GetValue(PropRecNv.LightingLoEnv, i1, ref str);
                SetStringUtf8(((byte*)pDat + 350) + 2 + i1 * 376, 33, str);
                propRec.GetValue(PropRecNv.LightingLoECOv3, i1, ref tmp);
                *(((byte*)pDat + 350) + 35 + i1 * 376) = (byte)tmp;
                propRec.GetValue(PropRecNv.LightingLoImgSize, i1, ref tmp);
                *(ushort*)((byte*)pDat + 350 + 36 + i1 * 376) = Endian((ushort)tmp);
                propRec.GetValue(PropRecNv.LightingLoImgFile, i1, ref str);
                SetStringUtf8((byte*)pDat + 350 + 38 + i1 * 376, 256, str);
                // The loop copies exactly six bytes from whatever array GetValue leaves in
                // bArray1, so that array needs at least six entries.
                bArray1 = new byte[6];
                propRec.GetValue(PropRecNv.LightingLoFV, i1, ref bArray1);
                for (i = 0; i < 6; i++)
                {
                    *((byte*)pDat + 350 + 294 + i1 * 376 + i) = bArray1[i];
                }
                propRec.GetValue(PropRecNv.LightingLoThrePoint, i1, ref tmp);
                *(ushort*)((byte*)pDat + 350 + 300 + i1 * 376) = Endian((ushort)tmp);
                propRec.GetValue(PropRecNv.LightingLoThreName, i1, ref str);
                SetStringUtf8((byte*)pDat + 350 + 302 + i1 * 376, 33, str);
                propRec.GetValue(PropRecNv.LightingLoUsed, i1, ref str);
                SetStringUtf8((byte*)pDat + 350 + 338 + i1 * 376, 33, str);
            }
            // （ここまで）

            //掻取関連
            //（ここから）
            for (byte i1 = 0; i1 < 7; i1++)
            {
                propRec.GetValue(PropRecNv.IKAKIThreshold, i1, ref tmp);
                *((byte*)pDat + 24412 + i1) = (byte)tmp;
            }
            //ニュアンスIDL値制約
            for (byte i1 = 0; i1 < 3; i1++)
            {
                // Nuance record i1 starts at 24420 + 12·i1, using the same seven byte positions as
                // the loader.
                propRec.GetValue(PropRecNv.Nuance_F_L, i1, ref tmp);
                *((byte*)pDat + 24421 - 1 + i1 * 12) = (byte)tmp;
                propRec.GetValue(PropRecNv.Nuance_F_R, i1, ref tmp);
                *((byte*)pDat + 24421 + 0 + i1 * 12) = (byte)tmp;
                propRec.GetValue(PropRecNv.Nuance_F_U, i1, ref tmp);
                *((byte*)pDat + 24421 + 1 + i1 * 12) = (byte)tmp;
                propRec.GetValue(PropRecNv.Nuance_F_V, i1, ref tmp);
                *((byte*)pDat + 24421 + 3 + i1 * 12) = (byte)tmp;
                propRec.GetValue(PropRecNv.Nuance_F_W, i1, ref tmp);
                *((byte*)pDat + 24421 + 4 + i1 * 12) = (byte)tmp;
                propRec.GetValue(PropRecNv.Nuance_F_I, i1, ref tmp);
                *((byte*)pDat + 24421 + 7 + i1 * 12) = (byte)tmp;
                propRec.GetValue(PropRecNv.Nuance_F_H, i1, ref tmp);
                *((byte*)pDat + 24421 + 8 + i1 * 12) = (byte)tmp;
            }
            //重み付け係数
            for (byte i1 = 0; i1 < 2; i1++)
            {
                // i1 selects one of the two 156-byte blocks starting at 24456. Its seven level
                // bytes go to 24456 + 156·i1 through six bytes further.
                for (j = 0; j < 7; j++)
                {
                    propRec.GetValue(PropRecNv.F_Level_V, i1, j, ref tmp);
                    *((byte*)pDat + 24464 - 8 + j + i1 * 156) = (byte)tmp;
                }
                propRec.GetValue(PropRecNv.F_Level_E, i1, ref tmp);
                *((byte*)pDat + 24464 + 0 + i1 * 156) = (byte)tmp;
                propRec.GetValue(PropRecNv.F_Level_F, i1, ref tmp);
                *((byte*)pDat + 24464 + 1 + i1 * 156) = (byte)tmp;
                for (j = 0; j < 2; j++)
                {
                    for (i = 0; i < 3; i++)
                    {
                        // Uses the same pPos arithmetic as the loader, so cell (i1, j, i) writes
                        // exactly the bytes it was read from. For i1 = 1, j = 1, i = 2, pPos is
                        // 24721 and the last write lands at 24765.
                        pPos = (byte*)pDat + 24464 + 5 + j * 72 + i * 12 + i1 * 156;
                        propRec.GetValue(PropRecNv.F_Type_V, i1, j, i, ref tmp);
                        *((byte*)pPos - 1) = (byte)tmp;
                        propRec.GetValue(PropRecNv.F_Type_R, i1, j, i, ref tmp);
                        *((byte*)pPos + 0) = (byte)tmp;
                        propRec.GetValue(PropRecNv.F_Type_E, i1, j, i, ref tmp);
                        *((byte*)pPos + 1) = (byte)tmp;
                        propRec.GetValue(PropRecNv.F_Type_F, i1, j, i, ref tmp);
                        *((byte*)pPos + 3) = (byte)tmp;
                        propRec.GetValue(PropRecNv.F_Type_Xcs_HN, i1, j, i, ref tmp);
                        *((byte*)pPos + 4) = (byte)tmp;
                        propRec.GetValue(PropRecNv.F_Type_Ycs_DI, i1, j, i, ref tmp);
                        *((byte*)pPos + 7) = (byte)tmp;
                        propRec.GetValue(PropRecNv.F_Type_Xcs_SC, i1, j, i, ref tmp);
                        *((byte*)pPos + 8) = (byte)tmp;
                        propRec.GetValue(PropRecNv.F_Type_Ycs_DN, i1, j, i, ref tmp);
                        *((byte*)pPos + 35) = (byte)tmp;
                        propRec.GetValue(PropRecNv.F_Type_Gma_X, i1, j, i, ref tmp);
                        *((byte*)pPos + 36) = (byte)tmp;
                        propRec.GetValue(PropRecNv.F_Type_Gma_Y, i1, j, i, ref tmp);
                        *((byte*)pPos + 37) = (byte)tmp;
                        propRec.GetValue(PropRecNv.F_Type_Gma_Z, i1, j, i, ref tmp);
                        *((byte*)pPos + 39) = (byte)tmp;
                        propRec.GetValue(PropRecNv.F_Type_Cor_X, i1, j, i, ref tmp);
                        *((byte*)pPos + 40) = (byte)tmp;
                        propRec.GetValue(PropRecNv.F_Type_Cor_Y, i1, j, i, ref tmp);
                        *((byte*)pPos + 43) = (byte)tmp;
                        propRec.GetValue(PropRecNv.F_Type_Cor_Z, i1, j, i, ref tmp);
                        *((byte*)pPos + 44) = (byte)tmp;
                    }
                }
            }
            propRec.GetValue(PropRecNv.F_TemporaryMergin, ref tmp);
            *(ushort*)((byte*)pDat + 24768) = Endian((ushort)tmp);
            propRec.GetValue(PropRecNv.F_FaceScale, ref tmp);
            *((byte*)pDat + 24770) = (byte)tmp;
            //ファジィ衣装制限
            for (byte i1 = 0; i1 < 32; i1++)
            {
                // The 16-bit id goes two bytes before each record's first limit byte, that is at
                // 24772 + 8·i1.
                propRec.GetValue(PropRecNv.FuzzyClothLimitId, i1, ref tmp);
                *(ushort*)((byte*)pDat + 24774 - 2 + i1 * 8) = Endian((ushort)tmp);
                propRec.GetValue(PropRecNv.FuzzyClothLimitHead, i1, ref tmp);
                *((byte*)pDat + 24774 + i1 * 8 + 0) = (byte)tmp;
                propRec.GetValue(PropRecNv.FuzzyClothLimitHairLarge, i1, ref tmp);
                *((byte*)pDat + 24774 + i1 * 8 + 1) = (byte)tmp;
                propRec.GetValue(PropRecNv.FuzzyClothLimitHairSmall, i1, ref tmp);
                *((byte*)pDat + 24774 + i1 * 8 + 2) = (byte)tmp;
                propRec.GetValue(PropRecNv.FuzzyClothLimitNeck, i1, ref tmp);
                *((byte*)pDat + 24774 + i1 * 8 + 3) = (byte)tmp;
                propRec.GetValue(PropRecNv.FuzzyClothLimitBack, i1, ref tmp);
                *((byte*)pDat + 24774 + i1 * 8 + 4) = (byte)tmp;
                propRec.GetValue(PropRecNv.FuzzyClothLimitBody, i1, ref tmp);
                *((byte*)pDat + 24774 + i1 * 8 + 5) = (byte)tmp;
            }
            // T2-IDL
            propRec.GetValue(PropRecNv.FaceScaleLevel, ref tmp);
            *((byte*)pDat + 25028) = (byte)tmp;
            propRec.GetValue(PropRecNv.BodyLevel, ref tmp);
            *((byte*)pDat + 25029) = (byte)tmp;
            propRec.GetValue(PropRecNv.MouthLevel, ref tmp);
            *((byte*)pDat + 25030) = (byte)tmp;
            propRec.GetValue(PropRecNv.EyebrowLevel, ref tmp);
            *((byte*)pDat + 25031) = (byte)tmp;
            propRec.GetValue(PropRecNv.NeckLevel, ref tmp);
            *((byte*)pDat + 25032) = (byte)tmp;
            propRec.GetValue(PropRecNv.LevelPoint, ref tmp);
            *((byte*)pDat + 25036) = (byte)tmp;
            propRec.GetValue(PropRecNv.ClothPoint, ref tmp);
            *((byte*)pDat + 25037) = (byte)tmp;
            propRec.GetValue(PropRecNv.CheekPoint, ref tmp);
            *((byte*)pDat + 25038) = (byte)tmp;
            //部位座標
            for (byte i1 = 0; i1 < 32; i1++)
            {
                // Part tables are written record by record on the 132-byte stride. Ids are 16-bit
                // and pass through Endian, while points are single bytes.
                propRec.GetValue(PropRecNv.ParnetNo, i1, ref tmp);
                *((byte*)pDat + 25041 + i1 * 132 - 1) = (byte)tmp;
                propRec.GetValue(PropRecNv.PartLayerNo, i1, ref tmp);
                *((byte*)pDat + 25041 + i1 * 132 + 0) = (byte)tmp;
                for (j = 0; j < 32; j++)
                {
                    propRec.GetValue(PropRecNv.PartPoint, i1, j, ref tmp);
                    *((byte*)pDat + 25041 + 3 + i1 * 132 + 0 + j * 4) = (byte)tmp;
                    propRec.GetValue(PropRecNv.PartId, i1, j, ref tmp);
                    *(ushort*)((byte*)pDat + 25041 + 3 + i1 * 132 + 2 + j * 4) = Endian((ushort)tmp);
                }
            }
            //IDL調整用のTSの座標(顔・首・身体)
            propRec.GetValue(PropRecNv.T2Point_f, ref tmp);
            *((byte*)pDat + 29264) = (byte)tmp;
            propRec.GetValue(PropRecNv.T2Point_n, ref tmp);
            *((byte*)pDat + 29265) = (byte)tmp;
            propRec.GetValue(PropRecNv.T2Point_b, ref tmp);
            *((byte*)pDat + 29266) = (byte)tmp;
            for (byte i1 = 0; i1 < 32; i1++)
            {
                propRec.GetValue(PropRecNv.Part_f_ParnetNo, i1, ref tmp);
                *((byte*)pDat + 29269 + i1 * 132 - 1) = (byte)tmp;
                propRec.GetValue(PropRecNv.Part_f_PartLayerNo, i1, ref tmp);
                *((byte*)pDat + 29269 + i1 * 132 + 0) = (byte)tmp;
                for (j = 0; j < 32; j++)
                {
                    propRec.GetValue(PropRecNv.Part_f_PartPoint, i1, j, ref tmp);
                    *((byte*)pDat + 29269 + 3 + i1 * 132 + 0 + j * 4) = (byte)tmp;
                    propRec.GetValue(PropRecNv.Part_f_PartId, i1, j, ref tmp);
                    *(ushort*)((byte*)pDat + 29269 + 3 + i1 * 132 + 2 + j * 4) = Endian((ushort)tmp);
                }
            }
            propRec.GetValue(PropRecNv.T2Point_F_f, ref tmp);
            *((byte*)pDat + 33492) = (byte)tmp;
            propRec.GetValue(PropRecNv.T2Point_F_n, ref tmp);
            *((byte*)pDat + 33493) = (byte)tmp;
            propRec.GetValue(PropRecNv.T2Point_F_b, ref tmp);
            *((byte*)pDat + 33494) = (byte)tmp;
            // 128 records here, spanning 33496-50391, the same as in the loader.
            for (byte i1 = 0; i1 < 128; i1++)
            {
                propRec.GetValue(PropRecNv.Specified_f_ParnetNo, i1, ref tmp);
                *((byte*)pDat + 33497 + i1 * 132 - 1) = (byte)tmp;
                propRec.GetValue(PropRecNv.Specified_f_PartLayerNo, i1, ref tmp);
                *((byte*)pDat + 33497 + i1 * 132 + 0) = (byte)tmp;
                for (j = 0; j < 32; j++)
                {
                    propRec.GetValue(PropRecNv.Specified_f_PartPoint, i1, j, ref tmp);
                    *((byte*)pDat + 33497 + 3 + i1 * 132 + 0 + j * 4) = (byte)tmp;
                    propRec.GetValue(PropRecNv.Specified_f_PartId, i1, j, ref tmp);
                    *(ushort*)((byte*)pDat + 33497 + 3 + i1 * 132 + 2 + j * 4) = Endian((ushort)tmp);
                }
            }
            propRec.GetValue(PropRecNv.BodyL1CutTs, ref tmp);
            *((byte*)pDat + 50392) = (byte)tmp;
            propRec.GetValue(PropRecNv.FaceL2CutTs, ref tmp);
            *((byte*)pDat + 50393) = (byte)tmp;
            propRec.GetValue(PropRecNv.NeckL3CutTs, ref tmp);
            *((byte*)pDat + 50394) = (byte)tmp;
            for (byte i1 = 0; i1 < 32; i1++)
            {
                propRec.GetValue(PropRecNv.L1CutTS_ParnetNo, i1, ref tmp);
                *((byte*)pDat + 50397 + i1 * 132 - 1) = (byte)tmp;
                propRec.GetValue(PropRecNv.L1CutTS_PartLayerNo, i1, ref tmp);
                *((byte*)pDat + 50397 + i1 * 132 + 0) = (byte)tmp;
                for (j = 0; j < 32; j++)
                {
                    propRec.GetValue(PropRecNv.L1CutTS_PartPoint, i1, j, ref tmp);
                    *((byte*)pDat + 50397 + 3 + i1 * 132 + 0 + j * 4) = (byte)tmp;
                    propRec.GetValue(PropRecNv.L1CutTS_PartId, i1, j, ref tmp);
                    *(ushort*)((byte*)pDat + 50397 + 3 + i1 * 132 + 2 + j * 4) = Endian((ushort)tmp);
                }
            }
            //インポート対象データネコ比重設定
            propRec.GetValue(PropRecNv.Slide, ref tmp);
            *((byte*)pDat + 54620) = (byte)tmp;
            propRec.GetValue(PropRecNv.PlayState, ref tmp);
            *((byte*)pDat + 54621) = (byte)tmp;
            propRec.GetValue(PropRecNv.ArrowKeyStep, ref tmp);
            *(ushort*)((byte*)pDat + 54622) = Endian((ushort)tmp);
            propRec.GetValue(PropRecNv.RecPlayStart, ref tmp);
            *((byte*)pDat + 54624) = (byte)tmp;
            propRec.GetValue(PropRecNv.Dumy, ref tmp);
            *((byte*)pDat + 54625) = (byte)tmp;
            // Each 49-byte string is written on the 52-byte stride. The three bytes after each
            // string are not touched here.
            for (byte i1 = 0; i1 < 32; i1++)
            {
                propRec.GetValue(PropRecNv.PartOverwrite, i1, ref str);
                SetStringUtf8((byte*)pDat + 54628 + i1 * 52, 49, str);
            }
            propRec.GetValue(PropRecNv.PartOverwriteValue, ref tmp);
            *((byte*)pDat + 56292) = (byte)tmp;
            propRec.GetValue(PropRecNv.VVEffectLevel, ref tmp);
            *((byte*)pDat + 56293) = (byte)tmp;
            propRec.GetValue(PropRecNv.SimpleMode, ref bFlag);
            *((byte*)pDat + 56294) = (byte)(bFlag ? 1 : 0);
            //音声認識ガイド
            for (byte i1 = 0; i1 < 32; i1++)
            {
                propRec.GetValue(PropRecNv.VVGuideData, i1, ref tmp);
                *((byte*)pDat + 56296 + i1) = (byte)tmp;
            }
            propRec.GetValue(PropRecNv.VColMute, ref bFlag);
            *((byte*)pDat + 56328) = (byte)(bFlag ? 1 : 0);
            propRec.GetValue(PropRecNv.VColEq, ref bFlag);
            *((byte*)pDat + 56329) = (byte)(bFlag ? 1 : 0);
            propRec.GetValue(PropRecNv.VColGate, ref bFlag);
            *((byte*)pDat + 56330) = (byte)(bFlag ? 1 : 0);
            propRec.GetValue(PropRecNv.VColLpf, ref bFlag);
            *((byte*)pDat + 56331) = (byte)(bFlag ? 1 : 0);
            propRec.GetValue(PropRecNv.PDAutoPlay, ref tmp);
            *((byte*)pDat + 56332) = (byte)tmp;
            propRec.GetValue(PropRecNv.CoefUse, ref bFlag);
            *((byte*)pDat + 56333) = (byte)(bFlag ? 1 : 0);
            propRec.GetValue(PropRecNv.EL_CutTS, ref bFlag);
            *((byte*)pDat + 56334) = (byte)(bFlag ? 1 : 0);
            propRec.GetValue(PropRecNv.TSTableCurPlay, ref bFlag);
            *((byte*)pDat + 56335) = (byte)(bFlag ? 1 : 0);
            propRec.GetValue(PropRecNv.UndoAddLipSync, ref bFlag);
            *((byte*)pDat + 56336) = (byte)(bFlag ? 1 : 0);
            propRec.GetValue(PropRecNv.PartIDEditable, ref bFlag);
            *((byte*)pDat + 56337) = (byte)(bFlag ? 1 : 0);
            propRec.GetValue(PropRecNv.PartIDi, ref bFlag);
            *((byte*)pDat + 56338) = (byte)(bFlag ? 1 : 0);
            propRec.GetValue(PropRecNv.OpMode, ref bFlag);
            *((byte*)pDat + 56339) = (byte)(bFlag ? 1 : 0);
            // 31 visibility flags are written at 56340-56370, the same count LoadBinNv reads.
            for (byte i1 = 0; i1 < 31; i1++)
            {
                propRec.GetValue(PropRecNv.PartVisible, i1, ref bFlag);
                *((byte*)pDat + 56340 + i1) = (byte)(bFlag ? 1 : 0);
            }
            propRec.GetValue(PropRecNv.Variant1, ref tmp);
            *((byte*)pDat + 56372) = (byte)tmp;
            propRec.GetValue(PropRecNv.Variant2, ref tmp);
            *((byte*)pDat + 56373) = (byte)tmp;
            propRec.GetValue(PropRecNv.ProgramMode, ref bFlag);
            *((byte*)pDat + 56374) = (byte)(bFlag ? 1 : 0);
            propRec.GetValue(PropRecNv.iOriginPointID, ref tmp);
            *(ushort*)((byte*)pDat + 56376) = Endian((ushort)tmp);
            propRec.GetValue(PropRecNv.jOriginPointID, ref tmp);
            *(ushort*)((byte*)pDat + 56378) = Endian((ushort)tmp);
            // New four-byte arrays are allocated for each window before GetValue. Each pass copies
            // four bytes from each, so whatever arrays GetValue leaves in them need at least four
            // entries.
            for (i = 0; i < 2; i++)
            {
                bArray1 = new byte[4];
                bArray3 = new byte[4];
                bArray2 = new byte[4];
                propRec.GetValue(PropRecNv.WindowPositionMin, i, ref bArray1);
                propRec.GetValue(PropRecNv.WindowPosition, i, ref bArray3);
                propRec.GetValue(PropRecNv.WindowPositionMax, i, ref bArray2);
                for (j = 0; j < 4; j++)
                {
                    *((byte*)pDat + 56392 - 12 + i * 16 + j) = bArray1[j];
                    *((byte*)pDat + 56392 - 8 + i * 16 + j) = bArray3[j];
                    *((byte*)pDat + 56392 - 4 + i * 16 + j) = bArray2[j];
                }
                propRec.GetValue(PropRecNv.WindowPositionMaximize, i, ref bFlag);
                *((byte*)pDat + 56392 + 0 + i * 16) = (byte)(bFlag ? 1 : 0);
            }
            propRec.GetValue(PropRecNv.NuanceFuzzyUse, ref bFlag);
            *((byte*)pDat + 56412) = (byte)(bFlag ? 1 : 0);
            propRec.GetValue(PropRecNv.TSJapaneseMenuPage, ref tmp);
            *((byte*)pDat + 56413) = (byte)tmp;
            // Both 64-byte arrays are fetched first and then copied in one loop: index values go
            // to 56416-56479 and processed values to 56480-56543. Each array needs at least 64
            // entries.
            bArray1 = new byte[64];
            bArray2 = new byte[64];
            propRec.GetValue(PropRecNv.TSTablesSearchIndex, ref bArray1);
            propRec.GetValue(PropRecNv.TSTablesSearchProcced, ref bArray2);
            for (byte i1 = 0; i1 < 64; i1++)
            {
                *((byte*)pDat + 56480 + i1 - 64) = bArray1[i1];
                *((byte*)pDat + 56480 + i1) = bArray2[i1];
            }
            propRec.GetValue(PropRecNv.PartSnapValue, ref tmp);
            *((byte*)pDat + 56544) = (byte)tmp;
            propRec.GetValue(PropRecNv.FaceFileName, ref str);
            SetStringUtf8((byte*)pDat + 56548, 64, str);
            propRec.GetValue(PropRecNv.FaceFileNamePath, ref str);
            SetStringUtf8((byte*)pDat + 56612, 64, str);
            propRec.GetValue(PropRecNv.possibleSymbolName, ref str);
            SetStringUtf8((byte*)pDat + 56676, 256, str);
            propRec.GetValue(PropRecNv.FaceFileOutput, ref tmp);
            *((byte*)pDat + 56932) = (byte)tmp;
            propRec.GetValue(PropRecNv.AllMultiOverwrite, ref bFlag);
            *((byte*)pDat + 56933) = (byte)(bFlag ? 1 : 0);
            propRec.GetValue(PropRecNv.AllMultiTeethOver, ref bFlag);
            *((byte*)pDat + 56934) = (byte)(bFlag ? 1 : 0);
            propRec.GetValue(PropRecNv.AddTooth, ref bFlag);
            *((byte*)pDat + 56935) = (byte)(bFlag ? 1 : 0);
            propRec.GetValue(PropRecNv.FaceIDLScrollX, ref tmp);
            *(ushort*)((byte*)pDat + 56940) = Endian((ushort)tmp);
            // Y scroll is a single byte on disk, so only its low eight bits are kept.
            propRec.GetValue(PropRecNv.FaceIDLScrollY, ref tmp);
            *((byte*)pDat + 56942) = (byte)tmp;
            propRec.GetValue(PropRecNv.NekoukeFolder, ref str);
            SetStringUtf8((byte*)pDat + 56948, 512, str);
            propRec.GetValue(PropRecNv.NekoukeFile, ref str);
            SetStringUtf8(((byte*)pDat + 56948) + 512, 512, str);
            propRec.GetValue(PropRecNv.IDLFaceScrollX, ref tmp);
            *(ushort*)((byte*)pDat + 57972) = Endian((ushort)tmp);
            propRec.GetValue(PropRecNv.IDLFaceScrollY, ref tmp);
            *((byte*)pDat + 57974) = (byte)tmp;
            propRec.GetValue(PropRecNv.IDLFaceFolder, ref str);
            SetStringUtf8((byte*)pDat + 57980, 512, str);
            propRec.GetValue(PropRecNv.IDLFaceFile, ref str);
            SetStringUtf8(((byte*)pDat + 57980) + 512, 512, str);
            propRec.GetValue(PropRecNv.ReferenceFaceScrollX, ref tmp);
            *(ushort*)((byte*)pDat + 59004) = Endian((ushort)tmp);
            propRec.GetValue(PropRecNv.ReferenceFaceScrollY, ref tmp);
            *((byte*)pDat + 59006) = (byte)tmp;
            propRec.GetValue(PropRecNv.ReferenceFaceFileName, ref str);
            SetStringUtf8((byte*)pDat + 59012, 256, str);
            propRec.GetValue(PropRecNv.ReferenceFaceTemporaryMergin, ref tmp);
            *(ushort*)((byte*)pDat + 59268) = Endian((ushort)tmp);
            propRec.GetValue(PropRecNv.ReferenceFaceScale, ref tmp);
            *((byte*)pDat + 59270) = (byte)tmp;
            propRec.GetValue(PropRecNv.ReferenceFacePositionValue, ref tmp);
            *((byte*)pDat + 59271) = (byte)tmp;
            propRec.GetValue(PropRecNv.ReferenceFacePositionFileName, ref str);
            SetStringUtf8((byte*)pDat + 59272, 256, str);
            propRec.GetValue(PropRecNv.ReferenceFacePositionFilePath, ref str);
            SetStringUtf8((byte*)pDat + 59528, 256, str);
            propRec.GetValue(PropRecNv.ReferenceFacePositionID, ref str);
            SetStringUtf8((byte*)pDat + 59784, 33, str);
            propRec.GetValue(PropRecNv.ReferenceFacePositionName, ref str);
            SetStringUtf8((byte*)pDat + 59820, 33, str);
            propRec.GetValue(PropRecNv.ReferenceFacePositionComment, ref str);
            SetStringUtf8((byte*)pDat + 59856, 128, str);
            for (byte i1 = 0; i1 < 4; i1++)
            {
                propRec.GetValue(PropRecNv.MultiOverwriteFaceFileName, i1, ref str);
                SetStringUtf8((byte*)pDat + 60240 - 256 + i1 * 260, 256, str);
                propRec.GetValue(PropRecNv.MultiOverwriteValue, i1, ref tmp);
                *((byte*)pDat + 60240 + i1 * 260) = (byte)tmp;
                propRec.GetValue(PropRecNv.MultiOverwriteReverce, i1, ref tmp);
                *((byte*)pDat + 60240 + 1 + i1 * 260) = (byte)tmp;
            }
            propRec.GetValue(PropRecNv.ParticipantIDL, ref tmp);
            *(ushort*)((byte*)pDat + 61024) = Endian((ushort)tmp);
            propRec.GetValue(PropRecNv.AdjustmentValue, ref tmp);
            *((byte*)pDat + 61026) = (byte)tmp;
            for (byte i1 = 0; i1 < 8; i1++)
            {
                propRec.GetValue(PropRecNv.FacePositionAdjustFile, i1, ref str);
                SetStringUtf8((byte*)pDat + 61028 + i1 * 256, 256, str);
            }
            propRec.GetValue(PropRecNv.PdFolderPlay, ref bFlag);
            *((byte*)pDat + 63076) = (byte)(bFlag ? 1 : 0);
            propRec.GetValue(PropRecNv.PDPlayFile1, ref str);
            SetStringUtf8((byte*)pDat + 63080, 256, str);
            propRec.GetValue(PropRecNv.PDPlayFile2, ref str);
            SetStringUtf8((byte*)pDat + 63336, 256, str);
            propRec.GetValue(PropRecNv.PDPlayID, ref str);
            SetStringUtf8((byte*)pDat + 63592, 33, str);
            propRec.GetValue(PropRecNv.PDPlayMemo1, ref str);
            SetStringUtf8((byte*)pDat + 63628, 256, str);
            propRec.GetValue(PropRecNv.PDPlayMemo2, ref str);
            SetStringUtf8((byte*)pDat + 63884, 256, str);
            propRec.GetValue(PropRecNv.PDPlayFileBackup1, ref str);
            SetStringUtf8((byte*)pDat + 64140, 256, str);
            propRec.GetValue(PropRecNv.PDPlayFileBackup2, ref str);
            SetStringUtf8((byte*)pDat + 64396, 256, str);
            propRec.GetValue(PropRecNv.PDPlayIDBackup, ref str);
            SetStringUtf8((byte*)pDat + 64652, 33, str);
            propRec.GetValue(PropRecNv.PDPlayNameBackup, ref str);
            SetStringUtf8((byte*)pDat + 64688, 33, str);
            propRec.GetValue(PropRecNv.PDPlayPosition, ref tmp);
            *((byte*)pDat + 64724) = (byte)tmp;
            propRec.GetValue(PropRecNv.PDPlayComment, ref str);
            SetStringUtf8((byte*)pDat + 64728, 256, str);
            propRec.GetValue(PropRecNv.VVSyncroEnableFlag1, ref tmp);
            *((byte*)pDat + 64984) = (byte)tmp;
            propRec.GetValue(PropRecNv.VVSyncroEnableFlag2, ref tmp);
            *((byte*)pDat + 64988) = (byte)tmp;
            propRec.GetValue(PropRecNv.VVOverWarte, ref tmp);
            *((byte*)pDat + 64989) = (byte)tmp;
            propRec.GetValue(PropRecNv.VVSyncroTotal, ref tmp);
            *((byte*)pDat + 64992) = (byte)tmp;
            propRec.GetValue(PropRecNv.VVSyncroInterval, ref tmp);
            *(ushort*)((byte*)pDat + 64994) = Endian((ushort)tmp);
            propRec.GetValue(PropRecNv.VVSyncroCategory, ref str);
            SetStringUtf8((byte*)pDat + 64996, 256, str);
            propRec.GetValue(PropRecNv.VVSyncroMessage, ref str);
            SetStringUtf8((byte*)pDat + 65252, 256, str);
            propRec.GetValue(PropRecNv.TalkVisible, ref bFlag);
            *((byte*)pDat + 65508) = (byte)(bFlag ? 1 : 0);
            propRec.GetValue(PropRecNv.TalkVisibleModel, ref bFlag);
            *((byte*)pDat + 65509) = (byte)(bFlag ? 1 : 0);
            propRec.GetValue(PropRecNv.TalkAnalysis, ref tmp);
            *((byte*)pDat + 65510) = (byte)tmp;
            propRec.GetValue(PropRecNv.TalkIDLJudgement, ref bFlag);
            *((byte*)pDat + 65511) = (byte)(bFlag ? 1 : 0);
            propRec.GetValue(PropRecNv.TalkJumpAtari, ref bFlag);
            *((byte*)pDat + 65512) = (byte)(bFlag ? 1 : 0);
            // Same cursor walk as the loader. pPos2 advances four bytes per result and is not
            // reset per group, so the results for group i1 start at 65548 + 128·i1.
            pPos1 = (byte*)pDat + 65516;
            pPos2 = (byte*)pDat + 65548;
            for (byte i1 = 0; i1 < 4; i1++)
            {
                propRec.GetValue(PropRecNv.TalkVowel, i1, ref bFlag);
                *((byte*)pPos1 + 0) = (byte)(bFlag ? 1 : 0);
                propRec.GetValue(PropRecNv.TalkConsonant, i1, ref bFlag);
                *((byte*)pPos1 + 1) = (byte)(bFlag ? 1 : 0);
                propRec.GetValue(PropRecNv.TalkHyphen, i1, ref bFlag);
                *((byte*)pPos1 + 2) = (byte)(bFlag ? 1 : 0);
                propRec.GetValue(PropRecNv.TalkSeparator, i1, ref bFlag);
                *((byte*)pPos1 + 3) = (byte)(bFlag ? 1 : 0);
                propRec.GetValue(PropRecNv.TalkSpace, i1, ref bFlag);
                *((byte*)pPos1 + 4) = (byte)(bFlag ? 1 : 0);
                propRec.GetValue(PropRecNv.TalkSign, i1, ref bFlag);
                *((byte*)pPos1 + 5) = (byte)(bFlag ? 1 : 0);
                propRec.GetValue(PropRecNv.TalkEnd, i1, ref bFlag);
                *((byte*)pPos1 + 6) = (byte)(bFlag ? 1 : 0);
                for (byte i2 = 0; i2 < 32; i2++)
                {
                    propRec.GetValue(PropRecNv.TalkResult, i1, i2, ref bFlag);
                    *((byte*)pPos2 + 0) = (byte)(bFlag ? 1 : 0);
                    pPos2 = (byte*)pPos2 + 4;
                }
                pPos1 = (byte*)pPos1 + 8;
            }
            // Only header slot 0 of the RecOrder keys is written here. The list entries below use
            // their own keys.
            propRec.GetValue(PropRecNv.RecOrderID, 0, ref str);
            SetStringUtf8((byte*)pDat + 66060, 33, str);
            propRec.GetValue(PropRecNv.RecOrderName, 0, ref str);
            SetStringUtf8((byte*)pDat + 66096, 33, str);
            propRec.GetValue(PropRecNv.RecOrderState, 0, ref bFlag);
            *((byte*)pDat + 66132) = (byte)(bFlag ? 1 : 0);
            propRec.GetValue(PropRecNv.RecOrderAnalyzeResult, 0, ref tmp);
            *((byte*)pDat + 66133) = (byte)tmp;
            propRec.GetValue(PropRecNv.RecOrderAnalzeParam, 0, ref tmp);
            *((byte*)pDat + 66134) = (byte)tmp;
            // pPos3 marks each entry's ID slot. The file name goes 36 bytes earlier, and the state
            // and analysis bytes go at +36 to +38. The cursor then advances 76 bytes.
            pPos3 = (byte*)pDat + 66172;
            for (byte i1 = 0; i1 < 16; i1++)
            {
                propRec.GetValue(PropRecNv.RecOrderFilename, i1, ref str);
                SetStringUtf8((byte*)pPos3 - 36, 33, str);//Name
                propRec.GetValue(PropRecNv.RecOrderListID, i1, ref str);
                SetStringUtf8((byte*)pPos3, 33, str);//Id
                propRec.GetValue(PropRecNv.RecOrderListState, i1, ref bFlag);
                *((byte*)pPos3 + 36) = (byte)(bFlag ? 1 : 0);
                propRec.GetValue(PropRecNv.RecOrderListAnalyzeResult, i1, ref tmp);
                *((byte*)pPos3 + 37) = (byte)tmp;
                propRec.GetValue(PropRecNv.RecOrderListAnalzeParam, i1, ref tmp);
                *((byte*)pPos3 + 38) = (byte)tmp;
                pPos3 = (byte*)pPos3 + 76;
            }
            propRec.GetValue(PropRecNv.PDPlayOrderID, ref str);
            SetStringUtf8((byte*)pDat + 67352, 33, str);
            propRec.GetValue(PropRecNv.PDPlayOrderName, ref str);
            SetStringUtf8((byte*)pDat + 67388, 33, str);
            // pPos4 marks the byte after each 64-byte file name. Enable, volume and menu follow at
            // +0 to +2, and the cursor moves 68 bytes per entry.
            pPos4 = (byte*)pDat + 67488;
            for (byte i1 = 0; i1 < 8; i1++)
            {
                propRec.GetValue(PropRecNv.sBGMFileName, i1, ref str);
                SetStringUtf8((byte*)pPos4 - 64, 64, str);
                propRec.GetValue(PropRecNv.sBGMEnablePlay, i1, ref bFlag);
                *((byte*)pPos4 + 0) = (byte)(bFlag ? 1 : 0);
                propRec.GetValue(PropRecNv.sBGMVolume, i1, ref tmp);
                *((byte*)pPos4 + 1) = (byte)tmp;
                propRec.GetValue(PropRecNv.sBGMMenu, i1, ref tmp);
                *((byte*)pPos4 + 2) = (byte)tmp;
                pPos4 = (byte*)pPos4 + 68;
            }
            propRec.GetValue(PropRecNv.TelopPlayType, ref tmp);
            *((byte*)pDat + 67968) = (byte)tmp;
            propRec.GetValue(PropRecNv.GuideCategory, ref tmp);
            *((byte*)pDat + 67969) = (byte)tmp;
            propRec.GetValue(PropRecNv.GuideType, ref tmp);
            *((byte*)pDat + 67970) = (byte)tmp;
            propRec.GetValue(PropRecNv.GuideVariable, ref tmp);
            *((byte*)pDat + 67971) = (byte)tmp;
            propRec.GetValue(PropRecNv.GuideDirect, ref tmp);
            *((byte*)pDat + 67972) = (byte)tmp;
            propRec.GetValue(PropRecNv.GuideSizeFixed, ref bFlag);
            *((byte*)pDat + 67973) = (byte)(bFlag ? 1 : 0);
            propRec.GetValue(PropRecNv.GuideVisible, ref bFlag);
            *((byte*)pDat + 67974) = (byte)(bFlag ? 1 : 0);
            propRec.GetValue(PropRecNv.TalkMenuPage, ref tmp);
            ((byte*)pDat)[67976] = (byte)tmp;
            propRec.GetValue(PropRecNv.SeMenuPage, ref tmp);
            ((byte*)pDat)[67977] = (byte)tmp;
            propRec.GetValue(PropRecNv.SeMenuKind, ref tmp);
            ((byte*)pDat)[67978] = (byte)tmp;
            propRec.GetValue(PropRecNv.BGMLinkPage, ref tmp);
            ((byte*)pDat)[67979] = (byte)tmp;
            propRec.GetValue(PropRecNv.SeLinkPage, ref tmp);
            ((byte*)pDat)[67980] = (byte)tmp;
            propRec.GetValue(PropRecNv.SeSetTarget, ref tmp);
            ((byte*)pDat)[67981] = (byte)tmp;
            propRec.GetValue(PropRecNv.SeGetType, ref tmp);
            ((byte*)pDat)[67982] = (byte)tmp;
            propRec.GetValue(PropRecNv.SeSetType, ref tmp);
            ((byte*)pDat)[67983] = (byte)tmp;
            // Written in the loader's order, with i2 varying fastest and 16 bytes per record.
            // Fields reach from pPos5 - 4 to pPos5 + 10.
            pPos5 = (byte*)pDat + 67988;
            for (byte i1 = 0; i1 < 9; i1++)
            {
                for (byte i2 = 0; i2 < 28; i2++)
                {
                    propRec.GetValue(PropRecNv.SeBankNumWithKind, i1, i2, ref tmp);
                    ((byte*)pPos5 - 4)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeSentenceLength, i1, i2, ref tmp);
                    ((byte*)pPos5 - 3)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeGetVolume, i1, i2, ref tmp);
                    ((byte*)pPos5 + 0)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeGetPan, i1, i2, ref tmp);
                    ((byte*)pPos5 + 1)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeGetStart, i1, i2, ref tmp);
                    ((byte*)pPos5 + 4)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeGetLength, i1, i2, ref tmp);
                    ((byte*)pPos5 + 5)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeGetEcho, i1, i2, ref tmp);
                    ((byte*)pPos5 + 6)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeGetEqMode, i1, i2, ref tmp);
                    ((byte*)pPos5 + 7)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeGetNearbyWave, i1, i2, ref tmp);
                    ((byte*)pPos5 + 8)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeGetDelayTime, i1, i2, ref tmp);
                    ((byte*)pPos5 + 9)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeGetReverberationLevel, i1, i2, ref tmp);
                    ((byte*)pPos5 + 10)[0] = (byte)tmp;
                    pPos5 = (byte*)pPos5 + 16;
                }
            }
            // Each 48-byte record starts at pPos6 - 2. Echo and EQ mode at +6 and +8 are 16-bit,
            // while their _S counterparts at +26 and +27 are single bytes, and each width matches
            // the read in LoadBinNv.
            pPos6 = (byte*)pDat + 72018;
            for (byte i1 = 0; i1 < 20; i1++)
            {
                for (byte i2 = 0; i2 < 32; i2++)
                {
                    propRec.GetValue(PropRecNv.SeSetBanknum, i1, i2, ref tmp);
                    *(ushort*)((byte*)pPos6 - 2) = Endian((ushort)tmp);
                    propRec.GetValue(PropRecNv.SeSetSentence, i1, i2, ref tmp);
                    *(ushort*)((byte*)pPos6 + 0) = Endian((ushort)tmp);
                    propRec.GetValue(PropRecNv.SeSetVolume, i1, i2, ref tmp);
                    ((byte*)pPos6 + 2)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeSetPan, i1, i2, ref tmp);
                    ((byte*)pPos6 + 3)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeSetStart, i1, i2, ref tmp);
                    ((byte*)pPos6 + 4)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeSetLength, i1, i2, ref tmp);
                    ((byte*)pPos6 + 5)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeSetEcho, i1, i2, ref tmp);
                    *(ushort*)((byte*)pPos6 + 6) = Endian((ushort)tmp);
                    propRec.GetValue(PropRecNv.SeSetEqMode, i1, i2, ref tmp);
                    *(ushort*)((byte*)pPos6 + 8) = Endian((ushort)tmp);
                    propRec.GetValue(PropRecNv.SeSetNearbyWave, i1, i2, ref tmp);
                    ((byte*)pPos6 + 10)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeSetDelayTime, i1, i2, ref tmp);
                    ((byte*)pPos6 + 11)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeSetReverberationLevel, i1, i2, ref tmp);
                    ((byte*)pPos6 + 12)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeSetLEcho, i1, i2, ref tmp);
                    ((byte*)pPos6 + 13)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeDeleteStart, i1, i2, ref tmp);
                    *(ushort*)((byte*)pPos6 + 14) = Endian((ushort)tmp);
                    propRec.GetValue(PropRecNv.SeDeleteLength, i1, i2, ref tmp);
                    *(ushort*)((byte*)pPos6 + 16) = Endian((ushort)tmp);
                    propRec.GetValue(PropRecNv.SeSetBanknum_S, i1, i2, ref tmp);
                    ((byte*)pPos6 + 18)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeSetSentence_S, i1, i2, ref tmp);
                    ((byte*)pPos6 + 19)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeSetVolume_S, i1, i2, ref tmp);
                    ((byte*)pPos6 + 20)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeSetPan_S, i1, i2, ref tmp);
                    ((byte*)pPos6 + 21)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeSetStart_S, i1, i2, ref tmp);
                    *(ushort*)((byte*)pPos6 + 22) = Endian((ushort)tmp);
                    propRec.GetValue(PropRecNv.SeSetLength_S, i1, i2, ref tmp);
                    *(ushort*)((byte*)pPos6 + 24) = Endian((ushort)tmp);
                    propRec.GetValue(PropRecNv.SeSetEcho_S, i1, i2, ref tmp);
                    ((byte*)pPos6 + 26)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeSetEqMode_S, i1, i2, ref tmp);
                    ((byte*)pPos6 + 27)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeSetNearbyWave_S, i1, i2, ref tmp);
                    ((byte*)pPos6 + 28)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeSetDelayTime_S, i1, i2, ref tmp);
                    ((byte*)pPos6 + 29)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeSetReverberationLevel_S, i1, i2, ref tmp);
                    *(ushort*)((byte*)pPos6 + 30) = Endian((ushort)tmp);
                    propRec.GetValue(PropRecNv.SeSetLEcho_S, i1, i2, ref tmp);
                    *(ushort*)((byte*)pPos6 + 32) = Endian((ushort)tmp);
                    propRec.GetValue(PropRecNv.SeCopyBanknum, i1, i2, ref tmp);
                    ((byte*)pPos6 + 34)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeCopySentence, i1, i2, ref tmp);
                    ((byte*)pPos6 + 35)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeCopyVolume, i1, i2, ref tmp);
                    ((byte*)pPos6 + 36)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeCopyPan, i1, i2, ref tmp);
                    ((byte*)pPos6 + 37)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeCopyStart, i1, i2, ref tmp);
                    *(ushort*)((byte*)pPos6 + 38) = Endian((ushort)tmp);
                    propRec.GetValue(PropRecNv.SeCopyLength, i1, i2, ref tmp);
                    *(ushort*)((byte*)pPos6 + 40) = Endian((ushort)tmp);
                    propRec.GetValue(PropRecNv.SeCopyEcho, i1, i2, ref tmp);
                    ((byte*)pPos6 + 42)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeCopyEqMode, i1, i2, ref tmp);
                    ((byte*)pPos6 + 43)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeCopyNearbyWave, i1, i2, ref tmp);
                    ((byte*)pPos6 + 44)[0] = (byte)tmp;
                    propRec.GetValue(PropRecNv.SeCopyDelayTime, i1, i2, ref tmp);
                    ((byte*)pPos6 + 45)[0] = (byte)tmp;
                    pPos6 = (byte*)pPos6 + 48;
                }
            }
            // Three bytes are written per four-byte record from 102736. Record 29's third byte is
            // at 102854.
            for (byte i1 = 0; i1 < 30; i1++)
            {
                propRec.GetValue(PropRecNv.SelectedKeitaisoData, i1, ref tmp);
                *((byte*)pDat + 102737 + i1 * 4 + 0 - 1) = (byte)tmp;
                propRec.GetValue(PropRecNv.List_Indicate, i1, ref tmp);
                *((byte*)pDat + 102737 + i1 * 4 + 0) = (byte)tmp;
                propRec.GetValue(PropRecNv.Historyt, i1, ref tmp);
                *((byte*)pDat + 102737 + i1 * 4 + 2 - 1) = (byte)tmp;
            }
            propRec.GetValue(PropRecNv.EL_MOVE_IntervalOn, ref tmp);
            *((byte*)pDat + 102856) = (byte)tmp;
            propRec.GetValue(PropRecNv.Eri_Kata_Teisei, ref tmp);
            *((byte*)pDat + 102857) = (byte)tmp;
            propRec.GetValue(PropRecNv.Eri_Kata_L_limit_up, ref tmp);
            *((byte*)pDat + 102858) = (byte)tmp;
            propRec.GetValue(PropRecNv.Eri_Kata_R_limit_up, ref tmp);
            *((byte*)pDat + 102859) = (byte)tmp;
            propRec.GetValue(PropRecNv.Eri_Kata_U_limit_up, ref tmp);
            *((byte*)pDat + 102860) = (byte)tmp;
            propRec.GetValue(PropRecNv.Eri_Kata_L_limit, ref tmp);
            *((byte*)pDat + 102861) = (byte)tmp;
            propRec.GetValue(PropRecNv.Eri_Kata_R_limit, ref tmp);
            *((byte*)pDat + 102862) = (byte)tmp;
            propRec.GetValue(PropRecNv.Eri_Kata_U_limit, ref tmp);
            *((byte*)pDat + 102863) = (byte)tmp;
            for (byte i1 = 0; i1 < 32; i1++)
            {
                propRec.GetValue(PropRecNv.Eri_Teisei_AxisX, i1, ref tmp);
                *(ushort*)((byte*)pDat + 102864 + i1 * 2) = Endian((ushort)tmp);
            }
            propRec.GetValue(PropRecNv.SayDateCount, ref tmp);
            *((byte*)pDat + 102928) = (byte)tmp;
            // The last date record ends at 103250, the last byte covered by the checksum computed
            // next.
            for (byte i1 = 0; i1 < 32; i1++)
            {
                propRec.GetValue(PropRecNv.SayDateCalendar, i1, ref tmp);
                *(ushort*)((byte*)pDat + 102934 - 2 + i1 * 10) = Endian((ushort)tmp);
                propRec.GetValue(PropRecNv.SayDateOhryaku, i1, ref tmp);
                *(ushort*)((byte*)pDat + 102934 + i1 * 10) = Endian((ushort)tmp);
                propRec.GetValue(PropRecNv.SayDateKyuJitsuFlag, i1, ref tmp);
                *(ushort*)((byte*)pDat + 102934 + 2 + i1 * 10) = Endian((ushort)tmp);
                propRec.GetValue(PropRecNv.SayDateYoubi, i1, ref tmp);
                ((byte*)pDat)[102934 + 4 + i1 * 10] = (byte)tmp;
                propRec.GetValue(PropRecNv.SayDateGetsunen, i1, ref tmp);
                ((byte*)pDat)[102934 + 5 + i1 * 10] = (byte)tmp;
                propRec.GetValue(PropRecNv.SayDateFlag, i1, ref tmp);
                ((byte*)pDat)[102934 + 6 + i1 * 10] = (byte)tmp;
            }
            //チェックサム
            calc_sum = SETUP_SumValue((byte*)pDat, 103251u);    // サムサイズはファイルサイズ-2-3
            *(ushort*)((byte*)pDat + 103252) = Endian(calc_sum);
            // Reached only after the checksum over offsets 0-103250 has been stored at 103252. Any
            // write placed after that computation would not be covered by the stored sum.
            return 3000;
        }

        /// <summary>
        /// v1.2 部の読み込み(MakeBinary が書く NET/カメラ/NSU/CMU/CONF/引継ぎ/SNTP/SMB、チェックサム不正は 3023)
        /// </summary>
        /// <param name="pSec">v1.2 部の先頭(NV300：103300、NV250：103304)</param>
        /// <param name="propRec">読み込んだ設定の格納先</param>
        /// <returns>成功：3000</returns>
        protected unsafe int LoadBinNvV12x(byte* pSec, RecProperties propRec)
        {
            int i, j, k;
            byte* p;
            byte* q;
            ushort calc_sum;
            ushort file_sum;

            //チェックサム
            calc_sum = SETUP_SumValue(pSec, 30528u);
            // The 30528-byte sum covers the whole section, from its first byte through the SMB
            // setting at 30525. The stored value at pSec + 30528 is read through Endian, as in
            // LoadBinNv.
            file_sum = Endian(*(ushort*)(pSec + 30528));
            if (calc_sum != file_sum)
            {
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 30528, calc_sum, file_sum));
                // On a mismatch propRec is left untouched and 3023 is returned, the same
                // checksum-failure code as LoadBinNv.
                return 3023;
            }

            // NETCTRL
            for (i = 0; i < 7; i++)
            {
                // Seven control-type bytes sit at 0-6. Byte 7 is not read, and the node records
                // begin at 8.
                propRec.SetValue(RecKeys.EDIT_FILE_NET_CTRL_TYPE, i, (int)pSec[i]);
            }

            // NODEMAC
            for (i = 0; i < 3; i++)
            {
                // Three 12-byte node records sit at 8, 20 and 32, using bytes 0, 1, 2, 4, 5, 8 and
                // 9 of each. The last record ends at 43, just before the camera records at 44.
                p = pSec + 8 + 12 * i;
                propRec.SetValue(RecKeys.EDIT_FILE_NODE_MAC_1, i, (int)p[0]);
                propRec.SetValue(RecKeys.EDIT_FILE_NODE_MAC_2, i, (int)p[1]);
                propRec.SetValue(RecKeys.EDIT_FILE_NODE_MAC_3, i, (int)p[2]);
                propRec.SetValue(RecKeys.EDIT_FILE_NODE_MAC_4, i, (int)p[4]);
                propRec.SetValue(RecKeys.EDIT_FILE_NODE_MAC_5, i, (int)p[5]);
                propRec.SetValue(RecKeys.EDIT_FILE_NODE_MAC_6, i, (int)p[8]);
                propRec.SetValue(RecKeys.EDIT_FILE_NODE_MAC_7, i, (int)p[9]);
            }

            // CAMERA
            for (i = 0; i < 4; i++)
            {
                // Four 156-byte camera records sit at 44, 200, 356 and 512. Each has seven id
                // bytes, two settings at +8 and +9, then a 2 × 3 grid of cells starting at +12.
                p = pSec + 44 + 156 * i;
                for (j = 0; j < 7; j++)
                {
                    propRec.SetValue(RecKeys.EDIT_FILE_CAM_ID, i, j, (int)p[j]);
                }
                propRec.SetValue(RecKeys.EDIT_FILE_CAM_SETTING_1, i, (int)p[8]);
                propRec.SetValue(RecKeys.EDIT_FILE_CAM_SETTING_2, i, (int)p[9]);
                for (j = 0; j < 2; j++)
                {
                    for (k = 0; k < 3; k++)
                    {
                        // q steps 12 bytes per k and 72 per j, and fields reach out to q + 45. For
                        // j = 1, k = 2, q is p + 108, so the last field lands at p + 153, inside
                        // the 156-byte record. The +36 to +45 fields sit after the third cell's
                        // leading bytes, so the cells interleave.
                        q = p + 12 + 72 * j + 12 * k;
                        propRec.SetValue(RecKeys.EDIT_FILE_CAM_MAC_1, i, j, k, (int)q[0]);
                        propRec.SetValue(RecKeys.EDIT_FILE_CAM_MAC_2, i, j, k, (int)q[1]);
                        propRec.SetValue(RecKeys.EDIT_FILE_CAM_MAC_3, i, j, k, (int)q[2]);
                        propRec.SetValue(RecKeys.EDIT_FILE_CAM_MAC_4, i, j, k, (int)q[4]);
                        propRec.SetValue(RecKeys.EDIT_FILE_CAM_MAC_5, i, j, k, (int)q[5]);
                        propRec.SetValue(RecKeys.EDIT_FILE_CAM_MAC_6, i, j, k, (int)q[8]);
                        propRec.SetValue(RecKeys.EDIT_FILE_CAM_MAC_7, i, j, k, (int)q[9]);
                        propRec.SetValue(RecKeys.EDIT_FILE_CAM_MAC_8, i, j, k, (int)q[36]);
                        propRec.SetValue(RecKeys.EDIT_FILE_CAM_MAC_9, i, j, k, (int)q[37]);
                        propRec.SetValue(RecKeys.EDIT_FILE_CAM_MAC_10, i, j, k, (int)q[38]);
                        propRec.SetValue(RecKeys.EDIT_FILE_CAM_MAC_11, i, j, k, (int)q[40]);
                        propRec.SetValue(RecKeys.EDIT_FILE_CAM_MAC_12, i, j, k, (int)q[41]);
                        propRec.SetValue(RecKeys.EDIT_FILE_CAM_MAC_13, i, j, k, (int)q[44]);
                        propRec.SetValue(RecKeys.EDIT_FILE_CAM_MAC_14, i, j, k, (int)q[45]);
                    }
                }
            }

            // MTU Size
            propRec.SetValue(RecKeys.EDIT_FILE_MTU_SIZE_SETUP_SETTING, (int)Endian(*(ushort*)(pSec + 668)));
            // The setup MTU is a 16-bit word at 668-669 read through Endian. The camera setting
            // beside it at 670 is a single byte.
            propRec.SetValue(RecKeys.EDIT_FILE_MTU_SIZE_CAMERA_SETTING, (int)pSec[670]);

            // SEARCH IP
            for (i = 0; i < 32; i++)
            {
                // 32 eight-byte search entries start at 672, each with a 16-bit port at +0 and six
                // bytes at +2 to +7. They end at 927, where the NSU settings begin.
                p = pSec + 672 + 8 * i;
                propRec.SetValue(RecKeys.EDIT_FILE_SEARCH_IP_PORT, i, (int)Endian(*(ushort*)p));
                propRec.SetValue(RecKeys.EDIT_FILE_SEARCH_IP_1, i, (int)p[2]);
                propRec.SetValue(RecKeys.EDIT_FILE_SEARCH_IP_2, i, (int)p[3]);
                propRec.SetValue(RecKeys.EDIT_FILE_SEARCH_IP_3, i, (int)p[4]);
                propRec.SetValue(RecKeys.EDIT_FILE_SEARCH_IP_4, i, (int)p[5]);
                propRec.SetValue(RecKeys.EDIT_FILE_SEARCH_IP_5, i, (int)p[6]);
                propRec.SetValue(RecKeys.EDIT_FILE_SEARCH_IP_6, i, (int)p[7]);
            }

            // NSU
            propRec.SetValue(RecKeys.EDIT_FILE_NSU_SETTING_1, (int)pSec[928]);
            propRec.SetValue(RecKeys.EDIT_FILE_NSU_SETTING_2, (int)pSec[929]);
            propRec.SetValue(RecKeys.EDIT_FILE_NSU_SETTING_3, (int)pSec[930]);
            propRec.SetValue(RecKeys.EDIT_FILE_NSU_SETTING_4, (int)pSec[931]);
            propRec.SetValue(RecKeys.EDIT_FILE_NSU_SETTING_5, (int)pSec[932]);
            propRec.SetValue(RecKeys.EDIT_FILE_NSU_SETTING_6, (int)pSec[936]);
            propRec.SetValue(RecKeys.EDIT_FILE_NSU_SETTING_7, (int)pSec[937]);
            propRec.SetValue(RecKeys.EDIT_FILE_NSU_SETTING_8, (int)pSec[938]);
            // 32 NSU records of 132 bytes start at 940: enable flag and type at +0 and +1, then 32
            // four-byte items from +4, each a flag byte plus a 16-bit value two bytes later. Since
            // 32 × 132 = 4224, the table ends at 5163, just before the CMU settings at 5164.
            for (i = 0; i < 32; i++)
            {
                p = pSec + 940 + 132 * i;
                propRec.SetValue(RecKeys.EDIT_FILE_NSU_ENABLE_FLAG, i, (int)p[0]);
                propRec.SetValue(RecKeys.EDIT_FILE_NSU_TYPE, i, (int)p[1]);
                for (j = 0; j < 32; j++)
                {
                    q = p + 4 + 4 * j;
                    propRec.SetValue(RecKeys.EDIT_FILE_NSU_ITEM_FLAG, i, j, (int)q[0]);
                    propRec.SetValue(RecKeys.EDIT_FILE_NSU_ITEM_VALUE, i, j, (int)Endian(*(ushort*)(q + 2)));
                }
            }

            // CMU
            propRec.SetValue(RecKeys.EDIT_FILE_CMU_SETTING_1, (int)pSec[5164]);
            propRec.SetValue(RecKeys.EDIT_FILE_CMU_SETTING_2, (int)pSec[5165]);
            propRec.SetValue(RecKeys.EDIT_FILE_CMU_SETTING_3, (int)pSec[5166]);
            // CMU uses the same 132-byte record shape from 5168, ending at 9391.
            for (i = 0; i < 32; i++)
            {
                p = pSec + 5168 + 132 * i;
                propRec.SetValue(RecKeys.EDIT_FILE_CMU_ENABLE_FLAG, i, (int)p[0]);
                propRec.SetValue(RecKeys.EDIT_FILE_CMU_TYPE, i, (int)p[1]);
                for (j = 0; j < 32; j++)
                {
                    q = p + 4 + 4 * j;
                    propRec.SetValue(RecKeys.EDIT_FILE_CMU_ITEM_FLAG, i, j, (int)q[0]);
                    propRec.SetValue(RecKeys.EDIT_FILE_CMU_ITEM_VALUE, i, j, (int)Endian(*(ushort*)(q + 2)));
                }
            }

            // CONF
            propRec.SetValue(RecKeys.EDIT_FILE_CONF_SETTING_1, (int)pSec[9392]);
            propRec.SetValue(RecKeys.EDIT_FILE_CONF_SETTING_2, (int)pSec[9393]);
            propRec.SetValue(RecKeys.EDIT_FILE_CONF_SETTING_3, (int)pSec[9394]);
            // CONF has 128 records instead of 32, so it spans 9396-26291, before the TAKEOVER
            // settings at 26292.
            for (i = 0; i < 128; i++)
            {
                p = pSec + 9396 + 132 * i;
                propRec.SetValue(RecKeys.EDIT_FILE_CONF_ENABLE_FLAG, i, (int)p[0]);
                propRec.SetValue(RecKeys.EDIT_FILE_CONF_TYPE, i, (int)p[1]);
                for (j = 0; j < 32; j++)
                {
                    q = p + 4 + 4 * j;
                    propRec.SetValue(RecKeys.EDIT_FILE_CONF_ITEM_FLAG, i, j, (int)q[0]);
                    propRec.SetValue(RecKeys.EDIT_FILE_CONF_ITEM_VALUE, i, j, (int)Endian(*(ushort*)(q + 2)));
                }
            }

            // TAKEOVER
            propRec.SetValue(RecKeys.EDIT_FILE_TAKEOVER_SETTING_1, (int)pSec[26292]);
            propRec.SetValue(RecKeys.EDIT_FILE_TAKEOVER_SETTING_2, (int)pSec[26293]);
            propRec.SetValue(RecKeys.EDIT_FILE_TAKEOVER_SETTING_3, (int)pSec[26294]);
            // TAKEOVER's 32 records run from 26296 to 30519.
            for (i = 0; i < 32; i++)
            {
                p = pSec + 26296 + 132 * i;
                propRec.SetValue(RecKeys.EDIT_FILE_TAKEOVER_ENABLE_FLAG, i, (int)p[0]);
                propRec.SetValue(RecKeys.EDIT_FILE_TAKEOVER_TYPE, i, (int)p[1]);
                for (j = 0; j < 32; j++)
                {
                    q = p + 4 + 4 * j;
                    propRec.SetValue(RecKeys.EDIT_FILE_TAKEOVER_ITEM_FLAG, i, j, (int)q[0]);
                    propRec.SetValue(RecKeys.EDIT_FILE_TAKEOVER_ITEM_VALUE, i, j, (int)Endian(*(ushort*)(q + 2)));
                }
            }

            // SNTP、SMB
            propRec.SetValue(RecKeys.EDIT_FILE_SNTP_USE_FLAG, (int)pSec[30520]);
            propRec.SetValue(RecKeys.EDIT_FILE_TAKE_OVER_FLAG, (int)pSec[30521]);
            // The SMB port is the only 16-bit value in this tail. The flags around it are single
            // bytes at 30520, 30521, 30524 and 30525.
            propRec.SetValue(RecKeys.EDIT_FILE_SMB_PORT, (int)Endian(*(ushort*)(pSec + 30522)));
            propRec.SetValue(RecKeys.EDIT_FILE_SMB_USE_FLAG, (int)pSec[30524]);
            propRec.SetValue(RecKeys.EDIT_FILE_SMB_SETTING, (int)pSec[30525]);

            // Same success code as LoadBinNv, so both sections can be checked against 3000 in the
            // same way.
            return 3000;
        }

        /// <summary>
        /// Returns the bitwise complement rather than a reversed bit order: 5 gives -6, and 0 gives
        /// -1.
        /// </summary>
        protected int ReverseBits(int nValue)
        {
            return ~nValue;
        }

        /// <summary>
        /// Unsigned overload with the same complement: 0x0000FFFF gives 0xFFFF0000.
        /// </summary>
        protected uint ReverseBits(uint dwValue)
        {
            return ~dwValue;
        }

        /// <summary>
        /// Returns 0 here. MakeBinary writes the low 16 bits of whatever an override returns to
        /// offset 4 of the image.
        /// </summary>
        protected virtual uint GetSoftwareVersion()
        {
            return 0;
        }

        // ＳＮＶ＿ｃａｌｃ＿ｃｈｅｃｋｓｕｍ計算（補正なし）
        protected unsafe virtual ushort SETUP_SumValue(byte* dataPtr, uint uiDataSize)
        {
            // t accumulates the already-complemented 16-bit result of SETUP_getCksumBad for each
            // piece. Each result is at most 0xFFFF, so the four pieces of a 103251-byte image keep
            // t far below overflow.
            uint t = 0;
            uint checksize;
            uint total = 0;
            uint result = 0;

            // A size of 0 skips the loop and leaves t at 0. The fold then gives 0, and the
            // complement returns 0xFFFF.
            if (uiDataSize != 0)
            {
                do
                {
                    // Data is passed on in pieces of at most 32768 bytes, which keeps each inner
                    // word sum under 2^32: 16384 words of at most 0xFFFF add up to less than
                    // 0x40000000. For 103251 bytes the pieces are 32768, 32768, 32768 and 4947.
                    if (uiDataSize <= 32768u)
                    {
                        checksize = uiDataSize;
                    }
                    else
                    {
                        checksize = 32768u;
                    }

                    // Every piece starts an even distance from dataPtr, since all but the last
                    // piece are 32768 bytes. The odd-address branch in SETUP_getCksumBad therefore
                    // fires for every piece or for none, depending on dataPtr's alignment.
                    t += SETUP_getCksumBad(dataPtr + total, checksize);
                    uiDataSize -= checksize;
                    total += checksize;
                }
                while (uiDataSize != 0);
            }

            // Carries above bit 15 are folded back twice, then the result is complemented and cut
            // to 16 bits. For example, t = 0x2FFFE gives result 0x10000, then 0x10001, whose
            // complement truncates to 0xFFFE.
            result = (t >> 16) + (t & 0xffff);
            return ((ushort)(~((int)(((result) >> 16) + (result)))));
        }

        // ＳＮＶ＿ｇｅｔＣｋｓｕｍＢａｄ取得（補正なし）
        protected unsafe ushort SETUP_getCksumBad(void* data, uint nbytes)
        {
            uint sum = 0;
            uint nwords;
            uint i, j;
            uint sum1;
            uint sum2;
            uint result;
            byte* shortptr = (byte*)data;

            // When the start address is odd, the first byte is added shifted into the high half
            // and the word reads begin one byte later. Every ushort read below therefore comes
            // from an even address.
            if (((uint)data & 0x01) != 0)
            {
                sum = (uint)(*(byte*)data) << 8;
                shortptr = ((byte*)data) + 1;
                nbytes--;
            }
            sum1 = 0;
            sum2 = 0;
            i = 0;
            // Word count after the odd-start adjustment. Words are read through ushort* in the
            // machine's byte order.
            nwords = nbytes >> 1;
            // The loop adds two words per pass into separate sums while i < nwords - 1, leaving at
            // most one word. For nwords = 5 it adds words 0-3 and the check below adds word 4; for
            // nwords = 4 it adds all four and the check is skipped. With nwords of 0 or 1 the loop
            // is skipped entirely.
            if (1 < nwords)// 0 < nwords - 1
            {
                j = nwords - 1;
                do
                {
                    sum1 += ((ushort*)shortptr + i)[0];
                    sum2 += ((ushort*)shortptr + i + 1)[0];
                    i += 2;
                }
                while (i < j);
            }
            if (i < nwords)
            {
                sum += ((ushort*)shortptr + i)[0];
            }
            sum += sum2 + sum1;
            // An odd remaining byte count adds the last byte as a low-order value.
            if ((nbytes & 0x01) != 0)
            {
                sum += shortptr[nbytes - 1];
            }
            // Folds the carries back and complements, as SETUP_SumValue does. A sum of 0 yields
            // 0xFFFF.
            result = (sum >> 16) + (sum & 0xffff);
            return (ushort)(~(int)(((result) >> 16) + (result & 0xffff)));
        }

        // 初期化ファイルサイズチェック処理
        protected uint CheckSizeBinNv3(int len, ref string model)
        {
            // 65535 is returned for any length not listed below, and model is then left as the
            // caller passed it.
            uint fileVersion = 65535u;

            // Each recognised length maps to a code and a model name, and 103256 is the size
            // GeFileSizeNv returns. The code 65533 is shared by 103268 and 103304 (NV250) and
            // 103300 (NV300), so only the model string tells these lengths apart.
            if (103268 == len)
            {
                fileVersion = 65533u;
                model = "NV250";
            }
            else if (103300 == len)
            {
                fileVersion = 65533u;
                model = "NV300";
            }
            else if (103256 == len)
            {
                fileVersion = 65534u;
                model = "NV300";
            }
            else if (133832 == len)
            {
                // For the 1338xx lengths, each NV250 size is four bytes longer than an NV300 size
                // and gets a code one lower. For example, 133912 gives 65531 for NV300, while
                // 133916 gives 65530 for NV250.
                fileVersion = 65532u;
                model = "NV300";
            }
            else if (133912 == len)
            {
                fileVersion = 65531u;
                model = "NV300";
            }
            else if (133920 == len)
            {
                fileVersion = 65530u;
                model = "NV300";
            }
            else if (103304 == len)
            {
                fileVersion = 65533u;
                model = "NV250";
            }
            else if (133836 == len)
            {
                fileVersion = 65531u;
                model = "NV250";
            }
            else if (133916 == len)
            {
                fileVersion = 65530u;
                model = "NV250";
            }
            else if (133924 == len)
            {
                fileVersion = 65529u;
                model = "NV250";
            }

            return fileVersion;
        }
    }
}
