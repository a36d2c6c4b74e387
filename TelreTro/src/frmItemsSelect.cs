using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TelreTro
{
    /// <summary>
    /// Check list of AllItems. After ShowDialog, SelectedItems holds the checked names (OK) or
    /// nothing (Cancel or the close box). The same instance may be shown again: the list is
    /// rebuilt from AllItems each time and earlier checks are kept.
    /// </summary>
    public partial class frmItemsSelect : Form
    {
        public List<string> AllItems = new List<string>();
        public List<string> SelectedItems { get; private set; } = new List<string>();

        public frmItemsSelect()
        {
            InitializeComponent();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            if (this.Visible)
            {
                SelectedItems = new List<string>();
                List<string> wasChecked = clbItems.CheckedItems.Cast<object>().Select(o => o.ToString()).ToList();
                clbItems.Items.Clear();
                foreach (string anItem in AllItems)
                    clbItems.Items.Add(anItem, wasChecked.Contains(anItem));
            }
            base.OnVisibleChanged(e);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            SelectedItems = clbItems.CheckedItems.Cast<object>().Select(o => o.ToString()).ToList();
            this.DialogResult = DialogResult.OK;
        }
    }
}
