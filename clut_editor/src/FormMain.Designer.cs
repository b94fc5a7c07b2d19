namespace clut_editor {
    partial class FormMain {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose (bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose ();
            }
            base.Dispose (disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent () {
            this.components = new System.ComponentModel.Container ();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (FormMain));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle ();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle ();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle ();
            this.tabCMain = new System.Windows.Forms.TabControl ();
            this.tabData = new System.Windows.Forms.TabPage ();
            this.label17 = new System.Windows.Forms.Label ();
            this.cmbBit = new System.Windows.Forms.ComboBox ();
            this.label15 = new System.Windows.Forms.Label ();
            this.btnDgvInvert = new System.Windows.Forms.Button ();
            this.btnDgvPaste = new System.Windows.Forms.Button ();
            this.btnDgvCopy = new System.Windows.Forms.Button ();
            this.dgvMain = new System.Windows.Forms.DataGridView ();
            this.colVal = new System.Windows.Forms.DataGridViewTextBoxColumn ();
            this.colCol = new System.Windows.Forms.DataGridViewTextBoxColumn ();
            this.colRed = new System.Windows.Forms.DataGridViewTextBoxColumn ();
            this.colGreen = new System.Windows.Forms.DataGridViewTextBoxColumn ();
            this.colBlue = new System.Windows.Forms.DataGridViewTextBoxColumn ();
            this.conMenuDgv = new System.Windows.Forms.ContextMenuStrip (this.components);
            this.menuDgvCopy = new System.Windows.Forms.ToolStripMenuItem ();
            this.menuDvgPaste = new System.Windows.Forms.ToolStripMenuItem ();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator ();
            this.menuDgvInvert = new System.Windows.Forms.ToolStripMenuItem ();
            this.tabPreset = new System.Windows.Forms.TabPage ();
            this.label16 = new System.Windows.Forms.Label ();
            this.label11 = new System.Windows.Forms.Label ();
            this.label13 = new System.Windows.Forms.Label ();
            this.label10 = new System.Windows.Forms.Label ();
            this.label9 = new System.Windows.Forms.Label ();
            this.label14 = new System.Windows.Forms.Label ();
            this.label8 = new System.Windows.Forms.Label ();
            this.btnMagenta = new System.Windows.Forms.Button ();
            this.btnCyan = new System.Windows.Forms.Button ();
            this.btnYellow = new System.Windows.Forms.Button ();
            this.btnBlue = new System.Windows.Forms.Button ();
            this.btnGreen = new System.Windows.Forms.Button ();
            this.btnR2GInv = new System.Windows.Forms.Button ();
            this.btnR2G2BInv = new System.Windows.Forms.Button ();
            this.btnRed = new System.Windows.Forms.Button ();
            this.btnR2G = new System.Windows.Forms.Button ();
            this.btnR2G2B = new System.Windows.Forms.Button ();
            this.btnPet20Step = new System.Windows.Forms.Button ();
            this.btnK2B2C2G2Y2R2M2WInv = new System.Windows.Forms.Button ();
            this.btnK2R2Y2G2C2WInv = new System.Windows.Forms.Button ();
            this.btnR2G2B2MInv = new System.Windows.Forms.Button ();
            this.btnHotMetalBlue = new System.Windows.Forms.Button ();
            this.btnK2B2C2G2Y2R2M2W = new System.Windows.Forms.Button ();
            this.btnB2W2RInv = new System.Windows.Forms.Button ();
            this.btnK2R2Y2G2C2W = new System.Windows.Forms.Button ();
            this.btnR2G2B2M = new System.Windows.Forms.Button ();
            this.btnPet = new System.Windows.Forms.Button ();
            this.btnSeparate = new System.Windows.Forms.Button ();
            this.btnB2W2R = new System.Windows.Forms.Button ();
            this.btnHotIron = new System.Windows.Forms.Button ();
            this.btnGray = new System.Windows.Forms.Button ();
            this.tabClut = new System.Windows.Forms.TabPage ();
            this.grpBSave = new System.Windows.Forms.GroupBox ();
            this.btnClutSaveAs = new System.Windows.Forms.Button ();
            this.btnClutSave = new System.Windows.Forms.Button ();
            this.cmBFmt = new System.Windows.Forms.ComboBox ();
            this.label20 = new System.Windows.Forms.Label ();
            this.label19 = new System.Windows.Forms.Label ();
            this.txtBExpFmt = new System.Windows.Forms.TextBox ();
            this.grpBLoad = new System.Windows.Forms.GroupBox ();
            this.lblCmbLut = new System.Windows.Forms.Label ();
            this.cmBLut = new System.Windows.Forms.ComboBox ();
            this.btnClutLoad = new System.Windows.Forms.Button ();
            this.label2 = new System.Windows.Forms.Label ();
            this.txtBPathClut = new System.Windows.Forms.TextBox ();
            this.tabImage = new System.Windows.Forms.TabPage ();
            this.grpBImg = new System.Windows.Forms.GroupBox ();
            this.btnImgPaste = new System.Windows.Forms.Button ();
            this.btnImgCopy = new System.Windows.Forms.Button ();
            this.btnImgBarY = new System.Windows.Forms.Button ();
            this.btnImgBarX = new System.Windows.Forms.Button ();
            this.label3 = new System.Windows.Forms.Label ();
            this.label4 = new System.Windows.Forms.Label ();
            this.label1 = new System.Windows.Forms.Label ();
            this.btnImgRef = new System.Windows.Forms.Button ();
            this.pictImg = new System.Windows.Forms.PictureBox ();
            this.conMenuImg = new System.Windows.Forms.ContextMenuStrip (this.components);
            this.menuImgCopy = new System.Windows.Forms.ToolStripMenuItem ();
            this.menuImgPaste = new System.Windows.Forms.ToolStripMenuItem ();
            this.grpBBar = new System.Windows.Forms.GroupBox ();
            this.label6 = new System.Windows.Forms.Label ();
            this.label5 = new System.Windows.Forms.Label ();
            this.btnSaveIcon = new System.Windows.Forms.Button ();
            this.btnSaveBar = new System.Windows.Forms.Button ();
            this.pictIcon = new System.Windows.Forms.PictureBox ();
            this.pictBar = new System.Windows.Forms.PictureBox ();
            this.tabSetting = new System.Windows.Forms.TabPage ();
            this.cmBLang = new System.Windows.Forms.ComboBox ();
            this.label12 = new System.Windows.Forms.Label ();
            this.btnAbout = new System.Windows.Forms.Button ();
            this.btnRefFolder = new System.Windows.Forms.Button ();
            this.txtBFolderClut = new System.Windows.Forms.TextBox ();
            this.label7 = new System.Windows.Forms.Label ();
            this.rbtnSpecified = new System.Windows.Forms.RadioButton ();
            this.rbtnPrev = new System.Windows.Forms.RadioButton ();
            this.tip = new System.Windows.Forms.ToolTip (this.components);
            this.tabCMain.SuspendLayout ();
            this.tabData.SuspendLayout ();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).BeginInit ();
            this.conMenuDgv.SuspendLayout ();
            this.tabPreset.SuspendLayout ();
            this.tabClut.SuspendLayout ();
            this.grpBSave.SuspendLayout ();
            this.grpBLoad.SuspendLayout ();
            this.tabImage.SuspendLayout ();
            this.grpBImg.SuspendLayout ();
            ((System.ComponentModel.ISupportInitialize)(this.pictImg)).BeginInit ();
            this.conMenuImg.SuspendLayout ();
            this.grpBBar.SuspendLayout ();
            ((System.ComponentModel.ISupportInitialize)(this.pictIcon)).BeginInit ();
            ((System.ComponentModel.ISupportInitialize)(this.pictBar)).BeginInit ();
            this.tabSetting.SuspendLayout ();
            this.SuspendLayout ();
            // 
            // tabCMain
            // 
            resources.ApplyResources (this.tabCMain, "tabCMain");
            this.tabCMain.Controls.Add (this.tabData);
            this.tabCMain.Controls.Add (this.tabPreset);
            this.tabCMain.Controls.Add (this.tabClut);
            this.tabCMain.Controls.Add (this.tabImage);
            this.tabCMain.Controls.Add (this.tabSetting);
            this.tabCMain.Name = "tabCMain";
            this.tabCMain.SelectedIndex = 0;
            this.tip.SetToolTip (this.tabCMain, resources.GetString ("tabCMain.ToolTip"));
            // 
            // tabData
            // 
            resources.ApplyResources (this.tabData, "tabData");
            this.tabData.Controls.Add (this.label17);
            this.tabData.Controls.Add (this.cmbBit);
            this.tabData.Controls.Add (this.label15);
            this.tabData.Controls.Add (this.btnDgvInvert);
            this.tabData.Controls.Add (this.btnDgvPaste);
            this.tabData.Controls.Add (this.btnDgvCopy);
            this.tabData.Controls.Add (this.dgvMain);
            this.tabData.Name = "tabData";
            this.tip.SetToolTip (this.tabData, resources.GetString ("tabData.ToolTip"));
            this.tabData.UseVisualStyleBackColor = true;
            this.tabData.Resize += new System.EventHandler (this.tabData_Resize);
            // 
            // label17
            // 
            resources.ApplyResources (this.label17, "label17");
            this.label17.Name = "label17";
            this.tip.SetToolTip (this.label17, resources.GetString ("label17.ToolTip"));
            // 
            // cmbBit
            // 
            resources.ApplyResources (this.cmbBit, "cmbBit");
            this.cmbBit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBit.FormattingEnabled = true;
            this.cmbBit.Items.AddRange (new object[] {
            resources.GetString ("cmbBit.Items"),
            resources.GetString ("cmbBit.Items1"),
            resources.GetString ("cmbBit.Items2"),
            resources.GetString ("cmbBit.Items3"),
            resources.GetString ("cmbBit.Items4"),
            resources.GetString ("cmbBit.Items5"),
            resources.GetString ("cmbBit.Items6"),
            resources.GetString ("cmbBit.Items7"),
            resources.GetString ("cmbBit.Items8")});
            this.cmbBit.Name = "cmbBit";
            this.tip.SetToolTip (this.cmbBit, resources.GetString ("cmbBit.ToolTip"));
            this.cmbBit.SelectedIndexChanged += new System.EventHandler (this.cmbBit_SelectedIndexChanged);
            // 
            // label15
            // 
            resources.ApplyResources (this.label15, "label15");
            this.label15.Name = "label15";
            this.tip.SetToolTip (this.label15, resources.GetString ("label15.ToolTip"));
            // 
            // btnDgvInvert
            // 
            resources.ApplyResources (this.btnDgvInvert, "btnDgvInvert");
            this.btnDgvInvert.Name = "btnDgvInvert";
            this.tip.SetToolTip (this.btnDgvInvert, resources.GetString ("btnDgvInvert.ToolTip"));
            this.btnDgvInvert.UseVisualStyleBackColor = true;
            this.btnDgvInvert.Click += new System.EventHandler (this.btnDgvInvert_Click);
            // 
            // btnDgvPaste
            // 
            resources.ApplyResources (this.btnDgvPaste, "btnDgvPaste");
            this.btnDgvPaste.Name = "btnDgvPaste";
            this.tip.SetToolTip (this.btnDgvPaste, resources.GetString ("btnDgvPaste.ToolTip"));
            this.btnDgvPaste.UseVisualStyleBackColor = true;
            this.btnDgvPaste.Click += new System.EventHandler (this.btnDgvPaste_Click);
            // 
            // btnDgvCopy
            // 
            resources.ApplyResources (this.btnDgvCopy, "btnDgvCopy");
            this.btnDgvCopy.Name = "btnDgvCopy";
            this.tip.SetToolTip (this.btnDgvCopy, resources.GetString ("btnDgvCopy.ToolTip"));
            this.btnDgvCopy.UseVisualStyleBackColor = true;
            this.btnDgvCopy.Click += new System.EventHandler (this.btnDgvCopy_Click);
            // 
            // dgvMain
            // 
            resources.ApplyResources (this.dgvMain, "dgvMain");
            this.dgvMain.AllowUserToAddRows = false;
            this.dgvMain.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font ("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvMain.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvMain.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMain.Columns.AddRange (new System.Windows.Forms.DataGridViewColumn[] {
            this.colVal,
            this.colCol,
            this.colRed,
            this.colGreen,
            this.colBlue});
            this.dgvMain.ContextMenuStrip = this.conMenuDgv;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font ("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvMain.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvMain.Name = "dgvMain";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font ("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvMain.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvMain.RowTemplate.Height = 21;
            this.tip.SetToolTip (this.dgvMain, resources.GetString ("dgvMain.ToolTip"));
            this.dgvMain.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler (this.dgvMain_CellValueChanged);
            this.dgvMain.KeyDown += new System.Windows.Forms.KeyEventHandler (this.dgvMain_KeyDown);
            // 
            // colVal
            // 
            resources.ApplyResources (this.colVal, "colVal");
            this.colVal.Name = "colVal";
            this.colVal.ReadOnly = true;
            // 
            // colCol
            // 
            resources.ApplyResources (this.colCol, "colCol");
            this.colCol.Name = "colCol";
            this.colCol.ReadOnly = true;
            // 
            // colRed
            // 
            resources.ApplyResources (this.colRed, "colRed");
            this.colRed.Name = "colRed";
            // 
            // colGreen
            // 
            resources.ApplyResources (this.colGreen, "colGreen");
            this.colGreen.Name = "colGreen";
            // 
            // colBlue
            // 
            resources.ApplyResources (this.colBlue, "colBlue");
            this.colBlue.Name = "colBlue";
            // 
            // conMenuDgv
            // 
            resources.ApplyResources (this.conMenuDgv, "conMenuDgv");
            this.conMenuDgv.Items.AddRange (new System.Windows.Forms.ToolStripItem[] {
            this.menuDgvCopy,
            this.menuDvgPaste,
            this.toolStripMenuItem1,
            this.menuDgvInvert});
            this.conMenuDgv.Name = "conMenuDgv";
            this.tip.SetToolTip (this.conMenuDgv, resources.GetString ("conMenuDgv.ToolTip"));
            this.conMenuDgv.Opening += new System.ComponentModel.CancelEventHandler (this.conMenuDgv_Opening);
            // 
            // menuDgvCopy
            // 
            resources.ApplyResources (this.menuDgvCopy, "menuDgvCopy");
            this.menuDgvCopy.Name = "menuDgvCopy";
            this.menuDgvCopy.Click += new System.EventHandler (this.menuDgvCopy_Click);
            // 
            // menuDvgPaste
            // 
            resources.ApplyResources (this.menuDvgPaste, "menuDvgPaste");
            this.menuDvgPaste.Name = "menuDvgPaste";
            this.menuDvgPaste.Click += new System.EventHandler (this.menuDgvPaste_Click);
            // 
            // toolStripMenuItem1
            // 
            resources.ApplyResources (this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            // 
            // menuDgvInvert
            // 
            resources.ApplyResources (this.menuDgvInvert, "menuDgvInvert");
            this.menuDgvInvert.Name = "menuDgvInvert";
            this.menuDgvInvert.Click += new System.EventHandler (this.menuDgvInvert_Click);
            // 
            // tabPreset
            // 
            resources.ApplyResources (this.tabPreset, "tabPreset");
            this.tabPreset.Controls.Add (this.label16);
            this.tabPreset.Controls.Add (this.label11);
            this.tabPreset.Controls.Add (this.label13);
            this.tabPreset.Controls.Add (this.label10);
            this.tabPreset.Controls.Add (this.label9);
            this.tabPreset.Controls.Add (this.label14);
            this.tabPreset.Controls.Add (this.label8);
            this.tabPreset.Controls.Add (this.btnMagenta);
            this.tabPreset.Controls.Add (this.btnCyan);
            this.tabPreset.Controls.Add (this.btnYellow);
            this.tabPreset.Controls.Add (this.btnBlue);
            this.tabPreset.Controls.Add (this.btnGreen);
            this.tabPreset.Controls.Add (this.btnR2GInv);
            this.tabPreset.Controls.Add (this.btnR2G2BInv);
            this.tabPreset.Controls.Add (this.btnRed);
            this.tabPreset.Controls.Add (this.btnR2G);
            this.tabPreset.Controls.Add (this.btnR2G2B);
            this.tabPreset.Controls.Add (this.btnPet20Step);
            this.tabPreset.Controls.Add (this.btnK2B2C2G2Y2R2M2WInv);
            this.tabPreset.Controls.Add (this.btnK2R2Y2G2C2WInv);
            this.tabPreset.Controls.Add (this.btnR2G2B2MInv);
            this.tabPreset.Controls.Add (this.btnHotMetalBlue);
            this.tabPreset.Controls.Add (this.btnK2B2C2G2Y2R2M2W);
            this.tabPreset.Controls.Add (this.btnB2W2RInv);
            this.tabPreset.Controls.Add (this.btnK2R2Y2G2C2W);
            this.tabPreset.Controls.Add (this.btnR2G2B2M);
            this.tabPreset.Controls.Add (this.btnPet);
            this.tabPreset.Controls.Add (this.btnSeparate);
            this.tabPreset.Controls.Add (this.btnB2W2R);
            this.tabPreset.Controls.Add (this.btnHotIron);
            this.tabPreset.Controls.Add (this.btnGray);
            this.tabPreset.Name = "tabPreset";
            this.tip.SetToolTip (this.tabPreset, resources.GetString ("tabPreset.ToolTip"));
            this.tabPreset.UseVisualStyleBackColor = true;
            // 
            // label16
            // 
            resources.ApplyResources (this.label16, "label16");
            this.label16.Name = "label16";
            this.tip.SetToolTip (this.label16, resources.GetString ("label16.ToolTip"));
            // 
            // label11
            // 
            resources.ApplyResources (this.label11, "label11");
            this.label11.Name = "label11";
            this.tip.SetToolTip (this.label11, resources.GetString ("label11.ToolTip"));
            // 
            // label13
            // 
            resources.ApplyResources (this.label13, "label13");
            this.label13.Name = "label13";
            this.tip.SetToolTip (this.label13, resources.GetString ("label13.ToolTip"));
            // 
            // label10
            // 
            resources.ApplyResources (this.label10, "label10");
            this.label10.Name = "label10";
            this.tip.SetToolTip (this.label10, resources.GetString ("label10.ToolTip"));
            // 
            // label9
            // 
            resources.ApplyResources (this.label9, "label9");
            this.label9.Name = "label9";
            this.tip.SetToolTip (this.label9, resources.GetString ("label9.ToolTip"));
            // 
            // label14
            // 
            resources.ApplyResources (this.label14, "label14");
            this.label14.Name = "label14";
            this.tip.SetToolTip (this.label14, resources.GetString ("label14.ToolTip"));
            // 
            // label8
            // 
            resources.ApplyResources (this.label8, "label8");
            this.label8.Name = "label8";
            this.tip.SetToolTip (this.label8, resources.GetString ("label8.ToolTip"));
            // 
            // btnMagenta
            // 
            resources.ApplyResources (this.btnMagenta, "btnMagenta");
            this.btnMagenta.Name = "btnMagenta";
            this.tip.SetToolTip (this.btnMagenta, resources.GetString ("btnMagenta.ToolTip"));
            this.btnMagenta.UseVisualStyleBackColor = true;
            this.btnMagenta.Click += new System.EventHandler (this.btnMagenta_Click);
            // 
            // btnCyan
            // 
            resources.ApplyResources (this.btnCyan, "btnCyan");
            this.btnCyan.Name = "btnCyan";
            this.tip.SetToolTip (this.btnCyan, resources.GetString ("btnCyan.ToolTip"));
            this.btnCyan.UseVisualStyleBackColor = true;
            this.btnCyan.Click += new System.EventHandler (this.btnCyan_Click);
            // 
            // btnYellow
            // 
            resources.ApplyResources (this.btnYellow, "btnYellow");
            this.btnYellow.Name = "btnYellow";
            this.tip.SetToolTip (this.btnYellow, resources.GetString ("btnYellow.ToolTip"));
            this.btnYellow.UseVisualStyleBackColor = true;
            this.btnYellow.Click += new System.EventHandler (this.btnYellow_Click);
            // 
            // btnBlue
            // 
            resources.ApplyResources (this.btnBlue, "btnBlue");
            this.btnBlue.Name = "btnBlue";
            this.tip.SetToolTip (this.btnBlue, resources.GetString ("btnBlue.ToolTip"));
            this.btnBlue.UseVisualStyleBackColor = true;
            this.btnBlue.Click += new System.EventHandler (this.btnBlue_Click);
            // 
            // btnGreen
            // 
            resources.ApplyResources (this.btnGreen, "btnGreen");
            this.btnGreen.Name = "btnGreen";
            this.tip.SetToolTip (this.btnGreen, resources.GetString ("btnGreen.ToolTip"));
            this.btnGreen.UseVisualStyleBackColor = true;
            this.btnGreen.Click += new System.EventHandler (this.btnGreen_Click);
            // 
            // btnR2GInv
            // 
            resources.ApplyResources (this.btnR2GInv, "btnR2GInv");
            this.btnR2GInv.Name = "btnR2GInv";
            this.tip.SetToolTip (this.btnR2GInv, resources.GetString ("btnR2GInv.ToolTip"));
            this.btnR2GInv.UseVisualStyleBackColor = true;
            this.btnR2GInv.Click += new System.EventHandler (this.btnR2Y2GInv_Click);
            // 
            // btnR2G2BInv
            // 
            resources.ApplyResources (this.btnR2G2BInv, "btnR2G2BInv");
            this.btnR2G2BInv.Name = "btnR2G2BInv";
            this.tip.SetToolTip (this.btnR2G2BInv, resources.GetString ("btnR2G2BInv.ToolTip"));
            this.btnR2G2BInv.UseVisualStyleBackColor = true;
            this.btnR2G2BInv.Click += new System.EventHandler (this.btnR2Y2G2BInv_Click);
            // 
            // btnRed
            // 
            resources.ApplyResources (this.btnRed, "btnRed");
            this.btnRed.Name = "btnRed";
            this.tip.SetToolTip (this.btnRed, resources.GetString ("btnRed.ToolTip"));
            this.btnRed.UseVisualStyleBackColor = true;
            this.btnRed.Click += new System.EventHandler (this.btnRed_Click);
            // 
            // btnR2G
            // 
            resources.ApplyResources (this.btnR2G, "btnR2G");
            this.btnR2G.Name = "btnR2G";
            this.tip.SetToolTip (this.btnR2G, resources.GetString ("btnR2G.ToolTip"));
            this.btnR2G.UseVisualStyleBackColor = true;
            this.btnR2G.Click += new System.EventHandler (this.btnR2y2G_Click);
            // 
            // btnR2G2B
            // 
            resources.ApplyResources (this.btnR2G2B, "btnR2G2B");
            this.btnR2G2B.Name = "btnR2G2B";
            this.tip.SetToolTip (this.btnR2G2B, resources.GetString ("btnR2G2B.ToolTip"));
            this.btnR2G2B.UseVisualStyleBackColor = true;
            this.btnR2G2B.Click += new System.EventHandler (this.btnR2Y2G2B_Click);
            // 
            // btnPet20Step
            // 
            resources.ApplyResources (this.btnPet20Step, "btnPet20Step");
            this.btnPet20Step.Name = "btnPet20Step";
            this.tip.SetToolTip (this.btnPet20Step, resources.GetString ("btnPet20Step.ToolTip"));
            this.btnPet20Step.UseVisualStyleBackColor = true;
            this.btnPet20Step.Click += new System.EventHandler (this.btnPet20Step_Click);
            // 
            // btnK2B2C2G2Y2R2M2WInv
            // 
            resources.ApplyResources (this.btnK2B2C2G2Y2R2M2WInv, "btnK2B2C2G2Y2R2M2WInv");
            this.btnK2B2C2G2Y2R2M2WInv.Name = "btnK2B2C2G2Y2R2M2WInv";
            this.tip.SetToolTip (this.btnK2B2C2G2Y2R2M2WInv, resources.GetString ("btnK2B2C2G2Y2R2M2WInv.ToolTip"));
            this.btnK2B2C2G2Y2R2M2WInv.UseVisualStyleBackColor = true;
            this.btnK2B2C2G2Y2R2M2WInv.Click += new System.EventHandler (this.btnK2B2C2G2Y2R2M2WInv_Click);
            // 
            // btnK2R2Y2G2C2WInv
            // 
            resources.ApplyResources (this.btnK2R2Y2G2C2WInv, "btnK2R2Y2G2C2WInv");
            this.btnK2R2Y2G2C2WInv.Name = "btnK2R2Y2G2C2WInv";
            this.tip.SetToolTip (this.btnK2R2Y2G2C2WInv, resources.GetString ("btnK2R2Y2G2C2WInv.ToolTip"));
            this.btnK2R2Y2G2C2WInv.UseVisualStyleBackColor = true;
            this.btnK2R2Y2G2C2WInv.Click += new System.EventHandler (this.btnK2R2Y2G2C2WInv_Click);
            // 
            // btnR2G2B2MInv
            // 
            resources.ApplyResources (this.btnR2G2B2MInv, "btnR2G2B2MInv");
            this.btnR2G2B2MInv.Name = "btnR2G2B2MInv";
            this.tip.SetToolTip (this.btnR2G2B2MInv, resources.GetString ("btnR2G2B2MInv.ToolTip"));
            this.btnR2G2B2MInv.UseVisualStyleBackColor = true;
            this.btnR2G2B2MInv.Click += new System.EventHandler (this.btnR2Y2G2B2MInv_Click);
            // 
            // btnHotMetalBlue
            // 
            resources.ApplyResources (this.btnHotMetalBlue, "btnHotMetalBlue");
            this.btnHotMetalBlue.Name = "btnHotMetalBlue";
            this.tip.SetToolTip (this.btnHotMetalBlue, resources.GetString ("btnHotMetalBlue.ToolTip"));
            this.btnHotMetalBlue.UseVisualStyleBackColor = true;
            this.btnHotMetalBlue.Click += new System.EventHandler (this.btnHotMetalBlue_Click);
            // 
            // btnK2B2C2G2Y2R2M2W
            // 
            resources.ApplyResources (this.btnK2B2C2G2Y2R2M2W, "btnK2B2C2G2Y2R2M2W");
            this.btnK2B2C2G2Y2R2M2W.Name = "btnK2B2C2G2Y2R2M2W";
            this.tip.SetToolTip (this.btnK2B2C2G2Y2R2M2W, resources.GetString ("btnK2B2C2G2Y2R2M2W.ToolTip"));
            this.btnK2B2C2G2Y2R2M2W.UseVisualStyleBackColor = true;
            this.btnK2B2C2G2Y2R2M2W.Click += new System.EventHandler (this.btnK2B2C2G2Y2R2M2W_Click);
            // 
            // btnB2W2RInv
            // 
            resources.ApplyResources (this.btnB2W2RInv, "btnB2W2RInv");
            this.btnB2W2RInv.Name = "btnB2W2RInv";
            this.tip.SetToolTip (this.btnB2W2RInv, resources.GetString ("btnB2W2RInv.ToolTip"));
            this.btnB2W2RInv.UseVisualStyleBackColor = true;
            this.btnB2W2RInv.Click += new System.EventHandler (this.btnB2W2RInv_Click);
            // 
            // btnK2R2Y2G2C2W
            // 
            resources.ApplyResources (this.btnK2R2Y2G2C2W, "btnK2R2Y2G2C2W");
            this.btnK2R2Y2G2C2W.Name = "btnK2R2Y2G2C2W";
            this.tip.SetToolTip (this.btnK2R2Y2G2C2W, resources.GetString ("btnK2R2Y2G2C2W.ToolTip"));
            this.btnK2R2Y2G2C2W.UseVisualStyleBackColor = true;
            this.btnK2R2Y2G2C2W.Click += new System.EventHandler (this.btnK2R2Y2G2B2M2W_Click);
            // 
            // btnR2G2B2M
            // 
            resources.ApplyResources (this.btnR2G2B2M, "btnR2G2B2M");
            this.btnR2G2B2M.Name = "btnR2G2B2M";
            this.tip.SetToolTip (this.btnR2G2B2M, resources.GetString ("btnR2G2B2M.ToolTip"));
            this.btnR2G2B2M.UseVisualStyleBackColor = true;
            this.btnR2G2B2M.Click += new System.EventHandler (this.btnR2Y2G2B2M_Click);
            // 
            // btnPet
            // 
            resources.ApplyResources (this.btnPet, "btnPet");
            this.btnPet.Name = "btnPet";
            this.tip.SetToolTip (this.btnPet, resources.GetString ("btnPet.ToolTip"));
            this.btnPet.UseVisualStyleBackColor = true;
            this.btnPet.Click += new System.EventHandler (this.btnPet_Click);
            // 
            // btnSeparate
            // 
            resources.ApplyResources (this.btnSeparate, "btnSeparate");
            this.btnSeparate.Name = "btnSeparate";
            this.tip.SetToolTip (this.btnSeparate, resources.GetString ("btnSeparate.ToolTip"));
            this.btnSeparate.UseVisualStyleBackColor = true;
            this.btnSeparate.Click += new System.EventHandler (this.btnSeparate_Click);
            // 
            // btnB2W2R
            // 
            resources.ApplyResources (this.btnB2W2R, "btnB2W2R");
            this.btnB2W2R.Name = "btnB2W2R";
            this.tip.SetToolTip (this.btnB2W2R, resources.GetString ("btnB2W2R.ToolTip"));
            this.btnB2W2R.UseVisualStyleBackColor = true;
            this.btnB2W2R.Click += new System.EventHandler (this.btnB2W2R_Click);
            // 
            // btnHotIron
            // 
            resources.ApplyResources (this.btnHotIron, "btnHotIron");
            this.btnHotIron.Name = "btnHotIron";
            this.tip.SetToolTip (this.btnHotIron, resources.GetString ("btnHotIron.ToolTip"));
            this.btnHotIron.UseVisualStyleBackColor = true;
            this.btnHotIron.Click += new System.EventHandler (this.btnHotIron_Click);
            // 
            // btnGray
            // 
            resources.ApplyResources (this.btnGray, "btnGray");
            this.btnGray.Name = "btnGray";
            this.tip.SetToolTip (this.btnGray, resources.GetString ("btnGray.ToolTip"));
            this.btnGray.UseVisualStyleBackColor = true;
            this.btnGray.Click += new System.EventHandler (this.btnGray_Click);
            // 
            // tabClut
            // 
            resources.ApplyResources (this.tabClut, "tabClut");
            this.tabClut.Controls.Add (this.grpBSave);
            this.tabClut.Controls.Add (this.grpBLoad);
            this.tabClut.Controls.Add (this.label2);
            this.tabClut.Controls.Add (this.txtBPathClut);
            this.tabClut.Name = "tabClut";
            this.tip.SetToolTip (this.tabClut, resources.GetString ("tabClut.ToolTip"));
            this.tabClut.UseVisualStyleBackColor = true;
            this.tabClut.Resize += new System.EventHandler (this.tabClut_Resize);
            // 
            // grpBSave
            // 
            resources.ApplyResources (this.grpBSave, "grpBSave");
            this.grpBSave.Controls.Add (this.btnClutSaveAs);
            this.grpBSave.Controls.Add (this.btnClutSave);
            this.grpBSave.Controls.Add (this.cmBFmt);
            this.grpBSave.Controls.Add (this.label20);
            this.grpBSave.Controls.Add (this.label19);
            this.grpBSave.Controls.Add (this.txtBExpFmt);
            this.grpBSave.Name = "grpBSave";
            this.grpBSave.TabStop = false;
            this.tip.SetToolTip (this.grpBSave, resources.GetString ("grpBSave.ToolTip"));
            // 
            // btnClutSaveAs
            // 
            resources.ApplyResources (this.btnClutSaveAs, "btnClutSaveAs");
            this.btnClutSaveAs.Name = "btnClutSaveAs";
            this.tip.SetToolTip (this.btnClutSaveAs, resources.GetString ("btnClutSaveAs.ToolTip"));
            this.btnClutSaveAs.UseVisualStyleBackColor = true;
            this.btnClutSaveAs.Click += new System.EventHandler (this.btnClutSaveAs_Click);
            // 
            // btnClutSave
            // 
            resources.ApplyResources (this.btnClutSave, "btnClutSave");
            this.btnClutSave.Name = "btnClutSave";
            this.tip.SetToolTip (this.btnClutSave, resources.GetString ("btnClutSave.ToolTip"));
            this.btnClutSave.UseVisualStyleBackColor = true;
            this.btnClutSave.Click += new System.EventHandler (this.btnClutSave_Click);
            // 
            // cmBFmt
            // 
            resources.ApplyResources (this.cmBFmt, "cmBFmt");
            this.cmBFmt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmBFmt.FormattingEnabled = true;
            this.cmBFmt.Name = "cmBFmt";
            this.tip.SetToolTip (this.cmBFmt, resources.GetString ("cmBFmt.ToolTip"));
            this.cmBFmt.SelectedIndexChanged += new System.EventHandler (this.cmBFmt_SelectedIndexChanged);
            // 
            // label20
            // 
            resources.ApplyResources (this.label20, "label20");
            this.label20.Name = "label20";
            this.tip.SetToolTip (this.label20, resources.GetString ("label20.ToolTip"));
            // 
            // label19
            // 
            resources.ApplyResources (this.label19, "label19");
            this.label19.Name = "label19";
            this.tip.SetToolTip (this.label19, resources.GetString ("label19.ToolTip"));
            // 
            // txtBExpFmt
            // 
            resources.ApplyResources (this.txtBExpFmt, "txtBExpFmt");
            this.txtBExpFmt.Name = "txtBExpFmt";
            this.txtBExpFmt.ReadOnly = true;
            this.tip.SetToolTip (this.txtBExpFmt, resources.GetString ("txtBExpFmt.ToolTip"));
            // 
            // grpBLoad
            // 
            resources.ApplyResources (this.grpBLoad, "grpBLoad");
            this.grpBLoad.Controls.Add (this.lblCmbLut);
            this.grpBLoad.Controls.Add (this.cmBLut);
            this.grpBLoad.Controls.Add (this.btnClutLoad);
            this.grpBLoad.Name = "grpBLoad";
            this.grpBLoad.TabStop = false;
            this.tip.SetToolTip (this.grpBLoad, resources.GetString ("grpBLoad.ToolTip"));
            // 
            // lblCmbLut
            // 
            resources.ApplyResources (this.lblCmbLut, "lblCmbLut");
            this.lblCmbLut.ForeColor = System.Drawing.Color.Red;
            this.lblCmbLut.Name = "lblCmbLut";
            this.tip.SetToolTip (this.lblCmbLut, resources.GetString ("lblCmbLut.ToolTip"));
            // 
            // cmBLut
            // 
            resources.ApplyResources (this.cmBLut, "cmBLut");
            this.cmBLut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmBLut.FormattingEnabled = true;
            this.cmBLut.Name = "cmBLut";
            this.tip.SetToolTip (this.cmBLut, resources.GetString ("cmBLut.ToolTip"));
            this.cmBLut.SelectedIndexChanged += new System.EventHandler (this.cmBLut_SelectedIndexChanged);
            // 
            // btnClutLoad
            // 
            resources.ApplyResources (this.btnClutLoad, "btnClutLoad");
            this.btnClutLoad.Name = "btnClutLoad";
            this.tip.SetToolTip (this.btnClutLoad, resources.GetString ("btnClutLoad.ToolTip"));
            this.btnClutLoad.UseVisualStyleBackColor = true;
            this.btnClutLoad.Click += new System.EventHandler (this.btnClutLoad_Click);
            // 
            // label2
            // 
            resources.ApplyResources (this.label2, "label2");
            this.label2.Name = "label2";
            this.tip.SetToolTip (this.label2, resources.GetString ("label2.ToolTip"));
            // 
            // txtBPathClut
            // 
            resources.ApplyResources (this.txtBPathClut, "txtBPathClut");
            this.txtBPathClut.Name = "txtBPathClut";
            this.txtBPathClut.ReadOnly = true;
            this.tip.SetToolTip (this.txtBPathClut, resources.GetString ("txtBPathClut.ToolTip"));
            // 
            // tabImage
            // 
            resources.ApplyResources (this.tabImage, "tabImage");
            this.tabImage.Controls.Add (this.grpBImg);
            this.tabImage.Controls.Add (this.grpBBar);
            this.tabImage.Name = "tabImage";
            this.tip.SetToolTip (this.tabImage, resources.GetString ("tabImage.ToolTip"));
            this.tabImage.UseVisualStyleBackColor = true;
            this.tabImage.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler (this.tabImage_PreviewKeyDown);
            // 
            // grpBImg
            // 
            resources.ApplyResources (this.grpBImg, "grpBImg");
            this.grpBImg.Controls.Add (this.btnImgPaste);
            this.grpBImg.Controls.Add (this.btnImgCopy);
            this.grpBImg.Controls.Add (this.btnImgBarY);
            this.grpBImg.Controls.Add (this.btnImgBarX);
            this.grpBImg.Controls.Add (this.label3);
            this.grpBImg.Controls.Add (this.label4);
            this.grpBImg.Controls.Add (this.label1);
            this.grpBImg.Controls.Add (this.btnImgRef);
            this.grpBImg.Controls.Add (this.pictImg);
            this.grpBImg.Name = "grpBImg";
            this.grpBImg.TabStop = false;
            this.tip.SetToolTip (this.grpBImg, resources.GetString ("grpBImg.ToolTip"));
            // 
            // btnImgPaste
            // 
            resources.ApplyResources (this.btnImgPaste, "btnImgPaste");
            this.btnImgPaste.Name = "btnImgPaste";
            this.tip.SetToolTip (this.btnImgPaste, resources.GetString ("btnImgPaste.ToolTip"));
            this.btnImgPaste.UseVisualStyleBackColor = true;
            this.btnImgPaste.Click += new System.EventHandler (this.btnImgPaste_Click);
            // 
            // btnImgCopy
            // 
            resources.ApplyResources (this.btnImgCopy, "btnImgCopy");
            this.btnImgCopy.Name = "btnImgCopy";
            this.tip.SetToolTip (this.btnImgCopy, resources.GetString ("btnImgCopy.ToolTip"));
            this.btnImgCopy.UseVisualStyleBackColor = true;
            this.btnImgCopy.Click += new System.EventHandler (this.btnImgCopy_Click);
            // 
            // btnImgBarY
            // 
            resources.ApplyResources (this.btnImgBarY, "btnImgBarY");
            this.btnImgBarY.Name = "btnImgBarY";
            this.tip.SetToolTip (this.btnImgBarY, resources.GetString ("btnImgBarY.ToolTip"));
            this.btnImgBarY.UseVisualStyleBackColor = true;
            this.btnImgBarY.Click += new System.EventHandler (this.btnImgBarY_Click);
            // 
            // btnImgBarX
            // 
            resources.ApplyResources (this.btnImgBarX, "btnImgBarX");
            this.btnImgBarX.Name = "btnImgBarX";
            this.tip.SetToolTip (this.btnImgBarX, resources.GetString ("btnImgBarX.ToolTip"));
            this.btnImgBarX.UseVisualStyleBackColor = true;
            this.btnImgBarX.Click += new System.EventHandler (this.btnImgBarX_Click);
            // 
            // label3
            // 
            resources.ApplyResources (this.label3, "label3");
            this.label3.Name = "label3";
            this.tip.SetToolTip (this.label3, resources.GetString ("label3.ToolTip"));
            // 
            // label4
            // 
            resources.ApplyResources (this.label4, "label4");
            this.label4.Name = "label4";
            this.tip.SetToolTip (this.label4, resources.GetString ("label4.ToolTip"));
            // 
            // label1
            // 
            resources.ApplyResources (this.label1, "label1");
            this.label1.Name = "label1";
            this.tip.SetToolTip (this.label1, resources.GetString ("label1.ToolTip"));
            // 
            // btnImgRef
            // 
            resources.ApplyResources (this.btnImgRef, "btnImgRef");
            this.btnImgRef.Name = "btnImgRef";
            this.tip.SetToolTip (this.btnImgRef, resources.GetString ("btnImgRef.ToolTip"));
            this.btnImgRef.UseVisualStyleBackColor = true;
            this.btnImgRef.Click += new System.EventHandler (this.btnImgRef_Click);
            // 
            // pictImg
            // 
            resources.ApplyResources (this.pictImg, "pictImg");
            this.pictImg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictImg.ContextMenuStrip = this.conMenuImg;
            this.pictImg.Name = "pictImg";
            this.pictImg.TabStop = false;
            this.tip.SetToolTip (this.pictImg, resources.GetString ("pictImg.ToolTip"));
            // 
            // conMenuImg
            // 
            resources.ApplyResources (this.conMenuImg, "conMenuImg");
            this.conMenuImg.Items.AddRange (new System.Windows.Forms.ToolStripItem[] {
            this.menuImgCopy,
            this.menuImgPaste});
            this.conMenuImg.Name = "conMenuImg";
            this.tip.SetToolTip (this.conMenuImg, resources.GetString ("conMenuImg.ToolTip"));
            this.conMenuImg.Opening += new System.ComponentModel.CancelEventHandler (this.conMenuImg_Opening);
            // 
            // menuImgCopy
            // 
            resources.ApplyResources (this.menuImgCopy, "menuImgCopy");
            this.menuImgCopy.Name = "menuImgCopy";
            this.menuImgCopy.Click += new System.EventHandler (this.menuImgCopy_Click);
            // 
            // menuImgPaste
            // 
            resources.ApplyResources (this.menuImgPaste, "menuImgPaste");
            this.menuImgPaste.Name = "menuImgPaste";
            this.menuImgPaste.Click += new System.EventHandler (this.menuImgPaste_Click);
            // 
            // grpBBar
            // 
            resources.ApplyResources (this.grpBBar, "grpBBar");
            this.grpBBar.Controls.Add (this.label6);
            this.grpBBar.Controls.Add (this.label5);
            this.grpBBar.Controls.Add (this.btnSaveIcon);
            this.grpBBar.Controls.Add (this.btnSaveBar);
            this.grpBBar.Controls.Add (this.pictIcon);
            this.grpBBar.Controls.Add (this.pictBar);
            this.grpBBar.Name = "grpBBar";
            this.grpBBar.TabStop = false;
            this.tip.SetToolTip (this.grpBBar, resources.GetString ("grpBBar.ToolTip"));
            // 
            // label6
            // 
            resources.ApplyResources (this.label6, "label6");
            this.label6.Name = "label6";
            this.tip.SetToolTip (this.label6, resources.GetString ("label6.ToolTip"));
            // 
            // label5
            // 
            resources.ApplyResources (this.label5, "label5");
            this.label5.Name = "label5";
            this.tip.SetToolTip (this.label5, resources.GetString ("label5.ToolTip"));
            // 
            // btnSaveIcon
            // 
            resources.ApplyResources (this.btnSaveIcon, "btnSaveIcon");
            this.btnSaveIcon.Name = "btnSaveIcon";
            this.tip.SetToolTip (this.btnSaveIcon, resources.GetString ("btnSaveIcon.ToolTip"));
            this.btnSaveIcon.UseVisualStyleBackColor = true;
            this.btnSaveIcon.Click += new System.EventHandler (this.btnSaveIcon_Click);
            // 
            // btnSaveBar
            // 
            resources.ApplyResources (this.btnSaveBar, "btnSaveBar");
            this.btnSaveBar.Name = "btnSaveBar";
            this.tip.SetToolTip (this.btnSaveBar, resources.GetString ("btnSaveBar.ToolTip"));
            this.btnSaveBar.UseVisualStyleBackColor = true;
            this.btnSaveBar.Click += new System.EventHandler (this.btnSaveBar_Click);
            // 
            // pictIcon
            // 
            resources.ApplyResources (this.pictIcon, "pictIcon");
            this.pictIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictIcon.Name = "pictIcon";
            this.pictIcon.TabStop = false;
            this.tip.SetToolTip (this.pictIcon, resources.GetString ("pictIcon.ToolTip"));
            // 
            // pictBar
            // 
            resources.ApplyResources (this.pictBar, "pictBar");
            this.pictBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictBar.Name = "pictBar";
            this.pictBar.TabStop = false;
            this.tip.SetToolTip (this.pictBar, resources.GetString ("pictBar.ToolTip"));
            // 
            // tabSetting
            // 
            resources.ApplyResources (this.tabSetting, "tabSetting");
            this.tabSetting.Controls.Add (this.cmBLang);
            this.tabSetting.Controls.Add (this.label12);
            this.tabSetting.Controls.Add (this.btnAbout);
            this.tabSetting.Controls.Add (this.btnRefFolder);
            this.tabSetting.Controls.Add (this.txtBFolderClut);
            this.tabSetting.Controls.Add (this.label7);
            this.tabSetting.Controls.Add (this.rbtnSpecified);
            this.tabSetting.Controls.Add (this.rbtnPrev);
            this.tabSetting.Name = "tabSetting";
            this.tip.SetToolTip (this.tabSetting, resources.GetString ("tabSetting.ToolTip"));
            this.tabSetting.UseVisualStyleBackColor = true;
            this.tabSetting.Resize += new System.EventHandler (this.tabSetting_Resize);
            // 
            // cmBLang
            // 
            resources.ApplyResources (this.cmBLang, "cmBLang");
            this.cmBLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmBLang.FormattingEnabled = true;
            this.cmBLang.Items.AddRange (new object[] {
            resources.GetString ("cmBLang.Items"),
            resources.GetString ("cmBLang.Items1"),
            resources.GetString ("cmBLang.Items2")});
            this.cmBLang.Name = "cmBLang";
            this.tip.SetToolTip (this.cmBLang, resources.GetString ("cmBLang.ToolTip"));
            this.cmBLang.SelectedIndexChanged += new System.EventHandler (this.cmBLang_SelectedIndexChanged);
            // 
            // label12
            // 
            resources.ApplyResources (this.label12, "label12");
            this.label12.Name = "label12";
            this.tip.SetToolTip (this.label12, resources.GetString ("label12.ToolTip"));
            // 
            // btnAbout
            // 
            resources.ApplyResources (this.btnAbout, "btnAbout");
            this.btnAbout.Name = "btnAbout";
            this.tip.SetToolTip (this.btnAbout, resources.GetString ("btnAbout.ToolTip"));
            this.btnAbout.UseVisualStyleBackColor = true;
            this.btnAbout.Click += new System.EventHandler (this.btnAbout_Click);
            // 
            // btnRefFolder
            // 
            resources.ApplyResources (this.btnRefFolder, "btnRefFolder");
            this.btnRefFolder.Name = "btnRefFolder";
            this.tip.SetToolTip (this.btnRefFolder, resources.GetString ("btnRefFolder.ToolTip"));
            this.btnRefFolder.UseVisualStyleBackColor = true;
            this.btnRefFolder.Click += new System.EventHandler (this.btnRefFolder_Click);
            // 
            // txtBFolderClut
            // 
            resources.ApplyResources (this.txtBFolderClut, "txtBFolderClut");
            this.txtBFolderClut.Name = "txtBFolderClut";
            this.tip.SetToolTip (this.txtBFolderClut, resources.GetString ("txtBFolderClut.ToolTip"));
            // 
            // label7
            // 
            resources.ApplyResources (this.label7, "label7");
            this.label7.Name = "label7";
            this.tip.SetToolTip (this.label7, resources.GetString ("label7.ToolTip"));
            // 
            // rbtnSpecified
            // 
            resources.ApplyResources (this.rbtnSpecified, "rbtnSpecified");
            this.rbtnSpecified.Name = "rbtnSpecified";
            this.tip.SetToolTip (this.rbtnSpecified, resources.GetString ("rbtnSpecified.ToolTip"));
            this.rbtnSpecified.UseVisualStyleBackColor = true;
            this.rbtnSpecified.CheckedChanged += new System.EventHandler (this.rbtnSpecified_CheckedChanged);
            // 
            // rbtnPrev
            // 
            resources.ApplyResources (this.rbtnPrev, "rbtnPrev");
            this.rbtnPrev.Checked = true;
            this.rbtnPrev.Name = "rbtnPrev";
            this.rbtnPrev.TabStop = true;
            this.tip.SetToolTip (this.rbtnPrev, resources.GetString ("rbtnPrev.ToolTip"));
            this.rbtnPrev.UseVisualStyleBackColor = true;
            // 
            // FormMain
            // 
            resources.ApplyResources (this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add (this.tabCMain);
            this.Name = "FormMain";
            this.tip.SetToolTip (this, resources.GetString ("$this.ToolTip"));
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler (this.FormMain_FormClosing);
            this.Load += new System.EventHandler (this.FormMain_Load);
            this.Move += new System.EventHandler (this.FormMain_Move);
            this.tabCMain.ResumeLayout (false);
            this.tabData.ResumeLayout (false);
            this.tabData.PerformLayout ();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMain)).EndInit ();
            this.conMenuDgv.ResumeLayout (false);
            this.tabPreset.ResumeLayout (false);
            this.tabPreset.PerformLayout ();
            this.tabClut.ResumeLayout (false);
            this.tabClut.PerformLayout ();
            this.grpBSave.ResumeLayout (false);
            this.grpBSave.PerformLayout ();
            this.grpBLoad.ResumeLayout (false);
            this.grpBLoad.PerformLayout ();
            this.tabImage.ResumeLayout (false);
            this.grpBImg.ResumeLayout (false);
            this.grpBImg.PerformLayout ();
            ((System.ComponentModel.ISupportInitialize)(this.pictImg)).EndInit ();
            this.conMenuImg.ResumeLayout (false);
            this.grpBBar.ResumeLayout (false);
            this.grpBBar.PerformLayout ();
            ((System.ComponentModel.ISupportInitialize)(this.pictIcon)).EndInit ();
            ((System.ComponentModel.ISupportInitialize)(this.pictBar)).EndInit ();
            this.tabSetting.ResumeLayout (false);
            this.tabSetting.PerformLayout ();
            this.ResumeLayout (false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabCMain;
        private System.Windows.Forms.TabPage tabData;
        private System.Windows.Forms.DataGridView dgvMain;
        private System.Windows.Forms.TabPage tabImage;
        private System.Windows.Forms.TabPage tabSetting;
        private System.Windows.Forms.TabPage tabClut;
        private System.Windows.Forms.GroupBox grpBImg;
        private System.Windows.Forms.Button btnImgRef;
        private System.Windows.Forms.PictureBox pictImg;
        private System.Windows.Forms.GroupBox grpBBar;
        private System.Windows.Forms.Button btnSaveBar;
        private System.Windows.Forms.PictureBox pictBar;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TabPage tabPreset;
        private System.Windows.Forms.Button btnGray;
        private System.Windows.Forms.ContextMenuStrip conMenuDgv;
        private System.Windows.Forms.ToolStripMenuItem menuDgvCopy;
        private System.Windows.Forms.ToolStripMenuItem menuDvgPaste;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem menuDgvInvert;
        private System.Windows.Forms.Button btnDgvInvert;
        private System.Windows.Forms.Button btnDgvPaste;
        private System.Windows.Forms.Button btnDgvCopy;
        private System.Windows.Forms.Button btnMagenta;
        private System.Windows.Forms.Button btnCyan;
        private System.Windows.Forms.Button btnYellow;
        private System.Windows.Forms.Button btnBlue;
        private System.Windows.Forms.Button btnGreen;
        private System.Windows.Forms.Button btnRed;
        private System.Windows.Forms.Button btnHotIron;
        private System.Windows.Forms.Button btnPet;
        private System.Windows.Forms.Button btnHotMetalBlue;
        private System.Windows.Forms.Button btnPet20Step;
        private System.Windows.Forms.PictureBox pictIcon;
        private System.Windows.Forms.Button btnSaveIcon;
        private System.Windows.Forms.Button btnImgBarY;
        private System.Windows.Forms.Button btnImgBarX;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnImgPaste;
        private System.Windows.Forms.Button btnImgCopy;
        private System.Windows.Forms.ContextMenuStrip conMenuImg;
        private System.Windows.Forms.ToolStripMenuItem menuImgCopy;
        private System.Windows.Forms.ToolStripMenuItem menuImgPaste;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtBPathClut;
        private System.Windows.Forms.ToolTip tip;
        private System.Windows.Forms.Button btnRefFolder;
        private System.Windows.Forms.TextBox txtBFolderClut;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.RadioButton rbtnSpecified;
        private System.Windows.Forms.RadioButton rbtnPrev;
        private System.Windows.Forms.DataGridViewTextBoxColumn colVal;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRed;
        private System.Windows.Forms.DataGridViewTextBoxColumn colGreen;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBlue;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btnR2G2BInv;
        private System.Windows.Forms.Button btnR2G2B;
        private System.Windows.Forms.Button btnR2G2B2MInv;
        private System.Windows.Forms.Button btnR2G2B2M;
        private System.Windows.Forms.Button btnB2W2R;
        private System.Windows.Forms.Button btnB2W2RInv;
        private System.Windows.Forms.Button btnR2GInv;
        private System.Windows.Forms.Button btnR2G;
        private System.Windows.Forms.ComboBox cmBLang;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button btnAbout;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button btnSeparate;
        private System.Windows.Forms.Button btnK2R2Y2G2C2WInv;
        private System.Windows.Forms.Button btnK2R2Y2G2C2W;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button btnK2B2C2G2Y2R2M2WInv;
        private System.Windows.Forms.Button btnK2B2C2G2Y2R2M2W;
        private System.Windows.Forms.GroupBox grpBSave;
        private System.Windows.Forms.ComboBox cmBFmt;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox txtBExpFmt;
        private System.Windows.Forms.GroupBox grpBLoad;
        private System.Windows.Forms.Label lblCmbLut;
        private System.Windows.Forms.ComboBox cmBLut;
        private System.Windows.Forms.Button btnClutLoad;
        private System.Windows.Forms.Button btnClutSaveAs;
        private System.Windows.Forms.Button btnClutSave;
        private System.Windows.Forms.ComboBox cmbBit;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label14;
    }
}
