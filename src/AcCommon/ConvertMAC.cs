/*
 * Converts MAC addresses between "-"-separated hex text and byte arrays; null and empty input map
 * to each other.
 */
namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    using System;

    /// <summary>
    /// MACアドレスの変換
    /// </summary>
    public static class ConvertMAC
    {
        /// <summary>
        /// "-" 区切りの16進文字列をバイト配列にする(空文字列は null)
        /// </summary>
        public static byte[] ToByteArry(string strMacAddr)
        {
            if (string.IsNullOrEmpty(strMacAddr))
            {
                return null;
            }
            // Each part is parsed as base-16, so "00-1a-FF" gives {0x00, 0x1A, 0xFF}.
            return Array.ConvertAll(strMacAddr.Split('-'), s => Convert.ToByte(s, 16));
        }

        /// <summary>
        /// バイト配列を区切り文字付きの16進文字列にする(null は空文字列)
        /// </summary>
        public static string ToString(byte[] mac, string separator)
        {
            if (null == mac)
            {
                return string.Empty;
            }
            // Each byte is written as two uppercase hex digits, so {0x00, 0x1A, 0xFF} with "-"
            // gives "00-1A-FF" and the text round-trips through ToByteArry.
            return string.Join(separator, Array.ConvertAll(mac, b => b.ToString("X2")));
        }
    }
}
