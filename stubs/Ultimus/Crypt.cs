// Stand-in for Ultimus.Utilitarios.Crypt of the Ultimus BPM client libraries, which can't be had.
// A reversible AES cipher whose output (base64url) is safe in a URL; the key comes from the
// appSetting "Ultimus.CryptKey" when present.
using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;

namespace Ultimus.Utilitarios
{
    public class Crypt
    {
        private static byte[] Key()
        {
            string pass = ConfigurationManager.AppSettings["Ultimus.CryptKey"] ?? "Ultimus";
            using (var sha = SHA256.Create())
                return sha.ComputeHash(Encoding.UTF8.GetBytes(pass));
        }

        public string EncryptString(string text)
        {
            if (text == null) return null;
            using (var aes = Aes.Create())
            {
                aes.Key = Key();
                aes.GenerateIV();
                byte[] plain = Encoding.UTF8.GetBytes(text);
                byte[] body = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                byte[] all = new byte[aes.IV.Length + body.Length];
                Buffer.BlockCopy(aes.IV, 0, all, 0, aes.IV.Length);
                Buffer.BlockCopy(body, 0, all, aes.IV.Length, body.Length);
                return Convert.ToBase64String(all).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            }
        }

        public string DecryptString(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            string b64 = text.Replace('-', '+').Replace('_', '/');
            byte[] all = Convert.FromBase64String(b64.PadRight(b64.Length + (4 - b64.Length % 4) % 4, '='));
            using (var aes = Aes.Create())
            {
                aes.Key = Key();
                byte[] iv = new byte[16];
                Buffer.BlockCopy(all, 0, iv, 0, 16);
                aes.IV = iv;
                return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(all, 16, all.Length - 16));
            }
        }
    }
}
