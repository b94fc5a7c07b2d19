/*
 * Settings and help menu handlers for the main MDI form. Window option items store their Checked
 * state into appSetting and save; of these only the top-most option also applies itself through
 * setWndTop, and only when checkApplyAtOnce returns false. Language items save a language code and
 * tell the user it takes effect at the next start, the resident item drives the tray icon and both
 * resident menu items through setResi, and preference items launch helper programs or export and
 * import the settings as an ini file. Help items show the about box or open the guide file, and
 * every click handler reports exceptions through misc.Share.errMsgBox.
 */
using System;
using System.Windows.Forms;

namespace dcm_viewer {
    public partial class FormMdi : Form {
        #region wnd_play
        /// <summary>
        /// Records only the designation flag for the play window.
        /// </summary>
        private void menuIniWndPlayDesig_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniWndPlayDesig = this.menuIniWndPlayDesig.Checked;
                this.appSetting.Save();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        /// <summary>
        /// OnOff items only persist the value; nothing here changes a window that is already open.
        /// </summary>
        private void menuIniWndPlayOnOff_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniWndPlayOnOff = this.menuIniWndPlayOnOff.Checked;
                this.appSetting.Save();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        #endregion wnd_play

        #region wnd_clock
        /// <summary>
        /// Records only the designation flag for the clock window.
        /// </summary>
        private void menuIniWndClockDesig_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniWndClockDesig = this.menuIniWndClockDesig.Checked;
                this.appSetting.Save();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        /// <summary>
        /// Stores the clock window on/off state without applying it now.
        /// </summary>
        private void menuIniWndClockOnOff_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniWndClockOnOff = this.menuIniWndClockOnOff.Checked;
                this.appSetting.Save();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        #endregion wnd_clock

        #region wnd_memory
        /// <summary>
        /// Records only the designation flag for the memory window.
        /// </summary>
        private void menuIniWndMemoryDesig_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniWndMemoryDesig = this.menuIniWndMemoryDesig.Checked;
                this.appSetting.Save();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        /// <summary>
        /// Stores the memory window on/off state without applying it now.
        /// </summary>
        private void menuIniWndMemoryOnOff_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniWndMemoryOnOff = this.menuIniWndMemoryOnOff.Checked;
                this.appSetting.Save();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        #endregion wnd_memory

        #region wnd_top
        /// <summary>
        /// Records only the designation flag for the top-most window option.
        /// </summary>
        private void menuIniWndTopDesig_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniWndTopDesig = this.menuIniWndTopDesig.Checked;
                this.appSetting.Save();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        /// <summary>
        /// Stores the top-most state and, unless checkApplyAtOnce returns true, applies it at once
        /// through setWndTop.
        /// </summary>
        private void menuIniWndTopOnOff_Click(object sender, EventArgs e) {
            try {
                this.appSetting.isIniWndTopOnOff = this.menuIniWndTopOnOff.Checked;
                this.appSetting.Save();
                if( this.checkApplyAtOnce() ) { return; }
                this.setWndTop( this.menuIniWndTopOnOff.Checked );
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }

        /// <summary>
        /// Shows FormMem modally over this form with the same TopMost value, so a top-most main
        /// window cannot cover it. m_lMemMax is recomputed only when the dialog returns OK.
        /// </summary>
        private void menuIniMemory_Click( object sender, EventArgs e ) {
            try {
                FormMem fm = new FormMem();
                fm.TopMost = this.TopMost;
                if( System.Windows.Forms.DialogResult.OK != fm.ShowDialog( this ) ) { fm.Dispose(); return; }
                // Reads appSetting.iMemMax after the dialog and scales it by 1000 × 1000, so 2048
                // becomes 2,048,000,000. The long literals make the product 64-bit, so 3000 gives
                // 3,000,000,000 without wrapping past the int range.
                this.m_lMemMax = this.appSetting.iMemMax * 1000L * 1000L;
            } catch( Exception ex ) {
                misc.Share.errMsgBox( this, ex );
            }
        }
        #endregion wnd_top

        #region lang
        /// <summary>
        /// Saves "en" as the language code; the running GUI keeps its current language, as the
        /// message tells the user.
        /// </summary>
        private void menuIniLangEn_Click(object sender, EventArgs e) {
            try {
                this.appSetting.strIniLang = "en";
                this.appSetting.Save();
                MessageBox.Show( this, "The language used in GUI is going to be English after starting this program next time.", FormMdi_str._VIEWER_NAME );
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        /// <summary>
        /// Saves "ja" as the language code; like the English item, it only takes effect at the next
        /// start.
        /// </summary>
        private void menuIniLangJa_Click(object sender, EventArgs e) {
            try {
                this.appSetting.strIniLang = "ja";
                this.appSetting.Save();
                MessageBox.Show( this, "このプログラムでの使用言語は、次回起動時より日本語になります。", FormMdi_str._VIEWER_NAME );
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        /// <summary>
        /// Stores an empty language code and shows the localized next-start message from
        /// FormMdi_str.
        /// </summary>
        private void menuIniLangDefault_Click(object sender, EventArgs e) {
            try {
                this.appSetting.strIniLang = "";
                this.appSetting.Save();
                MessageBox.Show( this, FormMdi_str.menuIniLangDefault_Click_NextStart, FormMdi_str._VIEWER_NAME );
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        #endregion lang

        #region resi
        /// <summary>
        /// Keeps both resident menu items, the tray icon's visibility and the saved isResident flag
        /// equal to isResiArg, saving before any notification is shown.
        /// </summary>
        private void setResi(bool isResiArg) {
            this.menuIniResi.Checked = isResiArg;
            this.menuNotifyResi.Checked = isResiArg;

            this.notifyIcon.Visible = isResiArg;
            this.appSetting.isResident = isResiArg;
            this.appSetting.Save();
            // menuIniResi.Checked was just set to isResiArg, so the notify message appears only
            // when residence is being turned on.
            if( this.menuIniResi.Checked ) {
                this.showNotifyMsg();
            }
        }

        /// <summary>
        /// Passes the item's Checked state to setResi, which also updates the matching notify-icon
        /// menu item.
        /// </summary>
        private void menuIniResi_Click(object sender, EventArgs e) {
            try {
                this.setResi( this.menuIniResi.Checked );
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        #endregion resi

        #region prefs
        /// <summary>
        /// Launches common_configurator.exe from the folder this program runs from; if it cannot be
        /// started, Process.Start throws and the catch below reports it.
        /// </summary>
        private void menuIniSetDir_Click(object sender, EventArgs e) {
            try {
                System.Diagnostics.Process.Start( Application.StartupPath + "\\common_configurator.exe" );
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        /// <summary>
        /// Launches reg_configurator.exe from the program's own folder, reporting any start failure
        /// through the catch.
        /// </summary>
        private void menuIniSetReg_Click(object sender, EventArgs e) {
            try {
                System.Diagnostics.Process.Start( Application.StartupPath + "\\reg_configurator.exe" );
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }

        /// <summary>
        /// Lets the user pick a target file and writes the current appSetting to it through
        /// misc.TxtConv.iniWriter; a cancelled dialog writes nothing.
        /// </summary>
        private void menuIniSetExport_Click(object sender, EventArgs e) {
            try {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.DefaultExt = "ini";
                sfd.Filter = FormMdi_str._FILTER_INI + FormMdi_str._FILTER_ALL;
                sfd.FilterIndex = 0;
                if( System.Windows.Forms.DialogResult.OK != sfd.ShowDialog( this ) ) { sfd.Dispose(); return; }
                misc.TxtConv.iniWriter( sfd.FileName, this.appSetting );
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        /// <summary>
        /// Imports settings from an ini file after two confirmations: the file dialog and a Yes/No
        /// warning whose default button is No.
        /// </summary>
        private void menuIniSetImport_Click(object sender, EventArgs e) {
            try {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.DefaultExt = "ini";
                ofd.Filter = FormMdi_str._FILTER_INI + FormMdi_str._FILTER_ALL;
                ofd.FilterIndex = 0;
                if( System.Windows.Forms.DialogResult.OK != ofd.ShowDialog( this ) ) { ofd.Dispose(); return; }
                // Declining here returns before iniReader runs, so the current settings stay
                // untouched.
                if( System.Windows.Forms.DialogResult.Yes != System.Windows.Forms.MessageBox.Show(
                        this,
                        FormMdi_str.menuIniPrev_Click_ask,
                        FormMdi_str._VIEWER_NAME,
                        System.Windows.Forms.MessageBoxButtons.YesNo,
                        System.Windows.Forms.MessageBoxIcon.Warning,
                        System.Windows.Forms.MessageBoxDefaultButton.Button2 ) ) { return; }

                // misc.TxtConv.iniReader loads the file's values into appSetting, and the user is
                // then told to restart for them to take effect.
                misc.TxtConv.iniReader( ofd.FileName, this.appSetting );
                MessageBox.Show( this, FormMdi_str.menuIniPrev_Click_restart, FormMdi_str._VIEWER_NAME );
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        #endregion prefs

        #region help
        /// <summary>
        /// Static so it can be called with any owner window; the about box is shown modally over
        /// wndArg.
        /// </summary>
        public static void showAbout(System.Windows.Forms.IWin32Window wndArg) {
            AboutBoxViewer abtWin = new AboutBoxViewer();
            abtWin.ShowDialog( wndArg );
        }
        private void menuHelpAbout_Click(object sender, System.EventArgs e) {
            try {
                showAbout( this );
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }


        /// <summary>
        /// Delegates to the static showGuide, which handles its own start failures.
        /// </summary>
        private void menuHelpViewer_Click(object sender, System.EventArgs e) {
            try {
                showGuide( this );
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
        /// <summary>
        /// Opens the guide file named by FormMdi_str.showGuide_File in the program's folder.
        /// Failures are caught here and shown with the exception message formatted through _EX_MSG
        /// plus the stack trace, so callers do not see the exception.
        /// </summary>
        public static void showGuide(System.Windows.Forms.IWin32Window wndArg) {
            try {
                System.Diagnostics.Process.Start( System.Windows.Forms.Application.StartupPath + "\\" + FormMdi_str.showGuide_File );
            } catch( System.Exception ex ) {
                System.Windows.Forms.MessageBox.Show( wndArg,
                    FormMdi_str.showGuide_Error + "\n" + string.Format( FormMdi_str._EX_MSG, ex.Message ) + ex.StackTrace,
                    FormMdi_str._VIEWER_NAME );
            }
        }
        #endregion help

        /// <summary>
        /// Clicking this label runs presetDrag.
        /// </summary>
        private void lblDragSetting_Click(object sender, EventArgs e) {
            try {
                this.presetDrag();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }

        /// <summary>
        /// Clicking this label runs presetWheel.
        /// </summary>
        private void lblWheelSetting_Click(object sender, EventArgs e) {
            try {
                this.presetWheel();
            } catch( Exception ex ) { // --- 20221204
                misc.Share.errMsgBox( this, ex );
            }
        }
    }
}
