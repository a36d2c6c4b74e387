using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace TelreTro.Tests
{
    /// <summary>Jobs that hand over to outside programs and files: Help > Update, Help > HowTo, the 3D button of Frame > Existing.</summary>
    public class OutsideTests : IDisposable
    {
        private readonly string dir = TestProject.Folder();

        public OutsideTests()
        {
            GlobalVars.origDBfilespec = "";
        }

        public void Dispose()
        {
            GlobalVars.origDBfilespec = "";
            Directory.Delete(dir, true);
        }

        /// <summary>Help > Update with the UpdateVersionUrl setting pointed at a version file holding versionLine (null: no file there);
        /// "Is your Internet Active ?" is answered Yes, the e-mail InputBox left empty, other windows with OK.</summary>
        private List<string> Update(string versionLine)
        {
            string file = Path.Combine(dir, "TelreTroVer.txt");
            var settings = (ApplicationSettingsBase)typeof(frmTelreTro).Assembly.GetType("TelreTro.Properties.Settings").GetProperty("Default").GetValue(null);
            object old = settings["UpdateVersionUrl"];
            settings["UpdateVersionUrl"] = new Uri(file).AbsoluteUri;
            if (versionLine != null) File.WriteAllText(file, versionLine);
            try
            {
                return Dialogs.WithMain("", "", main => Dialogs.Click(main, "updateToolStripMenuItem"), f =>
                {
                    if (f.Controls.OfType<TextBox>().Any()) Dialogs.Enter(f, "");
                    else f.DialogResult = f.Text == "INet Connection ?:" ? DialogResult.Yes : DialogResult.OK;
                });
            }
            finally { settings["UpdateVersionUrl"] = old; }
        }

        [Fact]
        public void Update_SameVersion_SaysTheAppIsCurrent()
        {
            var seen = Update(Application.ProductVersion + "=http://localhost/TelreTro_Update.zip\r\n");

            Assert.Equal(": Your App Version is Current.", seen.Last());
        }

        [Fact]
        public void Update_OtherVersionWithoutAnEMail_IsCanceled()
        {
            var seen = Update("9.9.9.9=http://localhost/TelreTro_Update.zip");

            Assert.Equal(": No EMail; Update Procedure Canceled", seen.Last());
        }

        [Fact]
        public void Update_VersionFileMissing_Warns()
        {
            var seen = Update(null);

            Assert.StartsWith(": Warning @ gathering Update:", seen.Last());
        }

        // Under the test host Application.StartupPath is the SDK's TestHostNetFramework folder, where the help files are
        // not: the message names the file looked for, which the build must ship beside TelreTro.exe.
        [Fact]
        public void HelpHowTo_OpensAHelpFileShippedBesideTheExe()
        {
            string seen = Assert.Single(Dialogs.WithMain("", "", main => Dialogs.Click(main, "shaftCLToolStripMenuItem")));

            string pdf = Regex.Match(seen, @"HowTo_\w+\.pdf").Value;
            Assert.Contains(Path.Combine(Application.StartupPath, pdf), seen.Replace('\\', '/'));
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(new Uri(typeof(frmTelreTro).Assembly.CodeBase).LocalPath), pdf)), pdf);
        }

        // The transfer file goes to Application.StartupPath (under the test host, not the build folder, so there the
        // viewer itself is reported not found).
        [Fact]
        public void Existing3D_WritesThePointsOfTheChosenFrameToTheTransferFile()
        {
            string path = TestProject.Create(dir);
            TestProject.AddPoint(path, 1, "P1", 1, 2, 3);
            TestProject.AddPoint(path, 1, "P 2", 4.5, 0, -1);
            string transfer = Path.Combine(Application.StartupPath, "Viewer3DTransferFile.csv");
            List<string> shown = null;
            string clip = null;
            try
            {
                var seen = Dialogs.WithMain("1", "", main =>
                {
                    Clipboard.SetText("the user's text");
                    Dialogs.Click(main, "existingToolStripMenuItem");
                    clip = Clipboard.GetText();
                }, f =>
                {
                    if (!(f is frmViewExisting)) { f.DialogResult = DialogResult.OK; return; }
                    Dialogs.Later(f, () =>
                    {
                        var tree = (TreeView)Dialogs.Find(f, "treeView1");
                        tree.SelectedNode = null;
                        Dialogs.Click(f, "btnExport");      // nothing selected yet
                        tree.SelectedNode = tree.Nodes[0].Nodes[0];
                        shown = tree.SelectedNode.Nodes.Cast<TreeNode>().Select(n => n.Text).ToList();
                        Dialogs.Click(f, "btn3D");
                        f.Close();
                    });
                });

                Assert.Contains(seen, s => s.Contains("Selection MUST be a 'frame:' node"));
                Assert.Contains(seen, s => s.EndsWith("Select  All   frame: ICS1   Points ?"));
                Assert.Equal("the user's text", clip);
                Assert.Equal(2, shown.Count);
                Assert.Equal(new[] { "P2,4.5,0,-1", "P1,1,2,3" }, File.ReadAllLines(transfer));
            }
            finally { File.Delete(transfer); }
        }
    }
}
