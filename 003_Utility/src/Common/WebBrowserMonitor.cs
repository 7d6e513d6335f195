/*
 * Watches a WebBrowser's HTML document for markup changes and raises HtmlTextChanged each time
 * MSHTML reports one. MonitorTextChangedAlways gets the document's IMarkupContainer2 and registers
 * this object as its change sink, keeping the returned cookie. MSHTML then calls Notify, which
 * raises the event. StopMonitorTextChanged uses the same cookie to unregister.
 */
using System;
using System.Windows.Forms;
using mshtml;
using System.Runtime.InteropServices;

namespace Utility.Common
{
    public class WebBrowserMonitor : IHTMLChangeSink
    {
        private IMarkupContainer2 markupContainer;
        private Guid IMarkupContainer2GUID = typeof(IMarkupContainer2).GUID;
        private uint cookie = 0;
        private WebBrowser webBrowser = null;

        public event EventHandler HtmlTextChanged;
        public WebBrowserMonitor(WebBrowser browser)
        {
            webBrowser = browser;
        }

        /// <summary>
        /// Queries the raw COM document for IMarkupContainer2 and wraps the result in a runtime
        /// callable wrapper; both raw pointers are then released because the wrapper holds its own
        /// reference.
        /// </summary>
        private IMarkupContainer2 GetMarkupContainer()
        {
            object domDocument = webBrowser.Document.DomDocument;
            IntPtr pUnk = Marshal.GetIUnknownForObject(domDocument);
            IntPtr pMarkupContainer = IntPtr.Zero;

            Marshal.QueryInterface(pUnk, ref IMarkupContainer2GUID, out pMarkupContainer);
            object markupContainerObject = Marshal.GetUniqueObjectForIUnknown(pMarkupContainer);

            Marshal.Release(pUnk);
            Marshal.Release(pMarkupContainer);

            return (IMarkupContainer2)markupContainerObject;
        }

        private IMarkupContainer2 GetMarkupContainer2()
        {
            return (IMarkupContainer2)webBrowser.Document.DomDocument;
        }


        /// <summary>
        /// Needs a loaded document, since webBrowser.Document is dereferenced.
        /// </summary>
        public void MonitorTextChangedAlways()
        {
            markupContainer = GetMarkupContainer();
            markupContainer.RegisterForDirtyRange(this, out cookie);
        }

        public void StopMonitorTextChanged()
        {
            if (markupContainer!=null)
            {
                markupContainer.UnRegisterForDirtyRange(cookie);
            }
        }

        public void Notify()
        {
            OnHtmlTextChanged(EventArgs.Empty);
        }

        protected virtual void OnHtmlTextChanged(EventArgs e)
        {
            if (HtmlTextChanged!=null)
            {
                HtmlTextChanged(this, e);
            }
        }
 
    }
}
