/*
 * Payload encoding of the cash protocol: set encrypts a string with AES-CBC (PKCS7) and returns it
 * as Base64, get reverses it and returns "" when the text cannot be decoded. EncryptHelper is the
 * V2 encoding, CoreHelper the older one; each uses its own key and IV from SecurityConst. The
 * server uses the same classes, so both sides read each other's payloads.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Telnoza.Game.SDK
{
    public class EncryptHelper
    {
        public static string set(string s)
        {
            return Encrypt(s, SecurityConst.EncryptKey, SecurityConst.EncryptIV);
        }

        public static string get(string s)
        {
            return Decrypt(s, SecurityConst.EncryptKey, SecurityConst.EncryptIV);
        }

        internal static string Encrypt(string s, string key, string iv)
        {
            using (Aes aes = CreateAes(key, iv))
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                byte[] plain = Encoding.UTF8.GetBytes(s ?? "");
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        internal static string Decrypt(string s, string key, string iv)
        {
            try
            {
                using (Aes aes = CreateAes(key, iv))
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] cipher = Convert.FromBase64String(s);
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogWarning("decrypt fail: " + e.Message);
                return "";
            }
        }

        static Aes CreateAes(string key, string iv)
        {
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = Encoding.UTF8.GetBytes(key);
            aes.IV = Encoding.UTF8.GetBytes(iv);
            return aes;
        }
    }

    public class CoreHelper
    {
        public static string set(string s)
        {
            return EncryptHelper.Encrypt(s, SecurityConst.CoreKey, SecurityConst.CoreIV);
        }

        public static string get(string s)
        {
            return EncryptHelper.Decrypt(s, SecurityConst.CoreKey, SecurityConst.CoreIV);
        }
    }

    /// <summary>
    /// 签名与加密用的常量。签名串 = GetSignKey() + GetRandomMsg()；RandomIndex 是服务端时间戳的末两位，
    /// 风控校验(2006)后由客户端更新，用来挑选随机串。
    /// </summary>
    public class SecurityConst
    {
        public const string EncryptKey = "Tz7kQ2mV9xR4pL8wB3nC6yH1dF5gJ0sA";
        public const string EncryptIV = "r8Kp2Wq5Ze9Nt3Xm";
        public const string CoreKey = "c4Hn8Vd1Ls6Qy2Bw";
        public const string CoreIV = "m3Tj7Rf0Ga5Ux9Pe";

        private const string SignKey = "Tn5Wd8Kq3Zr6";
        private static readonly string[] RandomMsgs = { "k3x9", "q7m2", "z5t8", "w1n6", "h4r0", "b8v3", "j2p7", "c6y1", "f9d4", "u0g5" };

        public static string RandomIndex = "00";

        public static string GetSignKey()
        {
            return SignKey;
        }

        public static string GetRandomMsg()
        {
            int index;
            int.TryParse(RandomIndex, out index);
            return RandomMsgs[index % RandomMsgs.Length];
        }
    }
}
