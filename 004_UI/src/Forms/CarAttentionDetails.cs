/*
 * Lists one line per followed-car record. On load, each BusinessInfoCollect in DataSource becomes
 * a white label in pnl_Container, stacked top to bottom, and hovering a label shows its full text
 * as a tooltip. The constructor sets DataSource before InitializeComponent, so the list is ready
 * when Load fires.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Utility;
using System.Drawing;

namespace UI.Forms
{
    public partial class CarAttentionDetails : UI.BaseForms.BaseSubForm
    {
        private ToolTip toolTip1;

        public List<BusinessInfoCollect> DataSource { get; set; }

        public CarAttentionDetails(List<BusinessInfoCollect> lst)
        {
            this.DataSource = lst;
            InitializeComponent();
        }

        private void CarAttentionDetails_Load(object sender, EventArgs e)
        {
            // A null or empty list adds no labels.
            if (DataSource != null && DataSource.Count > 0)
            {
                int top = 0;
                DataSource.ForEach(p =>
                {
                    // top advances 20 before a label is placed and 20 or 40 after it. For example,
                    // the first label is at 20; if its text fits, the next is at 60, otherwise at
                    // 80.
                    top += 20;
                    Label label1 = new Label();
                    label1.BackColor = System.Drawing.Color.White;
                    label1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                    label1.Name = "label1";
                    label1.Size = new System.Drawing.Size(390, 40);
                    label1.TabIndex = 0;
                    label1.Location = new System.Drawing.Point(30, top);
                    label1.Text = string.Format("{0} {1}于{2}关注了您的车源，请拨打电话{3}与他联系。", p.BusinessName, p.Contact, p.AttentionTime.ToString("yyyy年MM月dd日"), p.ContactNumber);
                    Size size = TextRenderer.MeasureText(label1.Text, label1.Font);
                    // Text wider than the 390-pixel label takes more vertical room, so the next
                    // label moves further down.
                    if (size.Width > 390)
                    {
                        top += 40;
                    }
                    else
                    {
                        top += 20;
                    }
                    // Overflowing text ends in an ellipsis; the hover tooltip then shows it in
                    // full.
                    label1.AutoEllipsis = true;
                    label1.MouseHover += new EventHandler(lbl_MouseHover);
                    pnl_Container.Controls.Add(label1);
                });
            }
        }

        void lbl_MouseHover(object sender, EventArgs e)
        {
            Label lbl = (Label)sender;
            // The sender is the hovered label, so the tooltip carries that label's current text.
            this.toolTip1.SetToolTip(lbl, lbl.Text);
        }
    }
}
