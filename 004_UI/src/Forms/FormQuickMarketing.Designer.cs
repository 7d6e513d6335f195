namespace UI.Forms
{
    partial class FormQuickMarketing
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.pnl_WebsitesContainer = new System.Windows.Forms.Panel();
            this.sub_PostList1 = new UI.CustomControls.sub_PostList();
            this.panel5 = new System.Windows.Forms.Panel();
            this.chk_all = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnConfirm = new UI.CustomControls.MyButton();
            this.pnl_Container.SuspendLayout();
            this.pnl_WebsitesContainer.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_Container
            // 
            this.pnl_Container.Controls.Add(this.pnl_WebsitesContainer);
            this.pnl_Container.Controls.Add(this.panel5);
            this.pnl_Container.Controls.Add(this.panel2);
            this.pnl_Container.Size = new System.Drawing.Size(432, 153);
            // 
            // pnl_WebsitesContainer
            // 
            this.pnl_WebsitesContainer.AutoScroll = true;
            this.pnl_WebsitesContainer.Controls.Add(this.sub_PostList1);
            this.pnl_WebsitesContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_WebsitesContainer.Location = new System.Drawing.Point(0, 66);
            this.pnl_WebsitesContainer.Margin = new System.Windows.Forms.Padding(50, 3, 3, 3);
            this.pnl_WebsitesContainer.Name = "pnl_WebsitesContainer";
            this.pnl_WebsitesContainer.Size = new System.Drawing.Size(432, 18);
            this.pnl_WebsitesContainer.TabIndex = 17;
            // 
            // sub_PostList1
            // 
            this.sub_PostList1.AutoScroll = true;
            this.sub_PostList1.DataSource = null;
            this.sub_PostList1.Dock = System.Windows.Forms.DockStyle.Right;
            this.sub_PostList1.ListMarketingInfo = null;
            this.sub_PostList1.Location = new System.Drawing.Point(24, 0);
            this.sub_PostList1.Name = "sub_PostList1";
            this.sub_PostList1.Size = new System.Drawing.Size(408, 18);
            this.sub_PostList1.TabIndex = 0;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.chk_all);
            this.panel5.Controls.Add(this.label9);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(432, 66);
            this.panel5.TabIndex = 16;
            // 
            // chk_all
            // 
            this.chk_all.AutoSize = true;
            this.chk_all.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold);
            this.chk_all.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.chk_all.Location = new System.Drawing.Point(24, 15);
            this.chk_all.Name = "chk_all";
            this.chk_all.Size = new System.Drawing.Size(102, 16);
            this.chk_all.TabIndex = 4;
            this.chk_all.Text = "选择营销网站";
            this.chk_all.UseVisualStyleBackColor = true;
            this.chk_all.CheckedChanged += new System.EventHandler(this.chk_all_CheckedChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(22, 39);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(389, 12);
            this.label9.TabIndex = 2;
            this.label9.Text = "被选的网站在车源将自动同步上传，如存在多账号请选择一个营销账号。";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.btnConfirm);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 84);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(432, 69);
            this.panel2.TabIndex = 19;
            // 
            // btnConfirm
            // 
            this.btnConfirm.BackgroundImage = global::UI.Properties.Resources.skin_b_green;
            this.btnConfirm.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnConfirm.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnConfirm.FlatAppearance.BorderSize = 0;
            this.btnConfirm.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnConfirm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnConfirm.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnConfirm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConfirm.ForeColor = System.Drawing.Color.White;
            this.btnConfirm.Location = new System.Drawing.Point(165, 22);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(102, 25);
            this.btnConfirm.TabIndex = 12;
            this.btnConfirm.Text = "确定";
            this.btnConfirm.UseVisualStyleBackColor = true;
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // FormQuickMarketing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(434, 192);
            this.Name = "FormQuickMarketing";
            this.ShowInTaskbar = false;
            this.ShowMinimizeBox = false;
            this.ShowTitleIcon = false;
            this.Text = "一键营销";
            this.pnl_Container.ResumeLayout(false);
            this.pnl_WebsitesContainer.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel pnl_WebsitesContainer;
        private UI.CustomControls.sub_PostList sub_PostList1;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.CheckBox chk_all;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Panel panel2;
        private UI.CustomControls.MyButton btnConfirm;
    }
}
