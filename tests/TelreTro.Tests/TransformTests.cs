/*
 * Tests GenComSys station-to-station calculations against a database where station 2 sees six
 * points through a known transform (Truth, ToIcs2) with small noise. Station 3 sees only P1, P2
 * and P7, and at station 1 P7 is a calculated point. CalcStation wraps GenComSys.CalcStation with
 * station 1 as the base, requires that no window appears, and returns the status. The tests
 * compare recovered parameters with Truth, map points back through Class_Transform, and check a
 * held scale, the point lists, a chain of stations and the too-few-points refusal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GenComSysDLL;
using Xunit;

namespace TelreTro.Tests
{
    /// <summary>Station-to-station transforms: GenComSys.CalcStation over CommonPtsDLL and Class_Transform.</summary>
    public class TransformTests : IDisposable
    {
        // the truth: Scale, Tx, Ty, Tz, Rx, Ry, Rz (deg), with ICS2 = Mt * (ICS1 - T) / Scale
        private static readonly double[] Truth = { 1.0002, 120, -35, 8, 2, -3, 95 };
        private static readonly double[][] Ics1 =
        {
            new[] { 10.0, 20, 3 }, new[] { -150.5, 40, 12 }, new[] { 80.0, -220, 60 }, new[] { 300.0, 150, -20 },
            new[] { -40.0, -90, 110 }, new[] { 210.0, -30, 75 }
        };
        /// <summary>
        /// Each test instance gets its own new active database.
        /// </summary>
        private readonly string db = TestProject.Create();

        public TransformTests()
        {
            for (int i = 0; i < Ics1.Length; i++)
            {
                // station 2 sees every point, with a little measuring noise; station 3 only P1 and P2
                double[] q = ToIcs2(Ics1[i]).Select((v, k) => v + 0.002 * Math.Sin(3 * i + k)).ToArray();
                // Noise is 0.002·sin(3i+k), so each station 2 and 3 coordinate is off by at most
                // 0.002.
                TestProject.AddPoint(db, 1, "P" + (i + 1), Ics1[i]);
                TestProject.AddPoint(db, 2, "P" + (i + 1), q);
                if (i < 2) TestProject.AddPoint(db, 3, "P" + (i + 1), q);
            }
            // a calculated point counts as common only when bundling
            TestProject.Add(db, "0", "C", "P7", "1", ": | : | :", "gon | gon | inch", "ICS1", "1 | 2 | 3", ":", "1 | 2 | 3", "INCH", "ICS1", "ICS1",
                "0 | 0 | 0 | 0 | 0 | 0 | 1", "DEG | INCH", ":", "1/1/2024", "12:00 PM", "imported: test");
            // P7 is measured at station 3 but only calculated at station 1, so station 3 has just
            // P1 and P2 as measured common points.
            TestProject.AddPoint(db, 3, "P7", 4, 5, 6);
        }

        public void Dispose()
        {
            Directory.Delete(Path.GetDirectoryName(db), true);
        }

        private static double[] ToIcs2(double[] p)
        {
            // Angles in radians; s is the scale.
            double s = Truth[0], x = Truth[4] * Math.PI / 180, y = Truth[5] * Math.PI / 180, z = Truth[6] * Math.PI / 180;
            // the rotation matrix of clsSURFACEs.BestFitCircleTo3Dpoints
            double[,] M =
            {
                { Math.Cos(y) * Math.Cos(z), Math.Cos(x) * Math.Sin(z) + Math.Sin(x) * Math.Sin(y) * Math.Cos(z), Math.Sin(x) * Math.Sin(z) - Math.Cos(x) * Math.Sin(y) * Math.Cos(z) },
                { -Math.Cos(y) * Math.Sin(z), Math.Cos(x) * Math.Cos(z) - Math.Sin(x) * Math.Sin(y) * Math.Sin(z), Math.Sin(x) * Math.Cos(z) + Math.Cos(x) * Math.Sin(y) * Math.Sin(z) },
                { Math.Sin(y), -Math.Sin(x) * Math.Cos(y), Math.Cos(x) * Math.Cos(y) }
            };
            // Result column c is Σr M[r,c]·(p[r] − T[r]) / s, that is, M transposed applied to p −
            // T and divided by the scale; Truth[1+r] supplies Tx, Ty, Tz.
            return Enumerable.Range(0, 3).Select(c => Enumerable.Range(0, 3).Sum(r => M[r, c] * (p[r] - Truth[1 + r])) / s).ToArray();
        }

        private string CalcStation(int staB, List<string> inOut, out List<string> vars, out List<string> fits, out string useThis)
        {
            string status = "", report = "", use = "";
            var v = new List<string>();
            var ft = new List<string>();
            var names = Enumerable.Range(1, 7).Select(i => "P" + i).ToList();
            // inOut holds seven values in Truth order and then seven "true"/"false" flags for
            // holding them; it, status, the variables and the fits come back by ref.
            Assert.Empty(Dialogs.Run(() => new GenComSys().CalcStation(false, names, db, 1, staB, ref inOut, out report, ref status, ref v, ref ft, out use)));
            vars = v; fits = ft; useThis = use;
            return status;
        }

        [Fact]
        public void CalcStation_RecoversTheTransform_HornAndRefitAgree_InverseMapsBack()
        {
            // Nothing is held: seven empty values and seven false flags.
            var inOut = Enumerable.Repeat("", 7).Concat(Enumerable.Repeat("false", 7)).ToList();
            string status = CalcStation(2, inOut, out List<string> vars, out List<string> fits, out string useThis);

            Assert.Equal("OK", status);
            // vars holds 14 values: the first seven from the nonlinear fit, the next seven from
            // Horn, each in Truth order.
            double[] nlr = vars.Take(7).Select(double.Parse).ToArray(), horn = vars.Skip(7).Select(double.Parse).ToArray();
            for (int i = 0; i < 7; i++)
            {
                // Scale must match within 1e-4 and the rest within 0.02, which the 0.002 noise
                // allows; both methods must agree within 1e-6.
                Assert.Equal(Truth[i], nlr[i], i == 0 ? 1e-4 : 0.02);
                Assert.Equal(horn[i], nlr[i], 1e-6);
            }
            // one fit per point, then the RMS and worst-fit rows, all at the noise level
            Assert.Equal(Ics1.Length + 2, fits.Count);
            Assert.Equal(":WorstFIT:", fits.Last().Split(',')[0]);
            // The worst fit must be above 1e-5 because of the noise, yet stay below 0.005.
            Assert.InRange(double.Parse(fits.Last().Split(',')[1]), 1e-5, 0.005);

            // the inverse takes station 2's points back to station 1 (clsMiscFunction.FindAllAvailPts)
            var t = new TransformEVBERA.Class_Transform
            {
                strScale = vars[0], strTx = vars[1], strTy = vars[2], strTz = vars[3], strRxDeg = vars[4], strRyDeg = vars[5], strRzDeg = vars[6],
                Frame2Points = Ics1.Select(p => string.Join(",", ToIcs2(p))).ToArray()
            };
            // Uses noise-free station 2 points, which must map back within 0.01 of Ics1.
            t.CalcXYZnFromXYZp();
            for (int i = 0; i < Ics1.Length; i++)
            {
                double[] back = t.Frame1PointsCalcd[i].Split(',').Select(double.Parse).ToArray();
                for (int k = 0; k < 3; k++) Assert.Equal(Ics1[i][k], back[k], 0.01);
            }
        }

        [Fact]
        public void CalcStation_FixedScaleHoldsItsValue()
        {
            // Scale held at "1" (flag 7 true); the other six are free.
            var inOut = new[] { "1", "", "", "", "", "", "" }.Concat(new[] { "true" }).Concat(Enumerable.Repeat("false", 6)).ToList();
            string status = CalcStation(2, inOut, out List<string> vars, out List<string> fits, out string useThis);

            Assert.Equal("OK", status);
            // With a held scale, the nonlinear result is the one chosen.
            Assert.Equal("'nlr'", useThis);
            Assert.Equal(1.0, double.Parse(vars[0]));
            Assert.Equal(Truth[0], double.Parse(vars[7]), 1e-4); // Horn fixes nothing
            // The rotations still come out within 0.02 of Truth even with the scale held slightly
            // off.
            for (int i = 4; i < 7; i++) Assert.Equal(Truth[i], double.Parse(vars[i]), 0.02);
        }

        // each entry is name, coordinates and tolerances, without the column labels
        [Fact]
        public void PointListsWithTolerances_HoldNoColumnLabels()
        {
            var g = new GenComSys();
            // Both lists are for station 1.
            g.GetICS_PtnameXYZtXtYtZ(false, db, 1, false, out List<string> ics);
            g.Get_Sta_PtnameXYZs(db, 1, out List<string> sta);
            Assert.NotEmpty(ics);
            Assert.NotEmpty(sta);
            Assert.All(ics.Concat(sta), s => Assert.DoesNotContain("TOL", s));
        }

        // names reach station 1 only through station 2, which reaches the primary station 4 through station 3
        [Fact]
        public void GenAComSys_FollowsTheCommonPointsAlongAChainOfStations()
        {
            // A separate database, deleted in finally.
            string chain = TestProject.Create();
            try
            {
                string[][] names = { new[] { "J", "K", "L", "G", "H", "I" }, new[] { "G", "H", "I", "D", "E", "F" },
                    new[] { "D", "E", "F", "A", "B", "C" }, new[] { "A", "B", "C" } };
                for (int s = 0; s < names.Length; s++)
                    for (int i = 0; i < names[s].Length; i++) TestProject.AddPoint(chain, s + 1, names[s][i], s, i, i * i);
                new GenComSys().GenAComSysBP(false, chain, 4, 99, out int passes, out string stations, out List<string> common);
                // Station numbers are split on commas and colons, empties dropped, and sorted; all
                // four stations must be reached.
                Assert.Equal(new[] { "1", "2", "3", "4" }, stations.Split(',', ':').Where(n => n != "").OrderBy(n => n));
            }
            finally { Directory.Delete(Path.GetDirectoryName(chain), true); }
        }

        [Fact]
        public void CalcStation_FewerThanThreeMeasuredCommonPoints_Refused()
        {
            // station 3 shares P1 and P2 with station 1 as measured points; P7 is calculated at station 1
            var inOut = Enumerable.Repeat("", 7).Concat(Enumerable.Repeat("false", 7)).ToList();
            // Station 3's measured points in common with station 1 are P1 and P2 only.
            string status = CalcStation(3, inOut, out List<string> vars, out List<string> fits, out string useThis);

            Assert.Equal("DLL problem: 3 or more Common Points Required", status);
            // StatusMsgToNum maps this status text to code "111".
            new GenComSys().StatusMsgToNum(status, out List<string> bank, out string code, out string msg);
            Assert.Equal("111", code);
        }
    }
}
