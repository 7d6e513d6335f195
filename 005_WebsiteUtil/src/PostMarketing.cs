/*
 * Abstract base for posting a car to a target site through the IMarketing contract. It carries the
 * car, account and site records that callers assign, plus a per-instance Id made from a fresh
 * GUID. Start must be preceded by setting WCarInfo. If a login sync object is present, Start waits
 * for the login outcome and reports a failed login through MarketingStatusChanged. Back-office
 * access, check-code images and continuing after a check code all throw unless a subclass
 * overrides them.
 */
using System;
using Utility;
using Utility.Data.WebSite;
using Utility.Enum;

namespace WebsiteUtil
{
    public abstract class PostMarketing : IMarketing
    {
        private readonly string guid = string.Empty;

        public abstract bool AllowMarketing(BasicCarInfo wCarInfoEx);

        public abstract BasicCarInfo GetCarInfo(string carId);

        public PostMarketing()
        {
            // Format "N" gives 32 hex digits with no hyphens, so each instance has a distinct Id.
            guid = Guid.NewGuid().ToString("N");
        }

        public string Id
        {
            get { return guid; }
        }

        #region IMarketing 成员

        /// <summary>
        /// 是否添加水印
        /// </summary>
        public bool IsWaterMark { get; set; }

        /// <summary>
        /// 车源主体  表CarInfo
        /// </summary>
        public CarInfo CarInfo { get; set; }

        /// <summary>
        /// 帐号  表Account
        /// </summary>
        public Account Account { get; set; }

        public Car Car { get; set; }


        /// <summary>
        /// Each read calls Global.GetCurrentUser again; no user is cached on the instance.
        /// </summary>
        protected User User
        {
            get
            {
                return Global.GetCurrentUser();
            }
        }

        public Utility.Common.LoginSync SyncObject { get; set; }

        #endregion

        #region INotifyMarketingStatus 成员

        public event EventHandler<MarketingStatusChangedEventArgs> MarketingStatusChanged;

        /// <summary>
        /// Subclasses report progress through this; with no subscribers the status change is
        /// dropped.
        /// </summary>
        protected virtual void OnMarketingStatusChanged(MarketingStatusChangedEventArgs args)
        {
            if (MarketingStatusChanged != null)
            {
                MarketingStatusChanged(this, args);
            }
        }

        #endregion

        #region IMarketing 成员


        public WebSite WebSiteInfo { get; set; }

        /// <summary>
        /// Overrides are expected to call this first. It does not stop on a failed login, so
        /// callers must watch the event or check SyncObject themselves.
        /// </summary>
        public virtual void Start()
        {
            
            if (WCarInfo == null)
            {
                throw new Exception("获取目标网站车源比对信息失败");
            }

            if (SyncObject != null)
            {
                // Blocks only while no login result exists yet, so every instance sharing the sync
                // object waits for the same login.
                if (SyncObject.LoginResult == null)
                {
                    SyncObject.WaitOne();
                }


                // Checked again after waiting; if there is still no result, nothing is reported.
                if (SyncObject.LoginResult != null)
                {
                    if (!SyncObject.LoginResult.Result)
                    {
                        // WebSiteInfo must be set here, because its Id is read to build the event
                        // arguments.
                        OnMarketingStatusChanged(
                            new MarketingStatusChangedEventArgs()
                            {
                                 Status = MarketingStatus.Logined_Fail,
                                 ErrorType = SyncObject.LoginResult.ErrorType,
                                 WebSiteId = WebSiteInfo.Id
                            });
                    }
                }
            }
        }

        public BasicCarInfo WCarInfo { get; set; }


        #region IMarketing 成员

        public virtual void GoBackStage()
        {
            throw new Exception("该方式不支持进后台功能");            
        }

        #endregion

        #region IMarketing 成员

        public virtual void Continue(CheckCodeInfo info)
        {
            throw new NotSupportedException();
        }

        #endregion


        #region IMarketing 成员

        public virtual TBoolResult<CheckCodeInfo> GetCheckCodeImage()
        {
            throw new NotSupportedException();
        }

        #endregion
        #endregion
    }
}
