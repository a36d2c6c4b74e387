/*
 * Resizable window showing one public, read-only data grid.
 */
namespace TelreTro
{
    using System.Windows.Forms;
    using System.IO.Ports;

    public partial class frmSpreadView : Form
    {
        public frmSpreadView()
        {
            this.InitializeComponent();
        }
    }
}
