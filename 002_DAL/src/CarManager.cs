/*
 * Sends new cars, edits, price changes and status changes to the remote site whose URLs come from
 * ConfigOpts, and turns each reply into a success flag. Each method builds form fields or a
 * formatted URL, sends it through a web client and decodes the reply bytes as GBK. AddCar,
 * UpdateCarInfo and UpdateBelrefen2SCCarStatus read the JSON reply the same way: STATUS "0" is
 * success, ERRCODE "100" is the car-count limit, and anything else is logged and reported as an
 * unknown error. UpdatePrice instead looks for a result marker in the raw text. The methods keep
 * no state between calls.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Specialized;
using Utility;
using Utility.Data.Enum;
using Newtonsoft.Json.Linq;

namespace DAL
{
    public class CarManager
    {
        /// <summary>
        /// Posts a new car and, only on success, writes the site's ID, show-page URL and sync mark
        /// into the passed car, so the caller must keep that same Car object to see them; on the
        /// limit error or any failure the car is left unchanged.
        /// </summary>
        public static TBoolResult<string> AddCar(Car car, string carInfo, string picsJsonstr)
        {
            TBoolResult<string> result = new TBoolResult<string>();
            try
            {
                string url = ConfigOpts.GetKeyOfValue("belrefenAddCarUrl");
                // showPageUrl is a format string whose {0} takes the new ID; for example, a
                // returned ID of "123" replaces {0}.
                var showPageUrl = ConfigOpts.GetKeyOfValue("showPageUrl");
                NameValueCollection param = new NameValueCollection();
                // key1 carries the car info text, key2 the pictures JSON and key3 a fixed "1".
                param.Add("key1", carInfo);
                param.Add("key2", picsJsonstr);
                param.Add("key3", "1");

                using (var wc = WebClientEx.GetInstance())
                {
                    byte[] bytes = wc.UploadValues(url, "post", param);
                    // The reply is decoded as GBK before parsing, so a reply in another encoding
                    // would garble Chinese text.
                    string html = Encoding.GetEncoding("gbk").GetString(bytes);
                    try
                    {
                        // A reply that is not JSON throws here and lands in the inner catch, which
                        // logs the raw text and falls through to the unknown-error result.
                        JObject jsonResult = JObject.Parse(html);
                        // Success needs a STATUS field whose value reads as "0"; a missing STATUS
                        // counts as not succeeded instead of throwing.
                        var isSucceed = jsonResult["STATUS"] != null && "0".Equals(jsonResult["STATUS"].Value<string>());
                        if (isSucceed)
                        {
                            car.id = jsonResult["ID"].Value<string>();
                            car.ShowPageUrl = string.Format(showPageUrl, jsonResult["ID"].Value<string>());
                            // The sync mark is the site tag and the local time joined by "&", e.g.
                            // "Belrefen2SC&<time>"; the time text follows the current culture.
                            car.SyncWebSite = string.Format("{0}&{1}", "Belrefen2SC", DateTime.Now.ToString());
                            result.Result = true;
                            return result;
                        }

                        // ERRCODE "100" maps to ExceedLimitMaxCarCount so callers can tell the
                        // car-count limit from other failures; Message stays unset on this path.
                        var exceedLimit = jsonResult["ERRCODE"] != null && "100".Equals(jsonResult["ERRCODE"].Value<string>());
                        if (exceedLimit)
                        {
                            result.Result = false;
                            result.ErrorType = ErrorType.ExceedLimitMaxCarCount;
                            return result;
                        }

                        // Valid JSON with neither marker is only logged here; control then leaves
                        // the try and reaches the shared failure result below.
                        Log.Error(typeof(CarManager), "同步网站失败：未找到成功标识,res:" + html);
                    }
                    catch
                    {
                        Log.Error(typeof(CarManager), "解析返回结果失败,res:" + html);
                    }
                }
            }
            catch (Exception ex)
            {
                // Config, network and decoding errors end here and are logged with the full
                // exception.
                Log.Error(typeof(CarManager), ex);
            }
            // Every failure path except the limit one arrives here, so callers see Result false
            // with Message "未知错误".
            result.Result = false;
            result.Message = "未知错误";
            return result;
        }

        /// <summary>
        /// 修改车辆信息
        /// </summary>
        /// <param name="carId"></param>
        /// <param name="carInfo"></param>
        /// <param name="picsJsonstr"></param>
        public static TBoolResult<string> UpdateCarInfo(string carId, string carInfo, string picsJsonstr)
        {
            // Sends the edited info for an existing car and reads the reply as AddCar does, but
            // writes nothing back to any object.
            TBoolResult<string> result = new TBoolResult<string>();
            try
            {
                string url = ConfigOpts.GetKeyOfValue("belrefenUpdateCarUrl");
                NameValueCollection param = new NameValueCollection();
                param.Add("key1", carInfo);
                // The field order differs from AddCar: here key2 is the car ID and key3 the
                // pictures JSON.
                param.Add("key2", carId);
                param.Add("key3", picsJsonstr);

                using (var wc = WebClientEx.GetInstance())
                {
                    byte[] bytes = wc.UploadValues(url, "post", param);
                    string html = Encoding.GetEncoding("gbk").GetString(bytes);
                    try
                    {
                        JObject jsonResult = JObject.Parse(html);
                        var isSucceed = jsonResult["STATUS"] != null && "0".Equals(jsonResult["STATUS"].Value<string>());
                        if (isSucceed)
                        {
                            result.Result = true;
                            return result;
                        }

                        var exceedLimit = jsonResult["ERRCODE"] != null && "100".Equals(jsonResult["ERRCODE"].Value<string>());
                        if (exceedLimit)
                        {
                            result.Result = false;
                            result.ErrorType = ErrorType.ExceedLimitMaxCarCount;
                            return result;
                        }

                        Log.Error(typeof(CarManager), "修改车源失败：未找到成功标识,res:" + html);
                    }
                    catch
                    {
                        Log.Error(typeof(CarManager), "解析返回结果失败,res:" + html);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(typeof(CarManager), ex);
            }
            result.Result = false;
            result.Message = "未知错误";
            return result;
        }

        /// <summary>
        /// 修改车辆价格
        /// </summary>
        /// <param name="user"></param>
        /// <param name="carId"></param>
        /// <param name="price"></param>
        /// <param name="ghf">过户费</param>
        /// <param name="ykj">运输费</param>
        /// <param name="kaj">开票价（price）</param>
        /// <param name="chd">是否可砍价）</param>
        /// <param name="chdPrice">砍价金额</param>
        /// <param name="kyj">砍价空间（佣价）</param>

        /// <returns></returns>
        public static bool UpdatePrice(User user, string carId, decimal price, string ghf, string ykj, string kaj, bool chd, string chdPrice, string kyj)
        {
            // Sends the price fields through the user's own web tool instead of the shared client
            // and returns a plain bool, so a limit error cannot be told apart from other failures.
            try
            {
                string url = ConfigOpts.GetKeyOfValue("belrefenUpdatePriceUrl");
                NameValueCollection param = new NameValueCollection();
                param.Add("key1", carId);
                // price is written with the current culture, so its decimal separator follows the
                // machine's settings.
                param.Add("key2", price.ToString());
                param.Add("key3", ghf);
                param.Add("key4", ykj);
                param.Add("key5", kaj);
                //0-可还价 -1-不可还价
                param.Add("key6", chd ? "0" : "-1");
                // When bargaining is off, key7 and key8 go out empty whatever chdPrice and kyj
                // hold; for example, chd false with chdPrice "500" sends key6 "-1" and key7 "".
                param.Add("key7", chd ? chdPrice : "");
                param.Add("key8", chd ? kyj : "");

                byte[] bytes = user.UserWebTool.UploadValues(url, param);
                string html = Encoding.GetEncoding("gbk").GetString(bytes);
                // Success is an exact substring match on the raw text with no JSON parsing, so
                // key, colon and value must appear in exactly this form.
                if (html.Contains("\"RESULT\":\"成功\""))
                {
                    return true;
                }
                else
                {
                    Log.Error(typeof(CarManager), "车源：" + carId + "修改价格失败，错误原因：" + html);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Log.Error(typeof(CarManager), ex);
                return false;
            }
        }

        /// <summary>
        /// 修改车源删除状态
        /// status为2或3时，price为0 ;status是5时，price为必输项
        /// </summary>
        public static TBoolResult<string> UpdateBelrefen2SCCarStatus(string carId, string status, decimal price = 0)
        {
            TBoolResult<string> result = new TBoolResult<string>();
            // A null or empty carId returns at once with its own message and sends no request.
            if (string.IsNullOrEmpty(carId))
            {
                result.Result = false;
                result.Message = "carId为空!";
                return result;
            }
            try
            {
                var url = ConfigOpts.GetKeyOfValue("belrefenDeleteCarUrl");
                // The belrefenDeleteCarUrl setting takes {0} id, {1} status and {2} price; the
                // price is formatted with the current culture.
                url = string.Format(url, carId, status, price);

                // This request is a GET, so all data travels in the URL formatted above.
                var wc = WebClientEx.GetInstance();
                byte[] bytes = wc.DownloadData(url);
                string html = Encoding.GetEncoding("gbk").GetString(bytes);
                try
                {
                    JObject jsonResult = JObject.Parse(html);
                    var isSucceed = jsonResult["STATUS"] != null && "0".Equals(jsonResult["STATUS"].Value<string>());
                    if (isSucceed)
                    {
                        result.Result = true;
                        return result;
                    }

                    var exceedLimit = jsonResult["ERRCODE"] != null && "100".Equals(jsonResult["ERRCODE"].Value<string>());
                    if (exceedLimit)
                    {
                        result.Result = false;
                        result.ErrorType = ErrorType.ExceedLimitMaxCarCount;
                        return result;
                    }

                    Log.Error(typeof(CarManager), "车源状态修改失败：未找到成功标识,res:" + html);
                }
                catch
                {
                    Log.Error(typeof(CarManager), "解析返回结果失败,res:" + html);
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged here, not the stack trace.
                Log.Error(typeof(CarManager), "车源状态变更异常:" + ex.Message);
            }
            result.Message = "未知错误";
            result.Result = false;
            return result;
        }
    }
}
