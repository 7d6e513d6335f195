/*
 * WebClient whose HTTP requests use a shared cookie container, by default the one saved at login.
 */
using System;
using System.Net;

namespace Utility
{
    /// <summary>
    /// 带Cookie的WebClient，GetInstance() 带上登录时保存的Cookie
    /// </summary>
    public class WebClientEx : WebClient
    {
        public CookieContainer Cookies = new CookieContainer();

        public static WebClientEx GetInstance()
        {
            // Each call builds a new client, but all of them share the one login container object,
            // so cookies set by one response are sent by the others.
            return new WebClientEx { Cookies = Global.LoginCookies ?? new CookieContainer() };
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest objWebRequest = base.GetWebRequest(address);

            if (objWebRequest is HttpWebRequest)
            {
                var httpWebRequest = objWebRequest as HttpWebRequest;
                // With Expect100Continue off, a POST sends its body at once instead of waiting for
                // a 100 Continue reply.
                httpWebRequest.ServicePoint.Expect100Continue = false;
                httpWebRequest.CookieContainer = Cookies;
            }

            return objWebRequest;
        }
    }
}
