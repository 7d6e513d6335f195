/*
 * Holds small data types for publishing to marketing sites. They are an XML-mapped reference URL,
 * a JSON status notice whose text code is turned into an SC_Type value, a site descriptor with
 * account lookup and a shared table of per-site defaults, and an XML-mapped name/value pair.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Web;
using Newtonsoft.Json;
using Utility.Data.WebSite;
using System.Xml;
namespace Utility.Data.WebSite
{
    public class ViewCar
    {
        /// <summary>
        /// 发布车源参考地址
        /// </summary>
        [XmlAttribute("url")]
        public string Url { get; set; }
    }
}

namespace Utility
{
    /// <summary>
    /// 已发布车源状态通知
    /// </summary>
    [JsonObject]
    public class NotifyInfo
    {
        /// <summary>
        /// The constructor sets the code that State reads. The field also carries
        /// JsonProperty("f"), so Newtonsoft reads and writes it even though it is private.
        /// </summary>
        public NotifyInfo(string currentState)
        {
            this.currentState = currentState;
        }
        [JsonProperty("i")]
        public string ID { get; set; }

        /// <summary>
        /// 车源状态
        /// </summary>
        [JsonProperty("f")]
        private String currentState;

        public SC_Type? State
        {
            get
            {
                // Maps "1" to Sale, "2" to Shelved, "3" to Delete and "4" to Sell. Any other text,
                // including null, gives a null State, so callers must check HasValue before using
                // it.
                switch (currentState)
                {
                    case "1":
                        return SC_Type.Sale;
                    case "2":
                        return SC_Type.Shelved;
                    case "3":
                        return SC_Type.Delete;
                    case "4":
                        return SC_Type.Sell;
                    default:
                        return null;
                }
            }
        }
        /// <summary>
        /// 操作时间
        /// </summary>
        [JsonProperty("d")]
        public DateTime optTime { get; set; }
    }

    /// <summary>
    /// 营销网站信息
    /// </summary>
    [JsonObject]
    public class WebsiteInfo
    {
        private Account account;

        public AccountListClass _AccountListClass;
        /// <summary>
        /// 网站名单
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 网站简写
        /// </summary>
        public string SimplifyName { get; set; }

        /// <summary>
        /// 排序索引
        /// </summary>
        public int IndexId { get; set; }

        public ulong opt_time { get; set; }

        public int Website_id { get; set; }

        public string opt_time_str { get; set; }

        /// <summary>
        /// One dictionary is shared by all instances. Its field initializer runs before the static
        /// constructor body, so the Add calls below have a target.
        /// </summary>
        public static Dictionary<string,string> CheckSalesWebsiteDict=new Dictionary<string,string>();

        /// <summary>
        /// The getter gives the account assigned through the setter, else the one read through
        /// _AccountListClass, else null.
        /// </summary>
        public Account _Account
        {
            get
            {
                return account ?? (_AccountListClass == null ? null : _AccountListClass.Account);
            }
            set
            {
                this.account = value;
            }
        }

        /// <summary>
        /// Fills the four fixed site keys once per application domain. Dictionary.Add throws on a
        /// repeated key, so adding one of these keys again elsewhere raises ArgumentException.
        /// </summary>
        static WebsiteInfo()
        {
            CheckSalesWebsiteDict.Add("City58", "VIP用户");
            CheckSalesWebsiteDict.Add("GanJi", "默认");
            CheckSalesWebsiteDict.Add("BaiXing", "默认");
            CheckSalesWebsiteDict.Add("ZG2SC", "默认");
        }
    }

    /// <summary>
    /// 个人/经纪人类型
    /// </summary>
    public class AccountType
    {
        /// <summary>
        /// XmlSerializer writes these two properties as the attributes name and value rather than
        /// as child elements.
        /// </summary>
        [XmlAttribute("name")]
        public string Key { get; set; }

        [XmlAttribute("value")]
        public string Value { get; set; }
    }
}
