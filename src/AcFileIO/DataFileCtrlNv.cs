namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    using Lorvolin.Bus.AdminConsole.AcDocument;

    /// <summary>
    /// 制御ファイルクラス(NV制御用)
    /// </summary>
    public abstract class DataFileCtrlNv : DataFileCtrl
    {
        /// <summary>
        /// ファイルサイズ取得(NV制御、書出しバッファのサイズ)
        /// </summary>
        protected abstract int GeFileSizeNv();

        /// <summary>
        /// CNEバイナリーイメージに変換する(派生クラスが各部を書く)
        /// </summary>
        /// <param name="pDat">出力先バッファのポインタ</param>
        /// <param name="nFileSize">出力するバッファのサイズ</param>
        /// <param name="propRec">書き出す設定</param>
        /// <returns>成功：3000</returns>
        protected virtual unsafe int MakeBinary(void* pDat, int nFileSize, RecProperties propRec)
        {
            return 3000;
        }

        /// <summary>
        /// ﾊﾞｲﾅﾘﾌｧｲﾙ読み込み用(NV)
        /// </summary>
        protected abstract unsafe int LoadBinNv(void* pDat, int nFileSize, RecProperties propRec);

        /// <summary>
        /// ﾊﾞｲﾅﾘﾌｧｲﾙ読み込み(反転を戻し、GeFileSizeNv より短いファイルは 0 で補い、妥当性チェック後 LoadBinNv)
        /// </summary>
        protected override unsafe int LoadBin(string fileName, RecProperties propRec)
        {
            return this.LoadBinary(fileName, true, this.GeFileSizeNv(), this.ValidSetupFileBin, (p, len) => this.LoadBinNv(p, len, propRec));
        }

        /// <summary>
        /// ﾊﾞｲﾅﾘﾌｧｲﾙ書き込み(GeFileSizeNv の 0 バッファを MakeBinary で埋め、反転して書き出す)
        /// </summary>
        protected override unsafe int SaveBin(RecProperties propRec, string strFileName)
        {
            return this.SaveBinary(strFileName, this.GeFileSizeNv(), (p, len) => this.MakeBinary(p, len, propRec));
        }
    }
}
