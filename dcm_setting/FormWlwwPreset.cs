/*
 * Edits a WlwwSetting's presets one modality at a time. The caller sets wlwwSetting, and
 * optionally strModCur, before showing the form. Load fills the modality list and the nine rows.
 * Each modality change first saves the shown rows into the dictionary, and OK saves the current
 * rows again.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using dcm_lib;
using img_prinerix;

namespace dcm_setting
{
    /// <summary>
    /// WlwwSetting のダイアログ: モダリティ (選ぶか書く) 毎に 9 つの見出しと WL/WW. 見出しの空いた後ろの行は持たず, 全て空ならモダリティごと消す.
    /// 編集するのは wlwwSetting そのもの (呼ぶ側が写しを渡す)
    /// </summary>
    public class FormWlwwPreset : Form
    {
        private WlwwSetting m_ws;
        private string m_strModCur;
        // 行が表しているモダリティ (まだ無ければ null)
        private string m_strModRows;
        private ComboBox m_cmbMod;
        private TextBox[] m_atxtCap = new TextBox[9];
        private NumericUpDown[] m_anumWl = new NumericUpDown[9];
        private NumericUpDown[] m_anumWw = new NumericUpDown[9];

        public FormWlwwPreset(string strTitleArg)
        {
            TableLayoutPanel tlp = new TableLayoutPanel { ColumnCount = 4 };
            m_cmbMod = new ComboBox();
            DlgCtl.addRow(tlp, "Modality", m_cmbMod);
            tlp.SetColumnSpan(m_cmbMod, 3);
            DlgCtl.addRow(tlp, "", new Label { Text = "Caption" }, new Label { Text = "WL" }, new Label { Text = "WW" });
            for (int i = 0; i < 9; i++)
                DlgCtl.addRow(tlp, (i + 1).ToString(), m_atxtCap[i] = new TextBox(), m_anumWl[i] = DlgCtl.newNum(-int.MaxValue, 0, 1, null), m_anumWw[i] = DlgCtl.newNum(2, 2, 1, null));
            DlgCtl.setDlg(this, strTitleArg, tlp, storeRows);
            Load += (s, e) =>
            {
                foreach (string strMod in m_ws.dic.Keys) m_cmbMod.Items.Add(strMod);
                m_cmbMod.Text = m_strModCur ?? "default";
                changeMod();
                // The handler is attached after the first changeMod, so setting Text above does
                // not save rows that were never loaded.
                m_cmbMod.TextChanged += (s2, e2) => changeMod();
            };
        }

        public WlwwSetting wlwwSetting { get { return m_ws; } set { m_ws = value; } }

        /// <summary>初めに出すモダリティ (null なら "default")</summary>
        public string strModCur { get { return m_strModCur; } set { m_strModCur = value; } }

        private void changeMod()
        {
            // Rows are saved under the previous modality before being replaced, so edits survive
            // switching; the first call has nothing to save.
            if (m_strModRows != null) storeRows();
            m_strModRows = m_cmbMod.Text;
            List<WlwwItem> ls;
            if (!m_ws.dic.TryGetValue(m_strModRows, out ls)) ls = new List<WlwwItem>();
            for (int i = 0; i < 9; i++)
            {
                // Rows beyond the stored list are shown blank with a default Wlww.
                Wlww wlww = i < ls.Count ? ls[i].wlww : new Wlww();
                m_atxtCap[i].Text = i < ls.Count ? ls[i].strCaption : "";
                m_anumWl[i].Value = (decimal)wlww.dWl;
                m_anumWw[i].Value = (decimal)wlww.dWw;
            }
        }

        private void storeRows()
        {
            List<WlwwItem> ls = new List<WlwwItem>();
            for (int i = 0; i < 9; i++)
                ls.Add(new WlwwItem(m_atxtCap[i].Text, new Wlww((double)m_anumWl[i].Value, (double)m_anumWw[i].Value)));
            while (0 < ls.Count && ls[ls.Count - 1].strCaption.Length < 1) ls.RemoveAt(ls.Count - 1);
            if (0 < ls.Count) m_ws.dic[m_strModRows] = ls;
            else m_ws.dic.Remove(m_strModRows);
        }
    }
}
