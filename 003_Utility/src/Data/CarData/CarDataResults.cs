/*
 * Result subclasses and a record type that Newtonsoft.Json fills from server replies; the
 * JsonProperty names map the reply's upper-case or snake-case keys onto these properties.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Utility.Data.CarData
{
    /// <summary>
    /// 车源估价区间
    /// </summary>
    public class CarPriceRangeInfo : Result
    {
        public decimal MinPrice { get; set; }

        public decimal MaxPrice { get; set; }
    }

    /// <summary>
    /// 一条营销记录
    /// </summary>
    public class MarketingLoggingItem : MarketingInfo
    {
        [JsonProperty("car_id")]
        public string CarID { get; set; }
    }

    /// <summary>
    /// 未营销到该网站的车源
    /// </summary>
    public class NoMarketingCarSources : Result
    {
        /// <summary>
        /// Each key binds on its own, so TotalCount is whatever the server reports and is not
        /// derived from Cars.
        /// </summary>
        [JsonProperty(PropertyName = "DATA")]
        public List<Belrefen2ScCarInfo> Cars { get; set; }

        [JsonProperty(PropertyName = "TOTAL")]
        public int TotalCount { get; set; }
    }
}
