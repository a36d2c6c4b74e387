/*
 * Lets the user pick a station and a frame from the project database and makes them the active
 * station and frame on the main TelreTro form. Loading fills lstTableFromTo with station/frame
 * pairs and fills the station list with New_Station plus each stored station number prefixed by
 * ICS. Choosing a station lists its frames, adding those of the stations that GenAComSysBP
 * returns. Choosing a frame fills the points list from the same call and stores the chosen station
 * in aSelectedFrameBase. Accept either appends two origin records for a new station or, for an
 * existing station, may run a bundle transform through frmTransformDialog and check its worst fit.
 * It then writes the station number to the main form's lblActiveStation and the frame to
 * lblActiveFrame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FileDbNs;
using System.Windows;
using GenComSysDLL;

namespace TelreTro
{
    public partial class frmActivateFrame : Form
    {
        /// <summary>
        /// Upper-cased station text, such as ICS4. The frame handler takes it from the station
        /// list, and the new-station branch of Accept sets it to the new ICS number. The last part
        /// of Accept turns it into the active station number and ends the procedure if it is not
        /// ICS followed by an integer.
        /// </summary>
        private string aSelectedFrameBase = "";

        public frmActivateFrame()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the station list and lstTableFromTo from the database named by origDBfilespec. If
        /// the main form cannot be found or the database cannot be opened, a message is shown and
        /// the dialog closes through CleanUpAndExit.
        /// </summary>
        private void frmActivateFrame_Load(object sender, EventArgs e)
        {
            // Reset each time the dialog opens. Accept clears it again just before calling the
            // transform dialog's accept.
            GlobalVars.DeleteFrames = false;

            bool procedureError = false;
            
            // Created before the checks but opened only once a filespec is known. CleanUpAndExit
            // closes it only when IsOpen, so jumps taken before Open skip the Close.
            FileDb DataBaseAnalyzeRef = new FileDb();
            

            this.Cursor = Cursors.WaitCursor;
            txtBaseStation.Text = "";

            // collect needed info
            try
            {
                // The designer's "New Station" item is replaced here by New_Station. The other
                // handlers compare the upper-case form NEW_STATION, so the two spellings must stay
                // in step.
                lstbxAvailableStas.Items.Clear();
                lstbxAvailableStas.Items.Add("New_Station");
                // The main form is looked up by name among the open forms. If it is not open, or
                // has no lblActiveStation, the cast or the Text access throws and the catch ends
                // loading.
                frmTelreTro form1 = (frmTelreTro)System.Windows.Forms.Application.OpenForms["frmTelreTro"];
                Control[] AllControls = form1.Controls.Find("lblActiveStation", false);
                Label dummyLabel = (Label)form1.Controls["lblActiveStation"];
                // Shows the main form's current active station for reference only; this box is
                // read-only.
                txtBaseStation.Text = dummyLabel.Text.Trim();
                lblDBfilespec.Text = GlobalVars.origDBfilespec;
            }
            catch
            {
                procedureError = true;
                System.Windows.Forms.MessageBox.Show("Problem @ frmActivateFrame, 'WorkerFindControl'; Contact Support");
                goto CleanUpAndExit;
            }

            // A blank filespec and a failed Open give the same message, and both close the dialog.
            if (lblDBfilespec.Text.Trim().Length > 0)
            {
                try
                {
                    DataBaseAnalyzeRef.Open(lblDBfilespec.Text.Trim());
                }
                catch
                {
                    string dummy01 = "Select TelreTro DataBase file prior to Frame selection;\r\n";
                    dummy01    += "  ref: Project, Open File\r\n";
                    dummy01    += "Procedure Terminated.";
                    System.Windows.Forms.MessageBox.Show(dummy01);
                    procedureError = true;
                    goto CleanUpAndExit;
                }
            }
            else
            {
                string dummy01 = "Select TelreTro DataBase file prior to Frame selection;\r\n";
                dummy01 += "  ref: Project, Open File\r\n";
                dummy01 += "Procedure Terminated.";
                System.Windows.Forms.MessageBox.Show(dummy01);
                procedureError = true;
                goto CleanUpAndExit;
            }



            string[] fieldsToFind1 = { "Transform FROM", "Transform TO", "FrameName" };
            string[] whereClauseToFind1 = { "Transform FROM", "Transform TO", "FrameName" };
            bool includeIndex1 = false;
            // First query: the from station, to station and frame name of every record.
            FileDbNs.Table table1 = DataBaseAnalyzeRef.SelectAllRecords(fieldsToFind1, whereClauseToFind1, includeIndex1);

            // acquire frame selections

            lstTableFromTo = table1.ConvertAll(p => p.ToString()).ToList();
            // If a record prints as the lines "Transform FROM: ICS2", "Transform TO: ICS5" and
            // "FrameName: F1", these replacements turn it into ICS2,ICS5,F1.
            lstTableFromTo = lstTableFromTo.ConvertAll(p => p.Replace("\r\n", ","));
            lstTableFromTo = lstTableFromTo.ConvertAll(p => p.Replace("Transform FROM:", ""));
            lstTableFromTo = lstTableFromTo.ConvertAll(p => p.Replace("Transform TO:", ""));
            lstTableFromTo = lstTableFromTo.ConvertAll(p => p.Replace("FrameName:", ""));
            // Every space is removed, including spaces inside values, so names that differ only by
            // spaces merge at the Distinct below.
            lstTableFromTo = lstTableFromTo.ConvertAll(p => p.Replace(" ", ""));

            lstTableFromTo = lstTableFromTo.OrderBy(g => g).ToList();
            // Distinct keeps the first occurrence of each entry, so the list stays in its sorted
            // order.
            lstTableFromTo = lstTableFromTo.Select(g => g).Distinct().ToList();      // remove duplicates

            List<string> aTemp2 = new List<string>();
            for (int i = 0; i < lstTableFromTo.Count; i++)
            {
                string[] tmpStr = lstTableFromTo[i].Split(',');
                // Frames whose name starts with COM_, in any case, are left out, and the rest keep
                // only from,to. Reading tmpStr[2] relies on each entry having at least three
                // comma-separated parts.
                if (tmpStr[2].Trim().ToUpper().StartsWith("COM_"))
                { // don't include
                }
                else
                {
                    aTemp2.Add(tmpStr[0] + "," + tmpStr[1]);
                }
            }
            // From here on lstTableFromTo holds from,to pairs, to which the to,frame pairs from
            // the second query are appended.
            lstTableFromTo = new List<string>();
            lstTableFromTo = aTemp2;


            // add any processed from/to transforms
            string[] fieldsToFind2 = { "Transform TO", "FrameName" };
            string[] whereClauseToFind2 = { "Transform TO", "FrameName" };
            // Second query: the to station and frame name of every record. These rows are added
            // without the COM_ filter used above.
            FileDbNs.Table table2 = DataBaseAnalyzeRef.SelectAllRecords(fieldsToFind2, whereClauseToFind2, includeIndex1);

            // acquire frame & station selections

            List<string> aTemp3 = table2.ConvertAll(p => p.ToString()).ToList();
            aTemp3 = aTemp3.ConvertAll(p => p.Replace("\r\n", ","));
            aTemp3 = aTemp3.ConvertAll(p => p.Replace("FrameName:", ""));
            aTemp3 = aTemp3.ConvertAll(p => p.Replace("Transform TO:", ""));
            aTemp3 = aTemp3.ConvertAll(p => p.Replace(" ", ""));

            aTemp3 = aTemp3.OrderBy(g => g).ToList();
            aTemp3 = aTemp3.Select(g => g).Distinct().ToList(); // remove duplicates
            
            for (int i = 0; i < aTemp3.Count; i++)
            {
                // Rows that reduce to nothing, or to only ":,:" when both fields are empty, are
                // skipped.
                if (aTemp3[i].Trim() != "" & aTemp3[i].Trim() != ":,:")
                {
                    lstTableFromTo.Add(aTemp3[i]);
                }
            }

            string[] fieldsToFind3 = { "StationNum" };
            string[] whereClauseToFind3 = { "StationNum" };
            bool includeIndex3 = false;
            // Third query collects the station number of every record to build the station list.
            FileDbNs.Table table3 = DataBaseAnalyzeRef.SelectAllRecords(fieldsToFind3, whereClauseToFind3, includeIndex3);
            List<string> tmpSta2 = table3.ConvertAll(p => p.ToString()).ToList();
            tmpSta2 = tmpSta2.ConvertAll(p => p.Replace("\r\n", ","));
            tmpSta2 = tmpSta2.ConvertAll(p => p.Replace("StationNum:", ""));
            // All colons are removed as well, so no colon left by the field label survives.
            tmpSta2 = tmpSta2.ConvertAll(p => p.Replace(":", ""));
            tmpSta2 = tmpSta2.ConvertAll(p => p.Replace(" ", ""));

            // Sorting is by string, so stations 1, 10 and 2 are listed as ICS1, ICS10, ICS2.
            tmpSta2 = tmpSta2.OrderBy(g => g).ToList();
            tmpSta2 = tmpSta2.Select(g => g).Distinct().ToList();      // remove duplicates

            for (int i = 0; i < tmpSta2.Count; i++)
            {
                if (tmpSta2[i].Trim() == "")
                {
                }
                else
                {
                    // The ICS prefix added here is what the handlers strip off again to get back
                    // the numeric station.
                    lstbxAvailableStas.Items.Add("ICS" + tmpSta2[i].Trim());

                }
            }


        // Reached on success and on every load error. On an error the dialog is closed while it is
        // still loading.
        CleanUpAndExit:

            if (DataBaseAnalyzeRef.IsOpen) DataBaseAnalyzeRef.Close();
            if (procedureError) Close();


            this.Cursor = Cursors.Default;

        }

        /// <summary>
        /// Wired to Validated in the designer; it does nothing.
        /// </summary>
        private void frmActivateFrame_Validated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Closes without changing either of the main form's labels.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();

        }  // end btnCancel_Click

        /// <summary>
        /// Shared list of comma-separated pairs whose first part is a station. Load builds it, and
        /// each station selection normalises it in place again before matching.
        /// </summary>
        List<string> lstTableFromTo = new List<string>();

        /// <summary>
        /// Fills the frame list for the selected station. It first takes frames paired directly
        /// with the station in lstTableFromTo, then those paired with each station number that
        /// GenAComSysBP returns.
        /// </summary>
        private void lstbxAvailableStas_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // DoEvents lets the wait cursor show before the work starts.
            System.Windows.Forms.Application.DoEvents();

            lstbxAvailableFrams.Items.Clear();
            // The points list is cleared as well, since it belongs to the previous selection.
            lstbxSelectedFramePts.Items.Clear();

            if (lstTableFromTo.Count > 0)
            {
                // remove duplicates 

                lstTableFromTo = lstTableFromTo.ConvertAll(p => p.Trim().ToUpper());
                // Upper-casing and removing colons and spaces is repeated on every selection.
                // Entries already cleaned are unchanged, so choosing stations again gives the same
                // list.
                lstTableFromTo = lstTableFromTo.ConvertAll(p => p.Replace(":", ""));
                lstTableFromTo = lstTableFromTo.ConvertAll(p => p.Replace(" ", ""));

                lstTableFromTo = lstTableFromTo.Select(p => p.Trim().ToUpper()).Distinct().ToList(); // remove duplicates

                List<string> aTemp4 = new List<string>();
                for (int i = 0; i < lstTableFromTo.Count; i++)
                {
                    // A pair whose two parts were both empty is left as a bare comma and is
                    // dropped.
                    if (lstTableFromTo[i].Trim() == ",")
                    {
                    }
                    else
                    {
                        aTemp4.Add(lstTableFromTo[i]);
                    }
                }
                lstTableFromTo = new List<string>();
                lstTableFromTo = aTemp4;
            }
            else
            {  // nothing to process
                // If nothing was loaded, both lists stay empty.
                this.Cursor = Cursors.Default;
                return;
            }

            try
            {
                // SelectedItem is null when the selection is cleared, for example by ClearSelected
                // in the frame handler. ToString then throws and the catch returns quietly.
                if (String.IsNullOrEmpty(lstbxAvailableStas.SelectedItem.ToString()))
                {
                    this.Cursor = Cursors.Default;
                    return;
                }
            }
            catch
            {
                this.Cursor = Cursors.Default;
                return;
            }

            // build frame selection list as per chosen station
            string selectedStation = lstbxAvailableStas.SelectedItem.ToString().Trim().ToUpper();

            // Direct pairs: selecting ICS3 lists F1 for an entry ICS3,F1. The comparison is exact
            // against the upper-cased selection.
            for (int i = 0; i < lstTableFromTo.Count; i++)
            {
                string[] tmpStr = lstTableFromTo[i].Split(',');
                if (tmpStr[0] == selectedStation)
                {
                    if (tmpStr.Length > 1)
                    {
                        string tmpStr2 = tmpStr[1].Trim().ToUpper(); ;
                        lstbxAvailableFrams.Items.Add(tmpStr2);
                    }
                }
            }

            // add per selection of station information

            List<string> aTemp = new List<string>();

            // aTemp starts as a copy of the direct frames, so the rebuild below cannot lose them.
            for (int i = 0; i < lstbxAvailableFrams.Items.Count; i++)
            {
                aTemp.Add(lstbxAvailableFrams.Items[i].ToString());
            }

            int activeStationNum = 0;
            // The station number is the selection with ICS removed. For NEW_STATION the parse
            // fails, and 0 is passed.
            int.TryParse(selectedStation.Replace("ICS", ""), out activeStationNum);
            int maxNumberStations = GlobalVars.MaxStationsNum;
            int outProcessResult = 0;
            string resultString = "";
            List<string> csDescriptions = new List<string>();

            string databaseSpec = GlobalVars.origDBfilespec;
            bool postResult = true;
            GenComSys evbera1EdmsysBP = new GenComSys();
            this.Cursor = Cursors.WaitCursor;

            evbera1EdmsysBP.GenAComSysBP(postResult, databaseSpec, activeStationNum, maxNumberStations, out outProcessResult, out resultString, out csDescriptions);

            // The parts after the first are read as station numbers, in the same shape Accept
            // checks, where the first part is the station followed by a colon. For example,
            // "3:,5,0" adds the frames listed under ICS5 and ignores 0 because it is not positive.
            string[] resultsArrayStation = resultString.Split(',');
            int processResultValue = 0;
            int numElements = resultsArrayStation.Length;
            if (numElements >= 2)
            {
                for (int i = 1; i < numElements; i++)
                {
                    processResultValue = 0;

                    if (int.TryParse(resultsArrayStation[i].Trim(), out processResultValue) && processResultValue > 0)
                    {
                        string selectedSta2 = "ICS" + processResultValue.ToString().Trim().ToUpper();
                        for (int j = 0; j < lstTableFromTo.Count; j++)
                        {
                            string tmpStr = lstTableFromTo[j].Trim().ToUpper();
                           string[] tmpStr2 = tmpStr.Split(',');
                            // Only pairs with exactly two parts are used here, unlike the direct
                            // match above, which accepts longer entries.
                            if (tmpStr2.Length == 2)
                            {
                                if (tmpStr2[0] == selectedSta2)
                                {
                                    aTemp.Add(tmpStr2[1]);
                                }
                            }
                        }
                    }
                }
            }

            // Frames reached by both routes appear once. Nulls and blanks are then removed.
            aTemp = aTemp.OrderBy(g => g).ToList();
            aTemp = aTemp.Select(g => g).Distinct().ToList();
            if (aTemp.Count > 0) aTemp.RemoveAll(item => item == null); // remove nulls
            if (aTemp.Count > 0) aTemp.RemoveAll(item => item.Trim() == ""); // remove blanks

            // The list is rebuilt only when something was gathered, and the rebuild also drops
            // COM_ frames that came in through the direct match.
            if (aTemp.Count > 0)
            {
                lstbxAvailableFrams.Items.Clear();
                for (int i = 0; i < aTemp.Count; i++)
                {
                    if (aTemp[i].Trim().ToUpper().StartsWith("COM_"))
                    {
                    }
                    else
                    {
                        lstbxAvailableFrams.Items.Add(aTemp[i]);
                    }
                }
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Activates the chosen station and frame on the main form. Only the two early returns
        /// leave the dialog open; every other path ends at CleanUpAndBypassAssignmentOutCancel,
        /// which closes it.
        /// </summary>
        private void btnAccept_Click(object sender, EventArgs e)
        {
            try
            {
                // globalMsg is emptied so that the fit report at the end shows only text produced
                // during this Accept.
                GlobalVars.globalMsg = "";
                GlobalVars.UserSelection = "Frame.Activate";
                frmTelreTro form1 = (frmTelreTro)System.Windows.Forms.Application.OpenForms["frmTelreTro"];
                Control[] AllControls5 = form1.Controls.Find("lblActiveFrame", false);
                // The main form's lblActiveFrame gets the chosen frame, and each failure path
                // below clears it.
                System.Windows.Forms.Label dummyLabel5 = (System.Windows.Forms.Label)form1.Controls["lblActiveFrame"];

                this.Cursor = Cursors.WaitCursor;
                bool choosePtsForFrameStation = false;

                int ptCount = lstbxSelectedFramePts.Items.Count;

                // With more than two points listed, a frame must also be chosen. The new-station
                // placeholder adds exactly two lines, so it never requires one.
                if (ptCount > 2) choosePtsForFrameStation = true;

                // Returning here skips the final Close, so the dialog stays open for the user to
                // make a selection.
                if (lstbxAvailableStas.SelectedItems.Count < 1)
                {
                    this.Cursor = Cursors.Default;
                    return;
                }

                if (lstbxAvailableStas.SelectedItem.ToString().Trim().ToUpper() == "NEW_STATION" | !choosePtsForFrameStation)
                {  // no problem
                }
                else
                {
                    // Reached only for an existing station with more than two points. A missing
                    // frame keeps the dialog open with a message.
                    if (lstbxAvailableStas.SelectedItem == null | lstbxAvailableFrams.SelectedItem == null)
                    {
                        this.Cursor = Cursors.Default;
                        string dummy99 = "Station/Frame Selection NOT Complete;\r\n";
                        dummy99 += "   Complete Select process.\r\n";
                        dummy99 += "   [Accept] procedure terminated.";
                        System.Windows.Forms.MessageBox.Show(dummy99);
                        return;
                    }
                }

                if (lstbxAvailableStas.Items.Count > 0 & lstbxAvailableStas.SelectedItem.ToString().Trim().ToUpper() == "NEW_STATION")
                {
                    const string DelimtChar = " | ";
                    string newStationNum = "";

                    FileDb dbRef = new FileDb();
                    dbRef.Open(GlobalVars.origDBfilespec);
                    FileDbEVBERA3.FileDbEVBERA tmpEvberaDB = new FileDbEVBERA3.FileDbEVBERA();
                    List<string> allStaNumStrings = new List<string>();
                    // Reads the station number of every record to find the highest one already
                    // used.
                    tmpEvberaDB.ExtractColumnValues("StationNum", dbRef.SelectAllRecords(), ref allStaNumStrings);
                    dbRef.Close();

                    // An empty database is treated as holding station 0, so the first new station
                    // becomes ICS1.
                    if (allStaNumStrings.Count == 0 )
                    { // post a matching 0 occurrence for the TechData
                        allStaNumStrings.Add("STATIONNUM: 0");
                    }

                    allStaNumStrings = allStaNumStrings.ConvertAll(d => d.Replace("STATIONNUM:", ""));
                    allStaNumStrings = allStaNumStrings.ConvertAll(d => d.Replace(":", ""));
                    allStaNumStrings = allStaNumStrings.ConvertAll(d => d.Replace(" ", ""));
                    allStaNumStrings = allStaNumStrings.Select(g => g.Trim().ToUpper()).Distinct().ToList(); // remove dups
                    // The order here is by string, which does not matter because the loop below
                    // takes the numeric maximum.
                    allStaNumStrings = allStaNumStrings.OrderBy(g => g).ToList();// put in order low to high

                    if (allStaNumStrings.Count > 0) allStaNumStrings.RemoveAll(item => item == null); //remove nulls
                    if (allStaNumStrings.Count > 0) allStaNumStrings.RemoveAll(item => item.Trim() == ""); // remove blanks


                    // The highest parsed value wins; unparsable values count as 0. For stored
                    // numbers 2, 10 and 9 the maximum is 10, so the new station is ICS11.
                    int workingNumInt = 0;
                    for (int i=0; i< allStaNumStrings.Count(); i++)
                    {
                        int tempStaNumInt = 0;
                        int.TryParse(allStaNumStrings[i], out tempStaNumInt);
                        if (tempStaNumInt > workingNumInt) workingNumInt = tempStaNumInt;

                    }

                    newStationNum = (workingNumInt + 1).ToString();

                    dummyLabel5.Text = "ICS" + newStationNum.Trim();
                    // Storing the same ICS text lets the final section set the active station to
                    // the new number.
                    aSelectedFrameBase = dummyLabel5.Text;
                    

                    // create record to post activated session

                    FileDb dbCRef = new FileDb();
                    dbCRef.Open(GlobalVars.origDBfilespec);
                    List<Field> tmpFields = new List<Field>();
                    // Values are written by field position, so the schema must have at least 19
                    // fields in the order this branch expects.
                    tmpFields = dbCRef.Fields.ToList();

                    List<string> fieldNames = new List<string>();
                    for (int i = 0; i < tmpFields.Count; i++)
                    {
                        fieldNames.Add(tmpFields[i].Name);
                    }

                    FieldValues TransFromFldValues = new FieldValues();
                    // The record numbers are derived from the record count: a database holding 40
                    // records gets records 41 and 42 here.
                    int nextRecNum = dbCRef.NumRecords;
                    nextRecNum = nextRecNum + 1;
                    // add an ORIGIN_ICS# input
                    TransFromFldValues.Add(fieldNames[0], nextRecNum.ToString());
                    TransFromFldValues.Add(fieldNames[1], "M");
                    TransFromFldValues.Add(fieldNames[2], "ORIGIN_ICS" + newStationNum.Trim());
                    TransFromFldValues.Add(fieldNames[3], newStationNum.Trim());
                    TransFromFldValues.Add(fieldNames[4], "0" + DelimtChar + "0" + DelimtChar +"0");
                    TransFromFldValues.Add(fieldNames[5],"gon" + DelimtChar +"gon" + DelimtChar +"inch");
                    TransFromFldValues.Add(fieldNames[6], "ICS" + newStationNum.Trim());
                    TransFromFldValues.Add(fieldNames[7], "0" + DelimtChar + "0" + DelimtChar +"0");
                    TransFromFldValues.Add(fieldNames[8], "0" + DelimtChar + "0" + DelimtChar +"0");
                    TransFromFldValues.Add(fieldNames[9], "0" + DelimtChar + "0" + DelimtChar +"0");
                    TransFromFldValues.Add(fieldNames[10], "INCH");
                    TransFromFldValues.Add(fieldNames[11], "ICS" + newStationNum.Trim());
                    TransFromFldValues.Add(fieldNames[12], "ICS" + newStationNum.Trim());
                    string dummy07 = "0" + DelimtChar + "0" + DelimtChar + "0" + DelimtChar
                        + "0" + DelimtChar + "0" + DelimtChar + "0" + DelimtChar + "1";
                    TransFromFldValues.Add(fieldNames[13], dummy07);
                    TransFromFldValues.Add(fieldNames[14], "DEG" + DelimtChar + "INCH");
                    TransFromFldValues.Add(fieldNames[15], ":");
                    // The date and time are stored in local short formats, so their text depends
                    // on the machine's culture.
                    DateTime dateTime00 = DateTime.UtcNow;
                    dateTime00 = dateTime00.ToLocalTime();
                    TransFromFldValues.Add(fieldNames[16], dateTime00.ToShortDateString());
                    TransFromFldValues.Add(fieldNames[17], dateTime00.ToShortTimeString());
                    TransFromFldValues.Add(fieldNames[18], "auto inserted ORIGIN_ICS#");
                    dbCRef.AddRecord(TransFromFldValues);

                    // Second record ORIGIN_ICSn+Z is the same as the first, except that the third
                    // component of the three coordinate-style fields is 100 instead of 0.
                    TransFromFldValues = new FieldValues();
                    nextRecNum = nextRecNum + 1;
                    // add an ORIGIN_ICS#+Z input
                    TransFromFldValues.Add(fieldNames[0], nextRecNum.ToString());
                    TransFromFldValues.Add(fieldNames[1], "M");
                    TransFromFldValues.Add(fieldNames[2], "ORIGIN_ICS" + newStationNum.Trim()+ "+Z");
                    TransFromFldValues.Add(fieldNames[3], newStationNum.Trim());
                    TransFromFldValues.Add(fieldNames[4], "0" + DelimtChar + "0" + DelimtChar +"100");
                    TransFromFldValues.Add(fieldNames[5],"gon" + DelimtChar +"gon" + DelimtChar +"inch");
                    TransFromFldValues.Add(fieldNames[6], "ICS" + newStationNum.Trim());
                    TransFromFldValues.Add(fieldNames[7], "0" + DelimtChar + "0" + DelimtChar +"100");
                    TransFromFldValues.Add(fieldNames[8], "0" + DelimtChar + "0" + DelimtChar +"0");
                    TransFromFldValues.Add(fieldNames[9], "0" + DelimtChar + "0" + DelimtChar+"100");
                    TransFromFldValues.Add(fieldNames[10], "INCH");
                    TransFromFldValues.Add(fieldNames[11], "ICS" + newStationNum.Trim());
                    TransFromFldValues.Add(fieldNames[12], "ICS" + newStationNum.Trim());
                    dummy07 = "0" + DelimtChar + "0" + DelimtChar + "0" + DelimtChar 
                        + "0" + DelimtChar + "0" + DelimtChar+ "0" + DelimtChar + "1";
                    TransFromFldValues.Add(fieldNames[13], dummy07);
                    TransFromFldValues.Add(fieldNames[14], "DEG" + DelimtChar + "INCH");
                    TransFromFldValues.Add(fieldNames[15], ":");
                    dateTime00 = DateTime.UtcNow;
                    dateTime00 = dateTime00.ToLocalTime();
                    TransFromFldValues.Add(fieldNames[16], dateTime00.ToShortDateString());
                    TransFromFldValues.Add(fieldNames[17], dateTime00.ToShortTimeString());
                    TransFromFldValues.Add(fieldNames[18], "auto inserted ORIGIN_ICS#+Z");
                    dbCRef.AddRecord(TransFromFldValues);
                    dbCRef.Close();
                }
                else
                {
                    // For an existing station, the main form's frame label takes the selected
                    // frame, or empty when none is selected.
                    if (lstbxAvailableFrams.SelectedItems.Count > 0)
                    {
                        dummyLabel5.Text = lstbxAvailableFrams.SelectedItem.ToString();
                    }
                    else
                    {
                        dummyLabel5.Text = "";
                    }
                    // Two points or fewer, including an empty list when no frame was chosen, skip
                    // the transform work.
                    if (!choosePtsForFrameStation)
                    {
                        goto SkipThisStuffMustCompleteAccept;
                    }
                    // Three or four points also skip it, so a transform is attempted only from
                    // five points up.
                    if (ptCount < 5)
                    {
                        goto SkipThisStuffMustCompleteAccept;
                    }
                    
                    // does the selection already exist
                    clsMiscFunction clsMiscFunctionNew = new clsMiscFunction();
                    bool bAlreadyExists = false;
                    string transToNums1;
                    string transToNums2;
                    // When a transform between this station and frame is already stored, nothing
                    // new is computed.
                    clsMiscFunctionNew.DoesTransformAlreadyExist(lstbxAvailableStas.SelectedItem.ToString(), lstbxAvailableFrams.SelectedItem.ToString(), out bAlreadyExists, out transToNums1, out transToNums2);

                    if (bAlreadyExists )
                    {
                        goto SkipThisStuffMustCompleteAccept;
                    }
                    else
                    {
                        //  need to create selected station/frame pairing
                        // use bundle to create transform of current selected station
                        GenComSysDLL.GenComSys evbera1EdmsysBP = new GenComSysDLL.GenComSys();
                        int activeStationNum = 0;
                        string tgtSta = lstbxAvailableStas.SelectedItem.ToString().Trim().ToUpper();
                        tgtSta = tgtSta.Replace("ICS", "");
                        // ICS4 gives 4; text that is not a number leaves 0.
                        int.TryParse(tgtSta, out activeStationNum);
                        string databaseSpec = GlobalVars.origDBfilespec;
                        int maxNumberStations = GlobalVars.MaxStationsNum;
                        int outProcessResult = 0;
                        string resultString = "";
                        List<string> csDescriptions = new List<string>();

                        bool postResult = true;

                        evbera1EdmsysBP.GenAComSysBP(postResult, databaseSpec, activeStationNum, maxNumberStations, out outProcessResult, out resultString, out csDescriptions);
                        bool problemDetected = false;
                        string[] resultsArray = resultString.Split(',');
                        if (resultsArray.Length > 1)
                        {
                            // The result must start with the station number followed by a colon
                            // and have a non-blank second part. For ICS4, "4:,7" passes, while
                            // "4:," or "5:,7" jump to the final section with no transform.
                            if (resultsArray[0].Trim() != (activeStationNum.ToString().Trim() + ":")) problemDetected = true;
                            if (resultsArray[1].Trim().Length < 1) problemDetected = true;
                        }
                        else
                        {
                            problemDetected = true;
                        }
                        if (problemDetected)
                        {
                            goto SkipThisStuffMustCompleteAccept;
                        }

                        // call up TransformDialog with variables set to process.
                        TransformDialogForm.frmTransformDialog dlgTransFunc1 = new TransformDialogForm.frmTransformDialog();

                        // The transform dialog is never shown. Its controls are filled in and its
                        // calculate handler is called directly to run a bundle with the scale
                        // fixed at 1.
                        dlgTransFunc1.lblDataBaseFilespec.Text = GlobalVars.origDBfilespec;
                        string tmpStr = lstbxAvailableStas.SelectedItem.ToString().Trim();
                        tmpStr = tmpStr.Replace("ICS", "");
                        dlgTransFunc1.txtBaseStaNum.Text = tmpStr;
                        dlgTransFunc1.rbBundle.Checked = true;
                        dlgTransFunc1.txtFixScaleValue.Text = "1";
                        dlgTransFunc1.btnCalculateTransform_Click(sender, e);
                        
                        double fitValue = -9191;
                        bool convertOK = false;
                        // If the worst fit shown by the dialog is not a number, the calculation is
                        // treated as failed.
                        convertOK =  double.TryParse(dlgTransFunc1.txtWorstFit.Text, out fitValue);
                        if (!convertOK)
                        {
                            System.Windows.Forms.MessageBox.Show("Problem allocating selected Frame as Active, Procedure Terminated.");
                            dummyLabel5.Text = "";
                            dlgTransFunc1.Dispose();
                            goto CleanUpAndBypassAssignmentOutCancel;
                        }
                        // The default limit is used unless the main form's lblAccuracy splits into
                        // exactly four parts on '|' and the second part is a positive number. For
                        // example, "a|0.03|b|c" gives a limit of 0.06.
                        double comSysAccuracyCheck = 0.09;
                        string allowedAccuracy1 = ((System.Windows.Forms.Label)form1.Controls["lblAccuracy"]).Text.Trim();
                        string[] allowedAccuracy2 = allowedAccuracy1.Split('|');
                        if (allowedAccuracy2.Length == 4)
                        {
                            double tmpAccuracy = -9191;
                            bool checkAccuracyValue = double.TryParse(allowedAccuracy2[1], out tmpAccuracy);
                            if (checkAccuracyValue && tmpAccuracy > 0)
                            {
                                comSysAccuracyCheck = tmpAccuracy * 2.0;
                            }
                        }

                        // A fit above the limit asks Yes/No with No as the default. No clears the
                        // frame and closes the dialog.
                        if (fitValue > comSysAccuracyCheck)
                        {
                            string dummy1 = "NOTICE:\r\n";
                            dummy1 = dummy1 + "      Frame Activation WARNING @ Bundle= " + fitValue.ToString() + "\r\n";
                            dummy1 += "\r\n";
                            dummy1 += "this not necessarily error in your project; However,\r\n";
                            dummy1 += "Common System via Bundle may not equate to desired Accuracy.";
                            dummy1 += "\r\n";
                            dummy1 += "\r\n";
                            dummy1 += "Continue ?";
                            DialogResult dummy2 = System.Windows.Forms.MessageBox.Show(dummy1, "warning:",
                                                            System.Windows.Forms.MessageBoxButtons.YesNo,
                                                            System.Windows.Forms.MessageBoxIcon.Warning,
                                                            System.Windows.Forms.MessageBoxDefaultButton.Button2);

                            if (dummy2 == DialogResult.No)
                            {
                                System.Windows.Forms.MessageBox.Show("Procedure Terminated.");
                                dummyLabel5.Text = "";
                                dlgTransFunc1.Dispose();
                                goto CleanUpAndBypassAssignmentOutCancel;
                            }
                        }

                        GlobalVars.DeleteFrames = false; 
                        // The dialog's accept handler is called directly to store the computed
                        // transform, and the dialog is then disposed.
                        dlgTransFunc1.btnAccept_Click(sender, e);
                        dlgTransFunc1.Dispose();
                        string actTransFrameFrom = lstbxAvailableStas.SelectedItem.ToString();
                        string actTransFrameTo = lstbxAvailableFrams.SelectedItem.ToString();
                        if (actTransFrameFrom.Trim() == "" | actTransFrameTo.Trim() == "")
                        {   // not much to process
                            System.Windows.Forms.MessageBox.Show("Problem allocating Frame as Active, Procedure Terminated.");
                            dummyLabel5.Text = "";
                            goto CleanUpAndBypassAssignmentOutCancel;
                        }
                        clsMiscFunction chkCombine = new clsMiscFunction();
                        string chkFrom = actTransFrameFrom;
                        string chkTo = actTransFrameTo;
                        string xformTransToNums1 = "";
                        string xformTransToNums2 = "";

                        // When station and frame have the same name, no further transform is
                        // needed.
                        if (chkFrom.Trim().ToUpper() == chkTo.Trim().ToUpper())
                        { // no action needed
                        }
                        else
                        { // use reverse  

                            bool reverseXformExists = false;
                            GlobalVars.UserSelection = "Frame.Activate";
                            // The two transform numbers returned here are the inputs for
                            // Combine2Transforms below.
                            chkCombine.DoesTransformAlreadyExist(actTransFrameFrom, actTransFrameTo, out reverseXformExists, out xformTransToNums1, out xformTransToNums2);

                            if (reverseXformExists)
                            {
                                // no action needed
                            }
                            else
                            {
                                // if this was first time use of the program; can't select because not expected transfrom does not exist
                                // return as no error if no apriori exists;
                                bool xformNum1empty = false;
                                bool xformNum2empty = false;
                                if (string.IsNullOrEmpty(xformTransToNums1) || xformTransToNums1.Trim() == "") xformNum1empty = true;
                                if (string.IsNullOrEmpty(xformTransToNums2) || xformTransToNums2.Trim() == "") xformNum2empty = true;

                                // When both numbers are empty there is nothing to combine. The
                                // main form's frame label is cleared, but this is not treated as
                                // an error and Accept carries on.
                                if (xformNum1empty & xformNum2empty)
                                {
                                    Control[] AllControls6 = form1.Controls.Find("lblActiveFrame", false);
                                    System.Windows.Forms.Label dummyLabel6 = (System.Windows.Forms.Label)form1.Controls["lblActiveFrame"];
                                    dummyLabel6.Text = "";
                                }
                                else
                                {
                                    string csvTransFrom = "";
                                    string csvTransTo = "";
                                    string actTransFromSideNum = "";
                                    string actTransToSideNum = "";
                                    string newTransFromSideNum = "";
                                    string newTransToSideNum = "";
                                    string frameName = "";
                                    int outResult = 0;
                                    bool postCombineResult = true;
                                    // Any non-zero outResult counts as failure and clears the
                                    // frame.
                                    chkCombine.Combine2Transforms(postCombineResult, xformTransToNums1, xformTransToNums2,
                                                                                        out csvTransFrom, out csvTransTo, out actTransFromSideNum,
                                                                                        out actTransToSideNum, out newTransFromSideNum, out newTransToSideNum,
                                                                                        out frameName, out outResult);

                                    if (outResult != 0)
                                    {
                                        System.Windows.Forms.MessageBox.Show("Problem2 allocating selected Frame as Active, Procedure Terminated.");
                                        dummyLabel5.Text = "";
                                        goto CleanUpAndBypassAssignmentOutCancel;
                                    }
                                }
                            }
                        }
                    }

                }

                // Only the path that falls through reaches this point. Jumps to
                // SkipThisStuffMustCompleteAccept bypass both this reset and the fit report.
                GlobalVars.UserSelection = "";
                if (GlobalVars.globalMsg.Trim() != "")
                {
                    // Text collected in globalMsg during the run is shown read-out style with all
                    // six viewer buttons hidden, and globalMsg is emptied before the viewer opens.
                    using (frmTextViewer txtViewUnknowns = new frmTextViewer())
                    {
                        txtViewUnknowns.button1.Visible = false;
                        txtViewUnknowns.button2.Visible = false;
                        txtViewUnknowns.button3.Visible = false;
                        txtViewUnknowns.button4.Visible = false;
                        txtViewUnknowns.button5.Visible = false;
                        txtViewUnknowns.button6.Visible = false;

                        string dummyStringUnknownsCalcs = GlobalVars.globalMsg;
                        GlobalVars.globalMsg = "";
                        DateTime dummytime1 = System.DateTime.Now;
                        txtViewUnknowns.Text = "Fit Statistics for  Frame.Activate (" + dummytime1.ToString() + "):";
                        txtViewUnknowns.txtBox1.Text = dummyStringUnknownsCalcs;
                        System.Windows.Forms.Application.DoEvents();
                        txtViewUnknowns.ShowDialog();
                    }
                }


            // Reached by the new-station path, by every skip above, and by the end of a successful
            // transform.
            SkipThisStuffMustCompleteAccept:

                string trgStaRecNum = "0";

                    string selectedTarget = "";

                   // A null or empty aSelectedFrameBase leaves the target empty, which fails the
                   // ICS check below.
                   if (string.IsNullOrEmpty(aSelectedFrameBase))
                    {
                    }
                    else
                    {
                        selectedTarget = aSelectedFrameBase.Trim();
                    }

                    trgStaRecNum = "";
                    string tmp1 = "";
                    string csTargetUp = selectedTarget.Trim().ToUpper();
                    // notIcsStation is set when the target lacks the ICS prefix. Either that or a
                    // non-numeric remainder ends the procedure with the frame label cleared.
                    bool notIcsStation = false;
                    // ICS12 gives 12. ICSX fails the parse and leaves the number empty.
                    if (csTargetUp.StartsWith("ICS"))
                    {
                        tmp1 = csTargetUp.Replace("ICS", "");
                        int tmp2 = -1;
                        bool useResult = int.TryParse(tmp1, out tmp2);
                        if (useResult) trgStaRecNum = tmp2.ToString();
                    }
                    else
                    {
                        notIcsStation = true;
                    }

                    if (notIcsStation || trgStaRecNum.Trim() == "")
                    {
                        string dummyTestString = "Problem making selected Frame as Active;\r\n";
                        dummyTestString += "Insure all Selections made.\r\n";
                        dummyTestString += "Procedure Terminated";
                        System.Windows.Forms.MessageBox.Show(dummyTestString);
                        dummyLabel5.Text = "";
                        goto CleanUpAndBypassAssignmentOutCancel;
                    }



                    string activeStaNum = "";
                    Control[] AllControls = form1.Controls.Find("lblActiveStation", false);
                    Label dummyLabel = (Label)form1.Controls["lblActiveStation"];
                    // The current active station is read back from the main form for comparison.
                    activeStaNum = dummyLabel.Text.Trim();
                    // Changing an existing active station needs the user's confirmation. If the
                    // main form has no active station yet, the new one is set without asking.
                    // Cancel clears the frame and leaves the station unchanged.
                    if (trgStaRecNum.Trim() != activeStaNum && !string.IsNullOrEmpty(activeStaNum))
                    {
                        string dummyTestString = "New ACTIVE STATION:\r\n";
                        dummyTestString += "\r\n";
                        dummyTestString = dummyTestString + "Last/Existing ACTIVE Sta#:  " + activeStaNum + "\r\n";
                        dummyTestString = dummyTestString + "    New       ACTIVE Sta#:  " + trgStaRecNum + "\r\n";

                        DialogResult dummy1 = System.Windows.Forms.MessageBox.Show(dummyTestString, "Warning:",
                                                                                            System.Windows.Forms.MessageBoxButtons.OKCancel);
                        if (dummy1 == DialogResult.Cancel)
                        {
                            System.Windows.Forms.MessageBox.Show("Procedure Terminated by user");
                            dummyLabel5.Text = "";
                            goto CleanUpAndBypassAssignmentOutCancel;
                        }
                        dummyLabel.Text = trgStaRecNum;// Active Sta;

                    }
                    else
                    {
                        dummyLabel.Text = trgStaRecNum;// Active Sta;
                    }

            }
            catch (Exception p)
            {
                // Any exception in Accept, such as a missing main form control, is reported here
                // and then falls through to the final Close.
                string dummy1a = "Problem @ Activate Frame, Accept:\r\n";
                dummy1a = dummy1a + "  " + p.Message + "\r\n";
                dummy1a = dummy1a + "\r\n";
                dummy1a = dummy1a + "Procedure Terminated.";
                System.Windows.Forms.MessageBox.Show(dummy1a);

            }

        // Every path except the two early returns ends here, and the dialog closes whether
        // activation succeeded or not.
        CleanUpAndBypassAssignmentOutCancel:
            this.Cursor = Cursors.Default;


            Close();
        }

        private void lstbxSelectedFramePts_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Fills the points list for the selected station and stores that station in
        /// aSelectedFrameBase. For NEW_STATION it instead checks the station limit and shows
        /// placeholder text.
        /// </summary>
        private void lstbxAvailableFrams_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // Both lists are disabled while this runs and re-enabled at CleanUpAndExit on every
            // path, including after errors.
            lstbxAvailableStas.Enabled = false;
            lstbxAvailableFrams.Enabled = false;
            try
            {
                lstbxSelectedFramePts.Items.Clear();

                // The selected station, not the frame, drives this handler. If no station is
                // selected the call throws and the catch reports it.
                string tmpString = lstbxAvailableStas.SelectedItem.ToString().Trim().ToUpper();
                aSelectedFrameBase = "";
                // A selection of the form A=>B is split on the arrow. After the assignment below,
                // aSelectedFrameBase holds B. Any other number of parts, for example from a comma
                // in the text, ends the handler.
                if (tmpString.Contains("=>"))
                {
                    tmpString = tmpString.Replace("=>", ",");
                    string[] reverseStr = tmpString.Split(',');
                    if (reverseStr.Length != 2)
                    {
                        System.Windows.Forms.MessageBox.Show("UNable to process your selection; Procedure1 Terminated.");
                        goto CleanUpAndExit;
                    }
                    aSelectedFrameBase = reverseStr[0].Trim();
                    tmpString = reverseStr[1].Trim();
                }
                aSelectedFrameBase = tmpString;
                string selectedStation;

                selectedStation = "";
                // A selection containing ICS gives the station number with ICS removed. Anything
                // else, other than NEW_STATION, is rejected.
                if (aSelectedFrameBase.Contains("ICS"))
                {
                    selectedStation = aSelectedFrameBase.Replace("ICS", "");
                }
                else
                {
                    if (tmpString.Trim().ToUpper() == "NEW_STATION")
                    {  // do nothing further
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("UNable to process your selection; Procedure2 Terminated.");
                        goto CleanUpAndExit;
                    }
                }

                if (tmpString.Trim().ToUpper() == "NEW_STATION")
                {
                    // As at Accept, the new station is the highest listed station number plus one.
                    int newStationNum = 1;
                    // New_Station itself does not parse and is skipped. With ICS1, ICS10 and ICS2
                    // listed the result is 11, in any order, and 1 when no station is listed.
                    foreach (object listedSta in lstbxAvailableStas.Items)
                    {
                        int listedNum;
                        if (int.TryParse(listedSta.ToString().Trim().ToUpper().Replace("ICS", ""), out listedNum) && listedNum >= newStationNum) newStationNum = listedNum + 1;
                    }

                    // If MaxStationsNum were 20, new numbers 16 to 20 warn, 20 also says it is the
                    // last allowed, and 21 or more stop here.
                    if (newStationNum > GlobalVars.MaxStationsNum-5)
                    { // too close to full complement
                        string msg = "WARNING:\r\n";
                        msg = msg + " Max Stations Allowed = " + GlobalVars.MaxStationsNum.ToString() + "\r\n";
                        System.Windows.Forms.MessageBox.Show(msg);
                        if (newStationNum == GlobalVars.MaxStationsNum)
                        {
                            string msg2 = msg + "\r\nThis is the LAST station allowed within this project!";
                            System.Windows.Forms.MessageBox.Show(msg2);
                        }
                        if (newStationNum > GlobalVars.MaxStationsNum)
                        {
                            msg = msg + "\r\nNo More Stations Allowed in this project!";
                            System.Windows.Forms.MessageBox.Show(msg);
                            tmpString = "";
                            selectedStation = "-1";
                            // Clearing the selection raises the station handler, which returns at
                            // its null check and leaves the other lists empty.
                            lstbxAvailableStas.ClearSelected();
                            goto CleanUpAndExit;
                        }
                    }

                    // These two lines keep Accept's point count at 2, so no frame selection is
                    // demanded for a new station.
                    lstbxSelectedFramePts.Items.Add("[Accept] will create New Station:");
                    lstbxSelectedFramePts.Items.Add("No POINTS yet.");
                    goto CleanUpAndExit;
                }


                int activeStationNum = 0;
                int.TryParse(selectedStation, out activeStationNum);
                int maxNumberStations = GlobalVars.MaxStationsNum;
                int outProcessResult = 0;
                string resultString = "";
                List<string> csDescriptions = new List<string>();
                string databaseSpec = GlobalVars.origDBfilespec;

                bool postResult = true;
                GenComSys evbera1EdmsysBP = new GenComSys();

                // Same call as in the station handler; here its descriptions become the points
                // list.
                evbera1EdmsysBP.GenAComSysBP(postResult, databaseSpec, activeStationNum, maxNumberStations, out outProcessResult, out resultString, out csDescriptions);

                // Colons and spaces are removed, and null or blank descriptions are dropped before
                // listing.
                csDescriptions = csDescriptions.ConvertAll(p => p.Replace(":", ""));
                csDescriptions = csDescriptions.ConvertAll(p => p.Replace(" ", ""));
                if (csDescriptions.Count > 0) csDescriptions.RemoveAll(item => item == null);
                if (csDescriptions.Count > 0) csDescriptions.RemoveAll(item => item.Trim() == "");
                for (int i = 0; i < csDescriptions.Count; i++)
                {
                    lstbxSelectedFramePts.Items.Add(csDescriptions[i]);
                }

            }
            catch (Exception f)
            {
                // Shows the exception text first, then a fixed notice that the selection could not
                // be processed.
                System.Windows.Forms.MessageBox.Show(f.Message);
                System.Windows.Forms.MessageBox.Show("UNable to process your selection; Procedure3 Terminated.");
            }

        CleanUpAndExit:

            lstbxAvailableStas.Enabled = true;
            lstbxAvailableFrams.Enabled = true;
            this.Cursor = Cursors.Default;
        }


    }
}
