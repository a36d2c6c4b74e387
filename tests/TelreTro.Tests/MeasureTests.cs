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
    /// <summary>Measurement > Measure (frmMeasure) with the USER_HVD driver, and its Options window.</summary>
    public class MeasureTests : IDisposable
    {
        private readonly string path = Path.Combine(Path.GetTempPath(), "MeasureTests_" + Guid.NewGuid().ToString("N") + ".3DB");

        public MeasureTests()
        {
            // The database is created with the program's own layout (frmTelreTro.GetDBFieldNames).
            string[] names = new string[19];
            Dialogs.Run(() => typeof(frmTelreTro).GetMethod("GetDBFieldNames", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new frmTelreTro(), new object[] { names }));
            var db = new FileDb();
            db.Create(path, names.Select(n => new Field(n, DataTypeEnum.String)).ToArray());
            db.Close();
            GlobalVars.origDBfilespec = path;
            GlobalVars.activeInstrument = "USER_HVD";
        }

        public void Dispose()
        {
            File.Delete(path);
        }

        /// <summary>
        /// Shows the main window (its Load needs the program's own entry assembly, so it is left out) with
        /// station 1 and frame ICS1, runs Measurement > Measure and, on the measure screen, the steps.
        /// </summary>
        private List<string> Measure(Action<frmMeasure> steps, Action<Form> answer)
        {
            const BindingFlags priv = BindingFlags.NonPublic | BindingFlags.Instance;
            return Dialogs.Run(() =>
            {
                var main = new frmTelreTro();
                main.Load -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), main, "frmTelreTro_Load");
                main.Show();
                main.Controls["lblActiveStation"].Text = "1";
                main.Controls["lblActiveFrame"].Text = "ICS1";
                main.Controls["lblAccuracy"].Text = "1 | .040 | 2 | {sec:inch:ppm}";
                try { ((ToolStripMenuItem)typeof(frmTelreTro).GetField("DrpDnMenu_Measure", priv).GetValue(main)).PerformClick(); }
                finally { main.Dispose(); }
            }, f =>
            {
                // The steps run once this answer has returned, so that the windows they open are answered too.
                if (f is frmMeasure) f.BeginInvoke(new Action(() => { try { steps((frmMeasure)f); } finally { f.Close(); } }));
                else answer(f);
            });
        }

        private static void Click(Form f, string button)
        {
            ((Button)f.Controls.Find(button, true)[0]).PerformClick();
        }

        private static void Name(frmMeasure m, string name)
        {
            m.Controls["txtPointName"].Text = name;
            Click(m, "btnMeasure");
        }

        /// <summary>Answers the USER_HVD prompt (gon, inch) with the next H, V, D; message boxes with Yes/OK.</summary>
        private static Action<Form> Answer(Queue<double[]> hvd, DialogResult reply = DialogResult.Yes)
        {
            return f =>
            {
                if (f.Name == "frmUser_HVD_prompt")
                {
                    double[] v = hvd.Dequeue();
                    ((RadioButton)f.Controls.Find("rbANG_GON", true)[0]).Checked = true;
                    ((RadioButton)f.Controls.Find("rbCMU_Inch", true)[0]).Checked = true;
                    f.Controls["txtH"].Text = v[0].ToString();
                    f.Controls["txtV"].Text = v[1].ToString();
                    f.Controls["txtD"].Text = v[2].ToString();
                    Click(f, "btnOK");
                }
                else
                {
                    f.DialogResult = Dialogs.TextOf(f).Contains("DELETE this point") ? reply : DialogResult.OK;
                }
            };
        }

        /// <summary>The records of the database, each as its 19 values.</summary>
        private List<List<string>> Records()
        {
            var db = new FileDb();
            db.Open(path);
            var rows = db.SelectAllRecords().Select(r => r.GetValues().Select(o => o.ToString()).ToList()).ToList();
            db.Close();
            return rows;
        }

        [Fact]
        public void MeasuringTwoPointsStoresTwoMRecordsListedAsPoints()
        {
            var hvd = new Queue<double[]>(new[] { new[] { 50.0, 90.0, 120.5 }, new[] { 300.0, 110.0, 80.0 } });
            var expected = hvd.ToList();
            Measure(m => { Name(m, "P1"); Name(m, "P2"); }, Answer(hvd));

            var recs = Records().Where(r => r[1] == "M").ToList();
            Assert.Equal(new[] { "P1", "P2" }, recs.Select(r => r[2]));
            for (int i = 0; i < 2; i++)
            {
                double x = 0, y = 0, z = 0;
                string status;
                Dialogs.Run(() => new frmInstruments().GenPntICS_1Inst(expected[i][0], expected[i][1], expected[i][2], out x, out y, out z, out status));
                double[] ics = recs[i][7].Split('|').Select(double.Parse).ToArray();
                Assert.Equal(new[] { x, y, z }, ics, new Tolerance());
                Assert.Equal(recs[i][7], recs[i][9]);     // frame ICS1 is the station's own ICS
                Assert.Equal(new[] { "1", "ICS1", "ICS1", "ICS1", "0 | 0 | 0 | 0 | 0 | 0 | 1", "USER_HVD" },
                    new[] { recs[i][3], recs[i][6], recs[i][11], recs[i][12], recs[i][13], recs[i][15] });
                Assert.Equal("1| .040| 2| {sec:inch:ppm}", recs[i][8]);
            }

            // clsMiscFunction is internal, so EntityInventory2 is called by reflection.
            Type misc = typeof(frmTelreTro).Assembly.GetType("TelreTro.clsMiscFunction");
            object[] args = { path, null };
            misc.GetMethod("EntityInventory2").Invoke(Activator.CreateInstance(misc, true), args);
            var inventory = (List<string>)args[1];
            Assert.Equal(2, inventory.Count(s => s.Contains(", POINT, P1,") || s.Contains(", POINT, P2,")));
        }

        [Fact]
        public void EmptyOrInvalidNameOrNoInstrumentIsRefused()
        {
            List<string> seen = Measure(m =>
            {
                Name(m, "");
                Name(m, "ICS9");
                Name(m, "P 1");
                GlobalVars.activeInstrument = "";
                Name(m, "P1");
            }, Answer(new Queue<double[]>()));

            Assert.Equal(5, seen.Count);     // the measure screen, then one message per attempt
            Assert.Contains("Enter point NAME", seen[1]);
            Assert.Contains("ICS", seen[2]);
            Assert.Contains("spaces", seen[3]);
            Assert.Contains("NO Instrument", seen[4]);
            Assert.Empty(Records());
        }

        [Fact]
        public void MeasuringAnExistingNameOffersItsDelete()
        {
            var hvd = new Queue<double[]>(new[] { new[] { 100.0, 100.0, 10.0 }, new[] { 200.0, 100.0, 10.0 } });
            Measure(m => Name(m, "P1"), Answer(hvd));
            Measure(m => Name(m, "p1"), Answer(hvd, DialogResult.No));
            Assert.Single(Records());

            List<string> seen = Measure(m => { Name(m, "P1"); Name(m, "P2"); }, Answer(hvd));
            Assert.Contains(seen, s => s.Contains("records deleted= 1"));
            Assert.Equal(new[] { "P2" }, Records().Select(r => r[2]));
        }

        [Fact]
        public void OptionsNotesAddsANoteForTheStationAndFrameShown()
        {
            Measure(m => Click(m, "btnOptions"), f =>
            {
                if (f.Name == "frmMeasureOptions")
                {
                    f.BeginInvoke(new Action(() => { Click(f, "btnNotes"); f.DialogResult = DialogResult.Cancel; }));
                }
                else
                {
                    foreach (TextBox t in f.Controls.OfType<TextBox>()) t.Text = "check target";   // the InputBox
                    f.DialogResult = DialogResult.OK;
                }
            });

            List<string> note = Records().Single();
            Assert.Equal(new[] { "1", "ICS1", "check target" }, new[] { note[3], note[6], note[18] });
        }

        private class Tolerance : IEqualityComparer<double>
        {
            public bool Equals(double a, double b) => Math.Abs(a - b) < 1e-9;
            public int GetHashCode(double d) => 0;
        }
    }
}
