using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FileDbNs;
using TelreTro;

namespace TransformDialogForm
{
    /// <summary>
    /// Frame, Create, Transform: fits the transform between a base station and a secondary station,
    /// or every station tied to the base through common points (Bundle), with GenComSys. The user
    /// sees the report and the per-point fits, may leave points out and calculate again, and Accept
    /// saves one transform record per station, FROM ICS&lt;n&gt; TO ICS&lt;base&gt;.
    /// FindAllAvailPts and frmActivateFrame drive it without showing it: they set the public
    /// controls and call the click handlers directly, so nothing here depends on Load, and no
    /// message box is shown while the form is hidden.
    /// </summary>
    public partial class frmTransformDialog : Form
    {
        /// <summary>
        /// One fitted station. Params are in the DB order Rx|Ry|Rz|Tx|Ty|Tz|Scale (deg, inch); as in
        /// GenComSys, forward maps the base station onto station StaNum, so the inverse takes the
        /// station's points to the base station.
        /// </summary>
        class StaTransform
        {
            public int StaNum;
            public string[] Params;
            public double WorstFit;
            public double RMSFit;
            public string Status;
            public string Method;
        }

        // Results of the last Calculate, kept for Accept.
        List<StaTransform> CalcdTransforms = new List<StaTransform>();
        string CalcdDBfilespec = "";
        int CalcdBaseSta = 0;
        // Which database, stations and mode the point list was loaded for; a recalculation of the
        // same keeps the user's check marks.
        string PointsKey = "";
        // Bundle works on a copy of the database (named in GlobalVars.aTempDBFilespec1).
        string TempDBfilespec = "";

        public frmTransformDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Secondary: GenComSys.CalcStation of the base against the secondary station with the
        /// checked common points. Bundle: the stations GenAComSysBP ties to the base, each fitted in
        /// turn on a DB copy to which every fitted station's points are added as COM_&lt;base&gt;
        /// points, so that later stations can tie through them; stations that fail are retried while
        /// others still succeed. txtWorstFit gets the worst fit of all stations fitted and stays
        /// non-numeric when none is; lstbxTransformPts gets "NAME, x, y, z" in base station
        /// coordinates for the base and every fitted station.
        /// </summary>
        public void btnCalculateTransform_Click(object sender, EventArgs e)
        {
            bool Hidden = !this.Visible;
            this.Cursor = Cursors.WaitCursor;
            CalcdTransforms.Clear();
            txtWorstFit.Text = "N/A";
            txtResults.Text = "";
            lstbxFits.Items.Clear();
            lstbxTransformPts.Items.Clear();
            DeleteTempDB();

            string Summary = "";
            string Reports = "";
            int BaseSta = 0;
            try
            {
                string DBfilespec = lblDataBaseFilespec.Text.Trim();
                bool Bundling = rbBundle.Checked;
                int SecondarySta = 0;
                if (!File.Exists(DBfilespec)) throw new Exception("DataBase NOT found: " + DBfilespec);
                if (!int.TryParse(txtBaseStaNum.Text.Trim(), out BaseSta) || BaseSta < 1)
                    throw new Exception("Base Station # must be a station number.");
                if (!Bundling && (!int.TryParse(txtSecondaryStaNum.Text.Trim(), out SecondarySta) || SecondarySta < 1))
                    throw new Exception("Secondary Station # must be a station number.");

                GenComSysDLL.GenComSys aGenComSys = new GenComSysDLL.GenComSys();
                List<int> Stations = new List<int>();
                List<string> Names;
                if (Bundling)
                {
                    int PassNum;
                    string ComStaList;
                    aGenComSys.GenAComSysBP(true, DBfilespec, BaseSta, GlobalVars.MaxStationsNum, out PassNum, out ComStaList, out Names);
                    // ComStaList reads "base:,n,m,..."
                    foreach (string aSta in ComStaList.Split(',', ':'))
                    {
                        int StaNum;
                        if (int.TryParse(aSta.Trim(), out StaNum) && StaNum != BaseSta && !Stations.Contains(StaNum)) Stations.Add(StaNum);
                    }
                }
                else
                {
                    Stations.Add(SecondarySta);
                    string CommonPts = "";
                    List<string> StaBPts = new List<string>();
                    CommonPtsDLL2.CommonPtsDLL CmnPtClass = new CommonPtsDLL2.CommonPtsDLL();
                    CmnPtClass.FindCommonPts(DBfilespec, new List<string>(), BaseSta, SecondarySta, false, true,
                        "Measured or Calculated", "PointName", "StationNum", ref CommonPts, ref StaBPts);
                    Names = CommonPts.Split(',').ToList();
                }
                LoadPointNames(DBfilespec + "|" + BaseSta + "|" + Bundling + "|" + SecondarySta, Names);
                List<string> Selected = chklstbxPoints.CheckedItems.Cast<string>().ToList();
                if (Stations.Count == 0) throw new Exception("No station shares 3 or more points with ICS" + BaseSta + ".");

                string CalcDBfilespec = DBfilespec;
                if (Bundling)
                {
                    TempDBfilespec = Path.GetTempFileName();
                    File.Copy(DBfilespec, TempDBfilespec, true);
                    GlobalVars.aTempDBFilespec1 = TempDBfilespec;
                    CalcDBfilespec = TempDBfilespec;
                }

                clsMiscFunction aMisc = new clsMiscFunction();
                List<string> StaPts;
                aMisc.GetAstaMeasuredICSPts(DBfilespec, BaseSta, out StaPts);
                foreach (string aPt in StaPts) lstbxTransformPts.Items.Add(aPt);

                Dictionary<int, string> StaSummaries = new Dictionary<int, string>();
                Dictionary<int, string> StaReports = new Dictionary<int, string>();
                List<int> Pending = new List<int>(Stations);
                bool Progress = true;
                while (Pending.Count > 0 && Progress)
                {
                    Progress = false;
                    foreach (int StaNum in Pending.ToList())
                    {
                        string aName = "ICS" + StaNum + " => ICS" + BaseSta + ":  ";
                        string Report;
                        string Status;
                        StaTransform aTransform = CalcOneStation(aGenComSys, Bundling, Selected, CalcDBfilespec, BaseSta, StaNum, out Report, out Status);
                        StaReports[StaNum] = "==== " + aName + "\r\n" + Report + "\r\n";
                        if (aTransform == null)
                        {
                            StaSummaries[StaNum] = aName + "NOT calculated;  Status= " + Status + "\r\n";
                            continue;
                        }
                        StaSummaries[StaNum] = aName + aTransform.Method + "  WorstFit= " + aTransform.WorstFit.ToString() +
                                               "  RMS= " + aTransform.RMSFit.ToString() + "  Status= " + aTransform.Status + "\r\n";
                        CalcdTransforms.Add(aTransform);
                        Pending.Remove(StaNum);
                        Progress = true;

                        aMisc.GetAstaMeasuredICSPts(DBfilespec, StaNum, out StaPts);
                        List<string> PtsInBase = ToBaseStation(StaPts, aTransform.Params);
                        if (StaNum != BaseSta)
                        {
                            foreach (string aPt in PtsInBase) lstbxTransformPts.Items.Add(aPt);
                        }
                        if (Bundling) AddCOMpoints(CalcDBfilespec, BaseSta, StaNum, PtsInBase, aTransform.Params);
                    }
                }
                foreach (int StaNum in Stations)
                {
                    Summary += StaSummaries[StaNum];
                    Reports += StaReports[StaNum];
                }

                if (CalcdTransforms.Count > 0)
                {
                    txtWorstFit.Text = CalcdTransforms.Max(t => t.WorstFit).ToString();
                    CalcdDBfilespec = DBfilespec;
                    CalcdBaseSta = BaseSta;
                }
            }
            catch (Exception ex)
            {
                Summary += "Problem @ Transform calc: " + ex.Message + "\r\n";
            }

            txtResults.Text = Summary + "\r\n" + Reports;
            if (GlobalVars.UserSelection == "Frame.Activate")
            {
                GlobalVars.globalMsg += "Transform to ICS" + BaseSta + ":\r\n" + Summary + "Point Fits:\r\n" +
                                        string.Join("\r\n", lstbxFits.Items.Cast<object>()) + "\r\n\r\n";
            }
            this.Cursor = Cursors.Default;
            if (!Hidden && CalcdTransforms.Count == 0) MessageBox.Show(Summary, "Transform NOT calculated:");
        }

        /// <summary>
        /// Fits one station to the base with GenComSys.CalcStation (scale fixed when
        /// txtFixScaleValue holds a value). Returns null when the status code is above 99 or fewer
        /// than 3 points were fitted; the fits of a good result go to lstbxFits.
        /// </summary>
        StaTransform CalcOneStation(GenComSysDLL.GenComSys aGenComSys, bool Bundling, List<string> Selected,
                                    string CalcDBfilespec, int BaseSta, int StaNum, out string Report, out string Status)
        {
            // [0]Scale [1]Rx [2]Ry [3]Rz [4]Tx [5]Ty [6]Tz, then the seven fix flags in the same order
            string FixScale = txtFixScaleValue.Text.Trim();
            List<string> ParametersInOut = new List<string> { FixScale, "", "", "", "", "", "",
                (FixScale != "").ToString().ToLower(), "false", "false", "false", "false", "false", "false" };
            Status = "";
            List<string> Vars = new List<string>();
            List<string> Fits = new List<string>();
            string UseThisTransform;
            aGenComSys.CalcStation(Bundling, Selected, CalcDBfilespec, BaseSta, StaNum, ref ParametersInOut,
                out Report, ref Status, ref Vars, ref Fits, out UseThisTransform);

            List<string> MsgsBank;
            string StatusNum;
            string CondensedMsg;
            aGenComSys.StatusMsgToNum(Status, out MsgsBank, out StatusNum, out CondensedMsg);
            int aStatusNum;
            int.TryParse(StatusNum, out aStatusNum);    // an unlisted or empty status counts as success
            double WorstFit;
            double RMSFit;
            bool Good = aStatusNum < 100 & Vars.Count == 14 & Fits.Count(f => !f.StartsWith(":")) >= 3;
            Good &= double.TryParse(Fits.Where(f => f.StartsWith(":WorstFIT:,")).Select(f => f.Substring(11)).FirstOrDefault(), out WorstFit);
            Good &= double.TryParse(Fits.Where(f => f.StartsWith(":RMS:,")).Select(f => f.Substring(6)).FirstOrDefault(), out RMSFit);
            if (Status.Trim() == "") Status = "OK";
            if (!Good) return null;

            foreach (string aFit in Fits) lstbxFits.Items.Add("ICS" + StaNum + "  " + aFit);
            // nlreg_Horn_VARS: [0..6] nlr Scale,Tx,Ty,Tz,Rx,Ry,Rz, then [7..13] Horn's
            int o = (UseThisTransform == "'nlr'") ? 0 : 7;
            return new StaTransform
            {
                StaNum = StaNum,
                Params = new[] { o + 4, o + 5, o + 6, o + 1, o + 2, o + 3, o }.Select(i => Vars[i].Trim()).ToArray(),
                WorstFit = WorstFit,
                RMSFit = RMSFit,
                Status = Status.Trim(),
                Method = UseThisTransform
            };
        }

        /// <summary>
        /// Fills the point list with the candidate names, all checked. The list is cleared only when
        /// the database, stations or mode changed, so the user's check marks survive a recalculation.
        /// </summary>
        void LoadPointNames(string Key, List<string> Names)
        {
            if (Key != PointsKey)
            {
                chklstbxPoints.Items.Clear();
                PointsKey = Key;
            }
            foreach (string aName in Names.Select(n => n.Trim().ToUpper()).Where(n => n != "").Distinct().OrderBy(n => n))
            {
                if (!chklstbxPoints.Items.Contains(aName)) chklstbxPoints.Items.Add(aName, true);
            }
        }

        /// <summary>
        /// Takes "name, x, y, z" station points to base station coordinates ("NAME, x, y, z") with
        /// the inverse of the station's transform.
        /// </summary>
        List<string> ToBaseStation(List<string> StaPts, string[] Params)
        {
            TransformEVBERA.Class_Transform aTransform = new TransformEVBERA.Class_Transform();
            aTransform.strRxDeg = Params[0];
            aTransform.strRyDeg = Params[1];
            aTransform.strRzDeg = Params[2];
            aTransform.strTx = Params[3];
            aTransform.strTy = Params[4];
            aTransform.strTz = Params[5];
            aTransform.strScale = Params[6];
            aTransform.Frame2Points = StaPts.Select(p => string.Join(",", p.Split(',').Skip(1))).ToArray();
            aTransform.Frame1PointsCalcd = StaPts.Select(p => "").ToArray();
            aTransform.CalcXYZnFromXYZp();

            List<string> PtsInBase = new List<string>();
            for (int i = 0; i < StaPts.Count; i++)
            {
                PtsInBase.Add(StaPts[i].Split(',')[0].Trim().ToUpper() + ", " + aTransform.Frame1PointsCalcd[i].Replace(",", ", "));
            }
            return PtsInBase;
        }

        /// <summary>
        /// Bundle: adds a fitted station's points, in base station coordinates, to the DB copy as
        /// "C" points of the base station in frame COM_&lt;base&gt;.
        /// </summary>
        void AddCOMpoints(string CalcDBfilespec, int BaseSta, int StaNum, List<string> PtsInBase, string[] Params)
        {
            FileDb aDB = new FileDb();
            aDB.Open(CalcDBfilespec);
            string COMname = "COM_" + BaseSta;
            foreach (string aPt in PtsInBase)
            {
                string[] Parts = aPt.Split(',');
                string XYZ = Parts[1].Trim() + " | " + Parts[2].Trim() + " | " + Parts[3].Trim();
                AddRecord(aDB, "C", Parts[0], BaseSta.ToString(), ":", ":", COMname,
                          XYZ, ":", XYZ, "INCH", "ICS" + StaNum, COMname, string.Join(" | ", Params), "DEG | INCH",
                          ":", ":", ":", "frmTransformDialog Bundle point");
            }
            aDB.Close();
        }

        /// <summary>
        /// Saves the calculated transforms, one record per station FROM ICS&lt;n&gt; TO ICS&lt;base&gt;
        /// in the layout Combine2Transforms writes, numbered "TRANSFORM_CALC|&lt;N&gt;" with N one more
        /// than the highest already stored.
        /// </summary>
        public void btnAccept_Click(object sender, EventArgs e)
        {
            bool Hidden = !this.Visible;
            if (CalcdTransforms.Count == 0)
            {
                if (!Hidden) MessageBox.Show("No Transform calculated to save; [Calculate] first.");
                return;
            }
            try
            {
                FileDb aDB = new FileDb();
                aDB.Open(CalcdDBfilespec);
                Table AllRecs = aDB.SelectAllRecords();
                string BaseName = "ICS" + CalcdBaseSta;
                // "TRANSFORM_CALC|<N>" read as frmTelreTro.GetMostRecentTransform does
                int TransformNum = 0;
                foreach (string[] HVD in AllRecs.Select(r => r.GetValues()[4].ToString().Split('|')))
                {
                    int aNum;
                    if (HVD.Length == 2 && HVD[0].ToUpper().Contains("TRANSFORM_CALC") && int.TryParse(HVD[1], out aNum))
                        TransformNum = Math.Max(TransformNum, aNum);
                }
                TransformNum++;

                foreach (StaTransform aTransform in CalcdTransforms)
                {
                    string FromName = "ICS" + aTransform.StaNum;
                    string StatusTxt = "WORSTFIT=" + aTransform.WorstFit.ToString("0.0####") + " | " +
                                       "RMSFIT=" + aTransform.RMSFit.ToString("0.0####") + " | " +
                                       "STATUS=" + aTransform.Status;
                    DateTime aYmdTime = DateTime.UtcNow.ToLocalTime();
                    AddRecord(aDB, "C", ":", aTransform.StaNum.ToString(),
                              "TRANSFORM_CALC|" + TransformNum, ":", BaseName, ":", StatusTxt, ":", "INCH", FromName, BaseName,
                              string.Join(" | ", aTransform.Params), "DEG | INCH", ":",
                              aYmdTime.ToShortDateString(), aYmdTime.ToShortTimeString(),
                              aTransform.Method + " Transform_CALC: " + FromName + "=>" + BaseName);
                }
                aDB.Close();
            }
            catch (Exception ex)
            {
                if (!Hidden) MessageBox.Show("Transform NOT saved:\r\n" + ex.Message);
                return;
            }
            if (!Hidden)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Closes without saving anything.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void frmTransformDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            DeleteTempDB();
        }

        /// <summary>
        /// Adds one record numbered NumRecords + 1, the other values given by position in the DB's
        /// field order from field 1 on.
        /// </summary>
        void AddRecord(FileDb aDB, params string[] Values)
        {
            FieldValues theRecord = new FieldValues();
            theRecord.Add(aDB.Fields[0].Name, (aDB.NumRecords + 1).ToString());
            for (int i = 1; i < aDB.Fields.Count; i++)
            {
                theRecord.Add(aDB.Fields[i].Name, Values[i - 1]);
            }
            aDB.AddRecord(theRecord);
        }

        /// <summary>
        /// Deletes the Bundle DB copy, unless a caller (FindAllAvailPts) already did, and clears its
        /// name in GlobalVars.
        /// </summary>
        void DeleteTempDB()
        {
            if (TempDBfilespec == "") return;
            if (File.Exists(TempDBfilespec)) File.Delete(TempDBfilespec);
            if (GlobalVars.aTempDBFilespec1 == TempDBfilespec) GlobalVars.aTempDBFilespec1 = "";
            TempDBfilespec = "";
        }
    }
}
