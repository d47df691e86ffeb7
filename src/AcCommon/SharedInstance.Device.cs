/*
 * Holds fixed key strings for device CSV encryption. It also offers a lookup from device kind and
 * model number to model name through DeviceInfoBasic.
 */
namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    using Lorvolin.Bus.AdminConsole.AcFileIO;

    /// <summary>
    /// 共有インスタンス(機器情報)
    /// </summary>
    public static partial class SharedInstance
    {
        /// <summary>
        /// 機器情報CSVファイル全体の暗号鍵(保存したファイルを後で読むため固定)
        /// </summary>
        public static readonly string DeviceCsvAES = "Lorvolin.AcFileIO.DeviceCsv";

        /// <summary>
        /// 機器情報CSVのユーザ名の暗号鍵(固定)
        /// </summary>
        public static readonly string UnAuthCsvAES_UserName = "Lorvolin.AcFileIO.DeviceCsv.UserName";

        /// <summary>
        /// 機器情報CSVのパスワードの暗号鍵(固定)
        /// </summary>
        public static readonly string UnAuthCsvAES_Password = "Lorvolin.AcFileIO.DeviceCsv.Password";

        /// <summary>
        /// デバイス種別とモデル番号からモデル名を取得する
        /// </summary>
        /// <param name="kind">デバイス種別</param>
        /// <param name="modelNo">モデル番号</param>
        /// <returns>モデル名(知らない機種は null)</returns>
        public static string GetModelName(SystemAdmin.eSaDeviceKinds kind, int modelNo)
        {
            // name starts null, so null is returned whenever the call leaves it unset.
            string name = null;
            DeviceInfoBasic.ChangeModelNoToModelName(kind, modelNo, ref name);
            return name;
        }
    }
}
