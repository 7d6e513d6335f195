using System.Drawing;
using System.Windows.Forms;
using UI.BaseForms;
using UI.CustomControls;

namespace UI.Forms
{
    /// <summary>
    /// 提示框：与其它子窗体同样外观的 MessageBox，按 MessageBoxButtons 给出按钮，返回所按按钮的 DialogResult
    /// </summary>
    public class PromptBox : BaseSubForm
    {
        private PromptBox(string text, string caption, MessageBoxButtons buttons)
        {
            Text = caption;
            ShowMinimizeBox = false;
            ShowMyFeedback = false;
            ShowInTaskbar = false;
            ClientSize = new Size(340, 160);
            pnl_Container.Controls.Add(new Label { Text = text, Location = new Point(20, 20), Size = new Size(298, 52) });

            string[] names;
            DialogResult[] results;
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel:
                    names = new[] { "确定", "取消" }; results = new[] { DialogResult.OK, DialogResult.Cancel }; break;
                case MessageBoxButtons.YesNo:
                    names = new[] { "是", "否" }; results = new[] { DialogResult.Yes, DialogResult.No }; break;
                case MessageBoxButtons.YesNoCancel:
                    names = new[] { "是", "否", "取消" }; results = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }; break;
                case MessageBoxButtons.RetryCancel:
                    names = new[] { "重试", "取消" }; results = new[] { DialogResult.Retry, DialogResult.Cancel }; break;
                case MessageBoxButtons.AbortRetryIgnore:
                    names = new[] { "中止", "重试", "忽略" }; results = new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore }; break;
                default:
                    names = new[] { "确定" }; results = new[] { DialogResult.OK }; break;
            }
            // Buttons are centred in a row below the text; the first one is the default.
            int left = (ClientSize.Width - names.Length * 90 + 10) / 2;
            for (int i = 0; i < names.Length; i++)
            {
                var btn = new MyButton { Text = names[i], DialogResult = results[i], Size = new Size(80, 25), Location = new Point(left + i * 90, 80) };
                pnl_Container.Controls.Add(btn);
                if (i == 0) AcceptButton = btn;
            }
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            using (var box = new PromptBox(text, caption, buttons))
            {
                return box.ShowDialog();
            }
        }
    }
}
