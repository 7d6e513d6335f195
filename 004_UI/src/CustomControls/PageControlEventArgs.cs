/*
 * Event data carrying the requested page number, fixed at construction because the setter is
 * private.
 */
using System;

namespace UI.CustomControls
{
    /// <summary>
    /// 分页事件参数：目标页码
    /// </summary>
    public class PageControlEventArgs : EventArgs
    {
        public PageControlEventArgs(int pageNo)
        {
            PageNo = pageNo;
        }

        public int PageNo { get; private set; }
    }
}
