using System.Windows.Forms;

namespace TelreTro
{
    /// <summary>
    /// Small "please wait" box. Callers Show() it without a dialog loop, call DoEvents so it
    /// paints, run their work, and then Close() it.
    /// </summary>
    public partial class frmWait : Form
    {
        public frmWait()
        {
            InitializeComponent();
        }
    }
}
