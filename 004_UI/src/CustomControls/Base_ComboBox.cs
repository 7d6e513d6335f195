/*
 * Owner-draw combo painting: background, then the item's display text cut with an ellipsis, then
 * the focus rectangle; it takes effect only when DrawMode is an owner-draw mode.
 */
using System.Windows.Forms;

namespace UI.CustomControls
{
    /// <summary>
    /// 自绘下拉框：每一项画出其显示文本（DisplayMember）
    /// </summary>
    public class Base_ComboBox : ComboBox
    {
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            // Index is -1 when the box paints with no item, so only the background and focus
            // rectangle are drawn.
            if (e.Index >= 0)
            {
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, e.Bounds, e.ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
