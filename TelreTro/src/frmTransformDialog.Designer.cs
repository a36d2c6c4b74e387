namespace TransformDialogForm
{
    partial class frmTransformDialog
    {
        // do not remove or modify; it is necessary for .NET Designer support
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DeleteTempDB();
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

#region "Form Designer"

        // The controls the callers set or read are public.
        public System.Windows.Forms.Label lblDataBaseFilespec;
        public System.Windows.Forms.TextBox txtBaseStaNum;
        public System.Windows.Forms.RadioButton rbSecondaryStation;
        public System.Windows.Forms.TextBox txtSecondaryStaNum;
        public System.Windows.Forms.RadioButton rbBundle;
        public System.Windows.Forms.TextBox txtFixScaleValue;
        public System.Windows.Forms.TextBox txtWorstFit;
        public System.Windows.Forms.ListBox lstbxTransformPts;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label lblDataBase;
        private System.Windows.Forms.Label lblBaseSta;
        private System.Windows.Forms.Label lblFixScale;
        private System.Windows.Forms.GroupBox grpbxMode;
        private System.Windows.Forms.Label lblPoints;
        private System.Windows.Forms.CheckedListBox chklstbxPoints;
        private System.Windows.Forms.Label lblFits;
        private System.Windows.Forms.ListBox lstbxFits;
        private System.Windows.Forms.Label lblResults;
        private System.Windows.Forms.TextBox txtResults;
        private System.Windows.Forms.Label lblTransformPts;
        private System.Windows.Forms.Label lblWorstFit;
        private System.Windows.Forms.Button btnCalculateTransform;
        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.Button btnCancel;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblDataBase = new System.Windows.Forms.Label();
            this.lblDataBaseFilespec = new System.Windows.Forms.Label();
            this.lblBaseSta = new System.Windows.Forms.Label();
            this.txtBaseStaNum = new System.Windows.Forms.TextBox();
            this.lblFixScale = new System.Windows.Forms.Label();
            this.txtFixScaleValue = new System.Windows.Forms.TextBox();
            this.grpbxMode = new System.Windows.Forms.GroupBox();
            this.rbSecondaryStation = new System.Windows.Forms.RadioButton();
            this.txtSecondaryStaNum = new System.Windows.Forms.TextBox();
            this.rbBundle = new System.Windows.Forms.RadioButton();
            this.lblPoints = new System.Windows.Forms.Label();
            this.chklstbxPoints = new System.Windows.Forms.CheckedListBox();
            this.lblFits = new System.Windows.Forms.Label();
            this.lstbxFits = new System.Windows.Forms.ListBox();
            this.lblResults = new System.Windows.Forms.Label();
            this.txtResults = new System.Windows.Forms.TextBox();
            this.lblTransformPts = new System.Windows.Forms.Label();
            this.lstbxTransformPts = new System.Windows.Forms.ListBox();
            this.lblWorstFit = new System.Windows.Forms.Label();
            this.txtWorstFit = new System.Windows.Forms.TextBox();
            this.btnCalculateTransform = new System.Windows.Forms.Button();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpbxMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDataBase
            // 
            this.lblDataBase.Location = new System.Drawing.Point(12, 12);
            this.lblDataBase.Name = "lblDataBase";
            this.lblDataBase.Size = new System.Drawing.Size(64, 23);
            this.lblDataBase.TabIndex = 0;
            this.lblDataBase.Text = "DataBase:";
            this.lblDataBase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDataBaseFilespec
            // 
            this.lblDataBaseFilespec.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblDataBaseFilespec.Location = new System.Drawing.Point(80, 12);
            this.lblDataBaseFilespec.Name = "lblDataBaseFilespec";
            this.lblDataBaseFilespec.Size = new System.Drawing.Size(670, 23);
            this.lblDataBaseFilespec.TabIndex = 1;
            this.lblDataBaseFilespec.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.lblDataBaseFilespec, "the project DataBase");
            // 
            // lblBaseSta
            // 
            this.lblBaseSta.Location = new System.Drawing.Point(12, 46);
            this.lblBaseSta.Name = "lblBaseSta";
            this.lblBaseSta.Size = new System.Drawing.Size(110, 20);
            this.lblBaseSta.TabIndex = 2;
            this.lblBaseSta.Text = "Base Station # (ICS):";
            this.lblBaseSta.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtBaseStaNum
            // 
            this.txtBaseStaNum.Location = new System.Drawing.Point(125, 46);
            this.txtBaseStaNum.Name = "txtBaseStaNum";
            this.txtBaseStaNum.Size = new System.Drawing.Size(50, 20);
            this.txtBaseStaNum.TabIndex = 3;
            this.toolTip1.SetToolTip(this.txtBaseStaNum, "the station all others are transformed to");
            // 
            // lblFixScale
            // 
            this.lblFixScale.Location = new System.Drawing.Point(200, 46);
            this.lblFixScale.Name = "lblFixScale";
            this.lblFixScale.Size = new System.Drawing.Size(60, 20);
            this.lblFixScale.TabIndex = 4;
            this.lblFixScale.Text = "Fix Scale:";
            this.lblFixScale.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtFixScaleValue
            // 
            this.txtFixScaleValue.Location = new System.Drawing.Point(262, 46);
            this.txtFixScaleValue.Name = "txtFixScaleValue";
            this.txtFixScaleValue.Size = new System.Drawing.Size(80, 20);
            this.txtFixScaleValue.TabIndex = 5;
            this.toolTip1.SetToolTip(this.txtFixScaleValue, "scale held at this value; blank = scale is calculated");
            // 
            // grpbxMode
            // 
            this.grpbxMode.Controls.Add(this.rbSecondaryStation);
            this.grpbxMode.Controls.Add(this.txtSecondaryStaNum);
            this.grpbxMode.Controls.Add(this.rbBundle);
            this.grpbxMode.Location = new System.Drawing.Point(12, 76);
            this.grpbxMode.Name = "grpbxMode";
            this.grpbxMode.Size = new System.Drawing.Size(330, 70);
            this.grpbxMode.TabIndex = 6;
            this.grpbxMode.TabStop = false;
            this.grpbxMode.Text = "Transform to the Base Station:";
            // 
            // rbSecondaryStation
            // 
            this.rbSecondaryStation.Checked = true;
            this.rbSecondaryStation.Location = new System.Drawing.Point(10, 18);
            this.rbSecondaryStation.Name = "rbSecondaryStation";
            this.rbSecondaryStation.Size = new System.Drawing.Size(130, 22);
            this.rbSecondaryStation.TabIndex = 0;
            this.rbSecondaryStation.TabStop = true;
            this.rbSecondaryStation.Text = "Secondary Station #:";
            this.toolTip1.SetToolTip(this.rbSecondaryStation, "one station, from the points it shares with the Base Station");
            // 
            // txtSecondaryStaNum
            // 
            this.txtSecondaryStaNum.Location = new System.Drawing.Point(145, 19);
            this.txtSecondaryStaNum.Name = "txtSecondaryStaNum";
            this.txtSecondaryStaNum.Size = new System.Drawing.Size(50, 20);
            this.txtSecondaryStaNum.TabIndex = 1;
            // 
            // rbBundle
            // 
            this.rbBundle.Location = new System.Drawing.Point(10, 42);
            this.rbBundle.Name = "rbBundle";
            this.rbBundle.Size = new System.Drawing.Size(310, 22);
            this.rbBundle.TabIndex = 2;
            this.rbBundle.Text = "Bundle (every station tied to the Base by common points)";
            this.toolTip1.SetToolTip(this.rbBundle, "each station tied to the Base directly or through stations already transformed");
            // 
            // lblPoints
            // 
            this.lblPoints.Location = new System.Drawing.Point(12, 154);
            this.lblPoints.Name = "lblPoints";
            this.lblPoints.Size = new System.Drawing.Size(160, 28);
            this.lblPoints.TabIndex = 7;
            this.lblPoints.Text = "Common Points (uncheck to leave out, then Calculate):";
            // 
            // chklstbxPoints
            // 
            this.chklstbxPoints.CheckOnClick = true;
            this.chklstbxPoints.IntegralHeight = false;
            this.chklstbxPoints.Location = new System.Drawing.Point(12, 184);
            this.chklstbxPoints.Name = "chklstbxPoints";
            this.chklstbxPoints.Size = new System.Drawing.Size(160, 290);
            this.chklstbxPoints.TabIndex = 8;
            this.toolTip1.SetToolTip(this.chklstbxPoints, "points used @ Calculate");
            // 
            // lblFits
            // 
            this.lblFits.Location = new System.Drawing.Point(182, 154);
            this.lblFits.Name = "lblFits";
            this.lblFits.Size = new System.Drawing.Size(160, 28);
            this.lblFits.TabIndex = 9;
            this.lblFits.Text = "Point Fits (3D, inch):";
            this.lblFits.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // lstbxFits
            // 
            this.lstbxFits.HorizontalScrollbar = true;
            this.lstbxFits.IntegralHeight = false;
            this.lstbxFits.Location = new System.Drawing.Point(182, 184);
            this.lstbxFits.Name = "lstbxFits";
            this.lstbxFits.Size = new System.Drawing.Size(160, 290);
            this.lstbxFits.TabIndex = 10;
            // 
            // lblResults
            // 
            this.lblResults.Location = new System.Drawing.Point(355, 46);
            this.lblResults.Name = "lblResults";
            this.lblResults.Size = new System.Drawing.Size(200, 20);
            this.lblResults.TabIndex = 11;
            this.lblResults.Text = "Report:";
            this.lblResults.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtResults
            // 
            this.txtResults.Font = new System.Drawing.Font("Courier New", 8.25F);
            this.txtResults.Location = new System.Drawing.Point(355, 68);
            this.txtResults.Multiline = true;
            this.txtResults.Name = "txtResults";
            this.txtResults.ReadOnly = true;
            this.txtResults.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtResults.Size = new System.Drawing.Size(395, 280);
            this.txtResults.TabIndex = 12;
            this.txtResults.WordWrap = false;
            // 
            // lblTransformPts
            // 
            this.lblTransformPts.Location = new System.Drawing.Point(355, 354);
            this.lblTransformPts.Name = "lblTransformPts";
            this.lblTransformPts.Size = new System.Drawing.Size(300, 20);
            this.lblTransformPts.TabIndex = 13;
            this.lblTransformPts.Text = "Points in Base Station coordinates:";
            this.lblTransformPts.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lstbxTransformPts
            // 
            this.lstbxTransformPts.HorizontalScrollbar = true;
            this.lstbxTransformPts.IntegralHeight = false;
            this.lstbxTransformPts.Location = new System.Drawing.Point(355, 376);
            this.lstbxTransformPts.Name = "lstbxTransformPts";
            this.lstbxTransformPts.Size = new System.Drawing.Size(395, 98);
            this.lstbxTransformPts.TabIndex = 14;
            // 
            // lblWorstFit
            // 
            this.lblWorstFit.Location = new System.Drawing.Point(12, 486);
            this.lblWorstFit.Name = "lblWorstFit";
            this.lblWorstFit.Size = new System.Drawing.Size(64, 20);
            this.lblWorstFit.TabIndex = 15;
            this.lblWorstFit.Text = "Worst Fit:";
            this.lblWorstFit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtWorstFit
            // 
            this.txtWorstFit.Location = new System.Drawing.Point(80, 486);
            this.txtWorstFit.Name = "txtWorstFit";
            this.txtWorstFit.ReadOnly = true;
            this.txtWorstFit.Size = new System.Drawing.Size(140, 20);
            this.txtWorstFit.TabIndex = 16;
            this.toolTip1.SetToolTip(this.txtWorstFit, "worst point fit of the calculated transform(s)");
            // 
            // btnCalculateTransform
            // 
            this.btnCalculateTransform.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.btnCalculateTransform.Location = new System.Drawing.Point(12, 518);
            this.btnCalculateTransform.Name = "btnCalculateTransform";
            this.btnCalculateTransform.Size = new System.Drawing.Size(112, 27);
            this.btnCalculateTransform.TabIndex = 17;
            this.btnCalculateTransform.Text = "Calculate";
            this.toolTip1.SetToolTip(this.btnCalculateTransform, "Calculate the Transform with the checked points");
            this.btnCalculateTransform.UseVisualStyleBackColor = false;
            this.btnCalculateTransform.Click += new System.EventHandler(this.btnCalculateTransform_Click);
            // 
            // btnAccept
            // 
            this.btnAccept.Location = new System.Drawing.Point(520, 518);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(112, 27);
            this.btnAccept.TabIndex = 18;
            this.btnAccept.Text = "Accept";
            this.toolTip1.SetToolTip(this.btnAccept, "Save the calculated Transform(s) to the DataBase");
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(638, 518);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(112, 27);
            this.btnCancel.TabIndex = 19;
            this.btnCancel.Text = "Cancel";
            this.toolTip1.SetToolTip(this.btnCancel, "Close; nothing is saved");
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmTransformDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(762, 556);
            this.Controls.Add(this.lblDataBase);
            this.Controls.Add(this.lblDataBaseFilespec);
            this.Controls.Add(this.lblBaseSta);
            this.Controls.Add(this.txtBaseStaNum);
            this.Controls.Add(this.lblFixScale);
            this.Controls.Add(this.txtFixScaleValue);
            this.Controls.Add(this.grpbxMode);
            this.Controls.Add(this.lblPoints);
            this.Controls.Add(this.chklstbxPoints);
            this.Controls.Add(this.lblFits);
            this.Controls.Add(this.lstbxFits);
            this.Controls.Add(this.lblResults);
            this.Controls.Add(this.txtResults);
            this.Controls.Add(this.lblTransformPts);
            this.Controls.Add(this.lstbxTransformPts);
            this.Controls.Add(this.lblWorstFit);
            this.Controls.Add(this.txtWorstFit);
            this.Controls.Add(this.btnCalculateTransform);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTransformDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Transform Stations:";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmTransformDialog_FormClosed);
            this.grpbxMode.ResumeLayout(false);
            this.grpbxMode.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

#endregion
    }
}
