/*
 * Picks a comma-separated design file, checks that every non-blank line has the form name,X,Y,Z
 * with numeric coordinates, and fits a transform between those points and the active station's
 * origins. Load disables Calculate, and btnSelectFile_Click enables it once a file exists. The
 * chosen path is passed to btnCalculate_Click only through lblFilespec.Text. btnCalculate_Click
 * reads the station number from the main form and matches point names from both sources. It lets
 * the user pick at least three common names, calls CalcBestTransform2 and, after the user accepts
 * and gives a unique name, writes one frame record plus per-point records to the origins database.
 * A temporary copy of that database file, taken before the selection loop, is copied back on most
 * abort paths.
 */
using System;
using FileDbNs;
using FileDbEVBERA3;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using Microsoft.VisualBasic;


namespace TelreTro
{
    /// <summary>
    /// form to solve for new Frame calc'd from a 'design file'
    ///   completes the transform,
    ///   then logs off the origins before closure.
    /// </summary>
    public partial class frmOriFromFile : Form
    {
	    public frmOriFromFile()
        {
        InitializeComponent();
        }

	    /// <summary>
	    /// Calculate stays disabled until btnSelectFile_Click has confirmed that the file exists,
	    /// so btnCalculate_Click never starts with an empty lblFilespec.
	    /// </summary>
	    private void frmOriFromFile_Load(System.Object sender, System.EventArgs e)
        {
	    this.btnCalculate.Enabled = false;
        }


	    /// <summary>
	    /// CheckFileExists is off, so the dialog accepts any typed name and existence is checked
	    /// afterwards. On failure only a message is shown, so an earlier valid path in lblFilespec
	    /// and the enabled Calculate button are left as they were.
	    /// </summary>
	    private void btnSelectFile_Click(System.Object sender, System.EventArgs e)
        {
	        // set its properties
	        this.openFileDialog1.CheckFileExists = false;
	        this.openFileDialog1.Title = "select the DESIGN file: ";
	
	        // Set filter for file extension and default file extension  
	        this.openFileDialog1.Filter = "Design files (*.csv)|*.csv";
	        // Clearing the name means a cancelled dialog leaves FileName as "", which fails
	        // File.Exists, instead of reusing the previous pick.
	        this.openFileDialog1.FileName= "";
	
            // let user select file
	        this.openFileDialog1.ShowDialog();
	        string errors = "";
	        string fileSpec = this.openFileDialog1.FileName;


	        // make sure file exists
	        if (File.Exists(fileSpec) == false)
            {
		        errors = "File Does NOT Exist:" + "\r\n";
		        errors = errors + " " + fileSpec + "\r\n";
		        errors += " Re-Select";
		        System.Windows.Forms.MessageBox.Show(errors);
	        }
	        else
            {
		        // btnCalculate_Click reads the file path back from this label text.
		        this.lblFilespec.Text = fileSpec.Trim();
		        this.btnCalculate.Enabled = true;
	        }
	
	    return ;
        }


	    /// <summary>
	    /// Runs the whole job in one pass: read and check the design file, find the active station,
	    /// load its origins, then loop over selection, transform, naming and saving until the user
	    /// finishes or aborts. Every early exit clears UseWaitCursor.
	    /// </summary>
	    private void btnCalculate_Click(System.Object sender, System.EventArgs e)
        {
	        this.UseWaitCursor = true;

	        List<string> desgnFile = new List<string>();


            // load the 'design file'
	        StreamReader mReader;
	
	        string bufr = "";
	        string fileSpec = this.lblFilespec.Text.Trim();

	        mReader = File.OpenText(fileSpec);

	        int count = 0;
	        // bufr starts as "" so the loop is entered. ReadLine returns null at end of file,
	        // which ends the loop after one last pass. count includes blank lines, so "Record#" is
	        // the physical line number. For example, "P1,1,2,3" splits into 4 items and is kept,
	        // while "P1,1,2" splits into 3 and stops the procedure.
	        while (! (bufr == null))
            {
		        bufr = mReader.ReadLine();
		        count++;
                if (string.IsNullOrEmpty(bufr) == false)
                {    
		            string [] items = bufr.Split(',');
		            if (items.Length == 4)
                    {
			            desgnFile.Add(bufr);
                    }
		            else
                    {
                        this.Cursor = Cursors.Default;

			            string s1 = "problem @ file: " + "\r\n";;
			            s1 = s1 + " " + fileSpec + "\r\n";
			            s1 = s1 + "\r\n";
			            s1 = s1 + "Unexpected record format at Record# " + count.ToString() + "\r\n";
			            s1 = s1 + " ref: " + bufr + "\r\n";
			            s1 = s1 + "\r\n";
			            s1 = s1 + "Procedure Terminated.";
			            System.Windows.Forms.MessageBox.Show(s1);
			            desgnFile = new List<string>();
			            mReader.Close();
                        this.UseWaitCursor = false;
                        return ;
                    }
                }
            }

	        mReader.Close();


	        // clean the file data points
	        desgnFile = desgnFile.ConvertAll<string>(d => d.Replace("\t",""));
	        desgnFile = desgnFile.ConvertAll<string >(d => d.Replace(" ",""));


            // check the DESIGN file format

	        bool errFound = false;
	        {
		        // ii remembers which line failed, and dv only receives the parse results. Only
		        // fields 1 to 3 are parsed, using the current culture's number format, and the
		        // name field is not checked.
		        int ii = -1;
		        double dv = 9191.9191;

                for (int i = 0; i < desgnFile.Count; i++)
		        {
			        string[] coords = (desgnFile[i]).Split(',');
			        if (! (coords.Length == 4))
                    {
				        errFound = true;
				        ii = i;
			        }

                    bool iTest = double.TryParse(coords[1], out dv);
			        if (! iTest)
                    {
				        errFound = true;
				        ii = i;
			        }

			        iTest = double.TryParse(coords[2], out dv);
			        if (! iTest)
                    {
				        errFound = true;
				        ii = i;
			        }

			        iTest = double.TryParse(coords[3],out dv);
			        if (! iTest)
                    {
				        errFound = true;
				        ii = i;
			        }
		
                    if (errFound)
                    {
                        this.Cursor = Cursors.Default;

				        string s = "DesignFile data not in expected format;\r\n";
				        // ii indexes desgnFile, which holds no blank lines, so this line number
				        // can differ from the file line number when the file has blank lines.
				        s = s + "  Problem @ Line#:  " + (ii + 1).ToString() + "\r\n";
				
                        // A long line is shortened for the message: a 100-character line shows its
                        // first 75 characters followed by "...".
                        if (desgnFile[ii].Length > 80)
                        {
					        s = s + "  ref:  " + desgnFile[ii].Remove(75) + "...\r\n";
                        }
				        else
                        {
					        s = s + "  ref:  " + desgnFile[ii].Trim() + "\r\n";
                        }
				        s = s + "\r\n";
				        s = s + "Expected format: PtName,Xn,Yn,Zn" + "\r\n";
				        s = s + "Procedure Terminated.";
				        System.Windows.Forms.MessageBox.Show(s,"Warning @ frmOriFromFile.btnCalculate:");
				        desgnFile = new List<string>();
                        this.UseWaitCursor = false;
                        return ;
                    }
		        }
	        }
		

            // check DB version
	        string  dbPoints = GlobalVars.origDBfilespec;

	        // The station number is the text of lblActiveStation on the open frmTelreTro form.
	        // Convert.ToInt32 throws if that text is not an integer.
	        int workStation = 0;
            frmTelreTro aFrm = (frmTelreTro)Application.OpenForms["frmTelreTro"];
	        var actvLabel = (Label)aFrm.Controls["lblActiveStation"];
	        if (actvLabel.Text.Trim() != "")
            {
		        workStation = Convert.ToInt32(actvLabel.Text.Trim());;
            }
	        else
            {
                this.Cursor = Cursors.Default;
		        System.Windows.Forms.MessageBox.Show("No ACTIVE Station found; Procedure Terminated.","Warning @ frmOriFromFile:");
		        desgnFile = new List<string>();
                this.UseWaitCursor = false;
                return ;
            }


            // now load all active [&hidden] origins
            //   (used to construct the 'custom frame'
	        clsMiscFunction mFunc = new clsMiscFunction();

	        List<string> originsList;
	        double  mDiameter;
	        bool isDone = false; 
	        // originsList receives comma-separated records whose first field is the point name,
	        // and those names are matched below.
	        mFunc.FindAllAvailPts(dbPoints,workStation, out originsList, out mDiameter, out isDone);

	        // make a list for matching against the UserSelections list...
	        List<string> desgnNames = new List<string>();
	        // Names are trimmed and upper-cased on both sides, so matching ignores case: "p1" and
	        // "P1" pair up.
	        for (int i = 0; i < desgnFile.Count(); i++)
            {
		        string[] sz = desgnFile[i].Split(',');
		        desgnNames.Add(sz[0].Trim().ToUpper());
            }

	        List<string> originNames = new List<string>();
	        for (int i = 0; i < originsList.Count(); i++)
            {
		        string[] sz = originsList[i].Split(',');
		        originNames.Add(sz[0].Trim().ToUpper());
            }

	        // isolate the common orgin names
	        List<string> allSameList = new List<string>();
            // Intersect returns each common name once, in the order of originNames.
            allSameList = originNames.Intersect(desgnNames).ToList();

            System.Windows.Forms.Application.DoEvents();


	        // present a selection for the Transform method options...
	        frmItemsSelect aSel = new frmItemsSelect();
	        aSel.AllItems = new List<string>();
	        aSel.AllItems = allSameList;
	        string instructions = "Points listed are:  Common to both the Active Station bundle and the DesignFile;" + "\r\n";
	        instructions = instructions + "Select {Check} point Names to use @ calculate Transform:";
	        aSel.lblInstructions.Text = instructions;


	        // need backup in the event user cancels; restore the DB from a temp file..
	        string tempFile = Path.GetTempFileName();

	        // Path.GetTempFileName has already created an empty file, so the copy must overwrite
	        // it. This copy is what the abort paths restore from.
	        File.Copy(dbPoints, tempFile, true);
            System.Windows.Forms.Application.DoEvents();

	        // get a custom name for this JOB/Session/Set-Up
	        string aFrameName = "";
	        // Each pass shows the selection dialog again. Cancelling the results or the naming
	        // step returns here, and aFrameName carries over to prefill the name prompt.
	        while (true)
            {
                this.Cursor = Cursors.Default;

		        // let user isolate which origins they want in it...
		        aSel.ShowDialog();

                // No selection restores the database and exits without a message. One or two names
                // trigger a message before exiting, so the transform always gets at least three
                // points.
                if (aSel.SelectedItems.Count < 1)
                {
                    // user had to cancel selection process;
                    //   likely only needed on isolated case of 'window exit by 'X' click
			        desgnFile = new List<string>();
			        File.Copy(tempFile, dbPoints, true);
			        File.Delete(tempFile);

			        this.UseWaitCursor = false;
                    return ;
                }
                else if  (aSel.SelectedItems.Count < 3)
                {
			        System.Windows.Forms.MessageBox.Show("Insufficient # of points selected; Procedure Terminated.");
			        File.Copy(tempFile, dbPoints, true);
			        File.Delete(tempFile);

			        this.UseWaitCursor = false;
                    return ;
                }
                else // valid point names selected
                {

                    this.Cursor = Cursors.Default;


                    // clean [from the aSel.SelectedItems listbox]
                    List<string> nameListx = new List<string>();
			        // Selected entries may carry a "TreeNode:" prefix, colons or spaces;
			        // "TreeNode: P1" becomes "P1".
			        nameListx = aSel.SelectedItems;
			        nameListx = nameListx.ConvertAll<string>(d => d.Replace("TreeNode:",""));
			        nameListx = nameListx.ConvertAll<string>(d => d.Replace(":",""));
			        nameListx = nameListx.ConvertAll<string>(d => d.Replace(" ",""));

			        // these arrays link to the origDB and the DesignFile coords for subject Points
			        //  all arrays assume all [correlating] items are showing @ same array index...
			        string[] CalcFrame = new string[ nameListx.Count()];
			        string[] UerFrame = new string[ nameListx.Count()];

			        // look for these points in the origDB
			        for (int i = 0; i < nameListx.Count(); i++)
                    {
				        string  aName = nameListx[i].Trim().ToUpper();

				        for (int ii = 0; ii < originsList.Count(); ii++)
                        {
					        string  lineItem = originsList[ii];
					        string[] items = lineItem.Split(',');

					        if (items[0].Trim().ToUpper() == aName)
                            {
						        CalcFrame[i] = lineItem;
						        break ;
                            }
                        }


                        // ...and in the DesignFile
				        for (int ii = 0; ii < desgnFile.Count(); ii++)
                        {
					        string  lineItem = desgnFile[ii];
					        string[] items = lineItem.Split(',');

					        if (items[0].Trim().ToUpper() == aName)
                            {
						        UerFrame[i] = lineItem;
						        break ;
                            }
                        }
                    }

			        if (CalcFrame.Length != UerFrame.Length)
                    {
                        this.Cursor = Cursors.Default;

				        System.Windows.Forms.MessageBox.Show("Coordinate Data Error1; Procedure Terminated.","frmOriFromFile.Calculate:");
				        desgnFile = new List<string>();

				        File.Copy(tempFile, dbPoints, true);
				        File.Delete(tempFile);
				        this.UseWaitCursor = false;
				        return ;
                    }

			        // This compares whole record strings, not just names, so it is true only when
			        // every origin record is textually identical to its design line.
			        if (CalcFrame.SequenceEqual(UerFrame))
                    {
                        this.Cursor = Cursors.Default;

				        System.Windows.Forms.MessageBox.Show("Nothing to do, Both Frames are Same; Procedure Terminated.","frmOriFromFile.Calculate:");
				        desgnFile = new List<string>();

				        File.Copy(tempFile, dbPoints, true);
				        File.Delete(tempFile);
				        this.UseWaitCursor = false;
				        return ;
                    }
			

                    // sort+verify same points in both frames

                    List<string> calcList = CalcFrame.ToList();
			        List<string> userList = UerFrame.ToList();

			        // Tabs are removed from the origin records too, so they compare like design
			        // lines, which had tabs removed on load.
			        calcList = calcList.ConvertAll<string>(d => d.Replace("\t", ""));
			        userList = userList.ConvertAll<string>(d => d.Replace("\t", ""));

			        calcList.Sort();
			        userList.Sort();

			        CalcFrame = calcList.ToArray();
			        UerFrame = userList.ToArray();

			        for (int i = 0; i < CalcFrame.Length; i++)
                    {
				        string[] p1 = CalcFrame[i].Split(',');
				        string[] p2 = UerFrame[i].Split(',');
				        if (p1[0].Trim().ToUpper() != p2[0].Trim().ToUpper())
                        {
                            this.Cursor = Cursors.Default;

					        System.Windows.Forms.MessageBox.Show("NAMES records mis-matched; Procedure Terminated.","frmOriFromFile.Calculate:");
					        desgnFile = new List<string>();
					        File.Copy(tempFile, dbPoints, true);
					        File.Delete(tempFile);
					        this.UseWaitCursor = false;
					        return ;
                        }
                    }


			        // need a list of names for report @ end of calc...
			        List<string> nameList2Report = new List<string>();
			        // Built from the sorted CalcFrame, so nameList2Report[i] matches index i of
			        // the arrays passed to CalcBestTransform2.
			        for (int i = 0; i < CalcFrame.Length; i++)
                    {
				        // get the point name
				        string[] itemz = CalcFrame[i].Split(',');
				        nameList2Report.Add(itemz[0].Trim());
                    }


			        // get the desired membership for each [default case...]

			        String errMsg = "";

			        // The empty trix strings are the inputs passed to CalcBestTransform2, and the
			        // trnsX values hold its outputs.
			        String trixScale = "";
			        String trixTx = "";
			        String trixTy = "";
			        String trixTz = "";
			        String trixRx = "";
			        String trixRy = "";
			        String trixRz = "";

			        String trnsXScale = "";
			        String trnsXtx = "";
			        String trnsXty = "";
			        String trnsXtz = "";
			        String trnsXrx = "";
			        String trnsXry = "";
			        String trnsXrz = "";
			        double trnsXrms;
			        double trnsXworstFit;
			        double[] trnsXfits;
			        int trnsXworstIndex;

			        string tMethod = "";
			        mFunc.CalcBestTransform2(CalcFrame, UerFrame, trixRx, trixRy, trixRz, trixTx, trixTy, trixTz, trixScale, out trnsXScale, out trnsXtx, out trnsXty, out trnsXtz, out trnsXrx, out trnsXry, out trnsXrz, out errMsg, out trnsXrms, out trnsXworstFit, out trnsXfits, out trnsXworstIndex, out tMethod);
			
			        String s = "status= " + errMsg + "\r\n";
			        s = s + " Worstfit= " + trnsXworstFit + "\r\n";
			        // The worst index is shown 1-based.
			        s = s + " @ point#: " + (trnsXworstIndex + 1) + "\r\n";
			        s = s + "\r\n";
			        s = s + " RMS fit= " + trnsXrms + "\r\n";
			        s = s + "\r\n";
			        s = s + "Fits:" + "\r\n";

			        // At most 11 fits are listed: at i = 10 that entry is added, then "(more...)"
			        // is appended and the loop stops. With exactly 11 fits, all 11 show and
			        // "(more...)" still appears.
			        for (int i = 0; i < trnsXfits.Length; i++)
                    { 
				        s = s + " " + nameList2Report[i] + "= " + trnsXfits[i] + "\r\n";

				        if (i > 9)
                        { 
					        s = s + "(more...)" + "\r\n";
					        break;
                        }
                    }

			        s = s + "\r\n";
			        s = s + "transform method = " + tMethod + "\r\n";

			        s = s + "Scale= " + trnsXScale + "\r\n";
			
			        s = s + "Tx,Ty,Tz:" + "\r\n";
			        s = s + trnsXtx + ", " + trnsXty + ", " + trnsXtz + "\r\n";
			
			        s = s + "Rx,Ry,Rz:" + "\r\n";
			        s = s + trnsXrx + ", " + trnsXry + ", " + trnsXrz;
			

			        // OK goes on to naming. Cancel restores the database copy and restarts at
			        // point selection, keeping the temp file for the next pass.
			        DialogResult pFit = System.Windows.Forms.MessageBox.Show(s, "Transform Results:", MessageBoxButtons.OKCancel);
			        if (pFit == DialogResult.Cancel)
                    {
				        // start another computation
				        File.Copy(tempFile, dbPoints, true);
				        continue;
                    }

			        // else, get a custom name for this JOB/Session/Set-Up
			        FileDb dBase2 = null;
			        List<String> colNams = null;
			        bool nameCanceled = false;
			        // This loop ends in one of two ways: a name that passes the character check
			        // and is not already in column 6 of the database, with dBase2 left open, or a
			        // cancel that sets nameCanceled.
			        while(true)
                    {
				        bool nameGood = true;

                        // message to user & response
				        String s1 = "Enter your desired Frame NAME for this transform:";
				        String s2 = "Save new Frame NAME:";
				        String s3 = "";

				        // The previous entry becomes the default text of the prompt and is then
				        // cleared.
				        if (aFrameName.Trim() != "")
                        {
					        s3 = aFrameName;
					        aFrameName = "";
                        }

				        // InputBox returns "" when the user cancels, and the blank check below
				        // turns that into an invalid name.
				        aFrameName = Microsoft.VisualBasic.Interaction.InputBox(s1, s2, s3);

				
				        // variables used below to validate the entered 'nickname
				        String errList = "";
				        String restrictedList = "";

				        int nameLimit = 50;

				        // Names are checked against a 50-character limit, and a blank name is
				        // invalid whatever NameCharacterCheck reports.
				        mFunc.NameCharacterCheck(aFrameName,nameLimit, out errList, out restrictedList, out nameGood);
				        if (aFrameName.Trim() == "")
					        nameGood = false;

				        if (! nameGood)
                        {
					        String s4 = "Frame NAME needs modification:" + "\r\n";
					        s4 = s4 + "\r\n";
					        s4 = s4 + "  Restricted:" + "\r\n";
					        s4 = s4 + "   ' " + restrictedList + " '" + "\r\n";
					        s4 = s4 + "\r\n";
					        s4 = s4 + "Note, Not Allowed:" + "\r\n";
					        s4 = s4 + errList + "\r\n";



					        DialogResult h2 = System.Windows.Forms.MessageBox.Show(s4, "Frame NAME issue:", MessageBoxButtons.RetryCancel);
					        if (h2 == DialogResult.Retry)
                            {
						        // try again...
						        continue;
                            }
					        // Only Retry and Cancel are offered, so one of these two branches
					        // always runs. Cancel restores the database and goes back to point
					        // selection.
					        if (h2 == DialogResult.Cancel)
                            {
						        File.Copy(tempFile, dbPoints, true);
						        nameCanceled = true;
						        break;
                            }
                        }

                        // see if Frame NAME already exists
                        dBase2 = new FileDb();
                        dBase2.Open(GlobalVars.origDBfilespec);

                        List<Field> fil = new List<Field>();
                        fil = dBase2.Fields.ToList();

                        colNams = new List<string>();
                        for (int i = 0; i < fil.Count; i++)
                        {
                            colNams.Add(fil[i].Name);
                        }

                        var sqlClient = new FileDbEVBERA();
                        List<string> colVals = new List<string>();

                        // Column index 6 holds frame names. Values lose a "FRAMENAME:" prefix and
                        // are trimmed and upper-cased, so "FRAMENAME: job1" blocks the entry
                        // "Job1".
                        sqlClient.ExtractColumnValues(colNams[6], dBase2.SelectAllRecords(),  ref colVals);
                        colVals = colVals.ConvertAll<string>(d => d.Replace("FRAMENAME:",""));
                        colVals = colVals.ConvertAll<string>(d => d.Trim());
                        colVals = colVals.ConvertAll<string>(d => d.ToUpper());

                        int ndx = -1;

                        ndx = colVals.FindIndex(d => d.Trim().ToUpper() == aFrameName.Trim().ToUpper());
                        if (ndx == -1)
                        {
                            break;
                        }
                        else
                        {
                            String s4 = "Frame NAME already Exists:" + "\r\n";
                            s4 = s4 + "\r\n";
                            s4 = s4 + "   '" + aFrameName + "'  not allowed" + "\r\n";
                            s4 = s4 + "\r\n";
                            s4 = s4 + "Modify/Change NAME" + "\r\n";

                            System.Windows.Forms.MessageBox.Show(s4);
                            dBase2.Close();
                        }
                    }

			        if (nameCanceled)
                    {
				        // back to the point selection
				        continue;
                    }


                    // save the points to the DataBase for future use...
                    // *************************************************

                    String result2;
			        // Writes one frame header record, then one record per construction point, all
			        // through the connection left open by the naming loop. Any exception becomes
			        // the failure message.
			        try
                    {
						FileDb dBase = dBase2;

                        List<String> colNa = colNams;



                        // Each new record's first field is NumRecords + 1 at the moment of
                        // writing: with 40 records, the header gets "41".
                        int records1 = dBase.NumRecords;

                        string station1 = workStation.ToString().Trim();
                        FieldValues newValues1 = new FieldValues();
                        records1++;

                        // Field indices 0 to 18 must all exist in the database. The header stores
                        // the station in field 3, the frame name in fields 6 and 12, fit
                        // statistics in field 8 and the transform values joined by " | " in field
                        // 13, and ":" fills the unused fields.
                        newValues1.Add(colNa[0], records1.ToString());
                        newValues1.Add(colNa[1], "C");
                        newValues1.Add(colNa[2], ":");
                        newValues1.Add(colNa[3], station1);
                        newValues1.Add(colNa[4], ":");
                        newValues1.Add(colNa[5], ":");
                        newValues1.Add(colNa[6], aFrameName);
                        newValues1.Add(colNa[7], ":");
                        string shoot = "WORSTFIT=" + trnsXworstFit + " | " + "RMSFIT=" + trnsXrms + " | " + "STATUS=" + errMsg;
                        newValues1.Add(colNa[8], shoot);
                        newValues1.Add(colNa[9], ":");
                        newValues1.Add(colNa[10], "INCH");
                        newValues1.Add(colNa[11], "ICS" + station1.Trim());
                        newValues1.Add(colNa[12], aFrameName);
                        string shoot2 = trnsXrx + " | " + trnsXry + " | " + trnsXrz + " | " 
                            + trnsXtx + " | " + trnsXty + " | " + trnsXtz + " | " + trnsXScale;
                        newValues1.Add(colNa[13], shoot2);
                        newValues1.Add(colNa[14], "DEG | INCH");
                        newValues1.Add(colNa[15], ":");

                        // UtcNow.ToLocalTime gives local time, written in the current culture's
                        // short date and time formats.
                        var timeOrder = DateTime.UtcNow.ToLocalTime();
                        newValues1.Add(colNa[16], timeOrder.ToShortDateString());
                        newValues1.Add(colNa[17], timeOrder.ToShortTimeString());
                        newValues1.Add(colNa[18], "CALC_USER_FRAME per: " + fileSpec);

                        dBase.AddRecord(newValues1);


						// now do cached data... 
                        for ( int i = 0; i < CalcFrame.Length; i++)
                        { 
							// After the first 21 iterations the user is asked once whether to go
							// on. No stops point logging, but the header record is already stored.
							if (i == 21)
                            {
								string s5 = aFrameName + " Construction points are being logged to DataBase." + "\r\n";
								s5 = s5 + " total Construction Points= " + CalcFrame.Length + "\r\n";
								s5 = s5 + " " + i + " points have currently been stored." + "\r\n";
								s5 = s5 + "\r\n";
								s5 = s5 + "Un-Logged Construction Points ~might not be available for future use;" + "\r\n";
								s5 = s5 + "However, Large quantities of construction Entity's may slow performance." + "\r\n";
								s5 = s5 + "\r\n";
								s5 = s5 + "Continue logging the remaining points ?";
								DialogResult h67 = System.Windows.Forms.MessageBox.Show(s5, "frmOriFromFile.btnCalculate:", MessageBoxButtons.YesNo);
								if (h67 == DialogResult.No)
                                {
									// message that it ended by user's decision  
									System.Windows.Forms.MessageBox.Show("frmOriFromFile.btnCalculate ended by user");
									break;
                                }
                            }

							string s6 = CalcFrame[i];
							string[] stuff1 = s6.Split(',');

							s6 = UerFrame[i];
							string[] stuff2 = s6.Split(',');

							// A point record is written only when both lines split into exactly
							// three comma fields; pairs with any other count are passed over
							// without a message.
							if (stuff2.Length == 3 & stuff1.Length == 3)
                            { 										
								int records2 = dBase.NumRecords;
								FieldValues newValues = new FieldValues();
								records2++;

								newValues.Add(colNa[0], records2.ToString());
								newValues.Add(colNa[1], "C");
								newValues.Add(colNa[2], nameList2Report[i].Trim());
								newValues.Add(colNa[3], station1);
								newValues.Add(colNa[4], ":");
								newValues.Add(colNa[5], ":");
								newValues.Add(colNa[6], aFrameName);

								// Field 7 holds the origin record's three fields and field 9 the
								// design line's three fields, each joined by " | ".
								newValues.Add(colNa[7], stuff1[0].Trim() + " | " + stuff1[1].Trim() + " | " + stuff1[2].Trim());
								newValues.Add(colNa[8], ":");

								string shootz3 = stuff2[0].Trim() + " | " + stuff2[1].Trim() + " | " + stuff2[2].Trim();
								newValues.Add(colNa[9], shootz3);
								newValues.Add(colNa[10], "INCH");

								newValues.Add(colNa[11], "ICS" + station1.Trim());

								newValues.Add(colNa[12], aFrameName);
								newValues.Add(colNa[13], shoot2);
								newValues.Add(colNa[14], "DEG | INCH");
								newValues.Add(colNa[15], ":");
								
								timeOrder = DateTime.UtcNow.ToLocalTime();
								newValues.Add(colNa[16], timeOrder.ToShortDateString());
								newValues.Add(colNa[17], timeOrder.ToShortTimeString());
								newValues.Add(colNa[18], "Frame Construction Point per: " + fileSpec);

								dBase.AddRecord(newValues);
                            }
                        }

                        dBase.Close();
						result2 = "Frame Save successful.";
                    }
			        catch (Exception ex)
                    {
				        result2 = "Frame Save NOT successful;" + "\r\n";
				        result2 = result2 + "  " + ex.Message + "\r\n";
				        result2 = result2 + "[Calculate] procedure Terminated.";
                    }

			
				    System.Windows.Forms.MessageBox.Show(result2);

			        // The backup is deleted whether or not the save succeeded, so a failed save is
			        // not rolled back from it.
			        File.Delete(tempFile);
                    this.Cursor = Cursors.Default;

                    this.Close();

                   return;
                }
            }
        }
    }
}
