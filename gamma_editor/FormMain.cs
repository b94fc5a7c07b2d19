/*
 * A small dialog for editing one gamma value. The constructor seeds the number box from gamArg,
 * and every change in it builds a Gamma from the current value and passes it to deVoidGammaApply,
 * so the caller can preview the edit while the dialog is open. The Save button writes that same
 * current value to a chosen *.gamma file through Gamma.saveAs.
 */
using System;
using System.Windows.Forms;
using dcm_setting;
using img_prinerix;

namespace gamma_editor
{
    /// <summary>ガンマを編集するダイアログ: 値が変わる毎に deVoidGammaApply へ渡す. OK の後の値は gamma. 保存は strPathDirGam から</summary>
    public class FormMain : Form
    {
        private NumericUpDown m_numGamma;

        /// <summary>編集中の値を渡す先 (null なら何もしない)</summary>
        public Action<Gamma> deVoidGammaApply;

        /// <summary>ガンマのプリセット (*.gamma) のフォルダ</summary>
        public string strPathDirGam { get; set; }

        public FormMain(Gamma gamArg)
        {
            TableLayoutPanel tlp = new TableLayoutPanel { ColumnCount = 2 };
            DlgCtl.addRow(tlp, "Gamma", m_numGamma = DlgCtl.newNum(0.01m, gamArg.dGamma, 2, () =>
            {
                if (deVoidGammaApply != null) deVoidGammaApply(gamma);
            }));
            Button btnSave = new Button { Text = "Save..." };
            btnSave.Click += btnSave_Click;
            DlgCtl.addRow(tlp, "", btnSave);
            DlgCtl.setDlg(this, "Gamma", tlp, null);
            // With Manual, the dialog opens at whatever Location is set before it is shown, not at
            // a default place.
            StartPosition = FormStartPosition.Manual;
        }

        /// <summary>
        /// Each read builds a new Gamma from the box's decimal value converted to double, so
        /// changes to the returned object do not affect the dialog.
        /// </summary>
        public Gamma gamma { get { return new Gamma((double)m_numGamma.Value); } }

        private void btnSave_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog sfd = new SaveFileDialog { InitialDirectory = strPathDirGam, Filter = "Gamma (*.gamma)|*.gamma" })
            {
                if (DialogResult.OK != sfd.ShowDialog(this)) return;
                string strMsg;
                // saveAs reports a problem through strMsg; a null message means there is nothing
                // to show.
                gamma.saveAs(sfd.FileName, out strMsg);
                if (strMsg != null) MessageBox.Show(this, strMsg);
            }
        }
    }
}
