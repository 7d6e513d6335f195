using System.Windows.Forms;

namespace UI.CustomControls
{
    /// <summary>
    /// 标题栏链接（外观由设计器设置）
    /// </summary>
    public class UCLinkLabel : LinkLabel
    {
    }
}
