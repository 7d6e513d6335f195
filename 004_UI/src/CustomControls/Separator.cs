/*
 * Control that paints a one-pixel vertical line in ForeColor down its middle, one pixel short of
 * the top and bottom.
 */
using System.Drawing;
using System.Windows.Forms;

namespace UI.CustomControls
{
    /// <summary>
    /// 链接之间的竖线分隔符，用 ForeColor 画在控件中间
    /// </summary>
    public class Separator : Control
    {
        public Separator()
        {
            // ResizeRedraw repaints on every resize so the line stays centred; a transparent back
            // colour is allowed.
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(ForeColor))
            {
                // Example: width 5 and height 20 draws at x 2 from y 1 to 18.
                e.Graphics.DrawLine(pen, Width / 2, 1, Width / 2, Height - 2);
            }
        }
    }
}
