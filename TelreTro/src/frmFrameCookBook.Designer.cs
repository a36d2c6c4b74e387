namespace TelreTro
{
    partial class frmFrameCookBook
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblDirections = new System.Windows.Forms.Label();
            this.btnFrameType = new System.Windows.Forms.Button();
            this.lblFrameType = new System.Windows.Forms.Label();
            this.btnCreate = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblDirections
            // 
            this.lblDirections.Location = new System.Drawing.Point(12, 9);
            this.lblDirections.Name = "lblDirections";
            this.lblDirections.Size = new System.Drawing.Size(400, 70);
            this.lblDirections.TabIndex = 0;
            this.lblDirections.Text = "1.  [Frame Type]  select the construction method.\r\n" +
                "2.  [Create Frame]  pick the points @ the Active Station;\r\n" +
                "      SC2 & OBJ: then enter each point's object coordinates.\r\n" +
                "3.  Review the fit, then name the new Frame.";
            // 
            // btnFrameType
            // 
            this.btnFrameType.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.btnFrameType.Location = new System.Drawing.Point(12, 84);
            this.btnFrameType.Name = "btnFrameType";
            this.btnFrameType.Size = new System.Drawing.Size(110, 28);
            this.btnFrameType.TabIndex = 1;
            this.btnFrameType.Text = "Frame Type";
            this.toolTip1.SetToolTip(this.btnFrameType, "select VT1, PL1, SC2, PLP or OBJ");
            this.btnFrameType.UseVisualStyleBackColor = false;
            this.btnFrameType.Click += new System.EventHandler(this.btnFrameType_Click);
            // 
            // lblFrameType
            // 
            this.lblFrameType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblFrameType.Location = new System.Drawing.Point(12, 120);
            this.lblFrameType.Name = "lblFrameType";
            this.lblFrameType.Size = new System.Drawing.Size(400, 80);
            this.lblFrameType.TabIndex = 2;
            // 
            // btnCreate
            // 
            this.btnCreate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.btnCreate.Enabled = false;
            this.btnCreate.Location = new System.Drawing.Point(134, 84);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(110, 28);
            this.btnCreate.TabIndex = 3;
            this.btnCreate.Text = "Create Frame";
            this.toolTip1.SetToolTip(this.btnCreate, "pick points, calculate & save the Frame");
            this.btnCreate.UseVisualStyleBackColor = false;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(332, 210);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 28);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Close";
            // 
            // frmFrameCookBook
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(424, 248);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.lblFrameType);
            this.Controls.Add(this.btnFrameType);
            this.Controls.Add(this.lblDirections);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFrameCookBook";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Frame CookBook:";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label lblDirections;
        private System.Windows.Forms.Button btnFrameType;
        private System.Windows.Forms.Label lblFrameType;
        private System.Windows.Forms.Button btnCreate;
        private System.Windows.Forms.Button btnClose;
    }
}
