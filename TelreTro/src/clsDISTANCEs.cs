/*
 * Computes distances from comma-separated point records of the form name,x,y,z. It can measure
 * from the first record to each later one, from each record after the first two to a line or a
 * plane built from those two, or between a single point and a line or plane. The list methods
 * split and parse each record in order. A bad defining record (the first one, or one of the first
 * three) ends the run with Status "86" and a message box, while bad later records are collected in
 * RejectedPicks. DistPointsToLine and DistPointsToPlane pass each measured point to
 * Dist1PointToLine or Dist1PointToPlane, append "name, distance" strings, and stop when a call
 * returns a status other than empty or "0".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TelreTro
{
    /// <summary>
    /// Holds no fields, so callers can create an instance for a single call and discard it, as the
    /// methods here and in clsEntityLINE do.
    /// </summary>
    class clsDISTANCEs
    {
        #region Dist1PtToPoints
        /// <summary>
        /// Each output record is "first, other, |dx|, |dy|, |dz|, distance". For example, first
        /// "A,0,0,0" and later "B,3,4,0" give "A, B, 3, 4, 0, 5". The first record's name and
        /// coordinates are the fixed origin for every later record.
        /// </summary>
        public void Dist1PtToPoints(List<string> theSelectedPts, out List<string> lstDistances, out List<string> RejectedPicks, out string Status)
        {
            lstDistances = new List<string>();
            RejectedPicks = new List<string>();
            Status = "";

            double X1 = 9191.1919;
            double Y1 = 9191.1919;
            double Z1 = 9191.1919;

            double X2 = 9191.1919;
            double Y2 = 9191.1919;
            double Z2 = 9191.1919;

            double Dist = 9191.1919;
            string DistPicks = "";

            for (int i = 0; i < (theSelectedPts.Count); i++)
            {
                string[] mValues = theSelectedPts[i].Split(',');

                // A record must have exactly four comma-separated fields. A bad first record ends
                // the run with Status "86" because there is no origin to measure from; a bad later
                // record is only rejected.
                if (mValues.Length != 4)
                {
                    if (i == 0)
                    {
                        Status = "86";
                        MessageBox.Show("First Point Pick unacceptable, Procedure Terminated.");
                        return;
                    }
                    else
                    {
                        RejectedPicks.Add(theSelectedPts[i]);
                        continue;
                    }
                }

                try
                {
                    X2 = Convert.ToDouble(mValues[1]);
                    Y2 = Convert.ToDouble(mValues[2]);
                    Z2 = Convert.ToDouble(mValues[3]);
                }
                catch
                {
                    // Unlike the field-count check above, a parse failure adds the record to
                    // RejectedPicks even when it is the first one, before the method returns.
                    RejectedPicks.Add(theSelectedPts[i]);

                    if (i == 0)
                    {
                        Status = "86";

                        string MessStr = "First Point Pick unacceptable,\r\n";
                        MessStr += "      Record:\r\n";
                        MessStr += "       " + theSelectedPts[i] + "\r\n";
                        MessStr += "\r\n";
                        MessStr += " unexpected format; Procedure Terminated.";

                        MessageBox.Show(MessStr);
                        return;
                    }
                    else
                    {
                        continue;
                    }
                }

                // Ok, so it's an "acceptable record."

                if (i == 0)
                {
                    // This is the first pick:  Save it.

                    DistPicks = mValues[0];

                    // X1..Z1 are only assigned when i is 0, so the origin stays the same for the
                    // rest of the loop.
                    X1 = X2;
                    Y1 = Y2;
                    Z1 = Z2;
                }
                else
                {
                    // This is not the first pick.

                    string DistPicks2 = mValues[0];

                    // Straight-line distance from the origin record; the per-axis absolute offsets
                    // below are reported alongside it in the same record.
                    Dist = Math.Sqrt
                        (
                        Math.Pow((X1 - X2), 2)
                        +
                        Math.Pow((Y1 - Y2), 2)
                        +
                        Math.Pow((Z1 - Z2), 2)
                        );

                    double ocX = Math.Abs(X1 - X2);
                    double ocY = Math.Abs(Y1 - Y2);
                    double ocZ = Math.Abs(Z1 - Z2);

                    // Values are turned into text with the current culture's default ToString
                    // formatting, joined with ", ".
                    string DistRec = DistPicks + ", " + DistPicks2 + ", " + ocX.ToString() + ", " + ocY.ToString() + ", " + ocZ.ToString() + ", " + Dist.ToString();
                    lstDistances.Add(DistRec);
                }

            } // on to the next!
        }// Dist1PtToPoints
        #endregion

        #region Dist1PointToLine
        /// <summary>
        /// The line is given by a direction (Al, Bl, Cl) and a point (Xl, Yl, Zl) on it. The
        /// direction need not be unit length, because the squared length of the cross product is
        /// divided by the squared length of the direction.
        /// </summary>
        public void Dist1PointToLine(double X1, double Y1, double Z1,
                                               double Al, double Bl, double Cl,
                                               double Xl, double Yl, double Zl,
                                       out double Dist,
                                       out string Status)
        {
            /*
             * Distance of a point to a line:  |(P - Pl) x D| / |D|
             */

            Dist = 9191.1919;
            Status = "0";

            try
            {
                // p1, p2 and p3 are the squared x, y and z parts of the cross product (P - Pl) x
                // D. For example, P (1,1,0), Pl at the origin and D (1,0,0) give p1 0, p2 0 and p3
                // 1, so Dist = sqrt(1 / 1) = 1.
                double p1 = Math.Pow(((Y1 - Yl) * Cl - (Z1 - Zl) * Bl), 2);
                double p2 = Math.Pow(((Z1 - Zl) * Al - (X1 - Xl) * Cl), 2);
                double p3 = Math.Pow(((X1 - Xl) * Bl - (Y1 - Yl) * Al), 2);

                // A zero direction vector defines no line, so Status becomes "86" and Dist keeps
                // its initial value instead of being divided by zero.
                if ((Al * Al + Bl * Bl + Cl * Cl) == 0)
                {
                    Status = "86";
                    return;
                }

                Dist = Math.Sqrt((p1 + p2 + p3) / (Al * Al + Bl * Bl + Cl * Cl));

            }
            catch
            {
                // An exception gives status "*^", which every caller shown treats as a failure
                // because it is neither empty nor "0".
                Status = "*^";
            }

        }// Dist1PointToLine
        #endregion

        #region DistPointsToPlane
        /// <summary>
        /// Records 0 and 1 define the plane: its normal is record 0 minus record 1, and it passes
        /// through record 0. The plane is therefore perpendicular to the segment between them at
        /// record 0. Every readable record from index 2 on gets one "name, distance" entry, in
        /// input order.
        /// </summary>
        public void DistPointsToPlane(List<string> theSelectedPts, out List<string> lstDistances, out List<string> RejectedPicks, out string Status)
        {
            lstDistances = new List<string>();
            RejectedPicks = new List<string>();
            Status = "";

            // Ok, for this method, we need a method to normalize...

            double X1 = 9191.1919;
            double Y1 = 9191.1919;
            double Z1 = 9191.1919;

            double X2 = 9191.1919;
            double Y2 = 9191.1919;
            double Z2 = 9191.1919;

            string DistPicks = "";

            double Av = 0;
            double Bv = 0;
            double Cv = 0;
            double Dv = 0;

            double Ifx = 0;
            double Ify = 0;
            double Ifz = 0;

            clsDISTANCEs objdists = new clsDISTANCEs();

            for (int i = 0; i < (theSelectedPts.Count); i++)
            {
                string[] mValues = theSelectedPts[i].Split(',');

                if (mValues.Length != 4)
                {
                    // Records 0 to 2 are required, so a record among them with the wrong field
                    // count ends the run. Later short records are only rejected.
                    if (i < 3)
                    {
                        Status = "86";
                        MessageBox.Show("Point Pick unacceptable, Procedure Terminated.");
                        return;
                    }
                    else
                    {
                        RejectedPicks.Add(theSelectedPts[i]);
                        continue;
                    }
                }

                try
                {
                    X2 = Convert.ToDouble(mValues[1]);
                    Y2 = Convert.ToDouble(mValues[2]);
                    Z2 = Convert.ToDouble(mValues[3]);
                }
                catch
                {
                    RejectedPicks.Add(theSelectedPts[i]);

                    // A parse failure on records 0 to 2 stops the run, as a short record does.
                    if (i < 3)
                    {
                        Status = "86";

                        string MessStr = "POINT Pick unacceptable,\r\n";
                        MessStr += "      Record:\r\n";
                        MessStr += "       " + theSelectedPts[i] + "\r\n";
                        MessStr += "\r\n";
                        MessStr += " unexpected format; Procedure Terminated.";

                        MessageBox.Show(MessStr);
                        return;
                    }

                    continue;
                }

                // Ok, so it's an "acceptable record."

                string strPt = "";

                double Xpt = 0;
                double Ypt = 0;
                double Zpt = 0;

                bool gonow = false;

                // Records 0 and 1 only build the plane and produce no output entry, since gonow
                // stays false for them.
                if ((i == 0) | (i == 1))
                {
                    if (i == 0)
                    {
                        // First ordered vertex
                        Ifx = X2;
                        Ify = Y2;
                        Ifz = Z2;

                        Xpt = Ifx;
                        Ypt = Ify;
                        Zpt = Ifz;
                    }

                    if (i == 1)
                    {
                        // Second vertex defines the norm, in combination, with the first...
                        double Xint = X2;
                        double Yint = Y2;
                        double Zint = Z2;

                        // For example, record 0 (0,0,1) and record 1 (0,0,0) give the normal
                        // (0,0,1) and Dv = -1, which is the plane z = 1. A later point (5,5,4) is
                        // then 3 away.
                        Av = Ifx - Xint;
                        Bv = Ify - Yint;
                        Cv = Ifz - Zint;
                        // Dv is chosen so that Av x + Bv y + Cv z + Dv is zero at record 0, which
                        // puts record 0 on the plane.
                        Dv = -(Av * Ifx) - (Bv * Ify) - (Cv * Ifz);
                    }
                }
                else if (i == 2)
                {
                    // Record 2 is the first measured point. Besides producing a distance, its name
                    // and coordinates are kept in DistPicks and X1..Z1.
                    if (i == 2)
                    {
                        // Okay, so we have the normal,  We need to project THIS point to the 
                        // plane.

                        DistPicks = mValues[0];
                        strPt = mValues[0];

                        X1 = X2;
                        Y1 = Y2;
                        Z1 = Z2;

                        gonow = true;
                    }
                }
                else
                {
                    // Records after index 2 are measured against the same plane; bad ones among
                    // them have already been skipped into RejectedPicks.
                    strPt = mValues[0];

                    gonow = true;
                }

                if (gonow)
                {
                    Xpt = X2;
                    Ypt = Y2;
                    Zpt = Z2;

                    double DistL = 9191.1191;
                    string Status2 = "";

                    // The coefficients are passed by value, so the normalization inside
                    // Dist1PointToPlane changes only its own copies, and Av..Dv stay the same for
                    // later points.
                    Dist1PointToPlane(Xpt, Ypt, Zpt, Av, Bv, Cv, Dv,
                                        out DistL, out Status2);

                    // Any status other than empty or "0" stops the whole run with Status "86";
                    // entries already added stay in lstDistances.
                    if ((Status2 == "") | (Status2 == "0"))
                    {
                        // No issue...
                    }
                    else
                    {
                        string MessStr = "Problem encountered calculating to Plane:\r\n";
                        MessStr += "  @ 'EntityLINE_fromPts(...)\r\n";
                        MessStr += "Procedure Terminated.";
                        MessageBox.Show(MessStr);
                        Status = "86";
                        return;
                    }

                    // Each entry is the point's name followed by its unsigned distance, separated
                    // by ", ".
                    lstDistances.Add(strPt + ", " + DistL.ToString());
                }
            }

        }// DistPointsToPlane
        #endregion

        #region DistPointsToLine
        /// <summary>
        /// Records 0 and 1 define the line, which passes through record 0 with direction record 0
        /// minus record 1. Each readable record from index 2 on is measured with Dist1PointToLine
        /// and listed as "name, distance". If records 0 and 1 coincide, the direction is zero, the
        /// call returns "86" and the run stops.
        /// </summary>
        public void DistPointsToLine(List<string> theSelectedPts, out List<string> lstDistances, out List<string> RejectedPicks, out string Status)
        {
            lstDistances = new List<string>();
            RejectedPicks = new List<string>();
            Status = "";

            double X1 = 9191.1919;
            double Y1 = 9191.1919;
            double Z1 = 9191.1919;

            double X2 = 9191.1919;
            double Y2 = 9191.1919;
            double Z2 = 9191.1919;

            string DistPicks = "";

            double X3 = 0;
            double Y3 = 0;
            double Z3 = 0;

            double Av = 0;
            double Bv = 0;
            double Cv = 0;
            double Xint = 0;
            double Yint = 0;
            double Zint = 0;

            double Ifx = 0;
            double Ify = 0;
            double Ifz = 0;

            clsDISTANCEs objdists = new clsDISTANCEs();

            for (int i = 0; i < (theSelectedPts.Count); i++)
            {
                string[] mValues = theSelectedPts[i].Split(',');

                if (mValues.Length != 4)
                {
                    // As in the plane method, records 0 to 2 are required, so a short record among
                    // them ends the run without being added to RejectedPicks.
                    if (i < 3)
                    {
                        Status = "86";
                        MessageBox.Show("Point Pick unacceptable, Procedure Terminated.");
                        return;
                    }
                    else
                    {
                        RejectedPicks.Add(theSelectedPts[i]);
                        continue;
                    }
                }

                try
                {
                    X2 = Convert.ToDouble(mValues[1]);
                    Y2 = Convert.ToDouble(mValues[2]);
                    Z2 = Convert.ToDouble(mValues[3]);
                }
                catch
                {
                    RejectedPicks.Add(theSelectedPts[i]);

                    if (i < 3)
                    {
                        Status = "86";

                        string MessStr = "POINT Pick unacceptable,\r\n";
                        MessStr += "      Record:\r\n";
                        MessStr += "       " + theSelectedPts[i] + "\r\n";
                        MessStr += "\r\n";
                        MessStr += " unexpected format; Procedure Terminated.";

                        MessageBox.Show(MessStr);
                        return;
                    }

                    continue;
                }

                // Ok, so it's an "acceptable record."

                string strPt = "";

                double Xpt = 0;
                double Ypt = 0;
                double Zpt = 0;

                bool gonow = false;

                if ((i == 0) | (i == 1))
                {
                    if (i == 0)
                    {
                        // First ordered vertex
                        Ifx = X2;
                        Ify = Y2;
                        Ifz = Z2;

                        // Xint..Zint, the point on the line that is passed to Dist1PointToLine, is
                        // record 0.
                        Xint = X2;
                        Yint = Y2;
                        Zint = Z2;
                    }

                    if (i == 1)
                    {
                        // Second vertex defines the line, in combination, with the first...
                        X3 = X2;
                        Y3 = Y2;
                        Z3 = Z2;

                        // For example, record 0 (0,0,0) and record 1 (2,0,0) give the direction
                        // (-2,0,0). Record 2 (1,3,0) then gives p3 = 36, divided by 4 is 9, so the
                        // distance is 3.
                        Av = Ifx - X3;
                        Bv = Ify - Y3;
                        Cv = Ifz - Z3;
                    }
                }
                else if (i == 2)
                {
                    if (i == 2)
                    {
                        // Okay, so we have the line direction, We need to project THIS point to the line. (1 and 2 and 3)

                        DistPicks = mValues[0];
                        strPt = mValues[0];

                        X1 = X2;
                        Y1 = Y2;
                        Z1 = Z2;

                        gonow = true;
                    }
                }
                else
                {
                    strPt = mValues[0];

                    gonow = true;
                }

                if (gonow)
                {
                    Xpt = X2;
                    Ypt = Y2;
                    Zpt = Z2;

                    double DistL = 9191.191;
                    string Status2 = "";

                    // The class keeps no state, so calling through the separate objdists instance
                    // gives the same result as calling the method on this instance.
                    objdists.Dist1PointToLine(Xpt, Ypt, Zpt, Av, Bv, Cv, Xint, Yint, Zint,
                                        out DistL, out Status2);

                    // A failure from the single-point call, such as "86" for a zero direction or
                    // "*^", ends the run; distances already listed are kept.
                    if ((Status2 == "") | (Status2 == "0"))
                    {
                        // No issue...
                    }
                    else
                    {
                        string MessStr = "Problem encountered calculating to Line:\r\n";
                        MessStr += "  @ 'EntityLINE_fromPts(...)\r\n";
                        MessStr += "Procedure Terminated.";
                        MessageBox.Show(MessStr);
                        Status = "86";
                        return;
                    }

                    lstDistances.Add(strPt + ", " + DistL.ToString());
                }
            }

        }// DistPointsToLine
        #endregion

        #region Dist1PointToPlane
        /// <summary>
        /// NormalizePlane adjusts the coefficients first. MathNet.Spatial then builds a plane from
        /// them and returns the unsigned distance from the point to that plane. A non-blank status
        /// from the normalization, or any exception, gives "86" with aDist left at its initial
        /// value.
        /// </summary>
        public void Dist1PointToPlane(double Xin, double Yin, double Zin, double Ap, double Bp, double Cp, double Dp,
                                       out double aDist, out string Status)
        {
            Status = "";
            aDist = 9191.1919;

            try
            {
                clsMiscFunction mscfun = new clsMiscFunction();

                // MathNet.Spatial.Euclidean.Plane

                mscfun.NormalizePlane(ref Ap, ref Bp, ref Cp, ref Dp, out Status);

                // Status is shared with NormalizePlane's out parameter, so on success it still
                // holds whatever blank text that call left in it.
                if (Status.Trim() != "")
                {
                    Status = "86"; return;
                }

                MathNet.Spatial.Euclidean.Plane mPlane = new MathNet.Spatial.Euclidean.Plane(Ap, Bp, Cp, Dp);

		        MathNet.Spatial.Euclidean.Point3D nPoint = new MathNet.Spatial.Euclidean.Point3D(Xin, Yin, Zin);

		        aDist = mPlane.AbsoluteDistanceTo(nPoint);
            }
            catch
            {
                Status = "86"; return;
            }
        }// Dist1PointToPlane
        #endregion
    }// end clsDISTANCEs
}// end TelreTro
