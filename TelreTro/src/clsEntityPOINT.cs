/*
 * Averages point records into a centroid with per-axis and combined spread, and intersects a line
 * through two records with a plane defined by two more. EntityPOINT_Average makes two passes over
 * the same list: the first builds running means and sums of squares, and the second measures each
 * readable point's distance from the final mean. EntityIntersectionLineToPlane parses exactly four
 * records. It then passes the line direction, a point on the line and the plane coefficients to
 * clsINTERSECTIONs.IntersectLinePlane.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TelreTro
{
    class clsEntityPOINT
    {
        #region EntityPOINT_Average
        /// <summary>
        /// Records with fewer than four fields or with unreadable numbers go to theRejectedRecs and
        /// count toward neither the means nor the spread.
        /// </summary>
        public void EntityPOINT_Average(List<string> theSelectedPts, out double ICSx_AVG, out double ICSy_AVG, out double ICSz_AVG, out double SDx, out double SDy, out double SDz, out double SD3d, out bool CalcSD, out List<string> PtDevs, out int AvgPtsCount, out List<string> theRejectedRecs)
        {
            double S_x = 0;
            double S_y = 0;
            double S_z = 0;

            CalcSD = true;
            PtDevs = new List<string>();

            double C1 = 0;
            double C2 = 0;
            double C3 = 0;

            AvgPtsCount = 0;
            int RejectedCount = 0;

            theRejectedRecs = new List<string>();

            for (int i = 0; i < (theSelectedPts.Count); i++)
            {
                bool OkPt = true;

				string[] ptArr = theSelectedPts[i].Split(',');

                bool gotX = false;
                double UnX = 0;
                // ptArr.Length > 3 is tested first, so a short record is rejected instead of being
                // indexed out of range.
                gotX = ptArr.Length > 3 && double.TryParse(ptArr[1], out UnX);

                bool gotY = false;
                double UnY = 0;
                gotY = ptArr.Length > 3 && double.TryParse(ptArr[2], out UnY);

                bool gotZ = false;
                double UnZ = 0;
                gotZ = ptArr.Length > 3 && double.TryParse(ptArr[3], out UnZ);
                                
                if(!gotX | !gotY | !gotZ)  OkPt = false;

                if (OkPt)
                {
                    AvgPtsCount = AvgPtsCount + 1;

                    // Running averages
                    C1 = (C1 * (AvgPtsCount - 1) + UnX) / AvgPtsCount;
                    C2 = (C2 * (AvgPtsCount - 1) + UnY) / AvgPtsCount;
                    C3 = (C3 * (AvgPtsCount - 1) + UnZ) / AvgPtsCount;

                    // S_x, S_y, S_z here are "Product" calcs
                    if (CalcSD)
                    {
                        try
                        {
                            S_x = S_x + (UnX * UnX);
                            S_y = S_y + (UnY * UnY);
                            S_z = S_z + (UnZ * UnZ);
                        }
                        catch
                        {
                            CalcSD = false;
                        }
                    }
                }
                else
                {
                    RejectedCount = RejectedCount + 1;

                    theRejectedRecs.Add(theSelectedPts[i]);
                }
			}// Next theSelectedPts

			SDx = 0;
            SDy = 0;
            SDz = 0;
            SD3d = 0;

            if (CalcSD)
            {
                try
                {
                    // Population standard deviation as the mean of the squares minus the square of
                    // the mean. For example, x values 2 and 4 give 20 / 2 - 9 = 1, so SDx = 1.
                    // With no accepted records, 0.0 / 0 yields NaN rather than an exception.
                    SDx = Math.Sqrt((S_x / AvgPtsCount) - (C1 * C1));
                    SDy = Math.Sqrt((S_y / AvgPtsCount) - (C2 * C2));
                    SDz = Math.Sqrt((S_z / AvgPtsCount) - (C3 * C3));

                    // SD3d combines the three axis spreads as the length of the vector (SDx, SDy,
                    // SDz).
                    SD3d = Math.Sqrt(SDx * SDx + SDy * SDy + SDz * SDz);
                }
                catch
                {
                    CalcSD = false;
                }
			}

            ICSx_AVG = C1;
            ICSy_AVG = C2;
            ICSz_AVG = C3;

            // The second pass repeats the same parsing, so PtDevs gets one entry per accepted
            // record, in input order, and rejected records get none.
            for (int i = 0; i < (theSelectedPts.Count); i++)
            {
                bool OkPt = true;

                string[] ptArr = theSelectedPts[i].Split(',');

                bool gotX = false;
                double UnX = 0;
                gotX = ptArr.Length > 3 && double.TryParse(ptArr[1], out UnX);

                bool gotY = false;
                double UnY = 0;
                gotY = ptArr.Length > 3 && double.TryParse(ptArr[2], out UnY);

                bool gotZ = false;
                double UnZ = 0;
                gotZ = ptArr.Length > 3 && double.TryParse(ptArr[3], out UnZ);

                if (!gotX | !gotY | !gotZ) OkPt = false;

                if (OkPt)
                {
                    double MyDeviation = Math.Sqrt(Math.Pow((ICSx_AVG - UnX), 2) + Math.Pow((ICSy_AVG - UnY), 2) + Math.Pow((ICSz_AVG - UnZ), 2));
					PtDevs.Add(ptArr[0] + ", " + MyDeviation.ToString());
				}
            }
		}
        #endregion

        #region EntityIntersectionLineToPlane
        /// <summary>
        /// Records 0 and 1 give the line, which passes through record 1 with direction record 1
        /// minus record 0. Records 2 and 3 give the plane, which passes through record 2 with
        /// normal record 3 minus record 2. The SD outputs, CalcSD and PtDevs are not computed here
        /// and keep their initial values.
        /// </summary>
        public void EntityIntersectionLineToPlane(List<string> theSelectedPts, out double ICSx_Int, out double ICSy_Int, out double ICSz_Int, out double SDx, out double SDy, out double SDz, out double SD3d, out bool CalcSD, out List<string> PtDevs, out List<string> theRejectedRecs, out string Status)
        {
            ICSx_Int = 9191.1919;
            ICSy_Int = 9191.1919;
            ICSz_Int = 9191.1919;

            SDx = 9191.1919;
            SDy = 9191.1919;
            SDz = 9191.1919;
            SD3d = 9191.1919;

            CalcSD = false;
            PtDevs = new List<string>();
            theRejectedRecs = new List<string>();
            Status = "";

            if (theSelectedPts.Count != 4)
            {
                Status = "86";
                return;
            }

            clsINTERSECTIONs objInts = new clsINTERSECTIONs();

            #region Interval - given the two recs, get the direction...
            // In other words, we now have two points "End 1" and "End 2" of this interval which is a LINE,
            // Let's get the enumeration of both x, y, z coordinates for the interval.

            List<string> Names = new List<string>();

            List<double> X = new List<double>();
            List<double> Y = new List<double>();
            List<double> Z = new List<double>();

            for (int i = 0; i < theSelectedPts.Count; i++)
            {
                string[] wArr = theSelectedPts[i].Split(',');
                // A short record ends the run with "86" without being added to theRejectedRecs; a
                // record with unreadable numbers is added first.
                if (wArr.Length < 4)
                {
                    Status = "86"; return;
                }

                Names.Add(wArr[0]);

                double wX, wY, wZ;
                // The non-short-circuit | makes all three TryParse calls run, so wY and wZ are
                // always assigned before use.
                if (!double.TryParse(wArr[1], out wX) | !double.TryParse(wArr[2], out wY) | !double.TryParse(wArr[3], out wZ))
                {
                    theRejectedRecs.Add(theSelectedPts[i]);
                    Status = "86"; return;
                }
                X.Add(wX);
                Y.Add(wY);
                Z.Add(wZ);
            }

            double direcx = X[1] - X[0];
            double direcy = Y[1] - Y[0];
            double direcz = Z[1] - Z[0];
            #endregion

            #region Planar - two points to get the norm...
            double Xp = X[1];
            double Yp = Y[1];
            double Zp = Z[1];

            double a = X[3] - X[2];
            double b = Y[3] - Y[2];
            double c = Z[3] - Z[2];

            // d puts record 2 on the plane. For example, record 2 (0,0,5) and record 3 (0,0,6)
            // give the normal (0,0,1) and d = -5, which is the plane z = 5.
            double d = ((-a) * (X[2])) - (b * (Y[2])) - (c * Z[2]);
            #endregion

            double Xint = 9191.1919;
            double Yint = 9191.1919;
            double Zint = 9191.1919;
            string st = "";

            objInts.IntersectLinePlane(a,b,c,d,direcx,direcy,direcz,Xp,Yp,Zp,   
                                       out Xint,out Yint,out Zint,out st);

            // A status starting with "CAUTION" only triggers a warning: it is cleared and the
            // returned coordinates are still used.
            if(st.Trim().StartsWith("CAUTION"))
            {
                MessageBox.Show("CAUTION: Possible Line Parallelism Issue with Plane.");
                st = "";
            }

            // Only "86" blocks the result, leaving the intersection outputs at their initial
            // values.
            if (st == "86")
            {
                Status = "86"; return;
            }

            ICSx_Int = Xint;
            ICSy_Int = Yint;
            ICSz_Int = Zint;

        }// EntityIntersectionLineToPlane
	#endregion

    } // end clsEntityPOINT
} // end TelreTro
