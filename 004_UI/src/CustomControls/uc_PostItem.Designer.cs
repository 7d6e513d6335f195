namespace UI.CustomControls
{
    partial class uc_PostItem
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.chk_WebSite = new System.Windows.Forms.CheckBox();
            this.lbl_account = new System.Windows.Forms.Label();
            this.lblMarketingStatus = new System.Windows.Forms.Label();
            this.cmb_Accounts = new UI.CustomControls.Base_ComboBox();
            this.SuspendLayout();
            // 
            // chk_WebSite
            // 
            this.chk_WebSite.AutoSize = true;
            this.chk_WebSite.Location = new System.Drawing.Point(3, 4);
            this.chk_WebSite.Name = "chk_WebSite";
            this.chk_WebSite.Size = new System.Drawing.Size(78, 16);
            this.chk_WebSite.TabIndex = 0;
            this.chk_WebSite.Text = "checkbox1";
            this.chk_WebSite.UseVisualStyleBackColor = true;
            this.chk_WebSite.CheckedChanged += new System.EventHandler(this.chk_WebSite_CheckedChanged);
            // 
            // lbl_account
            // 
            this.lbl_account.AutoSize = true;
            this.lbl_account.Location = new System.Drawing.Point(118, 6);
            this.lbl_account.Name = "lbl_account";
            this.lbl_account.Size = new System.Drawing.Size(41, 12);
            this.lbl_account.TabIndex = 2;
            this.lbl_account.Text = "账号：";
            // 
            // lblMarketingStatus
            // 
            this.lblMarketingStatus.AutoSize = true;
            this.lblMarketingStatus.ForeColor = System.Drawing.Color.Red;
            this.lblMarketingStatus.Location = new System.Drawing.Point(314, 5);
            this.lblMarketingStatus.Name = "lblMarketingStatus";
            this.lblMarketingStatus.Size = new System.Drawing.Size(53, 12);
            this.lblMarketingStatus.TabIndex = 4;
            this.lblMarketingStatus.Text = "已营销过";
            this.lblMarketingStatus.Visible = false;
            // 
            // cmb_Accounts
            // 
            this.cmb_Accounts.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmb_Accounts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Accounts.FormattingEnabled = true;
            this.cmb_Accounts.ItemHeight = 16;
            this.cmb_Accounts.Location = new System.Drawing.Point(156, 1);
            this.cmb_Accounts.Name = "cmb_Accounts";
            this.cmb_Accounts.Size = new System.Drawing.Size(152, 22);
            this.cmb_Accounts.TabIndex = 3;
            // 
            // uc_PostItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblMarketingStatus);
            this.Controls.Add(this.cmb_Accounts);
            this.Controls.Add(this.lbl_account);
            this.Controls.Add(this.chk_WebSite);
            this.Name = "uc_PostItem";
            this.Size = new System.Drawing.Size(395, 23);
            this.Load += new System.EventHandler(this.uc_PostItem_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox chk_WebSite;
        private System.Windows.Forms.Label lbl_account;
        private UI.CustomControls.Base_ComboBox cmb_Accounts;
        private System.Windows.Forms.Label lblMarketingStatus;
    }
}
