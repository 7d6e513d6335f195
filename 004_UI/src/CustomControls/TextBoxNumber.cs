/*
 * A text box that throws away typed characters other than digits and control keys, plus one
 * decimal point when Type is Decimal.
 */
using System.Windows.Forms;

namespace UI.CustomControls
{
    /// <summary>
    /// 数字输入框：Interger 只接受数字，Decimal 另接受一个小数点
    /// </summary>
    public class TextBoxNumber : TextBox
    {
        public NumberType Type { get; set; }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            char c = e.KeyChar;
            // Control keys (backspace, copy, paste) pass through.
            if (char.IsControl(c) || (c >= '0' && c <= '9'))
                return;
            // The check looks at the current Text, so with "1.5" already typed a second '.' is
            // rejected.
            if (Type == NumberType.Decimal && c == '.' && !Text.Contains("."))
                return;
            e.Handled = true;
        }
    }
}
