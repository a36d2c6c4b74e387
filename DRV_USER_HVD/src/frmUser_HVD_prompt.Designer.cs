namespace DRV_USER_HVD
{
    partial class frmUser_HVD_prompt
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbCMU_Meter = new System.Windows.Forms.RadioButton();
            this.rbCMU_MM = new System.Windows.Forms.RadioButton();
            this.rbCMU_Foot = new System.Windows.Forms.RadioButton();
            this.rbCMU_Inch = new System.Windows.Forms.RadioButton();
            this.gbxAngularMeasurementUnit = new System.Windows.Forms.GroupBox();
            this.rbANG_GON = new System.Windows.Forms.RadioButton();
            this.rbANG_DMS = new System.Windows.Forms.RadioButton();
            this.rbANG_DecDeg = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.txtH = new System.Windows.Forms.TextBox();
            this.txtV = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtD = new System.Windows.Forms.TextBox();
            this.lblD = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.slResizer1 = new Klik.Windows.Forms.SizeLib.v3.SLResizer(this.components);
            this.groupBox1.SuspendLayout();
            this.gbxAngularMeasurementUnit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.slResizer1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.groupBox1.Controls.Add(this.rbCMU_Meter);
            this.groupBox1.Controls.Add(this.rbCMU_MM);
            this.groupBox1.Controls.Add(this.rbCMU_Foot);
            this.groupBox1.Controls.Add(this.rbCMU_Inch);
            this.groupBox1.Location = new System.Drawing.Point(290, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(225, 88);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Distance Measurement Unit:";
            // 
            // rbCMU_Meter
            // 
            this.rbCMU_Meter.AutoSize = true;
            this.rbCMU_Meter.Location = new System.Drawing.Point(151, 59);
            this.rbCMU_Meter.Name = "rbCMU_Meter";
            this.rbCMU_Meter.Size = new System.Drawing.Size(63, 17);
            this.rbCMU_Meter.TabIndex = 3;
            this.rbCMU_Meter.TabStop = true;
            this.rbCMU_Meter.Text = "METER";
            this.rbCMU_Meter.UseVisualStyleBackColor = true;
            this.rbCMU_Meter.CheckedChanged += new System.EventHandler(this.rbCMU_Meter_CheckedChanged);
            // 
            // rbCMU_MM
            // 
            this.rbCMU_MM.AutoSize = true;
            this.rbCMU_MM.Location = new System.Drawing.Point(25, 59);
            this.rbCMU_MM.Name = "rbCMU_MM";
            this.rbCMU_MM.Size = new System.Drawing.Size(43, 17);
            this.rbCMU_MM.TabIndex = 2;
            this.rbCMU_MM.TabStop = true;
            this.rbCMU_MM.Text = "MM";
            this.toolTip1.SetToolTip(this.rbCMU_MM, "Millimeter");
            this.rbCMU_MM.UseVisualStyleBackColor = true;
            this.rbCMU_MM.CheckedChanged += new System.EventHandler(this.rbCMU_MM_CheckedChanged);
            // 
            // rbCMU_Foot
            // 
            this.rbCMU_Foot.AutoSize = true;
            this.rbCMU_Foot.Location = new System.Drawing.Point(151, 26);
            this.rbCMU_Foot.Name = "rbCMU_Foot";
            this.rbCMU_Foot.Size = new System.Drawing.Size(54, 17);
            this.rbCMU_Foot.TabIndex = 1;
            this.rbCMU_Foot.TabStop = true;
            this.rbCMU_Foot.Text = "FOOT";
            this.rbCMU_Foot.UseVisualStyleBackColor = true;
            this.rbCMU_Foot.CheckedChanged += new System.EventHandler(this.rbCMU_Foot_CheckedChanged);
            // 
            // rbCMU_Inch
            // 
            this.rbCMU_Inch.AutoSize = true;
            this.rbCMU_Inch.Location = new System.Drawing.Point(25, 26);
            this.rbCMU_Inch.Name = "rbCMU_Inch";
            this.rbCMU_Inch.Size = new System.Drawing.Size(51, 17);
            this.rbCMU_Inch.TabIndex = 0;
            this.rbCMU_Inch.TabStop = true;
            this.rbCMU_Inch.Text = "INCH";
            this.rbCMU_Inch.UseVisualStyleBackColor = true;
            this.rbCMU_Inch.CheckedChanged += new System.EventHandler(this.rbCMU_Inch_CheckedChanged);
            // 
            // gbxAngularMeasurementUnit
            // 
            this.gbxAngularMeasurementUnit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.gbxAngularMeasurementUnit.Controls.Add(this.rbANG_GON);
            this.gbxAngularMeasurementUnit.Controls.Add(this.rbANG_DMS);
            this.gbxAngularMeasurementUnit.Controls.Add(this.rbANG_DecDeg);
            this.gbxAngularMeasurementUnit.Location = new System.Drawing.Point(19, 12);
            this.gbxAngularMeasurementUnit.Name = "gbxAngularMeasurementUnit";
            this.gbxAngularMeasurementUnit.Size = new System.Drawing.Size(225, 88);
            this.gbxAngularMeasurementUnit.TabIndex = 1;
            this.gbxAngularMeasurementUnit.TabStop = false;
            this.gbxAngularMeasurementUnit.Text = "Angular Measurement Unit:";
            // 
            // rbANG_GON
            // 
            this.rbANG_GON.AutoSize = true;
            this.rbANG_GON.Location = new System.Drawing.Point(25, 59);
            this.rbANG_GON.Name = "rbANG_GON";
            this.rbANG_GON.Size = new System.Drawing.Size(49, 17);
            this.rbANG_GON.TabIndex = 2;
            this.rbANG_GON.TabStop = true;
            this.rbANG_GON.Text = "GON";
            this.rbANG_GON.UseVisualStyleBackColor = true;
            this.rbANG_GON.CheckedChanged += new System.EventHandler(this.rbANG_GON_CheckedChanged);
            // 
            // rbANG_DMS
            // 
            this.rbANG_DMS.AutoSize = true;
            this.rbANG_DMS.Location = new System.Drawing.Point(152, 26);
            this.rbANG_DMS.Name = "rbANG_DMS";
            this.rbANG_DMS.Size = new System.Drawing.Size(55, 17);
            this.rbANG_DMS.TabIndex = 1;
            this.rbANG_DMS.TabStop = true;
            this.rbANG_DMS.Text = "D:M:S";
            this.toolTip1.SetToolTip(this.rbANG_DMS, "Degrees:Minutes:Seconds\r\nEach Unit Value separated by a colon (:)\r\nD value Must" +
                    " be an Integer\r\nM value Must be an Integer\r\nS value may be Integer or Decimal");
            this.rbANG_DMS.UseVisualStyleBackColor = true;
            this.rbANG_DMS.CheckedChanged += new System.EventHandler(this.rbANG_DMS_CheckedChanged);
            // 
            // rbANG_DecDeg
            // 
            this.rbANG_DecDeg.AutoSize = true;
            this.rbANG_DecDeg.Location = new System.Drawing.Point(25, 26);
            this.rbANG_DecDeg.Name = "rbANG_DecDeg";
            this.rbANG_DecDeg.Size = new System.Drawing.Size(87, 17);
            this.rbANG_DecDeg.TabIndex = 0;
            this.rbANG_DecDeg.TabStop = true;
            this.rbANG_DecDeg.Text = "decimal DEG";
            this.rbANG_DecDeg.UseVisualStyleBackColor = true;
            this.rbANG_DecDeg.CheckedChanged += new System.EventHandler(this.rbANG_DecDeg_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
            ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(25, 125);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 20);
            this.label1.TabIndex = 2;
            this.label1.Text = "H = ";
            // 
            // txtH
            // 
            this.txtH.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtH.Location = new System.Drawing.Point(73, 125);
            this.txtH.Name = "txtH";
            this.txtH.Size = new System.Drawing.Size(171, 20);
            this.txtH.TabIndex = 1;
            this.toolTip1.SetToolTip(this.txtH, "Enter HORIZONTAL angle using selected Unit.");
            // 
            // txtV
            // 
            this.txtV.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtV.Location = new System.Drawing.Point(73, 167);
            this.txtV.Name = "txtV";
            this.txtV.Size = new System.Drawing.Size(171, 20);
            this.txtV.TabIndex = 2;
            this.toolTip1.SetToolTip(this.txtV, "Enter VERTICAL angle using selected Unit.");
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
            ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(25, 167);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 20);
            this.label2.TabIndex = 4;
            this.label2.Text = "V = ";
            // 
            // txtD
            // 
            this.txtD.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtD.Location = new System.Drawing.Point(344, 143);
            this.txtD.Name = "txtD";
            this.txtD.Size = new System.Drawing.Size(171, 20);
            this.txtD.TabIndex = 3;
            this.toolTip1.SetToolTip(this.txtD, "Enter 3D DISTANCE to target using selected Unit.");
            // 
            // lblD
            // 
            this.lblD.AutoSize = true;
            this.lblD.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
            ((byte)(0)));
            this.lblD.Location = new System.Drawing.Point(296, 143);
            this.lblD.Name = "lblD";
            this.lblD.Size = new System.Drawing.Size(42, 20);
            this.lblD.TabIndex = 6;
            this.lblD.Text = "D = ";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(546, 152);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(94, 35);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(546, 12);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(94, 34);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // slResizer1
            // 
            this.slResizer1.MainContainer = this;
            this.slResizer1.MainContainerStartSize = new System.Drawing.Size(655, 198);
            // 
            // frmUser_HVD_prompt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(655, 198);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtD);
            this.Controls.Add(this.lblD);
            this.Controls.Add(this.txtV);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtH);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.gbxAngularMeasurementUnit);
            this.Controls.Add(this.groupBox1);
            this.Name = "frmUser_HVD_prompt";
            this.Text = "USER_HVD:";
            this.Load += new System.EventHandler(this.frmUser_HVD_prompt_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbxAngularMeasurementUnit.ResumeLayout(false);
            this.gbxAngularMeasurementUnit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.slResizer1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbCMU_Meter;
        private System.Windows.Forms.RadioButton rbCMU_MM;
        private System.Windows.Forms.RadioButton rbCMU_Foot;
        private System.Windows.Forms.RadioButton rbCMU_Inch;
        private System.Windows.Forms.GroupBox gbxAngularMeasurementUnit;
        private System.Windows.Forms.RadioButton rbANG_GON;
        private System.Windows.Forms.RadioButton rbANG_DMS;
        private System.Windows.Forms.RadioButton rbANG_DecDeg;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtH;
        private System.Windows.Forms.TextBox txtV;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtD;
        private System.Windows.Forms.Label lblD;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private Klik.Windows.Forms.SizeLib.v3.SLResizer slResizer1;
    }
}
