namespace TelreTro
{
    partial class frmTelreTro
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTelreTro));
            Klik.Windows.Forms.SizeLib.v3.SLControl sLControl1 = new Klik.Windows.Forms.SizeLib.v3.SLControl();
            Klik.Windows.Forms.SizeLib.v3.SLControl sLControl2 = new Klik.Windows.Forms.SizeLib.v3.SLControl();
            Klik.Windows.Forms.SizeLib.v3.SLControl sLControl3 = new Klik.Windows.Forms.SizeLib.v3.SLControl();
            Klik.Windows.Forms.SizeLib.v3.SLControl sLControl4 = new Klik.Windows.Forms.SizeLib.v3.SLControl();
            Klik.Windows.Forms.SizeLib.v3.SLControl sLControl5 = new Klik.Windows.Forms.SizeLib.v3.SLControl();
            Klik.Windows.Forms.SizeLib.v3.SLControl sLControl6 = new Klik.Windows.Forms.SizeLib.v3.SLControl();
            Klik.Windows.Forms.SizeLib.v3.SLControl sLControl7 = new Klik.Windows.Forms.SizeLib.v3.SLControl();
            Klik.Windows.Forms.SizeLib.v3.SLControl sLControl8 = new Klik.Windows.Forms.SizeLib.v3.SLControl();
            Klik.Windows.Forms.SizeLib.v3.SLControl sLControl9 = new Klik.Windows.Forms.SizeLib.v3.SLControl();
            Klik.Windows.Forms.SizeLib.v3.SLControl sLControl10 = new Klik.Windows.Forms.SizeLib.v3.SLControl();
            Klik.Windows.Forms.SizeLib.v3.SLControl sLControl11 = new Klik.Windows.Forms.SizeLib.v3.SLControl();
            this.label5 = new System.Windows.Forms.Label();
            this.lblComNum = new System.Windows.Forms.Label();
            this.lblAccuracy = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblSensor = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblActiveFrame = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblActiveStation = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.mnustrTelreTro = new System.Windows.Forms.MenuStrip();
            this.ProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DrpDnMenu_FileOpenFile = new System.Windows.Forms.ToolStripMenuItem();
            this.DrpDnMenu_SaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.DrpDnMenu_Instrument = new System.Windows.Forms.ToolStripMenuItem();
            this.DrpDnMenu_InstrumentSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.DrpDnMenu_InstrumentTestCom = new System.Windows.Forms.ToolStripMenuItem();
            this.frameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DrpDnMenu_Activate = new System.Windows.Forms.ToolStripMenuItem();
            this.DrpDnMenu_FrameCreate = new System.Windows.Forms.ToolStripMenuItem();
            this.commonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DrpDnMenu_FrameCreateCookBook = new System.Windows.Forms.ToolStripMenuItem();
            this.fromFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.designFILEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.existingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.measureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DrpDnMenu_Measure = new System.Windows.Forms.ToolStripMenuItem();
            this.analysisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pointsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataBaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.entitiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.entityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pointToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.AVERAGEpointToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.lineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LINEfromPointsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.surfaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PLANEbestfitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fromPointsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.circleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fromPointsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.fromPtsRToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.projectionToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ptOnLineToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ptOnPlaneToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.intersectionToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.linePlaneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modifyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vectorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reverseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.distanceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pointsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.pointsToLineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pointsToPlaneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.angleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.linesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.howToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scientificNotationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setupInstrumentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createFrameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.shaftCLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fiducialsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.slResizer1 = new Klik.Windows.Forms.SizeLib.v3.SLResizer(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblCMUunits = new System.Windows.Forms.Label();
            this.lblCMU = new System.Windows.Forms.Label();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnustrTelreTro.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.slResizer1)).BeginInit();
            this.SuspendLayout();
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(178, 77);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(48, 16);
            this.label5.TabIndex = 10;
            this.label5.Text = "COM#:";
            // 
            // lblComNum
            // 
            this.lblComNum.BackColor = System.Drawing.Color.DarkGray;
            this.lblComNum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblComNum.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblComNum.ForeColor = System.Drawing.SystemColors.Window;
            this.lblComNum.Location = new System.Drawing.Point(234, 71);
            this.lblComNum.Name = "lblComNum";
            this.lblComNum.Size = new System.Drawing.Size(65, 27);
            this.lblComNum.TabIndex = 9;
            this.lblComNum.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.lblComNum, "Integer representing your pc COM # for which sensor is connected. \r\nRef your comput" +
        "er\'s DeviceManager for a listing of available COM#\'s. \r\nDesignate via Select @ |" +
        "Sensor|. \r\n");
            this.lblComNum.TextChanged += new System.EventHandler(this.lblComNum_TextChanged);
            // 
            // lblAccuracy
            // 
            this.lblAccuracy.BackColor = System.Drawing.Color.Gray;
            this.lblAccuracy.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblAccuracy.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAccuracy.ForeColor = System.Drawing.SystemColors.Window;
            this.lblAccuracy.Location = new System.Drawing.Point(398, 44);
            this.lblAccuracy.Name = "lblAccuracy";
            this.lblAccuracy.Size = new System.Drawing.Size(218, 27);
            this.lblAccuracy.TabIndex = 8;
            this.lblAccuracy.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.lblAccuracy, "Angle_Accuracy (sec), \r\nEDM_base_Accuracy (inch), \r\nEDM_ppm_Accuracy (ppm).\r\nSelect @" +
        " [Sensor].");
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(322, 49);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(70, 16);
            this.label4.TabIndex = 7;
            this.label4.Text = "Accuracy: ";
            // 
            // lblSensor
            // 
            this.lblSensor.BackColor = System.Drawing.Color.Gray;
            this.lblSensor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblSensor.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSensor.ForeColor = System.Drawing.SystemColors.Window;
            this.lblSensor.Location = new System.Drawing.Point(112, 44);
            this.lblSensor.Name = "lblSensor";
            this.lblSensor.Size = new System.Drawing.Size(187, 27);
            this.lblSensor.TabIndex = 6;
            this.lblSensor.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.lblSensor, " Instrument to use for Measurement.\r\nSelect @ [Sensor].");
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(32, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 16);
            this.label3.TabIndex = 5;
            this.label3.Text = "Instrument: ";
            // 
            // lblActiveFrame
            // 
            this.lblActiveFrame.BackColor = System.Drawing.Color.Gray;
            this.lblActiveFrame.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblActiveFrame.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblActiveFrame.ForeColor = System.Drawing.SystemColors.Window;
            this.lblActiveFrame.Location = new System.Drawing.Point(112, 162);
            this.lblActiveFrame.Name = "lblActiveFrame";
            this.lblActiveFrame.Size = new System.Drawing.Size(504, 27);
            this.lblActiveFrame.TabIndex = 4;
            this.lblActiveFrame.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.lblActiveFrame, "the Active Axes for which measurement coordinates are calculated.\r\nselect @ [Frame" +
        "].");
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(14, 168);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "Active Frame:";
            // 
            // lblActiveStation
            // 
            this.lblActiveStation.BackColor = System.Drawing.Color.Gray;
            this.lblActiveStation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblActiveStation.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblActiveStation.ForeColor = System.Drawing.SystemColors.Window;
            this.lblActiveStation.Location = new System.Drawing.Point(112, 126);
            this.lblActiveStation.Name = "lblActiveStation";
            this.lblActiveStation.Size = new System.Drawing.Size(65, 27);
            this.lblActiveStation.TabIndex = 2;
            this.lblActiveStation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.lblActiveStation, resources.GetString("lblActiveStation.ToolTip"));
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(14, 132);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Active Station:";
            // 
            // mnustrTelreTro
            // 
            this.mnustrTelreTro.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mnustrTelreTro.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ProjectToolStripMenuItem,
            this.frameToolStripMenuItem,
            this.measureToolStripMenuItem,
            this.analysisToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.mnustrTelreTro.Location = new System.Drawing.Point(0, 0);
            this.mnustrTelreTro.Name = "mnustrTelreTro";
            this.mnustrTelreTro.Size = new System.Drawing.Size(637, 33);
            this.mnustrTelreTro.TabIndex = 0;
            this.mnustrTelreTro.Text = "menuStrip1";
            // 
            // ProjectToolStripMenuItem
            // 
            this.ProjectToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DrpDnMenu_FileOpenFile,
            this.DrpDnMenu_SaveAs,
            this.toolStripSeparator1,
            this.importToolStripMenuItem,
            this.toolStripSeparator2,
            this.DrpDnMenu_Instrument});
            this.ProjectToolStripMenuItem.Name = "ProjectToolStripMenuItem";
            this.ProjectToolStripMenuItem.Size = new System.Drawing.Size(83, 29);
            this.ProjectToolStripMenuItem.Text = "&Project";
            // 
            // DrpDnMenu_FileOpenFile
            // 
            this.DrpDnMenu_FileOpenFile.Name = "DrpDnMenu_FileOpenFile";
            this.DrpDnMenu_FileOpenFile.Size = new System.Drawing.Size(180, 30);
            this.DrpDnMenu_FileOpenFile.Text = "Open file";
            this.DrpDnMenu_FileOpenFile.ToolTipText = "select DataBase file (.3DB) to access/use for subject project.";
            this.DrpDnMenu_FileOpenFile.Click += new System.EventHandler(this.DrpDnMenu_FileOpenFile_Click);
            // 
            // DrpDnMenu_SaveAs
            // 
            this.DrpDnMenu_SaveAs.Name = "DrpDnMenu_SaveAs";
            this.DrpDnMenu_SaveAs.Size = new System.Drawing.Size(180, 30);
            this.DrpDnMenu_SaveAs.Text = "SaveAs";
            this.DrpDnMenu_SaveAs.ToolTipText = "Save a COPY of present projest DataBase";
            this.DrpDnMenu_SaveAs.Click += new System.EventHandler(this.DrpDnMenu_SaveAs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(177, 6);
            // 
            // DrpDnMenu_Instrument
            // 
            this.DrpDnMenu_Instrument.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DrpDnMenu_InstrumentSelect,
            this.DrpDnMenu_InstrumentTestCom});
            this.DrpDnMenu_Instrument.Name = "DrpDnMenu_Instrument";
            this.DrpDnMenu_Instrument.Size = new System.Drawing.Size(180, 30);
            this.DrpDnMenu_Instrument.Text = "Instrument";
            // 
            // DrpDnMenu_InstrumentSelect
            // 
            this.DrpDnMenu_InstrumentSelect.Name = "DrpDnMenu_InstrumentSelect";
            this.DrpDnMenu_InstrumentSelect.Size = new System.Drawing.Size(180, 30);
            this.DrpDnMenu_InstrumentSelect.Text = "Select";
            this.DrpDnMenu_InstrumentSelect.Click += new System.EventHandler(this.selectToolStripMenuItem_Click);
            // 
            // DrpDnMenu_InstrumentTestCom
            // 
            this.DrpDnMenu_InstrumentTestCom.Name = "DrpDnMenu_InstrumentTestCom";
            this.DrpDnMenu_InstrumentTestCom.Size = new System.Drawing.Size(180, 30);
            this.DrpDnMenu_InstrumentTestCom.Text = "Test Com";
            this.DrpDnMenu_InstrumentTestCom.Click += new System.EventHandler(this.testComToolStripMenuItem_Click);
            // 
            // frameToolStripMenuItem
            // 
            this.frameToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DrpDnMenu_Activate,
            this.DrpDnMenu_FrameCreate,
            this.existingToolStripMenuItem});
            this.frameToolStripMenuItem.Name = "frameToolStripMenuItem";
            this.frameToolStripMenuItem.Size = new System.Drawing.Size(76, 29);
            this.frameToolStripMenuItem.Text = "&Frame";
            this.frameToolStripMenuItem.Click += new System.EventHandler(this.frameToolStripMenuItem_Click);
            // 
            // DrpDnMenu_Activate
            // 
            this.DrpDnMenu_Activate.Name = "DrpDnMenu_Activate";
            this.DrpDnMenu_Activate.Size = new System.Drawing.Size(151, 30);
            this.DrpDnMenu_Activate.Text = "Activate";
            this.DrpDnMenu_Activate.ToolTipText = "Select Frame to make active.";
            this.DrpDnMenu_Activate.Click += new System.EventHandler(this.DrpDnMenu_Activate_Click);
            // 
            // DrpDnMenu_FrameCreate
            // 
            this.DrpDnMenu_FrameCreate.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.commonToolStripMenuItem,
            this.DrpDnMenu_FrameCreateCookBook,
            this.fromFileToolStripMenuItem});
            this.DrpDnMenu_FrameCreate.Name = "DrpDnMenu_FrameCreate";
            this.DrpDnMenu_FrameCreate.Size = new System.Drawing.Size(151, 30);
            this.DrpDnMenu_FrameCreate.Text = "Create";
            this.DrpDnMenu_FrameCreate.ToolTipText = "Create an XYZ Axes System.";
            this.DrpDnMenu_FrameCreate.Click += new System.EventHandler(this.createToolStripMenuItem_Click);
            // 
            // commonToolStripMenuItem
            // 
            this.commonToolStripMenuItem.Name = "commonToolStripMenuItem";
            this.commonToolStripMenuItem.Size = new System.Drawing.Size(202, 30);
            this.commonToolStripMenuItem.Text = "Transform";
            this.commonToolStripMenuItem.ToolTipText = "Manually produce Transformations between:\r\nStations & Frames.\r\nThis allows user to " +
    "review/reject point fits, else \r\nAuto Transforms are produced by TelreTro.";
            this.commonToolStripMenuItem.Click += new System.EventHandler(this.commonToolStripMenuItem_Click);
            // 
            // DrpDnMenu_FrameCreateCookBook
            // 
            this.DrpDnMenu_FrameCreateCookBook.Name = "DrpDnMenu_FrameCreateCookBook";
            this.DrpDnMenu_FrameCreateCookBook.Size = new System.Drawing.Size(202, 30);
            this.DrpDnMenu_FrameCreateCookBook.Text = "CookBook";
            this.DrpDnMenu_FrameCreateCookBook.ToolTipText = "Frame Wizard providing for construction of various Axes systems.";
            this.DrpDnMenu_FrameCreateCookBook.Click += new System.EventHandler(this.DrpDnMenu_FrameCreateCookBook_Click);
            // 
            // fromFileToolStripMenuItem
            // 
            this.fromFileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.designFILEToolStripMenuItem});
            this.fromFileToolStripMenuItem.Name = "fromFileToolStripMenuItem";
            this.fromFileToolStripMenuItem.Size = new System.Drawing.Size(202, 30);
            this.fromFileToolStripMenuItem.Text = "from Fiducials";
            this.fromFileToolStripMenuItem.ToolTipText = "Orient measured points to specified coordinates;\r\nFits offered via \'Best-Fit\' Optim" +
    "izations; \r\n3 or more not co-linear points typically required. ";
            // 
            // designFILEToolStripMenuItem
            // 
            this.designFILEToolStripMenuItem.Name = "designFILEToolStripMenuItem";
            this.designFILEToolStripMenuItem.Size = new System.Drawing.Size(180, 30);
            this.designFILEToolStripMenuItem.Text = "Design FILE";
            this.designFILEToolStripMenuItem.ToolTipText = "Select a File containing the subject \'Design\' coordinates.";
            this.designFILEToolStripMenuItem.Click += new System.EventHandler(this.designFILEToolStripMenuItem_Click);
            // 
            // existingToolStripMenuItem
            // 
            this.existingToolStripMenuItem.Name = "existingToolStripMenuItem";
            this.existingToolStripMenuItem.Size = new System.Drawing.Size(151, 30);
            this.existingToolStripMenuItem.Text = "Existing";
            this.existingToolStripMenuItem.ToolTipText = "Display Existing Frame points";
            this.existingToolStripMenuItem.Click += new System.EventHandler(this.existingToolStripMenuItem_Click);
            // 
            // measureToolStripMenuItem
            // 
            this.measureToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DrpDnMenu_Measure});
            this.measureToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.measureToolStripMenuItem.Name = "measureToolStripMenuItem";
            this.measureToolStripMenuItem.Size = new System.Drawing.Size(136, 29);
            this.measureToolStripMenuItem.Text = "&Measurement";
            // 
            // DrpDnMenu_Measure
            // 
            this.DrpDnMenu_Measure.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DrpDnMenu_Measure.Name = "DrpDnMenu_Measure";
            this.DrpDnMenu_Measure.Size = new System.Drawing.Size(157, 30);
            this.DrpDnMenu_Measure.Text = "Measure";
            this.DrpDnMenu_Measure.Click += new System.EventHandler(this.DrpDnMenu_Measure_Click);
            // 
            // analysisToolStripMenuItem
            // 
            this.analysisToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.testToolStripMenuItem,
            this.createToolStripMenuItem,
            this.distanceToolStripMenuItem,
            this.angleToolStripMenuItem});
            this.analysisToolStripMenuItem.Name = "analysisToolStripMenuItem";
            this.analysisToolStripMenuItem.Size = new System.Drawing.Size(92, 29);
            this.analysisToolStripMenuItem.Text = "&Analysis";
            this.analysisToolStripMenuItem.Click += new System.EventHandler(this.analysisToolStripMenuItem_Click);
            // 
            // testToolStripMenuItem
            // 
            this.testToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pointsToolStripMenuItem,
            this.dataBaseToolStripMenuItem,
            this.entitiesToolStripMenuItem});
            this.testToolStripMenuItem.Name = "testToolStripMenuItem";
            this.testToolStripMenuItem.Size = new System.Drawing.Size(156, 30);
            this.testToolStripMenuItem.Text = "View";
            this.testToolStripMenuItem.Click += new System.EventHandler(this.testToolStripMenuItem_Click);
            // 
            // pointsToolStripMenuItem
            // 
            this.pointsToolStripMenuItem.Name = "pointsToolStripMenuItem";
            this.pointsToolStripMenuItem.Size = new System.Drawing.Size(171, 30);
            this.pointsToolStripMenuItem.Text = "Point Data";
            this.pointsToolStripMenuItem.ToolTipText = "View Point Data";
            this.pointsToolStripMenuItem.Click += new System.EventHandler(this.PointsToolStripMenuItem_Click);
            // 
            // dataBaseToolStripMenuItem
            // 
            this.dataBaseToolStripMenuItem.Name = "dataBaseToolStripMenuItem";
            this.dataBaseToolStripMenuItem.Size = new System.Drawing.Size(171, 30);
            this.dataBaseToolStripMenuItem.Text = "DataBase";
            this.dataBaseToolStripMenuItem.Click += new System.EventHandler(this.dataBaseToolStripMenuItem_Click);
            // 
            // entitiesToolStripMenuItem
            // 
            this.entitiesToolStripMenuItem.Name = "entitiesToolStripMenuItem";
            this.entitiesToolStripMenuItem.Size = new System.Drawing.Size(171, 30);
            this.entitiesToolStripMenuItem.Text = "Entities";
            this.entitiesToolStripMenuItem.ToolTipText = "display listing of available entities per station.";
            this.entitiesToolStripMenuItem.Click += new System.EventHandler(this.entitiesToolStripMenuItem_Click);
            // 
            // createToolStripMenuItem
            // 
            this.createToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.entityToolStripMenuItem});
            this.createToolStripMenuItem.Name = "createToolStripMenuItem";
            this.createToolStripMenuItem.Size = new System.Drawing.Size(156, 30);
            this.createToolStripMenuItem.Text = "Create";
            // 
            // entityToolStripMenuItem
            // 
            this.entityToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pointToolStripMenuItem1,
            this.lineToolStripMenuItem,
            this.surfaceToolStripMenuItem,
            this.projectionToolStripMenuItem1,
            this.intersectionToolStripMenuItem1,
            this.modifyToolStripMenuItem});
            this.entityToolStripMenuItem.Name = "entityToolStripMenuItem";
            this.entityToolStripMenuItem.Size = new System.Drawing.Size(131, 30);
            this.entityToolStripMenuItem.Text = "Entity";
            this.entityToolStripMenuItem.Click += new System.EventHandler(this.entityToolStripMenuItem_Click);
            // 
            // pointToolStripMenuItem1
            // 
            this.pointToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AVERAGEpointToolStripMenuItem1});
            this.pointToolStripMenuItem1.Name = "pointToolStripMenuItem1";
            this.pointToolStripMenuItem1.Size = new System.Drawing.Size(183, 30);
            this.pointToolStripMenuItem1.Text = "Point";
            // 
            // AVERAGEpointToolStripMenuItem1
            // 
            this.AVERAGEpointToolStripMenuItem1.Name = "AVERAGEpointToolStripMenuItem1";
            this.AVERAGEpointToolStripMenuItem1.Size = new System.Drawing.Size(153, 30);
            this.AVERAGEpointToolStripMenuItem1.Text = "Average";
            this.AVERAGEpointToolStripMenuItem1.ToolTipText = "Create a Point that\'s the Average of Selected Points.";
            this.AVERAGEpointToolStripMenuItem1.Click += new System.EventHandler(this.AVERAGEpointToolStripMenuItem1_Click);
            // 
            // lineToolStripMenuItem
            // 
            this.lineToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LINEfromPointsToolStripMenuItem});
            this.lineToolStripMenuItem.Name = "lineToolStripMenuItem";
            this.lineToolStripMenuItem.Size = new System.Drawing.Size(183, 30);
            this.lineToolStripMenuItem.Text = "Line";
            // 
            // LINEfromPointsToolStripMenuItem
            // 
            this.LINEfromPointsToolStripMenuItem.Name = "LINEfromPointsToolStripMenuItem";
            this.LINEfromPointsToolStripMenuItem.Size = new System.Drawing.Size(180, 30);
            this.LINEfromPointsToolStripMenuItem.Text = "from Points";
            this.LINEfromPointsToolStripMenuItem.ToolTipText = "Create a Line from 2 or more Selected Points.";
            this.LINEfromPointsToolStripMenuItem.Click += new System.EventHandler(this.LINEfromPointsToolStripMenuItem_Click);
            // 
            // surfaceToolStripMenuItem
            // 
            this.surfaceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PLANEbestfitToolStripMenuItem,
            this.circleToolStripMenuItem});
            this.surfaceToolStripMenuItem.Name = "surfaceToolStripMenuItem";
            this.surfaceToolStripMenuItem.Size = new System.Drawing.Size(183, 30);
            this.surfaceToolStripMenuItem.Text = "Surface";
            // 
            // PLANEbestfitToolStripMenuItem
            // 
            this.PLANEbestfitToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fromPointsToolStripMenuItem});
            this.PLANEbestfitToolStripMenuItem.Name = "PLANEbestfitToolStripMenuItem";
            this.PLANEbestfitToolStripMenuItem.Size = new System.Drawing.Size(132, 30);
            this.PLANEbestfitToolStripMenuItem.Text = "Plane";
            this.PLANEbestfitToolStripMenuItem.Click += new System.EventHandler(this.PLANEbestfitToolStripMenuItem_Click);
            // 
            // fromPointsToolStripMenuItem
            // 
            this.fromPointsToolStripMenuItem.Name = "fromPointsToolStripMenuItem";
            this.fromPointsToolStripMenuItem.Size = new System.Drawing.Size(154, 30);
            this.fromPointsToolStripMenuItem.Text = "from Pts";
            this.fromPointsToolStripMenuItem.ToolTipText = "Fit Plane to selected points";
            this.fromPointsToolStripMenuItem.Click += new System.EventHandler(this.fromPointsToolStripMenuItem_Click);
            // 
            // circleToolStripMenuItem
            // 
            this.circleToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fromPointsToolStripMenuItem1,
            this.fromPtsRToolStripMenuItem});
            this.circleToolStripMenuItem.Name = "circleToolStripMenuItem";
            this.circleToolStripMenuItem.Size = new System.Drawing.Size(132, 30);
            this.circleToolStripMenuItem.Text = "Circle";
            // 
            // fromPointsToolStripMenuItem1
            // 
            this.fromPointsToolStripMenuItem1.Name = "fromPointsToolStripMenuItem1";
            this.fromPointsToolStripMenuItem1.Size = new System.Drawing.Size(172, 30);
            this.fromPointsToolStripMenuItem1.Text = "from Pts";
            this.fromPointsToolStripMenuItem1.ToolTipText = "Fit Circle to selected points";
            this.fromPointsToolStripMenuItem1.Click += new System.EventHandler(this.fromPointsToolStripMenuItem1_Click);
            // 
            // fromPtsRToolStripMenuItem
            // 
            this.fromPtsRToolStripMenuItem.Name = "fromPtsRToolStripMenuItem";
            this.fromPtsRToolStripMenuItem.Size = new System.Drawing.Size(172, 30);
            this.fromPtsRToolStripMenuItem.Text = "from Pts/R";
            this.fromPtsRToolStripMenuItem.ToolTipText = "Fit Circle to selected points and Radius";
            this.fromPtsRToolStripMenuItem.Click += new System.EventHandler(this.fromPtsRToolStripMenuItem_Click);
            // 
            // projectionToolStripMenuItem1
            // 
            this.projectionToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ptOnLineToolStripMenuItem1,
            this.ptOnPlaneToolStripMenuItem1});
            this.projectionToolStripMenuItem1.Name = "projectionToolStripMenuItem1";
            this.projectionToolStripMenuItem1.Size = new System.Drawing.Size(183, 30);
            this.projectionToolStripMenuItem1.Text = "Projection";
            // 
            // ptOnLineToolStripMenuItem1
            // 
            this.ptOnLineToolStripMenuItem1.Name = "ptOnLineToolStripMenuItem1";
            this.ptOnLineToolStripMenuItem1.Size = new System.Drawing.Size(180, 30);
            this.ptOnLineToolStripMenuItem1.Text = "Pt on Line";
            this.ptOnLineToolStripMenuItem1.ToolTipText = "Poject a selected Point on to a selected Line";
            this.ptOnLineToolStripMenuItem1.Click += new System.EventHandler(this.ptOnLineToolStripMenuItem1_Click);
            // 
            // ptOnPlaneToolStripMenuItem1
            // 
            this.ptOnPlaneToolStripMenuItem1.Name = "ptOnPlaneToolStripMenuItem1";
            this.ptOnPlaneToolStripMenuItem1.Size = new System.Drawing.Size(180, 30);
            this.ptOnPlaneToolStripMenuItem1.Text = "Pt on Plane";
            this.ptOnPlaneToolStripMenuItem1.ToolTipText = "Poject a selected Point on to a selected Plane";
            this.ptOnPlaneToolStripMenuItem1.Click += new System.EventHandler(this.ptOnPlaneToolStripMenuItem1_Click);
            // 
            // intersectionToolStripMenuItem1
            // 
            this.intersectionToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.linePlaneToolStripMenuItem});
            this.intersectionToolStripMenuItem1.Name = "intersectionToolStripMenuItem1";
            this.intersectionToolStripMenuItem1.Size = new System.Drawing.Size(183, 30);
            this.intersectionToolStripMenuItem1.Text = "Intersection";
            this.intersectionToolStripMenuItem1.Click += new System.EventHandler(this.intersectionToolStripMenuItem1_Click);
            // 
            // linePlaneToolStripMenuItem
            // 
            this.linePlaneToolStripMenuItem.Name = "linePlaneToolStripMenuItem";
            this.linePlaneToolStripMenuItem.Size = new System.Drawing.Size(183, 30);
            this.linePlaneToolStripMenuItem.Text = "Line / Plane";
            this.linePlaneToolStripMenuItem.Click += new System.EventHandler(this.linePlaneToolStripMenuItem_Click);
            // 
            // modifyToolStripMenuItem
            // 
            this.modifyToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.vectorToolStripMenuItem});
            this.modifyToolStripMenuItem.Name = "modifyToolStripMenuItem";
            this.modifyToolStripMenuItem.Size = new System.Drawing.Size(183, 30);
            this.modifyToolStripMenuItem.Text = "Modify";
            // 
            // vectorToolStripMenuItem
            // 
            this.vectorToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.reverseToolStripMenuItem});
            this.vectorToolStripMenuItem.Name = "vectorToolStripMenuItem";
            this.vectorToolStripMenuItem.Size = new System.Drawing.Size(138, 30);
            this.vectorToolStripMenuItem.Text = "Vector";
            // 
            // reverseToolStripMenuItem
            // 
            this.reverseToolStripMenuItem.Name = "reverseToolStripMenuItem";
            this.reverseToolStripMenuItem.Size = new System.Drawing.Size(148, 30);
            this.reverseToolStripMenuItem.Text = "Reverse";
            this.reverseToolStripMenuItem.ToolTipText = "create a new set of points {p. & v.} that are:\r\n  Reverse direction of an existin" +
    "g  p. & v. set";
            this.reverseToolStripMenuItem.Click += new System.EventHandler(this.reverseToolStripMenuItem_Click);
            // 
            // distanceToolStripMenuItem
            // 
            this.distanceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pointsToolStripMenuItem1,
            this.pointsToLineToolStripMenuItem,
            this.pointsToPlaneToolStripMenuItem});
            this.distanceToolStripMenuItem.Name = "distanceToolStripMenuItem";
            this.distanceToolStripMenuItem.Size = new System.Drawing.Size(156, 30);
            this.distanceToolStripMenuItem.Text = "Distance";
            // 
            // pointsToolStripMenuItem1
            // 
            this.pointsToolStripMenuItem1.Name = "pointsToolStripMenuItem1";
            this.pointsToolStripMenuItem1.Size = new System.Drawing.Size(209, 30);
            this.pointsToolStripMenuItem1.Text = "Points";
            this.pointsToolStripMenuItem1.ToolTipText = "Calculate Distance between selected Points.";
            this.pointsToolStripMenuItem1.Click += new System.EventHandler(this.pointsToolStripMenuItem1_Click);
            // 
            // pointsToLineToolStripMenuItem
            // 
            this.pointsToLineToolStripMenuItem.Name = "pointsToLineToolStripMenuItem";
            this.pointsToLineToolStripMenuItem.Size = new System.Drawing.Size(209, 30);
            this.pointsToLineToolStripMenuItem.Text = "Points to Line";
            this.pointsToLineToolStripMenuItem.ToolTipText = "Calculate Distance between selected Points & given Line.";
            this.pointsToLineToolStripMenuItem.Click += new System.EventHandler(this.pointsToLineToolStripMenuItem_Click);
            // 
            // pointsToPlaneToolStripMenuItem
            // 
            this.pointsToPlaneToolStripMenuItem.Name = "pointsToPlaneToolStripMenuItem";
            this.pointsToPlaneToolStripMenuItem.Size = new System.Drawing.Size(209, 30);
            this.pointsToPlaneToolStripMenuItem.Text = "Points to Plane";
            this.pointsToPlaneToolStripMenuItem.ToolTipText = "Calculate Distance between selected Points & given Plane.\r\n";
            this.pointsToPlaneToolStripMenuItem.Click += new System.EventHandler(this.pointsToPlaneToolStripMenuItem_Click);
            // 
            // angleToolStripMenuItem
            // 
            this.angleToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.linesToolStripMenuItem});
            this.angleToolStripMenuItem.Name = "angleToolStripMenuItem";
            this.angleToolStripMenuItem.Size = new System.Drawing.Size(156, 30);
            this.angleToolStripMenuItem.Text = "Angle";
            // 
            // linesToolStripMenuItem
            // 
            this.linesToolStripMenuItem.Name = "linesToolStripMenuItem";
            this.linesToolStripMenuItem.Size = new System.Drawing.Size(142, 30);
            this.linesToolStripMenuItem.Text = "2 Lines";
            this.linesToolStripMenuItem.ToolTipText = "Calculate ANGLE between 2 given Lines";
            this.linesToolStripMenuItem.Click += new System.EventHandler(this.linesToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.howToToolStripMenuItem,
            this.updateToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(63, 29);
            this.helpToolStripMenuItem.Text = "Help";
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // howToToolStripMenuItem
            // 
            this.howToToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.scientificNotationToolStripMenuItem,
            this.startProjectToolStripMenuItem,
            this.setupInstrumentToolStripMenuItem,
            this.createFrameToolStripMenuItem,
            this.exportDataToolStripMenuItem});
            this.howToToolStripMenuItem.Name = "howToToolStripMenuItem";
            this.howToToolStripMenuItem.Size = new System.Drawing.Size(145, 30);
            this.howToToolStripMenuItem.Text = "HowTo";
            // 
            // scientificNotationToolStripMenuItem
            // 
            this.scientificNotationToolStripMenuItem.Name = "scientificNotationToolStripMenuItem";
            this.scientificNotationToolStripMenuItem.Size = new System.Drawing.Size(234, 30);
            this.scientificNotationToolStripMenuItem.Text = "ScientificNotation";
            this.scientificNotationToolStripMenuItem.ToolTipText = "Definition of Scietific Notation used within TelreTro";
            this.scientificNotationToolStripMenuItem.Click += new System.EventHandler(this.scientificNotationToolStripMenuItem_Click);
            // 
            // startProjectToolStripMenuItem
            // 
            this.startProjectToolStripMenuItem.Name = "startProjectToolStripMenuItem";
            this.startProjectToolStripMenuItem.Size = new System.Drawing.Size(234, 30);
            this.startProjectToolStripMenuItem.Text = "Start Project";
            this.startProjectToolStripMenuItem.ToolTipText = "Example: Start New Project or Select pre-existing";
            this.startProjectToolStripMenuItem.Click += new System.EventHandler(this.startProjectToolStripMenuItem_Click);
            // 
            // setupInstrumentToolStripMenuItem
            // 
            this.setupInstrumentToolStripMenuItem.Name = "setupInstrumentToolStripMenuItem";
            this.setupInstrumentToolStripMenuItem.Size = new System.Drawing.Size(234, 30);
            this.setupInstrumentToolStripMenuItem.Text = "Setup Instrument";
            this.setupInstrumentToolStripMenuItem.ToolTipText = "Explains how to setup Instrumentation to communicate with TelreTro";
            this.setupInstrumentToolStripMenuItem.Click += new System.EventHandler(this.setupInstrumentToolStripMenuItem_Click);
            // 
            // createFrameToolStripMenuItem
            // 
            this.createFrameToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.shaftCLToolStripMenuItem,
            this.fiducialsToolStripMenuItem});
            this.createFrameToolStripMenuItem.Name = "createFrameToolStripMenuItem";
            this.createFrameToolStripMenuItem.Size = new System.Drawing.Size(234, 30);
            this.createFrameToolStripMenuItem.Text = "Create Frame";
            this.createFrameToolStripMenuItem.ToolTipText = "Example: How to create a Frame.";
            // 
            // shaftCLToolStripMenuItem
            // 
            this.shaftCLToolStripMenuItem.Name = "shaftCLToolStripMenuItem";
            this.shaftCLToolStripMenuItem.Size = new System.Drawing.Size(157, 30);
            this.shaftCLToolStripMenuItem.Text = "Shaft CL";
            this.shaftCLToolStripMenuItem.ToolTipText = "Example of a method to orient to a shaft Center-Line.";
            this.shaftCLToolStripMenuItem.Click += new System.EventHandler(this.shaftCLToolStripMenuItem_Click);
            // 
            // fiducialsToolStripMenuItem
            // 
            this.fiducialsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
            this.fiducialsToolStripMenuItem.Name = "fiducialsToolStripMenuItem";
            this.fiducialsToolStripMenuItem.Size = new System.Drawing.Size(157, 30);
            this.fiducialsToolStripMenuItem.Text = "Fiducials";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(113, 30);
            this.fileToolStripMenuItem.Text = "File";
            this.fileToolStripMenuItem.ToolTipText = "Example of creation of a Frame per a Design File.";
            this.fileToolStripMenuItem.Click += new System.EventHandler(this.fileToolStripMenuItem_Click);
            // 
            // exportDataToolStripMenuItem
            // 
            this.exportDataToolStripMenuItem.Name = "exportDataToolStripMenuItem";
            this.exportDataToolStripMenuItem.Size = new System.Drawing.Size(234, 30);
            this.exportDataToolStripMenuItem.Text = "Export Data";
            this.exportDataToolStripMenuItem.ToolTipText = "Example: Export Project coordinate points.";
            this.exportDataToolStripMenuItem.Click += new System.EventHandler(this.exportDataToolStripMenuItem_Click);
            // 
            // updateToolStripMenuItem
            // 
            this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
            this.updateToolStripMenuItem.Size = new System.Drawing.Size(145, 30);
            this.updateToolStripMenuItem.Text = "Update";
            this.updateToolStripMenuItem.ToolTipText = "Check for TelreTro Update";
            this.updateToolStripMenuItem.Click += new System.EventHandler(this.updateToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(145, 30);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // sLControl1
            // 
            sLControl1.Control = this.label5;
            // 
            // sLControl2
            // 
            sLControl2.Control = this.lblComNum;
            // 
            // sLControl3
            // 
            sLControl3.Control = this.lblAccuracy;
            // 
            // sLControl4
            // 
            sLControl4.Control = this.label4;
            // 
            // sLControl5
            // 
            sLControl5.Control = this.lblSensor;
            // 
            // sLControl6
            // 
            sLControl6.Control = this.label3;
            // 
            // sLControl7
            // 
            sLControl7.Control = this.lblActiveFrame;
            // 
            // sLControl8
            // 
            sLControl8.Control = this.label2;
            // 
            // sLControl9
            // 
            sLControl9.Control = this.lblActiveStation;
            // 
            // sLControl10
            // 
            sLControl10.Control = this.label1;
            // 
            // sLControl11
            // 
            sLControl11.Control = this.mnustrTelreTro;
            // 
            // slResizer1
            // 
            this.slResizer1.Controls.Add(sLControl1);
            this.slResizer1.Controls.Add(sLControl2);
            this.slResizer1.Controls.Add(sLControl3);
            this.slResizer1.Controls.Add(sLControl4);
            this.slResizer1.Controls.Add(sLControl5);
            this.slResizer1.Controls.Add(sLControl6);
            this.slResizer1.Controls.Add(sLControl7);
            this.slResizer1.Controls.Add(sLControl8);
            this.slResizer1.Controls.Add(sLControl9);
            this.slResizer1.Controls.Add(sLControl10);
            this.slResizer1.Controls.Add(sLControl11);
            this.slResizer1.MainContainer = this;
            this.slResizer1.MainContainerStartSize = new System.Drawing.Size(637, 212);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // lblCMUunits
            // 
            this.lblCMUunits.BackColor = System.Drawing.Color.Gray;
            this.lblCMUunits.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblCMUunits.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCMUunits.ForeColor = System.Drawing.SystemColors.Window;
            this.lblCMUunits.Location = new System.Drawing.Point(505, 130);
            this.lblCMUunits.Name = "lblCMUunits";
            this.lblCMUunits.Size = new System.Drawing.Size(111, 21);
            this.lblCMUunits.TabIndex = 12;
            this.lblCMUunits.Text = "INCH";
            this.lblCMUunits.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.lblCMUunits, "The Coordinate Measurement Units for Dimensional Measurements. \r\nThis is Fixed / N" +
        "on-Changeable. \r\n");
            // 
            // lblCMU
            // 
            this.lblCMU.AutoSize = true;
            this.lblCMU.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCMU.Location = new System.Drawing.Point(455, 132);
            this.lblCMU.Name = "lblCMU";
            this.lblCMU.Size = new System.Drawing.Size(44, 16);
            this.lblCMU.TabIndex = 11;
            this.lblCMU.Text = "CMU: ";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(177, 6);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(180, 30);
            this.importToolStripMenuItem.Text = "Import";
            this.importToolStripMenuItem.ToolTipText = "Import a Point .csv file into a new station.\r\nEach point record format: \r\nPtName, " +
    "Xn, Yn, Zn\r\ncommad delimited.";
            this.importToolStripMenuItem.Click += new System.EventHandler(this.importToolStripMenuItem_Click);
            // 
            // frmTelreTro
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(637, 212);
            this.Controls.Add(this.lblCMUunits);
            this.Controls.Add(this.lblCMU);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lblComNum);
            this.Controls.Add(this.lblAccuracy);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblSensor);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblActiveFrame);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblActiveStation);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.mnustrTelreTro);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mnustrTelreTro;
            this.Name = "frmTelreTro";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TelreTro: ";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmTelreTro_FormClosing);
            this.Load += new System.EventHandler(this.frmTelreTro_Load);
            this.Shown += new System.EventHandler(this.frmTelreTro_Shown);
            this.mnustrTelreTro.ResumeLayout(false);
            this.mnustrTelreTro.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.slResizer1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Klik.Windows.Forms.SizeLib.v3.SLResizer slResizer1;
        private System.Windows.Forms.MenuStrip mnustrTelreTro;
        private System.Windows.Forms.ToolStripMenuItem ProjectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem frameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem measureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DrpDnMenu_FileOpenFile;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ToolStripMenuItem analysisToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DrpDnMenu_Activate;
        public System.Windows.Forms.Label lblActiveStation;
        private System.Windows.Forms.ToolStripMenuItem DrpDnMenu_FrameCreate;
        public System.Windows.Forms.Label lblActiveFrame;
        public System.Windows.Forms.Label lblSensor;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.Label lblAccuracy;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ToolStripMenuItem DrpDnMenu_Measure;
        private System.Windows.Forms.ToolStripMenuItem DrpDnMenu_SaveAs;
        private System.Windows.Forms.Label label5;
        public System.Windows.Forms.Label lblComNum;
        private System.Windows.Forms.ToolStripMenuItem DrpDnMenu_FrameCreateCookBook;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem DrpDnMenu_Instrument;
        private System.Windows.Forms.ToolStripMenuItem DrpDnMenu_InstrumentSelect;
        private System.Windows.Forms.ToolStripMenuItem DrpDnMenu_InstrumentTestCom;
        private System.Windows.Forms.ToolStripMenuItem commonToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fromFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem existingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pointsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem designFILEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dataBaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem entityToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pointToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem AVERAGEpointToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem lineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LINEfromPointsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem surfaceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem PLANEbestfitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem distanceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pointsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem pointsToLineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pointsToPlaneToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem entitiesToolStripMenuItem;
        public System.Windows.Forms.Label lblCMUunits;
        private System.Windows.Forms.Label lblCMU;
        private System.Windows.Forms.ToolStripMenuItem fromPointsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem projectionToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem ptOnLineToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem ptOnPlaneToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem intersectionToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem linePlaneToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem circleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fromPointsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem fromPtsRToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem angleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem linesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem modifyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem vectorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reverseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem howToToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scientificNotationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setupInstrumentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startProjectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createFrameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem shaftCLToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fiducialsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
    }
}
