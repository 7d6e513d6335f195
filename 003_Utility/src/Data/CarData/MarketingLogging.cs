/*
 * Holds a page of marketing log entries read from JSON, mapping the DATA, TOTAL and n keys onto
 * its members.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
namespace Utility.Data.CarData
{
    public class MarketingLogging : Result
    {
        [JsonProperty(PropertyName="DATA")]
        public List<MarketingLoggingItem> Logs;
        [JsonProperty(PropertyName = "TOTAL")]
        public int TotalCount { get; set; }
        [JsonProperty(PropertyName = "n")]
        public string NoMarketing { get; set; }
    }
}
