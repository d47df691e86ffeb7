/*
 * Turns a RecProperties collection into a fixed-layout binary settings image and checks the stored
 * checksum of such an image when it is read. SaveBinNx reads each value from propRec with GetValue
 * and writes it through raw pointers at a hard-coded byte offset, as a byte, a 16-bit value, a
 * copied byte array or a string field filled by SetStringUtf8. Repeating settings are laid out as
 * fixed-stride tables indexed by one to three loop counters. After the fields, SaveBinNx stores
 * SETUP_SumValue of the buffer in the two bytes at 301912; LoadBinCsvNx repeats the same call and
 * compares the result with those bytes, returning 3023 on mismatch and 3000 otherwise. Both
 * methods must keep the same sum position and SETUP_SumValue arguments, and the buffer given to
 * SaveBinNx must hold at least 301914 bytes, since its highest write ends at 301913.
 */
using System.Collections.Generic;
using Lorvolin.Bus.AdminConsole.AcDocument;

namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// DataFile(NX4J5) 書き込み、CSV読み込み
    /// </summary>
    public partial class SetupFileReader
    {
        /// <summary>
        /// バイナリ設定ファイルの書き込み(LoadBinNx の読む項目を同じ位置、同じ幅に書く)
        /// </summary>
        /// <param name="pDat">データバッファ</param>
        /// <param name="nFileSize">データバッファサイズ</param>
        /// <param name="propRec">プロパティコレクション</param>
        /// <returns>実行結果</returns>
        protected unsafe override int SaveBinNx(
            void *pDat,
            int nFileSize,
            RecProperties propRec)
        {
            // The loop counters are shared by all sections: n indexes the outer record, and j, m,
            // l and k index inner slots. Every table below finds its slot as base + stride *
            // index, so changing a loop bound without changing the stride moves records into the
            // next section.
            int n, m, l, k, j;
            // One int receives every integer setting. Because it is passed by ref, any GetValue
            // call that leaves it unassigned would carry the previous field's value into the next
            // write.
            int nValue = 0;
            // Each boolean setting is stored as one byte, 1 for true and 0 for false, through the
            // (bValue ? 1 : 0) conversions below.
            bool bValue = false;
            // Receives every string setting before SetStringUtf8 copies it into its fixed-width
            // field.
            string sValue = null;
            // Holds the six raw bytes of each message's day setting. It is reallocated for every
            // message record.
            byte[] bz;

            // Magic Number設定
            *((int*)pDat) = AcConst.LIC_ID;

            // Single-byte fields keep only the low 8 bits of nValue in the default unchecked
            // context, so 300 would be stored as 44. The magic number above fills bytes 0 to 3,
            // and the header settings start at offset 6.
            propRec.GetValue((int)E_RECKEY_IX.nDisplayMode, ref nValue); // 表示モード
            *((byte*)pDat + 8) = (byte)nValue;

            // Offsets 8 to 11 hold four consecutive one-byte settings. Their order here matches
            // the offsets, but the next write goes back to offset 6.
            propRec.GetValue((int)E_RECKEY_IX.nMeterUint, ref nValue);
            *((byte*)pDat + 9) = (byte)nValue;

            // Byte 10. No other write in this method touches it.
            propRec.GetValue((int)E_RECKEY_IX.nHolidayStart, ref nValue);
            *((byte*)pDat + 10) = (byte)nValue;

            // Byte 11 closes the run of one-byte header settings that starts at 8.
            propRec.GetValue((int)E_RECKEY_IX.nHolidayDsipMode, ref nValue);
            *((byte*)pDat + 11) = (byte)nValue;

            // A 16-bit field at bytes 6 and 7, in native byte order. On a little-endian machine
            // 0x1234 becomes 0x34 at 6 and 0x12 at 7. A cast to ushort keeps the low 16 bits, so
            // 70000 becomes 4464.
            propRec.GetValue((int)E_RECKEY_IX.nHolidayDsipTime, ref nValue);
            *(ushort*)((byte*)pDat + 6) = (ushort)nValue;

            // The language number goes in byte 12. Bytes 13 to 15 are not written here.
            propRec.GetValue((int)E_RECKEY_IX.nLanguageNo, ref nValue); // 言語
            *((byte*)pDat + 12) = (byte)nValue;

            // Bytes 16 to 19 hold four one-byte defaults, written in offset order.
            propRec.GetValue((int)E_RECKEY_IX.nDefLcd, ref nValue); // LCD初期値
            *((byte*)pDat + 16) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nDefLed, ref nValue); // LED初期値
            *((byte*)pDat + 17) = (byte)nValue;

            // Byte 18 holds the default colour.
            propRec.GetValue((int)E_RECKEY_IX.nDefColor, ref nValue); // 色初期値
            *((byte*)pDat + 18) = (byte)nValue;

            // Byte 19 is the last of the defaults, just before the pictogram count at 20.
            propRec.GetValue((int)E_RECKEY_IX.nMessageTopicColor, ref nValue); // メッセージ表示色
            *((byte*)pDat + 19) = (byte)nValue;

            // ピクトサインプロパティ

            propRec.GetValue((int)E_RECKEY_IX.nPictsNum, ref nValue);
            *((byte*)pDat + 20) = (byte)nValue;

            // From here to offset 70 the pictogram settings are 16-bit fields at even offsets.
            // They are written in key order, not offset order (24, 32, 34, 28, 30, 26 …), so find
            // the offset on each line before moving or adding a field.
            propRec.GetValue((int)E_RECKEY_IX.nPictsBit, ref nValue); // Bit
            *(ushort*)((byte*)pDat + 24) = (ushort)nValue;

            // The pictogram position pair takes bytes 32 to 35.
            propRec.GetValue((int)E_RECKEY_IX.nPictsPointX, ref nValue); // X
            *(ushort*)((byte*)pDat + 32) = (ushort)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nPictsPointY, ref nValue); // Y
            *(ushort*)((byte*)pDat + 34) = (ushort)nValue;

            // The image position pair fills 28 to 31, between the bit field at 24 and the position
            // pair at 32.
            propRec.GetValue((int)E_RECKEY_IX.nPictsGazoPointX, ref nValue); // X
            *(ushort*)((byte*)pDat + 28) = (ushort)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nPictsGazoPointY, ref nValue); // Y
            *(ushort*)((byte*)pDat + 30) = (ushort)nValue;

            // The image length goes in bytes 26 and 27, filling the gap between the bit field and
            // the image position.
            propRec.GetValue((int)E_RECKEY_IX.nPictsGazoLength, ref nValue); // 画像の長さ
            *(ushort*)((byte*)pDat + 26) = (ushort)nValue;

            // Figure A goes at 36, but figure B goes at 44. The figure positions written next take
            // 38 to 46, out of key order.
            propRec.GetValue((int)E_RECKEY_IX.nPictsFigA, ref nValue); // 図形A
            *(ushort*)((byte*)pDat + 36) = (ushort)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nPictsFigB, ref nValue); // 図形B
            *(ushort*)((byte*)pDat + 44) = (ushort)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nPictsFigPointX, ref nValue); // X
            *(ushort*)((byte*)pDat + 46) = (ushort)nValue;

            // The figure Y position is at 40, before the figure-B X at 42 and the figure-B Y at
            // 38.
            propRec.GetValue((int)E_RECKEY_IX.nPictsFigPointY, ref nValue); // Y
            *(ushort*)((byte*)pDat + 40) = (ushort)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nPictsFigBPointX, ref nValue); // X
            *(ushort*)((byte*)pDat + 42) = (ushort)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nPictsFigBPointY, ref nValue); // Y
            *(ushort*)((byte*)pDat + 38) = (ushort)nValue;

            // The figure length at 48 is followed by the off-state fields, which run in strict
            // offset order from 50 to 70.
            propRec.GetValue((int)E_RECKEY_IX.nPictsFigLength, ref nValue); // 図形の長さ
            *(ushort*)((byte*)pDat + 48) = (ushort)nValue;

            // The off-state image position and length take 50, 52 and 54.
            propRec.GetValue((int)E_RECKEY_IX.nPictsOffStatGazoPX, ref nValue); // X
            *(ushort*)((byte*)pDat + 50) = (ushort)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nPictsOffStatGazoPY, ref nValue); // Y
            *(ushort*)((byte*)pDat + 52) = (ushort)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nPictsOffStatGazoLen, ref nValue); // 長さ
            *(ushort*)((byte*)pDat + 54) = (ushort)nValue;

            // The off-state figure fields take 56 to 64, and the figure-A fields after them take
            // 66 to 70.
            propRec.GetValue((int)E_RECKEY_IX.nPictsOffStatFigPX, ref nValue); // X
            *(ushort*)((byte*)pDat + 56) = (ushort)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nPictsOffStatFigPY, ref nValue); // Y
            *(ushort*)((byte*)pDat + 58) = (ushort)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nPictsOffStatFigBPX, ref nValue); // X
            *(ushort*)((byte*)pDat + 60) = (ushort)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nPictsOffStatFigBPY, ref nValue); // Y
            *(ushort*)((byte*)pDat + 62) = (ushort)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nPictsOffStatFigLen, ref nValue); // 長さ
            *(ushort*)((byte*)pDat + 64) = (ushort)nValue;

            // The figure-A group at 66, 68 and 70 is the last 16-bit run of the pictogram block.
            propRec.GetValue((int)E_RECKEY_IX.nPictsOffStatFigAPX, ref nValue); // X
            *(ushort*)((byte*)pDat + 66) = (ushort)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nPictsOffStatFigAPY, ref nValue); // Y
            *(ushort*)((byte*)pDat + 68) = (ushort)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nPictsOffStatFigALen, ref nValue); // 長さ
            *(ushort*)((byte*)pDat + 70) = (ushort)nValue;

            // Two one-byte pictogram settings at 72 and 73 end the header area before the key
            // settings at 80.
            propRec.GetValue((int)E_RECKEY_IX.nPictsSignOffPoint, ref nValue); // オフセット
            *((byte*)pDat + 72) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nPictsSignOffMode, ref nValue);
            *((byte*)pDat + 73) = (byte)nValue;

            // Bytes 80, 81 and 82 hold three one-byte key settings. The message table begins three
            // bytes later at 85.
            propRec.GetValue((int)E_RECKEY_IX.nKeyIdStaffCod, ref nValue); // スタッフコード
            *((byte*)pDat + 80) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nKeyIdContNum, ref nValue); // コンタクトNo
            *((byte*)pDat + 81) = (byte)nValue;

            // Byte 82. The next write is to the first message record at 85.
            propRec.GetValue((int)E_RECKEY_IX.nUseUnique, ref nValue); // ユニーク
            *((byte*)pDat + 82) = (byte)nValue;

            #region "メッセージ"

            // There are 192 message records of 376 bytes each, starting at 85. Record 191 starts
            // at 85 + 376 * 191 = 71901 and its last written byte is msg2's end at 71901 + 371 =
            // 72272.
            for (n = 0; n < 192; n++)
            {
                // Example for record n = 1: the head colour goes at 461, the name at 464, the
                // number at 498, the display text at 500, the day bytes at 756, the start at 762,
                // scroll text 1 at 764 and scroll text 2 at 800.
                propRec.GetValue((int)E_RECKEY_IX.nMessageHeadColor, n, ref nValue); // メッセージ種類色
                *((byte*)pDat + 85 + 376 * n) = (byte)nValue;

                // The record's colour and kind sit at +1 and +2 from the head colour.
                propRec.GetValue((int)E_RECKEY_IX.nMessageColor, n, ref nValue); // メッセージ色
                *((byte*)pDat + 86 + 376 * n) = (byte)nValue;

                // Byte 87 + 376n; the name field starts right after it.
                propRec.GetValue((int)E_RECKEY_IX.nMessageKind, n, ref nValue); // メッセージ種類
                *((byte*)pDat + 87 + 376 * n) = (byte)nValue;

                // The name string is written with width 33, which matches the space from 88 to the
                // option byte at 121.
                propRec.GetValue((int)E_RECKEY_IX.sMessageName, n, ref sValue);
                // Any change to 33 here must keep 88 + width at or below 121, or the option byte
                // is overwritten.
                SetStringUtf8((byte*)pDat + 88 + 376 * n, 33, sValue);

                // Byte 121 lies between the 33-byte name and the 16-bit message number.
                propRec.GetValue((int)E_RECKEY_IX.nMessageOption, n, ref nValue);
                *((byte*)pDat + 121 + 376 * n) = (byte)nValue;

                // The 16-bit message number fills 122 and 123 of each record.
                propRec.GetValue((int)E_RECKEY_IX.nMessageNo, n, ref nValue); // メッセージ番号
                *(ushort*)((byte*)pDat + 122 + 376 * n) = (ushort)nValue;

                // The display text gets 256 bytes, from 124 up to the day bytes at 380.
                propRec.GetValue((int)E_RECKEY_IX.sMessageDisp, n, ref sValue);
                // 124 + 256 = 380, exactly where the six day bytes start.
                SetStringUtf8((byte*)pDat + 124 + 376 * n, 256, sValue);

                // A fresh six-byte array for each record. The copy loop reads indexes 0 to 5, so
                // GetValue must leave at least six elements.
                bz = new byte[6];
                // Here the array is passed by ref, so GetValue may fill it or replace it. The loop
                // below copies whatever array bz then holds.
                propRec.GetValue((int)E_RECKEY_IX.nDate, n, ref bz); // 曜日

                // The six bytes go to 380 to 385 of the record, in array order.
                for (j = 0; j < 6; j++)
                {
                    *((byte*)pDat + 380 + 376 * n + j) = bz[j];
                }

                // The 16-bit start number takes 386 and 387, right after the day bytes.
                propRec.GetValue((int)E_RECKEY_IX.nStart, n, ref nValue); // 表示開始No.
                *(ushort*)((byte*)pDat + 386 + 376 * n) = (ushort)nValue;

                // Scroll message 1 starts at 388 and spans 33 bytes, ending at 420. Bytes 421 to
                // 423 are not written.
                propRec.GetValue((int)E_RECKEY_IX.sMessage1, n, ref sValue); // スクロールメッセージ1
                // 388 + 33 = 421, three bytes short of scroll message 2 at 424.
                SetStringUtf8((byte*)pDat + 388 + 376 * n, 33, sValue);

                // Scroll message 2 takes 424 to 456. The rest of the record up to 460 is left
                // untouched.
                propRec.GetValue((int)E_RECKEY_IX.sMessage2, n, ref sValue); // スクロールメッセージ2
                // Same width 33 as the other short texts of the record.
                SetStringUtf8((byte*)pDat + 424 + 376 * n, 33, sValue);
            }
            #endregion

            #region "スクロールメッセージ"

            // There are 128 one-byte second counters, at 72276 + n, so they run from 72276 to
            // 72403.
            for (n = 0; n < 128; n++)
            {
                // Index n here is the counter slot, independent of the message loop that used n
                // before.
                propRec.GetValue((int)E_RECKEY_IX.nScrollSecCnt, n, ref nValue); // 秒カウンター
                *((byte*)pDat + 72276 + n) = (byte)nValue;
            }
            #endregion

            #region "建物名"
            // 128 four-byte building entries start at 72404. The flag takes the first byte and the
            // message number the second, and the other two bytes of each entry are not written.
            for (n = 0; n < 128; n++)
            {
                // Writing 72405 - 1 puts the flag one byte before the base named for the message
                // number. Entry n = 3 gives flag 72416 and number 72417.
                propRec.GetValue((int)E_RECKEY_IX.nBuildingUseFlag, n, ref nValue); // 使用フラグ
                *((byte*)pDat + 72405 - 1 + 4 * n) = (byte)nValue;

                // The building message number is one byte, so values above 255 lose their high
                // bits.
                propRec.GetValue((int)E_RECKEY_IX.nBuildingMessNo, n, ref nValue);
                *((byte*)pDat + 72405 + 4 * n) = (byte)nValue;
            }
            #endregion

            #region "ブロック設定"
            // Two 52-byte blocks: the block number sits at 72916 + 52n and its 16-bit coordinates
            // at 72920 + 52n onward. Block 0 spans 72916 to 72967 and block 1 spans 72968 to
            // 73019, ending just before the series table at 73020.
            for (n = 0; n < 2; n++)
            {
                // 72920 - 4 gives 72916 for block 0 and 72968 for block 1. Bytes +1 to +3 after
                // the block number are not written.
                propRec.GetValue((int)E_RECKEY_IX.nSenBlockNo, n, ref nValue); // ブロックNo
                *((byte*)pDat + 72920 - 4 + n * 52) = (byte)nValue;

                // The 16-bit fields that follow are written in key order, not offset order. X1 is
                // at +0, Y3 at +2, Y1 at +4, Y2 at +6, X2 at +8 and X3 at +10 from 72920 + 52n.
                propRec.GetValue((int)E_RECKEY_IX.nLeftBlockX1, n, ref nValue); // X1
                *(ushort*)((byte*)pDat + 72920 + n * 52) = (ushort)nValue;

                // X2 at +8 comes after the Y1/Y2 pair at +4 and +6.
                propRec.GetValue((int)E_RECKEY_IX.nLeftBlockX2, n, ref nValue); // X2
                *(ushort*)((byte*)pDat + 72920 + 8 + n * 52) = (ushort)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nLeftBlockX3, n, ref nValue); // X3
                *(ushort*)((byte*)pDat + 72920 + 10 + n * 52) = (ushort)nValue;

                // Y1 goes at +4, after the X fields above, even though it is read here as the
                // fourth value.
                propRec.GetValue((int)E_RECKEY_IX.nLeftBlockY1, n, ref nValue); // Y1
                *(ushort*)((byte*)pDat + 72920 + 4 + n * 52) = (ushort)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nLeftBlockY2, n, ref nValue); // Y2
                *(ushort*)((byte*)pDat + 72920 + 6 + n * 52) = (ushort)nValue;

                // Y3 at +2 fills the slot between X1 and Y1.
                propRec.GetValue((int)E_RECKEY_IX.nLeftBlockY3, n, ref nValue); // Y3
                *(ushort*)((byte*)pDat + 72920 + 2 + n * 52) = (ushort)nValue;

                // The block width at +12 starts a second run whose order again differs from the
                // key order: the lengths go at +20, +22 and +16, and the cursors at +18, +14 and
                // +24.
                propRec.GetValue((int)E_RECKEY_IX.nLeftBlockWidth, n, ref nValue); // ブロック幅
                *(ushort*)((byte*)pDat + 72920 + 12 + n * 52) = (ushort)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nLeftBlockLen1, n, ref nValue); // 番号部の長さ
                *(ushort*)((byte*)pDat + 72920 + 20 + n * 52) = (ushort)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nLeftBlockLen2, n, ref nValue); // 使用時文字部の長さ
                *(ushort*)((byte*)pDat + 72920 + 22 + n * 52) = (ushort)nValue;

                // The unused-text length at +16 sits before the number-part length at +20.
                propRec.GetValue((int)E_RECKEY_IX.nLeftBlockLen3, n, ref nValue); // 未使用時文字部の長さ
                *(ushort*)((byte*)pDat + 72920 + 16 + n * 52) = (ushort)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nLeftBlockCarNum, n, ref nValue); // カーソル番号部位置
                *(ushort*)((byte*)pDat + 72920 + 18 + n * 52) = (ushort)nValue;

                // The cursor position for the used part at +14 fills the gap between the width at
                // +12 and the length at +16.
                propRec.GetValue((int)E_RECKEY_IX.nLeftBlockCarUse, n, ref nValue); // カーソル使用部位置
                *(ushort*)((byte*)pDat + 72920 + 14 + n * 52) = (ushort)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nLeftBlockCarNuse, n, ref nValue); // カーソル未使用部位置
                *(ushort*)((byte*)pDat + 72920 + 24 + n * 52) = (ushort)nValue;

                // From +26 to +46 the position fields follow key order in two-byte steps.
                propRec.GetValue((int)E_RECKEY_IX.nLeftNumPosX1, n, ref nValue); // 番号部位置X
                *(ushort*)((byte*)pDat + 72920 + 26 + n * 52) = (ushort)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nLeftNumPosX2, n, ref nValue); // 使用時文字部位置X
                *(ushort*)((byte*)pDat + 72920 + 28 + n * 52) = (ushort)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nLeftNumPosX3, n, ref nValue); // 未使用時文字部位置X
                *(ushort*)((byte*)pDat + 72920 + 30 + n * 52) = (ushort)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nLeftNumPosY1, n, ref nValue); // 番号部位置Y
                *(ushort*)((byte*)pDat + 72920 + 32 + n * 52) = (ushort)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nLeftNumPosY2, n, ref nValue); // 使用時文字部位置Y
                *(ushort*)((byte*)pDat + 72920 + 34 + n * 52) = (ushort)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nLeftNumPosY3, n, ref nValue); // 未使用時文字部位置Y
                *(ushort*)((byte*)pDat + 72920 + 36 + n * 52) = (ushort)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nLeftNumPos2X1, n, ref nValue); // 番号部位置X
                *(ushort*)((byte*)pDat + 72920 + 38 + n * 52) = (ushort)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nLeftNumPos2X2, n, ref nValue); // 使用時文字部位置X
                *(ushort*)((byte*)pDat + 72920 + 40 + n * 52) = (ushort)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nLeftNumPos2X3, n, ref nValue); // 未使用時文字部位置X
                *(ushort*)((byte*)pDat + 72920 + 42 + n * 52) = (ushort)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nLeftNumPos2Y1, n, ref nValue); // 番号部位置Y
                *(ushort*)((byte*)pDat + 72920 + 44 + n * 52) = (ushort)nValue;

                // The last field of a block, at +46 and +47, ends at 72967 for block 0. Nothing in
                // the block is written after it.
                propRec.GetValue((int)E_RECKEY_IX.nLeftNumPos2Y2, n, ref nValue); // 使用時文字部位置Y
                *(ushort*)((byte*)pDat + 72920 + 46 + n * 52) = (ushort)nValue;
            }
            #endregion

            #region "シリーズセット"

            // 128 eight-byte series records run from 73020 to 74043. The series name follows
            // directly at 74044, so a wider record would overwrite it.
            for (n = 0; n < 128; n++)
            {
                // The first byte of record n is 73020 + 8n, one before the base named in the code.
                // For n = 3 that gives 73044.
                propRec.GetValue((int)E_RECKEY_IX.nOffsetCount, n, ref nValue); // 開始スクロールカウンタ値
                *((byte*)pDat + 73021 - 1 + n * 8) = (byte)nValue;

                // Byte 73021 + 8n.
                propRec.GetValue((int)E_RECKEY_IX.nScrollCount, n, ref nValue); // スクロールカウンタ値
                *((byte*)pDat + 73021 + (n * 8)) = (byte)nValue;

                // A 16-bit event value at +1 and +2 from the base. For n = 3 that is 73046 and
                // 73047.
                propRec.GetValue((int)E_RECKEY_IX.nEventData, n, ref nValue);
                *(ushort*)((byte*)pDat + 73021 + 1 + (n * 8)) = (ushort)nValue;

                // The master/sub byte at +3 and the switching-method byte at +4 close the record.
                // Bytes +5 and +6 are not written.
                propRec.GetValue((int)E_RECKEY_IX.nMasterNumSeriesSet, n, ref nValue); // マスターとサブ
                *((byte*)pDat + 73021 + 3 + (n * 8)) = (byte)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nChangeSeriesSet, n, ref nValue); // 切り換え方法
                *((byte*)pDat + 73021 + 4 + (n * 8)) = (byte)nValue;
            }
            #endregion

            //シリーズ名
            propRec.GetValue((int)E_RECKEY_IX.sSeriesName, ref sValue);
            // The series name is 33 bytes, from 74044 to 74076. The parking positions begin at
            // 74080.
            SetStringUtf8((byte*)pDat + 74044, 33, sValue);

            #region "動作設定"
            // Seven one-byte parking positions, from 74080 to 74086.
            for (n = 0; n < 7; n++)
            {
                propRec.GetValue((int)E_RECKEY_IX.nParkingPos, n, ref nValue); // 自走駐車位置
                *((byte*)pDat + 74080 + n) = (byte)nValue;
            }

            // Six 16-byte records from 74088. The bytes written are +0 to +4, +8, +9, +12 and +13,
            // and the others stay as they were. 74088 + 6 * 16 = 74184, where the next table
            // begins.
            for (n = 0; n < 6; n++)
            {
                // Each record's switch sits at 74088 + 16n, one before the time byte. For n = 1
                // that is 74104 and 74105.
                propRec.GetValue((int)E_RECKEY_IX.nKaimonEnaSwitch, n, ref nValue); // 開門時間延長自走装置入換スイッチ
                *((byte*)pDat + 74089 - 1 + 16 * n) = (byte)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nKaimonTime, n, ref nValue); // 開門時間延長時間
                *((byte*)pDat + 74089 + 16 * n) = (byte)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nKaimonEnaSigTime, n, ref nValue); // 開門時間延長自走装置入換信号時間
                *((byte*)pDat + 74089 + 1 + 16 * n) = (byte)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nMoveEnaCondTime, n, ref nValue); // 移動可能条件時間
                *((byte*)pDat + 74089 + 2 + 16 * n) = (byte)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nMoveEnaSw, n, ref nValue); // 移動可能時間延長自走装置入換スイッチ
                *((byte*)pDat + 74089 + 3 + 16 * n) = (byte)nValue;

                // The forced switch jumps to +8 from the record start, leaving +5 to +7 of the
                // record unwritten.
                propRec.GetValue((int)E_RECKEY_IX.nMoveEnaForceSw, n, ref nValue); // 移動可能時間延長強制入換スイッチ
                *((byte*)pDat + 74089 + 7 + 16 * n) = (byte)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nMoveEnaForceTime, n, ref nValue); // 移動可能時間延長強制時間
                *((byte*)pDat + 74089 + 8 + 16 * n) = (byte)nValue;

                // The day increment and its notice position take +12 and +13.
                propRec.GetValue((int)E_RECKEY_IX.nMoveEnaTime, n, ref nValue); // 移動可能時間延長日増分
                *((byte*)pDat + 74089 + 11 + 16 * n) = (byte)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nMoveEnaTimeDayPt, n, ref nValue); // 移動可能時間延長日増分告知位置
                *((byte*)pDat + 74089 + 12 + 16 * n) = (byte)nValue;
            }
            #endregion

            #region "動作設定2"
            // 16 records of 204 bytes starting at 74184. Each has seven switch bytes, a gap byte,
            // two counters at +8 and +9, two gap bytes, and twelve 16-byte sub-records from +12.
            // 74184 + 16 * 204 = 77448, the detail-setting field.
            for (n = 0; n < 16; n++)
            {
                // The seven switch bytes sit at 74184 + 204n + j, before the counters at 74192.
                for (j = 0; j < 7; j++)
                {
                    // This GetValue overload takes two indexes, the record n and the slot j.
                    propRec.GetValue((int)E_RECKEY_IX.nEnaForceSw, n, j, ref nValue);
                    *((byte*)pDat + 74192 - 8 + 204 * n + j) = (byte)nValue;
                }

                // The counters sit at 74192 + 204n and one byte after, inside the gap left between
                // the switches and the sub-records.
                propRec.GetValue((int)E_RECKEY_IX.nForceCnt, n, ref nValue);
                *((byte*)pDat + 74192 + 204 * n) = (byte)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nSecCnt, n, ref nValue);
                *((byte*)pDat + 74192 + 1 + 204 * n) = (byte)nValue;

                // l (0 to 1) and k (0 to 5) pick sub-record 6l + k, so indexes 0 to 11 cover the
                // 192 bytes from +12 to +203 of the record.
                for (l = 0; l < 2; l++)
                {
                    for (k = 0; k < 6; k++)
                    {
                        // Example: n = 1, l = 1, k = 2 gives sub-record 8, starting at 74192 + 204
                        // + 4 + 128 = 74528. The brake time at +4 then lands at 74532. The
                        // sub-record uses the same +0, +1, +2, +3, +4, +8, +9, +12, +13 pattern as
                        // the table at 74088.
                        propRec.GetValue((int)E_RECKEY_IX.nPriNoKaimonSw, n, l, k, ref nValue);
                        *((byte*)pDat + 74192 + 204 * n + 5 - 1 + 16 * (6 * l + k)) = (byte)nValue;

                        // +5 in these expressions stands for the sub-record's second byte, since
                        // each sub-record starts at 74192 + 204n + 4.
                        propRec.GetValue((int)E_RECKEY_IX.nPriNoEnaTimeSw, n, l, k, ref nValue);
                        *((byte*)pDat + 74192 + 204 * n + 5 + 16 * (6 * l + k)) = (byte)nValue;

                        propRec.GetValue((int)E_RECKEY_IX.nPriNoEnaStartTime, n, l, k, ref nValue);
                        *((byte*)pDat + 74192 + 204 * n + 5 + 1 + 16 * (6 * l + k)) = (byte)nValue;

                        propRec.GetValue((int)E_RECKEY_IX.nPriNoKeepTime, n, l, k, ref nValue);
                        *((byte*)pDat + 74192 + 204 * n + 5 + 2 + 16 * (6 * l + k)) = (byte)nValue;

                        propRec.GetValue((int)E_RECKEY_IX.nPriNoBrakeTime, n, l, k, ref nValue);
                        *((byte*)pDat + 74192 + 204 * n + 5 + 3 + 16 * (6 * l + k)) = (byte)nValue;

                        // The forced fields start at +8 of the sub-record, leaving +5 to +7
                        // untouched.
                        propRec.GetValue((int)E_RECKEY_IX.nPriNoForceSw, n, l, k, ref nValue);
                        *((byte*)pDat + 74192 + 204 * n + 5 + 7 + 16 * (6 * l + k)) = (byte)nValue;

                        propRec.GetValue((int)E_RECKEY_IX.nForceNaStart, n, l, k, ref nValue);
                        *((byte*)pDat + 74192 + 204 * n + 5 + 8 + 16 * (6 * l + k)) = (byte)nValue;

                        propRec.GetValue((int)E_RECKEY_IX.nForceNoKeepTime, n, l, k, ref nValue);
                        *((byte*)pDat + 74192 + 204 * n + 5 + 11 + 16 * (6 * l + k)) = (byte)nValue;

                        // The last byte written in a sub-record is +13, and +14 and +15 are left
                        // as they were.
                        propRec.GetValue((int)E_RECKEY_IX.nForceNoBrakeTime, n, l, k, ref nValue);
                        *((byte*)pDat + 74192 + 204 * n + 5 + 12 + 16 * (6 * l + k)) = (byte)nValue;
                    }
                }
            }
            #endregion

            //詳細設定番号
            propRec.GetValue((int)E_RECKEY_IX.nDetailSetNum, ref nValue); // 詳細設定番号
            *(ushort*)((byte*)pDat + 77448) = (ushort)nValue;

            // The block-setting number is one byte at 77450, just after the 16-bit detail number
            // at 77448 and 77449.
            propRec.GetValue((int)E_RECKEY_IX.nDetailSetNumLeftBl, ref nValue); // ブロック設定番号
            *((byte*)pDat + 77450) = (byte)nValue;

            // 後着優先
            propRec.GetValue((int)E_RECKEY_IX.nLateOriorityFlag, ref nValue);
            *((byte*)pDat + 77451) = (byte)nValue;

            #region "全サインセット"

            // 128 twelve-byte sign records from 77452 to 78987. Record n = 1 has its kind at
            // 77464, its counter at 77466, X at 77472 and Y at 77474.
            for (n = 0; n < 128; n++)
            {
                // The 16-bit kind opens the record at 77454 - 2 + 12n, taking two bytes before the
                // base named in the code.
                propRec.GetValue((int)E_RECKEY_IX.nAllSigSKind, n, ref nValue);
                *(ushort*)((byte*)pDat + 77454 - 2 + 12 * n) = (ushort)nValue;

                // The counter and the mode bits are single bytes at +2 and +3 from the record
                // start.
                propRec.GetValue((int)E_RECKEY_IX.nAllSigCntr, n, ref nValue);
                *((byte*)pDat + 77454 + 12 * n) = (byte)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nAllSigModeBits, n, ref nValue);
                *((byte*)pDat + 77454 + 1 + 12 * n) = (byte)nValue;

                // The four figure bytes run contiguously from +4 to +7 of the record.
                propRec.GetValue((int)E_RECKEY_IX.nAllSigFig1, n, ref nValue);
                *((byte*)pDat + 77454 + 2 + 12 * n) = (byte)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nAllSigFig2, n, ref nValue);
                *((byte*)pDat + 77454 + 3 + 12 * n) = (byte)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nAllSigFig3, n, ref nValue);
                *((byte*)pDat + 77454 + 4 + 12 * n) = (byte)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nAllSigFig4, n, ref nValue);
                *((byte*)pDat + 77454 + 5 + 12 * n) = (byte)nValue;

                // X and Y are 16-bit values at +8 and +10, which closes the 12-byte record
                // exactly.
                propRec.GetValue((int)E_RECKEY_IX.nAllSigX, n, ref nValue);
                *(ushort*)((byte*)pDat + 77454 + 6 + 12 * n) = (ushort)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nAllSigY, n, ref nValue);
                *(ushort*)((byte*)pDat + 77454 + 8 + 12 * n) = (ushort)nValue;
            }

            #endregion

            #region "運転設定"

            // 128 one-byte entries from 78988 to 79115. The operation settings follow at 79116.
            for (n = 0; n < 128; n++)
            {
                propRec.GetValue((int)E_RECKEY_IX.nSchedNameChange, n, ref nValue); //スケジュール名称未使用文字
                *((byte*)pDat + 78988 + n) = (byte)nValue;
            }
            #endregion

            // 割り込み
            propRec.GetValue((int)E_RECKEY_IX.nIntercallMode, ref nValue); // 割込み
            *((byte*)pDat + 79116) = (byte)nValue;

            //「１」出始め回数
            propRec.GetValue((int)E_RECKEY_IX.nFirstTimes1, ref nValue);
            *((byte*)pDat + 79117) = (byte)nValue;

            //「１」下降速度段変更
            propRec.GetValue((int)E_RECKEY_IX.nLdSpdgrd1, ref nValue);
            *((byte*)pDat + 79118) = (byte)nValue;

            //「１」出庫ドア切替判定
            propRec.GetValue((int)E_RECKEY_IX.nLvCnvDecs1, ref nValue);
            *((byte*)pDat + 79119) = (byte)nValue;

            //「１」ドアブロック出始め回数
            propRec.GetValue((int)E_RECKEY_IX.nFirstTimesBlk1, ref nValue);
            *((byte*)pDat + 79120) = (byte)nValue;

            //未調整検出時間
            propRec.GetValue((int)E_RECKEY_IX.nChkNotAdjust, ref nValue);
            *((byte*)pDat + 79121) = (byte)nValue;

            // Four bytes at 79124 to 79127. Bytes 79122 and 79123 are not written.
            for (n = 0; n < 4; n++)
            {
                propRec.GetValue((int)E_RECKEY_IX.nSignIdNotifyComplete, n, ref nValue);
                *((byte*)pDat + 79124 + n) = (byte)nValue;
            }

            // 二方向２段運転
            propRec.GetValue((int)E_RECKEY_IX.nTwoWay2mode, ref nValue);
            *((byte*)pDat + 79128) = (byte)nValue;

            // ２段目階床
            propRec.GetValue((int)E_RECKEY_IX.nTwoWay2f, ref nValue);
            *((byte*)pDat + 79129) = (byte)nValue;

            #region "パレット配置定義"

            // 128 layout records of 516 bytes (128 * 4 + 4) from 79132, ending at 145179. The row
            // count and type fill the first two bytes, and 128 four-byte slots follow from +4.
            for (n = 0; n < 128; n++)
            {
                // 79133 - 1 + 516n puts the row count in the first byte of the record.
                propRec.GetValue((int)E_RECKEY_IX.nRowsNum, n, ref nValue); //段数
                *((byte*)pDat + 79133 - 1 + (128 * 4 + 4) * n) = (byte)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nRowsType, n, ref nValue); //配置タイプ
                *((byte*)pDat + 79133 + (128 * 4 + 4) * n) = (byte)nValue;

                // Inner slot j of record n starts at 79136 + 516n + 4j. For n = 2 and j = 5 the
                // door byte is at 80188 and the 16-bit entrance at 80190 and 80191.
                for (j = 0; j < 128; j++)
                {
                    propRec.GetValue((int)E_RECKEY_IX.nParkingDoor, n, j, ref nValue); //パレットテーブルドア
                    *((byte*)pDat + 79133 + 3 + (128 * 4 + 4) * n + 4 * j) = (byte)nValue;

                    // The entrance value takes the last two bytes of the slot, and the slot's
                    // second byte is left unwritten.
                    propRec.GetValue((int)E_RECKEY_IX.nEntrance, n, j, ref nValue); //入口
                    *(ushort*)((byte*)pDat + 79133 + 3 + 2 + (128 * 4 + 4) * n + 4 * j) = (ushort)nValue;
                }
            }

            #endregion

            // BP台車数
            propRec.GetValue((int)E_RECKEY_IX.nCarCntOfCar, ref nValue);
            *((byte*)pDat + 145180) = (byte)nValue;

            // Byte 145181 follows the count at 145180. Bytes 145182 and 145183 are not written
            // before the pallet table.
            propRec.GetValue((int)E_RECKEY_IX.nBpNoAssignMent, ref nValue);
            *((byte*)pDat + 145181) = (byte)nValue;

            #region "使用パレット"

            // Same 516-byte layout as the placement table, starting at 145184. 145184 + 128 * 516
            // = 211232, where the second car count is stored.
            for (n = 0; n < 128; n++)
            {
                propRec.GetValue((int)E_RECKEY_IX.nUseSw, n, ref nValue);
                *((byte*)pDat + 145185 - 1 + (128 * 4 + 4) * n) = (byte)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nStStatSw, n, ref nValue);
                *((byte*)pDat + 145185 + (128 * 4 + 4) * n) = (byte)nValue;

                for (j = 0; j < 128; j++)
                {
                    // Car index and column number share the four-byte slot layout of the door and
                    // entrance table.
                    propRec.GetValue((int)E_RECKEY_IX.nCarIndex, n, j, ref nValue);
                    *((byte*)pDat + 145185 + 3 + (128 * 4 + 4) * n + 4 * j) = (byte)nValue;

                    propRec.GetValue((int)E_RECKEY_IX.nColNo, n, j, ref nValue);
                    *(ushort*)((byte*)pDat + 145185 + 3 + 2 + (128 * 4 + 4) * n + 4 * j) = (ushort)nValue;
                }
            }

            #endregion

            // BP台車数
            propRec.GetValue((int)E_RECKEY_IX.nCarCntOfCar2, ref nValue);
            *((byte*)pDat + 211232) = (byte)nValue;

            // The second car group mirrors the first, with its header at 211232 and 211233.
            propRec.GetValue((int)E_RECKEY_IX.nBpNoAssignMent2, ref nValue);
            *((byte*)pDat + 211233) = (byte)nValue;

            #region "使用パレット"

            // The second pallet table starts at 211236 and ends at 277283, just before the third
            // group's header at 277284.
            for (n = 0; n < 128; n++)
            {
                propRec.GetValue((int)E_RECKEY_IX.nUseSw2, n, ref nValue);
                *((byte*)pDat + 211237 - 1 + (128 * 4 + 4) * n) = (byte)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nStStatSw2, n, ref nValue);
                *((byte*)pDat + 211237 + (128 * 4 + 4) * n) = (byte)nValue;

                for (j = 0; j < 128; j++)
                {
                    propRec.GetValue((int)E_RECKEY_IX.nCarIndex2, n, j, ref nValue);
                    *((byte*)pDat + 211237 + 3 + (128 * 4 + 4) * n + 4 * j) = (byte)nValue;

                    // The 16-bit column number is at slot +2 and +3, as in the first pallet table.
                    propRec.GetValue((int)E_RECKEY_IX.nColNo2, n, j, ref nValue);
                    *(ushort*)((byte*)pDat + 211237 + 3 + 2 + (128 * 4 + 4) * n + 4 * j) = (ushort)nValue;
                }
            }

            #endregion

            // BP台車数
            propRec.GetValue((int)E_RECKEY_IX.nCarCntOfCar3, ref nValue);
            *((byte*)pDat + 277284) = (byte)nValue;

            // The third group has no pallet table here, only three header bytes at 277284 to
            // 277286.
            propRec.GetValue((int)E_RECKEY_IX.nBpNoAssignMent3, ref nValue);
            *((byte*)pDat + 277285) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nBp3rdProc, ref nValue);
            *((byte*)pDat + 277286) = (byte)nValue;

            #region "リフタ"

            // Two four-byte-stride tables: the level, the switch and switch 2 at 277288 + 4n to
            // +2, then switches 3 and 4 at 277304 + 4n and +1. For n = 2 that gives 277296,
            // 277297, 277298, 277312 and 277313.
            for (n = 0; n < 4; n++)
            {
                propRec.GetValue((int)E_RECKEY_IX.nHoistLevelNum, n, ref nValue);
                *((byte*)pDat + 277289 - 1 + 4 * n) = (byte)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nHoistSw, n, ref nValue);
                *((byte*)pDat + 277289 + 4 * n) = (byte)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nHoistSw2, n, ref nValue);
                *((byte*)pDat + 277289 + 1 + 4 * n) = (byte)nValue;

                // The +15 added to 277289 lands on 277304, just past the end of the first table
                // (277288 + 4 * 4).
                propRec.GetValue((int)E_RECKEY_IX.nHoistSw3, n, ref nValue);
                *((byte*)pDat + 277289 + 15 + 4 * n) = (byte)nValue;

                // Switch 4 is the byte after switch 3. The last write, for n = 3, is at 277317.
                propRec.GetValue((int)E_RECKEY_IX.nHoistSw4, n, ref nValue);
                *((byte*)pDat + 277289 + 16 + 4 * n) = (byte)nValue;
            }

            #endregion

            // Bytes 277320 and 277321 follow the lifter tables directly. The 16-bit time takes
            // 277322 and 277323.
            propRec.GetValue((int)E_RECKEY_IX.nParErrSw, ref nValue);
            *((byte*)pDat + 277320) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nParErrSw2, ref nValue);
            *((byte*)pDat + 277321) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nParErrTime, ref nValue);
            *(ushort*)((byte*)pDat + 277322) = (ushort)nValue;

            #region "パレットオプションスイッチ"

            // Two 128-byte tables. Option selects run from 277324 to 277451 and output selects
            // from 277452 to 277579.
            for (n = 0; n < 128; n++)
            {
                propRec.GetValue((int)E_RECKEY_IX.nOptSelect, n, ref nValue);
                *((byte*)pDat + 277452 - 128 + n) = (byte)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nOutputSelect, n, ref nValue);
                *((byte*)pDat + 277452 + n) = (byte)nValue;
            }

            #endregion

            // 頭出し残り
            propRec.GetValue((int)E_RECKEY_IX.z_Hold1_277580, ref nValue);
            *((byte*)pDat + 277580) = (byte)nValue;

            // Four reserved single bytes, 277580 to 277583, written like any other setting.
            propRec.GetValue((int)E_RECKEY_IX.z_Hold2_277581, ref nValue);
            *((byte*)pDat + 277581) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.z_Hold3_277582, ref nValue);
            *((byte*)pDat + 277582) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.z_Hold4_277583, ref nValue);
            *((byte*)pDat + 277583) = (byte)nValue;

            #region "駐車位置ごとのパレット外使用優先順位"
            // 30 four-byte entries from 277584 to 277703, with three bytes used in each. Entry n =
            // 2 takes 277592, 277593 and 277594.
            for (n = 0; n < 30; n++)
            {
                propRec.GetValue((int)E_RECKEY_IX.nAddInOutOutUse1, n, ref nValue);
                *((byte*)pDat + 277585 - 1 + 4 * n) = (byte)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nAddInOutOutUse2, n, ref nValue);
                *((byte*)pDat + 277585 + 4 * n) = (byte)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nAddInOutOutUse3, n, ref nValue);
                *((byte*)pDat + 277585 + 1 + 4 * n) = (byte)nValue;
            }
            #endregion

            // 頭出し残り
            propRec.GetValue((int)E_RECKEY_IX.x_Hold2_277704, ref nValue);
            *((byte*)pDat + 277704) = (byte)nValue;

            // Byte 277705 follows the reserved byte at 277704.
            propRec.GetValue((int)E_RECKEY_IX.nKindFltSw, ref nValue);
            *((byte*)pDat + 277705) = (byte)nValue;

            // 128 title slots of 52 bytes from 277708, each written with width 49. 277708 + 128 *
            // 52 = 284364, the start of the second-machine settings.
            for (n = 0; n < 128; n++)
            {
                propRec.GetValue((int)E_RECKEY_IX.sKindFltTitle, n, ref sValue);
                // Width 49 leaves the last three bytes of each 52-byte slot unwritten.
                SetStringUtf8((byte*)pDat + 277708 + 52 * n, 49, sValue);
            }

            #region "２号機補完"

            // Three one-byte settings at 284364 to 284366.
            propRec.GetValue((int)E_RECKEY_IX.nCar2ndSupAction, ref nValue); // 補完動作
            *((byte*)pDat + 284364) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nCar2ndSupType, ref nValue); // 補完台車種別
            *((byte*)pDat + 284365) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nCar2ndSupCondition, ref nValue); // 補完条件
            *((byte*)pDat + 284366) = (byte)nValue;

            // 128 one-byte floor counts from 284368 to 284495.
            for (n = 0; n < 128; n++)
            {
                propRec.GetValue((int)E_RECKEY_IX.nCar2ndSupFlrCnt, n, ref nValue);
                *((byte*)pDat + 284368 + n) = (byte)nValue;
            }

            // Four timing bytes at 284496 to 284499.
            propRec.GetValue((int)E_RECKEY_IX.nCar2ndSupTimeOnEnt, ref nValue); // 入庫時
            *((byte*)pDat + 284496) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nCar2ndSupTimeOnLifo, ref nValue); // 出庫時（後入れ先出し）
            *((byte*)pDat + 284497) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nCar2ndSupTimeOnFifo, ref nValue); // 出庫時（先入れ後出し）
            *((byte*)pDat + 284498) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nCar2ndSupTimeOnRel, ref nValue); // 補完解除
            *((byte*)pDat + 284499) = (byte)nValue;

            // 40 one-byte parking switches from 284504 to 284543.
            for (n = 0; n < 40; n++)
            {
                propRec.GetValue((int)E_RECKEY_IX.nCar2ndSupParking, n, ref nValue); // 駐車位置スイッチ
                *((byte*)pDat + 284504 + n) = (byte)nValue;
            }

            #endregion

            propRec.GetValue((int)E_RECKEY_IX.nMachno2ImageDetail, ref nValue); // 2号機画面詳細表示スイッチ
            *((byte*)pDat + 284544) = (byte)nValue;

            // A boolean stored as 1 or 0 in byte 284545.
            propRec.GetValue((int)E_RECKEY_IX.bEntMode2Sw, ref bValue); // 2号機入出庫モード仮決め使用有無
            *((byte*)pDat + 284545) = (byte)(bValue ? 1 : 0);

            // Bytes 284548 to 284550 hold three one-byte parking settings.
            propRec.GetValue((int)E_RECKEY_IX.nMonLIFOParkable, ref nValue); //モニタLIFO駐車可能確認許可
            *((byte*)pDat + 284548) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nSanoUmeParkabel, ref nValue); //埋め無し駐車不可設定
            *((byte*)pDat + 284549) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nUmeParkingSp, ref nValue); //埋め無し時に駐車可能な段
            *((byte*)pDat + 284550) = (byte)nValue;

            // 128 bytes from 284552 to 284679.
            for (n = 0; n < 128; n++)
            {
                propRec.GetValue((int)E_RECKEY_IX.nARaEntPrgTime, n, ref nValue);
                *((byte*)pDat + 284552 + n) = (byte)nValue;
            }

            #region "入出庫ＦＩＦＯ関連"

            // The FIFO flags sit at 284680 and 284681, and the 128-byte table follows at 284684.
            propRec.GetValue((int)E_RECKEY_IX.nS1stTimeEntOff, ref nValue); // 初回入庫中か否か
            *((byte*)pDat + 284680) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nS2ndTimeEntOff, ref nValue); // ２回目入庫中か否か
            *((byte*)pDat + 284681) = (byte)nValue;

            // Table entries take 284684 to 284811, right before the pallet-number strings.
            for (n = 0; n < 128; n++)
            {
                propRec.GetValue((int)E_RECKEY_IX.nFifoRecTbl, n, ref nValue);
                *((byte*)pDat + 284684 + n) = (byte)nValue;
            }

            #endregion

            #region "各リフタ高速自走参加パレット"
            // Eight 52-byte string slots from 284812, written with width 49. 284812 + 8 * 52 =
            // 285228, the next setting.
            for (n = 0; n < 8; n++)
            {
                propRec.GetValue((int)E_RECKEY_IX.sQckCarryPalNo, n, ref sValue);
                SetStringUtf8((byte*)pDat + 284812 + 52 * n, 49, sValue);
            }
            #endregion

            // Three bytes at 285228 to 285230.
            propRec.GetValue((int)E_RECKEY_IX.nModifyFlrEna, ref nValue); // 階床数自動修正の有無
            *((byte*)pDat + 285228) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nModifyAffectFlr, ref nValue); // 階床数自動修正の影響階床数
            *((byte*)pDat + 285229) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nModFlrMaxFlr, ref nValue); // 修正後最大階床
            *((byte*)pDat + 285230) = (byte)nValue;

            // Bytes 285236 to 285239 hold one-byte settings, and two 16-bit values follow at
            // 285240 and 285242.
            propRec.GetValue((int)E_RECKEY_IX.nReadAt3Floor, ref nValue); // 3階床目コード読み
            *((byte*)pDat + 285236) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.bReadAt3Floor, ref bValue); // 3階床目コード読み有無
            *((byte*)pDat + 285237) = (byte)(bValue ? 1 : 0);

            propRec.GetValue((int)E_RECKEY_IX.nComLtSw, ref nValue); // 3階床目コード有効時接続LT数量
            *((byte*)pDat + 285238) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nComLt3SwBase, ref nValue); //3コンLT階床数拡張有効基準LT数量
            *((byte*)pDat + 285239) = (byte)nValue;

            // The 16-bit offset keeps only the low 16 bits of nValue.
            propRec.GetValue((int)E_RECKEY_IX.nFloorOffset, ref nValue); // 3階床目コード差分オフセット値
            *(ushort*)((byte*)pDat + 285240) = (ushort)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nMachNo2FlorDataUse, ref nValue);
            *(ushort*)((byte*)pDat + 285242) = (ushort)nValue;

            // Three 16-byte records from 285248 to 285295. Each has three four-byte arrays at +0,
            // +4 and +8, then a flag at +12 and a status at +13.
            for (n = 0; n < 3; n++)
            {
                // New four-element arrays on each pass. The copy loop reads indexes 0 to 3 of
                // whatever arrays GetValue leaves in them.
                byte[] bia = new byte[4];
                byte[] bib = new byte[4];
                byte[] bic = new byte[4];

                propRec.GetValue((int)E_RECKEY_IX.nCurFnc,
                        n, ref bia);

                propRec.GetValue((int)E_RECKEY_IX.nExtAct,
                        n, ref bib);

                propRec.GetValue((int)E_RECKEY_IX.nNxtDoor,
                        n, ref bic);

                // For n = 1, bia goes to 285264 to 285267, bib to 285268 to 285271 and bic to
                // 285272 to 285275.
                for (m = 0; m < 4; m++)
                {
                    *((byte*)pDat + 285260 - 12 + 16 * n + m) = bia[m];
                    *((byte*)pDat + 285260 - 8 + 16 * n + m) = bib[m];
                    *((byte*)pDat + 285260 - 4 + 16 * n + m) = bic[m];
                }

                // The boolean flag becomes 1 or 0 at 285260 + 16n.
                propRec.GetValue((int)E_RECKEY_IX.bUseCntUpDown, n, ref bValue);
                *((byte*)pDat + 285260 + 16 * n) = (byte)(bValue ? 1 : 0);

                propRec.GetValue((int)E_RECKEY_IX.nCessOperStatus, n, ref nValue);
                *((byte*)pDat + 285260 + 1 + 16 * n) = (byte)nValue;
            }

            // Byte 285296 follows the three 16-byte records directly.
            propRec.GetValue((int)E_RECKEY_IX.nAallRunEnaEna, ref nValue); //全部用段指示自走完了設定有無
            *((byte*)pDat + 285296) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.bAllRunDataControl, ref bValue); //段指示自走時使用できないパレットデータの制御
            *((byte*)pDat + 285297) = (byte)(bValue ? 1 : 0);

            propRec.GetValue((int)E_RECKEY_IX.nAllRunDataReadingCal, ref nValue); //段指示自走時使用できないパレットデータ演算条件
            *((byte*)pDat + 285298) = (byte)nValue;

            // Two 64-byte arrays: bya goes to 285300 to 285363 and byb to 285364 to 285427.
            byte[] bya = new byte[64];
            byte[] byb = new byte[64];
            propRec.GetValue((int)E_RECKEY_IX.nUsedBpTable, ref bya); //段指示自走時使用できないパレットデータ演算条件(使用データ)

            propRec.GetValue((int)E_RECKEY_IX.nModeBit, ref byb); //段指示自走時使用できないパレットデータ演算条件(演算モードビット)

            // The copy loop reads 64 elements of each array, so both must have at least 64 after
            // the GetValue calls.
            for (j = 0; j < 64; j++)
            {
                *((byte*)pDat + 285364 - 64 + j) = bya[j];
                *((byte*)pDat + 285364 + j) = byb[j];
            }

            // Byte 285428. The string fields start at 285432.
            propRec.GetValue((int)E_RECKEY_IX.nBp3ConCtlCond, ref nValue); //３段目以降配置使用制御条件
            *((byte*)pDat + 285428) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.sShortConPlc1, ref sValue); //テーブル短縮名称１
            // Width 64 ends exactly at 285496, where the second short name starts, so these two
            // fields are back to back.
            SetStringUtf8((byte*)pDat + 285432, 64, sValue);

            propRec.GetValue((int)E_RECKEY_IX.sShortConPlc2, ref sValue); //テーブル短縮名称２
            SetStringUtf8((byte*)pDat + 285496, 64, sValue);

            propRec.GetValue((int)E_RECKEY_IX.sJikyConPlc1, ref sValue);
            // A 256-byte field ending at 285815, right before the condition switch at 285816.
            SetStringUtf8((byte*)pDat + 285560, 256, sValue);

            propRec.GetValue((int)E_RECKEY_IX.nUseCondition, ref nValue); // 使用条件スイッチ
            *((byte*)pDat + 285816) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.sShortConPlc3, ref sValue);
            // The next two 64-byte names and the 256-byte field mirror the first set: 285820,
            // 285884 and 285948, ending at 286203.
            SetStringUtf8((byte*)pDat + 285820, 64, sValue);

            propRec.GetValue((int)E_RECKEY_IX.sShortConPlc4, ref sValue);
            SetStringUtf8((byte*)pDat + 285884, 64, sValue);

            propRec.GetValue((int)E_RECKEY_IX.sJikyConPlc2, ref sValue);
            SetStringUtf8((byte*)pDat + 285948, 256, sValue);

            // Byte 286204, followed by three booleans at 286205 to 286207.
            propRec.GetValue((int)E_RECKEY_IX.nSanoUmeCmd, ref nValue);
            *((byte*)pDat + 286204) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.bVatchmen, ref bValue); // ウォッチマン
            *((byte*)pDat + 286205) = (byte)(bValue ? 1 : 0);

            propRec.GetValue((int)E_RECKEY_IX.bMutualDataUnMatch, ref bValue); // 相手データ不一致
            *((byte*)pDat + 286206) = (byte)(bValue ? 1 : 0);

            propRec.GetValue((int)E_RECKEY_IX.bAutomaticProcess, ref bValue); // 自動処理中
            *((byte*)pDat + 286207) = (byte)(bValue ? 1 : 0);

            // The 16-bit timer is at 286212 and 286213. The control byte is at 286214.
            propRec.GetValue((int)E_RECKEY_IX.nCarProcessTspeed, ref nValue); // 自走送りタイマ
            *(ushort*)((byte*)pDat + 286212) = (ushort)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nCessUpDownControl, ref nValue); // 昇降台車指定制御
            *((byte*)pDat + 286214) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.sCessUpDownTunerAsRm, ref sValue); // 昇降台車指定チューナ値 入庫
            // Two 512-byte tuner strings: entry at 286220 to 286731 and exit at 286732 to 287243.
            SetStringUtf8((byte*)pDat + 286220, 512, sValue);

            propRec.GetValue((int)E_RECKEY_IX.sCessUpDownTunerAsLm, ref sValue); // 昇降台車指定チューナ値 出庫
            SetStringUtf8((byte*)pDat + 286732, 512, sValue);

            // 16-bit flag at 287244; the one-byte parking switch follows at 287246.
            propRec.GetValue((int)E_RECKEY_IX.nCar2ndSupSpEna, ref nValue); // 2号機補完特値有効
            *(ushort*)((byte*)pDat + 287244) = (ushort)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nCar2ndSupSpParking, ref nValue); // 2号機補完特値駐車位置スイッチ
            *((byte*)pDat + 287246) = (byte)nValue;

            // This key is read into sValue and written as a 512-byte string at 287252. The next
            // string follows at 287764.
            propRec.GetValue((int)E_RECKEY_IX.nCar2ndSupGTSp, ref sValue); // 2号機押部分段指示強制解除GT特値チューナ値
            SetStringUtf8((byte*)pDat + 287252, 512, sValue);

            propRec.GetValue((int)E_RECKEY_IX.sCar2ndSupLTSp, ref sValue); // 2号機押部分段指示強制解除LT特値チューナ値
            SetStringUtf8((byte*)pDat + 287764, 512, sValue);

            // 16-bit flag at 288276, then a one-byte value at 288278 and a 256-byte string from
            // 288284 to 288539.
            propRec.GetValue((int)E_RECKEY_IX.nCarCarTypeSpEna, ref nValue); // CARINIT特値有効設定
            *(ushort*)((byte*)pDat + 288276) = (ushort)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nCarCarType, ref nValue); // CARINITパレット特値
            *((byte*)pDat + 288278) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.sCarGT, ref sValue); // GT用チューナ値
            SetStringUtf8((byte*)pDat + 288284, 256, sValue);

            // 16-bit value at 288540, then two single bytes at 288542 and 288543.
            propRec.GetValue((int)E_RECKEY_IX.nMan2ndCarCLTpct, ref nValue); // CLT用チューナ値
            *(ushort*)((byte*)pDat + 288540) = (ushort)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nMan2ndCarTimeout, ref nValue); // TIME OUT SPEED
            *((byte*)pDat + 288542) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nMan2ndCarSp2Ctl, ref nValue); // 2号機データ系特値制御
            *((byte*)pDat + 288543) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.sMan2ndCarLT, ref sValue); // LT用チューナ値
            // Two 256-byte strings back to back at 288544 and 288800, ending at 289055.
            SetStringUtf8((byte*)pDat + 288544, 256, sValue);

            propRec.GetValue((int)E_RECKEY_IX.sCar2ndSupGT, ref sValue); // 2号機押部分段指示強制解除GT特値チューナ値
            SetStringUtf8((byte*)pDat + 288800, 256, sValue);

            propRec.GetValue((int)E_RECKEY_IX.sCarInputting, ref sValue); // ユーザメッセージ(入庫中)
            // Two 33-byte user messages at 289056 and 289092. Each starts 36 bytes after the
            // previous one, leaving a three-byte gap.
            SetStringUtf8((byte*)pDat + 289056, 33, sValue);

            propRec.GetValue((int)E_RECKEY_IX.sCarOuting, ref sValue); // ユーザメッセージ(出庫中)
            SetStringUtf8((byte*)pDat + 289092, 33, sValue);

            propRec.GetValue((int)E_RECKEY_IX.sEllipsis, ref sValue); // ユーザメッセージ(・・・)
            // 128 bytes from 289128 to 289255, just before the indirect data table.
            SetStringUtf8((byte*)pDat + 289128, 128, sValue);

            // LT共通間接データ
            for (n = 0; n < 4; n++)
            {
                // Four 260-byte records from 289256. Each has a 256-byte name followed by from and
                // to bytes. The code names the from byte's offset and subtracts 256 for the name.
                propRec.GetValue((int)E_RECKEY_IX.sDirectData, n, ref sValue); // 間接データアドレス名
                // For n = 1 the name goes to 289516 to 289771, and the bytes to 289772 and 289773.
                SetStringUtf8((byte*)pDat + 289512 + 260 * n - 256, 256, sValue);

                // The from and to bytes take +256 and +257 of each record. The last two bytes of
                // each record are not written.
                propRec.GetValue((int)E_RECKEY_IX.nFromNo, n, ref nValue); // 間接データ時データ番号より読出し
                *((byte*)pDat + 289512 + 260 * n) = (byte)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nToNo, n, ref nValue); // 間接データ時データ番号に書込み
                *((byte*)pDat + 289512 + 1 + 260 * n) = (byte)nValue;
            }

            // 16-bit count at 290296, directly after the four records (289256 + 4 * 260).
            propRec.GetValue((int)E_RECKEY_IX.nLtIfDataHissu, ref nValue); // 必要IFデータ数
            *(ushort*)((byte*)pDat + 290296) = (ushort)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nLtIfDataArea, ref nValue); // IFデータ種類
            *((byte*)pDat + 290298) = (byte)nValue;

            // BPLT通過間接データ
            for (n = 0; n < 8; n++)
            {
                // Eight 256-byte strings from 290300 to 292347.
                propRec.GetValue((int)E_RECKEY_IX.sBpltDirectData, n, ref sValue); // 間接データ
                SetStringUtf8((byte*)pDat + 290300 + 256 * n, 256, sValue);
            }

           // A boolean byte at 292348, then the first LAN string at 292352.
           propRec.GetValue((int)E_RECKEY_IX.bLanWebCounterMessage, ref bValue); // カウンターメッセージ含む
           *((byte*)pDat + 292348) = (byte)(bValue ? 1 : 0);

            // LAN-SV仕様拡張通信対応
            propRec.GetValue((int)E_RECKEY_IX.sLanSVFileMoveDir, ref sValue);
            // The LAN server strings are packed back to back. Each one starts where the previous
            // field's width ends, so a width change shifts no offset but overwrites the neighbour.
            SetStringUtf8((byte*)pDat + 292352, 256, sValue);

            propRec.GetValue((int)E_RECKEY_IX.sLanSVIFTablePath, ref sValue);
            SetStringUtf8((byte*)pDat + 292608, 256, sValue);

            propRec.GetValue((int)E_RECKEY_IX.sLanSVSttArea, ref sValue);
            // A 33-byte field, 292864 to 292896. The next 256-byte field starts at 292900.
            SetStringUtf8((byte*)pDat + 292864, 33, sValue);

            propRec.GetValue((int)E_RECKEY_IX.sLanSVFmdDir, ref sValue);
            SetStringUtf8((byte*)pDat + 292900, 256, sValue);

            propRec.GetValue((int)E_RECKEY_IX.sLanSVFmdCtlPrg, ref sValue);
            SetStringUtf8((byte*)pDat + 293156, 256, sValue);

            propRec.GetValue((int)E_RECKEY_IX.sLanSVBlkRemTbl, ref sValue);
            SetStringUtf8((byte*)pDat + 293412, 256, sValue);

            propRec.GetValue((int)E_RECKEY_IX.sLanSVLTSetUpRequestFileDir, ref sValue);
            SetStringUtf8((byte*)pDat + 293668, 256, sValue);

            propRec.GetValue((int)E_RECKEY_IX.sLanSVLTSetUpFileDir, ref sValue);
            // Two 33-byte fields at 293924 and 293960, 36 bytes apart.
            SetStringUtf8((byte*)pDat + 293924, 33, sValue);

            propRec.GetValue((int)E_RECKEY_IX.sLanSVLTSettingsdir, ref sValue);
            SetStringUtf8((byte*)pDat + 293960, 33, sValue);

            // Byte 293996; the next 256-byte string starts at 294000.
            propRec.GetValue((int)E_RECKEY_IX.nLanSVWaitTime, ref nValue);
            *((byte*)pDat + 293996) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.sLanSVFmdDir2, ref sValue);
            SetStringUtf8((byte*)pDat + 294000, 256, sValue);

            // Single bytes at 294256, 294260, 294261 and 294264, then a 16-bit value at 294266.
            propRec.GetValue((int)E_RECKEY_IX.nLanSVTableSize, ref nValue);
            *((byte*)pDat + 294256) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nLanSVGrupConFlg, ref nValue);
            *((byte*)pDat + 294260) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nLanSVWaitClrSig, ref nValue);
            *((byte*)pDat + 294261) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nLanSVAutConUpd, ref nValue);
            *((byte*)pDat + 294264) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nLanSVIFCnfmTiming, ref nValue);
            *(ushort*)((byte*)pDat + 294266) = (ushort)nValue;

            propRec.GetValue((int)E_RECKEY_IX.sAssetIdString, ref sValue);
            // Two 256-byte strings, at 294268 and 294524, ending at 294779.
            SetStringUtf8((byte*)pDat + 294268, 256, sValue);

            propRec.GetValue((int)E_RECKEY_IX.sAssetCkString, ref sValue);
            SetStringUtf8((byte*)pDat + 294524, 256, sValue);

            // 同時入出庫待機機能
            propRec.GetValue((int)E_RECKEY_IX.nUseExtInBufEna, ref nValue);
            *((byte*)pDat + 294780) = (byte)nValue;

            // 128 sixteen-bit values from 294784 to 295039. Slot n = 5 is at 294794.
            for (n = 0; n < 128; n++)
            {
                // This key is written as a 16-bit integer, read through nValue.
                propRec.GetValue((int)E_RECKEY_IX.sUseExtInBufEna, n, ref nValue);
                *(ushort*)((byte*)pDat + 294784 + (n * 2)) = (ushort)nValue;
            }

            // Byte 295040, then a 16-bit value at 295042.
            propRec.GetValue((int)E_RECKEY_IX.num_of_leftLT, ref nValue);
            *((byte*)pDat + 295040) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.input_power_range, ref nValue); // 電動機供給電力範囲
            *(ushort*)((byte*)pDat + 295042) = (ushort)nValue;

            // Five one-byte settings at 295048 to 295052. The booleans are stored as 1 or 0.
            propRec.GetValue((int)E_RECKEY_IX.battery_ana_onoff, ref bValue);
            *((byte*)pDat + 295048) = (byte)(bValue ? 1 : 0);

            propRec.GetValue((int)E_RECKEY_IX.battery_voltage_onoff, ref bValue);
            *((byte*)pDat + 295049) = (byte)(bValue ? 1 : 0);

            propRec.GetValue((int)E_RECKEY_IX.automatic_cassette_connect_fno, ref nValue);
            *((byte*)pDat + 295050) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.automatic_cassette_send_no_update, ref bValue);
            *((byte*)pDat + 295051) = (byte)(bValue ? 1 : 0);

            propRec.GetValue((int)E_RECKEY_IX.automatic_cassette_connect_time_enabled, ref bValue);
            *((byte*)pDat + 295052) = (byte)(bValue ? 1 : 0);

            // Four eight-byte records from 295056 to 295087, using bytes +0 to +6. Record m = 1
            // starts at 295064.
            for (m = 0; m < 4; m++)
            {
                // Written at 295057 - 1 + 8m, the first byte of the record.
                propRec.GetValue((int)E_RECKEY_IX.EntryExitCassetteAutoId, m, ref bValue);
                *((byte*)pDat + 295057 - 1 + 8 * m) = (byte)(bValue ? 1 : 0);

                propRec.GetValue((int)E_RECKEY_IX.EntryExitCassetteAutoType, m, ref bValue);
                *((byte*)pDat + 295057 + 8 * m) = (byte)(bValue ? 1 : 0);

                propRec.GetValue((int)E_RECKEY_IX.CassetteAutoOperationRequest, m, ref bValue); //cassette自動運転要求
                *((byte*)pDat + 295057 + 1 + 8 * m) = (byte)(bValue ? 1 : 0);

                propRec.GetValue((int)E_RECKEY_IX.RestoreProcess, m, ref bValue); //cassette修復運転中監視 [ONOFF]
                *((byte*)pDat + 295057 + 2 + 8 * m) = (byte)(bValue ? 1 : 0);

                propRec.GetValue((int)E_RECKEY_IX.IDSelectionTable, m, ref bValue);
                *((byte*)pDat + 295057 + 3 + 8 * m) = (byte)(bValue ? 1 : 0);

                propRec.GetValue((int)E_RECKEY_IX.CassTypeConvRequestFlag, m, ref bValue); //cassette種別変更要求
                *((byte*)pDat + 295057 + 4 + 8 * m) = (byte)(bValue ? 1 : 0);

                propRec.GetValue((int)E_RECKEY_IX.IdxType, m, ref bValue); //cassette種別
                *((byte*)pDat + 295057 + 5 + 8 * m) = (byte)(bValue ? 1 : 0);

                // 128 one-byte flags per record, at a four-byte stride. Record m occupies 295088 +
                // 512m, so m = 1 and j = 3 write 295612, and the table ends at 297135.
                for (j = 0; j < 128; j++)
                {
                    propRec.GetValue((int)E_RECKEY_IX.CassetteAutoModeLife, m, j, ref bValue);
                    *((byte*)pDat + 295088 + 512 * m + 4 * j) = (byte)(bValue ? 1 : 0);
                }
            }

            // This string key is read with index 0, using the indexed overload. The result is a
            // 33-byte field at 297136.
            propRec.GetValue((int)E_RECKEY_IX.sTempL, 0, ref sValue); // 一時停止
            SetStringUtf8((byte*)pDat + 297136, 33, sValue);

            propRec.GetValue((int)E_RECKEY_IX.sDoorCloser, 0, ref sValue);
            SetStringUtf8((byte*)pDat + 297172, 33, sValue);

            // The boolean read for this key becomes 1 or 0 at 297208.
            propRec.GetValue((int)E_RECKEY_IX.nBp3CloseSubCnt, 0, ref bValue);
            *((byte*)pDat + 297208) = (byte)(bValue ? 1 : 0);

            propRec.GetValue((int)E_RECKEY_IX.nBp3MapNo1, 0, ref nValue); // ３段目ドア同時開閉対象３段表示
            *((byte*)pDat + 297209) = (byte)nValue;

            // Byte 297210. The exit-time records start at 297212.
            propRec.GetValue((int)E_RECKEY_IX.nBp3MapNum, 0, ref nValue); // ３段目ドア同時開閉対象３段表示可能数
            *((byte*)pDat + 297210) = (byte)nValue;

            // 32 records of 76 bytes from 297212. Each has two 33-byte strings at +0 and +36 and
            // three bytes at +72 to +74. For n = 1 the strings start at 297288 and 297324.
            for (n = 0; n < 32; n++)
            {
                propRec.GetValue((int)E_RECKEY_IX.sExitTimes, n, ref sValue);
                // 297248 - 36 + 76n is the record start, 36 bytes before the offset the code uses
                // as base.
                SetStringUtf8((byte*)pDat + 297248 + n * 76 - 36, 33, sValue);

                propRec.GetValue((int)E_RECKEY_IX.sLtEventBp, n, ref sValue);
                SetStringUtf8((byte*)pDat + 297248 + n * 76, 33, sValue);

                // The boolean is stored as 1 or 0 at 297284 + 76n, followed by the two status
                // bytes.
                propRec.GetValue((int)E_RECKEY_IX.sTwoBwLtSP, n, ref bValue); // ２段目終了LT状態指定
                *((byte*)pDat + 297248 + 36 + n * 76) = (byte)(bValue ? 1 : 0);

                propRec.GetValue((int)E_RECKEY_IX.nStateType, n, ref nValue); // ステータスコード
                *((byte*)pDat + 297248 + 37 + n * 76) = (byte)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nStateBit, n, ref nValue); // ステータス
                *((byte*)pDat + 297248 + 38 + n * 76) = (byte)nValue;
            }

            // Two 33-byte strings at 299644 and 299680. The first starts right after the last
            // 76-byte record (297212 + 32 * 76).
            propRec.GetValue((int)E_RECKEY_IX.sEntCarCarEndtime, ref sValue);
            SetStringUtf8((byte*)pDat + 299644, 33, sValue);

            propRec.GetValue((int)E_RECKEY_IX.sEntCarEndSpTime, ref sValue);
            SetStringUtf8((byte*)pDat + 299680, 33, sValue);

            // 32 records of 68 bytes from 299716. Each has a 64-byte string and three bytes at +64
            // to +66. For n = 1 the string is at 299784 and the flag at 299848. 299716 + 32 * 68 =
            // 301892.
            for (n = 0; n < 32; n++)
            {
                propRec.GetValue((int)E_RECKEY_IX.sLtEvent, n, ref sValue); // LT要因設定
                // The string sits 64 bytes before the offset the code uses as base.
                SetStringUtf8((byte*)pDat + 299780 - 64 + n * 68, 64, sValue);

                propRec.GetValue((int)E_RECKEY_IX.c6FLt, n, ref bValue);
                *((byte*)pDat + 299780 + n * 68) = (byte)(bValue ? 1 : 0);

                propRec.GetValue((int)E_RECKEY_IX.nStateType2, n, ref nValue); // ステータスコード
                *((byte*)pDat + 299780 + 1 + n * 68) = (byte)nValue;

                propRec.GetValue((int)E_RECKEY_IX.nStateBit2, n, ref nValue); // ステータス
                *((byte*)pDat + 299780 + 2 + n * 68) = (byte)nValue;
            }

            // From 301892 to 301911 the remaining settings are single bytes, except 301901 to
            // 301903, which are not written.
            propRec.GetValue((int)E_RECKEY_IX.nParkMaxInFloor, ref nValue);
            *((byte*)pDat + 301892) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nParkntv, ref nValue);
            *((byte*)pDat + 301893) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nFbp1stStayTime, ref nValue);
            *((byte*)pDat + 301894) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nInfUseFlrCnt, ref nValue); // 情報提供最大データ階床数
            *((byte*)pDat + 301895) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nNitoUseFlrCnt, ref nValue); // 二頭立てシステム最大階床数
            *((byte*)pDat + 301896) = (byte)nValue;

            // Reserved booleans at 301897 and 301898, stored as 1 or 0.
            propRec.GetValue((int)E_RECKEY_IX.z_HoldLast1, ref bValue);
            *((byte*)pDat + 301897) = (byte)(bValue ? 1 : 0);

            propRec.GetValue((int)E_RECKEY_IX.z_HoldLast2, ref bValue);
            *((byte*)pDat + 301898) = (byte)(bValue ? 1 : 0);

            propRec.GetValue((int)E_RECKEY_IX.nAutoSelectRise, ref nValue); // 台車自動選抜(昇順・降順)切替設定
            *((byte*)pDat + 301899) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nAutoSelectDeflation, ref nValue);
            *((byte*)pDat + 301900) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nInfTimeSw1, ref nValue);
            *((byte*)pDat + 301904) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nInfTimeSw2, ref nValue);
            *((byte*)pDat + 301905) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nOldParking, ref nValue);
            *((byte*)pDat + 301906) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nAdjustCno, ref nValue);
            *((byte*)pDat + 301907) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nDBlockInDoor, ref nValue); // DBブロック入口階床
            *((byte*)pDat + 301908) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nDBlockOutDoor, ref nValue); // DBブロック出口階床
            *((byte*)pDat + 301909) = (byte)nValue;

            propRec.GetValue((int)E_RECKEY_IX.nNitoCarIn, ref nValue);
            *((byte*)pDat + 301910) = (byte)nValue;

            // This is the last setting written. The checksum is computed afterwards over the
            // buffer as it then stands and stored at 301912 and 301913. Any write moved after that
            // point that falls in the summed range would make LoadBinCsvNx reject the image with
            // 3023.
            propRec.GetValue((int)E_RECKEY_IX.nNitoRouteSel, ref nValue);
            *((byte*)pDat + 301911) = (byte)nValue;

            //サム値を設定する(最後)
            *(ushort*)((byte*)pDat + 301912) = SETUP_SumValue((byte*)pDat, SETUP_Off_psnESMOUT);

            // 3000 is the value LoadBinCsvNx also returns when the stored sum matches.
            return 3000;
        }

        /// <summary>
        /// バイナリ設定ファイルのCSVレコード読み込み(v1.0 の項目はレコードにしない)
        /// </summary>
        /// <param name="pDat">データバッファ</param>
        /// <param name="nFileSize">データバッファサイズ</param>
        /// <param name="recProp">レコードの追加先</param>
        /// <param name="model">モデル名</param>
        /// <returns>実行結果</returns>
        protected unsafe override int LoadBinCsvNx(void* pDat, int nFileSize, ref List<RecStructData> recProp, string model)
        {
            //サム値を調べる
            ushort sum = SETUP_SumValue((byte*)pDat, SETUP_Off_psnESMOUT);
            // The two bytes at 301912 are where SaveBinNx stored its sum. They are read in native
            // byte order, as they were written, and compared with a fresh SETUP_SumValue over the
            // same range.
            ushort sumF = *(ushort*)((byte*)pDat + 301912);

            // Any difference, even in one byte inside the summed range, gives a mismatch. The
            // image is then rejected before anything else is read from it.
            if (sum != sumF)
            {
                //チェックサムエラー
                AppLog.Write(string.Format("CheckSum Error!:{0:D} [Sum:0x{1:X04}][File:0x{2:X04}]",
                    2870, sum, sumF));
                // The log line prints the two sums as four-digit hex, for example 0x00FF, and the
                // method returns 3023 without touching recProp.
                return 3023;
            }

            // A matching sum returns 3000 and leaves recProp unchanged.
            return 3000;
        }
    }
}
