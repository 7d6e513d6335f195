using System;

namespace Utility
{
    /// <summary>
    /// 程序处理进度参数
    /// </summary>
    public class ProcessChangeEventArgs : EventArgs
    {
        /// <summary>
        /// 当前处理数目
        /// </summary>
        public int CurrentProcess { get; set; }
        /// <summary>
        /// 总共处理数目
        /// </summary>
        public int TotalProcess { get; set; }
        /// <summary>
        /// 处理是否成功
        /// </summary>
        public bool? Success { get; set; }
        /// <summary>
        /// 消息
        /// </summary>
        public string Msg { get; set; }
    }
}
