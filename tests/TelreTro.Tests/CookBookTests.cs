using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TelreTro.Tests
{
    /// <summary>Frame > Create > CookBook (frmFrameCookBook) with the five FrameTypeDLL methods.</summary>
    public class CookBookTests : IDisposable
    {
        private readonly string path = TestProject.Create();

        // The known frame: origin (10, -20, 5), Axis1 turned 30 deg about ICS Z. PL1 (and PLP, whose
        // plane normal then lies across ICS) use the same origin and Axis1 with Axis2 = ICS Z.
        // Axes are given in ICS.
        private static readonly double C = Math.Cos(Math.PI / 6), S = Math.Sin(Math.PI / 6);
        private static readonly double[] Origin = { 10, -20, 5 };
        private static readonly double[][] Turned = { new[] { C, S, 0 }, new[] { -S, C, 0 }, new[] { 0.0, 0, 1 } };
        private static readonly double[][] Upright = { new[] { C, S, 0 }, new[] { 0.0, 0, 1 }, new[] { S, -C, 0 } };

        // frame coordinates of the measured points
        private static readonly Dictionary<string, double[]> Frame = new Dictionary<string, double[]>
        {
            { "P1", new[] { 0.0, 0, 0 } }, { "P2", new[] { 50.0, 0, 0 } }, { "P3", new[] { 20.0, 40, 0 } },
            { "P4", new[] { 12.0, 9, 2 } }, { "P5", new[] { 30.0, 25, 2 } }, { "P6", new[] { 45.0, -30, 2 } },
            { "P7", new[] { 5.0, 20, 8 } }, { "P8", new[] { 80.0, 0, 0 } },
        };

        public void Dispose()
        {
            Directory.Delete(Path.GetDirectoryName(path), true);
        }

        /// <summary>Station 1 measures every point of Frame placed in the frame with these axes, and a frame OLDFRAME exists.</summary>
        private void Measured(double[][] axes)
        {
            foreach (var p in Frame)
            {
                double[] ics = Enumerable.Range(0, 3).Select(k => Origin[k] + axes[0][k] * p.Value[0] + axes[1][k] * p.Value[1] + axes[2][k] * p.Value[2]).ToArray();
                TestProject.AddPoint(path, 1, p.Key, ics);
            }
            TestProject.Add(path, "0", "C", ":", "1", ":", ":", "OLDFRAME", ":", ":", ":", "INCH", "ICS1", "OLDFRAME",
                "0 | 0 | 0 | 0 | 0 | 0 | 1", "DEG | INCH", ":", "1/1/2024", "10:00", "CALC_USER_FRAME per: test");
        }

        /// <summary>
        /// Runs Frame > Create > CookBook at station 1: method code, the picks in order, their typed object
        /// coordinates (from Frame), and the answers to the frame NAME prompt.
        /// </summary>
        private static List<string> Run(string code, string[] picks, params string[] frameNames)
        {
            var names = new Queue<string>(frameNames);
            var typed = new Queue<string>(picks.Select(n => string.Join(", ", Frame[n])));
            return Dialogs.WithMain("1", "ICS1", main => Dialogs.Click(main, "DrpDnMenu_FrameCreateCookBook"), f =>
            {
                if (f is frmFrameCookBook) Dialogs.Later(f, () => { Dialogs.Click(f, "btnFrameType"); Dialogs.Click(f, "btnCreate"); f.Close(); });
                else if (f is FrameTypeDLL.frmFrameType)
                {
                    ((CheckBox)Dialogs.Find(f, "chkbx" + code)).Checked = true;
                    f.Close();
                }
                else if (f is PickForm.frmPick) Dialogs.Pick(f, picks);
                else if (f.Controls.OfType<TextBox>().Any()) Dialogs.Enter(f, f.Text == "Save new Frame NAME:" ? names.Dequeue() : typed.Dequeue());
                else f.DialogResult = DialogResult.OK;
            });
        }

        [Theory]
        [InlineData("VT1", "P1 P2 P3")]
        [InlineData("PL1", "P1 P3")]
        [InlineData("SC2", "P2 P4")]
        [InlineData("PLP", "P1 P2 P7 P4 P5 P6")]
        [InlineData("OBJ", "P2 P3 P4 P5")]
        public void EachMethodSavesTheKnownFrameWithItsConstructionPoints(string code, string picks)
        {
            bool upright = code == "PL1" || code == "PLP";
            Measured(upright ? Upright : Turned);
            string[] names = picks.Split(' ');
            List<string> seen = Run(code, names, "oldframe", "CB_" + code);
            Assert.Contains(seen, t => t.Contains("Frame NAME already Exists"));
            Assert.EndsWith("Frame Save successful.", seen.Last());

            // a header, then one construction point per pick, FROM ICS1 TO the frame
            var recs = TestProject.Records(path).Where(r => r[6] == "CB_" + code).ToList();
            Assert.Equal(new[] { ":" }.Concat(names), recs.Select(r => r[2]));
            Assert.All(recs, r => Assert.Equal(new[] { "C", "1", "INCH", "ICS1", "CB_" + code, recs[0][13], "DEG | INCH" },
                new[] { r[1], r[3], r[10], r[11], r[12], r[13], r[14] }));
            Assert.EndsWith("STATUS=OK", recs[0][8]);
            Assert.True(double.Parse(recs[0][8].Split('|')[0].Replace("WORSTFIT=", "")) < 1e-6);

            // Rx Ry Rz (deg) Tx Ty Tz Scale: frame Axis1 = M column 1, so Rz = -30; Axis2 = ICS Z adds Rx = -90
            double[] p = recs[0][13].Split('|').Select(double.Parse).ToArray();
            TestProject.Near(new[] { upright ? -90.0 : 0, 0, -30 }, p.Take(3).Select(a => Math.IEEERemainder(a, 360)));
            TestProject.Near(Origin.Concat(new[] { 1.0 }), p.Skip(3));

            // Xfr holds each point's frame coordinates, and Convert_ICStoFrame takes ICS to them
            object[] args = { path, "CB_" + code, "1", recs.Skip(1).Select(r => r[2] + " | " + r[7]).ToList(), null, null, null };
            Dialogs.Run(() => TestProject.Misc("Convert_ICStoFrame", args));
            var converted = (List<string>)args[5];
            Assert.Equal("", args[6]);
            for (int i = 0; i < names.Length; i++)
            {
                TestProject.Near(Frame[names[i]], recs[i + 1][9].Split('|').Select(double.Parse));
                TestProject.Near(Frame[names[i]], converted[i].Split('|').Skip(1).Select(double.Parse));
            }
        }

        [Fact]
        public void ConvertICStoFrame_AFrameWithNoTie_Fails()
        {
            object[] args = { path, "NOFRAME", "1", new List<string> { "P1 | 1 | 2 | 3" }, null, null, null };
            Dialogs.Run(() => TestProject.Misc("Convert_ICStoFrame", args));
            Assert.Equal("86", args[6]);
            Assert.Empty((List<string>)args[5]);
        }

        [Theory]
        [InlineData("P1 P2", "VT1 Required: 3 ICS Points")]
        [InlineData("P1 P2 P8", "Points do NOT define the Frame")]
        public void TooFewOrInLinePointsAreRefused(string picks, string message)
        {
            Measured(Turned);
            List<string> seen = Run("VT1", picks.Split(' '));
            Assert.Contains(seen, t => t.Contains(message) && t.Contains("Procedure Terminated."));
            Assert.DoesNotContain(TestProject.Records(path), r => r[2] != ":" && r[1] == "C");
        }
    }
}
