/*
 * Log line holding a timestamp string and a message. Its comparison only tests whether two
 * messages are equal, and never orders them.
 */
using System;

namespace Utility
{
   public class LogInfoData:IComparable<LogInfoData>
    {
        private string time;

        /// <summary>
        /// 时间
        /// </summary>
        public string Stamp
        {
            get { return time; }
            set { time = value; }
        }

        private string info;

        /// <summary>
        /// 日志信息
        /// </summary>
        public string Info
        {
            get { return info; }
            set { info = value; }
        }

        /// <summary>
        /// Returns 0 only when Info strings are equal and 1 otherwise, never a negative value;
        /// Stamp is not compared.
        /// </summary>
        public int CompareTo(LogInfoData other)
        {
            if (other == null)
            {
                return 1;
            }
            if (other.Info.Equals(Info))
            {
                return 0;
            }
            return 1;
        }
    }
}
