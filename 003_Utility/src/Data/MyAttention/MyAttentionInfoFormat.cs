/*
 * Describes the JSON shape of a followed-car list reply: MyAttentionInfoJson carries the status,
 * the total and the DATA array, and each array element deserializes into MyAttentionInfo. Two
 * computed read-only properties add a display label for the numeric type and a page URL built from
 * a configured template and the car id. Because they are public getters, Newtonsoft also writes
 * them out under their own names when these objects are serialized.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
namespace Utility.Data.MyAttention
{
    /// <summary>
    /// 我的关注的详细信息
    /// </summary>
    [JsonObject]
    public class MyAttentionInfo
    {
        /// <summary>
        /// 车源唯一标示
        /// </summary>
        [JsonProperty(PropertyName = "carId")]
        public string CarID { get; set; }

        /// <summary>
        /// 卖家姓名
        /// </summary>
        [JsonProperty(PropertyName = "salesman_name")]
        public string ContactName { get; set; }

        /// <summary>
        /// 卖家电话
        /// </summary>
        [JsonProperty(PropertyName = "salesman_phone")]
        public string Tel { get; set; }

        /// <summary>
        /// 汽车品牌
        /// </summary>
        [JsonProperty(PropertyName = "brandname")]
        public string BrandName { get; set; }

        /// <summary>
        /// 汽车型号
        /// </summary>
        [JsonProperty(PropertyName = "modelname")]
        public string ModelName { get; set; }

        /// <summary>
        /// 年款
        /// </summary>
        [JsonProperty(PropertyName = "model_year")]
        public string Year { get; set; }

        /// <summary>
        /// 汽车车身
        /// </summary>
        [JsonProperty(PropertyName = "trimmname")]
        public string TrimName { get; set; }

        /// <summary>
        /// 变速箱
        /// </summary>
        [JsonProperty(PropertyName = "trans_drv")]
        public string Gearbox { get; set; }

        /// <summary>
        /// 排量
        /// </summary>
        [JsonProperty(PropertyName = "engine_size")]
        public string Displacement { get; set; }

        /// <summary>
        /// 车源类型 1：个人车源 2：商家车源
        /// </summary>
        [JsonProperty(PropertyName = "TYPESS")]
        public int Type { get; set; }

        /// <summary>
        /// 车源类型Name
        /// </summary>
        public string TypeName
        {
            // Only codes 1 and 2 have labels. Every other value falls to the default label,
            // including 0, which is what the int holds when TYPESS is absent.
            get
            {
                switch (Type)
                {
                    case 1:
                        return "个人车源";
                    case 2:
                        return "出兑车源";
                    default:
                        return "未知状态";
                }
            }
        }

        /// <summary>
        /// 车源的Url地址
        /// </summary>
        public string ShowUrl
        {
            // Builds the URL on every read from the showPageUrl setting, with CarID filling the
            // {0} slot: template "x/{0}" and CarID "88" give "x/88". An empty or null CarID
            // returns null, and a missing setting gives an empty string. A template with malformed
            // braces throws FormatException, which is logged and turned into null.
            get
            {
                try
                {
                    if (!string.IsNullOrEmpty(this.CarID))
                        return string.Format(ConfigOpts.GetKeyOfValue("showPageUrl"), CarID);
                }
                catch (Exception ex)
                {
                    Log.Error(GetType(), ex);
                }
                return null;
            }
        }
    }

    /// <summary>
    /// 我的关注的Json格式对象
    /// </summary>
    [JsonObject]
    public class MyAttentionInfoJson
    {
        /// <summary>
        /// 返回状态
        /// </summary>
        [JsonProperty(PropertyName = "STATUS")]
        public string Status { get; set; }

        /// <summary>
        /// 总个数
        /// </summary>
        [JsonProperty(PropertyName = "TOTAL")]
        public int TotalCount { get; set; }

        /// <summary>
        /// 我关注的车源信息列表
        /// </summary>
        [JsonProperty(PropertyName = "DATA")]
        public List<MyAttentionInfo> MyAttentionList { get; set; }
    }

}
