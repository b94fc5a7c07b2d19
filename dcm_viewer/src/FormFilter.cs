/*
 * Holds filter settings that a caller writes and reads through the properties: the enable flag,
 * the filter type, a length with its unit, and sharpness. Values the caller sets are clamped to
 * each up-down's range by FormDlg.dec, and FormDlg.layout adds OK and Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace dcm_viewer
{
	/// <summary>
	/// 画像フィルタの設定ダイアログ
	/// </summary>
	public class FormFilter : Form
	{
		/// <summary>フィルタの種類（スラブ：スライス方向のみ，キュービック：3方向，平面：面内のみ）</summary>
		public enum FilterMode
		{
			SlabAve, SlabMIP, SlabMinIP, SlabMedian, SlabSharp,
			CubicAve, CubicDilate, CubicErode, CubicMedian, CubicSharp, CubicHsMedian,
			PlaneAve, PlaneDilate, PlaneErode, PlaneMedian, PlaneSharp, PlaneSharp2, PlaneHsMedian
		}

		private CheckBox chkBFilter = new CheckBox();
		private ComboBox cmBMode = new ComboBox();
		private RadioButton rdoMm = new RadioButton();
		private RadioButton rdoPx = new RadioButton();
		private NumericUpDown numLen = new NumericUpDown();
		private NumericUpDown numSharp = new NumericUpDown();

		public FormFilter()
		{
			Text = "Filter";
			chkBFilter.Text = "Use filter";
			cmBMode.DropDownStyle = ComboBoxStyle.DropDownList;
			// The list holds the boxed FilterMode values in declaration order, so index 0 selects
			// SlabAve.
			cmBMode.Items.AddRange(Array.ConvertAll((FilterMode[])Enum.GetValues(typeof(FilterMode)), m => (object)m));
			cmBMode.SelectedIndex = 0;
			rdoMm.Text = "mm";
			rdoPx.Text = "pixels";
			rdoPx.Checked = true;
			// Length allows 0 to 1000 with one decimal and sharpness 0 to 100 with two, since
			// Minimum stays at its default 0.
			numLen.DecimalPlaces = 1; numLen.Maximum = 1000;
			numSharp.DecimalPlaces = 2; numSharp.Maximum = 100;
			FormDlg.layout(this, new Control[,] {
				{ chkBFilter, null },
				{ FormDlg.label("Mode"), cmBMode },
				{ rdoMm, rdoPx },
				{ FormDlg.label("Length"), numLen },
				{ FormDlg.label("Sharpness"), numSharp } });
		}

		public bool isFilter
		{
			get { return chkBFilter.Checked; }
			set { chkBFilter.Checked = value; }
		}
		public FilterMode modeFilter
		{
			get { return (FilterMode)cmBMode.SelectedItem; }
			// SelectedItem finds the entry equal to the boxed value, so assigning any FilterMode
			// selects it.
			set { cmBMode.SelectedItem = value; }
		}
		/// <summary>長さの単位がmmならtrue，ピクセルならfalse</summary>
		public bool isFilterMm
		{
			get { return rdoMm.Checked; }
			set { rdoMm.Checked = value; rdoPx.Checked = !value; }
		}
		public double dLen
		{
			get { return (double)numLen.Value; }
			// Example: setting 1500 stores 1000 and setting -3 stores 0.
			set { numLen.Value = FormDlg.dec(numLen, value); }
		}
		public double dSharp
		{
			get { return (double)numSharp.Value; }
			set { numSharp.Value = FormDlg.dec(numSharp, value); }
		}
	}
}
