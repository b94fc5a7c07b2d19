/*
 * Comment dialog whose parts, a caption, a slider paired with a numeric box and a text box, are
 * chosen by the shared settings; build lays them out again whenever the Settings... dialog is
 * accepted, and callers read decVal and strVal afterwards.
 */
using System;
using System.Windows.Forms;

namespace dcm_viewer
{
	/// <summary>
	/// 描いた図形へのコメント入力ダイアログ（表示する文，スライドの数値，テキスト欄は FormDrawDlgCfg で設定）
	/// </summary>
	public class FormDrawDlg : Form
	{
		private Properties.Settings appSetting = Properties.Settings.Default;
		private TrackBar trkSlide;
		private NumericUpDown numSlide;
		private TextBox txtBVal;

		public FormDrawDlg()
		{
			Text = "Comment";
			build();
		}

		/// <summary>設定に従ってコントロールを並べ直す</summary>
		private void build()
		{
			Controls.Clear();
			Label lblText = FormDlg.label(appSetting.isDrawCommentText ? appSetting.strDrawCommentText : "");
			lblText.MaximumSize = new System.Drawing.Size(400, 0);
			numSlide = null;
			trkSlide = null;
			if (appSetting.isDrawCommentSlide) {
				numSlide = new NumericUpDown();
				numSlide.DecimalPlaces = (int)appSetting.decDrawCommentSlideDecPlace;
				numSlide.Minimum = appSetting.decDrawCommentSlideMin;
				numSlide.Maximum = appSetting.decDrawCommentSlideMax;
				numSlide.Increment = (decimal)Math.Pow(10, -numSlide.DecimalPlaces);
				numSlide.Value = Math.Max(numSlide.Minimum, Math.Min(numSlide.Maximum, appSetting.decDrawCommentSlideVal));
				trkSlide = new TrackBar();
				trkSlide.TickStyle = TickStyle.None;
				// One track position per increment, capped at 10000: range 0 to 5 with 2 places
				// gives 500 positions, while range 0 to 1000 with 2 places gives 10000, one per
				// 0.1.
				trkSlide.Maximum = (int)Math.Min(10000, (numSlide.Maximum - numSlide.Minimum) / numSlide.Increment);
				trkSlide.Value = iTrk(numSlide.Value);
				trkSlide.Scroll += delegate {
					// Maps the position back linearly and rounds to the shown places; the divisor
					// is kept at 1 when the bar has 0 positions.
					numSlide.Value = Math.Round(numSlide.Minimum + (numSlide.Maximum - numSlide.Minimum) * trkSlide.Value / Math.Max(1, trkSlide.Maximum), numSlide.DecimalPlaces);
				};
				// Setting TrackBar.Value from code does not raise Scroll, so the two handlers do
				// not call each other in a loop.
				numSlide.ValueChanged += delegate { trkSlide.Value = iTrk(numSlide.Value); };
			}
			txtBVal = appSetting.isDrawCommentTxtB ? new TextBox() : null;
			Button btnCfg = new Button();
			btnCfg.Text = "Settings...";
			btnCfg.Click += btnCfg_Click;
			FormDlg.layout(this, new Control[,] { { lblText, null }, { trkSlide, numSlide }, { txtBVal, null }, { btnCfg, null } });
			if (txtBVal != null) ActiveControl = txtBVal;
		}

		private int iTrk(decimal decArg)
		{
			decimal decRange = numSlide.Maximum - numSlide.Minimum;
			// Truncates: range 0 to 5, 500 positions and value 1.23 give 123; an empty or inverted
			// range gives 0.
			return decRange <= 0 ? 0 : (int)((decArg - numSlide.Minimum) * trkSlide.Maximum / decRange);
		}

		private void btnCfg_Click(object sender, EventArgs e)
		{
			FormDrawDlgCfg frm = new FormDrawDlgCfg();
			if (DialogResult.OK == frm.ShowDialog(this)) {
				appSetting.Save();
				// Rebuilding makes new controls, so slider and text entered before opening
				// Settings are reset.
				build();
			}
			frm.Dispose();
		}

		/// <summary>スライドの値（スライドを出さない時は Decimal.MinValue）</summary>
		public decimal decVal
		{
			get { return numSlide == null ? Decimal.MinValue : numSlide.Value; }
		}
		/// <summary>入力されたテキスト（テキスト欄を出さない時や空の時は null）</summary>
		public string strVal
		{
			get { return txtBVal == null || txtBVal.Text.Length == 0 ? null : txtBVal.Text; }
		}
	}
}
