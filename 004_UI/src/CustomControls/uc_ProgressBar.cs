/*
 * Owner-drawn horizontal progress bar that fills a ForeColor strip from the left over a BackColor
 * background. Value is scaled against Maximum into a pixel width when it is set, and OnPaint only
 * draws that stored width. PerformStep and PerformBack move a step counter and turn its ratio to
 * Step into a Value, so Step has to be set before stepping. Reset clears both the counter and the
 * fill.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace UI.CustomControls
{
    public class uc_ProgressBar : Control
    {
        private int currentStep = 0;
        private int maximumVar = 100;
        private float progressWidth = 0F;
        private float valueVar = 0F;

        public uc_ProgressBar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.Selectable, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);

			// Khởi tạo giá trị mặc định
            this.BackColor = Color.FromArgb(184, 204, 233);
            this.ForeColor = Color.FromArgb(18, 92, 165);
        }
        #region "Private and Public Properties"
        public int Maximum
        {
            get { return maximumVar; }
            set { maximumVar = value; }
        }
        private int stepCount;
        public int Step
        {
            get { return stepCount; }
            set{ stepCount = value; }
        }
        public int CurrentStep
        {
            get { return currentStep; }
        }
        public float Value
        {
            get { return valueVar; }
            set
            {
                valueVar = value;
                // progressWidth is the filled width in pixels.
                // Zero is handled apart so that Maximum / 0 is never divided into Width.
                if (value == 0)
                    progressWidth = 0;
                else
                    progressWidth = Width / ((float)Maximum / value);

                Refresh(); // redraw
            }
        }
        [Browsable(false)]
        public override string Text
        {
            get { return string.Empty; }
        }
        #endregion
        #region "Protected Methods"
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // draw background
            using (var brush = new SolidBrush(BackColor))
                g.FillRectangle(brush, ClientRectangle);
            using (var pen = new Pen(BackColor))
            {
                g.DrawRectangle(pen, ClientRectangle);
            }

            // draw foreground
            using (var brush = new SolidBrush(ForeColor))
                g.FillRectangle(brush, new RectangleF(0, 0, this.progressWidth, this.Height));
        }

        #endregion

        #region "Public Methods"
        public void Reset()
        {
            this.currentStep = 0;
            this.Value = 0;
        }

        public void PerformStep()
        {
            // The counter is increased before use and keeps rising past Step, but only a value
            // capped at Step enters the ratio; with Step 4 and Maximum 100, the first call gives 1
            // / 4 * 100 = 25.
            Value = (Convert.ToSingle((this.currentStep += 1) > this.Step ? this.Step : currentStep) / Convert.ToSingle(this.Step)) * this.Maximum;
        }

        public void PerformBack()
        {
            // Mirrors PerformStep: the counter itself may drop below zero, while the ratio uses
            // zero in that case, so Value stops at 0.
            Value = (Convert.ToSingle((this.currentStep -= 1) < 0 ? 0 : this.currentStep) / Convert.ToSingle(this.Step)) * this.Maximum;
        }

        public void PerformEnd()
        {
            // Fills the bar completely without changing currentStep.
            this.Value = this.Maximum;
        }

        #endregion
    }
}
