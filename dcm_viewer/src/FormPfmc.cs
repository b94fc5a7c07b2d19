/*
 * Dialog holding four performance settings: the wait per draw, whether latency is measured, the
 * latency, and the measuring interval, each read and written through a property.
 */
using System.Windows.Forms;

namespace dcm_viewer
{
	/// <summary>
	/// 動作性能（描画毎の待ち時間，遅延計測とその周期）の設定ダイアログ
	/// </summary>
	public class FormPfmc : Form
	{
		private NumericUpDown numWait = new NumericUpDown();
		private CheckBox chkBLat = new CheckBox();
		private NumericUpDown numLat = new NumericUpDown();
		private NumericUpDown numInterval = new NumericUpDown();

		public FormPfmc()
		{
			Text = "Performance";
			chkBLat.Text = "Latency";
			numWait.Maximum = 10000;
			numLat.Maximum = 10000;
			// The interval must be from 1 to 60000 ms; wait and latency go from 0 to 10000.
			numInterval.Minimum = 1; numInterval.Maximum = 60000;
			// The latency check box gets a row to itself, with an empty second cell.
			FormDlg.layout(this, new Control[,] {
				{ FormDlg.label("Wait (ms)"), numWait },
				{ chkBLat, null },
				{ FormDlg.label("Latency (ms)"), numLat },
				{ FormDlg.label("Interval (ms)"), numInterval } });
		}

		public int iWait
		{
			get { return (int)numWait.Value; }
			set { numWait.Value = FormDlg.dec(numWait, value); }
		}
		public bool isLat
		{
			get { return chkBLat.Checked; }
			set { chkBLat.Checked = value; }
		}
		public int iLat
		{
			get { return (int)numLat.Value; }
			set { numLat.Value = FormDlg.dec(numLat, value); }
		}
		public int iInterval
		{
			get { return (int)numInterval.Value; }
			set { numInterval.Value = FormDlg.dec(numInterval, value); }
		}
	}
}
