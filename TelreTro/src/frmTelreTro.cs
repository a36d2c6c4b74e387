/*
 * Drives the main window's menus: each handler checks shared state in GlobalVars and the status
 * labels, then runs a modal dialog, a helper class call or a direct FileDb operation on the
 * project database. GlobalVars.origDBfilespec is set by the Open file handler, and most other
 * handlers test it before doing anything, so a project must be opened first; once set, it cannot
 * be switched in the same run. Handlers open a FileDb, read or write, and close it before
 * returning or before showing a dialog that works on the same file. Instrument values from the
 * newest qualifying record go into the labels and GlobalVars. The COM number, window state and
 * size carry between runs through the application settings, which are saved on closing and read on
 * load.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;                 // font
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;           // MsgBox
using FileDbEVBERA3;
using FileDbNs;
using TransformDialogForm;
using System.Text;

namespace TelreTro
{
    public partial class frmTelreTro : Form
    {
        /// <summary>
        /// Re-entry guard for the CookBook handler: it is set before the dialog is shown, so a
        /// further click returns at once, and it is cleared after ShowDialog returns or when an
        /// exception is caught.
        /// </summary>
        Boolean InHere = false;

        public frmTelreTro()
        {
            InitializeComponent();
        }

        #region File

        /// <summary>
        /// Logs the session on to a project database. After an optional connectivity step it
        /// refuses if a database is already set, maps the chosen name to a .3DB path, then either
        /// validates an existing file's field layout or creates a new file with the 19 standard
        /// fields. For an existing file it loads instrument details from the newest qualifying
        /// record. The early returns on cancel or a failed check clear origDBfilespec, reset the
        /// title and dispose the FileDb.
        /// </summary>
        private void DrpDnMenu_FileOpenFile_Click(System.Object sender, System.EventArgs e)
        {
            string theCurrentVersion = Application.ProductVersion;
            // The connectivity step runs only when ProductVersion is exactly this string; any
            // other version goes straight to database selection.
            if (theCurrentVersion == "2024.0.0.0")  // check internet access only for publication versions;
            {
                clsIdentity FileFoundByThe3DappAutoUpdate = new clsIdentity();
                string theSMTPhostName = "smtp.gmail.com";
                int theSMTPhostPort = 587;
                string theSMTPlogin = "MetrologyClient";

                string ppp = "<SMTP_PASSWORD>";
                string theSMTPpswd = ppp;
                string theConfirmationReply;
                string toEmAdrs = "recipient";
                string mailFrom = "sender@mail.example";
                string mailFromDisplayName = "MetrologyClient";

                // SendEM reports its outcome through the out reply. Only the reply "OK" lets the
                // handler continue; any other reply shows the message below and returns before any
                // database state is touched.
                FileFoundByThe3DappAutoUpdate.SendEM(theSMTPhostName, theSMTPhostPort, theSMTPlogin, theSMTPpswd, toEmAdrs,
                    mailFrom, mailFromDisplayName, "metrologyclient@mail.example", "TelreTro TestEM", "Testing from TelreTro\r\nTelreTro Download from reported: user@mail.example", out theConfirmationReply);
                if (theConfirmationReply == "OK")
                { }
                else
                {
                    string theMessage = "Unable to continue process;\r\n";
                    theMessage += "\r\n";
                    theMessage += "Insure internet access is active, then retry;\r\n";
                    theMessage += "\r\n";
                    theMessage += "  Note:\r\n";
                    theMessage += "  Internet NOT required for typical TelreTro function;\r\n";
                    theMessage += "  Required now so to check for update post download.\r\n";
                    theMessage += "\r\n";
                    theMessage += "Procedure Terminated.";
                    MessageBox.Show(theMessage, "Internet Failure:");
                    return;
                }
            }
            else
            { }

            // A non-empty path means a database was already opened in this run. The handler only
            // informs the user and leaves that database active, since switching needs a restart.
            if (GlobalVars.origDBfilespec != "")
            {
                string msg = "There is an Active DataBase File currently 'LoggedOn'\r\n";
                msg += "\r\n";
                msg += "Please Close Application TelreTro, then Re-Start and select desired Project.";
                MessageBox.Show(msg);
            }
            else
            {
                GlobalVars.origDBfilespec = "";

                // One FileDb instance serves validation, record reading and creation. It is
                // disposed on each early return below and again at the end of the handler.
                FileDb theFileDb = new FileDb() ;

                try
                {
                    // CheckFileExists is off so the user can type a name that does not exist yet,
                    // which is how a new project database is created further down. The dialog
                    // result is not read: after a cancel FileName is empty, and the name checks
                    // below handle that.
                    openFileDialog1.CheckFileExists = false;
                    openFileDialog1.Title = "select  TelreTro  DataBase FILE  (*.3DB) : ";
                    openFileDialog1.Filter = "TelreTro files (*.3db)|*.3db";
                    openFileDialog1.FileName = "";
                    openFileDialog1.ShowDialog();

                    string theMessage = "";

                    string theFileName = openFileDialog1.FileName;
                    string n = Path.GetFileNameWithoutExtension(theFileName);
                    string ext = Path.GetExtension(theFileName);
                    string kONLY = Path.GetFileNameWithoutExtension(theFileName);
                    // The chosen name is forced to a .3DB extension. A bare name with no folder or
                    // extension, such as "site", equals its own stem and becomes "site.3DB";
                    // otherwise folder and stem are rejoined, so "dir\site.txt" becomes
                    // "dir\site.3DB". An empty FileName also takes the first branch and yields
                    // ".3DB".
                    if (theFileName.Trim().ToUpper() == kONLY.Trim().ToUpper())
                    {
                        GlobalVars.origDBfilespec = theFileName.Trim() + ".3DB";
                    }
                    else
                    {
                        GlobalVars.origDBfilespec = Path.GetDirectoryName(theFileName) + "\\" + kONLY.Trim() + ".3DB";
                    }
                    // The user is asked only when the mapped path differs from the chosen one,
                    // ignoring case. Picking "dir\site.3db" maps to "dir\site.3DB" and passes
                    // without a prompt.
                    if (theFileName.Trim().ToUpper() != GlobalVars.origDBfilespec.Trim().ToUpper())
                    {
                        // Stays Cancel unless the OK/Cancel box below is shown, so the blank-name
                        // branch always ends in the cancel path.
                        DialogResult OKcancel = DialogResult.Cancel;
                        theMessage = "TelreTro filespec:\r\n";
                        theMessage += "\r\n";
                        theMessage += "you selected: \r\n";
                        theMessage += " " + theFileName + "\r\n";
                        theMessage += "\r\n";
                        // A blank stem, for example after the dialog was cancelled, gets only an
                        // informational box and is then cancelled.
                        if (kONLY.Trim()=="" || theFileName.Trim().ToUpper()=="")
                        {
                            theMessage += "TelreTro project will NOT use: \r\n";
                            theMessage += " " + GlobalVars.origDBfilespec + "\r\n";
                            MessageBox.Show(theMessage, "TelreTro DB file:");
                        }
                        else
                        {
                            theMessage += "TelreTro project will Attempt to use: \r\n";
                            theMessage += " " + GlobalVars.origDBfilespec + "\r\n";
                            OKcancel = MessageBox.Show(theMessage, "TelreTro DB file:", MessageBoxButtons.OKCancel);
                        }
                        if (OKcancel == DialogResult.Cancel)
                        {
                            GlobalVars.origDBfilespec = "";
                            MessageBox.Show("LogOn [Canceled] by user");
                            this.Text = " TelreTro: no databse selected.";
                            theFileDb.Dispose();
                            return;
                        }
                    }

                    // insure selection is valid & associated with the TelreTro application
                    if (File.Exists(GlobalVars.origDBfilespec))
                    {
                        // Structural check of an existing file: it must open as a FileDb and have
                        // at least 19 fields, with field 0 named "Record #" and field 18 named
                        // "Notes". Names are compared trimmed and ignoring case; this is the
                        // layout GetDBFieldNames creates.
                        bool goodData = true;
                        // The StreamReader is used only for the stream length. A file of 10 bytes
                        // or less skips the field check and is treated as an existing file further
                        // on.
                        StreamReader DatabaseToTest = File.OpenText(GlobalVars.origDBfilespec);
                        if (DatabaseToTest.BaseStream.Length > 10)
                        {
                            DatabaseToTest.Close();
                            try
                            {
                                theFileDb.Open(GlobalVars.origDBfilespec);

                                List<FileDbNs.Field> fld = new List<FileDbNs.Field>(); ;
                                fld = theFileDb.Fields.ToList();
                                theFileDb.Close();
                                // Fewer than 19 fields fails the check outright, which also keeps
                                // indexes 0 and 18 below in range.
                                if (fld.Count() >= 19)
                                {
                                    if (fld[0].Name.Trim().ToUpper() != "Record #".ToUpper()) goodData = false;
                                    if (fld[18].Name.Trim().ToUpper() != "Notes".ToUpper()) goodData = false;
                                }
                                else
                                { goodData = false; }
                            }
                            catch(Exception EX)
                            {
                                // Any exception from opening or reading the fields is counted as
                                // invalid data rather than propagated. Examples are a file that is
                                // not a FileDb or one held by another process.
                                theFileDb.Close();
                                goodData = false;
                            }
                            // An invalid file ends the logon with origDBfilespec cleared, so a
                            // later Open file attempt in the same run is still allowed.
                            if (goodData == false)
                            {
                                theMessage = "   Selected file:\r\n";
                                theMessage += "\r\n";
                                theMessage += "  " + GlobalVars.origDBfilespec + "\r\n";
                                theMessage += "\r\n";
                                theMessage += "_Not a TelreTro project DataBase (.3DB)\r\n";
                                theMessage += "   -or-\r\n";
                                theMessage += "_Presently open by other application\r\n";
                                theMessage += "   -or-\r\n";
                                theMessage += "_File is corrupt or improperly modified.\r\n";
                                theMessage += "  IF corrupt, check folder for the '.3DB.bak' to restore.\r\n";
                                theMessage += "\r\n";
                                MessageBox.Show(theMessage);

                                GlobalVars.origDBfilespec = "";
                                MessageBox.Show("LogOn [Canceled]");
                                this.Text = " TelreTro: no databse selected.";
                                theFileDb.Close();
                                theFileDb.Dispose();
                                return;
                            }
                        }
                        else
                        {
                            DatabaseToTest.Close();
                        }
                    }

                    // Existing file: the user confirms adding to it. Then the newest record
                    // carrying a usable instrument and tolerance entry sets the instrument labels
                    // and GlobalVars.
                    if (File.Exists(GlobalVars.origDBfilespec))
                    {
                        // user is selecting an EXISTING file
                        theFileDb.Open(GlobalVars.origDBfilespec);
                        long NumRec = theFileDb.NumRecords;
                        theMessage = "   selected file Already Exists:\r\n";
                        theMessage = theMessage + "   " + GlobalVars.origDBfilespec + "\r\n";
                        theMessage += "\r\n";
                        theMessage = theMessage + "total number of existing records=  " + NumRec.ToString() + "\r\n";
                        theMessage += "\r\n";
                        theMessage += "This is advisory only;\r\n";
                        theMessage += "Insure you intend to add to the subject project file.";
                        DialogResult OKcancel = MessageBox.Show(theMessage, "NOTICE:", MessageBoxButtons.OKCancel);
                        if (OKcancel == DialogResult.Cancel)
                        {
                            GlobalVars.origDBfilespec = "";
                            MessageBox.Show("LogOn [Canceled] by user");
                            this.Text = " TelreTro: no databse selected.";
                            theFileDb.Close();
                            theFileDb.Dispose();
                            return;
                        }
                        // The wait cursor covers only the record scan and is reset before the
                        // parse loop below.
                        this.Cursor = Cursors.WaitCursor;
                        string[] tempKeyValPairs = { "Record #", "InstrumentID", "TOL-X | TOL-Y | TOL-Z" };
                        string[] theFields = { "Record #", "InstrumentID", "TOL-X | TOL-Y | TOL-Z" };
                        bool returnIndexes = true;
                        // With returnIndexes set, each returned row carries an "index" value. The
                        // loop keeps the row with the largest one, and its text is the starting
                        // point for the search below.
                        FileDbNs.Table thTbl = theFileDb.SelectAllRecords(tempKeyValPairs, theFields, returnIndexes);
                        // -1 means no row yet. For a table with no rows it stays -1 and the text
                        // stays empty, which the loop below treats as no record found.
                        int indexForLastRec = -1;
                        string theMostRecentRecord = "";
                        for (int ii = 0; ii < thTbl.Count; ii++)
                        {
                            Int32 i3;
                            i3 = thTbl[ii].GetInt("index").Value;
                            if (i3 > indexForLastRec)
                            {
                                indexForLastRec = i3;
                                theMostRecentRecord = thTbl[ii].ToString();
                            }
                        }
                        this.Cursor = Cursors.Default;

                        bool noRecordFound = false;
                        string[] toRead = null;
                        // Walks back from the newest row until one qualifies. A row qualifies when
                        // its instrument text is neither empty nor ":" and its tolerance text
                        // splits on '|' into exactly four pieces, the fourth containing "PPM" in
                        // any case. Empty text or an index below zero ends the walk with
                        // noRecordFound set.
                        while (true)    // parceThis
                        {
                            if (String.IsNullOrEmpty(theMostRecentRecord))
                            {
                                noRecordFound = true;   // get out: no data most like
                                break;
                            }
                            // The parse expects the record text as one "label: value" line per
                            // field, in the order requested above. With the labels removed,
                            // toRead[1] is the InstrumentID and toRead[2] the tolerance text.
                            theMostRecentRecord = theMostRecentRecord.Replace("Record #:", "");
                            theMostRecentRecord = theMostRecentRecord.Replace("InstrumentID:", "");
                            theMostRecentRecord = theMostRecentRecord.Replace("TOL-X | TOL-Y | TOL-Z:", "");
                            theMostRecentRecord = theMostRecentRecord.Replace("index:", "");
                            string[] theFields2Read = new string[] { "\r\n" };
                            toRead = theMostRecentRecord.Split(theFields2Read, StringSplitOptions.None);
                            toRead[1] = toRead[1].Trim();
                            if (toRead[1] == "" | toRead[1] == ":")
                            {
                                // A blank instrument steps back one position in thTbl and retries
                                // that row. From here on indexForLastRec is used as a table
                                // position, not as the stored index value.
                                indexForLastRec -= 1;
                                if (indexForLastRec >= 0)
                                {
                                    theMostRecentRecord = thTbl[indexForLastRec].ToString();
                                    continue;
                                }
                            }
                            string[] dataCrit = toRead[2].Split('|');
                            if (dataCrit.Length == 4 && dataCrit[3].ToUpper().Contains("PPM"))  // test for bad data, ie for SampleFid
                                break;

                            // The row had an instrument but an unusable tolerance entry, so the
                            // previous row is tried next. Stepping past row 0 means no row
                            // qualifies.
                            indexForLastRec -= 1;
                            if (indexForLastRec < 0)
                            {
                                noRecordFound = true;   // no record qualifies
                                break;
                            }
                            theMostRecentRecord = thTbl[indexForLastRec].ToString();
                        }
                        if (!noRecordFound)
                        {
                            // The driver search looks in the folder of the running assembly, not
                            // in the current directory.
                            string fpn = Assembly.GetExecutingAssembly().Location;  // GetAssemblyPath
                            string theAssmblyPath = Path.GetDirectoryName(fpn);
                            // get a listing of drv files
                            string[] fileNamesListing = Directory.GetFiles(theAssmblyPath);
                            // The instrument is shown on the label only if a matching DRV_<ID>.DLL
                            // sits beside the executable, or if the ID is MANUAL.
                            // GlobalVars.activeInstrument is set below either way.
                            string theSensorDrvwr = Path.Combine(theAssmblyPath, "DRV_" + toRead[1].Trim().ToUpper() + ".DLL");
                            bool DrvFound = false;
                            // Full paths are compared trimmed and upper-cased, so the case of the
                            // driver file name does not matter.
                            foreach (var o in fileNamesListing)
                            {
                                if (o.Trim().ToUpper() == theSensorDrvwr.Trim().ToUpper())
                                {
                                    DrvFound = true;
                                    break;
                                }
                            }
                            // MANUAL needs no driver file, so it always counts as found.
                            if (toRead[1].Trim().ToUpper() == "MANUAL") DrvFound = true;    // open for Manual Instrument
                            lblSensor.Text = "";
                            if (DrvFound)
                            {
                                lblSensor.Text = toRead[1].Trim();
                                GlobalVars.activeInstrument = "";
                            }

                            // A space goes before each '|' only for the label text. The split
                            // below is still on '|' and each part is trimmed, so the stored values
                            // are unaffected.
                            toRead[2]=toRead[2].Replace("|", " |");
                            lblAccuracy.Text = toRead[2].Trim();
                            GlobalVars.activeInstrument = toRead[1].Trim();
                            string[] strParts = new string[4];
                            strParts = toRead[2].Split('|');
                            // Fewer than three parts gives no complete angle, EDM base and ppm
                            // triple, so each of the three is set to "-". With three or more
                            // parts, the first three are used in that order and any extra part is
                            // ignored.
                            if (strParts.Length < 3)
                            {
                                GlobalVars.angAccuracy = "-";
                                GlobalVars.EDMAccuracy = "-";
                                GlobalVars.EDMppm = "-";
                            }
                            else
                            {
                                GlobalVars.angAccuracy = strParts[0].Trim();
                                GlobalVars.EDMAccuracy = strParts[1].Trim();
                                GlobalVars.EDMppm = strParts[2].Trim();
                            }

                            // other stuff necess for op
                            GlobalVars.InstCOMnum = "";
                        }
                    }

                    else
                    {
                        // New file path: a blank stem cannot name a database, so it is refused
                        // before anything is created.
                        if (kONLY.Trim() == "")
                        {
                            MessageBox.Show("user has selected DB:  \r\n" + GlobalVars.origDBfilespec + "\r\nThis can NOT be used.");
                            GlobalVars.origDBfilespec = "";
                            MessageBox.Show("LogOn [Canceled]");
                            this.Text = " TelreTro: no databse selected.";
                            theFileDb.Close();
                            theFileDb.Dispose();
                            return;
                        }
                        theMessage = "user has selected New Unused DataBase:  \r\n";
                        theMessage += "\r\n";
                        theMessage += GlobalVars.origDBfilespec + "\r\n";
                        DialogResult OKcancel = MessageBox.Show(theMessage, "NOTICE:", MessageBoxButtons.OKCancel);
                        if (OKcancel == DialogResult.Cancel)
                        {
                            GlobalVars.origDBfilespec = "";
                            MessageBox.Show("LogOn [Canceled]");
                            this.Text = " TelreTro: no databse selected.";
                            theFileDb.Close();
                            theFileDb.Dispose();
                            return;
                        }

                        // clear any existing sesn data
                        lblSensor.Text = "";
                        lblAccuracy.Text = "";
                        // Instrument values set earlier in the session are cleared, so the new
                        // database starts with no instrument designated and the notes below prompt
                        // for one.
                        GlobalVars.activeInstrument = "";
                        GlobalVars.angAccuracy = "";
                        GlobalVars.EDMAccuracy = "";
                        GlobalVars.EDMppm = "";
                        GlobalVars.InstCOMnum = "";

                        // A new database gets the 19 string fields from GetDBFieldNames, the same
                        // layout the open check above requires.
                        string[] fieldNames = new string[19];
                        GetDBFieldNames(ref fieldNames);
                        FileDbNs.Field Fld;
                        List<FileDbNs.Field> fldLstCreate = new List<FileDbNs.Field>(fieldNames.Length);
                        for (int ii = 0; ii < fieldNames.Count(); ii++)
                        {
                            Fld = new FileDbNs.Field(fieldNames[ii], FileDbNs.DataTypeEnum.String);
                            fldLstCreate.Add(Fld);
                        }
                        // The new file holds only the field layout and no records. It is closed
                        // right after creation; later handlers open it themselves when they need
                        // it.
                        theFileDb.Create(GlobalVars.origDBfilespec, fldLstCreate.ToArray());
                        theFileDb.Close();
                    }

                    // The title shows the mapped .3DB path, which may differ from the name typed
                    // in the dialog.
                    this.Text = " TelreTro " + "DataBase: " + GlobalVars.origDBfilespec;

                    if (theFileDb.IsOpen) theFileDb.Close();

                    // The notes are reminders only. Each empty label adds instructions for
                    // designating it, and nothing is shown when both labels already have text.
                    bool showNotes = false;
                    string theNotes = "Notes:\r\n";
                    theNotes += "\r\n";
                    if (String.IsNullOrEmpty(lblSensor.Text.Trim()))
                    {
                        theNotes += "Insure Instrument (sensor) is designated.\r\n";
                        theNotes += "     Designate Instrument via:\r\n";
                        theNotes += "     _select [Project], [Instrument], [Select].\r\n";
                        theNotes += "\r\n";
                        showNotes = true;
                    }
                    if (String.IsNullOrEmpty(lblActiveStation.Text.Trim()))
                    {
                        theNotes += "Insure instrument Station (location) is designated.\r\n";
                        theNotes += "     Designate Station via:\r\n" ;
                        theNotes += "     _select [Frame], [Activate],\r\n" ;
                        theNotes += "     _select 'New Station' if @ project's FIRST location,\r\n";
                        theNotes += "     _select 'New Station' if instrument has moved,\r\n";
                        theNotes += "     _else, select from available per listing.";
                        showNotes = true;
                    }
                    if (showNotes) MessageBox.Show(theNotes);
                }
                catch (Exception ex)
                {
                    // Any exception not handled above, for example from FileDb.Open on the
                    // existing file or from Create, shows its message and resets the title. The
                    // FileDb is then closed and disposed after the catch.
                    string Msg = "problem selecting TelreTro Open:\r\n";
                    Msg = Msg + "  " + ex.Message + "\r\n";
                    Msg += " Procedure Terminated.";
                    MessageBox.Show(Msg);
                    this.Text = " TelreTro: no databse selected.";
                    if (theFileDb.IsOpen) theFileDb.Close();
                }
                if (theFileDb.IsOpen) theFileDb.Close();
                theFileDb.Dispose();
            }
        }   // end dropdown menu
        #endregion      // end File

        #region Frame


        /// <summary>
        /// Runs the transform dialog for the active station and reports whether it added a
        /// transform. The highest TRANSFORM_CALC number is read from the database before and after
        /// the modal dialog; equal numbers are reported as not saved or not successful. The
        /// Transform menu item reaches this through commonToolStripMenuItem_Click.
        /// </summary>
        private void DrpDnMenu_CalculateStation_Click(System.Object sender, System.EventArgs e)
        {
            bool selectionMissing = false;
            // selectionMissing becomes true when the active station or the database spec is missing, and in
            // that case the method stops.
            if (lblActiveStation.Text.Trim() == "") selectionMissing = true;
            if (GlobalVars.origDBfilespec.Trim() == "") selectionMissing = true;

            if (selectionMissing)
            {
                string Msg = "DB file and Active Station must first be selected.\r\n";
                Msg += "Procedure Terminated.";
                MessageBox.Show(Msg);
                return;
            }
            frmTransformDialog frm = new frmTransformDialog();
            if (String.IsNullOrEmpty(GlobalVars.origDBfilespec) || GlobalVars.origDBfilespec.Trim() == "")
            {
                MessageBox.Show("NO DataBase selected/found (ref: File, Open)\r\nProcedure Terminated.");
                return;
            }
            frm.lblDataBaseFilespec.Text = GlobalVars.origDBfilespec;
            // The base station text box gets the active station; "1" is used only when the label
            // is blank.
            if (String.IsNullOrEmpty(lblActiveStation.Text) || lblActiveStation.Text.Trim() == "")
            {
                frm.txtBaseStaNum.Text = "1";
            }
            else
            {
                frm.txtBaseStaNum.Text = lblActiveStation.Text.Trim();
            }

            this.Cursor = Cursors.WaitCursor;
            FileDbNs.Records LoTbl1 = new FileDbNs.Records();
            FileDbNs.FileDb theFileDb = new FileDbNs.FileDb();
            // The file is opened only to read every record and is closed again before the dialog
            // is shown, so this form does not hold it open while the dialog runs.
            theFileDb.Open(GlobalVars.origDBfilespec);
            LoTbl1 = theFileDb.SelectAllRecords();
            int HighestTransformNumBeforeXform = 0;
            string Stat = "";
            // The highest transform number is recorded before the dialog runs. If it is unchanged
            // afterwards, the dialog saved no transform, and the report below relies on this.
            GetMostRecentTransform(LoTbl1, out HighestTransformNumBeforeXform, out Stat);
            // A non-empty Stat means the transform scan threw. The file is closed and the handler
            // stops before the dialog is shown.
            if (Stat.Trim() != "")
            {
                MessageBox.Show("DataBase Error; Procedure Terminated.");
                theFileDb.Close();
                this.Cursor = Cursors.Default;
                return;
            }
            int JNKhighestTransform = HighestTransformNumBeforeXform;
            theFileDb.Close();

            frm.ShowDialog();   // occupies processor unitl unload, so use new var to observe Xfrm stats
            
            int HighestTransformNumAfterXform = 0;
            // A fresh read after the dialog closes picks up any records the dialog added.
            theFileDb.Open(GlobalVars.origDBfilespec);
            LoTbl1 = new FileDbNs.Records();
            LoTbl1 = theFileDb.SelectAllRecords();
            Stat = "";
            GetMostRecentTransform(LoTbl1, out HighestTransformNumAfterXform, out Stat);

            if (Stat.Trim() != "")
            {
                MessageBox.Show("DataBase Error; Procedure Terminated.");
                theFileDb.Close();
                this.Cursor = Cursors.Default;
                return;
            }
            JNKhighestTransform = HighestTransformNumAfterXform;
            theFileDb.Close();
                int iBeforeSta = HighestTransformNumBeforeXform;
            int iAfterSta = HighestTransformNumAfterXform;
            string stMsg = "   Previous Transform #:  " + iBeforeSta.ToString() + "\r\n";
            stMsg = stMsg + "This Ending Transform #:  " + HighestTransformNumAfterXform.ToString() + "\r\n";
            stMsg += "\r\n";
            // Example: 3 before and 3 after gives the not-saved message; 3 before and 4 after
            // gives the success text.
            if (HighestTransformNumBeforeXform == HighestTransformNumAfterXform)
            {
                stMsg += "Transform Calc  NOT saved &/or NOT successful\r\n";
            }
            else
            {
                stMsg += "Transform Calc:\r\n";
                stMsg += "appears successful";
            }
            MessageBox.Show(stMsg, "DB Transform Quantity Statistic:");

            stMsg = "NEXT: Re-Activate desired Frame, via:\r\n";
            stMsg += "       [Frame], [Activate]";
            MessageBox.Show(stMsg);


            // Clearing the label makes the user pick a frame again through [Frame], [Activate], as
            // the message above asks.
            this.lblActiveFrame.Text = "";
            this.Cursor = Cursors.Default;

            return;
        }
        /// <summary>
        /// Returns the InstrumentID value of the last record in the given set, in the order
        /// ExtractColumnValues returns them. An empty set makes the index -1 and the list access
        /// throws. The catch then leaves the name empty and sets Status to "86".
        /// </summary>
        void GetMostRecentSensor(FileDbNs.Records Alst_tbl2Check, out string NewestSensorName, out string Status)
        {
            Status = "";
            NewestSensorName = "";
            try
            {
                string keyname = "InstrumentID";   // The KEY being examined here
                List<string> Data = new List<string>();
                FileDbEVBERA3.FileDbEVBERA theFileDbEVBERA = new FileDbEVBERA3.FileDbEVBERA();
                theFileDbEVBERA.ExtractColumnValues(keyname, Alst_tbl2Check, ref Data);
                int indexToUse = Data.Count-1;  // ie take the last found record
                NewestSensorName = Data[indexToUse];
                keyname = "TOL-X | TOL-Y | TOL-Z";   // The KEY being examined here
                string theSensorRec = Alst_tbl2Check.ElementAt(indexToUse).ToString();
            }
            catch
            {
                Status = "86";//Bogus Sensor
            }
        }
        /// <summary>
        /// Finds the largest transform number stored in the "H | V | D" column. Each value
        /// containing TRANSFORM_CALC, compared upper-cased, is split on '|'; only values with
        /// exactly four parts are read, and the fourth part must parse as an integer. For example,
        /// two such values ending in "| 2" and "| 5" give 5, since Int32.TryParse accepts the
        /// surrounding spaces. With no matching value the result is 0; an exception sets Status to
        /// "86" and keeps the largest number found so far.
        /// </summary>
        void GetMostRecentTransform(FileDbNs.Records Alst_tbl2Check, out int LargestTransformNum, out string Status)
        {
            Status = "";
            LargestTransformNum = 0;
            try
            {
                string keyname = "H | V | D";  // The KEY being examined here
                List<string> Data = new List<string>();
                FileDbEVBERA3.FileDbEVBERA theFileDbEVBERA = new FileDbEVBERA3.FileDbEVBERA();
                theFileDbEVBERA.ExtractColumnValues(keyname, Alst_tbl2Check, ref Data);
                string thePrefix = "TRANSFORM_CALC";
                LargestTransformNum = 0;    // init
                int i1 = 0;
                int FoundIndx = -1;
                int start = 0;
                do
                {
                    // FindIndex searches from start onward, so each match is visited once. start
                    // moves one past each match, and the loop ends when no further match exists or
                    // start reaches the end of the list.
                    FoundIndx = Data.FindIndex(start, delegate (string s)
                    {
                        return s.Trim().ToUpper().Contains(thePrefix);
                    });

                    if (FoundIndx >= 0)
                    {
                        start = FoundIndx + 1;
                        string[] fld = Data[FoundIndx].Split('|');
                        // Values with any other number of parts are skipped without changing the
                        // result.
                        if (fld.Count() == 4)
                        {
                            int ipn;
                            bool blnRetval = Int32.TryParse(fld[3], out ipn);
                            if (blnRetval)
                            {
                                i1 = ipn;
                                if (i1 > LargestTransformNum) LargestTransformNum = i1;
                            }
                        }

                        if (start > Data.Count)
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                } while (start < Data.Count);
            }

            catch
            {
                Status = "86";//Bogus Sensor 
            }
        }

        /// <summary>
        /// Opens the frame activation dialog modally and returns when it closes.
        /// </summary>
        private void DrpDnMenu_Activate_Click(System.Object sender, System.EventArgs e)
        {
            frmActivateFrame frm = new frmActivateFrame();
            frm.ShowDialog();
        }

        #endregion // end Frame

        #region Measure
        /// <summary>
        /// A non-blank COM label overrides GlobalVars.InstCOMnum before the measurement dialog
        /// opens; a blank label leaves the current value in place.
        /// </summary>
        private void DrpDnMenu_Measure_Click(System.Object sender, System.EventArgs e)
        {
            if (lblComNum.Text.Trim() != "") GlobalVars.InstCOMnum = lblComNum.Text.Trim();
            frmMeasure theMeasFrm = new frmMeasure();
            theMeasFrm.ShowDialog();
            return;
        }


        #endregion // end Measure

        #region Help 

        private void helpToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Copies the active database to a second .3DB file while the session keeps using the
        /// original. The target name is mapped to .3DB as in Open file, and the same path as the
        /// active database is refused. Both confirmations default to Cancel, and success is judged
        /// only by equal file lengths after the copy.
        /// </summary>
        private void DrpDnMenu_SaveAs_Click(System.Object sender, System.EventArgs e)
        {
            if (File.Exists(GlobalVars.origDBfilespec))
            {
                try
                {
                    openFileDialog1.CheckFileExists = false;
                    openFileDialog1.Title = "select  TelreTro  DataBase FILE  (*.3DB) : ";
                    openFileDialog1.Filter = "TelreTro files (*.3db)|*.3db";
                    openFileDialog1.FileName = "";
                    openFileDialog1.ShowDialog();
                    string theFinalDB = "";
                    string theMessage = "";
                    string theFileName = openFileDialog1.FileName;
                    string n = Path.GetFileNameWithoutExtension(theFileName);
                    string ext = Path.GetExtension(theFileName);
                    string kONLY = Path.GetFileNameWithoutExtension(theFileName);
                    // Same .3DB name mapping as in Open file. Copying onto the active database is
                    // refused below.
                    if (theFileName.Trim().ToUpper() == kONLY.Trim().ToUpper())
                    {
                        theFinalDB = theFileName.Trim() + ".3DB";
                    }
                    else
                    {
                        theFinalDB = Path.GetDirectoryName(theFileName) + "\\" + kONLY.Trim() + ".3DB";
                    }
                    if (theFinalDB.Trim().ToUpper() == GlobalVars.origDBfilespec.Trim().ToUpper())
                    {
                        theMessage = "User Selected file Name SAME as DataBase Name;\r\n";
                        theMessage += "  .....nothing to do.\r\n";
                        theMessage += "Procedure Terminated.";
                         MessageBox.Show(theMessage, "Warning [SaveAs]:");
                        return;
                    }
                    
                    theMessage = "Save a COPY of project DataBase:\r\n";
                    theMessage = theMessage + "    " + GlobalVars.origDBfilespec + "\r\n";
                    theMessage += "          to\r\n";
                    theMessage = theMessage + "    " + theFinalDB + "\r\n";
                    theMessage += "\r\n";
                    theMessage += "  project will continue to use:\r\n";
                    theMessage = theMessage + "    " + GlobalVars.origDBfilespec;
                    DialogResult OKcancel = MessageBox.Show(theMessage, "[SaveAs] confirmation:", MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (OKcancel == DialogResult.Cancel)
                    {
                        MessageBox.Show("[SaveAs] procedure Terminated by user.");
                        return;
                    }

                    // An existing but empty target is overwritten without asking; only a target
                    // with content needs a second confirmation.
                    if (File.Exists(theFinalDB))
                    {
                        // See if it really exists - could be empty.
                        FileInfo FI = new FileInfo(theFinalDB);
                        if (FI.Length > 0)
                        {
                            theMessage = " File: \r\n";
                            theMessage += "  " + theFinalDB + "\r\n";
                            theMessage += " Already Exists, Size= " + FI.Length.ToString() + " bytes\r\n";
                            theMessage += "\r\n";
                            theMessage += "OVERWRITE this file ?\r\n";
                            OKcancel = MessageBox.Show(theMessage, "[SaveAs] confirmation:", MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                            if (OKcancel == DialogResult.Cancel)
                            {
                                MessageBox.Show("[SaveAs] procedure Terminated by user.");
                                return;
                            }
                        }
                    }
                    // The overwrite flag is set because an existing target has already been
                    // confirmed here or is empty.
                    File.Copy(GlobalVars.origDBfilespec, theFinalDB, true);
                    FileInfo sourceLength = new FileInfo(GlobalVars.origDBfilespec);
                    FileInfo destiLength = new FileInfo(theFinalDB);
                    long origLen = sourceLength.Length;
                    long destLen = destiLength.Length;
                    // Equal byte counts are the only check made; the contents are not compared.
                    if (sourceLength.Length == destiLength.Length)
                    {
                        MessageBox.Show("[SaveAs] procedure appears successful");
                    }
                    else
                    {
                        theMessage = "[SaveAs] procedure appears NOT successful;\r\n";
                        theMessage += "   Issue:  Discrepency @ File Size.\r\n";
                        theMessage += "   [SaveAs] Procedure Terminated.";
                        MessageBox.Show(theMessage);
                        return;
                    }
                }
                catch (Exception Ex)
                {
                    // Any copy or file error, such as a locked target, is shown and ends the
                    // handler; the active database path is unchanged.
                    string msg = "Unable to perform DataBase Copy:\r\n";
                    msg = msg + "   Issue:  " + Ex.Message + ".\r\n";
                    msg += "   [SaveAs] Procedure Terminated.";
                    MessageBox.Show(msg);
                }
            }
            else
            {
                string msg = "No DataBase file presently selected/found;\r\n";
                msg += "[SaveAs] Procedure Terminated.";
                MessageBox.Show(msg, "[SaveAs]:");
            }
            return;
        }
        #endregion // end Utilities

        #region Instrument

        /// <summary>
        /// Shows the instrument dialog in communication-test mode: the tolerance group and Accept
        /// are disabled and the test button is highlighted, so the instrument selection cannot be
        /// changed. These settings are put back after the modal dialog returns, and the form is
        /// then disposed.
        /// </summary>
        private void DrpDnMenu_SensorTestCom_Click(System.Object sender, System.EventArgs e)
        {
            frmInstruments theFrm = new frmInstruments();
            theFrm.grpbxTolerances.Enabled = false;         // cannot modify instTol selection
            theFrm.btnAccept.Enabled = false;                   // no upd this time
            Color swapBckcolor = theFrm.btnTestInstCom.BackColor;
            theFrm.btnTestInstCom.BackColor = Color.LightGreen; // just so its known this is the computer comm test
            theFrm.ShowDialog();
            theFrm.grpbxTolerances.Enabled = true;
            theFrm.btnAccept.Enabled = true;
            theFrm.btnTestInstCom.BackColor = swapBckcolor;
            theFrm.Dispose();
            return;
        }
        #endregion

        /// <summary>
        /// Startup: a notice for one product version and a single-instance check. Then the window
        /// is restored from settings, and the COM number and the station tooltip are set.
        /// </summary>
        private void frmTelreTro_Load(object sender, EventArgs e)
        {
            string theCurrentVersion = Application.ProductVersion;
            // The update notice appears only when the trimmed ProductVersion is exactly this
            // string.
            if (theCurrentVersion.Trim () == "2024.0.0.0")
            {
                string InputBox1 = "A new version exists:\r\n";
                InputBox1 += "\r\n";
                InputBox1 += "Check/Download Update via  [Help], [Update].";
                 MessageBox.Show(InputBox1, "TelreTro Update:");
            }

            // See if any more than 1 instance is running.  If so display a message to the user and
            // get out of the app.
            bool bNotifyUser = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location)).Length > 1;
            // The process list includes this instance, so a length above 1 means another copy is
            // running. Kill ends the process at once, without FormClosing, so this instance saves
            // no settings.
            if (bNotifyUser)
            {
                string Msg1 = "Warning:  A TelreTro Application is already executing.\r\n";
                Msg1 += "\r\n";
                Msg1 += "  Only 1 TelreTro application may be active at a time;\r\n";
                Msg1 += "\r\n";
                Msg1 += "IF to have TelreTro process a different project (data base):\r\n";
                Msg1 += "  Close TelreTro, then Re-Start and select desired project.";
                MessageBox.Show(Msg1, "TelreTro Multiple Instances Violation:");
                Process.GetCurrentProcess().Kill();
            }

            // The saved values are applied first, so the test below sees the saved size and the
            // location the form actually received.
            WindowState = Properties.Settings.Default.F1State;
            Location = Properties.Settings.Default.F1Location;
            Size = Properties.Settings.Default.F1Size;
            // A zero width or height, or a location with X or Y at 0, counts as no usable saved
            // state. For example, a saved size of 0x0 gives a normal 650 by 250 window centred on
            // screen.
            if (Properties.Settings.Default.F1Size.Width == 0 | Properties.Settings.Default.F1Size.Height == 0 |
                Location.X == 0 | Location.Y == 0)
            {
                WindowState = FormWindowState.Normal;
                StartPosition = FormStartPosition.CenterScreen;
                this.Width = 650;
                this.Height = 250;
            }
            else
            {
                // The saved location is kept: with CenterScreen the form would be centred after Load.
                StartPosition = FormStartPosition.Manual;
                WindowState = Properties.Settings.Default.F1State;
                // A window saved while minimized opens as normal so it is not hidden on start.
                if (WindowState == FormWindowState.Minimized)
                    WindowState = FormWindowState.Normal;
                Size = Properties.Settings.Default.F1Size;
            }
            Application.DoEvents();
            string COMnum = TelreTro.Properties.Settings.Default.ComNum;
            // Setting the label raises lblComNum_TextChanged when the text changes, which copies
            // the value into GlobalVars.InstCOMnum.
            lblComNum.Text = COMnum;

            // The tooltip is built at run time because it includes GlobalVars.MaxStationsNum.
            string TTtxt = "Integer representing present Instrument 3D Location.\r\n";
            TTtxt += "Sequentially numbered (1 based).\r\n";
            TTtxt = TTtxt + "Maximum Stations allowed in a project is " + GlobalVars.MaxStationsNum.ToString() + "\r\n";
            TTtxt += "Incorrect designation may result in unreported Error;\r\n";
            TTtxt += "Designation is 100% user's responsibility.\r\n";
            TTtxt += "Designate via selection @ [Frame], [Activate].";
            toolTip1.SetToolTip(this.lblActiveStation, TTtxt);
        }
        /// <summary>
        /// Fills the 19 column names of a project database in their fixed order. The array must
        /// have at least 19 elements or an IndexOutOfRangeException is thrown. The order matters:
        /// Open file checks the names at 0 and 18, and the import fills fields by position in this
        /// layout.
        /// </summary>
        private void GetDBFieldNames( ref string[] theFields)
        {
            theFields[ 0] = "Record #";
            theFields[ 1] = "Measured or Calculated" ;
            theFields[ 2] = "PointName";
            theFields[ 3] = "StationNum" ;
            theFields[ 4] = "H | V | D" ;
            theFields[ 5] = "Hunit | Vunit | Dunit" ;
            theFields[ 6] = "FrameName" ;
            theFields[ 7] = "Xics | Yics | Zics" ;
            theFields[ 8] = "TOL-X | TOL-Y | TOL-Z" ;
            theFields[ 9] = "Xfr | Yfr | Zfr" ;
            theFields[10] = "CMUnits" ;
            theFields[11] = "Transform FROM" ;
            theFields[12] = "Transform TO" ;
            theFields[13] = "Rx|Ry|Rz|Tx|Ty|Tz|Scale" ;
            theFields[14] = "Runit | Tunit" ;
            theFields[15] = "InstrumentID";
            theFields[16] = "Date";
            theFields[17] = "Time";
            theFields[18] = "Notes";
        }

        /// <summary>
        /// On closing, the COM number, window state and normal bounds go to the settings, and the
        /// first process named Viewer3D, compared ignoring case, is ended.
        /// </summary>
        private void frmTelreTro_FormClosing(object sender, FormClosingEventArgs e)
        {
            Properties.Settings.Default.ComNum = GlobalVars.InstCOMnum;
            Properties.Settings.Default.Save();
            // GetProcessesByName only tells whether any such process exists; the loop below then
            // kills just the first match and stops.
            if (Process.GetProcessesByName("Viewer3D").Length != 0)
            {
                Process[] theProcesses = Process.GetProcesses();
                for (int i = 0; i < theProcesses.LongCount(); i++)
                {
                    if (theProcesses[i].ProcessName.Trim().ToUpper() == "Viewer3D".ToUpper())
                    {
                        theProcesses[i].Kill();
                        break;
                    }
                }
            }
            Properties.Settings.Default.F1State = WindowState;
            // When the window is maximized or minimized, RestoreBounds holds the normal location
            // and size, so the next start can restore a normal window of the right size.
            if (WindowState == FormWindowState.Normal)
            {
                Properties.Settings.Default.F1Location = Location;
                Properties.Settings.Default.F1Size = Size;
            }
            else
            {
                Properties.Settings.Default.F1Location = RestoreBounds.Location;
                Properties.Settings.Default.F1Size = RestoreBounds.Size;
            }
            Properties.Settings.Default.Save();
        }

        private void createToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Opens the frame CookBook dialog only when a database and an active station are set.
        /// InHere blocks a second entry while the dialog is up, and an exception from the dialog is
        /// shown and clears the guard.
        /// </summary>
        private void DrpDnMenu_FrameCreateCookBook_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(GlobalVars.origDBfilespec) || GlobalVars.origDBfilespec.Trim() == "")
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show("NO DataBase selected/found (ref: Project, Open File)\r\nProcedure Terminated.");
                return;
            }

            if (lblActiveStation.Text.Trim() == "")
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show("NO Active Station selected\r\nProcedure Terminated.");
                return;
            }
            if (InHere) return;
            try
            {
                InHere = true;
                frmFrameCookBook theFrm = new frmFrameCookBook();
                if (theFrm.ContainsFocus)
                {
                }
                else
                {
                    theFrm.ShowDialog(this);
                    InHere = false;
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
                InHere = false;
            }
        }

        /// <summary>
        /// Opens the instrument selection dialog modally and disposes it after it closes.
        /// </summary>
        private void selectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmInstruments theFrm = new frmInstruments();
            theFrm.ShowDialog();
            theFrm.Dispose();
        }

        /// <summary>
        /// Same test-mode setup as DrpDnMenu_SensorTestCom_Click; the Test Com menu item is wired
        /// to this handler.
        /// </summary>
        private void testComToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmInstruments theFrm = new frmInstruments();
            theFrm.grpbxTolerances.Enabled = false;         // cannot modify instTol selection
            theFrm.btnAccept.Enabled = false;                   // no upd this time
            Color swapBckcolor = theFrm.btnTestInstCom.BackColor;
            theFrm.btnTestInstCom.BackColor = Color.LightGreen; // just so its known this is the computer comm test
            theFrm.ShowDialog();
            theFrm.grpbxTolerances.Enabled = true;
            theFrm.btnAccept.Enabled = true;
            theFrm.btnTestInstCom.BackColor = swapBckcolor;
            theFrm.Dispose();
            return;

        }

        /// <summary>
        /// The Transform menu item runs the station transform handler with the same sender and
        /// arguments.
        /// </summary>
        private void commonToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DrpDnMenu_CalculateStation_Click(sender, e);
        }

        private void frameToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the viewer without setting GlobalVars.UserSelection, unlike the Point Data item,
        /// which sets it before and clears it after.
        /// </summary>
        private void existingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmViewExisting theViewer = new frmViewExisting();
            theViewer.ShowDialog();
            theViewer.Dispose();
        }

        private void testToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shows fixed information text together with the running ProductVersion.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string theMsg = "TelreTro.exe is an application offered by Example Metrology Co.\r\n";
            theMsg += "TelreTro is a Large Scale Dimensional Metrology measurement program.\r\n";
            theMsg += "\r\n";
            theMsg = theMsg + "  this version:  " + Application.ProductVersion + "\r\n";
            theMsg += "  url:           www.metrology.example\r\n";
            theMsg += "\r\n";
            theMsg += "Full Manual operation is available free (no instrument driver required);\r\n";
            theMsg += "Contact your application supplier if to obtain Driver for your instrument(s).\r\n";
            theMsg += "TelreTro is targeted towards basic dimensional metrology measurement / data collection;\r\n";
            theMsg += "Full Service applications are available for $fees.\r\n";
            theMsg += "\r\n";
            theMsg += "TelreTro has no expressed or implied warranty.\r\n";
            theMsg += "Program errors may exist.\r\n";
            theMsg += "User is 100% responsible for evaluating appropriate use.\r\n";
            theMsg += "User is 100% responsible for determining accuracy, error, etal.";
            MessageBox.Show(theMsg);
        }

        /// <summary>
        /// GlobalVars.UserSelection tells the shared viewer which menu opened it. It is reset to
        /// empty after the dialog closes, so a later open from another item does not inherit it.
        /// </summary>
        private void PointsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GlobalVars.UserSelection = "Analysis.View.PointData";
            frmViewExisting theViewer = new frmViewExisting();
            theViewer.ShowDialog();
            theViewer.Dispose();
            GlobalVars.UserSelection = "";
        }

        /// <summary>
        /// Opens the design-file orientation dialog modally and disposes it afterwards.
        /// </summary>
        private void designFILEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmOriFromFile theForm = new frmOriFromFile();
            theForm.ShowDialog();
            theForm.Dispose();
        }

        /// <summary>
        /// The temp folder check runs after the window is first shown, so any warning appears over
        /// the visible main form.
        /// </summary>
        private void frmTelreTro_Shown(object sender, EventArgs e)
        {
            clsMiscFunction theMiscFcn = new clsMiscFunction();
            theMiscFcn.WarnUserIfTempFolderFull();
        }

        /// <summary>
        /// Keeps GlobalVars.InstCOMnum equal to the trimmed label text on every change, including
        /// the one made on load from the settings.
        /// </summary>
        private void lblComNum_TextChanged(object sender, EventArgs e)
        {
            GlobalVars.InstCOMnum = lblComNum.Text.Trim();
        }

        private void aboutToolStripMenuItem1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shows the whole database in a read-only grid. Column headers come from the field names,
        /// and a first column named "Record #" is shown as "RecordID". Each record's values are
        /// joined with commas and then split back into cells in field order.
        /// </summary>
        private void dataBaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FileDbNs.FileDb theFileDb = new FileDbNs.FileDb();
            string theStr2load = GlobalVars.origDBfilespec;
            // A missing file, including an empty path when no project is open, stops the handler
            // before the grid is built.
            if (File.Exists(theStr2load))
            {
                if (theFileDb.IsOpen == false) theFileDb.Open(theStr2load, true);
            }
            else
            {
                this.Cursor = Cursors.Default;
                string msg1 = "File Not Found: \n" + theStr2load + "\nProcedure Terminated.";
                MessageBox.Show(msg1);
                return;
            }
            this.Cursor = Cursors.WaitCursor;
            List<FileDbNs.Field> vaf = new List<FileDbNs.Field>();     // DB field names/labels
            vaf = theFileDb.Fields;
            frmSpreadView theSV = new frmSpreadView();
            for (var i = 0; i <= vaf.Count - 1; i++)
            {
                string simpleName = vaf[i].ToString();
                // Commas in names and values become ';' because each row is joined with commas and
                // split on them again below. A literal comma would otherwise shift every later
                // column.
                simpleName = simpleName.Replace(",", ";");
                if (i == 0)
                {
                    if (simpleName == "Record #") simpleName = "RecordID";
                }
                theSV.dataGridView1.Columns.Add(simpleName, simpleName);
            }
            theSV.dataGridView1.Rows.Add();

            List<string> valOfFlds = new List<string>();                   // record contents
            List<FileDbNs.Record> recLi = new List<FileDbNs.Record>();
            recLi = theFileDb.SelectAllRecords();
            List<object> valObs = new List<object>();  // record contents
            for (int i = 0; i <= recLi.Count - 1; i++)
            {
                // GetValues returns the field values as objects, so each is turned into text with
                // ToString before joining.
                valObs = (List<object>)recLi[i].GetValues();  // hols fld var types: string, dble...
                List<string> vaf2 = new List<string>();
                string AstrTemp = "";
                for (int i3 = 0; i3 <= valObs.Count - 1; i3++)
                {
                    AstrTemp = valObs[i3].ToString();
                    AstrTemp = AstrTemp.Replace(",", ";");
                    vaf2.Add(AstrTemp);
                }
                AstrTemp = "";
                for (int i3 = 0; i3 <= vaf2.Count - 1; i3++)
                {
                    if (i3 < vaf2.Count-1)
                    {
                        AstrTemp += vaf2[i3].ToString() + ",";
                    }
                    else
                    {
                        AstrTemp += vaf2[i3].ToString();
                    }
                }
                // Line breaks inside a value become " - " so a cell shows on one line. A pair of
                // commas, left by an empty value, becomes ", - ," so that cell shows " - "; for
                // example, values "a", "" and "c" give "a, - ,c" and the cells "a", " - " and "c".
                AstrTemp = AstrTemp.Replace("\r\n", " - ");
                AstrTemp = AstrTemp.Replace(",,", ", - ,");

                theSV.dataGridView1.Rows.Add();
                var index = theSV.dataGridView1.Rows.Count;
                var index2 = index - 1;
                if (index2 >= 0)
                {
                    string[] vals = AstrTemp.Split(',');
                    for (int i2 = 0; i2 < vals.Length; i2++)
                    {
                        theSV.dataGridView1[i2, index2].Value = vals[i2];
                    }
                }
            }

            theSV.Text = theStr2load;

            // Editing is switched off for display; the database file is closed only after the
            // viewer dialog returns.
            theSV.dataGridView1.AllowUserToAddRows = false;
            theSV.dataGridView1.AllowUserToDeleteRows = false;
            theSV.dataGridView1.AllowUserToOrderColumns = true;
            theSV.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            theSV.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            theSV.dataGridView1.ReadOnly = true;

            theSV.ShowDialog();
            if (theFileDb.IsOpen) theFileDb.Close();
            this.Cursor = Cursors.Default;
        }

        private void averageToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void pointToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Creates an average point from picked points through clsGeneralEntity.GenEntity1or2Pts.
        /// It uses the active station and frame labels with frame coordinates, and passes a pick
        /// count of 2 with the hint text.
        /// </summary>
        private void AVERAGEpointToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            clsGeneralEntity genEntity = new clsGeneralEntity();
            string entityType = "POINT";
            string nameAdder = "AVERAGE";
            string picksNeeded = "2 points minimum required.";
            string stnID2use = lblActiveStation.Text;
            string frmID2use = lblActiveFrame.Text;
            string refdCS = "FRAME";
            int thePicksAZ = 2;
            genEntity.GenEntity1or2Pts(entityType, nameAdder, picksNeeded, stnID2use, frmID2use, refdCS, thePicksAZ);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Line from picked points with a pick count of 2. The hint warns that with more than two
        /// points, a spread symmetric about the centroid may not give a unique line.
        /// </summary>
        private void LINEfromPointsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clsGeneralEntity genEntity = new clsGeneralEntity();
            string entityType = "LINE";
            string nameAdder = "from Points";
            string picksNeeded = "IF > 2 points, \r\n  Non-Unique Solution probable if points symmetrical to data centroid.";
            string stnID2use = lblActiveStation.Text;
            string frmID2use = lblActiveFrame.Text;
            string refdCS = "FRAME";
            int thePicksAZ = 2;
            genEntity.GenEntity1or2Pts(entityType, nameAdder, picksNeeded, stnID2use, frmID2use, refdCS, thePicksAZ);
            this.Cursor = Cursors.Default;
        }
        private void PLANEbestfitToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Distance between picked points goes through GenEntityScalar, the call used here for
        /// distance and angle results. Points, lines, planes, circles, projections and
        /// intersections use GenEntity1or2Pts.
        /// </summary>
        private void pointsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            clsGeneralEntity genEntity = new clsGeneralEntity();
            string entityType = "DISTANCE";
            string nameAdder = "POINTS";
            string picksNeeded = "2 points minimum required.";
            string stnID2use = lblActiveStation.Text;
            string frmID2use = lblActiveFrame.Text;
            string refdCS = "FRAME";
            int thePicksAZ = 2;
            genEntity.GenEntityScalar(entityType, nameAdder, picksNeeded, stnID2use, frmID2use, refdCS, thePicksAZ);
            this.Cursor = Cursors.Default;
        }
        private void analysisToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void entityToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Lists every entity from EntityInventory2 in fixed-width columns. Each entry must have at
        /// least five comma-separated fields (station, type, name, value and notes); fewer makes
        /// the field access throw. A blank line is added whenever the station changes, and, since
        /// stnNumPrev starts at "0", also before the first group unless its station is "0".
        /// </summary>
        private void entitiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clsMiscFunction theMisc = new clsMiscFunction();
            this.Cursor = Cursors.WaitCursor;
            List<string> entities;
            theMisc.EntityInventory2(GlobalVars.origDBfilespec, out entities);
            this.Cursor = Cursors.Default;
            frmTextViewer theView = new frmTextViewer();
            theView.Text = "Entity Inventory:";
            theView.button1.Visible = false;
            theView.button2.Visible = false;
            theView.button3.Visible = false;
            theView.button4.Visible = false;
            theView.button5.Visible = false;
            theView.button6.Visible = false;
            int numItems = entities.Count();
            string headr1 = "Sta#".PadRight(10);
            string headr2 = "Entity Type".PadRight(20);
            string headr3 = "Entity Name".PadRight(40);
            string headr4 = "Value".PadRight(70);
            string headr5 = "Notes".PadRight(40);
            string theBuf = headr1 + headr2 + headr3 + headr4 + headr5 + "\r\n";
            StringBuilder msg = new StringBuilder();
            string stnNumPrev = "0";
            for (int i=0; i<entities.Count; i+=1)
            {
                string tmp = entities[i];
                var flds = tmp.Split(',');
                string stnNum= flds[0].Trim();
                if (stnNum!=stnNumPrev)
                {
                    stnNumPrev = stnNum;
                    theBuf += "\r\n";
                }
                flds[0] = flds[0].Trim().PadRight(10);
                flds[1] = flds[1].Trim().PadRight(20);
                flds[2] = flds[2].Trim().PadRight(40);
                // '|' inside the value becomes ", " only after the comma split, so it cannot shift
                // the columns; "1|2|3" is shown as "1, 2, 3".
                flds[3] = flds[3].Replace("|",", ");
                flds[3] = flds[3].Trim().PadRight(70);
                flds[4] = flds[4].Trim().PadRight(40);
                theBuf += flds[0] + flds[1] + flds[2] + flds[3] + flds[4] + "\r\n";
            }
            // Select(0, 0) puts the caret at the start with nothing selected.
            theView.txtBox1.Text = theBuf;
            theView.txtBox1.Select(0, 0);
            theView.ShowDialog();
            theView.Dispose();
            return;
        }
        /// <summary>
        /// Plane fit from picked points with a pick count of 3 and no hint text.
        /// </summary>
        private void fromPointsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clsGeneralEntity genEntity = new clsGeneralEntity();
            string entityType = "PLANE";
            string nameAdder = "from Points";
            string picksNeeded = "";
            string stnID2use = lblActiveStation.Text;
            string frmID2use = lblActiveFrame.Text;
            string refdCS = "FRAME";
            int thePicksAZ = 3;
            genEntity.GenEntity1or2Pts(entityType, nameAdder, picksNeeded, stnID2use, frmID2use, refdCS, thePicksAZ);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Circle fit from picked points with a pick count of 3.
        /// </summary>
        private void fromPointsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            clsGeneralEntity genEntity = new clsGeneralEntity();
            string entityType = "CIRCLE";
            string nameAdder = "from Points";
            string picksNeeded = "";
            string stnID2use = lblActiveStation.Text;
            string frmID2use = lblActiveFrame.Text;
            string refdCS = "FRAME";
            int thePicksAZ = 3;
            genEntity.GenEntity1or2Pts(entityType, nameAdder, picksNeeded, stnID2use, frmID2use, refdCS, thePicksAZ);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Circle fit from picked points and a radius; only the name suffix "from Points/R" differs
        /// from the plain circle call.
        /// </summary>
        private void fromPtsRToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clsGeneralEntity genEntity = new clsGeneralEntity();    
            string entityType = "CIRCLE";
            string nameAdder = "from Points/R";
            string picksNeeded = "";
            string stnID2use = lblActiveStation.Text;
            string frmID2use = lblActiveFrame.Text;
            string refdCS = "FRAME";
            int thePicksAZ = 3;
            genEntity.GenEntity1or2Pts(entityType, nameAdder, picksNeeded, stnID2use, frmID2use, refdCS, thePicksAZ);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Line and plane intersection with a pick count of 4 and a hint that 4 points are
        /// required.
        /// </summary>
        private void linePlaneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Intersection Line:Plane:
            clsGeneralEntity genEntity = new clsGeneralEntity();
            string entityType = "INTERSECTION";
            string nameAdder = "LINE/PLANE";
            int thePicksAZ = 4;
            string picksNeeded = "4 points required.";
            string stnID2use = lblActiveStation.Text;
            string frmID2use = lblActiveFrame.Text;
            string refdCS = "FRAME";
            genEntity.GenEntity1or2Pts(entityType, nameAdder, picksNeeded, stnID2use, frmID2use, refdCS, thePicksAZ);
            this.Cursor = Cursors.Default;
        }
        private void intersectionToolStripMenuItem1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Projection of a point onto a line with a pick count of 3.
        /// </summary>
        private void ptOnLineToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Projection Point On Line
            clsGeneralEntity genEntity = new clsGeneralEntity();
            string entityType = "PROJECTION";
            string nameAdder = "POINT ON LINE";
            int thePicksAZ = 3;
            string picksNeeded = "3 points required.";
            string stnID2use = lblActiveStation.Text;
            string frmID2use = lblActiveFrame.Text;
            string refdCS = "FRAME";
            genEntity.GenEntity1or2Pts(entityType, nameAdder, picksNeeded, stnID2use, frmID2use, refdCS, thePicksAZ);
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Distance from points to a line through GenEntityScalar with a pick count of 3.
        /// </summary>
        private void pointsToLineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clsGeneralEntity genEntity = new clsGeneralEntity();
            string entityType = "DISTANCE";
            string nameAdder = "POINTS TO LINE";
            string picksNeeded= "3 points minimum required.";
            string stnID2use = lblActiveStation.Text;
            string frmID2use = lblActiveFrame.Text;
            string refdCS = "FRAME";
            int thePicksAZ = 3;
            genEntity.GenEntityScalar(entityType, nameAdder, picksNeeded, stnID2use, frmID2use, refdCS, thePicksAZ);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Distance from points to a plane: same call and count as the line variant, with its own
        /// name suffix.
        /// </summary>
        private void pointsToPlaneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clsGeneralEntity genEntity = new clsGeneralEntity();
            string entityType = "DISTANCE";
            string nameAdder = "POINTS TO PLANE";
            string picksNeeded = "3 points minimum required.";
            string stnID2use = lblActiveStation.Text;
            string frmID2use = lblActiveFrame.Text;
            string refdCS = "FRAME";
            int thePicksAZ = 3;
            genEntity.GenEntityScalar(entityType, nameAdder, picksNeeded, stnID2use, frmID2use, refdCS, thePicksAZ);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Angle between two lines through GenEntityScalar with a pick count of 4.
        /// </summary>
        private void linesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clsGeneralEntity genEntity = new clsGeneralEntity();
            string entityType = "ANGLE";
            string nameAdder = "2 LINES";
            string picksNeeded = "4 points minimum required.";
            string stnID2use = lblActiveStation.Text;
            string frmID2use = lblActiveFrame.Text;
            string refdCS = "FRAME";
            int thePicksAZ = 4;
            genEntity.GenEntityScalar(entityType, nameAdder, picksNeeded, stnID2use, frmID2use, refdCS, thePicksAZ);
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Projection of a point onto a plane with a pick count of 3.
        /// </summary>
        private void ptOnPlaneToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Projection Point On Plane
            clsGeneralEntity genEntity = new clsGeneralEntity();
            string entityType = "PROJECTION";
            string nameAdder = "PT ON PLANE";
            int thePicksAZ = 3;
            string picksNeeded = "3 points required.";
            string stnID2use = lblActiveStation.Text;
            string frmID2use = lblActiveFrame.Text;
            string refdCS = "FRAME";
            genEntity.GenEntity1or2Pts(entityType, nameAdder, picksNeeded, stnID2use, frmID2use, refdCS, thePicksAZ);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Reverses a vector by creating a LINE entity named with "VECTOR REVERSE" from 2 picks;
        /// the hint says extra picks are ignored.
        /// </summary>
        private void reverseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clsGeneralEntity genEntity = new clsGeneralEntity();
            string entityType = "LINE";
            string nameAdder = "VECTOR REVERSE";
            string picksNeeded = "IF > 2 points, \r\n  Only 2 Points Required; Remaining Picks will be Ignored.";
            string stnID2use = lblActiveStation.Text;
            string frmID2use = lblActiveFrame.Text;
            string refdCS = "FRAME";
            int thePicksAZ = 2;
            genEntity.GenEntity1or2Pts(entityType, nameAdder, picksNeeded, stnID2use, frmID2use, refdCS, thePicksAZ);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Each HowTo item passes a fixed PDF file name to clsMiscFunction.ShowUserAnEXEfolderFile.
        /// </summary>
        private void scientificNotationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clsMiscFunction theMisc = new clsMiscFunction();
            theMisc.ShowUserAnEXEfolderFile("HowTo_ScientificNotation.pdf");
        }

        private void setupInstrumentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clsMiscFunction theMisc = new clsMiscFunction();
            theMisc.ShowUserAnEXEfolderFile("HowTo_SetupInstrument.pdf");
        }

        private void startProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clsMiscFunction theMisc = new clsMiscFunction();
            theMisc.ShowUserAnEXEfolderFile("HowTo_StartProject.pdf");
        }

        private void shaftCLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clsMiscFunction theMisc = new clsMiscFunction();
            theMisc.ShowUserAnEXEfolderFile("HowTo_ShaftCL.pdf");
        }

        private void fileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clsMiscFunction theMisc = new clsMiscFunction();
            theMisc.ShowUserAnEXEfolderFile("HowTo_FrameFromDsnFile.pdf");
        }

        /// <summary>
        /// Shows a fixed help text about exporting data; no export is run here.
        /// </summary>
        private void exportDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string msg = "Help context for:  EXPORT Data from TelreTro\r\n";
            msg += "\r\n";
            msg += "_Export of coordinate data may provide use by other applications.\r\n";
            msg += "_Export of Control Points can provide Control to other Stations.\r\n";
            msg += "_Export of Control Points can provide Control to other Projects.\r\n";
            msg += "\r\n";
            msg += "Ref Help:\r\n";
            msg += "  Example {later end} per-->  [Help], [HowTo], [Create Frame], [Shaft CL];\r\n";
            msg += "       optional search term @ referenced help:  'Export'";
            MessageBox.Show(msg);
            return;
        }
        /// <summary>
        /// Runs the update check. A failed connection test does not stop it by itself: the user is
        /// asked, with No as the default button. Only answering No ends the handler; Yes continues
        /// to RunUpdateCheck.
        /// </summary>
        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clsIdentity SB1 = new clsIdentity();
            bool retValue = SB1.CheckForInternetConnection();
            if (retValue == false)
            {
                string Msg = "Internet Connection is required for Update Check.\r\n";
                Msg += "\r\n";
                Msg += " Is your Internet Active ?";
                DialogResult result1 = MessageBox.Show(Msg, "INet Connection ?:", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (result1 == DialogResult.No)
                {
                    MessageBox.Show("Update Procedure Terminated.");
                    return;
                }
            }
            clsUpdate theUpdater = new clsUpdate();
            theUpdater.RunUpdateCheck();
        }

        /// <summary>
        /// Imports points from a CSV file into a new station of the open database. A first pass
        /// reads every non-empty line and stops at the first one that lacks four fields with
        /// numeric X, Y and Z, or whose name fails NameCharacterCheck, so nothing is written unless
        /// the file passes. The second pass makes a backup copy and writes one record per line; if
        /// writing fails, the database is restored from that copy.
        /// </summary>
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // user selects Fiducial data, convert csv data:  PtName, X,Y,Z
            if (GlobalVars.origDBfilespec.Trim().ToUpper().EndsWith(".3DB")==false)
            {
                MessageBox.Show("LogOn to project (Open file) prior to importing.\r\nProcedure Terminated.");
                return;
            }
            // CheckFileExists is off here too; a missing file is caught by File.Exists below. The
            // filter is labelled CSV but shows all files.
            openFileDialog1.CheckFileExists = false;
            openFileDialog1.Title = "select Point FILE for import (*.CSV) : ";
            openFileDialog1.Filter = "Import files (*.csv)|*.*";
            openFileDialog1.FileName = "";
            openFileDialog1.ShowDialog();
            string theMessage = "";
            string theFileName = openFileDialog1.FileName;
            string n = Path.GetFileNameWithoutExtension(theFileName);
            string ext = Path.GetExtension(theFileName);
            string loiginDb2beUpdtd = "";
            string kONLY = Path.GetFileNameWithoutExtension(theFileName);
            // A .3DB file is refused as the import source, so a project database cannot be read as
            // point data. A name without folder or extension is taken as typed.
            if (theFileName.Trim().ToUpper() == kONLY.Trim().ToUpper())
            {
                loiginDb2beUpdtd = theFileName.Trim() ;
            }
            else
            {
                if(ext.Trim().ToUpper().EndsWith(".3DB"))
                {
                    MessageBox.Show("Import File can not have .3DB extension\r\nProcedure Terminated.");
                    return;
                }
                loiginDb2beUpdtd = theFileName.Trim();
            }
            // An empty name, for example after cancelling the dialog, ends the import.
            if (loiginDb2beUpdtd == "")
            {
                MessageBox.Show("NO file selected; Import procedure Terminated.");
                return;
            }
            clsMiscFunction sb = new clsMiscFunction();
            StreamReader reader = null;
            if (File.Exists(loiginDb2beUpdtd))
            {
                try
                {
                    reader = File.OpenText(loiginDb2beUpdtd);
                    string line = "";
                    string line2 = "";
                    int lineReads = 0;
                    // The loop ends when ReadLine returns null at end of file; empty lines are
                    // skipped and not validated.
                    while (line2 != null)
                    {
                        line2 = reader.ReadLine();
                        if (!String.IsNullOrEmpty(line2))
                        {
                            lineReads += 1;
                            line = line2; // redundant
                            int AZerr = 0;
                            // A line with fewer than four fields throws at the index access below
                            // and ends in the catch with the exception message instead of the
                            // format message.
                            string[] flds = line.Split(',');
                            if (flds.Length != 4) AZerr += 1;
                            bool isNum = false;
                            double testIsDub;
                            isNum = double.TryParse(flds[1], out testIsDub);  // fld 0 = PtName: but not testing that here
                            if (isNum == false) AZerr += 1;
                            isNum = false;
                            isNum = double.TryParse(flds[2], out testIsDub);
                            if (isNum == false) AZerr += 1;
                            isNum = false;
                            isNum = double.TryParse(flds[3], out testIsDub);
                            if (isNum == false) AZerr += 1;
                            if (AZerr != 0)
                            {
                                theMessage = "Import File Record Format NOT Acceptable:\r\n";
                                theMessage += "\r\n";
                                theMessage += "       " + line + "\r\n";
                                theMessage += "\r\n";
                                theMessage += "   Format Required:\r\n";
                                theMessage += "   _All Points Relative to a common R.Hand Frame;\r\n";
                                theMessage += "   _All Point Coordinates are per INCH units;\r\n";
                                theMessage += "   _Each Point occupies 1 Record (line);\r\n";
                                theMessage += "   _Each Record has 4 Fields {comma delimited}:\r\n";
                                theMessage += "           field order:     PtName, Xn, Yn, Zn\r\n";
                                theMessage += "           ex:         Pt1, -2.0, .00000091, 1.6789E-17\r\n";
                                MessageBox.Show(theMessage);
                                reader.Close();
                                MessageBox.Show("Edit your Import File\r\nProcedure Terminated.");
                                return;
                            }
                            if (AZerr == 0)
                            {
                                string JNKcode = flds[0];
                                if (String.IsNullOrEmpty(JNKcode))      // ptname blank
                                {
                                    AZerr += 1;
                                }
                                else
                                {
                                    int ptrN = 0;        // only to support calling sig of nameCharacterCheck
                                    string extraMsg;
                                    string charTypProbFound;
                                    bool nameDoesNotViolate;
                                    sb.NameCharacterCheck(JNKcode, ptrN, out extraMsg, out charTypProbFound,
                                                out nameDoesNotViolate);
                                    if (nameDoesNotViolate == false)
                                    {
                                        theMessage = "Point NAME needs modification:\r\n";
                                        theMessage += "\r\n";
                                        theMessage += "  " + JNKcode + "\r\n";
                                        theMessage += "\r\n";
                                        theMessage += "   Found Character that's NOT Allowed:\r\n";
                                        theMessage += "       " + charTypProbFound + "\r\n";
                                        theMessage += "\r\n";
                                        theMessage += "   Note, Not Allowed:\r\n";
                                        theMessage += "       " + extraMsg + "\r\n";
                                        MessageBox.Show(theMessage);
                                        reader.Close();
                                        MessageBox.Show("Edit your Import File\r\nProcedure Terminated.");
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
                catch(Exception Ex)
                {
                    reader?.Close();
                    MessageBox.Show(Ex.Message + "\r\nProcedure Terminated.");
                    return;
                }
                reader.Close();
            }
            else
            {
                string nl = "\r\n";
                MessageBox.Show("File:"+ nl +" "+ loiginDb2beUpdtd + nl + "Not Found;" + nl + "Procedure Terminated.");
                return;
            }

            // get largest sta rec num in orig db
            int theInt;
            // Imported points go to a new station one above the largest in the database. For
            // example, largest station 3 gives station "4" and frame "ICS4"; with no station yet
            // (-1) the import is station "1", as stations are 1 based.
            sb.GetDBlargestStaNum(GlobalVars.origDBfilespec, out theInt);

            // use a dup DB;  in case populate goes awry
            string theBkpFid = Path.GetTempFileName();
            try
            {
                // GetTempFileName creates an empty file under that name, so it is deleted first;
                // File.Copy without overwrite would fail on it.
                File.Delete(theBkpFid);
                File.Copy(GlobalVars.origDBfilespec, theBkpFid);
            }
            catch (Exception Ex)
            {
                // If the backup cannot be made, the import stops before the database is opened,
                // leaving it unchanged.
                theMessage = "Problem processing @ Import:\r\n";
                theMessage += "\r\n";
                theMessage += "   " + Ex.Message + "\r\n";
                theMessage += "\r\n";
                theMessage += "Insure your Temporary Directory Accessible & Not Full\r\n";
                theMessage += "\r\n";
                theMessage += "Procedure Terminated.";
                MessageBox.Show(theMessage);
                return;
            }   // catch
            FileDb theDB = new FileDb();
            // yikes marks a failure during writing. Below, it decides whether the database is
            // restored from the backup and whether the backup is kept.
            bool yikes = false;
            try
            {
                theDB.Open(GlobalVars.origDBfilespec);
                // Record numbers continue from the current record count: with 120 records the
                // first imported point gets "121", and each further point the next number.
                int jnk = theDB.NumRecords;
                List<Field> flds = new List<Field>();
                // hdrs holds the database's own field names in file order, and the record below
                // fills them by position, so it relies on the GetDBFieldNames layout.
                flds = theDB.Fields.ToList();
                List<string> hdrs = new List<string>();
                for (int i = 0; i < flds.Count; i++)
                {
                    hdrs.Add(flds[i].Name);
                }
                string stn3D = (Math.Max(Convert.ToInt32(theInt), 0) + 1).ToString().Trim();
                int cnt = 0;
                reader = File.OpenText(loiginDb2beUpdtd);
                string line = reader.ReadLine();
                while (line != null)
                {
                    if (String.IsNullOrEmpty(line)) { line = reader.ReadLine(); continue; }    // blank lines were skipped in the first pass too
                    var flds2 = line.Split(',');
                    double XCoord = Convert.ToDouble(flds2[1]);
                    double YCoord = Convert.ToDouble(flds2[2]);
                    double ZCoord = Convert.ToDouble(flds2[3]);
                    string colVal1, colVal2, colVal3, azRetval, azRetval2;
                    string extraMsg;
                    // CalcHVD derives the values for the H | V | D field from the coordinates. Its
                    // first output goes to the D slot and the second and third to H and V; a
                    // non-empty extraMsg leaves ":" in all three slots.
                    sb.CalcHVD(XCoord, YCoord, ZCoord, out colVal1, out colVal2, out colVal3, out azRetval, out azRetval2, out extraMsg);
                    string HH = ":";
                    string VV = ":";
                    string DD = ":";
                    if (extraMsg == "")
                    {
                        HH = colVal2;   // small
                        VV = colVal3;
                        DD = colVal1;
                     }
                    jnk += 1;
                    FieldValues fldVals = new FieldValues();        // Record #,Measured or Calculated,PointName,StationNum,H | V | D,Hunit | Vunit | Dunit,FrameName,Xics | Yics | Zics,TOL-X | TOL-Y | TOL-Z,Xfr | Yfr | Zfr,CMUnits,Transform FROM,Transform TO,Rx|Ry|Rz|Tx|Ty|Tz|Scale,Runit | Tunit,InstrumentID,Date,Time,Notes
                    fldVals.Add(hdrs[0], jnk.ToString());
                    // Imported points are stored as measured ("M"). FrameName, Transform FROM and
                    // Transform TO all name ICS<n>, and the ICS and frame coordinate fields hold
                    // the same imported X, Y, Z. Tolerance and instrument hold ":", and the
                    // transform is all zeros with scale 1.
                    fldVals.Add(hdrs[1], "M");
                    fldVals.Add(hdrs[2], flds2[0].Trim());
                    fldVals.Add(hdrs[3], stn3D);
                    fldVals.Add(hdrs[4], HH + " | " + VV + " | " + DD);
                    fldVals.Add(hdrs[5], "gon | gon | inch");
                    fldVals.Add(hdrs[6], "ICS" + stn3D);
                    fldVals.Add(hdrs[7], XCoord.ToString() + " | " + YCoord.ToString() + " | " + ZCoord.ToString());
                    fldVals.Add(hdrs[8], ":");
                    fldVals.Add(hdrs[9], XCoord.ToString() + " | " + YCoord.ToString() + " | " + ZCoord.ToString());
                    fldVals.Add(hdrs[10], "INCH");
                    fldVals.Add(hdrs[11], "ICS" + stn3D);
                    fldVals.Add(hdrs[12], "ICS" + stn3D);
                    string strValu = "0 | 0 | 0 | 0 | 0 | 0 | 1"; //   Rx|Ry|Rz|Tx|Ty|Tz
                    fldVals.Add(hdrs[13], strValu);
                    fldVals.Add(hdrs[14], "DEG | INCH");
                    fldVals.Add(hdrs[15], ":"); // Id, instrumentID
                    // Date and time come from the UTC clock converted to local time and are
                    // written in the current culture's short formats.
                    DateTime AP1 = DateTime.UtcNow;
                    AP1 = AP1.ToLocalTime();
                    fldVals.Add(hdrs[16], AP1.ToShortDateString());
                    fldVals.Add(hdrs[17], AP1.ToShortTimeString());
                    fldVals.Add(hdrs[18], "imported: " + loiginDb2beUpdtd);
                    theDB.AddRecord(fldVals);
                    cnt += 1;
                    line = reader.ReadLine();
                }
                reader.Close();
                theMessage = "# of points imported= " + cnt.ToString() + "\r\n";
                theMessage += "Points imported as Frame: ICS" + stn3D + "\r\n"; ;
                theMessage += "Procedure Complete.";
                MessageBox.Show(theMessage);
            }
            catch (Exception Ex)
            {
                // Any error while writing sets the flag that triggers the restore from the backup
                // below.
                reader?.Close();
                MessageBox.Show("Problem @ Import:\r\n" + Ex.Message);
                yikes = true;           // don't delete Bkp
            }
            // The database is closed before any restore so the file can be deleted and replaced.
            theDB.Close();
            
            try
            {
                // Restoring deletes the database and copies the backup over it. If that fails, the
                // message points the user to the .BAK file instead.
                if (yikes == true)
                {
                    if (File.Exists(theBkpFid))
                    {
                        File.Delete(GlobalVars.origDBfilespec);
                        File.Copy(theBkpFid, GlobalVars.origDBfilespec);
                    }
                    MessageBox.Show("Original DataBase Restored; Import Procedure Terminated");
                }
            }
            catch(Exception Ex)
            {
                theMessage = "Unable to recover from problem @ Import:\r\n";
                theMessage = theMessage + Ex.Message + "\r\n";
                theMessage += "\r\n";
                theMessage += "Data Base ~might be damaged;\r\n";
                theMessage += "\r\n";
                theMessage += "Consider manually restoring Data Base from a pre-existing Backup:\r\n";
                theMessage = theMessage + " ref: " + GlobalVars.origDBfilespec + ".BAK\r\n";
                MessageBox.Show(theMessage);
            }
            // After a failure the user decides whether to delete the backup, with Cancel as the
            // default, and its path is shown if it is kept. After success the backup is deleted
            // without asking.
            if (File.Exists(theBkpFid))
            {
                if (yikes == true)
                {
                    DialogResult answer = MessageBox.Show("Delete the IMPORT pre- DB BackUp: \r\n" + theBkpFid, "?", MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                    if (answer == DialogResult.OK)
                    {
                        File.Delete(theBkpFid);
                    }
                    else 
                    {
                        theMessage = "File: \r\n";
                        theMessage = theMessage + "  " + theBkpFid + "\r\n";
                        theMessage += "\r\n";
                        theMessage += " appears to contain the DB data prior to the IMPORT attempt.\r\n";
                        theMessage += " you might want to manually move/rename this file to the DB folder.";
                        MessageBox.Show(theMessage);
                    }
               }
                else
                { File.Delete(theBkpFid); }
            }
        }
    }
}
