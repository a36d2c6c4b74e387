/*
 * Finds where a line, given by a point (Xl, Yl, Zl) and a direction (Al, Bl, Cl), meets the plane
 * Ap·x + Bp·y + Cp·z + Dp = 0. The point comes back through out parameters, and Status reports
 * "86" on the parallel and exception paths.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Net.Mail;
using System.DirectoryServices.AccountManagement;

using MathNet.Spatial.Euclidean;
using MathNet.Numerics.LinearAlgebra;

namespace TelreTro
{
    class clsINTERSECTIONs
    {
        public void IntersectLinePlane(double Ap, double Bp, double Cp, double Dp, double Al, double Bl, double Cl, double Xl, double Yl, double Zl, out double Xint, out double Yint, out double Zint, out string Status) // fx to determine the point of insersection of a line and a plane
        {
            Xint = 9191.1919;
            Yint = 9191.1919;
            Zint = 9191.1919;

            Status = "0";

            try
            {
                // Dot product of the plane normal and the line direction; zero means the line is
                // parallel to the plane, so the outputs keep their initial values.
                double tmp1 = Ap * Al + Bp * Bl + Cp * Cl;
                if (tmp1 == 0)
                {
                    Status = "86";
                    return;
                }
                // A near-parallel line still gets a point, but Status holds this warning text
                // instead of "0".
                if (Math.Abs(tmp1) < 0.001)
                {
                    Status = "CAUTION: Possible Line Parallelism Issue with Plane.";
                }

                // Substitutes the line into the plane to get its parameter t; plane z = 5 (0, 0,
                // 1, -5) with a line from the origin along (0, 0, 1) gives t = 5 and the point (0,
                // 0, 5).
                double tmp2 = (-Dp + -Ap * Xl + -Bp * Yl + -Cp * Zl) / (Ap * Al + Bp * Bl + Cp * Cl);

                Xint = Xl + tmp2 * Al;
                Yint = Yl + tmp2 * Bl;
                Zint = Zl + tmp2 * Cl;
            }
            catch
            {
                MessageBox.Show("Error @ IntersectLinePlane()");
                Status = "86";
            }
        }
    }
}
