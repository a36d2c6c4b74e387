namespace TelreTro
{
	public partial class frmInstruments : global::System.Windows.Forms.Form
	{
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
			this.components = new global::System.ComponentModel.Container();
			global::System.ComponentModel.ComponentResourceManager componentResourceManager = new global::System.ComponentModel.ComponentResourceManager(typeof(global::TelreTro.frmInstruments));
			this.lstbxInstruments = new global::System.Windows.Forms.ListBox();
			this.btnAccept = new global::System.Windows.Forms.Button();
			this.label1 = new global::System.Windows.Forms.Label();
			this.slResizer1 = new global::Klik.Windows.Forms.SizeLib.v3.SLResizer(this.components);
			this.toolTip1 = new global::System.Windows.Forms.ToolTip(this.components);
			this.txtComNum = new global::System.Windows.Forms.TextBox();
			this.btnTestInstCom = new global::System.Windows.Forms.Button();
			this.rtxtbxDetail = new global::System.Windows.Forms.RichTextBox();
			this.label2 = new global::System.Windows.Forms.Label();
			this.grpbxTolerances = new global::System.Windows.Forms.GroupBox();
			this.txtEDMppmAccuracy = new global::System.Windows.Forms.TextBox();
			this.txtEDMbaseAccuracy = new global::System.Windows.Forms.TextBox();
			this.txtAngleAccuracy = new global::System.Windows.Forms.TextBox();
			this.label5 = new global::System.Windows.Forms.Label();
			this.label4 = new global::System.Windows.Forms.Label();
			this.label3 = new global::System.Windows.Forms.Label();
			this.label6 = new global::System.Windows.Forms.Label();
			((global::System.ComponentModel.ISupportInitialize)this.slResizer1).BeginInit();
			this.grpbxTolerances.SuspendLayout();
			base.SuspendLayout();
			this.lstbxInstruments.BackColor = global::System.Drawing.Color.FromArgb(255, 255, 192);
			this.lstbxInstruments.FormattingEnabled = true;
			this.lstbxInstruments.Items.AddRange(new object[]
			{
				"Manual_HVD"
			});
			this.lstbxInstruments.Location = new global::System.Drawing.Point(23, 35);
			this.lstbxInstruments.Name = "lstbxInstruments";
			this.lstbxInstruments.Size = new global::System.Drawing.Size(186, 368);
			this.lstbxInstruments.TabIndex = 0;
			this.toolTip1.SetToolTip(this.lstbxInstruments, "Select Instrument to use for Measurement; \r\nIF performing [Test], Selection will NOT be Saved.");
			this.lstbxInstruments.SelectedIndexChanged += new global::System.EventHandler(this.lstbxInstruments_SelectedIndexChanged);
			this.btnAccept.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 9.75f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, 0);
			this.btnAccept.Location = new global::System.Drawing.Point(439, 409);
			this.btnAccept.Name = "btnAccept";
			this.btnAccept.Size = new global::System.Drawing.Size(105, 34);
			this.btnAccept.TabIndex = 1;
			this.btnAccept.Text = "Accept";
			this.toolTip1.SetToolTip(this.btnAccept, "Process the Selected DRIVER.");
			this.btnAccept.UseVisualStyleBackColor = true;
			this.btnAccept.Click += new global::System.EventHandler(this.btnAccept_Click);
			this.label1.AutoSize = true;
			this.label1.Location = new global::System.Drawing.Point(20, 19);
			this.label1.Name = "label1";
			this.label1.Size = new global::System.Drawing.Size(48, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "Sensors:";
			this.slResizer1.MainContainer = this;
			this.slResizer1.MainContainerStartSize = new global::System.Drawing.Size(565, 450);
			this.txtComNum.BackColor = global::System.Drawing.Color.FromArgb(255, 255, 192);
			this.txtComNum.Location = new global::System.Drawing.Point(68, 416);
			this.txtComNum.Name = "txtComNum";
			this.txtComNum.Size = new global::System.Drawing.Size(48, 20);
			this.txtComNum.TabIndex = 7;
			this.txtComNum.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Center;
			this.toolTip1.SetToolTip(this.txtComNum, "The communications COM Number.\r\nThis the # for which the sensor is connected. \r\nRef: Device Manager, Ports, RS-232 Port (Com#).");
			this.txtComNum.TextChanged += new global::System.EventHandler(this.txtComNum_TextChanged);
			this.btnTestInstCom.Location = new global::System.Drawing.Point(134, 414);
			this.btnTestInstCom.Name = "btnTestInstCom";
			this.btnTestInstCom.Size = new global::System.Drawing.Size(75, 24);
			this.btnTestInstCom.TabIndex = 8;
			this.btnTestInstCom.Text = "Test";
			this.toolTip1.SetToolTip(this.btnTestInstCom, "Test comunication with selected instrument");
			this.btnTestInstCom.UseVisualStyleBackColor = true;
			this.btnTestInstCom.Click += new global::System.EventHandler(this.btnTestInstCom_Click);
			this.rtxtbxDetail.Location = new global::System.Drawing.Point(216, 175);
			this.rtxtbxDetail.Name = "rtxtbxDetail";
			this.rtxtbxDetail.ReadOnly = true;
			this.rtxtbxDetail.Size = new global::System.Drawing.Size(328, 228);
			this.rtxtbxDetail.TabIndex = 3;
			this.rtxtbxDetail.Text = "";
			this.rtxtbxDetail.WordWrap = false;
			this.label2.AutoSize = true;
			this.label2.Location = new global::System.Drawing.Point(215, 159);
			this.label2.Name = "label2";
			this.label2.Size = new global::System.Drawing.Size(37, 13);
			this.label2.TabIndex = 4;
			this.label2.Text = "Detail:";
			this.grpbxTolerances.BackColor = global::System.Drawing.Color.Silver;
			this.grpbxTolerances.Controls.Add(this.txtEDMppmAccuracy);
			this.grpbxTolerances.Controls.Add(this.txtEDMbaseAccuracy);
			this.grpbxTolerances.Controls.Add(this.txtAngleAccuracy);
			this.grpbxTolerances.Controls.Add(this.label5);
			this.grpbxTolerances.Controls.Add(this.label4);
			this.grpbxTolerances.Controls.Add(this.label3);
			this.grpbxTolerances.Location = new global::System.Drawing.Point(216, 35);
			this.grpbxTolerances.Name = "grpbxTolerances";
			this.grpbxTolerances.Size = new global::System.Drawing.Size(328, 108);
			this.grpbxTolerances.TabIndex = 5;
			this.grpbxTolerances.TabStop = false;
			this.grpbxTolerances.Text = "Tolerance: ";
			this.txtEDMppmAccuracy.BackColor = global::System.Drawing.Color.FromArgb(255, 255, 192);
			this.txtEDMppmAccuracy.Location = new global::System.Drawing.Point(190, 73);
			this.txtEDMppmAccuracy.Name = "txtEDMppmAccuracy";
			this.txtEDMppmAccuracy.Size = new global::System.Drawing.Size(88, 20);
			this.txtEDMppmAccuracy.TabIndex = 5;
			this.txtEDMppmAccuracy.Text = "2";
			this.txtEDMppmAccuracy.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Center;
			this.txtEDMbaseAccuracy.BackColor = global::System.Drawing.Color.FromArgb(255, 255, 192);
			this.txtEDMbaseAccuracy.Location = new global::System.Drawing.Point(190, 47);
			this.txtEDMbaseAccuracy.Name = "txtEDMbaseAccuracy";
			this.txtEDMbaseAccuracy.Size = new global::System.Drawing.Size(88, 20);
			this.txtEDMbaseAccuracy.TabIndex = 4;
			this.txtEDMbaseAccuracy.Text = ".040";
			this.txtEDMbaseAccuracy.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Center;
			this.txtAngleAccuracy.BackColor = global::System.Drawing.Color.FromArgb(255, 255, 192);
			this.txtAngleAccuracy.Location = new global::System.Drawing.Point(190, 22);
			this.txtAngleAccuracy.Name = "txtAngleAccuracy";
			this.txtAngleAccuracy.Size = new global::System.Drawing.Size(88, 20);
			this.txtAngleAccuracy.TabIndex = 3;
			this.txtAngleAccuracy.Text = "1";
			this.txtAngleAccuracy.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Center;
			this.label5.AutoSize = true;
			this.label5.Location = new global::System.Drawing.Point(41, 76);
			this.label5.Name = "label5";
			this.label5.Size = new global::System.Drawing.Size(143, 13);
			this.label5.TabIndex = 2;
			this.label5.Text = "EDM PPM Accuracy (ppm) : ";
			this.label4.AutoSize = true;
			this.label4.Location = new global::System.Drawing.Point(41, 50);
			this.label4.Name = "label4";
			this.label4.Size = new global::System.Drawing.Size(143, 13);
			this.label4.TabIndex = 1;
			this.label4.Text = "EDM base Accuracy (inch) : ";
			this.label3.AutoSize = true;
			this.label3.Location = new global::System.Drawing.Point(37, 25);
			this.label3.Name = "label3";
			this.label3.Size = new global::System.Drawing.Size(147, 13);
			this.label3.TabIndex = 0;
			this.label3.Text = "ANGLE Accuracy (arc_sec) : ";
			this.label6.AutoSize = true;
			this.label6.Location = new global::System.Drawing.Point(24, 419);
			this.label6.Name = "label6";
			this.label6.Size = new global::System.Drawing.Size(44, 13);
			this.label6.TabIndex = 6;
			this.label6.Text = "COM #:";
			base.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new global::System.Drawing.Size(565, 450);
			base.Controls.Add(this.btnTestInstCom);
			base.Controls.Add(this.txtComNum);
			base.Controls.Add(this.label6);
			base.Controls.Add(this.grpbxTolerances);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.rtxtbxDetail);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.btnAccept);
			base.Controls.Add(this.lstbxInstruments);
			base.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
			base.Icon = (global::System.Drawing.Icon)componentResourceManager.GetObject("$this.Icon");
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmInstruments";
			this.Text = "Select Sensor Instrument:";
			base.FormClosed += new global::System.Windows.Forms.FormClosedEventHandler(this.frmInstruments_FormClosed);
			base.Load += new global::System.EventHandler(this.frmInstruments_Load);
			((global::System.ComponentModel.ISupportInitialize)this.slResizer1).EndInit();
			this.grpbxTolerances.ResumeLayout(false);
			this.grpbxTolerances.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		private global::System.Windows.Forms.ListBox lstbxInstruments;

		private global::System.Windows.Forms.Label label1;

		private global::Klik.Windows.Forms.SizeLib.v3.SLResizer slResizer1;

		private global::System.Windows.Forms.ToolTip toolTip1;

		private global::System.Windows.Forms.Label label2;

		private global::System.Windows.Forms.RichTextBox rtxtbxDetail;

		private global::System.Windows.Forms.Label label5;

		private global::System.Windows.Forms.Label label4;

		private global::System.Windows.Forms.Label label3;

		private global::System.Windows.Forms.TextBox txtEDMppmAccuracy;

		private global::System.Windows.Forms.TextBox txtEDMbaseAccuracy;

		private global::System.Windows.Forms.TextBox txtAngleAccuracy;

		private global::System.Windows.Forms.TextBox txtComNum;

		private global::System.Windows.Forms.Label label6;

		public global::System.Windows.Forms.Button btnAccept;

		public global::System.Windows.Forms.GroupBox grpbxTolerances;

		public global::System.Windows.Forms.Button btnTestInstCom;
	}
}
