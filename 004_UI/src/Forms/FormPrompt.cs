/*
 * Borderless callout window that points at an element inside a WebBrowser page and shows a caption
 * and a message beside it. Init copies the settings from a PromptInfo, records the page's scroll
 * offsets and subscribes to the page's scroll event. init then may scroll the page toward the
 * element and places the window to the element's right, using a position summed along the
 * offset-parent chain. While the window is open, each page scroll moves it by the scroll delta,
 * and closing removes that subscription. The continue button runs the optional validation
 * delegate: a failed check flashes the background, a passed one raises ContinueSetting.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Utility;
using Utility.Data;

namespace UI.Forms
{
    public class FormPrompt : Form
    {
        private HtmlElementCollection html;
        private string _caption = "";
        private string _text = "";
        private HtmlElement _element = null;
        private WebBrowser _webBrowser = null;
        private Point elementPoint = Point.Empty;
        /// <summary>
        /// Document scroll offsets at the last Init or scroll event; Window_Scroll moves the window
        /// by the difference from these.
        /// </summary>
        private int initScrollLeft = 0;
        private int initScrollTop = 0;
        /// <summary>
        /// Optional check run by the continue button. A false result holds back ContinueSetting and
        /// starts the flash.
        /// </summary>
        private PromptInfo.ValidateAction valAction = null;
        private bool flashFlag = false;
        private int flashCount = 0;
        private Timer flashTimer = null;
        private PromptInfo _info = null;
        /// <summary>
        /// 网站信息
        /// </summary>
        private Utility.Data.WebSite.WebSite _website = null;

        private System.ComponentModel.IContainer components = null;
        private Label lblText;
        private UI.CustomControls.MyButton btnContinue;
        private Label lblTitle;
        private Label label1;

        public FormPrompt(WebBrowser webBrowser)
        {
            InitializeComponent();
            settingRegion();

            // With no browser the constructor stops here, leaving the browser field, html and the
            // timer null.
            if (webBrowser == null) return;
            _webBrowser = webBrowser;
            // Its first entry supplies the document scroll offsets read by Init, init and
            // Window_Scroll.
            html = _webBrowser.Document.GetElementsByTagName("HTML");

            flashTimer = new Timer();
            // Ticks every 100 ms, and flashTimer_Tick stops it after eight ticks, so one flash
            // lasts about 0.8 s.
            flashTimer.Interval = 100;
            flashTimer.Tick += new EventHandler(flashTimer_Tick);
        }

        void flashTimer_Tick(object sender, EventArgs e)
        {
            if (flashFlag)
                this.BackColor = Color.FromArgb(255, 153, 0);
            else
                this.BackColor = Color.FromArgb(255, 202, 101);
            // The count goes back to zero when the timer stops, so the next failed check gets a
            // full eight ticks. flashFlag is toggled eight times, an even number, so each flash
            // starts from the same colour.
            if (++flashCount == 8)
            {
                flashTimer.Stop();
                flashCount = 0;
            }
            flashFlag = !flashFlag;
            this.Invalidate();
        }
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // User painting is switched on so OnPaint draws the outline itself, and UpdateStyles
            // applies the styles to the handle just created.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.UpdateStyles();
        }

        void Window_Scroll(object sender, HtmlElementEventArgs e)
        {
            if (html != null && html.Count > 0)
            {
                int scrollLeft = html[0].ScrollLeft;
                int scrollTop = html[0].ScrollTop;
                // The window moves against the scroll delta: scrolling from 100 to 130 moves it up
                // 30 pixels, and the new offsets become the baseline for the next event.
                this.Left -= scrollLeft - initScrollLeft;
                this.Top -= scrollTop - initScrollTop;
                initScrollLeft = scrollLeft;
                initScrollTop = scrollTop;
            }
        }

        public void Init(PromptInfo info)
        {
            if (html != null && html.Count > 0)
            {
                initScrollLeft = html[0].ScrollLeft;
                initScrollTop = html[0].ScrollTop;
            }
            // Removing first means repeated Init calls leave a single subscription. A new delegate
            // for the same method and target compares equal, so the remove works. Without a
            // browser there is no page to follow.
            if (_webBrowser != null)
            {
                _webBrowser.Document.Window.Scroll -= new HtmlElementEventHandler(Window_Scroll);
                _webBrowser.Document.Window.Scroll += new HtmlElementEventHandler(Window_Scroll);
            }
            
            _info = info;
            _website = info.Website;
            _caption = info.Caption;
            _text = info.Text;
            _element = info.Element;
            valAction = info.ValAction;

            init();
        }

        private void init()
        {
            if (_element == null) return;
            lblTitle.Text = _caption;
            lblText.Text = string.Format("{0}", _text, Environment.NewLine);
            elementPoint = getElementPosition();
            int scrollTop = getScrollTop();
            int top = scrollTop;
            // If the page is scrolled past the element, the target is one and a half window
            // heights above it; with a height of 106 and the element at Y 300, that is 300 - 159 =
            // 141. An element lower than both the scroll position and the browser height gets the
            // same distance below it. Otherwise the current position is written back.
            if (scrollTop > elementPoint.Y)
                top = elementPoint.Y - this.Height - this.Height / 2;
            else if (scrollTop < elementPoint.Y && elementPoint.Y > _webBrowser.Height)
                top = elementPoint.Y + this.Height + this.Height / 2;
            setScrollTop(top);

            #region 网站适应
            // elementPoint is in document coordinates, and subtracting the scroll offsets read
            // after setScrollTop makes it relative to the visible page.
            Point dialogPos = elementPoint;
            if (html != null && html.Count > 0)
            {
                dialogPos.X -= html[0].ScrollLeft;
                dialogPos.Y -= html[0].ScrollTop;
            }
            //适应
            dialogPos.X = dialogPos.X + (_element.OffsetRectangle.Width + 5);
            // Moves right past the element's width plus 5 pixels, and up so the callout tip at
            // y=37 of createPath lines up with the element's middle: a 20-pixel-high element moves
            // Y up by 37 - 10 = 27.
            dialogPos.Y = dialogPos.Y - (37 - _element.OffsetRectangle.Height / 2);

            //有对话框位置不定需求可在此进行修改适应
            if (_website != null && string.Equals(_website.SimplifyName, "Autos51") && string.Equals(_info.CarInfo, "品牌"))
                dialogPos.Y -= 50;
            #endregion

            Location = dialogPos;
        }

        private int getScrollTop()
        {
            // Returns the ScrollTop of the first element, in document order, whose ScrollRectangle
            // is not empty, or 0 if none is found.
            int top = 0;
            foreach (HtmlElement e in _webBrowser.Document.All)
            {
                if (!e.ScrollRectangle.IsEmpty)
                {
                    top = e.ScrollTop;
                    break;
                }
            }
            return top;
        }

        private void setScrollTop(int top)
        {
            // Writes to the same first element that getScrollTop reads, so reading and writing act
            // on one element.
            foreach (HtmlElement e in _webBrowser.Document.All)
            {
                if (!e.ScrollRectangle.IsEmpty)
                {
                    e.ScrollTop = top;
                    break;
                }
            }
        }

        private Point getElementPosition()
        {
            if (_element == null) return Point.Empty;
            HtmlElement parent = _element;
            Point point = new Point();
            point.X = parent.OffsetRectangle.Left;
            point.Y = parent.OffsetRectangle.Top;
            HtmlElement node = null;
            // Adds each offset parent's offset until the chain ends: an element at 10,20 inside a
            // parent at 100,200 gives 110,220.
            while ((node = parent.OffsetParent) != null)
            {
                point.X += node.OffsetRectangle.Left;
                point.Y += node.OffsetRectangle.Top;
                parent = node;
            }
            return point;
        }

        private void btnContinue_Click(object sender, EventArgs e)
        {
            // An UnauthorizedAccessException from the check or from a ContinueSetting handler
            // closes the prompt; any other exception is logged and the prompt stays open.
            try
            {
                if (valAction != null)
                {
                    // A false result starts the flash unless one is already running, and the
                    // prompt stays open.
                    if (!valAction())
                    {
                        if (!flashTimer.Enabled) flashTimer.Start();
                        return;
                    }
                }
                OnContinueSetting(EventArgs.Empty);
            }
            catch (UnauthorizedAccessException)
            {
                this.Close();
            }
            catch (Exception ex)
            {
                Log.Error(this.GetType(), ex);
            }
        }

        public event EventHandler<EventArgs> ContinueSetting;
        protected virtual void OnContinueSetting(EventArgs e)
        {
            if (ContinueSetting != null)
            {
                ContinueSetting(this, e);
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Removes the handler that Init added, so page scrolling no longer moves the form once
            // it closes.
            if (_webBrowser != null)
                _webBrowser.Document.Window.Scroll -= new HtmlElementEventHandler(Window_Scroll);
            base.OnClosing(e);
        }
       
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle rect = this.ClientRectangle;
            // Shrinking by one pixel keeps the right and bottom edges of the outline inside the
            // client area.
            rect.Width -= 1;
            rect.Height -= 1;
            using (Pen pen = new Pen(Color.FromArgb(204, 204, 204)))
            {
                using (GraphicsPath path = createPath(rect))
                {
                    // The event's Graphics is the paint cycle's, so it is not disposed here.
                    Graphics graph = e.Graphics;
                    graph.SmoothingMode = SmoothingMode.AntiAlias;
                    graph.DrawPath(pen, path);
                }
            }
        }

        private void settingRegion()
        {
            using (GraphicsPath path = createPath(this.ClientRectangle))
            {
                // The Region clips the window to the callout shape, so only that outline is drawn
                // and receives clicks.
                this.Region = new Region(path);                
            }
        }

        private GraphicsPath createPath(Rectangle rect)
        {
            GraphicsPath path = new GraphicsPath();
            // The outline has its tip at 0,37 on the left edge and a box from x=23 to the full
            // width; the tip's slanted sides meet the box at y=18 and y=43.
            path.AddLines(new Point[] {
                new Point(0,37),//左点
                new Point(23,18),//左上点
                new Point(23,0),
                new Point(rect.Width,0),//右上点
                new Point(rect.Width,rect.Height),//右下点 
                new Point(23,rect.Height),//左下点
                new Point(23,43),
                new Point(0,37) });//左点
            return path;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// No border and a manual start position let init place the 293x106 window through Location
        /// alone.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblText = new Label();
            this.lblTitle = new Label();
            this.label1 = new Label();
            this.btnContinue = new UI.CustomControls.MyButton();
            this.SuspendLayout();
            // 
            // lblText
            // 
            this.lblText.BackColor = Color.Transparent;
            this.lblText.Font = new Font("微软雅黑", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.lblText.ForeColor = Color.White;
            this.lblText.Location = new Point(43, 31);
            this.lblText.Name = "lblText";
            this.lblText.Size = new Size(238, 40);
            this.lblText.TabIndex = 0;
            this.lblText.Text = "提示文本";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = Color.Transparent;
            this.lblTitle.Font = new Font("微软雅黑", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.lblTitle.ForeColor = Color.Black;
            this.lblTitle.Location = new Point(43, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(164, 17);
            this.lblTitle.TabIndex = 2;
            this.lblTitle.Text = "请手动选择车型，本车车型：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new Point(44, 79);
            this.label1.Name = "label1";
            this.label1.Size = new Size(158, 17);
            this.label1.TabIndex = 3;
            this.label1.Text = "填写完成请点击继续按钮>>";
            // 
            // btnContinue
            // 
            this.btnContinue.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnContinue.BackgroundImage = UI.Properties.Resources.skin_b_gray;
            this.btnContinue.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnContinue.Cursor = Cursors.Hand;
            this.btnContinue.FlatAppearance.BorderSize = 0;
            this.btnContinue.FlatStyle = FlatStyle.Flat;
            this.btnContinue.ForeColor = Color.Black;
            this.btnContinue.Location = new Point(211, 77);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new Size(70, 23);
            this.btnContinue.TabIndex = 1;
            this.btnContinue.Text = "继续";
            this.btnContinue.UseVisualStyleBackColor = true;
            this.btnContinue.Click += new EventHandler(this.btnContinue_Click);
            // 
            // FormPrompt
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(255, 153, 0);
            this.ClientSize = new Size(293, 106);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnContinue);
            this.Controls.Add(this.lblText);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "PromptBox";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "PromptBox";
            this.TransparencyKey = Color.AliceBlue;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
