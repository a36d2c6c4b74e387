/*
 * Computes the transform that carries one station's measured points into another station's frame,
 * using a file-based point database. CalcStation finds the names the two stations share and reads
 * each station's name-and-coordinate rows with GetICS_PtnameXYZ. It pairs those rows into two
 * temporary files through PtsMatched2Files, removes repeated names and hands the files to
 * CalcStaTransform. That method runs a Horn estimate, then a non-linear regression seeded from it
 * and from any user-fixed values, scores both by per-point 3D distances and keeps one result in
 * UseThisTransform and the shared engine instance. StatusMsgToNum turns status text into numeric
 * codes that steer that choice, while GenAComSysBP and the other readers query the same database
 * for point lists and chains of linked stations.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TransformEVBERA;
using CommonPtsDLL2;
using FileDbNs;
using FileDbEVBERA3;

namespace GenComSysDLL
{
    /// <summary>
    /// Holds state between calls: the last Horn and regression parameter strings, the chosen method
    /// name and one transform engine instance. Concurrent calls on one object would overwrite each
    /// other's fields.
    /// </summary>
    public class GenComSys
    {
        /// <summary>
        /// Trimmed copies of the two input paths, set by CalcStaTransform and compared ignoring
        /// case so the same file is not used for both frames.
        /// </summary>
        string Frame1Filespec = "";
        string Frame2Filespec = "";
        /// <summary>
        /// Set to "'nlr'" or "'horn'", quotes included, at the end of CalcStaTransform; CalcStation
        /// copies it to its out parameter.
        /// </summary>
        string UseThisTransform = "";
        /// <summary>
        /// The seven nlreg_* strings receive the regression's scale, translations and rotations.
        /// Blank results are replaced by "1" for scale and by a single space for the others,
        /// together with a problem status.
        /// </summary>
        private string nlreg_Scale = ""; // 'Updated' var. Result = NLREG.
        private string nlreg_aTx = ""; // 'Updated' var. Result = NLREG.
        private string nlreg_aTy = ""; // 'Updated' var. Result = NLREG.
        private string nlreg_aTz = ""; // 'Updated' var. Result = NLREG.
        private string nlreg_aRx = ""; // 'Updated' var. Result = NLREG.
        private string nlreg_aRy = ""; // 'Updated' var. Result = NLREG.
        private string nlreg_aRz = ""; // 'Updated' var. Result = NLREG.
        /// <summary>
        /// The seven HORN_* strings keep the Horn estimate exactly as printed in the report, with
        /// rotations in degrees. They are written back into the engine when the Horn result is
        /// chosen.
        /// </summary>
        private string HORN_Scale = ""; // 'Updated' var. Result = HORN.
        private string HORN_aTx = ""; // 'Updated' var. Result = HORN.
        private string HORN_aTy = ""; // 'Updated' var. Result = HORN.
        private string HORN_aTz = ""; // 'Updated' var. Result = HORN.
        private string HORN_aRx = ""; // 'Updated' var. Result = HORN.
        private string HORN_aRy = ""; // 'Updated' var. Result = HORN.
        private string HORN_aRz = ""; // 'Updated' var. Result = HORN.
        /// <summary>
        /// One engine instance reused across calls. Its point arrays, In flags and values, and
        /// output strings are all overwritten during CalcStaTransform, and when that method runs to
        /// the end the engine is left holding the chosen parameters.
        /// </summary>
        private TransformEVBERA.Class_Transform aHornTransform = new TransformEVBERA.Class_Transform();


        /// <summary>
        /// Runs the full station-pair calculation. It needs at least three common points and at
        /// least three selected points, builds paired temporary files and calls CalcStaTransform,
        /// then returns its report, status, fits and method name. lstParametersInOut must hold at
        /// least fourteen entries (seven values, then seven flags), because CalcStaTransform
        /// indexes them directly.
        /// </summary>
        public void CalcStation(bool Bundling, List<string> NewPointsSelectedForCalc, string DBfilespec, int StaANum, int StaBNum, ref List<string> lstParametersInOut, out string txtResults_Text, ref string aStatusDLL, ref List<string> nlreg_Horn_VARS, ref List<string> lstFits, out string _UseThisTransform)
        {
            string txtResults_Text_Local = "";
            txtResults_Text = "";
            aStatusDLL = "";
            _UseThisTransform = "";
            // Bundling turns off the manual-request flag passed to FindCommonPts; without bundling
            // it stays true.
            bool RequestManual = true;
            CommonPtsDLL2.CommonPtsDLL CmnPtClass = new CommonPtsDLL2.CommonPtsDLL();

            List<string> AllCommonPts = new List<string>();
            string lstInstrs_Common_Pts = "";
            List<string> lstInstrs_CommonPts_All = new List<string>();
            if (Bundling) RequestManual = false;
            // FindCommonPts fills lstInstrs_Common_Pts with the names shared by stations A and B
            // as one comma-separated string. That string drives both the count check below and the
            // later matching in PtsMatched2Files.
            CmnPtClass.FindCommonPts(DBfilespec, AllCommonPts, StaANum, StaBNum, Bundling, RequestManual, "Measured or Calculated", "PointName", "StationNum", ref lstInstrs_Common_Pts, ref lstInstrs_CommonPts_All);
            if (lstInstrs_CommonPts_All.Count > 0)
                lstInstrs_CommonPts_All.RemoveAll(item => item == null);
            if (lstInstrs_CommonPts_All.Count > 0)   // remove empty strings
                lstInstrs_CommonPts_All.RemoveAll(item => item.Trim() == "");

            // at least 3 common pts needed
            string[] Common_Pts = lstInstrs_Common_Pts.Split(',');
            // Fewer than three names ends the call with the status that StatusMsgToNum maps to
            // code 111. For example "P1,P2" splits into two names and stops here; blank text also
            // stops here.
            if (lstInstrs_Common_Pts.Trim() == "" | Common_Pts.Count() < 3)
            {
                txtResults_Text = "";
                aStatusDLL = "DLL problem: 3 or more Common Points Required";
                return;
            }

            // GET2FILES ------------------
            bool RequestManual2 = true;
            if (Bundling) RequestManual2 = false;
            // Both database reads below pass station A as the base. As a result, only station A's
            // query gains the bundling clause on the COM_ frame name inside GetICS_PtnameXYZ.
            int aBaseSta = StaANum;
            List<string> lstICS_PtName_XYZ = new List<string>();
            // GetICS_PtnameXYZ returns the single entry "status86" when no record matches. That
            // entry has no commas, so the comma filter below drops it and leaves an empty list.
            GetICS_PtnameXYZ(aBaseSta, Bundling, DBfilespec, StaANum, RequestManual2, out lstICS_PtName_XYZ);
            if (lstICS_PtName_XYZ.Count > 0)
                lstICS_PtName_XYZ.RemoveAll(item => item == null);
            if (lstICS_PtName_XYZ.Count > 0)   // remove empty strings
                lstICS_PtName_XYZ.RemoveAll(item => item.Trim() == "");
            // Walks backward so RemoveAt does not shift entries still to be visited. Rows with
            // fewer than three commas cannot hold a name plus X, Y and Z.
            for (int j = lstICS_PtName_XYZ.Count - 1; j >= 0; j--)
            {
                int NumCommas1 = lstICS_PtName_XYZ[j].Count(f => f == ',');
                if (NumCommas1 < 3) { lstICS_PtName_XYZ.RemoveAt(j); continue; }
            }
            List<string> lstICS_PtName_XYZ2 = new List<string>();
            // Same read and cleanup for station B, still with station A passed as the base
            // station.
            GetICS_PtnameXYZ(aBaseSta, Bundling, DBfilespec, StaBNum, RequestManual2, out lstICS_PtName_XYZ2);
            if (lstICS_PtName_XYZ2.Count > 0)
                lstICS_PtName_XYZ2.RemoveAll(item => item == null);
            if (lstICS_PtName_XYZ2.Count > 0)   // remove empty strings
                lstICS_PtName_XYZ2.RemoveAll(item => item.Trim() == "");
            for (int j = lstICS_PtName_XYZ2.Count - 1; j >= 0; j--)
            {
                int NumCommas1 = lstICS_PtName_XYZ2[j].Count(f => f == ',');
                if (NumCommas1 < 3) { lstICS_PtName_XYZ2.RemoveAt(j); continue; }
            }
            // The user's selection is checked only after both reads. With two or fewer selected
            // points, PtsMatched2Files would keep nothing, so this guard stops a short selection
            // before empty files are made.
            if (NewPointsSelectedForCalc.Count < 3)
            {
                aStatusDLL = "DLL problem: 3 or more Common Points Required";
                return;
            }
            string StaAFilespec = "";
            string StaBFilespec = "";
            // Creates two temporary files with paired rows in the same order: A rows in the first,
            // B rows in the second. The paths come back in the out parameters and are deleted at
            // the end of this method.
            PtsMatched2Files(NewPointsSelectedForCalc, lstInstrs_Common_Pts, lstICS_PtName_XYZ, lstICS_PtName_XYZ2, out StaAFilespec, out StaBFilespec);

            // make sure A and B files have 1 entry per PointName
            var lines_A = new List<string>();
            // Each row is trimmed, stripped of every space and upper-cased before names are
            // compared. So "p 1,1,2,3" becomes "P1,1,2,3" and matches any other row named P1.
            lines_A = File.ReadAllLines(StaAFilespec).ToList();
            lines_A = lines_A.ConvertAll(d => d.Trim());
            lines_A = lines_A.ConvertAll(d => d.Replace(" ", ""));
            lines_A = lines_A.ConvertAll(d => d.ToUpper());
            // Every later row that starts with the same name plus a comma overwrites the current
            // row and is then blanked. With rows P1,1,1,1 / P2,5,5,5 / P1,9,9,9 the result is
            // P1,9,9,9 / P2,5,5,5. The last values win while the first position is kept.
            for (int i = 0; i < lines_A.Count; i++)
            {
                if (lines_A[i].Trim() != "")
                {
                    string[] split1 = lines_A[i].Split(',');
                    for (int j = i + 1; j < lines_A.Count; j++)
                    {
                        if (j < lines_A.Count)
                        {
                            string s = lines_A[j].Trim().ToUpper();
                            // The comma after the name keeps P1 from matching P10.
                            if (s.StartsWith(split1[0].Trim().ToUpper() + ","))
                            {
                                // found a duplicate; keep the ending one
                                lines_A[i] = s;
                                lines_A[j] = ""; // this entry to be later removed.
                            }
                        }
                    }
                }
            }
            // Blanked duplicates are removed here, before the cleaned rows are written back.
            if (lines_A.Count > 0) lines_A.RemoveAll(item => item == null);
            if (lines_A.Count > 0)   // remove empty strings
                lines_A.RemoveAll(item => item.Trim() == "");

            // Deleting and rewriting leaves the same temporary path in place for CalcStaTransform
            // to read.
            File.Delete(StaAFilespec);
            File.WriteAllLines(StaAFilespec, lines_A.ToArray());


            // Same cleanup for station B. A and B are deduplicated separately, so a name repeated
            // on one side only can leave the two files with different row counts, and
            // CalcStaTransform then returns without a result.
            var lines_B = new List<string>();
            lines_B = File.ReadAllLines(StaBFilespec).ToList();
            lines_B = lines_B.ConvertAll(d => d.Trim());
            lines_B = lines_B.ConvertAll(d => d.Replace(" ", ""));
            lines_B = lines_B.ConvertAll(d => d.ToUpper());
            for (int i = 0; i < lines_B.Count; i++)
            {
                if (lines_B[i].Trim() != "")
                {
                    string[] split1 = lines_B[i].Split(',');
                    for (int j = i + 1; j < lines_B.Count; j++)
                    {
                        if (j < lines_B.Count)
                        {
                            string s = lines_B[j].Trim().ToUpper();
                            if (s.StartsWith(split1[0].Trim().ToUpper() + ","))
                            {
                                // found a duplicate; keep the ending one
                                lines_B[i] = s;
                                lines_B[j] = ""; // this entry to be later removed.
                            }
                        }
                    }
                }
            }
            if (lines_B.Count > 0) lines_B.RemoveAll(item => item == null);
            if (lines_B.Count > 0)   // remove empty strings
                lines_B.RemoveAll(item => item.Trim() == "");

            File.Delete(StaBFilespec);
            File.WriteAllLines(StaBFilespec, lines_B.ToArray());



            txtResults_Text = "";
            // Keeps the status from before the transform so it can be put back if CalcStaTransform
            // leaves the status blank.
            string SavedStatus = aStatusDLL;
            aStatusDLL = "";
            // CalcStaTransform also fills the nlreg_* and HORN_* fields and UseThisTransform,
            // which are copied out next. If it returns early, the fields it did not reach keep
            // values from an earlier call on this instance.
            CalcStaTransform(StaAFilespec, StaBFilespec, ref lstParametersInOut, out txtResults_Text_Local, ref aStatusDLL, ref lstFits);
            txtResults_Text = txtResults_Text_Local;
            if (aStatusDLL.Trim() == "") aStatusDLL = SavedStatus;
            // A new list is assigned rather than added to the caller's list. Entries 0 to 6 are
            // the regression's Scale, Tx, Ty, Tz, Rx, Ry, Rz, and entries 7 to 13 are the Horn
            // values in the same order.
            nlreg_Horn_VARS = new List<string>();
            nlreg_Horn_VARS.Add(nlreg_Scale);
            nlreg_Horn_VARS.Add(nlreg_aTx);
            nlreg_Horn_VARS.Add(nlreg_aTy);
            nlreg_Horn_VARS.Add(nlreg_aTz);
            nlreg_Horn_VARS.Add(nlreg_aRx);
            nlreg_Horn_VARS.Add(nlreg_aRy);
            nlreg_Horn_VARS.Add(nlreg_aRz);
            nlreg_Horn_VARS.Add(HORN_Scale);
            nlreg_Horn_VARS.Add(HORN_aTx);
            nlreg_Horn_VARS.Add(HORN_aTy);
            nlreg_Horn_VARS.Add(HORN_aTz);
            nlreg_Horn_VARS.Add(HORN_aRx);
            nlreg_Horn_VARS.Add(HORN_aRy);
            nlreg_Horn_VARS.Add(HORN_aRz);
            _UseThisTransform = UseThisTransform;

            // The temporary files are removed after the transform has read them, including when it
            // stopped early.
            if (File.Exists(StaAFilespec)) File.Delete(StaAFilespec);
            if (File.Exists(StaBFilespec)) File.Delete(StaBFilespec);
        }

        /// <summary>
        /// performs transform calcs; should calculate the needed parameters for transform converting 'B'
        /// (within 'StaBFilespec') into frame 'A' (within 'StaAFilespec').
        /// </summary>
        public void CalcStaTransform(string StaAFilespec, string StaBFilespec, ref List<string> lstParametersInOut, out string txtResults_Text, ref string aStatusDLL, ref List<string> lstFits)
        {
            // Steps in order: validate and parse both files, run HornTransform and score it, seed
            // and run NLREG_Transform, score that, then pick one result. Most failures show a
            // message box and return with only the report text built so far.
            txtResults_Text = "";

            // An empty input file, where no selected point was matched, ends the calculation with
            // a status; an unreadable one ends it silently, leaving the results text empty.
            try { if (new System.IO.FileInfo(StaAFilespec).Length == 0) { aStatusDLL = "DLL problem: 3 or more Common Points Required"; return; } }
            catch { return; }
            try { if (new System.IO.FileInfo(StaBFilespec).Length == 0) { aStatusDLL = "DLL problem: 3 or more Common Points Required"; return; } }
            catch { return; }
            // Lines are read here only to compare counts of non-empty lines; the files are
            // reopened later for parsing.
            System.IO.StreamReader Frame1 = File.OpenText(StaAFilespec);
            System.IO.StreamReader Frame2 = File.OpenText(StaBFilespec);
            string myLine1 = "";
            string myLine2 = "";
            List<string> myLines1 = new List<string>();
            List<string> myLines2 = new List<string>();
            while (myLine1 != null) { myLine1 = Frame1.ReadLine(); if (!string.IsNullOrEmpty(myLine1)) myLines1.Add(myLine1); }
            while (myLine2 != null) { myLine2 = Frame2.ReadLine(); if (!string.IsNullOrEmpty(myLine2)) myLines2.Add(myLine2); }
            Frame1.Close();
            Frame2.Close();

            // Unequal non-empty line counts end the method silently, leaving the status unchanged
            // and the report empty.
            if (myLines1.Count != myLines2.Count) return;

            aStatusDLL = "";
            int MyListCount = 0;
            string[] strMyPointNames_A = new string[MyListCount];
            string[] strMyPointNames_B = new string[MyListCount];
            List<string> MyPoints_IDs_A = new List<string>();
            List<string> MyPoints_IDs_B = new List<string>();
            Frame1Filespec = StaAFilespec.Trim();
            Frame2Filespec = StaBFilespec.Trim();
            // Refuses the same path for both frames, compared ignoring case and surrounding
            // spaces.
            if (Frame1Filespec.ToUpper() == Frame2Filespec.ToUpper())
            {
                MessageBox.Show("Both Frames IDENTICAL, Procedure 'CalcStaTransform' terminated");
                return;
            }
            if (!File.Exists(Frame1Filespec) || !File.Exists(Frame2Filespec))
            {
                MessageBox.Show("Frame data File NOT FOUND, Procedure 'CalcStaTransform' terminated");
                return;
            }
            // Each row must be name,X,Y,Z. The name goes to MyPoints_IDs_A and the X,Y,Z text to
            // MyPoints at the same index k, so IDs and coordinates stay aligned by position.
            string[] Trio = new string[] { };
            List<string> MyPoints = new List<string>();
            int k = 0;
            StreamReader Filer = File.OpenText(Frame1Filespec);
            // The first row is split and checked for four fields before the loop; the loop then
            // stores it and reads ahead one row at a time.
            string LineofData = Filer.ReadLine();
            if (LineofData != null)
            {
                Trio = LineofData.Split(',');
                if (Trio.GetLength(0) == 4)
                {
                    LineofData = Trio[1] + "," + Trio[2] + "," + Trio[3];
                    MyPoints_IDs_A.Insert(k, Trio[0]);
                }
                else
                {
                    string txt = "Incorrect fields @ Frame1 data;\n";
                    txt += "Procedure Terminated.";
                    MessageBox.Show(txt, "Warning; 'CalcStaTransform':");
                    Filer.Close();
                    return;
                }
            }
            // Reading stops at the first empty line or at end of file, so lines after a blank line
            // are ignored. Each later row is also checked for blank coordinate fields and for
            // exactly three coordinates once the name is removed.
            while (LineofData != null)
            {
                MyPoints.Insert(k, LineofData);
                k++;
                LineofData = Filer.ReadLine();
                if (string.IsNullOrEmpty(LineofData)) { break; }
                Trio = LineofData.Split(',');
                if (Trio.GetLength(0) == 4)
                {
                    LineofData = Trio[1] + "," + Trio[2] + "," + Trio[3];
                    MyPoints_IDs_A.Insert(k, Trio[0]);
                }
                else
                {
                    string txt = "Incorrect fields @ Frame1 data;\n";
                    txt += "Procedure Terminated.";
                    MessageBox.Show(txt, "Warning; 'CalcStaTransform':");
                    Filer.Close();
                    return;
                }
                Trio = new string[] { };
                Trio = LineofData.Split(','); // 1 point only
                for (int i = 0; i <= Trio.GetUpperBound(0); i++)
                {
                    if (Trio[i].Trim() == "")
                    {
                        string txt = "EMPTY fields @ Frame1 data;\n";
                        txt += "Procedure Terminated.";
                        MessageBox.Show(txt, "Warning; 'CalcStaTransform':");
                        Filer.Close();
                        return;
                    }
                }
                if (Trio.GetLength(0) != 3)
                {
                    string txt = "Incorrect fields @ Frame1 data;\n";
                    txt += "Procedure Terminated.";
                    MessageBox.Show(txt, "Warning; 'CalcStaTransform':");
                    Filer.Close();
                    return;
                }
            }
            Filer.Close();

            // k counts the rows stored from Frame1.
            if (k == 0)
            {
                string txt = "file not found.\n";
                txt += "Procedure Terminated.";
                MessageBox.Show(txt, "Warning; 'CalcStaTransform':");
                return;
            }
            // These X,Y,Z strings become the engine's first point set; row i here pairs with row i
            // of Frame2.
            MyListCount = MyPoints.Count;
            strMyPointNames_A = new string[MyListCount];
            strMyPointNames_A = MyPoints.ToArray();
            MyPoints.Clear();

            aHornTransform.Frame1Points = strMyPointNames_A;
            Trio = new string[] { };
            List<string> MyPointsB = new List<string>();
            int kB = 0;
            // Frame2 is parsed the same way into MyPointsB and MyPoints_IDs_B, with kB counting
            // its rows.
            Filer = File.OpenText(Frame2Filespec);
            LineofData = Filer.ReadLine();
            Trio = LineofData.Split(',');
            if (Trio.GetLength(0) == 4)
            {
                LineofData = Trio[1] + "," + Trio[2] + "," + Trio[3];
                MyPoints_IDs_B.Insert(kB, Trio[0]);
            }
            else
            {
                string txt = "Incorrect fields @ Frame2 data;\n";
                txt += "Procedure Terminated.";
                MessageBox.Show(txt, "Warning; 'CalcStaTransform':");
                Filer.Close();
                return;
            }
            while (LineofData != null)
            {
                MyPointsB.Insert(kB, LineofData);
                kB++;
                LineofData = Filer.ReadLine();
                if (string.IsNullOrEmpty(LineofData)) { break; }
                Trio = LineofData.Split(',');
                if (Trio.GetLength(0) == 4)
                {
                    LineofData = Trio[1] + "," + Trio[2] + "," + Trio[3];
                    MyPoints_IDs_B.Insert(kB, Trio[0]);
                }
                else
                {
                    string txt = "Incorrect fields @ Frame2 data;\n";
                    txt += "Procedure Terminated.";
                    MessageBox.Show(txt, "Warning; 'CalcStaTransform':");
                    Filer.Close();
                    return;
                }
                Trio = new string[] { };
                Trio = LineofData.Split(','); // 1 point only
                for (int i = 0; i <= Trio.GetUpperBound(0); i++)
                {
                    if (Trio[i].Trim() == "")
                    {
                        string txt = "EMPTY fields @ Frame2 data;\n";
                        txt += "Procedure Terminated.";
                        MessageBox.Show(txt, "Warning; 'CalcStaTransform':");
                        Filer.Close();
                        return;
                    }
                }
                if (Trio.GetLength(0) != 3)
                {
                    string txt = "Incorrect fields @ Frame2 data;\n";
                    txt += "Procedure Terminated.";
                    MessageBox.Show(txt, "Warning; 'CalcStaTransform':");
                    Filer.Close();
                    return;
                }
            }
            Filer.Close();

            if (k == 0)
            {
                string txt = "file not found.\n";
                txt += "Procedure Terminated.";
                MessageBox.Show(txt, "Warning; 'CalcStaTransform':");
                return;
            }
            MyListCount = MyPointsB.Count;
            strMyPointNames_B = new string[MyListCount];
            strMyPointNames_B = MyPointsB.ToArray();
            MyPointsB.Clear();

            aHornTransform.Frame2Points = strMyPointNames_B;
            // Both point sets must have the same number of rows, because the engine and the fit
            // loops pair them by index.
            if (kB != k)
            {
                string txt1 = "Incoming Point Sets differ in Number Of Points\n";
                txt1 += "Procedure Terminated.";
                MessageBox.Show(txt1, "Warning; Transform:");
                return;
            }
            // The report header lists both files and their points. Each list stops after index 11
            // with a line giving the total, so 20 points show 12 rows and "total pts = 20".
            txtResults_Text = "";
            txtResults_Text = "Frame1:  " + Frame1Filespec + "\r\n";
            for (int i = 0; i < MyListCount; i++)
            {
                // Rows without an ID print their coordinates only.
                if (string.IsNullOrEmpty(MyPoints_IDs_A[i])) { txtResults_Text += strMyPointNames_A[i] + "\r\n"; }
                else { txtResults_Text += MyPoints_IDs_A[i] + " , " + strMyPointNames_A[i] + "\r\n"; }
                if (i > 10)
                {
                    txtResults_Text += " ... more exist (ref file); total pts = " + MyListCount.ToString() + "\r\n";
                    break;
                }
            }

            txtResults_Text += "\r\n";
            txtResults_Text += "Frame2:  " + Frame2Filespec + "\r\n";
            for (int i = 0; i < MyListCount; i++)
            {
                if (string.IsNullOrEmpty(MyPoints_IDs_B[i])) { txtResults_Text += strMyPointNames_B[i] + "\r\n"; }
                else { txtResults_Text += MyPoints_IDs_B[i] + " , " + strMyPointNames_B[i] + "\r\n"; }
                if (i > 10)
                {
                    txtResults_Text += " ... more exist (ref file); total pts = " + MyListCount.ToString() + "\r\n";
                    break;
                }
            }

            // Layout: 0 scale, 1 to 3 Rx, Ry, Rz, 4 to 6 Tx, Ty, Tz as text, then 7 the scale flag
            // and 8 to 13 the Rx, Ry, Rz, Tx, Ty, Tz flags. A flag fixes its parameter only when
            // it reads "true" ignoring case and spaces; fewer than fourteen entries throws
            // ArgumentOutOfRangeException.
            string InitialScale = lstParametersInOut[0];
            string Initial_aRx = lstParametersInOut[1];
            string Initial_aRy = lstParametersInOut[2];
            string Initial_aRz = lstParametersInOut[3];
            string Initial_aTx = lstParametersInOut[4];
            string Initial_aTy = lstParametersInOut[5];
            string Initial_aTz = lstParametersInOut[6];
            string aScaleFlag = lstParametersInOut[7].Trim().ToLower();
            string aRx_Flag = lstParametersInOut[8].Trim().ToLower();
            string aRy_Flag = lstParametersInOut[9].Trim().ToLower();
            string aRz_Flag = lstParametersInOut[10].Trim().ToLower();
            string aTx_Flag = lstParametersInOut[11].Trim().ToLower();
            string aTy_Flag = lstParametersInOut[12].Trim().ToLower();
            string aTz_Flag = lstParametersInOut[13].Trim().ToLower();
            // Blank starting values default to scale 1 and zero rotations and translations. These
            // defaults are written back to the caller's list below.
            if (string.IsNullOrEmpty(InitialScale)) InitialScale = "1";
            if (string.IsNullOrEmpty(Initial_aRx)) Initial_aRx = "0";
            if (string.IsNullOrEmpty(Initial_aRy)) Initial_aRy = "0";
            if (string.IsNullOrEmpty(Initial_aRz)) Initial_aRz = "0";
            if (string.IsNullOrEmpty(Initial_aTx)) Initial_aTx = "0";
            if (string.IsNullOrEmpty(Initial_aTy)) Initial_aTy = "0";
            if (string.IsNullOrEmpty(Initial_aTz)) Initial_aTz = "0";
            // -8686 marks a parameter as free, to be solved. Each Initial_* value keeps that
            // marker unless the flag is true and the text parses, in which case it holds the fixed
            // value.
            double InitialScaleValue = 0;
            double Initial_aScale = -8686;
            // A scale that does not parse clears its flag, so the scale is solved instead of
            // fixed; for example "abc" with flag "true" becomes free.
            if (aScaleFlag.Trim().ToLower() == "true")
            {
                if (double.TryParse(InitialScale, out InitialScaleValue)) // scl
                {
                    Initial_aScale = InitialScaleValue;
                }
                else { aScaleFlag = "false"; }
            }
            double InitialRxValue = 0;
            double Initial_aRx_Value = -8686;
            // For each rotation and translation, unparseable text clears the flag. A parsed value
            // of exactly -8686 with the flag set is refused with a message, because it equals the
            // free marker. Example: Rx "12.5" with flag "TRUE" gives Initial_aRx_Value 12.5, while
            // Rx "x" leaves -8686 and flag false.
            if (double.TryParse(Initial_aRx, out InitialRxValue))
            {
                if (InitialRxValue == -8686 & aRx_Flag.Trim().ToLower() == "true")
                {
                    MessageBox.Show("-8686 not allowed @ Rx; Rx will be Optimized");
                    aRx_Flag = "false";
                }
                if (aRx_Flag.Trim().ToLower() == "true") Initial_aRx_Value = InitialRxValue;
            }
            else { aRx_Flag = "false"; }
            double InitialRyValue = 0;
            double Initial_aRy_Value = -8686;
            if (double.TryParse(Initial_aRy, out InitialRyValue))
            {
                if (InitialRyValue == -8686 & aRy_Flag.Trim().ToLower() == "true")
                {
                    MessageBox.Show("-8686 not allowed @ Ry; Ry will be Optimized");
                    aRy_Flag = "false";
                }
                if (aRy_Flag.Trim().ToLower() == "true") Initial_aRy_Value = InitialRyValue;
            }
            else { aRy_Flag = "false"; }
            double InitialRzValue = 0;
            double Initial_aRz_Value = -8686;
            if (double.TryParse(Initial_aRz, out InitialRzValue))
            {
                if (InitialRzValue == -8686 & aRz_Flag.Trim().ToLower() == "true")
                {
                    MessageBox.Show("-8686 not allowed @ Rz; Rz will be Optimized");
                    aRz_Flag = "false";
                }
                if (aRz_Flag.Trim().ToLower() == "true") Initial_aRz_Value = InitialRzValue;
            }
            else { aRz_Flag = "false"; }
            double InitialTxValue = 0;
            double Initial_aTx_Value = -8686;
            if (double.TryParse(Initial_aTx, out InitialTxValue))
            {
                if (InitialTxValue == -8686 & aTx_Flag.Trim().ToLower() == "true")
                {
                    MessageBox.Show("-8686 not allowed @ Tx; Tx will be Optimized");
                    aTx_Flag = "false";
                }
                if (aTx_Flag.Trim().ToLower() == "true") Initial_aTx_Value = InitialTxValue;
            }
            else { aTx_Flag = "false"; }
            double InitialTyValue = 0;
            double Initial_aTy_Value = -8686;
            if (double.TryParse(Initial_aTy, out InitialTyValue))
            {
                if (InitialTyValue == -8686 & aTy_Flag.Trim().ToLower() == "true")
                {
                    MessageBox.Show("-8686 not allowed @ Ty; Ty will be Optimized");
                    aTy_Flag = "false";
                }
                if (aTy_Flag.Trim().ToLower() == "true") Initial_aTy_Value = InitialTyValue;
            }
            else { aTy_Flag = "false"; }
            double InitialTzValue = 0;
            double Initial_aTz_Value = -8686;
            if (double.TryParse(Initial_aTz, out InitialTzValue))
            {
                if (InitialTzValue == -8686 & aTz_Flag.Trim().ToLower() == "true")
                {
                    MessageBox.Show("-8686 not allowed @ Tz; Tz will be Optimized");
                    aTz_Flag = "false";
                }
                if (aTz_Flag.Trim().ToLower() == "true") Initial_aTz_Value = InitialTzValue;
            }
            else { aTz_Flag = "false"; }
            // The caller's list gets back the defaulted values and any cleared flags, lower-cased,
            // so it shows what was actually fixed.
            lstParametersInOut[0] = InitialScale;
            lstParametersInOut[1] = Initial_aRx;
            lstParametersInOut[2] = Initial_aRy;
            lstParametersInOut[3] = Initial_aRz;
            lstParametersInOut[4] = Initial_aTx;
            lstParametersInOut[5] = Initial_aTy;
            lstParametersInOut[6] = Initial_aTz;
            lstParametersInOut[7] = aScaleFlag.Trim().ToLower();
            lstParametersInOut[8] = aRx_Flag.Trim().ToLower();
            lstParametersInOut[9] = aRy_Flag.Trim().ToLower();
            lstParametersInOut[10] = aRz_Flag.Trim().ToLower();
            lstParametersInOut[11] = aTx_Flag.Trim().ToLower();
            lstParametersInOut[12] = aTy_Flag.Trim().ToLower();
            lstParametersInOut[13] = aTz_Flag.Trim().ToLower();


            // Report of inputs: a fixed parameter shows its value and a free one shows "?". The
            // scale input-problem line appears only when a scale of -8686 was entered with its
            // flag on, since a failed parse has already cleared the flag.
            string strCRLF = "\r\n";
            txtResults_Text += strCRLF;
            txtResults_Text += "Transform Parameters IN:" + strCRLF;
            if (aScaleFlag.Trim().ToLower() == "true")
                if (Initial_aScale == -8686) { txtResults_Text += "  Scale= Problem @ User Input; Scale will be optimized. " + strCRLF; }
                else { txtResults_Text += "  Scale= (fixed) " + Initial_aScale.ToString() + " " + strCRLF; }
            else txtResults_Text += "  Scale= ? " + strCRLF;
            if (Initial_aTx_Value == -8686) txtResults_Text += "  Tx= ? " + strCRLF;
            else txtResults_Text += "  Tx= (fixed) " + Initial_aTx_Value.ToString() + " " + strCRLF;
            if (Initial_aTy_Value == -8686) txtResults_Text += "  Ty= ? " + strCRLF;
            else txtResults_Text += "  Ty= (fixed) " + Initial_aTy_Value.ToString() + " " + strCRLF;
            if (Initial_aTz_Value == -8686) txtResults_Text += "  Tz= ? " + strCRLF;
            else txtResults_Text += "  Tz= (fixed) " + Initial_aTz_Value.ToString() + " " + strCRLF;
            if (Initial_aRx_Value == -8686) txtResults_Text += "  Rx= ? " + strCRLF;
            else txtResults_Text += "  Rx= (fixed) " + Initial_aRx_Value.ToString() + " " + strCRLF;
            if (Initial_aRy_Value == -8686) txtResults_Text += "  Ry= ? " + strCRLF;
            else txtResults_Text += "  Ry= (fixed) " + Initial_aRy_Value.ToString() + " " + strCRLF;
            if (Initial_aRz_Value == -8686) txtResults_Text += "  Rz= ? " + strCRLF;
            else txtResults_Text += "  Rz= (fixed) " + Initial_aRz_Value.ToString() + " " + strCRLF;
            txtResults_Text += "\r\n";
            txtResults_Text += "\r\n";
            txtResults_Text += "Calculating.......\r\n";
            txtResults_Text += "\r\n";
            txtResults_Text += "\r\n";

            // Horn runs on the Frame1Points and Frame2Points set above, and the report labels its
            // result as having nothing fixed. The engine's status becomes the working status, with
            // null turned into an empty string.
            aHornTransform.HornTransform();
            aStatusDLL = aHornTransform.StatusDLL;
            if (string.IsNullOrEmpty(aStatusDLL)) aStatusDLL = "";
            string strQw = aHornTransform.strQw;
            string strQx = aHornTransform.strQx;
            string strQy = aHornTransform.strQy;
            string strQz = aHornTransform.strQz;
            string strQw_Deg = aHornTransform.strQw_Deg; // Degrees
            string[] strMatrix = new string[4];
            // If the engine's matrix has fewer than four rows or is missing, the catch fills blank
            // rows. When no status exists yet, it also sets "B DLL problem" (code 113).
            try
            {
                strMatrix[0] = aHornTransform.strMatrix[0];
                strMatrix[1] = aHornTransform.strMatrix[1];
                strMatrix[2] = aHornTransform.strMatrix[2];
                strMatrix[3] = aHornTransform.strMatrix[3];
            }
            catch { if (aStatusDLL == "") aStatusDLL = "B DLL problem"; strMatrix[0] = " "; strMatrix[1] = " "; strMatrix[2] = " "; strMatrix[3] = " "; }


            // Blank Horn outputs default to scale 1 and zeros. They are written back into the
            // engine so the point calculation below uses the same values that are printed.
            if (string.IsNullOrEmpty(aHornTransform.strScale)) aHornTransform.strScale = "1";
            string strScale = aHornTransform.strScale;
            if (string.IsNullOrEmpty(aHornTransform.strTx)) aHornTransform.strTx = "0";
            string strTx = aHornTransform.strTx;
            if (string.IsNullOrEmpty(aHornTransform.strTy)) aHornTransform.strTy = "0";
            string strTy = aHornTransform.strTy;
            if (string.IsNullOrEmpty(aHornTransform.strTz)) aHornTransform.strTz = "0";
            string strTz = aHornTransform.strTz;
            if (string.IsNullOrEmpty(aHornTransform.strRxDeg)) aHornTransform.strRxDeg = "0";
            string strRxDeg = aHornTransform.strRxDeg;
            if (string.IsNullOrEmpty(aHornTransform.strRyDeg)) aHornTransform.strRyDeg = "0";
            string strRyDeg = aHornTransform.strRyDeg;
            if (string.IsNullOrEmpty(aHornTransform.strRzDeg)) aHornTransform.strRzDeg = "0";
            string strRzDeg = aHornTransform.strRzDeg;

            //WE NEED TO APPLY XFORM TO 'A' POINTS TO SEE WHAT RESULTS WE GET
            double FitDiff = 0;
            double FitDiffMax = 0;
            int MaxIndexer = 0;
            // The engine writes the Frame1 points carried into frame 2 into Frame2PointsCalcd, one
            // X,Y,Z string per row. The array is sized to the point count and filled with empty
            // strings before the call.
            string[] Frame2PointsCalcd = new string[MyListCount];
            for (int i = 0; i <= MyListCount - 1; i++) { Frame2PointsCalcd[i] = ""; }
            aHornTransform.Frame2PointsCalcd = Frame2PointsCalcd;
            aHornTransform.CalcXYZpFromXYZn();
            string[] Frame2XYZ = new string[MyListCount];
            Frame2XYZ = aHornTransform.Frame2PointsCalcd;
            double[] dDiffs = new double[MyListCount];
            double SumOfSquares = 0;
            FitDiffMax = -1;
            MaxIndexer = -1;
            // Each point's fit is the 3D distance between the given Frame2 point and the computed
            // one; for example, given 1,2,3 and computed 1,2,5, the fit is 2. A row that is not
            // exactly three fields scores as the origin and sets the problem status, and a field
            // that fails to parse counts as 0.
            for (int i = 0; i <= MyListCount - 1; i++)
            {
                // orig is 'B'
                string[] splitter = strMyPointNames_B[i].Split(',');
                double ord_X = 0;
                double ord_Y = 0;
                double ord_Z = 0;
                if (splitter.GetUpperBound(0) == 2) // 3 vals = 2 'Max' index
                {
                    double dValue = 0;
                    if (double.TryParse(splitter[0], out dValue)) { ord_X = dValue; }
                    dValue = 0;
                    if (double.TryParse(splitter[1], out dValue)) { ord_Y = dValue; }
                    dValue = 0;
                    if (double.TryParse(splitter[2], out dValue)) { ord_Z = dValue; }
                }
                else { ord_X = 0; ord_Y = 0; ord_Z = 0; aStatusDLL = "Problem: Transform Not Properly Calcd"; }

                // new is 'A'
                string[] splitter2 = Frame2XYZ[i].Split(',');
                double new_X = 0;
                double new_Y = 0;
                double new_Z = 0;
                if (splitter2.GetUpperBound(0) == 2) // 3 vals = 2 'Max' index
                {
                    double dValue2 = 0;
                    if (double.TryParse(splitter2[0], out dValue2)) { new_X = dValue2; }
                    dValue2 = 0;
                    if (double.TryParse(splitter2[1], out dValue2)) { new_Y = dValue2; }
                    dValue2 = 0;
                    if (double.TryParse(splitter2[2], out dValue2)) { new_Z = dValue2; }
                }
                else { new_X = 0; new_Y = 0; new_Z = 0; aStatusDLL = "Problem: Transform Not Properly Calcd"; }

                double aDiffX = ord_X - new_X;
                double aDiffY = ord_Y - new_Y;
                double aDiffZ = ord_Z - new_Z;

                // The distance itself is stored per point, and the running sum collects its square
                // for the RMS.
                dDiffs[i] = Math.Sqrt(aDiffX * aDiffX + aDiffY * aDiffY + aDiffZ * aDiffZ);
                SumOfSquares = SumOfSquares + dDiffs[i] * dDiffs[i]; // RMS Fit
                // Ties keep the earlier point, since only a strictly larger distance replaces the
                // maximum.
                if (i == 0) { FitDiffMax = dDiffs[0]; MaxIndexer = 0; } // 1st
                else if (dDiffs[i] > FitDiffMax) { FitDiffMax = dDiffs[i]; MaxIndexer = i; } // 2thru n
            }
            // RMS is the square root of the sum of squared distances divided by the count;
            // distances 3 and 4 give sqrt(25/2) ≈ 3.536.
            SumOfSquares = Math.Sqrt(SumOfSquares / dDiffs.Length); // RMS Fit
            // A blank status after Horn and scoring counts as success and is recorded as "OK",
            // which StatusMsgToNum maps to code 1.
            if (string.IsNullOrEmpty(aStatusDLL)) aStatusDLL = "OK";

            txtResults_Text += "Initial Estimate (HORN, nothing Fixed):\r\n";
            txtResults_Text += "\r\n";
            txtResults_Text += "   Status= " + aStatusDLL + "\r\n";
            txtResults_Text += "\r\n";
            txtResults_Text += "   Quaternion (w, dx, dy, dx):\r\n";
            txtResults_Text += "     " + "(" + strQw + ", " + strQx + ", " + strQy + ", " + strQz + ")" + "\r\n";
            txtResults_Text += "       " + "w (deg, JPL convention)= " + strQw_Deg + "\r\n";
            txtResults_Text += "\r\n";
            txtResults_Text += "   Transformation Matrix:\r\n";
            txtResults_Text += "     " + strMatrix[0] + "\r\n";
            txtResults_Text += "     " + strMatrix[1] + "\r\n";
            txtResults_Text += "     " + strMatrix[2] + "\r\n";
            txtResults_Text += "     " + strMatrix[3] + "\r\n";
            txtResults_Text += "\r\n";
            txtResults_Text += "   Scl/Rots/Disps:\r\n";
            txtResults_Text += "       {ref dll function 'CalcXYZpFromXYZn()' for how to apply parameters}\r\n";
            txtResults_Text += "     Scale= " + strScale + "\r\n";
            // Each HORN_* field is set from the same string written on its report line.
            HORN_Scale = strScale;
            txtResults_Text += "     Tx= " + strTx + " (CMU)\r\n";
            HORN_aTx = strTx;
            txtResults_Text += "     Ty= " + strTy + " (CMU)\r\n";
            HORN_aTy = strTy;
            txtResults_Text += "     Tz= " + strTz + " (CMU)\r\n";
            HORN_aTz = strTz;
            txtResults_Text += "     Rx= " + strRxDeg + " (Deg)\r\n";
            HORN_aRx = strRxDeg;
            txtResults_Text += "     Ry= " + strRyDeg + " (Deg)\r\n";
            HORN_aRy = strRyDeg;
            txtResults_Text += "     Rz= " + strRzDeg + " (Deg)\r\n";
            HORN_aRz = strRzDeg;
            txtResults_Text += "\r\n";
            // MaxIndexer is zero-based, so adding 1 prints a 1-based point number.
            txtResults_Text += "     Worst Fit= " + FitDiffMax.ToString() + "  @ point# " + (MaxIndexer + 1).ToString() + " (1 based)\r\n";
            txtResults_Text += "                 Fit= 3D distance between {point @ Original frame2} and {point @ frame1 transformed to frame2}.\r\n";
            txtResults_Text += "\r\n";
            int DiffCnt = dDiffs.Length;
            // Lists Fit[0] to Fit[11], then adds a "more" line when there are at least twelve
            // fits. With 20 fits, twelve values are printed.
            for (int i = 0; i <= DiffCnt - 1; i++)
            {
                txtResults_Text += "           Fit[" + i.ToString() + "]= " + dDiffs[i].ToString() + "\r\n";
                if (i > 10 & DiffCnt - 1 > 10)
                {
                    txtResults_Text += "           ...... more Fit[] not listed ...\r\n";
                    break;
                }
            }
            txtResults_Text += "\r\n";
            txtResults_Text += "           RMS fit= " + SumOfSquares.ToString() + "\r\n";
            // Calc w/o FIXed parameters
            double SumOfSquares00 = 0;
            // This recomputes the Horn RMS into SumOfSquares00, the value later compared with the
            // regression RMS to choose a method.
            for (int i = 0; i <= DiffCnt - 1; i++)
            {
                SumOfSquares00 = SumOfSquares00 + dDiffs[i] * dDiffs[i];
            }
            SumOfSquares00 = Math.Sqrt(SumOfSquares00 / dDiffs.Length); // RMS Fit
            txtResults_Text += "\r\n";
            txtResults_Text += "end HORN calcs.\r\n";

            // we now need to put point names with the Horn fits
            List<string> Horn_lstFit = new List<string>();
            // Pairs each Horn fit with its point name and requires the A and B names to agree at
            // every index. A mismatch stops the list and sets the status for code 112, which also
            // keeps the summary rows off.
            for (int i = 0; i < dDiffs.Length; i++)
            {
                if (MyPoints_IDs_A[i].Trim().ToUpper() != MyPoints_IDs_B[i].Trim().ToUpper())
                {
                    aStatusDLL = "A DLL problem @ PointNAME @ CalcStaTransform";
                    break;
                }
                string s = MyPoints_IDs_A[i] + "," + dDiffs[i];
                Horn_lstFit.Add(s);
            }
            // The summary rows use the names ":RMS:" and ":WorstFIT:" so they can sit in the same
            // name,value list as the points.
            if (!aStatusDLL.Trim().Contains("DLL problem"))
            {
                Horn_lstFit.Add(":RMS:," + SumOfSquares00.ToString());
                Horn_lstFit.Add(":WorstFIT:," + FitDiffMax);
            }

            // Every In flag is cleared first, so only parameters flagged true in this call are
            // marked "FIX" for the regression.
            aHornTransform.strSFIn = "";
            aHornTransform.strRxIn = "";
            aHornTransform.strRyIn = "";
            aHornTransform.strRzIn = "";
            aHornTransform.strTxIn = "";
            aHornTransform.strTyIn = "";
            aHornTransform.strTzIn = "";
            // A fixed parameter replaces the Horn value with the user's text as the regression's
            // starting value, while free parameters start from the Horn result.
            if (aRx_Flag.Trim().ToLower() == "true")
            {
                aHornTransform.strRxIn = "FIX";
                strRxDeg = Initial_aRx;
            }
            if (aRy_Flag.Trim().ToLower() == "true")
            {
                aHornTransform.strRyIn = "FIX";
                strRyDeg = Initial_aRy;
            }
            if (aRz_Flag.Trim().ToLower() == "true")
            {
                aHornTransform.strRzIn = "FIX";
                strRzDeg = Initial_aRz;
            }
            if (aTx_Flag.Trim().ToLower() == "true")
            {
                aHornTransform.strTxIn = "FIX";
                strTx = Initial_aTx;
            }
            if (aTy_Flag.Trim().ToLower() == "true")
            {
                aHornTransform.strTyIn = "FIX";
                strTy = Initial_aTy;
            }
            if (aTz_Flag.Trim().ToLower() == "true")
            {
                aHornTransform.strTzIn = "FIX";
                strTz = Initial_aTz;
            }
            if (aScaleFlag.Trim().ToLower() == "true")
            {
                aHornTransform.strSFIn = "FIX";
                strScale = InitialScale;
            }
            // Rotations go to the engine in radians, degrees × π / 180, so 90 becomes
            // 1.5707963267949. Text that does not parse becomes "0".
            double PreS_Value = 0;
            if (double.TryParse(strRxDeg, out PreS_Value))
            {
                aHornTransform.strRxInValue = (PreS_Value * Math.PI / 180).ToString();
            }
            else aHornTransform.strRxInValue = "0";
            if (double.TryParse(strRyDeg, out PreS_Value))
            {
                aHornTransform.strRyInValue = (PreS_Value * Math.PI / 180).ToString();
            }
            else aHornTransform.strRyInValue = "0";
            if (double.TryParse(strRzDeg, out PreS_Value))
            {
                aHornTransform.strRzInValue = (PreS_Value * Math.PI / 180).ToString();
            }
            else aHornTransform.strRzInValue = "0";
            // Translations and scale pass through as text, with blank ones replaced by 0 and by 1.
            if (strTx.Trim() == "") strTx = "0";
            if (strTy.Trim() == "") strTy = "0";
            if (strTz.Trim() == "") strTz = "0";
            aHornTransform.strTxInValue = strTx;
            aHornTransform.strTyInValue = strTy;
            aHornTransform.strTzInValue = strTz;
            if (strScale.Trim() == "") strScale = "1";
            aHornTransform.strSFInValue = strScale;


            // The engine status is cleared so that only the regression's own status is read back.
            aHornTransform.StatusDLL = "";
            // NLREG_Transform overwrites the In value strings with its solution, and those become
            // the nlreg_* fields.
            aHornTransform.NLREG_Transform();
            aStatusDLL = aHornTransform.StatusDLL;
            if (string.IsNullOrEmpty(aStatusDLL)) aStatusDLL = "";
            nlreg_Scale = aHornTransform.strSFInValue;
            nlreg_aTx = aHornTransform.strTxInValue;
            nlreg_aTy = aHornTransform.strTyInValue;
            nlreg_aTz = aHornTransform.strTzInValue;
            nlreg_aRx = aHornTransform.strRxInValue;
            nlreg_aRy = aHornTransform.strRyInValue;
            nlreg_aRz = aHornTransform.strRzInValue;
            // Any blank solution value sets the status that StatusMsgToNum maps to 108, and is
            // replaced by 1 for scale or by a single space for the rest.
            if (nlreg_Scale.Trim() == "") { nlreg_Scale = "1"; aStatusDLL = "Problem: Transform Not Properly Calcd"; }
            if (nlreg_aTx.Trim() == "") { nlreg_aTx = " "; aStatusDLL = "Problem: Transform Not Properly Calcd"; }
            if (nlreg_aTy.Trim() == "") { nlreg_aTy = " "; aStatusDLL = "Problem: Transform Not Properly Calcd"; }
            if (nlreg_aTz.Trim() == "") { nlreg_aTz = " "; aStatusDLL = "Problem: Transform Not Properly Calcd"; }
            if (nlreg_aRx.Trim() == "") { nlreg_aRx = " "; aStatusDLL = "Problem: Transform Not Properly Calcd"; }
            if (nlreg_aRy.Trim() == "") { nlreg_aRy = " "; aStatusDLL = "Problem: Transform Not Properly Calcd"; }
            if (nlreg_aRz.Trim() == "") { nlreg_aRz = " "; aStatusDLL = "Problem: Transform Not Properly Calcd"; }
            //WE NEED TO APPLY XFORM TO 'A' POINTS TO SEE WHAT RESULTS WE GET
            MyListCount = strMyPointNames_B.Length;
            Frame2PointsCalcd = new string[MyListCount];
            for (int i = 0; i <= MyListCount - 1; i++)
            {
                Frame2PointsCalcd[i] = "";
            }
            // The engine's output strings are loaded with the regression values, so
            // CalcXYZpFromXYZn now applies the regression transform instead of Horn's.
            aHornTransform.strScale = aHornTransform.strSFInValue;
            aHornTransform.strTx = aHornTransform.strTxInValue;
            aHornTransform.strTy = aHornTransform.strTyInValue;
            aHornTransform.strTz = aHornTransform.strTzInValue;
            aHornTransform.strRxDeg = aHornTransform.strRxInValue;
            aHornTransform.strRyDeg = aHornTransform.strRyInValue;
            aHornTransform.strRzDeg = aHornTransform.strRzInValue;
            // If applying the regression throws, every computed point becomes 0,0,0. The fits then
            // equal the distances of the Frame2 points from the origin.
            try { aHornTransform.CalcXYZpFromXYZn(); }
            catch { aHornTransform.Frame2PointsCalcd = new string[MyListCount]; for (int i = 0; i <= MyListCount - 1; i++) { aHornTransform.Frame2PointsCalcd.SetValue("0,0,0", i); } }
            Frame2XYZ = new string[MyListCount];
            Frame2XYZ = aHornTransform.Frame2PointsCalcd;
            dDiffs = new double[MyListCount];
            FitDiffMax = -1;
            MaxIndexer = -1;
            // Same per-point distance scoring as for Horn, now against the regression result. The
            // RMS is not summed here; it is computed below only when the status code is under 100.
            for (int i = 0; i <= MyListCount - 1; i++)
            {
                // orig is 'B'
                string[] splitter = strMyPointNames_B[i].Split(',');
                double ord_X = 0;
                double ord_Y = 0;
                double ord_Z = 0;
                if (splitter.GetUpperBound(0) == 2) // 3 vals = 2 'Max' index
                {
                    double dValue = 0;
                    if (double.TryParse(splitter[0], out dValue)) ord_X = dValue;
                    dValue = 0;
                    if (double.TryParse(splitter[1], out dValue)) ord_Y = dValue;
                    dValue = 0;
                    if (double.TryParse(splitter[2], out dValue)) ord_Z = dValue;
                }
                else { ord_X = 0; ord_Y = 0; ord_Z = 0; aStatusDLL = "Problem: Transform Not Properly Calcd"; }

                // new is 'A'
                string[] splitter2 = Frame2XYZ[i].Split(',');
                double new_X = 0;
                double new_Y = 0;
                double new_Z = 0;
                if (splitter2.GetUpperBound(0) == 2) // 3 vals = 2 'Max' index
                {
                    double dValue2 = 0;
                    if (double.TryParse(splitter2[0], out dValue2)) new_X = dValue2;
                    dValue2 = 0;
                    if (double.TryParse(splitter2[1], out dValue2)) new_Y = dValue2;
                    dValue2 = 0;
                    if (double.TryParse(splitter2[2], out dValue2)) new_Z = dValue2;
                }
                else { new_X = 0; new_Y = 0; new_Z = 0; aStatusDLL = "Problem: Transform Not Properly Calcd"; }

                double aDiffX = ord_X - new_X;
                double aDiffY = ord_Y - new_Y;
                double aDiffZ = ord_Z - new_Z;

                dDiffs[i] = Math.Sqrt(aDiffX * aDiffX + aDiffY * aDiffY + aDiffZ * aDiffZ);
                if (i == 0) { FitDiffMax = dDiffs[0]; MaxIndexer = 0; } // 1st
                else if (dDiffs[i] > FitDiffMax) { FitDiffMax = dDiffs[i]; MaxIndexer = i; } // 2thru n
            }
            if (string.IsNullOrEmpty(aStatusDLL)) aStatusDLL = "OK";
            txtResults_Text += "\r\n";
            txtResults_Text += "\r\n";
            txtResults_Text += "************************************\r\n";
            txtResults_Text += "Calculated Results (non linear regression nlr analysis- NIST trace):\r\n";
            txtResults_Text += "\r\n";
            txtResults_Text += "   Status= " + aStatusDLL + "\r\n";
            txtResults_Text += "\r\n";

            // we now need to put point names with the nlreg fits
            List<string> nlreg_lstFit = new List<string>();
            double SumOfSquares_nlreg = 0;
            List<string> Conditions = new List<string>();
            string strN = "";
            string strSig = "";
            // The status text is turned into a numeric code, and a code above 99 means the
            // regression failed. Its RMS is then set to 8686, so it cannot compare as better than
            // a Horn RMS below that. An empty or unlisted status gives an empty code, which parses
            // to 0 and counts as success.
            StatusMsgToNum(aStatusDLL, out Conditions, out strN, out strSig);
            bool IsItNum4 = int.TryParse(strN, out int aResultNum);
            if (IsItNum4 && aResultNum > 99)
            {
                SumOfSquares_nlreg = 8686;
            }
            else
            {
                // Each parameter line shows the regression value followed by "FIX" when that
                // parameter was held.
                txtResults_Text += "   Scl/Rots/Disps:\r\n";
                txtResults_Text += "     Scale= " + nlreg_Scale + "     " + aHornTransform.strSFIn + "\r\n";
                txtResults_Text += "     Tx= " + nlreg_aTx + " (cmu)     " + aHornTransform.strTxIn + "\r\n";
                txtResults_Text += "     Ty= " + nlreg_aTy + " (cmu)     " + aHornTransform.strTyIn + "\r\n";
                txtResults_Text += "     Tz= " + nlreg_aTz + " (cmu)     " + aHornTransform.strTzIn + "\r\n";
                txtResults_Text += "     Rx= " + nlreg_aRx + " (deg)     " + aHornTransform.strRxIn + "\r\n";
                txtResults_Text += "     Ry= " + nlreg_aRy + " (deg)     " + aHornTransform.strRyIn + "\r\n";
                txtResults_Text += "     Rz= " + nlreg_aRz + " (deg)     " + aHornTransform.strRzIn + "\r\n";
                txtResults_Text += "\r\n";
                DiffCnt = dDiffs.Length;
                for (int i = 0; i <= DiffCnt - 1; i++)
                {
                    txtResults_Text += "           Fit[" + i.ToString() + "]= " + dDiffs[i].ToString() + "\r\n";
                    if (i > 10 & DiffCnt - 1 > 10)
                    {
                        txtResults_Text += "           ...... more Fit[] not listed ...\r\n";
                        break;
                    }
                }
                for (int i = 0; i <= DiffCnt - 1; i++)
                {
                    SumOfSquares_nlreg = SumOfSquares_nlreg + dDiffs[i] * dDiffs[i];// RMS Fit
                }
                SumOfSquares_nlreg = Math.Sqrt(SumOfSquares_nlreg / dDiffs.Length); // RMS Fit
                txtResults_Text += "\r\n";
                txtResults_Text += "           RMS Fit=  " + SumOfSquares_nlreg.ToString() + "\r\n";
                txtResults_Text += "\r\n";
                txtResults_Text += "\r\n";
                txtResults_Text += "           Worst Fit=  " + FitDiffMax.ToString() + "\r\n";
                txtResults_Text += "\r\n";
                // Names are checked again. A mismatch sets "Problem @ DLL", code 110, and stops
                // the list.
                for (int i = 0; i < dDiffs.Length; i++)
                {
                    if (MyPoints_IDs_A[i].Trim().ToUpper() != MyPoints_IDs_B[i].Trim().ToUpper())
                    {
                        aStatusDLL = "Problem @ DLL";
                        break;
                    }
                    string s = MyPoints_IDs_A[i] + "," + dDiffs[i];
                    nlreg_lstFit.Add(s);
                }
                Conditions = new List<string>();
                strN = "";
                strSig = "";
                // The status is mapped again because the name check may have changed it; the
                // summary rows are added only below code 99.
                StatusMsgToNum(aStatusDLL, out Conditions, out strN, out strSig);
                bool IsItNum = int.TryParse(strN, out int aResultNum1);
                if (aResultNum1 < 99)
                {
                    nlreg_lstFit.Add(":RMS:," + SumOfSquares_nlreg.ToString());
                    nlreg_lstFit.Add(":WorstFIT:," + FitDiffMax);
                }
            }
            txtResults_Text += "\r\n";
            txtResults_Text += "************************************\r\n";
            txtResults_Text += "\r\n";

            // which method do we choose?
            bool UsingFixedParameters = false;
            // Any flag from index 7 on that reads "TRUE" means the user fixed something. In that
            // case the regression result is kept even when its RMS is worse than Horn's, provided
            // its code is below 100.
            for (int i = 7; i < lstParametersInOut.Count; i++)
                if (lstParametersInOut[i].Trim().ToUpper() == "TRUE")
                {
                    UsingFixedParameters = true;
                    break;
                }
            Conditions = new List<string>();
            strN = "";
            strSig = "";
            StatusMsgToNum(aStatusDLL, out Conditions, out strN, out strSig);
            bool IsItNum2 = int.TryParse(strN, out int aResultNum2);
            // FitDelta is Horn RMS minus regression RMS, so a positive value means the regression
            // fits better. Example: Horn 0.05 and regression 0.03 give 0.02, and the regression is
            // chosen.
            double FitDelta = Math.Abs(SumOfSquares00) - Math.Abs(SumOfSquares_nlreg);
            // The regression wins when its RMS is not worse or parameters were fixed, and only if
            // its status code is below 100; otherwise Horn is used.
            if ((Math.Abs(SumOfSquares_nlreg) <= Math.Abs(SumOfSquares00) | UsingFixedParameters) & aResultNum2 < 100)
            {                           // Pick 1 of methods done.
                // The report line tells whether the regression won on RMS or only because
                // parameters were fixed.
                if (Math.Abs(SumOfSquares_nlreg) <= Math.Abs(SumOfSquares00))
                {
                    if (aResultNum2 > 99)
                    {
                        txtResults_Text += "   BEST RMS Fit method=  UnDetermined / FIXED parameters solution Failed\r\n";
                        aStatusDLL = "Problem: Transform Not Properly Calcd";
                        nlreg_lstFit.Clear();
                    }
                    else
                    {
                        txtResults_Text += "   BEST RMS Fit method=  ' nlr Calculated Results '\r\n";
                    }
                }
                else
                {
                    if (aResultNum2 > 99)
                    {
                        txtResults_Text += "   BEST RMS Fit method=  UnDetermined / FIXED parameters solution Failed\r\n";
                        aStatusDLL = "Problem: Transform Not Properly Calcd";
                        nlreg_lstFit.Clear();
                    }
                    else
                    {
                        txtResults_Text += "   Fit method (per FIXED Parameters)=  ' nlr Calculated Results '\r\n";
                    }
                }
                txtResults_Text += "   nlr-vs-horn RMS Fit delta= " + FitDelta.ToString() + "\r\n";
                // The engine is left holding the regression parameters, and the caller's lstFits
                // reference is replaced with the regression fit list.
                aHornTransform.strScale = nlreg_Scale;
                aHornTransform.strTx = nlreg_aTx;
                aHornTransform.strTy = nlreg_aTy;
                aHornTransform.strTz = nlreg_aTz;
                aHornTransform.strRxDeg = nlreg_aRx;
                aHornTransform.strRyDeg = nlreg_aRy;
                aHornTransform.strRzDeg = nlreg_aRz;

                UseThisTransform = "'nlr'";
                lstFits = nlreg_lstFit;
            }
            else
            {
                // Horn branch: taken when the regression RMS is worse with nothing fixed, or
                // whenever the regression status code is 100 or more.
                if (aResultNum2 > 99)  // for fixed params, nlreg could not solve for minimum.
                {
                    txtResults_Text += "   FIXED Parameters Fit method=  UnDetermined / FIXED parameters solution Failed\r\n";
                    aStatusDLL = "Problem: Transform Not Properly Calcd";
                }
                txtResults_Text += "   BEST RMS Fit method=  ' horn Initial Estimate '  {nothing FIXed}\r\n";
                if (aResultNum2 > 99)  // for fixed params, nlreg could not solve for minimum.
                {
                    txtResults_Text += "   nlr-vs-horn RMS Fit delta= N/A\r\n";
                    aStatusDLL = "Problem: Transform Not Properly Calcd";
                }
                else
                {
                    // The sign is flipped so the printed delta is regression RMS minus Horn RMS.
                    txtResults_Text += "   nlr-vs-horn RMS Fit delta= " + (0 - FitDelta).ToString() + "\r\n";
                }

                // The engine is set back to the Horn parameters, using the degree strings that
                // were printed.
                aHornTransform.strScale = HORN_Scale;
                aHornTransform.strTx = HORN_aTx;
                aHornTransform.strTy = HORN_aTy;
                aHornTransform.strTz = HORN_aTz;
                aHornTransform.strRxDeg = HORN_aRx;
                aHornTransform.strRyDeg = HORN_aRy;
                aHornTransform.strRzDeg = HORN_aRz;

                UseThisTransform = "'horn'";
                lstFits = Horn_lstFit;
            }

            // Any status other than OK adds a warning line to the report.
            if (aStatusDLL.Trim().ToUpper() != "OK")
            {
                txtResults_Text += "   Observe STATUS!\r\n";
            }
            txtResults_Text += "\r\n";
            txtResults_Text += "\r\n";
            txtResults_Text += "end.\r\n";
        }

        /// <summary>
        /// Write files of matched points ('A' & 'B' into 'filespecs); input files (from DB), output files (matched between sta 'A' & 'B')
        /// </summary>
        public void PtsMatched2Files(List<string> NewPointsSelectedForCalc, string ComNames, List<string> StaA_lstICS_PtName_XYZ, List<string> StaB_lstICS_PtName_XYZ, out string StaAFilespec, out string StaBFilespec)
        {
            // Each call makes two new empty temporary files, which the caller deletes. Rows are
            // written in pairs, so line n of A and line n of B name the same point.
            StaAFilespec = System.IO.Path.GetTempFileName();
            StaBFilespec = System.IO.Path.GetTempFileName();

            // trim spaces from new common point names
            NewPointsSelectedForCalc = NewPointsSelectedForCalc.ConvertAll(d => d.Replace(" ", ""));

            // ComNames is the comma-separated common-name string from FindCommonPts; names are
            // compared trimmed and upper-cased.
            string[] Com_Names = ComNames.Split(',');

            System.IO.StreamWriter StaAFile = System.IO.File.CreateText(StaAFilespec);
            System.IO.StreamWriter StaBFile = System.IO.File.CreateText(StaBFilespec);

            var found = false;
            // Walks the A list from its end, so the files come out in the reverse of the A list's
            // order.
            for (int i = StaA_lstICS_PtName_XYZ.Count - 1; i >= 0; i--)
            {
                found = false;
                string strTemp1 = StaA_lstICS_PtName_XYZ[i];
                if (string.IsNullOrEmpty(strTemp1.Trim())) { continue; }
                string[] splitter = strTemp1.Split(',');
                if (splitter.Length < 1) { strTemp1 = "-" + ",0,0,0"; splitter = strTemp1.Split(','); } // error
                string ptName = splitter[0].Trim().ToUpper(); // point name
                bool IsItCommon = false;
                for (int j = 0; j < Com_Names.Count(); j++)
                {
                    if (ptName == Com_Names[j].Trim().ToUpper()) { IsItCommon = true; break; }
                }
                // MUST also be in list of user selected common pts to use for calc.
                bool ItsUserIncl = false;
                // A common name is kept only if it also appears among the selected points, matched
                // on the text before the first comma. With two or fewer selected points nothing is
                // kept and both files stay empty.
                if (IsItCommon && NewPointsSelectedForCalc.Count > 2)
                {
                    ItsUserIncl = false;
                    for (int k = 0; k < NewPointsSelectedForCalc.Count; k++)
                    {
                        string[] splitter2 = NewPointsSelectedForCalc[k].Split(',');
                        string ptName2 = splitter2[0].Trim().ToUpper(); // point name
                        if (ptName2 == ptName) { ItsUserIncl = true; break; }
                    }
                }
                if (ItsUserIncl == false) { IsItCommon = false; }
                else IsItCommon = true;
                if (IsItCommon)
                {
                    // NOW we need to find IF it is common with 'B' instr
                    for (int m = StaB_lstICS_PtName_XYZ.Count - 1; m >= 0; m--)
                    {
                        // The B list is also searched from its end, so when a name appears more
                        // than once in B its last entry is written.
                        string strTemp2 = StaB_lstICS_PtName_XYZ[m];
                        string[] splitter2 = strTemp2.Split(',');
                        if (splitter2.Length < 1) { continue; }
                        string ptName2 = splitter2[0].Trim().ToUpper(); // point name
                        if (ptName2 == ptName)
                        {
                            StaBFile.WriteLine(strTemp2);
                            found = true;
                            break;
                        }
                    }
                    // An A row is written only after its B partner. Both rows go out unchanged
                    // from the input lists, with their original case and spacing.
                    if (!found) { continue; }
                    StaAFile.WriteLine(strTemp1);
                }
            }
            StaBFile.Close();
            StaAFile.Close();

            // The files are read back. If their non-empty line counts differ, both are rewritten,
            // truncated to the shorter count.
            var lines1 = File.OpenText(StaAFilespec);
            var lines2 = File.OpenText(StaBFilespec);
            var myLines1 = new List<string>();
            var myLines2 = new List<string>();
            string myLine1 = "";
            string myLine2 = "";
            while (myLine1 != null) { myLine1 = lines1.ReadLine(); if (!string.IsNullOrEmpty(myLine1)) myLines1.Add(myLine1); }
            lines1.Close();
            while (myLine2 != null) { myLine2 = lines2.ReadLine(); if (!string.IsNullOrEmpty(myLine2)) myLines2.Add(myLine2); }
            lines2.Close();
            if (myLines1.Count != myLines2.Count)
            {
                int i1 = myLines1.Count;
                if (myLines2.Count < i1) i1 = myLines2.Count;
                StaAFile = System.IO.File.CreateText(StaAFilespec);
                StaBFile = System.IO.File.CreateText(StaBFilespec);
                for (int i2 = 0; i2 < i1; i2++)
                {
                    StaAFile.WriteLine(myLines1[i2]);
                    StaBFile.WriteLine(myLines2[i2]);
                }
            }
            StaBFile.Close();
            StaAFile.Close();
        }

        /// <summary>
        /// Compile list of 'measured' or 'calculated' points from database for a specific station; to compare with opposing pt list; read collection from database
        /// this one also strips out tolerances.
        /// </summary>
        public void GetICS_PtnameXYZ(int aBaseSta, bool Bundling, string DBfilespec, int aStaNum, bool ReqManualMeasure, out List<string> lstICS_PtName_XYZ)
        {
            // This sub routine gets the measured point and IDs their Name {or 'POINTNAME:'} & ICS coordinates {or 'Xics/Yics/Zics:'} and adds them to a list to return
            lstICS_PtName_XYZ = new List<string>();

            // Opens the database, selects this station's rows and closes it, then returns cleaned
            // name,X,Y,Z strings.
            FileDbNs.FileDb db = new FileDbNs.FileDb();
            if (!db.IsOpen)
                db.Open(DBfilespec);
            string CheckPointSource = "Measured or Calculated";
            string myColumn = "StationNum";
            string myColumn2 = "FrameName";
            string ColName_PtNames = "PointName";
            string ColName_XYZ = "Xics | Yics | Zics";

            FileDbNs.FilterExpressionGroup expressionGroup1 = new FileDbNs.FilterExpressionGroup();
            // The filter starts with StationNum equal to the requested station. With bundling, and
            // when this station is the base, rows whose FrameName is COM_ plus the base number are
            // added by OR. Without bundling, an AND group requires "Measured or Calculated" to be
            // M, and a final AND group requires the StationNum match again.
            FileDbNs.FilterExpression expression1 = new FileDbNs.FilterExpression(myColumn, aStaNum.ToString().Trim(), ComparisonOperatorEnum.Equal, MatchTypeEnum.IgnoreCase);
            expressionGroup1.Add(BoolOpEnum.Or, expression1);

            if (aStaNum == aBaseSta)
                if (Bundling)
                {
                    FileDbNs.FilterExpression expression_0 = new FileDbNs.FilterExpression(myColumn2, "COM_" + aBaseSta.ToString().Trim(), ComparisonOperatorEnum.Equal, MatchTypeEnum.IgnoreCase);
                    expressionGroup1.Add(BoolOpEnum.Or, expression_0);
                }
            if (!Bundling)
            {
                FileDbNs.FilterExpression expression2a = new FileDbNs.FilterExpression(CheckPointSource, "M", ComparisonOperatorEnum.Equal, MatchTypeEnum.IgnoreCase);
                FileDbNs.FilterExpressionGroup expressionGroup2 = new FileDbNs.FilterExpressionGroup();
                // if NOT bundling, only measured points are used
                expressionGroup2.Add(BoolOpEnum.Or, expression2a);
                expressionGroup1.Add(BoolOpEnum.And, expressionGroup2);
            }

            FileDbNs.FilterExpression expression2 = new FileDbNs.FilterExpression(myColumn, aStaNum.ToString().Trim(), ComparisonOperatorEnum.Equal, MatchTypeEnum.IgnoreCase);
            FileDbNs.FilterExpressionGroup expressionGroup3 = new FileDbNs.FilterExpressionGroup();
            expressionGroup3.Add(BoolOpEnum.Or, expression2);
            expressionGroup1.Add(BoolOpEnum.And, expressionGroup3);

            // SelectRecords gets the whole grouped filter, and the database is closed before the
            // rows are converted.
            FileDbNs.Table SelectedRecs = db.SelectRecords(expressionGroup1);
            db.Close();

            FileDbEVBERA3.FileDbEVBERA Converter = new FileDbEVBERA3.FileDbEVBERA();
            List<string> listPtNames = new List<string>();
            List<string> XYZs = new List<string>();

            // No matching rows gives the single entry "status86" instead of an empty list; callers
            // that filter by comma count drop it.
            if (SelectedRecs != null && SelectedRecs.Count > 0)
            {
                Converter.ExtractColumnValues(ColName_PtNames, SelectedRecs, ref listPtNames);
                Converter.ExtractColumnValues(ColName_XYZ, SelectedRecs, ref XYZs);
            }
            else
            {
                lstICS_PtName_XYZ.Clear();
                lstICS_PtName_XYZ.Add("status86");
                return;
            }

            // Column labels are removed only where they appear upper-case, since String.Replace
            // matches case exactly; any colon left over is removed further down.
            listPtNames = listPtNames.ConvertAll(d => d.Replace(ColName_PtNames.ToUpper() + ":", "").ToUpper().Trim());
            XYZs = XYZs.ConvertAll(d => d.Replace(ColName_XYZ.ToUpper() + ":", "").ToUpper().Trim());

            lstICS_PtName_XYZ = new List<string>();
            // Names and coordinates must be lists of equal length to pair by index; otherwise the
            // result is empty.
            if (listPtNames.Count != XYZs.Count) return;
            for (int i = 0; i < listPtNames.Count; i++)
            {
                var s = "";
                // Example: name P1 with coordinates 1.0 | 2.0 | 3.0 becomes "P1,   1.0 , 2.0 ,
                // 3.0" after the bar-to-comma step, which has the three commas kept at the end.
                s = listPtNames[i] + ",   " + XYZs[i];
                lstICS_PtName_XYZ.Add(s);
            }
            if (lstICS_PtName_XYZ.Count > 0)
                lstICS_PtName_XYZ.RemoveAll(item => item == null);
            lstICS_PtName_XYZ = lstICS_PtName_XYZ.ConvertAll(d => d.Replace('|', ',')); // convert '|' to ','
            lstICS_PtName_XYZ = lstICS_PtName_XYZ.ConvertAll(d => d.Replace(":", "")); // remove ':' from Names
            lstICS_PtName_XYZ = lstICS_PtName_XYZ.ConvertAll(d => d.Trim());  // trim front rear spaces


            if (lstICS_PtName_XYZ.Count > 0)   // remove empty strings
                lstICS_PtName_XYZ.RemoveAll(item => item.Trim() == "");

            // entries with too many fields: take 1st 4 only
            for (int i = 0; i < lstICS_PtName_XYZ.Count; i++)
            {
                // Rows with more than four fields are cut to the first four, and the kept fields
                // are trimmed.
                string[] split2 = lstICS_PtName_XYZ[i].Split(',');
                if (split2.Count() > 4)
                {
                    lstICS_PtName_XYZ[i] = split2[0].Trim() + "," + split2[1].Trim() + "," + split2[2].Trim() + "," + split2[3].Trim();
                }
            }

            if (lstICS_PtName_XYZ.Count > 0)
                lstICS_PtName_XYZ.RemoveAll(item => item == null);

            // A row that is only a comma, from an empty name and empty coordinates, is blanked and
            // then removed.
            for (int i = 0; i < lstICS_PtName_XYZ.Count; i++)
                if (lstICS_PtName_XYZ[i].Trim() == ",") lstICS_PtName_XYZ[i] = "";

            if (lstICS_PtName_XYZ.Count > 0)   // remove empty strings
                lstICS_PtName_XYZ.RemoveAll(item => item.Trim() == "");

            // Only rows with exactly three commas stay, so every remaining row has the name,X,Y,Z
            // shape; the values are not checked as numbers here.
            for (int j = lstICS_PtName_XYZ.Count - 1; j >= 0; j--)
            {
                int NumCommas1 = lstICS_PtName_XYZ[j].Count(x => x == ',');
                if (NumCommas1 != 3) { lstICS_PtName_XYZ.RemoveAt(j); continue; }
            }

        }

        /// <summary>
        /// same as routine above, but also includes 'TOL-X | TOL-Y | TOL-Z',
        /// </summary>
        public void GetICS_PtnameXYZtXtYtZ(bool Bundling, string DBfilespec, int aStaNum, bool ReqManualMeasure, out List<string> lstICS_PtName_XYZtXtYtZ)
        {

            // This sub routine gets the measured point and IDs their Name {or 'POINTNAME:'} & ICS coordinates {or 'Xics/Yics/Zics:'} and adds them to a list to return
            lstICS_PtName_XYZtXtYtZ = new List<string>();

            // Reads name, coordinates and tolerances for one station into one string per row.
            FileDb db = new FileDb();
            if (!db.IsOpen)
                db.Open(DBfilespec);
            string CheckPointSource = "Measured or Calculated";
            string myColumn = "StationNum";
            string myColumn2 = "FrameName";
            string ColName_PtNames = "PointName";
            string ColName_XYZ = "Xics | Yics | Zics";
            string ColName_XYZTolerance = "TOL-X | TOL-Y | TOL-Z";

            FileDbNs.FilterExpressionGroup expressionGroup1 = new FileDbNs.FilterExpressionGroup();
            // This selection starts with FrameName equal to ICS plus the station number. Without
            // bundling, an AND group requires M in "Measured or Calculated", and a final AND group
            // requires the StationNum match.
            FileDbNs.FilterExpression expression1 = new FileDbNs.FilterExpression(myColumn2, "ICS" + aStaNum.ToString().Trim(), ComparisonOperatorEnum.Equal, MatchTypeEnum.IgnoreCase);
            expressionGroup1.Add(BoolOpEnum.Or, expression1);

            if (!Bundling)
            {
                FileDbNs.FilterExpression expression2a = new FileDbNs.FilterExpression(CheckPointSource, "M", ComparisonOperatorEnum.Equal, MatchTypeEnum.IgnoreCase);
                FileDbNs.FilterExpressionGroup expressionGroup2 = new FileDbNs.FilterExpressionGroup();
                // if NOT bundling, only measured points are used
                expressionGroup2.Add(BoolOpEnum.Or, expression2a);
                expressionGroup1.Add(BoolOpEnum.And, expressionGroup2);
            }


            FileDbNs.FilterExpression expression2 = new FileDbNs.FilterExpression(myColumn, aStaNum.ToString().Trim(), ComparisonOperatorEnum.Equal, MatchTypeEnum.IgnoreCase);
            FileDbNs.FilterExpressionGroup expressionGroup2d = new FileDbNs.FilterExpressionGroup();
            expressionGroup2d.Add(BoolOpEnum.Or, expression2);
            expressionGroup1.Add(BoolOpEnum.And, expressionGroup2d);

            FileDbNs.Table SelectedRecs = db.SelectRecords(expressionGroup1);
            db.Close();

            FileDbEVBERA3.FileDbEVBERA Converter = new FileDbEVBERA3.FileDbEVBERA();
            List<string> listPtNames = new List<string>();
            List<string> XYZs = new List<string>();
            List<string> XYZts = new List<string>();

            if (SelectedRecs != null && SelectedRecs.Count > 0)
            {
                Converter.ExtractColumnValues(ColName_PtNames, SelectedRecs, ref listPtNames);
                Converter.ExtractColumnValues(ColName_XYZ, SelectedRecs, ref XYZs);
                Converter.ExtractColumnValues(ColName_XYZTolerance, SelectedRecs, ref XYZts);
            }
            else
            {
                lstICS_PtName_XYZtXtYtZ.Clear();
                lstICS_PtName_XYZtXtYtZ.Add("status86");
                return;
            }

            listPtNames = listPtNames.ConvertAll(d => d.Replace(ColName_PtNames.ToUpper() + ":", "").ToUpper().Trim());
            XYZs = XYZs.ConvertAll(d => d.Replace(ColName_XYZ.ToUpper() + ":", "").ToUpper().Trim());
            XYZts = XYZts.ConvertAll(d => d.Replace(ColName_XYZTolerance.ToUpper() + ":", "").ToUpper().Trim());

            lstICS_PtName_XYZtXtYtZ = new List<string>();
            // Only names and coordinates are compared for count; each row also takes the tolerance
            // at the same index.
            if (listPtNames.Count != XYZs.Count) return;
            for (int i = 0; i < listPtNames.Count; i++)
            {
                var s = "";
                // Rows become name, X, Y, Z, tolerance X, Y, Z once bars become commas. Unlike
                // GetICS_PtnameXYZ, no colons are removed and no field count is enforced.
                s = listPtNames[i] + ",   " + XYZs[i] + ",   " + XYZts[i];
                lstICS_PtName_XYZtXtYtZ.Add(s);
            }
            lstICS_PtName_XYZtXtYtZ = lstICS_PtName_XYZtXtYtZ.ConvertAll(d => d.Replace('|', ',')); // convert '|' to ','
        }

        /// <summary>
        /// same as routine above, but selected by station number only.
        /// </summary>
        public void Get_Sta_PtnameXYZs(string DBfilespec, int aStaNum, out List<string> lstICS_PtName_XYZtXtYtZ)
        {
            // Returns the same row shape as the tolerance reader, selected by station number with
            // no frame or measured-point filter.
            lstICS_PtName_XYZtXtYtZ = new List<string>();

            FileDb db = new FileDb();
            if (!db.IsOpen)
                db.Open(DBfilespec);
            string myColumn = "StationNum";
            string myColumn2 = "FrameName";
            string ColName_PtNames = "PointName";
            string ColName_XYZ = "Xics | Yics | Zics";
            string ColName_XYZTolerance = "TOL-X | TOL-Y | TOL-Z";

            FileDbNs.FilterExpressionGroup expressionGroup1 = new FileDbNs.FilterExpressionGroup();
            FileDbNs.FilterExpression expression1 = new FileDbNs.FilterExpression(myColumn, aStaNum.ToString().Trim(), ComparisonOperatorEnum.Equal, MatchTypeEnum.IgnoreCase);
            expressionGroup1.Add(BoolOpEnum.Or, expression1);
            // Rows whose PointName or FrameName is exactly a single colon are excluded through AND
            // groups.
            FileDbNs.FilterExpression expression2 = new FileDbNs.FilterExpression(ColName_PtNames, ":", ComparisonOperatorEnum.NotEqual, MatchTypeEnum.IgnoreCase);
            FileDbNs.FilterExpressionGroup expressionGroup12 = new FileDbNs.FilterExpressionGroup();
            expressionGroup12.Add(BoolOpEnum.And, expression2);
            expressionGroup1.Add(BoolOpEnum.And, expressionGroup12);
            FileDbNs.FilterExpression expression3 = new FileDbNs.FilterExpression(myColumn2, ":", ComparisonOperatorEnum.NotEqual, MatchTypeEnum.IgnoreCase);
            FileDbNs.FilterExpressionGroup expressionGroup13 = new FileDbNs.FilterExpressionGroup();
            expressionGroup13.Add(BoolOpEnum.And, expression3);
            expressionGroup1.Add(BoolOpEnum.And, expressionGroup13);

            FileDbNs.Table SelectedRecs = db.SelectRecords(expressionGroup1);
            db.Close();

            FileDbEVBERA3.FileDbEVBERA Converter = new FileDbEVBERA3.FileDbEVBERA();
            List<string> listPtNames = new List<string>();
            List<string> XYZs = new List<string>();
            List<string> XYZts = new List<string>();

            if (SelectedRecs != null && SelectedRecs.Count > 0)
            {
                Converter.ExtractColumnValues(ColName_PtNames, SelectedRecs, ref listPtNames);
                Converter.ExtractColumnValues(ColName_XYZ, SelectedRecs, ref XYZs);
                Converter.ExtractColumnValues(ColName_XYZTolerance, SelectedRecs, ref XYZts);
            }
            else
            {
                // No matching rows gives the single entry "status86", as in the other readers.
                lstICS_PtName_XYZtXtYtZ.Clear();
                lstICS_PtName_XYZtXtYtZ.Add("status86");
                return;
            }

            listPtNames = listPtNames.ConvertAll(d => d.Replace(ColName_PtNames.ToUpper() + ":", "").ToUpper().Trim());
            XYZs = XYZs.ConvertAll(d => d.Replace(ColName_XYZ.ToUpper() + ":", "").ToUpper().Trim());
            XYZts = XYZts.ConvertAll(d => d.Replace(ColName_XYZTolerance.ToUpper() + ":", "").ToUpper().Trim());

            lstICS_PtName_XYZtXtYtZ = new List<string>();
            // Names and coordinates must be lists of equal length, or the result is empty.
            if (listPtNames.Count != XYZs.Count) return;
            for (int i = 0; i < listPtNames.Count; i++)
            {
                var s = "";
                s = listPtNames[i] + ",   " + XYZs[i] + ",   " + XYZts[i];
                lstICS_PtName_XYZtXtYtZ.Add(s);
            }
            lstICS_PtName_XYZtXtYtZ = lstICS_PtName_XYZtXtYtZ.ConvertAll(d => d.Replace('|', ',')); // convert '|' to ','
        }

        /// <summary>
        /// Generate a recursive common point list for auto COM by finding the least IDs to use
        /// </summary>
        public void GenAComSysBP(bool Bundling, string DBfilespec, int PrimaryStaNum, int MaxStaNum, out int PassNum, out string ComStaList, out List<string> AllCommonPts)
        {
            // Builds outward from PrimaryStaNum, starting with its point names. It then repeatedly
            // asks FindCommonPts which stations share at least three points with the growing name
            // set, and adds their common names and station numbers. It stops once a pass adds no
            // new names.
            CommonPtsDLL2.CommonPtsDLL CmnPtClass = new CommonPtsDLL2.CommonPtsDLL();
            string CheckPointSource = "Measured or Calculated";
            string myColumn = "PointName";
            string myColumn2 = "StationNum";
            string lstInstrs_Common_Pts = "";
            ComStaList = "";
            AllCommonPts = new List<string>();
            List<string> lstNamesOfPoints = new List<string>();


            //current database info
            FileDbNs.FileDb db = new FileDbNs.FileDb();
            if (!db.IsOpen)
                db.Open(DBfilespec);
            FileDbEVBERA3.FileDbEVBERA Converter = new FileDbEVBERA3.FileDbEVBERA();

            //from data base get all names of points with given station Number
            FileDbNs.FilterExpressionGroup expressionGroup1 = new FileDbNs.FilterExpressionGroup();

            // First query: rows of the primary station, and without bundling only those with M in
            // "Measured or Calculated". With bundling, an empty AND group is still added.
            FileDbNs.FilterExpression expression2 = new FileDbNs.FilterExpression("StationNum", PrimaryStaNum.ToString().Trim(), ComparisonOperatorEnum.Equal, MatchTypeEnum.IgnoreCase);
            expressionGroup1.Add(BoolOpEnum.Or, expression2);

            FileDbNs.FilterExpression expression1 = new FileDbNs.FilterExpression(CheckPointSource, "M", ComparisonOperatorEnum.Equal, MatchTypeEnum.IgnoreCase);
            FileDbNs.FilterExpressionGroup expressionGroup2 = new FileDbNs.FilterExpressionGroup();
            if (!Bundling)
            {
                // if NOT bundling, only measured points are used
                expressionGroup2.Add(BoolOpEnum.Or, expression1);
            }
            expressionGroup1.Add(BoolOpEnum.And, expressionGroup2);


            FileDbNs.Table SelectedRecs = db.SelectRecords(expressionGroup1);


            if (SelectedRecs != null && SelectedRecs.Count > 0)
            {
                Converter.ExtractColumnValues(myColumn, SelectedRecs, ref lstNamesOfPoints);
            }
            else
            {
                // No rows returns PassNum 0, an empty AllCommonPts and an empty ComStaList.
                PassNum = 0;
                db.Close();
                return;
            }


            // Names are cleaned to a comparable form: label removed, upper-cased, colons and all
            // spaces removed, blanks dropped, then sorted and made distinct. For example "p 1:"
            // becomes "P1".
            lstNamesOfPoints = lstNamesOfPoints.ConvertAll(d => d.Replace(myColumn.ToUpper() + ":", ""));
            lstNamesOfPoints = lstNamesOfPoints.ConvertAll(d => d.ToUpper().Trim());
            lstNamesOfPoints = lstNamesOfPoints.ConvertAll(d => d.Replace(":", ""));
            lstNamesOfPoints = lstNamesOfPoints.ConvertAll(d => d.Replace(" ", ""));
            if (lstNamesOfPoints.Count > 0)
                lstNamesOfPoints.RemoveAll(item => item == null);
            if (lstNamesOfPoints.Count > 0)   // remove empty strings
                lstNamesOfPoints.RemoveAll(item => item.Trim() == "");
            lstNamesOfPoints = lstNamesOfPoints.OrderBy(g => g).ToList<string>();  // sort
            lstNamesOfPoints = lstNamesOfPoints.Select(g => g).Distinct().ToList<string>();



            List<string> lstStationsOfPoints = new List<string>();
            // Every record is read to find which station numbers exist. Labels and colons are
            // stripped, and entries that do not parse as integers are skipped.
            FileDbNs.Table SelectedRecs2 = db.SelectAllRecords();
            Converter.ExtractColumnValues(myColumn2, SelectedRecs2, ref lstStationsOfPoints);
            lstStationsOfPoints = lstStationsOfPoints.Select(g => g).Distinct().ToList<string>();
            lstStationsOfPoints = lstStationsOfPoints.ConvertAll(g => g.Replace(myColumn2.ToUpper() + ":", ""));
            lstStationsOfPoints = lstStationsOfPoints.ConvertAll(g => g.Replace(":", ""));
            lstStationsOfPoints = lstStationsOfPoints.ConvertAll(g => g.Trim());
            // These loops remove null and then blank station entries one at a time until none are
            // left.
            int ind = -1;
            do
            {
                ind = -1;
                ind = lstStationsOfPoints.FindIndex(d => d == null);
                if (ind != -1)
                {
                    lstStationsOfPoints.RemoveAt(ind);
                }
            } while (ind != -1);
            ind = -1;
            do
            {
                ind = -1;
                ind = lstStationsOfPoints.FindIndex(d => d.Trim() == "");
                if (ind != -1)
                {
                    lstStationsOfPoints.RemoveAt(ind);
                }
            } while (ind != -1);


            List<int> lstStationsOfPoints2 = new List<int>();
            for (int i = 0; i < lstStationsOfPoints.Count; i++)
            {
                Int32 parsage = -1;
                bool isparsed = Int32.TryParse(lstStationsOfPoints[i], out parsage);
                if (isparsed) lstStationsOfPoints2.Add(parsage);
            }
            // The highest station number bounds the search below. If no station number parses, Max
            // throws InvalidOperationException.
            int MaxStationNum = lstStationsOfPoints2.Max();
            // The database is closed before the search, since FindCommonPts takes the file path
            // itself.
            db.Close();

            int NumberOfPts = 0;
            PassNum = 0;
            var NewStaNum = 0;
            // MaxStaFnd stays 0 and is passed where CalcStation passes station A, together with
            // the current name list.
            var MaxStaFnd = 0;
            var NameEnough = true;
            List<string> newCommonPts = new List<string>();
            // Each pass tries stations 1 to MaxStaNum, stopping early past the highest station in
            // the database. The loop ends after a pass, from the second on, that leaves the name
            // count unchanged, so at least two passes run.
            while (true)
            {
                PassNum = PassNum + 1;
                // The count taken at the start of the pass is what the end-of-pass test compares
                // against.
                NumberOfPts = lstNamesOfPoints.Count();
                for (var i = 0; i < MaxStaNum; i++)
                {
                    NewStaNum = i + 1;
                    lstInstrs_Common_Pts = "";
                    newCommonPts.Clear();
                    if (NewStaNum > MaxStationNum) { break; }
                    if (NewStaNum == MaxStaFnd) { continue; }
                    CmnPtClass.FindCommonPts(DBfilespec, lstNamesOfPoints, MaxStaFnd, NewStaNum, Bundling, NameEnough, CheckPointSource, myColumn, myColumn2, ref lstInstrs_Common_Pts, ref newCommonPts);
                    string[] Common_Pts_Count = new string[0];
                    Common_Pts_Count = lstInstrs_Common_Pts.Split(',');
                    // Three or more comma-separated names count as a link. "A,B" splits into two
                    // and is skipped, and an empty string splits into one.
                    if (Common_Pts_Count.Length > 2)
                    {
                        var lstNames12 = new List<string>();
                        lstNames12 = newCommonPts;
                        // Only an upper-case "POINTNAME:" label is stripped before the names are
                        // merged and made distinct.
                        lstNames12 = lstNames12.ConvertAll(d => d.Replace("POINTNAME:", ""));
                        lstNames12 = lstNames12.ConvertAll(d => d.ToUpper().Trim());
                        for (int i12 = 0; i12 < lstNames12.Count; i12++)
                        {
                            lstNamesOfPoints.Add(lstNames12[i12].Trim().ToUpper());
                        }
                        lstNamesOfPoints = lstNamesOfPoints.Select(d => d).Distinct().ToList<string>();
                        // ComStaList starts as the primary station followed by a colon, then gains
                        // each new linked station once. Example: primary 1 with stations 2 and 4
                        // linked gives "1:,2,4"; if station 1 links first it is "1:", then later
                        // "1:,2".
                        if (ComStaList.Trim() == "")
                        {
                            if (PrimaryStaNum.ToString().Trim() == NewStaNum.ToString().Trim())
                            {
                                ComStaList = PrimaryStaNum.ToString().Trim() + ":";
                            }
                            else
                            {
                                ComStaList = PrimaryStaNum.ToString().Trim() + ":" + "," + NewStaNum.ToString().Trim();
                            }
                        }
                        else
                        {
                            var lstHold3 = new List<String>();
                            lstHold3 = ComStaList.Split(new Char[] { ',', ':' }).ToList();
                            // Splitting on both comma and colon lets the primary number match too,
                            // so it is never appended a second time.
                            if (lstHold3.Contains(NewStaNum.ToString().Trim())) { }
                            else
                            {
                                ComStaList += "," + NewStaNum.ToString().Trim();
                            }
                        }
                    }
                }
                if (PassNum == 1) { continue; }
                if (NumberOfPts == lstNamesOfPoints.Count()) { break; }
            }
            // The final list is sorted and made distinct before it is returned as AllCommonPts.
            lstNamesOfPoints = lstNamesOfPoints.OrderBy(x => x).ToList<string>(); // sort
            lstNamesOfPoints = lstNamesOfPoints.Select(d => d).Distinct().ToList<string>();
            AllCommonPts = lstNamesOfPoints;
        }


        /// <summary>
        /// given "StatusMsg", output a list of doubles with index passed to "MsgsBank"; also output "StatusNum", & "CondensedMsg" string
        /// </summary>
        public void StatusMsgToNum(string StatusMsg, out List<string> theMsgsBank, out string StatusNum, out string CondensedMsg)
        {
            // Maps a status message to the code of the first bank entry whose message appears
            // inside it, ignoring case. Order matters: "Problem: Transform Not Properly Calcd"
            // contains entry 108's text and so returns 108, not 109. Any status containing OK
            // returns 1, because that entry is checked first.
            StatusNum = "";
            CondensedMsg = "";
            // Bank entries are "code, message". In CalcStaTransform a code below 100 counts as
            // success and 100 or above as failure.
            theMsgsBank = new List<string>();
            theMsgsBank.Add("1, OK");
            theMsgsBank.Add("10, calculation issue noted");
            theMsgsBank.Add("100,  Problem @ HornTransform");
            theMsgsBank.Add("101,  Problem @ FindCentroids");
            theMsgsBank.Add("102,  Problem @ CalculateM");
            theMsgsBank.Add("103,  Problem @ CreateMatrixOutOfDiagonalizationResult");
            theMsgsBank.Add("104,  Problem @ ChooseFirstFourEigenvalues");
            theMsgsBank.Add("105,  Problem @ CalcXYZpFromXYZn");
            theMsgsBank.Add("106,  Problem @ CalcXYZnFromXYZp");
            theMsgsBank.Add("108,  Transform Not Properly Calcd");
            theMsgsBank.Add("109,  Problem: Transform Not Properly Calcd");
            theMsgsBank.Add("110,  Problem @ DLL");
            theMsgsBank.Add("111,  DLL problem: 3 or more Common Points Required");
            theMsgsBank.Add("112,  A DLL problem @ PointNAME @ CalcStaTransform");
            theMsgsBank.Add("113,  B DLL problem");
            theMsgsBank.Add("200,  Input_Count_Error");
            theMsgsBank.Add("201,  NLREG Input_Error");
            theMsgsBank.Add("202,  NLREG Input_Count_Error");
            theMsgsBank.Add("300,  Transform did not fit to data");
            theMsgsBank.Add("301,  Err @ nlreg_Filespec");
            var cell1 = "";
            var cell2 = "";
            // No match leaves StatusNum and CondensedMsg empty. The callers' int.TryParse then
            // yields 0, which CalcStaTransform treats as a success code.
            for (var i = 0; i < theMsgsBank.Count; i++)
            {
                var aString1 = new String[2] { "", "" };
                aString1 = theMsgsBank[i].Split(',');
                cell1 = aString1[0];
                // CondensedMsg returns the matched bank message trimmed and upper-cased, for
                // example "TRANSFORM NOT PROPERLY CALCD".
                cell2 = aString1[1].Trim().ToUpper();
                string aStatStrMsg = StatusMsg.Trim().ToUpper();
                if (aStatStrMsg.Contains(cell2))
                {
                    StatusNum = cell1;
                    CondensedMsg = cell2;
                    return;
                }
            }
        }

    }

}
