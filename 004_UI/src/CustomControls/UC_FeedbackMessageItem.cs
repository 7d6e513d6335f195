/*
 * Shows one feedback entry as four stacked labels on an 800 by 130 white panel, with a dotted
 * silver line along the bottom edge as a divider between entries. Each string property reads and
 * writes its label's Text directly, with no separate copy, and long text is cut with an ellipsis
 * rather than wrapped beyond the label's height.
 */
using System.Drawing;
using System.Windows.Forms;

namespace UI.CustomControls
{
    /// <summary>
    /// 我的反馈中的一条：反馈人、反馈内容，回复人及时间、回复内容
    /// </summary>
    public class UC_FeedbackMessageItem : UserControl
    {
        private Label lblName;
        private Label lblContent;
        private Label lblReplyTitle;
        private Label lblReply;

        public UC_FeedbackMessageItem()
        {
            BackColor = Color.White;
            Size = new Size(800, 130);
            // Rows: name at 10, content 30 to 66, reply title at 68, reply 88 to 124, each 15
            // pixels in from both sides.
            lblName = NewLabel(10, 18, Color.Black, FontStyle.Bold);
            lblContent = NewLabel(30, 36, Color.Black, FontStyle.Regular);
            lblReplyTitle = NewLabel(68, 18, Color.FromArgb(52, 117, 181), FontStyle.Bold);
            lblReply = NewLabel(88, 36, Color.FromArgb(97, 97, 97), FontStyle.Regular);
        }

        public string YourName
        {
            get { return lblName.Text; }
            set { lblName.Text = value; }
        }

        public string Content
        {
            get { return lblContent.Text; }
            set { lblContent.Text = value; }
        }

        public string ReplyTitle
        {
            get { return lblReplyTitle.Text; }
            set { lblReplyTitle.Text = value; }
        }

        public string Reply
        {
            get { return lblReply.Text; }
            set { lblReply.Text = value; }
        }

        private Label NewLabel(int top, int height, Color color, FontStyle style)
        {
            // Width is read here in the constructor, so each label starts 770 wide; the right
            // anchor then grows or shrinks it with the control.
            var lbl = new Label
            {
                Location = new Point(15, top),
                Size = new Size(Width - 30, height),
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                ForeColor = color,
                AutoEllipsis = true
            };
            // Keeps the label's default font family and size and changes only the style.
            lbl.Font = new Font(lbl.Font, style);
            Controls.Add(lbl);
            return lbl;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(Color.Silver))
            {
                // One pixel on and two off makes the line dotted.
                pen.DashPattern = new float[] { 1, 2 };
                // Drawn at Height - 1, the last visible row, and drawn again on every paint.
                e.Graphics.DrawLine(pen, 0, Height - 1, Width, Height - 1);
            }
        }
    }
}
