// Stand-in for Viewer3D, the separate 3D point viewer program that frmViewExisting starts. It does not
// render: it reads the transfer file it is given and lists the points it received in a window.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Viewer3D
{
    static class Program
    {
        // Arguments: the transfer file, the handedness, then the X, Y and Z column names (separated by
        // tabs, so a path holding spaces arrives split: the last four arguments are the other fields).
        [STAThread]
        static void Main(string[] args)
        {
            string path = string.Join(" ", args.Take(Math.Max(1, args.Length - 4)));
            var list = new ListBox { Dock = DockStyle.Fill, Font = new System.Drawing.Font("Courier New", 9) };
            list.Items.AddRange(File.ReadAllLines(path).Where(l => l.Trim().Length > 0).ToArray());
            var form = new Form { Text = "Viewer3D: " + list.Items.Count + " points from " + path, Width = 600, Height = 400 };
            form.Controls.Add(list);
            Application.Run(form);
        }
    }
}
