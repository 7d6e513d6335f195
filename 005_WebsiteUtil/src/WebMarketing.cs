/*
 * Abstract base for site-specific automation that drives a Windows Forms WebBrowser through a
 * sequence of steps paced by the timer held in TimerHelper. The constructor gives each instance a
 * random id and attaches its tick handler at an interval of 100. Each tick runs whatever delegate
 * DoAction currently holds, so a subclass moves to its next step by reassigning DoAction and ends
 * the sequence by setting it to null. Browser events go to abstract handlers in subclasses, prompt
 * events are forwarded to one PromptHelper, and a shop link found on a page is saved to the
 * account settings. Dispose detaches the timer and browser handlers.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using Utility;
using Utility.Data.WebSite;
using Utility.Common;

namespace WebsiteUtil
{
    /// <summary>
    /// 网站营销接口实现
    /// </summary>
    [ComVisible(true)]
    public abstract class WebMarketing : IMarketing, IDisposable, IWebMarketing
    {
        /// <summary>
        /// Set once in the constructor to 32 hex digits with no hyphens (the "N" format) and
        /// exposed unchanged through Id.
        /// </summary>
        private readonly string guid = string.Empty;
        /// <summary>
        /// The field has the same name as its type; the Prompt, ClosePromptEvent and
        /// StatusChangedEvent accessors and the prompt helper methods all go through this one
        /// instance.
        /// </summary>
        PromptHelper PromptHelper = new PromptHelper();
        // 获取CarID
        public string CarID;

        /// <summary>
        /// Step the timer runs on each tick; when it is null, the next tick stops the timer
        /// instead.
        /// </summary>
        protected Action DoAction;
        protected BasicCarInfo MyCarInfo;
        private Car _car;
        private User _user;
        private WebBrowser _webBrowser;
        /// <summary>
        /// Remembers which DoAction retryCount belongs to, so the count starts again from zero
        /// whenever the step changes.
        /// </summary>
        private Action lastAction;
        private bool isWaterMark;
        private BasicCarInfo wCarInfo;
        private Account account;
        private CarInfo carInfo;
        private OperateStatus operateStatus;
        private PostStatus postStatus;
        private WebSite webSiteInfo;
        private LoginSync syncObject;
        /// <summary>
        /// Counts exceptions thrown since DoAction last changed; a success does not reset it.
        /// </summary>
        private int retryCount = 0;
        /// <summary>
        /// 构造函数
        /// </summary>
        protected WebMarketing()
        {
            try
            {
                guid = Guid.NewGuid().ToString("N");

                // Removing before adding keeps this instance's handler from being attached twice;
                // the constructor leaves the timer stopped, so starting it is up to other code.
                TimerHelper.Timer.Tick -= this.timer_Tick;
                TimerHelper.Timer.Stop();
                TimerHelper.SettingTimerInterval(100);
                TimerHelper.Timer.Tick += this.timer_Tick;
            }
            catch (System.Exception ex)
            {                
                // Failures are logged and swallowed, so the object is still built even if the
                // timer wiring failed.
                Log.Error(this.GetType(), ex);
            }
        }

        /// <summary>
        /// 接口Id
        /// </summary>
        public string Id
        {
            get { return this.guid; }
        }

        /// <summary>
        /// 标题
        /// </summary>
        public abstract string Title { get; }

        /// <summary>
        /// 检查车辆是套有水印
        /// </summary>
        public bool IsWaterMark
        {
            get => isWaterMark;
            set => isWaterMark = value;
        }
        public BasicCarInfo WCarInfo { get => wCarInfo; set => wCarInfo = value; }

        /// <summary>
        /// 根据车辆信息，获取需要营销的基础信息
        /// </summary>
        /// <param name="carId"></param>
        /// <returns></returns>
        public abstract BasicCarInfo GetCarInfo(string carId);


        /// <summary>
        /// 文档加载完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected abstract void WebBrowserDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e);

        /// <summary>
        /// 地址加载完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected abstract void WebBrowserNavigated(object sender, WebBrowserNavigatedEventArgs e);

        /// <summary>
        /// 营销状态变化
        /// </summary>
        public event EventHandler<MarketingStatusChangedEventArgs> MarketingStatusChanged;

        /// <summary>
        /// 用户账户
        /// </summary>
        public Account Account
        {
            get => account;
            set => account = value;
        }

        /// <summary>
        /// 推送的车辆
        /// </summary>
        public Car Car
        {
            get { return _car; }
            set
            {
                _car = value;
            }
        }
        /// <summary>
        /// 车辆信息状态
        /// </summary>
        public CarInfo CarInfo
        {
            get => carInfo;
            set => carInfo = value;
        }
        /// <summary>
        /// 操作状态
        /// </summary>
        public OperateStatus OperateStatus
        {
            get => operateStatus;
            set => operateStatus = value;
        }
        /// <summary>
        /// 用户当前状态
        /// </summary>
        public PostStatus PostStatus
        {
            get => postStatus;
            set => postStatus = value;
        }

        /// <summary>
        /// Fetched from Global.GetCurrentUser on first read and cached; if that returns null, the
        /// next read asks again.
        /// </summary>
        protected User User
        {
            get
            {
                if (_user == null)
                    _user = Global.GetCurrentUser();

                return _user;
            }
            // The setter body is empty, so an assignment has no effect.
            private set
            {

            }
        }

        /// <summary>
        /// 浏览器
        /// </summary>
        public WebBrowser WebBrowser
        {
            get
            {
                return this._webBrowser;
            }
            // The handlers move from the browser held before to the new one, so they are attached
            // once; a null value throws. Script error dialogs are suppressed so they can't stall
            // the automated steps.
            set
            {
                if (this._webBrowser != null)
                {
                    this._webBrowser.Navigated -= WebBrowserNavigated;
                    this._webBrowser.DocumentCompleted -= WebBrowserDocumentCompleted;
                }
                this._webBrowser = value;
                this._webBrowser.ScriptErrorsSuppressed = true;
                this._webBrowser.Navigated += WebBrowserNavigated;
                this._webBrowser.DocumentCompleted += WebBrowserDocumentCompleted;
            }
        }

        /// <summary>
        /// 网站基本信息
        /// </summary>
        public WebSite WebSiteInfo
        {
            get => webSiteInfo;
            set => webSiteInfo = value;
        }

        /// <summary>
        /// 开始任务
        /// </summary>
        public virtual void Start()
        {

        }

        /// <summary>
        /// 浏览器地址导航
        /// </summary>
        public virtual void Navigate()
        {

        }
        /// <summary>
        /// 比对车辆信息，比较车辆修改记录
        /// </summary>
        protected virtual void CompareCarInfo()
        {
            // Nothing is compared or uploaded when there is no car, the car's tid is empty or "0",
            // or MyCarInfo is null or empty.
            if (_car == null || string.IsNullOrEmpty(_car.tid) || _car.tid.Equals("0"))
                return;
            if (this.MyCarInfo == null || this.MyCarInfo.IsEmpty())
                return;

            // When the site data differs from the local data under BasicCarInfo's != operator, the
            // difference reason is stored and IsRecord is set. The upload below runs whether they
            // differ or not.
            if (this.WCarInfo != this.MyCarInfo)
            {
                this.MyCarInfo.AddReason = this.MyCarInfo.GetAddReson(this.WCarInfo);
                this.MyCarInfo.IsRecord = true;
            }
            // WebSiteInfo must be set before this runs, because its Id picks the upload target.
            this.MyCarInfo.Upload(WebSiteInfo.Id.ToString(), this._car);
        }

        /// <summary>
        /// 是否允许营销
        /// </summary>
        /// <param name="wCarInfoEx">网站车辆在线数据</param>
        /// <returns></returns>
        public abstract bool AllowMarketing(BasicCarInfo wCarInfoEx);

        /// <summary>
        /// 营销提示结果事件
        /// </summary>
        public event EventHandler<PromptEventargs> Prompt
        {
            // Subscribers are attached to PromptHelper's event, so PromptHelper raises them rather
            // than this class.
            add
            {
                this.PromptHelper.Prompt += value;
            }
            remove
            {
                this.PromptHelper.Prompt -= value;
            }
        }
        /// <summary>
        /// 请求关闭提示
        /// </summary>
        public event EventHandler<EventArgs> ClosePromptEvent
        {
            add
            {
                this.PromptHelper.RequestClosePrompt += value;
            }
            remove
            {
                this.PromptHelper.RequestClosePrompt -= value;
            }
        }
        /// <summary>
        /// 营销状态变化事件
        /// </summary>
        public event EventHandler<ExEventArgs> StatusChangedEvent
        {
            add
            {
                this.PromptHelper.EvtStatusChange += value;
            }
            remove
            {
                this.PromptHelper.EvtStatusChange -= value;
            }
        }

        protected virtual void OnCrawlShopUrl(HtmlDocument document, string shopText, string siteUrl = "")
        {
            // Only anchors with non-empty text are considered, and the first one whose trimmed
            // text equals shopText exactly (case-sensitive) is used.
            var links = document.GetElementsByTagName("a").OfType<HtmlElement>().Where(p => !string.IsNullOrEmpty(p.InnerText)).ToList();
            var aHeader = links.Find(m => m.InnerText.Trim().Equals(shopText));
            if (aHeader != null)
            {
                var link = aHeader.GetAttribute("href");
                if (!string.IsNullOrEmpty(link))
                {
                    // Only a relative link is put under siteUrl; an absolute one is kept as it is.
                    if (!string.IsNullOrEmpty(siteUrl) && !link.StartsWith(siteUrl) && !link.Contains("://"))
                    {
                        link = string.Format("{0}/{1}", siteUrl.TrimEnd('/'), link.TrimStart('/'));
                    }
                    // The account is saved only when the link is new or differs from the stored
                    // one ignoring case, so reloading the same page does not save again.
                    if (string.IsNullOrEmpty(Account.ShopUrl) || !Account.ShopUrl.Equals(link, StringComparison.OrdinalIgnoreCase))
                    {
                        Account.ShopUrl = link;
                        OnCrawlShopUrlEvent(Account);
                    }
                }
            }
        }

        protected virtual void OnCrawlShopUrlEvent(Account account)
        {
            if (account == null)
                return;

            int accountId = 0;
            // Nothing is saved unless account.ID parses as an int. Name, password, shop link,
            // dealer type, contact and phone go into the copy; the id is passed separately.
            if (int.TryParse(account.ID, out accountId))
            {
                Account shopAccount = new Account();
                shopAccount.Name = account.Name;
                shopAccount.Password = account.Password;
                shopAccount.ShopUrl = account.ShopUrl;
                shopAccount.DealerType = account.DealerType;
                shopAccount.DealerTypeName = account.DealerTypeName;
                shopAccount.Contact = account.Contact;
                shopAccount.TelNo = account.TelNo;
                UserConfigWebSites.saveAccountSet(accountId, 0, shopAccount, true);
            }
        }

        /// <summary>
        /// 定时器委托
        /// </summary>
        protected virtual void OnTimerTick()
        {
            // Ending a sequence by setting DoAction to null halts the timer here on the following
            // tick.
            if (DoAction == null)
            {
                TimerHelper.StopTimer();
                return;
            }
            DoAction();
        }
        /// <summary>
        /// 定时器事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_Tick(object sender, EventArgs e)
        {
            // Skips this tick if a previous one is still running. Application.DoEvents below pumps
            // messages and can deliver another Tick inside the current one, and this flag blocks
            // that re-entry.
            if (TimerHelper.IsBusy)
                return;

            try
            {
                if (this.lastAction != DoAction)
                {
                    this.lastAction = DoAction;
                    this.retryCount = 0;
                }
                TimerHelper.IsBusy = true;
                // Lets pending browser and UI messages be handled before the step runs.
                Application.DoEvents();
                OnTimerTick();
            }
            catch (Exception ex)
            {
                // The timer keeps ticking, so a failing step is retried on every tick. The first
                // 30 failures since DoAction changed are logged, and from the 31st on the
                // exception is dropped silently. The finally block still clears IsBusy on that
                // early return.
                retryCount++;
                if (retryCount > 30)
                    return;
                Log.Error(this.GetType(), ex);
            }
            finally
            {
                TimerHelper.IsBusy = false;
            }
        }

        #region 关闭提示
        /// <summary>
        /// 关闭提示信息
        /// </summary>
        /// 
        protected void ClosePrompt()
        {
            PromptHelper.ClosePrompt();
        }
        #endregion

        public virtual void Dispose()
        {
            try
            {
                // With no timer this returns before the browser handlers are detached.
                if (TimerHelper.Timer == null) return;
                TimerHelper.Timer.Stop();
                TimerHelper.Timer.Tick -= this.timer_Tick;
                // Clears TimerHelper's own DoAction, which is separate from this class's DoAction
                // field.
                TimerHelper.DoAction = null;

                // Handlers are detached, but the browser itself is neither disposed nor released.
                if (this.WebBrowser != null)
                {
                    this.WebBrowser.Navigated -= this.WebBrowserNavigated;
                    this.WebBrowser.DocumentCompleted -= this.WebBrowserDocumentCompleted;
                }
            }

            catch (Exception ex)
            {
                Log.Error(this.GetType(), ex);
            }
        }

        #region 后台跳转

        /// <summary>
        /// 返回上级界面
        /// </summary>
        public virtual void GoBackStage()
        {
        }

        #endregion 后台跳转

        /// <summary>
        /// 添加以提示消息到提示队列
        /// </summary>
        /// 
        protected void EnqueuePrompt(PromptInfo info)
        {
            PromptHelper.EnqueuePrompt(info);
        }

        /// <summary>
        /// 处理提示消息
        /// </summary>
        /// 
        protected void ProcessPrompt()
        {
            // PromptHelper receives the step that is current at call time; a later reassignment of
            // DoAction reaches it only if ProcessPrompt is called again.
            PromptHelper.DoAction = this.DoAction;
            PromptHelper.ProcessPrompt();
        }

        /// <summary>
        /// 营销状态变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arg"></param>
        /// 
        protected void StatusChanged(object sender, ExEventArgs arg)
        {
            PromptHelper.StatusChanged(sender, arg);
        }
        /// <summary>
        /// 营销状态变化
        /// </summary>
        /// <param name="args"></param>
        protected virtual void OnMarketingStatusChanged(MarketingStatusChangedEventArgs args)
        {
            // Raised synchronously on the calling thread; with no subscribers nothing happens.
            if (this.MarketingStatusChanged != null)
            {
                this.MarketingStatusChanged(this, args);
            }
        }

        /// <summary>
        /// Does nothing unless a subclass overrides it.
        /// </summary>
        public virtual void Continue(CheckCodeInfo info)
        {
        }

        public virtual TBoolResult<CheckCodeInfo> GetCheckCodeImage()
        {
            // By default this returns null rather than a failed result, so callers must handle
            // null unless a subclass overrides it.
            return null;
        }

        /// <summary>
        /// 登录同步信息
        /// </summary>
        public LoginSync SyncObject { get => syncObject; set => syncObject = value; }
    }
}
