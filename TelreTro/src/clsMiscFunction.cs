/*
 * Helper routines for a database of survey stations and frames kept in FileDb files. They read
 * station points, look up and chain seven-parameter frame transforms (three rotations, three
 * translations and a scale), fit new transforms, convert points between frames and create entity
 * records through small dialogs. Most database readers select records, turn each record into its
 * ToString text, strip the field labels and spaces, and split the rest on commas, so each value's
 * split position follows the field list passed in. Convert_ICStoFrame and FindAllAvailPts build on
 * the tie lookups and fall back on Combine2Transforms or a transform dialog, which fit through
 * CalcBestTransform2. Failures usually come back as the status text or number 86, and several
 * methods read or write GlobalVars.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.VisualBasic;
using FileDbNs;

namespace TelreTro
{
    /// <summary>
    /// Its methods keep no per-instance state, only the static LastEntityBaseName, so the extra
    /// instance that FindFrameTransformTieRecords creates for reversing a tie behaves like any
    /// other.
    /// </summary>
    class clsMiscFunction
    {
        /// <summary>
        /// Shared by all instances: holds the entity base name for which WriteEntityRecsToDB last
        /// showed its success message, so saves repeated under that name stay silent for the rest
        /// of the run.
        /// </summary>
        static string LastEntityBaseName;

        /// <summary>
        /// Sets success to true only when the directory exists and a one-byte probe file named
        /// tempFile.tmp can be created there and then deleted. Any exception leaves it false, and
        /// so does a directory that does not exist.
        /// </summary>
        public void CheckDirectoryAccess(string directory, out bool success)
        {   // this is used to determine if current UserID has read/write privileges in the subject directory

            string aFilename = @"\tempFile.tmp";
            success = false;

            // The file name carries its own leading backslash and the directory is joined as
            // given, so C:\data gives C:\data\tempFile.tmp.
            string tempFile = directory + aFilename;

            if (Directory.Exists(directory))
            {
                try
                {
                    // FileMode.CreateNew throws IOException if the file already exists, so a probe
                    // file left over from an earlier run makes the check report failure.
                    using (FileStream fs = new FileStream(tempFile, FileMode.CreateNew, FileAccess.Write))
                    {
                        fs.WriteByte(0xff);
                    }

                    if (File.Exists(tempFile))
                    {
                        // Success is set only after the delete returns, so a directory that allows
                        // creating files but not deleting them is also reported as failing.
                        File.Delete(tempFile);
                        success = true;
                    }
                }
                catch (Exception)
                {
                    success = false;
                }
            }
        }

        /// <summary>
        /// Reduces an angle by whole turns of 400 (GON), 360 (DEG) or 2π (RAD) until it lies in the
        /// closed range from minus one turn to plus one turn. Any other unit string sets aProblem
        /// and leaves AngValueOUT at -9191. Unit names are matched exactly, so lower-case units
        /// count as unknown. CalcBestTransform2 calls this with DEG to tidy fitted rotations.
        /// </summary>
        public void ReduceAng(string AngUnit, double AngValueIN, out double AngValueOUT, out bool aProblem)
        {  // reduce angle value to between (+) and (-) 400 or 360

            AngValueOUT = -9191;  //dummy
            aProblem = false;
            double Mult = -9191;

            switch (AngUnit)
            {
                case "GON":
                    Mult = 400;
                    break;
                case "DEG":
                    Mult = 360;
                    break;
                case "RAD":
                    Mult = (2 * Math.PI);
                    break;
                default:
                    aProblem = true;
                    Mult = -9191;
                    AngValueOUT = -9191;
                    break;
            }
            // Returning here keeps the loop below from running with the placeholder multiplier.
            if (aProblem) return;

            // Each pass removes or adds at most one turn, so the loop runs about |angle| / turn
            // times. Example in DEG: 725 becomes 365 on the first pass, which is still above 360,
            // so a second pass gives 5, which is returned. An input of 720 stops at 360 because
            // the loop only continues for values strictly beyond a turn, and -360 comes back
            // unchanged.
            do
            {
                if (AngValueIN >= Mult)
                {
                    AngValueIN = AngValueIN - Mult;
                }
                if (AngValueIN < -Mult)
                {
                    AngValueIN = AngValueIN + Mult;
                }
            } while (AngValueIN < -Mult | AngValueIN > Mult);

            AngValueOUT = AngValueIN;
        } // end ReduceAng 

        /// <summary>
        /// Returns the measured points of one station as "name, X, Y, Z" strings. Records are
        /// filtered on StationNum equal to aStaNum and on "Measured or Calculated" equal to M, then
        /// turned into text with the field labels, spaces and colons stripped. Pipes become commas,
        /// so the three values of the combined coordinate field become separate comma fields. The
        /// database at DBfilespec is opened and closed here.
        /// </summary>
        public void GetAstaMeasuredICSPts(string DBfilespec, int aStaNum, out List<string> lstPtnameXYZ)
        {
            // READ FROM the DataBase the measured points of the selected station

            lstPtnameXYZ = new List<string>();
            // List output format:  ptname, Xics, Yics, Zics

            FileDb aDB = new FileDb();
            aDB.Open(DBfilespec);
            // FIELDS list
            string[] FIELDSlistSt;
            string[] SortFIELDS;
            bool includeIndex;

            FIELDSlistSt = new string[] { "StationNum", "FrameName", "Measured or Calculated", "PointName", "Xics | Yics | Zics" };
            SortFIELDS = new string[] { "StationNum", "FrameName", "Measured or Calculated", "PointName", "Xics | Yics | Zics" };
            includeIndex = false;
            // All records are loaded with the listed fields and no index, and the filters below
            // run on this in-memory table.
            Table aTbl = aDB.SelectAllRecords(FIELDSlistSt, SortFIELDS, includeIndex);

            // The station number is compared as its trimmed text form.
            FilterExpression theFilter1st = new FilterExpression("StationNum", aStaNum.ToString().Trim(), ComparisonOperatorEnum.Equal, MatchTypeEnum.Loose);
            FilterExpression theFilter2nd = new FilterExpression("Measured or Calculated", "M", ComparisonOperatorEnum.Equal, MatchTypeEnum.Loose);

            // The two conditions are ANDed inside theFilterGroup1, which is the only member of the
            // outer group handed to SelectRecords.
            FilterExpressionGroup theFilterGroup1 = new FilterExpressionGroup();
            theFilterGroup1.Add(BoolOpEnum.And, theFilter1st);
            theFilterGroup1.Add(BoolOpEnum.And, theFilter2nd);

            FilterExpressionGroup theFilterGroup2 = new FilterExpressionGroup();
            theFilterGroup2.Add(BoolOpEnum.And, theFilterGroup1);

            // Execute Filter..  returns the measured records of the station
            string[] SelectFIELDS = new string[] { "PointName", "Xics | Yics | Zics", "StationNum", "FrameName", "Measured or Calculated" };
            // The selection order fixes the split positions used below: the name first, then the
            // coordinate field (which becomes three values), then station, frame and the M/C flag.
            Table bTbl = aTbl.SelectRecords(theFilterGroup2, SelectFIELDS, SelectFIELDS);

            List<string> aList2 = new List<string>();
            aList2 = bTbl.ConvertAll(p => p.ToString()).ToList();   // ok

            // The order of these replacements matters. Labels are matched with their spaces and
            // colons still in place, so they must go before the space and colon passes. The
            // pipe-to-comma pass comes last, so it only affects the pipes inside coordinate
            // values, once the "Xics | Yics | Zics" label is already gone.
            aList2 = aList2.ConvertAll(p => p.Replace("\r\n", ","));
            aList2 = aList2.ConvertAll(p => p.Replace("PointName", ""));
            aList2 = aList2.ConvertAll(p => p.Replace("Xics | Yics | Zics", ""));
            aList2 = aList2.ConvertAll(p => p.Replace("StationNum", ""));
            aList2 = aList2.ConvertAll(p => p.Replace("FrameName", ""));
            aList2 = aList2.ConvertAll(p => p.Replace("Measured or Calculated", ""));
            aList2 = aList2.ConvertAll(p => p.Replace(" ", ""));
            aList2 = aList2.ConvertAll(p => p.Replace(":", ""));
            aList2 = aList2.ConvertAll(p => p.Replace("|", ","));

            List<string> aList3 = new List<string>();
            for (int i = 0; i < aList2.Count; i++)
            {
                // A record needs at least four comma fields (name, X, Y, Z) to be considered;
                // shorter ones are skipped.
                string[] parts = aList2[i].Split(',');
                if (parts.Length < 4) continue;

                // The fourth field decides inclusion. In practice it passes whenever it is
                // non-empty: the COM_ and ICS prefix tests only apply to non-empty text, and
                // colons were already stripped above.
                string a = parts[3].Trim().ToUpper();

                bool IncI = true;
                if (string.IsNullOrEmpty(a)) IncI = false;
                if (a.Contains(":")) IncI = false;

                bool IncB = false;
                if (a.StartsWith("COM_")) IncB = true;
                if (a.StartsWith("ICS")) IncB = true;
                if (IncI) IncB = true;
                if (IncB)
                {
                    // All four fields must be non-empty after trimming, so a record with, say, an
                    // empty Y value is dropped rather than returned with a gap.
                    bool aBadKey = false;
                    if (string.IsNullOrEmpty(parts[0].Trim())) aBadKey = true;
                    if (string.IsNullOrEmpty(parts[1].Trim())) aBadKey = true;
                    if (string.IsNullOrEmpty(parts[2].Trim())) aBadKey = true;
                    if (string.IsNullOrEmpty(parts[3].Trim())) aBadKey = true;
                    if (!aBadKey)
                    {
                        // Fields are rejoined with ", ", the shape that FindAllAvailPts splits on
                        // commas and expects to have exactly four parts.
                        string bRec = parts[0] + ", " + parts[1] + ", " + parts[2] + ", " + parts[3];
                        aList3.Add(bRec);
                    }
                }
            }

            // The caller receives only records that passed every test, possibly none.
            lstPtnameXYZ = aList3;
            aDB.Close();


        }
        /// <summary>
        /// Collects every point available for a base station, expressed in that station's ICS
        /// frame, together with a worst-fit figure. GenAComSysBP first reports the stations that
        /// share COM data. When there are several, each station's tie to ICS&lt;base&gt; is
        /// checked, its measured points are read, and they are mapped with its stored parameters.
        /// If every station succeeds, the list is returned with theWorstfit still 0. Otherwise, or
        /// when at most one station is listed, the transform dialog's calculation is run without
        /// showing the form, and its point list and worst fit are used instead. COMexists is false
        /// exactly when the station list has at most one entry.
        /// </summary>
        public void FindAllAvailPts(string DBfilespec, int aBaseStaNum,
                out List<string> thePoints, out double theWorstfit, out bool COMexists)
        {
            thePoints = new List<string>();
            theWorstfit = 0;

            GenComSysDLL.GenComSys aGenComSys = new GenComSysDLL.GenComSys();

            // Step #1.  Allocate COM data to the "active frame"
            string aDBfilespec = DBfilespec;
            int bBaseStaNum = aBaseStaNum;
            int cMaxStaNum = GlobalVars.MaxStationsNum;
            int dStatus = 0;
            string eStationsWithCOM = "";
            List<string> fList = new List<string>(); // un-used
            bool GetCOM_FrameDataINeeded = true;

            aGenComSys.GenAComSysBP(GetCOM_FrameDataINeeded,
                aDBfilespec, bBaseStaNum, cMaxStaNum, out dStatus,
                out eStationsWithCOM, out fList);

            // eStationsWithCOM is a comma list. An empty string still splits into one element, so
            // the <= 1 test treats both an empty list and a single station as no COM group.
            string[] gStationsWithCOMArray = eStationsWithCOM.Split(',');
            COMexists = true;
            bool DoIAllStations = true;
            if (gStationsWithCOMArray.Length <= 1)
            {
                DoIAllStations = false;
                COMexists = false;
            }

            if (DoIAllStations)
            {
                // get points from each station frame

                string TheBaseSta = "ICS" + aBaseStaNum.ToString().Trim();
                bool AllTransformsExist = true;

                for (int i = 0; i < gStationsWithCOMArray.Length; i++)
                {
                    string FrameName = "";
                    int StaNum = 0;

                    // The first slot is always taken as the base station, whatever number the list
                    // holds there. Later slots are read as station numbers, so a non-numeric entry
                    // makes Convert.ToInt32 throw.
                    if (i == 0)
                    {
                        FrameName = TheBaseSta;
                        StaNum = aBaseStaNum;
                    }
                    else
                    {
                        FrameName = "ICS" + gStationsWithCOMArray[i].Trim();
                        StaNum = Convert.ToInt32(gStationsWithCOMArray[i].Trim());
                    }

                    bool boolTransAlreadyExists = false;
                    string Record1 = "";
                    string Record2 = "";
                    // For the base itself both names are equal, and DoesTransformAlreadyExist
                    // reports true without reading the database.
                    DoesTransformAlreadyExist(TheBaseSta, FrameName, out boolTransAlreadyExists, out Record1, out Record2);
                    // A missing tie, or one whose parameters cannot be read, abandons the whole
                    // loop. Any points gathered so far are discarded at the reset after the loop.
                    if (!boolTransAlreadyExists)
                    {
                        AllTransformsExist = false;
                        break;
                    }

                    // GET a main frame measured pts for a station into a list

                    List<string> ICSpts = new List<string>();
                    // Measured points come back as "name, X, Y, Z" in that station's own ICS
                    // frame.
                    GetAstaMeasuredICSPts(DBfilespec, StaNum, out ICSpts);

                    // Get the Rx|Ry|Rz|Tx|Ty|Tz|Scale frame transform for a station
                    string aRx;
                    string aRy;
                    string aRz;
                    string aTx;
                    string aTy;
                    string aTz;
                    string aScale;
                    int aStatus;
                    // For the base frame the names are equal, so GetFrameTransformParams takes its
                    // last branch. That branch looks for a record whose FrameName, Transform FROM
                    // and Transform TO are all the base. Without such a record the status is 86,
                    // and the whole pass falls back to the dialog.
                    GetFrameTransformParams(DBfilespec, FrameName, TheBaseSta, out aRx, out aRy, out aRz, out aTx, out aTy, out aTz, out aScale, out aStatus);
                    if (aStatus != 0)
                    {
                        AllTransformsExist = false;
                        break;
                    }

                    // Get ICS points from this station

                    TransformEVBERA.Class_Transform d = new TransformEVBERA.Class_Transform();
                    // Frame2Points receives the station coordinates. CalcXYZnFromXYZp fills
                    // Frame1PointsCalcd with one calculated X,Y,Z string per input slot, in the
                    // same order.
                    d.Frame2Points = new string[ICSpts.Count];

                    // Names go into a parallel list in the same order as Frame2Points, so each
                    // calculated coordinate can be labelled by position.
                    List<string> asNames1 = new List<string>(d.Frame2Points.Length);
                    for (int im = 0; im < ICSpts.Count; im++)
                    {
                        string[] BothParts = ICSpts[im].Split(',');
                        if (BothParts.Length == 4)
                        {
                            d.Frame2Points[im] = BothParts[1] + "," + BothParts[2] + "," + BothParts[3];
                            asNames1.Insert(im, BothParts[0]);
                        }
                    }

                    // Output slots are pre-filled with empty strings, one per input point.
                    d.Frame1PointsCalcd = new string[ICSpts.Count];
                    for (int j = 0; j < d.Frame2Points.Length; j++)
                    { d.Frame1PointsCalcd[j] = ""; }

                    d.strRxDeg = aRx;
                    d.strRyDeg = aRy;
                    d.strRzDeg = aRz;
                    d.strTx = aTx;
                    d.strTy = aTy;
                    d.strTz = aTz;
                    d.strScale = aScale;
                    // The calculation also runs for the base station, but the branch below uses
                    // its raw ICSpts lines instead of the calculated ones.
                    d.CalcXYZnFromXYZp();

                    // Base frame points are passed through unchanged; the others are added as
                    // "name, X,Y,Z" using their calculated base-frame coordinates.
                    if (FrameName == TheBaseSta)
                    {
                        for (int jm = 0; jm < ICSpts.Count; jm++)
                        {
                            thePoints.Add(ICSpts[jm]);
                        }
                    }
                    else
                    {
                        for (int k = 0; k < d.Frame1PointsCalcd.Length; k++)
                        {
                            thePoints.Add(asNames1[k] + ", " + d.Frame1PointsCalcd[k]);
                        }
                    }
                } // end for i
                // Only a complete pass returns here. A break on any station falls through, and the
                // partly filled list is cleared before the dialog is tried.
                if (AllTransformsExist) return;
                thePoints = new List<string>();
            }


            // do transform dialog to get bundle
            TransformDialogForm.frmTransformDialog newfrmTransformDialog = new TransformDialogForm.frmTransformDialog();
            newfrmTransformDialog.lblDataBaseFilespec.Text = DBfilespec;
            newfrmTransformDialog.txtBaseStaNum.Text = aBaseStaNum.ToString();
            if (DoIAllStations)
            {
                newfrmTransformDialog.rbBundle.Checked = true;
            }
            else
            {
                newfrmTransformDialog.rbSecondaryStation.Checked = true;
                newfrmTransformDialog.txtSecondaryStaNum.Text = aBaseStaNum.ToString();
            }

            newfrmTransformDialog.txtFixScaleValue.Text = "1";
            object sender;
            sender = new object();
            sender = this;
            EventArgs e;
            e = new System.EventArgs();
            // The calculate handler is invoked directly with this object as sender. The form is
            // never shown; its worst-fit text and point list are read afterwards.
            newfrmTransformDialog.btnCalculateTransform_Click(sender, e);
            // If GlobalVars.aTempDBFilespec1 names an existing file after the calculation, that
            // file is deleted and the path cleared.
            if (!string.IsNullOrEmpty(GlobalVars.aTempDBFilespec1))
            {
                if (File.Exists(GlobalVars.aTempDBFilespec1))
                {
                    File.Delete(GlobalVars.aTempDBFilespec1);
                    GlobalVars.aTempDBFilespec1 = "";
                }
            }

            // A worst-fit text that does not parse leaves theWorstfit at 0, because TryParse sets
            // its out value to zero on failure.
            double.TryParse(newfrmTransformDialog.txtWorstFit.Text, out theWorstfit);
            int nItems = newfrmTransformDialog.lstbxTransformPts.Items.Count;
            for (int k = 0; k < nItems; k++)
            {
                thePoints.Add(newfrmTransformDialog.lstbxTransformPts.Items[k].ToString());

            }

            // Dialog entries are stripped of colons, and any trailing commas are removed from
            // lines that end in one after trimming.
            thePoints = thePoints.ConvertAll(d => d.Replace(":", ""));
            for (int i = 0; i < thePoints.Count; i++)
            {
                if (thePoints[i].Trim().EndsWith(","))
                {
                    thePoints[i] = thePoints[i].TrimEnd(',');
                }
            }
            newfrmTransformDialog.Dispose();
            return;
        }


        /// <summary>
        /// Finds the tie records that connect BaseStationName to FrameName in the database named by
        /// GlobalVars.origDBfilespec, not one passed in. After labels, braces, colons and spaces
        /// are stripped, the first comma field of each record is read as FROM, the second as TO,
        /// and the third as seven pipe-separated parameters. Record2 is the last valid record in
        /// the sorted list whose TO is the frame, and its FROM becomes the intermediate name Esta.
        /// Record1 is the last valid record whose FROM is the base and whose TO is the frame or
        /// Esta. Failing that, a record from Esta to the base is reversed. Both outputs stay empty
        /// when nothing qualifies.
        /// </summary>
        public void FindFrameTransformTieRecords(string BaseStationName, string FrameName,
                               out string Record1, out string Record2)
        {
            Record1 = "";
            Record2 = "";

            FileDb aDB = new FileDb();
            try
            {
                // The file is always GlobalVars.origDBfilespec, so callers that pass their own
                // database path to other methods still read ties from this one.
                aDB.Open(GlobalVars.origDBfilespec);
                string[] FIELDSlistSt = new string[] { "Transform FROM", "Transform TO", "Rx|Ry|Rz|Tx|Ty|Tz|Scale" };
                string[] SortFIELDS = new string[] { "Transform FROM", "Transform TO", "Rx|Ry|Rz|Tx|Ty|Tz|Scale" };
                bool includeIndex = true;

                Table aTbl = aDB.SelectAllRecords(FIELDSlistSt, SortFIELDS, includeIndex);

                List<string> aList2 = new List<string>();
                aList2 = aTbl.ConvertAll(p => p.ToString()).ToList();   // ok

                aList2 = aList2.ConvertAll(p => p.Replace("\r\n", ","));
                // Each label is removed together with its colon, and the later plain colon pass
                // clears any colons that remain.
                aList2 = aList2.ConvertAll(p => p.Replace("index:", ""));
                aList2 = aList2.ConvertAll(p => p.Replace("Transform FROM:", ""));
                aList2 = aList2.ConvertAll(p => p.Replace("Transform TO:", ""));
                aList2 = aList2.ConvertAll(p => p.Replace("Rx|Ry|Rz|Tx|Ty|Tz|Scale:", ""));
                aList2 = aList2.ConvertAll(p => p.Replace("{", ""));
                aList2 = aList2.ConvertAll(p => p.Replace("}", ""));
                aList2 = aList2.ConvertAll(p => p.Replace(":", ""));
                aList2 = aList2.ConvertAll(p => p.Replace(" ", ""));
                // 41, ICS2, COM_3, 88.6610312835757 | -47.7963942263967 | 2.69607069563985 | -2.292 | -0.617 | -2.01 | 0.999918470732984

                string Esta = "";

                Record2 = "";


                int aListCount = aList2.Count;
                // With no records both outputs stay empty. The database is closed here because
                // this return skips the close after the catch.
                if (aListCount < 1)
                {
                    aDB.Close();
                    return;
                }

                // Get the Frame's Tie Record  (Record2, example:  ICS1,COM_2)
                for (int i = aListCount - 1; i >= 0; i--)
                {
                    string j = aList2[i];
                    string[] j_parts = j.Split(',');
                    if (j_parts.Length < 3) continue;

                    if (j_parts[1].Trim().ToUpper() == (FrameName.Trim().ToUpper()))
                    {
                        // Make sure Rx,Ry,Rz,Tx,Ty,Tz,Scale, does not contain any null values
                        //   and the Scale value is positive
                        string[] k_part = j_parts[2].Split('|');
                        if (k_part.Length == 7)
                        {
                            bool bad = false;
                            for (int l = 0; l < k_part.Length; l++)
                            {
                                string m = k_part[l]; if (string.IsNullOrEmpty(m)) { bad = true; break; }
                                double Scl = -9191;
                                double.TryParse((k_part[6]), out Scl);
                                if (Scl <= 0) { bad = true; break; };
                            }

                            if (!bad)
                            {
                                Record2 = j;
                                // Example: for frame COM_2, a record ICS1,COM_2,... gives Esta
                                // ICS1, and Record1 may then be a base record whose TO is ICS1.
                                Esta = j_parts[0].Trim().ToUpper();
                                break;
                            }
                        }
                    }
                    Record2 = "";
                }

                // Get the BaseStaName Tie Record   (Record1, example:  COM2,ICS1)
                for (int i = aListCount - 1; i >= 0; i--)
                {
                    string l = aList2[i];
                    string[] l_parts = l.Split(',');
                    if (l_parts.Length < 3) continue;

                    if (l_parts[0].Trim().ToUpper() == BaseStationName.Trim().ToUpper())
                    {
                        // Make sure Rx,Ry,Rz,Tx,Ty,Tz,Scale, does not contain any blank values
                        //   and the Scale value is positive
                        string[] n = l_parts[2].Split('|');
                        if (n.Length == 7)
                        {
                            bool bad = false;
                            for (int k = 0; k < n.Length; k++)
                            {
                                string o = n[k]; if (string.IsNullOrEmpty(o)) { bad = true; break; }
                                double Scl = -9191;
                                double.TryParse((n[6]), out Scl);
                                if (Scl <= 0) { bad = true; break; };
                            }
                            if (!bad)
                            {
                                Record1 = l;
                                var aStaName = l_parts[1].Trim().ToUpper();
                                if (aStaName == FrameName.Trim().ToUpper())
                                {
                                    break;
                                }  //got it {direct}
                                else if (aStaName == Esta)
                                {
                                    break;  //got it {ICS/COM}
                                }
                            }
                        }
                    }
                    // IN THIS CASE, Record 1 was NOT matched..
                    Record1 = "";
                }

                // NOT found !?!? 
                //   ..., get reverse Bundle Fit from Frame-Esta record
                if (Record1.Trim() == "" & Esta.Trim() != "")
                {
                    string aFitMessage = "";
                    for (int i = aListCount - 1; i >= 0; i--)
                    {
                        string jj = aList2[i];
                        string[] parts = jj.Split(',');
                        if (parts.Length < 3) continue;

                        string FROM = parts[0].Trim().ToUpper();
                        string TO = parts[1].Trim().ToUpper();

                        if (FROM == Esta & TO == BaseStationName.Trim().ToUpper())
                        {
                            Record1 = jj;
                            clsMiscFunction CLS = new TelreTro.clsMiscFunction();
                            string TransformRecToReverse = Record1;
                            string TransformReversed;
                            string aReversedFitMsg;
                            // ReverseTransformRecsParams returns an empty string when its fit
                            // status is bad or its warning is cancelled; Record1 then ends empty.
                            CLS.ReverseTransformRecsParams(TransformRecToReverse, out TransformReversed, out aReversedFitMsg);
                            Record1 = TransformReversed;

                            aFitMessage = aFitMessage + "\r\n" + aReversedFitMsg;
                            break;
                        }
                        else
                        {   // Continue
                            Record1 = "";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a failure to open the file, is shown to the user, and the
                // outputs keep the values they had reached.
                string m1 = "Problem encountered @ clsMiscFunction.FindFrameTransformTieRecords:\r\n";
                MessageBox.Show(m1 + ex.Message);
            }

            aDB.Close();
        }


        /// <summary>
        /// Chains two tie records, A→B in bRecord1 and B→C in bRecord2, into one A→C transform and
        /// saves it as a new calculated record in GlobalVars.origDBfilespec. It returns the seven
        /// parameters with aStatus 0, or aStatus 86 on failure. Eight fixed test points are carried
        /// through the first transform and then the second, and CalcBestTransform2 fits one
        /// transform from the untransformed points to the twice-transformed ones. A poor fit is
        /// retried once with the scale held at 1, after which the user is asked whether to keep it.
        /// A must have the form ICS&lt;number&gt;.
        /// </summary>
        public void Combine2Transforms(bool AlwaysShowStatMsg,
                    string bRecord1, string bRecord2,
                    out string cRx, out string cRy, out string cRz,
                    out string cTx, out string cTy, out string cTz,
                    out string cScl, out int aStatus)
        {
            aStatus = 0;
            // Given two Transform records, created from two different stations with a common name set,
            //   combine them into a single transform and save it as a TIE record.
            //   Note:  Record1.toName must = Record2.fromName for acceptable transform.

            cRx = ""; cRy = ""; cRz = ""; cTx = ""; cTy = ""; cTz = ""; cScl = "";

            string Rec1FromName = "";
            string Rec1ToName = "";
            string Rec2FromName = "";
            string Rec2ToName = "";

            // Each record is read as FROM,TO,params; an empty record leaves both of its names
            // empty.
            string[] aRec1parts = new string[0];
            string[] aRec2parts = new string[0];

            // ICS15,COM_14
            if (bRecord1.Trim() != "")
            {
                aRec1parts = bRecord1.Split(',');
                Rec1FromName = aRec1parts[0]; Rec1ToName = aRec1parts[1];
            }

            if (bRecord2.Trim() != "")
            {
                aRec2parts = bRecord2.Split(',');
                Rec2FromName = aRec2parts[0];  // COM_14
                Rec2ToName = aRec2parts[1];    // ICS15
            }

            // The station id comes from stripping ICS off the first FROM name, so ICS15 gives 15.
            // A name such as COM_14, or an empty first record, fails TryParse and returns status
            // 86 before the database is opened.
            var StaNum = Rec1FromName.Replace("ICS", "");
            int theStaID = 0;
            bool NumOK = int.TryParse(StaNum, out theStaID);

            if (!NumOK) { aStatus = 86; return; }

            // Protect against same Tie
            if (bRecord1.Trim().ToUpper() == bRecord2.Trim().ToUpper()) return;

            string aRecord1 = bRecord1;
            string aRecord2 = bRecord2;
            string aFromName = "";
            string aToName = "";
            FileDb aDB = new FileDb();

            // The database opened is always GlobalVars.origDBfilespec, where the combined tie is
            // written. Every exit below closes it.
            aDB.Open(GlobalVars.origDBfilespec);
            try
            {
                if (aRecord1.Trim() == "" | aRecord2.Trim() == "")
                {
                    if (aDB.IsOpen) aDB.Close();
                    aStatus = 86; return;
                }

                // Eight fixed test coordinates, one in each octant (sign patterns +++, ++-, +-+,
                // +--, -++, -+-, --+, ---), give a well-spread set to carry through both
                // transforms. ReverseTransformRecsParams uses the same set.
                List<string> ShortList = new List<string>();
                ShortList.Add("101,101,101");
                ShortList.Add("100,100,-100");
                ShortList.Add("100,-100,100");
                ShortList.Add("102,-102,-102");
                ShortList.Add("-90,90,90");
                ShortList.Add("-100,100,-100");
                ShortList.Add("-100,-100,100");
                ShortList.Add("-101,-101,-101");

                TransformEVBERA.Class_Transform aTransform = new TransformEVBERA.Class_Transform();

                string[] aRec1 = aRecord1.Split(',');
                string aRec1FromName = aRec1[0].Trim().ToUpper();
                aFromName = aRec1[1].Trim().ToUpper();
                string[] aRec2 = aRecord2.Split(',');
                aToName = aRec2[0].Trim().ToUpper();
                var aToName2 = aRec2[1].Trim().ToUpper();

                // Chaining needs the first record's TO to equal the second record's FROM, as in
                // A→B followed by B→C; any other pair gives status 86.
                if (aFromName == aToName)
                {
                    // Both transform records will be used
                    string[] xR;
                    // When the first record maps a frame to itself (A equals B), the test points
                    // are used as they are. Otherwise they are carried through the first record's
                    // parameters: CalcXYZnFromXYZp reads Frame2Points and fills Frame1PointsCalcd.
                    if (aRec1FromName == aFromName)
                    {
                        // Base coords are a predetermined series of coords
                        xR = new string[ShortList.Count];
                        xR = ShortList.ToArray();
                    }
                    else
                    {
                        // Base coords are calcd using the 1st record's (rx,ry,rz,tx,ty,tz,scale)

                        string[] aR1 = aRec1[2].Split('|');

                        aTransform.strRxDeg = aR1[0];
                        aTransform.strRyDeg = aR1[1];
                        aTransform.strRzDeg = aR1[2];
                        aTransform.strTx = aR1[3];
                        aTransform.strTy = aR1[4];
                        aTransform.strTz = aR1[5];
                        aTransform.strScale = aR1[6];

                        aTransform.Frame2Points = new string[ShortList.Count];
                        for (int i = 0; i < ShortList.Count; i++)
                        {
                            aTransform.Frame2Points[i] = ShortList[i];
                        }
                        aTransform.Frame1PointsCalcd = new string[ShortList.Count];
                        for (int i = 0; i < aTransform.Frame1PointsCalcd.Length; i++)
                        {
                            aTransform.Frame1PointsCalcd[i] = "";
                        }
                        aTransform.CalcXYZnFromXYZp();

                        xR = new string[aTransform.Frame1PointsCalcd.Length];
                        xR = aTransform.Frame1PointsCalcd;
                    }

                    // The same Class_Transform object is reused, now loaded with the second
                    // record's parameters. Its point arrays from the first step remain until they
                    // are overwritten below.
                    string[] aR2 = aRec2[2].Split('|');

                    aTransform.strRxDeg = aR2[0];
                    aTransform.strRyDeg = aR2[1];
                    aTransform.strRzDeg = aR2[2];
                    aTransform.strTx = aR2[3];
                    aTransform.strTy = aR2[4];
                    aTransform.strTz = aR2[5];
                    aTransform.strScale = aR2[6];


                    // When A equals B, the second record already runs from A, so its parameters
                    // are returned as they are and nothing is written to the database.
                    if (aRec1FromName == aToName)
                    {
                        cRx = aTransform.strRxDeg;
                        cRy = aTransform.strRyDeg; ;
                        cRz = aTransform.strRzDeg; ;
                        cTx = aTransform.strTx; ;
                        cTy = aTransform.strTy; ;
                        cTz = aTransform.strTz; ;
                        cScl = aTransform.strScale;
                        aStatus = 0;  // OK
                    }
                    else
                    {
                        // Second step: the points in xR, already in B, go in as Frame1Points, and
                        // CalcXYZpFromXYZn fills Frame2PointsCalcd with their C coordinates.
                        aTransform.Frame1Points = new string[xR.Length];
                        for (int i = 0; i < xR.Length; i++)
                        {
                            aTransform.Frame1Points[i] = xR[i];
                        }
                        aTransform.Frame2PointsCalcd = new string[xR.Length];
                        for (int i = 0; i < xR.Length; i++)
                        {
                            aTransform.Frame2PointsCalcd[i] = "";
                        }
                        aTransform.CalcXYZpFromXYZn();

                        //Frame1Points recalc
                        aTransform.Frame1Points = new string[ShortList.Count];
                        for (int i = 0; i < ShortList.Count; i++)
                        {
                            aTransform.Frame1Points[i] = "P" + i.ToString().Trim() + "," + ShortList[i];
                        }

                        // use: Frame2PointsCalcd as Frame2Points
                        aTransform.Frame2Points = new string[aTransform.Frame2PointsCalcd.Length];
                        for (int i = 0; i < aTransform.Frame2PointsCalcd.Length; i++)
                        {
                            aTransform.Frame2Points[i] = "P" + i.ToString().Trim() + "," + aTransform.Frame2PointsCalcd[i];
                        }
                        aTransform.StatusDLL = "";

                        // Now both sets of X,Y,Z are available for calc

                        string[] Frame1Points = new string[ShortList.Count];
                        Frame1Points = aTransform.Frame1Points;
                        string[] Frame2Points = new string[aTransform.Frame2PointsCalcd.Length];
                        Frame2Points = aTransform.Frame2Points;
                        string FixRxValue = "";
                        string FixRyValue = "";
                        string FixRzValue = "";
                        string FixTxValue = "";
                        string FixTyValue = "";
                        string FixTzValue = "";
                        string FixScaleValue = "";
                        string strScaleN = "";
                        string strTxN = "";
                        string strTyN = "";
                        string strTzN = "";
                        string strRxDegN = "";
                        string strRyDegN = "";
                        string strRzDegN = "";
                        string aStatusDLLn = "";
                        double aRMSn = -1;
                        double aWorstFitn = -9191;
                        double[] aFitsN;
                        int aWFptN = -1;
                        string UseThisTransform = "";
                        string theExportedTransLine = "";
                        string BundleFitmessage = "";
                        bool transformGood = false;

                        // At most two fits run: the first with every parameter free and, only if
                        // it is rejected, a second with the scale held at 1. CalcBestTransform2
                        // rewrites Frame1Points and Frame2Points in place to drop the P labels, so
                        // the second attempt starts from plain coordinates.
                        int itries = -1;
                        while (true)
                        {
                            itries++;

                            CalcBestTransform2(
                                                Frame1Points, Frame2Points,
                                                FixRxValue, FixRyValue, FixRzValue,
                                                FixTxValue, FixTyValue, FixTzValue,
                                                FixScaleValue,
                                                out strScaleN, out strTxN, out strTyN,
                                                out strTzN, out strRxDegN, out strRyDegN, out strRzDegN,
                                                out aStatusDLLn, out aRMSn, out aWorstFitn, out aFitsN, out aWFptN,
                                                out UseThisTransform);

                            // worstfit limit from EDM and angular accuracy

                            bool WFtooLarge = false;
                            // The acceptance limit is the larger of |EDMAccuracy| and the offset
                            // that the angular accuracy, in arc-seconds, makes over 1200 units:
                            // tan(seconds·π/648000)·1200. Example: EDMAccuracy 0.001 with
                            // angAccuracy 2 gives about 0.0116 from the angle, so a worst fit of
                            // 0.01 passes. A non-numeric setting throws, and the outer catch
                            // returns 86.
                            double EDMacc = System.Convert.ToDouble(GlobalVars.EDMAccuracy);
                            double angAccSec = System.Convert.ToDouble(GlobalVars.angAccuracy);
                            double angResRad = (angAccSec * Math.PI) / (180 * 3600);
                            double angResMet = Math.Abs(Math.Tan(angResRad) * 1200);
                            double magResMet = Math.Abs(EDMacc);
                            double WFlimit = magResMet;
                            if (angResMet > magResMet) WFlimit = angResMet;

                            if (Math.Abs(aWorstFitn) > WFlimit * 1.0) WFtooLarge = true;

                            bool bad1 = true;
                            // A status of OK or empty counts as success; any other DLL status text
                            // rejects the fit.
                            if (aStatusDLLn.Trim().ToUpper() == "OK") bad1 = false;
                            if (aStatusDLLn.Trim() == "") bad1 = false;

                            // The summary names the chosen method (UseThisTransform) and the tie
                            // as A=>C. theExportedTransLine is also stored in the last field of
                            // the new record.
                            theExportedTransLine = UseThisTransform + " Transform_TIE: " + Rec1FromName + "=>" + Rec2ToName;
                            BundleFitmessage = "Produced:" + Environment.NewLine + theExportedTransLine + Environment.NewLine;
                            BundleFitmessage = BundleFitmessage + "  Worstfit= " + aWorstFitn.ToString() + Environment.NewLine;
                            BundleFitmessage = BundleFitmessage + "  Scale=    " + strScaleN + Environment.NewLine;
                            BundleFitmessage = BundleFitmessage + "  Status=   " + aStatusDLLn;

                            double UBscale = System.Convert.ToDouble(strScaleN);
                            if (!(WFtooLarge | UBscale < 0.9 | UBscale > 1.1 | bad1))
                            {
                                transformGood = true;
                                break; // transform is good
                            }

                            // transform may not be good
                            if (itries != 0) break;

                            // try one more time with the scale fixed at 1
                            FixScaleValue = "1";
                        }  //end while

                        // An accepted fit is either shown in a message box (AlwaysShowStatMsg) or
                        // appended to the clipboard text after a blank line, keeping what was
                        // already there. A rejected fit gets a warning whose default button is
                        // Cancel: Cancel returns status 86, while OK keeps the rejected fit and
                        // goes on to save it if the DLL status allows.
                        if (transformGood)
                        {
                            if (AlwaysShowStatMsg)
                            {
                                MessageBox.Show(BundleFitmessage);
                            }
                            else
                            {
                                // return result to Clipboard
                                string aPreviousClipboardContents = Clipboard.GetText();
                                string includeOldClipBoard = aPreviousClipboardContents + "\r\n\r\n" + BundleFitmessage;
                                System.Windows.Forms.Clipboard.SetText(includeOldClipBoard, System.Windows.Forms.TextDataFormat.Text);
                            }
                        }
                        else
                        {
                            BundleFitmessage = BundleFitmessage + Environment.NewLine +
                            "   IF Manual calc desired {allowing review/reject points}:" + Environment.NewLine +
                            "   select [Cancel] below," + Environment.NewLine +
                            "          then goto  [Frame], [Create], [Transform].";
                            DialogResult xAnswer = MessageBox.Show(BundleFitmessage, "WARNING:", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                            if (xAnswer == DialogResult.Cancel)
                            {
                                if (aDB.IsOpen) aDB.Close();
                                aStatus = 86; return;
                            }
                        }

                        // Saving depends only on the DLL status. A fit the user accepted despite a
                        // large worst fit or an out-of-range scale is still stored.
                        if (aStatusDLLn.Trim() == "" | aStatusDLLn.Trim().ToUpper() == "OK")
                        {
                            // A WORKING transform was found and will be saved below

                            List<FileDbNs.Field> existingFields = aDB.Fields.ToList();
                            List<string> FieldNames = new List<string>();
                            for (int i = 0; i < existingFields.Count; i++)
                            {
                                FieldNames.Add(existingFields[i].Name);
                            }

                            string StaIDtext = theStaID.ToString().Trim();
                            FileDbNs.FieldValues theRecord = new FileDbNs.FieldValues();
                            // Fields are filled by position, so the database needs at least 19
                            // fields in this order. The index is NumRecords + 1, so 40 existing
                            // records give 41.
                            int A0 = aDB.NumRecords; A0 = A0 + 1;
                            theRecord.Add(FieldNames[0], A0.ToString());                // index
                            theRecord.Add(FieldNames[1], "C");
                            theRecord.Add(FieldNames[2], ":");
                            // Field 3 holds the station number taken from A, and field 4 is tagged
                            // TRANSFORM_CALC|.
                            theRecord.Add(FieldNames[3], StaIDtext.Trim());
                            theRecord.Add(FieldNames[4], "TRANSFORM_CALC|");
                            theRecord.Add(FieldNames[5], ":");
                            theRecord.Add(FieldNames[6], Rec2ToName);
                            theRecord.Add(FieldNames[7], ":");
                            string cStatus = aStatusDLLn.Trim(); if (cStatus == "") cStatus = "OK";
                            // The status field records worst fit and RMS to at most five decimals,
                            // e.g. WORSTFIT=0.00312 | RMSFIT=0.0021 | STATUS=OK.
                            string StatusTxt = "WORSTFIT=" + aWorstFitn.ToString("0.0####") + " | " +
                                               "RMSFIT=" + aRMSn.ToString("0.0####") + " | " +
                                               "STATUS=" + cStatus;
                            theRecord.Add(FieldNames[8], StatusTxt);
                            theRecord.Add(FieldNames[9], ":");
                            theRecord.Add(FieldNames[10], "INCH");
                            // Fields 11 and 12 hold A and C, and field 13 holds the seven fitted
                            // parameters joined with " | " in the order Rx, Ry, Rz, Tx, Ty, Tz,
                            // Scale.
                            theRecord.Add(FieldNames[11], Rec1FromName);
                            theRecord.Add(FieldNames[12], Rec2ToName);
                            string WhereTheseComeFrom = strRxDegN + " | " + strRyDegN + " | " + strRzDegN + " | " +
                                                        strTxN + " | " + strTyN + " | " + strTzN + " | " + strScaleN;
                            theRecord.Add(FieldNames[13], WhereTheseComeFrom);        // Rx|Ry|Rz|Tx|Ty|Tz|Scale
                            theRecord.Add(FieldNames[14], "DEG | INCH");
                            theRecord.Add(FieldNames[15], ":");
                            // Date and time are stored as local short strings, so their text
                            // depends on the machine's culture settings.
                            DateTime aYmdTime = DateTime.UtcNow;
                            aYmdTime = aYmdTime.ToLocalTime();
                            theRecord.Add(FieldNames[16], aYmdTime.ToShortDateString());
                            theRecord.Add(FieldNames[17], aYmdTime.ToShortTimeString());
                            theRecord.Add(FieldNames[18], theExportedTransLine);
                            aDB.AddRecord(theRecord);

                            aDB.Close();

                            // Report back as required
                            cRx = strRxDegN;
                            cRy = strRyDegN;
                            cRz = strRzDegN;
                            cTx = strTxN;
                            cTy = strTyN;
                            cTz = strTzN;
                            cScl = strScaleN;
                            aStatus = 0;  // result value is good
                        }
                        else
                        {
                            // A DLL status other than OK or empty is reported and nothing is
                            // saved.
                            if (aDB.IsOpen) aDB.Close();
                            MessageBox.Show("TIE Transform NOT Saved; " + aStatusDLLn + " DLLStatus Problem");
                            aStatus = 86; return;
                        }
                    }
                }
                else
                {
                    // Tie FROM Names for Rec1 and Rec2 do not match
                    if (aDB.IsOpen) aDB.Close();
                    aStatus = 86; return;

                }
            }
            catch
            {
                // Any exception, such as a parse failure or a field list shorter than 19, ends
                // with status 86. The close after the catch still runs.
                aStatus = 86;
            }
            if (aDB.IsOpen) aDB.Close();
        }


        /// <summary>
        /// Reads the stored seven parameters of the transform for aFrameName relative to aBaseSta.
        /// Among matching records, the one with the highest index is chosen. How records match
        /// depends on the frame name. A COM_ frame matches on FrameName and on Transform TO equal
        /// to the base. Another ICS frame matches on FROM equal to the frame and TO equal to the
        /// base. Any other name, including the base itself, must have FrameName and TO equal to the
        /// frame and FROM equal to the base. aStatus is 86 when nothing matches, leaving the
        /// outputs empty, or when an exception occurs.
        /// </summary>
        public void GetFrameTransformParams(string aDBfilespec, string aFrameName, string aBaseSta,
                                                        out string cRx,
                                                        out string cRy,
                                                        out string cRz,
                                                        out string cTx,
                                                        out string cTy,
                                                        out string cTz,
                                                        out string cScl,
                                                        out int aStatus)
        {
            // must be an already transformed frame
            aStatus = 0;

            cRx = ""; cRy = ""; cRz = ""; cTx = ""; cTy = ""; cTz = ""; cScl = "";

            FileDb aDB = new FileDb();
            try
            {
                // This reads the file named by aDBfilespec, whereas the tie lookups always use
                // GlobalVars.origDBfilespec.
                aDB.Open(aDBfilespec);

                // A COM_ frame's record keeps the frame in FrameName and the base station in
                // Transform TO.
                if (aFrameName.Trim().ToUpper().StartsWith("COM_"))
                {
                    // COM_1,Rx,Ry,Rz,Tx,Ty,Tz,Scale

                    // Build list
                    string[] FIELDSlistSt = new string[] { "FrameName", "Rx|Ry|Rz|Tx|Ty|Tz|Scale", "Transform TO" };
                    string[] SortFIELDS = new string[] { "FrameName", "Rx|Ry|Rz|Tx|Ty|Tz|Scale", "Transform TO" };
                    bool includeIndex = true;
                    Table aTbl = aDB.SelectAllRecords(FIELDSlistSt, SortFIELDS, includeIndex);
                    List<string> aList2 = new List<string>();
                    aList2 = aTbl.ConvertAll(p => p.ToString()).ToList();

                    aList2 = aList2.ConvertAll(p => p.Replace("\r\n", ","));
                    aList2 = aList2.ConvertAll(p => p.Replace("index:", ""));
                    aList2 = aList2.ConvertAll(p => p.Replace("FrameName:", ""));
                    aList2 = aList2.ConvertAll(p => p.Replace("Rx|Ry|Rz|Tx|Ty|Tz|Scale:", ""));
                    aList2 = aList2.ConvertAll(p => p.Replace("Transform TO:", ""));
                    aList2 = aList2.ConvertAll(p => p.Replace("{", ""));
                    aList2 = aList2.ConvertAll(p => p.Replace("}", ""));
                    aList2 = aList2.ConvertAll(p => p.Replace(" ", ""));

                    string Record = "";
                    int aStaNum = -1;
                    aFrameName = aFrameName.Trim().ToUpper();

                    // In this branch parts[0] is the frame, parts[1] the parameters, parts[2] the
                    // TO name and parts[3] the record index that follows them. The highest index
                    // wins, so if records 7 and 12 both match, record 12 is used.
                    for (int i = 0; i < aList2.Count; i++)
                    {
                        string[] parts = aList2[i].Split(',');
                        if (parts[0].Trim().ToUpper() == aFrameName & parts[2].Trim().ToUpper() == aBaseSta.Trim().ToUpper())
                        {
                            int aStaW = Convert.ToInt32(parts[3]);
                            if (aStaW > aStaNum)
                            {
                                aStaNum = aStaW; Record = aList2[i];
                            }
                        }
                    }
                    // aStaNum still at -1 means no record matched; despite its name it holds a
                    // record index.
                    if (aStaNum == -1)
                    {
                        aStatus = 86;
                    }
                    else
                    {
                        string[] Recparts = Record.Split(',');
                        string[] Trans = Recparts[1].Split('|');
                        cRx = Trans[0]; cRy = Trans[1]; cRz = Trans[2]; cTx = Trans[3]; cTy = Trans[4]; cTz = Trans[5]; cScl = Trans[6];
                    }
                }
                else if (aFrameName.Trim().ToUpper().StartsWith("ICS") & (aBaseSta.Trim().ToUpper() != aFrameName.Trim().ToUpper()))
                {
                    // ICS5,ICS3 ,Rx,Ry,Rz,Tx,Ty,Tz,Scale

                    // Build list
                    string[] FIELDSlistSt = new string[] { "Transform FROM", "Transform TO", "Rx|Ry|Rz|Tx|Ty|Tz|Scale" };
                    string[] SortFIELDS = new string[] { "Transform FROM", "Transform TO", "Rx|Ry|Rz|Tx|Ty|Tz|Scale" };
                    bool includeIndex = true;
                    Table aTbl = aDB.SelectAllRecords(FIELDSlistSt, SortFIELDS, includeIndex);

                    List<string> aList2 = new List<string>();
                    aList2 = aTbl.ConvertAll(p => p.ToString()).ToList();

                    aList2 = aList2.ConvertAll(p => p.Replace("\r\n", ","));
                    aList2 = aList2.ConvertAll(p => p.Replace("index:", ""));
                    aList2 = aList2.ConvertAll(p => p.Replace("Transform FROM:", ""));
                    aList2 = aList2.ConvertAll(p => p.Replace("Transform TO:", ""));
                    aList2 = aList2.ConvertAll(p => p.Replace("Rx|Ry|Rz|Tx|Ty|Tz|Scale:", ""));
                    aList2 = aList2.ConvertAll(p => p.Replace("{", ""));
                    aList2 = aList2.ConvertAll(p => p.Replace("}", ""));
                    aList2 = aList2.ConvertAll(p => p.Replace(" ", ""));

                    string Record = "";
                    int aStaNum = -1;
                    aFrameName = aFrameName.Trim().ToUpper();
                    aBaseSta = aBaseSta.Trim().ToUpper();
                    // For another ICS frame the stored direction is frame to base: parts[0] must
                    // be the frame and parts[1] the base, with the parameters third and the index
                    // fourth.
                    for (int i = 0; i < aList2.Count; i++)
                    {
                        string[] parts = aList2[i].Split(',');
                        if (parts[0].Trim().ToUpper() == aFrameName & parts[1].Trim().ToUpper() == aBaseSta)
                        {
                            int aStaW = Convert.ToInt32(parts[3]);
                            if (aStaW > aStaNum)
                            {
                                aStaNum = aStaW; Record = aList2[i];
                            }
                        }
                    }
                    if (aStaNum == -1)
                    {
                        aStatus = 86;
                    }
                    else
                    {
                        string[] Recparts = Record.Split(',');
                        string[] Trans = Recparts[2].Split('|');
                        cRx = Trans[0]; cRy = Trans[1]; cRz = Trans[2]; cTx = Trans[3]; cTy = Trans[4]; cTz = Trans[5]; cScl = Trans[6];
                    }
                }
                else
                {
                    // ++++++++++
                    // Build list
                    string[] FIELDSlistSt = new string[] { "FrameName", "Transform FROM", "Transform TO", "Rx|Ry|Rz|Tx|Ty|Tz|Scale" };
                    string[] SortFIELDS = new string[] { "FrameName", "Transform FROM", "Transform TO", "Rx|Ry|Rz|Tx|Ty|Tz|Scale" };
                    bool includeIndex = true;
                    Table aTbl = aDB.SelectAllRecords(FIELDSlistSt, SortFIELDS, includeIndex);

                    // FrameName and Transform TO must both equal the frame and Transform FROM the
                    // base; for the base frame itself this means a record running from the base to
                    // the base.
                    FilterExpression aFilter1 = new FilterExpression("FrameName", aFrameName.Trim(), ComparisonOperatorEnum.Equal, MatchTypeEnum.Loose);
                    FilterExpression aFilter2 = new FilterExpression("Transform FROM", aBaseSta.Trim().ToUpper(), ComparisonOperatorEnum.Equal, MatchTypeEnum.Loose);
                    FilterExpression aFilter3 = new FilterExpression("Transform TO", aFrameName.Trim(), ComparisonOperatorEnum.Equal, MatchTypeEnum.Loose);

                    FilterExpressionGroup theFilterGroup1 = new FilterExpressionGroup();
                    theFilterGroup1.Add(BoolOpEnum.And, aFilter1);
                    theFilterGroup1.Add(BoolOpEnum.And, aFilter2);
                    theFilterGroup1.Add(BoolOpEnum.And, aFilter3);

                    FilterExpressionGroup theFilterGroup2 = new FilterExpressionGroup();
                    theFilterGroup2.Add(BoolOpEnum.And, theFilterGroup1);

                    // The index is selected explicitly, so it arrives as the fifth field where the
                    // loop below reads it; the parameters are the fourth.
                    string[] x3 = new string[] { "FrameName", "Transform FROM", "Transform TO", "Rx|Ry|Rz|Tx|Ty|Tz|Scale", "index" };
                    Table bTbl = aTbl.SelectRecords(theFilterGroup2, x3, x3);

                    List<string> FilteredTransRecords = new List<string>();
                    //'16,GEN,ICS16,COM_6,91.163 | 41.92 | 33.963 | -4.501 | -6.473 | -3.219 | 0.99998
                    FilteredTransRecords = bTbl.ConvertAll(p => p.ToString()).ToList();

                    FilteredTransRecords = FilteredTransRecords.ConvertAll(p => p.Replace("\r\n", ","));
                    FilteredTransRecords = FilteredTransRecords.ConvertAll(p => p.Replace("index:", ""));
                    FilteredTransRecords = FilteredTransRecords.ConvertAll(p => p.Replace("FrameName:", ""));
                    FilteredTransRecords = FilteredTransRecords.ConvertAll(p => p.Replace("Transform FROM:", ""));
                    FilteredTransRecords = FilteredTransRecords.ConvertAll(p => p.Replace("Transform TO:", ""));
                    FilteredTransRecords = FilteredTransRecords.ConvertAll(p => p.Replace("Rx|Ry|Rz|Tx|Ty|Tz|Scale:", ""));
                    FilteredTransRecords = FilteredTransRecords.ConvertAll(p => p.Replace("{", ""));
                    FilteredTransRecords = FilteredTransRecords.ConvertAll(p => p.Replace("}", ""));
                    FilteredTransRecords = FilteredTransRecords.ConvertAll(p => p.Replace(" ", ""));

                    // Find HIGHEST "index"
                    string Record = "";
                    int aStaNum = -1;
                    aFrameName = aFrameName.Trim().ToUpper();
                    for (int i = 0; i < FilteredTransRecords.Count; i++)
                    {
                        string[] parts = FilteredTransRecords[i].Split(',');
                        // The filter already matched FrameName, so this test only repeats it after
                        // case folding.
                        if (parts[0].Trim().ToUpper() == aFrameName)
                        {
                            int aStaW = Convert.ToInt32(parts[4]);
                            if (aStaW > aStaNum)
                            {
                                aStaNum = aStaW; Record = FilteredTransRecords[i];
                            }
                        }
                    }

                    if (aStaNum == -1)
                    {
                        aStatus = 86;
                    }
                    else
                    {
                        string[] Recparts = Record.Split(',');
                        string[] Trans = Recparts[3].Split('|');
                        cRx = Trans[0]; cRy = Trans[1]; cRz = Trans[2]; cTx = Trans[3]; cTy = Trans[4]; cTz = Trans[5]; cScl = Trans[6];
                    }
                }
            }
            catch
            {
                aStatus = 86;
            }
            aDB.Close();
        }


        /// <summary>
        /// Validates a proposed name and reports the first rule it breaks in theBadChar, with
        /// boolOK set to false. AllBadCharsDefined always returns the full rule text for display.
        /// The name is trimmed and upper-cased first, so "ics4" fails on the ICS prefix just like
        /// "ICS4". Tests run in a fixed order: reserved prefixes, forbidden characters, reserved
        /// words, control characters, then length. Testing stops at the first failure.
        /// </summary>
        public void NameCharacterCheck(string aName, int MaxAllowedChars, out string AllBadCharsDefined, out string theBadChar, out bool boolOK)
        {
            // A limit below 1 means the default of 50 characters, and the rule text reports the
            // limit actually applied.
            if (MaxAllowedChars < 1) MaxAllowedChars = 50;
            AllBadCharsDefined = "contains:  commas, colons, spaces, pipes, hyphens, quotes, periods" + Environment.NewLine;
            AllBadCharsDefined = AllBadCharsDefined + "contains:  ORIGIN_ICS, POINTNAME:, :WORSTFIT:, :RMS:" + Environment.NewLine;
            AllBadCharsDefined = AllBadCharsDefined + "starts with:  ICS, COM_, XTRA, ENTITY, or" + Environment.NewLine;
            AllBadCharsDefined = AllBadCharsDefined + "starts with:  ANAME, QUERY, CHKPT" + Environment.NewLine;
            AllBadCharsDefined = AllBadCharsDefined + "No Control Characters," + Environment.NewLine;
            AllBadCharsDefined = AllBadCharsDefined + MaxAllowedChars.ToString() + " Characters Max.";

            theBadChar = "";
            boolOK = true;
            // Because of the trim, leading and trailing spaces are never reported; only inner
            // spaces fail.
            aName = aName.Trim().ToUpper();

            if (aName.StartsWith("ICS"))
            {
                boolOK = false; theBadChar = "ICS";
            }
            else if (aName.StartsWith("COM_"))
            {
                boolOK = false; theBadChar = "COM_";
            }
            else if (aName.StartsWith("XTRA"))
            {
                boolOK = false; theBadChar = "XTRA";
            }
            else if (aName.StartsWith("ENTITY"))
            {
                boolOK = false; theBadChar = "ENTITY";
            }
            else if (aName.StartsWith("QUERY"))
            {
                boolOK = false; theBadChar = "QUERY";
            }
            else if (aName.StartsWith("CHKPT"))
            {
                boolOK = false; theBadChar = "CHKPT";
            }
            else if (aName.StartsWith("ANAME"))
            {
                boolOK = false; theBadChar = "ANAME";
            }
            else if (aName.Contains("<"))
            {
                boolOK = false; theBadChar = "LessThan (<)";
            }
            else if (aName.Contains(">"))
            {
                boolOK = false; theBadChar = "GreaterThan (>)";
            }
            else if (aName.Contains(","))
            {
                boolOK = false; theBadChar = "commas (,)";
            }
            else if (aName.Contains(":"))
            {
                boolOK = false; theBadChar = "colons (:)";
            }
            else if (aName.Contains(" "))
            {
                boolOK = false; theBadChar = "spaces";
            }
            else if (aName.Contains("|"))
            {
                boolOK = false; theBadChar = "pipes (|)";
            }
            else if (aName.Contains("'"))
            {
                boolOK = false; theBadChar = "hyphen (')";
            }
            else if (aName.Contains("" + char.Parse("\"")))
            {
                boolOK = false; theBadChar = "quotes (" + char.Parse("\"") + ")";
            }
            else if (aName.Contains("."))
            {
                boolOK = false; theBadChar = "periods (.)";
            }
            else if (aName.Contains("ORIGIN_ICS"))
            {
                boolOK = false;
                theBadChar = "ORIGIN_ICS";
            }
            else if (aName.Contains("POINTNAME:"))
            {
                boolOK = false;
                theBadChar = "POINTNAME:";
            }
            else if (aName.Contains(":WORSTFIT:"))
            {
                boolOK = false;
                theBadChar = ":WORSTFIT:";
            }
            else if (aName.Contains(":RMS:"))
            {
                boolOK = false;
                theBadChar = ":RMS:";
            }
            else
            {
                // Codes below 33 are the control characters plus the space. Spaces were already
                // caught above, so this reports the first control character, e.g. a tab as
                // "Control Character (9)", and returns before the length test.
                for (int i = 0; i < aName.Length; i++)
                {
                    // look for control chars
                    char c = aName.ElementAt(i);
                    if (c < 33)
                    {
                        boolOK = false;
                        theBadChar = "Control Character (" + (int)c + ")";
                        return;
                    }
                }

                // Length is measured after trimming, so with MaxAllowedChars 45 a 46-character
                // name fails.
                if (aName.Length > MaxAllowedChars)
                {
                    boolOK = false;
                    theBadChar = "Max Characters = " + MaxAllowedChars.ToString();
                }
            }
        }


        /// <summary>
        /// Fits a seven-parameter transform that takes aCoordinate1 (Frame1Points) onto
        /// aCoordinate2 (Frame2Points) in two ways: HornTransform, then NLREG_Transform seeded from
        /// the Horn result. It returns whichever gives the lower RMS of per-point distances, and
        /// NLREG wins ties. Quality is measured by transforming Frame1Points with CalcXYZpFromXYZn
        /// and taking the 3D distance from each result to the matching aCoordinate2 point. Both
        /// arrays must have the same length and hold "X,Y,Z" or "name,X,Y,Z" strings. Named entries
        /// are rewritten in place, so the caller's arrays change.
        /// </summary>
        public void CalcBestTransform2(string[] aCoordinate1, string[] aCoordinate2,
                                                string FixRxValue, string FixRyValue, string FixRzValue,
                                                string FixTxValue, string FixTyValue, string FixTzValue,
                                                string FixScaleValue,
                                                out string strScaleN, out string strTxN, out string strTyN,
                                                out string strTzN, out string strRxDegN, out string strRyDegN, out string strRzDegN,
                                                out string aStatusDLLn, out double aRMSn,
                                                out double aWorstFitn, out double[] aFitsN, out int aWFptN,
                                                out string UseThisTransform)
        {
            // PARAMETERS have already been checked for valid {x,y,z] sets
            // Both a Horn and an NLREG transform are calculated; the one with the
            //   smaller RMS is returned.

            strScaleN = ""; strTxN = ""; strTyN = ""; strTzN = ""; strRxDegN = ""; strRyDegN = ""; strRzDegN = ""; aStatusDLLn = "";
            // Outputs start at the placeholder -8686; the measuring loops reset them to -1 before
            // filling them.
            aRMSn = -8686; aWorstFitn = -8686; aFitsN = new double[0];
            aWFptN = -1;
            UseThisTransform = "";

            TransformEVBERA.Class_Transform aTransform = new TransformEVBERA.Class_Transform();

            //Accommodate PartNumber pre-pended "P3,7.002,19.932,31.098" -> "7.002,19.932,31.098" 
            //  for part# IF required..., but does not require an active Part#
            for (int i = 0; i < aCoordinate1.Length; i++)
            {
                // A four-part entry is taken as name,X,Y,Z, and the name is dropped by overwriting
                // the array element, so "P0,101,101,101" becomes "101,101,101".
                string[] theParts = aCoordinate1[i].Split(',');
                if (theParts.Length == 4)
                {
                    aCoordinate1[i] = theParts[1] + "," + theParts[2] + "," + theParts[3];
                }
            }
            for (int i = 0; i < aCoordinate2.Length; i++)
            {
                string[] theParts = aCoordinate2[i].Split(',');
                if (theParts.Length == 4)
                {
                    aCoordinate2[i] = theParts[1] + "," + theParts[2] + "," + theParts[3];
                }
            }

            aTransform.Frame1Points = aCoordinate1; // xyzP
            aTransform.Frame2Points = aCoordinate2; // xyzN

            // AZ, the count of Frame1 points, drives every loop below and also indexes
            // aCoordinate2, which is why the two arrays must have equal length.
            int AZ = aCoordinate1.Length;
            List<string> aWFpts = new List<string>(AZ);
            List<string> aRMSpts = new List<string>(AZ);
            for (int i = 0; i <= AZ - 1; i++) { aWFpts.Insert(i, ""); aRMSpts.Insert(i, ""); }

            // optional FIX values,  -8686 = FREE
            double fixScale = -8686;
            double fixRxDeg = -8686;
            double fixRyDeg = -8686;
            double fixRzDeg = -8686;
            double fixTx = -8686;
            double fixTy = -8686;
            double fixTz = -8686;

            // few points: fix scale and rotations
            switch (AZ)
            {
                // One point leaves only a translation to determine, so scale is held at 1 and all
                // three rotations at 0. With two points Rz stays free while scale, Rx and Ry are
                // held. From three points on nothing is held automatically. These settings apply
                // only to the NLREG run; HornTransform runs without them.
                case 1:
                    fixScale = 1;
                    fixRxDeg = 0;
                    fixRyDeg = 0;
                    fixRzDeg = 0;
                    break;
                case 2:
                    fixScale = 1;
                    fixRxDeg = 0;
                    fixRyDeg = 0;
                    break;
                default:
                    break;
            }

            // HornTransform works from Frame1Points and Frame2Points and fills the parameter
            // strings and the strQ* and strMatrix fields read below.
            aTransform.HornTransform();

            aStatusDLLn = aTransform.StatusDLL;
            if (string.IsNullOrEmpty(aStatusDLLn)) aStatusDLLn = "";

            string strQw = aTransform.strQw;
            string strQx = aTransform.strQx;
            string strQy = aTransform.strQy;
            string strQz = aTransform.strQz;
            string strQw_Deg = aTransform.strQw_Deg;
            string[] strMatrix = new string[4];
            // If the matrix array is missing or shorter than four rows, the exception is caught,
            // the rows become blanks, and the status becomes "DLL problem" unless the DLL already
            // set one.
            try
            {
                strMatrix[0] = aTransform.strMatrix[0]; strMatrix[1] = aTransform.strMatrix[1];
                strMatrix[2] = aTransform.strMatrix[2]; strMatrix[3] = aTransform.strMatrix[3];
            }
            catch
            {
                if (aStatusDLLn == "") aStatusDLLn = "DLL problem";
                strMatrix[0] = " "; strMatrix[1] = " "; strMatrix[2] = " "; strMatrix[3] = " ";
            }

            // Empty Horn outputs default to scale 1 and zero translations and rotations. SF0 to
            // Rz0 keep the Horn values for the final choice, and the str*String copies become the
            // NLREG starting values.
            if (string.IsNullOrEmpty(aTransform.strScale)) aTransform.strScale = "1";
            var SF0 = aTransform.strScale; var strScaleString = SF0;
            if (string.IsNullOrEmpty(aTransform.strTx)) aTransform.strTx = "0";
            var Tx0 = aTransform.strTx; var strTxString = Tx0;
            if (string.IsNullOrEmpty(aTransform.strTy)) aTransform.strTy = "0";
            var Ty0 = aTransform.strTy; var strTyString = Ty0;
            if (string.IsNullOrEmpty(aTransform.strTz)) aTransform.strTz = "0";
            var Tz0 = aTransform.strTz; var strTzString = Tz0;
            if (string.IsNullOrEmpty(aTransform.strRxDeg)) aTransform.strRxDeg = "0";
            var Rx0 = aTransform.strRxDeg; var strRxString = Rx0;
            if (string.IsNullOrEmpty(aTransform.strRyDeg)) aTransform.strRyDeg = "0";
            var Ry0 = aTransform.strRyDeg; var strRyString = Ry0;
            if (string.IsNullOrEmpty(aTransform.strRzDeg)) aTransform.strRzDeg = "0";
            var Rz0 = aTransform.strRzDeg; var strRzString = Rz0;

            double aWorstFit = 0;
            int aWFpt = 0;

            // Frame2PointsCalcd is replaced by an array of AZ empty strings before the calculation
            // writes the transformed Frame1 points into it.
            string[] aFrame2PtsCalcd = new string[AZ]; //re-dim Frame2Pts with no data
            for (int i = 0; i <= AZ - 1; i++) { aFrame2PtsCalcd[i] = ""; }
            aTransform.Frame2PointsCalcd = aFrame2PtsCalcd;
            aTransform.CalcXYZpFromXYZn();
            string[] aCalcdXYZ = new string[AZ];
            aCalcdXYZ = aTransform.Frame2PointsCalcd;

            double[] aFitsArray = new double[AZ];

            aRMSn = 0; aWorstFitn = -1; aWFptN = -1;
            aWorstFit = -1; aWFpt = -1;

            // iFits is the same array as aFitsArray and also serves as the TryParse target while
            // coordinates are read. Only after a point's six parses is its slot overwritten with
            // that point's fit distance.
            double[] iFits = aFitsArray;
            for (int i = 0; i <= AZ - 1; i++)
            {
                //first get the source coordinates
                string[] sourceXYZparts = aCoordinate2[i].Split(',');  //{"x,y,z"}
                double sourceX;
                double sourceY;
                double sourceZ;
                // GetUpperBound(0) == 2 means exactly three comma parts. Any other shape counts as
                // 0,0,0 and sets a problem status, while a number that does not parse silently
                // counts as 0.
                if (sourceXYZparts.GetUpperBound(0) == 2)
                {
                    sourceX = 0;
                    if (double.TryParse(sourceXYZparts[0], out iFits[i])) { sourceX = iFits[i]; }
                    sourceY = 0; if (double.TryParse(sourceXYZparts[1], out iFits[i])) { sourceY = iFits[i]; };
                    sourceZ = 0; if (double.TryParse(sourceXYZparts[2], out iFits[i])) { sourceZ = iFits[i]; };
                }
                else
                {
                    sourceX = 0;
                    sourceY = 0;
                    sourceZ = 0;
                    aStatusDLLn = "Problem: Transform Not Properly Calculated";
                }

                //get the corresponding calcd coordinates
                string[] calcdXYZparts = aCalcdXYZ[i].Split(',');
                double calcdX;
                double calcdY;
                double calcdZ;
                if (calcdXYZparts.GetUpperBound(0) == 2)
                {
                    calcdX = 0;
                    if (double.TryParse(calcdXYZparts[0], out iFits[i])) { calcdX = iFits[i]; };
                    calcdY = 0;
                    if (double.TryParse(calcdXYZparts[1], out iFits[i])) { calcdY = iFits[i]; };
                    calcdZ = 0;
                    if (double.TryParse(calcdXYZparts[2], out iFits[i])) { calcdZ = iFits[i]; };
                }
                else
                {
                    calcdX = 0;
                    calcdY = 0;
                    calcdZ = 0;
                    aStatusDLLn = "Problem: Transform Not Properly Calcd";
                }

                //add the source coordinates & calcd coordinates to determine w/f
                double wfs_Xdiff = sourceX - calcdX;
                double wfs_Ydiff = sourceY - calcdY;
                double wfs_Zdiff = sourceZ - calcdZ;
                // Each fit is the straight-line distance, e.g. source (1,2,3) against calculated
                // (1,2,3.004) gives 0.004.
                iFits[i] = Math.Sqrt(wfs_Xdiff * wfs_Xdiff + wfs_Ydiff * wfs_Ydiff + wfs_Zdiff * wfs_Zdiff);

                // The running sum of squares becomes the RMS: fits 0.003 and 0.004 give
                // sqrt((0.000009 + 0.000016) / 2) ≈ 0.00354. The worst fit and its point start
                // from the first point and move only on a strictly larger fit, so ties keep the
                // earlier point.
                aRMSn = aRMSn + (iFits[i] * iFits[i]);
                if (i == 0)
                {
                    aWorstFitn = iFits[0]; aWFptN = 0;
                }
                else
                {
                    if (iFits[i] > aWorstFitn) { aWorstFitn = iFits[i]; aWFptN = i; }
                }
            }

            aRMSn = Math.Sqrt(aRMSn / iFits.Length);
            double theWorstFit = aWorstFitn; int theAWFpt = aWFptN; // horn worstfit
            double[] theAFitsN = iFits; // horn fits

            // This Horn status is overwritten once NLREG_Transform runs, so the status returned
            // describes the NLREG run and the checks after it.
            if (string.IsNullOrEmpty(aStatusDLLn)) aStatusDLLn = "OK";

            // theRMSn recomputes the same Horn RMS from iFits and is kept for the comparison,
            // while aRMSn is reused below.
            int Zn = iFits.Length;
            double theRMSn = 0;
            for (int i = 0; i <= Zn - 1; i++)
            {
                theRMSn = theRMSn + (iFits[i] * iFits[i]);
            }

            theRMSn = Math.Sqrt(theRMSn / iFits.Length);


            // NLREG Transform
            aTransform.strRxIn = ""; if (fixRxDeg != -8686) { aTransform.strRxIn = "FIX"; strRxString = fixRxDeg.ToString(); };
            aTransform.strRyIn = ""; if (fixRyDeg != -8686) { aTransform.strRyIn = "FIX"; strRyString = fixRyDeg.ToString(); };
            aTransform.strRzIn = ""; if (fixRzDeg != -8686) { aTransform.strRzIn = "FIX"; strRzString = fixRzDeg.ToString(); };
            aTransform.strTxIn = ""; if (fixTx != -8686) { aTransform.strTxIn = "FIX"; strTxString = fixTx.ToString(); };
            aTransform.strTyIn = ""; if (fixTy != -8686) { aTransform.strTyIn = "FIX"; strTyString = fixTy.ToString(); };
            aTransform.strTzIn = ""; if (fixTz != -8686) { aTransform.strTzIn = "FIX"; strTzString = fixTz.ToString(); };
            aTransform.strSFIn = ""; if (fixScale != -8686) { aTransform.strSFIn = "FIX"; strScaleString = fixScale.ToString(); };
            if (FixRxValue.Trim() != "") { aTransform.strRxIn = "FIX"; strRxString = FixRxValue; };
            if (FixRyValue.Trim() != "") { aTransform.strRyIn = "FIX"; strRyString = FixRyValue; };
            if (FixRzValue.Trim() != "") { aTransform.strRzIn = "FIX"; strRzString = FixRzValue; };
            if (FixTxValue.Trim() != "") { aTransform.strTxIn = "FIX"; strTxString = FixTxValue; };
            if (FixTyValue.Trim() != "") { aTransform.strTyIn = "FIX"; strTyString = FixTyValue; };
            if (FixTzValue.Trim() != "") { aTransform.strTzIn = "FIX"; strTzString = FixTzValue; };
            if (FixScaleValue.Trim() != "") { aTransform.strSFIn = "FIX"; strScaleString = FixScaleValue.Trim(); };

            // Rotation starting values are converted from degrees to radians, so 90 becomes about
            // 1.5708; a value that does not parse starts at 0.
            double TRxValue = 0.0;
            if (double.TryParse(strRxString, out TRxValue))
            {
                aTransform.strRxInValue = ((TRxValue) * (Math.PI) / 180).ToString();
            }
            else
            {
                aTransform.strRxInValue = "0";
            }

            double TRyValue = 0.0;
            if (double.TryParse(strRyString, out TRyValue))
            {
                aTransform.strRyInValue = ((TRyValue) * (Math.PI) / 180).ToString();
            }
            else
            {
                aTransform.strRyInValue = "0";
            }

            double TRzValue = 0.0;
            if (double.TryParse(strRzString, out TRzValue))
            {
                aTransform.strRzInValue = ((TRzValue) * (Math.PI) / 180).ToString();
            }
            else
            {
                aTransform.strRzInValue = "0";
            }

            // empty values would crash the DLL
            if (strTxString.Trim() == "") strTxString = "0";
            if (strTyString.Trim() == "") strTyString = "0";
            if (strTzString.Trim() == "") strTzString = "0";
            aTransform.strTxInValue = strTxString;
            aTransform.strTyInValue = strTyString;
            aTransform.strTzInValue = strTzString;
            if (strScaleString.Trim() == "") strScaleString = "1";
            aTransform.strSFInValue = strScaleString;

            // StatusDLL is cleared so that the status read after NLREG_Transform comes from this
            // run.
            aTransform.StatusDLL = "";
            aTransform.NLREG_Transform();

            aStatusDLLn = aTransform.StatusDLL;
            if (string.IsNullOrEmpty(aStatusDLLn)) aStatusDLLn = "";

            // The NLREG results are read back from the same *InValue fields that carried the
            // starting values. Any that come back empty are defaulted, and the status is set to a
            // problem message.
            var cstrScale = aTransform.strSFInValue;
            var cstrTx = aTransform.strTxInValue;
            var cstrTy = aTransform.strTyInValue;
            var cstrTz = aTransform.strTzInValue;
            var cstrRx = aTransform.strRxInValue;
            var cstrRy = aTransform.strRyInValue;
            var cstrRz = aTransform.strRzInValue;
            if (cstrScale.Trim() == "") { cstrScale = "1"; aStatusDLLn = "Problem: Transform Not Properly Calcd"; }
            if (cstrTx.Trim() == "") { cstrTx = "0"; aStatusDLLn = "Problem: Transform Not Properly Calcd"; }
            if (cstrTy.Trim() == "") { cstrTy = "0"; aStatusDLLn = "Problem: Transform Not Properly Calcd"; }
            if (cstrTz.Trim() == "") { cstrTz = "0"; aStatusDLLn = "Problem: Transform Not Properly Calcd"; }
            if (cstrRx.Trim() == "") { cstrRx = "0"; aStatusDLLn = "Problem: Transform Not Properly Calcd"; }
            if (cstrRy.Trim() == "") { cstrRy = "0"; aStatusDLLn = "Problem: Transform Not Properly Calcd"; }
            if (cstrRz.Trim() == "") { cstrRz = "0"; aStatusDLLn = "Problem: Transform Not Properly Calcd"; }

            AZ = aCoordinate2.Length;
            aFrame2PtsCalcd = new string[AZ]; //resize aFrame2PtsCalcd for tranformed {x,y,z}
            for (int i = 0; i <= AZ - 1; i++)
            {
                aFrame2PtsCalcd[i] = "";
            }

            // The NLREG results are loaded into the fields that CalcXYZpFromXYZn uses, so the fits
            // below measure the NLREG transform the same way as for Horn.
            aTransform.strScale = aTransform.strSFInValue;
            aTransform.strTx = aTransform.strTxInValue;
            aTransform.strTy = aTransform.strTyInValue;
            aTransform.strTz = aTransform.strTzInValue;
            aTransform.strRxDeg = aTransform.strRxInValue;
            aTransform.strRyDeg = aTransform.strRyInValue;
            aTransform.strRzDeg = aTransform.strRzInValue;

            // If the calculation throws, every calculated point becomes 0,0,0, so each fit becomes
            // that source point's distance from the origin.
            try
            {
                aTransform.CalcXYZpFromXYZn();
            }
            catch
            {
                aTransform.Frame2PointsCalcd = new string[AZ];
                for (int i = 0; i <= AZ - 1; i++) { aTransform.Frame2PointsCalcd.SetValue("0,0,0", i); }
            }

            aCalcdXYZ = new string[AZ];
            aCalcdXYZ = aTransform.Frame2PointsCalcd;

            iFits = new double[AZ];  //redim iFits for new Fits

            aRMSn = -1;
            aWorstFitn = -1;
            aWFptN = -1;

            aWorstFit = -1;
            aWFpt = -1;

            for (int i = 0; i <= AZ - 1; i++)
            {
                //first get the source coordinates
                string[] sourceXYZparts = aCoordinate2[i].Split(',');  //{"x,y,z"}
                double sourceX;
                double sourceY;
                double sourceZ;
                if (sourceXYZparts.GetUpperBound(0) == 2)
                {
                    sourceX = 0; if (double.TryParse(sourceXYZparts[0], out iFits[i])) sourceX = iFits[i];
                    sourceY = 0; if (double.TryParse(sourceXYZparts[1], out iFits[i])) sourceY = iFits[i];
                    sourceZ = 0; if (double.TryParse(sourceXYZparts[2], out iFits[i])) sourceZ = iFits[i];
                }
                else
                {
                    sourceX = 0;
                    sourceY = 0;
                    sourceZ = 0;
                    aStatusDLLn = "Problem: Transform Not Properly Calcd";
                }

                //get the corresponding calcd coordinates
                string[] calcdXYZparts = aCalcdXYZ[i].Split(','); //{"x,y,z"}
                double calcdX;
                double calcdY;
                double calcdZ;
                if (calcdXYZparts.GetUpperBound(0) == 2)
                {
                    calcdX = 0; if (double.TryParse(calcdXYZparts[0], out iFits[i])) calcdX = iFits[i];
                    calcdY = 0; if (double.TryParse(calcdXYZparts[1], out iFits[i])) calcdY = iFits[i];
                    calcdZ = 0; if (double.TryParse(calcdXYZparts[2], out iFits[i])) calcdZ = iFits[i];
                }
                else
                {
                    calcdX = 0;
                    calcdY = 0;
                    calcdZ = 0;
                    aStatusDLLn = "Problem: Transform Not Properly Calcd";
                }

                //add the source coordinates & calcd coordinates to determine w/f
                double wfs_Xdiff = sourceX - calcdX;
                double wfs_Ydiff = sourceY - calcdY;
                double wfs_Zdiff = sourceZ - calcdZ;
                iFits[i] = Math.Sqrt(wfs_Xdiff * wfs_Xdiff + wfs_Ydiff * wfs_Ydiff + wfs_Zdiff * wfs_Zdiff);

                if (i == 0)
                {
                    aWorstFitn = iFits[0];
                    aWFptN = 0;
                }
                else
                {
                    if (iFits[i] > aWorstFitn) { aWorstFitn = iFits[i]; aWFptN = i; }
                }
            }

            aWorstFit = aWorstFitn; aWFpt = aWFptN; // worstfit for final use
            aFitsN = iFits; //fits array for compares & output later

            if (string.IsNullOrEmpty(aStatusDLLn)) aStatusDLLn = "OK";

            //=============================================
            //        horn vs nlreg
            double aRMSn2 = 0;
            int aZn2 = iFits.Length;
            for (int i = 0; i <= aZn2 - 1; i++)
            {
                aRMSn2 = aRMSn2 + (iFits[i] * iFits[i]);
            }

            aRMSn2 = Math.Sqrt(aRMSn2 / iFits.Length);

            UseThisTransform = "";
            double aD = (Math.Abs(theRMSn) - Math.Abs(aRMSn2)); //if pos > 0, nlr is better
            // Equal RMS values choose NLREG: Horn 0.0040 against NLREG 0.0040 returns 'nlr'.
            if (Math.Abs(aRMSn2) <= Math.Abs(theRMSn))
            {
                // use nlreg calcs
                aTransform.strScale = cstrScale;
                aTransform.strTx = cstrTx;
                aTransform.strTy = cstrTy;
                aTransform.strTz = cstrTz;
                aTransform.strRxDeg = cstrRx;
                aTransform.strRyDeg = cstrRy;
                aTransform.strRzDeg = cstrRz;

                UseThisTransform = "'nlr'";

                aRMSn = aRMSn2; // rms values used in transform calc nlr
                aWorstFitn = aWorstFit;
                aFitsN = iFits;
                aWFptN = aWFpt;
            }
            else
            {
                // use horn calcs
                aTransform.strScale = SF0;
                aTransform.strTx = Tx0;
                aTransform.strTy = Ty0;
                aTransform.strTz = Tz0;
                aTransform.strRxDeg = Rx0;
                aTransform.strRyDeg = Ry0;
                aTransform.strRzDeg = Rz0;
                UseThisTransform = "'horn'";

                aRMSn = theRMSn; // rms values used in transform calc horn
                aWorstFitn = theWorstFit;
                aFitsN = theAFitsN;
                aWFptN = theAWFpt;
            }
            //=============================================

            strScaleN = aTransform.strScale;
            strTxN = aTransform.strTx;
            strTyN = aTransform.strTy;
            strTzN = aTransform.strTz;
            strRxDegN = aTransform.strRxDeg;
            strRyDegN = aTransform.strRyDeg;
            strRzDegN = aTransform.strRzDeg;
            // The status is returned trimmed and upper-cased, so callers compare it with OK.
            aStatusDLLn = aStatusDLLn.Trim().ToUpper();

            double dRx = System.Convert.ToDouble(strRxDegN);
            double dRy = System.Convert.ToDouble(strRyDegN);
            double dRz = System.Convert.ToDouble(strRzDegN);

            string iUnit = "DEG";
            double iAngIn = dRx;
            double iAngOut = -9191;
            bool iBoolProblemOB = false;
            // Each rotation is reduced in degrees, so 370.5 becomes 10.5 and -725 becomes -5. The
            // reduced value is written back as text only when ReduceAng accepts the unit.
            ReduceAng(iUnit, iAngIn, out iAngOut, out iBoolProblemOB);
            if (!iBoolProblemOB) strRxDegN = iAngOut.ToString();

            iUnit = "DEG";
            iAngIn = dRy;
            iAngOut = -9191;
            iBoolProblemOB = false;
            ReduceAng(iUnit, iAngIn, out iAngOut, out iBoolProblemOB);
            if (!iBoolProblemOB) strRyDegN = iAngOut.ToString();

            iUnit = "DEG";
            iAngIn = dRz;
            iAngOut = -9191;
            iBoolProblemOB = false;
            ReduceAng(iUnit, iAngIn, out iAngOut, out iBoolProblemOB);
            if (!iBoolProblemOB) strRzDegN = iAngOut.ToString();
        }



        /// <summary>
        /// Returns the largest station number in the database, or -1 when the path is empty (after
        /// a message), when no record holds an integer station, or on any error. Only the
        /// StationNum field and the index are read, and the first comma field of each record's text
        /// is taken as the number.
        /// </summary>
        public void GetDBlargestStaNum(string DBfilespec, out int theMaxStaNum)
        {
            theMaxStaNum = -1;

            FileDb aDB = new FileDb();
            try
            {
                // This return leaves before anything is opened, and it also skips the Close at the
                // end.
                if (DBfilespec.Trim() == "")
                {
                    MessageBox.Show("Select project DataBase file; Procedure Terminated.");
                    return;
                }

                if (DBfilespec.Length > 0)
                {
                    if (!aDB.IsOpen) aDB.Open(DBfilespec);

                    // Build list
                    string[] FIELDSlistSt = new string[] { "StationNum" };
                    string[] SortFIELDS = new string[] { "StationNum" };
                    bool includeIndex = true;

                    Table aTbl = aDB.SelectAllRecords(FIELDSlistSt, SortFIELDS, includeIndex);

                    List<string> aList2 = new List<string>();
                    aList2 = aTbl.ConvertAll(p => p.ToString()).ToList();
                    aList2 = aList2.ConvertAll(p => p.Replace("\r\n", ","));
                    aList2 = aList2.ConvertAll(p => p.Replace("index:", ""));
                    // StationNum is removed without its colon, which the colon pass below then
                    // clears.
                    aList2 = aList2.ConvertAll(p => p.Replace("StationNum", ""));
                    aList2 = aList2.ConvertAll(p => p.Replace(" ", ""));
                    aList2 = aList2.ConvertAll(p => p.Replace(":", ""));

                    List<int> theList = new List<int>();
                    for (int i = 0; i < aList2.Count(); i++)
                    {
                        var T1 = aList2[i].Split(',');
                        bool Ok1 = false;
                        int theInt1 = -1;
                        if (T1.Length >= 1)
                        {
                            Ok1 = int.TryParse(T1[0], out theInt1);
                        }
                        // Entries that do not parse, such as blank station fields, are skipped
                        // rather than counted as 0.
                        if (Ok1) theList.Add(theInt1);
                    }
                    // Max on an empty list throws InvalidOperationException, which the catch turns
                    // into -1, so a database with no numeric station gives -1.
                    theMaxStaNum = theList.Max();
                }
            }
            catch (Exception)
            {
                theMaxStaNum = -1;
            }
            aDB.Close();
            return;
        }


        /// <summary>
        /// Lists the distinct user frame names created at one station. Candidates are records with
        /// that StationNum, Transform FROM equal to ICS&lt;n&gt;, and a FrameName other than
        /// ICS&lt;n&gt; or COM_&lt;n&gt;. A second pass also drops any frame name starting with
        /// COM_ or ICS and any record whose Transform TO starts with ICS. Names come back
        /// upper-cased without duplicates or blanks. An empty path shows a message, and any
        /// exception gives an empty list.
        /// </summary>
        public void GetDBframesMadePerStaNum(string DBfilespec, int aStaNum, out List<string> FrameNames)
        {
            FrameNames = new List<string>();

            FileDb aDB = new FileDb();
            if (DBfilespec.Trim() == "")
            {
                MessageBox.Show("Select project DataBase file; Procedure Terminated.");
                return;
            }

            try
            {
                aDB.Open(DBfilespec);
                // Build list
                string[] FIELDSlistSt = new string[] { "StationNum", "FrameName", "Transform FROM", "Transform TO" };
                string[] SortFIELDS = new string[] { "StationNum", "FrameName", "Transform FROM", "Transform TO" };
                bool includeIndex = true;
                Table aTbl = aDB.SelectAllRecords(FIELDSlistSt, SortFIELDS, includeIndex);

                // Get just the frames for the subject StationNum
                FilterExpression theFilter1st = new FilterExpression("StationNum", aStaNum.ToString().Trim(), ComparisonOperatorEnum.Equal, MatchTypeEnum.Loose);
                // Example for station 4: records of station 4 coming from ICS4 are kept unless
                // their frame is exactly COM_4 or ICS4.
                FilterExpression theFilter2nd = new FilterExpression("FrameName", "COM_" + aStaNum.ToString().Trim(), ComparisonOperatorEnum.NotEqual, MatchTypeEnum.Loose);
                FilterExpression theFilter3rd = new FilterExpression("FrameName", "ICS" + aStaNum.ToString().Trim(), ComparisonOperatorEnum.NotEqual, MatchTypeEnum.Loose);
                FilterExpression theFilter4th = new FilterExpression("Transform FROM", "ICS" + aStaNum.ToString().Trim(), ComparisonOperatorEnum.Equal, MatchTypeEnum.Loose);

                FilterExpressionGroup theFilterGroup1 = new FilterExpressionGroup();
                theFilterGroup1.Add(BoolOpEnum.And, theFilter1st);
                theFilterGroup1.Add(BoolOpEnum.And, theFilter2nd);
                theFilterGroup1.Add(BoolOpEnum.And, theFilter3rd);
                theFilterGroup1.Add(BoolOpEnum.And, theFilter4th);

                FilterExpressionGroup theFilterGroup2 = new FilterExpressionGroup();
                theFilterGroup2.Add(BoolOpEnum.And, theFilterGroup1);

                // Execute Filter..
                string[] x3 = new string[] { "index", "FrameName", "StationNum", "Transform FROM", "Transform TO" };
                Table bTbl = aTbl.SelectRecords(theFilterGroup2, x3, x3);

                List<string> apt_ICS_List = new List<string>();
                apt_ICS_List = bTbl.ConvertAll(p => p.ToString()).ToList();

                apt_ICS_List = apt_ICS_List.ConvertAll(p => p.Replace("\r\n", ","));
                apt_ICS_List = apt_ICS_List.ConvertAll(p => p.Replace("index:", ""));
                apt_ICS_List = apt_ICS_List.ConvertAll(p => p.Replace("StationNum", ""));
                apt_ICS_List = apt_ICS_List.ConvertAll(p => p.Replace("FrameName", ""));
                apt_ICS_List = apt_ICS_List.ConvertAll(p => p.Replace("Transform FROM", ""));
                apt_ICS_List = apt_ICS_List.ConvertAll(p => p.Replace("Transform TO", ""));
                apt_ICS_List = apt_ICS_List.ConvertAll(p => p.Replace(" ", ""));
                apt_ICS_List = apt_ICS_List.ConvertAll(p => p.Replace(":", ""));
                // EXAMPLE RESULTS:
                //1,COM_456,456,ICS0,COM_456
                //6,COM_456,456,ICS0,COM_456

                for (int i = 0; i < apt_ICS_List.Count; i++)
                {
                    // With the field order index, FrameName, StationNum, FROM, TO, parts[1] is the
                    // frame and parts[4] the TO name. A record to skip is blanked rather than
                    // removed, and the next loop ignores it through its length test.
                    string[] parts = apt_ICS_List[i].Split(',');
                    if (parts.Length == 5)
                    {
                        bool Skip = false;
                        if (parts[1].Trim().ToUpper().StartsWith("COM_")) Skip = true;
                        if (parts[1].Trim().ToUpper().StartsWith("ICS")) Skip = true;
                        if (parts[4].Trim().ToUpper().StartsWith("ICS")) Skip = true;
                        if (Skip)
                        {
                            apt_ICS_List[i] = "";
                        }
                    }
                }

                for (int i = 0; i < apt_ICS_List.Count; i++)
                {
                    string[] parts = apt_ICS_List[i].Split(',');
                    if (parts.Length < 2) continue;

                    var aFrameName = parts[1].Trim().ToUpper();
                    // Names are upper-cased before the Contains test, so "Frame1" and "FRAME1"
                    // count as one.
                    if (!FrameNames.Contains(aFrameName))
                    {
                        if (aFrameName.Trim() != "")
                        {
                            FrameNames.Add(aFrameName);
                        }
                    }
                }

                aDB.Close();
            }
            catch
            {
                FrameNames = new List<string>();
            }
            aDB.Close();
            return;
        }


        /// <summary>
        /// Returns the points measured at station aStaNum in frame aFrameName as "index:  name,  X,
        /// Y,  Z" lines. Records must have that station and frame, Transform FROM equal to
        /// ICS&lt;n&gt; and Transform TO equal to the frame. The point name must not be empty or
        /// ':', and the H | V | D value must not be TRANSFORM_CALC. An empty path shows a message,
        /// and any exception gives an empty list.
        /// </summary>
        public void GetDBpointsMadePerStaNumFrame(string DBfilespec, int aStaNum, string aFrameName, out List<string> thePoints)
        {
            thePoints = new List<string>();

            if (DBfilespec.Trim() == "")
            {
                MessageBox.Show("Select project DataBase file; Procedure Terminated.");
                return;
            }

            FileDb aDB = new FileDb();
            try
            {
                aDB.Open(DBfilespec);

                // Build list
                string[] FIELDSlistSt = new string[] {
                    "PointName", "StationNum", "FrameName",
                    "Xfr | Yfr | Zfr",
                    "Transform FROM",
                    "Transform TO",
                    "H | V | D"
                };
                string[] SortFIELDS = new string[] {
                    "PointName", "StationNum", "FrameName",
                    "Transform FROM",
                    "Transform TO",
                    "Xfr | Yfr | Zfr",
                    "H | V | D"
                };

                bool includeIndex = true;
                Table aTbl = aDB.SelectAllRecords(FIELDSlistSt, SortFIELDS, includeIndex);

                // The frame name is upper-cased before it is used in the FrameName and Transform
                // TO filters.
                aFrameName = aFrameName.Trim().ToUpper();
                // Get just the points/PointNames for the subject StationNum
                // Also, exclude Transform records from selection
                FilterExpression theFilter1st = new FilterExpression("H | V | D", "TRANSFORM_CALC", ComparisonOperatorEnum.NotEqual, MatchTypeEnum.Loose);
                FilterExpression theFilter2nd = new FilterExpression("PointName", ":", ComparisonOperatorEnum.NotEqual, MatchTypeEnum.Loose);
                FilterExpression theFilter3rd = new FilterExpression("PointName", "", ComparisonOperatorEnum.NotEqual, MatchTypeEnum.Loose);
                FilterExpression theFilter4th = new FilterExpression("StationNum", aStaNum.ToString().Trim(), ComparisonOperatorEnum.Equal, MatchTypeEnum.Loose);
                FilterExpression theFilter5th = new FilterExpression("FrameName", aFrameName, ComparisonOperatorEnum.Equal, MatchTypeEnum.Loose);
                FilterExpression theFilter6th = new FilterExpression("Transform FROM", "ICS" + aStaNum.ToString().Trim(), ComparisonOperatorEnum.Equal, MatchTypeEnum.Loose);
                FilterExpression theFilter7th = new FilterExpression("Transform TO", aFrameName, ComparisonOperatorEnum.Equal, MatchTypeEnum.Loose);

                FilterExpressionGroup theFilterGroup1 = new FilterExpressionGroup();
                theFilterGroup1.Add(BoolOpEnum.And, theFilter1st);
                theFilterGroup1.Add(BoolOpEnum.And, theFilter2nd);
                theFilterGroup1.Add(BoolOpEnum.And, theFilter3rd);
                theFilterGroup1.Add(BoolOpEnum.And, theFilter4th);
                theFilterGroup1.Add(BoolOpEnum.And, theFilter5th);
                theFilterGroup1.Add(BoolOpEnum.And, theFilter6th);
                theFilterGroup1.Add(BoolOpEnum.And, theFilter7th);

                FilterExpressionGroup theFilterGroup2 = new FilterExpressionGroup();
                theFilterGroup2.Add(BoolOpEnum.And, theFilterGroup1);

                // Execute Filter..
                string[] FIELDSlistSt2 = new string[] {
                    "index", "PointName",
                    "Xfr | Yfr | Zfr",
                    "StationNum", "FrameName",
                    "Transform FROM",
                    "Transform TO",
                    "H | V | D"
                };

                aDB.Open(GlobalVars.origDBfilespec);
                Table bTbl = aTbl.SelectRecords(theFilterGroup2, FIELDSlistSt2, FIELDSlistSt2);
                aDB.Close();

                List<string> aList2 = new List<string>();
                aList2 = bTbl.ConvertAll(p => p.ToString()).ToList();

                aList2 = aList2.ConvertAll(p => p.Replace("\r\n", ","));
                aList2 = aList2.ConvertAll(p => p.Replace("index:", ""));
                aList2 = aList2.ConvertAll(p => p.Replace("PointName:", ""));
                aList2 = aList2.ConvertAll(p => p.Replace("Xfr | Yfr | Zfr:", ""));
                aList2 = aList2.ConvertAll(p => p.Replace("StationNum:", ""));
                aList2 = aList2.ConvertAll(p => p.Replace("FrameName:", ""));
                aList2 = aList2.ConvertAll(p => p.Replace("Transform FROM:", ""));
                aList2 = aList2.ConvertAll(p => p.Replace("Transform TO:", ""));
                aList2 = aList2.ConvertAll(p => p.Replace("H | V | D:", ""));
                aList2 = aList2.ConvertAll(p => p.Replace(" ", ""));
                aList2 = aList2.ConvertAll(p => p.Replace(":", ""));
                // Each line now reads index,name,X|Y|Z,station,frame,FROM,TO,HVD in the selected
                // order; the pipes inside the coordinate field survive because only spaces and
                // colons were removed. The sort uses the whole text, which begins with the index,
                // so the order is by index as text, e.g. "10,..." before "9,...".
                aList2 = aList2.ConvertAll(p => p.Trim().ToUpper());
                aList2 = aList2.OrderBy(g => g.Trim().ToUpper()).ToList();

                var aName = ""; var aName0 = ""; var cPtName = ""; var cIndex = -1;
                List<string> allSelectedOnce = new List<string>();
                // Scanning backwards, a record is kept when its name differs from that of the
                // record kept just before it, so repeats that sit next to each other in the sorted
                // order collapse to the later one.
                for (int i = aList2.Count - 1; i >= 0; i--)
                {
                    aName = aList2[i];
                    var aNameParts = aName.Split(',');
                    if (aNameParts.Length < 2) continue;

                    cPtName = aNameParts[1].Trim().ToUpper();
                    var cIndext = Convert.ToInt32(aNameParts[0]);
                    if (cPtName != aName0)
                    {
                        allSelectedOnce.Add(aName);
                        aName0 = cPtName; cIndex = Convert.ToInt32(aNameParts[0]);
                    }
                }

                aList2 = new List<string>();
                aList2 = allSelectedOnce;
                thePoints = new List<string>();
                for (int j = 0; j < aList2.Count; j++)
                {
                    var aRec = aList2[j].Split(',');
                    // A record needs at least seven fields. Its third field is split on pipes:
                    // with three values the coordinates are listed separately, otherwise the raw
                    // field is shown.
                    if (aRec.Length < 7) continue;

                    var aRcd = aRec[2].Split('|');
                    if (aRcd.Length == 3)
                    {
                        thePoints.Add(aRec[0] + ":  " + aRec[1] + ",  " + aRcd[0] + ",  " + aRcd[1] + ",  " + aRcd[2]);
                    }
                    else
                    {
                        thePoints.Add(aRec[0] + ":  " + aRec[1] + ",  " + aRec[2]);
                    }
                }
            }
            catch
            {
                thePoints = new List<string>();
            }
            aDB.Close();

            return;
        }


        /// <summary>
        /// Path.GetTempFileName creates a zero-byte file and throws IOException when it cannot
        /// create one, which this method reports as a full temporary folder. Any file it does
        /// create is deleted in finally, so the check leaves nothing behind; other exception types
        /// are not caught here.
        /// </summary>
        public void WarnUserIfTempFolderFull()
        {
            string tempFile = null;
            try
            {
                tempFile = Path.GetTempFileName();
            }
            catch (IOException ex)
            {
                string x1 = "TelreTro has detected that your Windows Temporary Folder is full." + Environment.NewLine;
                x1 = x1 + "This may prevent TelreTro from functioning correctly." + Environment.NewLine;
                x1 = x1 + "Please delete old files in your temporary folder (%TEMP%) and try again." + Environment.NewLine;
                x1 = x1 + "  " + ex.Message;
                MessageBox.Show(x1, "Warning: Temporary Folder is full:");
            }
            finally
            {
                if (tempFile != null) File.Delete(tempFile);
            }
        }

        /// <summary>
        /// Turns a tie string "FROM,TO,Rx | Ry | Rz | Tx | Ty | Tz | Scale" into the opposite tie
        /// "TO, FROM, ...". The eight fixed test points are pushed through the given transform, and
        /// CalcBestTransform2 then fits the transform from the calculated points back to the test
        /// points. A worst fit above GlobalVars.EDMAccuracy (0.001 if unreadable), or a scale
        /// outside 0.9 to 1.1, raises an OK/Cancel warning. A bad fit status, Cancel, or the
        /// Analysis.View.PointData selection during that warning returns an empty string.
        /// </summary>
        public void ReverseTransformRecsParams(string aTransformString, out string aTransStringReversed, out string aFitMessage)
        {
            // given a transform using one set of points, produce the inverse
            //   using the new calculated set of points from the original transform result.

            // input example:
            //   {"ICS1","COM_2","90.0675263398079 | -41.5017932374525 | 5.28326290066762 | -1.769 | -0.204 | -0.394 | 0.999878516469328"}

            aTransStringReversed = "";  aFitMessage = "";
            // The input needs at least three comma parts and seven pipe parts in the third. Both
            // names are trimmed and upper-cased, and the reversed string uses those forms.
            string[] aTransformParts = aTransformString.Split(',');
            string aFROM = aTransformParts[0].Trim().ToUpper();
            string aTO = aTransformParts[1].Trim().ToUpper();
            List<string> ShortList = new List<string>();
            ShortList.Add("101,101,101");
            ShortList.Add("100,100,-100");
            ShortList.Add("100,-100,100");
            ShortList.Add("102,-102,-102");
            ShortList.Add("-90,90,90");
            ShortList.Add("-100,100,-100");
            ShortList.Add("-100,-100,100");
            ShortList.Add("-101,-101,-101");

            TransformEVBERA.Class_Transform Rev_aTransform = new TransformEVBERA.Class_Transform();
            string[] Rev_aR = aTransformParts[2].Split('|');
            Rev_aTransform.strRxDeg = Rev_aR[0];
            Rev_aTransform.strRyDeg = Rev_aR[1];
            Rev_aTransform.strRzDeg = Rev_aR[2];
            Rev_aTransform.strTx = Rev_aR[3];
            Rev_aTransform.strTy = Rev_aR[4];
            Rev_aTransform.strTz = Rev_aR[5];
            Rev_aTransform.strScale = Rev_aR[6];

            string[] aCalcdXYZp = new string[ShortList.Count];
            string[] aSourceXYZn = new string[ShortList.Count];

            // The direction of the forward calculation depends on the names. When neither starts
            // with ICS, the test points go in as Frame2Points and CalcXYZnFromXYZp fills
            // Frame1PointsCalcd. Otherwise they go in as Frame1Points and CalcXYZpFromXYZn fills
            // Frame2PointsCalcd. Either way, both sets are labelled P0..P7 so they pair up.
            if (!(aFROM.StartsWith("ICS") | aTO.StartsWith("ICS")))
            {
                // There are no ICS Frames involved..., in this transform

                Rev_aTransform.Frame2Points = new string[ShortList.Count];
                for (int i = 0; i < ShortList.Count; i++)
                {
                    Rev_aTransform.Frame2Points[i] = ShortList[i];
                }
                Rev_aTransform.Frame1PointsCalcd = new string[ShortList.Count];
                for (int i = 0; i < ShortList.Count; i++)
                {
                    Rev_aTransform.Frame1PointsCalcd[i] = "";
                }
                Rev_aTransform.CalcXYZnFromXYZp();

                for (int i = 0; i < Rev_aTransform.Frame1PointsCalcd.Length; i++)
                {
                    aCalcdXYZp[i] = "P" + i.ToString() + ", " + Rev_aTransform.Frame1PointsCalcd[i];
                    aSourceXYZn[i] = "P" + i.ToString() + ", " + ShortList[i];
                }
            }
            else
            {
                Rev_aTransform.Frame1Points = new string[ShortList.Count];
                for (int i = 0; i < ShortList.Count; i++)
                {
                    Rev_aTransform.Frame1Points[i] = ShortList[i];
                }
                Rev_aTransform.Frame2PointsCalcd = new string[ShortList.Count];
                for (int i = 0; i < ShortList.Count; i++)
                {
                    Rev_aTransform.Frame2PointsCalcd[i] = "";
                }
                Rev_aTransform.CalcXYZpFromXYZn();
                for (int i = 0; i < Rev_aTransform.Frame2PointsCalcd.Length; i++)
                {
                    aCalcdXYZp[i] = "P" + i.ToString() + ", " + Rev_aTransform.Frame2PointsCalcd[i];
                    aSourceXYZn[i] = "P" + i.ToString() + ", " + ShortList[i];
                }
            }

            string BestTransformStatus = "";
            string strRxUnitsOUT;
            string strRyUnitsOUT;
            string strRzUnitsOUT;
            string strTxOUT;
            string strTyOUT;
            string strTzOUT;
            string strScale = Rev_aTransform.strScale;
            double aRMS;
            double aWorstFit;
            double[] aFits;
            int aWFpt;
            string BestTransfMethod;
            string strScaleOUT;

            // The calculated points are the fit's source and the test points its target, which
            // gives the reverse direction. Passing the input scale as FixScaleValue holds the
            // scale at that value in the NLREG run.
            CalcBestTransform2(aCalcdXYZp, aSourceXYZn, "", "", "", "", "", "", strScale,
                                    out strScaleOUT, out strTxOUT, out strTyOUT, out strTzOUT,
                                    out strRxUnitsOUT, out strRyUnitsOUT, out strRzUnitsOUT,
                                    out BestTransformStatus, out aRMS, out aWorstFit, out aFits, out aWFpt, out BestTransfMethod);

            // An empty or OK status gives the reversed record, e.g. ICS1,COM_2,... produces
            // "COM_2, ICS1, rx | ry | rz | tx | ty | tz | scale".
            if (BestTransformStatus.Trim() == "" | BestTransformStatus.Trim().ToUpper() == "OK")
            {
                aTransStringReversed = aTO + ", " + aFROM + ", " +
                                                strRxUnitsOUT + " | " +
                                                strRyUnitsOUT + " | " +
                                                strRzUnitsOUT + " | " +
                                                strTxOUT + " | " + strTyOUT + " | " + strTzOUT + " | " + strScaleOUT;
            }
            else
            {
                aTransStringReversed = "";
            }

            // got the reversed transform values..     
            // check the upper bounds

            double scaleINdb = System.Convert.ToDouble(strScaleOUT);
            double aEDMAccuracy = 0.001;
            try
            {
                aEDMAccuracy = System.Convert.ToDouble(GlobalVars.EDMAccuracy);
            }
            catch
            {
                aEDMAccuracy = 0.001;
            }

            // This limit uses the EDM accuracy alone. With 0.001, a worst fit of 0.002 or a scale
            // of 1.12 raises the warning.
            if (System.Math.Abs(aWorstFit) > System.Math.Abs(aEDMAccuracy) | scaleINdb < 0.9 | scaleINdb > 1.1)
            {
                // High worstfit or Scale out of range

                string aTxT = "";

                // The message reports the worst fit and the scale, and adds the status only when
                // it is not OK, followed by the FROM and TO names.
                var aFitMsg = "Worstfit= " + aWorstFit.ToString() + Environment.NewLine;
                aFitMsg = aFitMsg + "ScaleValue= " + strScaleOUT + Environment.NewLine;
                if (BestTransformStatus.Trim() != "" & BestTransformStatus.Trim().ToUpper() != "OK")
                {
                    // append the status
                    aFitMsg = aFitMsg + "Status= " + BestTransformStatus;
                }
                aFitMsg += Environment.NewLine;
                aFitMsg = aFitMsg + "     transform between: " + aFROM + " , " + aTO + Environment.NewLine;
                aFitMsg += "   This per last, most recent Transform;" + Environment.NewLine;
                aFitMsg += "   IF Re-Calculation desired {allowing review/reject points}," + Environment.NewLine;
                aFitMsg += "   [Cancel], then goto  [Frame], [Create], [Transform]." + Environment.NewLine;
                aFitMsg += "" + Environment.NewLine;
                aFitMsg += "" + Environment.NewLine;

                // aTxT keeps the message without the button help lines, and that text is what
                // aFitMessage returns when the warning is shown.
                aTxT = aFitMsg;  // return message for display/view/other

                aFitMsg += "   [Cancel] = Do Not use this calculation, Backup." + Environment.NewLine;
                aFitMsg += "   [OK]     = Accept calculation and continue.";
                DialogResult x = DialogResult.Cancel;
                // Under the Analysis.View.PointData selection no dialog appears and the result is
                // treated as cancelled, so aFitMessage stays empty.
                if (GlobalVars.UserSelection == "Analysis.View.PointData")
                {
                    x = DialogResult.Cancel;
                }
                else
                {
                    x = MessageBox.Show(aFitMsg, "Warning @ ReverseTransformRecsParams:", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                    aFitMessage = aTxT;
                }
                if (x == System.Windows.Forms.DialogResult.Cancel)
                {
                    aTransStringReversed = "";
                }
            }
        }

        /// <summary>
        /// Converts a 3D offset (Xn, Yn, Zn) into a distance and two-face horizontal and vertical
        /// angles in gon, returned as strings. The horizontal angle is 2π minus atan2(Y, X), which
        /// runs clockwise from the +X axis. The vertical angle is measured from +Z as acos(Z /
        /// distance). Face 2 adds 200 gon horizontally and uses 400 minus the vertical angle.
        /// Example: (1, 0, 0) gives D 1, H1 0, V1 100, H2 200, V2 300, and (0, 1, 0) gives H1 300.
        /// </summary>
        public void CalcHVD(double Xn, double Yn, double Zn,
                                    out string strD, out string strH1, out string strV1, out string strH2, out string strV2,
                                    out string aStatus)
        {
            aStatus = ""; strD = "0"; strH1 = "0"; strV1 = "0"; strH2 = "0"; strV2 = "0";

            double aH = Math.Atan2(Yn, Xn);
            double B1 = (2 * Math.PI) - aH;
            double anorm2 = ((Xn * Xn) + (Yn * Yn) + (Zn * Zn));
            // A zero vector returns here with every output "0" and an empty status.
            if (anorm2 <= 0) return;

            double aRslt22 = Zn / Math.Sqrt(anorm2);
            double aDec2 = Math.Acos(aRslt22);
            double aDec3 = Math.Sqrt(anorm2);

            // Do Calcd Angles in GON
            double aV = aDec2 * (200d / Math.PI);   //  acos{Z/norm2}
            // atan2 returns values in (-π, π], so aH2 lies from 200 up to but not including 600
            // gon. The subtractions of 400 below bring values over 400 back into range.
            double aH2 = B1 * (200d / Math.PI);     //  2piRads - atan2{Y,X} 

            double aReturn23 = 9191.1919;       // Horizontal Angle, face 1
            double aReturnS2 = 9191.1919;       // Vertical Angle, face 1
            double aReturn25 = 9191.1919;       // Horizontal Angle, face 2
            double aReturn24 = 9191.1919;       // Vertical Angle, face 2

            // Straight up or down (V 0 or 200) the vertical angle is the same on both faces, and
            // H2 is H1 plus 200, brought into the range above 0 up to 400.
            if (aV == 0 | aV == 400 | aV == 200)
            {
                if (aV == 400) aV = 0;

                aReturnS2 = aV;
                aReturn24 = aReturnS2;

                aReturn23 = aH2;
                if (aReturn23 == 400) aReturn23 = 0;
                aReturn25 = aH2 + 200;
                if (aReturn25 > 400) aReturn25 = aReturn25 - 400;
                if (aReturn25 == 0) aReturn25 = 400;
            }
            else if (aV > 200 & aV < 400)
            {
                aReturn25 = B1 * (200d / Math.PI);
                aReturn24 = aDec2 * (200d / Math.PI);
                if (aReturn24 == 400) aReturn24 = 0;
                if (aReturn25 <= 200)
                {
                    aReturn23 = aReturn25 + 200;
                }
                else
                {
                    aReturn23 = aReturn25 - 200;
                }

                if (aReturn23 == 400) aReturn23 = 0;

                aReturnS2 = 400 - aReturn24;
            }
            else if (aV < 200 & aV > 0)
            {
                // Normal case: H1 is aH2 less one turn when needed, so 500 gon becomes 100. V2 is
                // 400 minus V1, so V1 120 gives V2 280.
                aReturn23 = aH2;
                if (aReturn23 == 400) aReturn23 = 0;
                if (aReturn23 > 400) aReturn23 = aReturn23 - 400;

                aReturn25 = aH2 + 200;
                if (aReturn25 > 400) aReturn25 = aReturn25 - 400;

                aReturnS2 = aV;
                aReturn24 = 400 - aReturnS2;
            }
            else
            {
                // the point should plot somewhere in 1 of four quadrants
                aStatus = "86";
                // Status 86 marks a vertical angle that fits none of the ranges; the distance and
                // angle outputs stay "0".
                return;
            }

            strD = aDec3.ToString();
            strH1 = aReturn23.ToString();
            strV1 = aReturnS2.ToString();

            strH2 = aReturn25.ToString();
            strV2 = aReturn24.ToString();
            return;
        }

        /// <summary>
        /// Builds the point list offered for picking at one station. It uses every available point
        /// expressed in ICS&lt;n&gt; through FindAllAvailPts, or, when no COM group exists, only
        /// the points measured in frame ICS&lt;n&gt;. Lines come back sorted as "name | X | Y | Z",
        /// one per run of equal names, plus a "Bundle Fit Quality" line. When a COM group exists,
        /// that line carries the larger of the bundle worst fit and the largest spread between
        /// repeated names. The frame list runs from ICS&lt;n&gt; to COM_&lt;n&gt;, but the loop
        /// acts only at the first COM_ entry and returns there.
        /// </summary>
        public void GetICScoordsForGivenSta(string DBfilespec, int intStaNum, out List<string> thePoints)
        {
            thePoints = new List<string>();

            int aStaNum = intStaNum;

            // SPECIFIC activeSta
            int aBaseStaNum = aStaNum;

            // Build FrameNames for SPECIFIC activeSta
            List<string> FrameNames;
            GetDBframesMadePerStaNum(DBfilespec, aBaseStaNum, out FrameNames);

            //Add "ICS" to SPECIFIC activeSta, at the beginning of the list
            FrameNames.Insert(0, "ICS" + aBaseStaNum.ToString().Trim());
            // add "COM_#" to the end of the list
            FrameNames.Add("COM_" + aBaseStaNum.ToString().Trim());

            // Frame names from GetDBframesMadePerStaNum never start with COM_, so the first COM_
            // entry reached is the appended COM_<n>, and the entries before it are passed over.
            for (int i = 1; i <= FrameNames.Count; i++)
            {
                string ActiveFrameName = FrameNames[i - 1];
                bool COMexists = false;
                if (ActiveFrameName.StartsWith("COM_"))
                {
                    int BaseStaNum = aBaseStaNum; //ICS base
                    double BaseWorstFit = -9191;

                    // FindAllAvailPts may run the transform dialog when ties are missing, and its
                    // worst fit comes back as BaseWorstFit.
                    FindAllAvailPts(DBfilespec, BaseStaNum, out thePoints, out BaseWorstFit, out COMexists);
                    // FALL BACK POSITION    
                    // If still no points to allow COM_ to transform, use the
                    //   "ICS#" only points.
                    if (!COMexists)
                    {
                        // Fallback: the station's own ICS<n> points, read with
                        // GetDBpointsMadePerStaNumFrame.
                        thePoints = new List<string>();
                        ActiveFrameName = "ICS" + aBaseStaNum.ToString().Trim();
                        GetDBpointsMadePerStaNumFrame(DBfilespec, aBaseStaNum, ActiveFrameName, out thePoints);
                    }
                    //============================

                    thePoints = thePoints.OrderBy(g => g).ToList();
                    thePoints = thePoints.ConvertAll(p => p.Replace(",", " | "));

                    double geoMaxOrigDist = 0;
                    double theWFMaxDist = 0;
                    string worstFitPtName = "";
                    double worstFitPtOrigDist = 0;
                    double o_X2 = 0;
                    double o_Y2 = 0;
                    double o_Z2 = 0;
                    string aPointLine = "";
                    string keptPtName = "";
                    List<string> StartingPts = new List<string>();
                    // Walking backwards, the first line of each name becomes the reference, and
                    // later lines with the same name are measured against it; the largest such
                    // distance becomes theWFMaxDist. Lines whose three coordinates do not all
                    // parse are neither kept nor measured, and the reference only changes on a
                    // line that parses.
                    for (int i1 = thePoints.Count - 1; i1 >= 0; i1--)
                    {
                        aPointLine = thePoints[i1].Trim();
                        string[] parts = aPointLine.Split('|');
                        if (parts[0].Trim().ToUpper() == keptPtName & keptPtName != "")
                        {
                            // duplicate name: distance to the previously kept point
                            double aX2_ = 9191.1919;
                            double aY2_ = 9191.1919;
                            double aZ2_ = 9191.1919;
                            double dstWF_ = 9191.1919;

                            bool parse1_ = double.TryParse(parts[1], out dstWF_); if (parse1_) aX2_ = dstWF_;
                            bool parse2_ = double.TryParse(parts[2], out dstWF_); if (parse2_) aY2_ = dstWF_;
                            bool parse3_ = double.TryParse(parts[3], out dstWF_); if (parse3_) aZ2_ = dstWF_;

                            if (parse1_ & parse2_ & parse3_)
                            {
                                // Example: reference (1, 2, 3) and repeat (1, 2, 3.006) give a
                                // spread of 0.006.
                                double distWF_ = Math.Sqrt(Math.Pow((aX2_ - o_X2), 2) + Math.Pow((aY2_ - o_Y2), 2) + Math.Pow((aZ2_ - o_Z2), 2));
                                if (distWF_ > theWFMaxDist)
                                {
                                    theWFMaxDist = distWF_;
                                    worstFitPtName = parts[0].Trim();
                                    worstFitPtOrigDist = Math.Sqrt(Math.Pow(aX2_, 2) + Math.Pow((aY2_), 2) + Math.Pow((aZ2_), 2));
                                }
                            }
                        }
                        else
                        {
                            bool parse1_ = double.TryParse(parts[1], out o_X2);
                            bool parse2_ = double.TryParse(parts[2], out o_Y2);
                            bool parse3_ = double.TryParse(parts[3], out o_Z2);

                            if (parse1_ & parse2_ & parse3_)
                            {
                                double distWF_ = Math.Sqrt(Math.Pow(o_X2, 2) + Math.Pow(o_Y2, 2) + Math.Pow(o_Z2, 2));
                                if (distWF_ > geoMaxOrigDist) geoMaxOrigDist = distWF_;
                                keptPtName = parts[0].Trim().ToUpper();
                                StartingPts.Add(aPointLine);
                            }
                        }
                    }

                    // Get theWorstFit for the BaseSta
                    string theWF_Text2 = "";
                    // The quality text is filled only when a COM group exists. |BaseWorstFit|
                    // 0.004 against a spread of 0.006 reports 0.006, while 0.008 against 0.006
                    // reports 0.008. Without a COM group the text stays empty.
                    if (COMexists)
                    {
                        if (Math.Abs(BaseWorstFit) > theWFMaxDist)
                        {
                            theWF_Text2 = BaseWorstFit.ToString();
                        }
                        else
                        {
                            theWF_Text2 = theWFMaxDist.ToString();
                        }
                    }

                    thePoints = new List<string>();

                    int y = StartingPts.Count;
                    for (int i2 = 0; i2 < y; i2++)
                    {
                        // The quality line is added only when at least one point was kept, and the
                        // final sort decides where it lands.
                        if (i2 == 0 & y > 0)
                        {
                            thePoints.Add("Bundle Fit Quality: " + theWF_Text2);
                        }
                        thePoints.Add(StartingPts[i2]);
                    }

                    thePoints = thePoints.OrderBy(g => g.Trim().ToUpper()).ToList<string>();

                    // Tag the first line with "Bundle Fit"
                    if (COMexists & thePoints.Count > 0)
                    {
                        // If the quality line sorts first, it is rewritten as "Bundle Fit Quality
                        // | value | - | -", giving it the same four pipe parts as a point line. A
                        // value that splits into more parts on ':' blanks the line instead.
                        if (thePoints[0].StartsWith("Bundle Fit Quality:"))
                        {
                            string[] x4 = thePoints[0].Split(':');
                            if (x4.Length == 2) { thePoints[0] = x4[0] + " | " + x4[1] + " | - | -"; }
                            else { thePoints[0] = ""; }
                        }
                    }

                    return;
                }
            }

        }



        /// <summary>
        /// Sets boolNameAlreadyExists when any record's PointName equals aPtName, ignoring case and
        /// surrounding spaces. PointName is read with the index, labels, spaces and colons are
        /// stripped, and the first part of each two-part line is taken as the name. Lines that do
        /// not split into exactly two parts are ignored.
        /// </summary>
        public void DoesPtNameExistInDB(string DBfilespec, string aPtName,
                            out bool boolNameAlreadyExists)
        {
            boolNameAlreadyExists = false;

            FileDb aDB = new FileDb();
            if (!aDB.IsOpen) aDB.Open(DBfilespec);

            string[] FIELDSlist = new string[] { "PointName" };
            string[] SortFIELDS = new string[] { "PointName" };
            bool includeIndex = true;
            Table aTbl = aDB.SelectAllRecords(FIELDSlist, SortFIELDS, includeIndex);
            // The database is closed as soon as the table is read, and the comparison works on the
            // in-memory copy.
            aDB.Close();

            List<string> theNames = new List<string>();
            theNames = aTbl.ConvertAll(p => p.ToString()).ToList();
            theNames = theNames.ConvertAll(p => p.Replace("\r\n", ","));
            theNames = theNames.ConvertAll(p => p.Replace("index:", ""));
            theNames = theNames.ConvertAll(p => p.Replace("PointName:", ""));
            theNames = theNames.ConvertAll(p => p.Replace(" ", ""));
            theNames = theNames.ConvertAll(p => p.Replace(":", ""));

            List<string> n = new List<string>();
            for (int i = 0; i < theNames.Count; i++)
            {
                string[] j = theNames[i].Split(',');
                if (j.Length != 2)
                {
                    continue;
                }
                else
                {
                    n.Add(j[0].Trim()); // name part
                }
            }

            n = n.ConvertAll(d => d.Trim().ToUpper());

            string FindThis = aPtName.Trim().ToUpper();
            // Does the Point Name exist in the current DataBase?
            int FoundAt = -1;
            FoundAt = n.FindIndex(d => d.ToString() == FindThis);
            if (FoundAt != -1)
            {
                boolNameAlreadyExists = true;
            }
            return;
        }



        /// <summary>
        /// Shows the pick dialog for building an entity at the active station and returns the
        /// user's selection. The station number comes from the main form's label, and the candidate
        /// points from GetICScoordsForGivenSta. In FRAME mode the points are converted into
        /// activeFrame by Convert_ICStoFrame, which also supplies theTransformParams. aPickStatus
        /// is 86 when the database is missing, the station is unset or below 1, no points are
        /// found, or the conversion fails. theSelected is read from the dialog's static
        /// theSelectedItems after it closes.
        /// </summary>
        public void EntityPickPoints(
                            string DBfilespec,             // Database with coordinates to be searched
                            string EntityPickTitle,        // Messagebox title bar caption
                            string EntityPickInstructions, // Instructions for subject entity being Created
                            string theBaseSta,             // Subject transform base sta for transfr parms
                            string activeFrame,            // Frame in which the pick frame is oriented
                            string CoordsFRAMEOrICS,     // Values {FRAME, else ICS} Defines coordinates
                            out List<string> theTransformParams,
                                // [0] = Rx
                                // [1] = Ry
                                // [2] = Rz
                                // [3] = Tx
                                // [4] = Ty
                                // [5] = Tz
                                // [6] = Scale
                            out List<string> theSelected,   // All picks from this point forward
                            out string aPickStatus)         // {''}(empty aString) if not aborted.
        {
            theTransformParams = new List<string>();
            theSelected = new List<string>();
            aPickStatus = "";

            // Title and instructions are copied to the dialog first, and the station and frame are
            // appended once the station is known.
            PickForm.frmPick pickform = new PickForm.frmPick();
            pickform.Text = EntityPickTitle;
            pickform.lblInstructions.Text = EntityPickInstructions;

            int aStaNum = -1;
            if (DBfilespec.Trim() == "" | !File.Exists(DBfilespec))
            {
                MessageBox.Show("Project DataBase NOT designated;" +
                    Environment.NewLine + "Entity Procedure Terminated.", EntityPickTitle + ":");
                // A missing or empty database path stops the procedure before the station is read.
                aPickStatus = "86"; return;
            }
            else
            {
                // The active station is read from the lblActiveStation label of the open frmTelreTro
                // main form. It must be an integer of at least 1.
                frmTelreTro form = (frmTelreTro)Application.OpenForms["frmTelreTro"];
                var aLbl1 = form.Controls.Find("lblActiveStation", true);
                // The string indexer of Controls searches only the form's direct children, so the
                // label must sit directly on the main form.
                Label lblActiveStation = (Label)form.Controls["lblActiveStation"];
                string ActiveStation = lblActiveStation.Text.Trim();
                bool aS = int.TryParse(ActiveStation, out aStaNum);

                // test multiple conditions
                if (aS & aStaNum >= 1)
                {
                    //{ok}
                    pickform.lblInstructions.Text = pickform.lblInstructions.Text + Environment.NewLine +
                            "  Station= " + ActiveStation + ",  Frame= " + activeFrame;
                }
                else
                {
                    MessageBox.Show("Station NOT designated;" + Environment.NewLine + "Procedure Terminated.",
                            EntityPickTitle + ":");
                    aPickStatus = "86";
                    return;
                }
            }

            // Build the AvailablePts List for the active station
            List<string> AvailablePts;
            GetICScoordsForGivenSta(DBfilespec, aStaNum, out AvailablePts);
            // An empty list, such as a station with no readable points, ends with status 86.
            if (AvailablePts.Count < 1)
            {
                MessageBox.Show("Zero Points Found for subject Station; Entity Procedure Terminated.", EntityPickTitle + ":");
                aPickStatus = "86";
                return;
            }

            // CoordsFRAMEOrICS.Trim().ToUpper = "ICS"       Go with the flow..
            // CoordsFRAMEOrICS.Trim().ToUpper = "FRAME"     Convert to Frame coords
            List<string> theAvailablePts = new List<string>();
            // In FRAME mode only lines with four pipe parts and three numeric coordinates are
            // converted, so the quality line, which has dashes for coordinates, drops out here.
            if (CoordsFRAMEOrICS.Trim().ToUpper() == "FRAME")
            {
                List<string> theICSpts = AvailablePts;
                List<string> onlyPointsNameXYZ = new List<string>();
                for (int i = 0; i < theICSpts.Count; i++)
                {
                    // pointName | X | Y | Z
                    bool doAdd = true;
                    bool parse_OK = true;
                    string[] xyz_Parts = theICSpts[i].Split('|');
                    if (xyz_Parts.Length != 4) { doAdd = false;}
                    else
                    {
                        double tval;
                        parse_OK = double.TryParse(xyz_Parts[1], out tval); if (!parse_OK) doAdd = false;
                        parse_OK = double.TryParse(xyz_Parts[2], out tval); if (!parse_OK) doAdd = false;
                        parse_OK = double.TryParse(xyz_Parts[3], out tval); if (!parse_OK) doAdd = false;
                    }
                    if (!doAdd) continue;

                    onlyPointsNameXYZ.Add(theICSpts[i]);
                }

                Convert_ICStoFrame(DBfilespec, activeFrame, theBaseSta, onlyPointsNameXYZ,
                                                                out theTransformParams, out theAvailablePts, out aPickStatus);
                // Status "0" or empty means the converted points in theAvailablePts are used;
                // anything else ends the procedure with 86.
                if (aPickStatus.Trim() == "0" | aPickStatus.Trim() == "")
                {
                    // theAvailablePts are the Converted Points and available for user to pick from {ENTITY_FRAME}
                }
                else
                {
                    MessageBox.Show("Error determinimg Points for subject Station; Entity Procedure Terminated.",
                                            EntityPickTitle + ":");
                    aPickStatus = "86"; return;
                }
            }
            else
            {
                theAvailablePts = AvailablePts;
                //Do not do a conversion, {ENTITY_ICS}
            }

            // AvailablePts are ready for use
            AvailablePts = new List<string>(); // clear it 
            AvailablePts = theAvailablePts;
            // Only lines with exactly four pipe parts are listed, so in ICS mode a rewritten
            // quality line is listed too.
            for (int i = 0; i < AvailablePts.Count; i++)
            {
                var Rec = AvailablePts[i].Trim();
                if (!string.IsNullOrEmpty(Rec))
                {
                    var aRecParts = Rec.Split('|');
                    if (aRecParts.Length == 4)
                    {
                        // Each part is left-aligned and padded to a fixed width (50 characters for
                        // the name, 25 for each coordinate), with commas kept between the values.
                        string newRec = string.Format("{0, -50}{1,-25}{2,-25}{3,-25}",
                            aRecParts[0].Trim() + ",",
                            aRecParts[1].Trim() + ",",
                            aRecParts[2].Trim() + ",",
                            aRecParts[3].Trim());
                        pickform.lstAvailable.Items.Add(newRec);
                    }
                }
            }

            // The selection is read from the static frmPick.theSelectedItems after the modal
            // dialog closes.
            pickform.ShowDialog();
            theSelected = PickForm.frmPick.theSelectedItems;
            return;
        }



        /// <summary>
        /// Appends one record to the database. The index is NumRecords + 1, and every other field
        /// is taken by position from theRecFields. Before the add, the file is copied to the first
        /// free name from DBfilespec.tmp1 to DBfilespec.tmp999. If the add fails, the database is
        /// replaced by that copy, the error is shown and EntitySaveStatus becomes 86. On success
        /// the copy is deleted at the end. A success message appears only when AEntityBaseName
        /// differs from the one last reported in the static LastEntityBaseName.
        /// </summary>
        public void WriteEntityRecsToDB(string DBfilespec, string ActiveStation,
                    string AEntityBaseName, string EntityPickTitle,
                    List<string> theRecFields, out string EntitySaveStatus)
        {
            EntitySaveStatus = "";
            // First save original DataBase file in same subject Present Working Directory
            FileDb myDB = new FileDb();
            string aTempSavingsFilespec = "";
            bool borrowOK = false;
            if (File.Exists(DBfilespec))
            {
                // The first unused suffix wins, so with project.db.tmp1 present the copy goes to
                // project.db.tmp2. When all 999 exist, no copy is made and a failure cannot be
                // rolled back.
                for (int i0 = 1; i0 < 1000; i0++)
                {
                    aTempSavingsFilespec = DBfilespec.Trim() + ".tmp" + i0.ToString().Trim();
                    if (!File.Exists(aTempSavingsFilespec))
                    {
                        borrowOK = true;
                        break;
                    }
                }
                if (borrowOK)
                {
                    System.IO.File.Copy(DBfilespec, aTempSavingsFilespec);
                }
                else
                {
                    aTempSavingsFilespec = "";
                }
            }

            string aActiveStation = "";
            // Now commit the new entity record to the database
            try
            {
                // The open happens inside the try, so a file that cannot be opened also triggers
                // the restore.
                if (!myDB.IsOpen) myDB.Open(DBfilespec);
                List<FileDbNs.Field> newFlds = new List<FileDbNs.Field>();
                newFlds = myDB.Fields.ToList();
                List<string> FieldList;
                FieldList = new List<string>();
                //Add all field names to local list of strings named FieldList
                for (int i = 0; i < newFlds.Count; i++)
                {
                    FieldList.Add(newFlds[i].Name);
                }

                int aIndex = myDB.NumRecords;
                string aActiveStationS = ActiveStation;
                FileDbNs.FieldValues theRecord = new FileDbNs.FieldValues();
                //   index,PointName,Xfr | Yfr | Zfr,StationNum,FrameName,Transform FROM,Transform TO,OK - Use,Rx|Ry|Rz|Tx|Ty|Tz|Scale,Xn | Yn | Zn,H | V | D,Notes,Note Lines
                aIndex = aIndex + 1;
                theRecord.Add(FieldList[0], aIndex.ToString()); // index
                // theRecFields is read from position 1 up to the field count minus one. Its
                // element 0 is ignored, and it needs at least as many entries as the database has
                // fields; otherwise the index throws and the backup is restored.
                for (int i1 = 1; i1 < FieldList.Count; i1++)
                {
                    theRecord.Add(FieldList[i1], theRecFields[i1]);
                }

                myDB.AddRecord(theRecord);
                myDB.Close();
                if (EntitySaveStatus.Trim() == "")
                {
                    // Saves under the same base name as the last reported one stay silent, so the
                    // message shows once per entity name.
                    if (AEntityBaseName != LastEntityBaseName)
                    {
                        MessageBox.Show("DB save appears successful");
                        LastEntityBaseName = AEntityBaseName;
                    }
                }
            }
            catch (Exception ex)
            {
                EntitySaveStatus = "86";
                if(myDB.IsOpen) myDB.Close();
                if (aTempSavingsFilespec.Trim() != "")
                {
                    // The restore replaces the database file with the backup copy; DoEvents lets
                    // pending window messages run before the message box appears.
                    File.Delete(DBfilespec);
                    File.Copy(aTempSavingsFilespec, DBfilespec);
                    System.Windows.Forms.Application.DoEvents();
                    aTempSavingsFilespec = "";
                    MessageBox.Show("Problem with Entity Save:\r\n" + ex.Message +
                                                "\r\n\r\nOriginal DataBase Restored.");
                }
                else
                {
                    MessageBox.Show("Problem with Entity Save:\r\n" + ex.Message);
                }
            }

            if (myDB.IsOpen) myDB.Close();
            if (aTempSavingsFilespec.Trim() != "")
            {
                File.Delete(aTempSavingsFilespec);
                System.Windows.Forms.Application.DoEvents();
            }
            return;
        }



        /// <summary>
        /// Prompts until the user supplies an acceptable entity name or gives up. A name must be
        /// non-empty and pass NameCharacterCheck with a 45-character limit. Neither
        /// "p.&lt;name&gt;" nor "v.&lt;name&gt;" may already exist as a point name. An acceptable
        /// name is returned with an empty EntityNameStatus. Cancelling the empty-name prompt, or
        /// answering No when asked for another name, returns status "86?", and a rejected name may
        /// remain in AEntityBaseName.
        /// </summary>
        public void GetEntityBaseName(string DBfilespec, string EntityPickTitle,
                                            out string AEntityBaseName, out string EntityNameStatus)
        {
            AEntityBaseName = "";
            EntityNameStatus = "";

            string DefVal = "";
            while (true)
            {
                // Interaction.InputBox returns an empty string on Cancel, so Cancel lands in the
                // empty-name branch, where Retry asks again and Cancel gives up.
                string newEntityName = Interaction.InputBox("Enter a Name for this new entity:",
                              EntityPickTitle + ":", DefVal);

                // Accommodate Entity Name entries that should be rejected
                if (string.IsNullOrEmpty(newEntityName) || (newEntityName.Trim() == ""))
                {
                    string aTxt2 = "Entity NAME Entry NOT found" + Environment.NewLine;
                    DialogResult x2 = MessageBox.Show(aTxt2, EntityPickTitle + ":", MessageBoxButtons.RetryCancel);
                    if (x2 == DialogResult.Cancel) { EntityNameStatus = "86?"; return; }
                    else continue;
                }
                AEntityBaseName = newEntityName.Trim();


                // new entity name is OK to test further

                // Accommodate Entity Name entries that are not allowed..,
                // 1.  Do Not allow {ICS, COM_ structures}
                // 2.  Keep them small..., Max 45 chars
                int MaxAllowedChars = 45;
                string AllBadCharsDefined;
                string theBadChar;
                bool boolOK;
                NameCharacterCheck(AEntityBaseName, MaxAllowedChars, out AllBadCharsDefined, out theBadChar, out boolOK);
                if (!boolOK)
                {
                    // get another Entity Name
                    string aTxt2 = "Entity NAME:" + Environment.NewLine;
                    aTxt2 = aTxt2 + "" + Environment.NewLine;
                    aTxt2 = aTxt2 + "   " + AEntityBaseName + Environment.NewLine;
                    aTxt2 = aTxt2 + "" + Environment.NewLine;
                    aTxt2 = aTxt2 + "Requires modification." + Environment.NewLine;
                    aTxt2 = aTxt2 + "" + Environment.NewLine;
                    aTxt2 = aTxt2 + "Note, first Restricted item found:" + Environment.NewLine;
                    aTxt2 = aTxt2 + "   ' " + theBadChar + " '" + Environment.NewLine;
                    aTxt2 = aTxt2 + "" + Environment.NewLine;
                    aTxt2 = aTxt2 + "Not Allowed:" + Environment.NewLine;
                    aTxt2 = aTxt2 + AllBadCharsDefined + Environment.NewLine;
                    MessageBox.Show(aTxt2);
                    // The rejected name becomes the prompt's default, so the user can edit it
                    // rather than retype it.
                    DefVal = AEntityBaseName;
                    continue;
                }

                // Doesn't Already exist (proposed) Entity Name at the Database filespec
                string aPtName = "p." + AEntityBaseName;
                string aVecName = "v." + AEntityBaseName;
                bool boolNameAlreadyExists = false;
                DoesPtNameExistInDB(DBfilespec, aPtName, out boolNameAlreadyExists);

                bool boolVecNameAlreadyExists = false;
                DoesPtNameExistInDB(DBfilespec, aVecName, out boolVecNameAlreadyExists);
                if (!(boolNameAlreadyExists | boolVecNameAlreadyExists))
                {
                    return;
                }

                // get another Entity Name
                string aTxt3 = "Entity NAME:" + Environment.NewLine;
                aTxt3 = aTxt3 + "" + Environment.NewLine;
                aTxt3 = aTxt3 + "   " + AEntityBaseName + Environment.NewLine;
                aTxt3 = aTxt3 + "" + Environment.NewLine;
                aTxt3 = aTxt3 + "ALREADY EXISTS" + Environment.NewLine;
                aTxt3 = aTxt3 + "" + Environment.NewLine;
                aTxt3 = aTxt3 + "Select a different Name ?";
                DialogResult x3 = MessageBox.Show(aTxt3, EntityPickTitle + ":", MessageBoxButtons.YesNo);
                if(x3 == DialogResult.Yes)
                {
                    DefVal = AEntityBaseName;
                    continue;
                }
                else
                {
                    break;
                }
            }
            EntityNameStatus = "86?"; return;
        }



        /// <summary>
        /// Converts "name | X | Y | Z" points from frame ICS&lt;aBaseSta&gt; into aFrameName and
        /// returns them with the seven parameters used. aBaseSta is a station number as text, so
        /// base "3" with frame "ICS3" returns the input list unchanged and no parameters. Otherwise
        /// the records from FindFrameTransformTieRecords are searched for a direct ICS&lt;base&gt;
        /// to frame tie. If none qualifies, the two records are chained with Combine2Transforms,
        /// and its failure shows a message and returns status 86. Points with fewer than four pipe
        /// parts are skipped without notice.
        /// </summary>
        public void Convert_ICStoFrame(string aDBfilespec, string aFrameName, string aBaseSta,
                                                List<string> theICSpoints,
                out List<string> theTransformParams,   // ICS to Selected Frame TransferParams
                out List<string> theFRAMEpoints,       // the input points converted only
                out string bStatus)
        {
            theTransformParams = new List<string>();
            theFRAMEpoints = new List<string>();
            bStatus = "";

            // Basically, the ICS points are converted to the designated Frame

            if (("ICS" + aBaseSta.Trim()) == aFrameName.Trim().ToUpper())
            {
                // Just use the ICS points..,  no tranform
                theFRAMEpoints = theICSpoints;
            }
            else
            {
                string FROM = "ICS" + aBaseSta.Trim();
                string TO = aFrameName;
                string Record1;
                string Record2;

                // Get the two TIE Records, if either frame is the FROM or TO in the COM records
                FindFrameTransformTieRecords(FROM, TO, out Record1, out Record2);
                bool goodTransform = false;
                string aRx = "";
                string aRy = "";
                string aRz = "";
                string aTx = "";
                string aTy = "";
                string aTz = "";
                string aScale = "";
                // Equal records are treated as a usable direct transform, so no combine is
                // attempted. Both empty is no transform and goes to the combine, which fails.
                if (Record1.Trim() != "" & Record1.Trim().ToUpper() == Record2.Trim().ToUpper()) goodTransform = true;

                // Any record running exactly FROM to TO supplies the parameters, and since the
                // blocks run in order, a matching Record2 overrides a matching Record1. A direct
                // match whose parameter part does not split into seven values returns status 86.
                if (Record1.Trim() != "")
                {
                    var aRecParts = Record1.Split(',');
                    if (aRecParts.Length > 1)
                    {
                        var FROMPart = aRecParts[0].Trim().ToUpper();
                        var TOPart = aRecParts[1].Trim().ToUpper();
                        if (FROMPart == FROM.Trim().ToUpper())
                        {
                            if (TOPart == TO.Trim().ToUpper())
                            {
                                goodTransform = true;
                                if (aRecParts.Length >= 3)
                                {
                                    string[] bParts;
                                    bParts = aRecParts[2].Split('|');
                                    if (bParts.Length != 7)
                                    {
                                        bStatus = "86";
                                        return;
                                    }
                                    else
                                    {
                                        aRx = bParts[0];
                                        aRy = bParts[1];
                                        aRz = bParts[2];
                                        aTx = bParts[3];
                                        aTy = bParts[4];
                                        aTz = bParts[5];
                                        aScale = bParts[6];
                                    }
                                }
                            }
                        } // CONTINUE WITH Record2
                    }
                }

                if (Record2.Trim() != "")
                {
                    var aRecParts = Record2.Split(',');
                    if (aRecParts.Length > 1)
                    {
                        var FROMPart = aRecParts[0].Trim().ToUpper();
                        var TOPart = aRecParts[1].Trim().ToUpper();
                        if (FROMPart == FROM.Trim().ToUpper())
                        {
                            if (TOPart == TO.Trim().ToUpper())
                            {
                                goodTransform = true;
                                if (aRecParts.Length >= 3)
                                {
                                    string[] bParts;
                                    bParts = aRecParts[2].Split('|');
                                    if (bParts.Length != 7)
                                    {
                                        bStatus = "86";
                                        return;
                                    }
                                    else
                                    {
                                        aRx = bParts[0];
                                        aRy = bParts[1];
                                        aRz = bParts[2];
                                        aTx = bParts[3];
                                        aTy = bParts[4];
                                        aTz = bParts[5];
                                        aScale = bParts[6];
                                    }
                                }
                            }
                        }
                    }
                }

                // used if Record1 is empty
                if (Record1.Trim() == "" & Record2.Trim() != "")
                {
                    var aRecParts = Record2.Split(',');
                    if (aRecParts.Length > 1)
                    {
                        var FROMPart = aRecParts[0].Trim().ToUpper();
                        var TOPart = aRecParts[1].Trim().ToUpper();
                        if (FROMPart == FROM.Trim().ToUpper())
                        {
                            if (TOPart == TO.Trim().ToUpper())
                            {
                                goodTransform = true;
                                if (aRecParts.Length >= 3)
                                {
                                    string[] bParts;
                                    bParts = aRecParts[2].Split('|');
                                    if (bParts.Length != 7)
                                    {
                                        bStatus = "86";
                                        return;
                                    }
                                    else
                                    {
                                        aRx = bParts[0];
                                        aRy = bParts[1];
                                        aRz = bParts[2];
                                        aTx = bParts[3];
                                        aTy = bParts[4];
                                        aTz = bParts[5];
                                        aScale = bParts[6];
                                    }
                                }
                            }
                        }
                    }
                }

                // used if Record2 is empty
                if (Record2.Trim() == "" & Record1.Trim() != "")
                {
                    var aRecParts = Record1.Split(',');
                    if (aRecParts.Length > 1)
                    {
                        var FROMPart = aRecParts[0].Trim().ToUpper();
                        var TOPart = aRecParts[1].Trim().ToUpper();
                        if (FROMPart == FROM.Trim().ToUpper())
                        {
                            if (TOPart == TO.Trim().ToUpper())
                            {
                                goodTransform = true;
                                if (aRecParts.Length >= 3)
                                {
                                    string[] bParts;
                                    bParts = aRecParts[2].Split('|');
                                    if (bParts.Length != 7)
                                    {
                                        bStatus = "86";
                                        return;
                                    }
                                    else
                                    {
                                        aRx = bParts[0];
                                        aRy = bParts[1];
                                        aRz = bParts[2];
                                        aTx = bParts[3];
                                        aTy = bParts[4];
                                        aTz = bParts[5];
                                        aScale = bParts[6];
                                    }
                                }
                            }
                        }
                    }
                }

                // Neither Record are the required ICS->Frame Transform
                if (!goodTransform)
                {
                    aRx = "";
                    aRy = "";
                    aRz = "";
                    aTx = "";
                    aTy = "";
                    aTz = "";
                    aScale = "";
                    // we need to combine two records to get the reqd transform
                    bool AlwaysShowStatMsg = false;
                    int aStatus = 0;
                    // AlwaysShowStatMsg is false, so an accepted combined fit is appended to the
                    // clipboard rather than shown in a message box.
                    Combine2Transforms(AlwaysShowStatMsg, Record1, Record2,
                                out aRx, out aRy, out aRz, out aTx, out aTy, out aTz, out aScale, out aStatus);
                    if (aStatus != 0)
                    {
                        MessageBox.Show("Problem2 allocating selected Frame as Active, Procedure Terminated.");
                        bStatus = "86";
                        return;
                    }
                }

                // Parameters are returned in the order Rx, Ry, Rz, Tx, Ty, Tz, Scale.
                theTransformParams.Add(aRx);
                theTransformParams.Add(aRy);
                theTransformParams.Add(aRz);
                theTransformParams.Add(aTx);
                theTransformParams.Add(aTy);
                theTransformParams.Add(aTz);
                theTransformParams.Add(aScale);

                TransformEVBERA.Class_Transform aTransform = new TransformEVBERA.Class_Transform();
                // One-element arrays are reused for every point. Each point goes into
                // Frame1Points[0], CalcXYZpFromXYZn fills Frame2PointsCalcd[0], and the result is
                // read back before the next point overwrites it.
                aTransform.Frame1Points = new string[1];  // Frame1 = Active Frame
                aTransform.strScale = aScale;
                aTransform.strTx = aTx;
                aTransform.strTy = aTy;
                aTransform.strTz = aTz;
                aTransform.strRxDeg = aRx;
                aTransform.strRyDeg = aRy;
                aTransform.strRzDeg = aRz;
                aTransform.Frame2PointsCalcd = new string[1];
                aTransform.Frame2PointsCalcd[0] = "";

                //Transform Coordinates from ICS to ActiveFrameName
                for (int jj = 0; jj < theICSpoints.Count; jj++)
                {
                    // List:  PointName | X_Of_XYZ | Y_Of_XYZ | Z_Of_XYZ
                    string[] xyz_Parts = theICSpoints[jj].Split('|');
                    // Coordinates are passed on as the raw text between the pipes, spaces
                    // included.
                    if (xyz_Parts.Length > 3)
                    {
                        string ptname = xyz_Parts[0];
                        aTransform.Frame1Points[0] = xyz_Parts[1] + "," + xyz_Parts[2] + "," + xyz_Parts[3];
                        aTransform.CalcXYZpFromXYZn();
                        string[] caFrame2PointsCalcd = new string[1];
                        caFrame2PointsCalcd = aTransform.Frame2PointsCalcd;
                        string[] cbxyz_Parts = caFrame2PointsCalcd[0].Split(',');
                        string cX2 = cbxyz_Parts[0];
                        string cY2 = cbxyz_Parts[1];
                        string cZ2 = cbxyz_Parts[2];
                        // Output keeps the input name text and the " | " layout, e.g. "P1 | 1.0 |
                        // 2.0 | 3.0".
                        theFRAMEpoints.Add(ptname + " | " + cX2 + " | " + cY2 + " | " + cZ2);
                    }
                }
            }
        }



        /// <summary>
        /// Reports whether a usable transform from PickedSta to PickedFrame is available and
        /// returns the tie records found. Equal names count as existing without reading the
        /// database, and an empty name returns false. Otherwise the records are read with spaces
        /// removed. The transform exists when both records are identical with seven non-empty
        /// parameters, or when either record runs directly from PickedSta to PickedFrame with seven
        /// non-empty parameters.
        /// </summary>
        public void DoesTransformAlreadyExist(string PickedSta, string PickedFrame,
                                   out bool TransformAlreadyExists, out string Record1, out string Record2)
        {
            Record1 = ""; Record2 = "";
            TransformAlreadyExists = false;

            PickedSta = PickedSta.Trim().ToUpper();
            PickedFrame = PickedFrame.Trim().ToUpper();

            if (PickedSta == "") return;
            if (PickedFrame == "") return;

            string FROM = PickedSta;
            string TO = PickedFrame;
            // Names are compared after trimming and upper-casing, so "ics3" and "ICS3" are the
            // same frame.
            if (FROM.Trim().ToUpper() == TO.Trim().ToUpper())
            {
                TransformAlreadyExists = true;
            }
            else
            {
                FindFrameTransformTieRecords(FROM, TO, out Record1, out Record2);
                if (string.IsNullOrEmpty(Record1)) Record1 = "";
                if (string.IsNullOrEmpty(Record2)) Record2 = "";

                TransformAlreadyExists = false;

                // With neither record found, the answer stays false.
                if (Record1.Trim() == "" & Record2.Trim() == "") return;

                // Records may be padded with spaces, remove them

                Record1 = Record1.Replace(" ", "");
                Record2 = Record2.Replace(" ", "");
                // Identical records mean that one tie record satisfied both scans in
                // FindFrameTransformTieRecords; it is accepted once all seven parameters are
                // present.
                if (Record1.Trim().ToUpper() == Record2.Trim().ToUpper())
                {
                    string[] aRecPart = Record1.Split(',');
                    if (aRecPart.Length >= 3)
                    {
                        string[] bParts;
                        bParts = aRecPart[2].Split('|');
                        if (bParts.Length == 7)
                        {
                            bool AllPartsSet = true;
                            for (int j = 0; j < bParts.Length; j++)
                            {
                                // AllPartsSet ends true only when all seven values are non-empty,
                                // and that is what marks the transform as existing.
                                if (string.IsNullOrEmpty(bParts[j].Trim())) { AllPartsSet = false; break; }
                            }
                            if (AllPartsSet) TransformAlreadyExists = true;
                        }
                    }

                    aRecPart = Record2.Split(',');
                    if (aRecPart.Length >= 3)
                    {
                        string[] bParts;
                        bParts = aRecPart[2].Split('|');
                        if (bParts.Length == 7)
                        {
                            bool AllPartsSet = true;
                            for (int j = 0; j < bParts.Length; j++)
                            {
                                if (string.IsNullOrEmpty(bParts[j].Trim())) { AllPartsSet = false; break; }
                            }
                            if (AllPartsSet) TransformAlreadyExists = true;
                        }
                    }
                }

                // A direct record has FROM and TO equal to the requested names, e.g.
                // ICS3,COM_3,... when asking for ICS3 to COM_3.
                if (Record1.Trim() != "")
                {
                    var aRecParts = Record1.Split(',');
                    if (aRecParts.Length > 1)
                    {
                        var FROMPart = aRecParts[0].Trim().ToUpper();
                        var TOPart = aRecParts[1].Trim().ToUpper();
                        if (FROMPart == FROM.Trim().ToUpper())
                        {
                            if (TOPart == TO.Trim().ToUpper())
                            {
                                if (aRecParts.Length >= 3)
                                {
                                    string[] bParts;
                                    bParts = aRecParts[2].Split('|');
                                    if (bParts.Length == 7)
                                    {
                                        bool AllPartsSet = true;
                                        for (int j = 0; j < bParts.Length; j++)
                                        {
                                            if (string.IsNullOrEmpty(bParts[j].Trim())) { AllPartsSet = false; break; }
                                        }
                                        if (AllPartsSet) TransformAlreadyExists = true;
                                    }
                                }
                            }
                        }
                    }
                }

                if (Record2.Trim() != "")
                {
                    var aRecParts = Record2.Split(',');
                    if (aRecParts.Length > 1)
                    {
                        var FROMPart = aRecParts[0].Trim().ToUpper();
                        var TOPart = aRecParts[1].Trim().ToUpper();
                        if (FROMPart == FROM.Trim().ToUpper())
                        {
                            if (TOPart == TO.Trim().ToUpper())
                            {
                                if (aRecParts.Length >= 3)
                                {
                                    string[] bParts;
                                    bParts = aRecParts[2].Split('|');
                                    if (bParts.Length == 7)
                                    {
                                        bool AllPartsSet = true;
                                        for (int j = 0; j < bParts.Length; j++)
                                        {
                                            if (string.IsNullOrEmpty(bParts[j].Trim())) { AllPartsSet = false; break; }
                                        }
                                        if (AllPartsSet) TransformAlreadyExists = true;
                                    }
                                }
                            }
                        }
                    }
                }

                // used if Record1 is empty
                if (Record1.Trim() == "" & Record2.Trim() != "")
                {
                    var aRecParts = Record2.Split(',');
                    if (aRecParts.Length > 1)
                    {
                        var FROMPart = aRecParts[0].Trim().ToUpper();
                        var TOPart = aRecParts[1].Trim().ToUpper();
                        if (FROMPart == FROM.Trim().ToUpper())
                        {
                            if (TOPart == TO.Trim().ToUpper())
                            {
                                if (aRecParts.Length >= 3)
                                {
                                    string[] bParts;
                                    bParts = aRecParts[2].Split('|');
                                    if (bParts.Length == 7)
                                    {
                                        bool AllPartsSet = true;
                                        for (int j = 0; j < bParts.Length; j++)
                                        {
                                            if (string.IsNullOrEmpty(bParts[j].Trim())) { AllPartsSet = false; break; }
                                        }
                                        if (AllPartsSet) TransformAlreadyExists = true;
                                    }
                                }
                            }
                        }
                    }
                }

                // used if Record2 is empty
                if (Record2.Trim() == "" & Record1.Trim() != "")
                {
                    var aRecParts = Record1.Split(',');
                    if (aRecParts.Length > 1)
                    {
                        var FROMPart = aRecParts[0].Trim().ToUpper();
                        var TOPart = aRecParts[1].Trim().ToUpper();
                        if (FROMPart == FROM.Trim().ToUpper())
                        {
                            if (TOPart == TO.Trim().ToUpper())
                            {
                                if (aRecParts.Length >= 3)
                                {
                                    string[] bParts;
                                    bParts = aRecParts[2].Split('|');
                                    if (bParts.Length == 7)
                                    {
                                        bool AllPartsSet = true;
                                        for (int j = 0; j < bParts.Length; j++)
                                        {
                                            if (string.IsNullOrEmpty(bParts[j].Trim())) { AllPartsSet = false; break; }
                                        }
                                        if (AllPartsSet) TransformAlreadyExists = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Builds a per-station inventory of frames and points, one inner list per station, holding
        /// distinct, sorted lines "station, FRAME, name" or "station, POINT, name". A record is a
        /// FRAME when its point name is empty or ':' and its frame is a user frame (not ICS or
        /// COM_), unless its Notes contain TRANSFORM_TIE:. It is a POINT when it has a point name,
        /// a frame name and both Transform FROM and TO. Station 0 and records without an integer
        /// station are left out, and stations are ordered as text.
        /// </summary>
        public void EntityInventory(string DBfilespec, out List<List<string>> matrixInventory)
        {
            // get an Entity Inventory, grouped per station
            matrixInventory = new List<List<string>>(); 
            List<string> correctedList = new List<string>();

            if (DBfilespec.Trim() == "")
            {
                MessageBox.Show("No DataBase; Procedure Terminated."); return;
            }

            if (!File.Exists(DBfilespec))
            {
                MessageBox.Show("DataBase NOT Found; Procedure Terminated."); return;
            }

            FileDb aDB = new FileDb();
            aDB.Open(DBfilespec);

            // OK{good}, DB filespec is good

            //variable field names used
            string[] FIELDSlist = new string[] {"StationNum","PointName","FrameName",
                                                "Transform FROM","Transform TO","H | V | D","Notes"};
            string[] SortFIELDS = new string[] {"StationNum","PointName","FrameName",
                                                "Transform FROM","Transform TO","H | V | D","Notes"};
            bool includeIndex = false;
            Table aTbl = aDB.SelectAllRecords(FIELDSlist, SortFIELDS, includeIndex);

            // Build list
            List<string> inventoryList = new List<string>();
            inventoryList = aTbl.ConvertAll(p => p.ToString()).ToList();
            inventoryList = inventoryList.ConvertAll(p => p.Replace("\r\n", ","));
            inventoryList = inventoryList.ConvertAll(p => p.Replace("StationNum:", ""));
            inventoryList = inventoryList.ConvertAll(p => p.Replace("PointName:", ""));
            inventoryList = inventoryList.ConvertAll(p => p.Replace("FrameName:", ""));
            inventoryList = inventoryList.ConvertAll(p => p.Replace("Transform FROM:", ""));
            inventoryList = inventoryList.ConvertAll(p => p.Replace("Transform TO:", ""));
            inventoryList = inventoryList.ConvertAll(p => p.Replace("H | V | D:", ""));
            inventoryList = inventoryList.ConvertAll(p => p.Replace(" ", ""));

            // Stations are compared as text here, so "10" comes before "9"; the grouping below
            // does not depend on this order.
            inventoryList.Sort((a, b) => string.Compare(a.Split(',').ElementAt(0), b.Split(',').ElementAt(0)));

            aDB.Close();

            // get distinct stations in order of subject appearance
            foreach (string aRecIn in inventoryList)
            {
                string[] aParts = aRecIn.Split(',');

                int aInteg = -1;
                bool boolOk1 = int.TryParse(aParts[0], out aInteg);
                if (boolOk1)
                {
                    string FrameOrFrameNamePt = "";
                    string PtNameo = aParts[1].Trim().ToUpper();
                    string FrameNameo = aParts[2].Trim().ToUpper();
                    // Notes is the seventh field and keeps its label, so the TIE test uses
                    // Contains on the upper-cased text.
                    if ((PtNameo == ":" | PtNameo == "") & (FrameNameo != "" & FrameNameo != ":") & !FrameNameo.StartsWith("ICS") & !FrameNameo.StartsWith("COM_"))
                    {
                        // Point is a "FRAME"
                        string aNote2 = aParts[6].Trim().ToUpper();

                        // Filter out TIEs
                        if (aNote2.Contains("Transform_TIE:".ToUpper()))
                        {
                            // Do Nothing..
                        }
                        else
                        {
                            correctedList.Add(aInteg.ToString() + ", FRAME, " + aParts[2]); // tag the 1st listed FrameName                            
                        }
                    }
                    else
                    {
                        // Point is a "POINT"
                        string aO2 = aParts[3].Trim().ToUpper();
                        string aT2 = aParts[4].Trim().ToUpper();
                        if (PtNameo != ":" & PtNameo != "" & (FrameNameo != "" & FrameNameo != ":") & (aO2 != "" & aT2 != ""))
                        {
                            correctedList.Add(aInteg.ToString() + ", POINT, " + aParts[1]); //tag the PtName
                        }
                    }
                }
            }

            string STATIONS = "";
            for (int i = 0; i < correctedList.Count; i++)
            {
                string[] aParts = correctedList[i].Split(',');
                int aInteg = -1;
                int.TryParse(aParts[0], out aInteg);
                if (aInteg > 0)
                {
                    // Each station is wrapped as "| n |" before the Contains test, so station 1 is
                    // not mistaken for part of station 11; the bars are removed afterwards.
                    string aTxt = "| " + aInteg.ToString().Trim() + " |";
                    if (!STATIONS.Contains(aTxt))
                    {
                        if (STATIONS == "")
                        {
                            STATIONS = aTxt;
                        }
                        else
                        {
                            STATIONS = STATIONS + "," + aTxt;
                        }
                    }
                }
            }

            STATIONS = STATIONS.Replace("|", "");
            List<string> theStaNums = new List<string>();
            string[] STATIONSx = STATIONS.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < STATIONSx.Length; i++)
            {
                theStaNums.Add(STATIONSx[i].Trim());
            }
            // Station numbers are sorted as strings, so 12 is listed before 3.
            theStaNums.Sort((a, b) => string.Compare(a, b));

            matrixInventory = new List<List<string>>();
            List<string> StaRecs = new List<string>();
            for (int j2 = 0; j2 < theStaNums.Count; j2++)
            {
                // return matrix of same station nums
                int aSta = Convert.ToInt32(theStaNums[j2]);
                string aStaStr = aSta.ToString().Trim();
                for (int k2 = 0; k2 < correctedList.Count; k2++)
                {
                    string aRec = correctedList[k2];
                    string[] bParts = aRec.Split(',');
                    if (bParts.Length < 1) continue;

                    //get out only the stations pertaining to this set
                    string aSta2 = bParts[0].Trim();
                    if (aSta2 == aStaStr)
                    {
                        StaRecs.Add(aRec);
                    }
                }

                // Duplicates within a station are removed and the rest sorted only when there are
                // two or more lines. A station with no lines adds no inner list.
                if (StaRecs.Count >= 2)
                {
                    List<string> cleanList = StaRecs.Distinct().Select(o => o).ToList();
                    StaRecs = new List<string>();
                    StaRecs = cleanList;
                    StaRecs.Sort();
                }

                if (StaRecs.Count >= 1) matrixInventory.Add(StaRecs);
                StaRecs = new List<string>();   
            }
        }



        /// <summary>
        /// Builds a flat inventory of frames, measured points, entities and user distances, each
        /// line reading "station, TYPE, name,  value,  notes". Record text is normalised, and the
        /// last field is moved to the front, parsed as the index, used to order the records, then
        /// dropped. Each record is classified by its names and its Notes prefix. The result is
        /// ordered by station number, then by type text, with exact duplicates removed. Distance
        /// records have no integer station, carry station -1 and sort first.
        /// </summary>
        public void EntityInventory2(string DBfilespec, out List<string> matrixInventory)
        {
            // Sideways inventory method
            matrixInventory = new List<string>();
            List<string> correctedList = new List<string>();

            if (DBfilespec.Trim() == "")
            {
                MessageBox.Show("No DataBase; Procedure Terminated."); return;
            }

            if (!File.Exists(DBfilespec))
            {
                MessageBox.Show("DataBase NOT Found; Procedure Terminated."); return;
            }

            FileDb aDB = new FileDb();
            aDB.Open(DBfilespec);

            // OK{good}, DB filespec is good

            //variable field names used
            string[] FIELDSlist = new string[] {"StationNum","PointName","FrameName", "Xfr | Yfr | Zfr",
                                                "Transform FROM","Transform TO","H | V | D","Notes"};
            string[] SortFIELDS = new string[] {"StationNum","PointName","FrameName","Xfr | Yfr | Zfr",
                                                "Transform FROM","Transform TO","H | V | D","Notes"};
            bool includeIndex = true;
            Table aTbl = aDB.SelectAllRecords(FIELDSlist, SortFIELDS, includeIndex);

            // Build list
            List<string> inventoryList = new List<string>();
            inventoryList = aTbl.ConvertAll(p => p.ToString()).ToList();
            // Commas inside field values become " | " before the line breaks become commas, so
            // only field boundaries split later; the space pass then shortens them to "|".
            inventoryList = inventoryList.ConvertAll(p => p.Replace(",", " | "));
            inventoryList = inventoryList.ConvertAll(p => p.Replace("\r\n", ","));
            inventoryList = inventoryList.ConvertAll(p => p.Replace("index:", ""));
            inventoryList = inventoryList.ConvertAll(p => p.Replace("StationNum:", ""));
            inventoryList = inventoryList.ConvertAll(p => p.Replace("PointName:", ""));
            inventoryList = inventoryList.ConvertAll(p => p.Replace("FrameName:", ""));
            inventoryList = inventoryList.ConvertAll(p => p.Replace("Xfr | Yfr | Zfr:", ""));
            inventoryList = inventoryList.ConvertAll(p => p.Replace("Transform FROM:", ""));
            inventoryList = inventoryList.ConvertAll(p => p.Replace("Transform TO:", ""));
            inventoryList = inventoryList.ConvertAll(p => p.Replace("H | V | D:", ""));
            inventoryList = inventoryList.ConvertAll(p => p.Replace(" ", ""));

            // Build a list ordered by Station #
            List<string> fromSiewaysList = new List<string>();
            string aTxt;
            for (int i = 0; i < inventoryList.Count; i++)
            {
                string[] aParts = inventoryList[i].Split(',');
                int nParts = aParts.Length;
                // Rotation example: "a,b,c,17" becomes "17,a,b,c".
                string rotatedRec = aParts[nParts - 1];
                for (int j = 0; j < nParts; j++)
                {
                    if (j == nParts - 1) break;
                    rotatedRec = rotatedRec + "," + aParts[j];
                }
                fromSiewaysList.Add(rotatedRec);
            }

            //Name=Value Pairs - Sorted by Station Number
            inventoryList = new List<string>();
            inventoryList = fromSiewaysList;
            fromSiewaysList = new List<string>();
            // int.Parse orders by the numeric index, so 9 comes before 10; a non-numeric first
            // field throws here.
            inventoryList = inventoryList.OrderBy(g => int.Parse(g.Split(',')[0])).ToList();

            // The index is dropped again, leaving the fields in their selected order: station,
            // name, frame, XYZ, FROM, TO, H | V | D, Notes.
            for (int i = 0; i < inventoryList.Count; i++)
            {
                string[] aParts = inventoryList[i].Split(',');
                aTxt = "";
                for (int j = 0; j < aParts.Length; j++)
                {
                    if (j == 0)
                    {
                        //skip it
                    }
                    else
                    {
                        if (j == (aParts.Length - 1))
                        {
                            aTxt = aTxt + aParts[j];
                        }
                        else
                        {
                            aTxt = aTxt + aParts[j] + ",";
                        }
                    }
                }
                fromSiewaysList.Add(aTxt);
            }
            inventoryList = new List<string>();
            inventoryList = fromSiewaysList;
            fromSiewaysList = new List<string>();

            aDB.Close();

            //-----  {${},POINT,p611,ICS7,-6.486868319 | 12.773565568 | -10.584171974,Notes:frmMeasure}

            // get distinct stations in order of subject appearance
            for(int i=0;i<inventoryList.Count;i++)
            {
                var aRec = inventoryList[i];
                var aParts = aRec.Split(',');
                // Notes is the eighth field and keeps its "Notes:" label, which is why the type
                // tests compare against upper-cased "NOTES:..." prefixes.
                string aNotes = aParts[7].Trim().ToUpper();
                int aInteg = -1;
                bool boolOk1 = int.TryParse(aParts[0], out aInteg);
                if (boolOk1)
                {
                    string FrameOrFrameNamePt = "";
                    string PtNameo = aParts[1].Trim().ToUpper();
                    string FrameNameo = aParts[2].Trim().ToUpper();

                    if ((PtNameo == ":" | PtNameo == "") & (FrameNameo != "" & FrameNameo != ":") & !FrameNameo.StartsWith("ICS") & !FrameNameo.StartsWith("COM_"))
                    {
                        //Filter out TIEs
                        if (aNotes.Contains("Transform_TIE:".ToUpper()))
                        {
                            // Do Nothing..
                        }
                        else
                        {
                            correctedList.Add(aInteg.ToString() + ", FRAME, " + aParts[2] + ",  " + aParts[3] + ",  " + aNotes); // tag the 1st listed FrameName
                        }

                    }
                    else
                    {
                        //Point is a "POINT"
                        string aO2 = aParts[4].Trim().ToUpper();
                        string aT2 = aParts[5].Trim().ToUpper();
                        // Measured points and entities are told apart only by their Notes prefix;
                        // a point with neither prefix is not listed.
                        if (aNotes.Trim().ToUpper().StartsWith("Notes:frmMeasure".ToUpper()))
                        {
                            correctedList.Add(aInteg.ToString() + ", POINT, " + aParts[1] + ",  " + aParts[3] + ",  " + aNotes); //tag the PtName
                        }
                        if (aNotes.Trim().ToUpper().StartsWith("Notes:Entity".ToUpper()))
                        {
                            correctedList.Add(aInteg.ToString() + ", ENTITY, " + aParts[1] + ",  " + aParts[3] + ",  " + aNotes); //tag the PtName
                        }
                    }
                }
                else
                {
                    // user distance records
                    if (aNotes.Trim().ToUpper().StartsWith("Notes:UserDISTANCE".ToUpper()))
                    {
                        // A user distance keeps its data in the H | V | D field as five
                        // colon-separated parts, a name and four values, listed as "name, v1 | v2
                        // | v3 | v4"; other shapes are skipped.
                        string[] aDistParts = aParts[6].Split(':');
                        if (aDistParts.Length == 5)
                        {
                            string aDistName = aDistParts[0];
                            string aDistValues = aDistParts[1] + " | " + aDistParts[2] + " | " + aDistParts[3] + " | " + aDistParts[4];
                            correctedList.Add(aInteg.ToString() + ", DISTANCE, " + aDistName + ",  " + aDistValues + ",  " + aNotes);
                        }
                    }
                }
                
            }

            //build station number list
            aTxt = "";
            for (int i = 0; i < correctedList.Count; i++)
            {
                string aRec = correctedList[i];
                string[] aParts = aRec.Split(',');
                int aInteg = -1;
                int.TryParse(aParts[0], out aInteg);
                if (aInteg > -1)
                {
                    string bTxt = "| " + aInteg.ToString().Trim() + " |";
                    if (!aTxt.Contains(bTxt))
                    {
                        if (aTxt == "")
                        {
                            aTxt = bTxt;
                        }
                        else
                        {
                            aTxt = aTxt + "," + bTxt;
                        }
                    }
                }
            }

            aTxt = aTxt.Replace("|", "");
            List<string> listStations = new List<string>();
            string[] stationsx = aTxt.Split(',');
            for (int i = 0; i < stationsx.Length; i++)
            {
                listStations.Add(stationsx[i].Trim());
            }
            listStations.Sort((a, b) => string.Compare(a, b));

            // get an Inventory ordered by station, then by type
            correctedList = correctedList.OrderBy(g => Convert.ToInt32(g.Split(',')[0])).ThenBy(g => g.Split(',')[1]).ToList();
            correctedList = correctedList.Select(g => g).Distinct().ToList();
            matrixInventory = correctedList;
        }

        /// <summary>
        /// Scales the plane coefficients A, B, C, D by 1/√(A²+B²+C²) so that the normal (A, B, C)
        /// has unit length. Example: (3, 4, 0, 10) has norm 5 and becomes (0.6, 0.8, 0, 2). With an
        /// all-zero normal, double division gives infinity instead of an exception, so A, B and C
        /// become NaN and Status stays empty.
        /// </summary>
        public void NormalizePlane(ref double Ap, ref double Bp, ref double Cp, ref double Dp, out string Status)
        {
            Status = "";
            try
            {
                double Norm0 = Ap * Ap + Bp * Bp + Cp * Cp;
                double InvNorm = Math.Sqrt(1 / Norm0);
                Ap = Ap * InvNorm;
                Bp = Bp * InvNorm;
                Cp = Cp * InvNorm;
                Dp = Dp * InvNorm;
            }
            catch
            {
                Status = "86";
            }
        }


        /// <summary>
        /// Opens a file shipped in the program folder (Application.StartupPath plus
        /// aFileSpecToShow) with the application registered for its type, through shell execution.
        /// A missing file shows its full path and returns. An exception while starting it shows a
        /// message saying a reader for .PDF files is needed.
        /// </summary>
        public void ShowUserAnEXEfolderFile(string aFileSpecToShow)
        {
            // Launch user-requested {and installed with program} help file
            string strFileSpec = aFileSpecToShow;

            string aTxType = ".PDF";    //File types being used here 

            try
            {
                string aPath = Application.StartupPath.ToString();
                string FullPrimaryFilespec = aPath + "\\" + strFileSpec;

                if (!File.Exists(FullPrimaryFilespec))
                {
                    string aTxt2 = "Unable to find your selected Help file:\r\n";
                    aTxt2 = aTxt2 + "      " + FullPrimaryFilespec + "\r\n";
                    aTxt2 = aTxt2 + "\r\n";
                    aTxt2 = aTxt2 + "Contact your TelreTro supplier to obtain subject file.";
                    MessageBox.Show(aTxt2);
                    return;
                }

                ProcessStartInfo aTopHelpProcSTARTup_Info = new ProcessStartInfo();
                aTopHelpProcSTARTup_Info.FileName = FullPrimaryFilespec;
                aTopHelpProcSTARTup_Info.UseShellExecute = true;
                Process.Start(aTopHelpProcSTARTup_Info);
            }
            catch
            {
                string aTxt3 = "Problem encountered displaying:\r\n";
                aTxt3 = aTxt3 + "      " + strFileSpec + "\r\n";
                aTxt3 = aTxt3 + "\r\n";
                aTxt3 = aTxt3 + "Insure you have an application Installed on your system designed to:\r\n";
                aTxt3 = aTxt3 + "  read/display this files of type:  " + aTxType;
                MessageBox.Show(aTxt3);
            }
        }


        /// <summary>
        /// Removes repeated names from "name,x,y,z" records and reports how far each repeat lies
        /// from the first record of that name. The list is sorted, the first record of each name is
        /// kept, and each later one is measured against it and blanked. For example, A,0,0,0
        /// followed by A,0,0,0.5 keeps the first and adds "A , 0.5" to DeltaStats. The caller's
        /// list is left unchanged because sorting makes a new list, and blank records are dropped
        /// from the output.
        /// </summary>
        public void RemoveDupNamesAtNameXnYnZn(List<string> InList,
                    out List<string> OutList, out List<string> DeltaStats)
        {
            // Removes duplicate Names from record set;
            //   and gathers record of distances between similar names.

            OutList = new List<string>();

            // records:  Name,xn,yn,zn

            InList = InList.OrderBy(g => g).ToList();

            string[] aOld = new string[] { };
            string aOldName = "";
            int Max = InList.Count;

            DeltaStats = new List<string>();
            for (int i = 0; i < Max; i++)
            {
                // aParts {name, x, y, z}
                string aRec = InList[i];
                string[] aParts = aRec.Split(',');

                try
                {
                    // Blank records are passed over and removed at the end; a record whose name
                    // part is blank is kept but never used as a reference.
                    if (aRec.Trim() != "")
                    {
                        string aRecName = aParts[0].Trim().ToUpper();
                        if (aRecName.Trim() != "")
                        {
                            // A new name, or the first record, becomes the reference and is kept.
                            if (aOldName.Trim() == "" | (aOldName.Trim().ToUpper() != aRecName.Trim().ToUpper()))
                            {
                                aOldName = aRecName;
                                aOld = aParts;
                                continue;
                            }
                        }
                        else
                        {
                            continue;
                        }

                        string aRecNameAt = InList[i];
                        if (aRecNameAt.Trim() == "") continue;

                        string[] bParts;
                        bParts = aRecNameAt.Split(',');

                        string bNextName = bParts[0].Trim().ToUpper();
                        if (bNextName == aOldName)
                        {
                            double atDelta = Math.Sqrt(Math.Pow((Convert.ToDouble(aOld[1]) - Convert.ToDouble(bParts[1])), 2) + Math.Pow((Convert.ToDouble(aOld[2]) - Convert.ToDouble(bParts[2])), 2) + Math.Pow((Convert.ToDouble(aOld[3]) - Convert.ToDouble(bParts[3])), 2));
                            DeltaStats.Add(aRecName + " , " + atDelta);
                            InList[i] = "";
                        }
                        else
                        {
                            aOldName = "";
                            continue;
                        }
                    }
                }
                catch
                {
                }
            }

            // Nulls are removed before the blank test, so Trim is never called on a null entry.
            InList.RemoveAll(rec => rec == null);
            InList.RemoveAll(rec => rec.Trim() == "");

            OutList = InList;
        }
    }
}
