using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace TelreTro.Tests
{
    /// <summary>Project > Instrument > Select and Test Com with the DRV_USER_HVD and DRV_USER_XYZ drivers beside TelreTro.exe.</summary>
    public class DriverTests
    {
        // The listing reads the working folder, the loader the folder of TelreTro.exe.
        private static readonly string exeDir = Path.GetDirectoryName(typeof(frmInstruments).Assembly.Location);

        private static Control Find(Form f, string name)
        {
            return f.Controls.Find(name, true)[0];
        }

        private static ListBox Drivers(frmInstruments f)
        {
            return (ListBox)Find(f, "lstbxInstruments");
        }

        // Select: both drivers listed under USER:; picking one shows its notes and takes the tolerances from their last line.
        [Fact]
        public void Select_ListsBothDriversUnderUserWithNotesAndTolerances()
        {
            Directory.SetCurrentDirectory(exeDir);
            List<string> items = null;
            string[] shown = null;
            List<string> seen = Dialogs.Run(() =>
            {
                var f = new frmInstruments();
                f.Show();
                items = Drivers(f).Items.Cast<object>().Select(o => o.ToString()).ToList();
                Drivers(f).SelectedItem = "      USER_XYZ";
                shown = new[] { Find(f, "rtxtbxDetail").Text, Find(f, "txtAngleAccuracy").Text, Find(f, "txtEDMbaseAccuracy").Text, Find(f, "txtEDMppmAccuracy").Text };
                f.Close();
            });
            Assert.Empty(seen);
            Assert.Equal(new[] { "USER:", "      USER_HVD", "      USER_XYZ" }, items.Skip(items.IndexOf("USER:")).Take(3));
            Assert.StartsWith("USER_XYZ: manual entry", shown[0]);
            Assert.Equal(new[] { "1", ".040", "2" }, shown.Skip(1));
        }

        /// <summary>Polls once with the prompt answered by entries: "name=text" fills a box, a bare name checks a radio button.</summary>
        private static string[] Poll(string driver, string entries, string button, out List<string> seen)
        {
            string[] r = new string[5];
            seen = Dialogs.Run(() => new frmInstruments().PollInstrument(driver, out r[0], out r[1], out r[2], out r[3], out r[4]), f =>
            {
                foreach (string e in entries.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] kv = e.Split('=');
                    if (kv.Length == 2) Find(f, kv[0]).Text = kv[1]; else ((RadioButton)Find(f, kv[0])).Checked = true;
                }
                ((Button)Find(f, button)).PerformClick();
            });
            return r;
        }

        // HVD: 90 and 45 decimal degrees, 254 mm. XYZ: (1, -1, √2) foot, 2 ft from the origin at 45° azimuth and zenith.
        [Theory]
        [InlineData("USER_HVD", "rbANG_DecDeg|rbCMU_MM|txtH=90|txtV=45|txtD=254", 100, 50, 10)]
        [InlineData("USER_XYZ", "rbCMU_Foot|txtX=1|txtY=-1|txtZ=1.4142135623730951", 50, 50, 24)]
        public void TestCom_ReturnsEnteredReadingInGonAndInch(string driver, string entries, double h, double v, double d)
        {
            string[] r = Poll(driver, entries, "btnOK", out List<string> seen);
            Assert.Single(seen);
            Assert.Equal(new[] { h, v, d }, r.Take(3).Select(x => Math.Round(double.Parse(x), 9)));
            Assert.Equal("", r[4]);
        }

        [Theory]
        [InlineData("USER_HVD")]
        [InlineData("USER_XYZ")]
        public void TestCom_CancelledPromptGivesStatus86(string driver)
        {
            string[] r = Poll(driver, "", "btnCancel", out List<string> seen);
            Assert.Single(seen);
            Assert.Equal(new[] { "0", "86" }, new[] { r[2], r[4] });
        }

        /// <summary>A main window, listed in Application.OpenForms without running its Load, after Project > Open file.</summary>
        private static frmTelreTro Open()
        {
            var main = new frmTelreTro();
            IntPtr h = main.Handle;
            if (Application.OpenForms["frmTelreTro"] == null)   // Mono lists a form only once shown, which would run its Load
            {
                typeof(Application).GetMethod("AddForm", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { main });
            }
            ((ToolStripMenuItem)typeof(frmTelreTro).GetField("DrpDnMenu_FileOpenFile", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main)).PerformClick();
            return main;
        }

        [Fact]
        public void Accept_WritesSensorRecordThatOpenFileReadsBack()
        {
            Directory.SetCurrentDirectory(exeDir);
            string db = Path.Combine(Path.GetTempPath(), "DriverTests_" + Guid.NewGuid().ToString("N") + ".3DB");
            string accepted = null, reread = null;
            GlobalVars.origDBfilespec = "";
            try
            {
                Dialogs.Run(() =>
                {
                    var main = Open();          // a new database
                    var f = new frmInstruments();
                    f.Show();
                    Drivers(f).SelectedItem = "      USER_HVD";
                    f.btnAccept.PerformClick();
                    accepted = main.Controls["lblAccuracy"].Text;
                    main.Dispose();
                    GlobalVars.origDBfilespec = "";     // as after a restart
                    GlobalVars.activeInstrument = "";
                    main = Open();              // the same database, now existing
                    reread = main.Controls["lblAccuracy"].Text;
                    main.Dispose();
                }, f =>
                {
                    if (f.Text.StartsWith("select  TelreTro  DataBase FILE")) Dialogs.ChooseFile(f, db); else f.DialogResult = DialogResult.OK;
                });
            }
            finally
            {
                File.Delete(db);
            }
            Assert.Equal("1 | .040 | 2 | {sec:inch:ppm}", reread);
            Assert.Equal(reread, accepted);
            Assert.Equal(new[] { "USER_HVD", "1", ".040", "2" }, new[] { GlobalVars.activeInstrument, GlobalVars.angAccuracy, GlobalVars.EDMAccuracy, GlobalVars.EDMppm });
        }
    }
}
