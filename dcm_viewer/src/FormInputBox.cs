/*
 * One-line text prompt: a caption over a 320-pixel text box, with OK and Cancel from
 * FormDlg.layout; callers set the title, caption and initial text, then read strInput after OK.
 */
using System.Windows.Forms;

namespace dcm_viewer
{
	/// <summary>
	/// 1行のテキストを入力させるダイアログ
	/// </summary>
	public class FormInputBox : Form
	{
		private Label lblPrompt = FormDlg.label("");
		private TextBox txtBInput = new TextBox();

		public FormInputBox()
		{
			txtBInput.Width = 320;
			FormDlg.layout(this, new Control[,] { { lblPrompt, null }, { txtBInput, null } });
		}

		public string strTitle
		{
			get { return Text; }
			set { Text = value; }
		}
		public string strPrompt
		{
			get { return lblPrompt.Text; }
			set { lblPrompt.Text = value; }
		}
		public string strInput
		{
			get { return txtBInput.Text; }
			set { txtBInput.Text = value; }
		}
	}
}
