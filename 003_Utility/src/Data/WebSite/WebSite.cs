/*
 * Describes the marketing sites the system supports and loads their list from a configured URL
 * into a static cache. The list is fetched lazily on the first read of lstWebSite and fetched
 * again on any later read while it is still null or empty, so a failed download is retried next
 * time. Also holds captcha data and the event arguments for a marketing status change.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;

namespace Utility.Data.WebSite
{
    /// <summary>
    /// 系统支持的营销网站：Name 中文名，SimplifyName 英文简称
    /// </summary>
    public class WebSite
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string SimplifyName { get; set; }

        /// <summary>
        /// 车行类型：Key 显示名，Value 类型值
        /// </summary>
        public List<KeyValuePair<string, string>> DealerTypeList { get; set; }

        /// <summary>
        /// 用户在该网站的账户
        /// </summary>
        [JsonIgnore]
        public List<Account> lstAccount { get; set; }
    }

    /// <summary>
    /// 系统支持的营销网站列表，从网站取得
    /// </summary>
    public class SystemWebSiteConfig
    {
        private static List<WebSite> _lstWebSite;

        [JsonProperty("LIST")]
        public List<WebSite> WebSites { get; set; }

        public static List<WebSite> lstWebSite
        {
            get
            {
                if (_lstWebSite == null || _lstWebSite.Count == 0)
                {
                    try
                    {
                        using (var client = WebClientEx.GetInstance())
                        {
                            client.Encoding = Encoding.GetEncoding("gbk");
                            // The reply is decoded as GBK, and its LIST key fills WebSites.
                            var config = Global.FromJsonTo<SystemWebSiteConfig>(client.DownloadString(ConfigOpts.GetKeyOfValue("systemWebSiteUrl")));
                            if (config != null) _lstWebSite = config.WebSites;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors are only logged; the getter then returns null or the earlier
                        // empty list.
                        Log.Error(typeof(SystemWebSiteConfig), ex);
                    }
                }
                return _lstWebSite;
            }
        }
    }

    /// <summary>
    /// 验证码
    /// </summary>
    public class CheckCodeInfo
    {
        public string CheckCode { get; set; }

        public byte[] Image { get; set; }
    }

    public class MarketingStatusChangedEventArgs : EventArgs
    {
        public Utility.Enum.MarketingStatus Status { get; set; }

        public Utility.Data.Enum.ErrorType ErrorType { get; set; }

        public int WebSiteId { get; set; }
    }
}
