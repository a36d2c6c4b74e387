using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

// The program keeps its state in static GlobalVars, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace TelreTro.Tests
{
    /// <summary>Runs UI code on an STA thread and answers each modal window it opens; shows the main window;
    /// clicks, picks and types in windows.</summary>
    public static class Dialogs
    {
        /// <summary>
        /// Runs body on an STA thread. Each window that becomes modal while it runs is passed once, in order,
        /// to answer, which must close it (set DialogResult, fill boxes and click buttons...). Without an
        /// answer, a window is closed with DialogResult.OK. Returns the texts of the windows seen
        /// (caption and, for a message box, its message).
        /// </summary>
        public static List<string> Run(Action body, Action<Form> answer = null)
        {
            var seen = new List<string>();
            Exception error = null;
            var thread = new Thread(() =>
            {
                var handled = new HashSet<Form>();
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in new List<Form>(EnumerateOpenForms()))
                    {
                        if (!f.Modal || !f.Visible || handled.Contains(f)) continue;
                        handled.Add(f);
                        seen.Add(TextOf(f));
                        try
                        {
                            if (answer != null) answer(f); else f.DialogResult = DialogResult.OK;
                        }
                        catch (Exception ex) { error = error ?? ex; f.DialogResult = DialogResult.Cancel; }
                        return;
                    }
                };
                timer.Start();
                try { body(); }
                catch (Exception ex) { error = error ?? ex; }
                finally { timer.Stop(); timer.Dispose(); }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(TimeSpan.FromMinutes(2))) throw new TimeoutException("UI body did not finish: " + string.Join(" / ", seen));
            if (error != null) throw new Exception("UI body failed; windows seen: " + string.Join(" / ", seen), error);
            return seen;
        }

        /// <summary>
        /// Runs body in the main window, shown at the given active station and frame (Mono lists a form in
        /// Application.OpenForms, where the program looks it up, only once shown). Its Load is detached: under
        /// the test host Assembly.GetEntryAssembly() is null. Modal windows go to answer, as in Run.
        /// </summary>
        public static List<string> WithMain(string station, string frame, Action<frmTelreTro> body, Action<Form> answer = null)
        {
            return Run(() =>
            {
                var main = new frmTelreTro();
                main.Load -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), main, "frmTelreTro_Load");
                main.Controls["lblActiveStation"].Text = station;
                main.Controls["lblActiveFrame"].Text = frame;
                main.Show();
                try { body(main); }
                finally { main.Dispose(); }
            }, answer);
        }

        /// <summary>Runs act from the window's own loop once no wait box is open (frmViewExisting fills its tree in
        /// Shown), so that the windows act opens are answered in turn.</summary>
        public static void Later(Form f, Action act)
        {
            var t = new System.Windows.Forms.Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                if (Application.OpenForms.OfType<frmWait>().Any()) return;
                t.Stop();
                t.Dispose();
                act();
            };
            t.Start();
        }

        /// <summary>The named control of a window, at any depth.</summary>
        public static Control Find(Control window, string name)
        {
            return window.Controls.Find(name, true)[0];
        }

        /// <summary>Clicks the named menu item or button of a window.</summary>
        public static void Click(Control window, string name)
        {
            var item = window.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(window) as ToolStripItem;
            if (item != null) item.PerformClick(); else ((Button)Find(window, name)).PerformClick();
        }

        /// <summary>Answers frmPick with the named points, in order.</summary>
        public static void Pick(Form pick, IEnumerable<string> names)
        {
            var available = (ListBox)Find(pick, "lstAvailable");
            foreach (string n in names)
            {
                available.SelectedItem = available.Items.Cast<object>().First(o => o.ToString().Split(',')[0].Split(':').Last().Trim() == n);
                Click(pick, "btnAdd");
            }
            Click(pick, "btnOK");
        }

        /// <summary>Answers an InputBox with text.</summary>
        public static void Enter(Form box, string text)
        {
            box.Controls.OfType<TextBox>().First().Text = text;
            box.DialogResult = DialogResult.OK;
        }

        static IEnumerable<Form> EnumerateOpenForms()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }

        /// <summary>Answers an open or save file dialog with the given path.</summary>
        public static void ChooseFile(Form dialog, string path)
        {
            Button ok = null;
            ComboBox name = null;
            foreach (Control c in dialog.Controls)
            {
                if (c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown) name = (ComboBox)c;
                if (c is Button && (c.Text == "Open" || c.Text == "Save")) ok = (Button)c;
            }
            name.Text = path;
            ok.PerformClick();
        }

        /// <summary>The caption of a window and, for a message box, its message.</summary>
        public static string TextOf(Form f)
        {
            FieldInfo msg = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return f.Text + (msg != null ? ": " + msg.GetValue(f) : "");
        }
    }
}
