/*
 * Holds one device row and converts between an upper-case model name and a pair of device kind and
 * model number. Only names of CsvDeviceModelId members are recognised, and any recognised name is
 * given the kind DEVICE_NVR. The two static methods run opposite ways over that enum and change
 * their ref arguments only when they return true.
 */
namespace Lorvolin.Bus.AdminConsole.AcFileIO
{
    using Lorvolin.Bus.AdminConsole.AcCommon;
    using System;
    using System.Net;

    /// <summary>
    /// 機器情報(機器情報CSVの1行)
    /// </summary>
    public class DeviceInfoBasic
    {
        /// <summary>デバイス種別: 不明</summary>
        public const int DEVICE_NULL = 0;
        /// <summary>デバイス種別: NVR(機種は CsvDeviceModelId)</summary>
        public const int DEVICE_NVR = 2;
        /// <summary>デバイス種別: その他UNI</summary>
        public const int DEVICE_OTHER_UNI = 3;

        /// <summary>デバイス種別</summary>
        public int DevType { get; set; }
        /// <summary>モデル番号</summary>
        public int ModelNo { get; set; }
        /// <summary>モデル名</summary>
        public string ModelName { get; set; }
        /// <summary>IPアドレス</summary>
        public IPAddress IpAddress { get; set; }
        /// <summary>HTTPポート番号</summary>
        public int HttpPort { get; set; }
        /// <summary>FTPポート番号</summary>
        public int FtpPort { get; set; }
        /// <summary>Telnetポート番号</summary>
        public int TelnetPort { get; set; }
        /// <summary>Basic認証 ユーザ名</summary>
        public string UserName { get; set; }
        /// <summary>Basic認証 パスワード</summary>
        public string Password { get; set; }
        /// <summary>MACアドレス</summary>
        public byte[] MacAddr { get; set; }
        /// <summary>バージョン</summary>
        public string Version { get; set; }
        /// <summary>シリアル番号</summary>
        public string SerialNo { get; set; }
        /// <summary>HTTPS接続</summary>
        public bool Https { get; set; }

        /// <summary>
        /// モデル名からデバイス種別とモデル番号を取得する
        /// </summary>
        /// <param name="name">モデル名(NX100 など)</param>
        /// <param name="devType">デバイス種別</param>
        /// <param name="modelNo">モデル番号</param>
        /// <returns>true: 取得した　false: 知らないモデル名</returns>
        public static bool ChangeModelNo(string name, ref int devType, ref int modelNo)
        {
            // Each member's name is upper-cased with the invariant culture and compared ordinally
            // and case-sensitively, so the caller must already pass name in upper case. "NX100"
            // matches a member named NX100 or Nx100, but "nx100" matches nothing, and a null name
            // returns false.
            foreach (CsvDeviceModelId id in Enum.GetValues(typeof(CsvDeviceModelId)))
            {
                if (id.ToString().ToUpperInvariant() == name)
                {
                    // Both ref arguments are overwritten only on a match; on false they keep the
                    // caller's values, so read them only after true.
                    devType = DEVICE_NVR;
                    modelNo = (int)id;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// デバイス種別とモデル番号からモデル名を取得する
        /// </summary>
        /// <param name="kind">デバイス種別</param>
        /// <param name="modelNo">モデル番号</param>
        /// <param name="name">モデル名</param>
        /// <returns>true: 取得した　false: 知らない機種</returns>
        public static bool ChangeModelNoToModelName(SystemAdmin.eSaDeviceKinds kind, int modelNo, ref string name)
        {
            // Fails unless kind's numeric value is DEVICE_NVR (2) and modelNo is a defined
            // CsvDeviceModelId value; name is then left as passed in.
            if ((DEVICE_NVR != (int)kind) || (false == Enum.IsDefined(typeof(CsvDeviceModelId), modelNo)))
            {
                return false;
            }
            name = ((CsvDeviceModelId)modelNo).ToString().ToUpperInvariant();
            return true;
        }
    }
}
