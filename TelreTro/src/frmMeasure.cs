/*
 * Takes one measured point from the instrument into the open project file. The Load handler copies
 * the main window's active station and frame into two labels. The Measure click then checks the
 * database path, station and frame, instrument and point name in that order, stopping with a
 * message at the first one missing. A name already measured at the station goes to DeletePoint;
 * otherwise the reading is polled, turned into ICS and then frame coordinates, and appended as one
 * record through FileDb. GlobalVars.origDBfilespec and GlobalVars.activeInstrument are read on
 * every click, so a change made elsewhere takes effect on the next measurement. Options opens
 * frmMeasureOptions as a modal dialog.
 */
using FileDbNs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TelreTro
{
    /// <summary>
    /// Measurement > Measure: polls the selected instrument for the named point, takes it from the
    /// active station's ICS into the active frame and appends one "M" record. A NAME already
    /// measured at the active station starts the Delete Point procedure instead.
    /// </summary>
    public partial class frmMeasure : Form
    {
        public frmMeasure()
        {
            InitializeComponent();
        }

        private void frmMeasure_Load(object sender, EventArgs e)
        {
            // Shows the main window's active station and frame. frmMeasureOptions reads them back
            // from these two labels through Application.OpenForms["frmMeasure"].
            Form mainFrm = Application.OpenForms["frmTelreTro"];
            // Without the main window the labels stay empty, so btnMeasure_Click later stops at
            // the station check because an empty station fails int.TryParse.
            if (mainFrm == null) return;
            lblStation.Text = mainFrm.Controls["lblActiveStation"].Text.Trim();
            lblFrameName.Text = mainFrm.Controls["lblActiveFrame"].Text.Trim();
        }

        private void btnMeasure_Click(object sender, EventArgs e)
        {
            string title = "Measure:";
            // An empty path means no project file is open, so nothing is polled or written.
            string dbFile = GlobalVars.origDBfilespec.Trim();
            if (dbFile == "")
            {
                MessageBox.Show("NO DataBase selected/found (ref: Project, Open File)\r\nProcedure Terminated.", title);
                return;
            }
            string station = lblStation.Text.Trim();
            string frameName = lblFrameName.Text.Trim();
            int staNum;
            // The station must parse as an integer because GetAstaMeasuredICSPts takes its number:
            // "12" passes, while "12a" or an empty label ends the procedure.
            if (!int.TryParse(station, out staNum) || frameName == "")
            {
                MessageBox.Show("NO Active Station/Frame selected (ref: Frame, Activate)\r\nProcedure Terminated.", title);
                return;
            }
            string instrument = GlobalVars.activeInstrument.Trim();
            if (instrument == "")
            {
                MessageBox.Show("NO Instrument selected (ref: Project, Instrument, Select)\r\nProcedure Terminated.", title);
                return;
            }

            // The name is trimmed here and stored trimmed, so " P1 " and "P1" are the same point.
            string ptName = txtPointName.Text.Trim();
            if (ptName == "")
            {
                MessageBox.Show("Enter point NAME @ Name box;\r\nProcedure Terminated.", title);
                return;
            }
            clsMiscFunction misc = new clsMiscFunction();
            string allBadChars;
            string badChar;
            bool nameOk;
            // 0 selects the default maximum length of 50 characters.
            misc.NameCharacterCheck(ptName, 0, out allBadChars, out badChar, out nameOk);
            if (!nameOk)
            {
                string msg = "Point NAME needs modification:\r\n";
                msg += "\r\n";
                msg += "  " + ptName + "\r\n";
                msg += "\r\n";
                msg += "   Found Character that's NOT Allowed:\r\n";
                msg += "       " + badChar + "\r\n";
                msg += "\r\n";
                msg += "   Note, Not Allowed:\r\n";
                msg += "       " + allBadChars + "\r\n";
                MessageBox.Show(msg, title);
                return;
            }

            try
            {
                // A name measured before at this station is not measured again; the Delete Point
                // procedure (frmMeasureOptions' help) starts instead. The same name at another
                // station is a common point and is measured.
                List<string> stationPts;
                misc.GetAstaMeasuredICSPts(dbFile, staNum, out stationPts);
                // Only the text before the first comma of each station entry is compared, trimmed
                // and upper-cased on both sides. For example, the entry "P1, 1.0, 2.0, 3.0" and
                // the typed name "p1" match, so DeletePoint runs and nothing is polled.
                if (stationPts.Any(p => p.Split(',')[0].Trim().ToUpper() == ptName.ToUpper()))
                {
                    DeletePoint(dbFile, station, ptName);
                    return;
                }

                // The instrument part is the Test Com one: poll the driver, then H, V (gon) and D
                // (inch) to right-hand ICS coordinates.
                string sH, sV, sD, otherStuff, status;
                double angH, angV, distD;
                double x, y, z;
                string icsStatus;
                using (frmInstruments inst = new frmInstruments())
                {
                    // The wait cursor is set around the poll; if PollInstrument throws, the outer
                    // catch resets it.
                    this.Cursor = Cursors.WaitCursor;
                    inst.PollInstrument(instrument, out sH, out sV, out sD, out otherStuff, out status);
                    this.Cursor = Cursors.Default;
                    // A status of "0" is turned into an empty string so that the next test accepts
                    // it. A status of "13" is also accepted; it only adds a notice after the save.
                    if (status.Trim() == "0") status = "";
                    if (!(status == "" | status == "13"))
                    {
                        MessageBox.Show("Problem @ Instrument Polling;\r\nStatus=  " + status + "\r\nProcedure Terminated.", title);
                        return;
                    }
                    // A failed parse leaves the value at 0. An unreadable distance therefore stops
                    // at the next check, while an unreadable angle goes on as 0.
                    double.TryParse(sH, out angH);
                    double.TryParse(sV, out angV);
                    double.TryParse(sD, out distD);
                    if (distD <= 0.0)
                    {
                        MessageBox.Show("Error:  0/No DISTANCE obtained; Procedure Terminated.", title);
                        return;
                    }
                    // The conversion runs inside the using block because it needs the
                    // frmInstruments instance, which is disposed right after.
                    inst.GenPntICS_1Inst(angH, angV, distD, out x, out y, out z, out icsStatus);
                }
                if (icsStatus.Trim() != "")
                {
                    MessageBox.Show("Problem calculating ICS coordinate;\r\nProcedure Terminated.", title);
                    return;
                }

                // ICS<station> is the identity: Convert_ICStoFrame returns the point unchanged and
                // no parameters, so the record carries the identity transform as the import does.
                List<string> frameParams, framePts;
                string cnvStatus;
                // The ICS point is passed as "name | x | y | z". The numbers are formatted with
                // the current culture's ToString.
                List<string> icsPts = new List<string> { ptName + " | " + x.ToString() + " | " + y.ToString() + " | " + z.ToString() };
                misc.Convert_ICStoFrame(dbFile, frameName, station, icsPts, out frameParams, out framePts, out cnvStatus);
                // One point goes in, so exactly one converted point must come back; any other
                // count is treated as a failure.
                if (cnvStatus.Trim() != "" || framePts.Count != 1)
                {
                    MessageBox.Show("Problem converting point to Frame  " + frameName + ";\r\nProcedure Terminated.", title);
                    return;
                }
                // Splitting on '|' gives the name, X, Y and Z; the three coordinates are at index
                // 1 to 3 and are trimmed where they are used.
                string[] frXYZ = framePts[0].Split('|');
                string transParams = "0 | 0 | 0 | 0 | 0 | 0 | 1";
                // The identity default is kept unless the conversion returns exactly seven
                // parameters, which are then trimmed and joined with " | ".
                if (frameParams.Count == 7) transParams = string.Join(" | ", frameParams.Select(p => p.Trim()));

                // TOL is the main window's accuracy text stored as frmInstruments' Accept stores it,
                // e.g. "1 | .040 | 2 | {sec:inch:ppm}" as "1| .040| 2| {sec:inch:ppm}"; the
                // open-file scan restores the instrument from it.
                string tol = ":";
                // TOL stays ":" when the main window is closed or its accuracy text is blank.
                Form mainFrm = Application.OpenForms["frmTelreTro"];
                if (mainFrm != null && mainFrm.Controls["lblAccuracy"].Text.Trim() != "")
                {
                    tol = mainFrm.Controls["lblAccuracy"].Text.Trim().Replace(" |", "|");
                }

                // Values by position in the 19-field layout of frmTelreTro.GetDBFieldNames.
                // EntityInventory2 lists the record as a POINT because Notes starts with
                // "frmMeasure".
                DateTime recordTime = DateTime.UtcNow.ToLocalTime();
                string[] values = {
                    "", "M", ptName, station,
                    angH.ToString() + " | " + angV.ToString() + " | " + distD.ToString(),
                    "gon | gon | inch", frameName,
                    x.ToString() + " | " + y.ToString() + " | " + z.ToString(),
                    tol,
                    frXYZ[1].Trim() + " | " + frXYZ[2].Trim() + " | " + frXYZ[3].Trim(),
                    "INCH", "ICS" + station, frameName, transParams, "DEG | INCH", instrument,
                    recordTime.ToShortDateString(), recordTime.ToShortTimeString(), "frmMeasure"
                };
                FileDb db = new FileDb();
                try
                {
                    db.Open(dbFile);
                    List<Field> fields = db.Fields.ToList();
                    // The record number is the current count plus one, read after opening: a file
                    // with 41 records gets "42".
                    values[0] = (db.NumRecords + 1).ToString();
                    FieldValues fieldValues = new FieldValues();
                    // Values are matched to fields by position, so the file needs at least 19
                    // fields in the expected order, or fields[i] throws and the catch below
                    // reports it.
                    for (int i = 0; i < values.Length; i++)
                    {
                        fieldValues.Add(fields[i].Name, values[i]);
                    }
                    db.AddRecord(fieldValues);
                    db.Close();
                }
                catch (Exception ex)
                {
                    // The file is closed on failure so it is not left open. The last-point label
                    // keeps its old text.
                    if (db.IsOpen) db.Close();
                    MessageBox.Show("Point save NOT successful:\r\n" + ex.Message, title);
                    return;
                }

                lblLastPoint.Text = ptName + "  @ " + frameName + " (Inch):\r\n" + "  X= " + frXYZ[1].Trim() +
                    "\r\n  Y= " + frXYZ[2].Trim() + "\r\n  Z= " + frXYZ[3].Trim();
                // Selecting the name lets the next one typed replace it; Enter measures again
                // because Measure is the AcceptButton.
                txtPointName.SelectAll();
                txtPointName.Focus();
                // The notice for status "13" appears only after the point has been saved.
                if (status == "13")
                {
                    MessageBox.Show("You are using a Test Driver which has not yet been Authorized;\r\nContact your application provider to obtain a Key for extended full use.");
                }
            }
            catch (Exception ex)
            {
                // The cursor is reset here because the exception may come from inside the poll,
                // before the cursor was restored.
                this.Cursor = Cursors.Default;
                MessageBox.Show("Problem @ Measure:\r\n" + ex.Message + "\r\nProcedure Terminated.", title);
            }
        }

        /// <summary>
        /// The Delete Point procedure: once confirmed, removes the point's measured ("M")
        /// records of the station. Entities built from the point remain.
        /// </summary>
        private void DeletePoint(string dbFile, string station, string ptName)
        {
            string title = "Delete Point:";
            string msg = "Point NAME  " + ptName + "  is already measured @ Station " + station + ".\r\n";
            msg += "\r\n";
            msg += "DELETE this point ?\r\n";
            msg += "(to Measure a new point, enter an unused NAME)\r\n";
            msg += "\r\n";
            msg += "CAUTION: Previous relationships/entity's built using the deleted point will Remain.";
            // The default button is No, so pressing Enter leaves the point in place.
            if (MessageBox.Show(msg, title, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                MessageBox.Show("Procedure Terminated by User", title);
                return;
            }

            // All three conditions must hold, and each is compared without regard to case. The
            // station is compared as text against StationNum, so only the point's measured records
            // at this one station match.
            FilterExpressionGroup filter = new FilterExpressionGroup();
            filter.Add(BoolOpEnum.And, new FilterExpression("PointName", ptName, ComparisonOperatorEnum.Equal, MatchTypeEnum.IgnoreCase));
            filter.Add(BoolOpEnum.And, new FilterExpression("StationNum", station, ComparisonOperatorEnum.Equal, MatchTypeEnum.IgnoreCase));
            filter.Add(BoolOpEnum.And, new FilterExpression("Measured or Calculated", "M", ComparisonOperatorEnum.Equal, MatchTypeEnum.IgnoreCase));
            FileDb db = new FileDb();
            try
            {
                db.Open(dbFile);
                // The count of removed records is shown to the user; a point measured twice at the
                // station shows 2.
                int deleted = db.DeleteRecords(filter);
                db.Close();
                MessageBox.Show("Point  " + ptName + "  deleted @ Station " + station + ";  records deleted= " + deleted.ToString(), title);
            }
            catch (Exception ex)
            {
                // As in the save path, the file is closed before the error is shown.
                if (db.IsOpen) db.Close();
                MessageBox.Show("Point delete NOT successful:\r\n" + ex.Message, title);
            }
        }

        private void btnOptions_Click(object sender, EventArgs e)
        {
            frmMeasureOptions theOptions = new frmMeasureOptions();
            // ShowDialog blocks until the options form closes; a modal form is hidden rather than
            // disposed, hence the explicit Dispose after it.
            theOptions.ShowDialog();
            theOptions.Dispose();
        }
    }
}
