/*
 * Contract for site-specific car listing work driven through a WebBrowser: log in, then call Sell,
 * Del or Flush for one car id under an account, each returning a result with data and a message. A
 * verification code is fetched with GetCheckCodeImage and its answer is passed back through
 * Continue.
 */
using System;
using System.Windows.Forms;
using Utility.Data.WebSite;

namespace Utility
{
    public interface ICarManage
    {
        string ID { get; }

        WebBrowser Browser { get; set; }

        TBoolResult<string> Login(Account account);

        TBoolResult<string> Sell(Account account, string carId, params object[] pars);

        TBoolResult<string> Del(Account account, string carId);

        TBoolResult<string> Flush(Account account, string carId);

        TBoolResult<CheckCodeInfo> GetCheckCodeImage();

        Action Start { get; set; }

        void Continue(CheckCodeInfo info);

        event EventHandler<CarStatusChangedEventArgs> StatusChanged;

        /// <summary>
        /// 跳转到车辆列表,5858等需求
        /// </summary>
        void NavigateToCarList(Account account);

        void CancelBrowserEvents();
    }
}
