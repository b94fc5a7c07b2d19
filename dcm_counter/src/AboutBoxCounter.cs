/*
 * Builds a small fixed-size dialog in code, with one label and one OK button, titled with the
 * counter name read from the string resources.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace dcm_counter
{
  /// <summary>
  /// About box: the program's name and what it does, closed with OK.
  /// </summary>
  public class AboutBoxCounter : Form
  {
    public AboutBoxCounter()
    {
      Label lblInfo = new Label();
      lblInfo.AutoSize = true;
      lblInfo.Location = new Point(12, 12);
      lblInfo.Text = FormMain_str._COUNTER_NAME + "\n\nCounts the DICOM images of each study\nin a folder tree.";

      Button btnOk = new Button();
      btnOk.Text = "OK";
      // With DialogResult set, clicking OK closes the form when it is shown with ShowDialog.
      btnOk.DialogResult = DialogResult.OK;
      btnOk.SetBounds(197, 90, 75, 23);

      this.Text = "About " + FormMain_str._COUNTER_NAME;
      this.ClientSize = new Size(284, 125);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterParent;
      this.Controls.Add(lblInfo);
      this.Controls.Add(btnOk);
      this.AcceptButton = btnOk;
      // OK is both the accept and the cancel button, so Enter and Esc each close the dialog.
      this.CancelButton = btnOk;
    }
  }
}
