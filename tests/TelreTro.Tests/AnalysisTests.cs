/*
 * Drives the Analysis menu items through the main form with scripted dialog answers, then checks
 * what was written to the project database. Each test gets a fresh project holding six station-1
 * points in frame ICS1, so any saved entity or scalar record follows those six, and a count of six
 * means nothing was saved. ABadPickIsRejected skips the menus and calls the class methods by
 * reflection, passing picks as "name,x,y,z" text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TelreTro.Tests
{
    /// <summary>Analysis > Create > Entity and Analysis > Distance (clsGeneralEntity with the picks of frmPick).</summary>
    public class AnalysisTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test starts from its own project
        /// file.
        /// </summary>
        private readonly string path = TestProject.Create();

        public AnalysisTests()
        {
            // station 1, frame ICS1: an X axis PO-PX10-PX20, PZ5 above PO, and PQ-PR a line parallel to Z
            var points = new Dictionary<string, double[]>
            {
                { "PO", new[] { 0.0, 0, 0 } }, { "PX10", new[] { 10.0, 0, 0 } }, { "PX20", new[] { 20.0, 0, 0 } },
                { "PZ5", new[] { 0.0, 0, 5 } }, { "PQ", new[] { 3.0, 4, 5 } }, { "PR", new[] { 3.0, 4, 9 } },
            };
            // These are the six records that Skip(6) passes over and that the count of 6 in the
            // last test expects.
            foreach (var p in points) TestProject.AddPoint(path, 1, p.Key, p.Value);
        }

        public void Dispose()
        {
            Directory.Delete(Path.GetDirectoryName(path), true);
        }

        /// <summary>
        /// Runs a menu item at the given station and frame ICS1. frmPick gets the named points in order,
        /// InputBoxes the names in turn; every message box is answered Yes. Returns the windows seen.
        /// </summary>
        private static List<string> Run(string item, string picks, string station = "1", string names = "E1")
        {
            // Each dialog with a TextBox takes the next name; a run that asks for more names than
            // were given makes Dequeue throw.
            var nameQueue = new Queue<string>(names.Split(' '));
            return Dialogs.WithMain(station, "ICS1", main => Dialogs.Click(main, item), f =>
            {
                if (f is PickForm.frmPick) Dialogs.Pick(f, picks.Split(' '));
                else if (f.Controls.OfType<TextBox>().Any()) Dialogs.Enter(f, nameQueue.Dequeue());
                else f.DialogResult = DialogResult.Yes;
            });
        }

        private static double[] Xyz(string text)
        {
            // Absolute values make the sign of each component irrelevant, so a stored normal of
            // 0|-100|0 matches the expected "0 100 0".
            return text.Split('|').Select(s => Math.Abs(double.Parse(s))).ToArray();
        }

        [Theory]
        [InlineData("AVERAGEpointToolStripMenuItem1", "PX10 PQ", "6.5 2 2.5", null)]
        [InlineData("LINEfromPointsToolStripMenuItem", "PO PX10 PX20", "0 0 0", "20 0 0")]
        [InlineData("fromPointsToolStripMenuItem", "PO PX10 PZ5", "0 0 0", "0 100 0")]     // plane y=0, normal of either sign
        [InlineData("ptOnLineToolStripMenuItem1", "PO PX10 PQ", "3 0 0", null)]
        [InlineData("ptOnPlaneToolStripMenuItem1", "PO PZ5 PQ", "3 4 0", null)]
        [InlineData("linePlaneToolStripMenuItem", "PQ PR PO PZ5", "3 4 0", null)]
        [InlineData("reverseToolStripMenuItem", "PX10 PX20", "10 0 0", "0 0 0")]
        public void AnEntityIsSavedAsPAndVRecordsOfTheActiveStationAndFrame(string item, string picks, string p, string v)
        {
            // The average of PX10 (10,0,0) and PQ (3,4,5) is (6.5,2,2.5); PQ dropped onto the X
            // axis through PO and PX10 is (3,0,0).
            Run(item, picks);

            var saved = TestProject.Records(path).Skip(6).ToList();
            // Column 2 holds the record name: an entity with a direction also gets a "v." record
            // after its "p." record.
            Assert.Equal(v == null ? new[] { "p.E1" } : new[] { "p.E1", "v.E1" }, saved.Select(r => r[2]));
            foreach (var r in saved)
            {
                Assert.Equal(new[] { "M", "1", "ICS1" }, new[] { r[1], r[3], r[6] });
                Assert.StartsWith("Entity: ", r[18]);
            }
            // The first saved record is checked against p and the second against v; spaces become
            // '|' so Xyz parses both sides alike.
            for (int i = 0; i < saved.Count; i++) TestProject.Near(Xyz((i == 0 ? p : v).Replace(' ', '|')), Xyz(saved[i][9]));
        }

        [Theory]
        [InlineData("pointsToolStripMenuItem1", "PO PQ PX10", 7.0710678)]     // the first pick to the second
        [InlineData("pointsToLineToolStripMenuItem", "PO PX10 PQ", 6.4031242)]
        [InlineData("pointsToPlaneToolStripMenuItem", "PO PZ5 PQ", 5)]
        public void ADistanceIsReportedAndSavedAsAScalarRecord(string item, string picks, double distance)
        {
            List<string> seen = Run(item, picks);

            Assert.Contains(seen, t => t.StartsWith("Scalar: DISTANCE") && t.Contains(distance.ToString("0.0000")));
            var saved = TestProject.Records(path).Skip(6).Single();
            Assert.Equal("C", saved[1]);
            Assert.StartsWith("Scalar: DISTANCE", saved[18]);
            // The distance is the last '|' part of column 4, compared to six decimal places.
            Assert.Equal(distance, Math.Abs(double.Parse(saved[4].Split('|').Last())), 6);
        }

        // a short or unreadable pick is rejected; among the picks that define the line or plane it ends the run
        [Theory]
        [InlineData("clsDISTANCEs", "DistPointsToPlane", "PO,0,0,x PZ5,0,0,5 PQ,3,4,5", "86")]
        [InlineData("clsDISTANCEs", "DistPointsToLine", "PO,0,0,x PX10,10,0,0 PQ,3,4,5", "86")]
        [InlineData("clsEntityPOINT", "EntityIntersectionLineToPlane", "PQ,3,4,5 PR,3,4,x PO,0,0,0 PZ5,0,0,5", "86")]
        [InlineData("clsEntityPOINT", "EntityPOINT_Average", "PO,0,0,0 PX10,10,0,0 PQ", null)]
        public void ABadPickIsRejected(string cls, string method, string picks, string status)
        {
            var parameters = typeof(frmTelreTro).Assembly.GetType("TelreTro." + cls).GetMethod(method).GetParameters();
            object[] args = new object[parameters.Length];
            // Only the picks are filled in; the assertions then read the Rejected list and the
            // status back from later slots of args after the call.
            args[0] = picks.Split(' ').ToList();
            Dialogs.Run(() => TestProject.Call(cls, method, args));

            // The bad pick is the one whose coordinate is "x" or that has fewer than four comma
            // parts, such as the bare "PQ".
            string bad = picks.Split(' ').Single(p => p.Contains("x") || p.Split(',').Length < 4);
            Assert.Contains(bad, (List<string>)args[Array.FindIndex(parameters, p => p.Name.Contains("Rejected"))]);
            if (status != null) Assert.Equal(status, args[parameters.Length - 1]);
        }

        [Fact]
        public void AReservedEntityNameIsRefusedAndAskedAgain()
        {
            // "QUERY1" is refused, so a second InputBox asks again and "Avg" becomes the name.
            List<string> seen = Run("AVERAGEpointToolStripMenuItem1", "PO PX10", names: "QUERY1 Avg");

            Assert.Contains(seen, t => t.Contains("Requires modification") && t.Contains("' QUERY '"));
            Assert.Equal("p.Avg", TestProject.Records(path).Last()[2]);
        }

        [Theory]
        [InlineData("AVERAGEpointToolStripMenuItem1", "PO", "1", "Project DataBase NOT designated")]
        [InlineData("pointsToLineToolStripMenuItem", "PO", "", "Station NOT designated")]
        [InlineData("ptOnLineToolStripMenuItem1", "PO", "2", "Zero Points Found")]
        [InlineData("AVERAGEpointToolStripMenuItem1", "PO", "1", "Insufficient Points Selected")]
        [InlineData("pointsToPlaneToolStripMenuItem", "PO PZ5", "1", "Insufficient Points Selected")]
        public void WithoutDatabaseStationOrEnoughPicksNothingIsSaved(string item, string picks, string station, string message)
        {
            // An empty origDBfilespec means no project database is designated.
            if (message.StartsWith("Project")) GlobalVars.origDBfilespec = "";
            // Station "" leaves no station designated, and station "2" holds no points.
            List<string> seen = Run(item, picks, station);

            Assert.Contains(seen, t => t.Contains(message));
            Assert.Equal(6, TestProject.Records(path).Count);
        }
    }
}
