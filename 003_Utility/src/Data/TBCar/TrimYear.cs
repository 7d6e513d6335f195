/*
 * JSON shape of one model year; the attributes bind y and l under their own short names.
 */
using System.Collections.Generic;

namespace Utility.Data.TBCar
{
    /// <summary>
    /// 一个年款的车型：y 年款，l 车型列表
    /// </summary>
    [Newtonsoft.Json.JsonObject]
    public class TrimYear
    {
        [Newtonsoft.Json.JsonProperty]
        public int y { get; set; }

        [Newtonsoft.Json.JsonProperty]
        public List<Trim> l { get; set; }
    }
}
