/*
 * WebClient that turns off Expect: 100-continue for HTTP requests, so a request body is sent
 * without first waiting for the server's 100 response.
 */
using System;
using System.Net;

namespace AutoUpdate
{
    [Serializable]
    public class WebClientEx : WebClient
    {
        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest objWebRequest = base.GetWebRequest(address);

            if (objWebRequest is HttpWebRequest)
            {
                var httpWebRequest = objWebRequest as HttpWebRequest;
                httpWebRequest.ServicePoint.Expect100Continue = false;
            }

            return objWebRequest;
        }
    }
}
