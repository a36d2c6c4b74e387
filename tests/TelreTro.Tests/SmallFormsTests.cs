/*
 * Checks Analysis > Angle > 2 Lines and clsMiscFunction.EntityPickPoints against a fresh project
 * database holding five station 1 points in ICS1. Pick answers each frmPick window from a queue of
 * name lists, one list per window in order, and answers any other window with No.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TelreTro.Tests
{
    /// <summary>Analysis > Angle > 2 Lines (frmPick, clsANGLEs).</summary>
    public class SmallFormsTests : IDisposable
    {
        /// <summary>
        /// Create with no folder makes a new temporary folder and makes this database the active
        /// one.
        /// </summary>
        private readonly string path = TestProject.Create();

        public SmallFormsTests()
        {
            // Station 1 points in ICS1: P1->P2 runs along X, P1->P3 at 45 deg in XY, P4->P5 along Z.
            TestProject.AddPoint(path, 1, "P1", 0, 0, 0);
            TestProject.AddPoint(path, 1, "P2", 10, 0, 0);
            TestProject.AddPoint(path, 1, "P3", 7, 7, 0);
            TestProject.AddPoint(path, 1, "P4", 3, 4, 1);
            TestProject.AddPoint(path, 1, "P5", 3, 4, 9);
        }

        public void Dispose()
        {
            // Deletes the whole temporary folder Create made.
            Directory.Delete(Path.GetDirectoryName(path), true);
        }

        /// <summary>Answers frmPick by picking the named points in order (none: Cancel); other windows with No.</summary>
        private static Action<Form> Pick(Queue<string[]> picks)
        {
            return f =>
            {
                // Answering No declines the result the angle command offers to save.
                if (!(f is PickForm.frmPick)) { f.DialogResult = DialogResult.No; return; }
                // Each pick window takes the next list off the queue; an empty list cancels.
                string[] names = picks.Dequeue();
                if (names.Length == 0) Dialogs.Click(f, "btnCancel"); else Dialogs.Pick(f, names);
            };
        }

        [Fact]
        public void Angle2LinesGivesTheAngleBetweenThePickedLines()
        {
            // First run: lines P1–P2 and P1–P3; second run: P2–P1 and P4–P5.
            var picks = new Queue<string[]>(new[] { new[] { "P1", "P2", "P1", "P3" }, new[] { "P2", "P1", "P4", "P5" } });
            List<string> seen = Dialogs.WithMain("1", "ICS1", main =>
            {
                Dialogs.Click(main, "linesToolStripMenuItem");
                Dialogs.Click(main, "linesToolStripMenuItem");
            }, Pick(picks));

            // each run: the pick window, then the result offered for saving (answered No)
            Assert.Equal(4, seen.Count);
            // P1→P2 is (10,0,0) and P1→P3 is (7,7,0), so the lines meet at 45° and its supplement
            // 135°; in XZ both run along X (0°), and P1→P2 has no length in YZ.
            Assert.Contains("3D= 45.0000 | 135.0000", seen[1]);
            Assert.Contains("XY= 45.0000", seen[1]);
            Assert.Contains("XZ= 0.0000", seen[1]);
            Assert.DoesNotContain("YZ=", seen[1]);
            // P2→P1 is (−10,0,0) and P4→P5 is (0,0,8), which are perpendicular.
            Assert.Contains("3D= 90.0000 | 90.0000", seen[3]);
        }

        [Fact]
        public void PicksComeBackInPickOrderAndACancelledPickReturnsNone()
        {
            var picks = new Queue<string[]>(new[] { new[] { "P3", "P1", "P3" }, new string[0] });
            var got = new List<List<string>>();
            Dialogs.WithMain("1", "ICS1", main =>
            {
                for (int i = 0; i < 2; i++)
                {
                    // The array carries the call's ref and out values back; index 7 receives the
                    // picked points.
                    var args = new object[] { path, "T", "I", "1", "ICS1", "FRAME", null, null, null };
                    TestProject.Misc("EntityPickPoints", args);
                    got.Add((List<string>)args[7]);
                }
            }, Pick(picks));

            // Each name is the text before the first comma and after the last colon, trimmed; P3
            // picked twice comes back twice.
            Assert.Equal(new[] { "P3", "P1", "P3" }, got[0].Select(s => s.Split(',')[0].Split(':').Last().Trim()));
            Assert.Empty(got[1]);
        }
    }
}
