namespace UI.BaseControls
{
    partial class ListBoxBase
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            this.pnlItems = new System.Windows.Forms.Panel();
            this.pnl_ColumnHeader = new System.Windows.Forms.Panel();
            this.uc_PageControl1 = new UI.CustomControls.uc_PageControl();
            this.SuspendLayout();
            // 
            // pnlItems
            // 
            this.pnlItems.AutoScroll = true;
            this.pnlItems.BackColor = System.Drawing.Color.White;
            this.pnlItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlItems.Location = new System.Drawing.Point(0, 36);
            this.pnlItems.Name = "pnlItems";
            this.pnlItems.Size = new System.Drawing.Size(617, 254);
            this.pnlItems.TabIndex = 8;
            // 
            // pnl_ColumnHeader
            // 
            this.pnl_ColumnHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(251)))), ((int)(((byte)(253)))));
            this.pnl_ColumnHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_ColumnHeader.Location = new System.Drawing.Point(0, 0);
            this.pnl_ColumnHeader.Name = "pnl_ColumnHeader";
            this.pnl_ColumnHeader.Size = new System.Drawing.Size(617, 36);
            this.pnl_ColumnHeader.TabIndex = 6;
            this.pnl_ColumnHeader.Paint += new System.Windows.Forms.PaintEventHandler(this.pnl_ColumnHeader_Paint);
            // 
            // uc_PageControl1
            // 
            this.uc_PageControl1.BackColor = System.Drawing.Color.White;
            this.uc_PageControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.uc_PageControl1.Location = new System.Drawing.Point(0, 290);
            this.uc_PageControl1.Name = "uc_PageControl1";
            this.uc_PageControl1.PageCount = 1;
            this.uc_PageControl1.PageInfo = "共0个车源，当前第1页/共1页";
            this.uc_PageControl1.Size = new System.Drawing.Size(617, 40);
            this.uc_PageControl1.TabIndex = 9;
            this.uc_PageControl1.TotalCount = 0;
            // 
            // ListBoxBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlItems);
            this.Controls.Add(this.uc_PageControl1);
            this.Controls.Add(this.pnl_ColumnHeader);
            this.Name = "ListBoxBase";
            this.Size = new System.Drawing.Size(617, 330);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlItems;
        private UI.CustomControls.uc_PageControl uc_PageControl1;
        protected System.Windows.Forms.Panel pnl_ColumnHeader;
    }
}
