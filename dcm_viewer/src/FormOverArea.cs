/*
 * Dialog for the information area's width, given as a number up to 10000 and a choice between
 * pixels and percent, which starts on percent.
 */
using System.Windows.Forms;

namespace dcm_viewer
{
	/// <summary>
	/// 情報表示欄の幅（ピクセルか百分率か）の設定ダイアログ
	/// </summary>
	public class FormOverArea : Form
	{
		private NumericUpDown numWid = new NumericUpDown();
		private RadioButton rdoPix = new RadioButton();
		private RadioButton rdoPct = new RadioButton();

		public FormOverArea()
		{
			Text = "Information width";
			numWid.Maximum = 10000;
			rdoPix.Text = "pixels";
			rdoPct.Text = "percent";
			rdoPct.Checked = true;
			FormDlg.layout(this, new Control[,] {
				{ FormDlg.label("Width"), numWid },
				{ rdoPix, rdoPct } });
		}

		public int iWid
		{
			get { return (int)numWid.Value; }
			set { numWid.Value = FormDlg.dec(numWid, value); }
		}
		public bool isPix
		{
			get { return rdoPix.Checked; }
			// Both buttons are set so exactly one stays checked when the value comes from code.
			set { rdoPix.Checked = value; rdoPct.Checked = !value; }
		}
	}
}
