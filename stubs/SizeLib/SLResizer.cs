// Stand-in for the commercial Klik SizeLib v3 resizer: only the members the forms' designer code
// uses. When the form is resized it rescales the bounds of every control in proportion to the
// client size it had when its window was made, after the font autoscaling of its constructor.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Klik.Windows.Forms.SizeLib.v3
{
    public class SLControl
    {
        public Control Control { get; set; }
    }

    public class SLResizer : Component, ISupportInitialize
    {
        private readonly Dictionary<Control, Rectangle> startBounds = new Dictionary<Control, Rectangle>();
        private Size start;

        public SLResizer(IContainer container)
        {
            container?.Add(this);
        }

        public List<SLControl> Controls { get; } = new List<SLControl>();

        public Size MainContainerStartSize { get; set; }

        public Control MainContainer { get; set; }

        public void BeginInit() { }

        /// <summary>The designer code has set MainContainer and added its controls. The autoscaling that follows
        /// in the constructor resizes the form and places the controls itself, so the start bounds are taken
        /// when the window is made, and resizes before that are left alone.</summary>
        public void EndInit()
        {
            MainContainer.HandleCreated += (s, e) =>
            {
                start = MainContainer.ClientSize;
                Remember(MainContainer);
            };
            MainContainer.Resize += MainContainer_Resize;
        }

        private void Remember(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                startBounds[c] = c.Bounds;
                Remember(c);
            }
        }

        private void MainContainer_Resize(object sender, System.EventArgs e)
        {
            if (start.IsEmpty) return;
            Size now = MainContainer.ClientSize;
            double fx = (double)now.Width / start.Width;
            double fy = (double)now.Height / start.Height;
            foreach (KeyValuePair<Control, Rectangle> kv in startBounds)
            {
                if (kv.Key.Dock != DockStyle.None) continue;
                Rectangle r = kv.Value;
                kv.Key.Bounds = new Rectangle((int)(r.X * fx), (int)(r.Y * fy), (int)(r.Width * fx), (int)(r.Height * fy));
            }
        }
    }
}
