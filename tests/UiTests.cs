/*
 * Tests the client's dialogs and list controls by creating them inside OnUi, so every control
 * lives on the shared UI thread, and driving them without a real mouse. Button and link clicks are
 * raised by calling the protected OnClick or OnLinkClicked methods through reflection, and mouse
 * handlers are called the same way. A dialog that blocks inside a click is handled by arming
 * WhenOpen first: a UI timer reads the dialog once it is ready and closes it, so the blocked call
 * returns. Where a control loads its rows in the background, PumpUntil runs the message loop until
 * the expected state appears.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using UI.CustomControls;
using UI.Forms;
using Utility;
using Utility.Data.WebSite;
using Xunit;
using static Tests.UiThread;

namespace Tests
{
    /// <summary>
    /// 004_UI: the dialogs and controls, opened on a UI thread of their own (under Xvfb) and driven
    /// through their buttons and links; modal dialogs they open are read and closed from a timer.
    /// </summary>
    [Collection("site")]
    public class UiTests
    {
        /// <summary>
        /// The feedback link opens a blocking FormMyFeedback whose items fill in later, so the
        /// dialog is only read once one of them carries the expected reply.
        /// </summary>
        [Fact]
        public void MyFeedbackLink_OpensTheDealersFeedbackWithReplies()
        {
            Login();
            var items = new List<UC_FeedbackMessageItem>();
            OnUi(() =>
            {
                using (var dlg = new CarAttentionDetails(null))
                {
                    dlg.Show();
                    // WhenOpen must be armed before the click, because Click does not return until
                    // the modal feedback form has been closed.
                    WhenOpen<FormMyFeedback>(f => All<UC_FeedbackMessageItem>(f).Any(i => i.ReplyTitle.StartsWith("kefu01")),
                        f => items.AddRange(All<UC_FeedbackMessageItem>(f)));
                    Click(Find<LinkLabel>(dlg, "lblMyFeedback"));
                }
            });
            // Single fails if the reply appears on no item or on several, so it also checks that
            // the list holds no duplicate item.
            var item = items.Single(i => i.ReplyTitle.StartsWith("kefu01"));
            Assert.Equal("李明", item.YourName);
            Assert.Equal("发布车源后图片不显示", item.Content);
            Assert.Equal("已修复，请重新发布", item.Reply);
            Assert.Equal("kefu01  2024-05-15 10:20:00", item.ReplyTitle);
        }

        [Fact]
        public void CarAttentionDetails_WritesOneLinePerFollowingDealer()
        {
            Login();
            // Reads the dealers following car 101 from the site; Data is handed to the dialog,
            // which builds one label per follower.
            var followers = DAL.MyAttentionDal.GetAttentionsByCarId("101");
            Assert.True(followers.Result);
            string[] lines = null;
            OnUi(() =>
            {
                using (var dlg = new CarAttentionDetails(followers.Data))
                {
                    dlg.Show();
                    // Lets the shown dialog process its queued messages so that the follower
                    // labels exist before they are searched for.
                    Application.DoEvents();
                    // The search is recursive, and each follower's line is a control named label1;
                    // one follower gives exactly one line.
                    lines = dlg.Controls.Find("label1", true).Select(l => l.Text).ToArray();
                }
            });
            Assert.Equal(new[] { "华宇汽车 周丽于2024年05月13日关注了您的车源，请拨打电话13800020002与他联系。" }, lines);
        }

        [Fact]
        public void PersonalListings_PageFollowAndViewCar()
        {
            Login();
            OnUi(() =>
            {
                // A plain host form, because the list only lays out its columns when it is resized
                // while shown.
                using (var form = new Form { ClientSize = new Size(1000, 500) })
                {
                    var box = new PersonalCarInfoListBox { Dock = DockStyle.Fill };
                    form.Controls.Add(box);
                    form.Show();
                    // The columns are laid out when the list is resized while shown, e.g. as the
                    // window is maximised.
                    form.ClientSize = new Size(1100, 500);
                    // DefaultQuery loads in the background, so the rows are waited for; 20 is one
                    // full page.
                    box.DefaultQuery();
                    PumpUntil(() => Rows(box).Count == 20);
                    // 25 listings at 20 per page give ceil(25 / 20) = 2 pages.
                    Assert.Equal("共25个车源，当前第1页/共2页", box.PageControl.PageInfo);
                    // Each row's cells sit under their column headers.
                    Assert.Equal(box.Controls.Find("lblPrice", true).First(l => !(l.Parent is PersonalCarInfoItem)).Left, Find<Label>(Rows(box)[0], "lblPrice").Left);

                    // Going to page 2 leaves 25 - 20 = 5 rows.
                    Find<TextBox>(box, "txtPageNo").Text = "2";
                    Press(Find<Button>(box, "btnGoto"));
                    PumpUntil(() => Rows(box).Count == 5);
                    Assert.Equal("共25个车源，当前第2页/共2页", box.PageControl.PageInfo);

                    // Picks a row whose follow link is still in its unfollowed state, so that the
                    // two clicks below switch it to followed and back.
                    var row = Rows(box).First(r => Find<LinkLabel>(r, "lblAttention").Text == "关注");
                    var follow = Find<LinkLabel>(row, "lblAttention");
                    Click(follow);
                    Assert.Equal("取消关注", follow.Text);
                    Click(follow);
                    Assert.Equal("关注", follow.Text);

                    string title = null;
                    // Viewing a car opens a modal FormViewCarInfo, so its caption is captured and
                    // the form closed from the timer.
                    WhenOpen<FormViewCarInfo>(f => true, f => title = f.Text);
                    Click(Find<LinkLabel>(row, "lblViewCar"));
                    Assert.Equal("全网个人车源详情页", title);

                    // A sub-brand query replaces the listing; the page text is waited on because
                    // the old rows are still present until the new result arrives.
                    box.QueryBrand(new BrandQueryCondition { Property = BrandQueryProperty.SubBrand, Value = "101" });
                    PumpUntil(() => box.PageControl.PageInfo == "共8个车源，当前第1页/共1页");
                    Assert.Equal(8, Rows(box).Count);
                    // Every row returned for this sub-brand has one of the two model names in its
                    // car text.
                    Assert.All(Rows(box), r => Assert.Matches("速腾|宝来", Find<Label>(r, "lblCarInfo").Text));
                }
            });
        }

        [Fact]
        public void FollowLink_KeepsItsTextWhenTheSiteRefuses()
        {
            Login();
            OnUi(() =>
            {
                // A row on its own, never added to a form, whose car Id the site rejects; a
                // rejected follow or unfollow leaves the link text unchanged.
                var row = new PersonalCarInfoItem { Tag = new Utility.Data.CarData.PersonalCarInfo { Id = "999999" } };
                var follow = Find<LinkLabel>(row, "lblAttention");
                Click(follow);
                Assert.Equal("关注", follow.Text);
                // Puts the link into its followed state by hand, so that the second click tests a
                // refused unfollow.
                follow.Text = "取消关注";
                Click(follow);
                Assert.Equal("取消关注", follow.Text);
            });
        }

        [Fact]
        public void QuickMarketing_TicksAllMarksMarketedAndReturnsChosenAccounts()
        {
            OnUi(() =>
            {
                // The site with Id 3 has a MarketingInfo entry, so only its row is marked as
                // already marketed; Id 4 has none.
                using (var dlg = new FormQuickMarketing { DataSource = Sites(), ListMarketingInfo = new List<MarketingInfo> { new MarketingInfo { WebSiteID = 3 } } })
                {
                    dlg.Show();
                    Application.DoEvents();
                    var items = All<uc_PostItem>(dlg).ToList();
                    // Every site starts ticked.
                    Assert.All(items, i => Assert.True(i.Checked));
                    Assert.Equal(new[] { true, false }, items.Select(i => i.ShowMarketingStatus));
                    // The dialog grows so that every site's row shows.
                    Assert.True(Find<Control>(dlg, "pnl_WebsitesContainer").ClientSize.Height >= items.Last().Bottom);
                    // Chooses the second account of the first site, so the result carries b58
                    // rather than the first account, a58.
                    Find<ComboBox>(items[0], "cmb_Accounts").SelectedIndex = 1;

                    Press(Find<Button>(dlg, "btnConfirm"));
                    Assert.Equal(DialogResult.OK, dlg.DialogResult);
                    // Each returned site carries only its chosen account: City58 keeps b58, and
                    // GanJi keeps its only account, ganji.
                    Assert.Equal(new[] { "City58:b58", "GanJi:ganji" }, dlg.ListWebSite.Select(w => w.SimplifyName + ":" + w.lstAccount.Single().Name));
                }
            });
        }

        [Fact]
        public void QuickMarketing_WithNoSiteTickedPromptsAndStaysOpen()
        {
            OnUi(() =>
            {
                using (var dlg = new FormQuickMarketing { DataSource = Sites() })
                {
                    dlg.Show();
                    Application.DoEvents();
                    // Unticking the select-all box clears every site, so confirming finds nothing
                    // to market.
                    Find<CheckBox>(dlg, "chk_all").Checked = false;
                    string prompt = null;
                    // The warning is a modal PromptBox, so the timer reads its first label and
                    // closes it, which lets Press return.
                    WhenOpen<PromptBox>(f => true, f => prompt = All<Label>(f).First().Text);
                    Press(Find<Button>(dlg, "btnConfirm"));
                    Assert.Equal("请选择营销网站。", prompt);
                    // No result is set and the dialog stays visible, so the user can tick a site
                    // and confirm again.
                    Assert.Equal(DialogResult.None, dlg.DialogResult);
                    Assert.True(dlg.Visible);
                }
            });
        }

        [Fact]
        public void PageControl_StaysWithinItsPages()
        {
            OnUi(() =>
            {
                // 45 listings at 20 per page give ceil(45 / 20) = 3 pages.
                var pager = new uc_PageControl { PageItemCount = 20 };
                var raised = new List<int>();
                // Every page event records the page number the pager has moved to, so raised lists
                // only the moves that happened.
                EventHandler<PageControlEventArgs> h = (s, e) => raised.Add(pager.CurrentPageNo);
                pager.FirstPageClick += h; pager.PreviousPageClick += h; pager.NextPageClick += h; pager.LastPageClick += h; pager.GotoPageClick += h;
                pager.TotalCount = 45;
                // Previous on page 1 and Next on page 3 raise nothing; only Last, moving from 1 to
                // 3, is recorded.
                Press(Find<Button>(pager, "btnPrevious"));
                Press(Find<Button>(pager, "btnLast"));
                Press(Find<Button>(pager, "btnNext"));
                Assert.Equal(new[] { 3 }, raised);
                Assert.Equal("共45个车源，当前第3页/共3页", pager.PageInfo);
                var box = Find<TextBox>(pager, "txtPageNo");
                // Page 0 lies below the range, so Goto moves to page 1 and reports it.
                box.Text = "0";
                Press(Find<Button>(pager, "btnGoto"));
                Assert.Equal(new[] { 3, 1 }, raised);
                Assert.Equal("共45个车源，当前第1页/共3页", pager.PageInfo);
                // After Reset, and after a count of 0, the pager still shows one page and page 1,
                // never page 0 of 0.
                pager.Reset();
                Assert.Equal("共0个车源，当前第1页/共1页", pager.PageInfo);
                pager.TotalCount = 45;
                pager.TotalCount = 0; // a new search finds nothing
                Assert.Equal("共0个车源，当前第1页/共1页", pager.PageInfo);
            });
        }

        [Fact]
        public void Controls_StepDragSizeDrawAndFade()
        {
            OnUi(() =>
            {
                // Three steps reach 75, that is 25 per step, which is 100 split into the 4 steps
                // set by Step.
                var bar = new uc_ProgressBar { Width = 300, Step = 4 };
                for (int i = 0; i < 3; i++) bar.PerformStep();
                Assert.Equal(75f, bar.Value);

                var parent = new Panel { Size = new Size(200, 150) };
                var pic = new MovablePictureBox { Location = new Point(20, 20), Size = new Size(40, 40) };
                parent.Controls.Add(pic);
                // A press at (10, 10) inside the picture, followed by a move to (40, 30), shifts
                // it by (30, 20), from (20, 20) to (50, 40).
                Call(pic, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
                Call(pic, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 40, 30, 0));
                Assert.Equal(new Point(50, 40), pic.Location);
                // A move far outside the panel stops the picture at the panel's edge: 200 - 40 =
                // 160 across and 150 - 40 = 110 down.
                Call(pic, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 500, 500, 0));
                Assert.Equal(new Point(160, 110), pic.Location);

                var loading = new uc_Loading();
                loading.Text = "正在加载中，请稍候。";
                // The loading control sizes itself to its text, so a shorter text makes it
                // narrower.
                int longWidth = loading.Width;
                loading.Text = "加载";
                Assert.True(loading.Width < longWidth);

                var line = new UnderlinePanel { Size = new Size(50, 20) };
                using (var bmp = new Bitmap(50, 20))
                {
                    line.DrawToBitmap(bmp, new Rectangle(0, 0, 50, 20));
                    // The bottom pixel row, y = 19, is drawn in grey, while the middle of the
                    // panel keeps its back colour.
                    Assert.Equal(Color.FromArgb(124, 124, 124).ToArgb(), bmp.GetPixel(25, 19).ToArgb());
                    Assert.Equal(line.BackColor.ToArgb(), bmp.GetPixel(25, 10).ToArgb());
                }

                using (var info = new FrmShowInfo())
                {
                    // Setting IsShow and Msg shows the message window by itself; it then fades and
                    // hides without further calls.
                    info.IsShow = true;
                    info.Msg = "营销成功";
                    PumpUntil(() => !info.Visible);
                    // When the window hides, its opacity has already fallen to 0.3 or less, so it
                    // faded out rather than vanishing at full opacity.
                    Assert.True(info.Opacity <= 0.3);
                }
            });
        }

        /// <summary>
        /// A row that draws after its base OnPaint has run; Drawn is set only if base.OnPaint left
        /// e.Graphics usable for that drawing.
        /// </summary>
        class Row : UI.BaseControls.ItemBase
        {
            public bool Drawn;
            protected override void OnPaint(PaintEventArgs e) { base.OnPaint(e); e.Graphics.FillRectangle(Brushes.Red, 0, 0, 5, 5); Drawn = true; }
        }

        /// <summary>
        /// A prompt created with a null argument to its base, which shows that FormPrompt can open
        /// and close without one.
        /// </summary>
        class Prompt : FormPrompt
        {
            public bool Drawn;
            public Prompt() : base(null) { }
            protected override void OnPaint(PaintEventArgs e) { base.OnPaint(e); e.Graphics.FillRectangle(Brushes.Red, 0, 0, 5, 5); Drawn = true; }
        }

        [Fact]
        public void Paint_LeavesTheEventsGraphicsToWhatDrawsAfter_PromptWithoutBrowserOpensAndCloses()
        {
            OnUi(() =>
            {
                bool drawn = false;
                var item = new UI.BaseControls.BaseItem { Size = new Size(40, 20) };
                // The Paint handler runs after BaseItem's own painting and draws with the same
                // Graphics, so drawn becomes true only if that Graphics is still usable.
                item.Paint += (s, e) => { e.Graphics.FillRectangle(Brushes.Red, 0, 0, 5, 5); drawn = true; };
                var row = new Row { Size = new Size(40, 20) };
                using (var bmp = new Bitmap(40, 20))
                {
                    item.DrawToBitmap(bmp, new Rectangle(0, 0, 40, 20));
                    row.DrawToBitmap(bmp, new Rectangle(0, 0, 40, 20));
                }
                Assert.True(drawn && row.Drawn);

                using (var prompt = new Prompt())
                {
                    prompt.Init(new PromptInfo { Caption = "提示", Text = "请填写联系人" });
                    prompt.Show();
                    // Waits for the prompt's first paint before closing it, so that OnPaint has
                    // run at least once.
                    PumpUntil(() => prompt.Drawn);
                    prompt.Close();
                    // Close on a form opened with Show disposes it, so the prompt is gone once
                    // closed.
                    Assert.True(prompt.IsDisposed);
                }
            });
        }

        [Fact]
        public void ListBox_ShowsTheRowsOfADataTable()
        {
            OnUi(() =>
            {
                // A table with only a ContactName column is enough for the list to build one row
                // and fill in its name label.
                var table = new System.Data.DataTable();
                table.Columns.Add("ContactName");
                table.Rows.Add("王五");
                var box = new PersonalCarInfoListBox { DataSource = table };
                Assert.Equal("王五", Find<Label>(Rows(box).Single(), "lblName").Text);
            });
        }

        /// <summary>
        /// Logs in with the test dealer's account and fails the test if the site refuses; the
        /// credentials are then set on the same User object.
        /// </summary>
        private static void Login()
        {
            var user = new User();
            Assert.True(user.Login("shunda", "sd123456").Result);
            user.user_passport = "shunda";
            user.password = "sd123456";
        }

        /// <summary>
        /// Two sites: Id 3 with two accounts, the first of them typed, and Id 4 with a single
        /// account.
        /// </summary>
        private static List<WebSite> Sites()
        {
            return new List<WebSite>
            {
                new WebSite { Id = 3, Name = "58同城", SimplifyName = "City58", lstAccount = new List<Account> { new Account { Name = "a58", DealerTypeName = "VIP用户" }, new Account { Name = "b58" } } },
                new WebSite { Id = 4, Name = "赶集网", SimplifyName = "GanJi", lstAccount = new List<Account> { new Account { Name = "ganji" } } }
            };
        }

        /// <summary>
        /// Once a modal T is open and ready, reads it and closes it, so the call that opened it returns.
        /// </summary>
        private static void WhenOpen<T>(Func<T, bool> ready, Action<T> read) where T : Form
        {
            // The timer ticks on the UI thread every 50 ms, and it keeps ticking while a modal
            // dialog runs its own message loop, which lets it reach that dialog.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            var watch = Stopwatch.StartNew();
            timer.Tick += (s, e) =>
            {
                // Only a visible form of type T counts, so a form of the same type that is hidden
                // or not yet shown is not taken.
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                bool late = watch.ElapsedMilliseconds > 20000;
                // Keeps waiting while no form is open or the open form is not ready, until 20 s
                // have passed; after that it stops either way.
                if (form == null ? !late : !(ready(form) || late)) return;
                timer.Stop();
                // Timed out with no form open: the timer stops and nothing is read.
                if (form == null) return;
                // A form that is still not ready after 20 s is closed without being read, so the
                // blocked call returns and the test's own asserts fail instead of hanging.
                if (!late) read(form);
                form.Close();
            };
            timer.Start();
        }

        private static List<PersonalCarInfoItem> Rows(Control box)
        {
            return All<PersonalCarInfoItem>(box).ToList();
        }

        /// <summary>
        /// Walks the tree depth first and yields a match before its descendants, so it also finds
        /// controls of type T nested inside another T.
        /// </summary>
        private static IEnumerable<T> All<T>(Control root) where T : Control
        {
            foreach (Control c in root.Controls)
            {
                if (c is T) yield return (T)c;
                foreach (T t in All<T>(c)) yield return t;
            }
        }

        private static T Find<T>(Control root, string name) where T : Control
        {
            // Searches every level below root and needs exactly one control with that name; none,
            // several or a different type throws.
            return (T)root.Controls.Find(name, true).Single();
        }

        private static void Press(Button button)
        {
            // Raises Click by calling the protected OnClick, so it works on buttons in controls
            // that have never been shown.
            Call(button, "OnClick", EventArgs.Empty);
        }

        private static void Click(LinkLabel link)
        {
            // Raises LinkClicked for the link's first link area, as a click on the link text
            // would.
            Call(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
        }

        private static void Call(object target, string method, params object[] args)
        {
            // Looks the method up on the runtime type, including protected methods it inherits;
            // any exception thrown by a handler arrives wrapped in a TargetInvocationException.
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }
    }
}
