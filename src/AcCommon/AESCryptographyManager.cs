/*
 * Encrypts and decrypts strings with AES and checks them with HMAC-SHA256. The constructor hashes
 * the key string with SHA-512 and splits the 64 bytes into a 32-byte AES key and a 32-byte MAC
 * key. Encrypt returns Base64 of IV, ciphertext and a MAC over the first two. Decrypt checks that
 * MAC before it decrypts anything. Both the whole-file methods and the single-item methods call
 * this one pair.
 */
namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    using System;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// AES による文字列の暗号化と復号
    /// (Base64 の1行: IV 16バイト + 暗号文 + HMAC-SHA256 32バイト)
    /// </summary>
    public class AESCryptographyManager
    {
        private const int IV_SIZE = 16;
        private const int MAC_SIZE = 32;

        /// <summary>
        /// These keys are fixed at construction, so two instances built from the same key string
        /// can read each other's output.
        /// </summary>
        private readonly byte[] m_aesKey = new byte[32];
        private readonly byte[] m_macKey = new byte[32];

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="key">鍵の元になる文字列(SHA-512 の前半が AES 鍵、後半が HMAC 鍵)</param>
        public AESCryptographyManager(string key)
        {
            using (SHA512 sha = SHA512.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
                Array.Copy(hash, 0, m_aesKey, 0, 32);
                Array.Copy(hash, 32, m_macKey, 0, 32);
            }
        }

        /// <summary>
        /// ファイル全体を暗号化する
        /// </summary>
        /// <param name="text">平文</param>
        /// <returns>暗号文(改行なしの1行)</returns>
        public string Encode(string text)
        {
            return Encrypt(text);
        }

        /// <summary>
        /// ファイル全体を復号する(前後の空白と改行は無視する)
        /// </summary>
        /// <param name="text">暗号文</param>
        /// <returns>平文</returns>
        public string Decode(string text)
        {
            return Decrypt(text.Trim());
        }

        /// <summary>
        /// 1項目を暗号化する(null は空文字列として扱う)
        /// </summary>
        /// <param name="text">平文</param>
        /// <returns>暗号文(タブと改行を含まない)</returns>
        public string EncodeHash(string text)
        {
            // A null item is encrypted as an empty string. With the default AES padding this is
            // still IV 16 + one block 16 + MAC 32 = 64 bytes, which is 88 Base64 characters.
            return Encrypt(text ?? string.Empty);
        }

        /// <summary>
        /// 1項目を復号する
        /// </summary>
        /// <param name="text">暗号文</param>
        /// <returns>平文</returns>
        public string DecodeHash(string text)
        {
            return Decrypt(text);
        }

        private string Encrypt(string text)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = m_aesKey;
                // A new random IV is made on each call, so the same text gives different output
                // each time.
                aes.GenerateIV();
                byte[] plain = Encoding.UTF8.GetBytes(text);
                byte[] cipher;
                using (ICryptoTransform enc = aes.CreateEncryptor())
                {
                    cipher = enc.TransformFinalBlock(plain, 0, plain.Length);
                }
                // Example: 5 plaintext bytes pad to 16 bytes of cipher, so the buffer holds 16 +
                // 16 + 32 = 64 bytes.
                byte[] data = new byte[IV_SIZE + cipher.Length + MAC_SIZE];
                Array.Copy(aes.IV, 0, data, 0, IV_SIZE);
                Array.Copy(cipher, 0, data, IV_SIZE, cipher.Length);
                // The MAC covers the IV and the ciphertext, which are the first IV_SIZE +
                // cipher.Length bytes, and fills the last 32 bytes.
                Array.Copy(ComputeMac(data, IV_SIZE + cipher.Length), 0, data, IV_SIZE + cipher.Length, MAC_SIZE);
                return Convert.ToBase64String(data);
            }
        }

        private string Decrypt(string text)
        {
            // Text that is not valid Base64 throws here, before any key is used.
            byte[] data = Convert.FromBase64String(text);
            int len = data.Length - MAC_SIZE;
            // After the 32 MAC bytes are removed, at least a full IV must remain; for example, 40
            // bytes leave len 8, which is below 16.
            if (len < IV_SIZE)
            {
                throw new CryptographicException("暗号文が短い");
            }
            byte[] mac = ComputeMac(data, len);
            // The loop ORs the XOR of every byte pair and does not stop early, so it takes the
            // same steps wherever the MACs differ.
            int diff = 0;
            for (int i = 0; i < MAC_SIZE; i++)
            {
                diff |= mac[i] ^ data[len + i];
            }
            if (0 != diff)
            {
                throw new CryptographicException("暗号文が改ざんされているか鍵が違う");
            }
            using (Aes aes = Aes.Create())
            {
                aes.Key = m_aesKey;
                byte[] iv = new byte[IV_SIZE];
                Array.Copy(data, 0, iv, 0, IV_SIZE);
                aes.IV = iv;
                using (ICryptoTransform dec = aes.CreateDecryptor())
                {
                    // Decryption starts after the IV and runs up to the MAC; bad padding throws a
                    // CryptographicException.
                    return Encoding.UTF8.GetString(dec.TransformFinalBlock(data, IV_SIZE, len - IV_SIZE));
                }
            }
        }

        private byte[] ComputeMac(byte[] data, int len)
        {
            using (HMACSHA256 hmac = new HMACSHA256(m_macKey))
            {
                return hmac.ComputeHash(data, 0, len);
            }
        }
    }
}
