/*
 * Encrypts and decrypts text with AES, both directions going through CreateAes so that they derive
 * the same key and IV from the key string.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Utility
{
    /// <summary>
    /// AES（CBC, PKCS7）加解密，密文为Base64；密钥文本按UTF8取32字节（不足补0），IV取其前16字节
    /// </summary>
    public static class SDKSecurity
    {
        public static string AESEncrypt(string text, string key)
        {
            using (var aes = CreateAes(key))
            using (var encryptor = aes.CreateEncryptor())
            {
                // Text is UTF-8 before encryption and after decryption, so non-ASCII text
                // round-trips.
                var data = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static string AESDecrypt(string text, string key)
        {
            using (var aes = CreateAes(key))
            using (var decryptor = aes.CreateDecryptor())
            {
                // Throws on text that is not Base64; a wrong key usually fails the PKCS7 padding
                // check and throws too.
                var data = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        private static Aes CreateAes(string key)
        {
            var keyBytes = new byte[32];
            var iv = new byte[16];
            var src = Encoding.UTF8.GetBytes(key);
            // Example: a 5-byte key fills bytes 0-4 and leaves the rest zero; a key over 32 bytes
            // is cut at 32, so two keys sharing their first 32 UTF-8 bytes act the same. A Chinese
            // character takes 3 bytes here.
            Array.Copy(src, keyBytes, Math.Min(src.Length, keyBytes.Length));
            // The IV copies the first 16 key bytes, so it depends only on the key.
            Array.Copy(keyBytes, iv, iv.Length);
            var aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = keyBytes;
            aes.IV = iv;
            return aes;
        }
    }
}
