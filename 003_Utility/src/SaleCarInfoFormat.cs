/*
 * Declares Newtonsoft.Json targets for two service replies. VinResDataJson maps the snake_case
 * fields of a VIN lookup result, all kept as strings. Belrefen2ScCarListResJson wraps a STATUS
 * string with a RESULT object of type ResultJson.
 */
using Newtonsoft.Json;
namespace Utility
{
    /// <summary>
    /// vin码解析json对象
    /// </summary>
    [JsonObject]
    public class VinResDataJson
    {
        /// <summary>
        /// Identifiers such as brand_id are typed as text, so numeric JSON values arrive in their
        /// string form.
        /// </summary>
        [JsonProperty(PropertyName="brand_id")]
        public string BrandID { get; set; }

        [JsonProperty(PropertyName = "brand_name")]
        public string BrandName { get; set; }

        [JsonProperty(PropertyName = "car_config")]
        public string CarConfig { get; set; }

        [JsonProperty(PropertyName = "ensize")]
        public string EnSize { get; set; }

        [JsonProperty(PropertyName = "enter_trimm_name")]
        public string EnterTrimName { get; set; }

        [JsonProperty(PropertyName = "model_id")]
        public string ModelID { get; set; }

        [JsonProperty(PropertyName = "model_name")]
        public string ModelName { get; set; }

        [JsonProperty(PropertyName = "model_year")]
        public string ModelYear { get; set; }

        [JsonProperty(PropertyName = "trandrv")]
        public string TranDrv { get; set; }

        [JsonProperty(PropertyName = "trimm_id")]
        public string TrimID { get; set; }

        [JsonProperty(PropertyName = "trimm_name")]
        public string TrimName { get; set; }

        [JsonProperty(PropertyName = "type")]
        public string ResType { get; set; }
    }

    /// <summary>
    /// Only STATUS and RESULT are mapped; other keys in the reply are ignored under Newtonsoft's
    /// default settings.
    /// </summary>
    [JsonObject]
    public class Belrefen2ScCarListResJson
    {
        [JsonProperty(PropertyName = "STATUS")]
        public string Status { get; set; }

        [JsonProperty(PropertyName = "RESULT")]
        public ResultJson Result { get; set; }
    }
}
