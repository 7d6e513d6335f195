/*
 * JSON result wrapper holding a list of Belrefen2ScCarInfo read from or written under the key
 * "list".
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Utility.Data.CarData;

namespace Utility
{
    /// <summary>
    /// 结果对象
    /// </summary>
    [JsonObject]
    public class ResultJson
    {
        /// <summary>
        /// Stays null unless it is assigned or the JSON contains a "list" key.
        /// </summary>
        private List<Belrefen2ScCarInfo> list;
        /// <summary>
        /// 返回列表
        /// </summary>
        [JsonProperty(PropertyName = "list")]
        public List<Belrefen2ScCarInfo> List
        {
            get { return list; }
            set { list = value; }
        }


    }

}
