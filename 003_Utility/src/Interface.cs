/*
 * Declares the contract for one marketing job that sends a car listing to a website, plus a COM
 * import of the standard service-provider interface. A job carries account, car, site and
 * car-detail data and a shared login sync object. Start runs the job, GoBackStage returns it to
 * its first stage after a failed send, and MarketingStatusChanged reports progress. When a site
 * demands a verification code, GetCheckCodeImage fetches the image and Continue resumes the job
 * with the answer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Utility
{
    #region IMarketing interface

    public interface IMarketing
    {
        #region 属性定义

        string Id { get; }

        bool IsWaterMark { get; set; }

        /// <summary>
        /// 新增Account不修改以确保json序列化
        /// </summary>
        Account Account { get; set; }

        /// <summary>
        /// 新增Account不修改以确保json序列化
        /// </summary>
        Car Car { get; set; }

        Utility.Data.WebSite.WebSite WebSiteInfo { get; set; }

        Utility.Data.WebSite.BasicCarInfo WCarInfo { get; set; }

        CarInfo CarInfo { get; set; }

        Utility.Common.LoginSync SyncObject { get; set; }

        #endregion 属性定义

        #region 方法定义

        /// <summary>
        /// 营销开始
        /// </summary>
        void Start();

        /// <summary>
        /// 车源发送出错后返回到初始阶段, 全局暴露
        /// </summary>
        /// <remarks>该方法应该与IWebMarketing接口中的GoBackStage方法一致. 但为了简化,接口直接公开, 而不仅仅的公开读接口达到类似readonly关键字的效果.</remarks>
        void GoBackStage();

        /// <summary>
        /// 是否可已营销
        /// </summary>
        /// <param name="wCarInfoEx"></param>
        /// <returns></returns>
        bool AllowMarketing(Utility.Data.WebSite.BasicCarInfo wCarInfoEx);

        /// <summary>
        /// 通过车辆id获取行驶距离
        /// </summary>
        /// <param name="carId"></param>
        /// <returns></returns>
        Utility.Data.WebSite.BasicCarInfo GetCarInfo(string carId);

        event EventHandler<Utility.Data.WebSite.MarketingStatusChangedEventArgs> MarketingStatusChanged; 

        #endregion 方法定义

        #region 添加的验证码模块函数定义

        void Continue(Utility.Data.WebSite.CheckCodeInfo info);

        TBoolResult<Utility.Data.WebSite.CheckCodeInfo> GetCheckCodeImage();

        #endregion 添加的验证码模块函数定义
    }

    #endregion IMarketing interface

    /// <summary>
    /// Inside namespace Utility this declaration hides System.IServiceProvider, so unqualified uses
    /// there bind to this COM interface, whose Guid is that of the OLE IServiceProvider.
    /// </summary>
    [ComImport]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("6D5140C1-7436-11CE-8034-00AA006009FA")]
    public interface IServiceProvider
    {
        /// <summary>
        /// PreserveSig returns the HRESULT as an int instead of throwing, so callers must check the
        /// returned code.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.I4)]
        int QueryService(ref Guid guidService, ref Guid riid, [MarshalAs(UnmanagedType.Interface)] out object ppvObject);
    }
}
