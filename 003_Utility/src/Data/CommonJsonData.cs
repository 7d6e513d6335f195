/*
 * Generic JSON envelope that maps the STATUS, TOTAL and DATA keys to a status, a count and a typed
 * payload.
 */
using Newtonsoft.Json;

namespace Utility.Data
{
    [JsonObject]
    public class CommonJsonData<T>
    {
        [JsonProperty(PropertyName = "STATUS")]
        public string Status { get; set; }

        [JsonProperty(PropertyName = "TOTAL")]
        public int TotalCount { get; set; }

        [JsonProperty(PropertyName = "DATA")]
        public T DATA { get; set; }
    }
}
