/*
 * Drives the Project and Help menu items of the main window through Dialogs.WithMain, then checks
 * the returned window texts, the project database on disk and GlobalVars.origDBfilespec. Menu
 * answers each file chooser with a given path and any other window with OK.
 * GlobalVars.origDBfilespec is static state that every test here reads, so the constructor and
 * Dispose both clear it, and Dispose also deletes the temporary folder each test gets. Start and
 * Closer run the whole program twice in a child AppDomain to check that window size, location and
 * COM number saved at closing return at the next start.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using FileDbNs;
using Xunit;

namespace TelreTro.Tests
{
    /// <summary>Project > Open file, SaveAs, Import; Help > HowTo > Export Data, Help > About; the main window's Load, Shown and FormClosing.</summary>
    public class ProjectJobsTests : IDisposable
    {
        /// <summary>
        /// xUnit makes one instance per test, so each test gets its own new temporary folder and no
        /// files are shared between tests.
        /// </summary>
        private readonly string dir = TestProject.Folder();

        public ProjectJobsTests()
        {
            // TestProject.Create sets origDBfilespec to its new path; clearing it makes "no
            // database logged on" the starting state, which the refusal tests depend on.
            GlobalVars.origDBfilespec = "";
        }

        public void Dispose()
        {
            GlobalVars.origDBfilespec = "";
            // The recursive delete removes every database and CSV a test wrote, and in the Start
            // test also the settings that XDG_DATA_HOME redirected here.
            Directory.Delete(dir, true);
        }

        /// <summary>Clicks the menu item of the main window, then runs check; a file dialog is answered with file,
        /// other windows with OK.</summary>
        private static List<string> Menu(string item, string file = null, Action<frmTelreTro> check = null)
        {
            return Dialogs.WithMain("", "", main =>
            {
                Dialogs.Click(main, item);
                check?.Invoke(main);
            }, f =>
            {
                // A window titled "select …" is taken as a file chooser and given file; any other
                // window is closed with OK.
                if (f.Text.StartsWith("select ")) Dialogs.ChooseFile(f, file); else f.DialogResult = DialogResult.OK;
            });
        }

        [Fact]
        public void OpenFile_NewName_CreatesProjectDatabaseWithTheFieldsOfGetDBFieldNames()
        {
            // The name does not exist yet, so Open file goes down the new-database path.
            string path = Path.Combine(dir, "job.3DB");
            string title = null;
            // The title is read inside check, while the main window is still open.
            var seen = Menu("DrpDnMenu_FileOpenFile", path, m => title = m.Text);

            var db = new FileDb();
            db.Open(path);
            // Assert.Equal on sequences compares order, so the created fields must match
            // GetDBFieldNames name for name and position for position.
            Assert.Equal(TestProject.Fields(), db.Fields.Select(f => f.Name));
            Assert.Equal(0, db.NumRecords);
            db.Close();
            Assert.Contains("job.3DB", title);
            Assert.Contains(seen, s => s.StartsWith("NOTICE:: user has selected New Unused DataBase"));
        }

        [Fact]
        public void OpenFile_ExistingDatabase_RestoresTheLastInstrumentSettingsAndAsksForAStation()
        {
            string path = TestProject.Create(dir);
            TestProject.Add(path, "1", ":", ":", ":", ":", ":", ":", ":", "1| .040| 2| {sec:inch:ppm}", ":", ":", ":", ":", ":", ":",
                "MANUAL", "1/1/2024", "1:00 PM", "user selected sensor for Measurement");
            TestProject.AddPoint(path, 1, "P1", 1, 2, 3);  // a later record with InstrumentID ":" is stepped over
            // Create made this path active; clearing it lets Open file proceed, since a set
            // origDBfilespec is refused (see OpenFile_WhileADatabaseIsLoggedOn_IsRefused).
            GlobalVars.origDBfilespec = "";
            string sensor = null, accuracy = null;
            var seen = Menu("DrpDnMenu_FileOpenFile", path, m =>
            {
                sensor = m.Controls["lblSensor"].Text;
                accuracy = m.Controls["lblAccuracy"].Text;
            });

            Assert.Equal("MANUAL", sensor);
            Assert.Equal("1 | .040 | 2 | {sec:inch:ppm}", accuracy);
            Assert.Equal(new[] { "1", ".040", "2" }, new[] { GlobalVars.angAccuracy, GlobalVars.EDMAccuracy, GlobalVars.EDMppm });
            // Backslashes become slashes before comparing, so a stored path with either separator
            // matches.
            Assert.Equal(path, GlobalVars.origDBfilespec.Replace('\\', '/'));
            Assert.Contains(seen, s => s.Contains("total number of existing records=  2"));
            // no station is active right after logging on
            Assert.Contains(seen, s => s.Contains("Insure instrument Station (location) is designated."));
        }

        [Fact]
        public void OpenFile_FileThatIsNotAProjectDatabase_IsRefusedAndTheProgramGoesOn()
        {
            string path = Path.Combine(dir, "notes.3DB");
            // CSV text under a .3DB name, so the extension alone does not make it a project
            // database.
            File.WriteAllText(path, "PtName,X,Y,Z\r\nP1,1,2,3\r\n");
            string title = null;

            var seen = Menu("DrpDnMenu_FileOpenFile", path, m => title = m.Text);

            Assert.Contains(seen, s => s.Contains("_Not a TelreTro project DataBase (.3DB)"));
            // The last window seen is the canceled logon, after the refusal notice.
            Assert.Equal(": LogOn [Canceled]", seen.Last());
            Assert.Equal(" TelreTro: no databse selected.", title);
            Assert.Equal("", GlobalVars.origDBfilespec);
            // The refused file is left byte for byte as written.
            Assert.Equal("PtName,X,Y,Z\r\nP1,1,2,3\r\n", File.ReadAllText(path));
        }

        [Fact]
        public void SaveAs_CopiesTheDatabaseUnderAnotherName()
        {
            string path = TestProject.Create(dir);
            TestProject.AddPoint(path, 1, "P1", 1, 2, 3);
            string copy = Path.Combine(dir, "copy.3DB");

            var seen = Menu("DrpDnMenu_SaveAs", copy);

            Assert.Contains(": [SaveAs] procedure appears successful", seen);
            // The copy is byte-identical, and origDBfilespec stays on the original, so the copy
            // does not become the active database.
            Assert.Equal(File.ReadAllBytes(path), File.ReadAllBytes(copy));
            Assert.Equal(path, GlobalVars.origDBfilespec);
        }

        [Fact]
        public void Import_CsvOfPoints_BecomesStation1OfANewProjectThenTheNextStation()
        {
            string path = TestProject.Create(dir);
            string csv = Path.Combine(dir, "fiducials.csv");
            File.WriteAllText(csv, "F1,10,0,0\r\n\r\nF2,0,10,5.5\r\n");     // a blank line is skipped

            // Both Menu calls run at once as arguments, importing the same CSV twice; Concat joins
            // the texts of both runs.
            var seen = Menu("importToolStripMenuItem", csv).Concat(Menu("importToolStripMenuItem", csv));

            Assert.Contains(seen, s => s.Contains("# of points imported= 2\r\nPoints imported as Frame: ICS1"));
            Assert.Contains(seen, s => s.Contains("# of points imported= 2\r\nPoints imported as Frame: ICS2"));
            var rows = TestProject.Records(path);
            // Value 3 is the station: the first import fills station 1 with F1 and F2, the second
            // fills station 2.
            Assert.Equal(new[] { "1", "1", "2", "2" }, rows.Select(r => r[3]));
            string[] f2 = rows[3];
            // The fourth record is F2 of the second import: number "4", type "M", station "2",
            // frame ICS2 in values 6, 11 and 12, the coordinates "0 | 10 | 5.5" in both values 7
            // and 9, and the CSV path in value 18.
            Assert.Equal(new[] { "4", "M", "F2", "2", "gon | gon | inch", "ICS2", "0 | 10 | 5.5", "0 | 10 | 5.5", "ICS2", "ICS2", ":", "imported: " + csv },
                new[] { f2[0], f2[1], f2[2], f2[3], f2[5], f2[6], f2[7], f2[9], f2[11], f2[12], f2[15], f2[18] });
            // Value 4 is only checked for its three bar-separated parts.
            Assert.Equal(3, f2[4].Split('|').Length);
        }

        [Fact]
        public void Import_MalformedLine_IsRefusedAndTheDatabaseLeftAsItWas()
        {
            string path = TestProject.Create(dir);
            TestProject.AddPoint(path, 1, "P1", 1, 2, 3);
            // A byte snapshot, so any write by the refused import would show.
            byte[] before = File.ReadAllBytes(path);
            string csv = Path.Combine(dir, "bad.csv");
            // "ten" makes the second line unreadable as a number, while the first line is well
            // formed.
            File.WriteAllText(csv, "F1,10,0,0\r\nF2,0,ten,5\r\n");

            var seen = Menu("importToolStripMenuItem", csv);

            Assert.Contains(seen, s => s.Contains("Import File Record Format NOT Acceptable:\r\n\r\n       F2,0,ten,5"));
            // The file is unchanged, so not even F1 from the acceptable first line was written.
            Assert.Equal(before, File.ReadAllBytes(path));
        }

        [Theory]
        [InlineData("DrpDnMenu_SaveAs", "[SaveAs]:: No DataBase file presently selected/found")]
        [InlineData("importToolStripMenuItem", ": LogOn to project (Open file) prior to importing.")]
        public void ProjectJobs_WithoutADatabase_AreRefused(string item, string message)
        {
            // No file is passed and no database is active, since the constructor cleared
            // origDBfilespec.
            var seen = Menu(item);

            // Assert.Single: exactly one window appears, the refusal, and nothing else runs.
            Assert.StartsWith(message, Assert.Single(seen));
        }

        [Fact]
        public void OpenFile_WhileADatabaseIsLoggedOn_IsRefused()
        {
            string path = TestProject.Create(dir);

            // other.3DB does not exist, and Create made project.3DB the active database.
            var seen = Menu("DrpDnMenu_FileOpenFile", Path.Combine(dir, "other.3DB"));

            Assert.StartsWith(": There is an Active DataBase File currently 'LoggedOn'", Assert.Single(seen));
            Assert.Equal(path, GlobalVars.origDBfilespec);
            // The refused request creates no new database file.
            Assert.False(File.Exists(Path.Combine(dir, "other.3DB")));
        }

        [Fact]
        public void HelpExportData_PointsToTheShaftHelp()
        {
            var seen = Menu("exportDataToolStripMenuItem");

            Assert.Contains("[Help], [HowTo], [Create Frame], [Shaft CL]", Assert.Single(seen));
        }

        [Fact]
        public void HelpAbout_ShowsThisVersion()
        {
            var seen = Menu("aboutToolStripMenuItem");

            // The About text carries the version string as Application.ProductVersion reports it
            // in this process.
            Assert.Contains("  this version:  " + Application.ProductVersion + "\r\n", Assert.Single(seen));
        }

        // A start of the program as Program.Main runs it, in its own AppDomain (so that Load finds TelreTro.exe as
        // the entry assembly); once the window shows, Closer reads it back, sets the size, location and COM# when asked,
        // closes it.
        private static void Closer()
        {
            // A background thread, so it cannot keep the process alive; it polls OpenForms every
            // 50 ms until the main window exists and is visible.
            new Thread(() =>
            {
                Form f;
                while ((f = Application.OpenForms["frmTelreTro"]) == null || !f.Visible) Thread.Sleep(50);
                Thread.Sleep(500);
                // Invoke runs the reading and changes on the window's own thread, as Windows Forms
                // requires.
                f.Invoke((Action)(() =>
                {
                    var d = AppDomain.CurrentDomain;
                    // Stored as "seen" in the child domain's data for Start to read after the
                    // program ends, as size, lblComNum text, InstCOMnum and location separated by
                    // single spaces, e.g. "{Width=700, Height=300} COM7 COM7 {X=100,Y=60}".
                    d.SetData("seen", f.Size + " " + f.Controls["lblComNum"].Text + " " + GlobalVars.InstCOMnum + " " + f.Location);
                    // "set" is non-null only when Start(true) ran, so only the first start changes
                    // the window.
                    if (d.GetData("set") != null)
                    {
                        f.Size = new Size(700, 300);
                        f.Location = new Point(100, 60);
                        f.Controls["lblComNum"].Text = "COM7";
                    }
                    // Closing the window runs FormClosing, where the values set above are expected
                    // to be saved.
                    f.Close();
                }));
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Runs the program once, start to close, on a new STA thread, and returns the string
        /// Closer recorded, or null if it recorded none.
        /// </summary>
        private static string Start(bool set)
        {
            string seen = null;
            var thread = new Thread(() =>
            {
                // The child domain reuses the current setup information, so it resolves the same
                // assemblies as the test.
                AppDomain d = AppDomain.CreateDomain("TelreTroStart", null, AppDomain.CurrentDomain.SetupInformation);
                d.SetData("set", set ? "yes" : null);
                // Closer runs inside the child domain first, so its watcher thread is waiting
                // before the program starts.
                d.DoCallBack(Closer);
                // ExecuteAssembly runs the program's entry point and returns only after the main
                // window has closed.
                d.ExecuteAssembly(new Uri(typeof(frmTelreTro).Assembly.CodeBase).LocalPath);
                seen = (string)d.GetData("seen");
                // Unloading discards the child domain with all of the program's static state, so
                // the next Start begins fresh.
                AppDomain.Unload(d);
            });
            // Windows Forms needs a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // A hung window fails the test after one minute instead of blocking the run.
            Assert.True(thread.Join(TimeSpan.FromMinutes(1)));
            return seen;
        }

        [Fact]
        public void Start_WindowSizeLocationAndComNumberSavedAtClosing_ComeBackAtTheNextStart()
        {
            string old = Environment.GetEnvironmentVariable("XDG_DATA_HOME");  // where Mono keeps user.config
            // Points the settings location at this test's temporary folder, so earlier runs cannot
            // leak in and Dispose removes what is written.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dir);
            try
            {
                Assert.StartsWith("{Width=650, Height=250}   ", Start(true));  // nothing saved yet
                // The second start shows the size, location and COM7 set during the first one.
                Assert.Equal("{Width=700, Height=300} COM7 COM7 {X=100,Y=60}", Start(false));
            }
            finally { Environment.SetEnvironmentVariable("XDG_DATA_HOME", old); }
        }
    }
}
