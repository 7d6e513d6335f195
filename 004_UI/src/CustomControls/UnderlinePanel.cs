/*
 * A BasePanel whose constructor turns on the inherited Underline setting.
 */
using UI.BaseControls;
namespace UI.CustomControls
{
    public class UnderlinePanel : BasePanel
    {
        
        public UnderlinePanel()
        {
            Underline = true;

        }
    }
}
