/*
 * Fits a best-fit line to point records and reverses a two-point vector. EntityLINE_fromPts
 * centers the parsed coordinates on their mean and takes the SVD direction of largest spread. It
 * then anchors both ends by passing the farthest points through clsPROJECTIONs.ProjectPtOnLine,
 * and uses clsDISTANCEs.Dist1PointToLine for each point's deviation. EntityVectorREVERSE mirrors
 * the second record through the first. Both methods report failure as Status "86".
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelreTro
{
    class clsEntityLINE
    {
        #region EntityLINE_fromPts
        #region Vector Points notes

        /*
        References:	
	
            http://mathworld.wolfram.com/PointPlaneDistance.html

            Norm 
            Farin, Gerald E, NURBs for Curve & Surface Design;  The Society for Industrial & Applied Mathematics, Philadelphia, 1999.  * ISBN 0-89871-404-6, pg 99 & 100
            Dahmen, Wolfgang, and Reusken, Arnold, Numerik Für Ingenieure Und Naturwissenschaftler, Springer-Verlang Berlin Heidelberg, 2008.

            Best fit vector equations
            (http://www.cs.cornell.edu/courses/cs322/2006fa/papers/leastsqu.pdf)

		
            http://www.riskglossary.com/link/Mahalanobis_distance.htm



            SVD:  line fitting with SVD, My other notes.
         */

        #endregion

        // Based upon line fitting with SVD.
        public void EntityLINE_fromPts(List<string> theSelectedPts, out string Pt1, out string Pt2, out List<string> PtDevs, out string Status, out double SymSD)
        {
            // Pt1 and Pt2 return the anchored line ends as "x, y, z" text. PtDevs gets one "name,
            // distance" entry per parsed point, and SymSD is the spread of the points' distances
            // from the centroid.
            Pt1 = "";
            Pt2 = "";
            PtDevs = new List<string>();
            Status = "0";
            SymSD = 0.0;

            List<string> ptNames = new List<string>();

            List<double> X = new List<double>();
            List<double> Y = new List<double>();
            List<double> Z = new List<double>();

            try
            {
                for (int i = 0; i < theSelectedPts.Count; i++)
                {
                    // Shall not require Is_PT_REC, because we *know we're about to use a point.
                    bool OkPt = true;
                    // Records are not checked for length. One with fewer than four fields throws
                    // IndexOutOfRangeException, which the outer catch reports and turns into "86".
                    // Records whose numbers fail TryParse are skipped silently and get no
                    // deviation entry.
                    string[] ptArr = theSelectedPts[i].Split(',');

                    bool gotX = false;
                    double UnX;
                    gotX = Double.TryParse(ptArr[1], out UnX);

                    bool gotY = false;
                    double UnY;
                    gotY = Double.TryParse(ptArr[2], out UnY);

                    bool gotZ = false;
                    double UnZ;
                    gotZ = Double.TryParse(ptArr[3], out UnZ);

                    if (!gotX | !gotY | !gotZ) OkPt = false;

                    if (OkPt)
                    {
                        X.Add(UnX);
                        Y.Add(UnY);
                        Z.Add(UnZ);
                        // ptNames is filled in step with X, Y and Z, so index i refers to the same
                        // point in all four lists.
                        ptNames.Add(ptArr[0]);
                    }
                }

                var a = MathNet.Numerics.LinearAlgebra.Vector<double>.Build.DenseOfArray(X.ToArray());
                var b = MathNet.Numerics.LinearAlgebra.Vector<double>.Build.DenseOfArray(Y.ToArray());
                var c = MathNet.Numerics.LinearAlgebra.Vector<double>.Build.DenseOfArray(Z.ToArray());

                double astar = a.Average();
                double bstar = b.Average();
                double cstar = c.Average();

                // Subtracting the means moves the cloud onto its centroid, so the SVD below finds
                // directions through the centroid rather than through the coordinate origin.
                a -= astar;
                b -= bstar;
                c -= cstar;

                // The matrix has one row per point and three columns. Each row of VT is a
                // right-singular vector, which is a unit direction in xyz space.
                var mat = MathNet.Numerics.LinearAlgebra.Matrix<double>.Build.DenseOfColumnVectors(a, b, c);
                var svd = mat.Svd(true);

                // Get index of S's largest
                int indx = -1;
                // The loop picks the largest singular value without relying on how S is ordered.
                // Its row of VT is the direction of greatest spread, and it becomes the line
                // direction.
                double Mx = svd.S[0];
                indx = 0;
                for (int i = 0; i < svd.S.Count; i++)
                {
                    if (svd.S[i] > Mx)
                    {
                        Mx = svd.S[i];
                        indx = i;
                    }
                }

                // Get the direction vector, dxyz
                double dX = 0.0; double dY = 0.0; double dZ = 0.0;
                dX = svd.VT[indx, 0];
                dY = svd.VT[indx, 1];
                dZ = svd.VT[indx, 2];

                #region Calculate distances to the AVERAGED POINT (without yet anchoring the line)

				// The Average Static Radial Distance
                List<double> dists = new List<double>();
                // SymSD is the population standard deviation of each point's distance from the
                // centroid. For example, distances 1 and 3 average 2, their squared deviations sum
                // to 2, and SymSD = sqrt(2 / 2) = 1.
                for (int i = 0; i < X.Count; i++)
                {
                    double d1 = Convert.ToDouble(astar - X[i]);
                    double d2 = Convert.ToDouble(bstar - Y[i]);
                    double d3 = Convert.ToDouble(cstar - Z[i]);

                    dists.Add(Math.Sqrt((d1 * d1) + (d2 * d2) + (d3 * d3)));
                }
                double SymAvg = dists.Average();

                double n1 = dists.Sum(d => (d - SymAvg) * (d - SymAvg));
                SymSD = Math.Sqrt(n1 / dists.Count);
                #endregion

                #region Calculate distances to the specific point (without yet anchoring the line)
				// The Largest Single Distance
                double Mx2 = -1.0;
				double mX2 = 0;
				double mY2 = 0;
				double mZ2 = 0;

                // Finds the point farthest from the centroid. Starting Mx2 at -1 lets the first
                // point win even at distance 0, and ties keep the earlier point.
                for (int i = 0; i < X.Count; i++)
                {
                    double d1 = X[i] - astar;
                    double d2 = Y[i] - bstar;
                    double d3 = Z[i] - cstar;

                    double d = Math.Sqrt((d1 * d1) + (d2 * d2) + (d3 * d3));

                    if (d > Mx2)
                    {
                        Mx2 = d;

						mX2 = X[i];
						mY2 = Y[i];
						mZ2 = Z[i];
                    }
                }
                #endregion

				// works carries only x, y and z, with no name field in front.
				string works = mX2.ToString() + ", " + mY2.ToString() + ", " + mZ2.ToString();

				Pt1 = astar.ToString() + "," + bstar.ToString() + "," + cstar.ToString();
                // Pt2 lies one unit along the direction from the centroid, so Pt1 and Pt2 span the
                // fitted line before anchoring; both use "," separators with no spaces.
                Pt2 = ((dX + astar).ToString() + "," + (dY + bstar).ToString() + "," + (dZ + cstar).ToString());

				clsPROJECTIONs objProjs = new clsPROJECTIONs();

				double Xout, Yout, Zout;
				objProjs.ProjectPtOnLine(Pt1, Pt2, works, out Xout, out Yout, out Zout, out Status);

				// On "86" the method returns at once, leaving Pt1 and Pt2 as the unanchored
				// strings and PtDevs empty.
				if (Status.Trim() == "86") return;

				// From here on, Pt1 is the returned point, written with ", " separators.
				Pt1 = Xout.ToString() + ", " + Yout.ToString() + ", " + Zout.ToString();

                #region Calculate distances to the ANCHORED point
				// The Largest Single Distance
                Mx2 = -1.0;
				mX2 = 0;
				mY2 = 0;
				mZ2 = 0;

                // Second search, this time for the point farthest from the new Pt1 rather than
                // from the centroid.
                for (int i = 0; i < X.Count; i++)
                {
                    double d1 = X[i] - Xout;
                    double d2 = Y[i] - Yout;
                    double d3 = Z[i] - Zout;

                    double d = Math.Sqrt((d1 * d1) + (d2 * d2) + (d3 * d3));

                    if (d > Mx2)
                    {
                        Mx2 = d;

						mX2 = X[i];
						mY2 = Y[i];
						mZ2 = Z[i];
                    }
                }
                #endregion

				// Instead, this time, use the projection of the point selected above:
				works = mX2.ToString() + ", " + mY2.ToString() + ", " + mZ2.ToString();

				double Xout2, Yout2, Zout2;
				// Pt1 is now the anchored point, while Pt2 is still the centroid-plus-direction
				// point from before.
				objProjs.ProjectPtOnLine(Pt1, Pt2, works, out Xout2, out Yout2, out Zout2, out Status);

				if (Status.Trim() == "86") return;

				Pt2 = Xout2.ToString() + ", " + Yout2.ToString() + ", " + Zout2.ToString();

				#region Calculate traditional distances to the anchored line
				// The deviation direction is the second anchor minus the first. The line is passed
				// through the centroid, d4..d6, not through either anchor.
				double d1x = Xout2 - Xout;
				double d2x = Yout2 - Yout;
				double d3x = Zout2 - Zout;

				// d4,d5,d6 the anchored points of best fit...
                double d4 = astar;
                double d5 = bstar;
                double d6 = cstar;

                for (int i = 0; i < X.Count; i++)
                {
                    double d7 = X[i];
                    double d8 = Y[i];
                    double d9 = Z[i];

                    clsDISTANCEs mDists = new clsDISTANCEs();
                    double dstLine;

                    mDists.Dist1PointToLine(d7, d8, d9,
                                                     d1x, d2x, d3x,
                                                     d4, d5, d6,
                                                     out dstLine, out Status);

                    // A failure, such as "86" when both anchors coincide and the direction is
                    // zero, stops the loop with Status "86". PtDevs then holds only the points
                    // already done.
                    if ((Status == "") | (Status == "0"))
                    {
                        // No issue...
                    }
                    else
                    {
                        string MessStr = "Problem encountered calculating Best-Fit Line:\r\n";
                        MessStr += "  @ 'EntityLINE_fromPts(...)\r\n";
                        MessStr += "Procedure Terminated.";
                        System.Windows.Forms.MessageBox.Show(MessStr);
                        Status = "86";
                        break;
                    }

                    PtDevs.Add(ptNames[i] + ", " + dstLine.ToString());
                }
                #endregion
            }
            catch (Exception exc)
            {
                // Catches any exception from parsing, the MathNet calls or the projections, shows
                // its message, and sets Status to "86".
                string MessStr = "Problem encountered calculating Best-Fit Line:\r\n";
                MessStr = MessStr + exc.Message + "\r\n";
                MessStr += "Procedure Terminated.";
                System.Windows.Forms.MessageBox.Show(MessStr);
                Status = "86";
            }
        } // EntityLINE_fromPts
        #endregion

        #region EntityVectorREVERSE
        /// <summary>
        /// Given EntityVECTOR records, REVERSES the vector.
        /// </summary>
        public void EntityVectorREVERSE(List<string> theSelectedPts, out string SuggestedNewPtNamesSuffix, out string newPtp, out string newPtv, out string Status)
        {
            // Record 0 is the start and record 1 the tip. The result keeps the start as newPtp and
            // puts the new tip at start minus (tip minus start). For example, start (1,1,1) and
            // tip (2,3,1) give the difference (1,2,0), negated to (-1,-2,0), so newPtv is
            // (0,-1,1).
            Status = "0";
            SuggestedNewPtNamesSuffix = "";

            newPtp = "";
            newPtv = "";

            try
            {
                string[] m1Validation = theSelectedPts[0].Split(',');
                string m1Name = m1Validation[0];
                string[] m1names = m1Name.Split('.');

                string m1vName = "";

                // A name such as "V1.tip" gives the part after the first dot, so the suffix is
                // "tip_R". A name without a dot is used whole, so "P7" gives "P7_R".
                if (m1names.Length >= 2)
                {
                    m1vName = m1names[1].Trim();
                }
                else
                {
                    m1vName = m1names[0].Trim();
                }

                SuggestedNewPtNamesSuffix = m1vName + "_R";

				newPtp = m1Validation[1].Trim() + "," + m1Validation[2].Trim() + "," + m1Validation[3].Trim();

                string[] m2Validation = theSelectedPts[1].Split(',');
                string m2Name = m2Validation[0];
                string[] m2names = m2Name.Split('.');

                double difX = Convert.ToDouble(m2Validation[1]) - Convert.ToDouble(m1Validation[1]);
                double difY = Convert.ToDouble(m2Validation[2]) - Convert.ToDouble(m1Validation[2]);
                double difZ = Convert.ToDouble(m2Validation[3]) - Convert.ToDouble(m1Validation[3]);

                MathNet.Spatial.Euclidean.Vector3D munch = new MathNet.Spatial.Euclidean.Vector3D(difX, difY, difZ);

                MathNet.Spatial.Euclidean.Vector3D munchG = munch.Negate();

                double nX = munchG.X;
                double nY = munchG.Y;
                double nZ = munchG.Z;

                double Xchg = 0;
                double Ychg = 0;
                double Zchg = 0;

                Xchg = nX + Convert.ToDouble(m1Validation[1]);
                Ychg = nY + Convert.ToDouble(m1Validation[2]);
                Zchg = nZ + Convert.ToDouble(m1Validation[3]);

                newPtv = (Xchg.ToString().Trim() +
                         "," +
                         Ychg.ToString().Trim() +
                         "," +
                         Zchg.ToString().Trim());

            }
            catch
            {
                // Fewer than two records, short records and unreadable numbers all throw and end
                // up here; SuggestedNewPtNamesSuffix and newPtp may already be set when this
                // happens.
                Status = "86";
            }
        }// EntityVectorREVERSE 
        #endregion
    }// end clsEntityLINE
}// end TelreTro
