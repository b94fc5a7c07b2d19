/*
 * Tool window that turns three play menu items of the owning FormMdi into buttons. Each button
 * copies its item's text, enabled state and, for the two toggle items, check state, and event
 * handlers update these whenever the menu item changes. A click runs the menu item's own click, so
 * the play logic stays in the menu handlers.
 */
using System;
using System.Windows.Forms;

namespace dcm_viewer
{
	/// <summary>
	/// 操作記録(ログ)の再生ウインドウ。FormMdi の再生メニュー（ファイル，開始/停止，一時停止/再開）を
	/// ボタンにして出し，文字・チェック・有効状態はメニューに合わせる。
	/// </summary>
	public class FormPlay : Form
	{
		private FormMdi m_frmMdi;

		public FormPlay(FormMdi frmMdiArg)
		{
			m_frmMdi = frmMdiArg;
			Text = "Play";
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			FlowLayoutPanel flp = new FlowLayoutPanel();
			flp.AutoSize = true;
			// Only the file item becomes a plain button; status and pause become toggle buttons.
			foreach (string strName in new string[] { "menuLogPlayFile", "menuLogPlayStatus", "menuLogPlayPause" }) {
				ToolStripMenuItem tsi = findMenu(strName);
				// A menu item that cannot be found gets no button.
				if (tsi != null) flp.Controls.Add(btnByMenu(tsi, strName != "menuLogPlayFile"));
			}
			Controls.Add(flp);
			FormClosed += FormPlay_FormClosed;
		}

		private ToolStripMenuItem findMenu(string strNameArg)
		{
			// Searches each MenuStrip among the main form's top-level controls.
			foreach (Control ctl in m_frmMdi.Controls) {
				MenuStrip ms = ctl as MenuStrip;
				if (ms == null) continue;
				ToolStripMenuItem tsi = findMenu(ms.Items, strNameArg);
				if (tsi != null) return tsi;
			}
			return null;
		}

		/// <summary>サブメニューまで探す（Mono の Items.Find(name, true) はサブメニューを探さない）</summary>
		private static ToolStripMenuItem findMenu(ToolStripItemCollection itemsArg, string strNameArg)
		{
			foreach (ToolStripItem tsi in itemsArg) {
				ToolStripMenuItem tsmi = tsi as ToolStripMenuItem;
				if (tsmi == null) continue;
				if (tsmi.Name == strNameArg) return tsmi;
				ToolStripMenuItem tsmiSub = findMenu(tsmi.DropDownItems, strNameArg);
				if (tsmiSub != null) return tsmiSub;
			}
			return null;
		}

		/// <summary>メニュー項目と同じ働きのボタン（切替の項目はチェック状態を押し込みで示す）</summary>
		private ButtonBase btnByMenu(ToolStripMenuItem tsiArg, bool isToggleArg)
		{
			ButtonBase btn;
			if (isToggleArg) {
				CheckBox chkB = new CheckBox();
				chkB.Appearance = Appearance.Button;
				// The box never checks itself on click; its state only follows the menu item.
				chkB.AutoCheck = false;
				tsiArg.CheckedChanged += delegate { chkB.Checked = tsiArg.Checked; };
				chkB.Checked = tsiArg.Checked;
				btn = chkB;
			} else {
				btn = new Button();
			}
			btn.AutoSize = true;
			// Ampersands are removed so menu access-key markers do not show on the button.
			btn.Text = tsiArg.Text.Replace("&", "");
			btn.Enabled = tsiArg.Enabled;
			tsiArg.TextChanged += delegate { btn.Text = tsiArg.Text.Replace("&", ""); };
			tsiArg.EnabledChanged += delegate { btn.Enabled = tsiArg.Enabled; };
			btn.Click += delegate {
				try {
					// メニューと同じく，クリックの前にチェックを切り替える
					if (isToggleArg && !tsiArg.CheckOnClick) tsiArg.Checked = !tsiArg.Checked;
					tsiArg.PerformClick();
				} catch (Exception ex) {
					misc.Share.errMsgBox(this, ex);
				}
			};
			return btn;
		}

		/// <summary>利用者が閉じた時はメニューの表示状態も消す（FormMdi の終了処理で閉じる時はそのまま）</summary>
		private void FormPlay_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Only a close by the user while this window is active and is still the main form's
			// play window clears the menu flag.
			if (e.CloseReason == CloseReason.UserClosing && Form.ActiveForm == this && m_frmMdi.frmPlay == this)
				m_frmMdi.isMenuWndPlay = false;
		}
	}
}
