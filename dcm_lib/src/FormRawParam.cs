/*
 * A dialog that edits a RawParam describing raw image data: value type, byte order, samples, image
 * size, the isMono1 and isSupInf choices, pixel size, interval, top-left position, two axis
 * vectors and the strMod text. The caller assigns the object through rawPram before the form is
 * shown. On Load, loadParamToForm copies its values into the controls and the field of view is
 * derived from pixel size. The OK click writes every control back through saveFormToParam. While
 * the dialog is open, editing image size or pixel size recomputes the field of view, and editing
 * the field of view recomputes pixel size; m_isLoaded and m_isChanging keep these handlers from
 * firing during load or from triggering each other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using FreeImageAPI;
using coor;
using dcm_lib;
using misc;

namespace dcm_lib {
    public class FormRawParam : System.Windows.Forms.Form {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox cmbBValType;
        private System.Windows.Forms.ComboBox cmbBEnd;
        private System.Windows.Forms.NumericUpDown numSamples;
        private System.Windows.Forms.NumericUpDown numImgWidth;
        private System.Windows.Forms.NumericUpDown numImgHeight;
        private System.Windows.Forms.ComboBox cmbBMonoType;
        private System.Windows.Forms.NumericUpDown numPixWidth;
        private System.Windows.Forms.NumericUpDown numPixHeight;
        private System.Windows.Forms.NumericUpDown numInterval;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown numX;
        private System.Windows.Forms.NumericUpDown numY;
        private System.Windows.Forms.NumericUpDown numZ;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.NumericUpDown numFovX;
        private System.Windows.Forms.NumericUpDown numFovY;
        private System.Windows.Forms.NumericUpDown numXaxX;
        private System.Windows.Forms.NumericUpDown numXaxY;
        private System.Windows.Forms.NumericUpDown numXaxZ;
        private System.Windows.Forms.NumericUpDown numYaxX;
        private System.Windows.Forms.NumericUpDown numYaxY;
        private System.Windows.Forms.NumericUpDown numYaxZ;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.ComboBox cmbBSupInf;
        private System.Windows.Forms.Button btnNormalize;
        private System.Windows.Forms.ComboBox cmbBMod;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox txtBMod;
        //
        private bool m_isLoaded;
        /// <summary>
        /// Set while one recompute method writes its target boxes, so the ValueChanged events those
        /// writes raise return at once instead of running the opposite recompute.
        /// </summary>
        private bool m_isChanging;
        /// <summary>
        /// Edited in place; it must be assigned through rawPram before Load, since loadParamToForm
        /// reads it unconditionally, and the caller reads the result back through rawPram after OK.
        /// </summary>
        private RawParam m_rawParam;
        //
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The decimal int-array arguments use scale bits from System.Decimal, so pixel sizes range
        /// 0.1 to 99.9, interval 0.1 to 999.9, positions ±9999.9 and axis components ±1.0, with the
        /// axes starting at (1,0,0) and (0,1,0). Image size and field-of-view boxes are whole
        /// numbers from 1 to 4096, and only those and the pixel-size boxes raise recompute
        /// handlers.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dcm_lib.FormRawParam));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.cmbBValType = new System.Windows.Forms.ComboBox();
            this.cmbBEnd = new System.Windows.Forms.ComboBox();
            this.numSamples = new System.Windows.Forms.NumericUpDown();
            this.numImgWidth = new System.Windows.Forms.NumericUpDown();
            this.numImgHeight = new System.Windows.Forms.NumericUpDown();
            this.cmbBMonoType = new System.Windows.Forms.ComboBox();
            this.numPixWidth = new System.Windows.Forms.NumericUpDown();
            this.numPixHeight = new System.Windows.Forms.NumericUpDown();
            this.numInterval = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.numX = new System.Windows.Forms.NumericUpDown();
            this.numY = new System.Windows.Forms.NumericUpDown();
            this.numZ = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.numFovX = new System.Windows.Forms.NumericUpDown();
            this.numFovY = new System.Windows.Forms.NumericUpDown();
            this.numXaxX = new System.Windows.Forms.NumericUpDown();
            this.numXaxY = new System.Windows.Forms.NumericUpDown();
            this.numXaxZ = new System.Windows.Forms.NumericUpDown();
            this.numYaxX = new System.Windows.Forms.NumericUpDown();
            this.numYaxY = new System.Windows.Forms.NumericUpDown();
            this.numYaxZ = new System.Windows.Forms.NumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.cmbBSupInf = new System.Windows.Forms.ComboBox();
            this.btnNormalize = new System.Windows.Forms.Button();
            this.cmbBMod = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.txtBMod = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.numSamples)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numImgWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numImgHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPixWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPixHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFovX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFovY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numXaxX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numXaxY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numXaxZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numYaxX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numYaxY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numYaxZ)).BeginInit();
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
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // cmbBValType
            // 
            this.cmbBValType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBValType.FormattingEnabled = true;
            this.cmbBValType.Items.AddRange(new object[] {
            resources.GetString("cmbBValType.Items"),
            resources.GetString("cmbBValType.Items1"),
            resources.GetString("cmbBValType.Items2"),
            resources.GetString("cmbBValType.Items3"),
            resources.GetString("cmbBValType.Items4"),
            resources.GetString("cmbBValType.Items5"),
            resources.GetString("cmbBValType.Items6"),
            resources.GetString("cmbBValType.Items7")});
            resources.ApplyResources(this.cmbBValType, "cmbBValType");
            this.cmbBValType.Name = "cmbBValType";
            // 
            // cmbBEnd
            // 
            this.cmbBEnd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBEnd.FormattingEnabled = true;
            this.cmbBEnd.Items.AddRange(new object[] {
            resources.GetString("cmbBEnd.Items"),
            resources.GetString("cmbBEnd.Items1")});
            resources.ApplyResources(this.cmbBEnd, "cmbBEnd");
            this.cmbBEnd.Name = "cmbBEnd";
            // 
            // numSamples
            // 
            resources.ApplyResources(this.numSamples, "numSamples");
            this.numSamples.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numSamples.Name = "numSamples";
            this.numSamples.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // numImgWidth
            // 
            resources.ApplyResources(this.numImgWidth, "numImgWidth");
            this.numImgWidth.Maximum = new decimal(new int[] {
            4096,
            0,
            0,
            0});
            this.numImgWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numImgWidth.Name = "numImgWidth";
            this.numImgWidth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numImgWidth.ValueChanged += new System.EventHandler(this.numImgWidth_ValueChanged);
            // 
            // numImgHeight
            // 
            resources.ApplyResources(this.numImgHeight, "numImgHeight");
            this.numImgHeight.Maximum = new decimal(new int[] {
            4096,
            0,
            0,
            0});
            this.numImgHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numImgHeight.Name = "numImgHeight";
            this.numImgHeight.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numImgHeight.ValueChanged += new System.EventHandler(this.numImgHeight_ValueChanged);
            // 
            // cmbBMonoType
            // 
            this.cmbBMonoType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBMonoType.FormattingEnabled = true;
            this.cmbBMonoType.Items.AddRange(new object[] {
            resources.GetString("cmbBMonoType.Items"),
            resources.GetString("cmbBMonoType.Items1")});
            resources.ApplyResources(this.cmbBMonoType, "cmbBMonoType");
            this.cmbBMonoType.Name = "cmbBMonoType";
            // 
            // numPixWidth
            // 
            this.numPixWidth.DecimalPlaces = 3;
            this.numPixWidth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.numPixWidth, "numPixWidth");
            this.numPixWidth.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            65536});
            this.numPixWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numPixWidth.Name = "numPixWidth";
            this.numPixWidth.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            this.numPixWidth.ValueChanged += new System.EventHandler(this.numPixWidth_ValueChanged);
            // 
            // numPixHeight
            // 
            this.numPixHeight.DecimalPlaces = 3;
            this.numPixHeight.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.numPixHeight, "numPixHeight");
            this.numPixHeight.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            65536});
            this.numPixHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numPixHeight.Name = "numPixHeight";
            this.numPixHeight.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            this.numPixHeight.ValueChanged += new System.EventHandler(this.numPixHeight_ValueChanged);
            // 
            // numInterval
            // 
            this.numInterval.DecimalPlaces = 1;
            this.numInterval.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.numInterval, "numInterval");
            this.numInterval.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            65536});
            this.numInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numInterval.Name = "numInterval";
            this.numInterval.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // numX
            // 
            this.numX.DecimalPlaces = 1;
            this.numX.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.numX, "numX");
            this.numX.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            65536});
            this.numX.Minimum = new decimal(new int[] {
            99999,
            0,
            0,
            -2147418112});
            this.numX.Name = "numX";
            // 
            // numY
            // 
            this.numY.DecimalPlaces = 1;
            this.numY.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.numY, "numY");
            this.numY.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            65536});
            this.numY.Minimum = new decimal(new int[] {
            99999,
            0,
            0,
            -2147418112});
            this.numY.Name = "numY";
            // 
            // numZ
            // 
            this.numZ.DecimalPlaces = 1;
            this.numZ.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.numZ, "numZ");
            this.numZ.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            65536});
            this.numZ.Minimum = new decimal(new int[] {
            99999,
            0,
            0,
            -2147418112});
            this.numZ.Name = "numZ";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // numFovX
            // 
            resources.ApplyResources(this.numFovX, "numFovX");
            this.numFovX.Maximum = new decimal(new int[] {
            4096,
            0,
            0,
            0});
            this.numFovX.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numFovX.Name = "numFovX";
            this.numFovX.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numFovX.ValueChanged += new System.EventHandler(this.numFovX_ValueChanged);
            // 
            // numFovY
            // 
            resources.ApplyResources(this.numFovY, "numFovY");
            this.numFovY.Maximum = new decimal(new int[] {
            4096,
            0,
            0,
            0});
            this.numFovY.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numFovY.Name = "numFovY";
            this.numFovY.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numFovY.ValueChanged += new System.EventHandler(this.numFovY_ValueChanged);
            // 
            // numXaxX
            // 
            this.numXaxX.DecimalPlaces = 3;
            this.numXaxX.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.numXaxX, "numXaxX");
            this.numXaxX.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            this.numXaxX.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147418112});
            this.numXaxX.Name = "numXaxX";
            this.numXaxX.Value = new decimal(new int[] {
            1000,
            0,
            0,
            196608});
            // 
            // numXaxY
            // 
            this.numXaxY.DecimalPlaces = 3;
            this.numXaxY.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.numXaxY, "numXaxY");
            this.numXaxY.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            this.numXaxY.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147418112});
            this.numXaxY.Name = "numXaxY";
            // 
            // numXaxZ
            // 
            this.numXaxZ.DecimalPlaces = 3;
            this.numXaxZ.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.numXaxZ, "numXaxZ");
            this.numXaxZ.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            this.numXaxZ.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147418112});
            this.numXaxZ.Name = "numXaxZ";
            // 
            // numYaxX
            // 
            this.numYaxX.DecimalPlaces = 3;
            this.numYaxX.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.numYaxX, "numYaxX");
            this.numYaxX.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            this.numYaxX.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147418112});
            this.numYaxX.Name = "numYaxX";
            // 
            // numYaxY
            // 
            this.numYaxY.DecimalPlaces = 3;
            this.numYaxY.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.numYaxY, "numYaxY");
            this.numYaxY.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            this.numYaxY.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147418112});
            this.numYaxY.Name = "numYaxY";
            this.numYaxY.Value = new decimal(new int[] {
            1000,
            0,
            0,
            196608});
            // 
            // numYaxZ
            // 
            this.numYaxZ.DecimalPlaces = 3;
            this.numYaxZ.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.numYaxZ, "numYaxZ");
            this.numYaxZ.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            this.numYaxZ.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147418112});
            this.numYaxZ.Name = "numYaxZ";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // cmbBSupInf
            // 
            this.cmbBSupInf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBSupInf.FormattingEnabled = true;
            this.cmbBSupInf.Items.AddRange(new object[] {
            resources.GetString("cmbBSupInf.Items"),
            resources.GetString("cmbBSupInf.Items1")});
            resources.ApplyResources(this.cmbBSupInf, "cmbBSupInf");
            this.cmbBSupInf.Name = "cmbBSupInf";
            // 
            // btnNormalize
            // 
            resources.ApplyResources(this.btnNormalize, "btnNormalize");
            this.btnNormalize.Name = "btnNormalize";
            this.btnNormalize.UseVisualStyleBackColor = true;
            this.btnNormalize.Click += new System.EventHandler(this.btnNormalize_Click);
            // 
            // cmbBMod
            // 
            this.cmbBMod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBMod.FormattingEnabled = true;
            this.cmbBMod.Items.AddRange(new object[] {
            resources.GetString("cmbBMod.Items"),
            resources.GetString("cmbBMod.Items1"),
            resources.GetString("cmbBMod.Items2"),
            resources.GetString("cmbBMod.Items3"),
            resources.GetString("cmbBMod.Items4"),
            resources.GetString("cmbBMod.Items5"),
            resources.GetString("cmbBMod.Items6"),
            resources.GetString("cmbBMod.Items7"),
            resources.GetString("cmbBMod.Items8"),
            resources.GetString("cmbBMod.Items9"),
            resources.GetString("cmbBMod.Items10"),
            resources.GetString("cmbBMod.Items11"),
            resources.GetString("cmbBMod.Items12")});
            resources.ApplyResources(this.cmbBMod, "cmbBMod");
            this.cmbBMod.Name = "cmbBMod";
            this.cmbBMod.SelectedIndexChanged += new System.EventHandler(this.cmbBMod_SelectedIndexChanged);
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // txtBMod
            // 
            resources.ApplyResources(this.txtBMod, "txtBMod");
            this.txtBMod.Name = "txtBMod";
            // 
            // FormRawParam
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.txtBMod);
            this.Controls.Add(this.cmbBMod);
            this.Controls.Add(this.btnNormalize);
            this.Controls.Add(this.cmbBSupInf);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.numYaxZ);
            this.Controls.Add(this.numXaxZ);
            this.Controls.Add(this.numYaxY);
            this.Controls.Add(this.numXaxY);
            this.Controls.Add(this.numYaxX);
            this.Controls.Add(this.numXaxX);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.numZ);
            this.Controls.Add(this.numY);
            this.Controls.Add(this.numX);
            this.Controls.Add(this.numInterval);
            this.Controls.Add(this.numPixHeight);
            this.Controls.Add(this.numPixWidth);
            this.Controls.Add(this.cmbBMonoType);
            this.Controls.Add(this.numFovY);
            this.Controls.Add(this.numImgHeight);
            this.Controls.Add(this.numFovX);
            this.Controls.Add(this.numImgWidth);
            this.Controls.Add(this.numSamples);
            this.Controls.Add(this.cmbBEnd);
            this.Controls.Add(this.cmbBValType);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "FormRawParam";
            this.Load += new System.EventHandler(this.FormRawParam_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numSamples)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numImgWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numImgHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPixWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPixHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFovX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFovY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numXaxX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numXaxY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numXaxZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numYaxX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numYaxY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numYaxZ)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public RawParam rawPram {
            get { return m_rawParam; }
            set { m_rawParam = value; }
        }
        public FormRawParam()
        {
            m_isLoaded = false;
            InitializeComponent();
        }
        //
        //
        private void loadParamToForm()
        {
            // Index order u8, s8, u16, s16, u32, s32, u64, s64 must match the cmbBValType items
            // and the reverse switch in saveFormToParam; any other value leaves the selection as
            // it was.
            switch (m_rawParam.numType) {
            case dcm_lib.NumType.u8:  cmbBValType.SelectedIndex = 0; break;
            case dcm_lib.NumType.s8:  cmbBValType.SelectedIndex = 1; break;
            case dcm_lib.NumType.u16: cmbBValType.SelectedIndex = 2; break;
            case dcm_lib.NumType.s16: cmbBValType.SelectedIndex = 3; break;
            case dcm_lib.NumType.u32: cmbBValType.SelectedIndex = 4; break;
            case dcm_lib.NumType.s32: cmbBValType.SelectedIndex = 5; break;
            case dcm_lib.NumType.u64: cmbBValType.SelectedIndex = 6; break;
            case dcm_lib.NumType.s64: cmbBValType.SelectedIndex = 7; break;
            }
            // Index 1 means big endian; cmbBSupInf is the other way round, with index 0 meaning
            // isSupInf is true.
            cmbBEnd.SelectedIndex = ((rawPram.isBigEndian ? 1 : 0));
            // A value outside a box's Minimum or Maximum throws, for example a width of 5000
            // against the 4096 limit, which ends the load early and leaves m_isLoaded false.
            numSamples.Value = rawPram.iSamples;
            numImgWidth.Value = rawPram.iWidth;
            numImgHeight.Value = rawPram.iHeight;
            cmbBMonoType.SelectedIndex = ((rawPram.isMono1 ? 1 : 0));
            cmbBSupInf.SelectedIndex = ((rawPram.isSupInf ? 0 : 1));
            //
            if (null != rawPram.adSzPix && 2 <= rawPram.adSzPix.Length) {
                numPixWidth.Value = (decimal)rawPram.adSzPix[0];
                numPixHeight.Value = (decimal)rawPram.adSzPix[1];
            }
            //
            numInterval.Value = (decimal)rawPram.dInterval;
            //
            if (null != rawPram.adTopLeft && 3 <= rawPram.adTopLeft.Length) {
                numX.Value = (decimal)rawPram.adTopLeft[0];
                numY.Value = (decimal)rawPram.adTopLeft[1];
                numZ.Value = (decimal)rawPram.adTopLeft[2];
            }
            //
            if (null != rawPram.adVxVy && 6 <= rawPram.adVxVy.Length) {
                // The first three entries are the X axis and the next three the Y axis, the same
                // layout saveFormToParam writes.
                numXaxX.Value = (decimal)rawPram.adVxVy[0];
                numXaxY.Value = (decimal)rawPram.adVxVy[1];
                numXaxZ.Value = (decimal)rawPram.adVxVy[2];
                numYaxX.Value = (decimal)rawPram.adVxVy[3];
                numYaxY.Value = (decimal)rawPram.adVxVy[4];
                numYaxZ.Value = (decimal)rawPram.adVxVy[5];
            }
            //
            bool isOther = true;
            for (int i = 0; i < cmbBMod.Items.Count; i++) {
                if (rawPram.strMod == cmbBMod.Items[i].ToString()) {
                    // This raises cmbBMod_SelectedIndexChanged, which copies the item text into
                    // txtBMod and disables it.
                    cmbBMod.SelectedIndex = i;
                    isOther = false;
                    break;
                }
            }
            // Any string not found in the list selects the last entry, which enables txtBMod, and
            // then places the string there as free text.
            if (isOther) {
                cmbBMod.SelectedIndex = cmbBMod.Items.Count - 1;
                txtBMod.Text = rawPram.strMod;
            }
        }
        private void saveFormToParam()
        {
            int idx;
            //
            idx = cmbBValType.SelectedIndex;
            // An index outside 0 to 7, such as -1 with nothing selected, leaves numType unchanged.
            switch (idx) {
            case 0: m_rawParam.numType = dcm_lib.NumType.u8; break;
            case 1: m_rawParam.numType = dcm_lib.NumType.s8; break;
            case 2: m_rawParam.numType = dcm_lib.NumType.u16; break;
            case 3: m_rawParam.numType = dcm_lib.NumType.s16; break;
            case 4: m_rawParam.numType = dcm_lib.NumType.u32; break;
            case 5: m_rawParam.numType = dcm_lib.NumType.s32; break;
            case 6: m_rawParam.numType = dcm_lib.NumType.u64; break;
            case 7: m_rawParam.numType = dcm_lib.NumType.s64; break;
            }
            m_rawParam.isBigEndian = (1 == cmbBEnd.SelectedIndex);
            m_rawParam.iSamples = (int)numSamples.Value;
            m_rawParam.iWidth = (int)numImgWidth.Value;
            m_rawParam.iHeight = (int)numImgHeight.Value;
            m_rawParam.isMono1 = (1 == cmbBMonoType.SelectedIndex);
            m_rawParam.isSupInf = (0 == cmbBSupInf.SelectedIndex);
            //
            m_rawParam.adSzPix = new double[] { (double)numPixWidth.Value, (double)numPixHeight.Value };
            m_rawParam.dInterval = (double)numInterval.Value;
            m_rawParam.adTopLeft = new double[] { (double)numX.Value, (double)numY.Value, (double)numZ.Value };
            m_rawParam.adVxVy = new double[] { (double)numXaxX.Value, (double)numXaxY.Value, (double)numXaxZ.Value,
                                               (double)numYaxX.Value, (double)numYaxY.Value, (double)numYaxZ.Value };
			//
			if (0 <= cmbBMod.SelectedIndex && cmbBMod.SelectedIndex < cmbBMod.Items.Count - 1) {
				m_rawParam.strMod = cmbBMod.Items[cmbBMod.SelectedIndex].ToString();
			} else {
				m_rawParam.strMod = txtBMod.Text;
			}
		}
        /// <summary>
        /// Field of view is pixel size times image size on each axis, for example 0.5 × 512 = 256.
        /// A product above 4096 throws from the FOV box and is reported; if the X line succeeded, X
        /// stays updated while Y does not, and the finally block clears the flag so later edits
        /// still work.
        /// </summary>
        private void changeFovFromPixSize()
        {
            if (m_isChanging) return;
            m_isChanging = true;
            try {
                numFovX.Value = numPixWidth.Value * numImgWidth.Value;
                numFovY.Value = numPixHeight.Value * numImgHeight.Value;
            } catch (Exception ex) {
                Share.errMsgBox(this, ex);
            } finally {
                m_isChanging = false;
            }
        }
        /// <summary>
        /// Pixel size is field of view divided by image size, for example 256 / 512 = 0.5; image
        /// size is at least 1, so there is no division by zero, but a quotient below 0.1, such as
        /// 10 / 512, throws and is reported.
        /// </summary>
        private void changePixSizeFromFov()
        {
            if (m_isChanging) return;
            m_isChanging = true;
            try {
                numPixWidth.Value = numFovX.Value / numImgWidth.Value;
                numPixHeight.Value = numFovY.Value / numImgHeight.Value;
            } catch (Exception ex) {
                Share.errMsgBox(this, ex);
            } finally {
                m_isChanging = false;
            }
        }

        /// <summary>
        /// The FOV boxes are derived from the loaded pixel sizes rather than loaded directly, and
        /// m_isLoaded is set only after both steps so the ValueChanged events raised during loading
        /// do nothing; a failed load leaves the recompute handlers and normalization inactive.
        /// </summary>
        private void FormRawParam_Load(object sender, EventArgs e)
        {
            try {
                loadParamToForm();
                changeFovFromPixSize();
                //
                m_isLoaded = true;
            } catch (Exception ex) {
                Share.errMsgBox(this, ex);
            }
        }

        /// <summary>
        /// Because btnOk carries DialogResult.OK, a dialog shown with ShowDialog closes after this
        /// handler even if saving throws, and m_rawParam may then be only partly updated.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try {
                saveFormToParam();
            } catch (Exception ex) {
                Share.errMsgBox(this, ex);
            }
        }

        /// <summary>
        /// Closing comes from the button's DialogResult.Cancel, and m_rawParam is left untouched.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The last entry unlocks txtBMod for free text; a listed entry copies its text there and
        /// locks it; no selection locks it and keeps its text.
        /// </summary>
        private void cmbBMod_SelectedIndexChanged(object sender, EventArgs e)
        {
            try {
                if (cmbBMod.Items.Count-1 <= cmbBMod.SelectedIndex) {
                    txtBMod.Enabled = true;
                } else {
                    if (0 <= cmbBMod.SelectedIndex) {
                        txtBMod.Text = cmbBMod.Items[cmbBMod.SelectedIndex].ToString();
                    }
                    txtBMod.Enabled = false;
                }
            } catch (Exception ex) {
                Share.errMsgBox(this, ex);
            }
        }

        /// <summary>
        /// Ignored until Load has finished; otherwise the field of view follows the new width.
        /// </summary>
        private void numImgWidth_ValueChanged(object sender, EventArgs e)
        {
            try {
                if (!m_isLoaded) return;
                changeFovFromPixSize();
            } catch (Exception ex) {
                Share.errMsgBox(this, ex);
            }
        }

        private void numImgHeight_ValueChanged(object sender, EventArgs e)
        {
            try {
                if (!m_isLoaded) return;
                changeFovFromPixSize();
            } catch (Exception ex) {
                Share.errMsgBox(this, ex);
            }
        }

        private void numPixWidth_ValueChanged(object sender, EventArgs e)
        {
            try {
                if (!m_isLoaded) return;
                changeFovFromPixSize();
            } catch (Exception ex) {
                Share.errMsgBox(this, ex);
            }
        }

        private void numPixHeight_ValueChanged(object sender, EventArgs e)
        {
            try {
                if (!m_isLoaded) return;
                changeFovFromPixSize();
            } catch (Exception ex) {
                Share.errMsgBox(this, ex);
            }
        }

        /// <summary>
        /// Both pixel-size boxes are recomputed even when only the X field of view changed.
        /// </summary>
        private void numFovX_ValueChanged(object sender, EventArgs e)
        {
            try {
                if (!m_isLoaded) return;
                changePixSizeFromFov();
            } catch (Exception ex) {
                Share.errMsgBox(this, ex);
            }
        }

        private void numFovY_ValueChanged(object sender, EventArgs e)
        {
            try {
                if (!m_isLoaded) return;
                changePixSizeFromFov();
            } catch (Exception ex) {
                Share.errMsgBox(this, ex);
            }
        }

        /// <summary>
        /// Divides each axis vector's three boxes by the value Coor.calcDLen returns for that
        /// vector. The vector is read into an array before any box is written, so all three
        /// components are divided by the same value.
        /// </summary>
        private void btnNormalize_Click(object sender, EventArgs e)
        {
            try {
                if (!m_isLoaded) return;
                //
                double[] vx;
                double dLenVs;
                double[] vy;
                double dLenVh;
                //
                vx = new double[] { (double)numXaxX.Value, (double)numXaxY.Value, (double)numXaxZ.Value };
                dLenVs = Coor.calcDLen(vx);
                numXaxX.Value = numXaxX.Value / (decimal)dLenVs;
                numXaxY.Value = numXaxY.Value / (decimal)dLenVs;
                numXaxZ.Value = numXaxZ.Value / (decimal)dLenVs;
                //
                vy = new double[] { (double)numYaxX.Value, (double)numYaxY.Value, (double)numYaxZ.Value };
                dLenVh = Coor.calcDLen(vy);
                numYaxX.Value = numYaxX.Value / (decimal)dLenVh;
                numYaxY.Value = numYaxY.Value / (decimal)dLenVh;
                numYaxZ.Value = numYaxZ.Value / (decimal)dLenVh;
            } catch (Exception ex) {
                Share.errMsgBox(this, ex);
            }
        }
    }
}
