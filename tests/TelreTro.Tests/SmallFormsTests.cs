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
    /// <summary>Analysis > Angle > 2 Lines (frmPick, clsANGLEs) and frmItemsSelect.</summary>
    public class SmallFormsTests : IDisposable
    {
        private readonly string path = Path.Combine(Path.GetTempPath(), "SmallFormsTests_" + Guid.NewGuid().ToString("N") + ".3DB");

        // Station 1 points in ICS1: P1->P2 runs along X, P1->P3 at 45 deg in XY, P4->P5 along Z.
        private static readonly Dictionary<string, double[]> Points = new Dictionary<string, double[]>
        {
            { "P1", new[] { 0.0, 0, 0 } }, { "P2", new[] { 10.0, 0, 0 } }, { "P3", new[] { 7.0, 7, 0 } },
            { "P4", new[] { 3.0, 4, 1 } }, { "P5", new[] { 3.0, 4, 9 } },
        };

        public SmallFormsTests()
        {
            string[] names = new string[19];
            Dialogs.Run(() => typeof(frmTelreTro).GetMethod("GetDBFieldNames", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new frmTelreTro(), new object[] { names }));
            var db = new FileDb();
            db.Create(path, names.Select(n => new Field(n, DataTypeEnum.String)).ToArray());
            foreach (var p in Points)
            {
                // measured records as frmMeasure writes them, frame ICS1
                string xyz = string.Join(" | ", p.Value);
                string[] v = { (db.NumRecords + 1).ToString(), "M", p.Key, "1", "100 | 100 | 10", "gon | gon | inch", "ICS1",
                    xyz, ":", xyz, "INCH", "ICS1", "ICS1", "0 | 0 | 0 | 0 | 0 | 0 | 1", "DEG | INCH", "USER_XYZ", "1/1/2024", "1:00 PM", "frmMeasure" };
                var values = new FieldValues();
                for (int i = 0; i < 19; i++) values.Add(names[i], v[i]);
                db.AddRecord(values);
            }
            db.Close();
            GlobalVars.origDBfilespec = path;
        }

        public void Dispose()
        {
            File.Delete(path);
        }

        /// <summary>Runs body with the main window shown (its Load, with the update and single-instance checks, detached) at station 1, frame ICS1.</summary>
        private static List<string> WithMain(Action<frmTelreTro> body, Action<Form> answer)
        {
            return Dialogs.Run(() =>
            {
                var main = new frmTelreTro();
                main.Load -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), main,
                    typeof(frmTelreTro).GetMethod("frmTelreTro_Load", BindingFlags.NonPublic | BindingFlags.Instance));
                main.Controls["lblActiveStation"].Text = "1";
                main.Controls["lblActiveFrame"].Text = "ICS1";
                main.Show();
                try { body(main); }
                finally { main.Close(); }
            }, answer);
        }

        /// <summary>Answers frmPick by picking the named points in order (none: Cancel); other windows with No.</summary>
        private static Action<Form> Pick(Queue<string[]> picks)
        {
            return f =>
            {
                var pick = f as PickForm.frmPick;
                if (pick == null) { f.DialogResult = DialogResult.No; return; }
                string[] names = picks.Dequeue();
                if (names.Length == 0) { ((Button)f.Controls["btnCancel"]).PerformClick(); return; }
                foreach (string n in names)
                {
                    pick.lstAvailable.SelectedIndex = pick.lstAvailable.Items.Cast<string>().ToList()
                        .FindIndex(s => s.Split(',')[0].Trim().EndsWith(n));
                    ((Button)f.Controls["btnAdd"]).PerformClick();
                }
                ((Button)f.Controls["btnOK"]).PerformClick();
            };
        }

        [Fact]
        public void Angle2LinesGivesTheAngleBetweenThePickedLines()
        {
            var picks = new Queue<string[]>(new[] { new[] { "P1", "P2", "P1", "P3" }, new[] { "P2", "P1", "P4", "P5" } });
            List<string> seen = WithMain(main =>
            {
                var item = (ToolStripMenuItem)typeof(frmTelreTro).GetField("linesToolStripMenuItem",
                    BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                item.PerformClick();
                item.PerformClick();
            }, Pick(picks));

            // each run: the pick window, then the result offered for saving (answered No)
            Assert.Equal(4, seen.Count);
            Assert.Contains("3D= 45.0000 | 135.0000", seen[1]);
            Assert.Contains("XY= 45.0000", seen[1]);
            Assert.Contains("XZ= 0.0000", seen[1]);
            Assert.DoesNotContain("YZ=", seen[1]);
            Assert.Contains("3D= 90.0000 | 90.0000", seen[3]);
        }

        [Fact]
        public void PicksComeBackInPickOrderAndACancelledPickReturnsNone()
        {
            var picks = new Queue<string[]>(new[] { new[] { "P3", "P1", "P3" }, new string[0] });
            var got = new List<List<string>>();
            // clsMiscFunction is internal, so EntityPickPoints is called by reflection.
            Type misc = typeof(frmTelreTro).Assembly.GetType("TelreTro.clsMiscFunction");
            WithMain(main =>
            {
                for (int i = 0; i < 2; i++)
                {
                    var args = new object[] { path, "T", "I", "1", "ICS1", "FRAME", null, null, null };
                    misc.GetMethod("EntityPickPoints").Invoke(Activator.CreateInstance(misc), args);
                    got.Add((List<string>)args[7]);
                }
            }, Pick(picks));

            Assert.Equal(new[] { "P3", "P1", "P3" }, got[0].Select(s => s.Split(',')[0].Split(':').Last().Trim()));
            Assert.Empty(got[1]);
        }

        [Fact]
        public void ItemsSelectReturnsOnlyTheCheckedNamesAndNoneOnCancel()
        {
            var got = new List<List<string>>();
            int show = 0;
            Action<Form> answer = f =>
            {
                var list = (CheckedListBox)f.Controls["clbItems"];
                show++;
                if (show == 1) { list.SetItemChecked(0, true); list.SetItemChecked(2, true); }
                if (show == 2) { f.DialogResult = DialogResult.Cancel; return; }
                ((Button)f.Controls["btnOK"]).PerformClick();
            };
            Dialogs.Run(() =>
            {
                var sel = new frmItemsSelect();
                sel.AllItems = new List<string> { "A", "B", "C" };
                for (int i = 0; i < 3; i++)
                {
                    sel.ShowDialog();
                    got.Add(sel.SelectedItems);
                }
            }, f =>
            {
                // Dialogs.Run answers a window once; the same instance shown again is answered here.
                f.VisibleChanged += (s, e) => { if (f.Visible) f.BeginInvoke(answer, f); };
                answer(f);
            });

            Assert.Equal(new[] { "A", "C" }, got[0]);
            Assert.Empty(got[1]);
            Assert.Equal(new[] { "A", "C" }, got[2]);   // the checks survive the repeated show
        }
    }
}
