/*
 * Dialog for a WL/WW pair: two numeric fields start at the given values, and each change to either
 * is sent at once as a new Wlww to deVoidAppWlww when that is set. wlww reads the pair back from
 * the fields, so after OK it holds whatever they show.
 */
using System;
using System.Windows.Forms;
using dcm_lib;
using dcm_setting;

namespace wlww_editor
{
    /// <summary>WL/WW を編集するダイアログ: 値が変わる毎に deVoidAppWlww へ渡す. OK の後の値は wlww</summary>
    public class FormMain : Form
    {
        private NumericUpDown m_numWl;
        private NumericUpDown m_numWw;

        /// <summary>編集中の値を渡す先 (null なら何もしない)</summary>
        public Action<Wlww> deVoidAppWlww;

        public FormMain(Wlww wlwwArg)
        {
            TableLayoutPanel tlp = new TableLayoutPanel { ColumnCount = 2 };
            DlgCtl.addRow(tlp, "WL", m_numWl = DlgCtl.newNum(-int.MaxValue, wlwwArg.dWl, 1, apply));
            DlgCtl.addRow(tlp, "WW", m_numWw = DlgCtl.newNum(2, wlwwArg.dWw, 1, apply));
            DlgCtl.setDlg(this, "WL/WW", tlp, null);
            StartPosition = FormStartPosition.Manual;
        }

        public Wlww wlww { get { return new Wlww((double)m_numWl.Value, (double)m_numWw.Value); } }

        private void apply()
        {
            if (deVoidAppWlww != null) deVoidAppWlww(wlww);
        }
    }
}
