namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    /// <summary>
    /// 処理結果コードの種別(上位)
    /// </summary>
    public enum DLL_RETCODE
    {
        /// <summary>正常</summary>
        SUCCESS_OK = 0,
        /// <summary>ライブラリ内部のエラー(読み込み)</summary>
        LIB_ERR = 1,
        /// <summary>ライブラリ呼び出しのエラー(書き込み)</summary>
        LIB_IF = 2,
    }

    /// <summary>
    /// 処理結果コードの詳細(下位)
    /// </summary>
    public enum DLL_APPCODE
    {
        /// <summary>正常</summary>
        SUCCESS_OK = 0,
        /// <summary>ファイル読み込み異常</summary>
        AC_ERR_P_NORMAL = 1,
        /// <summary>ファイル名(または保存するデータ)なし</summary>
        AC_ERR_P_FILE_NO = 2,
        /// <summary>項目の値が不正</summary>
        AC_ERR_P_FILE_ITEM_NO = 3,
        /// <summary>行の項目数が不正</summary>
        AC_ERR_P_FILE_LIST_NO = 4,
        /// <summary>ファイル書き込み異常</summary>
        AC_ERR_P_WR_NORMAL = 5,
    }

    /// <summary>
    /// ファイル処理クラスの基本クラス(処理結果コードとログ)
    /// </summary>
    public class FileCtrl
    {
        /// <summary>
        /// 処理結果コードを作成する(上位16ビットが種別、下位16ビットが詳細)
        /// </summary>
        /// <param name="retCode">種別</param>
        /// <param name="appCode">詳細</param>
        /// <returns>処理結果コード</returns>
        public static int MakeDllRetCode(DLL_RETCODE retCode, DLL_APPCODE appCode)
        {
            // The kind goes in the upper 16 bits and the detail in the lower 16. For example,
            // LIB_IF (2) with AC_ERR_P_FILE_NO (2) gives 0x00020002 = 131074.
            return ((int)retCode << 16) | (int)appCode;
        }

        /// <summary>
        /// 処理結果コードが正常かどうか
        /// </summary>
        /// <param name="ret">処理結果コード</param>
        /// <returns>true: 正常　false: 異常</returns>
        public static bool IsSuccess(int ret)
        {
            // Only 0, where both parts are SUCCESS_OK, counts as success. A 3000 result from the
            // data file classes reads as failure here.
            return ret == MakeDllRetCode(DLL_RETCODE.SUCCESS_OK, DLL_APPCODE.SUCCESS_OK);
        }

        /// <summary>
        /// アプリケーションログ(SharedInstance.AppLog)へ書き込む(null の時は書き込まない)
        /// </summary>
        /// <param name="text">ログ文字列</param>
        protected static void WriteAppLog(string text)
        {
            AppLog.Write(text);
        }
    }
}
