/*
 * Shows a DICOM file's header dump as read-only, unwrapped text filling a 640 by 480 client area,
 * titled with the file's path; the font and colour properties pass straight to the text box.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using dcm_lib;

namespace dcm_viewer
{
	/// <summary>
	/// DICOMヘッダのダンプを表示するウィンドウ
	/// </summary>
	public class FormHeaderDcm : Form
	{
		private TextBox txtBHeader = new TextBox();

		public FormHeaderDcm(dcmFile dfArg)
		{
			txtBHeader.Multiline = true;
			txtBHeader.ReadOnly = true;
			txtBHeader.WordWrap = false;
			txtBHeader.ScrollBars = ScrollBars.Both;
			txtBHeader.Dock = DockStyle.Fill;
			Controls.Add(txtBHeader);
			ClientSize = new Size(640, 480);
			Text = dfArg.strPath;
			StringWriter sw = new StringWriter();
			// 失敗した時はそこまでのダンプにエラーを付けて出す
			if (dfArg.swHeader(sw)) sw.WriteLine(dfArg.strError);
			txtBHeader.Text = sw.ToString();
			// Puts the caret at the start with nothing selected.
			txtBHeader.Select(0, 0);
		}

		public Font font
		{
			get { return txtBHeader.Font; }
			set { txtBHeader.Font = value; }
		}
		public Color colFore
		{
			get { return txtBHeader.ForeColor; }
			set { txtBHeader.ForeColor = value; }
		}
		public Color colBack
		{
			get { return txtBHeader.BackColor; }
			set { txtBHeader.BackColor = value; }
		}
	}
}
