namespace FrameTypeDLL
{
    partial class frmFrameType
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFrameType));
            this.picbxVT1 = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.txtFrameSelected = new System.Windows.Forms.TextBox();
            this.picbxPL1 = new System.Windows.Forms.PictureBox();
            this.picbxSC2 = new System.Windows.Forms.PictureBox();
            this.picbxPLP = new System.Windows.Forms.PictureBox();
            this.picbxOBJ = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.chkbxVT1 = new System.Windows.Forms.CheckBox();
            this.chkbxPL1 = new System.Windows.Forms.CheckBox();
            this.chkbxSC2 = new System.Windows.Forms.CheckBox();
            this.chkbxPLP = new System.Windows.Forms.CheckBox();
            this.chkbxOBJ = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.picbxVT1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbxPL1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbxSC2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbxPLP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbxOBJ)).BeginInit();
            this.SuspendLayout();
            // 
            // picbxVT1
            // 
            this.picbxVT1.BackColor = System.Drawing.Color.White;
            this.picbxVT1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picbxVT1.Image = ((System.Drawing.Image)(resources.GetObject("picbxVT1.Image")));
            this.picbxVT1.Location = new System.Drawing.Point(28, 12);
            this.picbxVT1.Name = "picbxVT1";
            this.picbxVT1.Size = new System.Drawing.Size(215, 188);
            this.picbxVT1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picbxVT1.TabIndex = 0;
            this.picbxVT1.TabStop = false;
            this.picbxVT1.Click += new System.EventHandler(this.picbxVT1_Click);
            this.picbxVT1.MouseLeave += new System.EventHandler(this.picbxVT1_MouseLeave);
            this.picbxVT1.MouseHover += new System.EventHandler(this.picbxVT1_MouseHover);
            // 
            // toolTip1
            // 
            this.toolTip1.Active = false;
            this.toolTip1.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTip1_Popup);
            // 
            // txtFrameSelected
            // 
            this.txtFrameSelected.BackColor = System.Drawing.Color.Yellow;
            this.txtFrameSelected.Location = new System.Drawing.Point(662, 219);
            this.txtFrameSelected.Name = "txtFrameSelected";
            this.txtFrameSelected.ReadOnly = true;
            this.txtFrameSelected.Size = new System.Drawing.Size(94, 23);
            this.txtFrameSelected.TabIndex = 6;
            this.toolTip1.SetToolTip(this.txtFrameSelected, "User selected Frame via DBL-CLICK");
            this.txtFrameSelected.WordWrap = false;
            // 
            // picbxPL1
            // 
            this.picbxPL1.BackColor = System.Drawing.Color.White;
            this.picbxPL1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picbxPL1.Image = ((System.Drawing.Image)(resources.GetObject("picbxPL1.Image")));
            this.picbxPL1.Location = new System.Drawing.Point(283, 12);
            this.picbxPL1.Name = "picbxPL1";
            this.picbxPL1.Size = new System.Drawing.Size(222, 188);
            this.picbxPL1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picbxPL1.TabIndex = 1;
            this.picbxPL1.TabStop = false;
            this.picbxPL1.Click += new System.EventHandler(this.picbxPL1_Click);
            this.picbxPL1.MouseLeave += new System.EventHandler(this.picbxPL1_MouseLeave);
            this.picbxPL1.MouseHover += new System.EventHandler(this.picbxPL1_MouseHover);
            // 
            // picbxSC2
            // 
            this.picbxSC2.BackColor = System.Drawing.Color.White;
            this.picbxSC2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picbxSC2.Image = ((System.Drawing.Image)(resources.GetObject("picbxSC2.Image")));
            this.picbxSC2.Location = new System.Drawing.Point(541, 12);
            this.picbxSC2.Name = "picbxSC2";
            this.picbxSC2.Size = new System.Drawing.Size(215, 188);
            this.picbxSC2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picbxSC2.TabIndex = 2;
            this.picbxSC2.TabStop = false;
            this.picbxSC2.Click += new System.EventHandler(this.picbxSC2_Click);
            this.picbxSC2.MouseLeave += new System.EventHandler(this.picbxSC2_MouseLeave_1);
            this.picbxSC2.MouseHover += new System.EventHandler(this.picbxSC2_MouseHover_1);
            // 
            // picbxPLP
            // 
            this.picbxPLP.BackColor = System.Drawing.Color.White;
            this.picbxPLP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picbxPLP.Image = ((System.Drawing.Image)(resources.GetObject("picbxPLP.Image")));
            this.picbxPLP.Location = new System.Drawing.Point(28, 214);
            this.picbxPLP.Name = "picbxPLP";
            this.picbxPLP.Size = new System.Drawing.Size(215, 188);
            this.picbxPLP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picbxPLP.TabIndex = 3;
            this.picbxPLP.TabStop = false;
            this.picbxPLP.Click += new System.EventHandler(this.picbxPLP_Click);
            this.picbxPLP.MouseLeave += new System.EventHandler(this.picbxPLP_MouseLeave);
            this.picbxPLP.MouseHover += new System.EventHandler(this.picbxPLP_MouseHover);
            // 
            // picbxOBJ
            // 
            this.picbxOBJ.BackColor = System.Drawing.Color.White;
            this.picbxOBJ.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picbxOBJ.Image = ((System.Drawing.Image)(resources.GetObject("picbxOBJ.Image")));
            this.picbxOBJ.Location = new System.Drawing.Point(283, 214);
            this.picbxOBJ.Name = "picbxOBJ";
            this.picbxOBJ.Size = new System.Drawing.Size(222, 188);
            this.picbxOBJ.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picbxOBJ.TabIndex = 4;
            this.picbxOBJ.TabStop = false;
            this.picbxOBJ.Click += new System.EventHandler(this.picbxOBJ_Click);
            this.picbxOBJ.MouseLeave += new System.EventHandler(this.picbxOBJ_MouseLeave);
            this.picbxOBJ.MouseHover += new System.EventHandler(this.picbxOBJ_MouseHover);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(520, 274);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(258, 75);
            this.label1.TabIndex = 5;
            this.label1.Text = "HOVER    mouse over graphic for Info. \r\n\r\nCLICK      graphic for Zoom View. \r\n\r\nCHECK    check box @ graphic to Select Frame. ";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(550, 222);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(106, 15);
            this.label2.TabIndex = 7;
            this.label2.Text = "Frame SELECTED =";
            // 
            // chkbxVT1
            // 
            this.chkbxVT1.AutoSize = true;
            this.chkbxVT1.BackColor = System.Drawing.Color.Yellow;
            this.chkbxVT1.Location = new System.Drawing.Point(198, 181);
            this.chkbxVT1.Name = "chkbxVT1";
            this.chkbxVT1.Size = new System.Drawing.Size(45, 19);
            this.chkbxVT1.TabIndex = 8;
            this.chkbxVT1.Text = "VT1";
            this.chkbxVT1.UseVisualStyleBackColor = false;
            this.chkbxVT1.CheckedChanged += new System.EventHandler(this.chkbxVT1_CheckedChanged);
            // 
            // chkbxPL1
            // 
            this.chkbxPL1.AutoSize = true;
            this.chkbxPL1.BackColor = System.Drawing.Color.Yellow;
            this.chkbxPL1.Location = new System.Drawing.Point(460, 181);
            this.chkbxPL1.Name = "chkbxPL1";
            this.chkbxPL1.Size = new System.Drawing.Size(45, 19);
            this.chkbxPL1.TabIndex = 9;
            this.chkbxPL1.Text = "PL1";
            this.chkbxPL1.UseVisualStyleBackColor = false;
            this.chkbxPL1.CheckedChanged += new System.EventHandler(this.chkbxPL1_CheckedChanged);
            // 
            // chkbxSC2
            // 
            this.chkbxSC2.AutoSize = true;
            this.chkbxSC2.BackColor = System.Drawing.Color.Yellow;
            this.chkbxSC2.Location = new System.Drawing.Point(710, 181);
            this.chkbxSC2.Name = "chkbxSC2";
            this.chkbxSC2.Size = new System.Drawing.Size(46, 19);
            this.chkbxSC2.TabIndex = 10;
            this.chkbxSC2.Text = "SC2";
            this.chkbxSC2.UseVisualStyleBackColor = false;
            this.chkbxSC2.CheckedChanged += new System.EventHandler(this.chkbxSC2_CheckedChanged);
            // 
            // chkbxPLP
            // 
            this.chkbxPLP.AutoSize = true;
            this.chkbxPLP.BackColor = System.Drawing.Color.Yellow;
            this.chkbxPLP.Location = new System.Drawing.Point(197, 383);
            this.chkbxPLP.Name = "chkbxPLP";
            this.chkbxPLP.Size = new System.Drawing.Size(46, 19);
            this.chkbxPLP.TabIndex = 11;
            this.chkbxPLP.Text = "PLP";
            this.chkbxPLP.UseVisualStyleBackColor = false;
            this.chkbxPLP.CheckedChanged += new System.EventHandler(this.chkbxPLP_CheckedChanged);
            // 
            // chkbxOBJ
            // 
            this.chkbxOBJ.AutoSize = true;
            this.chkbxOBJ.BackColor = System.Drawing.Color.Yellow;
            this.chkbxOBJ.Location = new System.Drawing.Point(459, 383);
            this.chkbxOBJ.Name = "chkbxOBJ";
            this.chkbxOBJ.Size = new System.Drawing.Size(46, 19);
            this.chkbxOBJ.TabIndex = 12;
            this.chkbxOBJ.Text = "OBJ";
            this.chkbxOBJ.UseVisualStyleBackColor = false;
            this.chkbxOBJ.CheckedChanged += new System.EventHandler(this.chkbxOBJ_CheckedChanged);
            // 
            // frmFrameType
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(790, 418);
            this.Controls.Add(this.chkbxOBJ);
            this.Controls.Add(this.chkbxPLP);
            this.Controls.Add(this.chkbxSC2);
            this.Controls.Add(this.chkbxPL1);
            this.Controls.Add(this.chkbxVT1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtFrameSelected);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.picbxOBJ);
            this.Controls.Add(this.picbxPLP);
            this.Controls.Add(this.picbxSC2);
            this.Controls.Add(this.picbxPL1);
            this.Controls.Add(this.picbxVT1);
            this.MinimizeBox = false;
            this.Name = "frmFrameType";
            this.Text = "Frame Type:";
            this.Load += new System.EventHandler(this.frmFrameType_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picbxVT1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbxPL1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbxSC2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbxPLP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbxOBJ)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox picbxVT1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.PictureBox picbxPL1;
        private System.Windows.Forms.PictureBox picbxSC2;
        private System.Windows.Forms.PictureBox picbxPLP;
        private System.Windows.Forms.PictureBox picbxOBJ;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFrameSelected;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox chkbxVT1;
        private System.Windows.Forms.CheckBox chkbxPL1;
        private System.Windows.Forms.CheckBox chkbxSC2;
        private System.Windows.Forms.CheckBox chkbxPLP;
        private System.Windows.Forms.CheckBox chkbxOBJ;
    }
}
