/*
 * Paging bar that tracks a page size, a record total, a page count and a current page, and turns
 * clicks on its first, previous, next, last and go-to buttons into page-change events. Set
 * PageItemCount before TotalCount: the TotalCount setter derives the page count from both, then
 * rewrites the info label. Each button handler moves the current page, raises its event with the
 * new number and refreshes the label, so a subscriber that reloads data can read the new page from
 * CurrentPageNo. A button whose event has no subscribers leaves the page unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Utility.Common;

namespace UI.CustomControls
{
    public class uc_PageControl : UserControl
    {
        /// <summary>
        /// Records per page. While it is zero, SetPageCount leaves the page count as it is, so give
        /// it a value before TotalCount is set.
        /// </summary>
        private int pageItemCount = 0;/*每页多少条数据*/
        /// <summary>
        /// One-based current page, changed only by the button handlers and Reset.
        /// </summary>
        private int currentPageNo = 1;/* 当前页码*/
        /// <summary>
        /// Total pages. SetPageCount never makes it less than 1, and the next, last and go-to
        /// handlers clamp the current page to it.
        /// </summary>
        private int pageCount = 1;/*总页数  */
        private int totalCount = 0;/*总计数*/

        private System.ComponentModel.IContainer components = null;
        private PageNoButton btnLast;
        private PageNoButton btnPrevious;
        private PageNoButton btnNext;
        private PageNoButton btnFirst;
        private Label label9;
        private Label label8;
        private Label lblInfo;
        private TextBoxNumber txtPageNo;
        private MyButton btnGoto;

        public uc_PageControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 首页单击
        /// </summary>
        public event EventHandler<PageControlEventArgs> FirstPageClick;

        /// <summary>
        /// 尾页单击
        /// </summary>
        public event EventHandler<PageControlEventArgs> LastPageClick;

        /// <summary>
        /// 上一页单击
        /// </summary>
        public event EventHandler<PageControlEventArgs> PreviousPageClick;

        /// <summary>
        /// 下一页单击
        /// </summary>
        public event EventHandler<PageControlEventArgs> NextPageClick;

        /// <summary>
        /// 跳转
        /// </summary>
        public event EventHandler<PageControlEventArgs> GotoPageClick;

        /// <summary>
        /// 每页查询的记录数
        /// </summary>
        public int PageItemCount 
        { 
            get { return pageItemCount; } 
            set { pageItemCount = value; } 
        }

        /// <summary>
        /// 获取或设置页面控件上显示的文本
        /// </summary>
        public string PageInfo 
        { 
            get { return this.lblInfo.Text; } 
            set { this.lblInfo.Text = value; } 
        }

        /// <summary>
        /// 当前页码(只读属性)
        /// </summary>
        public int CurrentPageNo 
        { 
            get { return currentPageNo; } 
        }

        /// <summary>
        /// 符合条件的记录总数
        /// </summary>
        public int TotalCount 
        { 
            get { return totalCount; } 
            set 
            { 
                totalCount = value;
                // The page count is recomputed before SetInfo, so the label shows counts that
                // match: with 20 per page, setting 101 gives 6 pages.
                SetPageCount();
                SetInfo();
            } 
        }

        /// <summary>
        /// 总页数
        /// </summary>
        public int PageCount 
        { 
            get { return pageCount; }
            set 
            { 
                pageCount = value;
                SetInfo();
            } 
        }

        /// <summary>
        /// 重置页面参数
        /// </summary>
        public void Reset()
        {
            // The fields are written directly, so SetInfo runs once, through the PageCount setter
            // at the end, after all values are already reset.
            this.currentPageNo = 1;
            this.totalCount = 0;
            this.PageCount = 1;
            this.txtPageNo.Clear();
        }

        /// <summary>
        /// 设置页面数
        /// </summary>
        private void SetPageCount()
        {
            // A zero page size leaves pageCount at its previous value, and the division below is
            // never reached.
            if (this.pageItemCount.Equals(0)) return;
            // Rounds up, so a partial last page still counts. For example, 45 records at 20 per
            // page gives 2 + 1 = 3 pages, and 40 records gives 2; no records gives 1, as Reset.
            this.pageCount = Math.Max(1, this.totalCount / this.pageItemCount + (this.totalCount % this.pageItemCount > 0 ? 1 : 0));
        }

        /// <summary>
        /// 设置当前分页参数信息
        /// </summary>
        private void SetInfo()
        {
            // Runs after each page change and each TotalCount or PageCount assignment, so text set
            // through PageInfo is replaced at the next change.
            this.lblInfo.Text = string.Format("共{0}个车源，当前第{1}页/共{2}页",this.TotalCount,this.currentPageNo,this.PageCount);
        }

        /// <summary>
        /// 首页按钮单击事件处理
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        private void btnFirst_Click(object sender, EventArgs e)
        {
            // On page one already, so no event is raised and no reload is requested.
            if (this.currentPageNo.Equals(1)) return;

            if (this.FirstPageClick != null)
            {
                // The page is set before the event, so subscribers that read CurrentPageNo get 1.
                this.currentPageNo = 1;
                this.FirstPageClick(this, new PageControlEventArgs(this.currentPageNo));
                this.SetInfo();
            }
        }

        /// <summary>
        /// 上一页按钮单击事件处理
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            if (this.PreviousPageClick != null)
            {
                // Decrements first: from page 1 it reaches 0, is set back to 1, and the method
                // returns without raising the event.
                currentPageNo--;
                if (currentPageNo <= 0)
                {
                    currentPageNo = 1;
                    return;
                }
                this.PreviousPageClick(this, new PageControlEventArgs(this.currentPageNo));
                this.SetInfo();
            }
        }

        /// <summary>
        /// 下一页按钮单击事件处理
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        private void btnNext_Click(object sender, EventArgs e)
        {
            if (this.NextPageClick != null )
            {
                // From page 3 of 3 the increment gives 4, which exceeds PageCount, so it is set
                // back to 3 and no event fires.
                currentPageNo++;
                if (currentPageNo > PageCount)
                {
                    currentPageNo = PageCount;
                    return;
                }

                this.NextPageClick(this, new PageControlEventArgs(this.currentPageNo));
                this.SetInfo();
            }
        }


        /// <summary>
        /// 尾页按钮单击事件处理
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        private void btnLast_Click(object sender, EventArgs e)
        {
            // On the last page already, so nothing happens; otherwise the page jumps to pageCount
            // before the event.
            if (this.currentPageNo.Equals(this.pageCount)) return;
            if (this.LastPageClick != null)
            {
                this.currentPageNo = this.pageCount;
                this.LastPageClick(this, new PageControlEventArgs(this.currentPageNo));
                this.SetInfo();
            }
        }

        /// <summary>
        /// 跳转按钮单击事件处理
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        private void btnGoto_Click(object sender, EventArgs e)
        {
            if (this.GotoPageClick != null)
            {
                // An empty box does nothing, and text that does not parse as an int also ends
                // without a change.
                if (string.IsNullOrEmpty(this.txtPageNo.Text)) return;
                int pageNum=0;
                if (int.TryParse(this.txtPageNo.Text, out pageNum))
                {
                    // The typed value is compared before clamping, so typing 9 with five pages
                    // while on page 5 still sets page 5 and raises the event.
                    if (this.currentPageNo.Equals(pageNum)) return;
                    if (pageNum.Equals(0)) { pageNum = 1; }
                    if (pageNum > this.PageCount) { pageNum = this.PageCount; }
                    this.currentPageNo = pageNum;
                    // The box is rewritten with the clamped number and focused, so it shows the
                    // page actually requested.
                    this.txtPageNo.Text = this.currentPageNo.ToString();    
                    this.txtPageNo.Select();
                    this.GotoPageClick(this, new PageControlEventArgs(this.currentPageNo));
                    this.SetInfo();                
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var graph = e.Graphics;
            graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            // A one-pixel line at y=1 across the full width marks the top edge of the bar.
            using (var pen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(204, 217, 234)))
                graph.DrawLine(pen, new System.Drawing.Point(0, 1), new System.Drawing.Point(this.Width, 1));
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
        /// The buttons and the go-to box are anchored right and the info label left, so when the
        /// 800x40 control is resized they stay at opposite edges.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uc_PageControl));
            this.label9 = new Label();
            this.label8 = new Label();
            this.lblInfo = new Label();
            this.btnGoto = new MyButton();
            this.txtPageNo = new TextBoxNumber();
            this.btnLast = new PageNoButton();
            this.btnPrevious = new PageNoButton();
            this.btnNext = new PageNoButton();
            this.btnFirst = new PageNoButton();
            this.SuspendLayout();
            // 
            // label9
            // 
            this.label9.Anchor = AnchorStyles.Right;
            this.label9.AutoSize = true;
            this.label9.Location = new Point(715, 14);
            this.label9.Name = "label9";
            this.label9.Size = new Size(17, 12);
            this.label9.TabIndex = 17;
            this.label9.Text = "页";
            // 
            // label8
            // 
            this.label8.Anchor = AnchorStyles.Right;
            this.label8.AutoSize = true;
            this.label8.Location = new Point(654, 14);
            this.label8.Name = "label8";
            this.label8.Size = new Size(17, 12);
            this.label8.TabIndex = 15;
            this.label8.Text = "到";
            // 
            // lblInfo
            // 
            this.lblInfo.Anchor = AnchorStyles.Left;
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new Point(15, 14);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(161, 12);
            this.lblInfo.TabIndex = 10;
            this.lblInfo.Text = "共0个车源，当前第0页/共0页";
            // 
            // btnGoto
            // 
            this.btnGoto.Anchor = AnchorStyles.Right;
            this.btnGoto.BackgroundImage = ((Image)(resources.GetObject("btnGoto.BackgroundImage")));
            this.btnGoto.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnGoto.Cursor = Cursors.Hand;
            this.btnGoto.FlatAppearance.BorderSize = 0;
            this.btnGoto.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.btnGoto.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnGoto.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnGoto.FlatStyle = FlatStyle.Flat;
            this.btnGoto.ForeColor = Color.White;
            this.btnGoto.Location = new Point(738, 9);
            this.btnGoto.Name = "btnGoto";
            this.btnGoto.Size = new Size(48, 23);
            this.btnGoto.TabIndex = 20;
            this.btnGoto.Text = "跳转";
            this.btnGoto.UseVisualStyleBackColor = true;
            this.btnGoto.Click += new EventHandler(this.btnGoto_Click);
            // 
            // txtPageNo
            // 
            this.txtPageNo.Anchor = AnchorStyles.Right;
            this.txtPageNo.Location = new Point(677, 10);
            this.txtPageNo.Name = "txtPageNo";
            this.txtPageNo.Size = new Size(32, 21);
            this.txtPageNo.TabIndex = 19;
            this.txtPageNo.Type = NumberType.Interger;
            // 
            // btnLast
            // 
            this.btnLast.Anchor = AnchorStyles.Right;
            this.btnLast.Cursor = Cursors.Hand;
            this.btnLast.FlatAppearance.BorderColor = Color.Gray;
            this.btnLast.FlatStyle = FlatStyle.Flat;
            this.btnLast.ForeColor = Color.FromArgb(52, 117, 181);
            this.btnLast.Location = new Point(600, 9);
            this.btnLast.Name = "btnLast";
            this.btnLast.Size = new Size(48, 23);
            this.btnLast.TabIndex = 14;
            this.btnLast.Text = "尾页";
            this.btnLast.UseVisualStyleBackColor = true;
            this.btnLast.Click += new EventHandler(this.btnLast_Click);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Anchor = AnchorStyles.Right;
            this.btnPrevious.Cursor = Cursors.Hand;
            this.btnPrevious.FlatAppearance.BorderColor = Color.Gray;
            this.btnPrevious.FlatStyle = FlatStyle.Flat;
            this.btnPrevious.ForeColor = Color.FromArgb(52, 117, 181);
            this.btnPrevious.Location = new Point(438, 9);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new Size(75, 23);
            this.btnPrevious.TabIndex = 12;
            this.btnPrevious.Text = "< 上一页";
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new EventHandler(this.btnPrevious_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = AnchorStyles.Right;
            this.btnNext.Cursor = Cursors.Hand;
            this.btnNext.FlatAppearance.BorderColor = Color.Gray;
            this.btnNext.FlatStyle = FlatStyle.Flat;
            this.btnNext.ForeColor = Color.FromArgb(52, 117, 181);
            this.btnNext.Location = new Point(519, 9);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(75, 23);
            this.btnNext.TabIndex = 13;
            this.btnNext.Text = "下一页 >";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // btnFirst
            // 
            this.btnFirst.Anchor = AnchorStyles.Right;
            this.btnFirst.Cursor = Cursors.Hand;
            this.btnFirst.FlatAppearance.BorderColor = Color.Gray;
            this.btnFirst.FlatStyle = FlatStyle.Flat;
            this.btnFirst.ForeColor = Color.FromArgb(52, 117, 181);
            this.btnFirst.Location = new Point(384, 9);
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Size = new Size(48, 23);
            this.btnFirst.TabIndex = 11;
            this.btnFirst.Text = "首页";
            this.btnFirst.UseVisualStyleBackColor = true;
            this.btnFirst.Click += new EventHandler(this.btnFirst_Click);
            // 
            // uc_PageControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.btnGoto);
            this.Controls.Add(this.txtPageNo);
            this.Controls.Add(this.btnLast);
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnFirst);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.lblInfo);
            this.Name = "uc_PageControl";
            this.Size = new Size(800, 40);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
