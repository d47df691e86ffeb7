/*
 * Checks IP address input. IpFormat checks dotted IPv4 text. The other methods classify an address
 * packed in an int with the first octet in the high byte, as ConvertIp.ToInt makes it. Every
 * method returns IPCHK_ADDR or IPCHK_NG instead of a bool.
 */
namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    using System.Text.RegularExpressions;

    /// <summary>
    /// 入力値のチェック(IPアドレス: 第1オクテットが上位バイトの int)
    /// </summary>
    public static class CheckParam
    {
        /// <summary>チェック結果: 該当しない</summary>
        public const int IPCHK_NG = 0;
        /// <summary>チェック結果: IPアドレス(形式チェック)、またはその種類のアドレス</summary>
        public const int IPCHK_ADDR = 1;

        /// <summary>
        /// IPv4 の形式(0～255 の10進数4つをドットで区切る)か
        /// </summary>
        /// <param name="strIpAddr">IPアドレス 文字列</param>
        /// <returns>IPCHK_ADDR: IPv4 の形式　IPCHK_NG: 形式違い</returns>
        public static int IpFormat(string strIpAddr)
        {
            // Null is treated as empty and fails the match. One to three digits per part allow
            // leading zeros such as "010" and keep int.Parse from overflowing.
            Match m = Regex.Match(strIpAddr ?? string.Empty, "^([0-9]{1,3})\\.([0-9]{1,3})\\.([0-9]{1,3})\\.([0-9]{1,3})$");
            if (false == m.Success)
            {
                return IPCHK_NG;
            }
            for (int i = 1; i <= 4; i++)
            {
                if (255 < int.Parse(m.Groups[i].Value))
                {
                    return IPCHK_NG;
                }
            }
            return IPCHK_ADDR;
        }

        /// <summary>0.0.0.0 か</summary>
        public static int IpAllZero(int ip)
        {
            return Result(0 == ip);
        }

        /// <summary>255.255.255.255 か</summary>
        public static int IpAllOne(int ip)
        {
            return Result(-1 == ip);
        }

        /// <summary>第1オクテットが 0 か</summary>
        public static int IpOctet1Zero(int ip)
        {
            return Result(0 == Octet1(ip));
        }

        /// <summary>クラスD(224～239)か</summary>
        public static int IpClassD(int ip)
        {
            return Result((224 <= Octet1(ip)) && (Octet1(ip) <= 239));
        }

        /// <summary>クラスE(240～255)か</summary>
        public static int IpClassE(int ip)
        {
            // Octet1 never exceeds 255, so only the lower bound needs a check.
            return Result(240 <= Octet1(ip));
        }

        /// <summary>ループバック(127.x.x.x)か</summary>
        public static int IpLoopBack(int ip)
        {
            return Result(127 == Octet1(ip));
        }

        /// <summary>リンクローカル(169.254.x.x)か</summary>
        public static int IpLinkLocal(int ip)
        {
            // The upper 16 bits equal to 0xA9FE means the first two octets are 169 and 254.
            return Result(0xA9FE == ((ip >> 16) & 0xFFFF));
        }

        private static int Octet1(int ip)
        {
            return (ip >> 24) & 0xFF;
        }

        private static int Result(bool hit)
        {
            return hit ? IPCHK_ADDR : IPCHK_NG;
        }
    }
}
