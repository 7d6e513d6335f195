/*
 * Queries one page of personal car listings by brand, sub-brand and model IDs plus optional
 * region, year and bargaining filters, and returns the parsed page, or null after logging any
 * exception.
 */
using System;
using System.Text;
using Utility;
using System.Collections.Specialized;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Utility.Data.CarData;

namespace DAL
{
    public class PersonalCarInfoManage
    {
        public static PersonalCarInfoResult Query(int pageNo, string bid,
                    string cid, string mid, QueryPersonalCarInfoEventArgs args)
        {
            try
            {
                string url = ConfigOpts.GetKeyOfValue("personalCarInfo");

                using (var wc = WebClientEx.GetInstance())
                {
                    NameValueCollection param = new NameValueCollection();
                    param.Add("key1", pageNo.ToString());
                    param.Add("key2", bid);
                    param.Add("key3", cid);
                    param.Add("key4", mid);
                    // A null args is replaced by default filters, so the province, city, years and
                    // price fields can still be read.
                    if (null == args) args = new QueryPersonalCarInfoEventArgs();
                    param.Add("key5", args.Province);
                    param.Add("key6", args.City);
                    param.Add("key7", args.Years);
                    // CHDPrice is sent as its int value converted to text.
                    param.Add("key8", ((int)(args.CHDPrice)).ToString());
                    // This upload passes no method name, unlike the other calls here that pass
                    // "post".
                    byte[] bytes = wc.UploadValues(url, param);
                    string html = Encoding.GetEncoding("gbk").GetString(bytes);
                    return Global.FromJsonTo<PersonalCarInfoResult>(html);
                }
            }
            catch (Exception ex)
            {
                Log.Error(typeof(FeedbackService), ex);
                return null;
            }
        }
    }
}
