using System.Drawing;
using System.Windows.Forms;

namespace dcm_viewer {
    /// <summary>
    /// Start-up splash: a plain box with the product name, shown by Program and closed by FormMdi.
    /// </summary>
    public class FormSplash : Form {
        private static FormSplash sm_frm;

        public static void ShowSplash() {
            sm_frm = new FormSplash();
            sm_frm.FormBorderStyle = FormBorderStyle.None;
            sm_frm.StartPosition = FormStartPosition.CenterScreen;
            sm_frm.ShowInTaskbar = false;
            sm_frm.Size = new Size(320, 80);
            sm_frm.Controls.Add(new Label { Text = Application.ProductName, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            sm_frm.Show();
            sm_frm.Refresh();
        }

        public static void CloseSplash() {
            if (sm_frm == null) return;
            sm_frm.Close();
            sm_frm = null;
        }
    }
}
