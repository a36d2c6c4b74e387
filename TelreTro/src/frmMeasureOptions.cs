/*
 * Offers three actions for a measuring session: viewing collected frames and stations, showing how
 * to delete a point, and adding a user note as its own database record. The view button opens a
 * modal viewer, and the delete button only shows instructions. The notes button prompts for up to
 * 50 characters, then opens the database at GlobalVars.origDBfilespec. It builds a record by field
 * position from the station and frame labels on the open frmMeasure form plus the current local
 * date and time, then appends it.
 */
using FileDbNs;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TelreTro
{
    public partial class frmMeasureOptions : Form
    {
        public frmMeasureOptions()
        {
            InitializeComponent();
        }

        private void btnView_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks until the viewer closes, so Dispose runs only after the user is
            // done with it.
            frmViewExisting fs = new frmViewExisting();
            fs.ShowDialog();
            fs.Dispose();
        }

        private void btnDeletePoint_Click(object sender, EventArgs e)
        {
            // Nothing is changed here; the delete itself goes through the Measure screen as the
            // text describes.
            string mess = "Procedure to Delete a Point:\r\n";
            mess += "\r\n";
            mess += "0) Insure correct Station is Active for Point to delete\r\n";
            mess += "1) @ the Measure screen:\r\n";
            mess += "   Enter point NAME to delete @ Name box\r\n";
            mess += "2) Select [Measure]\r\n";
            mess += "3) Follow prompts to complete the delete.\r\n";
            mess += "\r\n";
            mess += "CAUTION: Previous relationships/entity's built using the deleted point will Remain.\r\n";
            MessageBox.Show(mess);
        }

        private void btnNotes_Click(object sender, EventArgs e)
        {
            // Keeps the last entry so a too-long note is offered again for editing instead of
            // being retyped.
            string sTmp = "";
            while(true)
            {
                sTmp = Interaction.InputBox("Enter Note\r\n(separate single DB record)\r\n(50chars max):", "Data Base Note:", sTmp);
                // InputBox returns an empty string on Cancel as well as on blank input, so both
                // end the procedure.
                if (string.IsNullOrEmpty(sTmp))
                {
                    MessageBox.Show("No Entry found, 'User Note' terminated.");
                    return;
                }
                // Exactly 50 characters is accepted; 51 shows the message and loops back to the
                // prompt with the same text.
                if (sTmp.Length <= 50)
                {
                    break;
                }
                MessageBox.Show("Please limit Note to 50 characters max; Procedure terminated.");
            }
            this.Cursor = Cursors.WaitCursor;
            FileDb frameFile = new FileDb();
            if (!frameFile.IsOpen) frameFile.Open(GlobalVars.origDBfilespec);
            List<Field> fs_collection = new List<Field>();
            fs_collection = frameFile.Fields.ToList();

            // Names are gathered in schema order so the record below can address fields by index;
            // it expects at least 19 fields.
            List<string> fieldNames = new List<string>();
            for (int i = 0; i < fs_collection.Count; i++)
            {
                fieldNames.Add(fs_collection[i].Name);
            }
            try
            {
                int recCount = frameFile.NumRecords;
                // If frmMeasure is not open or a label is missing, the resulting exception is
                // caught below and reported.
                frmMeasure fmTmp = (frmMeasure)Application.OpenForms["frmMeasure"];
                Label stationNum = (Label)fmTmp.Controls["lblStation"];
                string sStationNum = stationNum.Text.Trim();
                Label frameName = (Label)fmTmp.Controls["lblFrameName"];

                FieldValues fieldValues = new FieldValues();
                // The record number is the current count plus one, e.g. 42 existing records give
                // "43".
                recCount += 1;
                fieldValues.Add(fieldNames[0], recCount.ToString());
                // Fields that have no meaning for a note are filled with ":".
                fieldValues.Add(fieldNames[1], ":");
                fieldValues.Add(fieldNames[2], ":");
                fieldValues.Add(fieldNames[3], sStationNum);
                fieldValues.Add(fieldNames[4], ":");
                fieldValues.Add(fieldNames[5], ":");
                fieldValues.Add(fieldNames[6], frameName.Text);
                fieldValues.Add(fieldNames[7], ":");
                fieldValues.Add(fieldNames[8], ":");
                fieldValues.Add(fieldNames[9], ":");
                fieldValues.Add(fieldNames[10], ":");
                fieldValues.Add(fieldNames[11], ":");
                fieldValues.Add(fieldNames[12], ":");
                fieldValues.Add(fieldNames[13], ":");
                fieldValues.Add(fieldNames[14], ":");
                fieldValues.Add(fieldNames[15], ":");
                DateTime recordTime = DateTime.UtcNow;
                recordTime = recordTime.ToLocalTime();
                // Stored as short date and time strings, so their format follows the machine's
                // culture settings.
                fieldValues.Add(fieldNames[16], recordTime.ToShortDateString());
                fieldValues.Add(fieldNames[17], recordTime.ToShortTimeString());
                fieldValues.Add(fieldNames[18], sTmp);
                frameFile.AddRecord(fieldValues);
                frameFile.Close();
                this.Cursor = Cursors.Default;
                MessageBox.Show("Note add appears successful");
            }
            catch (Exception except)
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show("Note add NOT successful:\r\n" + except.Message);
                // The failure may have come after the file was already closed above, hence the
                // check.
                if (frameFile.IsOpen) frameFile.Close();
            }
        }
    }
}
