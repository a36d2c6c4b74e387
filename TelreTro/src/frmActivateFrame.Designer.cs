namespace TelreTro
{
    partial class frmActivateFrame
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActivateFrame));
            this.label1 = new System.Windows.Forms.Label();
            this.txtBaseStation = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lstbxAvailableStas = new System.Windows.Forms.ListBox();
            this.lstbxSelectedFramePts = new System.Windows.Forms.ListBox();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblDBfilespec = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.slResizer1 = new Klik.Windows.Forms.SizeLib.v3.SLResizer(this.components);
            this.lstbxAvailableFrams = new System.Windows.Forms.ListBox();
            this.label4 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.slResizer1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(66, 62);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Base Station:";
            // 
            // txtBaseStation
            // 
            this.txtBaseStation.Location = new System.Drawing.Point(142, 59);
            this.txtBaseStation.Name = "txtBaseStation";
            this.txtBaseStation.ReadOnly = true;
            this.txtBaseStation.Size = new System.Drawing.Size(66, 20);
            this.txtBaseStation.TabIndex = 1;
            this.txtBaseStation.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip1.SetToolTip(this.txtBaseStation, "Station # base for selected Frame; \r\nthis should = Current Active Station # .");
            // 
            // lstbxAvailableStas
            // 
            this.lstbxAvailableStas.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.lstbxAvailableStas.FormattingEnabled = true;
            this.lstbxAvailableStas.HorizontalScrollbar = true;
            this.lstbxAvailableStas.Items.AddRange(new object[] {
            "New Station"});
            this.lstbxAvailableStas.Location = new System.Drawing.Point(14, 120);
            this.lstbxAvailableStas.Name = "lstbxAvailableStas";
            this.lstbxAvailableStas.Size = new System.Drawing.Size(194, 186);
            this.lstbxAvailableStas.TabIndex = 2;
            this.toolTip1.SetToolTip(this.lstbxAvailableStas, "Select Station . ");
            this.lstbxAvailableStas.SelectedIndexChanged += new System.EventHandler(this.lstbxAvailableStas_SelectedIndexChanged);
            // 
            // lstbxSelectedFramePts
            // 
            this.lstbxSelectedFramePts.BackColor = System.Drawing.Color.White;
            this.lstbxSelectedFramePts.FormattingEnabled = true;
            this.lstbxSelectedFramePts.HorizontalScrollbar = true;
            this.lstbxSelectedFramePts.Location = new System.Drawing.Point(462, 120);
            this.lstbxSelectedFramePts.Name = "lstbxSelectedFramePts";
            this.lstbxSelectedFramePts.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.lstbxSelectedFramePts.Size = new System.Drawing.Size(195, 186);
            this.lstbxSelectedFramePts.TabIndex = 4;
            this.toolTip1.SetToolTip(this.lstbxSelectedFramePts, "Points ~available per selected Station/Frame; \r\nper Estimated transforms & acceptable Fits; \r\nActual results may vary depending upon specifics.");
            this.lstbxSelectedFramePts.SelectedIndexChanged += new System.EventHandler(this.lstbxSelectedFramePts_SelectedIndexChanged);
            // 
            // btnAccept
            // 
            this.btnAccept.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.btnAccept.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAccept.Location = new System.Drawing.Point(550, 312);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(106, 33);
            this.btnAccept.TabIndex = 6;
            this.btnAccept.Text = "Accept";
            this.toolTip1.SetToolTip(this.btnAccept, "select if to Activate a selected Frame.");
            this.btnAccept.UseVisualStyleBackColor = false;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(14, 312);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(106, 33);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.toolTip1.SetToolTip(this.btnCancel, "Select if to backup and Not Select a new Active Frame.");
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblDBfilespec
            // 
            this.lblDBfilespec.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblDBfilespec.Location = new System.Drawing.Point(16, 11);
            this.lblDBfilespec.Name = "lblDBfilespec";
            this.lblDBfilespec.Size = new System.Drawing.Size(640, 24);
            this.lblDBfilespec.TabIndex = 8;
            this.lblDBfilespec.Text = "DB filespec";
            this.toolTip1.SetToolTip(this.lblDBfilespec, "the DataBase filespec");
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 104);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(197, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Station {select your Instrument location}:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(459, 104);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(84, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Points available:";
            // 
            // slResizer1
            // 
            this.slResizer1.MainContainer = this;
            this.slResizer1.MainContainerStartSize = new System.Drawing.Size(669, 355);
            // 
            // lstbxAvailableFrams
            // 
            this.lstbxAvailableFrams.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.lstbxAvailableFrams.FormattingEnabled = true;
            this.lstbxAvailableFrams.HorizontalScrollbar = true;
            this.lstbxAvailableFrams.Location = new System.Drawing.Point(239, 120);
            this.lstbxAvailableFrams.Name = "lstbxAvailableFrams";
            this.lstbxAvailableFrams.Size = new System.Drawing.Size(194, 186);
            this.lstbxAvailableFrams.TabIndex = 9;
            this.lstbxAvailableFrams.SelectedIndexChanged += new System.EventHandler(this.lstbxAvailableFrams_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(236, 104);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(149, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Frames {per selected Station}:";
            // 
            // frmActivateFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(669, 355);
            this.ControlBox = false;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lstbxAvailableFrams);
            this.Controls.Add(this.lblDBfilespec);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lstbxSelectedFramePts);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lstbxAvailableStas);
            this.Controls.Add(this.txtBaseStation);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmActivateFrame";
            this.ShowInTaskbar = false;
            this.Text = "TelreTro  Select Station/Frame:";
            this.Load += new System.EventHandler(this.frmActivateFrame_Load);
            this.Validated += new System.EventHandler(this.frmActivateFrame_Validated);
            ((System.ComponentModel.ISupportInitialize)(this.slResizer1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtBaseStation;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ListBox lstbxAvailableStas;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListBox lstbxSelectedFramePts;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.Button btnCancel;
        private Klik.Windows.Forms.SizeLib.v3.SLResizer slResizer1;
        private System.Windows.Forms.Label lblDBfilespec;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ListBox lstbxAvailableFrams;
    }
}
