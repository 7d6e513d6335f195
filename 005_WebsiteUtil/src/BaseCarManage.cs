/*
 * Holds one WebBrowser control and keeps three of its events (Navigating, Navigated,
 * DocumentCompleted) wired to virtual handlers that subclasses override to drive the page.
 * Assigning Browser moves the handlers from the old control to the new one. CancelBrowserEvents
 * detaches them but keeps the reference.
 */
using System.Windows.Forms;

namespace WebsiteUtil
{
    public class BaseCarManage
    {
        private WebBrowser _browser;
        public WebBrowser Browser
        {
            get
            {
                return _browser;
            }
            set
            {
                // Detaching from the old control first means a replaced browser no longer calls
                // into this object, and reassigning the same control does not subscribe each
                // handler twice.
                if (_browser != null)
                {
                    _browser.Navigated -= value_Navigated;
                    _browser.Navigating -= _browser_Navigating;
                    _browser.DocumentCompleted -= value_DocumentCompleted;
                }
                _browser = value;
                if (_browser != null)
                {
                    _browser.Navigating += _browser_Navigating;
                    _browser.Navigated += value_Navigated;
                    _browser.DocumentCompleted += value_DocumentCompleted;
                }
            }
        }

        public virtual void _browser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
        }

        public virtual void value_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {

        }

        /// <summary>
        /// The default hides the control after each navigation. Overrides that want it visible must
        /// not call the base method.
        /// </summary>
        public virtual void value_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            Browser.Visible = false;
        }

        /// <summary>
        /// The control stays referenced, so a later Browser assignment still detaches first;
        /// removing a handler that is no longer subscribed does nothing.
        /// </summary>
        public virtual void CancelBrowserEvents()
        {
            if (_browser != null)
            {
                _browser.Navigating -= _browser_Navigating;
                _browser.Navigated -= value_Navigated;
                _browser.DocumentCompleted -= value_DocumentCompleted;
            }
        }
    }
}
