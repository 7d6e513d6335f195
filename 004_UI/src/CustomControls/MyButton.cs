/*
 * A flat, borderless button drawn over a stretched green skin image. Its hover and press colors
 * are transparent so the image stays visible, and its focus cues are hidden.
 */
using System.Drawing;
using System.Windows.Forms;

namespace UI.CustomControls
{
    /// <summary>
    /// 自定义按钮
    /// </summary>
    public class MyButton : Button
    {
        public MyButton()
        {
            // Without the Selectable style, clicking the button does not take focus from the
            // current control.
            SetStyle(ControlStyles.Selectable, false);
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            BackgroundImage = Properties.Resources.skin_b_green;
            BackgroundImageLayout = ImageLayout.Stretch;
            Cursor = Cursors.Hand;
            Size = new Size(102, 28);
            ForeColor = Color.White;
            FlatAppearance.MouseDownBackColor = Color.Transparent;
            FlatAppearance.MouseOverBackColor = Color.Transparent;
            FlatAppearance.CheckedBackColor = Color.Transparent;
        }
        /// <summary>
        /// Returning false suppresses the dotted focus rectangle.
        /// </summary>
        protected override bool ShowFocusCues
        {
            get { return false; }
        }
    }
}
