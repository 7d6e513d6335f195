/*
 * Picture box the user drags with the left mouse button inside its parent. A left press records
 * the grab point in control coordinates. Each move while the button is held shifts Location by the
 * cursor's offset from that point, clamped to the parent. The left release ends the drag.
 */
using System.Drawing;
using System.Windows.Forms;

namespace UI.CustomControls
{
    public class MovablePictureBox : PictureBox
    {
        /// <summary>
        /// Set only by a left-button press and cleared only by a left-button release; moves are
        /// ignored while it is false.
        /// </summary>
        private bool isMouseDown = false;

        private Point mouseDownPt = Point.Empty;
        /// <summary>
        /// 车辆标识
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName { get; set; }

        public MovablePictureBox()
        {
            Cursor = Cursors.SizeAll;
            BackColor = Color.Transparent; //设置透明色
            SizeMode = PictureBoxSizeMode.Zoom;//设置图片显示方式，AutoSize不适合标识帖子资料
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (isMouseDown == false && e.Button == MouseButtons.Left)
            {
                isMouseDown = true;
                mouseDownPt = e.Location;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            //按下鼠标左键
            if (isMouseDown == true && e.Button == MouseButtons.Left)
            {
                Point pt = e.Location;
                // Adds the cursor's offset from the grab point to the current location: grabbed at
                // (10,10), cursor now at (15,12), location (100,50) gives (105,52).
                pt.X = Location.X + (pt.X - mouseDownPt.X);
                pt.Y = Location.Y + (pt.Y - mouseDownPt.Y);
                int left = 0;
                int top = 0;
                if (pt.X > 0)
                {
                    left = pt.X;
                }
                if (pt.Y > 0)
                {
                    top = pt.Y;
                }
                // The right and bottom limits are checked after the left and top ones, so they
                // decide the position when the box is larger than the parent.
                if (pt.X + Width > Parent.Width)
                {
                    left = Parent.Width - Width;
                }
                if (pt.Y + Height > Parent.Height)
                {
                    top = Parent.Height - Height;
                }
                Location = new Point(left, top);
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (isMouseDown == true && e.Button == MouseButtons.Left)
            {
                isMouseDown = false;
            }
            base.OnMouseUp(e);
        }
    }
}
