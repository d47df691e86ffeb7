/*
 * Converts between dotted IPv4 text, four bytes and an int with the first octet in the high byte.
 */
namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    using System;

    /// <summary>
    /// IPアドレスの変換
    /// </summary>
    public static class ConvertIp
    {
        /// <summary>
        /// ドット区切りの文字列を int にする(第1オクテットが上位バイト)
        /// </summary>
        public static int ToInt(string strIpAddr)
        {
            byte[] bytes = ToByteArray(strIpAddr);
            return (bytes[0] << 24) | (bytes[1] << 16) | (bytes[2] << 8) | bytes[3];
        }

        /// <summary>
        /// ドット区切りの文字列をバイト配列(4バイト)にする
        /// </summary>
        public static byte[] ToByteArray(string strIpAddr)
        {
            // byte.Parse throws on a part that is not a number or is above 255.
            return Array.ConvertAll(strIpAddr.Split('.'), s => byte.Parse(s));
        }

        /// <summary>
        /// バイト配列をドット区切りの文字列にする
        /// </summary>
        public static string ToString(byte[] bytes)
        {
            return string.Join(".", bytes);
        }
    }
}
