/*
 * Reads and writes binary setup files. Loading reads the whole file into a pinned buffer,
 * optionally undoing a bitwise inversion, then runs a validation step and an optional reading
 * step. Saving lets a build step fill a zero-filled buffer and then writes it out. Derived classes
 * supply the version check, size check, loading and saving; the base class accepts any version and
 * size and cannot save. A return value of 3000 means success throughout.
 */
namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;

    using Lorvolin.Bus.AdminConsole.AcDocument;

    /// <summary>
    /// 制御ファイルクラス(全機種共通の基底)
    /// </summary>
    public class DataFileCtrl
    {
        /// <summary>
        /// 読込・書出しの各段階で呼ぶ処理(バッファ、ファイルサイズ)
        /// </summary>
        protected unsafe delegate int BinaryStep(byte* pFileBuf, int dwFileLen);

        /// <summary>
        /// 妥当性チェックがサイズより先に読むヘッダ(マジック、バージョン、機種)のサイズ
        /// </summary>
        private const int HEADER_SIZE = 9;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DataFileCtrl()
        {
        }

        /// <summary>
        /// セットアップファイル読込
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <param name="propRec">読み込んだ設定の格納先</param>
        /// <returns>成功：3000</returns>
        public int Load(string fileName, RecProperties propRec)
        {
            return this.LoadBin(fileName, propRec);
        }

        /// <summary>
        /// セットアップファイル書出し
        /// </summary>
        /// <param name="propRec">書き出す設定</param>
        /// <param name="fileName">ファイル名</param>
        /// <returns>成功：3000</returns>
        public int Save(RecProperties propRec, string fileName)
        {
            return this.SaveBin(propRec, fileName);
        }

        /// <summary>
        /// ﾊﾞｲﾅﾘﾌｧｲﾙ読み込み(妥当性チェックのみ)
        /// </summary>
        protected virtual unsafe int LoadBin(string fileName, RecProperties propRec)
        {
            // The base class only validates the file and leaves propRec untouched.
            return this.LoadBinary(fileName, false, 0, this.ValidSetupFileBin, null);
        }

        /// <summary>
        /// ﾊﾞｲﾅﾘﾌｧｲﾙ書き込み(ファイルレイアウトを持つ派生クラスが行う)
        /// </summary>
        protected virtual int SaveBin(RecProperties propRec, string strFileName)
        {
            // Saving needs a derived class that knows the file layout.
            throw new NotSupportedException(this.GetType().Name + " has no setup file layout to save.");
        }

        /// <summary>
        /// ファイルバージョンチェック
        /// </summary>
        protected virtual int CheckVerBin(ushort fileVersion)
        {
            return 3000;
        }

        /// <summary>
        /// ファイルサイズチェック
        /// </summary>
        protected virtual int CheckSizeBin(int len)
        {
            return 3000;
        }

        /// <summary>
        /// 設定ファイルレイアウトチェック(バージョン、サイズの順)
        /// </summary>
        protected virtual unsafe int ValidSetupFileBin(byte* pFileBuf, int dwFileLen)
        {
            // Reads the two bytes at offset 4 in the machine's byte order, without conversion. The
            // buffer always holds at least HEADER_SIZE bytes, so a file shorter than that reads
            // zero padding here instead of overrunning the buffer.
            int rc = this.CheckVerBin(*(ushort*)(pFileBuf + 4));
            if (3000 != rc)
            {
                return rc;
            }

            // Checks the real file length, not the length of the padded buffer.
            return this.CheckSizeBin(dwFileLen);
        }

        /// <summary>
        /// 書出し(渡されたバイト列をそのまま書く)
        /// </summary>
        protected virtual unsafe int WriteBinary(string binFileName, byte* buf, int bufLen)
        {
            byte[] data = new byte[bufLen];

            // Copies the unmanaged bytes into an array. WriteAllBytes replaces any existing file,
            // and I/O exceptions propagate instead of becoming return codes.
            Marshal.Copy((IntPtr)buf, data, 0, bufLen);
            File.WriteAllBytes(binFileName, data);

            return 3000;
        }

        /// <summary>
        /// ファイルを読み込み(反転を戻し)、固定したバッファで妥当性チェックと読込処理を行う
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <param name="inverted">ファイルがバイト反転で書かれているか</param>
        /// <param name="bufLen">バッファの最小サイズ(ファイルより大きい分は 0)</param>
        /// <param name="valid">妥当性チェック</param>
        /// <param name="step">読込処理(null の時は行わない)</param>
        protected unsafe int LoadBinary(string fileName, bool inverted, int bufLen, BinaryStep valid, BinaryStep step)
        {
            byte[] file = File.ReadAllBytes(fileName);
            // For example, a 5-byte file with bufLen 0 gets a 9-byte buffer, and a 25,040-byte
            // file with bufLen 27,380 gets a 27,380-byte buffer; the extra bytes stay 0.
            byte[] buf = new byte[Math.Max(file.Length, Math.Max(bufLen, HEADER_SIZE))];

            for (int ix = 0; ix < file.Length; ix++)
            {
                // Inverted files have each byte complemented, so 0x1F becomes 0xE0.
                buf[ix] = inverted ? (byte)~file[ix] : file[ix];
            }

            // Pinning keeps the pointer valid while the steps run. Steps must not keep it after
            // they return.
            fixed (byte* p = buf)
            {
                // Both steps receive the file length rather than the buffer length.
                int rc = valid(p, file.Length);
                // The reading step runs only after validation returns 3000, and a null step
                // returns the validation result.
                if (3000 != rc || null == step)
                {
                    return rc;
                }

                return step(p, file.Length);
            }
        }

        /// <summary>
        /// 0 で埋めた固定バッファを作成処理で埋め、成功したら WriteBinary で書き出す
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <param name="bufLen">ファイルサイズ</param>
        /// <param name="make">作成処理</param>
        protected unsafe int SaveBinary(string fileName, int bufLen, BinaryStep make)
        {
            // Fields the build step leaves alone are written as 0.
            byte[] buf = new byte[bufLen];

            fixed (byte* p = buf)
            {
                int rc = make(p, bufLen);
                // A failed build step returns before anything is written.
                if (3000 != rc)
                {
                    return rc;
                }

                return this.WriteBinary(fileName, p, bufLen);
            }
        }

        /// <summary>
        /// UTF-8 文字列取得(最初の NUL かフィールド長まで)
        /// </summary>
        protected unsafe string GetStringUtf8(byte* p, int len)
        {
            int n = 0;

            // For example, bytes 41 42 00 43 with len 4 give "AB".
            while (n < len && 0 != p[n])
            {
                n++;
            }

            return Encoding.UTF8.GetString(p, n);
        }

        /// <summary>
        /// UTF-8 文字列設定(フィールド長で切り、残りは 0 埋め)
        /// </summary>
        protected unsafe void SetStringUtf8(byte* p, int len, string text)
        {
            // A null text produces an all-zero field.
            byte[] data = Encoding.UTF8.GetBytes(text ?? string.Empty);

            for (int ix = 0; ix < len; ix++)
            {
                // The cut counts bytes, so it can split a multibyte character. Text that fills the
                // field exactly gets no NUL, which GetStringUtf8 handles through its len limit.
                p[ix] = ix < data.Length ? data[ix] : (byte)0;
            }
        }

        /// <summary>
        /// エンディアン変換
        /// </summary>
        protected static ushort Endian(ushort value)
        {
            // Swaps the two bytes, so 0x1234 becomes 0x3412.
            return (ushort)((value << 8) | (value >> 8));
        }
    }
}
