/*
 * Asks the remote site how many more cars the current account may add, and returns that count in
 * the result's Data.
 */
using System;
using System.Text;

using Newtonsoft.Json.Linq;
using Utility;

namespace DAL
{
    public class UserManager
    {
        public static TBoolResult<int> GetAvaliableAddCarCount()
        {
            TBoolResult<int> result = new TBoolResult<int>();
            try
            {
                string url = ConfigOpts.GetKeyOfValue("getAvaliableAddCarCount");
                using (WebClientEx wc = WebClientEx.GetInstance())
                {
                    byte[] bytes = wc.DownloadData(url);
                    string html = Encoding.GetEncoding("gbk").GetString(bytes);


                    try
                    {
                        JObject json = JObject.Parse(html);
                        var totalJToken = json.SelectToken("TOTAL");
                        string total = null;
                        // A missing or empty TOTAL means failure; the assignment inside the
                        // condition keeps its text for the check that follows.
                        if (totalJToken == null || string.IsNullOrEmpty(total = totalJToken.Value<string>()))
                        {
                            result.Result = false;
                            return result;
                        }

                        //无限量会员
                        if ("0".Equals(total))
                        {
                            // A TOTAL of "0" marks an unlimited account, which is reported as
                            // int.MaxValue.
                            result.Result = true;
                            result.Data = int.MaxValue;
                            return result;
                        }

                        //标准车车位数
                        result.Result = true;
                        // For any other TOTAL the count comes from PARK; TOTAL's own value is not
                        // used.
                        result.Data = json["PARK"].Value<int>();
                        return result;
                    }
                    catch
                    {
                        // A parse failure logs the raw reply and falls through to Result false.
                        Log.Error(typeof(UserManager), html);
                    }
                }
            }
            catch (Exception ex) { Log.Error(typeof(UserManager), ex); }
            result.Result = false;
            return result;
        }
    }
}
