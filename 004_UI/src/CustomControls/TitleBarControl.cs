/*
 * Lays out a "my feedback" link, a separator and a "feedback" link from left to right, and
 * re-raises each link's click as this control's own event. Both visibility properties drive the
 * one shared separator.
 */
using System;
using System.Windows.Forms;

namespace UI.CustomControls
{
    public partial class TitleBarControl : UserControl
    {
        public event EventHandler<LinkLabelLinkClickedEventArgs> FeedbackClick;
        public event EventHandler<LinkLabelLinkClickedEventArgs> MyFeedbackClick;
        public TitleBarControl()
        {
            InitializeComponent();
        }

        #region 属性

        /// <summary>
        /// Hiding either label also hides the shared separator; showing one restores it even if the
        /// other stays hidden. Visible reads false while any parent is hidden.
        /// </summary>
        public bool ShowFeedback
        {
            get
            {
                return this.lblFeedback.Visible;
            }
            set
            {
                this.lblFeedback.Visible = value;
                this.separator1.Visible = value;
            }
        }

        public bool ShowMyFeedback
        {
            get
            {
                return this.lblMyFeedback.Visible;
            }
            set
            {
                this.lblMyFeedback.Visible = value;
                this.separator1.Visible = value;
            }
        }

        /// <summary>
        /// Counts the separator's width even when it is hidden, e.g. 53 + 5 = 58 at design size.
        /// </summary>
        public int FeedbackWidth
        {
            get { return this.lblFeedback.Width + this.separator1.Width; }
        }

        public int MyFeedbackWidth
        {
            get { return this.lblMyFeedback.Width + this.separator1.Width; }
        }


        #endregion

        #region 事件

        /// <summary>
        /// Re-raised with this control, not the label, as sender.
        /// </summary>
        private void lblFeedback_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnFeedbackClick(e);
        }
        private void lblMyFeedback_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnMyFeedbackClick(e);
        }
        /// <summary>
        /// Does nothing without subscribers; subclasses may override to intercept.
        /// </summary>
        protected virtual void OnFeedbackClick(LinkLabelLinkClickedEventArgs e)
        {
            if (this.FeedbackClick != null)
            {
                this.FeedbackClick(this, e);
            }
        }

        protected virtual void OnMyFeedbackClick(LinkLabelLinkClickedEventArgs e)
        {
            if (this.MyFeedbackClick != null)
            {
                this.MyFeedbackClick(this, e);
            }
        }

        #endregion
    }
}
