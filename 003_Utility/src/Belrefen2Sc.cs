/*
 * Plain data classes that Newtonsoft.Json maps to and from a used-car listing format, where each
 * public property is bound to its own JSON key, so C# names and key names differ, sometimes in
 * meaning as well as spelling. Belrefen2ScCarInfo is the main record and holds its photos as a
 * list of Belrefen2ScPicData. SaleInfo describes a salesperson, and SubBrand groups Model items
 * under a sub-brand. Apart from the introduce text, which is HTML-decoded when read, values pass
 * through unchanged, and most are plain strings.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Web;
using Utility.Data;

namespace Utility
{
    /// <summary>
    /// Listing record for one car. Keys and property names do not line up one to one: modelId fills
    /// SeriesId, modelYear fills ModelId, trimmId fills TrimId, and carBodyMode fills carType while
    /// carType fills CarBodyMode, so code must look up fields by the key that fills them. firstCar
    /// (YSC) and firstCardDate (SCSP) are separate fields. Coded fields such as flag1, useNature,
    /// transfer_fee_flag and bargain are also kept as strings, with the codes listed in their
    /// comments.
    /// </summary>
    [JsonObject]
    public class Belrefen2ScCarInfo
    {
        //汽车ID
        [JsonProperty(PropertyName = "id")]
        public string ID { get; set; }
        //车辆标识 0-普通车辆 1-新购车
        [JsonProperty(PropertyName = "flag1")]
        public string Flag { get; set; }
        //品牌ID
        [JsonProperty(PropertyName = "brandId")]
        public string BrandId { get; set; }
        //车系ID
        [JsonProperty(PropertyName = "modelId")]
        public string SeriesId { get; set; }
        //车型年款
        [JsonProperty(PropertyName = "modelYear")]
        public string ModelId { get; set; }
        //车型ID
        [JsonProperty(PropertyName = "trimmId")]
        public string TrimId { get; set; }
        //表显里程
        [JsonProperty(PropertyName = "mile")]
        public string LC { get; set; }
        //颜色
        [JsonProperty(PropertyName = "color")]
        public string Color { get; set; }
        //初次上牌时间
        [JsonProperty(PropertyName = "firstCar")]
        public string YSC { get; set; }
        //所在地的省份
        [JsonProperty(PropertyName = "province")]
        public string Province { get; set; }
        //所在地市
        [JsonProperty(PropertyName = "city")]
        public string City { get; set; }
        //车架号
        [JsonProperty(PropertyName = "vin")]
        public string CJH { get; set; }
        //车牌号
        [JsonProperty(PropertyName = "plate")] 
        public string CPH { get; set; }
        //排放标准
        [JsonProperty(PropertyName = "standard")]
        public string PF { get; set; }
        //使用性质 1-营运 2-家庭自用 3-非营运 4-租赁
        [JsonProperty(PropertyName = "useNature")]
        public string XZ { get; set; }
        //编辑简介
        private string zs;
        /// <summary>
        /// Backed by zs. The setter stores text as given with no decoding, so decoding happens on
        /// every read, and a value that is read and assigned back is stored in decoded form.
        /// </summary>
        [JsonProperty(PropertyName = "introduce")]
        public string ZS
        {
            get
            {
                // Decoding twice undoes text that was HTML-encoded two times, e.g.
                // "&amp;lt;b&amp;gt;" becomes "<b>". Serialization also reads this getter, so
                // output carries the decoded text, not what was stored.
                return HttpUtility.HtmlDecode(HttpUtility.HtmlDecode(zs));
            }
            set { zs = value; }
        }
        //车辆价格
        [JsonProperty(PropertyName = "salePrice")]
        public string YJG { get; set; }
        //首页图片放在第一个列表中
        [JsonProperty(PropertyName = "picUrl")]
        public string IndexPic { get; set; }
        //车辆图片
        [JsonProperty(PropertyName = "picUrlList")]
        public List<Belrefen2ScPicData> lstPics { get; set; }
        //最后操作时间 
        [JsonProperty(PropertyName = "updateTime")]
        public string LastOptTime { get; set; }
        //首次上牌时间
        [JsonProperty(PropertyName = "firstCardDate")]
        public string SCSP { get; set; }
        //保险日期
        [JsonProperty(PropertyName = "insuranceDate")]
        public string BX { get; set; }
        //年检日期
        [JsonProperty(PropertyName = "annualInspection")]
        public string NJ { get; set; }
        //（车型中文名称）
        [JsonProperty(PropertyName = "carName")]
        public string GGY { get; set; }
        //变速箱
        [JsonProperty(PropertyName = "transDrv")]
        public string BSX { get; set; }
        //排气量
        [JsonProperty(PropertyName = "engineSize")]
        public string PL { get; set; }
        //车级
        [JsonProperty(PropertyName = "carBodyMode")]
        public string carType { get; set; }
        //车型
        [JsonProperty(PropertyName = "carType")]
        public string CarBodyMode { get; set; }
        //销售员ID
        [JsonProperty(PropertyName = "saleManId")]
        public string SalesId { get; set; }
        //4s认证
        [JsonProperty(PropertyName = "flag3")]
        public string BrandCertify { get; set; }
        //车辆上架时间
        [JsonProperty(PropertyName = "uptime")]
        public string UpTime { get; set; }
        //车系名称（只有商户管理系统专用）
        [JsonProperty(PropertyName = "subname")]
        public string CN { get; set; }
        //过户费标识（默认为0）0-无强制过户费用 1-强制过户费
        [JsonProperty(PropertyName = "transfer_fee_flag")]
        public string GHF { get; set; }
        //砍价限制标识（默认为0）0-允许砍价 1-禁止砍价
        [JsonProperty(PropertyName = "bargain")]
        public string YKJ { get; set; }
    }
    /// <summary>
    /// Salesperson details. Every key except id carries the salesman_ prefix, and all values are
    /// strings.
    /// </summary>
    [JsonObject]
    public class SaleInfo
    {
        [JsonProperty(PropertyName = "id")]
        public string ID { get; set; }
        [JsonProperty(PropertyName = "salesman_name")]
        public string Name { get; set; }
        [JsonProperty(PropertyName = "salesman_office")]
        public string Office { get; set; }
        [JsonProperty(PropertyName = "salesman_phone")]
        public string Phone { get; set; }
        [JsonProperty(PropertyName = "salesman_qq")]
        public string QQ { get; set; }
    }
    /// <summary>
    /// One photo of a car. car_id links the photo to the car's id, id is the photo's own
    /// identifier, and sub_type fills Angle. PicUrl is virtual, so a derived class can override how
    /// the url value is produced or stored, and Newtonsoft will use that override.
    /// </summary>
    [JsonObject]
    public class Belrefen2ScPicData
    {
        [JsonProperty(PropertyName = "car_id")]
        public string CarID { get; set; }
        [JsonProperty(PropertyName = "id")]
        public string PicID { get; set; }
        [JsonProperty(PropertyName = "power")]
        public string Power { get; set; }
        [JsonProperty(PropertyName = "url")]
        public virtual string PicUrl { get; set; }
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }
        [JsonProperty(PropertyName = "sub_type")]
        public string Angle { get; set; }
    }
    

    /// <summary>
    /// The single-letter keys s, n and l fill Id, Name and the list of Model entries. If l is
    /// absent, ModeList stays null rather than empty, because it has no initializer.
    /// </summary>
    [JsonObject]
    public class SubBrand
    {
        [JsonProperty("s")]
        public string Id { get; set; }
        [JsonProperty("n")]
        public string Name { get; set; }
        [JsonProperty("l")]
        public List<Model> ModeList { get; set; }
    }
}
