/*
 * Loads a fixed-size binary setup image into a RecProperties collection, and checks such images
 * before they are loaded. LoadBinNx first compares a 16-bit checksum stored at offset 301912 with
 * one computed by SETUP_SumValue. Only if they match does it copy single bytes, 16-bit words, byte
 * arrays and UTF-8 strings from fixed offsets into keyed, and often indexed, property slots.
 * ValidSetupFileBin and ValidSetupFileBinCsv accept or reject a buffer by its version word at
 * offset 4 and by its length, using the version and size values that GetSoftwareVersion,
 * GeFileSizeNx4, CheckVerBinAll and CheckSizeBinAll supply or compare. SetupVerBin writes the
 * version word, and a word derived from it, into a buffer being prepared for output.
 */
using System;
using Lorvolin.Bus.AdminConsole.AcDocument;
using System.IO;
using System.Windows.Forms;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// DataFile(NX4J5)
    /// </summary>
    public partial class SetupFileReader : DataFileNx400
    {
        #region "コンストラクタ"
        /// <summary>
        /// Holds no state of its own; the image layout lives entirely in the offsets used by the
        /// override methods below.
        /// </summary>
        public SetupFileReader()
        {
        }
        #endregion

        #region "バイナリ設定ファイルの読み込み(v121以降）"
        /// <summary>
        /// バイナリ設定ファイルの読み込み(v400shiftjis以降）
        /// </summary>
        /// <param name="pDat">データバッファ</param>
        /// <param name="nFileSize">データバッファサイズ</param>
        /// <param name="propRec">プロパティコレクション</param>
        /// <returns>実行結果</returns>
        protected unsafe override int LoadBinNx(
            void *pDat,
            int nFileSize,
            RecProperties propRec)
        {
            // These counters are shared by every section of the method: n indexes records, j, l
            // and k index entries nested inside a record, and m indexes the 4-byte groups and the
            // cassette records.
            int n, m, l, k, j;
            // Holds each decoded string only until the next SetValue call, so it is overwritten
            // many times during a load.
            string sz;
            byte[] bz;


            // Every read below dereferences pDat directly with no bounds check. The caller must
            // supply a buffer that covers at least up to offset 301913, the last byte of the
            // checksum word; the 301916-byte size used elsewhere in this class covers that.
            unsafe
            {
                //サム値を調べる
                ushort sum = SETUP_SumValue((byte*)pDat, SETUP_Off_psnESMOUT);
                // The stored checksum is a 16-bit word read in the machine's native byte order
                // from bytes 301912 and 301913. These are the last four bytes' start in a
                // 301916-byte image (301916 - 4 = 301912), and no setting is read from there.
                ushort sumF = *(ushort*)((byte*)pDat + 301912);

                // The checksum is compared before any SetValue call. On a mismatch, this method
                // returns without writing anything to propRec, so the collection keeps whatever it
                // held before the call.
                if (sum != sumF)
                {
                    //チェックサムエラー
                    AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]",
                        73, sum, sumF));
                    // This code differs from the 3000 returned after a complete load, so callers
                    // can tell a checksum failure from a finished read.
                    return 3023;
                }

                // Settings start at byte 8. Offset 4 holds the version word, which
                // ValidSetupFileBin and SetupVerBin use, and offset 6 is read below as a word.
                // Byte 8 is also the byte that ValidSetupFileBinCsv compares with
                // AcConst.AGENCY_CODE.
                propRec.SetValue((int)E_RECKEY_IX.nDisplayMode,                                 // 表示モード
                    (int)*((byte*)pDat + 8));

                // Single bytes are unsigned, so widening to int gives 0 to 255 with no sign
                // extension. For example, a stored 0xFF becomes 255, not -1.
                propRec.SetValue((int)E_RECKEY_IX.nMeterUint,
                    (int)*((byte*)pDat + 9));

                propRec.SetValue((int)E_RECKEY_IX.nHolidayStart,
                    (int)*((byte*)pDat + 10));

                propRec.SetValue((int)E_RECKEY_IX.nHolidayDsipMode,
                    (int)*((byte*)pDat + 11));

                // Reads a 16-bit word (0 to 65535) from bytes 6 and 7. SetupVerBin writes a value
                // derived from the version into these same two bytes.
                propRec.SetValue((int)E_RECKEY_IX.nHolidayDsipTime,
                    (int)*(ushort*)((byte*)pDat + 6));

                propRec.SetValue((int)E_RECKEY_IX.nLanguageNo,                                 // 言語
                    (int)*((byte*)pDat + 12));

                propRec.SetValue((int)E_RECKEY_IX.nDefLcd,                                 // LCD初期値
                    (int)*((byte*)pDat + 16));

                propRec.SetValue((int)E_RECKEY_IX.nDefLed,                                 // LED初期値
                    (int)*((byte*)pDat + 17));

                propRec.SetValue((int)E_RECKEY_IX.nDefColor,                                 // 色初期値
                    (int)*((byte*)pDat + 18));

                propRec.SetValue((int)E_RECKEY_IX.nMessageTopicColor,                                 // メッセージ表示色
                    (int)*((byte*)pDat + 19));

                // ピクトサインプロパティ

                propRec.SetValue((int)E_RECKEY_IX.nPictsNum,
                    (int)*((byte*)pDat + 20));

                // From offset 24 to offset 71 the fields are 16-bit words, but they are not read
                // in address order. For example, the picture X comes from 28 and the point X from
                // 32, and FigPointY comes from 40 while FigBPointY comes from 38. When editing,
                // match each key to its offset rather than to its position in this list.
                propRec.SetValue((int)E_RECKEY_IX.nPictsBit,                                 // Bit
                    (int)*(ushort*)((byte*)pDat + 24));

                propRec.SetValue((int)E_RECKEY_IX.nPictsPointX,                                 // X
                    (int)*(ushort*)((byte*)pDat + 32));

                propRec.SetValue((int)E_RECKEY_IX.nPictsPointY,                                 // Y
                    (int)*(ushort*)((byte*)pDat + 34));

                propRec.SetValue((int)E_RECKEY_IX.nPictsGazoPointX,                                 // X
                    (int)*(ushort*)((byte*)pDat + 28));

                propRec.SetValue((int)E_RECKEY_IX.nPictsGazoPointY,                                 // Y
                    (int)*(ushort*)((byte*)pDat + 30));

                propRec.SetValue((int)E_RECKEY_IX.nPictsGazoLength,                                 // 画像の長さ
                    (int)*(ushort*)((byte*)pDat + 26));

                propRec.SetValue((int)E_RECKEY_IX.nPictsFigA,                                 // 図形A
                    (int)*(ushort*)((byte*)pDat + 36));

                propRec.SetValue((int)E_RECKEY_IX.nPictsFigB,                                 // 図形B
                    (int)*(ushort*)((byte*)pDat + 44));

                propRec.SetValue((int)E_RECKEY_IX.nPictsFigPointX,                                 // X
                    (int)*(ushort*)((byte*)pDat + 46));

                propRec.SetValue((int)E_RECKEY_IX.nPictsFigPointY,                                 // Y
                    (int)*(ushort*)((byte*)pDat + 40));

                propRec.SetValue((int)E_RECKEY_IX.nPictsFigBPointX,                                 // X
                    (int)*(ushort*)((byte*)pDat + 42));

                propRec.SetValue((int)E_RECKEY_IX.nPictsFigBPointY,                                 // Y
                    (int)*(ushort*)((byte*)pDat + 38));

                propRec.SetValue((int)E_RECKEY_IX.nPictsFigLength,                                 // 図形の長さ
                    (int)*(ushort*)((byte*)pDat + 48));

                propRec.SetValue((int)E_RECKEY_IX.nPictsOffStatGazoPX,                                 // X
                    (int)*(ushort*)((byte*)pDat + 50));

                propRec.SetValue((int)E_RECKEY_IX.nPictsOffStatGazoPY,                                 // Y
                    (int)*(ushort*)((byte*)pDat + 52));

                propRec.SetValue((int)E_RECKEY_IX.nPictsOffStatGazoLen,                                 // 長さ
                    (int)*(ushort*)((byte*)pDat + 54));

                propRec.SetValue((int)E_RECKEY_IX.nPictsOffStatFigPX,                                 // X
                    (int)*(ushort*)((byte*)pDat + 56));

                propRec.SetValue((int)E_RECKEY_IX.nPictsOffStatFigPY,                                 // Y
                    (int)*(ushort*)((byte*)pDat + 58));

                propRec.SetValue((int)E_RECKEY_IX.nPictsOffStatFigBPX,                                 // X
                    (int)*(ushort*)((byte*)pDat + 60));

                propRec.SetValue((int)E_RECKEY_IX.nPictsOffStatFigBPY,                                 // Y
                    (int)*(ushort*)((byte*)pDat + 62));

                propRec.SetValue((int)E_RECKEY_IX.nPictsOffStatFigLen,                                 // 長さ
                    (int)*(ushort*)((byte*)pDat + 64));

                propRec.SetValue((int)E_RECKEY_IX.nPictsOffStatFigAPX,                                 // X
                    (int)*(ushort*)((byte*)pDat + 66));

                propRec.SetValue((int)E_RECKEY_IX.nPictsOffStatFigAPY,                                 // Y
                    (int)*(ushort*)((byte*)pDat + 68));

                propRec.SetValue((int)E_RECKEY_IX.nPictsOffStatFigALen,                                 // 長さ
                    (int)*(ushort*)((byte*)pDat + 70));

                // Two single bytes follow the word block: the offset at 72 and the mode at 73.
                propRec.SetValue((int)E_RECKEY_IX.nPictsSignOffPoint,                                 // オフセット
                    (int)*((byte*)pDat + 72));

                propRec.SetValue((int)E_RECKEY_IX.nPictsSignOffMode,
                    (int)*((byte*)pDat + 73));

                // The key bytes sit at 80, 81 and 82. Bytes 74 to 79 and 83 to 84 are not read
                // into any key.
                propRec.SetValue((int)E_RECKEY_IX.nKeyIdStaffCod,                                 // スタッフコード
                    (int)*((byte*)pDat + 80));

                propRec.SetValue((int)E_RECKEY_IX.nKeyIdContNum,                                 // コンタクトNo
                    (int)*((byte*)pDat + 81));

                propRec.SetValue((int)E_RECKEY_IX.nUseUnique,                                 // ユニーク
                    (int)*((byte*)pDat + 82));

                #region "メッセージ"

                // The message table has 192 records of 376 bytes each, starting at 85. Each record
                // holds: head color +0, color +1, kind +2, a 33-byte name at +3, option +36,
                // number word +37, a 256-byte display text at +39, 6 day bytes at +295, start word
                // +301, and two 33-byte scroll texts at +303 and +339. For n = 1 the name is at
                // 464, the display text at 500 and message 2 at 800. The last record (n = 191)
                // ends at 72273, just before the counters at 72276.
                for (n = 0; n < 192; n++)
                {
                    propRec.SetValue((int)E_RECKEY_IX.nMessageHeadColor,                                 // メッセージ種類色
                        n, (int)*((byte*)pDat + 85 + 376 * n));

                    propRec.SetValue((int)E_RECKEY_IX.nMessageColor,                                 // メッセージ色
                        n, (int)*((byte*)pDat + 86 + 376 * n));

                    propRec.SetValue((int)E_RECKEY_IX.nMessageKind,                                 // メッセージ種類
                        n, (int)*((byte*)pDat + 87 + 376 * n));

                    // The name is decoded from a 33-byte field that starts three bytes into the
                    // record.
                    sz = GetStringUtf8((byte*)pDat + 88 + 376 * n, 33);

                    propRec.SetValue((int)E_RECKEY_IX.sMessageName,
                        n, sz);

                    propRec.SetValue((int)E_RECKEY_IX.nMessageOption,
                        n, (int)*((byte*)pDat + 121 + 376 * n));

                    // The message number is a 16-bit word at 122 + 376n, which is always an even
                    // address.
                    propRec.SetValue((int)E_RECKEY_IX.nMessageNo,                                 // メッセージ番号
                        n, (int)*(ushort*)((byte*)pDat + 122 + 376 * n));

                    sz = GetStringUtf8((byte*)pDat + 124 + 376 * n, 256);

                    propRec.SetValue((int)E_RECKEY_IX.sMessageDisp,
                        n, sz);

                    // A new 6-byte array is allocated for every record, so each of the 192 records
                    // is handed a separate array instance.
                    bz = new byte[6];

                    // Copies the six bytes at 380 to 385 of the record's stride, one per entry,
                    // into the array.
                    for (j = 0; j < bz.Length; j++)
                    {
                        bz[j] = *((byte*)pDat + 380 + 376 * n + j);
                    }

                    propRec.SetValue((int)E_RECKEY_IX.nDate,                                 // 曜日
                        n, bz);

                    propRec.SetValue((int)E_RECKEY_IX.nStart,                                 // 表示開始No.
                        n, (int)*(ushort*)((byte*)pDat + 386 + 376 * n));

                    sz = GetStringUtf8((byte*)pDat + 388 + 376 * n, 33);

                    propRec.SetValue((int)E_RECKEY_IX.sMessage1,                                 // スクロールメッセージ1
                        n, sz);

                    sz = GetStringUtf8((byte*)pDat + 424 + 376 * n, 33);

                    propRec.SetValue((int)E_RECKEY_IX.sMessage2,                                 // スクロールメッセージ2
                        n, sz);

                }
                #endregion

                #region "スクロールメッセージ"

                // There are 128 one-byte counters, at 72276 to 72403, indexed by n.
                for (n = 0; n < 128; n++)
                {
                    propRec.SetValue((int)E_RECKEY_IX.nScrollSecCnt,                                 // 秒カウンター
                        n, (int)*((byte*)pDat + 72276 + n));

                }
                #endregion


                #region "建物名"
                // There are 128 records of 4 bytes. The flag is at 72404 + 4n and the message
                // number at 72405 + 4n; the "- 1" writes the first field relative to the second
                // byte. For n = 127 that gives 72912 and 72913. Bytes +2 and +3 of each record are
                // not read.
                for (n = 0; n < 128; n++)
                {
                    propRec.SetValue((int)E_RECKEY_IX.nBuildingUseFlag,                                 // 使用フラグ
                        n, (int)*((byte*)pDat + 72405 - 1 + 4 * n));

                    propRec.SetValue((int)E_RECKEY_IX.nBuildingMessNo,
                        n, (int)*((byte*)pDat + 72405 + 4 * n));
                }
                #endregion


                #region "ブロック設定"
                // There are two block records, 52 bytes apart. The block number byte is at 72916 +
                // 52n, and the 16-bit fields start at 72920 + 52n. For n = 1 the block number is
                // at 72968 and X1 at 72972.
                for (n = 0; n < 2; n++)
                {
                    // The block number lies four bytes before the first word. Bytes +1 to +3 after
                    // it are not read.
                    propRec.SetValue((int)E_RECKEY_IX.nSenBlockNo,                                 // ブロックNo
                        n, (int)*((byte*)pDat + 72920 - 4 + n * 52));

                    // The first six words are read out of address order: X1 +0, Y3 +2, Y1 +4, Y2
                    // +6, X2 +8 and X3 +10, each relative to 72920 + 52n.
                    propRec.SetValue((int)E_RECKEY_IX.nLeftBlockX1,                                 // X1
                        n, (int)*(ushort*)((byte*)pDat + 72920 + n * 52));

                    propRec.SetValue((int)E_RECKEY_IX.nLeftBlockX2,                                 // X2
                        n, (int)*(ushort*)((byte*)pDat + 72920 + 8 + n * 52));

                    propRec.SetValue((int)E_RECKEY_IX.nLeftBlockX3,                                 // X3
                        n, (int)*(ushort*)((byte*)pDat + 72920 + 10 + n * 52));

                    propRec.SetValue((int)E_RECKEY_IX.nLeftBlockY1,                                 // Y1
                        n, (int)*(ushort*)((byte*)pDat + 72920 + 4 + n * 52));

                    propRec.SetValue((int)E_RECKEY_IX.nLeftBlockY2,                                 // Y2
                        n, (int)*(ushort*)((byte*)pDat + 72920 + 6 + n * 52));

                    propRec.SetValue((int)E_RECKEY_IX.nLeftBlockY3,                                 // Y3
                        n, (int)*(ushort*)((byte*)pDat + 72920 + 2 + n * 52));

                    // The width, lengths and cursor positions are also interleaved: Len3 +16,
                    // CarNum +18, Len1 +20, Len2 +22, CarUse +14 and CarNuse +24.
                    propRec.SetValue((int)E_RECKEY_IX.nLeftBlockWidth,                                 // ブロック幅
                        n, (int)*(ushort*)((byte*)pDat + 72920 + 12 + n * 52));

                    propRec.SetValue((int)E_RECKEY_IX.nLeftBlockLen1,                                 // 番号部の長さ
                        n, (int)*(ushort*)((byte*)pDat + 72920 + 20 + n * 52));

                    propRec.SetValue((int)E_RECKEY_IX.nLeftBlockLen2,                                 // 使用時文字部の長さ
                        n, (int)*(ushort*)((byte*)pDat + 72920 + 22 + n * 52));

                    propRec.SetValue((int)E_RECKEY_IX.nLeftBlockLen3,                                 // 未使用時文字部の長さ
                        n, (int)*(ushort*)((byte*)pDat + 72920 + 16 + n * 52));

                    propRec.SetValue((int)E_RECKEY_IX.nLeftBlockCarNum,                                 // カーソル番号部位置
                        n, (int)*(ushort*)((byte*)pDat + 72920 + 18 + n * 52));

                    propRec.SetValue((int)E_RECKEY_IX.nLeftBlockCarUse,                                 // カーソル使用部位置
                        n, (int)*(ushort*)((byte*)pDat + 72920 + 14 + n * 52));

                    propRec.SetValue((int)E_RECKEY_IX.nLeftBlockCarNuse,                                 // カーソル未使用部位置
                        n, (int)*(ushort*)((byte*)pDat + 72920 + 24 + n * 52));

                    // From +26 up to +46 the position words are read in ascending address order,
                    // two bytes apart.
                    propRec.SetValue((int)E_RECKEY_IX.nLeftNumPosX1,                                 // 番号部位置X
                        n, (int)*(ushort*)((byte*)pDat + 72920 + 26 + n * 52));

                    propRec.SetValue((int)E_RECKEY_IX.nLeftNumPosX2,                                 // 使用時文字部位置X
                        n, (int)*(ushort*)((byte*)pDat + 72920 + 28 + n * 52));

                    propRec.SetValue((int)E_RECKEY_IX.nLeftNumPosX3,                                 // 未使用時文字部位置X
                        n, (int)*(ushort*)((byte*)pDat + 72920 + 30 + n * 52));

                    propRec.SetValue((int)E_RECKEY_IX.nLeftNumPosY1,                                 // 番号部位置Y
                        n, (int)*(ushort*)((byte*)pDat + 72920 + 32 + n * 52));

                    propRec.SetValue((int)E_RECKEY_IX.nLeftNumPosY2,                                 // 使用時文字部位置Y
                        n, (int)*(ushort*)((byte*)pDat + 72920 + 34 + n * 52));

                    propRec.SetValue((int)E_RECKEY_IX.nLeftNumPosY3,                                 // 未使用時文字部位置Y
                        n, (int)*(ushort*)((byte*)pDat + 72920 + 36 + n * 52));

                    propRec.SetValue((int)E_RECKEY_IX.nLeftNumPos2X1,                                 // 番号部位置X
                        n, (int)*(ushort*)((byte*)pDat + 72920 + 38 + n * 52));

                    propRec.SetValue((int)E_RECKEY_IX.nLeftNumPos2X2,                                 // 使用時文字部位置X
                        n, (int)*(ushort*)((byte*)pDat + 72920 + 40 + n * 52));

                    propRec.SetValue((int)E_RECKEY_IX.nLeftNumPos2X3,                                 // 未使用時文字部位置X
                        n, (int)*(ushort*)((byte*)pDat + 72920 + 42 + n * 52));

                    propRec.SetValue((int)E_RECKEY_IX.nLeftNumPos2Y1,                                 // 番号部位置Y
                        n, (int)*(ushort*)((byte*)pDat + 72920 + 44 + n * 52));

                    propRec.SetValue((int)E_RECKEY_IX.nLeftNumPos2Y2,                                 // 使用時文字部位置Y
                        n, (int)*(ushort*)((byte*)pDat + 72920 + 46 + n * 52));
                }
                #endregion

                #region "シリーズセット"

                // There are 128 series records of 8 bytes from 73020: offset count +0, scroll
                // count +1, event word +2, master/sub +4 and change method +5. For n = 127 the
                // record runs from 74036 to 74041. Bytes +6 and +7 are not read.
                for (n = 0; n < 128; n++)
                {
                    propRec.SetValue((int)E_RECKEY_IX.nOffsetCount,             // 開始スクロールカウンタ値
                        n, (int)*((byte*)pDat + 73021 - 1 + n * 8));

                    propRec.SetValue((int)E_RECKEY_IX.nScrollCount,             // スクロールカウンタ値
                        n, (int)*((byte*)pDat + 73021 + (n * 8)));

                    // The event data word starts at 73022 + 8n, so it always sits on an even
                    // address.
                    propRec.SetValue((int)E_RECKEY_IX.nEventData,
                        n, (int)*(ushort*)((byte*)pDat + 73021 + 1 + (n * 8)));

                    propRec.SetValue((int)E_RECKEY_IX.nMasterNumSeriesSet,             // マスターとサブ
                        n, (int)*((byte*)pDat + 73021 + 3 + (n * 8)));

                    propRec.SetValue((int)E_RECKEY_IX.nChangeSeriesSet,             // 切り換え方法
                        n, (int)*((byte*)pDat + 73021 + 4 + (n * 8)));

                }
                #endregion


                //シリーズ名
                propRec.SetValue((int)E_RECKEY_IX.sSeriesName,
                    GetStringUtf8((byte*)pDat + 74044, 33));

                #region "動作設定"
                // Seven single-byte parking positions, at 74080 to 74086.
                for (n = 0; n < 7; n++)
                {
                    propRec.SetValue((int)E_RECKEY_IX.nParkingPos,                                 // 自走駐車位置
                        n, (int)*((byte*)pDat + 74080 + n));
                }

                // There are six records of 16 bytes from 74088. The bytes read sit at +0, +1, +2,
                // +3, +4, +8, +9, +12 and +13. For n = 5 the record starts at 74168.
                for (n = 0; n < 6; n++)
                {
                    propRec.SetValue((int)E_RECKEY_IX.nKaimonEnaSwitch,                                 // 開門時間延長自走装置入換スイッチ
                        n, (int)*((byte*)pDat + 74089 - 1 + 16 * n));

                    propRec.SetValue((int)E_RECKEY_IX.nKaimonTime,                                 // 開門時間延長時間
                        n, (int)*((byte*)pDat + 74089 + 16 * n));

                    propRec.SetValue((int)E_RECKEY_IX.nKaimonEnaSigTime,                                 // 開門時間延長自走装置入換信号時間
                        n, (int)*((byte*)pDat + 74089 + 1 + 16 * n));

                    propRec.SetValue((int)E_RECKEY_IX.nMoveEnaCondTime,                                 // 移動可能条件時間
                        n, (int)*((byte*)pDat + 74089 + 2 + 16 * n));

                    propRec.SetValue((int)E_RECKEY_IX.nMoveEnaSw,                                 // 移動可能時間延長自走装置入換スイッチ
                        n, (int)*((byte*)pDat + 74089 + 3 + 16 * n));

                    propRec.SetValue((int)E_RECKEY_IX.nMoveEnaForceSw,                                 // 移動可能時間延長強制入換スイッチ
                        n, (int)*((byte*)pDat + 74089 + 7 + 16 * n));

                    propRec.SetValue((int)E_RECKEY_IX.nMoveEnaForceTime,                                 // 移動可能時間延長強制時間
                        n, (int)*((byte*)pDat + 74089 + 8 + 16 * n));

                    propRec.SetValue((int)E_RECKEY_IX.nMoveEnaTime,                                 // 移動可能時間延長日増分
                        n, (int)*((byte*)pDat + 74089 + 11 + 16 * n));

                    propRec.SetValue((int)E_RECKEY_IX.nMoveEnaTimeDayPt,                                 // 移動可能時間延長日増分告知位置
                        n, (int)*((byte*)pDat + 74089 + 12 + 16 * n));
                }
                #endregion

                #region "動作設定2"
                // There are 16 records of 204 bytes based at 74184: seven switch bytes at +0 to
                // +6, force count +8, second count +9, then twelve 16-byte sub-records from +12.
                for (n = 0; n < 16; n++)
                {
                    // The seven switch bytes use a second index j, so SetValue receives both the
                    // record number and the position inside it.
                    for (j = 0; j < 7; j++)
                    {
                        propRec.SetValue((int)E_RECKEY_IX.nEnaForceSw,
                            n, j, (int)*((byte*)pDat + 74192 - 8 + 204 * n + j));
                    }

                    propRec.SetValue((int)E_RECKEY_IX.nForceCnt,
                        n, (int)*((byte*)pDat + 74192 + 204 * n));

                    propRec.SetValue((int)E_RECKEY_IX.nSecCnt,
                        n, (int)*((byte*)pDat + 74192 + 1 + 204 * n));

                    // The sub-record index is 6 * l + k, which runs 0 to 11 as l goes 0 to 1 and k
                    // goes 0 to 5. Inside each sub-record the bytes read are +0, +1, +2, +3, +4,
                    // +8, +9, +12 and +13. For n = 1, l = 1, k = 2 the index is 8, so the
                    // sub-record starts at 74184 + 204 + 12 + 128 = 74528.
                    for (l = 0; l < 2; l++)
                    {
                        for (k = 0; k < 6; k++)
                        {
                            // "+ 5 - 1" puts this first field at sub-record +0, that is, 12 bytes
                            // past the 204-byte record base. The following fields add 1, 2, 3, 7,
                            // 8, 11 and 12 to the same base.
                            propRec.SetValue((int)E_RECKEY_IX.nPriNoKaimonSw,
                                n, l, k, (int)*((byte*)pDat + 74192 + 204 * n + 5 - 1 + 16 * (6 * l + k)));

                            propRec.SetValue((int)E_RECKEY_IX.nPriNoEnaTimeSw,
                                n, l, k, (int)*((byte*)pDat + 74192 + 204 * n + 5 + 16 * (6 * l + k)));

                            propRec.SetValue((int)E_RECKEY_IX.nPriNoEnaStartTime,
                                n, l, k, (int)*((byte*)pDat + 74192 + 204 * n + 5 + 1 + 16 * (6 * l + k)));

                            propRec.SetValue((int)E_RECKEY_IX.nPriNoKeepTime,
                                n, l, k, (int)*((byte*)pDat + 74192 + 204 * n + 5 + 2 + 16 * (6 * l + k)));

                            propRec.SetValue((int)E_RECKEY_IX.nPriNoBrakeTime,
                                n, l, k, (int)*((byte*)pDat + 74192 + 204 * n + 5 + 3 + 16 * (6 * l + k)));

                            propRec.SetValue((int)E_RECKEY_IX.nPriNoForceSw,
                                n, l, k, (int)*((byte*)pDat + 74192 + 204 * n + 5 + 7 + 16 * (6 * l + k)));

                            propRec.SetValue((int)E_RECKEY_IX.nForceNaStart,
                                n, l, k, (int)*((byte*)pDat + 74192 + 204 * n + 5 + 8 + 16 * (6 * l + k)));

                            propRec.SetValue((int)E_RECKEY_IX.nForceNoKeepTime,
                                n, l, k, (int)*((byte*)pDat + 74192 + 204 * n + 5 + 11 + 16 * (6 * l + k)));

                            propRec.SetValue((int)E_RECKEY_IX.nForceNoBrakeTime,
                                n, l, k, (int)*((byte*)pDat + 74192 + 204 * n + 5 + 12 + 16 * (6 * l + k)));
                        }
                    }
                }
                #endregion


                //詳細設定番号
                propRec.SetValue((int)E_RECKEY_IX.nDetailSetNum,                                 // 詳細設定番号
                    (int)*(ushort*)((byte*)pDat + 77448));

                // This single byte follows the 16-bit detail set number that occupies 77448 and
                // 77449. The next byte, 77451, holds the late-priority flag.
                propRec.SetValue((int)E_RECKEY_IX.nDetailSetNumLeftBl,                                 // ブロック設定番号
                    (int)*((byte*)pDat + 77450));

                
                // 後着優先
                propRec.SetValue((int)E_RECKEY_IX.nLateOriorityFlag,
                    (int)*((byte*)pDat + 77451));

                #region "全サインセット"

                // There are 128 records of 12 bytes from 77452: a kind word at +0, counter +2,
                // mode bits +3, four figure bytes at +4 to +7, and X and Y words at +8 and +10.
                // For n = 127 the record ends at 78987, just before the schedule bytes at 78988.
                for (n = 0; n < 128; n++)
                {
                    propRec.SetValue((int)E_RECKEY_IX.nAllSigSKind, n,
                       (int)*(ushort*)((byte*)pDat + 77454 - 2 + 12 * n));

                    propRec.SetValue((int)E_RECKEY_IX.nAllSigCntr, n,
                        (int)*((byte*)pDat + 77454 + 12 * n));

                    propRec.SetValue((int)E_RECKEY_IX.nAllSigModeBits, n,
                        (int)*((byte*)pDat + 77454 + 1 + 12 * n));

                    propRec.SetValue((int)E_RECKEY_IX.nAllSigFig1, n,
                        (int)*((byte*)pDat + 77454 + 2 + 12 * n));

                    propRec.SetValue((int)E_RECKEY_IX.nAllSigFig2, n,
                        (int)*((byte*)pDat + 77454 + 3 + 12 * n));

                    propRec.SetValue((int)E_RECKEY_IX.nAllSigFig3, n,
                        (int)*((byte*)pDat + 77454 + 4 + 12 * n));

                    propRec.SetValue((int)E_RECKEY_IX.nAllSigFig4, n,
                        (int)*((byte*)pDat + 77454 + 5 + 12 * n));

                    propRec.SetValue((int)E_RECKEY_IX.nAllSigX, n,
                        (int)*(ushort*)((byte*)pDat + 77454 + 6 + 12 * n));

                    propRec.SetValue((int)E_RECKEY_IX.nAllSigY, n,
                        (int)*(ushort*)((byte*)pDat + 77454 + 8 + 12 * n));
                }

                #endregion

                #region "運転設定"

                // There are 128 one-byte entries, at 78988 to 79115.
                for (n = 0; n < 128; n++)
                {
                    propRec.SetValue((int)E_RECKEY_IX.nSchedNameChange, n,//スケジュール名称未使用文字
                        (int)*((byte*)pDat + 78988 + n));
                }
                #endregion

                // 割り込み
                propRec.SetValue((int)E_RECKEY_IX.nIntercallMode,                               // 割込み
                    (int)*((byte*)pDat + 79116));

                //「１」出始め回数
                propRec.SetValue((int)E_RECKEY_IX.nFirstTimes1,
                    (int)*((byte*)pDat + 79117));

                //「１」下降速度段変更
                propRec.SetValue((int)E_RECKEY_IX.nLdSpdgrd1,
                    (int)*((byte*)pDat + 79118));

                //「１」出庫ドア切替判定
                propRec.SetValue((int)E_RECKEY_IX.nLvCnvDecs1,
                    (int)*((byte*)pDat + 79119));

                //「１」ドアブロック出始め回数
                propRec.SetValue((int)E_RECKEY_IX.nFirstTimesBlk1,
                    (int)*((byte*)pDat + 79120));

                //未調整検出時間
                propRec.SetValue((int)E_RECKEY_IX.nChkNotAdjust,
                    (int)*((byte*)pDat + 79121));

                // Four single bytes, at 79124 to 79127. The two bytes before them, 79122 and
                // 79123, are not read.
                for (n = 0; n < 4; n++)
                {
                    propRec.SetValue((int)E_RECKEY_IX.nSignIdNotifyComplete, n,
                        (int)*((byte*)pDat + 79124 + n));
                }

                // 二方向２段運転
                propRec.SetValue((int)E_RECKEY_IX.nTwoWay2mode,
                    (int)*((byte*)pDat + 79128));

                // ２段目階床
                propRec.SetValue((int)E_RECKEY_IX.nTwoWay2f,
                    (int)*((byte*)pDat + 79129));

                #region "パレット配置定義"

                // There are 128 rows of 516 bytes each (4 header bytes plus 128 four-byte
                // entries), starting at 79132. The row count is at +0 and the type at +1. Entry j
                // has its door byte at +4 + 4j and its entrance word at +6 + 4j. For n = 0, j = 1
                // these are 79140 and 79142. The last entrance word, for n = 127 and j = 127, ends
                // at 145179, just before 145180.
                for (n = 0; n < 128; n++)
                {
                    propRec.SetValue((int)E_RECKEY_IX.nRowsNum,       //段数
                        n, (int)*((byte*)pDat + 79133 - 1 + (128 * 4 + 4) * n));

                    propRec.SetValue((int)E_RECKEY_IX.nRowsType,       //配置タイプ
                        n, (int)*((byte*)pDat + 79133 + (128 * 4 + 4) * n));

                    // The inner index j passes a second dimension to SetValue for each of the 128
                    // entries in the row.
                    for (j = 0; j < 128; j++)
                    {
                        propRec.SetValue((int)E_RECKEY_IX.nParkingDoor,       //パレットテーブルドア
                             n, j, (int)*((byte*)pDat + 79133 + 3 + (128 * 4 + 4) * n + 4 * j));

                        propRec.SetValue((int)E_RECKEY_IX.nEntrance,       //入口
                             n, j, (int)*(ushort*)((byte*)pDat + 79133 + 3 + 2 + (128 * 4 + 4) * n + 4 * j));
                    }

                }

                #endregion

                // BP台車数
                propRec.SetValue((int)E_RECKEY_IX.nCarCntOfCar,
                    (int)*((byte*)pDat + 145180));

                // This single byte follows the car count byte at 145180.
                propRec.SetValue((int)E_RECKEY_IX.nBpNoAssignMent,
                        (int)*((byte*)pDat + 145181));

                #region "使用パレット"

                // Uses the same 516-byte row geometry as the layout table above, based at 145184.
                // The last entry, for n = 127 and j = 127, ends at 211231.
                for (n = 0; n < 128; n++)
                {
                    propRec.SetValue((int)E_RECKEY_IX.nUseSw, n,
                        (int)*((byte*)pDat + 145185 - 1 + (128 * 4 + 4) * n));

                    propRec.SetValue((int)E_RECKEY_IX.nStStatSw, n,
                        (int)*((byte*)pDat + 145185 + (128 * 4 + 4) * n));

                    for (j = 0; j < 128; j++)
                    {
                        // The car index byte is at entry +0 and the column word at entry +2 of
                        // each four-byte entry, with entry j at row +4 + 4j.
                        propRec.SetValue((int)E_RECKEY_IX.nCarIndex, n, j,
                            (int)*((byte*)pDat + 145185 + 3 + (128 * 4 + 4) * n + 4 * j));

                        propRec.SetValue((int)E_RECKEY_IX.nColNo, n, j,
                            (int)*(ushort*)((byte*)pDat + 145185 + 3 + 2 + (128 * 4 + 4) * n + 4 * j));
                    }
                }

                #endregion

                // BP台車数
                propRec.SetValue((int)E_RECKEY_IX.nCarCntOfCar2,
                    (int)*((byte*)pDat + 211232));

                propRec.SetValue((int)E_RECKEY_IX.nBpNoAssignMent2,
                        (int)*((byte*)pDat + 211233));

                #region "使用パレット"

                // This is a second copy of the same geometry, based at 211236. It ends at 277283,
                // just before the third car count at 277284.
                for (n = 0; n < 128; n++)
                {
                    propRec.SetValue((int)E_RECKEY_IX.nUseSw2, n,
                        (int)*((byte*)pDat + 211237 - 1 + (128 * 4 + 4) * n));

                    propRec.SetValue((int)E_RECKEY_IX.nStStatSw2, n,
                        (int)*((byte*)pDat + 211237 + (128 * 4 + 4) * n));

                    for (j = 0; j < 128; j++)
                    {
                        propRec.SetValue((int)E_RECKEY_IX.nCarIndex2, n, j,
                            (int)*((byte*)pDat + 211237 + 3 + (128 * 4 + 4) * n + 4 * j));

                        propRec.SetValue((int)E_RECKEY_IX.nColNo2, n, j,
                            (int)*(ushort*)((byte*)pDat + 211237 + 3 + 2 + (128 * 4 + 4) * n + 4 * j));
                    }
                }

                #endregion

                // BP台車数
                propRec.SetValue((int)E_RECKEY_IX.nCarCntOfCar3,
                    (int)*((byte*)pDat + 277284));

                propRec.SetValue((int)E_RECKEY_IX.nBpNoAssignMent3,
                        (int)*((byte*)pDat + 277285));

                // Only the third set has this extra byte, right after its count and assignment
                // bytes.
                propRec.SetValue((int)E_RECKEY_IX.nBp3rdProc,
                        (int)*((byte*)pDat + 277286));

                #region "リフタ"

                // There are four lifter entries at 4-byte steps from 277288, with level +0, switch
                // +1 and switch 2 +2. Switches 3 and 4 lie 16 and 17 bytes past the level byte.
                // For n = 0 they are at 277304 and 277305, and for n = 3 at 277316 and 277317.
                for (n = 0; n < 4; n++)
                {
                    propRec.SetValue((int)E_RECKEY_IX.nHoistLevelNum, n,
                     (int)*((byte*)pDat + 277289 - 1 + 4 * n));

                    propRec.SetValue((int)E_RECKEY_IX.nHoistSw, n,
                        (int)*((byte*)pDat + 277289 + 4 * n));

                    propRec.SetValue((int)E_RECKEY_IX.nHoistSw2, n,
                        (int)*((byte*)pDat + 277289 + 1 + 4 * n));

                    propRec.SetValue((int)E_RECKEY_IX.nHoistSw3, n,
                        (int)*((byte*)pDat + 277289 + 15 + 4 * n));

                    propRec.SetValue((int)E_RECKEY_IX.nHoistSw4, n,
                        (int)*((byte*)pDat + 277289 + 16 + 4 * n));
                }

                #endregion

                // Two error-switch bytes at 277320 and 277321 are followed by the time word at
                // 277322.
                propRec.SetValue((int)E_RECKEY_IX.nParErrSw,
                    (int)*((byte*)pDat + 277320));
                propRec.SetValue((int)E_RECKEY_IX.nParErrSw2,
                    (int)*((byte*)pDat + 277321));
                propRec.SetValue((int)E_RECKEY_IX.nParErrTime,
                    (int)*(ushort*)((byte*)pDat + 277322));

                #region "パレットオプションスイッチ"

                // There are two 128-byte tables: option select at 277324 to 277451 and output
                // select at 277452 to 277579.
                for (n = 0; n < 128; n++)
                {
                    propRec.SetValue((int)E_RECKEY_IX.nOptSelect, n,
                        (int)*((byte*)pDat + 277452 - 128 + n));

                    propRec.SetValue((int)E_RECKEY_IX.nOutputSelect, n,
                        (int)*((byte*)pDat + 277452 + n));
                }

                #endregion

                // 頭出し残り
                propRec.SetValue((int)E_RECKEY_IX.z_Hold1_277580,
                    (int)*((byte*)pDat + 277580));
                // Each of the four hold bytes, 277580 to 277583, is stored under its own key as an
                // int.
                propRec.SetValue((int)E_RECKEY_IX.z_Hold2_277581,
                    (int)*((byte*)pDat + 277581));
                propRec.SetValue((int)E_RECKEY_IX.z_Hold3_277582,
                    (int)*((byte*)pDat + 277582));
                propRec.SetValue((int)E_RECKEY_IX.z_Hold4_277583,
                    (int)*((byte*)pDat + 277583));

                #region "駐車位置ごとのパレット外使用優先順位"
                // There are 30 records of 4 bytes from 277584, with three bytes read per record at
                // +0, +1 and +2. For n = 29 these are 277700 to 277702.
                for (n = 0; n < 30; n++) 
                {
                    propRec.SetValue((int)E_RECKEY_IX.nAddInOutOutUse1, n,
                        (int)*((byte*)pDat + 277585 - 1 + 4 * n));

                    propRec.SetValue((int)E_RECKEY_IX.nAddInOutOutUse2, n,
                        (int)*((byte*)pDat + 277585 + 4 * n));

                    propRec.SetValue((int)E_RECKEY_IX.nAddInOutOutUse3, n,
                        (int)*((byte*)pDat + 277585 + 1 + 4 * n));
                }
                #endregion


                // 頭出し残り
                propRec.SetValue((int)E_RECKEY_IX.x_Hold2_277704,
                    (int)*((byte*)pDat + 277704));

                // The filter switch byte at 277705 is followed, after two skipped bytes, by the
                // title table.
                propRec.SetValue((int)E_RECKEY_IX.nKindFltSw,
                    (int)*((byte*)pDat + 277705));

                // There are 128 title slots of 52 bytes from 277708. Only the first 49 bytes of
                // each slot are decoded. For n = 127 the slot starts at 284312.
                for (n = 0; n < 128; n++)
                {
                    propRec.SetValue((int)E_RECKEY_IX.sKindFltTitle, n,
                        GetStringUtf8((byte*)pDat + 277708 + 52 * n, 49));
                }


                #region "２号機補完"

                propRec.SetValue((int)E_RECKEY_IX.nCar2ndSupAction,
                       (int)*((byte*)pDat + 284364));// 補完動作

                propRec.SetValue((int)E_RECKEY_IX.nCar2ndSupType,
                    (int)*((byte*)pDat + 284365));// 補完台車種別

                propRec.SetValue((int)E_RECKEY_IX.nCar2ndSupCondition,
                    (int)*((byte*)pDat + 284366));// 補完条件

                // There are 128 one-byte floor counts, at 284368 to 284495.
                for (n = 0; n < 128; n++)
                {
                    propRec.SetValue((int)E_RECKEY_IX.nCar2ndSupFlrCnt,
                        n, (int)*((byte*)pDat + 284368 + n));
                }

                propRec.SetValue((int)E_RECKEY_IX.nCar2ndSupTimeOnEnt,
                    (int)*((byte*)pDat + 284496));// 入庫時

                propRec.SetValue((int)E_RECKEY_IX.nCar2ndSupTimeOnLifo,
                    (int)*((byte*)pDat + 284497));// 出庫時（後入れ先出し）

                propRec.SetValue((int)E_RECKEY_IX.nCar2ndSupTimeOnFifo,
                    (int)*((byte*)pDat + 284498));// 出庫時（先入れ後出し）

                propRec.SetValue((int)E_RECKEY_IX.nCar2ndSupTimeOnRel,
                    (int)*((byte*)pDat + 284499));// 補完解除

                // There are 40 parking switch bytes, at 284504 to 284543.
                for (n = 0; n < 40; n++)
                {
                    propRec.SetValue((int)E_RECKEY_IX.nCar2ndSupParking,
                        n, (int)*((byte*)pDat + 284504 + n));// 駐車位置スイッチ
                }

                #endregion

                propRec.SetValue((int)E_RECKEY_IX.nMachno2ImageDetail,
                    (int)*((byte*)pDat + 284544));// 2号機画面詳細表示スイッチ

                // The flag becomes true only when the byte equals exactly 1, so a stored 2 or 255
                // loads as false. The same rule applies to every "1 ==" read below.
                propRec.SetValue((int)E_RECKEY_IX.bEntMode2Sw,
                    1 == *((byte*)pDat + 284545));// 2号機入出庫モード仮決め使用有無

                propRec.SetValue((int)E_RECKEY_IX.nMonLIFOParkable,
                    (int)*((byte*)pDat + 284548));//モニタLIFO駐車可能確認許可

                propRec.SetValue((int)E_RECKEY_IX.nSanoUmeParkabel,
                    (int)*((byte*)pDat + 284549));//埋め無し駐車不可設定

                propRec.SetValue((int)E_RECKEY_IX.nUmeParkingSp,
                    (int)*((byte*)pDat + 284550));//埋め無し時に駐車可能な段

                // There are 128 one-byte times, at 284552 to 284679.
                for (n = 0; n < 128; n++)
                {
                    propRec.SetValue((int)E_RECKEY_IX.nARaEntPrgTime,
                        n, (int)*((byte*)pDat + 284552 + n));
                }

                #region "入出庫ＦＩＦＯ関連"

                propRec.SetValue((int)E_RECKEY_IX.nS1stTimeEntOff,         // 初回入庫中か否か
                    (int)*((byte*)pDat + 284680));

                propRec.SetValue((int)E_RECKEY_IX.nS2ndTimeEntOff,         // ２回目入庫中か否か
                    (int)*((byte*)pDat + 284681));

                // There are 128 one-byte table entries, at 284684 to 284811.
                for (n = 0; n < 128; n++)
                {
                    propRec.SetValue((int)E_RECKEY_IX.nFifoRecTbl,
                        n, (int)*((byte*)pDat + 284684 + n));
                }

                #endregion

                #region "各リフタ高速自走参加パレット"
                // There are eight 52-byte slots from 284812, each decoded from its first 49 bytes.
                // The last one starts at 285176.
                for (n = 0; n < 8; n++)
                {
                    propRec.SetValue((int)E_RECKEY_IX.sQckCarryPalNo,
                        n, GetStringUtf8((byte*)pDat + 284812 + 52 * n, 49));
                }
                #endregion

                propRec.SetValue((int)E_RECKEY_IX.nModifyFlrEna,
                    (int)*((byte*)pDat + 285228));// 階床数自動修正の有無

                propRec.SetValue((int)E_RECKEY_IX.nModifyAffectFlr,
                    (int)*((byte*)pDat + 285229));// 階床数自動修正の影響階床数

                propRec.SetValue((int)E_RECKEY_IX.nModFlrMaxFlr,
                    (int)*((byte*)pDat + 285230));// 修正後最大階床

                propRec.SetValue((int)E_RECKEY_IX.nReadAt3Floor,
                    (int)*((byte*)pDat + 285236));// 3階床目コード読み

                // The code read and its on/off flag are separate bytes, 285236 and 285237. The
                // flag is read as a bool.
                propRec.SetValue((int)E_RECKEY_IX.bReadAt3Floor,
                    1 == *((byte*)pDat + 285237));// 3階床目コード読み有無

                propRec.SetValue((int)E_RECKEY_IX.nComLtSw,
                    (int)*((byte*)pDat + 285238));// 3階床目コード有効時接続LT数量

                propRec.SetValue((int)E_RECKEY_IX.nComLt3SwBase,
                    (int)*((byte*)pDat + 285239));//3コンLT階床数拡張有効基準LT数量

                // Two 16-bit words follow at 285240 and 285242.
                propRec.SetValue((int)E_RECKEY_IX.nFloorOffset,
                    (int)*(ushort*)((byte*)pDat + 285240));// 3階床目コード差分オフセット値

                propRec.SetValue((int)E_RECKEY_IX.nMachNo2FlorDataUse,
                    (int)*(ushort*)((byte*)pDat + 285242));

                // The three 4-byte arrays are allocated once, before the loop. Each pass refills
                // them in place.
                byte[] bia = new byte[4];
                byte[] bib = new byte[4];
                byte[] bic = new byte[4];
                // There are three records of 16 bytes from 285248: CurFnc bytes +0 to +3, ExtAct
                // +4 to +7, NxtDoor +8 to +11, up/down flag +12 and status +13. For n = 2 this
                // covers 285280 to 285293.
                for (n = 0; n < 3; n++)
                {
                    for (m = 0; m < 4; m++)
                    {
                        bia[m] = *((byte*)pDat + 285260 - 12 + 16 * n + m);
                        bib[m] = *((byte*)pDat + 285260 - 8 + 16 * n + m);
                        bic[m] = *((byte*)pDat + 285260 - 4 + 16 * n + m);
                    }
                    
                    // The same array instances bia, bib and bic are passed to SetValue for n = 0,
                    // 1 and 2, refilled with that record's bytes before each call.
                    propRec.SetValue((int)E_RECKEY_IX.nCurFnc,
                            n, bia);

                    propRec.SetValue((int)E_RECKEY_IX.nExtAct,
                            n, bib);

                    propRec.SetValue((int)E_RECKEY_IX.nNxtDoor,
                            n, bic);

                    propRec.SetValue((int)E_RECKEY_IX.bUseCntUpDown,
                        n, 1 == *((byte*)pDat + 285260 + 16 * n));

                    propRec.SetValue((int)E_RECKEY_IX.nCessOperStatus,
                            n, (int)*((byte*)pDat + 285260 + 1 + 16 * n));
                }

                // Three consecutive bytes follow at 285296 to 285298. The middle one is read as a
                // bool.
                propRec.SetValue((int)E_RECKEY_IX.nAallRunEnaEna,
                    (int)*((byte*)pDat + 285296));   //全部用段指示自走完了設定有無
                propRec.SetValue((int)E_RECKEY_IX.bAllRunDataControl,
                    1 == *((byte*)pDat + 285297));//段指示自走時使用できないパレットデータの制御

                propRec.SetValue((int)E_RECKEY_IX.nAllRunDataReadingCal,
                    (int)*((byte*)pDat + 285298));//段指示自走時使用できないパレットデータ演算条件

                // Two 64-byte blocks are copied: the used-table bytes from 285300 to 285363 and
                // the mode bits from 285364 to 285427.
                byte[] bya = new byte[64];
                byte[] byb = new byte[64];
                for (j = 0; j < 64; j++)
                {
                    bya[j] = *((byte*)pDat + 285364 - 64 + j);
                    byb[j] = *((byte*)pDat + 285364 + j);
                }
                propRec.SetValue((int)E_RECKEY_IX.nUsedBpTable,//段指示自走時使用できないパレットデータ演算条件(使用データ)
                            bya);

                propRec.SetValue((int)E_RECKEY_IX.nModeBit,//段指示自走時使用できないパレットデータ演算条件(演算モードビット)
                    byb);

                propRec.SetValue((int)E_RECKEY_IX.nBp3ConCtlCond,
                    (int)*((byte*)pDat + 285428));//３段目以降配置使用制御条件
                
                // The short names are decoded from 64-byte fields at 285432 and 285496, and a
                // 256-byte field follows at 285560.
                propRec.SetValue((int)E_RECKEY_IX.sShortConPlc1,
                    GetStringUtf8((byte*)pDat + 285432, 64));//テーブル短縮名称１

                propRec.SetValue((int)E_RECKEY_IX.sShortConPlc2,
                    GetStringUtf8((byte*)pDat + 285496, 64));//テーブル短縮名称２

                propRec.SetValue((int)E_RECKEY_IX.sJikyConPlc1,
                    GetStringUtf8((byte*)pDat + 285560, 256));

                // The single condition byte at 285816 separates the first and second groups of
                // short and long names.
                propRec.SetValue((int)E_RECKEY_IX.nUseCondition,                // 使用条件スイッチ
                        (int)*((byte*)pDat + 285816));

                propRec.SetValue((int)E_RECKEY_IX.sShortConPlc3,
                    GetStringUtf8((byte*)pDat + 285820, 64));

                propRec.SetValue((int)E_RECKEY_IX.sShortConPlc4,
                    GetStringUtf8((byte*)pDat + 285884, 64));

                propRec.SetValue((int)E_RECKEY_IX.sJikyConPlc2,
                    GetStringUtf8((byte*)pDat + 285948, 256));

                propRec.SetValue((int)E_RECKEY_IX.nSanoUmeCmd,
                        (int)*((byte*)pDat + 286204));

                // Three consecutive flag bytes, 286205 to 286207, are each true only when they
                // equal 1.
                propRec.SetValue((int)E_RECKEY_IX.bVatchmen,
                    1 == *((byte*)pDat + 286205));// ウォッチマン

                propRec.SetValue((int)E_RECKEY_IX.bMutualDataUnMatch,
                    1 == *((byte*)pDat + 286206));// 相手データ不一致

                propRec.SetValue((int)E_RECKEY_IX.bAutomaticProcess,
                    1 == *((byte*)pDat + 286207));// 自動処理中

                propRec.SetValue((int)E_RECKEY_IX.nCarProcessTspeed,   // 自走送りタイマ
                    (int)*(ushort*)((byte*)pDat + 286212));

                propRec.SetValue((int)E_RECKEY_IX.nCessUpDownControl,   // 昇降台車指定制御
                        (int)*((byte*)pDat + 286214));

                // Two 512-byte text fields follow each other at 286220 and 286732.
                propRec.SetValue((int)E_RECKEY_IX.sCessUpDownTunerAsRm,   // 昇降台車指定チューナ値 入庫
                    GetStringUtf8((byte*)pDat + 286220, 512));

                propRec.SetValue((int)E_RECKEY_IX.sCessUpDownTunerAsLm,   // 昇降台車指定チューナ値 出庫
                    GetStringUtf8((byte*)pDat + 286732, 512));

                // A 16-bit enable word at 287244 is followed by a single parking byte at 287246.
                // Then come two 512-byte texts at 287252 and 287764.
                propRec.SetValue((int)E_RECKEY_IX.nCar2ndSupSpEna,   // 2号機補完特値有効
                    (int)*(ushort*)((byte*)pDat + 287244));

                propRec.SetValue((int)E_RECKEY_IX.nCar2ndSupSpParking,   // 2号機補完特値駐車位置スイッチ
                        (int)*((byte*)pDat + 287246));

                propRec.SetValue((int)E_RECKEY_IX.nCar2ndSupGTSp,   // 2号機押部分段指示強制解除GT特値チューナ値
                    GetStringUtf8((byte*)pDat + 287252, 512));

                propRec.SetValue((int)E_RECKEY_IX.sCar2ndSupLTSp,   // 2号機押部分段指示強制解除LT特値チューナ値
                    GetStringUtf8((byte*)pDat + 287764, 512));

                // A word at 288276 and a byte at 288278 come before the 256-byte GT text at
                // 288284.
                propRec.SetValue((int)E_RECKEY_IX.nCarCarTypeSpEna,   // CARINIT特値有効設定
                    (int)*(ushort*)((byte*)pDat + 288276));

                propRec.SetValue((int)E_RECKEY_IX.nCarCarType,   // CARINITパレット特値
                    (int)*((byte*)pDat + 288278));

                propRec.SetValue((int)E_RECKEY_IX.sCarGT,   // GT用チューナ値
                    GetStringUtf8((byte*)pDat + 288284, 256));

                // A word at 288540 and two bytes at 288542 and 288543 lie between the two 256-byte
                // texts.
                propRec.SetValue((int)E_RECKEY_IX.nMan2ndCarCLTpct,   // CLT用チューナ値
                    (int)*(ushort*)((byte*)pDat + 288540));

                propRec.SetValue((int)E_RECKEY_IX.nMan2ndCarTimeout,   // TIME OUT SPEED
                        (int)*((byte*)pDat + 288542));

                propRec.SetValue((int)E_RECKEY_IX.nMan2ndCarSp2Ctl,   // 2号機データ系特値制御 
                        (int)*((byte*)pDat + 288543));

                propRec.SetValue((int)E_RECKEY_IX.sMan2ndCarLT,   // LT用チューナ値
                    GetStringUtf8((byte*)pDat + 288544, 256));

                propRec.SetValue((int)E_RECKEY_IX.sCar2ndSupGT,   // 2号機押部分段指示強制解除GT特値チューナ値
                    GetStringUtf8((byte*)pDat + 288800, 256));

                // Two 33-byte message fields, 36 bytes apart, are followed by a 128-byte field at
                // 289128.
                propRec.SetValue((int)E_RECKEY_IX.sCarInputting,     // ユーザメッセージ(入庫中)
                    GetStringUtf8((byte*)pDat + 289056, 33));

                propRec.SetValue((int)E_RECKEY_IX.sCarOuting,       // ユーザメッセージ(出庫中)
                    GetStringUtf8((byte*)pDat + 289092, 33));

                propRec.SetValue((int)E_RECKEY_IX.sEllipsis,        // ユーザメッセージ(・・・)
                    GetStringUtf8((byte*)pDat + 289128, 128));

                // LT共通間接データ
                for (n = 0; n < 4; n++)
                {
                    // There are four records of 260 bytes: a 256-byte name starting at 289256 +
                    // 260n, then the from byte and the to byte right after it. For n = 1 these are
                    // 289516, 289772 and 289773.
                    propRec.SetValue((int)E_RECKEY_IX.sDirectData,      // 間接データアドレス名
                        n, GetStringUtf8((byte*)pDat + 289512 + 260 * n - 256, 256));

                    propRec.SetValue((int)E_RECKEY_IX.nFromNo,          // 間接データ時データ番号より読出し
                        n, (int)*((byte*)pDat + 289512 + 260 * n));

                    propRec.SetValue((int)E_RECKEY_IX.nToNo,            // 間接データ時データ番号に書込み
                        n, (int)*((byte*)pDat + 289512 + 1 + 260 * n));
                }

                // A 16-bit count at 290296 is followed by the area byte at 290298.
                propRec.SetValue((int)E_RECKEY_IX.nLtIfDataHissu,          // 必要IFデータ数
                        (int)*(ushort*)((byte*)pDat + 290296));

                propRec.SetValue((int)E_RECKEY_IX.nLtIfDataArea,          // IFデータ種類
                        (int)*((byte*)pDat + 290298));

                // BPLT通過間接データ
                for (n = 0; n < 8; n++)
                {
                    // There are eight 256-byte strings laid end to end, from 290300 to 292347.
                    propRec.SetValue((int)E_RECKEY_IX.sBpltDirectData,          // 間接データ
                        n, GetStringUtf8((byte*)pDat + 290300 + 256 * n, 256));
                }

               // This flag byte at 292348 is the only field between the indirect data strings and
               // the LAN-SV paths.
               propRec.SetValue((int)E_RECKEY_IX.bLanWebCounterMessage,          // カウンターメッセージ含む
                        1 == *((byte*)pDat + 292348));


                // LAN-SV仕様拡張通信対応
                propRec.SetValue((int)E_RECKEY_IX.sLanSVFileMoveDir,
                        GetStringUtf8((byte*)pDat + 292352, 256));

                // The LAN-SV fields mix 256-byte and 33-byte strings. Each field starts at its own
                // fixed offset, from 292352 up to 294000.
                propRec.SetValue((int)E_RECKEY_IX.sLanSVIFTablePath,
                        GetStringUtf8((byte*)pDat + 292608, 256));

                propRec.SetValue((int)E_RECKEY_IX.sLanSVSttArea,
                        GetStringUtf8((byte*)pDat + 292864, 33));

                propRec.SetValue((int)E_RECKEY_IX.sLanSVFmdDir,
                        GetStringUtf8((byte*)pDat + 292900, 256));

                propRec.SetValue((int)E_RECKEY_IX.sLanSVFmdCtlPrg,
                        GetStringUtf8((byte*)pDat + 293156, 256));

                propRec.SetValue((int)E_RECKEY_IX.sLanSVBlkRemTbl,
                        GetStringUtf8((byte*)pDat + 293412, 256));

                propRec.SetValue((int)E_RECKEY_IX.sLanSVLTSetUpRequestFileDir,
                        GetStringUtf8((byte*)pDat + 293668, 256));

                propRec.SetValue((int)E_RECKEY_IX.sLanSVLTSetUpFileDir,
                        GetStringUtf8((byte*)pDat + 293924, 33));

                propRec.SetValue((int)E_RECKEY_IX.sLanSVLTSettingsdir,
                        GetStringUtf8((byte*)pDat + 293960, 33));

                // A single wait byte at 293996 lies between the 33-byte and 256-byte fields.
                propRec.SetValue((int)E_RECKEY_IX.nLanSVWaitTime,
                        (int)*((byte*)pDat + 293996));

                propRec.SetValue((int)E_RECKEY_IX.sLanSVFmdDir2,
                        GetStringUtf8((byte*)pDat + 294000, 256));

                // The table size, group, clear and update bytes sit at 294256, 294260, 294261 and
                // 294264. The confirm timing word follows at 294266.
                propRec.SetValue((int)E_RECKEY_IX.nLanSVTableSize,
                        (int)*((byte*)pDat + 294256));

                propRec.SetValue((int)E_RECKEY_IX.nLanSVGrupConFlg,
                        (int)*((byte*)pDat + 294260));

                propRec.SetValue((int)E_RECKEY_IX.nLanSVWaitClrSig,
                        (int)*((byte*)pDat + 294261));

                propRec.SetValue((int)E_RECKEY_IX.nLanSVAutConUpd,
                        (int)*((byte*)pDat + 294264));

                propRec.SetValue((int)E_RECKEY_IX.nLanSVIFCnfmTiming,
                        (int)*(ushort*)((byte*)pDat + 294266));

                // Two 256-byte strings are read at 294268 and 294524.
                propRec.SetValue((int)E_RECKEY_IX.sAssetIdString,
                        GetStringUtf8((byte*)pDat + 294268, 256));

                propRec.SetValue((int)E_RECKEY_IX.sAssetCkString,
                        GetStringUtf8((byte*)pDat + 294524, 256));

                // 同時入出庫待機機能
                propRec.SetValue((int)E_RECKEY_IX.nUseExtInBufEna,
                        (int)*((byte*)pDat + 294780));
                // There are 128 16-bit words at 294784 + 2n. The last one, for n = 127, ends at
                // 295039.
                for (n = 0; n < 128; n++)
                {
                    propRec.SetValue((int)E_RECKEY_IX.sUseExtInBufEna,
                        n, (int)*(ushort*)((byte*)pDat + 294784 + (n * 2)));
                }

                // The LT count byte at 295040 is followed by a power range word at 295042.
                propRec.SetValue((int)E_RECKEY_IX.num_of_leftLT,
                        (int)*((byte*)pDat + 295040));
                propRec.SetValue((int)E_RECKEY_IX.input_power_range, // 電動機供給電力範囲
                        (int)*(ushort*)((byte*)pDat + 295042));

                // Five bytes at 295048 to 295052 are read; four of them become bools and the
                // connect floor byte stays an int.
                propRec.SetValue((int)E_RECKEY_IX.battery_ana_onoff,
                        1 == *((byte*)pDat + 295048));
                propRec.SetValue((int)E_RECKEY_IX.battery_voltage_onoff,
                        1 == *((byte*)pDat + 295049));
                propRec.SetValue((int)E_RECKEY_IX.automatic_cassette_connect_fno,
                        (int)*((byte*)pDat + 295050));
                propRec.SetValue((int)E_RECKEY_IX.automatic_cassette_send_no_update,
                       1 == *((byte*)pDat + 295051));
                propRec.SetValue((int)E_RECKEY_IX.automatic_cassette_connect_time_enabled,
                        1 == *((byte*)pDat + 295052));

                // There are four cassette records of 8 bytes from 295056, with seven flag bytes at
                // +0 to +6, each true only when it equals 1. Each record also has 128 life flags
                // at 295088 + 512m + 4j, one byte per 4-byte slot. For m = 1, j = 2 the flag is at
                // 295608.
                for (m = 0; m < 4; m++)
                {
                    propRec.SetValue((int)E_RECKEY_IX.EntryExitCassetteAutoId,
                        m, 1 == *((byte*)pDat + 295057 - 1 + 8 * m));
                    propRec.SetValue((int)E_RECKEY_IX.EntryExitCassetteAutoType,
                        m, 1 == *((byte*)pDat + 295057 + 8 * m));
                    propRec.SetValue((int)E_RECKEY_IX.CassetteAutoOperationRequest,
                        m, 1 == *((byte*)pDat + 295057 + 1 + 8 * m));//cassette自動運転要求
                    propRec.SetValue((int)E_RECKEY_IX.RestoreProcess,
                        m, 1 == *((byte*)pDat + 295057 + 2 + 8 * m));//cassette修復運転中監視 [ONOFF]
                    propRec.SetValue((int)E_RECKEY_IX.IDSelectionTable,
                        m, 1 == *((byte*)pDat + 295057 + 3 + 8 * m));
                    propRec.SetValue((int)E_RECKEY_IX.CassTypeConvRequestFlag,
                        m, 1 == *((byte*)pDat + 295057 + 4 + 8 * m));//cassette種別変更要求
                    propRec.SetValue((int)E_RECKEY_IX.IdxType,
                        m, 1 == *((byte*)pDat + 295057 + 5 + 8 * m));//cassette種別

                    for (j = 0; j < 128; j++)
                    {
                        // The largest life flag address, for m = 3 and j = 127, is 297132. It sits
                        // just before the text at 297136.
                        propRec.SetValue((int)E_RECKEY_IX.CassetteAutoModeLife,
                            m, j, 1 == *((byte*)pDat + 295088 + 512 * m + 4 * j));
                    }
                }

                // These scalar fields are stored through the indexed overload with index 0, not
                // through the plain key overload used for the other scalars.
                propRec.SetValue((int)E_RECKEY_IX.sTempL, 0,                           // 一時停止
                        GetStringUtf8((byte*)pDat + 297136, 33));

                propRec.SetValue((int)E_RECKEY_IX.sDoorCloser, 0,
                        GetStringUtf8((byte*)pDat + 297172, 33));

                propRec.SetValue((int)E_RECKEY_IX.nBp3CloseSubCnt, 0,
                        1 == *((byte*)pDat + 297208));

                propRec.SetValue((int)E_RECKEY_IX.nBp3MapNo1, 0,                       // ３段目ドア同時開閉対象３段表示
                        (int)*((byte*)pDat + 297209));
                
                propRec.SetValue((int)E_RECKEY_IX.nBp3MapNum, 0,                       // ３段目ドア同時開閉対象３段表示可能数
                        (int)*((byte*)pDat + 297210));

                // There are 32 records of 76 bytes from 297212: a 33-byte exit text +0, a 33-byte
                // event text +36, a flag +72, a state type +73 and a state bit +74. For n = 1 the
                // two texts are at 297288 and 297324, and the flag is at 297360.
                for (n = 0; n < 32; n++)
                {
                    propRec.SetValue((int)E_RECKEY_IX.sExitTimes,
                        n, GetStringUtf8((byte*)pDat + 297248 + n * 76 - 36, 33));

                    propRec.SetValue((int)E_RECKEY_IX.sLtEventBp,
                        n, GetStringUtf8((byte*)pDat + 297248 + n * 76, 33));

                    propRec.SetValue((int)E_RECKEY_IX.sTwoBwLtSP,       // ２段目終了LT状態指定
                        n, 1 == *((byte*)pDat + 297248 + 36 + n * 76));

                    propRec.SetValue((int)E_RECKEY_IX.nStateType,       // ステータスコード
                        n, (int)*((byte*)pDat + 297248 + 37 + n * 76));

                    propRec.SetValue((int)E_RECKEY_IX.nStateBit,        // ステータス
                        n, (int)*((byte*)pDat + 297248 + 38 + n * 76));
                }

                // Two 33-byte texts follow at 299644 and 299680, right after the last record above
                // ends at 299642.
                propRec.SetValue((int)E_RECKEY_IX.sEntCarCarEndtime,
                        GetStringUtf8((byte*)pDat + 299644, 33));

                propRec.SetValue((int)E_RECKEY_IX.sEntCarEndSpTime,
                        GetStringUtf8((byte*)pDat + 299680, 33));

                // There are 32 records of 68 bytes from 299716: a 64-byte event string +0, a flag
                // +64, a state type +65 and a state bit +66. For n = 31 the record starts at
                // 301824 and its flag is at 301888.
                for (n = 0; n < 32; n++)
                {
                    propRec.SetValue((int)E_RECKEY_IX.sLtEvent,         // LT要因設定
                        n, GetStringUtf8((byte*)pDat + 299780 - 64 + n * 68, 64));

                    propRec.SetValue((int)E_RECKEY_IX.c6FLt,
                        n, 1 == *((byte*)pDat + 299780 + n * 68));

                    propRec.SetValue((int)E_RECKEY_IX.nStateType2,      // ステータスコード
                        n, (int)*((byte*)pDat + 299780 + 1 + n * 68));

                    propRec.SetValue((int)E_RECKEY_IX.nStateBit2,       // ステータス
                        n, (int)*((byte*)pDat + 299780 + 2 + n * 68));
                }

                // The trailing single bytes run from 301892 up to 301911. They end right before
                // the checksum word at 301912.
                propRec.SetValue((int)E_RECKEY_IX.nParkMaxInFloor,
                        (int)*((byte*)pDat + 301892));
                propRec.SetValue((int)E_RECKEY_IX.nParkntv,
                        (int)*((byte*)pDat + 301893));
                propRec.SetValue((int)E_RECKEY_IX.nFbp1stStayTime,
                        (int)*((byte*)pDat + 301894));
                propRec.SetValue((int)E_RECKEY_IX.nInfUseFlrCnt,        // 情報提供最大データ階床数
                        (int)*((byte*)pDat + 301895));
                propRec.SetValue((int)E_RECKEY_IX.nNitoUseFlrCnt,       // 二頭立てシステム最大階床数
                        (int)*((byte*)pDat + 301896));

                // The two last hold bytes are read as bools that are true only on exactly 1.
                propRec.SetValue((int)E_RECKEY_IX.z_HoldLast1, 1 == *((byte*)pDat + 301897));

                propRec.SetValue((int)E_RECKEY_IX.z_HoldLast2, 1 == *((byte*)pDat + 301898));

                propRec.SetValue((int)E_RECKEY_IX.nAutoSelectRise,        // 台車自動選抜(昇順・降順)切替設定
                        (int)*((byte*)pDat + 301899));
                propRec.SetValue((int)E_RECKEY_IX.nAutoSelectDeflation,
                        (int)*((byte*)pDat + 301900));
                propRec.SetValue((int)E_RECKEY_IX.nInfTimeSw1,
                        (int)*((byte*)pDat + 301904));

                propRec.SetValue((int)E_RECKEY_IX.nInfTimeSw2,
                        (int)*((byte*)pDat + 301905));

                propRec.SetValue((int)E_RECKEY_IX.nOldParking,
                        (int)*((byte*)pDat + 301906));

                propRec.SetValue((int)E_RECKEY_IX.nAdjustCno,
                        (int)*((byte*)pDat + 301907));

                propRec.SetValue((int)E_RECKEY_IX.nDBlockInDoor,          // DBブロック入口階床
                        (int)*((byte*)pDat + 301908));
                propRec.SetValue((int)E_RECKEY_IX.nDBlockOutDoor,          // DBブロック出口階床
                        (int)*((byte*)pDat + 301909));
                propRec.SetValue((int)E_RECKEY_IX.nNitoCarIn,
                        (int)*((byte*)pDat + 301910));
                propRec.SetValue((int)E_RECKEY_IX.nNitoRouteSel,
                        (int)*((byte*)pDat + 301911));
            }

            // This value is returned only after every field has been copied. The checksum failure
            // above returns 3023 instead.
            return 3000;
        }

        /// <summary>
        /// バイナリ形式 ファイル読み込みヘッダチェック
        /// </summary>
        /// <param name="pFileBuf">チェック対象</param>
        /// <param name="dwFileLen">ファイルサイズ</param>
        /// <returns></returns>
        protected unsafe override int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
        {
            // The version is checked before the size. A version failure returns before
            // CheckSizeBin runs, and each failing check's own code is passed back unchanged.
            int nRes;

            unsafe
            {
                //バイナリのバージョンをチェック
                nRes = CheckVerBin(*((ushort*)(pFileBuf + 4)));
                if (3000 != nRes)
                {
                    //読み込み不可能なバージョンだった
                    AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}",
                        2806, *((ushort*)(pFileBuf + 4))));
                    return nRes;
                }
                
                //データサイズのチェック
                nRes = CheckSizeBin(dwFileLen);
                // The size is compared only after the version check has returned 3000.
                if (3000 != nRes)
                {
                    //読み込み不可能なサイズ
                    AppLog.Write("Size Error!:" + 2814);
                    return nRes;
                }
            }

            return 3000;
        }

        #endregion

        /// <summary>
        /// The same literal appears in CheckVerBinAll. SetupVerBin stamps this value into offset 4,
        /// and ValidSetupFileBinCsv uses it as the threshold for strict checking. Changing the
        /// version therefore means changing both places.
        /// </summary>
        protected override ushort GetSoftwareVersion()
        {
            return 65526;
        }

        /// <summary>
        /// 301916 equals the checksum offset 301912 plus four bytes. CheckSizeBinAll compares the
        /// length against this same literal.
        /// </summary>
        protected override int GeFileSizeNx4()
        {
            return 301916;
        }

        /// <summary>
        /// Writes the version word at offset 4, and at offset 6 the sum of its low and high bytes.
        /// For 65526 (0xFFF6) that is 0xF6 + 0xFF = 246 + 255 = 501. This always fits in a word,
        /// since the largest possible sum is 510.
        /// </summary>
        protected override unsafe int SetupVerBin(void* pDat)
        {
            ushort ver = GetSoftwareVersion();

            *(ushort*)((byte*)pDat + 4) = ver;
            *(ushort*)((byte*)pDat + 6) = (ushort)((ver & 0x00FF) + (ver >> 8));
            return 3000;
        }

        protected override unsafe int ValidSetupFileBinCsv(byte* pFileBuf, int dwFileLen)
        {
            int nRes;
            // Byte 8 must equal AcConst.AGENCY_CODE before the version is even read. A mismatch
            // returns 3014 without logging.
            if (*(pFileBuf + 8) != AcConst.AGENCY_CODE)
            {
                return 3014;
            }

            unsafe
            {
                // The version is read as a 16-bit word in native byte order from offset 4, the
                // same place SetupVerBin writes it.
                ushort ver = *((ushort*)(pFileBuf + 4));

                // Strict checks run only when the file's version is at least the current one. A
                // version of 65525 skips both checks and returns 3000 whatever the length. A
                // version of 65527 enters the block and fails CheckVerBinAll with 3024, because
                // that method accepts only an exact match.
                if (GetSoftwareVersion() <= ver)
                {
                    //バイナリのバージョンをチェック
                    nRes = CheckVerBinAll(ver);
                    if (3000 != nRes)
                    {
                        //読み込み不可能なバージョンだった
                        AppLog.Write(string.Format("File Version Error!::{0:D} 0x{1:X2}",
                            2847, *((ushort*)(pFileBuf + 4))));
                        return nRes;
                    }
                    //データサイズのチェック
                    nRes = CheckSizeBinAll(dwFileLen);
                    if (3000 != nRes)
                    {
                        //読み込み不可能なサイズ
                        AppLog.Write("Size Error!:" + 2855);
                        return nRes;
                    }
                }
            }

            return 3000;
        }

        /// <summary>
        /// Accepts only exact equality with 65526, so both older and newer versions return 3024.
        /// Overriding it changes the version rule that ValidSetupFileBinCsv applies.
        /// </summary>
        protected virtual int CheckVerBinAll(ushort fileVersion)
        {
            int nRes;

            if (fileVersion == 65526)
            {
                nRes = 3000;
            }
            else
            {
                nRes = 3024;
            }

            return nRes;
        }

        /// <summary>
        /// Accepts only a length of exactly 301916. Any other length, including a longer buffer,
        /// returns 3022.
        /// </summary>
        protected virtual int CheckSizeBinAll(int len)
        {
            int nRes;

            if (len == 301916)
            {
                nRes = 3000;
            }
            else
            {
                nRes = 3022;
            }
            
            return nRes;
        }
    }
}
