using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FileDbNs;
using TransformDialogForm;
using Xunit;

namespace TelreTro.Tests
{
    /// <summary>Frame > Create > Transform (frmTransformDialog), and its hidden use by FindAllAvailPts and Frame > Activate.</summary>
    public class TransformDialogTests : IDisposable
    {
        // station 1 sees P1..P5; station 2 sees them rotated and shifted (ICS2 = R (ICS1 - T)), plus Q6
        private static readonly double[][] Ics1 =
        {
            new[] { 0.0, 0, 0 }, new[] { 100.0, 0, 0 }, new[] { 0.0, 100, 0 }, new[] { 0.0, 0, 50 }, new[] { 60.0, 70, 20 }
        };
        private readonly string path = Path.Combine(Path.GetTempPath(), "TransformDialogTests_" + Guid.NewGuid().ToString("N") + ".3DB");
        private static readonly Type Misc = typeof(frmTelreTro).Assembly.GetType("TelreTro.clsMiscFunction");

        public TransformDialogTests()
        {
            string[] names = new string[19];
            Dialogs.Run(() => typeof(frmTelreTro).GetMethod("GetDBFieldNames", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new frmTelreTro(), new object[] { names }));
            var db = new FileDb();
            db.Create(path, names.Select(n => new Field(n, DataTypeEnum.String)).ToArray());
            db.Close();
            GlobalVars.origDBfilespec = path;
            GlobalVars.UserSelection = "";
            GlobalVars.DeleteFrames = false;
        }

        public void Dispose()
        {
            File.Delete(path);
            GlobalVars.origDBfilespec = "";
        }

        private static double[] ToIcs2(double[] p)
        {
            double a = 30 * Math.PI / 180, b = 10 * Math.PI / 180;
            double x = p[0] - 10, y = p[1] + 5, z = p[2] - 2;
            double x1 = Math.Cos(a) * x - Math.Sin(a) * y, y1 = Math.Sin(a) * x + Math.Cos(a) * y;
            return new[] { x1, Math.Cos(b) * y1 - Math.Sin(b) * z, Math.Sin(b) * y1 + Math.Cos(b) * z };
        }

        /// <summary>Measured points: station 1 gets P1..P5, station 2 the first `common` of them and Q6.</summary>
        private void AddPoints(int common)
        {
            for (int i = 0; i < Ics1.Length; i++)
            {
                AddPoint("P" + (i + 1), 1, Ics1[i]);
                if (i < common) AddPoint("P" + (i + 1), 2, ToIcs2(Ics1[i]));
            }
            AddPoint("Q6", 2, new[] { 5.0, 6, 7 });
        }

        private void AddPoint(string name, int sta, double[] xyz)
        {
            var db = new FileDb();
            db.Open(path);
            string[] v = { (db.NumRecords + 1).ToString(), "M", name, sta.ToString(), "0 | 0 | 0", "gon | gon | inch", "ICS" + sta,
                           string.Join(" | ", xyz), ":", string.Join(" | ", xyz), "INCH", ":", ":", ":", ":", "USER_HVD", ":", ":", "frmMeasure" };
            var r = new FieldValues();
            for (int i = 0; i < v.Length; i++) r.Add(db.Fields[i].Name, v[i]);
            db.AddRecord(r);
            db.Close();
        }

        /// <summary>The records' values (schema order) whose H | V | D holds TRANSFORM_CALC, and the record count.</summary>
        private List<List<string>> Transforms(out int count)
        {
            var db = new FileDb();
            db.Open(path);
            List<List<string>> all = db.SelectAllRecords().Select(r => r.GetValues().Select(v => v.ToString()).ToList()).ToList();
            db.Close();
            count = all.Count;
            return all.Where(v => v[4].Contains("TRANSFORM_CALC")).ToList();
        }

        private static frmTransformDialog Hidden(string db, bool bundle)
        {
            var d = new frmTransformDialog();
            d.lblDataBaseFilespec.Text = db;
            d.txtBaseStaNum.Text = "1";
            if (bundle) d.rbBundle.Checked = true;
            else { d.rbSecondaryStation.Checked = true; d.txtSecondaryStaNum.Text = "2"; }
            d.txtFixScaleValue.Text = "1";
            d.btnCalculateTransform_Click(null, EventArgs.Empty);
            return d;
        }

        [Fact]
        public void MenuCalculateThenAcceptSavesOneTransformThatTakesStation2OntoStation1AndCancelSavesNothing()
        {
            AddPoints(5);
            // P6 is off by half an inch at station 2; the user leaves it out and calculates again
            AddPoint("P6", 1, new[] { 30.0, 30, 30 });
            AddPoint("P6", 2, ToIcs2(new[] { 30.5, 30, 30 }));
            int runs = 0;
            List<string> seen = Dialogs.Run(() =>
            {
                var main = new frmTelreTro();
                main.Controls["lblActiveStation"].Text = "1";
                MethodInfo menu = typeof(frmTelreTro).GetMethod("DrpDnMenu_CalculateStation_Click", BindingFlags.NonPublic | BindingFlags.Instance);
                menu.Invoke(main, new object[] { null, EventArgs.Empty });
                menu.Invoke(main, new object[] { null, EventArgs.Empty });
                main.Dispose();
            }, f =>
            {
                var d = f as frmTransformDialog;
                if (d == null) { f.DialogResult = DialogResult.OK; return; }
                d.txtSecondaryStaNum.Text = "2";
                d.btnCalculateTransform_Click(null, EventArgs.Empty);
                if (runs++ == 0) { ((Button)d.Controls["btnCancel"]).PerformClick(); return; }
                Assert.True(double.Parse(d.txtWorstFit.Text) > 0.1);
                var pts = (CheckedListBox)d.Controls["chklstbxPoints"];
                pts.SetItemChecked(pts.Items.IndexOf("P6"), false);
                d.btnCalculateTransform_Click(null, EventArgs.Empty);
                Assert.InRange(double.Parse(d.txtWorstFit.Text), 0, 1e-6);
                d.btnAccept_Click(null, EventArgs.Empty);
            });

            List<string> counts = seen.Where(s => s.StartsWith("DB Transform Quantity Statistic:")).ToList();
            Assert.Equal(2, counts.Count);
            Assert.Contains("NOT saved", counts[0]);
            Assert.Contains("This Ending Transform #:  1", counts[1]);
            Assert.Contains("appears successful", counts[1]);
            int n;
            List<string> t = Assert.Single(Transforms(out n));
            Assert.Equal(new[] { "2", "TRANSFORM_CALC|1", "ICS2", "ICS1" }, new[] { t[3], t[4], t[11], t[12] });

            // read back as FindAllAvailPts does: FROM ICS2 TO ICS1, inverse applied to station 2's points
            object[] args = { path, "ICS2", "ICS1", null, null, null, null, null, null, null, null };
            Misc.GetMethod("GetFrameTransformParams").Invoke(Activator.CreateInstance(Misc), args);
            Assert.Equal(0, args[10]);
            var c = new TransformEVBERA.Class_Transform
            {
                strRxDeg = (string)args[3], strRyDeg = (string)args[4], strRzDeg = (string)args[5],
                strTx = (string)args[6], strTy = (string)args[7], strTz = (string)args[8], strScale = (string)args[9],
                Frame2Points = Ics1.Select(p => string.Join(",", ToIcs2(p))).ToArray(),
                Frame1PointsCalcd = new string[Ics1.Length]
            };
            c.CalcXYZnFromXYZp();
            for (int i = 0; i < Ics1.Length; i++)
            {
                double[] p = c.Frame1PointsCalcd[i].Split(',').Select(double.Parse).ToArray();
                for (int k = 0; k < 3; k++) Assert.Equal(Ics1[i][k], p[k], 6);
            }
        }

        [Fact]
        public void FindAllAvailPtsBundlesStation2IntoStation1WithoutSaving()
        {
            AddPoints(4);
            int before;
            Transforms(out before);
            object[] args = { path, 1, null, null, null };
            List<string> seen = Dialogs.Run(() => Misc.GetMethod("FindAllAvailPts").Invoke(Activator.CreateInstance(Misc), args));

            Assert.Empty(seen);
            var pts = ((List<string>)args[2]).Select(s => s.Split(',')).ToList();
            Assert.Equal(10, pts.Count);    // P1..P5 of station 1, P1..P4 and Q6 of station 2
            foreach (string[] p in pts.Where(p => p[0].Trim() != "Q6"))
            {
                double[] truth = Ics1[int.Parse(p[0].Trim().Substring(1)) - 1];
                for (int k = 0; k < 3; k++) Assert.Equal(truth[k], double.Parse(p[k + 1]), 6);
            }
            Assert.InRange((double)args[3], 0, 1e-6);
            Assert.True((bool)args[4]);
            int after;
            Assert.Empty(Transforms(out after));
            Assert.Equal(before, after);
            Assert.Equal("", GlobalVars.aTempDBFilespec1);
        }

        [Fact]
        public void TooFewCommonPointsLeaveWorstFitNonNumericAndAcceptSavesNothing()
        {
            AddPoints(2);
            List<string> seen = Dialogs.Run(() =>
            {
                frmTransformDialog d = Hidden(path, false);
                double fit;
                Assert.False(double.TryParse(d.txtWorstFit.Text, out fit));
                d.btnAccept_Click(null, EventArgs.Empty);
                d.Dispose();
            });
            Assert.Empty(seen);
            int n;
            Assert.Empty(Transforms(out n));
        }

        [Fact]
        public void HiddenAcceptAppendsAndWithDeleteFramesReplacesTheEarlierTransform()
        {
            AddPoints(5);
            Dialogs.Run(() =>
            {
                foreach (bool delete in new[] { false, false, true })
                {
                    frmTransformDialog d = Hidden(path, true);
                    GlobalVars.DeleteFrames = delete;
                    d.btnAccept_Click(null, EventArgs.Empty);
                    d.Dispose();
                }
            });
            GlobalVars.DeleteFrames = false;
            int n;
            List<string> t = Assert.Single(Transforms(out n));
            Assert.Equal("TRANSFORM_CALC|3", t[4]);
            Assert.Equal(12, n);    // the eleven points and the last transform
        }
    }
}
