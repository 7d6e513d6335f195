/*
 * Maps a JSON response with a "cars" array and a "TOTAL" count onto typed properties, extending
 * the shared Result type. Newtonsoft fills both values through their setters.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Utility.Data.CarData
{
    public class PersonalCarInfoResult : Result
    {
        List<PersonalCarInfo> data;
        [JsonProperty("cars")]
        public List<PersonalCarInfo> Data
        {
            get { return data; }
            set { data = value; }
        }
        int totalCount;
        [JsonProperty("TOTAL")]
        public int TotalCount
        {
            get { return totalCount; }
            set { totalCount = value; }
        }
    }
}
