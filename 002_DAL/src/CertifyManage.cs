/*
 * Checks with the remote service whether a VIN is certified and reduces the reply to 1 or 0.
 */
using System;
using System.Text;
using Utility.Data.CarData;
using Utility.Data;
using Utility;
using Utility.Data.Enum;
using System.Collections.Specialized;

namespace DAL
{
    public class CertifyManage
    {
        /// <summary>
        /// 是否已认证  0-未认证 1-已认证
        /// </summary>
        /// <param name="vin"></param>
        /// <returns></returns>
        public static int GetCertifyStatus(string vin)
        {
            try
            {
                string url = ConfigOpts.GetKeyOfValue("getCertifyStatus");
                NameValueCollection param = new NameValueCollection();
                param.Add("key1", vin);
                param.Add("t", DateTime.Now.Ticks.ToString());
                using (var wc = WebClientEx.GetInstance())
                {
                    var data = wc.UploadValues(url, "post", param);
                    var html = System.Text.Encoding.GetEncoding("gbk").GetString(data);
                    var jsonResult = Global.FromJsonTo<CommonJsonData<string>>(html);
                    // Only a parsed reply with Status "0" gives 1; a null parse or any other
                    // status gives 0, and after a logged exception the method also returns 0, so 0
                    // covers errors as well as uncertified cars.
                    return (jsonResult != null && "0".Equals(jsonResult.Status)) ? 1 : 0;
                }
            }
            catch (Exception ex) { Log.Error(typeof(CertifyManage), ex); }

            return 0;
        }
    }
}
