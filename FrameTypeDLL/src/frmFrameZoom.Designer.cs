namespace FrameTypeDLL
{
    partial class frmFrameZoom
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFrameZoom));
            this.picbxZOOM = new System.Windows.Forms.PictureBox();
            this.toolTipZOOM = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.picbxZOOM)).BeginInit();
            this.SuspendLayout();
            // 
            // picbxZOOM
            // 
            this.picbxZOOM.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picbxZOOM.BackgroundImage")));
            this.picbxZOOM.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picbxZOOM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picbxZOOM.Location = new System.Drawing.Point(0, 0);
            this.picbxZOOM.Name = "picbxZOOM";
            this.picbxZOOM.Size = new System.Drawing.Size(800, 448);
            this.picbxZOOM.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picbxZOOM.TabIndex = 0;
            this.picbxZOOM.TabStop = false;
            this.picbxZOOM.Click += new System.EventHandler(this.picbxZOOM_Click);
            this.picbxZOOM.MouseHover += new System.EventHandler(this.picbxZOOM_MouseHover);
            // 
            // frmFrameZoom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 448);
            this.Controls.Add(this.picbxZOOM);
            this.Name = "frmFrameZoom";
            this.Text = "Frame Zoom:";
            this.MouseHover += new System.EventHandler(this.frmFrameZoom_MouseHover);
            ((System.ComponentModel.ISupportInitialize)(this.picbxZOOM)).EndInit();
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.PictureBox picbxZOOM;
        public System.Windows.Forms.ToolTip toolTipZOOM;
    }
}
