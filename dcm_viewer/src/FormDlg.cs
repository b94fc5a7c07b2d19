/*
 * Builds the small fixed-size settings dialogs: layout puts caller-made controls into a two-column
 * table with an OK/Cancel row under it and sizes the form to fit, label makes the captions for the
 * left column, and dec clamps a double to a NumericUpDown's range before it is assigned.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace dcm_viewer
{
	/// <summary>
	/// 小さな設定ダイアログの共通部品（コントロールの行を並べ，OK/キャンセルを付ける）
	/// </summary>
	internal static class FormDlg
	{
		/// <summary>
		/// 2列の行を並べて下にOKとキャンセルを置き，固定サイズのダイアログにする。
		/// null のセルは空き，1列目だけの行は2列に広げる。
		/// </summary>
		public static void layout(Form frmArg, Control[,] actlArg)
		{
			TableLayoutPanel tlp = new TableLayoutPanel();
			tlp.ColumnCount = 2;
			tlp.AutoSize = true;
			tlp.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tlp.Padding = new Padding(6);
			// 列の幅はそこに置くコントロールが入る幅（2列に広げた行は1列目に数える）。
			// Mono の TableLayoutPanel は広げたコントロールを列幅に数えず，全行が広げた行なら両列とも幅0にする。
			int[] aiWid = new int[2];
			for (int i = 0; i < actlArg.GetLength(0); i++) {
				for (int j = 0; j < 2; j++) {
					Control ctl = actlArg[i, j];
					if (ctl == null) continue;
					// Non-label controls get at least 160 pixels, so boxes with a small default
					// width still have room for their text.
					if (!(ctl is Label)) ctl.Width = Math.Max(ctl.Width, 160);
					tlp.Controls.Add(ctl, j, i);
					// Each column keeps the widest need seen so far: an up-down widened to 160
					// with margins of 3 on each side needs 166.
					aiWid[j] = Math.Max(aiWid[j], Math.Max(ctl.Width, ctl.PreferredSize.Width) + ctl.Margin.Horizontal);
					if (j == 0 && actlArg[i, 1] == null) tlp.SetColumnSpan(ctl, 2);
				}
			}
			Button btnOk = new Button();
			btnOk.Text = "OK";
			btnOk.DialogResult = DialogResult.OK;
			Button btnCan = new Button();
			btnCan.Text = "Cancel";
			btnCan.DialogResult = DialogResult.Cancel;
			FlowLayoutPanel flp = new FlowLayoutPanel();
			flp.AutoSize = true;
			// OK とキャンセルは1行（Mono は幅ちょうどの列で折り返す）
			flp.WrapContents = false;
			flp.Anchor = AnchorStyles.Right;
			flp.Controls.Add(btnOk);
			flp.Controls.Add(btnCan);
			tlp.Controls.Add(flp, 0, actlArg.GetLength(0));
			tlp.SetColumnSpan(flp, 2);
			// Column 0 alone is widened to fit the button panel, and the absolute styles then fix
			// both columns at the measured widths.
			aiWid[0] = Math.Max(aiWid[0], flp.PreferredSize.Width + flp.Margin.Horizontal);
			tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, aiWid[0]));
			tlp.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, aiWid[1]));
			frmArg.Controls.Add(tlp);
			frmArg.AcceptButton = btnOk;
			frmArg.CancelButton = btnCan;
			frmArg.AutoSize = true;
			frmArg.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			frmArg.FormBorderStyle = FormBorderStyle.FixedDialog;
			frmArg.MaximizeBox = false;
			frmArg.MinimizeBox = false;
			frmArg.ShowInTaskbar = false;
			frmArg.StartPosition = FormStartPosition.CenterParent;
		}

		public static Label label(string strArg)
		{
			Label lbl = new Label();
			lbl.Text = strArg;
			lbl.AutoSize = true;
			lbl.Anchor = AnchorStyles.Left;
			return lbl;
		}

		/// <summary>NumericUpDown の範囲に収めた値</summary>
		public static decimal dec(NumericUpDown numArg, double dArg)
		{
			// Example: with range 0 to 1000, 1234.5 gives 1000 and -2 gives 0; a NaN or infinite
			// double throws OverflowException in the decimal cast before any clamping.
			return Math.Max(numArg.Minimum, Math.Min(numArg.Maximum, (decimal)dArg));
		}
	}
}
