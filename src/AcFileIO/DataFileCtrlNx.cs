/*
 * Supplies the common NX-format load, save and CSV-load paths and leaves the byte layout to
 * derived classes through abstract hooks. Loading and CSV loading both call LoadBinary with a
 * validation callback and a body callback that receives the buffer pointer and length. Saving
 * calls SaveBinary with a buffer of GeFileSizeNx4 bytes, which SetupVerBin and then SaveBinNx
 * fill. CheckVerBin compares a file's version number with GetSoftwareVersion and turns the result
 * into one of three status codes.
 */
namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    using System.Collections.Generic;

    using Lorvolin.Bus.AdminConsole;
    using Lorvolin.Bus.AdminConsole.AcDocument;

    /// <summary>
    /// 制御ファイルクラス(NX制御用)
    /// </summary>
    public abstract class DataFileCtrlNx : DataFileCtrl
    {
        /// <summary>
        /// ﾊﾞｲﾅﾘﾌｧｲﾙ書き込み用
        /// </summary>
        protected abstract unsafe int SaveBinNx(void* pDat, int nFileSize, RecProperties propRec);

        /// <summary>
        /// ファイルサイズ取得(NX制御)
        /// </summary>
        protected abstract int GeFileSizeNx4();

        /// <summary>
        /// バージョン取得
        /// </summary>
        protected abstract unsafe int SetupVerBin(void* pDat);

        /// <summary>
        /// ソフトバージョン
        /// </summary>
        protected abstract ushort GetSoftwareVersion();

        /// <summary>
        /// ファイルバージョンチェック
        /// </summary>
        protected override int CheckVerBin(ushort fileVersion)
        {
            int rc = (int)ProcessStatus.ERR_VALIDATE;
            ushort ver = this.GetSoftwareVersion();

            // The three branches cover every case, so the initial ERR_VALIDATE is always
            // overwritten. With software 65267, a file of 65267 gives SUCCESS, a file of 65266
            // gives ERR_FORMAT_VERSION_RANGE_NX because the software number is greater, and a file
            // of 65268 gives ERR_FORMAT_VERSION.
            if (ver == fileVersion)
            {
                rc = (int)ProcessStatus.SUCCESS;
            }
            else if (ver > fileVersion)
            {
                rc = (int)ProcessStatus.ERR_FORMAT_VERSION_RANGE_NX;
            }
            else
            {
                rc = (int)ProcessStatus.ERR_FORMAT_VERSION;
            }

            return (rc);
        }

        /// <summary>
        /// ﾊﾞｲﾅﾘﾌｧｲﾙ読み込み用(NX網定義ファイルに基づいた形式)
        /// </summary>
        protected abstract unsafe int LoadBinNx(void* pDat, int nFileSize, RecProperties propRec);

        /// <summary>
        /// ﾊﾞｲﾅﾘﾌｧｲﾙ読み込み用(CSVレコードプロパティ)
        /// </summary>
        protected abstract unsafe int LoadBinCsvNx(void* pDat, int nFileSize, ref List<RecStructData> recProp, string model);

        /// <summary>
        /// 設定バックアップファイルレイアウトチェック(CSV用)
        /// </summary>
        protected abstract unsafe int ValidSetupFileBinCsv(byte* pFileBuf, int dwFileLen);

        /// <summary>
        /// ファイルサイズチェック(v1.0 のサイズの時モデル名を返す)
        /// </summary>
        protected abstract ushort CheckSizeBinNx4(int len, ref string model);

        /// <summary>
        /// ﾊﾞｲﾅﾘﾌｧｲﾙ読み込み(反転を戻し、妥当性チェック後 LoadBinNx)
        /// </summary>
        protected override unsafe int LoadBin(string fileName, RecProperties propRec)
        {
            // The NV class passes its fixed size here, but this passes 0. ValidSetupFileBin vets
            // the buffer before LoadBinNx parses it.
            return this.LoadBinary(fileName, true, 0, this.ValidSetupFileBin, (p, len) => this.LoadBinNx(p, len, propRec));
        }

        /// <summary>
        /// ﾊﾞｲﾅﾘﾌｧｲﾙ書き込み(バージョン、SaveBinNx の後、反転して書き出す)
        /// </summary>
        protected override unsafe int SaveBin(RecProperties propRec, string strFileName)
        {
            return this.SaveBinary(strFileName, this.GeFileSizeNx4(), (p, len) =>
            {
                // SetupVerBin runs first, so the version is already in the buffer when SaveBinNx
                // computes its closing checksum. Only SaveBinNx's result is returned from the
                // callback.
                this.SetupVerBin(p);
                return this.SaveBinNx(p, len, propRec);
            });
        }

        /// <summary>
        /// CSVレコード読み込み
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <param name="recProp">読み込んだレコードの追加先</param>
        /// <returns>成功：3000</returns>
        public unsafe int LoadCsv(string fileName, ref List<RecStructData> recProp)
        {
            // A lambda cannot capture a ref parameter, so the list reference is copied to a local.
            // Items that LoadBinCsvNx adds to this list reach the caller, but a new list assigned
            // to records would stay local.
            List<RecStructData> records = recProp;

            return this.LoadBinary(fileName, true, 0, this.ValidSetupFileBinCsv, (p, len) =>
            {
                string model = string.Empty;
                // The return code of CheckSizeBinNx4 is not used. model stays empty unless that
                // call sets it, and it is passed on unchanged to LoadBinCsvNx.
                this.CheckSizeBinNx4(len, ref model);
                return this.LoadBinCsvNx(p, len, ref records, model);
            });
        }
    }
}
