using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using Microsoft.VisualBasic;
using System.Linq;
using System.Text;
using FileDbNs;
using FileDbEVBERA3;


namespace TelreTro
{
    public partial class frmOriFromFile
    {
	
	    // do not remove or modify; it is necessary for .NET Designer support
	    private System.ComponentModel.IContainer components = null;

	    // NOTE: The following procedure is required by the .NET Designer
	    // Do not modify it using the .NET Code Editor.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		
#region "Form Designer"

        

	    // component painted by form; above method required by .NET Designer support...
	    //   'component inherits same access as form...
	    private Klik.Windows.Forms.SizeLib.v3.SLResizer slResizer1;
	    private System.Windows.Forms.ToolTip toolTip1;
	    private System.Windows.Forms.OpenFileDialog openFileDialog1;
	    private System.Windows.Forms.Label lblDirections;
	    private System.Windows.Forms.Label lblFilespec;
	    private System.Windows.Forms.Button btnSelectFile;
	    private System.Windows.Forms.Button btnCalculate;


	private void InitializeComponent()
	{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOriFromFile));
            this.slResizer1 = new Klik.Windows.Forms.SizeLib.v3.SLResizer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblFilespec = new System.Windows.Forms.Label();
            this.btnSelectFile = new System.Windows.Forms.Button();
            this.btnCalculate = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.lblDirections = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.slResizer1)).BeginInit();
            this.SuspendLayout();
            // 
            // slResizer1
            // 
            this.slResizer1.MainContainer = this;
            this.slResizer1.MainContainerStartSize = new System.Drawing.Size(424, 191);
            // 
            // lblFilespec
            // 
            this.lblFilespec.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblFilespec.Location = new System.Drawing.Point(140, 108);
            this.lblFilespec.Name = "lblFilespec";
            this.lblFilespec.Size = new System.Drawing.Size(266, 25);
            this.lblFilespec.TabIndex = 3;
            this.lblFilespec.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.lblFilespec, "the selected filespec");
            this.lblFilespec.UseCompatibleTextRendering = true;
            // 
            // btnSelectFile
            // 
            this.btnSelectFile.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.btnSelectFile.Location = new System.Drawing.Point(16, 107);
            this.btnSelectFile.Name = "btnSelectFile";
            this.btnSelectFile.Size = new System.Drawing.Size(112, 27);
            this.btnSelectFile.TabIndex = 2;
            this.btnSelectFile.Text = "Select DesignFile";
            this.toolTip1.SetToolTip(this.btnSelectFile, "select the \'Design File\'");
            this.btnSelectFile.UseVisualStyleBackColor = false;
            this.btnSelectFile.Click += new System.EventHandler(this.btnSelectFile_Click);
            // 
            // btnCalculate
            // 
            this.btnCalculate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.btnCalculate.Location = new System.Drawing.Point(140, 157);
            this.btnCalculate.Name = "btnCalculate";
            this.btnCalculate.Size = new System.Drawing.Size(112, 27);
            this.btnCalculate.TabIndex = 4;
            this.btnCalculate.Text = "Calculate";
            this.toolTip1.SetToolTip(this.btnCalculate, "Calculate the Transform");
            this.btnCalculate.UseVisualStyleBackColor = false;
            this.btnCalculate.Click += new System.EventHandler(this.btnCalculate_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // lblDirections
            // 
            this.lblDirections.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblDirections.Location = new System.Drawing.Point(16, 9);
            this.lblDirections.Name = "lblDirections";
            this.lblDirections.Size = new System.Drawing.Size(391, 88);
            this.lblDirections.TabIndex = 0;
            this.lblDirections.Text = resources.GetString("lblDirections.Text");
            // 
            // frmOriFromFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 191);
            this.Controls.Add(this.btnCalculate);
            this.Controls.Add(this.lblFilespec);
            this.Controls.Add(this.btnSelectFile);
            this.Controls.Add(this.lblDirections);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOriFromFile";
            this.Text = "Frame from Design File:";
            this.Load += new System.EventHandler(this.frmOriFromFile_Load);
            ((System.ComponentModel.ISupportInitialize)(this.slResizer1)).EndInit();
            this.ResumeLayout(false);

	}

#endregion
    }
}
