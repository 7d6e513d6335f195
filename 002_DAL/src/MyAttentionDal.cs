/*
 * Adds a car to the attention list, removes it, lists attended cars by brand filters, and lists
 * the dealers attending a given car. Adding and removing share one private method that posts the
 * car ID with a status code. Every call posts form fields and decodes the reply as GBK. Exceptions
 * are swallowed without logging, and the call then returns false, null or a result with no data
 * filled in.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using Utility;
using Utility.Data.CarData;
using Utility.Data.MyAttention;

namespace DAL
{
    public class MyAttentionDal
    {
        public static bool AddAttention(string carid)
        {
            // Status "1" adds the car; DelAttention sends "2" to remove it.
            return AttentionStatusChange(carid, "1");
        }

        public static bool DelAttention(string carid)
        {
            return AttentionStatusChange(carid, "2");
        }

        public static MyAttentionInfoJson GetMyAttentions(BusinessCarInfoQueryEventArgs conditions)
        {
            try
            {
                string url = ConfigOpts.GetKeyOfValue("MyAttentions");
                NameValueCollection param = new NameValueCollection();
                // key1 is always sent empty; key2 to key4 carry the brand, sub-brand and model
                // filters. A null conditions throws here, and the method returns null.
                param.Add("key1", "");
                param.Add("key2", conditions.BrandID);
                param.Add("key3", conditions.SubBrandID);
                param.Add("key4", conditions.ModelID);
                using (var wc = WebClientEx.GetInstance())
                {
                    byte[] bytes = wc.UploadValues(url, "post", param);
                    string html = Encoding.GetEncoding("gbk").GetString(bytes);
                    return Global.FromJsonTo<MyAttentionInfoJson>(html);
                }
            }
            catch (Exception)
            {
            }

            return null;
        }

        public static TBoolResult<List<BusinessInfoCollect>> GetAttentionsByCarId(string carId)
        {
            TBoolResult<List<BusinessInfoCollect>> result = new TBoolResult<List<BusinessInfoCollect>>();
            try
            {
                string url = ConfigOpts.GetKeyOfValue("AttentionDealers");
                NameValueCollection param = new NameValueCollection();
                param.Add("key1", carId);
                using (var wc = WebClientEx.GetInstance())
                {
                    byte[] bytes = wc.UploadValues(url, "post", param);
                    string jsonResult = Encoding.GetEncoding("gbk").GetString(bytes);
                    // An empty reply leaves the result as newly constructed; Data is set only when
                    // Status is "0".
                    if (!string.IsNullOrEmpty(jsonResult))
                    {
                        var companies = Global.FromJsonTo<Utility.Data.CommonJsonData<List<BusinessInfoCollect>>>(jsonResult);
                        result.Result = string.Equals("0", companies.Status);
                        if (result.Result)
                            result.Data = companies.DATA;
                    }
                }
            }
            catch (Exception)
            {
            }
            return result;
        }

        private static bool AttentionStatusChange(string carid, string status)
        {
            try
            {
                string url = ConfigOpts.GetKeyOfValue("AttentionStatus");
                NameValueCollection param = new NameValueCollection();
                param.Add("key1", carid);
                param.Add("key2", status);
                using (var wc = WebClientEx.GetInstance())
                {
                    byte[] bytes = wc.UploadValues(url, "post", param);
                    string html = Encoding.GetEncoding("gbk").GetString(bytes);
                    // Success needs the exact text {"STATUS":"0"}, ignoring case, somewhere in the
                    // reply; for example {"STATUS":"0"} matches but {"STATUS":"0","MSG":""} does
                    // not, because the closing brace must follow the value.
                    return !string.IsNullOrEmpty(html) && html.IndexOf("{\"STATUS\":\"0\"}", StringComparison.OrdinalIgnoreCase) > -1;
                }
            }
            catch (Exception) { }
            return false;
        }
    }
}
