/*
 * Asks the remote service for the price range of a standard car from its mileage, registration
 * year and guide-price ID, and returns the parsed range or null.
 */
using System;
using System.Text;
using System.Collections.Specialized;
using Utility;
using Utility.Data.CarData;

namespace DAL
{
    public static class CarPriceRange
    {
        /// <summary>
        /// 获取标准车价格区间
        /// </summary>
        /// <param name="mileage">里程（万）</param>
        /// <param name="regYear">上牌年份</param>
        /// <param name="trimId">指导价Id</param>
        /// <returns></returns>
        public static CarPriceRangeInfo GetPriceRange(decimal mileage, int regYear, string trimId)
        {
            try
            {
                var url = ConfigOpts.GetKeyOfValue("getCarPriceRange");
                NameValueCollection param = new NameValueCollection();
                param.Add("key1", mileage.ToString());
                param.Add("key2", regYear.ToString());
                param.Add("key3", trimId);
                // The t field carries the current tick count, so no two requests send identical
                // fields.
                param.Add("t", DateTime.Now.Ticks.ToString());
                using (var wc = WebClientEx.GetInstance())
                {
                    var data = wc.UploadValues(url, "post", param);
                    var html = System.Text.Encoding.GetEncoding("gbk").GetString(data);
                    return Global.FromJsonTo<CarPriceRangeInfo>(html);
                }
            }
            catch { }

            // Every exception above is swallowed without logging, so null is the only sign of
            // failure.
            return null;
        }
    }
}
