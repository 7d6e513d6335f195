/*
 * Shows personal car records in a paged list whose column header labels are spaced by fixed width
 * ratios. The constructor collects the visible header labels and their ratios, and each later
 * resize recomputes their x positions from the current width. QueryBrand and DefaultQuery set or
 * clear a brand filter, and QueryPersonalCarInfo(args) keeps the search arguments and resets
 * paging. Query turns the stored filter into one of three ids, and the four-argument overload
 * fetches the page on a thread-pool thread. The results are posted back to the caller's
 * synchronization context and bound there. The page buttons re-run Query with whatever filter and
 * arguments were stored last.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DAL;
using Utility;
using Utility.Common;
using Utility.Data.CarData;
using UI.Forms;
using UI.BaseControls;

namespace UI.CustomControls
{
    public class PersonalCarInfoListBox : ListBoxBase
    {
        /// <summary>
        /// The first column starts at twice this value (10 px), and this value is also added as a
        /// gap to every column width.
        /// </summary>
        private const int attachLeft = 5;
        private Label lblOperate;
        private Label lblName;
        private Label lblDatetime;
        private Label lblSource;
        private Label lblPrice;
        private Label lblCarInfo;
        private Label lblPhone;
        private BrandQueryCondition brandQueryCondition = null;
        private QueryPersonalCarInfoEventArgs queryArgs = null;
        private int lastQuery = 0;
        /// <summary>
        /// Keys are label Names and values are boxed floats, so InitColumnPos can unbox each value
        /// with a plain (float) cast.
        /// </summary>
        private Hashtable columnWidthRatios = new Hashtable();
        /// <summary>
        /// Keys are the labels' TabIndex values, so two visible labels with the same TabIndex make
        /// Add throw.
        /// </summary>
        private SortedList<int, Control> ctlSList = new SortedList<int, Control>();
        private int pageItemCount = 20;

        public PersonalCarInfoListBox()
        {
            InitializeComponent();
            ItemType = typeof(PersonalCarInfoItem);

            InitColumnList();
            InitPageControl();
        }

        /// <summary>
        /// Hidden labels are skipped, so they get neither a ratio nor a position. Names without
        /// their own case (lblName, lblSource, lblPhone) each get 0.09.
        /// </summary>
        private void InitColumnList()
        {
            columnWidthRatios.Clear();
            ctlSList.Clear();

            foreach (Control ctl in pnl_ColumnHeader.Controls)
            {
                if (!ctl.Visible) continue;

                ctlSList.Add(ctl.TabIndex, ctl);

                switch (ctl.Name)
                {
                    case "lblCarInfo":
                        columnWidthRatios.Add(ctl.Name, 0.35f);
                        break;
                    case "lblPrice":
                        columnWidthRatios.Add(ctl.Name, 0.05f);
                        break;
                    case "lblDatetime":
                        columnWidthRatios.Add(ctl.Name, 0.15f);
                        break;
                    case "lblOperate":
                        columnWidthRatios.Add(ctl.Name, 0.2f);
                        break;
                    default:
                        columnWidthRatios.Add(ctl.Name, 0.09f);
                        break;
                }
            }
        }

        private void InitColumnPos()
        {
            int perColumnWidth = 0;
            int ctlLeft = 0;

            ColumnPosList = new Hashtable();

            // ctlSList[i] looks up by key, not by position. The visible labels' TabIndex values
            // must therefore be exactly 0 to Count-1, or the lookup throws.
            for (int i = 0; i < ctlSList.Count; i++)
            {
                Control ctl = ctlSList[i];
                if (!ctl.Visible) continue;

                // TabIndex 0 anchors the row at 10 px. Each later column starts where the previous
                // one's width ends.
                if (ctl.TabIndex.Equals(0))
                {
                    ctlLeft = attachLeft * 2;
                }
                else
                {
                    ctlLeft += perColumnWidth;
                }

                ctl.Location = new Point(ctlLeft, ctl.Top);

                // Records the computed left x for column index i in the base class's
                // ColumnPosList, which is rebuilt from scratch on every call.
                ColumnPosList.Add(i, ctlLeft);

                float widthRatio = (float)columnWidthRatios[ctl.Name];
                // This width is computed after the column is placed and only shifts the next
                // column. Example at Width 832: lblCarInfo sits at 10 and gets 5+(int)291.2=296,
                // so lblPrice sits at 306 and gets 5+(int)41.6=46, and lblSource sits at 352.
                perColumnWidth = attachLeft + (int)((float)Width * widthRatio);
            }
        }

        private void InitPageControl()
        {
            PageControl.PageItemCount = pageItemCount;

            // All five page buttons share one handler; the target page is read from PageControl
            // inside Query.
            this.PageControl.FirstPageClick += new EventHandler<PageControlEventArgs>(this.OnPageClick);
            this.PageControl.PreviousPageClick += new EventHandler<PageControlEventArgs>(this.OnPageClick);
            this.PageControl.NextPageClick += new EventHandler<PageControlEventArgs>(this.OnPageClick);
            this.PageControl.LastPageClick += new EventHandler<PageControlEventArgs>(this.OnPageClick);
            this.PageControl.GotoPageClick += new EventHandler<PageControlEventArgs>(this.OnPageClick);
        }

        private void OnPageClick(object sender, PageControlEventArgs e)
        {
            Query();
        }

        /// <summary>
        /// Resizes can come before InitColumnList has filled the list, for example when
        /// InitializeComponent sets Size. Those are ignored because there are no labels to place
        /// yet.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            if (ctlSList == null || ctlSList.Count == 0) return;

            InitColumnPos();
        }

        /// <summary>
        /// 按品牌查询
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public bool QueryBrand(BrandQueryCondition condition)
        {
            // QueryPersonalCarInfo resets paging again, so this call is redundant but harmless.
            // The returned value only says whether the fetch was queued.
            PageControl.Reset();

            brandQueryCondition = condition;
            return QueryPersonalCarInfo(new QueryPersonalCarInfoEventArgs());
        }

        public void DefaultQuery()
        {
            PageControl.Reset();

            // Clearing the filter makes Query send three empty ids, so the results are unfiltered.
            brandQueryCondition = null;
            QueryPersonalCarInfo(new QueryPersonalCarInfoEventArgs());
        }

        /// <summary>
        /// 查询 Personal Car Info
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public bool QueryPersonalCarInfo(QueryPersonalCarInfoEventArgs args)
        {
            try
            {
                // New search arguments always restart at the first page. Page clicks go through
                // Query instead and keep the current page.
                PageControl.Reset();
                // Stored so that later page clicks repeat the same search.
                queryArgs = args;

                return this.Query();
            }
            catch (Exception ee)
            {
                Log.Error(this.GetType(), ee);
                return false;
            }
        }

        public bool Query()
        {
            try
            {
                string bid = string.Empty;
                string cid = string.Empty;
                string mid = string.Empty;

                // At most one id is filled, depending on the filter's property. A null filter or
                // an unmatched property leaves all three empty.
                if (brandQueryCondition != null)
                {
                    switch (brandQueryCondition.Property)
                    {
                        case BrandQueryProperty.Brand:
                            bid = brandQueryCondition.Value;
                            break;
                        case BrandQueryProperty.SubBrand:
                            cid = brandQueryCondition.Value;
                            break;
                        case BrandQueryProperty.Mode:
                            mid = brandQueryCondition.Value;
                            break;
                    }
                }

                return QueryPersonalCarInfo(bid, cid, mid, queryArgs);
            }
            catch (Exception ee)
            {
                Log.Error(this.GetType(), ee);
                return false;
            }            
        }
        
        /// <summary>
        /// 调用carservice查询并将结果绑定
        /// </summary>
        public bool QueryPersonalCarInfo(string bid, string cid, string mid, QueryPersonalCarInfoEventArgs args)
        {
            try
            {
                PersonalCarInfoResult result = null;
                // Captured on the calling thread. The caller must be on the UI thread so that
                // Current is non-null when Post is used below.
                SynchronizationContext syncContext = SynchronizationContext.Current;
                // Only the newest query's reply is bound; an older one that arrives later is dropped.
                int query = ++lastQuery;

                // Shown before the work is queued. The reply later replaces the list through
                // DataSource.
                ShowLoading();

                ThreadPool.QueueUserWorkItem(delegate
                                                 {
                                                     // The page number is read on the worker thread when
                                                     // the work runs, not when it was queued.
                                                     result = PersonalCarInfoManage.Query(this.PageControl.CurrentPageNo, bid, cid, mid, args);

                                                     // A null result and Status "1" both count as
                                                     // failure. The server's Message is shown if present,
                                                     // otherwise a generic error text, and nothing is
                                                     // bound.
                                                     if (result == null || result.Status.Equals("1"))
                                                     {
                                                         if (result != null && !string.IsNullOrEmpty(result.Message))
                                                             PromptBox.Show(result.Message, "错误", MessageBoxButtons.OK);
                                                         else
                                                             PromptBox.Show("请求数据失败！", "错误", MessageBoxButtons.OK);
                                                     }
                                                     else
                                                     {
                                                         // TotalCount and DataSource are set only inside the
                                                         // posted delegate, so they change on the UI thread.
                                                         syncContext.Post(delegate
                                                                              {
                                                                                  if (query != lastQuery) return;
                                                                                  // The total is set before the rows are bound.
                                                                                  PageControl.TotalCount = result.TotalCount;
                                                                                  this.DataSource = result.Data;
                                                                              }, null);
                                                     }
                                                 });

                // True only means the fetch was queued. Failures on the worker are reported by
                // prompt and are not caught by this try block.
                return true;
            }
            catch (Exception ee)
            {
                Log.Error(this.GetType(), ee);
                return false;
            }
        }

        /// <summary>
        /// 查询结果处理委托
        /// </summary>
        /// <param name="bid"></param>
        /// <param name="cid"></param>
        /// <param name="mid"></param>
        private delegate PersonalCarInfoResult QueryHandler(int pageNo, string bid, string cid, string mid, QueryPersonalCarInfoEventArgs args);

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here. The labels belong to
            // pnl_ColumnHeader's Controls collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblOperate = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.lblDatetime = new System.Windows.Forms.Label();
            this.lblSource = new System.Windows.Forms.Label();
            this.lblPrice = new System.Windows.Forms.Label();
            this.lblCarInfo = new System.Windows.Forms.Label();
            this.lblPhone = new System.Windows.Forms.Label();
            this.pnl_ColumnHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_ColumnHeader
            // 
            this.pnl_ColumnHeader.Controls.Add(this.lblOperate);
            this.pnl_ColumnHeader.Controls.Add(this.lblName);
            this.pnl_ColumnHeader.Controls.Add(this.lblDatetime);
            this.pnl_ColumnHeader.Controls.Add(this.lblSource);
            this.pnl_ColumnHeader.Controls.Add(this.lblPrice);
            this.pnl_ColumnHeader.Controls.Add(this.lblCarInfo);
            this.pnl_ColumnHeader.Controls.Add(this.lblPhone);
            this.pnl_ColumnHeader.Size = new System.Drawing.Size(832, 36);
            // 
            // lblOperate
            // 
            this.lblOperate.AutoSize = true;
            this.lblOperate.Location = new System.Drawing.Point(672, 12);
            this.lblOperate.Name = "lblOperate";
            this.lblOperate.Size = new System.Drawing.Size(29, 12);
            this.lblOperate.TabIndex = 6;
            this.lblOperate.Text = "操作";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(491, 12);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(29, 12);
            this.lblName.TabIndex = 4;
            this.lblName.Text = "姓名";
            // 
            // lblDatetime
            // 
            this.lblDatetime.AutoSize = true;
            this.lblDatetime.Location = new System.Drawing.Point(401, 12);
            this.lblDatetime.Name = "lblDatetime";
            this.lblDatetime.Size = new System.Drawing.Size(29, 12);
            this.lblDatetime.TabIndex = 3;
            this.lblDatetime.Text = "时间";
            // 
            // lblSource
            // 
            this.lblSource.AutoSize = true;
            this.lblSource.Location = new System.Drawing.Point(318, 12);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(29, 12);
            this.lblSource.TabIndex = 2;
            this.lblSource.Text = "来源";
            // 
            // lblPrice
            // 
            this.lblPrice.AutoSize = true;
            this.lblPrice.Location = new System.Drawing.Point(224, 12);
            this.lblPrice.Name = "lblPrice";
            this.lblPrice.Size = new System.Drawing.Size(41, 12);
            this.lblPrice.TabIndex = 1;
            this.lblPrice.Text = "预售价";
            // 
            // lblCarInfo
            // 
            this.lblCarInfo.AutoSize = true;
            this.lblCarInfo.Location = new System.Drawing.Point(15, 12);
            this.lblCarInfo.Name = "lblCarInfo";
            this.lblCarInfo.Size = new System.Drawing.Size(53, 12);
            this.lblCarInfo.TabIndex = 0;
            this.lblCarInfo.Text = "基本信息";
            // 
            // lblPhone
            // 
            this.lblPhone.AutoSize = true;
            this.lblPhone.Location = new System.Drawing.Point(568, 12);
            this.lblPhone.Name = "lblPhone";
            this.lblPhone.Size = new System.Drawing.Size(53, 12);
            this.lblPhone.TabIndex = 5;
            this.lblPhone.Text = "联系电话";
            // 
            // PersonalCarInfoListBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PersonalCarInfoListBox";
            this.Size = new System.Drawing.Size(832, 408);
            this.pnl_ColumnHeader.ResumeLayout(false);
            this.pnl_ColumnHeader.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
