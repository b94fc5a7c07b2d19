/*
 * A dialog for editing a display combination: window level and width, gamma, inversion and a
 * colour lookup table. Every change to a box or the checkbox, and every successful table load,
 * builds a new Combi from the current controls and passes it to deleVoidCombiApply, so the caller
 * can preview before OK.
 */
using System;
using System.Windows.Forms;
using common_config;
using dcm_lib;
using dcm_setting;
using img_prinerix;

namespace combi_editor
{
    /// <summary>
    /// 表示の組合せ (WL/WW, 反転, ガンマ, CLUT) を編集するダイアログ: 変わる毎に deleVoidCombiApply へ渡す. OK の後の値は combi.
    /// CLUT は Conf.strDirClut のファイルから読む
    /// </summary>
    public class FormMain : Form
    {
        private NumericUpDown m_numWl;
        private NumericUpDown m_numWw;
        private NumericUpDown m_numGamma;
        private CheckBox m_chkInv;
        /// <summary>
        /// Starts as the table given by the caller and is replaced only by a load that succeeds.
        /// </summary>
        private Clut m_clut;
        private Label m_lblMsg;

        /// <summary>編集中の値を渡す先 (null なら何もしない)</summary>
        public Action<Combi> deleVoidCombiApply;

        public FormMain(Wlww wlwwArg, bool isInvArg, Gamma gamArg, Clut clutArg)
        {
            m_clut = clutArg;
            TableLayoutPanel tlp = new TableLayoutPanel { ColumnCount = 2 };
            DlgCtl.addRow(tlp, "WL", m_numWl = DlgCtl.newNum(-int.MaxValue, wlwwArg.dWl, 1, apply));
            DlgCtl.addRow(tlp, "WW", m_numWw = DlgCtl.newNum(2, wlwwArg.dWw, 1, apply));
            DlgCtl.addRow(tlp, "Gamma", m_numGamma = DlgCtl.newNum(0.01m, gamArg.dGamma, 2, apply));
            m_chkInv = new CheckBox { Text = "Invert", Checked = isInvArg, AutoSize = true };
            m_chkInv.CheckedChanged += (s, e) => apply();
            DlgCtl.addRow(tlp, "", m_chkInv);
            Button btnClut = new Button { Text = "Load..." };
            btnClut.Click += btnClut_Click;
            DlgCtl.addRow(tlp, "CLUT", btnClut);
            DlgCtl.addRow(tlp, null, m_lblMsg = new Label { AutoSize = true });
            tlp.SetColumnSpan(m_lblMsg, 2);
            DlgCtl.setDlg(this, "Combination", tlp, null);
            // With Manual, Windows Forms uses the Location property as it is set, rather than
            // choosing its own starting position.
            StartPosition = FormStartPosition.Manual;
        }

        /// <summary>ダイアログに出す説明</summary>
        public string strMsg
        {
            get { return m_lblMsg.Text; }
            // The dialog is refitted after the text changes so that a longer or shorter message is
            // not cut off.
            set { m_lblMsg.Text = value; DlgCtl.fit(this); }
        }

        public Combi combi
        {
            // Each read makes a new Combi from the current control values, converting the decimal
            // box values to double.
            get { return new Combi(new Wlww((double)m_numWl.Value, (double)m_numWw.Value), m_chkInv.Checked, new Gamma((double)m_numGamma.Value), m_clut); }
        }

        private void apply()
        {
            if (deleVoidCombiApply != null) deleVoidCombiApply(combi);
        }

        private void btnClut_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog { InitialDirectory = Conf.strDirClut, Filter = "CLUT (*.clut)|*.clut|All files|*.*" })
            {
                // Cancelling the file dialog leaves the current table and sends nothing.
                if (DialogResult.OK != ofd.ShowDialog(this)) return;
                string strErr;
                Clut clut = Clut.loadFromFile(ofd.FileName, out strErr);
                // On a failed load the previous table is kept and the loader's error text is
                // shown.
                if (clut == null)
                {
                    MessageBox.Show(this, strErr);
                    return;
                }
                m_clut = clut;
                apply();
            }
        }
    }
}
