/*
 * Dialog that edits the memory limit setting iMemMax and saves it to the application settings only
 * when accepted.
 */
using System.Windows.Forms;

namespace dcm_viewer
{
	/// <summary>
	/// 画像キャッシュに使うメモリの上限（10^6バイト単位，appSetting.iMemMax）の設定ダイアログ
	/// </summary>
	public class FormMem : Form
	{
		private Properties.Settings appSetting = Properties.Settings.Default;
		private NumericUpDown numMem = new NumericUpDown();

		public FormMem()
		{
			Text = "Memory";
			numMem.Minimum = 1; numMem.Maximum = int.MaxValue;
			numMem.ThousandsSeparator = true;
			numMem.Value = FormDlg.dec(numMem, appSetting.iMemMax);
			FormDlg.layout(this, new Control[,] { { FormDlg.label("Maximum memory (MB)"), numMem } });
			// The accept button no longer closes the form by itself; the handler stores the value
			// and saves the settings first, then closes with OK.
			AcceptButton.DialogResult = DialogResult.None;
			((Button)AcceptButton).Click += delegate {
				appSetting.iMemMax = (int)numMem.Value;
				appSetting.Save();
				DialogResult = DialogResult.OK;
			};
		}
	}
}
