/*
 * Fetches one page of off-market vehicle sources for a website by posting the page number and
 * website id as form values to a URL read from configuration. The response bytes are decoded as
 * GBK text and parsed from JSON into NoMarketingCarSources. The result is null when the call or
 * parsing throws, and also when the parsed Status is "1".
 */
using System;
using System.Text;
using System.Collections.Specialized;
using Utility.Data.CarData;

namespace Utility.Common.LogicHelper
{
    /// <summary>
    /// 非市场范围车辆处理
    /// </summary>
    public class NoMarketingManager
    {
        /// <summary>
        /// 得到当前网站非市场车辆
        /// </summary>
        /// <returns></returns>
        public static NoMarketingCarSources GetNoMarketing(int pageNo, string websiteId)
        {
            NoMarketingCarSources sources = null;
            try
            {

                string url = ConfigOpts.GetKeyOfValue("carNoMarketingUrl");
                NameValueCollection parms = new NameValueCollection();
                parms.Add("key1", pageNo.ToString());
                parms.Add("key2", websiteId);
                using (WebClientEx client = WebClientEx.GetInstance())
                {
                    byte[] data = client.UploadValues(url, parms);
                    // The reply is decoded as GBK before parsing, so a service that answers in
                    // another encoding would produce garbled text.
                    var json = System.Text.Encoding.GetEncoding("gbk").GetString(data);
                    sources = Global.FromJsonTo<NoMarketingCarSources>(json);
                    // A Status of "1" counts as a failure: the raw JSON is logged and null is
                    // returned instead of the parsed object.
                    if (sources != null && !string.IsNullOrEmpty(sources.Status) && sources.Status.Equals("1"))
                    {
                        Log.Error(typeof(MarketingLoggingManager), json);
                        return null;
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions are logged rather than rethrown, so callers have to treat a null
                // result as a failure.
                Log.Error(typeof(MarketingLoggingManager), ex);
            }

            return sources;
        }
    }
}
