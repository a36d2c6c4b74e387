using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FileDbNs;
using FileDbEVBERA3;
using MathNet.Spatial.Euclidean;

namespace TelreTro
{
    /// <summary>
    /// Frame wizard (Frame > Create > CookBook): FrameTypeDLL's frmFrameType chooses the method,
    /// the Active Station's points are picked as for the entities, and the ICS-to-frame transform
    /// is saved as frmOriFromFile saves its frames: one header record plus one construction-point
    /// record per point, FROM ICS{station} TO the new frame.
    /// </summary>
    public partial class frmFrameCookBook : Form
    {
        public frmFrameCookBook()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The method chosen in frmFrameType; "" until one is.
        /// </summary>
        string FrameCode = "";

        /// <summary>
        /// Per method: the points needed (VT1 and PL1 exactly, the others at least), the
        /// requirement as the frmFrameType hover texts state it, and the pick instructions.
        /// </summary>
        static readonly Dictionary<string, Tuple<int, string, string>> Methods = new Dictionary<string, Tuple<int, string, string>>
        {
            { "VT1", Tuple.Create(3, "3 ICS Points", "Point Picks: 1 = ORIGIN,  2 = on +Axis1,  3 = in Plane of +Axis1/+Axis2.") },
            { "PL1", Tuple.Create(2, "2 ICS Points", "Point Picks: 1 = ORIGIN,  2 = in Plane of +Axis1/+Axis2;\r\n  Axis2 same direction & parallel to ICS Z.") },
            { "SC2", Tuple.Create(2, "2 or more ICS & Object Points", "Pick the points whose object coordinates (x',y',z') are All known;\r\n  Z' same direction & parallel to ICS Z. Best-Fit.") },
            { "PLP", Tuple.Create(6, "6 or more ICS Points", "Point Picks: 1 = ORIGIN,  2 = on +Axis1,  3 = toward +Axis2,\r\n  4 and on (3 or more) = 'clock' Plane of +Axis1/+Axis2, Best-Fit.") },
            { "OBJ", Tuple.Create(3, "3 or more ICS & Object Points", "Pick the points whose object coordinates (x',y',z') are All known;\r\n  Axes defined by all points Best-Fit.") },
        };

        /// <summary>
        /// Opens the method chooser; Create is enabled only once a method is checked there.
        /// </summary>
        private void btnFrameType_Click(object sender, EventArgs e)
        {
            FrameTypeDLL.frmFrameType aType = new FrameTypeDLL.frmFrameType();
            aType.ShowDialog(this);
            FrameCode = aType.FrameSelected.Trim().ToUpper();
            aType.Dispose();

            btnCreate.Enabled = Methods.ContainsKey(FrameCode);
            lblFrameType.Text = btnCreate.Enabled
                ? "Frame Type= " + FrameCode + "   Required: " + Methods[FrameCode].Item2 + "\r\n" + Methods[FrameCode].Item3
                : "NO Frame Type selected.";
        }

        /// <summary>
        /// Runs the chosen method: picks (and object coordinates for SC2/OBJ), the frame axes,
        /// the fit, the frame name and the save. VT1, PL1, PLP and SC2 build the axes and origin
        /// here and get the parameters from the exact fit of the origin and the three axis ends;
        /// OBJ fits the points themselves, as frmOriFromFile does.
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            string code = FrameCode;
            string title = "Frame CookBook " + code;
            clsMiscFunction mFunc = new clsMiscFunction();

            string station = Application.OpenForms["frmTelreTro"].Controls["lblActiveStation"].Text.Trim();

            // ICS coordinates of the Active Station, in pick order
            List<string> transformParams;
            List<string> picks;
            string pickStatus;
            mFunc.EntityPickPoints(GlobalVars.origDBfilespec, title, Methods[code].Item3, station, "ICS" + station, "ICS",
                                    out transformParams, out picks, out pickStatus);
            if (pickStatus.Trim() == "86") return;

            // picks read "NAME,  x,  y,  z" (an ICS-only station list puts "index:" before the NAME)
            Point3D[] icsPts;
            string readStatus;
            new clsMathNetUtils().XYZtoPoint3D(picks, out icsPts, out readStatus);
            if (readStatus == "86") return;
            List<Point3D> ics = icsPts.ToList();
            List<string> names = picks.Select(p => p.Split(',')[0].Split(':').Last().Trim()).ToList();

            int nPts = ics.Count;
            if (nPts < Methods[code].Item1 || ((code == "VT1" || code == "PL1") && nPts != Methods[code].Item1))
            {
                MessageBox.Show("Points Selected= " + nPts + ";  " + code + " Required: " + Methods[code].Item2 + "\r\nProcedure Terminated.", title + ":");
                return;
            }

            // frame coordinates: typed for SC2/OBJ, calculated below for the others
            List<Point3D> frm = new List<Point3D>();
            if (code == "SC2" || code == "OBJ")
            {
                for (int i = 0; i < nPts; i++)
                {
                    string typed = Microsoft.VisualBasic.Interaction.InputBox("Point  " + names[i] + ":  enter the object coordinates  x', y', z'", title + ":", "");
                    // a blank answer (or Cancel) ends the procedure
                    if (typed.Trim() == "") return;

                    string[] xyz = typed.Split(',');
                    double x, y, z;
                    if (xyz.Length == 3 && double.TryParse(xyz[0], out x) && double.TryParse(xyz[1], out y) && double.TryParse(xyz[2], out z))
                    {
                        frm.Add(new Point3D(x, y, z));
                    }
                    else
                    {
                        MessageBox.Show("Expected format:  x', y', z'    (e.g. 10.5, 0, -2.25)", title + ":");
                        i--;
                    }
                }
            }

            double[] fits = new double[nPts];
            string[] fitICS;
            string[] fitFrame;
            Func<Point3D, string> xyzText = p => p.X.ToString("R") + "," + p.Y.ToString("R") + "," + p.Z.ToString("R");
            if (code == "OBJ")
            {
                fitICS = ics.Select(xyzText).ToArray();
                fitFrame = frm.Select(xyzText).ToArray();
            }
            else
            {
                Point3D org;
                UnitVector3D ax1, ax3;
                try
                {
                    if (code == "VT1")
                    {
                        org = ics[0];
                        ax1 = Unit(ics[1] - org);
                        ax3 = Unit(ax1.ToVector3D().CrossProduct(ics[2] - org));
                    }
                    else if (code == "PL1")
                    {
                        // Axis2 is ICS Z; Axis1 is the horizontal direction to the second point
                        org = ics[0];
                        Vector3D toPt2 = ics[1] - org;
                        ax1 = Unit(new Vector3D(toPt2.X, toPt2.Y, 0));
                        ax3 = Unit(ax1.ToVector3D().CrossProduct(UnitVector3D.ZAxis.ToVector3D()));
                    }
                    else if (code == "PLP")
                    {
                        // Axis1 runs from the ORIGIN through pick 2; the best-fit 'clock' plane sets
                        // the rotation about it, and pick 3 tells which side is +Axis2.
                        org = ics[0];
                        ax1 = Unit(ics[1] - org);
                        List<string> planePts = new List<string>();
                        for (int i = 3; i < nPts; i++) planePts.Add(names[i] + "," + xyzText(ics[i]));

                        string onPlane, offPlane, planeStatus;
                        List<string> planeFits;
                        double planeSD;
                        new clsSURFACEs().BestFitPlaneTo3Dpoints(planePts, out onPlane, out offPlane, out planeFits, out planeSD, out planeStatus);
                        if (planeStatus == "86") return;

                        // the plane point and its normal end, "x, y, z" each, read as "name,x,y,z"
                        Point3D[] planePair;
                        new clsMathNetUtils().XYZtoPoint3D(new List<string> { ":," + onPlane, ":," + offPlane }, out planePair, out planeStatus);
                        Vector3D normal = planePair[1] - planePair[0];
                        Vector3D ax3v = normal - normal.DotProduct(ax1.ToVector3D()) * ax1.ToVector3D();
                        double side = ax3v.CrossProduct(ax1.ToVector3D()).DotProduct(ics[2] - org);
                        if (Math.Abs(side) < 1e-9) throw new ArithmeticException(NoFrame);
                        ax3 = Unit(side > 0 ? ax3v : -ax3v);

                        for (int i = 0; i < planeFits.Count; i++)
                        {
                            double aFit;
                            if (double.TryParse(planeFits[i].Split(',').Last(), out aFit)) fits[3 + i] = Math.Abs(aFit);
                        }
                    }
                    else
                    {
                        // SC2: rotation about ICS Z by the 2D best fit of the horizontal coordinates
                        Point3D cICS = Point3D.Centroid(ics);
                        Point3D cFrm = Point3D.Centroid(frm);
                        double sDot = 0, sCross = 0;
                        for (int i = 0; i < nPts; i++)
                        {
                            Vector3D a = ics[i] - cICS;
                            Vector3D b = frm[i] - cFrm;
                            sDot += a.X * b.X + a.Y * b.Y;
                            sCross += a.Y * b.X - a.X * b.Y;
                        }
                        if (Math.Abs(sDot) + Math.Abs(sCross) < 1e-9) throw new ArithmeticException(NoFrame);
                        double phi = Math.Atan2(sCross, sDot);
                        ax1 = Unit(new Vector3D(Math.Cos(phi), Math.Sin(phi), 0));
                        ax3 = UnitVector3D.ZAxis;
                        // the origin puts the centroid at its typed coordinates
                        org = cICS - new Vector3D(cFrm.X * Math.Cos(phi) - cFrm.Y * Math.Sin(phi), cFrm.X * Math.Sin(phi) + cFrm.Y * Math.Cos(phi), cFrm.Z);
                    }
                }
                catch (ArithmeticException ex)
                {
                    MessageBox.Show(ex.Message + "\r\nProcedure Terminated.", title + ":");
                    return;
                }

                UnitVector3D ax2 = ax3.CrossProduct(ax1);
                for (int i = 0; i < nPts; i++)
                {
                    Vector3D v = ics[i] - org;
                    Point3D inFrame = new Point3D(v.DotProduct(ax1.ToVector3D()), v.DotProduct(ax2.ToVector3D()), v.DotProduct(ax3.ToVector3D()));
                    if (code == "SC2") fits[i] = inFrame.DistanceTo(frm[i]);
                    else frm.Add(inFrame);
                }

                // origin and axis ends, 100 inch out, in both systems
                fitICS = new[] { org, org + 100 * ax1.ToVector3D(), org + 100 * ax2.ToVector3D(), org + 100 * ax3.ToVector3D() }.Select(xyzText).ToArray();
                fitFrame = new[] { "0,0,0", "100,0,0", "0,100,0", "0,0,100" };
            }

            String errMsg, tMethod;
            String trnsXScale, trnsXtx, trnsXty, trnsXtz, trnsXrx, trnsXry, trnsXrz;
            double trnsXrms, trnsXworstFit;
            double[] trnsXfits;
            int trnsXworstIndex;
            mFunc.CalcBestTransform2(fitICS, fitFrame, "", "", "", "", "", "", "", out trnsXScale, out trnsXtx, out trnsXty, out trnsXtz,
                                     out trnsXrx, out trnsXry, out trnsXrz, out errMsg, out trnsXrms, out trnsXworstFit, out trnsXfits,
                                     out trnsXworstIndex, out tMethod);
            if (code == "OBJ")
            {
                fits = trnsXfits;
            }
            else
            {
                trnsXworstFit = fits.Max();
                trnsXworstIndex = Array.IndexOf(fits, trnsXworstFit);
                trnsXrms = Math.Sqrt(fits.Average(f => f * f));
            }

            String s = "status= " + errMsg + "\r\n";
            s = s + " Worstfit= " + trnsXworstFit + "\r\n";
            s = s + " @ point#: " + (trnsXworstIndex + 1) + "\r\n\r\n";
            s = s + " RMS fit= " + trnsXrms + "\r\n\r\n";
            s = s + "Fits:" + "\r\n";
            for (int i = 0; i < nPts && i < 11; i++) s = s + " " + names[i] + "= " + fits[i] + "\r\n";
            if (nPts > 11) s = s + "(more...)" + "\r\n";
            s = s + "\r\n" + "transform method = " + tMethod + "\r\n";
            s = s + "Scale= " + trnsXScale + "\r\n";
            s = s + "Tx,Ty,Tz:" + "\r\n" + trnsXtx + ", " + trnsXty + ", " + trnsXtz + "\r\n";
            s = s + "Rx,Ry,Rz:" + "\r\n" + trnsXrx + ", " + trnsXry + ", " + trnsXrz;
            if (MessageBox.Show(s, "Transform Results:", MessageBoxButtons.OKCancel) == DialogResult.Cancel) return;

            // a Frame NAME that passes NameCharacterCheck and is not yet a FrameName in the DB
            string aFrameName = "";
            FileDb dBase;
            while (true)
            {
                aFrameName = Microsoft.VisualBasic.Interaction.InputBox("Enter your desired Frame NAME for this transform:", "Save new Frame NAME:", aFrameName);

                String errList, restrictedList;
                bool nameGood;
                mFunc.NameCharacterCheck(aFrameName, 50, out errList, out restrictedList, out nameGood);
                if (aFrameName.Trim() == "") nameGood = false;
                if (!nameGood)
                {
                    String s4 = "Frame NAME needs modification:" + "\r\n\r\n" + "  Restricted:" + "\r\n" + "   ' " + restrictedList + " '" + "\r\n\r\n";
                    s4 = s4 + "Note, Not Allowed:" + "\r\n" + errList + "\r\n";
                    if (MessageBox.Show(s4, "Frame NAME issue:", MessageBoxButtons.RetryCancel) == DialogResult.Cancel) return;
                    continue;
                }

                dBase = new FileDb();
                dBase.Open(GlobalVars.origDBfilespec);
                List<string> colVals = new List<string>();
                new FileDbEVBERA().ExtractColumnValues(dBase.Fields[6].Name, dBase.SelectAllRecords(), ref colVals);
                if (!colVals.Any(d => d.Replace("FRAMENAME:", "").Trim() == aFrameName.Trim().ToUpper())) break;

                MessageBox.Show("Frame NAME already Exists:" + "\r\n\r\n" + "   '" + aFrameName + "'  not allowed" + "\r\n\r\n" + "Modify/Change NAME" + "\r\n");
                dBase.Close();
            }

            // save the frame and its construction points, as frmOriFromFile does
            String result2;
            try
            {
                List<string> colNa = dBase.Fields.Select(f => f.Name).ToList();
                string shoot2 = trnsXrx + " | " + trnsXry + " | " + trnsXrz + " | " + trnsXtx + " | " + trnsXty + " | " + trnsXtz + " | " + trnsXScale;
                // values of fields 1 to 18; field 0 is the next record number
                Action<string[]> addRecord = values =>
                {
                    FieldValues newValues = new FieldValues();
                    newValues.Add(colNa[0], (dBase.NumRecords + 1).ToString());
                    for (int i = 1; i < 19; i++) newValues.Add(colNa[i], values[i - 1]);
                    dBase.AddRecord(newValues);
                };

                DateTime timeOrder = DateTime.UtcNow.ToLocalTime();
                string shoot = "WORSTFIT=" + trnsXworstFit + " | " + "RMSFIT=" + trnsXrms + " | " + "STATUS=" + errMsg;
                addRecord(new[] { "C", ":", station, ":", ":", aFrameName, ":", shoot, ":", "INCH", "ICS" + station, aFrameName, shoot2,
                                  "DEG | INCH", ":", timeOrder.ToShortDateString(), timeOrder.ToShortTimeString(), "CALC_USER_FRAME per: CookBook " + code });
                for (int i = 0; i < nPts; i++)
                {
                    addRecord(new[] { "C", names[i], station, ":", ":", aFrameName, ics[i].X + " | " + ics[i].Y + " | " + ics[i].Z, ":",
                                      frm[i].X + " | " + frm[i].Y + " | " + frm[i].Z, "INCH", "ICS" + station, aFrameName, shoot2, "DEG | INCH", ":",
                                      timeOrder.ToShortDateString(), timeOrder.ToShortTimeString(), "Frame Construction Point per: CookBook " + code });
                }
                dBase.Close();
                result2 = "Frame Save successful.";
            }
            catch (Exception ex)
            {
                result2 = "Frame Save NOT successful;" + "\r\n" + "  " + ex.Message + "\r\n" + "[Create Frame] procedure Terminated.";
            }

            MessageBox.Show(result2);
            this.Close();
        }

        const string NoFrame = "Points do NOT define the Frame (coincident or in line).";

        /// <summary>
        /// The unit vector along v. Coincident or in-line picks leave no direction and are refused.
        /// </summary>
        static UnitVector3D Unit(Vector3D v)
        {
            if (v.Length < 1e-9) throw new ArithmeticException(NoFrame);
            return v.Normalize();
        }
    }
}
