using System.Windows.Forms;

namespace UI.CustomControls
{
    /// <summary>
    /// 分页按钮（首页、上一页、下一页、尾页；外观由设计器设置）
    /// </summary>
    public class PageNoButton : Button
    {
    }
}
