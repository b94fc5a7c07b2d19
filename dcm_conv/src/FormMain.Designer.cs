namespace dcm_conv
{
    partial class FormMain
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
            if (disposing)
            {
                Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged;
                Microsoft.Win32.SystemEvents.DisplaySettingsChanging -= SystemEvents_DisplaySettingsChanging;
                Microsoft.Win32.SystemEvents.EventsThreadShutdown -= SystemEvents_EventsThreadShutdown;
                Microsoft.Win32.SystemEvents.InstalledFontsChanged -= SystemEvents_InstalledFontsChanged;
                if (components != null) components.Dispose();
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
            this.lblIDir = new System.Windows.Forms.Label();
            this.txtBIDir = new System.Windows.Forms.TextBox();
            this.btnIDirRef = new System.Windows.Forms.Button();
            this.btnIDirOpen = new System.Windows.Forms.Button();
            this.listBInputFiles = new System.Windows.Forms.ListBox();
            this.btnAddFiles = new System.Windows.Forms.Button();
            this.btnAddDir = new System.Windows.Forms.Button();
            this.btnDelFile = new System.Windows.Forms.Button();
            this.btnDelAll = new System.Windows.Forms.Button();
            this.btnILoad = new System.Windows.Forms.Button();
            this.btnISave = new System.Windows.Forms.Button();
            this.chkBCache = new System.Windows.Forms.CheckBox();
            this.tabCMain = new System.Windows.Forms.TabControl();
            this.tabPgFilter = new System.Windows.Forms.TabPage();
            this.tabPgFormat = new System.Windows.Forms.TabPage();
            this.tabPgHeader = new System.Windows.Forms.TabPage();
            this.tabPgImg = new System.Windows.Forms.TabPage();
            this.tabPgOut = new System.Windows.Forms.TabPage();
            this.chkBDate = new System.Windows.Forms.CheckBox();
            this.dtPkStart = new System.Windows.Forms.DateTimePicker();
            this.lblDateTo = new System.Windows.Forms.Label();
            this.dtPkEnd = new System.Windows.Forms.DateTimePicker();
            this.chkBDateOut = new System.Windows.Forms.CheckBox();
            this.chkBLoc = new System.Windows.Forms.CheckBox();
            this.numLocStart = new System.Windows.Forms.NumericUpDown();
            this.lblLocTo = new System.Windows.Forms.Label();
            this.numLocEnd = new System.Windows.Forms.NumericUpDown();
            this.chkBLocOut = new System.Windows.Forms.CheckBox();
            this.lblImgNo = new System.Windows.Forms.Label();
            this.numImgNo = new System.Windows.Forms.NumericUpDown();
            this.chkBToImg = new System.Windows.Forms.CheckBox();
            this.cmBConvImg = new System.Windows.Forms.ComboBox();
            this.chkBConvWlww = new System.Windows.Forms.CheckBox();
            this.numConvWl = new System.Windows.Forms.NumericUpDown();
            this.numConvWw = new System.Windows.Forms.NumericUpDown();
            this.chkBConvFmtDcm = new System.Windows.Forms.CheckBox();
            this.cmBFmtDcm = new System.Windows.Forms.ComboBox();
            this.chkBImgAll = new System.Windows.Forms.CheckBox();
            this.chkBImgEndian = new System.Windows.Forms.CheckBox();
            this.lblEndianCur = new System.Windows.Forms.Label();
            this.txtBEndianCur = new System.Windows.Forms.TextBox();
            this.chkBUnsuppress = new System.Windows.Forms.CheckBox();
            this.chkBCpNonDicom = new System.Windows.Forms.CheckBox();
            this.chkBOptFile = new System.Windows.Forms.CheckBox();
            this.txtBOptFile = new System.Windows.Forms.TextBox();
            this.btnOptFile = new System.Windows.Forms.Button();
            this.chkBOptDlg = new System.Windows.Forms.CheckBox();
            this.btnOptDlg = new System.Windows.Forms.Button();
            this.chkBMask = new System.Windows.Forms.CheckBox();
            this.lblMaskX = new System.Windows.Forms.Label();
            this.numMaskX = new System.Windows.Forms.NumericUpDown();
            this.lblMaskY = new System.Windows.Forms.Label();
            this.numMaskY = new System.Windows.Forms.NumericUpDown();
            this.lblMaskW = new System.Windows.Forms.Label();
            this.numMaskW = new System.Windows.Forms.NumericUpDown();
            this.lblMaskH = new System.Windows.Forms.Label();
            this.numMaskH = new System.Windows.Forms.NumericUpDown();
            this.lblSpin = new System.Windows.Forms.Label();
            this.cmbSpin = new System.Windows.Forms.ComboBox();
            this.chkBMirror = new System.Windows.Forms.CheckBox();
            this.chkBInv = new System.Windows.Forms.CheckBox();
            this.lblODir = new System.Windows.Forms.Label();
            this.txtBODir = new System.Windows.Forms.TextBox();
            this.chkBPath = new System.Windows.Forms.CheckBox();
            this.txtBPath = new System.Windows.Forms.TextBox();
            this.lblLinkConv = new System.Windows.Forms.LinkLabel();
            this.chkBExt = new System.Windows.Forms.CheckBox();
            this.chkBOverWrite = new System.Windows.Forms.CheckBox();
            this.lblLogFile = new System.Windows.Forms.Label();
            this.lblLog = new System.Windows.Forms.Label();
            this.txtBLogFile = new System.Windows.Forms.TextBox();
            this.btnCLoad = new System.Windows.Forms.Button();
            this.btnCSave = new System.Windows.Forms.Button();
            this.cmBLang = new System.Windows.Forms.ComboBox();
            this.btnRun = new System.Windows.Forms.Button();
            this.btnSetting = new System.Windows.Forms.Button();
            this.pnlPrev = new System.Windows.Forms.Panel();
            this.lblWl = new System.Windows.Forms.Label();
            this.numWl = new System.Windows.Forms.NumericUpDown();
            this.lblWw = new System.Windows.Forms.Label();
            this.numWw = new System.Windows.Forms.NumericUpDown();
            this.lblMag = new System.Windows.Forms.Label();
            this.numMag = new System.Windows.Forms.NumericUpDown();
            this.chkBStudy = new System.Windows.Forms.CheckBox();
            this.chkBPtName = new System.Windows.Forms.CheckBox();
            this.chkBPtID = new System.Windows.Forms.CheckBox();
            this.chkBPtBirth = new System.Windows.Forms.CheckBox();
            this.chkBPtSex = new System.Windows.Forms.CheckBox();
            this.chkBPtAge = new System.Windows.Forms.CheckBox();
            this.chkBPtWeight = new System.Windows.Forms.CheckBox();
            this.chkBTrial = new System.Windows.Forms.CheckBox();
            this.btnShowHeader = new System.Windows.Forms.Button();
            this.btnShowImg = new System.Windows.Forms.Button();
            this.tabCMain.SuspendLayout();
            this.tabPgFilter.SuspendLayout();
            this.tabPgFormat.SuspendLayout();
            this.tabPgHeader.SuspendLayout();
            this.tabPgImg.SuspendLayout();
            this.tabPgOut.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLocStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLocEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numImgNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numConvWl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numConvWw)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaskX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaskY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaskW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaskH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWw)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMag)).BeginInit();
            this.SuspendLayout();
            // 
            // lblIDir
            // 
            this.lblIDir.AutoSize = true;
            this.lblIDir.Location = new System.Drawing.Point(8, 10);
            this.lblIDir.Name = "lblIDir";
            this.lblIDir.TabIndex = 0;
            this.lblIDir.Text = "Input folder";
            // 
            // txtBIDir
            // 
            this.txtBIDir.Location = new System.Drawing.Point(8, 28);
            this.txtBIDir.Name = "txtBIDir";
            this.txtBIDir.Size = new System.Drawing.Size(250, 19);
            this.txtBIDir.TabIndex = 1;
            this.txtBIDir.Leave += new System.EventHandler(this.txtBIDir_Leave);
            // 
            // btnIDirRef
            // 
            this.btnIDirRef.Location = new System.Drawing.Point(262, 26);
            this.btnIDirRef.Name = "btnIDirRef";
            this.btnIDirRef.Size = new System.Drawing.Size(40, 23);
            this.btnIDirRef.TabIndex = 2;
            this.btnIDirRef.Text = "...";
            this.btnIDirRef.UseVisualStyleBackColor = true;
            this.btnIDirRef.Click += new System.EventHandler(this.btnIDirRef_Click);
            // 
            // btnIDirOpen
            // 
            this.btnIDirOpen.Location = new System.Drawing.Point(306, 26);
            this.btnIDirOpen.Name = "btnIDirOpen";
            this.btnIDirOpen.Size = new System.Drawing.Size(82, 23);
            this.btnIDirOpen.TabIndex = 3;
            this.btnIDirOpen.Text = "Open";
            this.btnIDirOpen.UseVisualStyleBackColor = true;
            this.btnIDirOpen.Click += new System.EventHandler(this.btnIDirOpen_Click);
            // 
            // listBInputFiles
            // 
            this.listBInputFiles.HorizontalScrollbar = true;
            this.listBInputFiles.IntegralHeight = false;
            this.listBInputFiles.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBInputFiles.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.listBInputFiles.Location = new System.Drawing.Point(8, 56);
            this.listBInputFiles.Name = "listBInputFiles";
            this.listBInputFiles.Size = new System.Drawing.Size(380, 328);
            this.listBInputFiles.TabIndex = 4;
            this.listBInputFiles.SelectedIndexChanged += new System.EventHandler(this.listBInputFiles_SelectedIndexChanged);
            // 
            // btnAddFiles
            // 
            this.btnAddFiles.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnAddFiles.Location = new System.Drawing.Point(8, 392);
            this.btnAddFiles.Name = "btnAddFiles";
            this.btnAddFiles.Size = new System.Drawing.Size(92, 23);
            this.btnAddFiles.TabIndex = 5;
            this.btnAddFiles.Text = "Add files...";
            this.btnAddFiles.UseVisualStyleBackColor = true;
            this.btnAddFiles.Click += new System.EventHandler(this.btnAddFiles_Click);
            // 
            // btnAddDir
            // 
            this.btnAddDir.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnAddDir.Location = new System.Drawing.Point(104, 392);
            this.btnAddDir.Name = "btnAddDir";
            this.btnAddDir.Size = new System.Drawing.Size(92, 23);
            this.btnAddDir.TabIndex = 6;
            this.btnAddDir.Text = "Add folder...";
            this.btnAddDir.UseVisualStyleBackColor = true;
            this.btnAddDir.Click += new System.EventHandler(this.btnAddDir_Click);
            // 
            // btnDelFile
            // 
            this.btnDelFile.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnDelFile.Location = new System.Drawing.Point(200, 392);
            this.btnDelFile.Name = "btnDelFile";
            this.btnDelFile.Size = new System.Drawing.Size(92, 23);
            this.btnDelFile.TabIndex = 7;
            this.btnDelFile.Text = "Remove";
            this.btnDelFile.UseVisualStyleBackColor = true;
            this.btnDelFile.Click += new System.EventHandler(this.btnDelFile_Click);
            // 
            // btnDelAll
            // 
            this.btnDelAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnDelAll.Location = new System.Drawing.Point(296, 392);
            this.btnDelAll.Name = "btnDelAll";
            this.btnDelAll.Size = new System.Drawing.Size(92, 23);
            this.btnDelAll.TabIndex = 8;
            this.btnDelAll.Text = "Remove all";
            this.btnDelAll.UseVisualStyleBackColor = true;
            this.btnDelAll.Click += new System.EventHandler(this.btnDelAll_Click);
            // 
            // btnILoad
            // 
            this.btnILoad.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnILoad.Location = new System.Drawing.Point(8, 420);
            this.btnILoad.Name = "btnILoad";
            this.btnILoad.Size = new System.Drawing.Size(92, 23);
            this.btnILoad.TabIndex = 9;
            this.btnILoad.Text = "Load list...";
            this.btnILoad.UseVisualStyleBackColor = true;
            this.btnILoad.Click += new System.EventHandler(this.btnILoad_Click);
            // 
            // btnISave
            // 
            this.btnISave.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnISave.Location = new System.Drawing.Point(104, 420);
            this.btnISave.Name = "btnISave";
            this.btnISave.Size = new System.Drawing.Size(92, 23);
            this.btnISave.TabIndex = 10;
            this.btnISave.Text = "Save list...";
            this.btnISave.UseVisualStyleBackColor = true;
            this.btnISave.Click += new System.EventHandler(this.btnISave_Click);
            // 
            // chkBCache
            // 
            this.chkBCache.AutoSize = true;
            this.chkBCache.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.chkBCache.Location = new System.Drawing.Point(200, 424);
            this.chkBCache.Name = "chkBCache";
            this.chkBCache.TabIndex = 11;
            this.chkBCache.Text = "Keep files in memory";
            this.chkBCache.UseVisualStyleBackColor = true;
            // 
            // tabCMain
            // 
            this.tabCMain.Controls.Add(this.tabPgFilter);
            this.tabCMain.Controls.Add(this.tabPgFormat);
            this.tabCMain.Controls.Add(this.tabPgHeader);
            this.tabCMain.Controls.Add(this.tabPgImg);
            this.tabCMain.Controls.Add(this.tabPgOut);
            this.tabCMain.Location = new System.Drawing.Point(396, 8);
            this.tabCMain.Name = "tabCMain";
            this.tabCMain.Size = new System.Drawing.Size(360, 430);
            this.tabCMain.TabIndex = 12;
            // 
            // tabPgFilter
            // 
            this.tabPgFilter.Controls.Add(this.chkBDate);
            this.tabPgFilter.Controls.Add(this.dtPkStart);
            this.tabPgFilter.Controls.Add(this.lblDateTo);
            this.tabPgFilter.Controls.Add(this.dtPkEnd);
            this.tabPgFilter.Controls.Add(this.chkBDateOut);
            this.tabPgFilter.Controls.Add(this.chkBLoc);
            this.tabPgFilter.Controls.Add(this.numLocStart);
            this.tabPgFilter.Controls.Add(this.lblLocTo);
            this.tabPgFilter.Controls.Add(this.numLocEnd);
            this.tabPgFilter.Controls.Add(this.chkBLocOut);
            this.tabPgFilter.Controls.Add(this.lblImgNo);
            this.tabPgFilter.Controls.Add(this.numImgNo);
            this.tabPgFilter.Location = new System.Drawing.Point(4, 22);
            this.tabPgFilter.Name = "tabPgFilter";
            this.tabPgFilter.Size = new System.Drawing.Size(352, 404);
            this.tabPgFilter.TabIndex = 0;
            this.tabPgFilter.Text = "Filter";
            this.tabPgFilter.UseVisualStyleBackColor = true;
            // 
            // tabPgFormat
            // 
            this.tabPgFormat.Controls.Add(this.chkBToImg);
            this.tabPgFormat.Controls.Add(this.cmBConvImg);
            this.tabPgFormat.Controls.Add(this.chkBConvWlww);
            this.tabPgFormat.Controls.Add(this.numConvWl);
            this.tabPgFormat.Controls.Add(this.numConvWw);
            this.tabPgFormat.Controls.Add(this.chkBConvFmtDcm);
            this.tabPgFormat.Controls.Add(this.cmBFmtDcm);
            this.tabPgFormat.Controls.Add(this.chkBImgAll);
            this.tabPgFormat.Controls.Add(this.chkBImgEndian);
            this.tabPgFormat.Controls.Add(this.lblEndianCur);
            this.tabPgFormat.Controls.Add(this.txtBEndianCur);
            this.tabPgFormat.Controls.Add(this.chkBUnsuppress);
            this.tabPgFormat.Controls.Add(this.chkBCpNonDicom);
            this.tabPgFormat.Location = new System.Drawing.Point(4, 22);
            this.tabPgFormat.Name = "tabPgFormat";
            this.tabPgFormat.Size = new System.Drawing.Size(352, 404);
            this.tabPgFormat.TabIndex = 1;
            this.tabPgFormat.Text = "Format";
            this.tabPgFormat.UseVisualStyleBackColor = true;
            // 
            // tabPgHeader
            // 
            this.tabPgHeader.Controls.Add(this.chkBOptFile);
            this.tabPgHeader.Controls.Add(this.txtBOptFile);
            this.tabPgHeader.Controls.Add(this.btnOptFile);
            this.tabPgHeader.Controls.Add(this.chkBOptDlg);
            this.tabPgHeader.Controls.Add(this.btnOptDlg);
            this.tabPgHeader.Location = new System.Drawing.Point(4, 22);
            this.tabPgHeader.Name = "tabPgHeader";
            this.tabPgHeader.Size = new System.Drawing.Size(352, 404);
            this.tabPgHeader.TabIndex = 2;
            this.tabPgHeader.Text = "Header";
            this.tabPgHeader.UseVisualStyleBackColor = true;
            // 
            // tabPgImg
            // 
            this.tabPgImg.Controls.Add(this.chkBMask);
            this.tabPgImg.Controls.Add(this.lblMaskX);
            this.tabPgImg.Controls.Add(this.numMaskX);
            this.tabPgImg.Controls.Add(this.lblMaskY);
            this.tabPgImg.Controls.Add(this.numMaskY);
            this.tabPgImg.Controls.Add(this.lblMaskW);
            this.tabPgImg.Controls.Add(this.numMaskW);
            this.tabPgImg.Controls.Add(this.lblMaskH);
            this.tabPgImg.Controls.Add(this.numMaskH);
            this.tabPgImg.Controls.Add(this.lblSpin);
            this.tabPgImg.Controls.Add(this.cmbSpin);
            this.tabPgImg.Controls.Add(this.chkBMirror);
            this.tabPgImg.Controls.Add(this.chkBInv);
            this.tabPgImg.Location = new System.Drawing.Point(4, 22);
            this.tabPgImg.Name = "tabPgImg";
            this.tabPgImg.Size = new System.Drawing.Size(352, 404);
            this.tabPgImg.TabIndex = 3;
            this.tabPgImg.Text = "Image";
            this.tabPgImg.UseVisualStyleBackColor = true;
            // 
            // tabPgOut
            // 
            this.tabPgOut.Controls.Add(this.lblODir);
            this.tabPgOut.Controls.Add(this.txtBODir);
            this.tabPgOut.Controls.Add(this.chkBPath);
            this.tabPgOut.Controls.Add(this.txtBPath);
            this.tabPgOut.Controls.Add(this.lblLinkConv);
            this.tabPgOut.Controls.Add(this.chkBExt);
            this.tabPgOut.Controls.Add(this.chkBOverWrite);
            this.tabPgOut.Controls.Add(this.lblLogFile);
            this.tabPgOut.Controls.Add(this.lblLog);
            this.tabPgOut.Controls.Add(this.txtBLogFile);
            this.tabPgOut.Location = new System.Drawing.Point(4, 22);
            this.tabPgOut.Name = "tabPgOut";
            this.tabPgOut.Size = new System.Drawing.Size(352, 404);
            this.tabPgOut.TabIndex = 4;
            this.tabPgOut.Text = "Output";
            this.tabPgOut.UseVisualStyleBackColor = true;
            // 
            // chkBDate
            // 
            this.chkBDate.AutoSize = true;
            this.chkBDate.Location = new System.Drawing.Point(8, 10);
            this.chkBDate.Name = "chkBDate";
            this.chkBDate.TabIndex = 0;
            this.chkBDate.Text = "Study date from";
            this.chkBDate.UseVisualStyleBackColor = true;
            this.chkBDate.CheckedChanged += new System.EventHandler(this.chkBDate_CheckedChanged);
            // 
            // dtPkStart
            // 
            this.dtPkStart.Enabled = false;
            this.dtPkStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtPkStart.Location = new System.Drawing.Point(28, 34);
            this.dtPkStart.Name = "dtPkStart";
            this.dtPkStart.Size = new System.Drawing.Size(120, 19);
            this.dtPkStart.TabIndex = 1;
            // 
            // lblDateTo
            // 
            this.lblDateTo.AutoSize = true;
            this.lblDateTo.Location = new System.Drawing.Point(154, 38);
            this.lblDateTo.Name = "lblDateTo";
            this.lblDateTo.TabIndex = 2;
            this.lblDateTo.Text = "to";
            // 
            // dtPkEnd
            // 
            this.dtPkEnd.Enabled = false;
            this.dtPkEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtPkEnd.Location = new System.Drawing.Point(180, 34);
            this.dtPkEnd.Name = "dtPkEnd";
            this.dtPkEnd.Size = new System.Drawing.Size(120, 19);
            this.dtPkEnd.TabIndex = 3;
            // 
            // chkBDateOut
            // 
            this.chkBDateOut.AutoSize = true;
            this.chkBDateOut.Enabled = false;
            this.chkBDateOut.Location = new System.Drawing.Point(28, 62);
            this.chkBDateOut.Name = "chkBDateOut";
            this.chkBDateOut.TabIndex = 4;
            this.chkBDateOut.Text = "Skip the files in the range";
            this.chkBDateOut.UseVisualStyleBackColor = true;
            // 
            // chkBLoc
            // 
            this.chkBLoc.AutoSize = true;
            this.chkBLoc.Location = new System.Drawing.Point(8, 96);
            this.chkBLoc.Name = "chkBLoc";
            this.chkBLoc.TabIndex = 5;
            this.chkBLoc.Text = "Slice location from";
            this.chkBLoc.UseVisualStyleBackColor = true;
            this.chkBLoc.CheckedChanged += new System.EventHandler(this.chkBLoc_CheckedChanged);
            // 
            // numLocStart
            // 
            this.numLocStart.Enabled = false;
            this.numLocStart.Minimum = new decimal(new int[] { 100000, 0, 0, -2147483648 });
            this.numLocStart.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numLocStart.DecimalPlaces = 2;
            this.numLocStart.Location = new System.Drawing.Point(28, 120);
            this.numLocStart.Name = "numLocStart";
            this.numLocStart.Size = new System.Drawing.Size(100, 19);
            this.numLocStart.TabIndex = 6;
            // 
            // lblLocTo
            // 
            this.lblLocTo.AutoSize = true;
            this.lblLocTo.Location = new System.Drawing.Point(134, 122);
            this.lblLocTo.Name = "lblLocTo";
            this.lblLocTo.TabIndex = 7;
            this.lblLocTo.Text = "to";
            // 
            // numLocEnd
            // 
            this.numLocEnd.Enabled = false;
            this.numLocEnd.Minimum = new decimal(new int[] { 100000, 0, 0, -2147483648 });
            this.numLocEnd.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numLocEnd.DecimalPlaces = 2;
            this.numLocEnd.Location = new System.Drawing.Point(160, 120);
            this.numLocEnd.Name = "numLocEnd";
            this.numLocEnd.Size = new System.Drawing.Size(100, 19);
            this.numLocEnd.TabIndex = 8;
            // 
            // chkBLocOut
            // 
            this.chkBLocOut.AutoSize = true;
            this.chkBLocOut.Enabled = false;
            this.chkBLocOut.Location = new System.Drawing.Point(28, 148);
            this.chkBLocOut.Name = "chkBLocOut";
            this.chkBLocOut.TabIndex = 9;
            this.chkBLocOut.Text = "Skip the files in the range";
            this.chkBLocOut.UseVisualStyleBackColor = true;
            // 
            // lblImgNo
            // 
            this.lblImgNo.AutoSize = true;
            this.lblImgNo.Location = new System.Drawing.Point(8, 184);
            this.lblImgNo.Name = "lblImgNo";
            this.lblImgNo.TabIndex = 10;
            this.lblImgNo.Text = "Frame to convert and show";
            // 
            // numImgNo
            // 
            this.numImgNo.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numImgNo.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numImgNo.Location = new System.Drawing.Point(180, 182);
            this.numImgNo.Name = "numImgNo";
            this.numImgNo.Size = new System.Drawing.Size(80, 19);
            this.numImgNo.TabIndex = 11;
            this.numImgNo.ValueChanged += new System.EventHandler(this.numImgIdx_ValueChanged);
            // 
            // chkBToImg
            // 
            this.chkBToImg.AutoSize = true;
            this.chkBToImg.Location = new System.Drawing.Point(8, 10);
            this.chkBToImg.Name = "chkBToImg";
            this.chkBToImg.TabIndex = 0;
            this.chkBToImg.Text = "Save as images";
            this.chkBToImg.UseVisualStyleBackColor = true;
            this.chkBToImg.CheckedChanged += new System.EventHandler(this.chkBToImg_CheckedChanged);
            // 
            // cmBConvImg
            // 
            this.cmBConvImg.Enabled = false;
            this.cmBConvImg.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmBConvImg.Items.AddRange(new object[] {
            "BMP",
            "JPEG",
            "PNG",
            "TIFF",
            "BMP (memory)",
            "GIF",
            "EXIF",
            "WMF",
            "EMF",
            "ICO"});
            this.cmBConvImg.Location = new System.Drawing.Point(28, 34);
            this.cmBConvImg.Name = "cmBConvImg";
            this.cmBConvImg.Size = new System.Drawing.Size(150, 20);
            this.cmBConvImg.TabIndex = 1;
            // 
            // chkBConvWlww
            // 
            this.chkBConvWlww.AutoSize = true;
            this.chkBConvWlww.Enabled = false;
            this.chkBConvWlww.Location = new System.Drawing.Point(28, 62);
            this.chkBConvWlww.Name = "chkBConvWlww";
            this.chkBConvWlww.TabIndex = 2;
            this.chkBConvWlww.Text = "Window level and width";
            this.chkBConvWlww.UseVisualStyleBackColor = true;
            this.chkBConvWlww.CheckedChanged += new System.EventHandler(this.chkBConvWlww_CheckedChanged);
            // 
            // numConvWl
            // 
            this.numConvWl.Enabled = false;
            this.numConvWl.Minimum = new decimal(new int[] { 100000, 0, 0, -2147483648 });
            this.numConvWl.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numConvWl.Value = new decimal(new int[] { 40, 0, 0, 0 });
            this.numConvWl.Location = new System.Drawing.Point(48, 86);
            this.numConvWl.Name = "numConvWl";
            this.numConvWl.Size = new System.Drawing.Size(80, 19);
            this.numConvWl.TabIndex = 3;
            // 
            // numConvWw
            // 
            this.numConvWw.Enabled = false;
            this.numConvWw.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numConvWw.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numConvWw.Value = new decimal(new int[] { 400, 0, 0, 0 });
            this.numConvWw.Location = new System.Drawing.Point(134, 86);
            this.numConvWw.Name = "numConvWw";
            this.numConvWw.Size = new System.Drawing.Size(80, 19);
            this.numConvWw.TabIndex = 4;
            // 
            // chkBConvFmtDcm
            // 
            this.chkBConvFmtDcm.AutoSize = true;
            this.chkBConvFmtDcm.Location = new System.Drawing.Point(8, 122);
            this.chkBConvFmtDcm.Name = "chkBConvFmtDcm";
            this.chkBConvFmtDcm.TabIndex = 5;
            this.chkBConvFmtDcm.Text = "Change the transfer syntax";
            this.chkBConvFmtDcm.UseVisualStyleBackColor = true;
            this.chkBConvFmtDcm.CheckedChanged += new System.EventHandler(this.chkBFileEndian_CheckedChanged);
            // 
            // cmBFmtDcm
            // 
            this.cmBFmtDcm.Enabled = false;
            this.cmBFmtDcm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmBFmtDcm.Location = new System.Drawing.Point(28, 146);
            this.cmBFmtDcm.Name = "cmBFmtDcm";
            this.cmBFmtDcm.Size = new System.Drawing.Size(310, 20);
            this.cmBFmtDcm.TabIndex = 6;
            // 
            // chkBImgAll
            // 
            this.chkBImgAll.AutoSize = true;
            this.chkBImgAll.Location = new System.Drawing.Point(8, 178);
            this.chkBImgAll.Name = "chkBImgAll";
            this.chkBImgAll.TabIndex = 7;
            this.chkBImgAll.Text = "Rewrite all frames";
            this.chkBImgAll.UseVisualStyleBackColor = true;
            // 
            // chkBImgEndian
            // 
            this.chkBImgEndian.AutoSize = true;
            this.chkBImgEndian.Location = new System.Drawing.Point(8, 204);
            this.chkBImgEndian.Name = "chkBImgEndian";
            this.chkBImgEndian.TabIndex = 8;
            this.chkBImgEndian.Text = "Pixel data in the opposite byte order";
            this.chkBImgEndian.UseVisualStyleBackColor = true;
            // 
            // lblEndianCur
            // 
            this.lblEndianCur.AutoSize = true;
            this.lblEndianCur.Location = new System.Drawing.Point(28, 232);
            this.lblEndianCur.Name = "lblEndianCur";
            this.lblEndianCur.TabIndex = 9;
            this.lblEndianCur.Text = "Current file";
            // 
            // txtBEndianCur
            // 
            this.txtBEndianCur.ReadOnly = true;
            this.txtBEndianCur.Location = new System.Drawing.Point(110, 229);
            this.txtBEndianCur.Name = "txtBEndianCur";
            this.txtBEndianCur.Size = new System.Drawing.Size(228, 19);
            this.txtBEndianCur.TabIndex = 10;
            // 
            // chkBUnsuppress
            // 
            this.chkBUnsuppress.AutoSize = true;
            this.chkBUnsuppress.Location = new System.Drawing.Point(8, 262);
            this.chkBUnsuppress.Name = "chkBUnsuppress";
            this.chkBUnsuppress.TabIndex = 11;
            this.chkBUnsuppress.Text = "Add the 128-byte preamble";
            this.chkBUnsuppress.UseVisualStyleBackColor = true;
            // 
            // chkBCpNonDicom
            // 
            this.chkBCpNonDicom.AutoSize = true;
            this.chkBCpNonDicom.Location = new System.Drawing.Point(8, 288);
            this.chkBCpNonDicom.Name = "chkBCpNonDicom";
            this.chkBCpNonDicom.TabIndex = 12;
            this.chkBCpNonDicom.Text = "Copy non-DICOM files";
            this.chkBCpNonDicom.UseVisualStyleBackColor = true;
            // 
            // chkBOptFile
            // 
            this.chkBOptFile.AutoSize = true;
            this.chkBOptFile.Location = new System.Drawing.Point(8, 10);
            this.chkBOptFile.Name = "chkBOptFile";
            this.chkBOptFile.TabIndex = 0;
            this.chkBOptFile.Text = "Edit tags with an option file";
            this.chkBOptFile.UseVisualStyleBackColor = true;
            this.chkBOptFile.CheckedChanged += new System.EventHandler(this.chkBOptFile_CheckedChanged);
            // 
            // txtBOptFile
            // 
            this.txtBOptFile.Enabled = false;
            this.txtBOptFile.Location = new System.Drawing.Point(28, 34);
            this.txtBOptFile.Name = "txtBOptFile";
            this.txtBOptFile.Size = new System.Drawing.Size(260, 19);
            this.txtBOptFile.TabIndex = 1;
            this.txtBOptFile.Leave += new System.EventHandler(this.txtBOptFile_Leave);
            // 
            // btnOptFile
            // 
            this.btnOptFile.Enabled = false;
            this.btnOptFile.Location = new System.Drawing.Point(292, 32);
            this.btnOptFile.Name = "btnOptFile";
            this.btnOptFile.Size = new System.Drawing.Size(46, 23);
            this.btnOptFile.TabIndex = 2;
            this.btnOptFile.Text = "...";
            this.btnOptFile.UseVisualStyleBackColor = true;
            this.btnOptFile.Click += new System.EventHandler(this.btnOptFile_Click);
            // 
            // chkBOptDlg
            // 
            this.chkBOptDlg.AutoSize = true;
            this.chkBOptDlg.Location = new System.Drawing.Point(8, 70);
            this.chkBOptDlg.Name = "chkBOptDlg";
            this.chkBOptDlg.TabIndex = 3;
            this.chkBOptDlg.Text = "Edit tags with the options";
            this.chkBOptDlg.UseVisualStyleBackColor = true;
            this.chkBOptDlg.CheckedChanged += new System.EventHandler(this.chkBOptDlg_CheckedChanged);
            // 
            // btnOptDlg
            // 
            this.btnOptDlg.Enabled = false;
            this.btnOptDlg.Location = new System.Drawing.Point(28, 94);
            this.btnOptDlg.Name = "btnOptDlg";
            this.btnOptDlg.Size = new System.Drawing.Size(120, 23);
            this.btnOptDlg.TabIndex = 4;
            this.btnOptDlg.Text = "Options...";
            this.btnOptDlg.UseVisualStyleBackColor = true;
            this.btnOptDlg.Click += new System.EventHandler(this.btnOptDlg_Click);
            // 
            // chkBMask
            // 
            this.chkBMask.AutoSize = true;
            this.chkBMask.Location = new System.Drawing.Point(8, 10);
            this.chkBMask.Name = "chkBMask";
            this.chkBMask.TabIndex = 0;
            this.chkBMask.Text = "Mask a rectangle";
            this.chkBMask.UseVisualStyleBackColor = true;
            this.chkBMask.CheckedChanged += new System.EventHandler(this.chkBMask_CheckedChanged);
            // 
            // lblMaskX
            // 
            this.lblMaskX.AutoSize = true;
            this.lblMaskX.Location = new System.Drawing.Point(28, 38);
            this.lblMaskX.Name = "lblMaskX";
            this.lblMaskX.TabIndex = 1;
            this.lblMaskX.Text = "X";
            // 
            // numMaskX
            // 
            this.numMaskX.Enabled = false;
            this.numMaskX.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numMaskX.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numMaskX.Location = new System.Drawing.Point(70, 36);
            this.numMaskX.Name = "numMaskX";
            this.numMaskX.Size = new System.Drawing.Size(70, 19);
            this.numMaskX.TabIndex = 2;
            // 
            // lblMaskY
            // 
            this.lblMaskY.AutoSize = true;
            this.lblMaskY.Location = new System.Drawing.Point(150, 38);
            this.lblMaskY.Name = "lblMaskY";
            this.lblMaskY.TabIndex = 3;
            this.lblMaskY.Text = "Y";
            // 
            // numMaskY
            // 
            this.numMaskY.Enabled = false;
            this.numMaskY.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numMaskY.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numMaskY.Location = new System.Drawing.Point(200, 36);
            this.numMaskY.Name = "numMaskY";
            this.numMaskY.Size = new System.Drawing.Size(70, 19);
            this.numMaskY.TabIndex = 4;
            // 
            // lblMaskW
            // 
            this.lblMaskW.AutoSize = true;
            this.lblMaskW.Location = new System.Drawing.Point(28, 66);
            this.lblMaskW.Name = "lblMaskW";
            this.lblMaskW.TabIndex = 5;
            this.lblMaskW.Text = "Width";
            // 
            // numMaskW
            // 
            this.numMaskW.Enabled = false;
            this.numMaskW.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numMaskW.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numMaskW.Location = new System.Drawing.Point(70, 64);
            this.numMaskW.Name = "numMaskW";
            this.numMaskW.Size = new System.Drawing.Size(70, 19);
            this.numMaskW.TabIndex = 6;
            // 
            // lblMaskH
            // 
            this.lblMaskH.AutoSize = true;
            this.lblMaskH.Location = new System.Drawing.Point(150, 66);
            this.lblMaskH.Name = "lblMaskH";
            this.lblMaskH.TabIndex = 7;
            this.lblMaskH.Text = "Height";
            // 
            // numMaskH
            // 
            this.numMaskH.Enabled = false;
            this.numMaskH.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numMaskH.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numMaskH.Location = new System.Drawing.Point(200, 64);
            this.numMaskH.Name = "numMaskH";
            this.numMaskH.Size = new System.Drawing.Size(70, 19);
            this.numMaskH.TabIndex = 8;
            // 
            // lblSpin
            // 
            this.lblSpin.AutoSize = true;
            this.lblSpin.Location = new System.Drawing.Point(8, 102);
            this.lblSpin.Name = "lblSpin";
            this.lblSpin.TabIndex = 9;
            this.lblSpin.Text = "Turn left";
            // 
            // cmbSpin
            // 
            this.cmbSpin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSpin.Items.AddRange(new object[] {
            "0",
            "90",
            "180",
            "270"});
            this.cmbSpin.Location = new System.Drawing.Point(70, 99);
            this.cmbSpin.Name = "cmbSpin";
            this.cmbSpin.Size = new System.Drawing.Size(100, 20);
            this.cmbSpin.TabIndex = 10;
            // 
            // chkBMirror
            // 
            this.chkBMirror.AutoSize = true;
            this.chkBMirror.Location = new System.Drawing.Point(8, 132);
            this.chkBMirror.Name = "chkBMirror";
            this.chkBMirror.TabIndex = 11;
            this.chkBMirror.Text = "Mirror left and right";
            this.chkBMirror.UseVisualStyleBackColor = true;
            // 
            // chkBInv
            // 
            this.chkBInv.AutoSize = true;
            this.chkBInv.Location = new System.Drawing.Point(8, 158);
            this.chkBInv.Name = "chkBInv";
            this.chkBInv.TabIndex = 12;
            this.chkBInv.Text = "Invert black and white";
            this.chkBInv.UseVisualStyleBackColor = true;
            // 
            // lblODir
            // 
            this.lblODir.AutoSize = true;
            this.lblODir.Location = new System.Drawing.Point(8, 10);
            this.lblODir.Name = "lblODir";
            this.lblODir.TabIndex = 0;
            this.lblODir.Text = "Output folder";
            // 
            // txtBODir
            // 
            this.txtBODir.Location = new System.Drawing.Point(8, 28);
            this.txtBODir.Name = "txtBODir";
            this.txtBODir.Size = new System.Drawing.Size(330, 19);
            this.txtBODir.TabIndex = 1;
            // 
            // chkBPath
            // 
            this.chkBPath.AutoSize = true;
            this.chkBPath.Location = new System.Drawing.Point(8, 62);
            this.chkBPath.Name = "chkBPath";
            this.chkBPath.TabIndex = 2;
            this.chkBPath.Text = "Name the outputs with a path script";
            this.chkBPath.UseVisualStyleBackColor = true;
            // 
            // txtBPath
            // 
            this.txtBPath.Location = new System.Drawing.Point(28, 86);
            this.txtBPath.Name = "txtBPath";
            this.txtBPath.Size = new System.Drawing.Size(310, 19);
            this.txtBPath.TabIndex = 3;
            this.txtBPath.TextChanged += new System.EventHandler(this.txtBPath_TextChanged);
            // 
            // lblLinkConv
            // 
            this.lblLinkConv.AutoSize = true;
            this.lblLinkConv.Location = new System.Drawing.Point(28, 112);
            this.lblLinkConv.Name = "lblLinkConv";
            this.lblLinkConv.TabIndex = 4;
            this.lblLinkConv.Text = "Path script manual";
            this.lblLinkConv.Click += new System.EventHandler(this.lblLinkConv_Click);
            // 
            // chkBExt
            // 
            this.chkBExt.AutoSize = true;
            this.chkBExt.Location = new System.Drawing.Point(8, 140);
            this.chkBExt.Name = "chkBExt";
            this.chkBExt.TabIndex = 5;
            this.chkBExt.Text = "Add the extension";
            this.chkBExt.UseVisualStyleBackColor = true;
            // 
            // chkBOverWrite
            // 
            this.chkBOverWrite.AutoSize = true;
            this.chkBOverWrite.Location = new System.Drawing.Point(8, 166);
            this.chkBOverWrite.Name = "chkBOverWrite";
            this.chkBOverWrite.TabIndex = 6;
            this.chkBOverWrite.Text = "Ask before overwriting";
            this.chkBOverWrite.UseVisualStyleBackColor = true;
            // 
            // lblLogFile
            // 
            this.lblLogFile.AutoSize = true;
            this.lblLogFile.Location = new System.Drawing.Point(8, 200);
            this.lblLogFile.Name = "lblLogFile";
            this.lblLogFile.TabIndex = 7;
            this.lblLogFile.Text = "Log file";
            // 
            // lblLog
            // 
            this.lblLog.AutoSize = true;
            this.lblLog.ForeColor = System.Drawing.Color.Red;
            this.lblLog.Visible = false;
            this.lblLog.Location = new System.Drawing.Point(64, 200);
            this.lblLog.Name = "lblLog";
            this.lblLog.TabIndex = 8;
            this.lblLog.Text = "(required)";
            // 
            // txtBLogFile
            // 
            this.txtBLogFile.Location = new System.Drawing.Point(8, 218);
            this.txtBLogFile.Name = "txtBLogFile";
            this.txtBLogFile.Size = new System.Drawing.Size(330, 19);
            this.txtBLogFile.TabIndex = 9;
            // 
            // btnCLoad
            // 
            this.btnCLoad.Location = new System.Drawing.Point(396, 446);
            this.btnCLoad.Name = "btnCLoad";
            this.btnCLoad.Size = new System.Drawing.Size(110, 23);
            this.btnCLoad.TabIndex = 13;
            this.btnCLoad.Text = "Load settings...";
            this.btnCLoad.UseVisualStyleBackColor = true;
            this.btnCLoad.Click += new System.EventHandler(this.btnCLoad_Click);
            // 
            // btnCSave
            // 
            this.btnCSave.Location = new System.Drawing.Point(510, 446);
            this.btnCSave.Name = "btnCSave";
            this.btnCSave.Size = new System.Drawing.Size(110, 23);
            this.btnCSave.TabIndex = 14;
            this.btnCSave.Text = "Save settings...";
            this.btnCSave.UseVisualStyleBackColor = true;
            this.btnCSave.Click += new System.EventHandler(this.btnCSave_Click);
            // 
            // cmBLang
            // 
            this.cmBLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmBLang.Items.AddRange(new object[] {
            "English"});
            this.cmBLang.Location = new System.Drawing.Point(630, 447);
            this.cmBLang.Name = "cmBLang";
            this.cmBLang.Size = new System.Drawing.Size(126, 20);
            this.cmBLang.TabIndex = 15;
            // 
            // btnRun
            // 
            this.btnRun.Font = new System.Drawing.Font("DejaVu Sans", 12F, System.Drawing.FontStyle.Bold);
            this.btnRun.Location = new System.Drawing.Point(396, 480);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(360, 40);
            this.btnRun.TabIndex = 16;
            this.btnRun.Text = "Run";
            this.btnRun.UseVisualStyleBackColor = true;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            //
            // btnSetting
            //
            this.btnSetting.Location = new System.Drawing.Point(992, 424);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(100, 23);
            this.btnSetting.Text = "Administrator...";
            this.btnSetting.UseVisualStyleBackColor = true;
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // pnlPrev
            // 
            this.pnlPrev.BackColor = System.Drawing.Color.Black;
            this.pnlPrev.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pnlPrev.Location = new System.Drawing.Point(764, 8);
            this.pnlPrev.Name = "pnlPrev";
            this.pnlPrev.Size = new System.Drawing.Size(328, 328);
            this.pnlPrev.TabIndex = 17;
            // 
            // lblWl
            // 
            this.lblWl.AutoSize = true;
            this.lblWl.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.lblWl.Location = new System.Drawing.Point(764, 346);
            this.lblWl.Name = "lblWl";
            this.lblWl.TabIndex = 18;
            this.lblWl.Text = "WL";
            // 
            // numWl
            // 
            this.numWl.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.numWl.Minimum = new decimal(new int[] { 1000000, 0, 0, -2147483648 });
            this.numWl.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numWl.Location = new System.Drawing.Point(790, 344);
            this.numWl.Name = "numWl";
            this.numWl.Size = new System.Drawing.Size(70, 19);
            this.numWl.TabIndex = 19;
            // 
            // lblWw
            // 
            this.lblWw.AutoSize = true;
            this.lblWw.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.lblWw.Location = new System.Drawing.Point(866, 346);
            this.lblWw.Name = "lblWw";
            this.lblWw.TabIndex = 20;
            this.lblWw.Text = "WW";
            // 
            // numWw
            // 
            this.numWw.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.numWw.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numWw.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numWw.Location = new System.Drawing.Point(894, 344);
            this.numWw.Name = "numWw";
            this.numWw.Size = new System.Drawing.Size(70, 19);
            this.numWw.TabIndex = 21;
            // 
            // lblMag
            // 
            this.lblMag.AutoSize = true;
            this.lblMag.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.lblMag.Location = new System.Drawing.Point(970, 346);
            this.lblMag.Name = "lblMag";
            this.lblMag.TabIndex = 22;
            this.lblMag.Text = "Zoom %";
            // 
            // numMag
            // 
            this.numMag.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.numMag.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numMag.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numMag.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.numMag.Location = new System.Drawing.Point(1024, 344);
            this.numMag.Name = "numMag";
            this.numMag.Size = new System.Drawing.Size(68, 19);
            this.numMag.TabIndex = 23;
            // 
            // chkBStudy
            // 
            this.chkBStudy.AutoSize = true;
            this.chkBStudy.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.chkBStudy.Location = new System.Drawing.Point(764, 372);
            this.chkBStudy.Name = "chkBStudy";
            this.chkBStudy.TabIndex = 24;
            this.chkBStudy.Text = "Study";
            this.chkBStudy.UseVisualStyleBackColor = true;
            // 
            // chkBPtName
            // 
            this.chkBPtName.AutoSize = true;
            this.chkBPtName.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.chkBPtName.Location = new System.Drawing.Point(830, 372);
            this.chkBPtName.Name = "chkBPtName";
            this.chkBPtName.TabIndex = 25;
            this.chkBPtName.Text = "Name";
            this.chkBPtName.UseVisualStyleBackColor = true;
            // 
            // chkBPtID
            // 
            this.chkBPtID.AutoSize = true;
            this.chkBPtID.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.chkBPtID.Location = new System.Drawing.Point(896, 372);
            this.chkBPtID.Name = "chkBPtID";
            this.chkBPtID.TabIndex = 26;
            this.chkBPtID.Text = "ID";
            this.chkBPtID.UseVisualStyleBackColor = true;
            // 
            // chkBPtBirth
            // 
            this.chkBPtBirth.AutoSize = true;
            this.chkBPtBirth.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.chkBPtBirth.Location = new System.Drawing.Point(950, 372);
            this.chkBPtBirth.Name = "chkBPtBirth";
            this.chkBPtBirth.TabIndex = 27;
            this.chkBPtBirth.Text = "Birth date";
            this.chkBPtBirth.UseVisualStyleBackColor = true;
            // 
            // chkBPtSex
            // 
            this.chkBPtSex.AutoSize = true;
            this.chkBPtSex.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.chkBPtSex.Location = new System.Drawing.Point(764, 396);
            this.chkBPtSex.Name = "chkBPtSex";
            this.chkBPtSex.TabIndex = 28;
            this.chkBPtSex.Text = "Sex";
            this.chkBPtSex.UseVisualStyleBackColor = true;
            // 
            // chkBPtAge
            // 
            this.chkBPtAge.AutoSize = true;
            this.chkBPtAge.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.chkBPtAge.Location = new System.Drawing.Point(830, 396);
            this.chkBPtAge.Name = "chkBPtAge";
            this.chkBPtAge.TabIndex = 29;
            this.chkBPtAge.Text = "Age";
            this.chkBPtAge.UseVisualStyleBackColor = true;
            // 
            // chkBPtWeight
            // 
            this.chkBPtWeight.AutoSize = true;
            this.chkBPtWeight.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.chkBPtWeight.Location = new System.Drawing.Point(896, 396);
            this.chkBPtWeight.Name = "chkBPtWeight";
            this.chkBPtWeight.TabIndex = 30;
            this.chkBPtWeight.Text = "Weight";
            this.chkBPtWeight.UseVisualStyleBackColor = true;
            // 
            // chkBTrial
            // 
            this.chkBTrial.AutoSize = true;
            this.chkBTrial.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.chkBTrial.Location = new System.Drawing.Point(970, 396);
            this.chkBTrial.Name = "chkBTrial";
            this.chkBTrial.TabIndex = 31;
            this.chkBTrial.Text = "Trial";
            this.chkBTrial.UseVisualStyleBackColor = true;
            // 
            // btnShowHeader
            // 
            this.btnShowHeader.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnShowHeader.Location = new System.Drawing.Point(764, 424);
            this.btnShowHeader.Name = "btnShowHeader";
            this.btnShowHeader.Size = new System.Drawing.Size(110, 23);
            this.btnShowHeader.TabIndex = 32;
            this.btnShowHeader.Text = "Header...";
            this.btnShowHeader.UseVisualStyleBackColor = true;
            this.btnShowHeader.Click += new System.EventHandler(this.btnShowHeader_Click);
            // 
            // btnShowImg
            // 
            this.btnShowImg.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnShowImg.Location = new System.Drawing.Point(878, 424);
            this.btnShowImg.Name = "btnShowImg";
            this.btnShowImg.Size = new System.Drawing.Size(110, 23);
            this.btnShowImg.TabIndex = 33;
            this.btnShowImg.Text = "Reset view";
            this.btnShowImg.UseVisualStyleBackColor = true;
            this.btnShowImg.Click += new System.EventHandler(this.btnShowImg_Click);
            // 
            // FormMain
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1100, 530);
            this.Controls.Add(this.btnShowImg);
            this.Controls.Add(this.btnShowHeader);
            this.Controls.Add(this.chkBTrial);
            this.Controls.Add(this.chkBPtWeight);
            this.Controls.Add(this.chkBPtAge);
            this.Controls.Add(this.chkBPtSex);
            this.Controls.Add(this.chkBPtBirth);
            this.Controls.Add(this.chkBPtID);
            this.Controls.Add(this.chkBPtName);
            this.Controls.Add(this.chkBStudy);
            this.Controls.Add(this.numMag);
            this.Controls.Add(this.lblMag);
            this.Controls.Add(this.numWw);
            this.Controls.Add(this.lblWw);
            this.Controls.Add(this.numWl);
            this.Controls.Add(this.lblWl);
            this.Controls.Add(this.pnlPrev);
            this.Controls.Add(this.btnRun);
            this.Controls.Add(this.btnSetting);
            this.Controls.Add(this.cmBLang);
            this.Controls.Add(this.btnCSave);
            this.Controls.Add(this.btnCLoad);
            this.Controls.Add(this.tabCMain);
            this.Controls.Add(this.chkBCache);
            this.Controls.Add(this.btnISave);
            this.Controls.Add(this.btnILoad);
            this.Controls.Add(this.btnDelAll);
            this.Controls.Add(this.btnDelFile);
            this.Controls.Add(this.btnAddDir);
            this.Controls.Add(this.btnAddFiles);
            this.Controls.Add(this.listBInputFiles);
            this.Controls.Add(this.btnIDirOpen);
            this.Controls.Add(this.btnIDirRef);
            this.Controls.Add(this.txtBIDir);
            this.Controls.Add(this.lblIDir);
            this.MinimumSize = new System.Drawing.Size(1116, 568);
            this.Name = "FormMain";
            this.Text = "DICOM Converter";
            this.Activated += new System.EventHandler(this.FormMain_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.Shown += new System.EventHandler(this.FormMain_Shown);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.FormMain_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.FormMain_DragEnter);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormMain_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.numLocStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLocEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numImgNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numConvWl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numConvWw)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaskX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaskY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaskW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMaskH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWw)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMag)).EndInit();
            this.tabCMain.ResumeLayout(false);
            this.tabPgFilter.ResumeLayout(false);
            this.tabPgFilter.PerformLayout();
            this.tabPgFormat.ResumeLayout(false);
            this.tabPgFormat.PerformLayout();
            this.tabPgHeader.ResumeLayout(false);
            this.tabPgHeader.PerformLayout();
            this.tabPgImg.ResumeLayout(false);
            this.tabPgImg.PerformLayout();
            this.tabPgOut.ResumeLayout(false);
            this.tabPgOut.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblIDir;
        private System.Windows.Forms.TextBox txtBIDir;
        private System.Windows.Forms.Button btnIDirRef;
        private System.Windows.Forms.Button btnIDirOpen;
        private System.Windows.Forms.ListBox listBInputFiles;
        private System.Windows.Forms.Button btnAddFiles;
        private System.Windows.Forms.Button btnAddDir;
        private System.Windows.Forms.Button btnDelFile;
        private System.Windows.Forms.Button btnDelAll;
        private System.Windows.Forms.Button btnILoad;
        private System.Windows.Forms.Button btnISave;
        private System.Windows.Forms.CheckBox chkBCache;
        private System.Windows.Forms.TabControl tabCMain;
        private System.Windows.Forms.TabPage tabPgFilter;
        private System.Windows.Forms.TabPage tabPgFormat;
        private System.Windows.Forms.TabPage tabPgHeader;
        private System.Windows.Forms.TabPage tabPgImg;
        private System.Windows.Forms.TabPage tabPgOut;
        private System.Windows.Forms.CheckBox chkBDate;
        private System.Windows.Forms.DateTimePicker dtPkStart;
        private System.Windows.Forms.Label lblDateTo;
        private System.Windows.Forms.DateTimePicker dtPkEnd;
        private System.Windows.Forms.CheckBox chkBDateOut;
        private System.Windows.Forms.CheckBox chkBLoc;
        private System.Windows.Forms.NumericUpDown numLocStart;
        private System.Windows.Forms.Label lblLocTo;
        private System.Windows.Forms.NumericUpDown numLocEnd;
        private System.Windows.Forms.CheckBox chkBLocOut;
        private System.Windows.Forms.Label lblImgNo;
        private System.Windows.Forms.NumericUpDown numImgNo;
        private System.Windows.Forms.CheckBox chkBToImg;
        private System.Windows.Forms.ComboBox cmBConvImg;
        private System.Windows.Forms.CheckBox chkBConvWlww;
        private System.Windows.Forms.NumericUpDown numConvWl;
        private System.Windows.Forms.NumericUpDown numConvWw;
        private System.Windows.Forms.CheckBox chkBConvFmtDcm;
        private System.Windows.Forms.ComboBox cmBFmtDcm;
        private System.Windows.Forms.CheckBox chkBImgAll;
        private System.Windows.Forms.CheckBox chkBImgEndian;
        private System.Windows.Forms.Label lblEndianCur;
        private System.Windows.Forms.TextBox txtBEndianCur;
        private System.Windows.Forms.CheckBox chkBUnsuppress;
        private System.Windows.Forms.CheckBox chkBCpNonDicom;
        private System.Windows.Forms.CheckBox chkBOptFile;
        private System.Windows.Forms.TextBox txtBOptFile;
        private System.Windows.Forms.Button btnOptFile;
        private System.Windows.Forms.CheckBox chkBOptDlg;
        private System.Windows.Forms.Button btnOptDlg;
        private System.Windows.Forms.CheckBox chkBMask;
        private System.Windows.Forms.Label lblMaskX;
        private System.Windows.Forms.NumericUpDown numMaskX;
        private System.Windows.Forms.Label lblMaskY;
        private System.Windows.Forms.NumericUpDown numMaskY;
        private System.Windows.Forms.Label lblMaskW;
        private System.Windows.Forms.NumericUpDown numMaskW;
        private System.Windows.Forms.Label lblMaskH;
        private System.Windows.Forms.NumericUpDown numMaskH;
        private System.Windows.Forms.Label lblSpin;
        private System.Windows.Forms.ComboBox cmbSpin;
        private System.Windows.Forms.CheckBox chkBMirror;
        private System.Windows.Forms.CheckBox chkBInv;
        private System.Windows.Forms.Label lblODir;
        private System.Windows.Forms.TextBox txtBODir;
        private System.Windows.Forms.CheckBox chkBPath;
        private System.Windows.Forms.TextBox txtBPath;
        private System.Windows.Forms.LinkLabel lblLinkConv;
        private System.Windows.Forms.CheckBox chkBExt;
        private System.Windows.Forms.CheckBox chkBOverWrite;
        private System.Windows.Forms.Label lblLogFile;
        private System.Windows.Forms.Label lblLog;
        private System.Windows.Forms.TextBox txtBLogFile;
        private System.Windows.Forms.Button btnCLoad;
        private System.Windows.Forms.Button btnCSave;
        private System.Windows.Forms.ComboBox cmBLang;
        private System.Windows.Forms.Button btnRun;
        private System.Windows.Forms.Button btnSetting;
        private System.Windows.Forms.Panel pnlPrev;
        private System.Windows.Forms.Label lblWl;
        private System.Windows.Forms.NumericUpDown numWl;
        private System.Windows.Forms.Label lblWw;
        private System.Windows.Forms.NumericUpDown numWw;
        private System.Windows.Forms.Label lblMag;
        private System.Windows.Forms.NumericUpDown numMag;
        private System.Windows.Forms.CheckBox chkBStudy;
        private System.Windows.Forms.CheckBox chkBPtName;
        private System.Windows.Forms.CheckBox chkBPtID;
        private System.Windows.Forms.CheckBox chkBPtBirth;
        private System.Windows.Forms.CheckBox chkBPtSex;
        private System.Windows.Forms.CheckBox chkBPtAge;
        private System.Windows.Forms.CheckBox chkBPtWeight;
        private System.Windows.Forms.CheckBox chkBTrial;
        private System.Windows.Forms.Button btnShowHeader;
        private System.Windows.Forms.Button btnShowImg;
    }
}
