/*
 * Builds two stations whose points differ by a known rotation and shift (ToIcs2), then drives
 * frmTransformDialog from the Frame menu, directly through its handlers (Hidden), and indirectly
 * through clsMiscFunction.FindAllAvailPts. The checks cover what gets stored as TRANSFORM_CALC
 * records and whether the stored transform maps station 2 points back onto station 1. Each test
 * gets a new temporary database from TestProject.Create, and Dispose deletes it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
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
        /// <summary>
        /// A new active database in its own temporary folder.
        /// </summary>
        private readonly string path = TestProject.Create();

        public TransformDialogTests()
        {
            // A static value, so it is cleared to keep a selection from another test out of this
            // one.
            GlobalVars.UserSelection = "";
        }

        public void Dispose()
        {
            Directory.Delete(Path.GetDirectoryName(path), true);
            // Create set origDBfilespec to the now-deleted file, so it is cleared for later tests.
            GlobalVars.origDBfilespec = "";
        }

        private static double[] ToIcs2(double[] p)
        {
            // Rotates 30° about Z, then 10° about X.
            double a = 30 * Math.PI / 180, b = 10 * Math.PI / 180;
            // Subtracts T = (10, −5, 2) first, e.g. P1 (0,0,0) becomes (−10, 5, −2) before
            // rotating.
            double x = p[0] - 10, y = p[1] + 5, z = p[2] - 2;
            double x1 = Math.Cos(a) * x - Math.Sin(a) * y, y1 = Math.Sin(a) * x + Math.Cos(a) * y;
            return new[] { x1, Math.Cos(b) * y1 - Math.Sin(b) * z, Math.Sin(b) * y1 + Math.Cos(b) * z };
        }

        /// <summary>Measured points: station 1 gets P1..P5, station 2 the first `common` of them and Q6.</summary>
        private void AddPoints(int common)
        {
            // Station 1 gets every point in Ics1; station 2 gets only the first common of them.
            for (int i = 0; i < Ics1.Length; i++)
            {
                TestProject.AddPoint(path, 1, "P" + (i + 1), Ics1[i]);
                if (i < common) TestProject.AddPoint(path, 2, "P" + (i + 1), ToIcs2(Ics1[i]));
            }
            // Q6 exists only at station 2, so it is never a common point.
            TestProject.AddPoint(path, 2, "Q6", 5, 6, 7);
        }

        /// <summary>The records' values (schema order) whose H | V | D holds TRANSFORM_CALC, and the record count.</summary>
        private List<string[]> Transforms(out int count)
        {
            List<string[]> all = TestProject.Records(path);
            count = all.Count;
            // Transform records carry "TRANSFORM_CALC|n" in value 4.
            return all.Where(v => v[4].Contains("TRANSFORM_CALC")).ToList();
        }

        /// <summary>
        /// Fills in the dialog and runs its calculation without showing it: base station 1,
        /// secondary station 2, scale text "1".
        /// </summary>
        private static frmTransformDialog Hidden(string db)
        {
            var d = new frmTransformDialog();
            d.lblDataBaseFilespec.Text = db;
            d.txtBaseStaNum.Text = "1";
            d.rbSecondaryStation.Checked = true;
            d.txtSecondaryStaNum.Text = "2";
            d.txtFixScaleValue.Text = "1";
            d.btnCalculateTransform_Click(null, EventArgs.Empty);
            return d;
        }

        [Fact]
        public void MenuCalculateThenAcceptSavesOneTransformThatTakesStation2OntoStation1AndCancelSavesNothing()
        {
            AddPoints(5);
            // P6 is off by half an inch at station 2; the user leaves it out and calculates again
            TestProject.AddPoint(path, 1, "P6", 30, 30, 30);
            TestProject.AddPoint(path, 2, "P6", ToIcs2(new[] { 30.5, 30, 30 }));
            int runs = 0;
            List<string> seen = Dialogs.WithMain("1", "", main =>
            {
                Dialogs.Click(main, "commonToolStripMenuItem");
                Dialogs.Click(main, "commonToolStripMenuItem");
            }, f =>
            {
                var d = f as frmTransformDialog;
                if (d == null) { f.DialogResult = DialogResult.OK; return; }
                // The secondary station is set on every opening of the dialog.
                d.txtSecondaryStaNum.Text = "2";
                d.btnCalculateTransform_Click(null, EventArgs.Empty);
                // The first opening calculates and then cancels, which must save nothing.
                if (runs++ == 0) { Dialogs.Click(d, "btnCancel"); return; }
                // With P6 included, the worst fit exceeds 0.1.
                Assert.True(double.Parse(d.txtWorstFit.Text) > 0.1);
                var pts = (CheckedListBox)d.Controls["chklstbxPoints"];
                // Unchecking P6 leaves P1–P5, which map exactly, so the recalculated worst fit is
                // near zero.
                pts.SetItemChecked(pts.Items.IndexOf("P6"), false);
                d.btnCalculateTransform_Click(null, EventArgs.Empty);
                Assert.InRange(double.Parse(d.txtWorstFit.Text), 0, 1e-6);
                d.btnAccept_Click(null, EventArgs.Empty);
            });

            // One statistic window per opening: the canceled one says NOT saved, the accepted one
            // reports transform 1.
            List<string> counts = seen.Where(s => s.StartsWith("DB Transform Quantity Statistic:")).ToList();
            Assert.Equal(2, counts.Count);
            Assert.Contains("NOT saved", counts[0]);
            Assert.Contains("This Ending Transform #:  1", counts[1]);
            Assert.Contains("appears successful", counts[1]);
            int n;
            string[] t = Assert.Single(Transforms(out n));
            // The single saved record belongs to station 2, is numbered TRANSFORM_CALC|1, and runs
            // from ICS2 (value 11) to ICS1 (value 12).
            Assert.Equal(new[] { "2", "TRANSFORM_CALC|1", "ICS2", "ICS1" }, new[] { t[3], t[4], t[11], t[12] });

            // read back as FindAllAvailPts does: FROM ICS2 TO ICS1, inverse applied to station 2's points
            object[] args = { path, "ICS2", "ICS1", null, null, null, null, null, null, null, null };
            // args[3]–args[9] come back as the Rx, Ry, Rz, Tx, Ty, Tz and Scale strings; args[10]
            // is expected to be 0.
            TestProject.Misc("GetFrameTransformParams", args);
            Assert.Equal(0, args[10]);
            var c = new TransformEVBERA.Class_Transform
            {
                strRxDeg = (string)args[3], strRyDeg = (string)args[4], strRzDeg = (string)args[5],
                strTx = (string)args[6], strTy = (string)args[7], strTz = (string)args[8], strScale = (string)args[9],
                Frame2Points = Ics1.Select(p => string.Join(",", ToIcs2(p))).ToArray(),
                Frame1PointsCalcd = new string[Ics1.Length]
            };
            // Computes Frame1PointsCalcd from Frame2Points; each result must land within 1e-6 of
            // its station 1 original.
            c.CalcXYZnFromXYZp();
            for (int i = 0; i < Ics1.Length; i++) TestProject.Near(Ics1[i], c.Frame1PointsCalcd[i].Split(',').Select(double.Parse));
        }

        [Fact]
        public void FindAllAvailPtsBundlesStation2IntoStation1WithoutSaving()
        {
            // Four common points, P1–P4; P5 is at station 1 only.
            AddPoints(4);
            int before;
            // The record count before the call, to compare afterwards.
            Transforms(out before);
            object[] args = { path, 1, null, null, null };
            // No window may appear while bundling.
            List<string> seen = Dialogs.Run(() => TestProject.Misc("FindAllAvailPts", args));

            Assert.Empty(seen);
            var pts = ((List<string>)args[2]).Select(s => s.Split(',')).ToList();
            Assert.Equal(10, pts.Count);    // P1..P5 of station 1, P1..P4 and Q6 of station 2
            foreach (string[] p in pts.Where(p => p[0].Trim() != "Q6"))
            {
                // The number in the name picks the original, e.g. "P3" compares against Ics1[2].
                TestProject.Near(Ics1[int.Parse(p[0].Trim().Substring(1)) - 1], p.Skip(1).Select(double.Parse));
            }
            // args[3] is the worst fit, near zero for exact points, and args[4] must be true.
            Assert.InRange((double)args[3], 0, 1e-6);
            Assert.True((bool)args[4]);
            int after;
            Assert.Empty(Transforms(out after));
            // No TRANSFORM_CALC records and an unchanged count: bundling saves nothing.
            Assert.Equal(before, after);
            Assert.Equal("", GlobalVars.aTempDBFilespec1);
        }

        [Fact]
        public void TooFewCommonPointsLeaveWorstFitNonNumericAndAcceptSavesNothing()
        {
            // Only P1 and P2 are common, which is too few for a transform.
            AddPoints(2);
            List<string> seen = Dialogs.Run(() =>
            {
                frmTransformDialog d = Hidden(path);
                double fit;
                // With no solution, the worst-fit box holds text that does not parse as a number.
                Assert.False(double.TryParse(d.txtWorstFit.Text, out fit));
                // Accept after a failed calculation must add no record and show no window.
                d.btnAccept_Click(null, EventArgs.Empty);
                d.Dispose();
            });
            Assert.Empty(seen);
            int n;
            Assert.Empty(Transforms(out n));
        }
    }
}
