using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TelreTro.Tests
{
    /// <summary>Project > Instrument > Select and Test Com with the DRV_USER_HVD and DRV_USER_XYZ drivers beside TelreTro.exe.</summary>
    public class DriverTests
    {
        // The listing reads the working folder, the loader the folder of TelreTro.exe.
        private static readonly string exeDir = Path.GetDirectoryName(typeof(frmInstruments).Assembly.Location);

        private static ListBox Drivers(frmInstruments f)
        {
            return (ListBox)Dialogs.Find(f, "lstbxInstruments");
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
                shown = new[] { "rtxtbxDetail", "txtAngleAccuracy", "txtEDMbaseAccuracy", "txtEDMppmAccuracy" }.Select(n => Dialogs.Find(f, n).Text).ToArray();
                f.Close();
            });
            Assert.Empty(seen);
            Assert.Equal(new[] { "USER:", "      USER_HVD", "      USER_XYZ" }, items.Skip(items.IndexOf("USER:")).Take(3));
            Assert.StartsWith("USER_XYZ: manual entry", shown[0]);
            Assert.Equal(new[] { "1", ".040", "2" }, shown.Skip(1));
        }

        /// <summary>Polls once with the prompt answered by entries: "name=text" fills a box, a bare name checks a radio button;
        /// a prompt left open after button is cancelled. Message boxes are answered with OK.</summary>
        private static string[] Poll(string driver, string entries, string button, out List<string> seen)
        {
            string[] r = new string[5];
            seen = Dialogs.Run(() => new frmInstruments().PollInstrument(driver, out r[0], out r[1], out r[2], out r[3], out r[4]), f =>
            {
                if (f.Controls.Find("btnCancel", true).Length == 0) { f.DialogResult = DialogResult.OK; return; }
                foreach (string e in entries.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] kv = e.Split('=');
                    if (kv.Length == 2) Dialogs.Find(f, kv[0]).Text = kv[1]; else ((RadioButton)Dialogs.Find(f, kv[0])).Checked = true;
                }
                Dialogs.Later(f, () =>
                {
                    Dialogs.Click(f, button);
                    if (f.Visible) Dialogs.Click(f, "btnCancel");
                });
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

        // d:m:s needs whole degrees and minutes and a number of seconds, in V as in H
        [Theory]
        [InlineData("txtH=90:0:5.4|txtV=4x:0:0")]
        [InlineData("txtH=90:0:x|txtV=45:0:0")]
        public void TestCom_HvdDmsEntryThatIsNotANumberIsRefused(string angles)
        {
            string[] r = Poll("USER_HVD", "rbANG_DMS|rbCMU_Inch|txtD=10|" + angles, "btnOK", out List<string> seen);
            Assert.Contains(seen, s => s.Contains("Data entry ERROR or NOT complete"));
            Assert.Equal(new[] { "0", "86" }, new[] { r[2], r[4] });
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

        /// <summary>Project > Open file of db in the main window, then body; other windows are answered with OK.</summary>
        private static void Open(string db, Action<frmTelreTro> body)
        {
            Dialogs.WithMain("", "", main =>
            {
                Dialogs.Click(main, "DrpDnMenu_FileOpenFile");
                body(main);
            }, f =>
            {
                if (f.Text.StartsWith("select  TelreTro  DataBase FILE")) Dialogs.ChooseFile(f, db); else f.DialogResult = DialogResult.OK;
            });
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
                Open(db, main =>        // a new database
                {
                    var f = new frmInstruments();
                    f.Show();
                    Drivers(f).SelectedItem = "      USER_HVD";
                    f.btnAccept.PerformClick();
                    accepted = main.Controls["lblAccuracy"].Text;
                });
                GlobalVars.origDBfilespec = "";     // as after a restart
                GlobalVars.activeInstrument = "";
                Open(db, main => reread = main.Controls["lblAccuracy"].Text);      // the same database, now existing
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
