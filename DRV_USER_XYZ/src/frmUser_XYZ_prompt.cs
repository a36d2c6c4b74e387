/*
 * Collects one point as X, Y and Z coordinates in a chosen unit, which may be typed, pasted as
 * comma-separated text or picked from a text file through frmPickPoint. On OK the coordinates are
 * scaled to inches, and CalcHVD turns them into a horizontal angle and a vertical angle in gons
 * and a distance, left as strings in NH, NV and SD. The unit choice and the pick-file path are
 * kept in Settings1 user settings and restored in the Load handler. Cancel and any failed
 * calculation leave NH, NV and SD at "0".
 */
using DRV_USER_XYZ.Properties;
using Klik.Windows.Forms.SizeLib.v3;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DRV_USER_XYZ
{
    public class frmUser_XYZ_prompt : Form
    {
        /// <summary>
        /// Set only by the four unit radio-button handlers and written to Settings1 when OK accepts
        /// the entry; empty until a radio button is checked.
        /// </summary>
        public string DistanceMeasurementUnit = "";
        /// <summary>
        /// The Pick From File button reads the path from lblFilespec, not from this field.
        /// </summary>
        public string aPickFilespec;
        /// <summary>
        /// Results as text; each is "0" after Cancel, a rejected entry or a status "86"
        /// calculation.
        /// </summary>
        public string NH = "";
        public string NV = "";
        public string SD = "";
        private IContainer components = null;
        private GroupBox groupBox1;
        private RadioButton rbCMU_Meter;
        private RadioButton rbCMU_MM;
        private RadioButton rbCMU_Foot;
        private RadioButton rbCMU_Inch;
        private Label label1;
        private TextBox txtX;
        private TextBox txtY;
        private Label label2;
        private TextBox txtZ;
        private Label lblD;
        private ToolTip toolTip1;
        private Button btnCancel;
        private Button btnOK;
        private SLResizer slResizer1;
        private PictureBox pictureBox1;
        private Button btnSelectFilespec;
        private Label lblFilespec;
        private Button btnPickFromFile;
        private OpenFileDialog openFileDialog1;

        public frmUser_XYZ_prompt()
        {
            //
            // Required for Windows Form Designer support
            //

            this.InitializeComponent();
        }

        /// <summary>
        /// Resets the outputs first so a rejected attempt never leaves older results in NH, NV and
        /// SD.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            this.NH = "0";
            this.NV = "0";
            this.SD = "0";
            bool unitSelected = false;
            if (this.rbCMU_Inch.Checked)
                unitSelected = true;
            if (this.rbCMU_Foot.Checked)
                unitSelected = true;
            if (this.rbCMU_MM.Checked)
                unitSelected = true;
            if (this.rbCMU_Meter.Checked)
                unitSelected = true;
            double x = 0.0;
            bool xParsed = double.TryParse(this.txtX.Text, out x);
            double y = 0.0;
            bool yParsed = double.TryParse(this.txtY.Text, out y);
            double z = 0.0;
            bool zParsed = double.TryParse(this.txtZ.Text, out z);
            // The non-short-circuit | evaluates every flag. On rejection the form stays open so
            // the user can correct the entry; TryParse uses the current culture.
            if (!xParsed | !yParsed | !zParsed | !unitSelected)
            {
                this.NH = "0";
                this.NV = "0";
                this.SD = "0";
                MessageBox.Show("Problem with your data entry;\r\n" +
                    "Procedure Terminated.", "DRV_USER_XYZ:");
            }
            else
            {
                string aStatus = "";
                string strH1 = "";
                string strD = "";
                string strH2 = "";
                string strV2 = "";
                string strV1 = "";
                // Coordinates become inches, the unit the caller expects of SD, as the HVD
                // prompt converts: a foot is 12 in, 25.4 mm make an inch, a meter is 1000/25.4 in.
                double toInch = this.rbCMU_Foot.Checked ? 12d : this.rbCMU_MM.Checked ? 1d / 25.4 : this.rbCMU_Meter.Checked ? 39.37007874015748 : 1d;
                // CalcHVD only ever receives inch values; H2 and V2 come back but are not kept by
                // the form.
                this.CalcHVD(x * toInch, y * toInch, z * toInch, out strD, out strH1, out strV1, out strH2, out strV2, out aStatus);
                // Status "86" marks a vertical angle that fits no branch of CalcHVD. The origin
                // sets no status and returns all zeros, so it passes as a success.
                if (aStatus == "86")
                {
                    MessageBox.Show("Problem with data;\r\n" +
                        "Procedure Terminated.", "DRV_USER_XYZ:");
                    this.NH = "0";
                    this.NV = "0";
                    this.SD = "0";
                }
                else
                {
                    this.NH = strH1;
                    this.NV = strV1;
                    this.SD = strD;
                }
                // Reached whether or not the calculation succeeded, so a valid unit choice is
                // saved either way; Save also persists a path stored by btnSelectFilespec_Click.
                Settings1.Default.DistMeasureUnit = this.DistanceMeasurementUnit;
                Settings1.Default.Save();
                this.Close();
            }
        }

        /// <summary>
        /// Converts a point, relative to the origin, into readings in gons: H1/V1 are the direct
        /// reading, H2/V2 the reading with the horizontal turned 200 gons, and D is the
        /// straight-line distance. Example: X=0, Y=1, Z=0 gives H1 about 300, V1 about 100, H2
        /// about 100, V2 about 300 and D 1.
        /// </summary>
        private void CalcHVD(
          double Xn,
          double Yn,
          double Zn,
          out string strD,
          out string strH1,
          out string strV1,
          out string strH2,
          out string strV2,
          out string aStatus)
        {
            aStatus = "";
            strD = "0";
            strH1 = "0";
            strV1 = "0";
            strH2 = "0";
            strV2 = "0";
            double atan2Rad = Math.Atan2(Yn, Xn);
            // Subtracting atan2 from a full turn makes H grow clockwise from +X seen from +Z, so
            // +Y, which lies counterclockwise from +X, comes out near 300 gons rather than 100.
            double hRad = (2.0 * Math.PI) - atan2Rad;
            double sumOfSquares = Xn * Xn + Yn * Yn + Zn * Zn;
            // The origin has no direction, so the method returns with status "" and every output
            // "0".
            if (sumOfSquares <= 0.0)
                return;
            double vRad = Math.Acos(Zn / Math.Sqrt(sumOfSquares));
            double distance = Math.Sqrt(sumOfSquares);
            // Multiplying by 200/π turns radians into gons. Acos gives 0..π, so V is 0
            // along +Z and 200 along -Z.
            double vGons = vRad * (200.0 / Math.PI);
            double hGons = hRad * (200.0 / Math.PI);
            double h1Gons = 9191.1919;
            double h2Gons = 9191.1919;
            double v1Gons = 9191.1919;
            double v2Gons = 9191.1919;
            // Points on the Z axis: V1 and V2 are equal, and H2 is H turned half a circle, brought
            // back into range by one 400 subtraction.
            if (vGons == 0.0 || vGons == 400.0 || vGons == 200.0)
            {
                if (vGons == 400.0)
                    vGons = 0.0;
                v1Gons = vGons;
                v2Gons = v1Gons;
                h1Gons = hGons;
                if (h1Gons == 400.0)
                    h1Gons = 0.0;
                h2Gons = hGons + 200.0;
                if (h2Gons > 400.0)
                    h2Gons -= 400.0;
                if (h2Gons == 0.0)
                    h2Gons = 400.0;
            }
            else if (vGons > 200.0 && vGons < 400.0)
            {
                h2Gons = hRad * (200.0 / Math.PI);
                v2Gons = vRad * (200.0 / Math.PI);
                if (v2Gons == 400.0)
                    v2Gons = 0.0;
                h1Gons = h2Gons > 200.0 ? h2Gons - 200.0 : h2Gons + 200.0;
                if (h1Gons == 400.0)
                    h1Gons = 0.0;
                v1Gons = 400.0 - v2Gons;
            }
            else if (vGons < 200.0 && vGons > 0.0)
            {
                // hGons lies in [200, 600), so one 400 subtraction brings H1 into [0, 400); 350
                // stays 350, and H2 = 550 − 400 = 150.
                h1Gons = hGons;
                if (h1Gons == 400.0)
                    h1Gons = 0.0;
                if (h1Gons > 400.0)
                    h1Gons -= 400.0;
                h2Gons = hGons + 200.0;
                if (h2Gons > 400.0)
                    h2Gons -= 400.0;
                v1Gons = vGons;
                v2Gons = 400.0 - v1Gons;
            }
            else
            {
                aStatus = "86";
                return;
            }
            // ToString uses the current culture's number format.
            strD = distance.ToString();
            strH1 = h1Gons.ToString();
            strV1 = v1Gons.ToString();
            strH2 = h2Gons.ToString();
            strV2 = v2Gons.ToString();
        }

        private void NormalizeAngle(double AngIn_gons, out double AngOut_gons)
        {
            AngOut_gons = 0.0;
            double angle = AngIn_gons;
            if (AngIn_gons < 0.0)
            {
                do
                {
                    angle += 400.0;
                }
                while (angle < 0.0);
            }
            if (AngIn_gons <= 400.0)
                return;
            do
            {
                angle -= 400.0;
            }
            while (angle > 400.0);
        }

        /// <summary>
        /// Each unit handler records its unit only when its own button becomes checked; the handler
        /// of the button being unchecked returns early.
        /// </summary>
        private void rbCMU_Inch_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.rbCMU_Inch.Checked)
                return;
             this.DistanceMeasurementUnit = "INCH";
        }

        private void rbCMU_Foot_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.rbCMU_Foot.Checked)
                return;
             this.DistanceMeasurementUnit = "FOOT";
        }

        private void rbCMU_MM_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.rbCMU_MM.Checked)
                return;
            this.DistanceMeasurementUnit = "MM";
        }

        private void rbCMU_Meter_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.rbCMU_Meter.Checked)
                return;
             this.DistanceMeasurementUnit = "METER";
        }

        private void frmUser_XYZ_prompt_Load(object sender, EventArgs e)
        {
            // Checking a radio button here fires its CheckedChanged handler, which fills
            // DistanceMeasurementUnit. An empty or unknown saved value checks none, and OK then
            // rejects the entry until a unit is chosen.
            switch (Settings1.Default.DistMeasureUnit.Trim().ToUpper())
            {
                case "INCH":
                    this.rbCMU_Inch.Checked = true;
                    break;
                case "FOOT":
                    this.rbCMU_Foot.Checked = true;
                    break;
                case "MM":
                    this.rbCMU_MM.Checked = true;
                    break;
                case "METER":
                    this.rbCMU_Meter.Checked = true;
                    break;
            }
            this.aPickFilespec = Settings1.Default.pickFilespec;
            // A blank path becomes " ", so Trim puts empty text into the label in place of its
            // designer text.
            if (string.IsNullOrEmpty(this.aPickFilespec))
                this.aPickFilespec = " ";
            this.lblFilespec.Text = this.aPickFilespec.Trim();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.NH = "0";
            this.NV = "0";
            this.SD = "0";
            this.Close();
        }

        private void txtX_TextChanged(object sender, EventArgs e)
        {
        }

        private void txtX_Validated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Splits comma-separated text pasted into X when focus moves to Y. For example, "10,20,5"
        /// becomes X 10, Y 20 and Z 5. "10,20" leaves Z as it was, and fields after the third are
        /// dropped.
        /// </summary>
        private void txtY_Enter(object sender, EventArgs e)
        {
            if (!this.txtX.Text.Contains(','))
                return;
            string[] fields = this.txtX.Text.Split(',');
            if (fields.Length >= 1)
                this.txtX.Text = fields[0];
            if (fields.Length >= 2)
                this.txtY.Text = fields[1];
            if (fields.Length < 3)
                return;
            this.txtZ.Text = fields[2];
        }

        private void btnSelectFilespec_Click(object sender, EventArgs e)
        {
            // Cleared before the dialog opens; if the dialog is cancelled this stays empty, while
            // the label and the stored setting keep the earlier path.
            this.aPickFilespec = "";
            this.openFileDialog1.Multiselect = false;
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.aPickFilespec = this.openFileDialog1.FileName;
                this.lblFilespec.Text = this.aPickFilespec;
                // Held in memory until Settings1.Default.Save runs in btnOK_Click.
                Settings1.Default.pickFilespec = this.aPickFilespec;
            }
            else
            {
                MessageBox.Show("Problem selecting pick file; Procedure Terminated.", "USER_XYZ:");
            }
        }

        /// <summary>
        /// Lists every line of the file named in lblFilespec in frmPickPoint, then copies fields 1
        /// to 3 of the checked line into X, Y and Z; field 0 is not used. For example, "P1, 10, 20,
        /// 5" fills the boxes with 10, 20 and 5.
        /// </summary>
        private void btnPickFromFile_Click(object sender, EventArgs e)
        {
            string path = this.lblFilespec.Text.Trim();
            string[] lines = new string[0];
            if (File.Exists(path))
            {
                lines = File.ReadAllLines(path);
            }
            else
            {
                MessageBox.Show("File Not Found");
                return;
            }
            frmPickPoint pickPoint = new frmPickPoint();
            pickPoint.Text = pickPoint.Text + "  " + path;
            pickPoint.lstvPickPoint.MultiSelect = false;
            for (int index = 0; index < lines.Length; ++index)
                pickPoint.lstvPickPoint.Items.Add(lines[index]);
            // ShowDialog blocks until the picker closes; a closed modal form is not disposed, so
            // its list can still be read below.
            pickPoint.ShowDialog();
            // If the picker is closed with several lines checked, other than through its OK
            // button, each checked line is copied in turn and the last one wins.
            for (int index = 0; index < pickPoint.lstvPickPoint.Items.Count; ++index)
            {
                if (pickPoint.lstvPickPoint.Items[index].Checked)
                {
                    string[] fields = pickPoint.lstvPickPoint.Items[index].Text.Trim().Split(',');
                    // A checked line with fewer than four comma fields stops the copy, disposing
                    // the picker before returning.
                    if (fields.Length < 4)
                    {
                        MessageBox.Show("Unexpected format at Pick File; Procedure Terminated.");
                        pickPoint.Dispose();
                        return;
                    }
                    // Copied as text; the values are parsed only when OK is clicked.
                    this.txtX.Text = fields[1].Trim();
                    this.txtY.Text = fields[2].Trim();
                    this.txtZ.Text = fields[3].Trim();
                }
            }
            pickPoint.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(frmUser_XYZ_prompt));
            this.groupBox1 = new GroupBox();
            this.rbCMU_Meter = new RadioButton();
            this.rbCMU_MM = new RadioButton();
            this.rbCMU_Foot = new RadioButton();
            this.rbCMU_Inch = new RadioButton();
            this.label1 = new Label();
            this.txtX = new TextBox();
            this.txtY = new TextBox();
            this.label2 = new Label();
            this.txtZ = new TextBox();
            this.lblD = new Label();
            this.toolTip1 = new ToolTip(this.components);
            this.btnPickFromFile = new Button();
            this.btnSelectFilespec = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.slResizer1 = new SLResizer(this.components);
            this.pictureBox1 = new PictureBox();
            this.lblFilespec = new Label();
            this.openFileDialog1 = new OpenFileDialog();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize)this.slResizer1).BeginInit();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.SuspendLayout();
            this.groupBox1.BackColor = Color.FromArgb(255, 255, 192);
            this.groupBox1.Controls.Add(this.rbCMU_Meter);
            this.groupBox1.Controls.Add(this.rbCMU_MM);
            this.groupBox1.Controls.Add(this.rbCMU_Foot);
            this.groupBox1.Controls.Add(this.rbCMU_Inch);
            this.groupBox1.Location = new Point(19, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(225, 88);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Coordinate Measurement Unit:";
            this.toolTip1.SetToolTip(this.groupBox1, "Units of the axes coordinates");
            this.rbCMU_Meter.AutoSize = true;
            this.rbCMU_Meter.Location = new Point(151, 59);
            this.rbCMU_Meter.Name = "rbCMU_Meter";
            this.rbCMU_Meter.Size = new Size(63, 17);
            this.rbCMU_Meter.TabIndex = 3;
            this.rbCMU_Meter.TabStop = true;
            this.rbCMU_Meter.Text = "METER";
            this.rbCMU_Meter.UseVisualStyleBackColor = true;
            this.rbCMU_Meter.CheckedChanged += new EventHandler(this.rbCMU_Meter_CheckedChanged);
            this.rbCMU_MM.AutoSize = true;
            this.rbCMU_MM.Location = new Point(25, 59);
            this.rbCMU_MM.Name = "rbCMU_MM";
            this.rbCMU_MM.Size = new Size(43, 17);
            this.rbCMU_MM.TabIndex = 2;
            this.rbCMU_MM.TabStop = true;
            this.rbCMU_MM.Text = "MM";
            this.toolTip1.SetToolTip(this.rbCMU_MM, "Millimeter");
            this.rbCMU_MM.UseVisualStyleBackColor = true;
            this.rbCMU_MM.CheckedChanged += new EventHandler(this.rbCMU_MM_CheckedChanged);
            this.rbCMU_Foot.AutoSize = true;
            this.rbCMU_Foot.Location = new Point(151, 26);
            this.rbCMU_Foot.Name = "rbCMU_Foot";
            this.rbCMU_Foot.Size = new Size(54, 17);
            this.rbCMU_Foot.TabIndex = 1;
            this.rbCMU_Foot.TabStop = true;
            this.rbCMU_Foot.Text = "FOOT";
            this.rbCMU_Foot.UseVisualStyleBackColor = true;
            this.rbCMU_Foot.CheckedChanged += new EventHandler(this.rbCMU_Foot_CheckedChanged);
            this.rbCMU_Inch.AutoSize = true;
            this.rbCMU_Inch.Location = new Point(25, 26);
            this.rbCMU_Inch.Name = "rbCMU_Inch";
            this.rbCMU_Inch.Size = new Size(51, 17);
            this.rbCMU_Inch.TabIndex = 0;
            this.rbCMU_Inch.TabStop = true;
            this.rbCMU_Inch.Text = "INCH";
            this.rbCMU_Inch.UseVisualStyleBackColor = true;
            this.rbCMU_Inch.CheckedChanged += new EventHandler(this.rbCMU_Inch_CheckedChanged);
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.label1.Location = new Point(15, 124);
            this.label1.Name = "label1";
            this.label1.Size = new Size(41, 20);
            this.label1.TabIndex = 2;
            this.label1.Text = "X = ";
            this.txtX.BackColor = Color.FromArgb(255, 255, 192);
            this.txtX.Location = new Point(63, 124);
            this.txtX.Name = "txtX";
            this.txtX.Size = new Size(171, 20);
            this.txtX.TabIndex = 0;
            this.toolTip1.SetToolTip(this.txtX, "Enter X value using selected Unit. \r\nIF paste comma delimited text @ X, \r\nfirst 3 fields will be placed @ X,Y,Z respectively @ [Tab].");
            this.txtX.TextChanged += new EventHandler(this.txtX_TextChanged);
            this.txtX.Validated += new EventHandler(this.txtX_Validated);
            this.txtY.BackColor = Color.FromArgb(255, 255, 192);
            this.txtY.Location = new Point(63, 166);
            this.txtY.Name = "txtY";
            this.txtY.Size = new Size(171, 20);
            this.txtY.TabIndex = 1;
            this.toolTip1.SetToolTip(this.txtY, "Enter Y value using selected Unit.\r\n");
            this.txtY.Enter += new EventHandler(this.txtY_Enter);
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.label2.Location = new Point(15, 166);
            this.label2.Name = "label2";
            this.label2.Size = new Size(41, 20);
            this.label2.TabIndex = 4;
            this.label2.Text = "Y = ";
            this.txtZ.BackColor = Color.FromArgb(255, 255, 192);
            this.txtZ.Location = new Point(63, 207);
            this.txtZ.Name = "txtZ";
            this.txtZ.Size = new Size(171, 20);
            this.txtZ.TabIndex = 2;
            this.toolTip1.SetToolTip(this.txtZ, "Enter Z value using selected Unit.\r\n\r\n");
            this.lblD.AutoSize = true;
            this.lblD.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            this.lblD.Location = new Point(15, 207);
            this.lblD.Name = "lblD";
            this.lblD.Size = new Size(40, 20);
            this.lblD.TabIndex = 6;
            this.lblD.Text = "Z = ";
            this.btnPickFromFile.Location = new Point(12, 256);
            this.btnPickFromFile.Name = "btnPickFromFile";
            this.btnPickFromFile.Size = new Size(102, 27);
            this.btnPickFromFile.TabIndex = 11;
            this.btnPickFromFile.Text = "Pick From File";
            this.toolTip1.SetToolTip(this.btnPickFromFile, "selecting will show file and allow a point selection.");
            this.btnPickFromFile.UseVisualStyleBackColor = true;
            this.btnPickFromFile.Click += new EventHandler(this.btnPickFromFile_Click);
            this.btnSelectFilespec.Location = new Point(276, 256);
            this.btnSelectFilespec.Name = "btnSelectFilespec";
            this.btnSelectFilespec.Size = new Size(102, 27);
            this.btnSelectFilespec.TabIndex = 13;
            this.btnSelectFilespec.Text = "select file";
            this.toolTip1.SetToolTip(this.btnSelectFilespec, "optional:  select a text file of form:\r\nPtName,Xn,Yn,Zn<cr>");
            this.btnSelectFilespec.UseVisualStyleBackColor = true;
            this.btnSelectFilespec.Click += new EventHandler(this.btnSelectFilespec_Click);
            this.btnOK.BackColor = Color.LawnGreen;
            this.btnOK.FlatAppearance.BorderSize = 2;
            this.btnOK.FlatStyle = FlatStyle.Popup;
            this.btnOK.Location = new Point(276, 13);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(102, 35);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(276, 62);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(102, 34);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.slResizer1.MainContainer = this;
            this.slResizer1.MainContainerStartSize = new Size(390, 315);
            this.pictureBox1.Image = (Image)componentResourceManager.GetObject("pictureBox1.Image");
            this.pictureBox1.InitialImage = (Image)componentResourceManager.GetObject("pictureBox1.InitialImage");
            this.pictureBox1.Location = new Point(305, 148);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(49, 38);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 10;
            this.pictureBox1.TabStop = false;
            this.lblFilespec.BorderStyle = BorderStyle.FixedSingle;
            this.lblFilespec.Location = new Point(12, 286);
            this.lblFilespec.Name = "lblFilespec";
            this.lblFilespec.Size = new Size(366, 18);
            this.lblFilespec.TabIndex = 12;
            this.lblFilespec.Text = "filespec:";
            this.openFileDialog1.FileName = "openFileDialog1";
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(390, 315);
            this.ControlBox = false;
            this.Controls.Add(this.btnSelectFilespec);
            this.Controls.Add(this.lblFilespec);
            this.Controls.Add(this.btnPickFromFile);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtZ);
            this.Controls.Add(this.lblD);
            this.Controls.Add(this.txtY);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtX);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
            this.Name = "frmUser_XYZ_prompt";
            this.Text = "USER_XYZ:";
            this.Load += new EventHandler(this.frmUser_XYZ_prompt_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((ISupportInitialize)this.slResizer1).EndInit();
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
