/*
 * Drives the main window's Frame and Analysis menus with scripted answers to each modal window,
 * then checks the window texts seen, the window contents and the records written to a fresh
 * project database. Each test fills its project through TestProject helpers with synthetic points
 * whose true coordinates are known. Menu opens the main window at a station and clicks items,
 * while answer delegates such as Activate and Design pick list entries, choose files and press
 * buttons, deferred with Dialogs.Later. Turned produces the expected coordinates in rotated and
 * shifted frames, which are compared with saved transforms, exports and displays.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TelreTro.Tests
{
    /// <summary>Frame > Activate, Frame > Existing / Analysis > View > Point Data, Frame > Create > from Fiducials >
    /// Design FILE, Analysis > View > DataBase and Entities, each from the main window's menu.</summary>
    public class FrameViewTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own project file, and
        /// Dispose deletes the folder that holds it.
        /// </summary>
        private readonly string path = TestProject.Create();

        // station 1 sees P1..P5; station 2 sees them turned by 30 deg about Z and shifted by T2, plus Q6;
        // frame DESIGN1 is ICS1 turned by 45 deg with its origin at TDesign
        private static readonly double[][] Ics1 =
        {
            new[] { 0.0, 0, 0 }, new[] { 100.0, 0, 0 }, new[] { 0.0, 100, 0 }, new[] { 0.0, 0, 50 }, new[] { 60.0, 70, 20 }
        };
        /// <summary>
        /// T2 is the shift used to make station 2's view of P1..P5, and TDesign is the origin of
        /// frame DESIGN1, both in ICS1 coordinates.
        /// </summary>
        private static readonly double[] T2 = { 10, -5, 2 }, TDesign = { 20, 10, 0 };

        public void Dispose()
        {
            // These globals are static and outlive a test; tests set EDMAccuracy and
            // origDBfilespec, so both are blanked here before the next test runs.
            GlobalVars.origDBfilespec = "";
            GlobalVars.EDMAccuracy = "";
            Directory.Delete(Path.GetDirectoryName(path), true);
        }

        /// <summary>p in a frame turned by deg about Z with its origin at t.</summary>
        private static double[] Turned(double[] p, double deg, double[] t)
        {
            // The shift t is taken off first and the point is then turned counterclockwise about
            // Z; e.g. p=(100,0,0), deg=30, t=(10,-5,2) gives x=90, y=5, then (0.866*90-0.5*5,
            // 0.5*90+0.866*5, -2) = (75.44, 49.33, -2).
            double a = deg * Math.PI / 180, x = p[0] - t[0], y = p[1] - t[1];
            return new[] { Math.Cos(a) * x - Math.Sin(a) * y, Math.Sin(a) * x + Math.Cos(a) * y, p[2] - t[2] };
        }

        /// <summary>Station 1 measures P1..P5; with two stations, station 2 measures them turned by 30 deg, and Q6.</summary>
        private void Stations(int count)
        {
            // Station 1 always gets P1..P5 at their ICS1 coordinates.
            for (int i = 0; i < Ics1.Length; i++)
                TestProject.AddPoint(path, 1, "P" + (i + 1), Ics1[i]);
            if (count < 2) return;
            // Station 2 reuses the names P1..P5 so the two stations share five points for a fit,
            // while Q6 is seen only by station 2.
            for (int i = 0; i < Ics1.Length; i++) TestProject.AddPoint(path, 2, "P" + (i + 1), Turned(Ics1[i], 30, T2));
            TestProject.AddPoint(path, 2, "Q6", 5, 6, 7);
        }

        private static double[] Xyz(string s)
        {
            // When the text has a comma its first field is a point name and is skipped; "P1, 1, 2,
            // 3" gives 1,2,3, while "0 | 50 | 25" gives 0,50,25.
            return s.Split(',', '|').Skip(s.Contains(',') ? 1 : 0).Select(double.Parse).ToArray();
        }

        /// <summary>Clicks the menu items of the main window in turn at the given active station, then runs after;
        /// each modal window goes to answer. Returns the windows seen.</summary>
        private static List<string> Menu(string station, Action<Form> answer, Action<frmTelreTro> after, params string[] items)
        {
            // An empty station also leaves the active frame empty, which mirrors the program's
            // start; otherwise the frame is the station's own ICS, e.g. "1" gives ICS1.
            return Dialogs.WithMain(station, station == "" ? "" : "ICS" + station, main =>
            {
                foreach (string item in items) Dialogs.Click(main, item);
                after?.Invoke(main);
            }, answer);
        }

        private static string Labels(frmTelreTro main)
        {
            // With no active frame this gives the station and a trailing space, e.g. "1 ".
            return main.Controls["lblActiveStation"].Text + " " + main.Controls["lblActiveFrame"].Text;
        }

        /// <summary>Answers frmActivateFrame with the station and frame (null: none) and Accept; other windows with OK.</summary>
        private static Action<Form> Activate(string station, string frame, Action<Form> look = null)
        {
            return f =>
            {
                // Windows other than frmActivateFrame are closed with OK so that message boxes
                // never block the test.
                if (!(f is frmActivateFrame)) { f.DialogResult = DialogResult.OK; return; }
                Dialogs.Later(f, () =>
                {
                    ((ListBox)f.Controls["lstbxAvailableStas"]).SelectedItem = station;
                    // A null frame leaves the frame list unselected, which
                    // IncompleteSelectionsAreRefused uses to check the refusal.
                    if (frame != null) ((ListBox)f.Controls["lstbxAvailableFrams"]).SelectedItem = frame;
                    // look runs after the selections but before Accept, so it sees the lists as
                    // they are filled for the chosen station.
                    look?.Invoke(f);
                    Dialogs.Click(f, "btnAccept");
                });
            };
        }

        private static List<string> Items(Form f, string list)
        {
            // Items are compared as their display text, whatever object type the list holds.
            return ((ListBox)f.Controls[list]).Items.Cast<object>().Select(o => o.ToString()).ToList();
        }

        [Fact]
        public void ActivateNewStationAddsItsOriginRecordsAndMakesItActive()
        {
            Stations(1);
            string labels = null;
            List<string> stations = null;
            bool buttonsInside = false;
            List<string> seen = Menu("1", Activate("New_Station", null, f =>
            {
                stations = Items(f, "lstbxAvailableStas");
                // Both buttons must lie wholly inside the client area, so none is cut off by the
                // window's size.
                buttonsInside = new[] { "btnAccept", "btnCancel" }.All(b => f.ClientRectangle.Contains(f.Controls[b].Bounds));
            }), main => labels = Labels(main), "DrpDnMenu_Activate");

            Assert.Equal(new[] { "New_Station", "ICS1" }, stations);
            Assert.True(buttonsInside);
            // The warning must report station 2 as the new active station, the next number after
            // the only existing one.
            Assert.Contains(seen, s => s.StartsWith("Warning:: New ACTIVE STATION") && s.Contains("New       ACTIVE Sta#:  2"));
            Assert.Equal("2 ICS2", labels);
            // The first five records are P1..P5 from Stations(1), so only the records added by
            // activating remain.
            List<string[]> added = TestProject.Records(path).Skip(5).ToList();
            Assert.Equal(new[] { "ORIGIN_ICS2", "ORIGIN_ICS2+Z" }, added.Select(r => r[2]));
            Assert.All(added, r => Assert.Equal(new[] { "M", "2", "ICS2", "ICS2", "ICS2" }, new[] { r[1], r[3], r[6], r[11], r[12] }));
            // The second origin record lies 100 along Z from the first, at the origin.
            Assert.Equal(new[] { "0 | 0 | 0", "0 | 0 | 100" }, added.Select(r => r[9]));
        }

        [Fact]
        public void ActivateStation2OnFrameICS1CalculatesAndSavesTheTransform()
        {
            // Both stations hold P1..P5, so the activation can fit ICS2 onto ICS1 from those five
            // shared points.
            Stations(2);
            List<string> frames = null, points = null;
            string labels = null;
            List<string> seen = Menu("1", Activate("ICS2", "ICS1", f =>
            {
                frames = Items(f, "lstbxAvailableFrams");
                points = Items(f, "lstbxSelectedFramePts");
            }), main => labels = Labels(main), "DrpDnMenu_Activate");

            Assert.Equal(new[] { "ICS1", "ICS2" }, frames);
            // Q6 is listed with P1..P5 even though only station 2 measured it.
            Assert.Equal(new[] { "P1", "P2", "P3", "P4", "P5", "Q6" }, points);
            Assert.Contains(seen, s => s.StartsWith("Fit Statistics for  Frame.Activate"));
            Assert.Equal("2 ICS1", labels);
            string[] t = TestProject.Records(path).Single(r => r[4].StartsWith("TRANSFORM_CALC"));
            Assert.Equal(new[] { "TRANSFORM_CALC|1", "ICS1", "ICS2" }, new[] { t[4], t[11], t[12] });
            // The points are exact images of one another, so the worst residual of the fit is
            // zero.
            Assert.StartsWith("WORSTFIT=0", t[8]);
            // ICS1 turned 30 deg onto ICS2, with ICS1's origin at P1's place in ICS2
            double[] p = t[13].Split('|').Select(double.Parse).ToArray();
            // The third transform value is the Z angle, stored as -30 for data turned by +30; the
            // next three are P1's place in ICS2, i.e. Turned((0,0,0),30,T2) = (-11.16, -0.67, -2).
            Assert.Equal(-30, p[2], 6);
            TestProject.Near(Turned(Ics1[0], 30, T2), p.Skip(3).Take(3));
        }

        /// <summary>A frame DESIGN1 of station 1 as Design FILE saves it: turned 45 deg about Z, origin at TDesign.</summary>
        private void DesignFrame()
        {
            // The transform string carries the Z angle 45 and the origin (20,10,0), matching
            // TDesign, so Turned(p,45,TDesign) predicts each point in DESIGN1.
            TestProject.Add(path, "0", "C", ":", "1", ":", ":", "DESIGN1", ":", "WORSTFIT=0 | RMSFIT=0 | STATUS=OK", ":", "INCH", "ICS1",
                "DESIGN1", "0 | 0 | 45 | 20 | 10 | 0 | 1", "DEG | INCH", ":", "1/1/2024", "10:00", "CALC_USER_FRAME per: design.csv");
        }

        /// <summary>
        /// The traversal is depth first with each parent before its children; FullPath joins node
        /// texts with the tree's path separator, a backslash by default.
        /// </summary>
        private static IEnumerable<string> Tree(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes)
            {
                yield return n.FullPath;
                foreach (string c in Tree(n.Nodes)) yield return c;
            }
        }

        /// <summary>
        /// One frmViewExisting window opens for each menu item, and the views counter tells the
        /// first (Existing, which exports) from the second (Point Data, which displays).
        /// </summary>
        [Fact]
        public void ExistingAndPointDataShowTheTreeExportAndDisplay()
        {
            Stations(2);
            DesignFrame();
            // With the EDM accuracy set, the test can check that no "Quality Issues" message
            // appears for this exact data.
            GlobalVars.EDMAccuracy = "0.001";
            // The save dialog gets the name without an extension, and the export is then read back
            // from design1.csv.
            string csv = Path.Combine(Path.GetDirectoryName(path), "design1");
            List<string> tree = null;
            string shown = null;
            int views = 0;
            List<string> seen = Menu("1", f =>
            {
                if (f.Text.StartsWith("designate")) { Dialogs.ChooseFile(f, csv); return; }
                if (!(f is frmViewExisting)) { f.DialogResult = DialogResult.OK; return; }
                Dialogs.Later(f, () =>
                {
                    var tv = (TreeView)f.Controls["treeView1"];
                    // The first window answered exports DESIGN1, and every later window displays
                    // ICS2.
                    if (views++ == 0)
                    {
                        tree = Tree(tv.Nodes).ToList();
                        // Nodes[0] is station 1's node, and DESIGN1 is one of its frames.
                        tv.SelectedNode = tv.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "frame: DESIGN1");
                        Dialogs.Click(f, "btnExport");
                    }
                    else
                    {
                        tv.SelectedNode = tv.Nodes[1].Nodes.Cast<TreeNode>().First(n => n.Text == "frame: ICS2");
                        Dialogs.Click(f, "btnDisplay");
                        // The display opens a frmTextViewer, and the last one open is taken as the
                        // one it just showed.
                        Form v = Application.OpenForms.OfType<frmTextViewer>().Last();
                        shown = v.Text + "\n" + Dialogs.Find(v, "txtBox1").Text;
                        v.Close();
                    }
                    f.Close();
                });
            }, null, "existingToolStripMenuItem", "pointsToolStripMenuItem");

            // Paths with exactly one backslash are the frame nodes under each station, so point
            // nodes deeper down are left out of the comparison.
            Assert.Equal(new[] { @"station#: 1\frame: ICS1", @"station#: 1\frame: DESIGN1", @"station#: 1\frame: COM_1",
                @"station#: 2\frame: ICS2", @"station#: 2\frame: COM_2" }, tree.Where(n => n.Count(c => c == '\\') == 1));
            Assert.DoesNotContain(seen, s => s.Contains("Quality Issues"));
            // DESIGN1 holds station 1's points and, through the bundle with station 2, Q6
            string[] lines = File.ReadAllLines(csv + ".csv");
            Assert.Equal(new[] { "P1", "P2", "P3", "P4", "P5", "Q6" }, lines.Select(l => l.Split(',')[0].Trim()));
            for (int i = 0; i < 5; i++) TestProject.Near(Turned(Ics1[i], 45, TDesign), Xyz(lines[i]));
            // This undoes station 2's view of Q6: a turn by -30 about the origin followed by
            // adding T2 gives Q6 in ICS1, which is then turned into DESIGN1.
            double[] q6 = Turned(new[] { 5.0, 6, 7 }, -30, new double[3]).Zip(T2, (a, b) => a + b).ToArray();
            TestProject.Near(Turned(q6, 45, TDesign), Xyz(lines[5]));
            // Point Data shows station 2's own measurements
            string[] shownLines = shown.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal("Station= 2   frame: ICS2", shownLines[0]);
            // The display order of the points is not checked, so the names are sorted before
            // comparing.
            Assert.Equal(new[] { "P1", "P2", "P3", "P4", "P5", "Q6" }, shownLines.Skip(1).Select(l => l.Split(',')[0]).OrderBy(n => n));
            TestProject.Near(new[] { 5.0, 6, 7 }, Xyz(shownLines.Single(l => l.StartsWith("Q6"))));
        }

        [Fact]
        public void DesignFileFitsTheMeasuredPointsAndSavesANamedFrame()
        {
            // 22 points, so that the question after the 21st is asked; D9 is not measured
            var ics = Ics1.Concat(Enumerable.Range(6, 17).Select(i => new[] { i * 7 % 50.0, i * 11 % 40.0, i % 9 })).ToList();
            for (int i = 0; i < ics.Count; i++) TestProject.AddPoint(path, 1, "P" + (i + 1), ics[i]);
            string design = Path.Combine(Path.GetDirectoryName(path), "design.csv");
            // Each design line is the point turned into DESIGN1; a blank line and the unmeasured
            // D9 follow.
            File.WriteAllLines(design, ics.Select((p, i) => "P" + (i + 1) + "," + string.Join(",", Turned(p, 45, TDesign)))
                .Concat(new[] { "", "D9, 1, 2, 3" }));
            List<string> offered = null;
            List<string> seen = Menu("1", f =>
            {
                if (f is frmOriFromFile) Dialogs.Later(f, () => { Dialogs.Click(f, "btnSelectFile"); Dialogs.Click(f, "btnCalculate"); });
                else if (f.Text.StartsWith("select the DESIGN")) Dialogs.ChooseFile(f, design);
                else if (f is frmItemsSelect)
                {
                    var list = (CheckedListBox)f.Controls["clbItems"];
                    offered = list.Items.Cast<string>().ToList();
                    for (int i = 0; i < list.Items.Count; i++) list.SetItemChecked(i, true);
                    Dialogs.Click(f, "btnOK");
                }
                else if (f.Controls.OfType<TextBox>().Any()) Dialogs.Enter(f, "DESIGN1");
                else f.DialogResult = f.Text == "frmOriFromFile.btnCalculate:" ? DialogResult.Yes : DialogResult.OK;
            }, null, "designFILEToolStripMenuItem");

            // Only the 22 measured names are offered for the fit, so D9 and the blank line are
            // not.
            Assert.Equal(Enumerable.Range(1, 22).Select(i => "P" + i).OrderBy(n => n), offered.OrderBy(n => n));
            Assert.Contains(seen, s => s.Contains("21 points have currently been stored."));
            Assert.Contains(": Frame Save successful.", seen);
            // The first 22 records are the measured points; what follows is the frame record and
            // then its construction points.
            List<string[]> added = TestProject.Records(path).Skip(22).ToList();
            string[] head = added[0];
            Assert.Equal(new[] { "C", ":", "1", "DESIGN1", "ICS1", "DESIGN1", "CALC_USER_FRAME per: " + design },
                new[] { head[1], head[2], head[3], head[6], head[11], head[12], head[18] });
            Assert.InRange(double.Parse(head[8].Split('|')[0].Replace("WORSTFIT=", "")), 0, 1e-6);
            double[] p = head[13].Split('|').Select(double.Parse).ToArray();
            // The fitted Z angle, origin and seventh value match DESIGN1 as DesignFrame writes it.
            Assert.Equal(45, p[2], 6);
            TestProject.Near(TDesign, p.Skip(3).Take(3));
            Assert.Equal(1, p[6], 6);
            // one construction point per design point, with its ICS and its design coordinates
            Assert.Equal(23, added.Count);
            foreach (string[] r in added.Skip(1))
            {
                // The record name gives the point's index, e.g. "P12" gives ics[11].
                double[] xyz = ics[int.Parse(r[2].Substring(1)) - 1];
                Assert.Equal(new[] { "C", "DESIGN1", head[13] }, new[] { r[1], r[6], r[13] });
                TestProject.Near(xyz, Xyz(r[7]));
                TestProject.Near(Turned(xyz, 45, TDesign), Xyz(r[9]));
            }
        }

        [Fact]
        public void EntityInventory_OfADatabaseWithNoStation_IsEmpty()
        {
            // The second slot of args receives the inventory list once the call returns.
            object[] args = { path, null };
            TestProject.Misc("EntityInventory", args);
            Assert.Empty((List<List<string>>)args[1]);
        }

        /// <summary>A measured point as frmMeasure writes it (Entities lists a POINT by its frmMeasure note).</summary>
        private void Measured(int station, string name, double[] xyz)
        {
            // The same joined coordinates go into both the ICS field and the frame field, since
            // frame ICS1 is the station's own system.
            string v = string.Join(" | ", xyz), ics = "ICS" + station;
            TestProject.Add(path, "0", "M", name, station.ToString(), "100 | 100 | 10", "gon | gon | inch", ics, v, ":", v, "INCH", ics, ics,
                "0 | 0 | 0 | 0 | 0 | 0 | 1", "DEG | INCH", "USER_XYZ", "1/1/2024", "1:00 PM", "frmMeasure");
        }

        [Fact]
        public void DataBaseShowsEveryRecordInTheGrid()
        {
            Stations(1);
            // The value "2_pts, CAUTION" holds a comma, which lets the test check how the grid
            // shows it.
            TestProject.Add(path, "6", "C", "p.AVG", "1", ":", ":", "ICS1", "0 | 50 | 25", "-0 | -0 | -0", "0 | 50 | 25", "INCH", "ICS1", "ICS1",
                "0 | 0 | 0 | 0 | 0 | 0 | 1", "DEG | INCH", ":", "1/1/2024", "1:00 PM", "Entity: POINT AVERAGE 2_pts, CAUTION");
            List<string> rows = null, cols = null;
            Menu("1", f =>
            {
                var g = (DataGridView)f.Controls["dataGridView1"];
                cols = g.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToList();
                rows = g.Rows.Cast<DataGridViewRow>().Select(r => string.Join(" ; ", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToList();
                f.Close();
            }, null, "dataBaseToolStripMenuItem");

            // The grid labels its first column "RecordID" in place of the first field name and
            // keeps the other field names in order.
            Assert.Equal(new[] { "RecordID" }.Concat(TestProject.Fields().Skip(1)), cols);
            // each record one row, its values in field order; a comma in a value is shown as ';'
            Assert.Equal(TestProject.Records(path).Select(r => string.Join(" ; ", r.Select(v => v.Replace(",", ";")))), rows.Where(r => r.Trim(' ', ';') != ""));
            Assert.EndsWith("2_pts; CAUTION", rows.Last());
        }

        [Fact]
        public void EntitiesListsPointsFramesAndEntitiesByStation()
        {
            Measured(1, "P1", Ics1[0]);
            Measured(1, "P2", Ics1[1]);
            // Station 2's P1 shares its name with station 1's P1 but lies at (0,100,0), so the
            // listing must keep the stations apart.
            Measured(2, "P1", Ics1[2]);
            DesignFrame();
            TestProject.Add(path, "6", "C", "p.AVG", "1", ":", ":", "ICS1", "0 | 50 | 25", "-0 | -0 | -0", "0 | 50 | 25", "INCH", "ICS1", "ICS1",
                "0 | 0 | 0 | 0 | 0 | 0 | 1", "DEG | INCH", ":", "1/1/2024", "1:00 PM", "Entity: POINT AVERAGE 2_pts | MaxDev (rounded)= 0.0 | OK");
            string text = null;
            List<string> seen = Menu("1", f =>
            {
                text = Dialogs.Find(f, "txtBox1").Text;
                f.Close();
            }, null, "entitiesToolStripMenuItem");

            // The only window seen is the inventory viewer itself, so no message box appears.
            Assert.Equal("Entity Inventory:", seen.Single());
            // by station, a blank line before each: type, name and value in columns of 10, 20, 40 and 70
            string[] lines = text.Split(new[] { "\r\n" }, StringSplitOptions.None);
            Assert.StartsWith("Sta#      Entity Type         Entity Name", lines[0]);
            // Each non-blank line is split at offsets 0, 10, 30 and 70, so it must be at least 140
            // characters long or Substring throws.
            Assert.Equal(new[] { "", "1|ENTITY|p.AVG|0, 50, 25", "1|FRAME|DESIGN1|:", "1|POINT|P1|0, 0, 0", "1|POINT|P2|100, 0, 0", "",
                "2|POINT|P1|0, 100, 0", "" }, lines.Skip(1).Select(l => l == "" ? "" : string.Join("|",
                new[] { l.Substring(0, 10), l.Substring(10, 20), l.Substring(30, 40), l.Substring(70, 70) }.Select(c => c.Trim()))));
        }

        /// <summary>A design file of P1..P3.</summary>
        private string SmallDesign()
        {
            string design = Path.Combine(Path.GetDirectoryName(path), "design.csv");
            // P1..P3 match the names of Stations(1); three points give a complete selection, and
            // two are too few.
            File.WriteAllLines(design, new[] { "P1,0,0,0", "P2,1,0,0", "P3,0,1,0" });
            return design;
        }

        /// <summary>Answers frmOriFromFile by choosing design and calculating (then closes it), frmItemsSelect by
        /// checking the first picks names; other windows with OK.</summary>
        private static Action<Form> Design(string design, int picks)
        {
            return f =>
            {
                // The file window is closed after calculating so that the next menu item can run.
                if (f is frmOriFromFile) Dialogs.Later(f, () => { Dialogs.Click(f, "btnSelectFile"); Dialogs.Click(f, "btnCalculate"); f.Close(); });
                else if (f.Text.StartsWith("select the DESIGN")) Dialogs.ChooseFile(f, design);
                else if (f is frmItemsSelect)
                {
                    // Only the first picks entries are checked, so a number below the list size
                    // leaves the selection incomplete.
                    for (int i = 0; i < picks; i++) ((CheckedListBox)f.Controls["clbItems"]).SetItemChecked(i, true);
                    Dialogs.Click(f, "btnOK");
                }
                else if (!(f is frmActivateFrame || f is frmViewExisting)) f.DialogResult = DialogResult.OK;
            };
        }

        [Fact]
        public void WithNoDatabaseOpenEachJobRefusesAndWritesNothing()
        {
            string design = SmallDesign();
            // A blank database path makes every job find no project.
            GlobalVars.origDBfilespec = "";
            // as at the program's start: no project, no active station; Activate and Existing close themselves
            List<string> seen = Menu("", Design(design, 3), null, "DrpDnMenu_Activate", "existingToolStripMenuItem",
                "dataBaseToolStripMenuItem", "entitiesToolStripMenuItem", "designFILEToolStripMenuItem");

            Assert.Contains(seen, s => s.StartsWith(": Select TelreTro DataBase file prior to Frame selection"));
            Assert.Contains(": Select project DataBase file; Procedure Terminated.", seen);
            Assert.Contains(": No Data Found", seen);
            Assert.Contains(seen, s => s.StartsWith(": File Not Found:"));
            Assert.Contains(": No DataBase; Procedure Terminated.", seen);
            Assert.Contains("Warning @ frmOriFromFile:: No ACTIVE Station found; Procedure Terminated.", seen);
            // No job may create a file, so the folder still holds only the design file and the
            // project.
            Assert.Equal(new[] { "design.csv", "project.3DB" }, Directory.GetFiles(Path.GetDirectoryName(path)).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Empty(TestProject.Records(path));
        }

        [Fact]
        public void WithNoActiveStationDesignFileRefusesAndActivateSetsTheStationWithoutAsking()
        {
            Stations(1);
            string design = SmallDesign();
            string labels = null;
            // The activation window gets the Activate answer and every other window the Design
            // answer, chosen again for each window.
            List<string> seen = Menu("", f => (f is frmActivateFrame ? Activate("ICS1", "ICS1") : Design(design, 3))(f),
                main => labels = Labels(main), "designFILEToolStripMenuItem", "DrpDnMenu_Activate");

            // The title of the activation window comes last, with no warning before it, which
            // shows that the station was set without a question.
            Assert.Equal(new[] { "Frame from Design File:", "select the DESIGN file: ",
                "Warning @ frmOriFromFile:: No ACTIVE Station found; Procedure Terminated.", "TelreTro  Select Station/Frame:" }, seen);
            Assert.Equal("1 ICS1", labels);
            // Only the five points from Stations(1) remain, so neither job added a record.
            Assert.Equal(5, TestProject.Records(path).Count);
        }

        [Fact]
        public void IncompleteSelectionsAreRefused()
        {
            Stations(1);
            string design = SmallDesign();
            // The raw bytes are kept so that the test can show that neither refused job changed
            // the file.
            byte[] before = File.ReadAllBytes(path);
            string labels = null;
            List<string> seen = Menu("1", f =>
            {
                if (f is frmActivateFrame) Activate("ICS1", null)(f);      // a station but no frame
                else Design(design, 2)(f);                                 // two of the three points
            }, main => labels = Labels(main), "DrpDnMenu_Activate", "designFILEToolStripMenuItem");

            Assert.Contains(seen, s => s.StartsWith(": Problem making selected Frame as Active;"));
            // The station stays 1 and the frame label is empty after the refused activation.
            Assert.Equal("1 ", labels);
            Assert.Equal(": Insufficient # of points selected; Procedure Terminated.", seen.Last());
            Assert.Equal(before, File.ReadAllBytes(path));
        }
    }
}
