using System.ComponentModel;
using System.Windows.Forms;

namespace AutoUpdate
{
    partial class FrmUpdate
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private Container _components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (!this.isSuccessUpDate)
            {
                System.Windows.Forms.MessageBox.Show(this.errorMsg, "错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }

            if (disposing)
            {
                if (_components != null)
                {
                    _components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmUpdate));
            this._pbTotalProcess = new System.Windows.Forms.ProgressBar();
            this._pbCurrentProcess = new System.Windows.Forms.ProgressBar();
            this._lblTotalFiles = new System.Windows.Forms.Label();
            this._lblFinishProcess = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _pbTotalProcess
            // 
            this._pbTotalProcess.Location = new System.Drawing.Point(12, 26);
            this._pbTotalProcess.Name = "_pbTotalProcess";
            this._pbTotalProcess.Size = new System.Drawing.Size(400, 17);
            this._pbTotalProcess.TabIndex = 6;
            // 
            // _pbCurrentProcess
            // 
            this._pbCurrentProcess.Location = new System.Drawing.Point(12, 71);
            this._pbCurrentProcess.Name = "_pbCurrentProcess";
            this._pbCurrentProcess.Size = new System.Drawing.Size(400, 17);
            this._pbCurrentProcess.TabIndex = 6;
            // 
            // _lblTotalFiles
            // 
            this._lblTotalFiles.AutoSize = true;
            this._lblTotalFiles.Location = new System.Drawing.Point(169, 10);
            this._lblTotalFiles.Name = "_lblTotalFiles";
            this._lblTotalFiles.Size = new System.Drawing.Size(41, 12);
            this._lblTotalFiles.TabIndex = 7;
            this._lblTotalFiles.Text = "label1";
            // 
            // _lblFinishProcess
            // 
            this._lblFinishProcess.AutoSize = true;
            this._lblFinishProcess.Location = new System.Drawing.Point(12, 56);
            this._lblFinishProcess.Name = "_lblFinishProcess";
            this._lblFinishProcess.Size = new System.Drawing.Size(41, 12);
            this._lblFinishProcess.TabIndex = 7;
            this._lblFinishProcess.Text = "label1";
            // 
            // FrmUpdate
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(424, 113);
            this.ControlBox = false;
            this.Controls.Add(this._lblFinishProcess);
            this.Controls.Add(this._lblTotalFiles);
            this.Controls.Add(this._pbCurrentProcess);
            this.Controls.Add(this._pbTotalProcess);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmUpdate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "自动更新";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmUpdate_FormClosing);
            this.Load += new System.EventHandler(this.FrmUpdate_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ProgressBar _pbTotalProcess;
        private ProgressBar _pbCurrentProcess;
        private Label _lblTotalFiles;
        private Label _lblFinishProcess;

    }
}
