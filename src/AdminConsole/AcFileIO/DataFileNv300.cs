using System.Collections.Generic;
using System.IO;
using System.Data.OleDb;

using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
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
            return 103256;
        }

        // バイナリファイルを書き出し.
        protected unsafe override int WriteBinary(string binFileName, byte* buf, int bufLen)
        {
            int i;

            // データを反転させて書き出す
            for (i = 0; i < bufLen; i++)
            {
                buf[i] = (byte)~buf[i];
            }

            return base.WriteBinary(binFileName, buf, bufLen);
        }

        // NV300系バイナリファイル読み込み.
        protected unsafe int LoadBinNv(void* pDat, int nFileSize, RecProperties propRec)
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
            void* pPos1;
            void* pPos2;
            void* pPos3;
            void* pPos4;
            void* pPos5;
            void* pPos6;

            //チェックサム
            calc_sum = SETUP_SumValue((byte*)pDat, 103251u);    // サムサイズはファイルサイズ-2-3
            file_sum = (ushort)Endian(*(ushort*)((byte*)pDat + 103252));
            if (calc_sum != file_sum)
            {
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]", 117, calc_sum, file_sum));
                return 3023;
            }
            //（ここから）
            //ポジション情報のパック
            propRec.SetValue(PropRecNv.PosFVMode, (int)(*((byte*)pDat + 8)));
            propRec.SetValue(PropRecNv.PosF, (int)(*((byte*)pDat + 9)));
            propRec.SetValue(PropRecNv.PosV, (int)(*((byte*)pDat + 10)));
            propRec.SetValue(PropRecNv.PosPP, (int)(*((byte*)pDat + 11)));
            propRec.SetValue(PropRecNv.PosPPRev, (int)(*(ushort*)((byte*)pDat + 6)));
            propRec.SetValue(PropRecNv.PosPPMode, (int)(*((byte*)pDat + 12)));
            // （ここまで）

            //雷判定関連
            //（ここから）
            //雷判定 状態フラグ
            propRec.SetValue(PropRecNv.LightingLevel, (int)(*((byte*)pDat + 16)));
            propRec.SetValue(PropRecNv.LightingOp, (int)(*((byte*)pDat + 17)));
            propRec.SetValue(PropRecNv.LightingRevolution, (int)(*((byte*)pDat + 18)));
            propRec.SetValue(PropRecNv.LightingUsedFlag, 1 == (int)*((byte*)pDat + 19));
            //雷判定 小雨以音パターン
            propRec.SetValue(PropRecNv.LightingPatternLoLevel, (int)(*((byte*)pDat + 20)));
            // ここから、ヘッダー拡張部(固定データ)
            //雷判定 音パターン帯域
            for (byte i1 = 0; i1 < 10; i1++)
            {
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
            propRec.SetValue(PropRecNv.ECOv3, (int)(*((byte*)pDat + 346)));
            for (byte i1 = 0; i1 < 64; i1++)
            {
                propRec.SetValue(PropRecNv.LightingLoEnableFlag, i1, (int)(*(((byte*)pDat + 350) - 1 + i1 * 376)));
                propRec.SetValue(PropRecNv.LightingLoF, i1, (int)(*(((byte*)pDat + 350) + 0 + i1 * 376)));
                propRec.SetValue(PropRecNv.LightingLoV, i1, (int)(*(((byte*)pDat + 350) + 1 + i1 * 376)));
                str = GetStringUtf8(((byte*)pDat + 350) + 2 + i1 * 376, 33);
                propRec.SetValue(PropRecNv.LightingLoEnv, i1, str);
                propRec.SetValue(PropRecNv.LightingLoECOv3, i1, (int)(*(((byte*)pDat + 350) + 35 + i1 * 376)));
                propRec.SetValue(PropRecNv.LightingLoImgSize,  i1, (int)Endian(*(ushort*)((byte*)pDat + 350 + 36 + i1 * 376)));
                str = GetStringUtf8((byte*)pDat + 350 + 38 + i1 * 376, 256);
                propRec.SetValue(PropRecNv.LightingLoImgFile, i1, str);
                bArray1 = new byte[6];
                for (i = 0; i < bArray1.GetLength(0); i++)
                {
                    bArray1[i] = *((byte*)pDat + 350 + 294 + i1 * 376 + i);
                }
                propRec.SetValue(PropRecNv.LightingLoFV, i1, bArray1);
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
                propRec.SetValue(PropRecNv.IKAKIThreshold, i1, (int)(*((byte*)pDat + 24412 + i1)));
            }
            //ニュアンスIDL値制約
            for (byte i1 = 0; i1 < 3; i1++)
            {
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
            propRec.SetValue(PropRecNv.F_TemporaryMergin, (int)Endian(*((ushort*)((byte*)pDat + 24768))));
            propRec.SetValue(PropRecNv.F_FaceScale, (int)(*((byte*)pDat + 24770)));
            //ファジィ衣装制限
            for (byte i1 = 0; i1 < 32; i1++)
            {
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
            propRec.SetValue(PropRecNv.LevelPoint, (int)(*((byte*)pDat + 25036)));
            propRec.SetValue(PropRecNv.ClothPoint, (int)(*((byte*)pDat + 25037)));
            propRec.SetValue(PropRecNv.CheekPoint, (int)(*((byte*)pDat + 25038)));
            //部位座標
            for (byte i1 = 0; i1 < 32; i1++)
            {
                propRec.SetValue(PropRecNv.ParnetNo, i1, (int)(*((byte*)pDat + 25041 + i1 * 132 - 1)));
                propRec.SetValue(PropRecNv.PartLayerNo, i1, (int)(*((byte*)pDat + 25041 + i1 * 132 + 0)));
                for (j = 0; j < 32; j++)
                {
                    propRec.SetValue(PropRecNv.PartPoint, i1, j, (int)(*((byte*)pDat + 25041 + 3 + i1 * 132 + 0 + j * 4)));
                    propRec.SetValue(PropRecNv.PartId, i1, j, (int)Endian(*((ushort*)((byte*)pDat + 25041 + 3 + i1 * 132 + 2 + j * 4))));
                }
            }
            //IDL調整用のTSの座標(顔・首・身体)
            propRec.SetValue(PropRecNv.T2Point_f, (int)(*((byte*)pDat + 29264)));
            propRec.SetValue(PropRecNv.T2Point_n, (int)(*((byte*)pDat + 29265)));
            propRec.SetValue(PropRecNv.T2Point_b, (int)(*((byte*)pDat + 29266)));
            for (byte i1 = 0; i1 < 32; i1++)
            {
                propRec.SetValue(PropRecNv.Part_f_ParnetNo, i1, (int)(*((byte*)pDat + 29269 + i1 * 132 - 1)));
                propRec.SetValue(PropRecNv.Part_f_PartLayerNo, i1, (int)(*((byte*)pDat + 29269 + i1 * 132 + 0)));
                for (j = 0; j < 32; j++)
                {
                    propRec.SetValue(PropRecNv.Part_f_PartPoint, i1, j, (int)(*((byte*)pDat + 29269 + 3 + i1 * 132 + 0 + j * 4)));
                    propRec.SetValue(PropRecNv.Part_f_PartId, i1, j, (int)Endian(*((ushort*)((byte*)pDat + 29269 + 3 + i1 * 132 + 2 + j * 4))));
                }
            }
            propRec.SetValue(PropRecNv.T2Point_F_f, (int)(*((byte*)pDat + 33492)));
            propRec.SetValue(PropRecNv.T2Point_F_n, (int)(*((byte*)pDat + 33493)));
            propRec.SetValue(PropRecNv.T2Point_F_b, (int)(*((byte*)pDat + 33494)));
            for (byte i1 = 0; i1 < 128; i1++)
            {
                propRec.SetValue(PropRecNv.Specified_f_ParnetNo, i1, (int)(*((byte*)pDat + 33497 + i1 * 132 - 1)));
                propRec.SetValue(PropRecNv.Specified_f_PartLayerNo, i1, (int)(*((byte*)pDat + 33497 + i1 * 132 + 0)));
                for (j = 0; j < 32; j++)
                {
                    propRec.SetValue(PropRecNv.Specified_f_PartPoint, i1, j, (int)(*((byte*)pDat + 33497 + 3 + i1 * 132 + 0 + j * 4)));
                    propRec.SetValue(PropRecNv.Specified_f_PartId, i1, j, (int)Endian(*((ushort*)((byte*)pDat + 33497 + 3 + i1 * 132 + 2 + j * 4))));
                }
            }
            propRec.SetValue(PropRecNv.BodyL1CutTs, (int)(*((byte*)pDat + 50392)));
            propRec.SetValue(PropRecNv.FaceL2CutTs, (int)(*((byte*)pDat + 50393)));
            propRec.SetValue(PropRecNv.NeckL3CutTs, (int)(*((byte*)pDat + 50394)));
            for (byte i1 = 0; i1 < 32; i1++)
            {
                propRec.SetValue(PropRecNv.L1CutTS_ParnetNo, i1, (int)(*((byte*)pDat + 50397 + i1 * 132 - 1)));
                propRec.SetValue(PropRecNv.L1CutTS_PartLayerNo, i1, (int)(*((byte*)pDat + 50397 + i1 * 132 + 0)));
                for (j = 0; j < 32; j++)
                {
                    propRec.SetValue(PropRecNv.L1CutTS_PartPoint, i1, j, (int)(*((byte*)pDat + 50397 + 3 + i1 * 132 + 0 + j * 4)));
                    propRec.SetValue(PropRecNv.L1CutTS_PartId, i1, j, (int)Endian(*((ushort*)((byte*)pDat + 50397 + 3 + i1 * 132 + 2 + j * 4))));
                }
            }
            //インポート対象データネコ比重設定
            propRec.SetValue(PropRecNv.Slide, (int)(*((byte*)pDat + 54620)));
            propRec.SetValue(PropRecNv.PlayState, (int)(*((byte*)pDat + 54621)));
            propRec.SetValue(PropRecNv.ArrowKeyStep, (int)Endian(*((ushort*)((byte*)pDat + 54622))));
            propRec.SetValue(PropRecNv.RecPlayStart, (int)(*((byte*)pDat + 54624)));
            propRec.SetValue(PropRecNv.Dumy, (int)(*((byte*)pDat + 54625)));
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
            for (byte i1 = 0; i1 < 31; i1++)
            {
                propRec.SetValue(PropRecNv.PartVisible, i1, 1 == *((byte*)pDat + 56340 + i1));
            }
            propRec.SetValue(PropRecNv.Variant1, (int)(*((byte*)pDat + 56372)));
            propRec.SetValue(PropRecNv.Variant2, (int)(*((byte*)pDat + 56373)));
            propRec.SetValue(PropRecNv.ProgramMode, 1 == *((byte*)pDat + 56374));
            propRec.SetValue(PropRecNv.iOriginPointID, (int)Endian(*((ushort*)((byte*)pDat + 56376))));
            propRec.SetValue(PropRecNv.jOriginPointID, (int)Endian(*((ushort*)((byte*)pDat + 56378))));
            bArray1 = new byte[4];
            bArray3 = new byte[4];
            bArray2 = new byte[4];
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
            for (byte i1 = 0; i1 < 64; i1++)
            {
                bArray1[i1] = *((byte*)pDat + 56480 + i1 - 64);
                bArray2[i1] = *((byte*)pDat + 56480 + i1);
            }
            propRec.SetValue(PropRecNv.TSTablesSearchIndex, bArray1);
            propRec.SetValue(PropRecNv.TSTablesSearchProcced, bArray2);
            propRec.SetValue(PropRecNv.PartSnapValue, (int)(*((byte*)pDat + 56544)));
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
            propRec.SetValue(PropRecNv.FaceIDLScrollX, (int)Endian(*((ushort*)((byte*)pDat + 56940))));
            propRec.SetValue(PropRecNv.FaceIDLScrollY, (int)(*((byte*)pDat + 56942)));
            str = GetStringUtf8((byte*)pDat + 56948, 512);
            propRec.SetValue(PropRecNv.NekoukeFolder, str);
            str = GetStringUtf8(((byte*)pDat + 56948) + 512, 512);
            propRec.SetValue(PropRecNv.NekoukeFile, str);
            propRec.SetValue(PropRecNv.IDLFaceScrollX, (int)Endian(*((ushort*)((byte*)pDat + 57972))));
            propRec.SetValue(PropRecNv.IDLFaceScrollY, (int)(*((byte*)pDat + 57974)));
            str = GetStringUtf8((byte*)pDat + 57980, 512);
            propRec.SetValue(PropRecNv.IDLFaceFolder, str);
            str = GetStringUtf8(((byte*)pDat + 57980) + 512, 512);
            propRec.SetValue(PropRecNv.IDLFaceFile, str);
            propRec.SetValue(PropRecNv.ReferenceFaceScrollX, (int)Endian(*((ushort*)((byte*)pDat + 59004))));
            propRec.SetValue(PropRecNv.ReferenceFaceScrollY, (int)(*((byte*)pDat + 59006)));
            str = GetStringUtf8((byte*)pDat + 59012, 256);
            propRec.SetValue(PropRecNv.ReferenceFaceFileName, str);
            propRec.SetValue(PropRecNv.ReferenceFaceTemporaryMergin, (int)Endian(*((ushort*)((byte*)pDat + 59268))));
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
            for (byte i1 = 0; i1 < 4; i1++)
            {
                str = GetStringUtf8((byte*)pDat + 60240 - 256 + i1 * 260, 256);
                propRec.SetValue(PropRecNv.MultiOverwriteFaceFileName, i1, str);
                propRec.SetValue(PropRecNv.MultiOverwriteValue, i1, (int)(*((byte*)pDat + 60240 + i1 * 260)));
                propRec.SetValue(PropRecNv.MultiOverwriteReverce, i1, (int)(*((byte*)pDat + 60240 + 1 + i1 * 260)));
            }
            propRec.SetValue(PropRecNv.ParticipantIDL, (int)Endian(*((ushort*)((byte*)pDat + 61024))));
            propRec.SetValue(PropRecNv.AdjustmentValue, (int)(*((byte*)pDat + 61026)));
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
            propRec.SetValue(PropRecNv.VVSyncroEnableFlag1, (int)(*((byte*)pDat + 64984)));
            propRec.SetValue(PropRecNv.VVSyncroEnableFlag2, (int)(*((byte*)pDat + 64988)));
            propRec.SetValue(PropRecNv.VVOverWarte, (int)(*((byte*)pDat + 64989)));
            propRec.SetValue(PropRecNv.VVSyncroTotal, (int)(*((byte*)pDat + 64992)));
            propRec.SetValue(PropRecNv.VVSyncroInterval, (int)Endian(*((ushort*)((byte*)pDat + 64994))));
            str = GetStringUtf8((byte*)pDat + 64996, 256);
            propRec.SetValue(PropRecNv.VVSyncroCategory, str);
            str = GetStringUtf8((byte*)pDat + 65252, 256);
            propRec.SetValue(PropRecNv.VVSyncroMessage, str);
            propRec.SetValue(PropRecNv.TalkVisible, 1 == *((byte*)pDat + 65508));
            propRec.SetValue(PropRecNv.TalkVisibleModel, 1 == *((byte*)pDat + 65509));
            propRec.SetValue(PropRecNv.TalkAnalysis, (int)(*((byte*)pDat + 65510)));
            propRec.SetValue(PropRecNv.TalkIDLJudgement, 1 == *((byte*)pDat + 65511));
            propRec.SetValue(PropRecNv.TalkJumpAtari, 1 == *((byte*)pDat + 65512));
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
            propRec.SetValue(PropRecNv.RecOrderID, 0, str);
            str = GetStringUtf8((byte*)pDat + 66096, 33);
            propRec.SetValue(PropRecNv.RecOrderName, 0, str);
            propRec.SetValue(PropRecNv.RecOrderState, 0, 1 == *((byte*)pDat + 66132));
            propRec.SetValue(PropRecNv.RecOrderAnalyzeResult, 0, (int)(*((byte*)pDat + 66133)));
            propRec.SetValue(PropRecNv.RecOrderAnalzeParam, 0, (int)(*((byte*)pDat + 66134)));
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
            pPos4 = (byte*)pDat + 67488;
            for (byte i1 = 0; i1 < 8; i1++)
            {
                str = GetStringUtf8((byte*)pPos4 - 64, 64);
                propRec.SetValue(PropRecNv.sBGMFileName, i1, str);
                propRec.SetValue(PropRecNv.sBGMEnablePlay, i1, 1 == *((byte*)pPos4 + 0));
                propRec.SetValue(PropRecNv.sBGMVolume, i1, (int)(*((byte*)pPos4 + 1)));
                propRec.SetValue(PropRecNv.sBGMMenu, i1, (int)(*((byte*)pPos4 + 2)));
                pPos4 = ((byte*)pPos4 + 68);
            }
            propRec.SetValue(PropRecNv.TelopPlayType, (int)(*((byte*)pDat + 67968)));
            propRec.SetValue(PropRecNv.GuideCategory, (int)(*((byte*)pDat + 67969)));
            propRec.SetValue(PropRecNv.GuideType, (int)(*((byte*)pDat + 67970)));
            propRec.SetValue(PropRecNv.GuideVariable, (int)(*((byte*)pDat + 67971)));
            propRec.SetValue(PropRecNv.GuideDirect, (int)(*((byte*)pDat + 67972)));
            propRec.SetValue(PropRecNv.GuideSizeFixed, 1 == *((byte*)pDat + 67973));
            propRec.SetValue(PropRecNv.GuideVisible, 1 == *((byte*)pDat + 67974));
            propRec.SetValue(PropRecNv.TalkMenuPage, (int)((byte*)pDat)[67976]);
            propRec.SetValue(PropRecNv.SeMenuPage, (int)((byte*)pDat)[67977]);
            propRec.SetValue(PropRecNv.SeMenuKind, (int)((byte*)pDat)[67978]);
            propRec.SetValue(PropRecNv.BGMLinkPage, (int)((byte*)pDat)[67979]);
            propRec.SetValue(PropRecNv.SeLinkPage, (int)((byte*)pDat)[67980]);
            propRec.SetValue(PropRecNv.SeSetTarget, (int)((byte*)pDat)[67981]);
            propRec.SetValue(PropRecNv.SeGetType, (int)((byte*)pDat)[67982]);
            propRec.SetValue(PropRecNv.SeSetType, (int)((byte*)pDat)[67983]);
            pPos5 = (byte*)pDat + 67988;
            for (byte i1 = 0; i1 < 9; i1++)
            {
                for (byte i2 = 0; i2 < 28; i2++)
                {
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
            pPos6 = (byte*)pDat + 72018;
            for (byte i1 = 0; i1 < 20; i1++)
            {
                for (byte i2 = 0; i2 < 32; i2++)
                {
                    propRec.SetValue(PropRecNv.SeSetBanknum, i1, i2, (int)Endian(*(ushort*)((byte*)pPos6 - 2)));
                    propRec.SetValue(PropRecNv.SeSetSentence, i1, i2, (int)Endian(*(ushort*)((byte*)pPos6 + 0)));
                    propRec.SetValue(PropRecNv.SeSetVolume, i1, i2, (int)((byte*)pPos6 + 2)[0]);
                    propRec.SetValue(PropRecNv.SeSetPan, i1, i2, (int)((byte*)pPos6 + 3)[0]);
                    propRec.SetValue(PropRecNv.SeSetStart, i1, i2, (int)((byte*)pPos6 + 4)[0]);
                    propRec.SetValue(PropRecNv.SeSetLength, i1, i2, (int)((byte*)pPos6 + 5)[0]);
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
            for (byte i1 = 0; i1 < 30; i1++)
            {
                propRec.SetValue(PropRecNv.SelectedKeitaisoData, i1, (int)(*((byte*)pDat + 102737 + i1 * 4 + 0 - 1)));
                propRec.SetValue(PropRecNv.List_Indicate, i1, (int)(*((byte*)pDat + 102737 + i1 * 4 + 0)));
                propRec.SetValue(PropRecNv.Historyt, i1, (int)(*((byte*)pDat + 102737 + i1 * 4 + 2 - 1)));
            }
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
            for (byte i1 = 0; i1 < 32; i1++)
            {
                propRec.SetValue(PropRecNv.SayDateCalendar, i1, (int)Endian(*(ushort*)((byte*)pDat + 102934 - 2 + i1 * 10)));
                propRec.SetValue(PropRecNv.SayDateOhryaku, i1, (int)Endian(*(ushort*)((byte*)pDat + 102934 + i1 * 10)));
                propRec.SetValue(PropRecNv.SayDateKyuJitsuFlag, i1, (int)Endian(*(ushort*)((byte*)pDat + 102934 + 2 + i1 * 10)));
                propRec.SetValue(PropRecNv.SayDateYoubi, i1, (int)((byte*)pDat)[102934 + 4 + i1 * 10]);
                propRec.SetValue(PropRecNv.SayDateGetsunen, i1, (int)((byte*)pDat)[102934 + 5 + i1 * 10]);
                propRec.SetValue(PropRecNv.SayDateFlag, i1, (int)((byte*)pDat)[102934 + 6 + i1 * 10]);
            }
            return 3000;
        }

        protected int ReverseBits(int nValue)
        {
            return ~nValue;
        }

        protected uint ReverseBits(uint dwValue)
        {
            return ~dwValue;
        }

        protected virtual uint GetSoftwareVersion()
        {
            return 0;
        }

        // ＳＮＶ＿ｃａｌｃ＿ｃｈｅｃｋｓｕｍ計算（補正なし）
        protected unsafe virtual ushort SETUP_SumValue(byte* dataPtr, uint uiDataSize)
        {
            uint t = 0;
            uint checksize;
            uint total = 0;
            uint result = 0;

            if (uiDataSize != 0)
            {
                do
                {
                    if (uiDataSize <= 32768u)
                    {
                        checksize = uiDataSize;
                    }
                    else
                    {
                        checksize = 32768u;
                    }

                    t += SETUP_getCksumBad(dataPtr + total, checksize);
                    uiDataSize -= checksize;
                    total += checksize;
                }
                while (uiDataSize != 0);
            }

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

            if (((uint)data & 0x01) != 0)
            {
                sum = (uint)(*(byte*)data) << 8;
                shortptr = ((byte*)data) + 1;
                nbytes--;
            }
            sum1 = 0;
            sum2 = 0;
            i = 0;
            nwords = nbytes >> 1;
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
            if ((nbytes & 0x01) != 0)
            {
                sum += shortptr[nbytes - 1];
            }
            result = (sum >> 16) + (sum & 0xffff);
            return (ushort)(~(int)(((result) >> 16) + (result & 0xffff)));
        }

        // 初期化ファイルサイズチェック処理
        protected uint CheckSizeBinNv3(int len, ref string model)
        {
            uint fileSize = 65535u;

            if (103268 == len)
            {
                fileSize = 65533u;
                model = "NV250";
            }
            else if (103300 == len)
            {
                fileSize = 65533u;
                model = "NV300";
            }
            else if (103256 == len)
            {
                fileSize = 65534u;
                model = "NV300";
            }
            else if (133832 == len)
            {
                fileSize = 65532u;
                model = "NV300";
            }
            else if (133912 == len)
            {
                fileSize = 65531u;
                model = "NV300";
            }
            else if (133920 == len)
            {
                fileSize = 65530u;
                model = "NV300";
            }
            else if (103304 == len)
            {
                fileSize = 65533u;
                model = "NV250";
            }
            else if (133836 == len)
            {
                fileSize = 65531u;
                model = "NV250";
            }
            else if (133916 == len)
            {
                fileSize = 65530u;
                model = "NV250";
            }
            else if (133924 == len)
            {
                fileSize = 65529u;
                model = "NV250";
            }

            return fileSize;
        }
    }
}
