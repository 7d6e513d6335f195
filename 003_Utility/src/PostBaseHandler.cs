/*
 * Static helpers for raw HTTP work: reading a response body as text with gzip or deflate decoding,
 * writing a prepared request body with its length, and hashing a string through Jscript.hex_md5.
 * ReadResponse always closes the response it is given, so a caller must not read that response
 * again afterwards.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Net;
using System.IO.Compression;
using System.IO;
using System.Security.Cryptography.X509Certificates;
namespace Utility
{
    public class PostBaseHandler
    {
        /// <summary>
        /// 读取返回数据
        /// </summary>
        /// <param name="response">HttpWebResponse</param>
        /// <returns>文件数据</returns>
        public static string ReadResponse(HttpWebResponse response)
        {
            // Defaults the text encoding to UTF-8.
            return ReadResponse(response, Encoding.UTF8);
        }

        public static string ReadResponse(HttpWebResponse response, Encoding encoding)
        {
            try
            {
                using (Stream stream = response.GetResponseStream())
                {
                    Stream responsestream = stream;
                    // Chooses the decompressor from the Content-Encoding header, matched
                    // case-insensitively. Any other value reads the stream unchanged.
                    if (response.ContentEncoding.ToLower().Contains("gzip"))
                    {
                        responsestream = new GZipStream(responsestream, CompressionMode.Decompress);
                    }
                    else if (response.ContentEncoding.ToLower().Contains("deflate"))
                    {
                        responsestream = new DeflateStream(responsestream, CompressionMode.Decompress);
                    }
                    if (responsestream != null)
                    {
                        // Disposing the reader also disposes the decompression wrapper and the
                        // underlying response stream.
                        using (StreamReader Reader = new StreamReader(responsestream, encoding))
                        {
                            return Reader.ReadToEnd();
                        }
                    }
                    return "";
                }
            }
            finally
            {
                // Runs whether or not reading threw. Exceptions are not caught in this method and
                // reach the caller after the response is closed.
                if (response != null)
                {
                    response.Close();
                }
            }
        }

        /// <summary>
        /// 写一个Multipart body到请求流中
        /// </summary>
        /// <param name="request">request</param>
        /// <param name="filename">文件全路径或文件内容</param>
        public static void WriteMultipartBodyToRequest(HttpWebRequest request, string filename)
        {
            using (var ms = new MemoryStream())
            {
                // An existing file path sends that file's bytes. Any other string is sent as UTF-8
                // text with line endings made CRLF: CRLF and lone CR first become LF, then every
                // LF becomes CRLF, so "a\rb\nc" becomes "a\r\nb\r\nc".
                var content = File.Exists(filename) ? File.ReadAllBytes(filename) : Encoding.UTF8.GetBytes(filename.Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", "\r\n"));
                ms.Write(content, 0, content.Length);
                // HttpWebRequest needs ContentLength set before GetRequestStream is called, which
                // is why the body is first buffered in memory.
                request.ContentLength = ms.Length;

                using (Stream rs = request.GetRequestStream())
                {
                    ms.WriteTo(rs);
                }
            }
        }

        /// <summary>
        /// MD5编码字符串
        /// </summary>
        /// <param name="codeStr"></param>
        /// <returns></returns>
        public static string Md5Encode(string codeStr)
        {
            // Null input returns null without calling the hash. A null hash also returns null, and
            // so does an exception, after it is logged.
            if (codeStr == null) return null;
            try
            {
                var hash = Jscript.hex_md5(codeStr);
                if (hash!=null)
                {
                    return hash;
                }
            }
            catch(Exception ex)
            {
                Log.Error(null, ex + "获取MD5失败");
            }
            return null;
        }
    }
}
