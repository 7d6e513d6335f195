/*
 * Shows text in a BaseSubForm frame in place of MessageBox.Show. The static Show method builds a
 * private PromptBox, shows it modally and disposes it afterwards; whatever buttons argument is
 * passed, the box offers the single 确定 button.
 */
using System.Drawing;
using System.Windows.Forms;
using UI.BaseForms;
using UI.CustomControls;

namespace UI.Forms
{
    /// <summary>
    /// 提示框：与其它子窗体同样外观的 MessageBox，只有确定按钮
    /// </summary>
    public class PromptBox : BaseSubForm
    {
        private PromptBox(string text, string caption)
        {
            Text = caption;
            ShowMinimizeBox = false;
            ShowMyFeedback = false;
            ShowInTaskbar = false;
            ClientSize = new Size(340, 160);
            pnl_Container.Controls.Add(new Label { Text = text, Location = new Point(20, 20), Size = new Size(298, 52) });

            // One 确定 button, centred below the text, is the default.
            var btn = new MyButton { Text = "确定", DialogResult = DialogResult.OK, Size = new Size(80, 25), Location = new Point(130, 80) };
            pnl_Container.Controls.Add(btn);
            // With AcceptButton set, pressing Enter closes the box with OK.
            AcceptButton = btn;
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            using (var box = new PromptBox(text, caption))
            {
                // Clicking the button returns OK; closing the box by the caption button returns
                // Cancel, as for any modal form.
                return box.ShowDialog();
            }
        }
    }
}
