using System;
using System.Windows.Forms;

namespace TelreTro
{
    /// <summary>
    /// General text window: the caller sets Text and txtBox1.Text and shows it with ShowDialog or
    /// Show. button1..button6 are optional actions the caller may hide; a click records the
    /// button's number in checkedButton and closes the window.
    /// </summary>
    public partial class frmTextViewer : Form
    {
        public int checkedButton = 0;

        public frmTextViewer()
        {
            InitializeComponent();
        }

        private void button_Click(object sender, EventArgs e)
        {
            // button1 .. button6 carry their number in Tag.
            checkedButton = Convert.ToInt32(((Button)sender).Tag);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
