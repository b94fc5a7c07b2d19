/*
 * Shows the viewer name and the assembly version in a small dialog.
 */
using System.Reflection;
using System.Windows.Forms;

namespace dcm_viewer
{
	/// <summary>
	/// バージョン情報のダイアログ
	/// </summary>
	public class AboutBoxViewer : Form
	{
		public AboutBoxViewer()
		{
			Assembly asm = Assembly.GetExecutingAssembly();
			Text = "About " + FormMdi_str._VIEWER_NAME;
			FormDlg.layout(this, new Control[,] {
				{ FormDlg.label(FormMdi_str._VIEWER_NAME), null },
				{ FormDlg.label("Version " + asm.GetName().Version), null } });
			// Esc uses the same button as Enter, whatever AcceptButton holds at this point.
			CancelButton = AcceptButton;
		}
	}
}
