/*
 * Row for one personal car listing: the PersonalCarInfo is read from the row's Tag, while each
 * label's Tag names the data property SetPropertyValue fills. The constructor builds the labels
 * before InitializeEvent so the base class can hook them. Focus turns the text white and leaving
 * turns it black. A left double-click or the view link opens a modal detail form, and the follow
 * link toggles the follow state through MyAttentionDal.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Utility.Data.CarData;
using Utility;
using UI.Forms;

namespace UI.CustomControls {
    public class PersonalCarInfoItem : BaseControls.ItemBase {
        public PersonalCarInfoItem() {
            InitializeComponent();
            InitializeEvent();
        }

        #region //override events

        /// <summary>
        /// Overrides Control.OnEnter; the base call raises Enter, whose ItemBase handler sets the
        /// background before the text colour changes here.
        /// </summary>
        protected override void OnEnter(EventArgs e) {
            base.OnEnter(e);
            SetControlForeColor(this.Controls, Color.White, true);
        }

        protected override void OnLeave(EventArgs e) {
            base.OnLeave(e);
            SetControlForeColor(this.Controls, Color.Black, false);
        }

        protected override void OnMouseDoubleClick(object sender, MouseEventArgs e) {
            base.OnMouseDoubleClick(sender, e);
            if (e.Button == MouseButtons.Left) {
                ViewCar();
            }
        }

        #endregion

        #region // Properties - Private

        // 根据选中状态设置控件字体色 // 含子控件
        private void SetControlForeColor(Control.ControlCollection controls, Color color, bool focused) {
            foreach (Control ctrl in controls) {
                // Skipped by name so the price keeps its designer red in both states.
                if (ctrl.Name.Equals("lblPrice")) continue;
                // Links draw with LinkColor; on leave they return to the designer's LinkColor, the
                // same 0x34, 0x75, 0xB5 value.
                if (ctrl is LinkLabel) {
                    if (focused)
                        ((LinkLabel)ctrl).LinkColor = color;
                    else
                        ((LinkLabel)ctrl).LinkColor = Color.FromArgb(0x34, 0x75, 0xB5);
                }
                else if (ctrl.HasChildren)
                    SetControlForeColor(ctrl.Controls, color, focused);
                else
                    ctrl.ForeColor = color;
            }
        }

        #endregion

        #region //userControl events

        // 查看车源信息
        private void lblViewCar_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            ViewCar();
        }

        private void ViewCar() {
            try {
                // Nothing happens when Tag is unset or holds another type.
                PersonalCarInfo info = this.Tag as PersonalCarInfo;
                if (info == null) return;
                using (var form = new FormViewCarInfo(info.Id) { Text = "全网个人车源详情页" })
                    form.ShowDialog();
            }
            catch (Exception ex) {
                // Errors opening the form are logged under this row's type and not rethrown.
                Log.Error(this.GetType(), ex);
            }
        }

        // 关注、取消关注
        private void lblAttention_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            PersonalCarInfo info = this.Tag as PersonalCarInfo;
            if (info == null) return;
            LinkLabel lbl = (LinkLabel)sender;

            // The link text is the only follow state: exactly 关注 means not followed, and any other
            // text, including what SetPropertyValue writes via the AttentionStutusName tag, takes
            // the remove path.
            if (string.Equals(lbl.Text, "关注")) {
                // The text flips only when the DAL call reports success.
                if (DAL.MyAttentionDal.AddAttention(info.Id)) {
                    lblAttention.Text = "取消关注";
                }
            }
            else {
                if (DAL.MyAttentionDal.DelAttention(info.Id)) {
                    lblAttention.Text = "关注";
                }
            }
        }

        #endregion

        #region Code - 10.11 Methods 自动添加

        protected override void Dispose(bool disposing) {
        	if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
        }

        #region Code - 组件设计器生成的代码

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Labels use TabIndex 0 to 5 and pnlOperate 6, so ColumnPosList needs those keys; the
        /// designer X positions hold until it is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.lblDatetime = new System.Windows.Forms.Label();
            this.lblSource = new System.Windows.Forms.Label();
            this.lblPrice = new System.Windows.Forms.Label();
            this.lblCarInfo = new System.Windows.Forms.Label();
            this.lblPhone = new System.Windows.Forms.Label();
            this.lblViewCar = new System.Windows.Forms.LinkLabel();
            this.lblAttention = new System.Windows.Forms.LinkLabel();
            this.pnlOperate = new System.Windows.Forms.Panel();
            this.pnlOperate.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(543, 12);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(29, 12);
            this.lblName.TabIndex = 4;
            this.lblName.Tag = "ContactName";
            this.lblName.Text = "姓名";
            // 
            // lblDatetime
            // 
            this.lblDatetime.AutoSize = true;
            this.lblDatetime.Location = new System.Drawing.Point(453, 12);
            this.lblDatetime.Name = "lblDatetime";
            this.lblDatetime.Size = new System.Drawing.Size(29, 12);
            this.lblDatetime.TabIndex = 3;
            this.lblDatetime.Tag = "Time";
            this.lblDatetime.Text = "时间";
            // 
            // lblSource
            // 
            this.lblSource.AutoSize = true;
            this.lblSource.Location = new System.Drawing.Point(370, 12);
            this.lblSource.Name = "lblSource";
            this.lblSource.Size = new System.Drawing.Size(29, 12);
            this.lblSource.TabIndex = 2;
            this.lblSource.Tag = "Source";
            this.lblSource.Text = "来源";
            // 
            // lblPrice
            // 
            this.lblPrice.AutoSize = true;
            this.lblPrice.ForeColor = System.Drawing.Color.Red;
            this.lblPrice.Location = new System.Drawing.Point(276, 12);
            this.lblPrice.Name = "lblPrice";
            this.lblPrice.Size = new System.Drawing.Size(41, 12);
            this.lblPrice.TabIndex = 1;
            this.lblPrice.Tag = "Price";
            this.lblPrice.Text = "预售价";
            // 
            // lblCarInfo
            // 
            this.lblCarInfo.AutoSize = true;
            this.lblCarInfo.Location = new System.Drawing.Point(15, 12);
            this.lblCarInfo.Name = "lblCarInfo";
            this.lblCarInfo.Size = new System.Drawing.Size(53, 12);
            this.lblCarInfo.TabIndex = 0;
            this.lblCarInfo.Tag = "BasicInfo";
            this.lblCarInfo.Text = "基本信息";
            // 
            // lblPhone
            // 
            this.lblPhone.AutoSize = true;
            this.lblPhone.Location = new System.Drawing.Point(620, 12);
            this.lblPhone.Name = "lblPhone";
            this.lblPhone.Size = new System.Drawing.Size(53, 12);
            this.lblPhone.TabIndex = 5;
            this.lblPhone.Tag = "PhoneNumber";
            this.lblPhone.Text = "联系电话";
            // 
            // lblViewCar
            // 
            this.lblViewCar.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.lblViewCar.AutoSize = true;
            this.lblViewCar.BackColor = System.Drawing.Color.Transparent;
            this.lblViewCar.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(117)))), ((int)(((byte)(181)))));
            this.lblViewCar.Location = new System.Drawing.Point(3, 0);
            this.lblViewCar.Name = "lblViewCar";
            this.lblViewCar.Size = new System.Drawing.Size(53, 12);
            this.lblViewCar.TabIndex = 0;
            this.lblViewCar.TabStop = true;
            this.lblViewCar.Text = "查看车源";
            this.lblViewCar.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblViewCar_LinkClicked);
            // 
            // lblAttention
            // 
            this.lblAttention.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.lblAttention.AutoSize = true;
            this.lblAttention.BackColor = System.Drawing.Color.Transparent;
            this.lblAttention.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(52)))), ((int)(((byte)(117)))), ((int)(((byte)(181)))));
            this.lblAttention.Location = new System.Drawing.Point(62, 0);
            this.lblAttention.Name = "lblAttention";
            this.lblAttention.Size = new System.Drawing.Size(29, 12);
            this.lblAttention.TabIndex = 1;
            this.lblAttention.TabStop = true;
            this.lblAttention.Tag = "AttentionStutusName";
            this.lblAttention.Text = "关注";
            this.lblAttention.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblAttention_LinkClicked);
            // 
            // pnlOperate
            // 
            this.pnlOperate.Controls.Add(this.lblViewCar);
            this.pnlOperate.Controls.Add(this.lblAttention);
            this.pnlOperate.Location = new System.Drawing.Point(694, 12);
            this.pnlOperate.Name = "pnlOperate";
            this.pnlOperate.Size = new System.Drawing.Size(144, 12);
            this.pnlOperate.TabIndex = 6;
            // 
            // PersonalCarInfoItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlOperate);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblDatetime);
            this.Controls.Add(this.lblSource);
            this.Controls.Add(this.lblPrice);
            this.Controls.Add(this.lblCarInfo);
            this.Controls.Add(this.lblPhone);
            this.Name = "PersonalCarInfoItem";
            this.Size = new System.Drawing.Size(966, 36);
            this.pnlOperate.ResumeLayout(false);
            this.pnlOperate.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblDatetime;
        private System.Windows.Forms.Label lblSource;
        private System.Windows.Forms.Label lblPrice;
        private System.Windows.Forms.Label lblCarInfo;
        private System.Windows.Forms.Label lblPhone;
        private System.Windows.Forms.LinkLabel lblViewCar;
        private System.Windows.Forms.LinkLabel lblAttention;
        private System.Windows.Forms.Panel pnlOperate;

        #endregion

        #endregion
    }
}
