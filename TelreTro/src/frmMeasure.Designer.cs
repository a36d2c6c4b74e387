namespace TelreTro
{
    partial class frmMeasure
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.lblStation = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblFrameName = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtPointName = new System.Windows.Forms.TextBox();
            this.btnMeasure = new System.Windows.Forms.Button();
            this.btnOptions = new System.Windows.Forms.Button();
            this.lblLastPoint = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Station:";
            // 
            // lblStation
            // 
            this.lblStation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblStation.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStation.Location = new System.Drawing.Point(61, 12);
            this.lblStation.Name = "lblStation";
            this.lblStation.Size = new System.Drawing.Size(60, 24);
            this.lblStation.TabIndex = 1;
            this.lblStation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.lblStation, "Active Station (ref: Frame, Activate).");
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(135, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Frame:";
            // 
            // lblFrameName
            // 
            this.lblFrameName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblFrameName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFrameName.Location = new System.Drawing.Point(180, 12);
            this.lblFrameName.Name = "lblFrameName";
            this.lblFrameName.Size = new System.Drawing.Size(172, 24);
            this.lblFrameName.TabIndex = 3;
            this.lblFrameName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.lblFrameName, "Active Frame; measured points are stored in this Frame.");
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(38, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Name:";
            // 
            // txtPointName
            // 
            this.txtPointName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtPointName.Location = new System.Drawing.Point(61, 53);
            this.txtPointName.Name = "txtPointName";
            this.txtPointName.Size = new System.Drawing.Size(291, 20);
            this.txtPointName.TabIndex = 5;
            this.toolTip1.SetToolTip(this.txtPointName, "Point NAME to Measure;\r\nan existing point NAME of the Active Station starts its Delete.");
            // 
            // btnMeasure
            // 
            this.btnMeasure.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.btnMeasure.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMeasure.Location = new System.Drawing.Point(61, 88);
            this.btnMeasure.Name = "btnMeasure";
            this.btnMeasure.Size = new System.Drawing.Size(140, 37);
            this.btnMeasure.TabIndex = 6;
            this.btnMeasure.Text = "Measure";
            this.toolTip1.SetToolTip(this.btnMeasure, "Measure the Named point with the selected Instrument and save it to the DataBase.");
            this.btnMeasure.UseVisualStyleBackColor = false;
            this.btnMeasure.Click += new System.EventHandler(this.btnMeasure_Click);
            // 
            // btnOptions
            // 
            this.btnOptions.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.btnOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOptions.Location = new System.Drawing.Point(212, 88);
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.Size = new System.Drawing.Size(140, 37);
            this.btnOptions.TabIndex = 7;
            this.btnOptions.Text = "Options";
            this.toolTip1.SetToolTip(this.btnOptions, "View, Delete Point help, Notes.");
            this.btnOptions.UseVisualStyleBackColor = false;
            this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
            // 
            // lblLastPoint
            // 
            this.lblLastPoint.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblLastPoint.Location = new System.Drawing.Point(12, 138);
            this.lblLastPoint.Name = "lblLastPoint";
            this.lblLastPoint.Size = new System.Drawing.Size(340, 60);
            this.lblLastPoint.TabIndex = 8;
            this.toolTip1.SetToolTip(this.lblLastPoint, "Last point saved (Frame coordinates, Inch).");
            // 
            // frmMeasure
            // 
            this.AcceptButton = this.btnMeasure;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(364, 210);
            this.Controls.Add(this.lblLastPoint);
            this.Controls.Add(this.btnOptions);
            this.Controls.Add(this.btnMeasure);
            this.Controls.Add(this.txtPointName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblFrameName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblStation);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMeasure";
            this.Text = "Measure";
            this.Load += new System.EventHandler(this.frmMeasure_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblStation;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblFrameName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtPointName;
        private System.Windows.Forms.Button btnMeasure;
        private System.Windows.Forms.Button btnOptions;
        private System.Windows.Forms.Label lblLastPoint;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
