using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace QuareRel
{
    /// <summary>
    /// Encrypts a text (a query string, a stored secret) with a key into Base64, and back: DES, the key's first eight
    /// UTF-8 bytes (padded with zeros when shorter) as key, a fixed IV.
    /// </summary>
    public static class EncryptDecryptQueryString
    {
        private static readonly byte[] IV = { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF };

        public static string Encrypt(string sText, string sKey)
        {
            using (DESCryptoServiceProvider oDes = new DESCryptoServiceProvider())
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, oDes.CreateEncryptor(GetKey(sKey), IV), CryptoStreamMode.Write))
                {
                    byte[] bText = Encoding.UTF8.GetBytes(sText);
                    cs.Write(bText, 0, bText.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public static string Decrypt(string sEncrypted, string sKey)
        {
            // A query string may have turned the Base64 '+' into a space.
            byte[] bEncrypted = Convert.FromBase64String(sEncrypted.Replace(" ", "+"));
            using (DESCryptoServiceProvider oDes = new DESCryptoServiceProvider())
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, oDes.CreateDecryptor(GetKey(sKey), IV), CryptoStreamMode.Write))
                {
                    cs.Write(bEncrypted, 0, bEncrypted.Length);
                }
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        private static byte[] GetKey(string sKey)
        {
            byte[] bKey = new byte[8];
            byte[] bText = Encoding.UTF8.GetBytes(sKey ?? string.Empty);
            Array.Copy(bText, bKey, Math.Min(bText.Length, bKey.Length));
            return bKey;
        }
    }
}
