/*
 * Lists the rows of a data source as stacked item controls in a scrolling panel, below a painted
 * column header and above a page control. Setting DataSource clears the panel and rebuilds it: for
 * each row an ItemType instance is created, filled property by property, tagged with its row and
 * placed by index. ItemType must be set before DataSource, since setting ItemType triggers no
 * rebuild. ShowLoading posts a loading indicator that appears only if nothing has filled the panel
 * by the time the posted callback runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Threading;

namespace UI.BaseControls
{
    public partial class ListBoxBase : UserControl
    {
        public ListBoxBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Instances are created by full name from the type's own assembly; an instance that isn't
        /// an ItemBase is skipped, so such a type yields an empty list.
        /// </summary>
        Type _ItemType;
        /// <summary>
        /// 通过类型生成实例填充列表
        /// 实例类型必页继承自ItemBase
        /// </summary>
        public Type ItemType
        {
            get { return _ItemType; }
            set { _ItemType = value; }
        }

        /// <summary>
        /// The same table reference is handed to every item built afterwards; replacing it later
        /// doesn't reach items already in the panel.
        /// </summary>
        Hashtable _ColumnPosList;
        public Hashtable ColumnPosList
        {
            get { return _ColumnPosList; }
            set { _ColumnPosList = value; }
        }

        /// <summary>
        /// Typed as object; callers must cast it to the panel's control collection to use it.
        /// </summary>
        public object Items
        {
            get
            {
                return pnlItems.Controls;
            }
        }

        public UI.CustomControls.uc_PageControl PageControl
        {
            get
            {
                return uc_PageControl1;
            }
        }

        public void ShowLoading()
        {
            if (pnlItems.Controls.Count > 0)
                pnlItems.Controls.Clear();
            // Must be called on the UI thread, where Current is the Windows Forms context that
            // runs the posted callback.
            SynchronizationContext sc = SynchronizationContext.Current;
             sc.Post(delegate(object obj)
            {
                UI.CustomControls.uc_Loading loading = new UI.CustomControls.uc_Loading();
                loading.Text = "正在加载中，请稍候。";
                // Centres the indicator across the panel: a 141-wide indicator in the 617-wide
                // panel gives h = (617 - 141) / 2 = 238.
                int h = (pnlItems.Width - loading.Width) / 2;
                int v = 50;
                loading.Location = new Point(h, v);
                // If DataSource filled the panel before this callback ran, the indicator is
                // discarded.
                if (pnlItems.Controls.Count == 0)
                    pnlItems.Controls.Add(loading);
                else
                    loading.Dispose();
            }, null);
        }

        /// <summary>
        /// Focuses the item panel rather than the control itself.
        /// </summary>
        public void Select()
        {
            pnlItems.Select();
        }

        object dataSource = null;
        public object DataSource
        {
            get
            {
                return dataSource;
            }
            set
            {
                // Clearing first means a null or empty source leaves an empty panel.
                pnlItems.Controls.Clear();
                dataSource = value;
                RefreshItems();
            }
        }

        private void RefreshItems()
        {
            if (ItemType == null)
                return;
            // Null passes this check and stops at the empty-list return.
            if (dataSource != null && !(dataSource is IList) && !(dataSource is IListSource))
            {
                throw new ArgumentException("数据源错误。");
            }
            // An IListSource, such as a data table, gives its rows through GetList.
            IList list = dataSource is IListSource ? ((IListSource)dataSource).GetList() : dataSource as IList;
            if (list == null || list.Count == 0)
                return;
            for (int i = 0; i < list.Count; i++)
            {
                object item = list[i];
                // Every public property (for a data row, every column) is passed by name as a
                // string; null values become empty strings.
                PropertyDescriptorCollection pis = TypeDescriptor.GetProperties(item);
                ItemBase ctrl = ItemType.Assembly.CreateInstance(ItemType.FullName) as ItemBase;
                if (ctrl == null)
                    continue;
                foreach (PropertyDescriptor pi in pis)
                {
                    object o = pi.GetValue(item);
                    string v = o == null ? string.Empty : o.ToString();
                    ctrl.SetPropertyValue(pi.Name, v);
                }
                ctrl.Tag = item;
                ctrl.Width = pnlItems.Width - 18;
                // Rows stack by index times each item's own height, so they line up only when all
                // instances share one height; at height 30 the third row (i = 2) sits at y = 60.
                ctrl.Location = new Point(0, i * ctrl.Height);
                pnlItems.Controls.Add(ctrl);
                // Assigned after the item joins the panel.
                ctrl.ColumnPosList = ColumnPosList;
            }
        }

        /// <summary>
        /// Draws two silver rules, one pixel in from the top and bottom: on the 36-high header at y
        /// = 1 and y = 35.
        /// </summary>
        private void pnl_ColumnHeader_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            using (Pen p = new Pen(Color.Silver))
            {
                Control ctrl = sender as Control;
                g.DrawLine(p, 0, 1, ctrl.Width, 1);
                g.DrawLine(p, 0, ctrl.Height - 1, ctrl.Width, ctrl.Height - 1);
            }
        }
    }
}
