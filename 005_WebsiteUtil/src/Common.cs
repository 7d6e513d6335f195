/*
 * Passes a publish request (status, car records and marketing handler) to the shared Browser form
 * instance, then shows that form modally if it is hidden or brings it to the front if it is
 * already open.
 */
using System.Windows.Forms;
using System.Collections.Concurrent;

using Utility;
using Utility.Data.WebSite;
using WebSite = Utility.Data.WebSite.WebSite;
using Utility.Data.Enum;
using UI.Forms;
using Utility.Enum;

namespace WebsiteUtil
{
    public class Common
    {
        public static void Execute(OperateStatus status, CarInfo info, Car car, IMarketing marketing)
        {
            Browser frmBrowser = Browser.Instance;
            frmBrowser.PublishCarData(status, info, car, marketing);
            // ShowDialog blocks the caller until the form closes, while Activate returns at once,
            // so Execute only waits when the form was not already on screen.
            if (!frmBrowser.Visible)
            {
                frmBrowser.ShowDialog();
            }
            else
            {
                frmBrowser.Activate();
            }
        }   
    }
}
