using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FileDbNs;
using Xunit;

namespace TelreTro.Tests
{
    /// <summary>Analysis > Create > Entity and Analysis > Distance (clsGeneralEntity with the picks of frmPick).</summary>
    public class AnalysisTests : IDisposable
    {
        private readonly string path = TestProject.Create();

        public AnalysisTests()
        {
            // station 1, frame ICS1: an X axis PO-PX10-PX20, PZ5 above PO, and PQ-PR a line parallel to Z
            var points = new Dictionary<string, double[]>
            {
                { "PO", new[] { 0.0, 0, 0 } }, { "PX10", new[] { 10.0, 0, 0 } }, { "PX20", new[] { 20.0, 0, 0 } },
                { "PZ5", new[] { 0.0, 0, 5 } }, { "PQ", new[] { 3.0, 4, 5 } }, { "PR", new[] { 3.0, 4, 9 } },
            };
            foreach (var p in points) TestProject.AddPoint(path, 1, p.Key, p.Value[0], p.Value[1], p.Value[2]);
        }

        public void Dispose()
        {
            Directory.Delete(Path.GetDirectoryName(path), true);
        }

        /// <summary>
        /// Runs a menu handler of the shown main window (its Load detached) at the given station and frame ICS1.
        /// frmPick gets the named points in order, InputBoxes the names in turn; every message
        /// box is answered Yes. Returns the windows seen.
        /// </summary>
        private static List<string> Run(string handler, string picks, string station = "1", string names = "E1")
        {
            var nameQueue = new Queue<string>(names.Split(' '));
            return Dialogs.Run(() =>
            {
                var main = new frmTelreTro();
                main.Load -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), main,
                    typeof(frmTelreTro).GetMethod("frmTelreTro_Load", BindingFlags.NonPublic | BindingFlags.Instance));
                main.Controls["lblActiveStation"].Text = station;
                main.Controls["lblActiveFrame"].Text = "ICS1";
                main.Show();
                try { typeof(frmTelreTro).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { null, EventArgs.Empty }); }
                finally { main.Close(); }
            }, f =>
            {
                var pick = f as PickForm.frmPick;
                if (pick != null)
                {
                    foreach (string n in picks.Split(' '))
                    {
                        pick.lstAvailable.SelectedIndex = pick.lstAvailable.Items.Cast<string>().ToList()
                            .FindIndex(s => s.Split(',')[0].Trim().EndsWith(n));
                        ((Button)f.Controls["btnAdd"]).PerformClick();
                    }
                    ((Button)f.Controls["btnOK"]).PerformClick();
                }
                else if (f.Controls.OfType<TextBox>().Any())
                {
                    f.Controls.OfType<TextBox>().First().Text = nameQueue.Dequeue();
                    f.DialogResult = DialogResult.OK;
                }
                else f.DialogResult = DialogResult.Yes;
            });
        }

        /// <summary>The records of the project, each as field name -> value.</summary>
        private List<Dictionary<string, string>> Records()
        {
            var db = new FileDb();
            db.Open(path);
            var rows = db.SelectAllRecords().Select(r => r.FieldNames.Zip(r.GetValues(), (n, v) => new { n, v })
                .ToDictionary(x => x.n, x => Convert.ToString(x.v))).ToList();
            db.Close();
            return rows;
        }

        private static double[] Xyz(string text)
        {
            return text.Split('|').Select(s => Math.Abs(double.Parse(s))).ToArray();
        }

        [Theory]
        [InlineData("AVERAGEpointToolStripMenuItem1_Click", "PX10 PQ", "6.5 2 2.5", null)]
        [InlineData("LINEfromPointsToolStripMenuItem_Click", "PO PX10 PX20", "0 0 0", "20 0 0")]
        [InlineData("fromPointsToolStripMenuItem_Click", "PO PX10 PZ5", "0 0 0", "0 100 0")]     // plane y=0, normal of either sign
        [InlineData("ptOnLineToolStripMenuItem1_Click", "PO PX10 PQ", "3 0 0", null)]
        [InlineData("ptOnPlaneToolStripMenuItem1_Click", "PO PZ5 PQ", "3 4 0", null)]
        [InlineData("linePlaneToolStripMenuItem_Click", "PQ PR PO PZ5", "3 4 0", null)]
        [InlineData("reverseToolStripMenuItem_Click", "PX10 PX20", "10 0 0", "0 0 0")]
        public void AnEntityIsSavedAsPAndVRecordsOfTheActiveStationAndFrame(string handler, string picks, string p, string v)
        {
            Run(handler, picks);

            var saved = Records().Skip(6).ToList();
            Assert.Equal(v == null ? new[] { "p.E1" } : new[] { "p.E1", "v.E1" }, saved.Select(r => r["PointName"]));
            foreach (var r in saved)
            {
                Assert.Equal(new[] { "M", "1", "ICS1" }, new[] { r["Measured or Calculated"], r["StationNum"], r["FrameName"] });
                Assert.StartsWith("Entity: ", r["Notes"]);
            }
            for (int i = 0; i < saved.Count; i++)
            {
                double[] want = Xyz((i == 0 ? p : v).Replace(' ', '|')), got = Xyz(saved[i]["Xfr | Yfr | Zfr"]);
                for (int k = 0; k < 3; k++) Assert.Equal(want[k], got[k], 6);
            }
        }

        [Theory]
        [InlineData("pointsToolStripMenuItem1_Click", "PO PQ PX10", 7.0710678)]     // the first pick to the second
        [InlineData("pointsToLineToolStripMenuItem_Click", "PO PX10 PQ", 6.4031242)]
        [InlineData("pointsToPlaneToolStripMenuItem_Click", "PO PZ5 PQ", 5)]
        public void ADistanceIsReportedAndSavedAsAScalarRecord(string handler, string picks, double distance)
        {
            List<string> seen = Run(handler, picks);

            Assert.Contains(seen, t => t.StartsWith("Scalar: DISTANCE") && t.Contains(distance.ToString("0.0000")));
            var saved = Records().Skip(6).Single();
            Assert.Equal("C", saved["Measured or Calculated"]);
            Assert.StartsWith("Scalar: DISTANCE", saved["Notes"]);
            Assert.Equal(distance, Math.Abs(double.Parse(saved["H | V | D"].Split('|').Last())), 6);
        }

        [Fact]
        public void AReservedEntityNameIsRefusedAndAskedAgain()
        {
            List<string> seen = Run("AVERAGEpointToolStripMenuItem1_Click", "PO PX10", names: "QUERY1 Avg");

            Assert.Contains(seen, t => t.Contains("Requires modification") && t.Contains("' QUERY '"));
            Assert.Equal("p.Avg", Records().Last()["PointName"]);
        }

        [Theory]
        [InlineData("AVERAGEpointToolStripMenuItem1_Click", "PO", "1", "Project DataBase NOT designated")]
        [InlineData("pointsToLineToolStripMenuItem_Click", "PO", "", "Station NOT designated")]
        [InlineData("ptOnLineToolStripMenuItem1_Click", "PO", "2", "Zero Points Found")]
        [InlineData("AVERAGEpointToolStripMenuItem1_Click", "PO", "1", "Insufficient Points Selected")]
        [InlineData("linePlaneToolStripMenuItem_Click", "PQ PR PO", "1", "Insufficient Points Selected")]
        [InlineData("pointsToPlaneToolStripMenuItem_Click", "PO PZ5", "1", "Insufficient Points Selected")]
        public void WithoutDatabaseStationOrEnoughPicksNothingIsSaved(string handler, string picks, string station, string message)
        {
            if (message.StartsWith("Project")) GlobalVars.origDBfilespec = "";
            List<string> seen = Run(handler, picks, station);

            Assert.Contains(seen, t => t.Contains(message));
            Assert.Equal(6, Records().Count);
        }
    }
}
