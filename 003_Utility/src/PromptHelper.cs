/*
 * Collects PromptInfo items in a queue and, when ProcessPrompt is called, hands that queue
 * together with the DoAction callback to subscribers of Prompt. The helper itself never removes
 * items from the queue. ClosePrompt and StatusChanged only raise their events.
 */
using System;
using System.Collections.Generic;

namespace Utility
{
    /// <summary>
    /// 提示帮助类 
    /// 实现特殊显示的事件通知
    /// 队列
    /// </summary>
    public class PromptHelper
    {
        /// <summary>
        /// 处理提示信息
        /// </summary>
        public event EventHandler<PromptEventargs> Prompt;

        /// <summary>
        /// 请求关闭提示信息
        /// </summary>
        public event EventHandler<EventArgs> RequestClosePrompt;

        private Queue<PromptInfo> promptQueue = new Queue<PromptInfo>();

        /// <summary>
        /// 处理提示
        /// </summary>
        public void ProcessPrompt()
        {
            if (Prompt != null)
            {
                // With no subscriber nothing happens and the queued items stay. DoAction is read
                // at this moment, so it must be assigned before the call.
                Prompt(this, new PromptEventargs(promptQueue, DoAction));
            }
        }

        /// <summary>
        /// 请求关闭提示
        /// </summary>
        public void ClosePrompt()
        {
            if (RequestClosePrompt != null)
            {
                RequestClosePrompt(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 进行的操作
        /// </summary>
        public Action DoAction;

        /// <summary>
        /// 入队操作
        /// </summary>
        /// <param name="info"></param>
        public void EnqueuePrompt(PromptInfo info)
        {
            promptQueue.Enqueue(info);
        }

        /// <summary>
        /// 状态通知
        /// </summary>
        public event EventHandler<ExEventArgs> EvtStatusChange;

        public void StatusChanged(object sender, ExEventArgs arg)
        {
            // Forwards the caller's sender rather than this helper.
            if (EvtStatusChange != null) EvtStatusChange(sender, arg);
        }
    }
}
