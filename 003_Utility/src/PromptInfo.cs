/*
 * Describes prompts shown beside page elements during marketing, and the event arguments that
 * carry a queue of them plus the step to run once the queue is done.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Utility
{
    /// <summary>
    /// 一条营销提示：在网页元素 Element 旁提示用户填写
    /// </summary>
    public class PromptInfo
    {
        /// <summary>
        /// 点击继续时校验，返回false则不关闭提示
        /// </summary>
        public delegate bool ValidateAction();

        public Utility.Data.WebSite.WebSite Website { get; set; }

        public string Caption { get; set; }

        public string Text { get; set; }

        public HtmlElement Element { get; set; }

        public string CarInfo { get; set; }

        /// <summary>
        /// When null there is nothing to check before the prompt closes.
        /// </summary>
        public ValidateAction ValAction { get; set; }
    }

    public class PromptEventargs : EventArgs
    {
        public PromptEventargs(Queue<PromptInfo> promptQueue, Action action)
        {
            // The queue reference is stored, so whoever handles the event drains the same queue
            // the caller filled.
            PromptQueue = promptQueue;
            Action = action;
        }

        /// <summary>
        /// 待显示的提示
        /// </summary>
        public Queue<PromptInfo> PromptQueue { get; private set; }

        /// <summary>
        /// 提示完成后继续执行的步骤
        /// </summary>
        public Action Action { get; private set; }
    }
}
