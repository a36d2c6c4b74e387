using System;
using System.Linq;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Factorization;
using MathNet.Numerics.Optimization;

namespace TransformEVBERA
{
    /// <summary>
    /// 7-parameter similarity transform (scale, rotations Rx Ry Rz, translations Tx Ty Tz) between
    /// two frames. Points are "x,y,z" strings. The rotation matrix M is the one clsSURFACEs builds
    /// from (Rx, Ry, Rz), and
    ///     Frame2 = Mt * (Frame1 - T) / Scale       (CalcXYZpFromXYZn)
    ///     Frame1 = Scale * M * Frame2 + T          (CalcXYZnFromXYZp)
    /// so T is the origin of Frame2 given in Frame1. Rotations are in degrees, T in CMU.
    /// </summary>
    public class Class_Transform
    {
        public string[] Frame1Points = new string[0];
        public string[] Frame2Points = new string[0];
        public string[] Frame1PointsCalcd = new string[0];
        public string[] Frame2PointsCalcd = new string[0];
        // the current transform; set by HornTransform or by the caller, read by both Calc methods
        public string strScale = "", strTx = "", strTy = "", strTz = "", strRxDeg = "", strRyDeg = "", strRzDeg = "";
        // Horn's unit quaternion (w, x, y, z), its rotation angle (deg) and the 4x4 Frame1->Frame2 matrix; display only
        public string strQw = "", strQx = "", strQy = "", strQz = "", strQw_Deg = "";
        public string[] strMatrix;
        // NLREG_Transform: "FIX" holds a parameter at its *InValue. In: start values, rotations in
        // radians. Out: fitted values, rotations in degrees.
        public string strSFIn = "", strTxIn = "", strTyIn = "", strTzIn = "", strRxIn = "", strRyIn = "", strRzIn = "";
        public string strSFInValue = "", strTxInValue = "", strTyInValue = "", strTzInValue = "", strRxInValue = "", strRyInValue = "", strRzInValue = "";
        // "" or "OK" on success, else a message GenComSys.StatusMsgToNum knows
        public string StatusDLL = "";

        /// <summary>
        /// Closed-form least-squares fit of Frame1Points onto Frame2Points (Horn 1987, unit
        /// quaternion), nothing fixed. Sets the quaternion, matrix and current transform.
        /// </summary>
        public void HornTransform()
        {
            StatusDLL = "";
            double[][] p, q;
            if (!ParsePoints(Frame1Points, out p) || !ParsePoints(Frame2Points, out q) || p.Length != q.Length || p.Length == 0)
            {
                StatusDLL = "Problem @ FindCentroids";
                return;
            }
            int n = p.Length;
            double[] pc = new double[3], qc = new double[3];
            for (int i = 0; i < n; i++)
                for (int k = 0; k < 3; k++) { pc[k] += p[i][k] / n; qc[k] += q[i][k] / n; }
            // cross-covariance of the centred sets: S[a,b] = sum p'a * q'b
            double[,] S = new double[3, 3];
            double pp = 0;
            for (int i = 0; i < n; i++)
                for (int a = 0; a < 3; a++)
                {
                    pp += (p[i][a] - pc[a]) * (p[i][a] - pc[a]);
                    for (int b = 0; b < 3; b++) S[a, b] += (p[i][a] - pc[a]) * (q[i][b] - qc[b]);
                }
            double sxx = S[0, 0], sxy = S[0, 1], sxz = S[0, 2], syx = S[1, 0], syy = S[1, 1], syz = S[1, 2], szx = S[2, 0], szy = S[2, 1], szz = S[2, 2];
            var N = Matrix<double>.Build.DenseOfArray(new double[,] {
                { sxx + syy + szz, syz - szy, szx - sxz, sxy - syx },
                { syz - szy, sxx - syy - szz, sxy + syx, szx + sxz },
                { szx - sxz, sxy + syx, -sxx + syy - szz, syz + szy },
                { sxy - syx, szx + sxz, syz + szy, -sxx - syy + szz } });
            // the eigenvector of the largest eigenvalue is the quaternion turning p' onto q'
            Vector<double> e;
            try
            {
                Evd<double> evd = N.Evd(Symmetricity.Symmetric);
                double[] ev = evd.EigenValues.Select(c => c.Real).ToArray();
                e = evd.EigenVectors.Column(Array.IndexOf(ev, ev.Max()));
            }
            catch { StatusDLL = "Problem @ ChooseFirstFourEigenvalues"; return; }
            e = e / e.L2Norm();
            if (e[0] < 0) e = -e;
            double w = e[0], x = e[1], y = e[2], z = e[3];
            double[,] R = {
                { w * w + x * x - y * y - z * z, 2 * (x * y - w * z), 2 * (x * z + w * y) },
                { 2 * (x * y + w * z), w * w - x * x + y * y - z * z, 2 * (y * z - w * x) },
                { 2 * (x * z - w * y), 2 * (y * z + w * x), w * w - x * x - y * y + z * z } };
            // q' = sh * R * p' + t in the least-squares sense; one point gives no scale
            double num = 0;
            for (int a = 0; a < 3; a++)
                for (int b = 0; b < 3; b++) num += R[b, a] * S[a, b];
            double sh = pp > 0 ? num / pp : 1;
            if (!(sh > 0) || double.IsInfinity(sh)) { StatusDLL = "Problem @ HornTransform"; return; }
            double[] t = new double[3];
            for (int a = 0; a < 3; a++) t[a] = qc[a] - sh * (R[a, 0] * pc[0] + R[a, 1] * pc[1] + R[a, 2] * pc[2]);

            strQw = w.ToString("R"); strQx = x.ToString("R"); strQy = y.ToString("R"); strQz = z.ToString("R");
            strQw_Deg = (2 * Math.Acos(Math.Min(1, w)) * 180 / Math.PI).ToString("R");
            strMatrix = new string[4];
            for (int a = 0; a < 3; a++)
                strMatrix[a] = (sh * R[a, 0]).ToString("R") + ", " + (sh * R[a, 1]).ToString("R") + ", " + (sh * R[a, 2]).ToString("R") + ", " + t[a].ToString("R");
            strMatrix[3] = "0, 0, 0, 1";

            // in this class's terms: Mt = R, Scale = 1 / sh, T = -Rt * t / sh
            double m31 = Math.Max(-1, Math.Min(1, R[0, 2]));
            double rx, ry = Math.Asin(m31), rz;
            if (Math.Abs(m31) < 1 - 1e-12) { rx = Math.Atan2(-R[1, 2], R[2, 2]); rz = Math.Atan2(-R[0, 1], R[0, 0]); }
            else { rx = Math.Atan2(R[2, 1], R[1, 1]); rz = 0; } // Ry = +-90: only Rx +- Rz is defined
            strScale = (1 / sh).ToString("R");
            strTx = (-(R[0, 0] * t[0] + R[1, 0] * t[1] + R[2, 0] * t[2]) / sh).ToString("R");
            strTy = (-(R[0, 1] * t[0] + R[1, 1] * t[1] + R[2, 1] * t[2]) / sh).ToString("R");
            strTz = (-(R[0, 2] * t[0] + R[1, 2] * t[1] + R[2, 2] * t[2]) / sh).ToString("R");
            strRxDeg = (rx * 180 / Math.PI).ToString("R");
            strRyDeg = (ry * 180 / Math.PI).ToString("R");
            strRzDeg = (rz * 180 / Math.PI).ToString("R");
            // fewer than 3 points leave the rotation under-determined
            StatusDLL = n < 3 ? "calculation issue noted" : "OK";
        }

        /// <summary>
        /// Least-squares refit (Levenberg-Marquardt) of the seven parameters, minimising the
        /// distances between CalcXYZpFromXYZn(Frame1Points) and Frame2Points, from the *InValue
        /// starts and holding the "FIX" ones.
        /// </summary>
        public void NLREG_Transform()
        {
            double[][] p, q;
            string[] vals = { strSFInValue, strTxInValue, strTyInValue, strTzInValue, strRxInValue, strRyInValue, strRzInValue };
            bool[] fix = new[] { strSFIn, strTxIn, strTyIn, strTzIn, strRxIn, strRyIn, strRzIn }.Select(f => (f ?? "").Trim().ToUpper() == "FIX").ToArray();
            double[] start = new double[7];
            if (!ParsePoints(Frame1Points, out p) || !ParsePoints(Frame2Points, out q) || Enumerable.Range(0, 7).Any(i => !TryNum(vals[i], out start[i])))
            {
                StatusDLL = "NLREG Input_Error";
                return;
            }
            int n = p.Length;
            if (n != q.Length || 3 * n < fix.Count(f => !f))
            {
                StatusDLL = "NLREG Input_Count_Error";
                return;
            }
            double[] a = start;
            if (fix.Contains(false))
            {
                // observations: Frame2 coordinates stacked x,y,z per point; model: the forward map of Frame1
                Func<Vector<double>, Vector<double>, Vector<double>> model = (prm, idx) =>
                    Vector<double>.Build.DenseOfArray(p.SelectMany(pt => Forward(prm.ToArray(), pt)).ToArray());
                try
                {
                    var fit = new LevenbergMarquardtMinimizer(maximumIterations: 50000).FindMinimum(
                        ObjectiveFunction.NonlinearModel(model, Vector<double>.Build.Dense(3 * n, i => i), Vector<double>.Build.Dense(3 * n, i => q[i / 3][i % 3])),
                        Vector<double>.Build.DenseOfArray(start), null, null, null, fix.ToList());
                    a = fit.MinimizingPoint.ToArray();
                    if (fit.ReasonForExit == ExitCondition.ExceedIterations || a.Any(v => double.IsNaN(v) || double.IsInfinity(v)) || a[0] == 0) throw new Exception();
                }
                catch
                {
                    StatusDLL = "Transform did not fit to data";
                    return;
                }
                // MathNet bounds all parameters or none, so free rotations are brought back into
                // (-pi, pi] instead of being constrained to +-2 pi during the fit
                for (int i = 4; i < 7; i++)
                    if (!fix[i]) a[i] = Math.IEEERemainder(a[i], 2 * Math.PI);
            }
            strSFInValue = a[0].ToString("R");
            strTxInValue = a[1].ToString("R");
            strTyInValue = a[2].ToString("R");
            strTzInValue = a[3].ToString("R");
            strRxInValue = (a[4] * 180 / Math.PI).ToString("R");
            strRyInValue = (a[5] * 180 / Math.PI).ToString("R");
            strRzInValue = (a[6] * 180 / Math.PI).ToString("R");
            StatusDLL = "OK";
        }

        /// <summary>Frame1Points to Frame2PointsCalcd with the current transform.</summary>
        public void CalcXYZpFromXYZn()
        {
            Frame2PointsCalcd = Apply(Frame1Points, false, "Problem @ CalcXYZpFromXYZn");
        }

        /// <summary>Frame2Points to Frame1PointsCalcd: the inverse of CalcXYZpFromXYZn.</summary>
        public void CalcXYZnFromXYZp()
        {
            Frame1PointsCalcd = Apply(Frame2Points, true, "Problem @ CalcXYZnFromXYZp");
        }

        // Applies the current transform; points or parameters that do not parse give "0,0,0" or
        // identity values and flag the status.
        private string[] Apply(string[] pts, bool inverse, string problem)
        {
            string[] vals = { strScale, strTx, strTy, strTz, strRxDeg, strRyDeg, strRzDeg };
            double[] a = new double[7];
            for (int i = 0; i < 7; i++)
                if (!TryNum(vals[i], out a[i]) || (i == 0 && a[0] == 0)) { a[i] = i == 0 ? 1 : 0; StatusDLL = problem; }
            for (int i = 4; i < 7; i++) a[i] *= Math.PI / 180;
            string[] res = new string[pts == null ? 0 : pts.Length];
            for (int i = 0; i < res.Length; i++)
            {
                double[] v;
                if (!ParseXYZ(pts[i], out v)) { res[i] = "0,0,0"; StatusDLL = problem; continue; }
                double[] r = inverse ? Inverse(a, v) : Forward(a, v);
                res[i] = r[0].ToString("R") + "," + r[1].ToString("R") + "," + r[2].ToString("R");
            }
            return res;
        }

        // a = Scale, Tx, Ty, Tz, Rx, Ry, Rz (radians); Frame2 = Mt * (p - T) / Scale
        private static double[] Forward(double[] a, double[] p)
        {
            double[,] M = Rotation(a[4], a[5], a[6]);
            double dx = p[0] - a[1], dy = p[1] - a[2], dz = p[2] - a[3];
            return new[] {
                (M[0, 0] * dx + M[1, 0] * dy + M[2, 0] * dz) / a[0],
                (M[0, 1] * dx + M[1, 1] * dy + M[2, 1] * dz) / a[0],
                (M[0, 2] * dx + M[1, 2] * dy + M[2, 2] * dz) / a[0] };
        }

        // Frame1 = Scale * M * q + T
        private static double[] Inverse(double[] a, double[] q)
        {
            double[,] M = Rotation(a[4], a[5], a[6]);
            return new[] {
                a[0] * (M[0, 0] * q[0] + M[0, 1] * q[1] + M[0, 2] * q[2]) + a[1],
                a[0] * (M[1, 0] * q[0] + M[1, 1] * q[1] + M[1, 2] * q[2]) + a[2],
                a[0] * (M[2, 0] * q[0] + M[2, 1] * q[1] + M[2, 2] * q[2]) + a[3] };
        }

        // the matrix of clsSURFACEs.BestFitCircleTo3Dpoints (aMM11..aMM33)
        private static double[,] Rotation(double rx, double ry, double rz)
        {
            double cx = Math.Cos(rx), sx = Math.Sin(rx), cy = Math.Cos(ry), sy = Math.Sin(ry), cz = Math.Cos(rz), sz = Math.Sin(rz);
            return new double[,] {
                { cy * cz, cx * sz + sx * sy * cz, sx * sz - cx * sy * cz },
                { -cy * sz, cx * cz - sx * sy * sz, sx * cz + cx * sy * sz },
                { sy, -sx * cy, cx * cy } };
        }

        private static bool ParsePoints(string[] pts, out double[][] xyz)
        {
            xyz = new double[pts == null ? 0 : pts.Length][];
            for (int i = 0; i < xyz.Length; i++)
                if (!ParseXYZ(pts[i], out xyz[i])) return false;
            return true;
        }

        private static bool ParseXYZ(string s, out double[] v)
        {
            v = new double[3];
            string[] f = (s ?? "").Split(',');
            return f.Length == 3 && TryNum(f[0], out v[0]) && TryNum(f[1], out v[1]) && TryNum(f[2], out v[2]);
        }

        private static bool TryNum(string s, out double d)
        {
            return double.TryParse((s ?? "").Trim(), out d);
        }
    }
}
