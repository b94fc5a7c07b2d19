namespace dcm_viewer
{
    public partial class FormMdi : System.Windows.Forms.Form
    {
        private void notifyIcon_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.Visible = true;
        }

        private void menuNofityOpenFile_Click(object sender, System.EventArgs e)
        {
            this.Visible = true;
            menuReadDcmFile_Click(sender, e);
        }

        private void menuNotifyOpenFolder_Click(object sender, System.EventArgs e)
        {
            this.Visible = true;
            menuReadStudyDir_Click(sender, e);
        }

        private void menuNotifyShow_Click(object sender, System.EventArgs e)
        {
            this.Visible = true;
        }

        private void menuNotifyTop_Click(object sender, System.EventArgs e)
        {
            this.Visible = true;
            try
            {
                this.setWndTop(!this.menuWndTop.Checked);   
            }
            catch (System.Exception eo)
            {
                misc.Share.errMsgBox(this, eo);
            }
        }

        private void menuNotifyResi_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.setResi(!this.menuIniResi.Checked);
            }
            catch (System.Exception eo)
            {
                misc.Share.errMsgBox(this, eo);
            }
        }

        private void menuNotifyExit_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.exitApp();
            }
            catch (System.Exception eo)
            {
                misc.Share.errMsgBox(this, eo);
            }
        }

        private void btnEsc_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.WindowState = System.Windows.Forms.FormWindowState.Normal;
            }
            catch (System.Exception eo)
            {
                misc.Share.errMsgBox(this, eo);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
