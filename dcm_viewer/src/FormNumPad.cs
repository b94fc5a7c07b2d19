/*
 * A dialog that edits ten rows of per-key settings, numbered 0 to 9. Each row has a six-choice
 * combo box, a check box and a numeric box, stored in the application settings as iOptNum*,
 * isLnkNum* and iFpsNum*. The constructor gathers the controls into three arrays indexed by row,
 * so FormNumPad_Load can fill them in one loop from the settings. Every control change sets
 * m_isTainted, either through taint or through a combo handler. btnOk_Click writes all thirty
 * values back and clears the flag before closing; any other close while the flag is set asks for
 * confirmation in FormNumPad_FormClosing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace dcm_viewer
{
    using misc;

    /// <summary>
    /// Pressing Enter triggers btnOk and Escape triggers btnCan, because InitializeComponent sets
    /// them as AcceptButton and CancelButton.
    /// </summary>
    public class FormNumPad : Form
    {
        #region フィールド

        private System.ComponentModel.IContainer components;
        private Label label1;
        private Label label2;
        private Label label5;
        private Label label4;
        private CheckBox chkBNum9;
        private NumericUpDown num9;
        private Label label6;
        private CheckBox chkBNum8;
        private NumericUpDown num8;
        private Label label7;
        private CheckBox chkBNum7;
        private NumericUpDown num7;
        private Label label8;
        private CheckBox chkBNum6;
        private NumericUpDown num6;
        private Label label9;
        private CheckBox chkBNum4;
        private NumericUpDown num4;
        private Label label10;
        private CheckBox chkBNum3;
        private NumericUpDown num3;
        private Label label11;
        private CheckBox chkBNum2;
        private NumericUpDown num2;
        private Label label12;
        private CheckBox chkBNum1;
        private NumericUpDown num1;
        private Label label13;
        private Label label15;
        private ComboBox cmbNum9;
        private ComboBox cmbNum8;
        private ComboBox cmbNum7;
        private ComboBox cmbNum6;
        private ComboBox cmbNum5;
        private ComboBox cmbNum4;
        private ComboBox cmbNum3;
        private ComboBox cmbNum2;
        private ComboBox cmbNum1;
        private ComboBox cmbNum0;
        private Label label3;
        private Label label17;
        private CheckBox chkBNum5;
        private NumericUpDown num5;
        private CheckBox chkBNum0;
        private NumericUpDown num0;
        private Button btnOk;
        private Button btnCan;

        /// <summary>
        /// 変更が未反映であるか。
        /// </summary>
        private bool m_isTainted;

        /// <summary>
        /// Controls of each row, indexed by row number 0 to 9, so index i in all three arrays
        /// belongs to the same row; the constructor fills them and FormNumPad_Load reads them.
        /// </summary>
        private ComboBox[] m_acmb;
        private CheckBox[] m_achk;
        private NumericUpDown[] m_anum;

        /// <summary>
        /// Copies of the settings for rows 0 to 9, taken in FormNumPad_Load and read only there;
        /// btnOk_Click writes to the settings from the controls, not from these arrays.
        /// </summary>
        private int[] m_aiOpt;
        private bool[] m_aisLnk;
        private int[] m_aiFps;

        /// <summary>
        /// 既定値とユーザー定義値の管理実体。 
        /// </summary>
        private dcm_viewer.Properties.Settings appSetting =
            dcm_viewer.Properties.Settings.Default;

        #endregion
        #region プロパティ



        #endregion
        #region コンストラクタ、デストラクタ

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary> 
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param> 
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when it exists and the call comes from Dispose() rather
            // than from the finalizer; base.Dispose runs in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Windows フォーム デザイナで生成されたコードです。 
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormNumPad));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.chkBNum9 = new System.Windows.Forms.CheckBox();
            this.num9 = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.chkBNum8 = new System.Windows.Forms.CheckBox();
            this.num8 = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.chkBNum7 = new System.Windows.Forms.CheckBox();
            this.num7 = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.chkBNum6 = new System.Windows.Forms.CheckBox();
            this.num6 = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.chkBNum4 = new System.Windows.Forms.CheckBox();
            this.num4 = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.chkBNum3 = new System.Windows.Forms.CheckBox();
            this.num3 = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.chkBNum2 = new System.Windows.Forms.CheckBox();
            this.num2 = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.chkBNum1 = new System.Windows.Forms.CheckBox();
            this.num1 = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.cmbNum9 = new System.Windows.Forms.ComboBox();
            this.cmbNum8 = new System.Windows.Forms.ComboBox();
            this.cmbNum7 = new System.Windows.Forms.ComboBox();
            this.cmbNum6 = new System.Windows.Forms.ComboBox();
            this.cmbNum5 = new System.Windows.Forms.ComboBox();
            this.cmbNum4 = new System.Windows.Forms.ComboBox();
            this.cmbNum3 = new System.Windows.Forms.ComboBox();
            this.cmbNum2 = new System.Windows.Forms.ComboBox();
            this.cmbNum1 = new System.Windows.Forms.ComboBox();
            this.cmbNum0 = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.chkBNum5 = new System.Windows.Forms.CheckBox();
            this.num5 = new System.Windows.Forms.NumericUpDown();
            this.chkBNum0 = new System.Windows.Forms.CheckBox();
            this.num0 = new System.Windows.Forms.NumericUpDown();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCan = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.num9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num0)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // chkBNum9
            // 
            resources.ApplyResources(this.chkBNum9, "chkBNum9");
            this.chkBNum9.Name = "chkBNum9";
            this.chkBNum9.UseVisualStyleBackColor = true;
            this.chkBNum9.CheckedChanged += new System.EventHandler(this.taint);
            // 
            // num9
            // 
            resources.ApplyResources(this.num9, "num9");
            this.num9.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.num9.Name = "num9";
            this.num9.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.num9.ValueChanged += new System.EventHandler(this.taint);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // chkBNum8
            // 
            resources.ApplyResources(this.chkBNum8, "chkBNum8");
            this.chkBNum8.Name = "chkBNum8";
            this.chkBNum8.UseVisualStyleBackColor = true;
            this.chkBNum8.CheckedChanged += new System.EventHandler(this.taint);
            // 
            // num8
            // 
            resources.ApplyResources(this.num8, "num8");
            this.num8.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.num8.Name = "num8";
            this.num8.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.num8.ValueChanged += new System.EventHandler(this.taint);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // chkBNum7
            // 
            resources.ApplyResources(this.chkBNum7, "chkBNum7");
            this.chkBNum7.Name = "chkBNum7";
            this.chkBNum7.UseVisualStyleBackColor = true;
            this.chkBNum7.CheckedChanged += new System.EventHandler(this.taint);
            // 
            // num7
            // 
            resources.ApplyResources(this.num7, "num7");
            this.num7.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.num7.Name = "num7";
            this.num7.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.num7.ValueChanged += new System.EventHandler(this.taint);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // chkBNum6
            // 
            resources.ApplyResources(this.chkBNum6, "chkBNum6");
            this.chkBNum6.Name = "chkBNum6";
            this.chkBNum6.UseVisualStyleBackColor = true;
            this.chkBNum6.CheckedChanged += new System.EventHandler(this.taint);
            // 
            // num6
            // 
            resources.ApplyResources(this.num6, "num6");
            this.num6.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.num6.Name = "num6";
            this.num6.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.num6.ValueChanged += new System.EventHandler(this.taint);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // chkBNum4
            // 
            resources.ApplyResources(this.chkBNum4, "chkBNum4");
            this.chkBNum4.Name = "chkBNum4";
            this.chkBNum4.UseVisualStyleBackColor = true;
            this.chkBNum4.CheckedChanged += new System.EventHandler(this.taint);
            // 
            // num4
            // 
            resources.ApplyResources(this.num4, "num4");
            this.num4.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.num4.Name = "num4";
            this.num4.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.num4.ValueChanged += new System.EventHandler(this.taint);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // chkBNum3
            // 
            resources.ApplyResources(this.chkBNum3, "chkBNum3");
            this.chkBNum3.Name = "chkBNum3";
            this.chkBNum3.UseVisualStyleBackColor = true;
            this.chkBNum3.CheckedChanged += new System.EventHandler(this.taint);
            // 
            // num3
            // 
            resources.ApplyResources(this.num3, "num3");
            this.num3.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.num3.Name = "num3";
            this.num3.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.num3.ValueChanged += new System.EventHandler(this.taint);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // chkBNum2
            // 
            resources.ApplyResources(this.chkBNum2, "chkBNum2");
            this.chkBNum2.Name = "chkBNum2";
            this.chkBNum2.UseVisualStyleBackColor = true;
            this.chkBNum2.CheckedChanged += new System.EventHandler(this.taint);
            // 
            // num2
            // 
            resources.ApplyResources(this.num2, "num2");
            this.num2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.num2.Name = "num2";
            this.num2.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.num2.ValueChanged += new System.EventHandler(this.taint);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // chkBNum1
            // 
            resources.ApplyResources(this.chkBNum1, "chkBNum1");
            this.chkBNum1.Name = "chkBNum1";
            this.chkBNum1.UseVisualStyleBackColor = true;
            this.chkBNum1.CheckedChanged += new System.EventHandler(this.taint);
            // 
            // num1
            // 
            resources.ApplyResources(this.num1, "num1");
            this.num1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.num1.Name = "num1";
            this.num1.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.num1.ValueChanged += new System.EventHandler(this.taint);
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // cmbNum9
            // 
            this.cmbNum9.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNum9.FormattingEnabled = true;
            this.cmbNum9.Items.AddRange(new object[] {
            resources.GetString("cmbNum9.Items"),
            resources.GetString("cmbNum9.Items1"),
            resources.GetString("cmbNum9.Items2"),
            resources.GetString("cmbNum9.Items3"),
            resources.GetString("cmbNum9.Items4"),
            resources.GetString("cmbNum9.Items5")});
            resources.ApplyResources(this.cmbNum9, "cmbNum9");
            this.cmbNum9.Name = "cmbNum9";
            this.cmbNum9.SelectedIndexChanged += new System.EventHandler(this.cmbNum9_SelectedIndexChanged);
            // 
            // cmbNum8
            // 
            this.cmbNum8.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNum8.FormattingEnabled = true;
            this.cmbNum8.Items.AddRange(new object[] {
            resources.GetString("cmbNum8.Items"),
            resources.GetString("cmbNum8.Items1"),
            resources.GetString("cmbNum8.Items2"),
            resources.GetString("cmbNum8.Items3"),
            resources.GetString("cmbNum8.Items4"),
            resources.GetString("cmbNum8.Items5")});
            resources.ApplyResources(this.cmbNum8, "cmbNum8");
            this.cmbNum8.Name = "cmbNum8";
            this.cmbNum8.SelectedIndexChanged += new System.EventHandler(this.cmbNum8_SelectedIndexChanged);
            // 
            // cmbNum7
            // 
            this.cmbNum7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNum7.FormattingEnabled = true;
            this.cmbNum7.Items.AddRange(new object[] {
            resources.GetString("cmbNum7.Items"),
            resources.GetString("cmbNum7.Items1"),
            resources.GetString("cmbNum7.Items2"),
            resources.GetString("cmbNum7.Items3"),
            resources.GetString("cmbNum7.Items4"),
            resources.GetString("cmbNum7.Items5")});
            resources.ApplyResources(this.cmbNum7, "cmbNum7");
            this.cmbNum7.Name = "cmbNum7";
            this.cmbNum7.SelectedIndexChanged += new System.EventHandler(this.cmbNum7_SelectedIndexChanged);
            // 
            // cmbNum6
            // 
            this.cmbNum6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNum6.FormattingEnabled = true;
            this.cmbNum6.Items.AddRange(new object[] {
            resources.GetString("cmbNum6.Items"),
            resources.GetString("cmbNum6.Items1"),
            resources.GetString("cmbNum6.Items2"),
            resources.GetString("cmbNum6.Items3"),
            resources.GetString("cmbNum6.Items4"),
            resources.GetString("cmbNum6.Items5")});
            resources.ApplyResources(this.cmbNum6, "cmbNum6");
            this.cmbNum6.Name = "cmbNum6";
            this.cmbNum6.SelectedIndexChanged += new System.EventHandler(this.cmbNum6_SelectedIndexChanged);
            // 
            // cmbNum5
            // 
            this.cmbNum5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNum5.FormattingEnabled = true;
            this.cmbNum5.Items.AddRange(new object[] {
            resources.GetString("cmbNum5.Items"),
            resources.GetString("cmbNum5.Items1"),
            resources.GetString("cmbNum5.Items2"),
            resources.GetString("cmbNum5.Items3"),
            resources.GetString("cmbNum5.Items4"),
            resources.GetString("cmbNum5.Items5")});
            resources.ApplyResources(this.cmbNum5, "cmbNum5");
            this.cmbNum5.Name = "cmbNum5";
            this.cmbNum5.SelectedIndexChanged += new System.EventHandler(this.cmbNum5_SelectedIndexChanged);
            // 
            // cmbNum4
            // 
            this.cmbNum4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNum4.FormattingEnabled = true;
            this.cmbNum4.Items.AddRange(new object[] {
            resources.GetString("cmbNum4.Items"),
            resources.GetString("cmbNum4.Items1"),
            resources.GetString("cmbNum4.Items2"),
            resources.GetString("cmbNum4.Items3"),
            resources.GetString("cmbNum4.Items4"),
            resources.GetString("cmbNum4.Items5")});
            resources.ApplyResources(this.cmbNum4, "cmbNum4");
            this.cmbNum4.Name = "cmbNum4";
            this.cmbNum4.SelectedIndexChanged += new System.EventHandler(this.cmbNum4_SelectedIndexChanged);
            // 
            // cmbNum3
            // 
            this.cmbNum3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNum3.FormattingEnabled = true;
            this.cmbNum3.Items.AddRange(new object[] {
            resources.GetString("cmbNum3.Items"),
            resources.GetString("cmbNum3.Items1"),
            resources.GetString("cmbNum3.Items2"),
            resources.GetString("cmbNum3.Items3"),
            resources.GetString("cmbNum3.Items4"),
            resources.GetString("cmbNum3.Items5")});
            resources.ApplyResources(this.cmbNum3, "cmbNum3");
            this.cmbNum3.Name = "cmbNum3";
            this.cmbNum3.SelectedIndexChanged += new System.EventHandler(this.cmbNum3_SelectedIndexChanged);
            // 
            // cmbNum2
            // 
            this.cmbNum2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNum2.FormattingEnabled = true;
            this.cmbNum2.Items.AddRange(new object[] {
            resources.GetString("cmbNum2.Items"),
            resources.GetString("cmbNum2.Items1"),
            resources.GetString("cmbNum2.Items2"),
            resources.GetString("cmbNum2.Items3"),
            resources.GetString("cmbNum2.Items4"),
            resources.GetString("cmbNum2.Items5")});
            resources.ApplyResources(this.cmbNum2, "cmbNum2");
            this.cmbNum2.Name = "cmbNum2";
            this.cmbNum2.SelectedIndexChanged += new System.EventHandler(this.cmbNum2_SelectedIndexChanged);
            // 
            // cmbNum1
            // 
            this.cmbNum1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNum1.FormattingEnabled = true;
            this.cmbNum1.Items.AddRange(new object[] {
            resources.GetString("cmbNum1.Items"),
            resources.GetString("cmbNum1.Items1"),
            resources.GetString("cmbNum1.Items2"),
            resources.GetString("cmbNum1.Items3"),
            resources.GetString("cmbNum1.Items4"),
            resources.GetString("cmbNum1.Items5")});
            resources.ApplyResources(this.cmbNum1, "cmbNum1");
            this.cmbNum1.Name = "cmbNum1";
            this.cmbNum1.SelectedIndexChanged += new System.EventHandler(this.cmbNum1_SelectedIndexChanged);
            // 
            // cmbNum0
            // 
            this.cmbNum0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNum0.FormattingEnabled = true;
            this.cmbNum0.Items.AddRange(new object[] {
            resources.GetString("cmbNum0.Items"),
            resources.GetString("cmbNum0.Items1"),
            resources.GetString("cmbNum0.Items2"),
            resources.GetString("cmbNum0.Items3"),
            resources.GetString("cmbNum0.Items4"),
            resources.GetString("cmbNum0.Items5")});
            resources.ApplyResources(this.cmbNum0, "cmbNum0");
            this.cmbNum0.Name = "cmbNum0";
            this.cmbNum0.SelectedIndexChanged += new System.EventHandler(this.cmbNum0_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // chkBNum5
            // 
            resources.ApplyResources(this.chkBNum5, "chkBNum5");
            this.chkBNum5.Name = "chkBNum5";
            this.chkBNum5.UseVisualStyleBackColor = true;
            this.chkBNum5.CheckedChanged += new System.EventHandler(this.taint);
            // 
            // num5
            // 
            resources.ApplyResources(this.num5, "num5");
            this.num5.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.num5.Name = "num5";
            this.num5.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.num5.ValueChanged += new System.EventHandler(this.taint);
            // 
            // chkBNum0
            // 
            resources.ApplyResources(this.chkBNum0, "chkBNum0");
            this.chkBNum0.Name = "chkBNum0";
            this.chkBNum0.UseVisualStyleBackColor = true;
            this.chkBNum0.CheckedChanged += new System.EventHandler(this.taint);
            // 
            // num0
            // 
            resources.ApplyResources(this.num0, "num0");
            this.num0.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.num0.Name = "num0";
            this.num0.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.num0.ValueChanged += new System.EventHandler(this.taint);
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
            // FormNumPad
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCan;
            this.Controls.Add(this.btnCan);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.cmbNum0);
            this.Controls.Add(this.cmbNum1);
            this.Controls.Add(this.cmbNum2);
            this.Controls.Add(this.cmbNum3);
            this.Controls.Add(this.cmbNum4);
            this.Controls.Add(this.cmbNum5);
            this.Controls.Add(this.cmbNum6);
            this.Controls.Add(this.cmbNum7);
            this.Controls.Add(this.cmbNum8);
            this.Controls.Add(this.cmbNum9);
            this.Controls.Add(this.num0);
            this.Controls.Add(this.num1);
            this.Controls.Add(this.num2);
            this.Controls.Add(this.num3);
            this.Controls.Add(this.num4);
            this.Controls.Add(this.num5);
            this.Controls.Add(this.num6);
            this.Controls.Add(this.chkBNum0);
            this.Controls.Add(this.chkBNum1);
            this.Controls.Add(this.chkBNum2);
            this.Controls.Add(this.num7);
            this.Controls.Add(this.chkBNum3);
            this.Controls.Add(this.chkBNum4);
            this.Controls.Add(this.num8);
            this.Controls.Add(this.chkBNum5);
            this.Controls.Add(this.chkBNum6);
            this.Controls.Add(this.chkBNum7);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.num9);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.chkBNum8);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.chkBNum9);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Name = "FormNumPad";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormNumPad_FormClosing);
            this.Load += new System.EventHandler(this.FormNumPad_Load);
            ((System.ComponentModel.ISupportInitialize)(this.num9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num0)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FormNumPad()
        {
            // 
            // フィールドの初期化
            // 

            m_isTainted = false;

            // 
            // フォーム関係の初期化実行
            // 

            InitializeComponent();

            // 
            // フォーム初期化直後の初期化
            // 

            // ユーザインタフェース部品を配列で管理する。
            m_acmb = new ComboBox[10];
            // The arrays can only be filled after InitializeComponent, because the control fields
            // are null until it creates them. Element i must be the row-i control, or Load would
            // show one row's setting on another row.
            m_acmb[0] = cmbNum0;
            m_acmb[1] = cmbNum1;
            m_acmb[2] = cmbNum2;
            m_acmb[3] = cmbNum3;
            m_acmb[4] = cmbNum4;
            m_acmb[5] = cmbNum5;
            m_acmb[6] = cmbNum6;
            m_acmb[7] = cmbNum7;
            m_acmb[8] = cmbNum8;
            m_acmb[9] = cmbNum9;

            // Same row order as m_acmb, so m_achk[i] and m_acmb[i] sit on the same row.
            m_achk = new CheckBox[10];
            m_achk[0] = chkBNum0;
            m_achk[1] = chkBNum1;
            m_achk[2] = chkBNum2;
            m_achk[3] = chkBNum3;
            m_achk[4] = chkBNum4;
            m_achk[5] = chkBNum5;
            m_achk[6] = chkBNum6;
            m_achk[7] = chkBNum7;
            m_achk[8] = chkBNum8;
            m_achk[9] = chkBNum9;

            m_anum = new NumericUpDown[10];
            m_anum[0] = num0;
            m_anum[1] = num1;
            m_anum[2] = num2;
            m_anum[3] = num3;
            m_anum[4] = num4;
            m_anum[5] = num5;
            m_anum[6] = num6;
            m_anum[7] = num7;
            m_anum[8] = num8;
            m_anum[9] = num9;
        }

        #endregion
        #region メソッド

        /// <summary>
        /// フォームロード時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormNumPad_Load(object sender, EventArgs e)
        {
            // 一時領域にユーザー設定データを写す。

            m_aiOpt = new int[]{
                appSetting.iOptNum0,
                appSetting.iOptNum1,
                appSetting.iOptNum2,
                appSetting.iOptNum3,
                appSetting.iOptNum4,
                appSetting.iOptNum5,
                appSetting.iOptNum6,
                appSetting.iOptNum7,
                appSetting.iOptNum8,
                appSetting.iOptNum9
            };

            m_aisLnk = new bool[]{
                appSetting.isLnkNum0,
                appSetting.isLnkNum1,
                appSetting.isLnkNum2,
                appSetting.isLnkNum3,
                appSetting.isLnkNum4,
                appSetting.isLnkNum5,
                appSetting.isLnkNum6,
                appSetting.isLnkNum7,
                appSetting.isLnkNum8,
                appSetting.isLnkNum9
            };

            // Same row order as m_aiOpt, so m_aiFps[i] goes into m_anum[i] in the loop below.
            m_aiFps = new int[]{
                appSetting.iFpsNum0,
                appSetting.iFpsNum1,
                appSetting.iFpsNum2,
                appSetting.iFpsNum3,
                appSetting.iFpsNum4,
                appSetting.iFpsNum5,
                appSetting.iFpsNum6,
                appSetting.iFpsNum7,
                appSetting.iFpsNum8,
                appSetting.iFpsNum9
            };

            // ユーザインタフェースに設定データを反映する。
            for (int i = 0; i <= 9; i++)
            {
                // Values outside 0..5 fall back to 0, because each combo box holds six items and
                // assigning an index past the last item throws ArgumentOutOfRangeException; for
                // example, a stored 7 or -1 shows as the first item.
                int opt = m_aiOpt[i];
                if (opt < 0 || 5 < opt)
                {
                    opt = 0;
                }
                // Changing the index from its initial -1 raises that row's SelectedIndexChanged
                // handler. The handler enables or disables the row's check box and numeric box and
                // also sets m_isTainted, which is why the flag is cleared again after the loop.
                m_acmb[i].SelectedIndex = opt;

                bool islnk = m_aisLnk[i];
                m_achk[i].Checked = islnk;

                // NumericUpDown throws ArgumentOutOfRangeException when Value is set outside
                // Minimum..Maximum, so the stored number first goes through Share.withinMaxMin
                // with this control's Maximum and Minimum; the designer sets Minimum to 1 on every
                // row.
                int fps = m_aiFps[i];
                m_anum[i].Value = Share.withinMaxMin<Decimal>(
                    fps,
                    m_anum[i].Maximum,
                    m_anum[i].Minimum
                );
            }

            // 汚れ解除
            m_isTainted = false;
        }

        /// <summary>
        /// フォーム終了時。変更が反映されないときに質問する。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormNumPad_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only an unsaved change triggers the question. Button2, the No button, is the
            // default, so pressing Enter in the message box keeps the dialog open. Any answer
            // other than Yes cancels the close, whether it came from the Cancel button, Escape or
            // the window's close box.
            if (m_isTainted
            && DialogResult.Yes != MessageBox.Show(this, FormNumPad_str.FormClosing_discard,
                FormMdi_str._VIEWER_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
                MessageBoxDefaultButton.Button2)) {
                // Cancelling the close leaves the form open with every edited value still in its
                // control.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 汚れを付ける。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void taint(object sender, EventArgs e)
        {
            // Shared handler for every check box CheckedChanged and every numeric box
            // ValueChanged; it only marks the form as changed and never clears the flag.
            m_isTainted = true;
        }

        /// <summary>
        /// 「OK」のクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // 一時領域の内容をユーザー設定に書き戻す。
            appSetting.iOptNum0 = cmbNum0.SelectedIndex;
            // Values are read straight from the controls, so all thirty settings are overwritten,
            // including rows whose check box and numeric box are disabled.
            appSetting.iOptNum1 = cmbNum1.SelectedIndex;
            appSetting.iOptNum2 = cmbNum2.SelectedIndex;
            appSetting.iOptNum3 = cmbNum3.SelectedIndex;
            appSetting.iOptNum4 = cmbNum4.SelectedIndex;
            appSetting.iOptNum5 = cmbNum5.SelectedIndex;
            appSetting.iOptNum6 = cmbNum6.SelectedIndex;
            appSetting.iOptNum7 = cmbNum7.SelectedIndex;
            appSetting.iOptNum8 = cmbNum8.SelectedIndex;
            appSetting.iOptNum9 = cmbNum9.SelectedIndex;
            appSetting.isLnkNum0 = chkBNum0.Checked;
            appSetting.isLnkNum1 = chkBNum1.Checked;
            appSetting.isLnkNum2 = chkBNum2.Checked;
            appSetting.isLnkNum3 = chkBNum3.Checked;
            appSetting.isLnkNum4 = chkBNum4.Checked;
            appSetting.isLnkNum5 = chkBNum5.Checked;
            appSetting.isLnkNum6 = chkBNum6.Checked;
            appSetting.isLnkNum7 = chkBNum7.Checked;
            appSetting.isLnkNum8 = chkBNum8.Checked;
            appSetting.isLnkNum9 = chkBNum9.Checked;
            // Casting the decimal Value to int drops any fractional part toward zero, e.g. 12.7
            // becomes 12.
            appSetting.iFpsNum0 = (int)num0.Value;
            appSetting.iFpsNum1 = (int)num1.Value;
            appSetting.iFpsNum2 = (int)num2.Value;
            appSetting.iFpsNum3 = (int)num3.Value;
            appSetting.iFpsNum4 = (int)num4.Value;
            appSetting.iFpsNum5 = (int)num5.Value;
            appSetting.iFpsNum6 = (int)num6.Value;
            appSetting.iFpsNum7 = (int)num7.Value;
            appSetting.iFpsNum8 = (int)num8.Value;
            appSetting.iFpsNum9 = (int)num9.Value;

            // 汚れ解除
            m_isTainted = false;
            // m_isTainted was cleared just before, so FormNumPad_FormClosing lets this close
            // through without asking.
            Close();
        }

        /// <summary>
        /// 「キャンセル」のクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCan_Click(object sender, EventArgs e)
        {
             // Closes without touching the settings; if anything changed, FormNumPad_FormClosing
             // asks before the edits are discarded. The button's DialogResult is Cancel, so a
             // caller using ShowDialog sees Cancel.
             Close();
        }

        /// <summary>
        /// 行の操作コンボボックスの動作に合わせて、
        /// 消灯保留と間隔の操作の有効無効を切り分ける。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbNum0_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 汚れを付ける。
            m_isTainted = true;

            // 消灯保留と点灯間隔の有効無効を切り分ける。
            switch (cmbNum0.SelectedIndex)
            {
                // Only the four indices equal to the ope enum members load1 to load4, cast to int,
                // enable this row's check box and numeric box. Every other index, including -1
                // when nothing is selected, disables them. Disabled controls keep their values,
                // and btnOk_Click still saves them.
                case((int)dcm_setting.Prinerix_keypad.ope.load1):
                case((int)dcm_setting.Prinerix_keypad.ope.load2):
                case((int)dcm_setting.Prinerix_keypad.ope.load3):
                case((int)dcm_setting.Prinerix_keypad.ope.load4):
                    chkBNum0.Enabled = true;
                    num0.Enabled = true;
                    break;
                default:
                    chkBNum0.Enabled = false;
                    num0.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// 行の操作コンボボックスの動作に合わせて、
        /// 消灯保留と間隔の操作の有効無効を切り分ける。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbNum1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Sets the flag directly rather than through taint, with the same effect; the switch
            // below applies row 0's rule to chkBNum1 and num1.
            m_isTainted = true;

            // 消灯保留と点灯間隔の有効無効を切り分ける。
            switch (cmbNum1.SelectedIndex)
            {
                case ((int)dcm_setting.Prinerix_keypad.ope.load1):
                case ((int)dcm_setting.Prinerix_keypad.ope.load2):
                case ((int)dcm_setting.Prinerix_keypad.ope.load3):
                case ((int)dcm_setting.Prinerix_keypad.ope.load4):
                    chkBNum1.Enabled = true;
                    num1.Enabled = true;
                    break;
                default:
                    chkBNum1.Enabled = false;
                    num1.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// 行の操作コンボボックスの動作に合わせて、
        /// 消灯保留と間隔の操作の有効無効を切り分ける。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbNum2_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_isTainted = true;
            
            // 消灯保留と点灯間隔の有効無効を切り分ける。
            switch (cmbNum2.SelectedIndex)
            {
                case ((int)dcm_setting.Prinerix_keypad.ope.load1):
                case ((int)dcm_setting.Prinerix_keypad.ope.load2):
                case ((int)dcm_setting.Prinerix_keypad.ope.load3):
                case ((int)dcm_setting.Prinerix_keypad.ope.load4):
                    chkBNum2.Enabled = true;
                    num2.Enabled = true;
                    break;
                default:
                    chkBNum2.Enabled = false;
                    num2.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// 行の操作コンボボックスの動作に合わせて、
        /// 消灯保留と間隔の操作の有効無効を切り分ける。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbNum3_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Row 3 follows the same rule: only load1 to load4 enable chkBNum3 and num3.
            m_isTainted = true;

            // 消灯保留と点灯間隔の有効無効を切り分ける。
            switch (cmbNum3.SelectedIndex)
            {
                case ((int)dcm_setting.Prinerix_keypad.ope.load1):
                case ((int)dcm_setting.Prinerix_keypad.ope.load2):
                case ((int)dcm_setting.Prinerix_keypad.ope.load3):
                case ((int)dcm_setting.Prinerix_keypad.ope.load4):
                    chkBNum3.Enabled = true;
                    num3.Enabled = true;
                    break;
                default:
                    chkBNum3.Enabled = false;
                    num3.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// 行の操作コンボボックスの動作に合わせて、
        /// 消灯保留と間隔の操作の有効無効を切り分ける。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbNum4_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_isTainted = true;

            // 消灯保留と点灯間隔の有効無効を切り分ける。
            switch (cmbNum4.SelectedIndex)
            {
                case ((int)dcm_setting.Prinerix_keypad.ope.load1):
                case ((int)dcm_setting.Prinerix_keypad.ope.load2):
                case ((int)dcm_setting.Prinerix_keypad.ope.load3):
                case ((int)dcm_setting.Prinerix_keypad.ope.load4):
                    chkBNum4.Enabled = true;
                    num4.Enabled = true;
                    break;
                default:
                    chkBNum4.Enabled = false;
                    num4.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// 行の操作コンボボックスの動作に合わせて、
        /// 消灯保留と間隔の操作の有効無効を切り分ける。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbNum5_SelectedIndexChanged(object sender, EventArgs e)
        {
            // FormNumPad_Load also reaches this handler when it sets cmbNum5's index, so row 5's
            // enabled state matches the stored choice from the start.
            m_isTainted = true;

            // 消灯保留と点灯間隔の有効無効を切り分ける。
            switch (cmbNum5.SelectedIndex)
            {
                case ((int)dcm_setting.Prinerix_keypad.ope.load1):
                case ((int)dcm_setting.Prinerix_keypad.ope.load2):
                case ((int)dcm_setting.Prinerix_keypad.ope.load3):
                case ((int)dcm_setting.Prinerix_keypad.ope.load4):
                    chkBNum5.Enabled = true;
                    num5.Enabled = true;
                    break;
                default:
                    chkBNum5.Enabled = false;
                    num5.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// 行の操作コンボボックスの動作に合わせて、
        /// 消灯保留と間隔の操作の有効無効を切り分ける。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbNum6_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_isTainted = true;

            // 消灯保留と点灯間隔の有効無効を切り分ける。
            switch (cmbNum6.SelectedIndex)
            {
                case ((int)dcm_setting.Prinerix_keypad.ope.load1):
                case ((int)dcm_setting.Prinerix_keypad.ope.load2):
                case ((int)dcm_setting.Prinerix_keypad.ope.load3):
                case ((int)dcm_setting.Prinerix_keypad.ope.load4):
                    chkBNum6.Enabled = true;
                    num6.Enabled = true;
                    break;
                default:
                    chkBNum6.Enabled = false;
                    num6.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// 行の操作コンボボックスの動作に合わせて、
        /// 消灯保留と間隔の操作の有効無効を切り分ける。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbNum7_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Row 7's check box and numeric box follow its combo box the same way; no row's
            // handler touches another row's controls.
            m_isTainted = true;

            // 消灯保留と点灯間隔の有効無効を切り分ける。
            switch (cmbNum7.SelectedIndex)
            {
                case ((int)dcm_setting.Prinerix_keypad.ope.load1):
                case ((int)dcm_setting.Prinerix_keypad.ope.load2):
                case ((int)dcm_setting.Prinerix_keypad.ope.load3):
                case ((int)dcm_setting.Prinerix_keypad.ope.load4):
                    chkBNum7.Enabled = true;
                    num7.Enabled = true;
                    break;
                default:
                    chkBNum7.Enabled = false;
                    num7.Enabled = false;
                    break;
            }

        }

        /// <summary>
        /// 行の操作コンボボックスの動作に合わせて、
        /// 消灯保留と間隔の操作の有効無効を切り分ける。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbNum8_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_isTainted = true;

            // 消灯保留と点灯間隔の有効無効を切り分ける。
            switch (cmbNum8.SelectedIndex)
            {
                case ((int)dcm_setting.Prinerix_keypad.ope.load1):
                case ((int)dcm_setting.Prinerix_keypad.ope.load2):
                case ((int)dcm_setting.Prinerix_keypad.ope.load3):
                case ((int)dcm_setting.Prinerix_keypad.ope.load4):
                    chkBNum8.Enabled = true;
                    num8.Enabled = true;
                    break;
                default:
                    chkBNum8.Enabled = false;
                    num8.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// 行の操作コンボボックスの動作に合わせて、
        /// 消灯保留と間隔の操作の有効無効を切り分ける。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbNum9_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_isTainted = true;

            // 消灯保留と点灯間隔の有効無効を切り分ける。
            switch (cmbNum9.SelectedIndex)
            {
                case ((int)dcm_setting.Prinerix_keypad.ope.load1):
                case ((int)dcm_setting.Prinerix_keypad.ope.load2):
                case ((int)dcm_setting.Prinerix_keypad.ope.load3):
                case ((int)dcm_setting.Prinerix_keypad.ope.load4):
                    chkBNum9.Enabled = true;
                    num9.Enabled = true;
                    break;
                default:
                    // Any other index, including -1, leaves row 9's check box and numeric box
                    // greyed out until one of the four load choices is picked again.
                    chkBNum9.Enabled = false;
                    num9.Enabled = false;
                    break;
            }
        }

        #endregion
    }
}
