using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace Ralvovo.Core
{
    public static class SecureHelper
    {
        /// <summary>
        /// Whether the text holds no SQL-dangerous characters; with checkStrict, no SQL keywords either.
        /// </summary>
        public static bool IsSafeSqlString(string s, bool checkStrict = true)
        {
            if (string.IsNullOrEmpty(s)) return true;
            if (Regex.IsMatch(s, @"['"";\\]|--|/\*")) return false;
            return !checkStrict || !Regex.IsMatch(s, @"\b(select|insert|update|delete|drop|exec|union|truncate)\b", RegexOptions.IgnoreCase);
        }

        public static string MD5(string s) => Convert.ToHexString(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(s ?? ""))).ToLower();

        /// <summary>
        /// AES encryption keyed by the text key; the result is URL-safe base64.
        /// </summary>
        public static string AESEncrypt(string plain, string key)
        {
            using var aes = Aes.Create();
            aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key ?? ""));
            aes.GenerateIV();
            var data = aes.EncryptCbc(Encoding.UTF8.GetBytes(plain), aes.IV);
            return Convert.ToBase64String(aes.IV.Concat(data).ToArray()).Replace('+', '-').Replace('/', '_');
        }

        /// <summary>
        /// Decrypts what AESEncrypt made with the same key; "" when it does not decrypt.
        /// </summary>
        public static string AESDecrypt(string cipher, string key)
        {
            try
            {
                var all = Convert.FromBase64String((cipher ?? "").Replace('-', '+').Replace('_', '/'));
                using var aes = Aes.Create();
                aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key ?? ""));
                return Encoding.UTF8.GetString(aes.DecryptCbc(all.Skip(16).ToArray(), all.Take(16).ToArray()));
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
