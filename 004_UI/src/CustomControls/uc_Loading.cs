using System.ComponentModel;
using System.Windows.Forms;

namespace UI.CustomControls
{
    public partial class uc_Loading : System.Windows.Forms.UserControl
    {
        public uc_Loading()
        {
            InitializeComponent();
        }

        [Browsable(true)]
        public override string Text
        {
            get
            {
                return lblText.Text;
            }
            set
            {
                lblText.Text = value;
                // The label autosizes, so the control resizes to the label's right edge: icon, gap
                // and new text.
                this.Width = lblText.Right;
            }
        }
    }
}
