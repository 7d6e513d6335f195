/*
 * Carries user feedback to be sent, and the user's own feedback list with replies, which
 * FeedbackMessage holds as a Result that also carries Status and Message.
 */
using System;
using System.Collections.Generic;

namespace Utility.Data.Feedback
{
    /// <summary>
    /// 用户反馈
    /// </summary>
    public class Feedback
    {
        public string WindowTitle { get; set; }

        public string Content { get; set; }

        public string EMail { get; set; }

        public string Name { get; set; }

        public string PhoneNo { get; set; }

        public string Flag { get; set; }
    }

    /// <summary>
    /// 我的反馈及回复
    /// </summary>
    public class FeedbackMessage : Result
    {
        public List<FeedbackMessageItem> Data { get; set; }
    }

    public class FeedbackMessageItem
    {
        public string Name { get; set; }

        public string Content { get; set; }

        public string Reply { get; set; }

        public string ReplyPassport { get; set; }

        /// <summary>
        /// Kept as the text the server returns and is not parsed into a DateTime.
        /// </summary>
        public string ReplyDateTime { get; set; }
    }
}
