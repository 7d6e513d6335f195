/*
 * Builds a borderless form's chrome in code: a 37-pixel title panel docked on top and
 * pnl_Container filling the rest, framed by the form's blue colour. The title panel's Layout event
 * runs LayoutTitle, which places the close button, the minimize button and the feedback link bar
 * from the right edge; each Show* property changes visibility and runs that layout again. Pressing
 * the left button on the panel, the icon or the title text and dragging moves the form. The form's
 * Icon and Text are copied into the title on load and on every text change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using UI.CustomControls;
using UI.Forms;

namespace UI.BaseForms
{
    /// <summary>
    /// 子窗体基类：无边框，自带标题栏（图标、标题、意见反馈/我的反馈链接、最小化和关闭按钮，按住标题栏可拖动窗体），
    /// 标题栏下方是放置内容的 pnl_Container。
    /// </summary>
    public class BaseSubForm : Form
    {
        /// <summary>
        /// Protected so derived forms put their content here, below the title.
        /// </summary>
        protected Panel pnl_Container;
        private Panel pnlTitle;
        private PictureBox picIcon;
        private Label lblTitle;
        private TitleBarControl titleBar;
        private Label lblMinimize;
        private Label lblClose;
        private bool showMinimizeBox = true;
        private bool showTitleIcon = true;
        private bool showMyFeedback = true;
        /// <summary>
        /// Point where the left button went down, in the pressed control's own coordinates.
        /// </summary>
        private Point dragPoint;

        /// <summary>
        /// 标题栏“意见反馈”链接单击，由调用方处理
        /// </summary>
        public event EventHandler<LinkLabelLinkClickedEventArgs> FeedbackClick;

        public BaseSubForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.FromArgb(52, 117, 181);
            // 1 px of the form's colour shows around pnl_Container as the border.
            Padding = new Padding(1);

            pnl_Container = new Panel { Name = "pnl_Container", Dock = DockStyle.Fill, BackColor = Color.White };
            pnlTitle = new Panel { Dock = DockStyle.Top, Height = 37 };
            picIcon = new PictureBox { Location = new Point(10, 11), Size = new Size(16, 16), SizeMode = PictureBoxSizeMode.Zoom };
            lblTitle = new Label { AutoSize = true, Location = new Point(32, 12), ForeColor = Color.White, Font = new Font("微软雅黑", 9F, FontStyle.Bold) };
            titleBar = new TitleBarControl();
            lblMinimize = TitleButton("—");
            lblClose = TitleButton("×");
            // Feedback clicks are raised again with this form as sender; with no subscriber
            // nothing happens.
            titleBar.FeedbackClick += (s, e) => { if (FeedbackClick != null) FeedbackClick(this, e); };
            // The my-feedback link opens its dialog modally over this form and disposes it once
            // closed.
            titleBar.MyFeedbackClick += (s, e) => { using (var frm = new FormMyFeedback()) frm.ShowDialog(this); };
            lblMinimize.Click += (s, e) => WindowState = FormWindowState.Minimized;
            lblClose.Click += (s, e) => Close();
            // The buttons and link bar are left out, so pressing them never starts a drag.
            foreach (Control c in new Control[] { pnlTitle, picIcon, lblTitle })
            {
                c.MouseDown += Title_MouseDown;
                c.MouseMove += Title_MouseMove;
            }
            pnlTitle.Controls.AddRange(new Control[] { picIcon, lblTitle, titleBar, lblMinimize, lblClose });
            // Runs whenever the panel lays out, including on resize, so the buttons stay at the
            // right edge.
            pnlTitle.Layout += (s, e) => LayoutTitle();
            // pnl_Container first: docking runs from the last control, so the title takes the top.
            Controls.Add(pnl_Container);
            Controls.Add(pnlTitle);
        }

        public bool ShowMinimizeBox
        {
            get { return showMinimizeBox; }
            // Hiding alone would leave a gap; the new layout moves the link bar right when the
            // button is hidden.
            set { showMinimizeBox = value; lblMinimize.Visible = value; LayoutTitle(); }
        }

        public bool ShowTitleIcon
        {
            get { return showTitleIcon; }
            set { showTitleIcon = value; picIcon.Visible = value; LayoutTitle(); }
        }

        public bool ShowMyFeedback
        {
            get { return showMyFeedback; }
            set { showMyFeedback = value; titleBar.ShowMyFeedback = value; LayoutTitle(); }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Icon is read here rather than in the constructor, so an icon set by a derived form's
            // constructor is shown; with no icon the picture box stays empty.
            if (Icon != null) picIcon.Image = Icon.ToBitmap();
            base.OnLoad(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Keeps the drawn title in step with Text, since a borderless form has no system
            // caption.
            lblTitle.Text = Text;
        }

        private Label TitleButton(string text)
        {
            return new Label
            {
                Text = text,
                Size = new Size(30, 37),
                TextAlign = ContentAlignment.MiddleCenter,
                ForeColor = Color.White,
                Font = new Font("微软雅黑", 11F),
                Cursor = Cursors.Hand
            };
        }

        /// <summary>
        /// 从右向左排列：关闭、最小化、反馈链接
        /// </summary>
        private void LayoutTitle()
        {
            // Example: a 400-wide panel puts close at 370, minimize at 340 and a 120-wide link bar
            // at 215; without minimize the bar sits at 245.
            int x = pnlTitle.Width - lblClose.Width;
            lblClose.Location = new Point(x, 0);
            if (showMinimizeBox)
            {
                x -= lblMinimize.Width;
                lblMinimize.Location = new Point(x, 0);
            }
            // The my-feedback width drops out when that link is hidden, so the bar stays 5 pixels
            // left of the buttons.
            titleBar.Width = (showMyFeedback ? titleBar.MyFeedbackWidth : 0) + titleBar.FeedbackWidth;
            titleBar.Location = new Point(x - titleBar.Width - 5, (pnlTitle.Height - titleBar.Height) / 2);
            // Without the icon the title moves left to where the icon was.
            lblTitle.Left = showTitleIcon ? picIcon.Right + 6 : picIcon.Left;
        }

        private void Title_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button sets the anchor, and MouseMove checks the same button, so a
            // right-button drag does nothing.
            if (e.Button == MouseButtons.Left)
                dragPoint = e.Location;
        }

        /// <summary>
        /// Example: pressed at (50,10) and moved to (53,12), the form moves 3 right and 2 down; the
        /// control moves with it, so the next event sees (50,10) again.
        /// </summary>
        private void Title_MouseMove(object sender, MouseEventArgs e)
        {
            // The form moves with the cursor, so the press point stays under it.
            if (e.Button == MouseButtons.Left)
                Location = new Point(Left + e.X - dragPoint.X, Top + e.Y - dragPoint.Y);
        }
    }
}
