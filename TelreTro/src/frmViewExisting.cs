/*
 * Builds a three-level tree of station, frame and point nodes from the source database in
 * GlobalVars.origDBfilespec when the form is first shown, then lets the user act on the points of
 * one chosen frame. The Export, Display and 3D buttons all call SelectAFrameForExport. That method
 * reads the points back out of the tree's node text and does not query the database, so the text
 * formats written in frmViewExisting_Shown are exactly what it parses. Each button handler stops
 * when that call returns Status "86". While the tree is built, the clipboard carries fit
 * statistics from clsMiscFunction; the user's own clipboard text is saved first and restored
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics; // for Viewer3D.ex
using System.IO;
using System.Collections; // ArrayList


using FileDbNs;

namespace TelreTro
{
    public partial class frmViewExisting : Form
    {

        public frmViewExisting()
        {
            InitializeComponent();
        }

        private void frmViewExisting_Load(object sender, EventArgs e)
        {
             
        }


        private void treeView1_Click(object sender, EventArgs e)
        {
            

        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            string theParent = "";

            if (treeView1.SelectedNode.Parent != null)
            {
                theParent = treeView1.SelectedNode.Parent.ToString();
            }
            string theSel = treeView1.SelectedNode.FullPath;




        }

        /// <summary>
        /// Gets the selected frame's points from SelectAFrameForExport as comma-separated records,
        /// asks for a target file that does not exist yet, and writes one record per line. Quality
        /// legend rows are not among these records, because SelectAFrameForExport puts them into
        /// QualityStmt.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            string UserSelectedStation;
            string UserSelectedFrame;
            List<string> theFramePoints2;
            string QualityStmt;
            string Status;

            SelectAFrameForExport(out UserSelectedStation, out UserSelectedFrame, out theFramePoints2, out QualityStmt, out Status);
            // "86" is the shared abort code. SelectAFrameForExport has already shown its own
            // reason, and this adds a short closing message.
            if (Status == "86")
            {
                MessageBox.Show("Procedure Terminated; Try again.");
                return;
            }

            

            
            
            //
            // ask user for file name to receive exported data
            //
            string theSaveFileName = "";
            bool haveFile = false;

            // The dialog is an OpenFileDialog with CheckFileExists off, used to pick a new file.
            // The loop repeats while the chosen file exists and the user answers OK. Cancel leaves
            // haveFile true, which ends the export after the loop. An empty name leaves haveFile false and
            // ends it just after that.
            do
            {

                // Reset on every pass, so only the file chosen in the current pass decides whether
                // the loop runs again.
                haveFile = false;
                // With CheckFileExists off, the open dialog accepts a name that does not exist
                // yet, which a target for new output needs.
                openFileDialog2.CheckFileExists = false;
                openFileDialog2.Title = "designate  File  to receive Export: ";
                openFileDialog2.FileName = "";
                openFileDialog2.ShowDialog();
                theSaveFileName = openFileDialog2.FileName;

                // A blank name breaks out with haveFile still false. The check after the loop
                // therefore does not return, and the blank-name check after it ends the export.
                if (theSaveFileName.Trim() == "")
                {
                    string theMsg = "Null File NAME not allowed;\r\n";
                    theMsg += "  Export procedure Terminated.";
                    MessageBox.Show(theMsg);
                    break;
                }

                //
                // seek extension assure '.csv';  For some reason auto not provided
                //
                string ext = Path.GetExtension(theSaveFileName);
                // Only a name with no extension gets ".csv": "points" becomes "points.csv", while
                // "points.txt" keeps its own extension.
                bool odded = false;
                if (ext.Trim() == "")
                {
                    theSaveFileName += ".csv";
                    odded = true;
                }
                string added = "";
                if (odded)
                    added = "Extension Added";

                // The full target name, including any added extension, is shown on every pass
                // before the existence check, so the user sees exactly which path will be tested.
                MessageBox.Show(added +  "\r\nTelreTro will attempt to save to:\r\n"  +  theSaveFileName);


                //
                // file already exists, ask user for another file
                //
                if (File.Exists(theSaveFileName))
                    haveFile = true;
                // An existing file is never reused. OK goes back to the dialog for another name,
                // and Cancel breaks out with haveFile still true, which the check after the loop
                // turns into a return.
                if (haveFile)
                {
                    DialogResult dlgRes =  MessageBox.Show("File Already Exists; Select a New file for Export."
                        ,"Warning:", MessageBoxButtons.OKCancel);
           
                    if (dlgRes == DialogResult.Cancel)
                    {
                        MessageBox.Show("Export procedure Terminated.");
                        break;
                    }

                }
            }
            while (haveFile);

            if (haveFile == true) // failed to find new file to save to
            {
                return;
            }

            if (theSaveFileName.Trim() == "")
                return;


            Cursor.Current = Cursors.WaitCursor;
            StreamWriter outFPs = null;

            int numLinesWritten = 0;
            // The file is opened and written inside the try. On failure, the count of lines
            // already written is reported, and the partial file stays on disk.
            try
            {
                // File.CreateText creates the file or truncates an existing one. The loop above
                // has already turned away any name that existed when it was checked.
                outFPs = File.CreateText(theSaveFileName);
                for (int i = 0; i < theFramePoints2.Count; i++)
                {
                    outFPs.WriteLine(theFramePoints2[i]);
                    numLinesWritten++;
                }
            }
            catch (Exception exc)   // file in use by other program, empty array, etc
            {

                // The null-conditional close covers a failure inside File.CreateText itself, when
                // no writer was created yet.
                outFPs?.Close();
                Cursor.Current = Cursors.Default;

                string theMsg = "Problem Saving Export Data:\r\n";
                theMsg += "Lines Written= " + numLinesWritten.ToString()
                    + " of " + theFramePoints2.Count.ToString() + "\r\n";
                theMsg += "\r\n";
                theMsg += exc.Message + "\r\n";
                theMsg += "EXPORT Procedure Terminated.";
                MessageBox.Show(theMsg);
                return;

            }
            outFPs.Close();
            Cursor.Current = Cursors.Default;

            // On this path every record was written, so the report reads, for example, "12 of 12
            // records saved to:" followed by the path.
            string theStat = numLinesWritten.ToString() + " of " + theFramePoints2.Count.ToString()
                + " records saved to:\r\n";
            theStat += "  " + theSaveFileName;
            MessageBox.Show(theStat);





        }

        /// <summary>
        /// Builds the whole tree once, after the form first appears, while a wait form is shown.
        /// Stations run from 1 to the largest station number in the database. Each station gets a
        /// node for its own ICS frame, one for each frame recorded for it, and a COM_ bundle frame,
        /// and every frame node then gets point nodes. A COM_ frame whose quality exceeds twice
        /// EDMAccuracy turns the tree orange and is listed in a closing message.
        /// </summary>
        private void frmViewExisting_Shown(object sender, EventArgs e)
        {
            frmWait fw = new frmWait();
            fw.Show();
            // DoEvents lets the wait form paint before the long synchronous build occupies the UI
            // thread.
            Application.DoEvents();

            //
            // do not destroy the7 clipboard
            // this call is for NON-station ICS displays, ie, from TelreTro setup info
            //

            string theSaveClip = "";
            // Saves the user's clipboard text, then clears the clipboard. Any text found there
            // after the tree is built must then have come from the clsMiscFunction calls below,
            // and it is shown as fit statistics below.
            if (Clipboard.ContainsText())
            {
                theSaveClip = Clipboard.GetText();
            }
            Clipboard.Clear();




            // team up
            clsMiscFunction msc = new clsMiscFunction();

            //
            // find the largest station number per instrument types full and DOS in SourceDB file
            //

            string theSourceDBfile = GlobalVars.origDBfilespec;
            int largestStaNum = -1;
            // largestStaNum starts at -1. Any result of 0 or less takes the "No Data Found"
            // branch, which closes this form.
            msc.GetDBlargestStaNum(theSourceDBfile, out largestStaNum);

            // The database path is appended to the caption after two spaces.
            this.Text = this.Text + "  " + theSourceDBfile;



            FileDb theDB = new FileDbNs.FileDb();
            bool qualityProblem = false;

            // The tree starts white on each build and is turned orange only at the end, when some
            // COM_ frame failed the quality limit.
            treeView1.BackColor = Color.White;
            string theQualityIssues = "Quality Issues @: ";





            if (largestStaNum > 0 ) 
            {





                theDB.Open(GlobalVars.origDBfilespec);    // for d2.3 dll open
                string joinFlds = "Xics | Yics | Zics";

                string[] Flds = { "PointName", "StationNum", "FrameName",
                                  joinFlds,
                                  "Transform FROM", "Transform TO" };

                string[] SortFlds = { "PointName", "StationNum", "FrameName",
                                      "Transform FROM", "Transform TO", joinFlds };


                bool includeIndex = true;
                FileDbNs.Table theTable = theDB.SelectAllRecords(Flds, SortFlds, includeIndex);






                theDB.Close();

                // Suspends redraw while hundreds of nodes may be added. It must pair with
                // EndUpdate below.
                treeView1.BeginUpdate();

                // Station numbers are treated as contiguous from 1, so station i is root node i-1.
                // Every Nodes[staNum - 1] lookup below depends on that.
                for ( int i = 1; i <= largestStaNum; i++ )  // foreach station created that we know of
                {
                    int arrayIndex = i;

                    treeView1.Nodes.Add( "station#: " + i.ToString().Trim());

                    int staNum = i;


                    List<string> theXFROMs; // every ICS# in origDB for specific staiton INCLUDING staion ICS#
                    msc.GetDBframesMadePerStaNum(theSourceDBfile, staNum, out theXFROMs);

                    // The station's own frame, e.g. "ICS2" for station 2, is put first and "COM_2"
                    // last, around whatever frames the lookup returned.
                    theXFROMs.Insert(0, "ICS" + staNum.ToString().Trim());
                    theXFROMs.Add("COM_" + staNum.ToString().Trim());

                    List<string> theFramePoints; // frame points from srirgDB per specific station, 1 frame at a time
                    List<string> theBadNamesInFrame = new List<string>();

                    // xx is 1-based, so xx-1 is both the list index and the index of this frame's
                    // node under the station, because each pass adds its frame node before any
                    // points. A COM_ frame that adds no node is always the last one, so earlier
                    // indexes stay aligned.
                    for (int xx = 1; xx <= theXFROMs.Count; xx++) // for each FRAME per given station, INCLUDING ICS# col per station
                    {
                        string theXFROM = theXFROMs[xx - 1];


                        // Reset for each frame, so bad names found in one frame never produce the
                        // quality row of another frame.
                        theBadNamesInFrame = new List<string>();

                        if (theXFROM.StartsWith("COM_"))
                        {
                            double fitQuality = 0;


                           
                            // Set while the tree is built and reset to "" after it.
                            GlobalVars.UserSelection = "Analysis.View.PointData";


                            Application.DoEvents();

                            bool haveAll;
                            // FindAllAvailPts returns the station's bundle points as comma records
                            // along with a fit quality. When haveAll is false the COM_ frame is
                            // skipped and gets no node.
                            msc.FindAllAvailPts(theSourceDBfile, staNum, out theFramePoints, out fitQuality, out haveAll);
                            if (!haveAll)
                                continue;

                            treeView1.Nodes[staNum - 1].Nodes.Add("frame: " + theXFROM);

                            // After the sort, commas become " | ". Splitting on '|' below then
                            // gives name, X, Y, Z.
                            theFramePoints = theFramePoints.OrderBy(g => g).ToList();  // sort by string
                            // For example "P1,1,2,3" becomes "P1 | 1 | 2 | 3".
                            theFramePoints = theFramePoints.ConvertAll<string>(p => p.Replace(",", " | "));

                            double originSqDistance = 0;
                            string MaxDistanceFromOriginPtName = "";

                            // Ends up holding the largest distance between two records that share
                            // a point name, measured by the loop below, and not a distance from
                            // the origin.
                            double maxPointDistanceFromOrigin = 0;


                            double iArrayX = 0;
                            double iArrayY = 0;
                            double iArrayZ = 0;
                            string iArrayName = "";

                            // Collects one record per point name, the first one met in the
                            // backward walk. It becomes the COM_ frame's point list.
                            List<string> iArrayFormat6 = new List<string>();

                            string tempstr;
    

                            // Walks the sorted list from its end, so records with the same name
                            // are met one after another. The first record of each name becomes the
                            // reference and is kept; each later record of that name is only
                            // measured against it. Example: "P1 | 1 | 2 | 3" and "P1 | 1 | 2 |
                            // 3.5" keep the 3.5 record and give a spread of 0.5 for P1.
                            for (int kk = theFramePoints.Count() - 1; kk >= 0; kk--)
                            {
                                string thePtName = theFramePoints[kk].Trim();
                                string[] recSplit = thePtName.Split('|');

                                // The name match ignores case and needs a reference name to exist,
                                // so the first record of the walk always goes to the else branch.
                                if (recSplit[0].Trim().ToUpper() == iArrayName.ToUpper() && iArrayName != "")
                                {



                                    double xz = 9191.1919;
                                    double yz = 9191.1919;
                                    double zz = 9191.1919;

                                    double iArrayDecoy = -9191.1919;
                                    // A record with fewer than four '|' fields throws on the index
                                    // access and is skipped silently by the empty catch.
                                    try
                                    {
                                        // Each coordinate replaces its starting value only when it
                                        // parses; the distance is computed only when all three
                                        // parse.
                                        bool xOK = double.TryParse(recSplit[1], out iArrayDecoy);
                                        if (xOK)
                                            xz = iArrayDecoy;

                                        bool yOK = double.TryParse(recSplit[2], out iArrayDecoy);
                                        if (yOK)
                                            yz = iArrayDecoy;

                                        bool zOK = double.TryParse(recSplit[3], out iArrayDecoy);
                                        if (zOK)
                                            zz = iArrayDecoy;


                                        if (xOK && yOK && zOK)
                                        {
                                            // Euclidean distance between this record and the kept
                                            // reference record of the same name.
                                            double theDist = Math.Sqrt(Math.Pow(xz - iArrayX, 2) + Math.Pow(yz - iArrayY, 2)
                                + Math.Pow(zz - iArrayZ, 2));

                                            if (theDist > maxPointDistanceFromOrigin)
                                            {
                                                maxPointDistanceFromOrigin = theDist;
                                                MaxDistanceFromOriginPtName = recSplit[0].Trim();
                                                double xdec = Math.Sqrt(Math.Pow(xz, 2) + Math.Pow(yz, 2)
                                                 + Math.Pow(zz, 2));
                                            }
                                        }
                                    }
                                    catch
                                    {

                                    }
                                        
                                }
                                else
                                {

                                    // should only hit once at end
                                    try
                                    {
                                        // A record becomes the new reference, and joins the kept
                                        // list, only when all three of its coordinates parse.
                                        bool xOK = double.TryParse(recSplit[1], out iArrayX);
                                        bool yOK = double.TryParse(recSplit[2], out iArrayY);
                                        bool zOK = double.TryParse(recSplit[3], out iArrayZ);

                                        if (xOK && yOK && zOK)
                                        {
                                            double sqDistNew = Math.Sqrt(Math.Pow(iArrayX, 2) + Math.Pow(iArrayY, 2)
                                 + Math.Pow(iArrayZ, 2));
                                            if (sqDistNew > originSqDistance)
                                                originSqDistance = sqDistNew;

                                            iArrayName = recSplit[0].Trim().ToUpper();
                                            iArrayFormat6.Add(thePtName);

                                        }
                                    }
                                    catch
                                    {

                                    }
                                }
                            }



                            tempstr = "";
                            // The reported quality is the larger of |fitQuality| and the largest
                            // repeat spread. The text keeps fitQuality's sign; the check below
                            // takes Abs. For example, fitQuality -0.3 with a spread of 0.1 shows
                            // "-0.3".
                            if (Math.Abs(fitQuality) > maxPointDistanceFromOrigin)
                            {
                                tempstr = fitQuality.ToString();
                            }
                            else
                            {
                                tempstr = maxPointDistanceFromOrigin.ToString();

                            }
                            // The list is rebuilt as the legend row followed by the kept records,
                            // which are in reverse sorted order. The general sort further down
                            // restores name order under the legend.
                            theFramePoints = new List<string>();

                            int numInArray = iArrayFormat6.Count;
                            for (int j = 0; j < numInArray; j++)
                            {
                                if (j == 0 && numInArray > 0)
                                {
                                    // A single legend row, "Bundle Fit Quality: <value> | <name>",
                                    // is put first, and only when there is at least one point. The
                                    // parse below splits it on ':' and then '|' to get the
                                    // value and the point name back.
                                    theFramePoints.Insert(0, "Bundle Fit Quality: " + tempstr + " | " + MaxDistanceFromOriginPtName);
                                }
                                theFramePoints.Add(iArrayFormat6[j]);
                            }


                            double qlyTest = -1;
                            // double.TryParse writes 0 into qlyTest when EDMAccuracy does not
                            // parse. The empty -1 branch is therefore taken only for text that
                            // parses to -1, and text that does not parse gives a limit of 0.
                            double.TryParse(GlobalVars.EDMAccuracy, out qlyTest);
                            if (qlyTest == -1)
                            {

                            }
                            else
                            {
                                // For example, EDMAccuracy "0.002" gives a limit of 0.004, so a
                                // legend value of 0.005 flags this COM_ frame.
                                double theLimit = Math.Abs(2 * qlyTest);
                                //
                                // Xnb Ynb Znb quality limits are dependant on EDM Standard Deviation, consider bundle association
                                //
                                if ( theFramePoints.Count > 0)
                                {
                                    if (theFramePoints[0].ToUpper().Contains("QUALITY:"))
                                    {
                                        // Worked parse: "Bundle Fit Quality: 0.005 | P7" splits on
                                        // ':' into a second part " 0.005 | P7", which splits on
                                        // '|' into the value 0.005 and the point name " P7".
                                        string[] tabSplit = theFramePoints[0].Split(':');
                                        if (tabSplit.Length >= 2)
                                        {
                                            string theFittedPoint = "";
                                            double het = 0;
                                            string[] verticalSplit = tabSplit[1].Split('|');
                                            if (verticalSplit.Length == 2)
                                            {
                                                het = Math.Abs(Convert.ToDouble(verticalSplit[0]));
                                                theFittedPoint = verticalSplit[1];
                                            }
                                            else
                                            {
                                                het = Math.Abs(Convert.ToDouble(tabSplit[1]));
                                            }
                                            if (het > theLimit)
                                            {
                                                qualityProblem = true;

                                                // One entry such as "COM_2, P7, " is added for each
                                                // flagged frame; the whole list is cut to 900
                                                // characters at the end.
                                                if (theFittedPoint.Trim() != "")
                                                    theQualityIssues += "COM_" + i.ToString().Trim() + ", " + theFittedPoint + ", ";
                                                else
                                                    theQualityIssues += "COM_" + i.ToString().Trim() + ", ";


                                            }

                                        }
                                    }
                                }
                            }

                        }

                        else

                        {
                            // A non-COM frame always gets a node, even when no points follow,
                            // which keeps node index xx-1 aligned with the frame list.
                            treeView1.Nodes[staNum - 1].Nodes.Add("frame: " + theXFROM);

                            // ICS frames take their stored points directly. Any other named frame
                            // is computed from the bundle points through Convert_ICStoFrame.
                            if (theXFROM.Trim().ToUpper().StartsWith("ICS")) // ICS or COM on the way in  (COM handled above)
                            {
                                msc.GetDBpointsMadePerStaNumFrame(theSourceDBfile, staNum, theXFROM, out theFramePoints );

                            }
                            else
                            {
                                double fitQuality = 0;
                                List<string> theFramePoints2;
                                bool haveAll;
                                msc.FindAllAvailPts(theSourceDBfile, staNum, out theFramePoints2, out fitQuality, out haveAll );
                                string bundlQuality = "";

                                if (haveAll == true)  // found all in same frame, failed does not mean done
                                {
                                    // Convert_ICStoFrame is given '|'-separated records, and its
                                    // point output is turned back into commas below.
                                    theFramePoints2 = theFramePoints2.ConvertAll<string>(p => p.Replace(",", "|")); 

                                    // now points
                                    List<string> theICS2frame;
                                    List<string> theICS2point;
                                    // Maps the station's bundle points into frame theXFROM. Only
                                    // the point output is used here, and a bundlQuality of "86"
                                    // marks a failed calculation, handled below.
                                    msc.Convert_ICStoFrame(theSourceDBfile, theXFROM, staNum.ToString(),
                                    theFramePoints2,
                                    out theICS2frame, out theICS2point, out bundlQuality);
                                    theICS2point = theICS2point.ConvertAll<string>(p => p.Replace("|", ","));


                                    theFramePoints = new List<string>();
                                    theFramePoints = theICS2point;

                                }
                                else
                                {
                                    string nServey = "ICS" + staNum.ToString().Trim();

                                    theFramePoints2 = theFramePoints2.ConvertAll<string>(p => p.Replace(",", "|")); 

                                    // now points
                                    List<string> theICS2frame;
                                    List<string> theICS2point;
                                    msc.Convert_ICStoFrame(theSourceDBfile, theXFROM, staNum.ToString(),
                                    theFramePoints2,
                                    out theICS2frame, out theICS2point, out bundlQuality);
                                    theICS2point = theICS2point.ConvertAll<string>(p => p.Replace("|", ","));


                                    theFramePoints = new List<string>();
                                    theFramePoints = theICS2point;
                                }


                                // weed out things

                                msc.RemoveDupNamesAtNameXnYnZn(theFramePoints, out theFramePoints, out theBadNamesInFrame);

                                // On a failed calculation a message is shown and the list is
                                // emptied, so the frame node stays but gets no point nodes and no
                                // bad-name quality row.
                                if (bundlQuality == "86")
                                {
                                    MessageBox.Show("problem calculating " + theXFROM + " @ " + staNum.ToString());
                                    theFramePoints = new List<string>();
                                }

                            }
                        }



                        if (theFramePoints.Count > 0)
                        {
                            // A leading row with "Fit Quality:", in any letter case, is set aside
                            // while the rest is sorted on trimmed upper-case text, then put back
                            // first. Lists without such a row keep their order.
                            if (theFramePoints[0].ToUpper().Contains("Fit Quality:".ToUpper()))
                            {
                                string legend = theFramePoints[0];
                                theFramePoints.RemoveAt(0);

                                theFramePoints = theFramePoints.OrderBy(g => g.Trim().ToUpper()).ToList();  // sort by string

                                theFramePoints.Insert(0, legend);
                            }


                        }

                        if (theFramePoints.Count > 0)
                        {

                            for (int j = 0; j < theFramePoints.Count; j++)
                            {
                                // When duplicate removal reported bad names, a quality row is
                                // added before the first point. Each entry is read as
                                // "name,value", and the largest value wins: "P3,0.2" and "P5,0.7"
                                // give "point: Fit Quality: 0.7 | P5". Entries of any other shape
                                // are skipped, and because hog starts at 0, only a positive value
                                // can set a name.
                                if (j == 0 && theBadNamesInFrame.Count > 0)
                                {
                                    double hog = 0;
                                    string theOfenderName = "";
                                    for (int bn = 0; bn < theBadNamesInFrame.Count; bn++)
                                    {
                                        string[] barSplit = theBadNamesInFrame[bn].Split(',');
                                        if (barSplit.Count() == 2)
                                        {
                                            double yy = Convert.ToDouble(barSplit[1]);
                                            if ( yy > hog)
                                            {
                                                hog = yy;
                                                theOfenderName = barSplit[0];
                                            }

                                        }
                                    }

                                    treeView1.Nodes[staNum - 1].Nodes[xx - 1].Nodes.Add("point: " + "Fit Quality: " + hog.ToString() + " | " + theOfenderName   );
                                }
                                // Every point node text gets the "point: " prefix, which
                                // SelectAFrameForExport later strips by splitting on ':'.
                                treeView1.Nodes[staNum - 1].Nodes[xx - 1].Nodes.Add("point: " + theFramePoints[j]);
                            }
                        }

                    }
                    
                }

                treeView1.EndUpdate();

                GlobalVars.UserSelection = "";

                //
                // if a subroutine filled the clipboard send it to message box
                //

                if (Clipboard.ContainsText())
                {
            
                    // The viewer's buttons are hidden so that it only shows text. It is shown only
                    // when the clipboard text is not blank; the saved clipboard is restored after
                    // the tree is built.
                    frmTextViewer frm = new frmTextViewer();
                    frm.button1.Visible = false;
                    frm.button2.Visible = false;
                    frm.button3.Visible = false;
                    frm.button4.Visible = false;
                    frm.button5.Visible = false;
                    frm.button6.Visible = false;

                    string clipContents = Clipboard.GetText();

                    DateTime dt = System.DateTime.Now;
                    frm.Text = "Fit Statistics for  View Point Data (" + dt.ToString() + "):";
                    frm.txtBox1.Text = clipContents;

                    Application.DoEvents();

                    if (String.IsNullOrEmpty(clipContents.Trim()))
                    {
                 
                    }
                    else
                    {
                        frm.Show();
                    }
                    // Cleared so that, after the restore below, the clipboard holds only the
                    // user's saved text, or nothing if there was none.
                    Clipboard.Clear();
                }
                theDB.Close();
            }
            else
            {
                // With no stations the form closes itself, but the clipboard restore and quality
                // check after this branch still run.
                theDB.Close();
                fw.Close();
                MessageBox.Show("No Data Found");
                this.Close();
            }
            // The user's clipboard text is put back only if it was not blank; otherwise the
            // clipboard is left empty.
            if (theSaveClip.Trim() != "")
                Clipboard.SetText(theSaveClip);


            fw.Close();

            if (qualityProblem)
            {
                treeView1.BackColor = Color.Orange;
                // The issue list is capped at 900 characters before the fixed advice text is
                // appended, which keeps the message to a bounded length.
                if (theQualityIssues.Length > 900)
                    theQualityIssues = theQualityIssues.Substring(0, 900);

                theQualityIssues += "\r\n";
                theQualityIssues += "This may occur if user mis-named/measured common point(s);\r\n";
                theQualityIssues += "     or  Poorly Leveraged Points;\r\n";
                theQualityIssues += "\r\n";
                theQualityIssues += "Consider manual re-calculating transform:\r\n";
                theQualityIssues += "     [Frame], [Create], [Transform]\r\n";
                theQualityIssues += "         and/or\r\n";
                theQualityIssues += "     Delete/Re-Measure problem point(s)/Measure Additional.";

                MessageBox.Show(theQualityIssues);
            }

        }

        /// <summary>
        /// Turns the tree selection into a station number and a frame node text, asks the user to
        /// confirm, and collects that frame's point node texts as comma records in theFramePoints2,
        /// while any "Fit Quality" rows go into QualityStmt. Status stays "0" on success and
        /// becomes "86" on each abort, and every abort shows its own message first.
        /// </summary>
        private void SelectAFrameForExport(out string UserSelectedStation, out string UserSelectedFrame,
            out List<string> theFramePoints2, out string QualityStmt, out string Status)
        {
            Status = "0";

            theFramePoints2 = new List<string>();
            QualityStmt = "";

            //
            // limit user selection to Frame level only; user chooses Station, Frame levels
            //
            Cursor.Current = Cursors.WaitCursor;
            // FullPath joins node texts with the tree's path separator, a backslash by default,
            // e.g. "station#: 2\frame: ICS2\point: P1 | 1 | 2 | 3". Only the first two parts are
            // used, so selecting a point node still picks its frame.
            string oldString = treeView1.SelectedNode?.FullPath ?? "";
            UserSelectedStation = "";
            UserSelectedFrame = "";
            string[] splits = oldString.Split('\\');
            if (splits.Length >= 1)
                UserSelectedStation = splits[0];
            if (splits.Length >= 2)
                UserSelectedFrame = splits[1];



            Cursor.Current = Cursors.Default;

            //
            // Only allow frame level dat
            //
            if (UserSelectedStation.Trim() == "" || UserSelectedFrame.Trim() == "")
            {
                string msg = "Selection MUST be a 'frame:' node\r\n";
                msg += "\r\n";
                msg += "      present selected:  " + treeView1.SelectedNode?.ToString().Trim() + "\r\n";
                msg += "\r\n";
                msg += "Re-Select a FRAME\r\n";
                MessageBox.Show(msg);
                // Having no selection, or having only a station node selected, ends here.
                Status = "86";
                return;
            }

            string msg2 = "";

            //
            // seek Action  Active Station#
            //
            frmTelreTro frm = (frmTelreTro)Application.OpenForms["frmTelreTro"];
            // The active station is read from the lblActiveStation label on the open frmTelreTro
            // form. A blank label skips the mismatch notice below.
            Label lb = (Label)frm.Controls["lblActiveStation"];
            string ActiveStation = lb.Text.Trim();


            //
            // maybe a Station:1 node form;  we need number
            //
            if (UserSelectedStation.Contains(":") == true)
            {
                // For "station#: 2", the text after the colon, " 2", parses to 2 because
                // int.TryParse allows surrounding spaces. Text that does not parse leaves the
                // station string as it was.
                string[] staSplits = UserSelectedStation.Split(':');
                if (staSplits.Length >= 2)
                {
                    int output;
                    bool sOK = int.TryParse(staSplits[1], out output);
                    if (sOK)
                        UserSelectedStation = output.ToString().Trim();
                }
            }

            //
            // see if required station is different than the active station
            //
            if (!String.IsNullOrEmpty(ActiveStation))
            {
                // A mismatch only adds a notice to the confirmation text; it does not stop the
                // selection.
                if (ActiveStation != UserSelectedStation.Trim())
                {
                    msg2 += "NOTICE:\r\n";
                    msg2 += "Associated Station {" + UserSelectedStation.Trim() + "} for your chosen Frame NOT SAME as current Active Station {" +
                       ActiveStation + "};\r\n";
                    msg2 += "This not necessarily error, you may continue if desired.\r\n";
                    msg2 += "\r\n";
                    msg2 += "Note that coordinates are per subject Frame,\r\n";
                    msg2 += "Differences between Station's usually negligible given accurate measurement.\r\n";
                    msg2 += "\r\n";
                    msg2 += "\r\n";
                }
            }

            msg2 += "Per Parent Station  " + UserSelectedStation + "\r\n\r\n";
            msg2 += "    Select  All   " + UserSelectedFrame + "   Points ?";



            DialogResult result1 = MessageBox.Show(
                        msg2,
                        "Select Points:",
                        MessageBoxButtons.OKCancel
                        ,MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

            // Cancel aborts with "86"; OK goes on to collect the points.
            if (result1 == DialogResult.Cancel)
            {
                MessageBox.Show("Procedure Terminated.");
                Status = "86";
                return;
            }


            Cursor.Current = Cursors.WaitCursor;
            List<string> theLines = new List<string>();



            // get all points per station , frame

            foreach (TreeNode node in treeView1.Nodes)
            {

                // Rewrites each root node's visible text from "station#: 2" to "2", a lasting
                // change to the tree. On later calls the full path then starts with the bare
                // number, and this step leaves those texts alone.
                if (node.Text.Contains(":") == true)
                {
                    string[] splits2 = node.Text.Split(':');
                    if (splits2.Length >= 2)
                    {
                        int output;
                        bool yyy = int.TryParse(splits2[1], out output);
                        if (yyy)
                            node.Text = output.ToString();
                    }
                }
                // Root nodes are matched on the bare station number, and frame nodes on their
                // exact full text, such as "frame: COM_2".
                if (node.Text.Trim() == UserSelectedStation.Trim())
                {
                    int theStaIndex = node.Index;



                    foreach (TreeNode node2 in treeView1.Nodes[theStaIndex].Nodes)
                    {
                        if (node2.Text == UserSelectedFrame)
                        {
                            int theFraIndex = node2.Index;


                            // Takes every child text of the frame, including any "point: ... Fit
                            // Quality: ..." legend row, which is separated out below.
                            foreach (TreeNode node4 in treeView1.Nodes[theStaIndex].Nodes[theFraIndex].Nodes)
                            {
                                string theDat = node4.Text;
                                theLines.Add(theDat);


                            }



                        }
                    }
                }




            }

            //
            // clear off headers, format to csv from tsp
            //
            theLines.RemoveAll(rec => rec == null);
            theLines.RemoveAll(rec => rec == "");
            // After this step, "point: P1 | 1 | 2 | 3" reads "point: P1 , 1 , 2 , 3".
            theLines = theLines.ConvertAll<string>(rec => rec.Replace('|', ',')); // tsp 2 csv


            int problemParseCount = 0;
            for (int i = 0; i < theLines.Count; i++)
            {
                string onePoint = theLines[i].Trim();

                // Quality rows are checked before the colon parse. Each is added to QualityStmt
                // behind " | " and never becomes a point record.
                if (onePoint.Contains("Fit Quality"))
                {
                    QualityStmt += " | " + onePoint;
                
                }
                else
                {
                    // With one colon the text after it is kept, so "point: P1 , 1 , 2 , 3" gives
                    // "P1 , 1 , 2 , 3". With two colons the text after the second is kept. Any
                    // other count is tallied as a format problem, and that record is skipped.
                    int colonCount = onePoint.Count(p => p == ':');
                    string[] noColon = onePoint.Split(':');
                    if (colonCount == 2)
                    {
                        if (noColon.Length >= 3)
                        {
                            string ind2 = noColon[2].Trim();
                            theFramePoints2.Add(ind2);
                        }
                        else
                        {
                           problemParseCount += 1;
                        }
                    }
                    else if (colonCount == 1)
                    {
                        if (noColon.Length >= 2)
                        {
                            string ind1 = noColon[1].Trim();
                            theFramePoints2.Add(ind1);
                        }
                        else
                        {
                            problemParseCount += 1;
                        }
                    }
                    else
                    {
                        problemParseCount += 1;
                    }
                }





            }
            Cursor.Current = Cursors.Default;

            // Having no usable points aborts with "86". Some malformed records only bring a
            // warning, and the good records are still returned.
            if (theFramePoints2.Count < 1)
            {
                string msg3 = "No Points Found; Procedure Terminated.";
                MessageBox.Show(msg3);
                Status = "86";
                return;
            }
            else if (problemParseCount > 0)
            {
                string msg3 = "Incorrect Format Found @ " + problemParseCount.ToString() + " records; Other records processed.";
                MessageBox.Show(msg3);
            }
        }

        /// <summary>
        /// Lists the selected frame's records one per line in a frmTextViewer whose six buttons are
        /// all disabled and hidden, so it serves as a plain listing window. Its caption combines
        /// the station, the frame and any quality rows.
        /// </summary>
        private void btnDisplay_Click(object sender, EventArgs e)
        {
            string UserSelectedStation;
            string UserSelectedFrame;
            List<string> theFramePoints2;
            string QualityStmt;
            string Status;

            SelectAFrameForExport(out UserSelectedStation, out UserSelectedFrame, out theFramePoints2, out QualityStmt, out Status);
            if (Status == "86")
                return;

            if (theFramePoints2.Count < 1)
            {
                string msg4 = "Nothing selected/found; Procedure Terminated.";
                MessageBox.Show(msg4);
                return;
            }

            
            
            frmTextViewer frm2 = new frmTextViewer();

            // After SelectAFrameForExport the station is usually a bare number, giving "Station=
            // 2". The frame text keeps its "frame: " prefix and so is used as it stands, e.g.
            // "frame: ICS2".
            if (UserSelectedStation.ToUpper().Contains("STATION"))
            {
                frm2.Text = UserSelectedStation + "   ";
            }
            else
            {
                frm2.Text = "Station= " + UserSelectedStation + "   ";
            }
            if (UserSelectedFrame.ToUpper().Contains("FRAME"))
            {
                frm2.Text += UserSelectedFrame;
            }
            else
            {
                frm2.Text += " Frame= " + UserSelectedFrame;
            }


            // QualityStmt carries its own leading " | ", so the caption shows a doubled separator
            // before the legend text.
            if (QualityStmt.Trim() != "")
                frm2.Text += " | " + QualityStmt;

            string theMsg2 = "";
            for (int i = 0; i < theFramePoints2.Count; i++)
            {
                theMsg2 += theFramePoints2[i] + "\r\n";
            }


            if (!String.IsNullOrEmpty(theMsg2))
            {
                frm2.txtBox1.Text = theMsg2;
            }

            frm2.checkedButton = 0;
            frm2.button1.Enabled = false;
            frm2.button1.Visible = false;
            //
            frm2.button2.Enabled = false;
            frm2.button2.Visible = false;
            //
            frm2.button3.Enabled = false;
            frm2.button3.Visible = false;
            //
            frm2.button4.Enabled = false;
            frm2.button4.Visible = false;
            //
            frm2.button5.Enabled = false;
            frm2.button5.Visible = false;
            //
            frm2.button6.Enabled = false;
            frm2.button6.Visible = false;
            frm2.Show();

        }

        /// <summary>
        /// Writes the selected frame's records to a CSV transfer file in the application's startup
        /// folder, then starts Viewer3D.exe from that same folder on it. The viewer starts only if
        /// the folder is fully accessible, the viewer is present and no Viewer3D process is already
        /// running.
        /// </summary>
        private void btn3D_Click(object sender, EventArgs e)
        {
            string UserSelectedStation;
            string UserSelectedFrame;
            List<string> theFramePoints2;
            string QualityStmt;
            string Status;

            SelectAFrameForExport(out UserSelectedStation, out UserSelectedFrame, out theFramePoints2, out QualityStmt, out Status);
            // Here an abort adds a second message after the one SelectAFrameForExport has already
            // shown.
            if (Status == "86")
            {
                MessageBox.Show("Frame Points Not Found; Procedure Terminated.");
                return;
            }

            if (theFramePoints2.Count < 1)
            {
                string msg4 = "Nothing selected/found; Procedure Terminated.";
                MessageBox.Show(msg4);
                return;
            }

            //
            // move these to local directory for display in 3D
            //
            string drive = System.Windows.Forms.Application.StartupPath;
            clsMiscFunction msc = new clsMiscFunction();
            bool isFullAccess;
            // isFullAccess reports whether the startup folder allows the transfer file to be
            // written below.
            msc.CheckDirectoryAccess(drive, out isFullAccess);
            if (!isFullAccess)
            {
                string msg2 = "Unable to provide 3D View!\r\n";
                msg2 += "\r\n";
                msg2 += "  You do not have Full Access to needed folder:\r\n";
                msg2 += "   " + drive + "\r\n";
                msg2 += "\r\n";
                msg2 += "Set Folder's Full Access to TRUE, then try again.\r\n";
                msg2 += "3D Viewer procedure Terminated.";
                MessageBox.Show(msg2);
                return;
            }



            // A fixed file in the startup folder, overwritten on each call. It is written before
            // the viewer and instance checks, so it is replaced even when the viewer is not
            // launched.
            // Path.Combine: under Mono a '\' in the arguments below is taken as an escape and dropped.
            string csvFilePath = Path.Combine(drive, "Viewer3DTransferFile.csv");

            // Every space is removed, not only trailing ones, so "P1 , 1 , 2 , 3" becomes
            // "P1,1,2,3"; a point name with inner spaces loses them as well.
            theFramePoints2 = theFramePoints2.ConvertAll<string>(d => d.Replace(" ", "")); // spaces on end of recs 

            // write output file for 3D
            StreamWriter outFPs;
            // CreateText replaces any previous transfer file with the current records.
            outFPs = File.CreateText(csvFilePath);
            for (int i = 0; i < theFramePoints2.Count; i++)
            {
                outFPs.WriteLine(theFramePoints2[i]);
            }
            outFPs.Close();

            if (!File.Exists(drive + @"\Viewer3D.exe"))  // show exe based on runtime path
            {
                string msg4 = "3D Viewer NOT found.\r\n";
                msg4 += "Contact your TelreTro supplier to obtain the Viewer.";
                MessageBox.Show(msg4);
                return;
            }

            //
            // only 1 instance allowed...thius no relation to Active Instrument
            //
            long procViewer3DRepeat = Process.GetProcessesByName("Viewer3D").Length;
            if (procViewer3DRepeat >= 1)
            {
                string stmt2 = "3D Viewer Already displaying;\r\n";
                stmt2 += "TelreTro  Allows only ONE Instance of Viewer at a time.\r\n";
                stmt2 += "\r\n";
                stmt2 += "Close the present Viewer IF you desire to view new data.";
                MessageBox.Show(stmt2);
                return;
            }

            char tab = '\u0009';
            string argu = csvFilePath + tab + "RH" + tab + "X" + tab + "Y" + tab + "Z";  // filespec, Handedness, X col, Y col, z col
            // The tab-joined string is passed as the viewer's whole argument line, and the started
            // process is not waited on.
            Process.Start(Path.Combine(drive, "Viewer3D.exe"), argu);

        }




    }
}
