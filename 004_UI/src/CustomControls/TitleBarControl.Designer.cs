namespace UI.CustomControls
{
    partial class TitleBarControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.lblFeedback = new UCLinkLabel();
            this.separator1 = new Separator();
            this.lblMyFeedback = new UCLinkLabel();
            this.SuspendLayout();
            // 
            // lblFeedback
            // 
            this.lblFeedback.ActiveLinkColor = System.Drawing.Color.Gray;
            this.lblFeedback.AutoSize = true;
            this.lblFeedback.BackColor = System.Drawing.Color.Transparent;
            this.lblFeedback.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblFeedback.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblFeedback.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblFeedback.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lblFeedback.LinkColor = System.Drawing.Color.White;
            this.lblFeedback.Location = new System.Drawing.Point(58, 0);
            this.lblFeedback.Name = "lblFeedback";
            this.lblFeedback.Size = new System.Drawing.Size(53, 12);
            this.lblFeedback.TabIndex = 2;
            this.lblFeedback.TabStop = true;
            this.lblFeedback.Text = "意见反馈";
            this.lblFeedback.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblFeedback_LinkClicked);
            // 
            // separator1
            // 
            this.separator1.BackColor = System.Drawing.Color.Transparent;
            this.separator1.Dock = System.Windows.Forms.DockStyle.Left;
            this.separator1.ForeColor = System.Drawing.Color.White;
            this.separator1.Location = new System.Drawing.Point(53, 0);
            this.separator1.Name = "separator1";
            this.separator1.Size = new System.Drawing.Size(5, 12);
            this.separator1.TabIndex = 1;
            this.separator1.Text = "separator1";
            // 
            // lblMyFeedback
            // 
            this.lblMyFeedback.ActiveLinkColor = System.Drawing.Color.Gray;
            this.lblMyFeedback.AutoSize = true;
            this.lblMyFeedback.BackColor = System.Drawing.Color.Transparent;
            this.lblMyFeedback.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblMyFeedback.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblMyFeedback.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblMyFeedback.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lblMyFeedback.LinkColor = System.Drawing.Color.White;
            this.lblMyFeedback.Location = new System.Drawing.Point(0, 0);
            this.lblMyFeedback.Name = "lblMyFeedback";
            this.lblMyFeedback.Size = new System.Drawing.Size(53, 12);
            this.lblMyFeedback.TabIndex = 3;
            this.lblMyFeedback.TabStop = true;
            this.lblMyFeedback.Text = "我的反馈";
            this.lblMyFeedback.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblMyFeedback_LinkClicked);
            // 
            // TitleBarControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblFeedback);
            this.Controls.Add(this.separator1);
            this.Controls.Add(this.lblMyFeedback);
            this.Name = "TitleBarControl";
            this.Size = new System.Drawing.Size(107, 12);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Separator separator1;
        private UCLinkLabel lblFeedback;
        private UCLinkLabel lblMyFeedback;
    }
}
