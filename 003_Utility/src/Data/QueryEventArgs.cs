/*
 * Holds the data for shops that follow the user, and the EventArgs that pass car queries either by
 * brand tree or by region, year and price.
 */
using System;

namespace Utility
{
    /// <summary>
    /// 关注我的车行
    /// </summary>
    public class BusinessInfoCollect
    {
        public string BusinessName { get; set; }

        public string Contact { get; set; }

        public DateTime AttentionTime { get; set; }

        public string ContactNumber { get; set; }
    }

    /// <summary>
    /// 按品牌、子品牌、车型查询
    /// </summary>
    public class BusinessCarInfoQueryEventArgs : EventArgs
    {
        /// <summary>
        /// The three levels are independent strings, so any level left unset stays null.
        /// </summary>
        public string BrandID { get; set; }

        public string SubBrandID { get; set; }

        public string ModelID { get; set; }
    }

    /// <summary>
    /// 个人车源查询条件
    /// </summary>
    public class QueryPersonalCarInfoEventArgs : EventArgs
    {
        public string Province { get; set; }

        public string City { get; set; }

        public string Years { get; set; }

        public double CHDPrice { get; set; }
    }
}
