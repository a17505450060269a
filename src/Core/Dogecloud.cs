using System.Security.Cryptography;
using System.Text;
using Ralvovo.Model;

namespace Ralvovo.Core
{
    /// <summary>
    /// The DogeCloud API settings from dogecloud.config, and its request signature.
    /// </summary>
    public static class Dogecloud
    {
        private static DogecloudConfigInfo Config => ConfigHelper.XmlConfigGet<DogecloudConfigInfo>("dogecloud");

        /// <summary>
        /// The API's base address without a trailing "/" (the real host by default; the stubs program for a local run).
        /// </summary>
        public static string ApiUrl => Config.ApiUrl.TrimEnd('/');

        public static string AccessKey => Config.AccessKey;

        public static string SecretKey => Config.SecretKey;

        /// <summary>
        /// HMAC-SHA1 of the text with the key, as lower-case hex.
        /// </summary>
        public static string HMACSHA1Text(string text, string key)
        {
            return Convert.ToHexString(HMACSHA1.HashData(Encoding.UTF8.GetBytes(key ?? ""), Encoding.UTF8.GetBytes(text ?? ""))).ToLower();
        }
    }
}
