using System.Collections.Generic;
using Newtonsoft.Json;

namespace Utility.Data.CarData
{
    public class PersonalCarInfoResult : Result
    {
        List<PersonalCarInfo> rl;
        /// <summary>
        /// The JSON keys cars and TOTAL differ from the property names. TotalCount comes from the
        /// response, not from Data.Count.
        /// </summary>
        [JsonProperty("cars")]
        public List<PersonalCarInfo> Data
        {
            get { return rl; }
            set { rl = value; }
        }
        int rm;
        [JsonProperty("TOTAL")]
        public int TotalCount
        {
            get { return rm; }
            set { rm = value; }
        }
    }
}
