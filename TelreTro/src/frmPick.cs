using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PickForm
{
    /// <summary>
    /// Available/Selected pick list. The caller fills lstAvailable with one line per point and
    /// reads theSelectedItems after ShowDialog: the picked lines, unchanged and in pick order
    /// (the order defines the entity, e.g. picks 1 and 2 make a line). A point stays available
    /// after it is picked, so one point may be used twice (two lines sharing a vertex).
    /// </summary>
    public partial class frmPick : Form
    {
        // Empty after Cancel or the close box; filled only by OK.
        public static List<string> theSelectedItems = new List<string>();

        public frmPick()
        {
            InitializeComponent();
        }

        private void frmPick_Load(object sender, EventArgs e)
        {
            // A new list each show, so a list handed out earlier is not changed.
            theSelectedItems = new List<string>();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (lstAvailable.SelectedItem != null)
                lstSelected.Items.Add(lstAvailable.SelectedItem);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (lstSelected.SelectedIndex >= 0)
                lstSelected.Items.RemoveAt(lstSelected.SelectedIndex);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            theSelectedItems = lstSelected.Items.Cast<object>().Select(o => o.ToString()).ToList();
            this.DialogResult = DialogResult.OK;
        }
    }
}
