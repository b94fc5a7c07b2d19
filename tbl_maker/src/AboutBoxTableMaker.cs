/*
 * Builds an About dialog in code rather than in a designer file: a fixed, non-resizable window
 * centred on its parent that shows the application name, the executing assembly's version and a
 * line on what the tool does.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace tbl_maker
{
    /// <summary>
    /// バージョン情報ダイアログ
    /// </summary>
    public class AboutBoxTableMaker : Form
    {
        public AboutBoxTableMaker()
        {
            Text = "About " + FormMain_str._APP_NAME;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size( 320, 130 );

            Label lblInfo = new Label();
            lblInfo.SetBounds( 12, 12, 296, 70 );
            lblInfo.Text = FormMain_str._APP_NAME + "\n"
                + "Version " + Assembly.GetExecutingAssembly().GetName().Version + "\n\n"
                + "Makes a table of DICOM tag values over many files.";

            Button btnOk = new Button();
            btnOk.SetBounds( 233, 95, 75, 23 );
            btnOk.Text = "OK";
            btnOk.DialogResult = DialogResult.OK;

            Controls.Add( lblInfo );
            Controls.Add( btnOk );
            // Enter and Esc both trigger the single OK button, so either key closes the dialog
            // with DialogResult.OK.
            AcceptButton = btnOk;
            CancelButton = btnOk;
        }
    }
}
