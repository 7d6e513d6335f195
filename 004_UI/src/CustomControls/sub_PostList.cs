/*
 * Lays out one uc_PostItem per WebSite in a vertical stack and grows its own height to fit them.
 * Whether a row shows as already marketed is worked out only while DataSource is being set, from
 * ListMarketingInfo, so that list must be assigned first; assigning it later changes no existing
 * row. CheckedAll and SelectedItems both walk the child controls as uc_PostItem rows, so they rely
 * on DataSource being the only thing that adds children.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Utility;
using Utility.Data.WebSite;

namespace UI.CustomControls
{
    /// <summary>
    /// 营销网站列表：每个网站一行 uc_PostItem，自上而下排列，控件高度随行数增长
    /// </summary>
    public class sub_PostList : UserControl
    {
        private List<WebSite> dataSource;

        /// <summary>
        /// 已营销过的记录，对应网站显示“已营销过”；须在 DataSource 之前设置
        /// </summary>
        public List<MarketingInfo> ListMarketingInfo { get; set; }

        public List<WebSite> DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                // Clearing first keeps a second assignment from stacking new rows under the old
                // ones.
                Controls.Clear();
                if (value == null) return;
                // Each row starts at the bottom of the one before it, so rows 30 pixels high sit
                // at 0, 30 and 60, and Height ends at 90; an empty list gives 0.
                int top = 0;
                foreach (WebSite ws in value)
                {
                    var item = new uc_PostItem { DataSource = ws, Location = new Point(0, top) };
                    // A row counts as marketed when any record's WebSiteID equals the site's Id; a
                    // null list marks no row.
                    item.ShowMarketingStatus = ListMarketingInfo != null && ListMarketingInfo.Exists(m => m.WebSiteID == ws.Id);
                    Controls.Add(item);
                    top += item.Height;
                }
                Height = top;
            }
        }

        /// <summary>
        /// 全选或全不选
        /// </summary>
        public bool CheckedAll
        {
            set
            {
                foreach (uc_PostItem item in Controls)
                    item.Checked = value;
            }
        }

        /// <summary>
        /// 勾选的网站，各带所选的一个账号
        /// </summary>
        public List<WebSite> SelectedItems
        {
            get
            {
                var list = new List<WebSite>();
                foreach (uc_PostItem item in Controls)
                {
                    Account account = item.SelectedItem;
                    if (account == null) continue;
                    WebSite ws = item.DataSource;
                    // A copy is returned, so the row's own WebSite keeps its account list; only
                    // these five properties are carried, and lstAccount holds just the account
                    // chosen in the row.
                    list.Add(new WebSite { Id = ws.Id, Name = ws.Name, SimplifyName = ws.SimplifyName, DealerTypeList = ws.DealerTypeList, lstAccount = new List<Account> { account } });
                }
                return list;
            }
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Docked in its container the list would take the container's height; it keeps the
            // height of its rows, so the dialog can grow to show them all.
            if (Controls.Count > 0)
                height = Controls[Controls.Count - 1].Bottom;
            base.SetBoundsCore(x, y, width, height, specified);
        }
    }
}
