using System;
using System.Windows.Forms;

namespace Utility
{
    /// <summary>
    /// Contract for a marketing step that drives a Windows Forms WebBrowser. It reports progress
    /// through Prompt and StatusChangedEvent.
    /// </summary>
    public interface IWebMarketing
    {
        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>The title.</value>
        string Title { get; }

        /// <summary>
        /// Gets or sets the web browser.
        /// </summary>
        /// <value>The web browser.</value>
        WebBrowser WebBrowser { get; set; }

        /// <summary>
        /// Gets or sets the browser operate status.
        /// </summary>
        /// <value>The status.</value>
        OperateStatus OperateStatus { get; set; }

        /// <summary>
        /// Occurs when [prompt].
        /// </summary>
        event EventHandler<PromptEventargs> Prompt;

        /// <summary>
        /// Raised to close a prompt opened through Prompt.
        /// </summary>
        event EventHandler<EventArgs> ClosePromptEvent;

        /// <summary>
        /// Occurs when [status changed event].
        /// </summary>
        event EventHandler<ExEventArgs> StatusChangedEvent;

        #region Implementations

        /// <summary>
        /// Navigates this instance.
        /// </summary>
        void Navigate();

        #endregion Implementations

        #region Implementations

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        void Dispose();

        #endregion Implementations
    }
}
