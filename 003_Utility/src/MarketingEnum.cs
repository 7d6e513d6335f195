namespace Utility
{
    /// <summary>
    /// 标志码
    /// </summary>
    public enum SC_Flag
    {
        /// <summary>
        /// 0
        /// </summary>
        Default = 0,

        /// <summary>
        /// 5000
        /// </summary>
        CHD = 5000
    }

    /// <summary>
    /// Values index the brand, sub-brand and model levels in that order.
    /// </summary>
    public enum BrandQueryProperty
    {
        Brand = 0,
        SubBrand = 1,
        Mode = 2,

        //品牌ID, 子品牌ID, 车型ID
    }

    /// <summary>
    /// 出价类型
    /// </summary>
    public enum ChdPrice
    {
        /// <summary>
        /// -1 marks "nothing chosen", apart from Normal at 0. The following members count up from
        /// there, so MIANYI is 1 and CHD_Above is 7.
        /// </summary>
        NoChoose = -1,
        /// <summary>
        /// 正常
        /// </summary>
        Normal = 0,

        /// <summary>
        /// 面议
        /// </summary>
        MIANYI,

        /// <summary>
        /// 万
        /// </summary>
        CHD_ONE,

        /// <summary>
        /// 万
        /// </summary>
        CHD_TWO,

        /// <summary>
        /// 万
        /// </summary>
        CHD_THREE,

        /// <summary>
        /// 万
        /// </summary>
        CHD_FOUR,

        /// <summary>
        /// 万
        /// </summary>
        CHD_FIVE,

        /// <summary>
        /// 万
        /// </summary>
        CHD_Above
    }

    /// <summary>
    /// 浏览器操作状态
    /// </summary>
    public enum OperateStatus
    {
        /// <summary>
        /// 默认
        /// </summary>
        Default = 0,

        /// <summary>
        /// 发送
        /// </summary>
        Post = 1,
    }

    /// <summary>
    /// 发送结果
    /// </summary>
    public enum PostStatus
    {
        /// <summary>
        /// 重发
        /// </summary>
        Normal = 0,

        /// <summary>
        /// 失败
        /// </summary>
        Failure = 1,

        /// <summary>
        /// 成功
        /// </summary>
        Success = 2,
    }
}

namespace Utility
{
    /// <summary>
    /// 营销模式：浏览器营销、Post营销
    /// </summary>
    public enum MarketingMode
    {
        Web,
        Post,
    }

    /// <summary>
    /// 车源状态：1 在售 2 下架 3 删除 4 已售
    /// </summary>
    public enum SC_Type
    {
        Sale = 1,
        Shelved = 2,
        Delete = 3,
        Sell = 4,
    }
}
