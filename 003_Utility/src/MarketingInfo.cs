/*
 * Represents one record of a car posted to a marketing site and talks to the record service whose
 * address is the MarketingRecordAddURL setting. AddMarketingRecord posts a new record with status
 * Sale and returns the id the service assigns. UpdateMarketingInfo posts to the same address with
 * only an id and a new status. Both decode replies as GBK and report failure by return value (-1
 * or false) rather than by exception.
 */
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Utility.Data.WebSite;
using System.Web;
using System.Text.RegularExpressions;
using System.Collections.Specialized;
using System.Windows.Forms;
using conf;
namespace Utility
{
    /// <summary>
    /// 营销网站json对象
    /// </summary>
    [JsonObject]
    public class MarketingInfo
    {
        /// <summary>
        /// id
        /// </summary>
        [JsonProperty("id")]
        public int ID { get; set; }
        /// <summary>
        /// time
        /// </summary>
        [JsonProperty("opt_time")]
        public string Time { get; set; }

        /// <summary>
        /// 营销网站id
        /// </summary>
        [JsonProperty("website_id")]
        public int WebSiteID { get; set; }
        /// <summary>
        /// 车源id
        /// </summary>
        [JsonProperty("website_carid")]
        public string WebSiteCarID { get; set; }
        /// <summary>
        /// 营销网站链接地址
        /// </summary>
        [JsonProperty("website_carurl")]
        public string WebsiteCarUrl { get; set; }
        /// <summary>
        /// 营销网站账号名
        /// </summary>
        [JsonProperty("marketing_uid")]
        public string MarketingUserName { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        [JsonProperty("car_status")]
        public string CarStatus { get; set; }

        /// <summary>
        /// 添加营销网站车源记录，用于判断车源已发布的营销网站，已修改或删除的营销网站车源时，修改车源的发布状态
        /// </summary>
        /// <param name="carID">车源唯一标志</param>
        /// <param name="mode">营销模式</param>
        /// <returns>成功返回新添加记录的唯一标志 失败：-1</returns>
        public int AddMarketingRecord(string carID, MarketingMode mode)
        {
            try
            {
                // If the setting is missing this is an empty string, UploadValues then throws, and
                // the catch returns -1.
                string url = ConfigOpts.GetKeyOfValue("MarketingRecordAddURL");
                // key3 joins a fixed prefix with the enum name of mode, and key5 is URL-encoded
                // here before UploadValues applies its own form encoding. key7 is left null for a
                // new record.
                var nm = new NameValueCollection
                {
                    {"key1",carID},
                    {"key2",WebSiteID.ToString()},
                    {"key3",@"CSZSClient_"+mode},
                    {"key4", WebSiteCarID},
                    {"key5",HttpUtility.UrlEncode(MarketingUserName)}, 
                    {"key6","Sale"},
                    {"key7",null},
                    {"key8", WebsiteCarUrl}
                };
                using(WebClientEx client=WebClientEx.GetInstance())
                {
                    byte[] bytes = client.UploadValues(url, nm);
                    string res = System.Text.Encoding.GetEncoding("gbk").GetString(bytes);
                    // A reply such as {"STATUS":"0","result":"42"} yields 42; the two keys must
                    // appear adjacent and in this order, and any other reply is logged with its
                    // text. Digits beyond the int range make int.Parse throw, which the outer
                    // catch turns into -1.
                    Match match = Regex.Match(res, @"""STATUS"":""0"",""result"":""(?<id>\d+)""", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                    if (match.Success)
                    {
                        return int.Parse(match.Groups["id"].Value);
                    }
                    Log.Error(this.GetType(), "添加营销网站车源记录失败，Res:" + res);
                    return -1;
                }
            }
            catch (Exception ex)
            {
                Log.Error(this.GetType(), ex);
            }
            return -1;
        }
        public bool UpdateMarketingInfo(int id, string status)
        {
            try
            {
                // Uses the same address as adding. This request carries the record id in key7 and
                // the new status in key6, where the add request sends null and "Sale".
                string url = ConfigOpts.GetKeyOfValue("MarketingRecordAddURL");
                NameValueCollection pair = new NameValueCollection
                {
                    {"key7",id.ToString()},
                    {"key6",status}
                };
                using(WebClientEx client=WebClientEx.GetInstance())
                {
                    byte[] bytes = client.UploadValues(url, pair);
                    string res = System.Text.Encoding.GetEncoding("gbk").GetString(bytes);
                    // Success here is a plain case-sensitive substring test for a zero STATUS
                    // followed by a comma, unlike the case-insensitive regex used when adding.
                    if (res.Contains(@"""STATUS"":""0"","))
                    {
                        return true;
                    }
                    Log.Error(typeof(MarketingInfo), "修改营销网站车源状态失败，Res:" + res);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Log.Error(typeof(MarketingInfo), ex);
                return false;
            }
        }
    }
}
