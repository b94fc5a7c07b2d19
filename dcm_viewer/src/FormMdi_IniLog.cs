/*
 * Settings menu handlers for log recording and playback. Flag items copy their Checked state into
 * appSetting and save, and the two folder items let the user pick a directory that is stored only
 * when the dialog returns OK. None of these handlers applies anything to the running session, and
 * each reports exceptions through misc.Share.errMsgBox.
 */
using System;
using System.Windows.Forms;

namespace dcm_viewer {
    public partial class FormMdi : Form {
        #region log_rec
        /// <summary>
        /// Records only the designation flag for the log recording folder.
        /// </summary>
        private void menuIniLogRecDirDesig_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniLogRecDirDesig = this.menuIniLogRecDirDesig.Checked;
                this.appSetting.Save();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        /// <summary>
        /// Lets the user choose the log recording folder; strIniLogRecDir changes and is saved only
        /// on OK.
        /// </summary>
        private void menuIniLogRecDirDlg_Click(object sender, EventArgs e) {
            try {
                FolderBrowserDialog fbd = new FolderBrowserDialog();
                fbd.Description = FormMdi_str.menuIniLogRecDirDlg_Click_Description;
                // The dialog starts at whatever misc.MyPath.strPathDirExistUp returns for the
                // stored folder, called with false as its second argument.
                fbd.SelectedPath = misc.MyPath.strPathDirExistUp( this.appSetting.strIniLogRecDir, false );
                if( System.Windows.Forms.DialogResult.OK == fbd.ShowDialog( this ) ) {
                    this.appSetting.strIniLogRecDir = fbd.SelectedPath;
                    this.appSetting.Save();
                }
                // Reached on both the OK and the cancel path, so the dialog is disposed either way
                // unless an exception was thrown.
                fbd.Dispose();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        #endregion log_rec

        #region log_play
        /// <summary>
        /// Records only the designation flag for the playback window size and position.
        /// </summary>
        private void menuIniLogPlayWndSzPosDesig_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniLogPlayWndSzPosDesig = this.menuIniLogPlayWndSzPosDesig.Checked;
                this.appSetting.Save();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        /// <summary>
        /// Stores the playback window size/position on/off state without applying it now.
        /// </summary>
        private void menuIniLogPlayWndSzPosOnOff_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniLogPlayWndSzPosOnOff = this.menuIniLogPlayWndSzPosOnOff.Checked;
                this.appSetting.Save();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }

        /// <summary>
        /// Records only the designation flag for the lossless playback option.
        /// </summary>
        private void menuIniLogPlayLosslessDesig_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniLogPlayLosslessDesig = this.menuIniLogPlayLosslessDesig.Checked;
                this.appSetting.Save();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        /// <summary>
        /// Stores the lossless playback on/off state without applying it now.
        /// </summary>
        private void menuIniLogPlayLosslessOnOff_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniLogPlayLosslessOnOff = this.menuIniLogPlayLosslessOnOff.Checked;
                this.appSetting.Save();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }

        /// <summary>
        /// Records only the designation flag for the log playback folder.
        /// </summary>
        private void menuIniLogPlayDirDesig_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniLogPlayDirDesig = this.menuIniLogPlayDirDesig.Checked;
                this.appSetting.Save();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        /// <summary>
        /// Same pattern as the recording folder item, but reads and writes strIniLogPlayDir and
        /// uses its own dialog description.
        /// </summary>
        private void menuIniLogPlayDirDlg_Click(object sender, EventArgs e) {
            try {
                FolderBrowserDialog fbd = new FolderBrowserDialog();
                fbd.Description = FormMdi_str.menuIniLogPlayDirDlg_Click_Description;
                fbd.SelectedPath = misc.MyPath.strPathDirExistUp( this.appSetting.strIniLogPlayDir, false );
                if( System.Windows.Forms.DialogResult.OK == fbd.ShowDialog( this ) ) {
                    this.appSetting.strIniLogPlayDir = fbd.SelectedPath;
                    this.appSetting.Save();
                }
                fbd.Dispose();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        #endregion log_play
    }
}
