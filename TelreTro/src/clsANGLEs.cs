using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TelreTro
{
    /// <summary>
    /// Angles between lines given by point records "name,x,y,z"; results go back as comma-joined
    /// strings and a status code, where "86" means the procedure stopped.
    /// </summary>
    class clsANGLEs
    {
        #region AngleBetween2Lines
        /// <summary>
        /// Records 0 -> 1 give line 1 and records 2 -> 3 give line 2; later records are not used.
        /// The row is "n1,n2,n3,n4,XY,XZ,YZ,3D" in degrees. XY, XZ and YZ are the angles of
        /// the lines projected on those planes, turning from line 1 to line 2 (0..360 in
        /// angles0_360, folded to 0..180 in angles0_180), blank where a line projects to a point.
        /// 3D is "angle | reversed", the angle between the directions and 180 minus it. For
        /// (0,0,0)->(1,0,0) and (0,0,0)->(1,1,0): XY 45, XZ 0, YZ blank, 3D "45 | 135".
        /// </summary>
        public void AngleBetween2Lines(List<string> theSelectedPts, out List<string> angles0_360, out List<string> angles0_180,
                                        out string Result, out string Status, out List<string> foreSitesAndReds)
        {
            angles0_360 = new List<string>();
            angles0_180 = new List<string>();
            foreSitesAndReds = new List<string>();
            Result = "";
            Status = "0";

            if (theSelectedPts.Count < 4)
            {
                Result = "86"; Status = "86";
                MessageBox.Show("4 Point Picks required, Procedure Terminated.");
                return;
            }

            string[] names = new string[4];
            double[,] xyz = new double[4, 3];
            for (int i = 0; i < 4; i++)
            {
                string[] mValues = theSelectedPts[i].Split(',');
                try
                {
                    if (mValues.Length != 4) throw new FormatException();
                    names[i] = mValues[0].Trim();
                    for (int k = 0; k < 3; k++) xyz[i, k] = Convert.ToDouble(mValues[k + 1]);
                }
                catch
                {
                    Result = "86"; Status = "86";

                    string MessStr = "Point Pick unacceptable,\r\n";
                    MessStr += "      Record:\r\n";
                    MessStr += "       " + theSelectedPts[i] + "\r\n";
                    MessStr += "\r\n";
                    MessStr += " unexpected format; Procedure Terminated.";

                    MessageBox.Show(MessStr);
                    return;
                }
            }

            // Directions: pick 2 minus pick 1, pick 4 minus pick 3.
            double[] u = new double[3];
            double[] v = new double[3];
            for (int k = 0; k < 3; k++)
            {
                u[k] = xyz[1, k] - xyz[0, k];
                v[k] = xyz[3, k] - xyz[2, k];
            }

            double lenU = Math.Sqrt(u[0] * u[0] + u[1] * u[1] + u[2] * u[2]);
            double lenV = Math.Sqrt(v[0] * v[0] + v[1] * v[1] + v[2] * v[2]);
            if (lenU == 0 | lenV == 0)
            {
                Result = "86"; Status = "86";
                MessageBox.Show("Line Point Picks coincide; LINE undefined, Procedure Terminated.");
                return;
            }

            // Clamped so rounding cannot push the cosine past 1.
            double aCos = (u[0] * v[0] + u[1] * v[1] + u[2] * v[2]) / (lenU * lenV);
            double ang3D = Math.Acos(Math.Max(-1.0, Math.Min(1.0, aCos))) * 180.0 / Math.PI;
            string str3D = ang3D.ToString("0.0000") + " | " + (180.0 - ang3D).ToString("0.0000");

            // Projected planes as axis pairs: XY, XZ, YZ.
            int[,] axes = { { 0, 1 }, { 0, 2 }, { 1, 2 } };
            string row360 = string.Join(",", names);
            string row180 = row360;
            for (int p = 0; p < 3; p++)
            {
                int a = axes[p, 0];
                int b = axes[p, 1];
                string s360 = "";
                string s180 = "";
                if ((u[a] * u[a] + u[b] * u[b]) > 0 & (v[a] * v[a] + v[b] * v[b]) > 0)
                {
                    double ang = Math.Atan2(u[a] * v[b] - u[b] * v[a], u[a] * v[a] + u[b] * v[b]) * 180.0 / Math.PI;
                    if (ang < 0) ang += 360.0;
                    ang = Math.Round(ang, 4) % 360.0;   // a hair below 0 wraps to 360, which shows as 0
                    s360 = ang.ToString("0.0000");
                    s180 = (ang > 180.0 ? 360.0 - ang : ang).ToString("0.0000");
                }
                row360 += "," + s360;
                row180 += "," + s180;
            }

            angles0_360.Add(row360 + "," + str3D);
            angles0_180.Add(row180 + "," + str3D);
        }// AngleBetween2Lines
        #endregion
    }// end clsANGLEs
}// end TelreTro
