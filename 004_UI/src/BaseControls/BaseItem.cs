/*
 * A UserControl base that, once loaded, hooks focus and mouse handlers onto itself and its direct
 * child controls, so a left click anywhere on it takes focus. Entering turns the background blue
 * and leaving turns it white, and each repaint draws a dotted silver line along the bottom.
 * Subclasses change behavior by overriding the virtual handlers or InitializeEvent.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace UI.BaseControls
{
    /// <summary>
    /// 最基本用户控件
    /// </summary>
    public class BaseItem : UserControl
    {
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // Handlers are attached at load, so only children already in Controls at that point
            // forward their clicks.
            InitializeEvent();
        }
        /// <summary>
        /// 事件初始化
        /// </summary>
        protected virtual void InitializeEvent()
        {
            Enter += OnEnter;
            Leave += OnLeave;
            MouseDown += OnMouseDown;
            MouseDoubleClick += OnMouseDoubleClick;
            // Only direct children are hooked; clicks on nested grandchildren are not forwarded.
            foreach (Control c in this.Controls)
            {
                c.MouseDown += OnMouseDown;
                c.MouseDoubleClick += OnMouseDoubleClick;
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // The event's Graphics belongs to the paint cycle: base.OnPaint and the Paint handlers
            // still draw with it, so it is not disposed here.
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;
            using (Pen pen = new Pen(Color.Silver))
            {
                // The pattern is 1 pixel drawn and 2 skipped. The line runs from x=3 to the right
                // edge on the last pixel row, so at a height of 30 it sits at y=29.
                pen.DashPattern = new float[] { 1, 2 };
                g.DrawLine(pen, 3, Height - 1, Width, Height - 1);
            }
            base.OnPaint(e);
        }
        protected virtual void OnLeave(object sender, System.EventArgs e)
        {
            BackColor = Color.White;
        }

        protected virtual void OnEnter(object sender, System.EventArgs e)
        {
            BackColor = Color.FromArgb(52, 117, 181);
        }
        /// <summary>
        /// 鼠标按下触发事件
        /// </summary>
        protected virtual void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Taking focus raises Enter, which switches on the blue highlight.
                Focus();
            }
        }
        /// <summary>
        /// 鼠标双击触发事件
        /// </summary>
        protected virtual void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                return;
            }
        }
    }
}
