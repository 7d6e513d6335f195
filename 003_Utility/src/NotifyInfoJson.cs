/*
 * Holds a JSON reply read by Newtonsoft.Json, mapping the STATUS, RESULT, TIMER and CARS keys to
 * properties. Every scalar value is kept as a plain string, the refresh time included, so no date
 * or status parsing happens here.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Utility {
    [JsonObject]
    public class NotifyInfoJson {

        private System.String status;
        private System.String m_result;
        private System.String m_lastTime;
        private List<NotifyInfo> m_notifyInfo;

        /// <summary>
        /// 接口调用是否成功
        /// </summary>
        [JsonProperty(PropertyName="STATUS")]
        public System.String Status {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// 接口响应的结果
        /// </summary>
        [JsonProperty(PropertyName = "RESULT")]
        public System.String Result {
            get { return m_result; }
            set { m_result = value; }
        }

        /// <summary>
        /// 接口刷新时间
        /// </summary>
        [JsonProperty(PropertyName="TIMER")]
        public System.String LastTime {
            // TIMER is stored as the raw string from the reply. An absent key leaves it null, as
            // it does for every property in this class.
            get { return m_lastTime; }
            set { m_lastTime = value; }
        }

        /// <summary>
        /// 通知信息
        /// </summary>
        [JsonProperty(PropertyName = "CARS")]
        public List<NotifyInfo> lstNotifyInfo {
            // CARS fills this list with one NotifyInfo per array element. If the key is absent,
            // the list stays null rather than empty.
            get { return m_notifyInfo; }
            set { m_notifyInfo = value; }
        }
    }
}
