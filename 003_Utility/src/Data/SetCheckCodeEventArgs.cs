using System;

namespace Utility.Data
{
    /// <summary>
    /// 设置检测码参数
    /// </summary>
    public class SetCheckCodeEventArgs:EventArgs
    {
        /// <summary>
        /// 检测码
        /// </summary>
        public string CheckCode { get; set; }
    }
}
