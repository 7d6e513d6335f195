/*
 * Fetches the update notice with the current tick count in the URL's {0} slot, and returns the
 * parsed notice, or null on any error without logging it.
 */
using System;
using Utility;
using Utility.Data.Notify;

namespace DAL
{
    public static class MonitorUpdate
    {
        public static UpdateInfoJson GetUpdateMsg()
        {
            try
            {
                var url = ConfigOpts.GetKeyOfValue("getUpdateMsg");
                url = string.Format(url, DateTime.Now.Ticks + "");

                using (var wc = new WebClientEx())
                {
                    var json = wc.DownloadString(url);
                    return Global.FromJsonTo<UpdateInfoJson>(json);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
