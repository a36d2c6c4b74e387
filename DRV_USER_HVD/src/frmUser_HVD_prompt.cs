/*
 * Collects a horizontal angle, a vertical angle and a distance from the user, validates them, and
 * converts them to gon and inches for the caller. On load, the last saved unit choices are
 * restored from settings, and each radio button handler mirrors the checked unit into a string
 * field. The OK handler validates the units and entries, saves those unit strings back to
 * settings, converts the values and stores them as strings in NH, NV and SD before closing. Cancel
 * leaves all three at "0", and so does a failed check.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace DRV_USER_HVD
{
    public partial class frmUser_HVD_prompt : Form
    {
        /// <summary>
        /// Set only by the radio button CheckedChanged handlers, including those fired when Load
        /// restores a saved unit; OK writes these strings to settings.
        /// </summary>
        public string AngularMeasurementUnit = "";
        public string DistanceMeasurementUnit = "";


        /// <summary>
        /// Results read by the caller after the dialog closes: angles in gon and distance in
        /// inches, as strings, or "0" when nothing valid was accepted.
        /// </summary>
        public string NH = "";
        public string NV = "";
        public string SD = "";

        public frmUser_HVD_prompt()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Results start at "0" so any early return reports no measurement.
            NH = "0";
            NV = "0";
            SD = "0";

            // A unit group counts as valid only if one of its buttons is checked; none is checked
            // by default, so an empty or unknown saved unit forces a choice.
            bool ERR_OCCURED_AngularMeasurementUnit = true;
            if (rbANG_DecDeg.Checked) { ERR_OCCURED_AngularMeasurementUnit = false; }
            if (rbANG_DMS.Checked) { ERR_OCCURED_AngularMeasurementUnit = false; }
            if (rbANG_GON.Checked) { ERR_OCCURED_AngularMeasurementUnit = false; }


            bool ERR_OCCURED_DistanceMeasurementUnit = true;
            if (rbCMU_Inch.Checked) { ERR_OCCURED_DistanceMeasurementUnit = false; }
            if (rbCMU_Foot.Checked) { ERR_OCCURED_DistanceMeasurementUnit = false; }
            if (rbCMU_MM.Checked) { ERR_OCCURED_DistanceMeasurementUnit = false; }
            if (rbCMU_Meter.Checked) { ERR_OCCURED_DistanceMeasurementUnit = false; }


            // One flag collects every entry problem for H, V and D, so all tests run and none
            // stops the others.
            bool ERR_OCCURED_HDE = false;
            ////////////////////////////////////////////////////
            //TEST DATA ENTRY                                 // 
            ////////////////////////////////////////////////////
            double TestValue = 0;
            // The distance must parse as a number in every angle mode.
            if (!double.TryParse(txtD.Text, out TestValue))
            {
                ERR_OCCURED_HDE = true;
            }
            ////////////////
            if (!rbANG_DMS.Checked)
            {
                {
                    double check = 0;
                    if (!double.TryParse(txtH.Text, out check)) { ERR_OCCURED_HDE = true; }
                    double check2 = 0;
                    if (!double.TryParse(txtV.Text, out check2)) { ERR_OCCURED_HDE = true; }
                }
            }
            else ///DMS
            {
                //VALIDATE - contains two (2) colons?
                if (txtH.Text.Count(x => x == ':') != 2) { ERR_OCCURED_HDE = true; }
                if (txtV.Text.Count(x => x == ':') != 2) { ERR_OCCURED_HDE = true; }


                //VALIDATE - Degrees and Minutes should be integer data type, Seconds a number; in H and in V
                foreach (String field in new[] { txtH.Text, txtV.Text })
                {
                    // Exactly two colons gives three parts, but the length test still guards the
                    // indexes when the colon check already failed, for example "90:30" splits into
                    // two parts.
                    String[] Proc1 = field.Split(':');
                    // Degrees and minutes must parse as Int32 and seconds as double, so "90:0:5.4"
                    // passes while "90.5:0:0" fails on the degrees.
                    Int32 TestINT = -1;
                    if (Proc1.Length < 3 ||
                        !Int32.TryParse(Proc1[0], out TestINT) ||
                        TestINT.ToString().Contains('.'))
                    {
                        ERR_OCCURED_HDE = true;
                    }

                    TestINT = -1;
                    if (Proc1.Length < 3 ||
                        !int.TryParse(Proc1[1], out TestINT) ||
                        TestINT.ToString().Contains('.'))
                    {
                        ERR_OCCURED_HDE = true;
                    }

                    double TestSEC;
                    if (Proc1.Length < 3 || !double.TryParse(Proc1[2], out TestSEC))
                    {
                        ERR_OCCURED_HDE = true;
                    }
                }

                ////////////////////////////////////////////////////////////
            }

            // Any failure shows one message listing every problem found and returns without
            // closing, so the dialog stays open for correction or Cancel.
            if (ERR_OCCURED_AngularMeasurementUnit |
                ERR_OCCURED_DistanceMeasurementUnit |
                ERR_OCCURED_HDE)
            {
                String Holder = "Data entry ERROR or NOT complete, \r\n";
                if (ERR_OCCURED_AngularMeasurementUnit) { Holder += "  _Select Angular Unit\r\n"; }
                if (ERR_OCCURED_DistanceMeasurementUnit) { Holder += "  _Select Distance Unit\r\n"; }
                if (ERR_OCCURED_HDE)
                {
                    Holder += "  _Check HVD data entry\r\n";
                    // The DMS hint matches the conversion below: 5.4 seconds is 5.4 / 3600 =
                    // 0.0015 degrees.
                    if (rbANG_DMS.Checked)
                    {Holder += "     { ex:  90.0015 (deg)  =  90 : 0 : 5.4  (d:m:s) }\r\n"; }
                }
                Holder += "\r\n"; Holder += " [OK] Procedure Terminated.";
                MessageBox.Show(Holder, "USER_HVD: [OK]");
                NH = "0";
                NV = "0";
                SD = "0";
                return;
            }
            ////////////////////////////////////////////////////
            //GENERAL DATA ENTRY                              // 
            ////////////////////////////////////////////////////
            Properties.Settings1.Default.AngMeasureUnit = this.AngularMeasurementUnit;
            // Unit choices are saved only once validation passes, so the next prompt opens with
            // the same units.
            Properties.Settings1.Default.DistMeasureUnit = this.DistanceMeasurementUnit;
            Properties.Settings1.Default.Save();//SAVE ...
            ////////////////////////////////////////////////////
            //POST DATA ENTRY                                 //  & RESULT CALCULATION
            ////////////////////////////////////////////////////
            double NH1 = 0;
            double NV1 = 0;
            double SD1 = 0;
            if (!rbANG_DMS.Checked)
            {
                //VALIDATE - MUST be decimal Double
                Boolean H = double.TryParse(txtH.Text, out NH1);
                Boolean V = double.TryParse(txtV.Text, out NV1);
                if (!H | !V)//ERROR
                {
                    MessageBox.Show("problem with your data entry; Procedure Terminated.");
                    NH1 = 0;
                    NV1 = 0;
                    SD1 = 0;
                    NH = "0";
                    NV = "0";
                    SD = "0";
                    return;
                }
                else
                {
                    // Decimal degrees become gon by multiplying by 10/9 (400 gon per 360 degrees),
                    // so 90 becomes 100; GON entries pass through unchanged.
                    if (!rbANG_GON.Checked)//decdeg
                    {
                        NH1 = NH1 * (10d / 9d);
                        NV1 = NV1 * (10d / 9d);
                    }
                }
            }
            else //DMS
            {
                // The TryParse results go unchecked because the DMS validation already required
                // three parseable fields; d + m/60 + s/3600 turns 90:0:5.4 into 90.0015 degrees,
                // and the 10/9 factor below makes that about 100.00167 gon.
                String[] h = txtH.Text.Split(':');
                int d;
                int.TryParse(h[0], out d);
                int m;
                int.TryParse(h[1], out m);
                double s;
                double.TryParse(h[2], out s);//Seconds may be decimal
                NH1 = d + (m / 60d) + (s / 3600d);
                ////////////////////////////////////////                
                h = txtV.Text.Split(':');
                int.TryParse(h[0], out d);
                int.TryParse(h[1], out m);
                double.TryParse(h[2], out s);//Seconds may be decimal
                NV1 = d + (m / 60d) + (s / 3600d);

                //////////////////////////////
                NH1 = NH1 * (10d / 9d);
                NV1 = NV1 * (10d / 9d);
            }
            // The distance was validated above, so this parse succeeds; inches need no factor.
            double.TryParse(txtD.Text, out SD1);
            ////INCH is default distance unit
            if (!rbCMU_Inch.Checked)
            {
                // Foot times 12, millimeter divided by 25.4, meter times 39.37007874015748 (1000 /
                // 25.4), so 2 meters gives about 78.74 inches.
                if (rbCMU_Foot.Checked)
                {SD1 = SD1 * 12d;}
                else if (rbCMU_MM.Checked)
                {SD1 = SD1 / 25.4;}
                else if (rbCMU_Meter.Checked)
                {SD1 = SD1 * 39.37007874015748;}
            }
            ////////////////////////////////////////////////////////////
            //SEND RESULTS BACK TO DRIVER				              //
            ////////////////////////////////////////////////////////////
            NH = NH1.ToString();
            NV = NV1.ToString();
            SD = SD1.ToString();
            // Closing after storing the strings ends ShowDialog in the caller, which then reads
            // NH, NV and SD.
            this.Close();
        }//OK
        /// <summary>
        /// Each handler acts only when its button becomes checked, so the unchecking event of the
        /// previous button does not overwrite the field.
        /// </summary>
        private void rbANG_DecDeg_CheckedChanged(object sender, EventArgs e)
        {
            if (rbANG_DecDeg.Checked)
            { this.AngularMeasurementUnit = "DecDeg"; }
        }
        private void rbANG_DMS_CheckedChanged(object sender, EventArgs e)
        {
            if (rbANG_DMS.Checked)
            { this.AngularMeasurementUnit = "DMS"; }
        }
        private void rbANG_GON_CheckedChanged(object sender, EventArgs e)
        {
            if (rbANG_GON.Checked)
            { this.AngularMeasurementUnit = "GON"; }
        }
        private void rbCMU_Inch_CheckedChanged(object sender, EventArgs e)
        {
            if (rbCMU_Inch.Checked)
            { this.DistanceMeasurementUnit = "INCH"; }
        }
        private void rbCMU_Foot_CheckedChanged(object sender, EventArgs e)
        {
            if (rbCMU_Foot.Checked)
            { this.DistanceMeasurementUnit = "FOOT"; }
        }
        private void rbCMU_MM_CheckedChanged(object sender, EventArgs e)
        {
            if (rbCMU_MM.Checked)
            { this.DistanceMeasurementUnit = "MM"; }
        }
        private void rbCMU_Meter_CheckedChanged(object sender, EventArgs e)
        {
            if (rbCMU_Meter.Checked)
            { this.DistanceMeasurementUnit = "METER"; }
        }

        private void frmUser_HVD_prompt_Load(object sender, EventArgs e)
        { 
            // Saved units are matched after trimming and upper-casing, so "gon" or " DecDeg "
            // restore correctly; setting Checked fires the handlers above, which fill the unit
            // fields.
            String Proc1 = Properties.Settings1.Default.AngMeasureUnit.Trim().ToUpper();
            switch (Proc1)
            {
                case "GON":
                    rbANG_GON.Checked = true;
                    break;
                case "DECDEG":
                    rbANG_DecDeg.Checked = true;
                    break;
                case "DMS":
                    rbANG_DMS.Checked = true;
                    break;
                default:
                    break;
            }
            Proc1 = Properties.Settings1.Default.DistMeasureUnit.Trim().ToUpper();
            switch (Proc1)
            {
                case "INCH":
                    rbCMU_Inch.Checked = true;
                    break;
                case "FOOT":
                    rbCMU_Foot.Checked = true;
                    break;
                case "MM":
                    rbCMU_MM.Checked = true;
                    break;
                case "METER":
                    rbCMU_Meter.Checked = true;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Cancel reports "0" for every value, which Class1 turns into status "86" because SD is
        /// "0".
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            NH = "0";
            NV = "0";
            SD = "0";
            this.Close();
        }
    }
}
