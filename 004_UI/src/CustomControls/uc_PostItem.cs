/*
 * Shows one website as a row: a checkbox with the site's name, a dropdown of its accounts that is
 * enabled only while the box is checked, and a hidden red label for sites already marketed.
 * Setting DataSource fills the row, and SelectedItem reads back the chosen account only when the
 * site is checked.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Utility.Data.WebSite;

namespace UI.CustomControls
{
    public partial class uc_PostItem : System.Windows.Forms.UserControl
    {
        public uc_PostItem()
        {
            InitializeComponent();
        }

        WebSite _ws = null;
        [Category("自定义"), Browsable(true)]
        public WebSite DataSource
        {
            get
            {
                return _ws;
            }
            set
            {
                _ws = value;
                // A site with no accounts hides only the checkbox; the dropdown and its label stay
                // visible and empty.
                if (_ws == null || _ws.lstAccount == null || _ws.lstAccount.Count == 0)
                {
                    chk_WebSite.Visible = false;
                }
                else
                {
                    chk_WebSite.Visible = true;
                    // The checkbox's control name becomes the site's short name, while its text
                    // shows the full name.
                    chk_WebSite.Name = _ws.SimplifyName;
                    chk_WebSite.Text = _ws.Name;
                    cmb_Accounts.DataSource = _ws.lstAccount;
                    cmb_Accounts.DisplayMember = "DisPlayText";
                    // Disabled until the checkbox's CheckedChanged handler enables it.
                    cmb_Accounts.Enabled = false;
                }
            }
        }

        [Browsable(true), Category("自定义")]
        public bool Checked
        {
            get
            {
                return chk_WebSite.Checked;
            }
            set
            {
                chk_WebSite.Checked = value;
            }
        }

        public bool ShowMarketingStatus
        {
            get
            {
                return this.lblMarketingStatus.Visible;
            }
            set
            {
                this.lblMarketingStatus.Visible = value;
            }
        }

        /// <summary>
        /// Null when unchecked or when the selection isn't an Account; the private setter ignores
        /// any value.
        /// </summary>
        public Utility.Account SelectedItem
        {
            get
            {
                if (chk_WebSite.Checked)
                    return cmb_Accounts.SelectedItem as Utility.Account;//有可能为null
                else
                    return null;
            }
            private set { }
        }

        private void uc_PostItem_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Keeps the dropdown usable only while its site is checked.
        /// </summary>
        private void chk_WebSite_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            cmb_Accounts.Enabled = cb.Checked;
        }
    }
}
