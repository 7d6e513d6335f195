/*
 * Shows the user's feedback messages with their replies. When the form is first shown, a
 * thread-pool worker fetches them from FeedbackService and adds one UC_FeedbackMessageItem per
 * message to pnlItems, stacked vertically. The worker hands each change to the form's controls to
 * the synchronization context captured in the constructor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DAL;
using System.Threading;
using UI.CustomControls;
using Utility.Data.Feedback;

namespace UI.Forms
{
    public partial class FormMyFeedback : UI.BaseForms.BaseSubForm
    {
        private SynchronizationContext syncContext = null;
        
        public FormMyFeedback()
        {
            InitializeComponent();
            // Captured on the thread that builds the form, so work sent to it runs on that thread.
            this.syncContext = SynchronizationContext.Current;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            ThreadPool.QueueUserWorkItem((d) =>
                {
                    FeedbackMessage msgs = FeedbackService.GetFeedbackMessage("1");
                    // A null reply, missing data or a Status of "1" leaves the list empty.
                    if (msgs == null || msgs.Data == null || string.Equals(msgs.Status, "1"))
                        return;
                    int top = 0;
                    for (int i = 0; i < msgs.Data.Count; i++)
                    {
                        var item = new UC_FeedbackMessageItem();
                        item.YourName = msgs.Data[i].Name;
                        item.Content = msgs.Data[i].Content;
                        item.Reply = msgs.Data[i].Reply;
                        item.ReplyTitle = string.Format("{0}  {1}", msgs.Data[i].ReplyPassport, msgs.Data[i].ReplyDateTime);
                        item.Width = this.pnl_Container.Width;
                        item.Location = new System.Drawing.Point(0, top);
                        // Send waits until the update has run, so top has already grown when the
                        // next item's Location is set. pnlItems is docked to the top and grows by
                        // each item's height.
                        syncContext.Send((o) =>
                        {
                            pnlItems.Controls.Add(item);
                            pnlItems.Height += item.Height;
                            top += item.Height;
                        }, null);
                    }
                });


        }
    }
}
