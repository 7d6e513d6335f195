/*
 * Shared helpers: the current user from the AppDomain slot currentUser, JSON conversion, regex
 * capture, error text for ErrorType values, and the login cookie store that WebClientEx reads.
 */
using System;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Utility.CustomAttribytes;
using Utility.Data.Enum;

namespace Utility
{
    public static class Global
    {
        /// <summary>
        /// 登录后保存的Cookie，WebClientEx.GetInstance() 的请求都带上
        /// </summary>
        internal static CookieContainer LoginCookies;

        public static User GetCurrentUser()
        {
            return AppDomain.CurrentDomain.GetData("currentUser") as User;
        }

        public static T FromJsonTo<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static string ToJsJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// 第一个匹配的第一个分组，没有匹配返回空串
        /// </summary>
        public static string getVaule(string pattern, string text)
        {
            var match = Regex.Match(text ?? string.Empty, pattern);
            // Example: pattern id=(\d+) on "x id=42" gives "42"; no match, or null text, gives an
            // empty string.
            return match.Success ? match.Groups[1].Value : string.Empty;
        }

        public static string GetErrorDesc(ErrorType type)
        {
            // The enum name finds its field; an undefined value such as (ErrorType)99 has no
            // field, so its number text "99" is returned.
            var field = typeof(ErrorType).GetField(type.ToString());
            var attr = field == null ? null : field.GetCustomAttribute<ErrorDescAttribute>();
            return attr == null ? type.ToString() : attr.Description;
        }

        public static void SetCookieToLocal(string url, CookieContainer cookies)
        {
            // Replaces any earlier container, so clients made by WebClientEx.GetInstance
            // afterwards send these cookies.
            LoginCookies = cookies;
        }
    }
}
