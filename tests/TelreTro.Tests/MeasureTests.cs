/*
 * Runs Measurement > Measure with the USER_HVD driver: Measure opens the main window at station 1,
 * frame ICS1, sets the accuracy label, opens frmMeasure and runs scripted steps on it, closing it
 * in a finally block. Answer feeds each H, V, D prompt the next reading from a queue in gon and
 * inch and sets the reply to the delete-point question. Tests then compare the stored M records
 * with the coordinates from frmInstruments.GenPntICS_1Inst, check the refusals for bad input and
 * check a note added through Options.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TelreTro.Tests
{
    /// <summary>Measurement > Measure (frmMeasure) with the USER_HVD driver, and its Options window.</summary>
    public class MeasureTests : IDisposable
    {
        private readonly string path = TestProject.Create();

        public MeasureTests()
        {
            // One test blanks activeInstrument while it runs, so each test sets it again here.
            GlobalVars.activeInstrument = "USER_HVD";
        }

        public void Dispose()
        {
            Directory.Delete(Path.GetDirectoryName(path), true);
        }

        /// <summary>Runs Measurement > Measure at station 1, frame ICS1 and, on the measure screen, the steps.</summary>
        private static List<string> Measure(Action<frmMeasure> steps, Action<Form> answer)
        {
            return Dialogs.WithMain("1", "ICS1", main =>
            {
                // The label is copied into each M record, with the spaces before each bar dropped,
                // e.g. "1| .040| 2| {sec:inch:ppm}".
                main.Controls["lblAccuracy"].Text = "1 | .040 | 2 | {sec:inch:ppm}";
                Dialogs.Click(main, "DrpDnMenu_Measure");
            }, f =>
            {
                // The steps run once this answer has returned, so that the windows they open are answered too.
                if (f is frmMeasure) Dialogs.Later(f, () => { try { steps((frmMeasure)f); } finally { f.Close(); } });
                else answer(f);
            });
        }

        private static void Name(frmMeasure m, string name)
        {
            m.Controls["txtPointName"].Text = name;
            Dialogs.Click(m, "btnMeasure");
        }

        /// <summary>Answers the USER_HVD prompt (gon, inch) with the next H, V, D; message boxes with Yes/OK.</summary>
        private static Action<Form> Answer(Queue<double[]> hvd, DialogResult reply = DialogResult.Yes)
        {
            return f =>
            {
                if (f.Name == "frmUser_HVD_prompt")
                {
                    // Dequeue throws on an empty queue, so a test that passes no readings expects
                    // no prompt at all.
                    double[] v = hvd.Dequeue();
                    ((RadioButton)Dialogs.Find(f, "rbANG_GON")).Checked = true;
                    ((RadioButton)Dialogs.Find(f, "rbCMU_Inch")).Checked = true;
                    f.Controls["txtH"].Text = v[0].ToString();
                    f.Controls["txtV"].Text = v[1].ToString();
                    f.Controls["txtD"].Text = v[2].ToString();
                    Dialogs.Click(f, "btnOK");
                }
                else
                {
                    // Only the question about deleting a point gets the chosen reply; every other
                    // message box gets OK.
                    f.DialogResult = Dialogs.TextOf(f).Contains("DELETE this point") ? reply : DialogResult.OK;
                }
            };
        }

        [Fact]
        public void MeasuringTwoPointsStoresTwoMRecordsListedAsPoints()
        {
            var hvd = new Queue<double[]>(new[] { new[] { 50.0, 90.0, 120.5 }, new[] { 300.0, 110.0, 80.0 } });
            // The readings are copied before measuring empties the queue, so the expected
            // coordinates can still be computed afterwards.
            var expected = hvd.ToList();
            Measure(m => { Name(m, "P1"); Name(m, "P2"); }, Answer(hvd));

            var recs = TestProject.Records(path).Where(r => r[1] == "M").ToList();
            Assert.Equal(new[] { "P1", "P2" }, recs.Select(r => r[2]));
            for (int i = 0; i < 2; i++)
            {
                double x = 0, y = 0, z = 0;
                string status;
                // The expected ICS coordinates come from the program's own conversion of H, V and
                // D, compared to 1e-9.
                Dialogs.Run(() => new frmInstruments().GenPntICS_1Inst(expected[i][0], expected[i][1], expected[i][2], out x, out y, out z, out status));
                double[] ics = recs[i][7].Split('|').Select(double.Parse).ToArray();
                TestProject.Near(new[] { x, y, z }, ics, 1e-9);
                Assert.Equal(recs[i][7], recs[i][9]);     // frame ICS1 is the station's own ICS
                Assert.Equal(new[] { "1", "ICS1", "ICS1", "ICS1", "0 | 0 | 0 | 0 | 0 | 0 | 1", "USER_HVD" },
                    new[] { recs[i][3], recs[i][6], recs[i][11], recs[i][12], recs[i][13], recs[i][15] });
                Assert.Equal("1| .040| 2| {sec:inch:ppm}", recs[i][8]);
            }

            object[] args = { path, null };
            TestProject.Misc("EntityInventory2", args);
            var inventory = (List<string>)args[1];
            // The inventory lists each measured name once as a POINT.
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

            // Each of the four attempts is refused with one message and stores nothing.
            Assert.Equal(5, seen.Count);     // the measure screen, then one message per attempt
            Assert.Contains("Enter point NAME", seen[1]);
            Assert.Contains("ICS", seen[2]);
            Assert.Contains("spaces", seen[3]);
            Assert.Contains("NO Instrument", seen[4]);
            Assert.Empty(TestProject.Records(path));
        }

        [Fact]
        public void MeasuringAnExistingNameOffersItsDelete()
        {
            var hvd = new Queue<double[]>(new[] { new[] { 100.0, 100.0, 10.0 }, new[] { 200.0, 100.0, 10.0 } });
            Measure(m => Name(m, "P1"), Answer(hvd));
            // The lowercase name still matches the stored P1, and answering No leaves just one
            // record.
            Measure(m => Name(m, "p1"), Answer(hvd, DialogResult.No));
            Assert.Single(TestProject.Records(path));

            // Answering Yes deletes the old P1, and P2 is then the only record left.
            List<string> seen = Measure(m => { Name(m, "P1"); Name(m, "P2"); }, Answer(hvd));
            Assert.Contains(seen, s => s.Contains("records deleted= 1"));
            Assert.Equal(new[] { "P2" }, TestProject.Records(path).Select(r => r[2]));
        }

        [Fact]
        public void OptionsNotesAddsANoteForTheStationAndFrameShown()
        {
            Measure(m => Dialogs.Click(m, "btnOptions"), f =>
            {
                if (f.Name == "frmMeasureOptions") Dialogs.Later(f, () => { Dialogs.Click(f, "btnNotes"); f.DialogResult = DialogResult.Cancel; });
                else if (f.Controls.OfType<TextBox>().Any()) Dialogs.Enter(f, "check target");
                else f.DialogResult = DialogResult.OK;
            });

            string[] note = TestProject.Records(path).Single();
            // The note is stored with the shown station and frame, and the entered text goes into
            // field 18.
            Assert.Equal(new[] { "1", "ICS1", "check target" }, new[] { note[3], note[6], note[18] });
        }
    }
}
