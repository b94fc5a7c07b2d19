/*
 * Builds the settings dialogs from a table plus a bottom OK/Cancel row. Callers create a
 * TableLayoutPanel, fill it with addRow, newNum or addCmbs, and call setDlg last. setDlg docks the
 * table and the buttons and sizes the form through fit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace dcm_setting
{
    /// <summary>設定ダイアログと編集ダイアログ (wlww_editor, gamma_editor, combi_editor) の共通の部品</summary>
    internal static class DlgCtl
    {
        /// <summary>修飾キーの行の見出し (DragSetting, WheelSetting の Ctrl*2 + Shift の順)</summary>
        internal static readonly string[] ASTR_MOD = { "-", "Shift", "Ctrl", "Ctrl+Shift" };

        /// <summary>frmArg に上の表と下の OK / キャンセル を置いて大きさを合わせる. OK で actOkArg</summary>
        internal static void setDlg(Form frmArg, string strTitleArg, TableLayoutPanel tlpArg, Action actOkArg)
        {
            FlowLayoutPanel flp = new FlowLayoutPanel();
            // Right-to-left flow puts the first button added, Cancel, at the right edge, with OK
            // to its left.
            flp.FlowDirection = FlowDirection.RightToLeft;
            flp.AutoSize = true;
            flp.Dock = DockStyle.Bottom;
            // Esc goes to Cancel. Both buttons carry a DialogResult, so a modal form closes with
            // that result after the click.
            frmArg.CancelButton = newBtn(flp, "Cancel", DialogResult.Cancel);
            Button btnOk = newBtn(flp, "OK", DialogResult.OK);
            // actOkArg runs only on OK, so whatever it writes is left untouched on Cancel.
            if (actOkArg != null) btnOk.Click += (s, e) => actOkArg();
            frmArg.AcceptButton = btnOk;
            tlpArg.AutoSize = true;
            tlpArg.Dock = DockStyle.Top;
            frmArg.Controls.Add(tlpArg);
            frmArg.Controls.Add(flp);
            frmArg.Text = strTitleArg;
            frmArg.FormBorderStyle = FormBorderStyle.FixedDialog;
            frmArg.MaximizeBox = frmArg.MinimizeBox = frmArg.ShowInTaskbar = false;
            frmArg.StartPosition = FormStartPosition.CenterParent;
            fit(frmArg);
        }

        private static Button newBtn(Control ctlArg, string strTextArg, DialogResult drArg)
        {
            Button btn = new Button();
            btn.Text = strTextArg;
            btn.DialogResult = drArg;
            ctlArg.Controls.Add(btn);
            return btn;
        }

        /// <summary>上下に積んだ表とボタンの並びが入る大きさにする (説明を変えた時にも)</summary>
        internal static void fit(Form frmArg)
        {
            // Width is the widest control but at least 260; height is the sum of preferred
            // heights. A 300×200 table and a 170×30 button row give 300×230.
            Size sz = new Size(260, 0);
            foreach (Control ctl in frmArg.Controls)
                sz = new Size(Math.Max(sz.Width, ctl.PreferredSize.Width), sz.Height + ctl.PreferredSize.Height);
            frmArg.ClientSize = sz;
        }

        /// <summary>数の入力 (小数 iDecArg 桁, decMinArg 以上, 小数 2 桁なら 0.1 ずつ他は 1 ずつ). 値が変わると actArg</summary>
        internal static NumericUpDown newNum(decimal decMinArg, double dValArg, int iDecArg, Action actArg)
        {
            NumericUpDown num = new NumericUpDown();
            num.DecimalPlaces = iDecArg;
            // Zero or one decimal places step by 1; two or more step by 0.1.
            num.Increment = iDecArg < 2 ? 1m : 0.1m;
            num.Minimum = decMinArg;
            num.Maximum = int.MaxValue;
            // A starting value below the minimum is raised to it.
            num.Value = Math.Max(decMinArg, (decimal)dValArg);
            if (actArg != null) num.ValueChanged += (s, e) => actArg();
            return num;
        }

        /// <summary>tlpArg の次の行に見出し (null なら無し) と actlArg を左から置く</summary>
        internal static void addRow(TableLayoutPanel tlpArg, string strCaptionArg, params Control[] actlArg)
        {
            // RowCount++ yields the old count, so the new row's index equals the row total before
            // the call.
            int iRow = tlpArg.RowCount++;
            int iCol = 0;
            // A null caption puts the first control in column 0, while "" still takes column 0
            // with an empty label.
            if (strCaptionArg != null)
                tlpArg.Controls.Add(new Label { Text = strCaptionArg, AutoSize = true, Anchor = AnchorStyles.Left }, iCol++, iRow);
            foreach (Control ctl in actlArg) tlpArg.Controls.Add(ctl, iCol++, iRow);
        }

        /// <summary>
        /// tlpArg (列 astrColArg.Length + 1) に 列 astrColArg, 行 ASTR_MOD の 列挙 typeEnumArg の名前を選ぶ欄を並べる
        /// (欄 iCol*4 + iRow の値が aiArg[iCol*4 + iRow]). 名前は宣言の順で値 0, 1, ... となるもの (後の別名は出さない)
        /// </summary>
        internal static ComboBox[] addCmbs(TableLayoutPanel tlpArg, string[] astrColArg, Type typeEnumArg, int[] aiArg)
        {
            List<string> lsName = new List<string>();
            foreach (FieldInfo fi in typeEnumArg.GetFields(BindingFlags.Public | BindingFlags.Static))
                if ((int)fi.GetValue(null) == lsName.Count) lsName.Add(fi.Name);
            addRow(tlpArg, "", Array.ConvertAll(astrColArg, s => (Control)new Label { Text = s, AutoSize = true }));
            ComboBox[] acmb = new ComboBox[aiArg.Length];
            // The four rows in ASTR_MOD order make the row index equal Ctrl*2 + Shift.
            for (int iRow = 0; iRow < 4; iRow++)
            {
                Control[] actl = new Control[astrColArg.Length];
                for (int iCol = 0; iCol < astrColArg.Length; iCol++)
                {
                    ComboBox cmb = new ComboBox();
                    cmb.DropDownStyle = ComboBoxStyle.DropDownList;
                    cmb.Items.AddRange(lsName.ToArray());
                    // Index iCol*4 + iRow matches DragSetting's button*4 + Ctrl*2 + Shift; Middle
                    // with Ctrl is 1*4 + 2 = 6. aiArg must hold columns × 4 values, each a valid
                    // name index.
                    cmb.SelectedIndex = aiArg[iCol * 4 + iRow];
                    actl[iCol] = acmb[iCol * 4 + iRow] = cmb;
                }
                addRow(tlpArg, ASTR_MOD[iRow], actl);
            }
            return acmb;
        }
    }
}
