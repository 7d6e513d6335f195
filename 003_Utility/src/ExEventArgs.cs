/*
 * Event data that carries a show flag and a message text to event handlers.
 */
using System;

namespace Utility
{
    public class ExEventArgs : EventArgs
    {
        bool isShow;
        public bool IsShow
        {
            get { return isShow; }
            set { isShow = value; }
        }
        string msg;
        public string Msg
        {
            get { return msg; }
            set { msg = value; }
        }
    }
}
