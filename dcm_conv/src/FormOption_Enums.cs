/*
 * Part of the options form: declares three nested option enums and two checkbox handlers that
 * switch their paired text boxes on and off and mark the form as changed.
 */
using System;
using System.Windows.Forms;

namespace dcm_conv
{
    public partial class FormOption : Form
    {

        /// <summary>
        /// Explicit values pin each member's integer, so reordering or inserting members does not
        /// change existing numbers.
        /// </summary>
        public enum DateType
        {
            none = 0,
            shiftAll = 1,
            shiftById = 2,
            indivi = 3
        }

        public enum IdType
        {
            overwrite = 0,
            add = 1,
            subtr = 2
        }

        public enum UidType
        {
            none = 0,
            same = 1,
            add = 2,
            create = 3,
            replace = 4
        }

        private void chkBSeName_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Set on every toggle, so checking and then unchecking still leaves the form
                // marked as changed.
                isDirty = true;
                txtBSeName.Enabled = chkBSeName.Checked;
                if (txtBSeName.Enabled)
                {
                    // Focus moves only when the box is enabled, since a disabled box cannot take
                    // focus.
                    txtBSeName.Focus();
                }
            }
            catch (Exception ex)
            {
                FormMain.errMsgBox(this, ex);
            }
        }

        private void chkBProtoName_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                isDirty = true;
                txtBProtoName.Enabled = chkBProtoName.Checked;
                if (txtBProtoName.Enabled)
                {
                    txtBProtoName.Focus();
                }
            }
            catch (Exception ex)
            {
                FormMain.errMsgBox(this, ex);
            }
        }
    }
}
