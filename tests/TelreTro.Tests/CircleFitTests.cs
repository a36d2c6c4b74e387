using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace TelreTro.Tests
{
    /// <summary>Analysis > Create > Entity > Surface > Circle > from Pts and from Pts/R (clsSURFACEs with NLREG).</summary>
    public class CircleFitTests : IDisposable
    {
        private readonly string path = TestProject.Create();

        // a circle of radius 50 about C in the tilted plane with unit normal N; U and V span the plane
        private static readonly double[] C = { 100, -40, 20 }, N = Unit(0.3, -0.5, 0.8), U = Unit(0.8, 0, -0.3),
            V = new[] { N[1] * U[2] - N[2] * U[1], N[2] * U[0] - N[0] * U[2], N[0] * U[1] - N[1] * U[0] };

        private static double[] Unit(params double[] v)
        {
            double l = Math.Sqrt(v.Sum(x => x * x));
            return v.Select(x => x / l).ToArray();
        }

        public void Dispose()
        {
            Directory.Delete(Path.GetDirectoryName(path), true);
        }

        /// <summary>Station 1 measures these points (ICS1) as C1, C2...</summary>
        private void Measured(double[][] points)
        {
            for (int i = 0; i < points.Length; i++) TestProject.AddPoint(path, 1, "C" + (i + 1), points[i]);
        }

        /// <summary>Six points of the circle over 200 degrees, a few thousandths off it.</summary>
        private void MeasuredArc()
        {
            Measured(Enumerable.Range(0, 6).Select(i =>
            {
                double t = i * 40 * Math.PI / 180, r = 50 + 0.004 * (i % 3 - 1), h = 0.003 * (i % 2 * 2 - 1);
                return Enumerable.Range(0, 3).Select(k => C[k] + r * (Math.Cos(t) * U[k] + Math.Sin(t) * V[k]) + h * N[k]).ToArray();
            }).ToArray());
        }

        /// <summary>
        /// Runs a Circle menu item at station 1, frame ICS1: picks the points C1..Cpoints, gives the radius if
        /// asked, and answers No to saving. Returns the windows seen.
        /// </summary>
        private static List<string> Run(string item, int points, string radius = "")
        {
            return Dialogs.WithMain("1", "ICS1", main => Dialogs.Click(main, item), f =>
            {
                if (f is PickForm.frmPick) Dialogs.Pick(f, Enumerable.Range(1, points).Select(i => "C" + i));
                else if (f.Controls.OfType<TextBox>().Any()) Dialogs.Enter(f, radius);     // the radius InputBox
                else f.DialogResult = DialogResult.No;
            });
        }

        /// <summary>Centre (p.Point1), unit axis (towards v.Point2) and R= of the summary.</summary>
        private static void Summary(List<string> seen, out double[] centre, out double[] axis, out double r)
        {
            string text = seen.Single(t => t.StartsWith("Best-Fit CIRCLE"));
            var xyz = Regex.Matches(text, @"X=\s*(\S+)\s+Y=\s*(\S+)\s+Z=\s*(\S+)").Cast<Match>()
                .Select(m => Enumerable.Range(1, 3).Select(g => double.Parse(m.Groups[g].Value)).ToArray()).ToList();
            centre = xyz[0];
            axis = Unit(xyz[1][0] - centre[0], xyz[1][1] - centre[1], xyz[1][2] - centre[2]);
            r = double.Parse(Regex.Match(text, @"R=\s*(\S+)").Groups[1].Value);
        }

        private static double Distance(double[] a, double[] b)
        {
            return Math.Sqrt(Enumerable.Range(0, 3).Sum(k => (a[k] - b[k]) * (a[k] - b[k])));
        }

        [Fact]
        public void FromPointsFitsCentreRadiusAndAxisOfATiltedCircle()
        {
            MeasuredArc();
            Summary(Run("fromPointsToolStripMenuItem1", 6), out double[] centre, out double[] axis, out double r);
            Assert.True(Distance(C, centre) < 0.01, "centre " + string.Join(", ", centre));
            Assert.Equal(50, r, 2);
            Assert.Equal(1, Math.Abs(axis.Zip(N, (a, n) => a * n).Sum()), 5);
        }

        // a record that is not name,x,y,z is left out of the fit, also when the radius is estimated
        [Fact]
        public void ARecordThatIsNotNameXyzIsLeftOut()
        {
            MeasuredArc();
            List<string> picks = TestProject.Records(path).Select(r => r[2] + "," + r[7].Replace(" | ", ",")).Concat(new[] { "C7" }).ToList();
            object[] args = { picks, null, null, "", null, null, null };
            Dialogs.Run(() => TestProject.Call("clsSURFACEs", "BestFitCircleTo3Dpoints", args));
            Assert.Equal("", args[6]);
            Assert.Equal(50, double.Parse((string)args[3]), 2);
        }

        [Fact]
        public void FromPointsWithRadiusKeepsTheRadiusAndMovesTheCentre()
        {
            MeasuredArc();
            Summary(Run("fromPtsRToolStripMenuItem", 6, "55"), out double[] centre, out double[] axis, out double r);
            Assert.Equal(55, r);
            // the arc lies on one side, so a larger circle through it has its centre farther off, in the same plane
            Assert.True(Distance(C, centre) > 1, "centre " + string.Join(", ", centre));
            Assert.Equal(0, Enumerable.Range(0, 3).Sum(k => (centre[k] - C[k]) * N[k]), 2);
            Assert.Equal(1, Math.Abs(axis.Zip(N, (a, n) => a * n).Sum()), 3);
        }
    }
}
