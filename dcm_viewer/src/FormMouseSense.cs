/*
 * Dialog exposing X and Y mouse sensitivity as doubles through two numeric boxes; callers set the
 * properties before showing it and read them afterwards.
 */
using System.Windows.Forms;

namespace dcm_viewer
{
	/// <summary>
	/// マウス感度（ドラッグ量に掛ける倍率，X・Y別）の設定ダイアログ
	/// </summary>
	public class FormMouseSense : Form
	{
		private NumericUpDown numX = new NumericUpDown();
		private NumericUpDown numY = new NumericUpDown();

		public FormMouseSense()
		{
			Text = "Mouse sensitivity";
			foreach (NumericUpDown num in new NumericUpDown[] { numX, numY }) {
				// Both boxes take -100 to 100 in steps of 0.1 with two decimals, so negative
				// factors are allowed.
				num.DecimalPlaces = 2; num.Increment = 0.1M; num.Minimum = -100; num.Maximum = 100;
			}
			FormDlg.layout(this, new Control[,] {
				{ FormDlg.label("X sensitivity"), numX },
				{ FormDlg.label("Y sensitivity"), numY } });
		}

		public double dMouseXSens
		{
			get { return (double)numX.Value; }
			set { numX.Value = FormDlg.dec(numX, value); }
		}
		public double dMouseYSens
		{
			get { return (double)numY.Value; }
			set { numY.Value = FormDlg.dec(numY, value); }
		}
	}
}
