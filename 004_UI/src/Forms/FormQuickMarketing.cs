/*
 * Dialog that lists websites for marketing and returns the ones picked. OnLoad passes the earlier
 * marketing records and the available sites to the list, checks everything, grows the form to fit
 * the list and centres it vertically. Confirm stores the selection in ListWebSite and closes with
 * OK only when it is not empty.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Utility;
using UI.BaseForms;

using Utility.Data.WebSite;

namespace UI.Forms
{
    public partial class FormQuickMarketing : BaseSubForm
    {
        public FormQuickMarketing()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 用于重新发布，记录已发布过的网站
        /// </summary>
        public List<MarketingInfo> ListMarketingInfo { get; set; }

        /// <summary>
        /// 设置可供营销的数据源
        /// </summary>
        public List<WebSite> DataSource { get; set; }

        /// <summary>
        /// 选中的营销网站
        /// </summary>
        public List<WebSite> ListWebSite { get; set; }


        protected override void OnLoad(EventArgs e)
        {
            // In design mode it returns before base.OnLoad, so the Load event isn't raised there.
            if (this.DesignMode)
                return;
            base.OnLoad(e);
            sub_PostList1.ListMarketingInfo = ListMarketingInfo;
            sub_PostList1.DataSource = DataSource;
            // Starting unchecked, this fires chk_all_CheckedChanged, which checks every site.
            chk_all.Checked = true;
            int h = sub_PostList1.Height;
            if (h > pnl_WebsitesContainer.Height)
            {
                // The nine-pixel margin is added to the overflow: a 60-high list in the 18-high
                // container adds 60 - 18 + 9 = 51.
                int gap = h - pnl_WebsitesContainer.Height + 9;
                this.Height += gap;
            }
            // Only the vertical position is set: a 1040-high working area and a 243-high form give
            // Top = 398.
            this.Top = ((Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2);
        }

        private void chk_all_CheckedChanged(object sender, EventArgs e)
        {
            sub_PostList1.CheckedAll = chk_all.Checked;
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            ListWebSite = sub_PostList1.SelectedItems;
            // With nothing selected the dialog stays open after the prompt.
            if (ListWebSite == null || ListWebSite.Count == 0)
            {
                PromptBox.Show("请选择营销网站。", "提示", MessageBoxButtons.OK);                
            }
            else
                this.DialogResult = DialogResult.OK;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
        }
    }
}
