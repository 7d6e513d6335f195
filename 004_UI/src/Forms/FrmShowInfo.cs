/*
 * Small borderless, top-most message popup with a one-pixel blue border. Setting Msg updates the
 * label and, for success messages, starts a fade-out. Setting IsShow to true shows the form at
 * full opacity and activates it, while false hides it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Threading;

namespace UI.Forms
{
    public partial class FrmShowInfo : Form
    {
        public FrmShowInfo()
        {
            InitializeComponent();
        }

        private bool _isShow;
        public string Msg
        {
            get
            {
                return lbl_msg.Text;
            }
            set
            {
                lbl_msg.Text = value;
                // Only messages containing this text fade away by themselves; others stay until
                // IsShow is set to false.
                if (!string.IsNullOrEmpty(value) && value.Contains("营销成功"))
                {
                    var syncContext = SynchronizationContext.Current;
                    ThreadPool.QueueUserWorkItem(p =>
                    {
                        // Keeps the message fully visible for two seconds before fading starts.
                        Thread.Sleep(2000);
                        var isBreak = false;
                        while (true)
                        {
                            // Opacity and visibility are read and changed on the captured context.
                            // Send waits for the callback, so isBreak is set before it is tested.
                            syncContext.Send((d) =>
                            {
                                // If the form was hidden in the meantime, the fade stops without
                                // changing opacity.
                                if (!Visible)
                                {
                                    isBreak = true;
                                    return;
                                }
                                Opacity -= 0.1;
                                // Opacity falls by 0.1 every 50 ms. Once it is 0.3 or less, the
                                // form hides and the loop ends.
                                if (Opacity > 0.3) return;
                                Hide();
                                isBreak = true;
                            }, null);
                            if (isBreak) break;
                            Thread.Sleep(50);
                        }
                    });
                }
            }
        }

        public bool IsShow
        {
            private get
            {
                return _isShow;
            }
            set
            {
                try
                {
                    // A disposed form is left untouched.
                    if (this.IsDisposed) return;
                    _isShow = value;
                    if (!_isShow)
                    {
                        Hide();
                    }
                    else
                    {
                        // Resets opacity left low by an earlier fade, so a reused popup reappears
                        // fully visible.
                        if (Opacity != 1)
                            Opacity = 1;
                        this.Show();
                        Activate();
                    }
                }
                catch
                { }

            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;

            // Width - 1 and Height - 1 are used because DrawRectangle draws one pixel past its
            // size; this keeps the right and bottom edges inside the form.
            using (var pen = new Pen(Color.FromArgb(24, 169, 236)))
                g.DrawRectangle(pen, new Rectangle(0, 0, Width - 1, Height - 1));

            base.OnPaint(e);
        }
    }
}
