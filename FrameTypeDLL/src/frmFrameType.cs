/*
 * Shows five frame-type diagrams (VT1, PL1, SC2, PLP, OBJ). Hovering a diagram shows a tooltip
 * listing its required points, clicking opens an enlarged copy in a modal frmFrameZoom, and its
 * check box selects that type. Hover handlers write the tooltip text into the shared TTMsg field
 * and leave handlers clear it, so a click passes on whatever text the last hover left there. The
 * check boxes behave as a single-choice group, and the chosen code is held in txtFrameSelected,
 * which FrameSelected exposes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FrameTypeDLL
{
    public partial class frmFrameType : Form
    {
        public frmFrameType()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Carriage return plus line feed, used to break the tooltip text into lines.
        /// </summary>
        string CrLf = "\x0D" + "\x0A";
        /// <summary>
        /// Text of the diagram last hovered: set by each MouseHover handler, emptied by each
        /// MouseLeave handler, and read by the Click handlers.
        /// </summary>
        string TTMsg = "";
        private void frmFrameType_Load(object sender, EventArgs e)
        {
            // Load runs when the form is first shown, so a code assigned through FrameSelected
            // before then is cleared here.
            txtFrameSelected.Text = "";
        }

        private void toolTip1_Popup(object sender, PopupEventArgs e)
        {

        }

        /// <summary>
        /// The first assignment replaces any earlier text, and the tooltip is anchored to this
        /// picture box.
        /// </summary>
        private void picbxVT1_MouseHover(object sender, EventArgs e)
        {
            TTMsg =           "-VECTOR VT1-" + CrLf;
            TTMsg = TTMsg + "Required:"     + CrLf;
            TTMsg = TTMsg + "3 ICS Points"  + CrLf;
            TTMsg +=        "  <@ object: ORIGIN, +Axis1, Plane of +Axis1/+Axis2>";
            toolTip1.Show(TTMsg, picbxVT1);
            // The designer starts the tooltip inactive; it is switched on here and off again in
            // the matching MouseLeave handler.
            toolTip1.Active = true;
        }

        /// <summary>
        /// Emptying TTMsg means a click made before the next hover event fires passes an empty
        /// string to the zoom window.
        /// </summary>
        private void picbxVT1_MouseLeave(object sender, EventArgs e)
        {
            toolTip1.Active = false;
            TTMsg = "";
        }

        private void picbxPL1_MouseHover(object sender, EventArgs e)
        {

            TTMsg =           "-PLANE PL1-" + CrLf;
            TTMsg = TTMsg + "Required:"     + CrLf;
            TTMsg = TTMsg + "2 ICS Points"  + CrLf;
            TTMsg = TTMsg + "  <@ object: ORIGIN, Plane of +Axis1/+Axis2>;" + CrLf;
            TTMsg +=        "  Axis2 same direction & parallel to ICS Z";
            toolTip1.Show(TTMsg, picbxPL1);
            toolTip1.Active = true;
        }

        private void picbxPL1_MouseLeave(object sender, EventArgs e)
        {
            toolTip1.Active = false;
            TTMsg = "";
        }

        /// <summary>
        /// Same pattern as VT1 with the SC2 text; the _1 suffix matches the name wired in the
        /// designer.
        /// </summary>
        private void picbxSC2_MouseHover_1(object sender, EventArgs e)
        {

            TTMsg =           "-PLANE SC2-" + CrLf;
            TTMsg = TTMsg + "Required:"     + CrLf;
            TTMsg = TTMsg + "2 or more ICS & Object Points"  + CrLf;
            TTMsg = TTMsg + "  <@ object: (x',y',z') All known>;" + CrLf;
            TTMsg = TTMsg + "  Z' same direction & parallel to ICS Z" + CrLf;
            TTMsg +=        "  Best-Fits provided.";
            toolTip1.Show(TTMsg, picbxSC2);
            toolTip1.Active = true;
        }

        private void picbxSC2_MouseLeave_1(object sender, EventArgs e)
        {
            toolTip1.Active = false;
            TTMsg = "";
        }

        private void picbxPLP_MouseHover(object sender, EventArgs e)
        {
            TTMsg =           "-Point.Line.Plane PLP-" + CrLf;
            TTMsg = TTMsg +   "Required:"     + CrLf;
            TTMsg = TTMsg +   "6 or more ICS Points"            + CrLf;
            TTMsg = TTMsg + "  <@ object: ORIGIN, +Axis1, Axis2 direction, 'clock' plane>" + CrLf;
            TTMsg +=          "  Plane & 'clock' defined by points best-fit.";
            toolTip1.Show(TTMsg, picbxPLP);
            toolTip1.Active = true;
        }

        private void picbxPLP_MouseLeave(object sender, EventArgs e)
        {
            toolTip1.Active = false;
            TTMsg = "";
        }

        private void picbxOBJ_MouseHover(object sender, EventArgs e)
        {
            TTMsg =           "-Object OBJ-" + CrLf;
            TTMsg = TTMsg +   "Required:"     + CrLf;
            TTMsg = TTMsg +   "3 or more ICS & Object Points"            + CrLf;
            TTMsg = TTMsg + "  <@ object: (x',y',z') All known>;" + CrLf;
            TTMsg +=          "  Axes defined by all points best-fit.";
            toolTip1.Show(TTMsg, picbxOBJ);
            toolTip1.Active = true;
        }

        private void picbxOBJ_MouseLeave(object sender, EventArgs e)
        {
            toolTip1.Active = false;
            TTMsg = "";
        }

        /// <summary>
        /// Finds the zoom window's box by the name picbxZOOM, sets this diagram as its stretched
        /// background, and stores the current TTMsg in its Tag for the zoom tooltip.
        /// </summary>
        private void picbxVT1_Click(object sender, EventArgs e)
        {
            Form frmZoom = new frmFrameZoom();
            // Only the form's top-level controls are searched, and break stops at the first match.
            foreach (Control ctl in frmZoom.Controls)
            {
                if (ctl.Name == "picbxZOOM")
                {
                    ctl.BackgroundImage = picbxVT1.Image;
                    ctl.Tag = TTMsg;
                    break;
                }
            }
            // ShowDialog blocks until the zoom window closes; a modally shown form is not disposed
            // on close, so it is disposed here.
            frmZoom.ShowDialog();
            frmZoom.Dispose();
        }

        private void picbxPL1_Click(object sender, EventArgs e)
        {
            Form frmZoom = new frmFrameZoom();
            foreach (Control ctl in frmZoom.Controls)
            {
                if (ctl.Name == "picbxZOOM")
                {
                    ctl.BackgroundImage = picbxPL1.Image;
                    ctl.Tag = TTMsg;
                    break;
                }
            }
            frmZoom.ShowDialog();
            frmZoom.Dispose();
        }

        private void picbxSC2_Click(object sender, EventArgs e)
        {
            Form frmZoom = new frmFrameZoom();
            foreach (Control ctl in frmZoom.Controls)
            {
                if (ctl.Name == "picbxZOOM")
                {
                    ctl.BackgroundImage = picbxSC2.Image;
                    ctl.Tag = TTMsg;
                    break;
                }
            }
            frmZoom.ShowDialog();
            frmZoom.Dispose();
        }

        private void picbxPLP_Click(object sender, EventArgs e)
        {
            Form frmZoom = new frmFrameZoom();
            foreach (Control ctl in frmZoom.Controls)
            {
                if (ctl.Name == "picbxZOOM")
                {
                    ctl.BackgroundImage = picbxPLP.Image;
                    ctl.Tag = TTMsg;
                    break;
                }
            }
            frmZoom.ShowDialog();
            frmZoom.Dispose();
        }

        private void picbxOBJ_Click(object sender, EventArgs e)
        {
            Form frmZoom = new frmFrameZoom();
            foreach (Control ctl in frmZoom.Controls)
            {
                if (ctl.Name == "picbxZOOM")
                {
                    ctl.BackgroundImage = picbxOBJ.Image;
                    ctl.Tag = TTMsg;
                    break;
                }
            }
            frmZoom.ShowDialog();
            frmZoom.Dispose();
        }

        /// <summary>
        /// Holds "VT1", "PL1", "SC2", "PLP", "OBJ", or empty when nothing is checked; setting it
        /// changes only the text, not the check boxes.
        /// </summary>
        public string FrameSelected
        {
            get { return this.txtFrameSelected.Text; }
            set { this.txtFrameSelected.Text = value; }
        }

        /// <summary>
        /// Unchecking another box raises its CheckedChanged only if it was checked, and its handler
        /// then clears the text. That is why the code is written last. Example: with PL1 checked,
        /// checking VT1 unchecks PL1, PL1's handler empties the text, then VT1 is written.
        /// </summary>
        private void chkbxVT1_CheckedChanged(object sender, EventArgs e)
        {
            if (chkbxVT1.CheckState == System.Windows.Forms.CheckState.Checked)
            {
                chkbxPL1.Checked = false;
                chkbxSC2.Checked = false;
                chkbxPLP.Checked = false;
                chkbxOBJ.Checked = false;
                txtFrameSelected.Text = "VT1";
            }
            else
            {
                // Reached when this box is unchecked by the user or by another box's handler; in
                // the second case the other handler overwrites the text afterwards.
                txtFrameSelected.Text = "";
            }
        }

        /// <summary>
        /// Same single-choice rule as chkbxVT1_CheckedChanged, for PL1.
        /// </summary>
        private void chkbxPL1_CheckedChanged(object sender, EventArgs e)
        {
            if (chkbxPL1.CheckState == System.Windows.Forms.CheckState.Checked)
            {
                chkbxVT1.Checked = false;
                chkbxSC2.Checked = false;
                chkbxPLP.Checked = false;
                chkbxOBJ.Checked = false;
                txtFrameSelected.Text = "PL1";
            }
            else
            {
                txtFrameSelected.Text = "";
            }
        }

        /// <summary>
        /// Same single-choice rule, for SC2.
        /// </summary>
        private void chkbxSC2_CheckedChanged(object sender, EventArgs e)
        {
            if (chkbxSC2.CheckState == System.Windows.Forms.CheckState.Checked)
            {
                chkbxVT1.Checked = false;
                chkbxPL1.Checked = false;
                chkbxPLP.Checked = false;
                chkbxOBJ.Checked = false;
                txtFrameSelected.Text = "SC2";
            }
            else
            {
                txtFrameSelected.Text = "";
            }
        }

        /// <summary>
        /// Same single-choice rule, for PLP.
        /// </summary>
        private void chkbxPLP_CheckedChanged(object sender, EventArgs e)
        {
            if (chkbxPLP.CheckState == System.Windows.Forms.CheckState.Checked)
            {
                chkbxVT1.Checked = false;
                chkbxPL1.Checked = false;
                chkbxSC2.Checked = false;
                chkbxOBJ.Checked = false;
                txtFrameSelected.Text = "PLP";
            }
            else
            {
                txtFrameSelected.Text = "";
            }
        }

        /// <summary>
        /// Same single-choice rule, for OBJ.
        /// </summary>
        private void chkbxOBJ_CheckedChanged(object sender, EventArgs e)
        {
            if (chkbxOBJ.CheckState == System.Windows.Forms.CheckState.Checked)
            {
                chkbxVT1.Checked = false;
                chkbxPL1.Checked = false;
                chkbxSC2.Checked = false;
                chkbxPLP.Checked = false;
                txtFrameSelected.Text = "OBJ";
            }
            else
            {
                txtFrameSelected.Text = "";
            }


        }
    }
}
