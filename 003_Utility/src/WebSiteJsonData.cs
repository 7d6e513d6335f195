/*
 * Holds a status string and a list of SystemConfig entries, which Newtonsoft.Json maps to the JSON
 * keys "STATUS" and "LIST".
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Utility
{
    /// <summary>
    /// 传输的数据
    /// </summary>
    public class WebSiteJsonData
    {
        private string status;

        /// <summary>
        /// Null until assigned, so a JSON payload without a "LIST" key leaves it null rather than
        /// empty.
        /// </summary>
        private List<SystemConfig> configList;

        /// <summary>
        /// 传输的状态
        /// </summary>
        [JsonProperty(PropertyName = "STATUS")]
        public string Status
        {
            get { return this.status; }
            set { this.status = value; }
        }

        /// <summary>
        /// 配置列表
        /// </summary>
        [JsonProperty(PropertyName = "LIST")]
        public List<SystemConfig> ConfigList
        {
            get { return this.configList; }
            set { this.configList = value; }
        }
    }
}
