namespace Utility
{
    /// <summary>
    /// 平台保存的营销网站账户配置（initUserSource 的 LIST 行）
    /// </summary>
    public class SystemConfig
    {
        public int id { get; set; }

        public int website_id { get; set; }

        public string website_en { get; set; }

        public string website_zh { get; set; }

        /// <summary>
        /// 账户XML：&lt;site&gt;&lt;account .../&gt;&lt;/site&gt;
        /// </summary>
        public string config { get; set; }

        /// <summary>
        /// 0 启用  -1 删除
        /// </summary>
        public int delete_flag { get; set; }
    }
}
