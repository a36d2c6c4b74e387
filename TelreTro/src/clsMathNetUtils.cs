/*
 * Converts comma-separated point records into MathNet Point3D values, reporting problems through a
 * Status string. Each record must have exactly four fields. The first is ignored and the next
 * three are read as X, Y and Z.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Net.Mail;
using System.DirectoryServices.AccountManagement;

using MathNet.Spatial.Euclidean;
using MathNet.Numerics.LinearAlgebra;

namespace TelreTro
{
    class clsMathNetUtils
    {
        public void XYZtoPoint3D(List<string> lstPoints, out Point3D[] Point3Dpts, out string Status)   //Given Points in CSV format this fx will return Point3D type 
        {
            Status = "";
            // The array is sized to the input before parsing, so after an early return the
            // unfilled entries stay as default points.
            Point3Dpts = new Point3D[lstPoints.Count];

            try
            {

                for (int i = 0; i < lstPoints.Count; i++)
                {
                    string[] tmpStr = lstPoints[i].Split(',');
                    // For example, "P1,1.5,2,3" becomes Point3D(1.5, 2, 3), while "1.5,2,3" has
                    // three fields and stops the whole conversion with "86".
                    if (tmpStr.Length != 4)
                    {
                        MessageBox.Show("Incorrect Data Input @ BestFitPlaneTo3Dpoints(); Procedure Terminated");
                        Status = "86";
                        return;
                    }
                    double tmpX = Convert.ToDouble(tmpStr[1]);
                    double tmpY = Convert.ToDouble(tmpStr[2]);
                    double tmpZ = Convert.ToDouble(tmpStr[3]);
                    var tmpPoint3D = new Point3D(tmpX, tmpY, tmpZ);

                    Point3Dpts[i] = tmpPoint3D;
                }
            }
            catch
            {
                Status = "86";
            }
        }
    }
}
