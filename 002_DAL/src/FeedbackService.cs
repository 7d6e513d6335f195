/*
 * Submits a feedback entry by GET with its fields in the URL, and fetches feedback messages by
 * posting a flag. Both return the parsed reply, or null after logging any exception.
 */
using System;
using System.Text;
using Utility;
using System.Web;
using System.Collections.Specialized;
using Utility.Data.Feedback;

namespace DAL
{
    public class FeedbackService
    {
        public static Result Submit(Utility.Data.Feedback.Feedback feedback)
        {
            try
            {
                var encoding = Encoding.UTF8;


                // The feedbackUrl setting is a format string with six slots, {0} to {5}, filled in
                // the order title, content, email, name, phone, flag.
                var url = ConfigOpts.GetKeyOfValue("feedbackUrl");
                // Title, content, email, name and phone are URL-encoded as UTF-8, so a '+' or '&'
                // in them reaches the site; the flag is put into the URL as it is.
                url = string.Format(url, HttpUtility.UrlEncode(feedback.WindowTitle, encoding),
                    HttpUtility.UrlEncode(feedback.Content, encoding), HttpUtility.UrlEncode(feedback.EMail, encoding), HttpUtility.UrlEncode(feedback.Name,encoding), HttpUtility.UrlEncode(feedback.PhoneNo, encoding), feedback.Flag);

                using (var wc = WebClientEx.GetInstance())
                {
                    var json = wc.DownloadString(url);
                    // The reply is read as a string by the client and is not explicitly decoded as
                    // GBK, unlike the other calls.
                    return Global.FromJsonTo<Result>(json);
                }
            }
            catch (Exception ex)
            {
                Log.Error(typeof(FeedbackService), ex);
                return null;
            }
        }

        public static FeedbackMessage GetFeedbackMessage(string flag)
        {
            try
            {
                string url = ConfigOpts.GetKeyOfValue("getBugMsgByDealer");
                NameValueCollection param = new NameValueCollection();
                param.Add("key1", flag);

                using (var wc = WebClientEx.GetInstance())
                {
                    byte[] bytes = wc.UploadValues(url, "post", param);
                    // Unlike Submit, this reply is decoded from GBK bytes before parsing.
                    string html = Encoding.GetEncoding("gbk").GetString(bytes);
                    return Global.FromJsonTo<FeedbackMessage>(html);
                }
            }
            catch (Exception ex)
            {
                Log.Error(typeof(FeedbackService), ex);
                return null;
            }
        }
    }
}
