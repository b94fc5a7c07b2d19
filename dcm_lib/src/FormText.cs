/*
 * Shows text in a resizable, read-only, monospaced box that scrolls both ways. Assigning txtHeader
 * replaces the whole content and puts the caret back at the start.
 */
using System.Drawing;
using System.Windows.Forms;

namespace dcm_lib {
    /// <summary>
    /// テキスト(ヘッダダンプ等)を表示するウィンドウ
    /// </summary>
    public class FormText : Form {
        private TextBox m_txtB;

        public FormText() {
            m_txtB = new TextBox();
            m_txtB.Multiline = true;
            m_txtB.ReadOnly = true;
            // Word wrap is off and both scroll bars are on, so long dump lines keep their columns
            // and scroll sideways instead of folding.
            m_txtB.WordWrap = false;
            m_txtB.ScrollBars = ScrollBars.Both;
            m_txtB.Dock = DockStyle.Fill;
            m_txtB.Font = new Font(FontFamily.GenericMonospace, 9);
            Controls.Add(m_txtB);
            ClientSize = new Size(640, 480);
        }

        /// <summary>表示するテキスト</summary>
        public string txtHeader {
            get { return m_txtB.Text; }
            // Select(0, 0) leaves the caret at the first character with nothing selected after
            // each new text.
            set { m_txtB.Text = value; m_txtB.Select(0, 0); }
        }
    }
}
