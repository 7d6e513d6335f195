/*
 * Computes an MD5 digest of a string's UTF-8 bytes as lowercase hex.
 */
using System.Security.Cryptography;
using System.Text;

namespace Utility
{
    public static class Jscript
    {
        /// <summary>
        /// MD5，小写十六进制
        /// </summary>
        public static string hex_md5(string str)
        {
            using (var md5 = MD5.Create())
            {
                var sb = new StringBuilder();
                // Each byte becomes two hex digits, so the 16-byte digest gives 32 characters.
                foreach (var b in md5.ComputeHash(Encoding.UTF8.GetBytes(str)))
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}
