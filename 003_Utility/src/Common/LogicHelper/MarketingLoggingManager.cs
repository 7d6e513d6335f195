/*
 * Sends the page number and website id as the form fields key1 and key2 to the configured
 * carMarketingLoggingUrl, decodes the reply as GBK and parses it as JSON into a MarketingLogging.
 * A reply whose Status is "1" is logged and returns null. An exception is logged, and null is
 * returned if it happened before parsing finished.
 */
using System;
using System.Text;
using Utility.Data.CarData;
using Utility.Common;
using System.Collections.Specialized;

namespace Utility.Common.LogicHelper
{
    public class MarketingLoggingManager
    {
        public static MarketingLogging GetMarketingLogging(int pageNo, string websiteId)
        {
            // Stays null if the request, the decoding or the parsing throws, so callers see null
            // on those failures.
            MarketingLogging marketingLogging = null;
            try
            {
                string url = ConfigOpts.GetKeyOfValue("carMarketingLoggingUrl");

                NameValueCollection requestDatas = new NameValueCollection();
                requestDatas.Add("key1", pageNo.ToString());
                requestDatas.Add("key2", websiteId);

                using (WebClientEx webclient = WebClientEx.GetInstance())
                {
                    byte[] result = webclient.UploadValues(url, requestDatas);
                    // The reply bytes are read as GBK, so a reply in another encoding would garble
                    // non-ASCII text before parsing.
                    string resultJson = Encoding.GetEncoding("gbk").GetString(result);
                    marketingLogging = Global.FromJsonTo<MarketingLogging>(resultJson);

                    if (marketingLogging != null
                        && !string.IsNullOrEmpty(marketingLogging.Status)
                        && marketingLogging.Status.Equals("1"))
                    {
                        Log.Error(typeof(MarketingLoggingManager), resultJson); //处理失败，记录日志
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(typeof(MarketingLoggingManager), ex);
            }
            return marketingLogging;
        }
    }
}
