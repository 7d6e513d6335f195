using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using DAL;
using Utility;
using Utility.Common.LogicHelper;
using Utility.Data.CarData;
using Utility.Data.Enum;
using Utility.Data.Feedback;
using Utility.Data.WebSite;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The library jobs that talk to the dealer website, run against the stand-in site.
    /// Each test logs in itself and undoes what would change another test's start.
    /// </summary>
    [Collection("site")]
    public class SiteJobsTests
    {
        /// <summary>
        /// Sets the passport and password on the object and also passes them to Login, then asserts
        /// success, so a bad login fails the test here instead of at some later call.
        /// </summary>
        internal static User LogIn(string name, string pwd)
        {
            var user = new User { user_passport = name, password = pwd };
            Assert.True(user.Login(name, pwd).Result);
            return user;
        }

        /// <summary>
        /// Checks done up to 100 times, 100 ms apart, which is about ten seconds, then returns one
        /// last check so a condition that turns true at the very end still counts. done may run up
        /// to 101 times, so it must be fine to repeat; the watcher test repeats a status update
        /// inside it.
        /// </summary>
        static bool WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 100 && !done(); i++) Thread.Sleep(100);
            return done();
        }

        /// <summary>
        /// Tests use this to leave the client holding a session that the site no longer accepts.
        /// </summary>
        internal static void Restart()
        {
            DealerSite.Program.Stop();
            DealerSite.Program.Start();
        }

        [Fact]
        public void Login_SetsCurrentUserAndKeepsSessionForLaterCalls()
        {
            var user = new User();
            // The spelling "Shunda" differs from the "shunda" used elsewhere; the next asserts
            // expect Data to return the name exactly as typed.
            var result = user.Login("Shunda", "sd123456");

            Assert.True(result.Result);
            Assert.Equal("Shunda", result.Data);
            Assert.Same(user, Global.GetCurrentUser());
            // No user is passed here, so success shows that the session from Login is kept for
            // later calls.
            Assert.True(UserManager.GetAvaliableAddCarCount().Result);
        }

        [Fact]
        public void Login_RefusesWrongPasswordAndPersonalAccount()
        {
            // A wrong password and empty credentials both give AccountInfoError, while correct
            // credentials for a personal account are refused as NotSupportAccountType.
            Assert.Equal(ErrorType.AccountInfoError, new User().Login("shunda", "wrong").ErrorType);
            Assert.Equal(ErrorType.AccountInfoError, new User().Login("", "").ErrorType);
            var personal = new User().Login("zhangsan", "zs111111");
            Assert.False(personal.Result);
            Assert.Equal(ErrorType.NotSupportAccountType, personal.ErrorType);
        }

        [Fact]
        public void Login_SiteDown_GivesNetWorkError()
        {
            // With the site stopped, the call can't connect at all, which must give NetWorkError
            // rather than an account error.
            DealerSite.Program.Stop();
            try
            {
                var result = new User().Login("shunda", "sd123456");
                Assert.False(result.Result);
                Assert.Equal(ErrorType.NetWorkError, result.ErrorType);
            }
            finally
            {
                // Restarting in finally keeps the site up for the other tests in the collection
                // even when an assert above fails.
                DealerSite.Program.Start();
            }
        }

        [Fact]
        public void Page_AnsweringLoginForm_LogsInAgainAndRetries()
        {
            var user = LogIn("shunda", "sd123456");
            // After this the session is stale, so the profile reads below only succeed if the page
            // that answers with the login form makes the user log in again and retry.
            Restart();

            Assert.Equal("顺达二手车", user.zh_name);
            Assert.Equal("李明", user.salesman_name);
        }

        [Fact]
        public void LoginPageInPlaceOfReply_GivesEachCallsFailure()
        {
            LogIn("huayu4s", "hy654321");
            Restart();

            // With a stale session and no retry, each call shows its own failure form: a false
            // result with a message, an id left null, null lists and -1 from AddMarketingRecord.
            var car = new Car();
            var add = CarManager.AddCar(car, "{}", "[]");
            Assert.False(add.Result);
            Assert.Equal("未知错误", add.Message);
            Assert.Null(car.id);
            Assert.False(UserManager.GetAvaliableAddCarCount().Result);
            Assert.Null(MyAttentionDal.GetMyAttentions(new BusinessCarInfoQueryEventArgs()));
            Assert.Null(FeedbackService.GetFeedbackMessage("1"));
            Assert.Equal(-1, new MarketingInfo { WebSiteID = 3 }.AddMarketingRecord("102", MarketingMode.Post));
        }

        [Fact]
        public void CompanyProfile_LoadsLazilyAndSaveShowsOnNextRead()
        {
            var user = LogIn("shunda", "sd123456");
            Assert.Equal("110000", user.province);
            Assert.Equal("110100", user.city);
            Assert.Equal(5, user.dealertype);
            Assert.Equal("0,1,2,10", user.com_service);

            // Six hex characters of a new Guid make a value that an earlier run can't have left
            // behind, so the read after saving proves this save.
            var corp = "法人" + Guid.NewGuid().ToString("N").Substring(0, 6);
            user.com_corp = corp;
            user.address = "海淀区 中关村大街1号";
            user.city = "110108";
            Assert.True(user.saveCompanyInfo());

            // A fresh login must load the saved profile, including the unchanged zh_name next to
            // the changed fields.
            var again = LogIn("shunda", "sd123456");
            Assert.Equal(corp, again.com_corp);
            Assert.Equal("海淀区 中关村大街1号", again.address);
            Assert.Equal("110108", again.city);
            Assert.Equal("顺达二手车", again.zh_name);
        }

        [Fact]
        public void SalespersonProfile_SavesAndChangesPassword()
        {
            var user = LogIn("huayu4s", "hy654321");
            Assert.Equal("周丽", user.salesman_name);
            Assert.Equal("022", user.dealerPhoto1);
            Assert.False(user.IsQualityUser);

            user.salesman_office = "销售总监";
            user.dealerPhoto2 = "2799";
            Assert.True(user.saveInitUserInfo());
            var again = LogIn("huayu4s", "hy654321");
            Assert.Equal("销售总监", again.salesman_office);
            Assert.Equal("2799", again.dealerPhoto2);

            // changePassWord returns text, not a flag: a wrong old password gives status:1 and a
            // correct one status:0.
            Assert.Contains("status:1", again.changePassWord("wrong", "hy000000"));
            // The new password contains & and #, which have special meaning in URLs and form data,
            // and the login below must still accept it.
            Assert.Contains("status:0", again.changePassWord("hy654321", "hy&00#00"));
            try
            {
                Assert.Equal(ErrorType.AccountInfoError, new User().Login("huayu4s", "hy654321").ErrorType);
                Assert.True(new User().Login("huayu4s", "hy&00#00").Result);
            }
            finally
            {
                // Sets the password back even when an assert above fails, because other tests log
                // in as huayu4s with the original password.
                Assert.Contains("status:0", again.changePassWord("hy&00#00", "hy654321"));
            }
        }

        [Fact]
        public void DealerCars_AddUpdatePriceStatusCertifyAndPriceRange()
        {
            var user = LogIn("huayu4s", "hy654321");
            // For this dealer the count comes back as int.MaxValue, unlike shunda's small limit in
            // the parking test.
            Assert.Equal(int.MaxValue, UserManager.GetAvaliableAddCarCount().Data);

            var car = new Car();
            Assert.True(CarManager.AddCar(car, "{\"trimmId\":\"50006\",\"salePrice\":\"10.5\"}", "[]").Result);
            // AddCar fills in the car's id, and the show page URL is the site's base address
            // followed by /car/show/ and that id.
            Assert.Equal("http://127.0.0.1:18765/car/show/" + car.id, car.ShowPageUrl);
            Assert.StartsWith("Belrefen2SC&", car.SyncWebSite);
            Assert.True(CarManager.UpdateCarInfo(car.id, "{\"trimmId\":\"50006\",\"mile\":\"3\"}", "[]").Result);
            Assert.True(CarManager.UpdatePrice(user, car.id, 9.8m, "0", "0", "9.8", true, "0.3", "0.2"));
            // An id the site doesn't know, "999", makes UpdatePrice return false.
            Assert.False(CarManager.UpdatePrice(user, "999", 9.8m, "0", "0", "9.8", false, "", ""));
            // An empty carId is refused with this message.
            Assert.Equal("carId为空!", CarManager.UpdateBelrefen2SCCarStatus("", "3").Message);
            Assert.True(CarManager.UpdateBelrefen2SCCarStatus(car.id, "3").Result);

            Assert.Equal(1, CertifyManage.GetCertifyStatus("LHGFC1650E8000102"));
            Assert.Equal(0, CertifyManage.GetCertifyStatus("LHGFC1650E8999999"));
            var range = CarPriceRange.GetPriceRange(3m, 2016, "50006");
            Assert.Equal("0", range.Status);
            // The range must have a positive minimum below its maximum, and the maximum must stay
            // under 13.99.
            Assert.True(range.MinPrice > 0 && range.MinPrice < range.MaxPrice && range.MaxPrice < 13.99m);
        }

        [Fact]
        public void ParkingLimit_CountFallsThenAddCarIsRefused()
        {
            LogIn("shunda", "sd123456");
            var added = new List<string>();
            try
            {
                int left = UserManager.GetAvaliableAddCarCount().Data;
                // shunda starts with one to three free slots; the loop uses them all, and each add
                // must lower the count by exactly one.
                Assert.InRange(left, 1, 3);
                for (; left > 0; left--)
                {
                    var car = new Car();
                    Assert.True(CarManager.AddCar(car, "{\"trimmId\":\"50001\"}", "[]").Result);
                    added.Add(car.id);
                    Assert.Equal(left - 1, UserManager.GetAvaliableAddCarCount().Data);
                }
                // With no free slots left, the next add is refused with ExceedLimitMaxCarCount.
                var refused = CarManager.AddCar(new Car(), "{\"trimmId\":\"50001\"}", "[]");
                Assert.False(refused.Result);
                Assert.Equal(ErrorType.ExceedLimitMaxCarCount, refused.ErrorType);
            }
            finally
            {
                // Gives every car added here status "3" whatever failed above, so that later tests
                // and later runs again find free slots.
                added.ForEach(id => CarManager.UpdateBelrefen2SCCarStatus(id, "3"));
            }
        }

        [Fact]
        public void Feedback_SubmittedShowsWithTheSitesReplies()
        {
            LogIn("shunda", "sd123456");
            // A Guid in the content lets the test find this submission among those left by earlier
            // runs.
            var content = "列表排序 " + Guid.NewGuid();
            var sent = FeedbackService.Submit(new Feedback { WindowTitle = "车源管理", Content = content, EMail = "ls@example.com", Name = "李明", PhoneNo = "13800010001", Flag = "1" });
            Assert.Equal("0", sent.Status);

            var msgs = FeedbackService.GetFeedbackMessage("1");
            Assert.Equal("0", msgs.Status);
            Assert.Contains(msgs.Data, m => m.Content == content && m.Name == "李明");
            // The reply checked here isn't tied to this submission; it comes from data the site
            // already holds.
            Assert.Contains(msgs.Data, m => m.Reply == "已修复，请重新发布" && m.ReplyPassport == "kefu01");
        }

        [Fact]
        public void MonitorUpdate_GivesTheNewestVersion()
        {
            var msg = MonitorUpdate.GetUpdateMsg();
            Assert.Equal("0", msg.Status);
            // The version must be dotted digits, so "1.0.1" matches while "1" or "v1.0" doesn't.
            Assert.Matches(@"^\d+(\.\d+)+$", msg.Version);
        }

        [Fact]
        public void Follows_AddListFilteredWhoFollowsAndRemove()
        {
            LogIn("huayu4s", "hy654321");
            Assert.True(MyAttentionDal.AddAttention("7"));
            try
            {
                // The brand filter must keep car 7 under brand "3" and leave it out under brand
                // "1".
                Assert.Contains(MyAttentionDal.GetMyAttentions(new BusinessCarInfoQueryEventArgs { BrandID = "3" }).MyAttentionList, a => a.CarID == "7" && a.Type == 1);
                Assert.DoesNotContain(MyAttentionDal.GetMyAttentions(new BusinessCarInfoQueryEventArgs { BrandID = "1" }).MyAttentionList, a => a.CarID == "7");
                var who = MyAttentionDal.GetAttentionsByCarId("7");
                Assert.True(who.Result);
                Assert.Contains(who.Data, b => b.BusinessName == "华宇汽车" && b.ContactNumber == "13800020002");
            }
            finally
            {
                // Removing the follow in finally keeps car 7 unfollowed for later runs; the check
                // after it confirms the removal.
                Assert.True(MyAttentionDal.DelAttention("7"));
            }
            Assert.DoesNotContain(MyAttentionDal.GetMyAttentions(new BusinessCarInfoQueryEventArgs()).MyAttentionList, a => a.CarID == "7");
        }

        [Fact]
        public void MarketingRecords_AddUpdateListAndNewestStatus()
        {
            LogIn("shunda", "sd123456");
            var info = new MarketingInfo { WebSiteID = 3, WebSiteCarID = "58-" + Guid.NewGuid().ToString("N").Substring(0, 6), MarketingUserName = "顺达 58", WebsiteCarUrl = "http://127.0.0.1:18765/car/show/101" };
            // A positive id means the record was stored; the update then marks it "Delete".
            int id = info.AddMarketingRecord("101", MarketingMode.Post);
            Assert.True(id > 0);
            Assert.True(info.UpdateMarketingInfo(id, "Delete"));

            var logs = MarketingLoggingManager.GetMarketingLogging(1, "3");
            Assert.Contains(logs.Logs, l => l.ID == id && l.CarStatus == "Delete" && l.MarketingUserName == "顺达 58" && l.CarID == "101");
            // Car 101 must be listed as not marketed on site "6" and not listed for site "3",
            // where the record above was just added.
            Assert.Contains(NoMarketingManager.GetNoMarketing(1, "6").Cars, c => c.ID == "101");
            Assert.DoesNotContain(NoMarketingManager.GetNoMarketing(1, "3").Cars, c => c.ID == "101");

            // Clearing the cached site config makes the next call read it again for the current
            // user.
            Utility.Data.WebSite.UserConfigWebSites.Usrconf = null;
            var newest = CarInfo.GetMarketingStatus(new List<MarketingInfo>
            {
                new MarketingInfo { WebSiteID = 3, Time = "2024-05-01 10:00:00", CarStatus = "Sale" },
                new MarketingInfo { WebSiteID = 3, Time = "2024-05-02 10:00:00", CarStatus = "Delete" },
                new MarketingInfo { WebSiteID = 6, Time = "2024-05-03 10:00:00", CarStatus = "Sale" },
            });
            // Of three records only one entry remains: the later of site 3's two, with status
            // Delete; the site 6 record isn't among the results.
            Assert.Equal("Delete", newest.Single().CarStatus);
        }

        [Fact]
        public void MarketingSiteAccounts_ListSaveUpdateDeleteAndCount()
        {
            LogIn("shunda", "sd123456");
            // Cleared before the reads so the site list comes from the site and not from what an
            // earlier test cached.
            UserConfigWebSites.Usrconf = null;
            Assert.Contains(UserConfigWebSites.LstUserConfigWebSite.WebsiteList, w => w.Website_id == 3 && w.Name == "City58" && w._Account.Name == "shunda58" && w._Account.Password == "pw58shunda");
            Assert.Single(UserConfigWebSites.GetWebSiteConfig("赶集网").WebsiteList);
            int sites = UserConfigWebSites.UserConfigWebSiteCount;

            UserConfigWebSites.saveAccountSet(0, 6, new Account { Name = "sdzg", Password = "zg-secret", DealerType = "0", DealerTypeName = "默认" }, false);
            // The raw user source from the site must not contain the plain password, yet the
            // reread below must return it as set.
            using (var wc = WebClientEx.GetInstance())
                Assert.DoesNotContain("zg-secret", wc.DownloadString(ConfigOpts.GetKeyOfValue("initUserSource")));
            UserConfigWebSites.Usrconf = null;
            var added = UserConfigWebSites.GetWebSiteConfig("ZG2SC").WebsiteList.Single(w => w._Account.Name == "sdzg");
            Assert.Equal("zg-secret", added._Account.Password);
            // Adding one account raises the count by one, and the later delete brings it back to
            // the starting number.
            Assert.Equal(sites + 1, UserConfigWebSites.UserConfigWebSiteCount);
            // Two of the three records count: sites 3 and 6 now have accounts, site 9 has none.
            Assert.Equal(2, UserConfigWebSites.GetUploadCount(new List<MarketingInfo> { new MarketingInfo { WebSiteID = 3 }, new MarketingInfo { WebSiteID = 6 }, new MarketingInfo { WebSiteID = 9 } }));

            // With an index id and true as last argument, the call updates that account in place
            // rather than adding one.
            UserConfigWebSites.saveAccountSet(added.IndexId, 0, new Account { Name = "sdzg", Password = "zg-new", DealerType = "0" }, true);
            UserConfigWebSites.Usrconf = null;
            Assert.Equal("zg-new", UserConfigWebSites.GetWebSiteConfig("ZG2SC").WebsiteList.Single(w => w._Account.Name == "sdzg")._Account.Password);

            Assert.True(UserConfigWebSites.DeleteAccount(added.IndexId));
            UserConfigWebSites.Usrconf = null;
            Assert.Empty(UserConfigWebSites.GetWebSiteConfig("ZG2SC").WebsiteList);
            Assert.Equal(sites, UserConfigWebSites.UserConfigWebSiteCount);
        }

        [Fact]
        public void UpdateUserConfig_UpgradesOldFileAndUploadsContactsThenAccounts()
        {
            var user = LogIn("huayu4s", "hy654321");
            // UserConfigPath is Application.StartupPath\conf\UserConfig.xml: the test host's folder here.
            var dir = Path.Combine(Application.StartupPath, "conf");
            var file = Path.Combine(dir, "UserConfig.xml");
            // The folder is only deleted at the end if this test made it, so an existing conf
            // folder is left in place.
            bool made = !Directory.Exists(dir);
            Directory.CreateDirectory(dir);
            // An old-format file: no ver attribute, site names in Chinese, one site without
            // biztype, and the same contact written twice, once with a trailing space.
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><users><user passport=\"huayu4s\">" +
                "<website name=\"58同城\" biztype=\"1\" username=\"hy58\" password=\"pw58\" people=\"吴刚\" tel=\"13700000001\" />" +
                "<website name=\"赶集网\" biztype=\"0\" username=\"hygj\" password=\"pwgj\" people=\"吴刚 \" tel=\"13700000001\" />" +
                "<website name=\"百姓网\" username=\"hybx\" password=\"pwbx\" people=\"郑雪\" tel=\"13700000002\" /></user></users>");
            try
            {
                Sale.UpdateSale(user);
                UserConfigWebSites.updateUserConfig();
                var xuser = XDocument.Load(file).Root.Element("user");
                // Upgrading stamps ver 1.1, maps each site name to a simplifyname such as City58,
                // and turns biztype 1 into the dealer type name "VIP用户".
                Assert.Equal("1.1", (string)xuser.Attribute("ver"));
                var acc58 = xuser.Elements("website").Single(w => (string)w.Attribute("simplifyname") == "City58").Element("account");
                Assert.Equal("VIP用户", (string)acc58.Attribute("dealertypename"));
                // The password is no longer stored as typed, but GetPwd turns it back into the
                // original.
                Assert.NotEqual("pw58", (string)acc58.Attribute("password"));
                Assert.Equal("pw58", UserConfigWebSites.GetPwd((string)acc58.Attribute("password")));
                var sales = Sale.CachedData.SalesData.Select(s => s.Name).ToList();
                // The two spellings of 吴刚 end up as one salesperson, and 郑雪 from the third site is
                // added too.
                Assert.Equal(1, sales.Count(n => n == "吴刚"));
                Assert.Contains("郑雪", sales);

                UserConfigWebSites.Usrconf = null;
                UserConfigWebSites.UserConfigToServer(user);
                // Uploading removes the user's element from the local file; the accounts then read
                // back from the site under City58 and BaiXing with their plain passwords.
                Assert.Null(XDocument.Load(file).Root.Element("user"));
                UserConfigWebSites.Usrconf = null;
                Assert.Contains(UserConfigWebSites.GetWebSiteConfig("City58").WebsiteList, w => w._Account.Name == "hy58" && w._Account.Password == "pw58");
                Assert.Contains(UserConfigWebSites.GetWebSiteConfig("BaiXing").WebsiteList, w => w._Account.Name == "hybx" && w._Account.Password == "pwbx");
            }
            finally
            {
                // Removes the test file and clears the cache so later tests read site accounts
                // from the site again.
                File.Delete(file);
                if (made) Directory.Delete(dir);
                UserConfigWebSites.Usrconf = null;
            }
        }

        /// <summary>
        /// Collects every notification under a lock, because onChanged and Saw may run on different
        /// threads.
        /// </summary>
        class Watcher : IDataChanged
        {
            public readonly List<NotifyInfo> Seen = new List<NotifyInfo>();
            public void onChanged(List<NotifyInfo> lstNotifyInfo) { lock (Seen) Seen.AddRange(lstNotifyInfo); }
            public bool Saw(string id, SC_Type state) { lock (Seen) return Seen.Any(n => n.ID == id && n.State == state); }
        }

        /// <summary>
        /// Counts each Post before passing it on, so the test can see that notifications were
        /// delivered through the context installed before Reg.
        /// </summary>
        class RecordingContext : SynchronizationContext
        {
            public int Posts;
            public override void Post(SendOrPostCallback d, object state) { Interlocked.Increment(ref Posts); base.Post(d, state); }
        }

        [Fact]
        public void DataWatcher_ReportsStatusChangesAndLogsInAgainWhenExpired()
        {
            LogIn("huayu4s", "hy654321");
            var old = SynchronizationContext.Current;
            var context = new RecordingContext();
            var watcher = new Watcher();
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                DataWatcher.Reg(watcher);
                DataWatcher.Change(0, 300);
                // The first poll only records the time: a change before it is not reported.
                Assert.True(WaitFor(() => CarManager.UpdateBelrefen2SCCarStatus("102", "2").Result && watcher.Saw("102", SC_Type.Shelved)));
                // A count above zero shows the watcher posted its notification through the
                // captured context.
                Assert.True(context.Posts > 0);

                // The restart leaves both the test and the watcher with a stale session.
                Restart();
                // Only the watcher logs in again, so the call works again once it has.
                Assert.True(WaitFor(() => CarManager.UpdateBelrefen2SCCarStatus("103", "5", 13.5m).Result));
                // Status "5" with a price must be reported as Sell.
                Assert.True(WaitFor(() => watcher.Saw("103", SC_Type.Sell)));

                // Past the retry limit the watcher no longer logs in.
                var retries = typeof(DataWatcher).GetField("retryCount", BindingFlags.Static | BindingFlags.NonPublic);
                // retryCount is private and static, so it is set through reflection; at -1 the
                // watcher no longer logs in again after the restart below.
                retries.SetValue(null, -1);
                Restart();
                // One second gives the watcher time to poll; since nobody logs in, the next call
                // must fail.
                Thread.Sleep(1000);
                Assert.False(CarManager.UpdateBelrefen2SCCarStatus("102", "1").Result);
                retries.SetValue(null, 5);
            }
            finally
            {
                // The last restart left no session, so logging in again is needed before the
                // cleanup calls below can reach the site.
                LogIn("huayu4s", "hy654321");
                DataWatcher.Wait();
                DataWatcher.UnReg(watcher);
                // Puts back the thread's own context so RecordingContext doesn't leak into other
                // tests on this thread.
                SynchronizationContext.SetSynchronizationContext(old);
                // Returns car 102 to status "1", undoing the status changes made in this test.
                CarManager.UpdateBelrefen2SCCarStatus("102", "1");
            }
        }
    }
}
