/*
 * Projects 3D points onto lines, planes and circles, returning coordinates through out parameters
 * together with a status that becomes 86 when a step fails. Points arrive either as
 * comma-separated "x,y,z" strings or as list entries, where index 1 is a base point and index 2
 * sets the normal direction from it. ProjectPtOnLine and ProjectPointToPlane pass the actual solve
 * to clsINTERSECTIONs.IntersectLinePlane, and ProjectPtOnPlane uses MathNet.Spatial's
 * Point3D.ProjectOn. ProjectPointToCircle calls ProjectPtOnPlane first, then moves that result
 * radially onto the circle. Coordinate outputs are preset to 9191.1919.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TelreTro
    {
    class clsPROJECTIONs
        {

        /// <summary>
        /// Finds the foot of the perpendicular from aPt to the line through Pt1 and Pt2. It builds
        /// the plane through aPt whose normal is the line direction, then intersects the line with
        /// that plane. Example: Pt1 (0,0,0), Pt2 (10,0,0) and aPt (3,4,0) give direction (10,0,0)
        /// and plane 10x - 30 = 0, which the line meets at (3,0,0).
        /// </summary>
        public void ProjectPtOnLine(string Pt1, string Pt2, string aPt, out double Xint, out double Yint, out double Zint, out string Status)
            {

            Xint = 9191.1919;
            Yint = 9191.1919;
            Zint = 9191.1919;
            Status = "0";



            List<double> X = new List<double>(2);
            List<double> Y = new List<double>(2);
            List<double> Z = new List<double>(2);
            for(int i=0;i<=1;i++)
                {
                X.Add(0);
                Y.Add(0);
                Z.Add(0);
                }

            string[] split = Pt1.Split(',');
            string[] split2 = Pt2.Split(',');
            

            X[0] = Convert.ToDouble(split[0]);
            Y[0] = Convert.ToDouble(split[1]);
            Z[0] = Convert.ToDouble(split[2]);

            X[1] = Convert.ToDouble(split2[0]);
            Y[1] = Convert.ToDouble(split2[1]);
            Z[1] = Convert.ToDouble(split2[2]);

            // Pt2 serves as the line's base point for the intersection call.
            double xInt = X[1];
            double yInt = Y[1];
            double zInt = Z[1];

            double Aline = X[1] - X[0];
            double Bline = Y[1] - Y[0];
            double Cline = Z[1] - Z[0];

            double Xin = 0;
            double Yin = 0;
            double Zin = 0;

            string[] chksplit = aPt.Split(',');

            Xin = Convert.ToDouble(chksplit[0]);
            Yin = Convert.ToDouble(chksplit[1]);
            Zin = Convert.ToDouble(chksplit[2]);

            //Get Another Point on the Normal Line
            double X2 = Aline + Xin;
            double Y2 = Bline + Yin;
            double Z2 = Cline + Zin;

            //Plane Equation
            double Xax = X2 - Xin;
            double Yax = Y2 - Yin;
            double Zax = Z2 - Zin;
            
            // Xax, Yax and Zax reduce to Aline, Bline and Cline. Dax puts aPt on the plane,
            // because Xax*Xin + Yax*Yin + Zax*Zin + Dax is zero there.
            double Dax = -(Xax * Xin) - (Yax * Yin) - (Zax * Zin);

            //Now Intersect Plane with the Original Line to Get the "Transform Pt?"

            clsINTERSECTIONs interobj = new clsINTERSECTIONs();
            interobj.IntersectLinePlane(Xax, Yax, Zax, Dax, Aline, Bline, Cline, xInt, yInt, zInt, out Xint, out Yint, out Zint, out Status);

            // A status starting with CAUTION shows a modal message box, then is cleared so the
            // checks below report it as "0".
            if (Status.Trim().StartsWith("CAUTION"))
                {
                MessageBox.Show("CAUTION: Possible Line Parallelism Issue with Plane.");
                Status = "";
                }

            if(Status.Trim() == "")
                Status = "0";

            // Any status other than "0" after trimming becomes "86".
            if (Status.Trim() != "0")
                {
                Status = "86";
                
                }

            return;

            }

        /// <summary>
        /// Normalizes the plane coefficients through clsMiscFunction.NormalizePlane, then lets
        /// MathNet.Spatial project the point. Unlike ProjectPtOnLine, success leaves Status as an
        /// empty string, and ProjectPointToCircle tests for exactly that.
        /// </summary>
        public void ProjectPtOnPlane(double Xin, double Yin, double Zin, double Ap, double Bp, double Cp, double Dp, out double Xproj, out double Yproj, out double Zproj, out string Status)
            {

            //Return the Transorm pt projected onto the plane
            Status = ""; 
            //initialize
            Xproj = 9191.1919;
            Yproj = 9191.1919;
            Zproj = 9191.1919;

            // Any exception inside, such as from building the plane or the projection, becomes
            // status "86" with the outputs still at 9191.1919.
            try {

                clsMiscFunction CLA = new clsMiscFunction();
                CLA.NormalizePlane(ref Ap, ref Bp, ref Cp, ref Dp, out Status);
                // A non-empty status from normalizing aborts with "86" before any output is
                // written.
                if (Status.Trim() != "") { Status = "86"; return; }


                MathNet.Spatial.Euclidean.Point3D CLAPoint = new MathNet.Spatial.Euclidean.Point3D(Xin, Yin, Zin);
                MathNet.Spatial.Euclidean.Plane CLASurf = new MathNet.Spatial.Euclidean.Plane(Ap, Bp, Cp, Dp);

                MathNet.Spatial.Euclidean.Point3D ProjPt = CLAPoint.ProjectOn(CLASurf);

                Xproj = ProjPt.X;
                Yproj = ProjPt.Y;
                Zproj = ProjPt.Z;
                } catch { Status = "86"; }
            }

        //Throws the Point(s) out to Infinity along the line and determines the intersection point with a plane. (6-2006)
        public void ProjectPointToPlane(List<double> NormalX,List<double> NormalY,List<double> NormalZ,double Xn,double Yn,double Zn,out double intX, out double intY, out double intZ,out int Status)
            {
            // The plane passes through list point 1, with its normal running from point 1 to point
            // 2. Index 0 is unused, and each list needs at least three entries. The line starts at
            // (Xn,Yn,Zn) along that same normal, so the intersection is the point's perpendicular
            // projection. Example: point 1 (0,0,0), point 2 (0,0,1) and (2,3,5) give plane z = 0
            // and (2,3,0).
            intX = 9191.1919;
            intY = 9191.1919;
            intZ = 9191.1919;
            Status = 0; 


            double Aa =  NormalX[2] - NormalX[1];
            double Ba =  NormalY[2] - NormalY[1];
            double Ca =  NormalZ[2] - NormalZ[1];

            double Da = -(Aa * NormalX[1])-(Ba * NormalY[1])-(Ca * NormalZ[1]);

           double X1 = Xn; //X
           double Y1 = Yn; //Y
           double Z1 = Zn; //Z
           

           double n = Aa; double m = Ba; double p = Ca;

            clsINTERSECTIONs interobj = new clsINTERSECTIONs();
            string erstat;
            interobj.IntersectLinePlane(Aa, Ba, Ca, Da, n, m, p, X1, Y1, Z1, out intX, out intY, out intZ, out erstat);

            // Only an exact "86" from the intersection sets Status. Other messages leave it 0, and
            // exceptions, such as from short lists, propagate.
            if (erstat.Trim() == "86")
                Status = 86;
            }


        //Throws the Point(s) out to Infinity along the line and determines the intersection point with a CIRCLE. (6-2006)
        public void ProjectPointToCircle(double CirR, List<double> NormalX, List<double> NormalY, List<double> NormalZ, double Xn, double Yn, double Zn, out double intX, out double intY, out double intZ, out int Status)
            {
            // Projects the point onto the circle's plane, then moves it along the ray from the
            // centre (list point 1) to radius CirR within that plane.
            intX = 9191.1919;
            intY = 9191.1919;
            intZ = 9191.1919;
            Status = 0;

            double intx2= 9191.1919;
            double inty2= 9191.1919;
            double intz2= 9191.1919;

            try
            {
                //Plane Equation
                double Aa = NormalX[2] - NormalX[1];
                double Ba = NormalY[2] - NormalY[1];
                double Ca = NormalZ[2] - NormalZ[1];

                double Da = -(Aa * NormalX[1] + Ba * NormalY[1] + Ca * NormalZ[1]);

                string newstat;
                //This is the projection on the plane (but we need a projection on the CIRCLE)
                ProjectPtOnPlane(Xn, Yn, Zn, Aa, Ba, Ca, Da, out intX, out intY, out intZ, out newstat);

                // ProjectPtOnPlane signals success with an empty status, so any other value
                // becomes 86 and returns with whatever that call wrote.
                if (newstat.Trim() == "")
                    Status = 0;
                else
                    {
                    Status = 86;
                    }
                if (Status != 0) return;


                //Now Perform Sanity Checks.
                double CenDist = System.Math.Sqrt(System.Math.Pow(NormalX[1] - intX, 2) + System.Math.Pow(NormalY[1] - intY, 2) + System.Math.Pow(NormalZ[1] - intZ, 2));

                // This is exact floating-point equality, so a point merely near the rim still goes
                // through the branches below.
                if (CenDist == CirR)
                    {
                    intx2 = intX;
                    inty2 = intY;
                    intz2 = intZ;
                    }
                else
                    {
                    //Circle center and the point projected onto the plane
                    double CenX = NormalX[1];
                    double CenY = NormalY[1];
                    double CenZ = NormalZ[1];
                    double PtX = intX;
                    double PtY = intY;
                    double PtZ = intZ;

                    string Side = "";
                    double Dist1 = 9191.1919;
                    double Dist2 = 9191.1919;

                    // Inside the circle, the result lies beyond the point on the ray from the
                    // centre.
                    if (CenDist < CirR)
                        {
                        Side = "OUTBOARD";
                        Dist1 = System.Math.Abs(CirR - CenDist);
                        Dist2 = CenDist;
                        }
                    if (CenDist > CirR)
                        {
                        Side = "BETWEEN";
                        Dist1 = CirR;
                        Dist2 = System.Math.Abs(CenDist - CirR);
                        }

                    if (Side == "OUTBOARD")
                        {
                        //Extend the line from the center through the point out to the circle
                        if (Dist1 <= 0) return;
                        // A point that projects onto the centre has no direction to extend along.
                        // It returns with Status 0 and the plane projection, not a point on the
                        // circle.
                        if (Dist2 == 0) return;

                        // This equals Cen + (Pt - Cen)·CirR/CenDist. Example: centre 0, point 2
                        // and CirR 5 give Dist1 3 and Dist2 2, so (2·5 - 3·0)/2 = 5.
                        intx2 = (PtX * (Dist1 + Dist2) - Dist1 * CenX) / Dist2;
                        inty2 = (PtY * (Dist1 + Dist2) - Dist1 * CenY) / Dist2;
                        intz2 = (PtZ * (Dist1 + Dist2) - Dist1 * CenZ) / Dist2;
                        }
                    else if (Side == "BETWEEN")
                        {
                        //Divide the line between the center and the point at the circle
                        if (Dist1 + Dist2 <= 0) return;

                        // This divides centre-to-point in the ratio CirR : (CenDist - CirR), which lands
                        // at radius CirR. Example: centre 0, point at 10 and CirR 4 give (4*10 +
                        // 6*0)/10 = 4.
                        intx2 = (Dist1 * PtX + Dist2 * CenX) / (Dist1 + Dist2);
                        inty2 = (Dist1 * PtY + Dist2 * CenY) / (Dist1 + Dist2);
                        intz2 = (Dist1 * PtZ + Dist2 * CenZ) / (Dist1 + Dist2);
                        }
                    else
                        {
                        // Reached only when CenDist or CirR is NaN, since every other value meets
                        // one of the comparisons. The outputs then take 9191.1919.
                        Status = 86;
                        }
                    }

                intX = intx2;
                intY = inty2;
                intZ = intz2;
            }
            catch
            {
                // Any exception, such as a list with fewer than three entries, resets the outputs
                // and reports 86.
                intX = 9191.1919;
                intY = 9191.1919;
                intZ = 9191.1919;
                Status = 86;
            }

        }
        }
    }
