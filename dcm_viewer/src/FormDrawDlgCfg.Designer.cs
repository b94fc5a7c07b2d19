namespace dcm_viewer
{
	partial class FormDrawDlgCfg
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDrawDlgCfg));
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCan = new System.Windows.Forms.Button();
			this.grpBDlg = new System.Windows.Forms.GroupBox();
			this.chkBDlgPoint = new System.Windows.Forms.CheckBox();
			this.chkBDlgPolygon = new System.Windows.Forms.CheckBox();
			this.chkBDlgCircle = new System.Windows.Forms.CheckBox();
			this.chkBDlgLine = new System.Windows.Forms.CheckBox();
			this.chkBTextShow = new System.Windows.Forms.CheckBox();
			this.txtBTextText = new System.Windows.Forms.TextBox();
			this.chkBSlideShow = new System.Windows.Forms.CheckBox();
			this.chkBCap = new System.Windows.Forms.CheckBox();
			this.grpBSlide = new System.Windows.Forms.GroupBox();
			this.numSlideMax = new System.Windows.Forms.NumericUpDown();
			this.numSlideDecimal = new System.Windows.Forms.NumericUpDown();
			this.numSlideVal = new System.Windows.Forms.NumericUpDown();
			this.numSlideMin = new System.Windows.Forms.NumericUpDown();
			this.lblSlideRangeTo = new System.Windows.Forms.Label();
			this.lblSlideDecimal = new System.Windows.Forms.Label();
			this.lblSlideVal = new System.Windows.Forms.Label();
			this.lblSlideRange = new System.Windows.Forms.Label();
			this.btnApply = new System.Windows.Forms.Button();
			this.btnDiscard = new System.Windows.Forms.Button();
			this.chkBTxtBShow = new System.Windows.Forms.CheckBox();
			this.cmBCap = new System.Windows.Forms.ComboBox();
			this.grpBDlg.SuspendLayout();
			this.grpBSlide.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numSlideMax)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numSlideDecimal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numSlideVal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numSlideMin)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.Name = "btnOk";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCan
			// 
			this.btnCan.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCan, "btnCan");
			this.btnCan.Name = "btnCan";
			this.btnCan.UseVisualStyleBackColor = true;
			this.btnCan.Click += new System.EventHandler(this.btnCan_Click);
			// 
			// grpBDlg
			// 
			resources.ApplyResources(this.grpBDlg, "grpBDlg");
			this.grpBDlg.Controls.Add(this.chkBDlgPoint);
			this.grpBDlg.Controls.Add(this.chkBDlgPolygon);
			this.grpBDlg.Controls.Add(this.chkBDlgCircle);
			this.grpBDlg.Controls.Add(this.chkBDlgLine);
			this.grpBDlg.Name = "grpBDlg";
			this.grpBDlg.TabStop = false;
			// 
			// chkBDlgPoint
			// 
			resources.ApplyResources(this.chkBDlgPoint, "chkBDlgPoint");
			this.chkBDlgPoint.Name = "chkBDlgPoint";
			this.chkBDlgPoint.UseVisualStyleBackColor = true;
			this.chkBDlgPoint.CheckedChanged += new System.EventHandler(this.chkBDlgPoint_CheckedChanged);
			// 
			// chkBDlgPolygon
			// 
			resources.ApplyResources(this.chkBDlgPolygon, "chkBDlgPolygon");
			this.chkBDlgPolygon.Name = "chkBDlgPolygon";
			this.chkBDlgPolygon.UseVisualStyleBackColor = true;
			this.chkBDlgPolygon.CheckedChanged += new System.EventHandler(this.chkBDlgPolygon_CheckedChanged);
			// 
			// chkBDlgCircle
			// 
			resources.ApplyResources(this.chkBDlgCircle, "chkBDlgCircle");
			this.chkBDlgCircle.Name = "chkBDlgCircle";
			this.chkBDlgCircle.UseVisualStyleBackColor = true;
			this.chkBDlgCircle.CheckedChanged += new System.EventHandler(this.chkBDlgCircle_CheckedChanged);
			// 
			// chkBDlgLine
			// 
			resources.ApplyResources(this.chkBDlgLine, "chkBDlgLine");
			this.chkBDlgLine.Name = "chkBDlgLine";
			this.chkBDlgLine.UseVisualStyleBackColor = true;
			this.chkBDlgLine.CheckedChanged += new System.EventHandler(this.chkBDlgLine_CheckedChanged);
			// 
			// chkBTextShow
			// 
			resources.ApplyResources(this.chkBTextShow, "chkBTextShow");
			this.chkBTextShow.Name = "chkBTextShow";
			this.chkBTextShow.UseVisualStyleBackColor = true;
			this.chkBTextShow.CheckedChanged += new System.EventHandler(this.chkBTextShow_CheckedChanged);
			// 
			// txtBTextText
			// 
			this.txtBTextText.AcceptsReturn = true;
			resources.ApplyResources(this.txtBTextText, "txtBTextText");
			this.txtBTextText.Name = "txtBTextText";
			this.txtBTextText.TextChanged += new System.EventHandler(this.txtBTextText_TextChanged);
			// 
			// chkBSlideShow
			// 
			resources.ApplyResources(this.chkBSlideShow, "chkBSlideShow");
			this.chkBSlideShow.Name = "chkBSlideShow";
			this.chkBSlideShow.UseVisualStyleBackColor = true;
			this.chkBSlideShow.CheckedChanged += new System.EventHandler(this.chkBSlideShow_CheckedChanged);
			// 
			// chkBCap
			// 
			resources.ApplyResources(this.chkBCap, "chkBCap");
			this.chkBCap.Name = "chkBCap";
			this.chkBCap.UseVisualStyleBackColor = true;
			this.chkBCap.CheckedChanged += new System.EventHandler(this.chkBTxtBShow_CheckedChanged);
			// 
			// grpBSlide
			// 
			this.grpBSlide.Controls.Add(this.numSlideMax);
			this.grpBSlide.Controls.Add(this.numSlideDecimal);
			this.grpBSlide.Controls.Add(this.numSlideVal);
			this.grpBSlide.Controls.Add(this.numSlideMin);
			this.grpBSlide.Controls.Add(this.lblSlideRangeTo);
			this.grpBSlide.Controls.Add(this.lblSlideDecimal);
			this.grpBSlide.Controls.Add(this.lblSlideVal);
			this.grpBSlide.Controls.Add(this.lblSlideRange);
			resources.ApplyResources(this.grpBSlide, "grpBSlide");
			this.grpBSlide.Name = "grpBSlide";
			this.grpBSlide.TabStop = false;
			// 
			// numSlideMax
			// 
			resources.ApplyResources(this.numSlideMax, "numSlideMax");
			this.numSlideMax.Name = "numSlideMax";
			this.numSlideMax.Value = new decimal(new int[] {
			100,
			0,
			0,
			0});
			this.numSlideMax.ValueChanged += new System.EventHandler(this.numSlideMax_ValueChanged);
			// 
			// numSlideDecimal
			// 
			resources.ApplyResources(this.numSlideDecimal, "numSlideDecimal");
			this.numSlideDecimal.Maximum = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this.numSlideDecimal.Name = "numSlideDecimal";
			this.numSlideDecimal.ValueChanged += new System.EventHandler(this.numSlideDecimal_ValueChanged);
			// 
			// numSlideVal
			// 
			resources.ApplyResources(this.numSlideVal, "numSlideVal");
			this.numSlideVal.Name = "numSlideVal";
			this.numSlideVal.Value = new decimal(new int[] {
			50,
			0,
			0,
			0});
			this.numSlideVal.ValueChanged += new System.EventHandler(this.numSlideVal_ValueChanged);
			// 
			// numSlideMin
			// 
			resources.ApplyResources(this.numSlideMin, "numSlideMin");
			this.numSlideMin.Name = "numSlideMin";
			this.numSlideMin.ValueChanged += new System.EventHandler(this.numSlideMin_ValueChanged);
			// 
			// lblSlideRangeTo
			// 
			resources.ApplyResources(this.lblSlideRangeTo, "lblSlideRangeTo");
			this.lblSlideRangeTo.Name = "lblSlideRangeTo";
			// 
			// lblSlideDecimal
			// 
			resources.ApplyResources(this.lblSlideDecimal, "lblSlideDecimal");
			this.lblSlideDecimal.Name = "lblSlideDecimal";
			// 
			// lblSlideVal
			// 
			resources.ApplyResources(this.lblSlideVal, "lblSlideVal");
			this.lblSlideVal.Name = "lblSlideVal";
			// 
			// lblSlideRange
			// 
			resources.ApplyResources(this.lblSlideRange, "lblSlideRange");
			this.lblSlideRange.Name = "lblSlideRange";
			// 
			// btnApply
			// 
			resources.ApplyResources(this.btnApply, "btnApply");
			this.btnApply.Name = "btnApply";
			this.btnApply.UseVisualStyleBackColor = true;
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// btnDiscard
			// 
			resources.ApplyResources(this.btnDiscard, "btnDiscard");
			this.btnDiscard.Name = "btnDiscard";
			this.btnDiscard.UseVisualStyleBackColor = true;
			this.btnDiscard.Click += new System.EventHandler(this.btnDiscard_Click);
			// 
			// chkBTxtBShow
			// 
			resources.ApplyResources(this.chkBTxtBShow, "chkBTxtBShow");
			this.chkBTxtBShow.Name = "chkBTxtBShow";
			this.chkBTxtBShow.UseVisualStyleBackColor = true;
			this.chkBTxtBShow.CheckedChanged += new System.EventHandler(this.chkBTxtBShow_CheckedChanged);
			// 
			// cmBCap
			// 
			this.cmBCap.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmBCap.FormattingEnabled = true;
			this.cmBCap.Items.AddRange(new object[] {
			resources.GetString("cmBCap.Items"),
			resources.GetString("cmBCap.Items1"),
			resources.GetString("cmBCap.Items2")});
			resources.ApplyResources(this.cmBCap, "cmBCap");
			this.cmBCap.Name = "cmBCap";
			// 
			// FormDrawDlgCfg
			// 
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCan;
			this.Controls.Add(this.cmBCap);
			this.Controls.Add(this.btnDiscard);
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.grpBSlide);
			this.Controls.Add(this.chkBTxtBShow);
			this.Controls.Add(this.chkBCap);
			this.Controls.Add(this.chkBSlideShow);
			this.Controls.Add(this.txtBTextText);
			this.Controls.Add(this.chkBTextShow);
			this.Controls.Add(this.grpBDlg);
			this.Controls.Add(this.btnCan);
			this.Controls.Add(this.btnOk);
			this.Name = "FormDrawDlgCfg";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCommentsDraw_FormClosing);
			this.Load += new System.EventHandler(this.FormCommentsDraw_Load);
			this.Resize += new System.EventHandler(this.FormCommentsDraw_Resize);
			this.grpBDlg.ResumeLayout(false);
			this.grpBDlg.PerformLayout();
			this.grpBSlide.ResumeLayout(false);
			this.grpBSlide.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numSlideMax)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numSlideDecimal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numSlideVal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numSlideMin)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCan;
		private System.Windows.Forms.GroupBox grpBDlg;
		private System.Windows.Forms.CheckBox chkBDlgPoint;
		private System.Windows.Forms.CheckBox chkBDlgPolygon;
		private System.Windows.Forms.CheckBox chkBDlgCircle;
		private System.Windows.Forms.CheckBox chkBDlgLine;
		private System.Windows.Forms.CheckBox chkBTextShow;
		private System.Windows.Forms.TextBox txtBTextText;
		private System.Windows.Forms.CheckBox chkBSlideShow;
		private System.Windows.Forms.CheckBox chkBCap;
		private System.Windows.Forms.GroupBox grpBSlide;
		private System.Windows.Forms.NumericUpDown numSlideMax;
		private System.Windows.Forms.NumericUpDown numSlideDecimal;
		private System.Windows.Forms.NumericUpDown numSlideVal;
		private System.Windows.Forms.NumericUpDown numSlideMin;
		private System.Windows.Forms.Label lblSlideRangeTo;
		private System.Windows.Forms.Label lblSlideDecimal;
		private System.Windows.Forms.Label lblSlideVal;
		private System.Windows.Forms.Label lblSlideRange;
		private System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.Button btnDiscard;
		private System.Windows.Forms.CheckBox chkBTxtBShow;
		private System.Windows.Forms.ComboBox cmBCap;
	}
}
