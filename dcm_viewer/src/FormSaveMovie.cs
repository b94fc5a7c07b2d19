/*
 * Dialog for saving an AVI movie: output file, whether to open it afterwards, an optional
 * four-character codec code, frame rate, quality and frame size. Callers fill the properties
 * before showing it and read them back afterwards; the File button lets the path be picked with a
 * save dialog.
 */
using System.Windows.Forms;

namespace dcm_viewer
{
	/// <summary>
	/// 動画(AVI)保存の設定ダイアログ
	/// </summary>
	public class FormSaveMovie : Form
	{
		private TextBox txtBFile = new TextBox();
		private Button btnRef = new Button();
		private CheckBox chkBOpenAfter = new CheckBox();
		private CheckBox chkBCodec = new CheckBox();
		private TextBox txtBCodec = new TextBox();
		private NumericUpDown numFps = new NumericUpDown();
		private NumericUpDown numQuality = new NumericUpDown();
		private NumericUpDown numWid = new NumericUpDown();
		private NumericUpDown numHei = new NumericUpDown();

		public FormSaveMovie()
		{
			Text = "Save movie";
			btnRef.Text = "File...";
			btnRef.Click += btnRef_Click;
			chkBOpenAfter.Text = "Open after saving";
			chkBCodec.Text = "Codec (FourCC)";
			// The codec text box is usable only while the codec box is checked; it starts disabled
			// to match the unchecked box.
			chkBCodec.CheckedChanged += delegate { txtBCodec.Enabled = chkBCodec.Checked; };
			// A FourCC code has at most four characters.
			txtBCodec.MaxLength = 4;
			txtBCodec.Enabled = false;
			// Frame rate runs from 1 to 1000.
			numFps.Minimum = 1; numFps.Maximum = 1000;
			// -1 はコーデックの既定の画質
			numQuality.Minimum = -1; numQuality.Maximum = 10000;
			// Width and height each run from 1 to 10000.
			numWid.Minimum = numHei.Minimum = 1;
			numWid.Maximum = numHei.Maximum = 10000;
			txtBFile.Width = 320;
			FormDlg.layout(this, new Control[,] {
				{ btnRef, txtBFile },
				{ chkBOpenAfter, null },
				{ chkBCodec, txtBCodec },
				{ FormDlg.label("Frames per second"), numFps },
				{ FormDlg.label("Quality (-1: default)"), numQuality },
				{ FormDlg.label("Width"), numWid },
				{ FormDlg.label("Height"), numHei } });
		}

		/// <summary>
		/// Opens the save dialog at the current path and copies the chosen path back only on OK; a
		/// cancel leaves the text unchanged.
		/// </summary>
		private void btnRef_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.Filter = "AVI (*.avi)|*.avi";
			sfd.FileName = txtBFile.Text;
			if (DialogResult.OK == sfd.ShowDialog(this)) txtBFile.Text = sfd.FileName;
			// The dialog is created on every click and disposed here after use.
			sfd.Dispose();
		}

		public string strFilePath
		{
			get { return txtBFile.Text; }
			set { txtBFile.Text = value; }
		}
		public bool isOpenAfter
		{
			get { return chkBOpenAfter.Checked; }
			set { chkBOpenAfter.Checked = value; }
		}
		public bool isUseCodec
		{
			get { return chkBCodec.Checked; }
			set { chkBCodec.Checked = value; }
		}
		/// <summary>
		/// Returned even when isUseCodec is false, so callers must check that flag.
		/// </summary>
		public string strCodec
		{
			get { return txtBCodec.Text; }
			set { txtBCodec.Text = value; }
		}
		public int iFps
		{
			get { return (int)numFps.Value; }
			set { numFps.Value = FormDlg.dec(numFps, value); }
		}
		public int iQuality
		{
			get { return (int)numQuality.Value; }
			set { numQuality.Value = FormDlg.dec(numQuality, value); }
		}
		public int iWid
		{
			get { return (int)numWid.Value; }
			set { numWid.Value = FormDlg.dec(numWid, value); }
		}
		public int iHei
		{
			get { return (int)numHei.Value; }
			set { numHei.Value = FormDlg.dec(numHei, value); }
		}
	}
}
