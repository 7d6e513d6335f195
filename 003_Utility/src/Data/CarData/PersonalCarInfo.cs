/*
 * Holds one private-seller car listing read from JSON keys such as enter_trimm_name and
 * sale_price, plus a display label derived from the fav flag.
 */
using Newtonsoft.Json;

namespace Utility.Data.CarData
{
    [JsonObject]
    public class PersonalCarInfo
    {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("enter_trimm_name")]
        public string BasicInfo { get; set; }
        [JsonProperty("sale_price")]
        public string Price { get; set; }
        [JsonProperty("flag_source")]
        public string Source { get; set; }
        [JsonProperty("create_datetime")]
        public string Time { get; set; }
        [JsonProperty("contact_name")]
        public string ContactName { get; set; }
        [JsonProperty("salesman_phone")]
        public string PhoneNumber { get; set; }
        [JsonProperty("fav")]
        public int AttentionStutus { get; set; }
        /// <summary>
        /// This property has no key binding, but it is public and read-only, so Newtonsoft writes
        /// it on output and skips it on input. A fav of 1 gives 取消关注 (unfollow). Any other value,
        /// including 0 or a missing fav, gives 关注 (follow).
        /// </summary>
        public string AttentionStutusName
        {
            get
            {
                switch (AttentionStutus)
                {
                    case 1:
                        return "取消关注";
                    default:
                        return "关注";
                }
            }
        }
    }
}
