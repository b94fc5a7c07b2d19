/*
 * Shows a fixed-size modal About box with the program name and the assembly version, closed by a
 * single OK button.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace clut_editor
{
    // バージョン情報: プログラム名とバージョン
    public class FormAbout : Form
    {
        public FormAbout ()
        {
            Text = FormMain_str._CLUT_NAME;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size (240, 96);

            Label lbl = new Label ();
            lbl.SetBounds (12, 12, 216, 40);
            // _About_Version is a format string, with {0} replaced by the version of the running
            // assembly.
            lbl.Text = FormMain_str._CLUT_NAME + "\n" + String.Format (FormMain_str._About_Version, Assembly.GetExecutingAssembly ().GetName ().Version);
            Button btnOk = new Button ();
            btnOk.SetBounds (84, 60, 72, 24);
            btnOk.Text = "OK";
            // Setting DialogResult makes the button close the dialog when it is shown modally.
            btnOk.DialogResult = DialogResult.OK;
            Controls.Add (lbl);
            Controls.Add (btnOk);
            // With the same button as accept and cancel, Enter and Esc both close the box with OK.
            AcceptButton = btnOk;
            CancelButton = btnOk;
        } // constructor
    } // class FormAbout
} // namespace clut_editor
