/*
 * Fills the car id into the {0} of the configured showPageUrl template when the form is built,
 * then navigates the embedded WebBrowser to that address once the form loads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using UI.BaseForms;
using Utility;

namespace UI.Forms
{
    /// <summary>
    /// 车源详情：在浏览器中打开车源页（showPageUrl 配置，{0} 为车源ID）
    /// </summary>
    public class FormViewCarInfo : BaseSubForm
    {
        private WebBrowser webBrowser;
        private string url;

        public FormViewCarInfo(string id)
        {
            ClientSize = new Size(1000, 650);
            webBrowser = new WebBrowser { Dock = DockStyle.Fill, ScriptErrorsSuppressed = true };
            pnl_Container.Controls.Add(webBrowser);
            url = string.Format(ConfigOpts.GetKeyOfValue("showPageUrl"), id);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            webBrowser.Navigate(url);
        }
    }
}
