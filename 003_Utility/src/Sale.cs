/*
 * Keeps the shop's sales contacts in a static cache loaded from the sales list URL through the
 * current user's session. CachedData loads on first read and never returns null. Add posts a new
 * contact but does not touch the cache; UpdateSale reloads it.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using Newtonsoft.Json;

namespace Utility
{
    /// <summary>
    /// 车行的销售客户（最多10个），数据来自网站
    /// </summary>
    public class Sale
    {
        private static Sale cachedData;

        [JsonProperty("LIST")]
        public List<SaleInfo> SalesData { get; set; }

        /// <summary>
        /// 首次读取时从网站取当前用户的销售客户
        /// </summary>
        public static Sale CachedData
        {
            get
            {
                // If there is no current user or the reply is empty, cachedData stays null and the
                // next read tries again.
                if (cachedData == null) UpdateSale(Global.GetCurrentUser());
                // A fallback Sale has a null SalesData list.
                return cachedData ?? new Sale();
            }
        }

        public static bool Add(User user, SaleInfo info)
        {
            // The user is only checked here; the request goes out with the saved login cookies
            // from WebClientEx.
            if (user == null || info == null) return false;
            var nvc = new NameValueCollection
            {
                {"salesman_name", info.Name},
                {"salesman_phone", info.Phone}
            };
            using (var client = WebClientEx.GetInstance())
            {
                var res = Encoding.GetEncoding("gbk").GetString(client.UploadValues(ConfigOpts.GetKeyOfValue("saleAddUrl"), "POST", nvc));
                // Success means the GBK reply contains "STATUS":"0"; network errors are not caught
                // and reach the caller.
                return res.Contains("\"STATUS\":\"0\"");
            }
        }

        public static void UpdateSale(User user)
        {
            if (user == null) return;
            var json = user.GetWebPageContent(ConfigOpts.GetKeyOfValue("salesListUrl"));
            // An empty reply keeps the earlier cache.
            if (!string.IsNullOrEmpty(json)) cachedData = Global.FromJsonTo<Sale>(json);
        }
    }
}
