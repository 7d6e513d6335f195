/*
 * Panel with a fixed light-blue background that can draw a grey one-pixel line along its bottom
 * edge; setting Underline repaints at once, and OnPaint adds the line after the base painting.
 */
using System.Windows.Forms;
using System.Drawing;

namespace UI.BaseControls
{
    public class BasePanel:Panel
    {
        private bool underline = false;

        public BasePanel()
        {
            this.BackColor = Color.FromArgb(237, 245, 255);
        }
        public bool Underline
        {
            get { return underline; }
            set { underline = value; this.Refresh(); }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (underline)
            {
                Graphics g = e.Graphics;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                using (Pen pen = new Pen(Color.FromArgb(124, 124, 124)))
                {
                    // Y is Height - 1 because pixel rows run from 0 to Height - 1, so a line at
                    // Height would fall outside the panel.
                    g.DrawLine(pen, new Point(0, this.Height - 1), new Point(this.Width, this.Height - 1));
                }
            }
        }
    }
}
