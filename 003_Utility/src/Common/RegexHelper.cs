using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Utility.Common
{
    /// <summary>
    /// 正则表达式助手
    /// </summary>
    public class RegexHelper
    {
        /// <summary>
        /// 获取匹配项集合
        /// </summary>
        /// <param name="input"></param>
        /// <param name="pattern"></param>
        /// <returns></returns>
        public static MatchCollection GetCollection(string input, string pattern)
        {
            return Regex.Matches(input, pattern,RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// 把unicode编码转换为GBK
        /// </summary>
        /// <param name="text">待转换的unicode编码</param>
        /// <returns>GBK编码</returns>
        public static string UnicodeToGBK(string text)
        {
            // The matches are collected from the original text before any replacement, and the
            // pattern matches upper- or lower-case hex digits because GetCollection ignores case.
            MatchCollection matches = GetCollection(text, @"\\u([0-9a-f]{4})");
            if (matches != null && matches.Count > 0)
            {
                var ator=matches.GetEnumerator();
                while (ator.MoveNext())
                {
                    var item = ator.Current as Match;
                    if (item == null)continue;
                    string value = item.Value;
                    string hex = value.Substring(2);
                    byte[] code = new byte[2];
                    int gejieIndex = Convert.ToInt32(hex.Substring(0, 2), 16);//十位及个位
                    int baiqianIndex = Convert.ToInt32(hex.Substring(2),16);//百位及千位
                    code[0] = (byte)baiqianIndex;
                    code[1] = (byte)gejieIndex;
                    // Replace swaps every occurrence of this escape at once, so a repeated escape
                    // found again later in the loop replaces nothing.
                    text = text.Replace(value, Encoding.Unicode.GetString(code));
                }
            }
            return text;
        }

        /// <summary>
        /// 检查手机号码是否合法
        /// </summary>
        /// <param name="phoneNo"></param>
        /// <returns></returns>
        public static bool IsPhoneNo(string phoneNo)
        {
            // The number counts as valid if any of the three patterns matches; each requires
            // exactly 11 digits starting with 1, for example "13912345678" passes the first
            // pattern on its leading 1, 3 and 9.
            string n = @"^1[3578][01379]\d{8}$";
            Regex re = new Regex(n);
            string n1 = @"^1[34578][01256]\d{8}$";
            Regex re1 = new Regex(n1);
            string n2 = @"^(134[012345678]\d{7}|1[34578][012356789]\d{8})$";
            Regex re2 = new Regex(n2);
            return re.IsMatch(phoneNo) || re1.IsMatch(phoneNo) || re2.IsMatch(phoneNo);
        }

        /// <summary>
        /// 检查电子邮件是否合法
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        public static bool IsEmail(string email)
        {
            // Local part and domain are runs of word characters joined by the listed separators,
            // and the domain needs at least one dot, so "a.b@c-d.com" passes and "a@b" does not.
            return Regex.IsMatch(email, @"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$"); 
        }

    }
}
