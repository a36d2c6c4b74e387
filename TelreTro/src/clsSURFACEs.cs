/*
 * Fits geometric entities to point lists whose entries read "ID,X,Y,Z". A plane is fitted by
 * singular value decomposition of the centred coordinates, and a circle is fitted by writing a
 * script for the NLREG nonlinear regression engine to a temporary file and reading back the fitted
 * parameters. Both fit methods return two "x, y, z" strings: a point on the entity and a point 100
 * units along its normal or axis. They also return per-point fit strings, a standard deviation and
 * a Status that is "86" on failure. The class keeps no state; each call creates its own helper
 * objects, and InersectLinePlane is a standalone line–plane intersection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using MathNet.Spatial.Euclidean;
using MathNet.Numerics.LinearAlgebra.Double;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Factorization;

using NLREGCOMLib; //Nonlinear Regression Analysis is a native multi-threaded 32-bit/64-bit DLL/ActiveX control that performs nonlinear regression analysis (also known as curve fitting or curve modeling) on data for any function expressed by the user

namespace TelreTro
{
    /// <summary>
    /// Holds no fields, so the methods can be called in any order and share nothing between calls.
    /// </summary>
    class clsSURFACEs
    {

        public void BestFitPlaneTo3Dpoints(List<string> lstPoints, out string EntityPoint1, out string EntityPoint2, out List<string> Fits, out Double SD, out string Status )
        {
            // SD starts at the 9191.1919 value the code also writes when too few distances exist,
            // so every early return leaves the outputs at these defaults.
            EntityPoint1  = "";  EntityPoint2  = "";  Status = ""; Fits = new List<string>() ; SD = 9191.1919;

            clsMathNetUtils curMathNet = new clsMathNetUtils();
            Point3D[] Pts;  string Status1;
            curMathNet.XYZtoPoint3D(lstPoints, out Pts, out Status1);
            List<Point3D> LPts = Pts.ToList();

            //we need 3 or more points to define the plane
            if (LPts.Count < 3)
            {
                // The user sees a message box before Status "86" is returned, so this method is
                // meant for interactive use.
                MessageBox.Show("plane needs at least 3 points to be defined; Procedure Terminated.");
                Status = "86"; return;
            }

            //subtract out the centroid and take the SVD
            Point3D CpVals = Point3D.Centroid(LPts);
            // One row per point holding its offset from the centroid; centring makes the best
            // plane pass through the centroid, so only its direction is left to find.
            DenseMatrix MN = new MathNet.Numerics.LinearAlgebra.Double.DenseMatrix(LPts.Count, 3);
            for (int i = 0; i < LPts.Count; i++)
            {
                Vector3D V3 = LPts[i] - CpVals;
                MN[i, 0] = V3.X;
                MN[i, 1] = V3.Y;
                MN[i, 2] = V3.Z;
            }

            //Fitting a Plane to a Cloud of Points
            Svd<double> svd = MN.Svd(true);
            // MathNet orders singular values from largest to smallest, so the last column of V is
            // the direction of least spread, which is the plane normal. For points all on z = 0,
            // that column is (0, 0, ±1).
            var Mv = svd.VT.Transpose();
            int iLoc = svd.S.Count - 1;
            UnitVector3D vVecNorm = UnitVector3D.OfVector(Mv.Column(iLoc));
            Plane P1 = new Plane(vVecNorm, CpVals);

            //reference pt on plane
            string[] strSplit = lstPoints[0].Split(',');
            // The reference point comes from the first raw string rather than from Pts, so
            // lstPoints[0] must have at least four comma fields.
            Double pX = Convert.ToDouble(strSplit[1]);
            Double pY = Convert.ToDouble(strSplit[2]);
            Double pZ = Convert.ToDouble(strSplit[3]);

            Double dA = P1.A;
            Double dB = P1.B;
            Double dC = P1.C;
            Double dD = P1.D;
            string Stat;
            clsMiscFunction curMiscFunc = new clsMiscFunction();
            // NormalizePlane rewrites the coefficients in place; any non-blank Stat stops the fit.
            curMiscFunc.NormalizePlane(ref dA, ref dB, ref dC, ref dD, out Stat);
            if (Stat.Trim() != "")
            {
                MessageBox.Show("PLANE Calc Error; Procedure Terminated.");
                Status = "86"; return;
            }

            //intersection pt
            clsPROJECTIONs curPROJECTION1 = new clsPROJECTIONs();
            Double X1; Double Y1; Double Z1; string Status2;
            // EntityPoint1 is the first input point dropped onto the fitted plane, so it always
            // lies on the plane.
            curPROJECTION1.ProjectPtOnPlane(pX, pY, pZ, dA, dB, dC, dD, out X1, out Y1, out Z1, out Status2);
            if (Status2 == "86")
            {
                MessageBox.Show("PLANE Calc Error; Procedure Terminated.");
                Status = "86"; return;
            }
            EntityPoint1 = X1.ToString() + ", " + Y1.ToString() + ", " + Z1.ToString();

            //NormalVec
            string strVec = vVecNorm.ToString();
            // The normal's text form is turned into a comma list: spaces become commas,
            // parentheses go and doubled commas collapse. The result must split into exactly three
            // parts or the fit fails.
            strVec = strVec.Replace(" ", ",");
            strVec = strVec.Replace("(", "");
            strVec = strVec.Replace(")", "");
            strVec = strVec.Replace(",,", ",");
            string[] VecXYZ = strVec.Split(',');
            if (VecXYZ.Length != 3)
            {
                MessageBox.Show("PLANE Normal Vector NOT correct format; Procedure Terminated.");
                Status = "86"; return;
            }

            Double scaleBy = 1;
            Double dRecX = Convert.ToDouble(VecXYZ[0]);
            Double dRecY = Convert.ToDouble(VecXYZ[1]);
            Double dRecZ = Convert.ToDouble(VecXYZ[2]);
            Double squareRec = (Math.Pow(dRecX, 2) + Math.Pow(dRecY, 2) + Math.Pow(dRecZ, 2));
            // 1000000 / 100 is integer division giving 10000, so scaleBy sets the offset length to
            // 100. For a unit normal, squareRec is 1 and scaleBy is 100; a zero vector keeps
            // scaleBy at 1.
            if (squareRec == 0) { scaleBy = 1; }
            else
                scaleBy = Math.Sqrt((1000000 / 100) / squareRec);

            // EntityPoint2 sits 100 units from EntityPoint1 along the normal, giving the direction
            // as a second point.
            Double X2 = X1 + dRecX  * scaleBy;
            Double Y2 = Y1 + dRecY * scaleBy;
            Double Z2 = Z1 + dRecZ * scaleBy;
            Double dLenVec = Math.Sqrt(Math.Pow((X2 - X1), 2) + Math.Pow((Y2 - Y1), 2) + Math.Pow((Z2 - Z1), 2));
            EntityPoint2 = X2.ToString() + ", " + Y2.ToString() + ", " + Z2.ToString();

            //fits, SD
            clsDISTANCEs curDISTANCE = new clsDISTANCEs();
            Double Dist1; string Status1a;
            Double SUMDist = 0; Double SUM2Dist = 0; int iPtCnt = 0;

            // The loop pairs Pts[ix] with lstPoints[ix], so it relies on XYZtoPoint3D keeping the
            // input order and count.
            for (int ix = 0; ix < Pts.Count(); ix++)
            {
                //check coords match
                string[] strSplit2 = lstPoints[ix].Split(',');

                //dist from point to plane
                string ID = strSplit2[0];
                Double X = Pts[ix].X;
                Double Y = Pts[ix].Y;
                Double Z = Pts[ix].Z;

                bool bNotMatch = false;
                Double dfX = System.Convert.ToDouble(strSplit2[1]);
                Double dfY = System.Convert.ToDouble(strSplit2[2]);
                Double dfZ = System.Convert.ToDouble(strSplit2[3]);
                // The parsed point and the raw text are compared to five decimals; any axis that
                // differs marks the point Coord_MisMatch and keeps it out of the statistics.
                if (X.ToString("0.00000") != dfX.ToString("0.00000")) bNotMatch = true;
                if (Y.ToString("0.00000") != dfY.ToString("0.00000")) bNotMatch = true;
                if (Z.ToString("0.00000") != dfZ.ToString("0.00000")) bNotMatch = true;
                if (bNotMatch)
                {
                    Fits.Add(ID + ", Coord_MisMatch");
                }
                else
                {
                    // Only points with a known distance add to the sums; each Fits entry reads
                    // "ID, distance" with five decimals.
                    curDISTANCE.Dist1PointToPlane(X, Y, Z, dA, dB, dC, dD, out Dist1, out Status1a);
                    if (Status1a == "86")
                    {
                        Fits.Add(ID + ", Fit_UnKnown");
                    }
                    else
                    {
                        Fits.Add(ID + ", " + Dist1.ToString("0.00000"));
                        SUMDist += Dist1;
                        SUM2Dist += Dist1 * Dist1;
                        iPtCnt += 1;
                    }
                }                
            }

            if (iPtCnt > 2)
            {
                // This is the sample standard deviation, sqrt((nΣd² − (Σd)²) / (n(n − 1))). For
                // distances 1, 2 and 3: Σ = 6, Σd² = 14, so (42 − 36) / 6 = 1 and SD = 1. At least
                // three measured points are required, otherwise SD stays 9191.1919.
                SD = Math.Sqrt(((Double)iPtCnt * SUM2Dist - SUMDist * SUMDist) / ((Double)iPtCnt * ((Double)iPtCnt - 1))); //STDEV
            }
            else
            {
                SD = 9191.1919;
            }
        }


        /// <summary>
        /// Fits a circle in 3D by regression. If strR holds a non-zero radius it is held fixed;
        /// otherwise the radius is fitted. On success strR returns the absolute radius.
        /// EntityPoint1 is the centre and EntityPoint2 lies on the axis.
        /// </summary>
        public void BestFitCircleTo3Dpoints(List<string> lstPoints, out string EntityPoint1, out string EntityPoint2, ref string strR, out List<string> Fits, out Double SD, out string Status)
        {
            // A blank radius becomes "0", which below selects a fitted rather than a fixed radius.
            if (strR.Trim() == "") strR = "0";

            EntityPoint1 = ""; EntityPoint2 = "";   Status = "";   Fits = new List<string>(); SD = 9191.1919;

            //https://stackoverflow.com/questions/52910286/fitting-circle-to-3d-points

            int emulate_Z_space_by = 1; //1=plane Z; requires my plane normalization
            // MultiVal scales local circle-frame coordinates when they are mapped back to world
            // space; at 1 the frame keeps world units.
            double MultiVal = (Double)emulate_Z_space_by;

            // writing  nlr input file
            string Strategy = "";
            Double CenX = 9191.1919, CenY = 9191.1919, CenZ = 9191.1919;
            double CirRadi = Convert.ToDouble(strR);
            double RPlane1 = 9191.1919;
            double MaxDeviation = 9191.1919;
            long iMaxDevPt = 0;
            double Stan_Unc = 9191.1919;
            Double On_XC = 9191.1919, On_YC = 9191.1919, On_ZC = 9191.1919;
            Double Plane1_XC = 9191.1919, Plane1_YC = 9191.1919, Plane1_ZC = 9191.1919;
            Double SumDist = 9191.1919;
            Double MaxDist = 9191.1919;
            List<double> Distances = new List<double>();

            NLREG objNLREG = new NLREG();
            string sFile = "";
            // The NLREG script is written to a temporary file that is deleted on every exit path
            // below.
            sFile = Path.GetTempFileName();
            StreamWriter objStreamWriter = File.CreateText(sFile);
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                int iRecs = lstPoints.Count;
                List<string> PointNo = new List<string>();
                List<double> XP = new List<double>();
                List<double> YP = new List<double>();
                List<double> ZP = new List<double>();

                for (int i = 0; i < iRecs; i++)
                {
                    string Rec = lstPoints[i];
                    string[] RecSplit = Rec.Split(',');
                    // Records without exactly four fields are silently skipped, so PointNo, XP, YP
                    // and ZP stay index-aligned with each other but can be shorter than lstPoints.
                    if (RecSplit.Length == 4)
                    {
                        PointNo.Add(RecSplit[0]);
                        XP.Add(Convert.ToDouble(RecSplit[1]));
                        YP.Add(Convert.ToDouble(RecSplit[2]));
                        ZP.Add(Convert.ToDouble(RecSplit[3]));
                    }
                }

                //Line xxx : Variable indepvar dependvar;
                objStreamWriter.WriteLine("Variable XPn, YPn, ZPn;");

                //value dictated by user;
                double dXav = XP.Average();
                double dYav = YP.Average();
                double dZav = ZP.Average();
                // A given radius is written as a Constant, so it is not among the fitted
                // parameters. This shifts the ParameterValue indices read after the fit.
                if (Math.Abs(CirRadi) > 0)
                {                              
                    objStreamWriter.WriteLine("Constant R=" + Math.Abs(CirRadi).ToString().Trim() + ";");  //Constant R=Specified No Need for a Iteration value           
                }
                else       //value estimated
                {
                    //est for radius = average distance from centroid
                    double TotSum = 0;
                    double Dist1 = 0;
                    int iCnt = 0;
                    for (int i = 0; i < XP.Count; i++)
                    {
                        iCnt += 1;
                        Dist1 = Math.Sqrt(Math.Pow(dXav - XP[i], 2) + Math.Pow(dYav - YP[i], 2) + Math.Pow(dZav - ZP[i], 2));
                        // Running mean of point-to-centroid distances: for distances 2 and 4,
                        // TotSum becomes 2, then (2·1 + 4) / 2 = 3, which becomes the starting
                        // radius.
                        TotSum = (TotSum * ((Double)iCnt - 1) + Dist1) / (Double)iCnt;
                    }
                    objStreamWriter.WriteLine("Parameter R=" + Math.Abs(TotSum).ToString().Trim() + ";");
                }


                //sequence matters;
                if (dXav == 0) 
                {
                    // The centroid seeds the translation parameters, and an average of exactly
                    // zero is written as .01 instead.
                    objStreamWriter.WriteLine("Parameter ATx=" + ".01" + ";");
                }
                else
                {
                    objStreamWriter.WriteLine("Parameter ATx=" + dXav.ToString() + ";");               
                }
                if (dYav == 0)
                {
                    objStreamWriter.WriteLine("Parameter ATy=" + ".01" + ";");
                }
                else
                {
                    objStreamWriter.WriteLine("Parameter ATy=" + dYav.ToString() + ";");
                }
                if (dZav == 0)
                {
                    objStreamWriter.WriteLine("Parameter ATz=" + ".01" + ";");
                }
                else
                {
                    objStreamWriter.WriteLine("Parameter ATz=" + dZav.ToString() + ";");
                }

                // The three rotation angles start at the engine's default and are bounded to ±2π.
                objStreamWriter.WriteLine("Parameters ARx, ARy, ARz;");
                objStreamWriter.WriteLine("Constrain ARx=-2*PI,2*PI;");
                objStreamWriter.WriteLine("Constrain ARy=-2*PI,2*PI;");
                objStreamWriter.WriteLine("Constrain ARz=-2*PI,2*PI;");
                objStreamWriter.WriteLine("Constant aSF=1;");

                objStreamWriter.WriteLine("Double XX, YY, ZZ;");
                objStreamWriter.WriteLine("Double XXs,YYs;");
                objStreamWriter.WriteLine("Constant ZZs=0;");
                objStreamWriter.WriteLine("ITERATIONS 50000;");
                objStreamWriter.WriteLine("TOLERANCE 1E-15;");

                objStreamWriter.WriteLine("Double aMM11,aMM12,aMM13;");
                objStreamWriter.WriteLine("Double aMM21,aMM22,aMM23;");
                objStreamWriter.WriteLine("Double aMM31,aMM32,aMM33;");

                // Rotation matrix built from the angles ARx, ARy and ARz; the C# code after the
                // fit rebuilds the same entries from the fitted angles.
                objStreamWriter.WriteLine("aMM11 = Cos(ARy) * Cos(ARz);");
                objStreamWriter.WriteLine("aMM12 = (Cos(ARx) * Sin(ARz)) + (Sin(ARx) * Sin(ARy) * Cos(ARz));");
                objStreamWriter.WriteLine("aMM13 = (Sin(ARx) * Sin(ARz)) - (Cos(ARx) * Sin(ARy) * Cos(ARz));");
                objStreamWriter.WriteLine("aMM21 = -Cos(ARy) * Sin(ARz);");
                objStreamWriter.WriteLine("aMM22 = (Cos(ARx) * Cos(ARz)) - (Sin(ARx) * Sin(ARy) * Sin(ARz));");
                objStreamWriter.WriteLine("aMM23 = (Sin(ARx) * Cos(ARz)) + (Cos(ARx) * Sin(ARy) * Sin(ARz));");
                objStreamWriter.WriteLine("aMM31 = Sin(ARy);");
                objStreamWriter.WriteLine("aMM32 = -Sin(ARx) * Cos(ARy);");
                objStreamWriter.WriteLine("aMM33 = Cos(ARx) * Cos(ARy);");

                // Each point is translated by −AT and multiplied by the transpose of aMM, which
                // moves it into the circle's own frame, where the circle lies in the XY plane
                // around the origin.
                objStreamWriter.WriteLine("XX = ((aMM11 * (XPn - ATx)) + (aMM21 * (YPn - ATy)) + (aMM31 * (ZPn - ATz))) / aSF;");
                objStreamWriter.WriteLine("YY = ((aMM12 * (XPn - ATx)) + (aMM22 * (YPn - ATy)) + (aMM32 * (ZPn - ATz))) / aSF;");
                objStreamWriter.WriteLine("ZZ = ((aMM13 * (XPn - ATx)) + (aMM23 * (YPn - ATy)) + (aMM33 * (ZPn - ATz))) / aSF;");

                objStreamWriter.WriteLine("Double U;");
                // XXs and YYs are the point on the radius-R circle at the same angle as the
                // transformed point, with the signs of XX and YY keeping the quadrant; ZZs = 0
                // keeps that point in the circle's plane.
                objStreamWriter.WriteLine("U = ATAN(YY/XX);");
                objStreamWriter.WriteLine("XXs = (XX/abs(XX)) * abs(R * Cos(U));");
                objStreamWriter.WriteLine("YYs = (YY/abs(YY)) * abs(R * Sin(U));");

                // The function value is the distance from the transformed point to that nearest
                // circle point, which the regression drives toward zero.
                objStreamWriter.WriteLine("Function sqrt( (XXs-XX)^2 + (YYs-YY)^2 + (ZZs-ZZ)^2 );");
                objStreamWriter.WriteLine("Data;");

                string Rec1;
                int numPoints = XP.Count;
                int Counter = 0;
                int PtLoopCnt = 0;
                do  //7 is the minimum number of points to do this;
                {
                    PtLoopCnt += 1;
                    for (int i = 0; i < numPoints; i++)
                    {
                        //X, Y, Z; result;
                        Rec1 = XP[i].ToString().Trim() + "," + YP[i].ToString().Trim() + "," + ZP[i].ToString().Trim() + "," + CirRadi.ToString().Trim() + ";";
                        // Each data row carries the point's X, Y and Z followed by the radius
                        // value from strR.
                        objStreamWriter.WriteLine(Rec1);
                    }
                    // Whole copies of the point set are written until there are at least 7 rows.
                    // For 3 points, passes give 3, 6 and then 9 rows.
                    Counter = PtLoopCnt * numPoints;
                } while (Counter < 7);

                Rec1 = "";  //Line xxx : end of data;
                objStreamWriter.Close();

                // Initialize, CompileFile and Compute must run in this order against the closed
                // script file.
                int iSuccess = 0; long iErr = objNLREG.Initialize(0);
                iSuccess = Convert.ToInt32(objNLREG.CompileFile(sFile));
                iErr = objNLREG.Compute();
                // The script must compile and the computation succeed.
                if (iSuccess >= 1 & iErr == 0)
                {
                    // Parameter indices follow declaration order: with a fixed radius, 0 to 2 are
                    // the translation and 3 to 5 the rotation; with a fitted radius, index 0 is R
                    // and the rest shift up by one.
                    if (Math.Abs(CirRadi) > 0)
                    {
                        RPlane1 = Math.Abs(CirRadi);
                        On_XC = objNLREG.ParameterValue(0, 0);  //translation (first index = 0)
                        On_YC = objNLREG.ParameterValue(1, 0);
                        On_ZC = objNLREG.ParameterValue(2, 0);
                        Plane1_XC = objNLREG.ParameterValue(3, 0);  //rotation
                        Plane1_YC = objNLREG.ParameterValue(4, 0);
                        Plane1_ZC = objNLREG.ParameterValue(5, 0);
                    }
                    else
                    {
                        RPlane1 = objNLREG.ParameterValue(0, 0);  //radius (first index = 0)
                        On_XC = objNLREG.ParameterValue(1, 0);  //translation
                        On_YC = objNLREG.ParameterValue(2, 0);
                        On_ZC = objNLREG.ParameterValue(3, 0);
                        Plane1_XC = objNLREG.ParameterValue(4, 0);  //rotation
                        Plane1_YC = objNLREG.ParameterValue(5, 0);
                        Plane1_ZC = objNLREG.ParameterValue(6, 0);
                    }

                    //rotation angles;
                    double XC = Plane1_XC; double YC = Plane1_YC; double ZC = Plane1_ZC;

                    //rotational matrices (from optimization);
                    double aMM11, aMM12, aMM13;
                    double aMM21, aMM22, aMM23;
                    double aMM31, aMM32, aMM33;
                    // Rebuilt exactly as in the script so that mapping local points back to world
                    // space uses the same fitted rotation.
                    aMM11 = Math.Cos(YC) * Math.Cos(ZC);
                    aMM12 = Math.Cos(XC) * Math.Sin(ZC) + Math.Sin(XC) * Math.Sin(YC) * Math.Cos(ZC);
                    aMM13 = Math.Sin(XC) * Math.Sin(ZC) - Math.Cos(XC) * Math.Sin(YC) * Math.Cos(ZC);
                    aMM21 = -Math.Cos(YC) * Math.Sin(ZC);
                    aMM22 = Math.Cos(XC) * Math.Cos(ZC) - Math.Sin(XC) * Math.Sin(YC) * Math.Sin(ZC);
                    aMM23 = Math.Sin(XC) * Math.Cos(ZC) + Math.Cos(XC) * Math.Sin(YC) * Math.Sin(ZC);
                    aMM31 = Math.Sin(YC);
                    aMM32 = -Math.Sin(XC) * Math.Cos(YC);
                    aMM33 = Math.Cos(XC) * Math.Cos(YC);

                    //Center of Planar Circle
                    CenX = MultiVal * (0 * aMM11 + 0 * aMM12 + 0 * aMM13) + On_XC;
                    // The local origin maps to the translation, so the centre is just On_XC, On_YC
                    // and On_ZC.
                    CenY = MultiVal * (0 * aMM21 + 0 * aMM22 + 0 * aMM23) + On_YC;
                    CenZ = MultiVal * (0 * aMM31 + 0 * aMM32 + 0 * aMM33) + On_ZC;

                    //point on the circle axis (unit Z of the circle frame)
                    Double AxX = 0, AxY = 0, AxZ = 1;
                    // The local point (0, 0, 1) maps to the centre plus the third column of aMM,
                    // giving a point on the circle's axis one local unit from the centre.
                    Double Xplane2 = MultiVal * (AxX * aMM11 + AxY * aMM12 + AxZ * aMM13) + On_XC;
                    Double Yplane2 = MultiVal * (AxX * aMM21 + AxY * aMM22 + AxZ * aMM23) + On_YC;
                    Double Zplane2 = MultiVal * (AxX * aMM31 + AxY * aMM32 + AxZ * aMM33) + On_ZC;

                    SumDist = 0;
                    MaxDist = 0;
                    Distances = new List<double>();

                    List<double> uX = new List<double>();
                    List<double> uY = new List<double>();
                    List<double> uZ = new List<double>();
                    // Index 0 holds a placeholder and indices 1 and 2 hold the centre and axis
                    // point; the same layout is passed to ProjectPointToCircle below.
                    uX.Add(9191.1919);
                    uY.Add(9191.1919);
                    uZ.Add(9191.1919);
                    uX.Add(CenX);
                    uY.Add(CenY);
                    uZ.Add(CenZ);
                    uX.Add(Xplane2);
                    uY.Add(Yplane2);
                    uZ.Add(Zplane2);

                    // iOnPlane latches at 1 after the first point that cannot be projected. From
                    // then on every later point gets the marker distance, and the RMS and SD are
                    // replaced by the marker.
                    long iOnPlane = 0;
                    int iRecN = 0;
                    int iMaxPt = -1;

                    clsPROJECTIONs curPROJECTION = new clsPROJECTIONs();
                    for (int i = 0; i < XP.Count; i++)
                    {
                        Double a1 = Math.Abs(RPlane1);

                        Double AllSpaceX = XP[i];
                        Double AllSpaceY = YP[i];
                        Double AllSpaceZ = ZP[i];

                        //check if point does not project to circle
                        iRecN = 0;
                        Double XX, YY, ZZ;
                        List<double> listNormalX = new List<double>(3);
                        List<double> listNormalY = new List<double>(3);
                        List<double> listNormalZ = new List<double>(3);

                        listNormalX.Insert(0, 9191.1919);
                        listNormalY.Insert(0, 9191.1919);
                        listNormalZ.Insert(0, 9191.1919);

                        //Center of Planar Circle
                        listNormalX.Insert(1, CenX);
                        listNormalY.Insert(1, CenY);
                        listNormalZ.Insert(1, CenZ);

                        listNormalX.Insert(2, Xplane2);
                        listNormalY.Insert(2, Yplane2);
                        listNormalZ.Insert(2, Zplane2);

                        // A non-zero iRecN from ProjectPointToCircle means the point has no
                        // projection onto the circle.
                        curPROJECTION.ProjectPointToCircle(a1, listNormalX, listNormalY, listNormalZ, AllSpaceX, AllSpaceY, AllSpaceZ, out XX, out YY, out ZZ, out iRecN);
                        if (iRecN != 0 | iOnPlane == 1)
                        {
                            // iMaxPt records the first point that failed, which becomes iMaxDevPt.
                            if (iOnPlane == 0) iMaxPt = i;
                            MaxDist = 9191.1919;
                            SumDist = 9191.1919;
                            Distances.Insert(i, 9191.1919);
                            iOnPlane = 1;
                        }
                        else
                        {
                            // Unsigned distance from the input point to its nearest point on the
                            // fitted circle.
                            Double Dist1 = Math.Sqrt(Math.Pow((XP[i] - XX), 2) + Math.Pow((YP[i] - YY), 2) + Math.Pow((ZP[i] - ZZ), 2));
                            Distances.Insert(i, Dist1);

                            //the sign is based on whether outside or inside
                            //see https://en.wikipedia.org/wiki/Vector_projection  and https://en.wikipedia.org/wiki/Scalar_projection
                            AllSpaceX = XP[i];
                            AllSpaceY = YP[i];
                            AllSpaceZ = ZP[i];

                            int SError = 0;
                            // The plane through the centre with the axis as its normal; projecting
                            // onto it lets the point be compared with the radius.
                            Double dA = uX[2] - uX[1];
                            Double dB = uY[2] - uY[1];
                            Double dC = uZ[2] - uZ[1];
                            Double dD = -(dA * uX[1] + dB * uY[1] + dC * uZ[1]);

                            string Status2;
                            curPROJECTION.ProjectPtOnPlane(AllSpaceX, AllSpaceY, AllSpaceZ, dA, dB, dC, dD, out XX, out YY, out ZZ, out Status2);
                            if (Status2.Trim() == "")
                            {
                                SError = 0;
                            }
                            else
                            {
                                SError = 86;
                            }

                            if (SError != 0)
                            {
                                // A failed projection records the negative marker at index i.
                                Distances.Insert(i, -9191.1919);
                            }
                            else
                            {
                                Double dist2 = Math.Sqrt(Math.Pow((XX - CenX), 2) + Math.Pow((YY - CenY), 2) + Math.Pow((ZZ - CenZ), 2));
                                // The sign depends on whether the point, projected onto the
                                // circle plane, is nearer to or farther from the centre than the
                                // radius. Points at or beyond the radius get a positive distance
                                // and points inside get a negative one.
                                if (dist2 >= Math.Abs(RPlane1))
                                {
                                    // Insert, not assignment, is used, so the signed value goes in
                                    // at index i and pushes the unsigned one after it. For i = 0
                                    // the list becomes [s0, d0]; for i = 1 it becomes [s0, s1, d1,
                                    // d0]. Only the first XP.Count entries are read later, and
                                    // they are the signed values in point order.
                                    Distances.Insert(i, Math.Abs(Distances[i]));
                                }
                                else
                                {
                                    Distances.Insert(i, -Math.Abs(Distances[i]));   //inside represented by a negative sign
                                }                            
                            }

                            // MaxDist keeps the signed distance with the largest magnitude, and
                            // iMaxPt its point index.
                            if (Math.Abs(Distances[i]) > Math.Abs(MaxDist))
                            {
                                iMaxPt = i;
                                MaxDist = Distances[i];
                            }
                            SumDist += Distances[i] * Distances[i];
                        }

                    }



                    if (iOnPlane == 0)
                    {
                        if (XP.Count > 0)
                        {
                            // RMS of the signed distances. For 0.3 and −0.4: (0.09 + 0.16) / 2 =
                            // 0.125, whose root is about 0.354.
                            SumDist = Math.Sqrt(SumDist / XP.Count);  //RMS
                        }
                        else
                        {
                            SumDist = 9191.1919;
                        }
                    }
                    
                    uX = new List<double>();
                    uY = new List<double>();
                    uZ = new List<double>();

                    Strategy = "NLREG REGRESSION";
                    CirRadi = Math.Abs(RPlane1);

                    // Fits takes the first XP.Count list entries, which by the insert order above
                    // are the signed distances, one per kept point.
                    for (int j = 0; j < XP.Count; j++)
                    {
                        Fits.Add(Distances[j].ToString());
                    }
                    Distances = new List<double>();

                    MaxDeviation = MaxDist;
                    iMaxDevPt = iMaxPt;
                    Stan_Unc = SumDist;
                    strR = CirRadi.ToString();

                    EntityPoint1 = CenX.ToString() + ", " + CenY.ToString() + ", " +  CenZ.ToString();
                    // As in the plane fit, scaleBy makes EntityPoint2 lie 100 units from the
                    // centre along the axis; an axis point one unit away gives scaleBy = 100.
                    Double scaleBy = 1;
                    Double dRecX = Xplane2 - CenX;
                    Double dRecY = Yplane2 - CenY;
                    Double dRecZ = Zplane2 - CenZ;
                    Double squareRec = (Math.Pow(dRecX, 2) + Math.Pow(dRecY, 2) + Math.Pow(dRecZ, 2));
                    if (squareRec == 0) { scaleBy = 1; }
                    else
                        scaleBy = Math.Sqrt((1000000 / 100) / squareRec);

                    Double X2 = CenX + dRecX * scaleBy;
                    Double Y2 = CenY + dRecY * scaleBy;
                    Double Z2 = CenZ + dRecZ * scaleBy;
                    Double dLenVec = Math.Sqrt(Math.Pow((X2 - CenX), 2) + Math.Pow((Y2 - CenY), 2) + Math.Pow((Z2 - CenZ), 2));
                    EntityPoint2 = X2.ToString() + ", " + Y2.ToString() + ", " + Z2.ToString();

                    Double SUMDist = 0; Double SUM2Dist2 = 0;
                    int iCnt = Fits.Count;
                    for (int i = 0; i < iCnt; i++)
                    {
                        SUMDist += System.Convert.ToDouble(Fits[i]);
                        SUM2Dist2 += Math.Pow(System.Convert.ToDouble(Fits[i]), 2);
                    }

                    // Sample standard deviation of the signed distances, parsed back from the Fits
                    // strings; it uses the same formula as the plane fit.
                    SD = Math.Sqrt(((Double)iCnt * SUM2Dist2 - SUMDist * SUMDist) / ((Double)iCnt * ((Double)iCnt - 1))); //STDEV
                    // A point that did not project holds the marker, so SD is the marker too.
                    if (iOnPlane != 0) SD = 9191.1919;
                    for (int i = 0; i < Fits.Count; i++)
                    {
                        // Circle fits read "ID,value" with no space after the comma, unlike the
                        // plane fit's "ID, value".
                        Fits[i] = PointNo[i] + "," + Fits[i];
                    }

                }
                else
                {
                    // If the script fails to compile or the computation fails, Status "86" is
                    // returned with strR reset to "0" and one marker fit per kept point, after the
                    // temporary file is removed.
                    Strategy = "NONE"; 
                    CirRadi = 0;
                    CenX = 9191.1919; CenY = 9191.1919; CenZ = 9191.1919;
                    strR = "0";
                    for (int i = 0; i < XP.Count; i++)
                    {
                        Fits.Add("9191.1919");
                    }
                    MaxDeviation = 9191.1919;
                    iMaxDevPt = 0;
                    Stan_Unc = 9191.1919;

                    if (sFile.Trim() != "" & File.Exists(sFile))
                    {
                        File.Delete(sFile);
                    }

                    Cursor.Current = Cursors.Default;
                    Status = "86"; return;
                }

                if (sFile.Trim() != "" & File.Exists(sFile))
                {
                    File.Delete(sFile);
                }
            }
            catch
            {
                // Any exception ends here with Status "86", including an empty point set, because
                // Average throws on an empty list before the data loop is reached.
                objStreamWriter.Close();
                if (sFile.Trim() != "" & File.Exists(sFile))
                {
                    File.Delete(sFile);
                }
                Cursor.Current = Cursors.Default;
                Status = "86"; return;
            }
            Cursor.Current = Cursors.Default;
       }


        /// <summary>
        /// Intersects the plane Ap·x + Bp·y + Cp·z + Dp = 0 with the line through (Xl, Yl, Zl) in
        /// direction (Al, Bl, Cl); Status is 86 and the outputs stay 9191.1919 when there is no
        /// single intersection.
        /// </summary>
        public void InersectLinePlane(Double Ap, Double Bp, Double Cp, Double Dp,
            Double Al, Double Bl, Double Cl,
            Double Xl, Double Yl, Double Zl,
            out double Xint, out double Yint, out double Zint, out int Status)
        {
            Xint = 9191.1919; Yint = 9191.1919; Zint = 9191.1919; Status = 0;

            //https://en.wikipedia.org/wiki/Line%E2%80%93plane_intersection
            if ((Ap * Al + Bp * Bl + Cp * Cl)  == 0) 
            {
                // A zero dot product between the plane normal and the line direction means the
                // line is parallel to the plane or lies in it.
                Status = 86; return;
            }
            else
            {
                // t solves the plane equation along the line. For plane z = 5 (0, 0, 1, −5) and a
                // line from (1, 2, 0) with direction (0, 0, 2): t = 5 / 2 = 2.5, giving (1, 2, 5).
                Double tp = (-Dp - (Ap * Xl + Bp * Yl + Cp * Zl)) / (Ap * Al + Bp * Bl + Cp * Cl);
                Xint = Xl + tp * Al;
                Yint = Yl + tp * Bl;
                Zint = Zl + tp * Cl;
            }             
        }


    }

}
