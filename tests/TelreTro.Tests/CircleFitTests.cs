using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using FileDbNs;
using Xunit;

namespace TelreTro.Tests
{
    /// <summary>Analysis > Create > Entity > Surface > Circle > from Pts and from Pts/R (clsSURFACEs with NLREG).</summary>
    public class CircleFitTests : IDisposable
    {
        private readonly string path = Path.Combine(Path.GetTempPath(), "CircleFitTests_" + Guid.NewGuid().ToString("N") + ".3DB");

        // a circle of radius 50 about C in the tilted plane with unit normal N; U and V span the plane
        private static readonly double[] C = { 100, -40, 20 }, N = Unit(0.3, -0.5, 0.8), U = Unit(0.8, 0, -0.3),
            V = new[] { N[1] * U[2] - N[2] * U[1], N[2] * U[0] - N[0] * U[2], N[0] * U[1] - N[1] * U[0] };

        private static double[] Unit(params double[] v)
        {
            double l = Math.Sqrt(v.Sum(x => x * x));
            return v.Select(x => x / l).ToArray();
        }

        public CircleFitTests()
        {
            string[] names = new string[19];
            Dialogs.Run(() => typeof(frmTelreTro).GetMethod("GetDBFieldNames", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new frmTelreTro(), new object[] { names }));
            var db = new FileDb();
            db.Create(path, names.Select(n => new Field(n, DataTypeEnum.String)).ToArray());
            db.Close();
            GlobalVars.origDBfilespec = path;
        }

        public void Dispose()
        {
            File.Delete(path);
        }

        /// <summary>Station 1 measures these points (ICS1) as C1, C2...</summary>
        private void Measured(IEnumerable<double[]> points)
        {
            var db = new FileDb();
            db.Open(path);
            var fields = db.Fields.Select(f => f.Name).ToList();
            foreach (double[] p in points)
            {
                string xyz = string.Join(" | ", p.Select(c => c.ToString("R")));
                string[] v = { "M", "C" + (db.NumRecords + 1), "1", "100 | 100 | 50", "gon | gon | inch", "ICS1", xyz, ":", xyz, "INCH", "ICS1", "ICS1", "0 | 0 | 0 | 0 | 0 | 0 | 1", "DEG | INCH", "USER_HVD", "1/1/2024", "10:00", "frmMeasure" };
                var values = new FieldValues { { fields[0], (db.NumRecords + 1).ToString() } };
                for (int i = 1; i < 19; i++) values.Add(fields[i], v[i - 1]);
                db.AddRecord(values);
            }
            db.Close();
        }

        /// <summary>Six points of the circle over 200 degrees, a few thousandths off it.</summary>
        private void MeasuredArc()
        {
            Measured(Enumerable.Range(0, 6).Select(i =>
            {
                double t = i * 40 * Math.PI / 180, r = 50 + 0.004 * (i % 3 - 1), h = 0.003 * (i % 2 * 2 - 1);
                return Enumerable.Range(0, 3).Select(k => C[k] + r * (Math.Cos(t) * U[k] + Math.Sin(t) * V[k]) + h * N[k]).ToArray();
            }));
        }

        /// <summary>
        /// Runs a Circle menu item from the main window (its Load detached) on station 1, frame ICS1: picks every point,
        /// gives the radius if asked, and answers No to saving. Returns the windows seen.
        /// </summary>
        private static List<string> Run(string handler, string radius = "", string culture = null)
        {
            return Dialogs.Run(() =>
            {
                if (culture != null) Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
                var main = new frmTelreTro();
                main.Load -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), main,
                    typeof(frmTelreTro).GetMethod("frmTelreTro_Load", BindingFlags.NonPublic | BindingFlags.Instance));
                main.Controls["lblActiveStation"].Text = "1";
                main.Controls["lblActiveFrame"].Text = "ICS1";
                main.Show();
                try { typeof(frmTelreTro).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { null, EventArgs.Empty }); }
                finally { main.Close(); }
            }, f =>
            {
                if (f is PickForm.frmPick)
                {
                    var available = (ListBox)f.Controls.Find("lstAvailable", true)[0];
                    foreach (object o in available.Items.Cast<object>().Where(o => o.ToString().Split(',').Length == 4).ToList())
                    {
                        available.SelectedItem = o;
                        ((Button)f.Controls.Find("btnAdd", true)[0]).PerformClick();
                    }
                    ((Button)f.Controls.Find("btnOK", true)[0]).PerformClick();
                }
                else if (f.Controls.OfType<TextBox>().Any())     // the radius InputBox
                {
                    f.Controls.OfType<TextBox>().First().Text = radius;
                    f.DialogResult = DialogResult.OK;
                }
                else
                {
                    f.DialogResult = DialogResult.No;
                }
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
            Summary(Run("fromPointsToolStripMenuItem1_Click"), out double[] centre, out double[] axis, out double r);
            Assert.True(Distance(C, centre) < 0.01, "centre " + string.Join(", ", centre));
            Assert.Equal(50, r, 2);
            Assert.Equal(1, Math.Abs(axis.Zip(N, (a, n) => a * n).Sum()), 5);
        }

        [Fact]
        public void FromPointsWithRadiusKeepsTheRadiusAndMovesTheCentre()
        {
            MeasuredArc();
            Summary(Run("fromPtsRToolStripMenuItem_Click", "55"), out double[] centre, out double[] axis, out double r);
            Assert.Equal(55, r);
            // the arc lies on one side, so a larger circle through it has its centre farther off, in the same plane
            Assert.True(Distance(C, centre) > 1, "centre " + string.Join(", ", centre));
            Assert.Equal(0, Enumerable.Range(0, 3).Sum(k => (centre[k] - C[k]) * N[k]), 2);
            Assert.Equal(1, Math.Abs(axis.Zip(N, (a, n) => a * n).Sum()), 3);
        }

        [Fact]
        public void AScriptWithDecimalCommasIsNotCompiledAndTheFitIsRefused()
        {
            // With a decimal comma the script's start values read e.g. "Parameter ATz=0,25;", which
            // NLREG does not understand; whole coordinates keep the pick list itself valid.
            Measured(new[] { new[] { 0.0, 0, 0 }, new[] { 10.0, 0, 0 }, new[] { 0.0, 10, 0 }, new[] { 10.0, 10, 1 } });
            List<string> seen = Run("fromPointsToolStripMenuItem1_Click", "", "de-DE");
            Assert.Contains(seen, t => t.Contains("Circle Fit NOT Calculated"));
            Assert.DoesNotContain(seen, t => t.StartsWith("Best-Fit CIRCLE"));
        }
    }
}
