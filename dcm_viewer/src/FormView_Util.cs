/*
 * Handles the Reset menu item by calling resetView and shows any exception in an error message
 * box.
 */
using System;
using System.Windows.Forms;

using misc;

namespace dcm_viewer
{
    public partial class FormView
    {
        private void menuReset_Click(object sender, EventArgs e)
        {
            try
            {
                resetView();
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }
    }
}
