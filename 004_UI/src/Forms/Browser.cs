/*
 * Keeps one shared window around a WebBrowser and runs marketing tasks through it. PublishCarData
 * gives the task its car; a task that is also an IWebMarketing additionally gets the browser and
 * the operate status, and the window subscribes to its prompt, close-prompt and status events
 * before Start is called. Prompts are shown one at a time. Each Prompt event replaces promptArgs,
 * ShowPrompt dequeues the next PromptInfo into a FormPrompt placed over the field, and that form's
 * continue event either shows the following prompt or, once the queue is empty, runs
 * promptArgs.Action. Status messages go to an FrmShowInfo that is created on demand.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Utility;

namespace UI.Forms
{
    /// <summary>
    /// 营销浏览器：所有营销任务共用的一个窗口，网页营销任务在它的 WebBrowser 中运行。
    /// 任务的提示逐条显示在字段旁的 FormPrompt 中，状态显示在 FrmShowInfo 中。
    /// </summary>
    public class Browser : Form
    {
        private static Browser _instance;
        private WebBrowser webBrowser;
        private IWebMarketing webMarketing;
        private PromptEventargs promptArgs;
        private FormPrompt frmPrompt;
        private FrmShowInfo frmShowInfo;

        public static Browser Instance
        {
            get
            {
                // A window shown with Show is disposed when it is closed, so a closed window is
                // replaced by a new one on the next access.
                if (_instance == null || _instance.IsDisposed)
                    _instance = new Browser();
                return _instance;
            }
        }

        private Browser()
        {
            webBrowser = new WebBrowser();
            webBrowser.Dock = DockStyle.Fill;
            webBrowser.ScriptErrorsSuppressed = true;
            Controls.Add(webBrowser);
            ClientSize = new Size(1024, 700);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "营销";
        }

        /// <summary>
        /// 把车源交给任务（网页营销任务另得本窗口的浏览器和操作状态），接上它的提示和状态事件，然后开始任务
        /// </summary>
        public void PublishCarData(OperateStatus status, CarInfo info, Car car, IMarketing marketing)
        {
            marketing.CarInfo = info;
            marketing.Car = car;
            // 上一个网页任务还挂在共用的定时器和浏览器上，先解开
            if (webMarketing != null && (object)webMarketing != marketing)
                webMarketing.Dispose();
            // A task that is not an IWebMarketing sets the field to null, so the next call has
            // nothing to dispose.
            webMarketing = marketing as IWebMarketing;
            if (webMarketing != null)
            {
                webMarketing.WebBrowser = webBrowser;
                webMarketing.OperateStatus = status;
                // Removing each handler before adding it keeps the same task, when passed again,
                // from having its handlers run twice for every event.
                webMarketing.Prompt -= webMarketing_Prompt;
                webMarketing.Prompt += webMarketing_Prompt;
                webMarketing.ClosePromptEvent -= webMarketing_ClosePromptEvent;
                webMarketing.ClosePromptEvent += webMarketing_ClosePromptEvent;
                webMarketing.StatusChangedEvent -= webMarketing_StatusChangedEvent;
                webMarketing.StatusChangedEvent += webMarketing_StatusChangedEvent;
            }
            // Start comes after the wiring, so events raised while the task starts already reach
            // this window.
            marketing.Start();
        }

        private void webMarketing_Prompt(object sender, PromptEventargs e)
        {
            // Storing the new arguments drops any prompts still waiting from the previous event.
            promptArgs = e;
            ShowPrompt();
        }

        /// <summary>
        /// 在字段旁显示队列中的下一条提示
        /// </summary>
        private void ShowPrompt()
        {
            // Closing first means at most one FormPrompt is open at a time; an empty queue just
            // closes the current one.
            ClosePrompt();
            if (promptArgs.PromptQueue.Count == 0) return;
            PromptInfo info = promptArgs.PromptQueue.Dequeue();
            frmPrompt = new FormPrompt(webBrowser);
            frmPrompt.ContinueSetting += frmPrompt_ContinueSetting;
            frmPrompt.Init(info);
            // Init 给出字段在浏览器中的位置，换成屏幕坐标
            frmPrompt.Location = webBrowser.PointToScreen(frmPrompt.Location);
            frmPrompt.Show(this);
        }

        /// <summary>
        /// 继续：还有提示则显示下一条，否则执行任务的下一步
        /// </summary>
        private void frmPrompt_ContinueSetting(object sender, EventArgs e)
        {
            if (promptArgs.PromptQueue.Count > 0)
            {
                ShowPrompt();
                return;
            }
            ClosePrompt();
            // With no Action, continuing past the last prompt only closes it.
            if (promptArgs.Action != null) promptArgs.Action();
        }

        private void webMarketing_ClosePromptEvent(object sender, EventArgs e)
        {
            ClosePrompt();
        }

        private void ClosePrompt()
        {
            if (frmPrompt != null && !frmPrompt.IsDisposed)
                frmPrompt.Close();
            frmPrompt = null;
        }

        private void webMarketing_StatusChangedEvent(object sender, ExEventArgs e)
        {
            // Created on first use, and again if the user has closed it.
            if (frmShowInfo == null || frmShowInfo.IsDisposed)
                frmShowInfo = new FrmShowInfo();
            frmShowInfo.Msg = e.Msg;
            frmShowInfo.IsShow = e.IsShow;
        }
    }
}
