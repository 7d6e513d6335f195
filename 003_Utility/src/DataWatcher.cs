/*
 * Polls a configured change feed on a thread-pool timer and hands new change entries to registered
 * IDataChanged subscribers on the SynchronizationContext captured when Init ran. The timer,
 * subscriber list, tag and retry count are static and shared by all callers. Reg starts the
 * countdown, Wait pauses it, and Change and Reset reschedule it. Each tick sends the last seen
 * tag, stores the reply's LastTime as the next tag, and notifies only when a tag was already held.
 * A reply carrying the login link triggers a relogin instead of reading data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Utility
{
    public class DataWatcher : IDisposable
    {
        #region properties
        static int retryCount = 5;
        public static Action DoAction;
        static Timer m_timer = null;
        static long m_Interval = 120000;//2分钟
        static List<IDataChanged> lstSubscriptions = new List<IDataChanged>();
        /// <summary>
        /// Holds the feed's last LastTime and goes into the URL; it is null until the first good
        /// reply and after ClearTag.
        /// </summary>
        static string tag = null;
        #endregion properties

        #region ctor
        /// <summary>
        /// The static constructor runs once, so the timer is built stopped and stays idle until
        /// Reg, Reset or Change.
        /// </summary>
        static DataWatcher()
        {
            Init();
        }

        /// <summary>
        /// An equal subscriber is ignored without touching the timer. A new one restarts the
        /// countdown, e.g. Reg at 0 s and again at 90 s moves the first tick to 210 s.
        /// </summary>
        public static void Reg(IDataChanged idc)
        {
            if (lstSubscriptions != null
                && lstSubscriptions.FirstOrDefault((p) => p.Equals(idc)) != null)
                return;
            lstSubscriptions.Add(idc);
            Reset();
        }

        public static void UnReg(IDataChanged idc)
        {
            // The timer keeps running; with no subscribers a tick only calls GC.Collect.
            lstSubscriptions.Remove(idc);
        }
        #endregion ctor

        #region Timer
        private static void Init()
        {
            if (m_timer != null)
                return;
            string urlTemplate = ConfigOpts.GetKeyOfValue("GetCarsChangeURL");
            string handledTag = null;
            var syncContext = SynchronizationContext.Current;
            TimerCallback callback = new TimerCallback(o =>
            {
                try
                {
                    GC.Collect();
                    if (lstSubscriptions != null && lstSubscriptions.Count > 0)
                    {
                        // urlTemplate needs a {0} slot; a null tag formats as an empty string.
                        string url = string.Format(urlTemplate, tag);
                        string json = string.Empty;
                        using (WebClientEx webCli = WebClientEx.GetInstance())
                        {
                            json = webCli.DownloadString(url);
                            if (json.IndexOf("href=\"http://2sc.belrefen.com/ctb/\"", StringComparison.OrdinalIgnoreCase) > -1)
                            {
                                // The shared count drops on every expired-session reply. Below
                                // zero it logs the error and the tick returns without logging in.
                                if (retryCount-- < 0)
                                {
                                    Log.Error(typeof(DataWatcher), "重试登录已经达到上限");
                                    return;
                                }
                                var user = Global.GetCurrentUser();
                                // Without stored credentials the tick ends and the next tick polls
                                // again.
                                if (string.IsNullOrEmpty(user.user_passport)
                                    || string.IsNullOrEmpty(user.password))
                                    return;
                                else
                                {
                                    // The tick ends after logging in; the next tick repeats the
                                    // query with the same tag.
                                    user.Login(user.user_passport, user.password);
                                    return;
                                }
                            }
                        }

                        //从序列化对象获取数据
                        var notifyInfo = Global.FromJsonTo<NotifyInfoJson>(json);
                        // A null result or any Status other than "0" leaves tag unchanged, so the
                        // next tick sends the same query.
                        if (notifyInfo != null && notifyInfo.Status == "0")
                        {
                            // handledTag is never reassigned from null, so this matches while tag
                            // is null. The first reply after start or ClearTag only seeds the tag,
                            // and its entries are not delivered.
                            if (string.Equals(handledTag, tag))
                            {
                                tag = notifyInfo.LastTime;//保存最新一条数据的ltime，用作下次刷新时间参数
                                return;
                            }
                            // Handles an empty tag the same way.
                            if (string.IsNullOrEmpty(tag))
                            {
                                tag = notifyInfo.LastTime;//保存最新一条数据的ltime，用作下次刷新时间参数
                                return;
                            }
                            // The tag moves forward before delivery, so entries are not fetched
                            // again if posting fails.
                            tag = notifyInfo.LastTime;//保存最新一条数据的ltime，用作下次刷新时间参数
                            if (notifyInfo.lstNotifyInfo != null && notifyInfo.lstNotifyInfo.Count > 0)
                            {
                                // A copy, so a Reg or UnReg on the UI thread can't break the walk.
                                lstSubscriptions.ToList().ForEach((p) =>
                                {
                                    // onChanged runs later on the captured context, not on the
                                    // timer thread, and every subscriber gets the same list.
                                    syncContext.Post((d) =>
                                    {
                                        p.onChanged(notifyInfo.lstNotifyInfo);
                                    }, null);
                                });
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(typeof(DataWatcher), ex);
                }
            });

            // A due time of Infinite keeps the timer stopped until it is rescheduled.
            m_timer = new Timer(callback, null, Timeout.Infinite, m_Interval);
        }

        public static bool Reset()
        {
            if (m_timer == null)
                return false;
            return m_timer.Change(m_Interval, m_Interval);
        }

        public static bool Wait()
        {
            if (m_timer == null)
                return false;
            // Pauses without disposing; Reset or Reg resumes polling.
            return m_timer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        public static bool Change(long dueTime, long period)
        {
            if (m_timer == null)
                return false;
            return m_timer.Change(dueTime, period);
        }
        #endregion Timer

        /// <summary>
        /// Any instance clears the shared static timer. Afterwards Reset, Wait and Change return
        /// false, and Init does not run again.
        /// </summary>
        public void Dispose()
        {
            if (m_timer != null)
                m_timer.Dispose();
            m_timer = null;
        }

        /// <summary>
        /// After this, the next good reply only seeds the tag and notifies no one.
        /// </summary>
        public static void ClearTag()
        {
            tag = null;
        }
    }
}
