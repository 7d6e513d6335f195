/*
 * Tests the web-marketing framework through small subclasses that expose its protected steps and
 * events. A WebMarketing job's step, held in DoAction, runs on ticks of the shared TimerHelper
 * timer on the UI thread; a step that throws is run again, and a null step stops the timer.
 * PostMarketing publishers share a LoginSync, so that one logs in while the others wait and then
 * read its LoginResult. MultiThreadsUpLoadPics uploads pictures in chunks on pool threads with
 * retries and reports them in picture order. Tests that touch the site log in first, and the
 * site's stored tables are read back by reflection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using UI.Forms;
using Utility;
using Utility.Common;
using Utility.Data.Enum;
using Utility.Data.WebSite;
using Utility.Enum;
using WebsiteUtil;
using Xunit;
using static Tests.UiThread;

namespace Tests
{
    /// <summary>
    /// 005_WebsiteUtil: the web-marketing framework, with small stand-ins of the concrete sites
    /// (the library caller's) run through it; windows and the shared timer on one UI thread.
    /// </summary>
    [Collection("site")]
    public class WebsiteUtilTests
    {
        /// <summary>A web job whose steps the test hands in.</summary>
        class Job : WebMarketing
        {
            /// <summary>
            /// Set when the framework starts the job, which the modal-browser test reads.
            /// </summary>
            public bool Started;
            /// <summary>
            /// Counts Navigated events, which the detach test uses to see whether the job still
            /// listens to its browser.
            /// </summary>
            public int Loads;
            /// <summary>
            /// Setting Next replaces the step that the next timer tick runs; setting it to null
            /// ends the job.
            /// </summary>
            public Action Next { set { DoAction = value; } }
            public override string Title { get { return "测试站"; } }
            public override BasicCarInfo GetCarInfo(string carId) { return null; }
            public override bool AllowMarketing(BasicCarInfo wCarInfoEx) { return true; }
            protected override void WebBrowserDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e) { }
            protected override void WebBrowserNavigated(object sender, WebBrowserNavigatedEventArgs e) { Loads++; }
            /// <summary>
            /// Starts the shared timer, whose ticks run the current step.
            /// </summary>
            public override void Start() { Started = true; TimerHelper.StartTimer(); }
            /// <summary>
            /// Queues the prompt and processes it at once, so the job's Prompt handlers are reached
            /// inside the calling step.
            /// </summary>
            public void Ask(PromptInfo info) { EnqueuePrompt(info); ProcessPrompt(); }
            public void Toast(bool show, string msg) { StatusChanged(this, new ExEventArgs { IsShow = show, Msg = msg }); }
            public void Compare(BasicCarInfo mine) { MyCarInfo = mine; CompareCarInfo(); }
            public void SaveShop() { OnCrawlShopUrlEvent(Account); }
        }

        /// <summary>A post job that logs in to its site once for all publishers sharing the LoginSync.</summary>
        class Publisher : PostMarketing
        {
            /// <summary>
            /// The login that the first publisher through the LoginSync performs; a second
            /// publisher that finds a result stored never calls it.
            /// </summary>
            public Func<TBoolResult<string>> SiteLogin;
            public readonly List<MarketingStatusChangedEventArgs> Events = new List<MarketingStatusChangedEventArgs>();
            public Publisher(LoginSync sync)
            {
                SyncObject = sync;
                WCarInfo = new BasicCarInfo();
                // Site Id 4, which the failed-login event must carry.
                WebSiteInfo = new WebSite { Id = 4 };
                MarketingStatusChanged += (s, e) => Events.Add(e);
            }
            public override bool AllowMarketing(BasicCarInfo wCarInfoEx) { return true; }
            public override BasicCarInfo GetCarInfo(string carId) { return null; }
            public override void Start()
            {
                // The tests show that base.Start waits on SyncObject while no result is stored,
                // and that it reports a stored failure as Logined_Fail.
                base.Start();
                // Another publisher has already logged in, so this one only reuses the stored
                // result.
                if (SyncObject.LoginResult != null) return;
                SyncObject.LoginResult = SiteLogin();
                // ReleaseAll lets every publisher still waiting go on and read the stored result.
                SyncObject.ReleaseAll();
            }
        }

        class Uploader : MultiThreadsUpLoadPics<string>
        {
            public readonly ConcurrentDictionary<string, int> Tries = new ConcurrentDictionary<string, int>();
            public Func<string, int, bool> Ok;
            public string PageIndex;
            public bool AllOnPool = true;
            public override TBoolResult<string> UploadFile(string fullName, bool isPageIndex = false)
            {
                // Counts the attempts for each picture; the first attempt stores 1.
                int n = Tries.AddOrUpdate(fullName, 1, (k, v) => v + 1);
                // Remembers which picture was uploaded as the page index.
                if (isPageIndex) PageIndex = fullName;
                // Stays true only while every upload has run on a thread-pool thread.
                AllOnPool &= Thread.CurrentThread.IsThreadPoolThread;
                return new TBoolResult<string> { Result = Ok(fullName, n), Data = "pic/" + fullName };
            }
        }

        class Manage : BaseCarManage
        {
            public int Calls;
            /// <summary>
            /// Each handler counts its calls, so the tests see which browser's events still reach
            /// the manager.
            /// </summary>
            public override void _browser_Navigating(object sender, WebBrowserNavigatingEventArgs e) { Calls++; }
            public override void value_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e) { Calls++; }
            /// <summary>
            /// base.value_Navigated is kept because, as the test shows, it hides the browser after
            /// a navigation.
            /// </summary>
            public override void value_Navigated(object sender, WebBrowserNavigatedEventArgs e) { Calls++; base.value_Navigated(sender, e); }
        }

        /// <summary>Raises the three navigation events as a page load would.</summary>
        class PageBrowser : WebBrowser
        {
            public void Load()
            {
                var uri = new Uri("http://127.0.0.1:18765/");
                // Calls the protected event raisers directly, so the three events fire without
                // loading any page.
                OnNavigating(new WebBrowserNavigatingEventArgs(uri, ""));
                OnNavigated(new WebBrowserNavigatedEventArgs(uri));
                OnDocumentCompleted(new WebBrowserDocumentCompletedEventArgs(uri));
            }
        }

        [Fact]
        public void WebMarketing_RunsOneStepPerTick_RetriesAThrowingStep_StopsOnNull()
        {
            var ran = new List<string>();
            OnUi(() =>
            {
                using (var job = new Job())
                {
                    // The first step throws twice while fails counts 2 and 1, passes on the third
                    // run and hands over to the second step, which ends the job: 1, 1, 1, 2.
                    int fails = 2;
                    Action second = () => { ran.Add("2"); job.Next = null; };
                    job.Next = () => { ran.Add("1"); if (fails-- > 0) throw new InvalidOperationException("页面未加载"); job.Next = second; };
                    job.Start();
                    // The timer stops once the step is null, which ends the wait.
                    PumpUntil(() => !TimerHelper.Timer.Enabled);
                }
            });
            Assert.Equal(new[] { "1", "1", "1", "2" }, ran);
        }

        [Fact]
        public void WebMarketing_Dispose_DetachesFromTimerAndBrowser()
        {
            int steps = 0;
            OnUi(() =>
            {
                var job = new Job();
                var browser = new PageBrowser();
                job.WebBrowser = browser;
                job.Next = () => steps++;
                job.Start();
                // Waits until a step has run, so the job is surely on the timer before Dispose.
                PumpUntil(() => steps > 0);
                browser.Load();
                job.Dispose();
                // After Dispose this load is not counted, so Loads stays at the one load from
                // before.
                browser.Load();
                Assert.Equal(1, job.Loads);
                Assert.False(TimerHelper.Timer.Enabled);
                int before = steps;
                TimerHelper.StartTimer();
                // The timer is restarted and pumped for 400 ms; since no step runs, the job is no
                // longer hooked to the tick.
                Pump(400);
                TimerHelper.StopTimer();
                Assert.Equal(before, steps);
            });
        }

        [Fact]
        public void ProcessPrompt_ReachesTheBrowserWindowsPrompt()
        {
            PromptEventargs seen = null;
            Exception shown = null;
            Action fill = () => { };
            var car = new Car { id = "101", tid = "7" };
            OnUi(() =>
            {
                var job = new Job();
                job.Prompt += (s, e) => seen = e;
                job.Next = () =>
                {
                    // The step switches to fill before asking, so the prompt records fill as the
                    // step that Continue should run.
                    job.Next = fill;
                    try { job.Ask(new PromptInfo { Caption = "请手动选择车型", Text = "大众 速腾", CarInfo = "品牌" }); }
                    catch (Exception ex) { shown = ex; }
                    // Ends the job after the prompt, so the timer stops and the wait below
                    // returns.
                    job.Next = null;
                };
                // PublishCarData gives the job the browser window, the operation status and the
                // car, then runs it.
                Browser.Instance.PublishCarData(OperateStatus.Post, null, car, job);
                PumpUntil(() => !TimerHelper.Timer.Enabled);
                Assert.NotNull(job.WebBrowser);
                Assert.Equal(OperateStatus.Post, job.OperateStatus);
                Assert.Same(car, job.Car);
                job.Dispose();
            });
            // The window took the queued prompt to show it, with the step Continue runs.
            Assert.Same(fill, seen.Action);
            // The window took the queued prompt off the queue, so nothing is left in it.
            Assert.Empty(seen.PromptQueue);
            // Under Mono the WebBrowser loads no page, so FormPrompt can't read the field's Document.
            Assert.True(shown == null || shown.StackTrace.Contains("FormPrompt..ctor"), shown == null ? "" : shown.ToString());
        }

        [Fact]
        public void StatusChanged_ShowsAndHidesTheToast()
        {
            OnUi(() =>
            {
                var job = new Job();
                // A single step shows the toast and ends the job.
                job.Next = () => { job.Toast(true, "正在发布到测试站"); job.Next = null; };
                Browser.Instance.PublishCarData(OperateStatus.Post, null, new Car(), job);
                PumpUntil(() => !TimerHelper.Timer.Enabled);
                // Exactly one visible FrmShowInfo must be open, with the job's message.
                var toast = Application.OpenForms.OfType<FrmShowInfo>().Single(f => f.Visible);
                Assert.Equal("正在发布到测试站", toast.Msg);
                job.Toast(false, "");
                Assert.False(toast.Visible);
                job.Dispose();
            });
        }

        [Fact]
        public void CrawledShopUrl_IsSavedToTheAccountsRow()
        {
            Login();
            const string shop = "http://127.0.0.1:18765/shop/shunda58";
            try
            {
                // Clearing the cached config makes the next read load the accounts from the site
                // again.
                UserConfigWebSites.Usrconf = null;
                var account = UserConfigWebSites.LstUserConfigWebSite.WebsiteList.Single(w => w.Website_id == 3)._Account;
                OnUi(() =>
                {
                    using (var job = new Job { Account = account })
                    {
                        account.ShopUrl = shop;
                        account.Contact = "李明";
                        account.TelNo = "13800010001";
                        // Raises the shop-url event for the account, which writes the account's
                        // current fields to the site.
                        job.SaveShop();
                    }
                });
                // Cleared again so that the values below are read back from the site, not from the
                // cache.
                UserConfigWebSites.Usrconf = null;
                var saved = UserConfigWebSites.LstUserConfigWebSite.WebsiteList.Single(w => w.Website_id == 3)._Account;
                Assert.Equal(shop, saved.ShopUrl);
                // Name and password are kept from the stored row, while shop URL, contact and
                // phone take the new values.
                Assert.Equal("shunda58", saved.Name);
                Assert.Equal("pw58shunda", saved.Password);
                Assert.Equal("李明", saved.Contact);
                Assert.Equal("13800010001", saved.TelNo);
            }
            finally
            {
                // Leaves the cache empty so that the next reader of the config reloads it.
                UserConfigWebSites.Usrconf = null;
                DealerSite.Program.Start();
            }
        }

        [Fact]
        public void CompareCarInfo_UploadsTheDifferenceToTheSite()
        {
            Login();
            OnUi(() =>
            {
                using (var job = new Job())
                {
                    job.Car = new Car { id = "101", tid = "7" };
                    job.WebSiteInfo = new WebSite { Id = 3 };
                    job.WCarInfo = new BasicCarInfo { Title = "大众 帕萨特", Price = "15.8", Mileage = "4.5" };
                    // Only the price differs, 15.8 against 14.9, so the difference recorded lists
                    // just the price.
                    job.Compare(new BasicCarInfo { Title = "大众 帕萨特", Price = "14.9", Mileage = "4.5" });
                }
            });
            // The newest row in the site's basicinfo table holds the upload.
            var row = (JObject)SiteTable("basicinfo").Last;
            Assert.Equal("shunda", (string)row["dealer"]);
            Assert.Equal("3", (string)row["website_id"]);
            // car_id holds the car's tid, 7, not its id, 101.
            Assert.Equal("7", (string)row["car_id"]);
            Assert.Equal("价格:15.8→14.9", (string)row["reason"]);
            Assert.Equal("True", (string)row["is_record"]);
            // The recorded JSON carries the new price, 14.9.
            Assert.Equal("14.9", (string)JObject.Parse((string)row["record"])["Price"]);
        }

        [Fact]
        public void PostMarketing_SecondPublisherWaitsForTheFirstsFailedLogin()
        {
            var sync = new LoginSync(1);
            var loggingIn = new ManualResetEventSlim();
            var answer = new ManualResetEventSlim();
            // The first publisher reports that it is logging in, then holds its login until answer
            // is set, and fails with an account error.
            var first = new Publisher(sync) { SiteLogin = () => { loggingIn.Set(); answer.Wait(5000); return new TBoolResult<string> { ErrorType = ErrorType.AccountInfoError }; } };
            var second = new Publisher(sync);
            var t1 = new Thread(first.Start);
            t1.Start();
            // Waits until the first publisher holds the LoginSync and is inside its login, so the
            // second must queue behind it.
            Assert.True(loggingIn.Wait(5000));
            var t2 = new Thread(second.Start);
            t2.Start();
            for (int i = 0; i < 200 && sync.WaitingCount == 0; i++) Thread.Sleep(10);
            // The second publisher is counted as waiting while the first is still logging in.
            Assert.Equal(1, sync.WaitingCount);
            // The failure is stored, all waiters are released, and the second publisher reports it
            // without logging in itself.
            answer.Set();
            Assert.True(t1.Join(5000) && t2.Join(5000));
            // Exactly one status event: the second publisher's failed login, carrying the stored
            // error and site Id 4.
            var e = second.Events.Single();
            Assert.Equal(MarketingStatus.Logined_Fail, e.Status);
            Assert.Equal(ErrorType.AccountInfoError, e.ErrorType);
            Assert.Equal(4, e.WebSiteId);
        }

        [Fact]
        public void PostMarketing_KnownLoginResult_IsNotWaitedFor()
        {
            // LoginSync(0) blocks the first WaitOne, so a publisher that waited would hang here.
            var ok = new Publisher(new LoginSync(0));
            // A successful result is already stored, so Start returns without waiting and raises
            // no status event.
            ok.SyncObject.LoginResult = new TBoolResult<string> { Result = true };
            var t = new Thread(ok.Start);
            t.Start();
            Assert.True(t.Join(5000));
            Assert.Empty(ok.Events);
        }

        [Fact]
        public void UploadAllPics_ChunksOnThePool_ThreeTries_ResultsInPictureOrder_EmptyListCompletes()
        {
            // Twelve pictures, p0 to p11.
            var pics = Enumerable.Range(0, 12).Select(i => "p" + i).ToList();
            // p3 gets through on its third try, p7 never does.
            var up = new Uploader { Ok = (name, n) => name != "p7" && (name != "p3" || n == 3) };
            SortedDictionary<int, TBoolResult<string>> done = null;
            up.OnCompleted += d => done = d;
            // UploadAllPics returns only after OnCompleted has run, so done can be checked at
            // once.
            up.UploadAllPics(pics);

            Assert.Equal(Enumerable.Range(0, 12), done.Keys);
            // Results come in picture order; p7 failed three times and its entry has no Data,
            // whereas every success keeps its pic/ path.
            Assert.Equal(pics.Select(p => p == "p7" ? null : "pic/" + p), done.Values.Select(r => r.Data));
            Assert.False(done[7].Result);
            Assert.Equal(3, up.Tries["p3"]);
            Assert.Equal(3, up.Tries["p7"]);
            // p3 and p7 took three tries each, and the other ten took one.
            Assert.Equal(10, up.Tries.Values.Count(n => n == 1));
            // The first picture is the one uploaded as the page index.
            Assert.Equal("p0", up.PageIndex);
            Assert.True(up.AllOnPool);

            bool emptyDone = false;
            var none = new Uploader();
            // An empty list still completes, and passes null.
            none.OnCompleted += d => emptyDone = d == null;
            none.UploadAllPics(new List<string>());
            Assert.True(emptyDone);
        }

        [Fact]
        public void UploadAllPics_OnErrorEndsTheFailedPicturesChunk_OthersComplete()
        {
            // 10 pictures: 5 chunks of 2; p4 opens the third, p6 (whose upload throws) the fourth,
            // and the last chunk's p9 is slow.
            var up = new Uploader
            {
                Ok = (name, n) =>
                {
                    if (name == "p6") throw new System.Net.WebException("断开");
                    if (name == "p9") Thread.Sleep(500);
                    return name != "p4";
                }
            };
            var errors = new ConcurrentQueue<string>();
            SortedDictionary<int, TBoolResult<string>> done = null;
            up.OnError += (name, ex) => errors.Enqueue(name);
            up.OnCompleted += d => done = new SortedDictionary<int, TBoolResult<string>>(d);
            // A false result from p4 and the exception from p6 are both reported to OnError.
            up.UploadAllPics(Enumerable.Range(0, 10).Select(i => "p" + i).ToList());

            Assert.Equal(new[] { "p4", "p6" }, errors.OrderBy(n => n));
            // A failure ends its chunk: p4's partner p5 and p6's partner p7 are never tried, while
            // the other chunks finish, including p9 after its delay.
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 6, 8, 9 }, done.Keys);
            Assert.False(done[4].Result);
            Assert.False(done[6].Result);
            // The throwing upload is retried three times before the error is reported.
            Assert.Equal(3, up.Tries["p6"]);
            Assert.False(up.Tries.ContainsKey("p5") || up.Tries.ContainsKey("p7"));
        }

        [Fact]
        public void CommonExecute_ShowsBrowserModally_ActivatesItWhenShown()
        {
            var first = new Job();
            var second = new Job();
            bool modal = false, stillShown = false;
            OnUi(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    // The timer waits until Execute has shown the browser window, which blocks the
                    // call below until the window is closed.
                    if (!Browser.Instance.Visible) return;
                    timer.Stop();
                    modal = Browser.Instance.Modal;
                    // A second Execute while the window is showing starts the second job and keeps
                    // the window shown.
                    Common.Execute(OperateStatus.Default, null, new Car(), second);
                    stillShown = Browser.Instance.Visible;
                    // Closing the window lets the first Execute return.
                    Browser.Instance.Close();
                };
                timer.Start();
                // This blocks while the browser window is shown modally.
                Common.Execute(OperateStatus.Post, null, new Car(), first);
                second.Dispose();
            });
            Assert.True(first.Started && second.Started);
            Assert.True(modal);
            Assert.True(stillShown);
        }

        [Fact]
        public void BaseCarManage_MovesHandlersToNewBrowser_HidesAfterNavigation_CancelDetaches()
        {
            OnUi(() =>
            {
                var manage = new Manage();
                var old = new PageBrowser();
                var page = new PageBrowser { Visible = true };
                manage.Browser = old;
                // Giving the manager a new browser moves its handlers from the old one, so the old
                // browser's events no longer reach it.
                manage.Browser = page;
                old.Load();
                Assert.Equal(0, manage.Calls);
                page.Load();
                // Each of the three events reaches its handler once.
                Assert.Equal(3, manage.Calls);
                // After navigation the base Navigated handler hid the visible browser.
                Assert.False(page.Visible);
                manage.CancelBrowserEvents();
                page.Load();
                // After CancelBrowserEvents none of the three events is handled any more.
                Assert.Equal(3, manage.Calls);
            });
        }

        private static void Login()
        {
            // Sets the credentials on the user and logs in with them, failing the test if the site
            // refuses.
            var user = new User { user_passport = "shunda", password = "sd123456" };
            Assert.True(user.Login("shunda", "sd123456").Result);
        }

        /// <summary>What the stand-in site stored in one of its tables.</summary>
        private static JArray SiteTable(string table)
        {
            // Reads the private static site object and its private db JObject by reflection, then
            // returns the named table as a JArray.
            var site = typeof(DealerSite.Program).GetField("site", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            var db = (JObject)site.GetType().GetField("db", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(site);
            return (JArray)db[table];
        }
    }
}
