/*
 * Shows the lines of a point file in a checkbox list so the user can check one record.
 * frmUser_XYZ_prompt fills lstvPickPoint, shows this form modally, reads the checked items after
 * it closes, then disposes it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DRV_USER_XYZ
{
    public class frmPickPoint : Form
    {
        private IContainer components = null;
        /// <summary>
        /// Public so the caller can fill it before showing the form and read its Checked items
        /// afterwards.
        /// </summary>
        public ListView lstvPickPoint;
        private Button btnOK;
        private ToolTip toolTip1;
        private Label label1;

        public frmPickPoint()
        {
            //
            // Required for Windows Form Designer support
            //

            this.InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // MultiSelect limits highlighting but not checkboxes, so the count of checked items is
            // tested here; with zero checked the form still closes.
            if (lstvPickPoint.CheckedItems.Count > 1)
            {
                MessageBox.Show("Only 1 point allowed for selection; Re-Select.");
                return;
            }

            this.Close();
        }

        private void frmPickPoint_Load(object sender, EventArgs e)
        {

        }

        private void lstvPickPoint_ItemChecked(object sender, ItemCheckedEventArgs e)
        {

        }

        private void lstvPickPoint_ItemCheck(object sender, ItemCheckEventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.lstvPickPoint = new ListView();
            this.btnOK = new Button();
            this.toolTip1 = new ToolTip(this.components);
            this.label1 = new Label();
            this.SuspendLayout();
            //
            // lstvPickPoint
            //
            this.lstvPickPoint.Activation = ItemActivation.OneClick;
            this.lstvPickPoint.CheckBoxes = true;
            this.lstvPickPoint.FullRowSelect = true;
            this.lstvPickPoint.HeaderStyle = ColumnHeaderStyle.None;
            this.lstvPickPoint.HideSelection = false;
            this.lstvPickPoint.LabelWrap = false;
            this.lstvPickPoint.Location = new Point(28, 18);
            this.lstvPickPoint.MultiSelect = false;
            this.lstvPickPoint.Name = "lstvPickPoint";
            this.lstvPickPoint.ShowGroups = false;
            this.lstvPickPoint.Size = new Size(740, 373);
            this.lstvPickPoint.TabIndex = 0;
            this.toolTip1.SetToolTip(this.lstvPickPoint, "Select (check) ONE record");
            this.lstvPickPoint.UseCompatibleStateImageBehavior = false;
            this.lstvPickPoint.View = View.List;
            this.lstvPickPoint.ItemCheck += new ItemCheckEventHandler(this.lstvPickPoint_ItemCheck);
            this.lstvPickPoint.ItemChecked += new ItemCheckedEventHandler(this.lstvPickPoint_ItemChecked);
            //
            // btnOK
            //
            this.btnOK.Location = new Point(28, 408);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(96, 30);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.toolTip1.SetToolTip(this.btnOK, "Accept the picked record");
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            //
            // label1
            //
            this.label1.BorderStyle = BorderStyle.Fixed3D;
            this.label1.Location = new Point(156, 402);
            this.label1.Name = "label1";
            this.label1.Size = new Size(293, 47);
            this.label1.TabIndex = 2;
            this.label1.Text = "note: \r\nAbove listed Point NAME will NOT be transferred;\r\nYou must enter desired NAME at the Measure screen.";
            //
            // frmPickPoint
            //
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(800, 460);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lstvPickPoint);
            this.Name = "frmPickPoint";
            this.Text = "Pick Point:";
            this.Load += new EventHandler(this.frmPickPoint_Load);
            this.ResumeLayout(false);
        }
    }
}
