/*
 * Base for list-row controls. Focus paints the row's background in a highlight colour and leaving
 * paints it white, and every paint adds a dotted silver bottom line. A derived row calls
 * InitializeEvent after building its children, so a left click on the row or on a direct child
 * focuses it and raises Enter. Children carry a data property name in Tag, which FindControl, the
 * indexer and SetPropertyValue use to fill them. Assigning ColumnPosList moves each visible child
 * to its column's X position.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace UI.BaseControls {
	public class ItemBase : UserControl {
		const int attachLeft = 5; // 列间隔
		
		/// <summary>
		/// Maps a child's TabIndex, looked up as a boxed int key, to that column's X coordinate.
		/// </summary>
		private Hashtable m_ColumnPosList;
		
		#region //Constructor of Class
		
		public ItemBase() {
			InitializeComponent();
		}
		
		#endregion
		
		#region //public Propeties

        /// <summary>
        /// Setting the table lays out the children at once, so assign it after they exist.
        /// </summary>
        public Hashtable ColumnPosList {
            get { return m_ColumnPosList; }
            set {
                m_ColumnPosList = value;
                InitColumnPos();
            }
        }

        /// <summary>
        /// Also searches nested containers, and yields null when no Tag matches.
        /// </summary>
        public Control this[string dataPropertyName] {
            get { return FindControl(this.Controls, dataPropertyName); } // 按照关键字数据属性名查找控件
        }

		#endregion

		#region //protected Methods of Class 虚方法
        
        #region // UI&魔幻

        /// <summary>
        /// Only controls already in Controls when this runs, and only direct children, get the
        /// mouse handlers.
        /// </summary>
        protected virtual void InitializeEvent() {
            this.Enter += new EventHandler(OnEnter);
            this.Leave += new EventHandler(OnLeave);
            this.MouseDown += new MouseEventHandler(OnMouseDown);
            this.MouseDoubleClick += new MouseEventHandler(OnMouseDoubleClick);
            foreach (Control ctrl in this.Controls) {
                ctrl.MouseDown += new MouseEventHandler(OnMouseDown);
                ctrl.MouseDoubleClick += new MouseEventHandler(OnMouseDoubleClick);
            }
        }

        protected virtual void OnLeave(object sender, EventArgs e) {
            this.BackColor = Color.White;
        }

        protected virtual void OnEnter(object sender, EventArgs e) {
            this.BackColor = Color.FromArgb(0x34, 0x75, 0xB5);
        }

        protected virtual void OnMouseDown(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {
                // Focusing raises Enter, whose handler applies the highlight.
                this.Focus();
            }
        }

        protected virtual void OnMouseDoubleClick(object sender, MouseEventArgs e) {
        }

        // Find Control (including child controls) whose Tag equals the data property name
        public Control FindControl(Control.ControlCollection controls, string dataPropertyName) {
            Control result = null;
            // The loop never stops early, so with several matches the last in collection order
            // wins; a control whose own Tag matches is not searched inside.
            foreach (Control ctrl in controls) {
                if (ctrl.Tag != null && string.Equals(ctrl.Tag.ToString(), dataPropertyName))
                    result = ctrl;
                else if (ctrl.HasChildren) {
                    Control found = FindControl(ctrl.Controls, dataPropertyName);
                    if (found != null)
                        result = found;
                }
            }
            return result;
        }

        // 通过数据属性名"Tag"为控件赋值
        public void SetPropertyValue(string dataPropertyName, string value) {
            Control ctl = this[dataPropertyName];
            if (ctl == null) return;
            ctl.Text = value;
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            // Not disposed: a derived row's OnPaint goes on drawing with it after this returns.
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;
            using (Pen pen = new Pen(System.Drawing.Color.Silver)) {
                pen.DashPattern = new float[] { 1.0F, 2.0F };
                // Height - 1 is the bottom pixel row; the dash pattern draws one unit, then skips
                // two.
                g.DrawLine(pen, 0, this.Height - 1, this.Width, this.Height - 1);
            }
        }

        #endregion

        protected virtual void InitColumnPos() {
            if (m_ColumnPosList == null || m_ColumnPosList.Count == 0) return;
            int x, y;
            foreach (Control ctrl in this.Controls) {
                // Hidden children are skipped and need no table entry.
                if (!ctrl.Visible) continue;
                // For example, a child with TabIndex 2 takes x = ColumnPosList[2] and keeps its
                // Top.
                x = (int)m_ColumnPosList[ctrl.TabIndex];
                y = ctrl.Top;
                ctrl.Location = new Point(x, y);
            }
        }

		#endregion

        #region Code - 10.11 Methods of Class 自动添加

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code - 组件设计器生成的代码

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ItemBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ItemBase";
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

    }
}
