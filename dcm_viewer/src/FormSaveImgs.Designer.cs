namespace dcm_viewer
{
    partial class FormSaveImgs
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

        #region Windows フォーム デザイナーで生成されたコード
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSaveImgs));
            this.chkBOpenAfter = new System.Windows.Forms.CheckBox();
            this.btnDirOpen = new System.Windows.Forms.Button();
            this.btnDirRef = new System.Windows.Forms.Button();
            this.lblDir = new System.Windows.Forms.Label();
            this.btnCan = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.txtBDir = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chkBIgnoreErr = new System.Windows.Forms.CheckBox();
            this.linkSyntaxFilename = new System.Windows.Forms.LinkLabel();
            this.txtBFilename = new System.Windows.Forms.TextBox();
            this.chkBChFilename = new System.Windows.Forms.CheckBox();
            this.txtBFilenameOrg = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmBFmtImg = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // chkBOpenAfter
            // 
            resources.ApplyResources(this.chkBOpenAfter, "chkBOpenAfter");
            this.chkBOpenAfter.Name = "chkBOpenAfter";
            this.chkBOpenAfter.UseVisualStyleBackColor = true;
            // 
            // btnDirOpen
            // 
            resources.ApplyResources(this.btnDirOpen, "btnDirOpen");
            this.btnDirOpen.Name = "btnDirOpen";
            this.btnDirOpen.UseVisualStyleBackColor = true;
            this.btnDirOpen.Click += new System.EventHandler(this.btnDirOpen_Click);
            // 
            // btnDirRef
            // 
            resources.ApplyResources(this.btnDirRef, "btnDirRef");
            this.btnDirRef.Name = "btnDirRef";
            this.btnDirRef.UseVisualStyleBackColor = true;
            this.btnDirRef.Click += new System.EventHandler(this.btnDirRef_Click);
            // 
            // lblDir
            // 
            resources.ApplyResources(this.lblDir, "lblDir");
            this.lblDir.Name = "lblDir";
            // 
            // btnCan
            // 
            resources.ApplyResources(this.btnCan, "btnCan");
            this.btnCan.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCan.Name = "btnCan";
            this.btnCan.UseVisualStyleBackColor = true;
            this.btnCan.Click += new System.EventHandler(this.btnCan_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // txtBDir
            // 
            resources.ApplyResources(this.txtBDir, "txtBDir");
            this.txtBDir.Name = "txtBDir";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // chkBIgnoreErr
            // 
            resources.ApplyResources(this.chkBIgnoreErr, "chkBIgnoreErr");
            this.chkBIgnoreErr.Name = "chkBIgnoreErr";
            this.chkBIgnoreErr.UseVisualStyleBackColor = true;
            // 
            // linkSyntaxFilename
            // 
            resources.ApplyResources(this.linkSyntaxFilename, "linkSyntaxFilename");
            this.linkSyntaxFilename.Name = "linkSyntaxFilename";
            this.linkSyntaxFilename.TabStop = true;
            this.linkSyntaxFilename.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkSyntaxFilename_LinkClicked);
            // 
            // txtBFilename
            // 
            resources.ApplyResources(this.txtBFilename, "txtBFilename");
            this.txtBFilename.Name = "txtBFilename";
            // 
            // chkBChFilename
            // 
            resources.ApplyResources(this.chkBChFilename, "chkBChFilename");
            this.chkBChFilename.Name = "chkBChFilename";
            this.chkBChFilename.UseVisualStyleBackColor = true;
            this.chkBChFilename.CheckedChanged += new System.EventHandler(this.chkBChFilename_CheckedChanged);
            // 
            // txtBFilenameOrg
            // 
            resources.ApplyResources(this.txtBFilenameOrg, "txtBFilenameOrg");
            this.txtBFilenameOrg.Name = "txtBFilenameOrg";
            this.txtBFilenameOrg.ReadOnly = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cmBFmtImg
            // 
            resources.ApplyResources(this.cmBFmtImg, "cmBFmtImg");
            this.cmBFmtImg.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmBFmtImg.FormattingEnabled = true;
            this.cmBFmtImg.Items.AddRange(new object[] {
            resources.GetString("cmBFmtImg.Items"),
            resources.GetString("cmBFmtImg.Items1"),
            resources.GetString("cmBFmtImg.Items2"),
            resources.GetString("cmBFmtImg.Items3"),
            resources.GetString("cmBFmtImg.Items4"),
            resources.GetString("cmBFmtImg.Items5"),
            resources.GetString("cmBFmtImg.Items6"),
            resources.GetString("cmBFmtImg.Items7"),
            resources.GetString("cmBFmtImg.Items8"),
            resources.GetString("cmBFmtImg.Items9")});
            this.cmBFmtImg.Name = "cmBFmtImg";
            // 
            // FormSaveImgs
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCan;
            this.Controls.Add(this.cmBFmtImg);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chkBIgnoreErr);
            this.Controls.Add(this.linkSyntaxFilename);
            this.Controls.Add(this.txtBFilename);
            this.Controls.Add(this.chkBChFilename);
            this.Controls.Add(this.txtBFilenameOrg);
            this.Controls.Add(this.chkBOpenAfter);
            this.Controls.Add(this.btnDirOpen);
            this.Controls.Add(this.btnDirRef);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblDir);
            this.Controls.Add(this.btnCan);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtBDir);
            this.Name = "FormSaveImgs";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSaveImgs_FormClosing);
            this.Load += new System.EventHandler(this.FormSaveImgs_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.CheckBox chkBOpenAfter;
        private System.Windows.Forms.Button btnDirOpen;
        private System.Windows.Forms.Button btnDirRef;
        private System.Windows.Forms.Label lblDir;
        private System.Windows.Forms.Button btnCan;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.TextBox txtBDir;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkBIgnoreErr;
        private System.Windows.Forms.LinkLabel linkSyntaxFilename;
        private System.Windows.Forms.TextBox txtBFilename;
        private System.Windows.Forms.CheckBox chkBChFilename;
        private System.Windows.Forms.TextBox txtBFilenameOrg;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmBFmtImg;
    }
}
