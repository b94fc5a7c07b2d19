namespace tbl_maker
{
    partial class FormMain
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.tabCMain = new System.Windows.Forms.TabControl();
            this.tabPLines = new System.Windows.Forms.TabPage();
            this.panLines = new System.Windows.Forms.Panel();
            this.btnDirAdd = new System.Windows.Forms.Button();
            this.btnAllFDel = new System.Windows.Forms.Button();
            this.btnSelFDel = new System.Windows.Forms.Button();
            this.btnFilesAdd = new System.Windows.Forms.Button();
            this.btnShowHeader = new System.Windows.Forms.Button();
            this.btnListFSave = new System.Windows.Forms.Button();
            this.btnSelFDown = new System.Windows.Forms.Button();
            this.btnListFLoad = new System.Windows.Forms.Button();
            this.btnSelFUp = new System.Windows.Forms.Button();
            this.lstBFiles = new System.Windows.Forms.ListBox();
            this.tabPColumns = new System.Windows.Forms.TabPage();
            this.txtBTag = new System.Windows.Forms.TextBox();
            this.txtBGrp = new System.Windows.Forms.TextBox();
            this.cmBTag = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmBGrp = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkBTagExp = new System.Windows.Forms.CheckBox();
            this.chkBTagNo = new System.Windows.Forms.CheckBox();
            this.btnAllTDel = new System.Windows.Forms.Button();
            this.btnSelTDel = new System.Windows.Forms.Button();
            this.btnTagAdd = new System.Windows.Forms.Button();
            this.btnListTSave = new System.Windows.Forms.Button();
            this.btnSelTDown = new System.Windows.Forms.Button();
            this.btnListTLoad = new System.Windows.Forms.Button();
            this.btnSelTUp = new System.Windows.Forms.Button();
            this.lstBTags = new System.Windows.Forms.ListBox();
            this.tabPTable = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnTableSave = new System.Windows.Forms.Button();
            this.dGVTable = new System.Windows.Forms.DataGridView();
            this.btnAbout = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.cmBLang = new System.Windows.Forms.ComboBox();
            this.btnFont = new System.Windows.Forms.Button();
            this.tabCMain.SuspendLayout();
            this.tabPLines.SuspendLayout();
            this.panLines.SuspendLayout();
            this.tabPColumns.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPTable.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dGVTable)).BeginInit();
            this.SuspendLayout();
            // 
            // tabCMain
            // 
            resources.ApplyResources(this.tabCMain, "tabCMain");
            this.tabCMain.Controls.Add(this.tabPLines);
            this.tabCMain.Controls.Add(this.tabPColumns);
            this.tabCMain.Controls.Add(this.tabPTable);
            this.tabCMain.Name = "tabCMain";
            this.tabCMain.SelectedIndex = 0;
            this.tabCMain.SelectedIndexChanged += new System.EventHandler(this.tabCMain_SelectedIndexChanged);
            // 
            // tabPLines
            // 
            resources.ApplyResources(this.tabPLines, "tabPLines");
            this.tabPLines.Controls.Add(this.panLines);
            this.tabPLines.Controls.Add(this.lstBFiles);
            this.tabPLines.Name = "tabPLines";
            this.tabPLines.UseVisualStyleBackColor = true;
            // 
            // panLines
            // 
            resources.ApplyResources(this.panLines, "panLines");
            this.panLines.Controls.Add(this.btnDirAdd);
            this.panLines.Controls.Add(this.btnAllFDel);
            this.panLines.Controls.Add(this.btnSelFDel);
            this.panLines.Controls.Add(this.btnFilesAdd);
            this.panLines.Controls.Add(this.btnShowHeader);
            this.panLines.Controls.Add(this.btnListFSave);
            this.panLines.Controls.Add(this.btnSelFDown);
            this.panLines.Controls.Add(this.btnListFLoad);
            this.panLines.Controls.Add(this.btnSelFUp);
            this.panLines.Name = "panLines";
            // 
            // btnDirAdd
            // 
            resources.ApplyResources(this.btnDirAdd, "btnDirAdd");
            this.btnDirAdd.Name = "btnDirAdd";
            this.btnDirAdd.UseVisualStyleBackColor = true;
            this.btnDirAdd.Click += new System.EventHandler(this.btnDirAdd_Click);
            // 
            // btnAllFDel
            // 
            resources.ApplyResources(this.btnAllFDel, "btnAllFDel");
            this.btnAllFDel.Name = "btnAllFDel";
            this.btnAllFDel.UseVisualStyleBackColor = true;
            this.btnAllFDel.Click += new System.EventHandler(this.btnAllFDel_Click);
            // 
            // btnSelFDel
            // 
            resources.ApplyResources(this.btnSelFDel, "btnSelFDel");
            this.btnSelFDel.Name = "btnSelFDel";
            this.btnSelFDel.UseVisualStyleBackColor = true;
            this.btnSelFDel.Click += new System.EventHandler(this.btnSelFDel_Click);
            // 
            // btnFilesAdd
            // 
            resources.ApplyResources(this.btnFilesAdd, "btnFilesAdd");
            this.btnFilesAdd.Name = "btnFilesAdd";
            this.btnFilesAdd.UseVisualStyleBackColor = true;
            this.btnFilesAdd.Click += new System.EventHandler(this.btnFilesAdd_Click);
            // 
            // btnShowHeader
            // 
            resources.ApplyResources(this.btnShowHeader, "btnShowHeader");
            this.btnShowHeader.Name = "btnShowHeader";
            this.btnShowHeader.UseVisualStyleBackColor = true;
            this.btnShowHeader.Click += new System.EventHandler(this.btnShowHeader_Click);
            // 
            // btnListFSave
            // 
            resources.ApplyResources(this.btnListFSave, "btnListFSave");
            this.btnListFSave.Name = "btnListFSave";
            this.btnListFSave.UseVisualStyleBackColor = true;
            this.btnListFSave.Click += new System.EventHandler(this.btnListFSave_Click);
            // 
            // btnSelFDown
            // 
            resources.ApplyResources(this.btnSelFDown, "btnSelFDown");
            this.btnSelFDown.Name = "btnSelFDown";
            this.btnSelFDown.UseVisualStyleBackColor = true;
            this.btnSelFDown.Click += new System.EventHandler(this.btnSelFDown_Click);
            // 
            // btnListFLoad
            // 
            resources.ApplyResources(this.btnListFLoad, "btnListFLoad");
            this.btnListFLoad.Name = "btnListFLoad";
            this.btnListFLoad.UseVisualStyleBackColor = true;
            this.btnListFLoad.Click += new System.EventHandler(this.btnListFLoad_Click);
            // 
            // btnSelFUp
            // 
            resources.ApplyResources(this.btnSelFUp, "btnSelFUp");
            this.btnSelFUp.Name = "btnSelFUp";
            this.btnSelFUp.UseVisualStyleBackColor = true;
            this.btnSelFUp.Click += new System.EventHandler(this.btnSelFUp_Click);
            // 
            // lstBFiles
            // 
            resources.ApplyResources(this.lstBFiles, "lstBFiles");
            this.lstBFiles.FormattingEnabled = true;
            this.lstBFiles.Name = "lstBFiles";
            this.lstBFiles.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstBFiles.Sorted = true;
            // 
            // tabPColumns
            // 
            resources.ApplyResources(this.tabPColumns, "tabPColumns");
            this.tabPColumns.Controls.Add(this.txtBTag);
            this.tabPColumns.Controls.Add(this.txtBGrp);
            this.tabPColumns.Controls.Add(this.cmBTag);
            this.tabPColumns.Controls.Add(this.label2);
            this.tabPColumns.Controls.Add(this.cmBGrp);
            this.tabPColumns.Controls.Add(this.label1);
            this.tabPColumns.Controls.Add(this.panel1);
            this.tabPColumns.Controls.Add(this.lstBTags);
            this.tabPColumns.Name = "tabPColumns";
            this.tabPColumns.UseVisualStyleBackColor = true;
            // 
            // txtBTag
            // 
            resources.ApplyResources(this.txtBTag, "txtBTag");
            this.txtBTag.Name = "txtBTag";
            // 
            // txtBGrp
            // 
            resources.ApplyResources(this.txtBGrp, "txtBGrp");
            this.txtBGrp.Name = "txtBGrp";
            // 
            // cmBTag
            // 
            resources.ApplyResources(this.cmBTag, "cmBTag");
            this.cmBTag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmBTag.FormattingEnabled = true;
            this.cmBTag.Name = "cmBTag";
            this.cmBTag.SelectedIndexChanged += new System.EventHandler(this.cmBTag_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cmBGrp
            // 
            resources.ApplyResources(this.cmBGrp, "cmBGrp");
            this.cmBGrp.DisplayMember = "0";
            this.cmBGrp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmBGrp.FormattingEnabled = true;
            this.cmBGrp.Items.AddRange(new object[] {
            resources.GetString("cmBGrp.Items"),
            resources.GetString("cmBGrp.Items1"),
            resources.GetString("cmBGrp.Items2"),
            resources.GetString("cmBGrp.Items3"),
            resources.GetString("cmBGrp.Items4"),
            resources.GetString("cmBGrp.Items5"),
            resources.GetString("cmBGrp.Items6"),
            resources.GetString("cmBGrp.Items7"),
            resources.GetString("cmBGrp.Items8"),
            resources.GetString("cmBGrp.Items9"),
            resources.GetString("cmBGrp.Items10"),
            resources.GetString("cmBGrp.Items11"),
            resources.GetString("cmBGrp.Items12"),
            resources.GetString("cmBGrp.Items13"),
            resources.GetString("cmBGrp.Items14"),
            resources.GetString("cmBGrp.Items15"),
            resources.GetString("cmBGrp.Items16"),
            resources.GetString("cmBGrp.Items17"),
            resources.GetString("cmBGrp.Items18"),
            resources.GetString("cmBGrp.Items19"),
            resources.GetString("cmBGrp.Items20"),
            resources.GetString("cmBGrp.Items21"),
            resources.GetString("cmBGrp.Items22"),
            resources.GetString("cmBGrp.Items23"),
            resources.GetString("cmBGrp.Items24"),
            resources.GetString("cmBGrp.Items25"),
            resources.GetString("cmBGrp.Items26"),
            resources.GetString("cmBGrp.Items27"),
            resources.GetString("cmBGrp.Items28"),
            resources.GetString("cmBGrp.Items29"),
            resources.GetString("cmBGrp.Items30"),
            resources.GetString("cmBGrp.Items31"),
            resources.GetString("cmBGrp.Items32"),
            resources.GetString("cmBGrp.Items33"),
            resources.GetString("cmBGrp.Items34"),
            resources.GetString("cmBGrp.Items35"),
            resources.GetString("cmBGrp.Items36"),
            resources.GetString("cmBGrp.Items37"),
            resources.GetString("cmBGrp.Items38"),
            resources.GetString("cmBGrp.Items39"),
            resources.GetString("cmBGrp.Items40"),
            resources.GetString("cmBGrp.Items41"),
            resources.GetString("cmBGrp.Items42"),
            resources.GetString("cmBGrp.Items43"),
            resources.GetString("cmBGrp.Items44"),
            resources.GetString("cmBGrp.Items45"),
            resources.GetString("cmBGrp.Items46"),
            resources.GetString("cmBGrp.Items47"),
            resources.GetString("cmBGrp.Items48"),
            resources.GetString("cmBGrp.Items49"),
            resources.GetString("cmBGrp.Items50"),
            resources.GetString("cmBGrp.Items51"),
            resources.GetString("cmBGrp.Items52"),
            resources.GetString("cmBGrp.Items53"),
            resources.GetString("cmBGrp.Items54"),
            resources.GetString("cmBGrp.Items55"),
            resources.GetString("cmBGrp.Items56")});
            this.cmBGrp.Name = "cmBGrp";
            this.cmBGrp.SelectedIndexChanged += new System.EventHandler(this.cmBGrp_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.chkBTagExp);
            this.panel1.Controls.Add(this.chkBTagNo);
            this.panel1.Controls.Add(this.btnAllTDel);
            this.panel1.Controls.Add(this.btnSelTDel);
            this.panel1.Controls.Add(this.btnTagAdd);
            this.panel1.Controls.Add(this.btnListTSave);
            this.panel1.Controls.Add(this.btnSelTDown);
            this.panel1.Controls.Add(this.btnListTLoad);
            this.panel1.Controls.Add(this.btnSelTUp);
            this.panel1.Name = "panel1";
            // 
            // chkBTagExp
            // 
            resources.ApplyResources(this.chkBTagExp, "chkBTagExp");
            this.chkBTagExp.Name = "chkBTagExp";
            this.chkBTagExp.UseVisualStyleBackColor = true;
            this.chkBTagExp.CheckedChanged += new System.EventHandler(this.chkBTagExp_CheckedChanged);
            // 
            // chkBTagNo
            // 
            resources.ApplyResources(this.chkBTagNo, "chkBTagNo");
            this.chkBTagNo.Name = "chkBTagNo";
            this.chkBTagNo.UseVisualStyleBackColor = true;
            this.chkBTagNo.CheckedChanged += new System.EventHandler(this.chkBTagNo_CheckedChanged);
            // 
            // btnAllTDel
            // 
            resources.ApplyResources(this.btnAllTDel, "btnAllTDel");
            this.btnAllTDel.Name = "btnAllTDel";
            this.btnAllTDel.UseVisualStyleBackColor = true;
            this.btnAllTDel.Click += new System.EventHandler(this.btnAllTDel_Click);
            // 
            // btnSelTDel
            // 
            resources.ApplyResources(this.btnSelTDel, "btnSelTDel");
            this.btnSelTDel.Name = "btnSelTDel";
            this.btnSelTDel.UseVisualStyleBackColor = true;
            this.btnSelTDel.Click += new System.EventHandler(this.btnSelTDel_Click);
            // 
            // btnTagAdd
            // 
            resources.ApplyResources(this.btnTagAdd, "btnTagAdd");
            this.btnTagAdd.Name = "btnTagAdd";
            this.btnTagAdd.UseVisualStyleBackColor = true;
            this.btnTagAdd.Click += new System.EventHandler(this.btnTagAdd_Click);
            // 
            // btnListTSave
            // 
            resources.ApplyResources(this.btnListTSave, "btnListTSave");
            this.btnListTSave.Name = "btnListTSave";
            this.btnListTSave.UseVisualStyleBackColor = true;
            this.btnListTSave.Click += new System.EventHandler(this.btnListTSave_Click);
            // 
            // btnSelTDown
            // 
            resources.ApplyResources(this.btnSelTDown, "btnSelTDown");
            this.btnSelTDown.Name = "btnSelTDown";
            this.btnSelTDown.UseVisualStyleBackColor = true;
            this.btnSelTDown.Click += new System.EventHandler(this.btnSelTDown_Click);
            // 
            // btnListTLoad
            // 
            resources.ApplyResources(this.btnListTLoad, "btnListTLoad");
            this.btnListTLoad.Name = "btnListTLoad";
            this.btnListTLoad.UseVisualStyleBackColor = true;
            this.btnListTLoad.Click += new System.EventHandler(this.btnListTLoad_Click);
            // 
            // btnSelTUp
            // 
            resources.ApplyResources(this.btnSelTUp, "btnSelTUp");
            this.btnSelTUp.Name = "btnSelTUp";
            this.btnSelTUp.UseVisualStyleBackColor = true;
            this.btnSelTUp.Click += new System.EventHandler(this.btnSelTUp_Click);
            // 
            // lstBTags
            // 
            resources.ApplyResources(this.lstBTags, "lstBTags");
            this.lstBTags.FormattingEnabled = true;
            this.lstBTags.Name = "lstBTags";
            this.lstBTags.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            // 
            // tabPTable
            // 
            resources.ApplyResources(this.tabPTable, "tabPTable");
            this.tabPTable.Controls.Add(this.panel2);
            this.tabPTable.Controls.Add(this.dGVTable);
            this.tabPTable.Name = "tabPTable";
            this.tabPTable.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.btnTableSave);
            this.panel2.Name = "panel2";
            // 
            // btnTableSave
            // 
            resources.ApplyResources(this.btnTableSave, "btnTableSave");
            this.btnTableSave.Name = "btnTableSave";
            this.btnTableSave.UseVisualStyleBackColor = true;
            this.btnTableSave.Click += new System.EventHandler(this.btnTableSave_Click);
            // 
            // dGVTable
            // 
            resources.ApplyResources(this.dGVTable, "dGVTable");
            this.dGVTable.AllowUserToAddRows = false;
            this.dGVTable.AllowUserToDeleteRows = false;
            this.dGVTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dGVTable.Name = "dGVTable";
            this.dGVTable.ReadOnly = true;
            this.dGVTable.RowTemplate.Height = 21;
            // 
            // btnAbout
            // 
            resources.ApplyResources(this.btnAbout, "btnAbout");
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.UseVisualStyleBackColor = true;
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cmBLang
            // 
            resources.ApplyResources(this.cmBLang, "cmBLang");
            this.cmBLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmBLang.FormattingEnabled = true;
            this.cmBLang.Items.AddRange(new object[] {
            resources.GetString("cmBLang.Items"),
            resources.GetString("cmBLang.Items1"),
            resources.GetString("cmBLang.Items2")});
            this.cmBLang.Name = "cmBLang";
            this.cmBLang.SelectedIndexChanged += new System.EventHandler(this.cmBLang_SelectedIndexChanged);
            // 
            // btnFont
            // 
            resources.ApplyResources(this.btnFont, "btnFont");
            this.btnFont.Name = "btnFont";
            this.btnFont.UseVisualStyleBackColor = true;
            this.btnFont.Click += new System.EventHandler(this.btnFont_Click);
            // 
            // FormMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnFont);
            this.Controls.Add(this.cmBLang);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnAbout);
            this.Controls.Add(this.tabCMain);
            this.Name = "FormMain";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.SizeChanged += new System.EventHandler(this.FormMain_SizeChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.tabCMain.ResumeLayout(false);
            this.tabPLines.ResumeLayout(false);
            this.panLines.ResumeLayout(false);
            this.tabPColumns.ResumeLayout(false);
            this.tabPColumns.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabPTable.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dGVTable)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl tabCMain;
        private System.Windows.Forms.TabPage tabPLines;
        private System.Windows.Forms.TabPage tabPColumns;
        private System.Windows.Forms.ListBox lstBFiles;
        private System.Windows.Forms.ListBox lstBTags;
        private System.Windows.Forms.TabPage tabPTable;
        private System.Windows.Forms.Panel panLines;
        private System.Windows.Forms.Button btnDirAdd;
        private System.Windows.Forms.Button btnAllFDel;
        private System.Windows.Forms.Button btnSelFDel;
        private System.Windows.Forms.Button btnFilesAdd;
        private System.Windows.Forms.Button btnListFSave;
        private System.Windows.Forms.Button btnSelFDown;
        private System.Windows.Forms.Button btnListFLoad;
        private System.Windows.Forms.Button btnSelFUp;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnAllTDel;
        private System.Windows.Forms.Button btnSelTDel;
        private System.Windows.Forms.Button btnTagAdd;
        private System.Windows.Forms.Button btnListTSave;
        private System.Windows.Forms.Button btnSelTDown;
        private System.Windows.Forms.Button btnListTLoad;
        private System.Windows.Forms.Button btnSelTUp;
        private System.Windows.Forms.DataGridView dGVTable;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnTableSave;
        private System.Windows.Forms.ComboBox cmBGrp;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmBTag;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtBTag;
        private System.Windows.Forms.TextBox txtBGrp;
        private System.Windows.Forms.CheckBox chkBTagExp;
        private System.Windows.Forms.CheckBox chkBTagNo;
        private System.Windows.Forms.Button btnShowHeader;
        private System.Windows.Forms.Button btnAbout;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmBLang;
        private System.Windows.Forms.Button btnFont;
    }
}
