/*
 * Pairs the brand level to query with the ID value for that level.
 */
using Utility;

namespace UI.CustomControls
{
    /// <summary>
    /// 按品牌查询的条件：按品牌、子品牌或车型，及其ID
    /// </summary>
    public class BrandQueryCondition
    {
        public BrandQueryProperty Property { get; set; }

        public string Value { get; set; }
    }
}
