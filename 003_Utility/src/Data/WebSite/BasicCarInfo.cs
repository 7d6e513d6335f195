/*
 * Compares the five listing fields of a car on a marketing site with another copy and reports the
 * result to a server. Values() fixes the field order that IsEmpty, GetAddReson, Equals and
 * GetHashCode all rely on, so the names array in GetAddReson must keep that same order. Two
 * objects are equal when GetAddReson finds no difference, with null and empty treated alike.
 * Upload posts the fields as JSON together with the mismatch reason and the record flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using Newtonsoft.Json;

namespace Utility.Data.WebSite
{
    /// <summary>
    /// 营销网站上车源的基本信息，用于比对本地车源与网站车源并上传比对记录
    /// </summary>
    public class BasicCarInfo
    {
        public string Title { get; set; }

        public string Price { get; set; }

        public string Mileage { get; set; }

        public string RegDate { get; set; }

        public string Color { get; set; }

        /// <summary>
        /// 不一致的原因
        /// </summary>
        [JsonIgnore]
        public string AddReason { get; set; }

        /// <summary>
        /// 是否记录（与网站车源不一致）
        /// </summary>
        [JsonIgnore]
        public bool IsRecord { get; set; }

        private string[] Values()
        {
            return new[] { Title, Price, Mileage, RegDate, Color };
        }

        public bool IsEmpty()
        {
            return Array.TrueForAll(Values(), string.IsNullOrEmpty);
        }

        /// <summary>
        /// 列出与 other 不一致的项，如 "价格:12.5→11.8"
        /// </summary>
        public string GetAddReson(BasicCarInfo other)
        {
            var names = new[] { "标题", "价格", "里程", "上牌日期", "颜色" };
            var mine = Values();
            // A null other compares as all-null, so every non-empty field of this object is
            // listed.
            var theirs = other == null ? new string[names.Length] : other.Values();
            var reasons = new List<string>();
            for (int i = 0; i < names.Length; i++)
            {
                // Null is read as empty, so null against "" is no difference; the compare is
                // ordinal and case-sensitive. Example: Price 12.5 here and 11.8 in other gives
                // 价格:11.8→12.5, the other object's value first.
                if (!string.Equals(mine[i] ?? "", theirs[i] ?? ""))
                    reasons.Add(string.Format("{0}:{1}→{2}", names[i], theirs[i], mine[i]));
            }
            return string.Join(";", reasons);
        }

        public bool Upload(string websiteId, Car car)
        {
            try
            {
                // AddReason and IsRecord are JsonIgnore, so key3 holds only the five fields and
                // these two travel as their own keys; IsRecord goes as True or False.
                var nvc = new NameValueCollection
                {
                    {"key1", websiteId},
                    {"key2", car.tid},
                    {"key3", Global.ToJsJson(this)},
                    {"key4", AddReason},
                    {"key5", IsRecord.ToString()}
                };
                using (var client = WebClientEx.GetInstance())
                {
                    // Reply bytes are decoded as GBK, and success is judged only by the text
                    // "STATUS":"0" appearing anywhere in it.
                    var res = Encoding.GetEncoding("gbk").GetString(client.UploadValues(ConfigOpts.GetKeyOfValue("carInfoUploadUrl"), "POST", nvc));
                    return res.Contains("\"STATUS\":\"0\"");
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a null car, is logged and reported as false.
                Log.Error(typeof(BasicCarInfo), ex);
                return false;
            }
        }

        public override bool Equals(object obj)
        {
            var other = obj as BasicCarInfo;
            return other != null && GetAddReson(other) == string.Empty;
        }

        public override int GetHashCode()
        {
            // Hashes the same fields Equals compares; string.Join writes null as empty, matching
            // how Equals treats null and empty alike.
            return string.Join("|", Values()).GetHashCode();
        }

        public static bool operator ==(BasicCarInfo a, BasicCarInfo b)
        {
            // Two nulls are equal; a null on only one side is unequal, since Equals rejects a null
            // argument.
            return ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && a.Equals(b));
        }

        public static bool operator !=(BasicCarInfo a, BasicCarInfo b)
        {
            return !(a == b);
        }
    }
}
