/*
 * JSON container for trim data, with an int and a list of TrimYear exposed under the short names m
 * and l.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Utility.Data.TBCar;

namespace Utility
{
    /// <summary>
    /// 车型集合类
    /// </summary>
    [JsonObject]
    public class TrimCollection
    {
        private List<TrimYear> _l;
        /// <summary>
        /// Starts at 0, so m reads 0 when the JSON has no "m" key.
        /// </summary>
        private int _m = 0;
        /// <summary>
        /// The JsonProperty attributes give no names, so the JSON keys are exactly the property
        /// names "m" and "l".
        /// </summary>
        [JsonProperty]
        public int m
        {
            get { return _m; }
            set { _m = value; }
        }

        [JsonProperty]
        public List<TrimYear> l
        {
            get { return _l; }
            set { _l = value; }
        }
    }
}
