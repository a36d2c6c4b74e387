/*
 * Shows one frame diagram enlarged in a window filled by picbxZOOM; hovering it shows the text the
 * opener stored in its Tag.
 */
using System;
using System.Windows.Forms;

namespace FrameTypeDLL
{
    public partial class frmFrameZoom : Form
    {
        public frmFrameZoom()
        {
            InitializeComponent();
        }


        private void picbxZOOM_Click(object sender, EventArgs e)
        {

        }

        private void frmFrameZoom_MouseHover(object sender, EventArgs e)
        {

        }

        private void picbxZOOM_MouseHover(object sender, EventArgs e)
        {
            toolTipZOOM.Show(picbxZOOM.Tag.ToString(), picbxZOOM);
            toolTipZOOM.Active = true;
        }
    }
}
