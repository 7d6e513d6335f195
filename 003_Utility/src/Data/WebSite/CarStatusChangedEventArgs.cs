/*
 * Event data for a change in a vehicle's status. It carries the check code data, the event type,
 * the current operation, the website id, and an optional error type that, when set, takes over the
 * text that Message returns.
 */
using System;
using Utility.Data.Enum;

namespace Utility.Data.WebSite
{
    /// <summary>
    /// 车辆状态改变时阐述代码
    /// </summary>
    public class CarStatusChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Backs only the setter of Message; the getter ignores it whenever ErrorType has a value.
        /// </summary>
        private string errorMsg;
        /// <summary>
        /// 检测码数据
        /// </summary>
        public CheckCodeInfo CheckCodeInfo { get; set; }
        /// <summary>
        /// 事件类型
        /// </summary>
        public CarStatusChangeEventType EventType { get; set; }

        /// <summary>
        /// 消息
        /// </summary>
        public string Message
        {
            get
            {
                // If ErrorType has a value, the description from Global.GetErrorDesc always wins,
                // even when Message was set; setting ErrorType back to null makes the stored text
                // visible again.
                if (ErrorType != null)
                {
                    return Global.GetErrorDesc(ErrorType.Value);
                }
                else
                {
                    return errorMsg;
                }
            }
            set
            {
                errorMsg = value;
            }
        }

        /// <summary>
        /// 当前操作类型
        /// </summary>
        public string CurrentOptType { get; set; }

        /// <summary>
        /// 网站ID
        /// </summary>
        public string WebSiteID { get; set; }
        /// <summary>
        /// 错误类型
        /// </summary>
        public ErrorType? ErrorType { get; set; }
    }
}
