/*
 * Holds a JSON reply for Newtonsoft.Json. The reply has STATUS and ERRMSG strings, a TOTAL count
 * and a CARS array, and each key maps to the property that names it in JsonProperty.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Utility {
    [JsonObject]
    public class BusinessInfoJson {

        private System.String status;
        private System.Int32 m_TotalCount;
        private List<BusinessInfoCollect> m_lstBusinessInfo;
        private System.String msg;

        [JsonProperty(PropertyName="STATUS")]
        public System.String Status {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// TOTAL is an Int32, so a missing key leaves it at 0. A missing CARS key leaves the list
        /// null.
        /// </summary>
        [JsonProperty(PropertyName = "TOTAL")]
        public System.Int32 TotalCount {
            get { return m_TotalCount; }
            set { m_TotalCount = value; }
        }

        [JsonProperty(PropertyName = "CARS")]
        public List<BusinessInfoCollect> lstBusinessInfo {
            get { return m_lstBusinessInfo; }
            set { m_lstBusinessInfo = value; }
        }

        [JsonProperty(PropertyName = "ERRMSG")]
        public System.String Msg {
            get { return msg; }
            set {msg=value;}
        }
    }
}
