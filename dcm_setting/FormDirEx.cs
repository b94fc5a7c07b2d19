/*
 * Edits the folder names to skip and a skip-hidden flag. OK has no action of its own, so the
 * caller sets the properties, shows the form and reads them back.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace dcm_setting
{
    /// <summary>フォルダを開く時に飛ばすフォルダ名 (1 行に 1 つ) と, 隠しフォルダを飛ばすかのダイアログ</summary>
    public class FormDirEx : Form
    {
        private static readonly string[] ASTR_DEF = { "$RECYCLE.BIN", "System Volume Information" };

        private TextBox m_txtName;
        private CheckBox m_chkHidden;

        public FormDirEx()
        {
            TableLayoutPanel tlp = new TableLayoutPanel { ColumnCount = 1 };
            m_txtName = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Width = 300, Height = 150 };
            m_chkHidden = new CheckBox { Text = "Skip hidden folders", AutoSize = true };
            // The caption row has no control and the text box and checkbox rows have no caption,
            // so everything sits in the single column.
            DlgCtl.addRow(tlp, "Folder names to skip, one a line");
            DlgCtl.addRow(tlp, null, m_txtName);
            DlgCtl.addRow(tlp, null, m_chkHidden);
            DlgCtl.setDlg(this, "Skipped folders", tlp, null);
        }

        /// <summary>既定の名前 (ごみ箱, システムのフォルダ) を足す</summary>
        public void addDefault()
        {
            // Appends to the current lines without removing names already present.
            astrNameEx = astrNameEx.Concat(ASTR_DEF).ToArray();
        }

        public string[] astrNameEx
        {
            // Blank lines are dropped; lines containing only spaces are kept.
            get { return Array.FindAll(m_txtName.Lines, s => 0 < s.Length); }
            set { m_txtName.Lines = value; }
        }

        public bool isHiddenEx { get { return m_chkHidden.Checked; } set { m_chkHidden.Checked = value; } }
    }
}
