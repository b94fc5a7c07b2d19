/*
 * Handles the MDI parent window's resizing, closing and exit, file drag-and-drop, and the menu
 * commands that open DICOM files, study folders, several selected files or raw volumes, plus the
 * recording and playback of operation logs. Resizing goes through resizeReal, which keeps the
 * Normal-state location and size in appSetting and then lays out the child views again; during a
 * manual drag the per-step Resize events are skipped until ResizeEnd. Closing either hides the
 * window to the notification area, when resident mode is checked and the session is not ending, or
 * runs prepairExit to release the log writer, timer, play form and per-instance cache folder. Open
 * commands collect paths and pass them to commander, openPFileViewer or paramAndOpenRaw. Recording
 * owns the StreamWriter in m_swLogRec, which the record-status helper opens and closes and the
 * memo command writes to; playback goes to playStart, playStop and readLogFile.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;//ApplicationSessionManagement(Microsoft.Win32.SystemEvents.SessionEnding) requirs .Net 2.0.
using Microsoft.VisualBasic.FileIO;
using dcm_viewer.Properties;
using dcm_lib;
using dcm_setting;
using static dcm_setting.DragSetting;
using static dcm_setting.WheelSetting;
using img_prinerix;
using path_scr;
using FileSysPrinerix;
using wlww_editor;
using misc;

namespace dcm_viewer
{
    /// <summary>
    /// MDIparent
    /// </summary>
    public partial class FormMdi : System.Windows.Forms.Form
    {
        /// <summary>
        /// Applies the window state. On a change back to Normal it restores the sizable border,
        /// hides btnEsc and places the window from the saved position and size through
        /// Wnd.setWithinScreen. While the window stays Normal it records the current bounds. On a
        /// change to Maximized with title hiding checked it removes the border and shows btnEsc. It
        /// then saves the settings and relays out the child views. m_statePrev holds the last state
        /// applied, so each transition runs only once.
        /// </summary>
        private void resizeReal() {
            // Re-entry guard: changing FormBorderStyle or the bounds inside this method can raise
            // Resize again, which would call back here.
            if (this.m_isResizing) {
                return;
            }
            try {
                // Keeps the escape button as tall as the menu bar. This runs even before the form
                // is shown, because it comes ahead of the m_isShown check.
                this.btnEsc.Height = this.menuStripBar.Height;
                this.m_isResizing = true;
                // Before Shown, nothing is saved or laid out. The finally block still clears
                // m_isResizing on this early return.
                if (!this.m_isShown) {
                    return;
                };
                if (WindowState == System.Windows.Forms.FormWindowState.Normal) {
                    // Only the first Resize after a change to Normal restores border and position.
                    // Later Normal resizes take the else branch and record the new bounds instead.
                    if (this.m_statePrev != System.Windows.Forms.FormWindowState.Normal) {
                        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
                        this.btnEsc.Visible = false;
                        Wnd.setWithinScreen(this, appSetting.ptFormMdi, appSetting.szFormMdi, new Size(640, 480));
                        this.m_statePrev = System.Windows.Forms.FormWindowState.Normal;
                    } else {
                        // Bounds are recorded only in Normal state, so a maximized size never
                        // overwrites the position used on restore.
                        appSetting.ptFormMdi = this.Location;
                        appSetting.szFormMdi = this.Size;
                    }
                } else if (this.WindowState == System.Windows.Forms.FormWindowState.Maximized) {
                    if (this.m_statePrev != System.Windows.Forms.FormWindowState.Maximized) {
                        if (this.menuWndTitleHide.Checked) {
                            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                            // Right-aligns the button on the menu strip. For example, a strip
                            // width of 800 and a button width of 24 put its left edge at 776.
                            this.btnEsc.Left = this.menuStripBar.Width - this.btnEsc.Width;
                            this.btnEsc.Visible = true;
                        }
                        // With title hiding unchecked, the border stays as it is and only the
                        // state is recorded.
                        this.m_statePrev = System.Windows.Forms.FormWindowState.Maximized;
                    }
                }
                appSetting.Save();
                // isAutoLayout chooses a full rearrangement of the child views; otherwise only
                // their size style is updated.
                if (this.isAutoLayout) {
                    this.arrangeFv(false);
                } else {
                    this.updateFvSizeStyle();
                }
            } catch (Exception ex) {
                Share.errMsgBox(this, ex);
                return;
            } finally {
                this.m_isResizing = false;
            }
        }
        /// <summary>
        /// Between ResizeBegin and ResizeEnd every intermediate Resize is skipped. State changes
        /// that arrive outside a drag, such as maximizing, go straight to resizeReal.
        /// </summary>
        private void FormMdi_Resize(object sender, System.EventArgs e)
        {
            if (this.m_isManuResizing) {
                return;
            }
            this.resizeReal();
        }
        private void FormMdi_ResizeBegin(object sender, System.EventArgs e)
        {
            // Marks a manual drag so FormMdi_Resize ignores the intermediate sizes.
            this.m_isManuResizing = true;
        }
        private void FormMdi_ResizeEnd(object sender, System.EventArgs e)
        {
            this.m_isManuResizing = false;
            // The flag is cleared first so that resizeReal runs one full layout pass with the
            // final size.
            this.resizeReal();
        }
        /// <summary>
        /// 常駐機能ENABLEの時、×で閉じた際のメッセージを表示します
        /// </summary>
        private void showNotifyMsg() {
            // The balloon is requested with a 5000 ms timeout and uses the viewer name as its
            // title.
            notifyIcon.ShowBalloonTip(5000, FormMdi_str._VIEWER_NAME, FormMdi_str.strNotify, ToolTipIcon.Info);
        }
        /// <summary>
        /// 終了処理を行います
        /// </summary>
        private void prepairExit() {
            // Flushing before Close writes buffered log lines to the file. Setting the field to
            // null afterwards marks recording as stopped.
            if (m_swLogRec != null) {
                m_swLogRec.Flush();
                m_swLogRec.Close();
                m_swLogRec.Dispose();
                m_swLogRec = null;
            }
            // Timer teardown errors are ignored so that the rest of the exit work still runs.
            try {
                m_timer.Enabled = false;
                m_timer.Tick-=new EventHandler(m_timer_Tick);
                m_timer.Stop();
                m_timer.Dispose();
                m_timer = null;
            } catch { ;}//スルー

            // Records whether the play window is open. This reads frmPlay before the block below
            // closes it and sets it to null, so it must come first.
            appSetting.isWndPlay = (null != this.frmPlay);
            if (this.frmPlay != null) {
                try {
                    this.frmPlay.Close();
                    this.frmPlay.Dispose();
                    this.frmPlay = null;
                } catch { ; }
            }

            // As in resizeReal, only Normal-state bounds are stored.
            if (this.WindowState == FormWindowState.Normal) {
                appSetting.ptFormMdi = this.Location;
                appSetting.szFormMdi = this.Size;
            }
            appSetting.Save();

            // The per-instance cache folder is m_strIniViewCacheDir joined with m_strUnique and is
            // deleted recursively. A failure is reported in a message box, but exit continues.
            if (System.IO.Directory.Exists(m_strIniViewCacheDir+"\\"+m_strUnique)) {
                try {
                    System.IO.Directory.Delete(m_strIniViewCacheDir + "\\" + m_strUnique,true);
                } catch (Exception ex) {
                    MessageBox.Show(this, FormMdi_str.FormMdi_FormClosing_TmpDirDeleFailed + "\n" + string.Format(FormMdi_str._DIR, m_strIniViewCacheDir + "\\" + m_strUnique) +"\n"+ string.Format(FormMdi_str._EX_MSG, ex.Message) + "\n" + ex.StackTrace, FormMdi_str._VIEWER_NAME);
                }
            }
        }
        /// <summary>
        /// このViewerを終了します
        /// </summary>
        private void exitApp() {
            // Unsubscribes the session-end handler and hides the tray icon. Unchecking menuIniResi
            // makes the FormClosing handler take the prepairExit branch instead of hiding the
            // window.
            SystemEvents.SessionEnding -= new SessionEndingEventHandler(this.SystemEvents_SessionEnding);
            notifyIcon.Visible = false;
            menuIniResi.Checked = false;
            this.Close();
        }
        /// <summary>
        /// FormClosing内の処理
        /// </summary>
        private void FormMdi_FormClosing(object sender, FormClosingEventArgs e) {
            // closeAllWnd runs in both branches, so child windows are closed even when the main
            // window only hides.
            try {
                closeAllWnd();
                // When m_isEndSession is set, resident mode is ignored and the viewer exits.
                if (!this.m_isEndSession && this.menuIniResi.Checked) {
                    // Cancelling the close keeps the process alive with only the tray icon
                    // visible.
                    e.Cancel = true;
                    this.Visible = false;
                    showNotifyMsg();
                } else {
                    prepairExit();
                }
            } catch (Exception ex) { Share.errMsgBox(this, ex); }
        }
        private void FormMdi_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try {
                // Only file drops are accepted. Any other data format gets the no-drop effect.
                if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop)) {
                    e.Effect=System.Windows.Forms.DragDropEffects.Copy;
                } else {
                    e.Effect=System.Windows.Forms.DragDropEffects.None;
                }
            } catch (Exception ex) { Share.errMsgBox(this, ex); }
        }

        private void FormMdi_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try {
                string[] aStrPath;
                try {
                    // Passing false asks only for native FileDrop data, with no format conversion.
                    // A failure here shows its own message and aborts the drop.
                    aStrPath = (string [])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop, false);
                } catch (Exception exData) {
                    MessageBox.Show(this, FormMdi_str.FormMdi_DragDrop_Failed + "\n" + string.Format(FormMdi_str._EX_MSG, exData.Message) + "\n" + exData.StackTrace, FormMdi_str._VIEWER_NAME);
                    return;
                }

                // commander gets every dropped path in one call, whether file or folder.
                commander(aStrPath);

                // Brings the viewer forward after the drop is handled.
                Activate();

                return;
            } catch (Exception ex) { Share.errMsgBox(this, ex); }
        }

        private void FormMdi_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try {
                // Drag and wheel labels are refreshed on both key press and key release, so they
                // are updated again once a key is let go.
                setLblDrag();
                setLblWheel();
            } catch (Exception ex) { Share.errMsgBox(this, ex); }
        }

        private void FormMdi_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try {
                setLblDrag();
                setLblWheel();
            } catch (Exception ex) { Share.errMsgBox(this, ex); }
        }

        private void menuReadDcmFile_Click(object sender, System.EventArgs e)
        {
            try {
                System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
                ofd.Title = FormMdi_str.menuReadDcmFile_Click_Title;
                // The designated directory is used only when its option is checked and the folder
                // exists. Otherwise the previous file name is filled in, so the dialog starts from
                // it.
                string strIniDir = "";
                if (menuIniReadDcmFileDesig.Checked) {
                    strIniDir = appSetting.strIniReadDcmFileDir;
                }
                if (System.IO.Directory.Exists(strIniDir)) {
                    ofd.InitialDirectory = strIniDir;
                } else {
                    ofd.FileName = appSetting.strPrevReadDcmFile;
                }
                if (System.Windows.Forms.DialogResult.OK != ofd.ShowDialog(this)) {
                    ofd.Dispose();
                    return;
                }
                // Checks that the chosen file exists before it is stored as the previous file and
                // opened.
                if (!System.IO.File.Exists(ofd.FileName)) {
                    MessageBox.Show(this, FormMdi_str._FILE_NOT_EXIST + "\n" + string.Format(FormMdi_str._FILE, ofd.FileName), FormMdi_str._VIEWER_NAME);
                    ofd.Dispose();
                    return;
                }
                appSetting.strPrevReadDcmFile = ofd.FileName;
                string[] aStrPath;
                // The single path is wrapped in an array so it goes through the same commander
                // path as a drag-and-drop.
                aStrPath = new string[] { ofd.FileName };

                commander(aStrPath);

                ofd.Dispose();
                return;
            } catch (Exception ex) { Share.errMsgBox(this, ex); }
        }
        private void menuReadStudyDir_Click(object sender, System.EventArgs e)
        {
            try {
                FolderBrowserDialog fbd = new FolderBrowserDialog();
                fbd.Description = FormMdi_str.menuReadStudyDir_Click;
                string strIniDir = "";
                if (menuIniReadStudyDirDesig.Checked) {
                    strIniDir = appSetting.strIniReadStudyDir;
                }
                // With no designated folder, or its option unchecked, the previous study folder is
                // used. The result passes through MyPath.strPathDirExistUp before it seeds the
                // dialog.
                if (strIniDir.Length < 1) { strIniDir = appSetting.strPrevReadStudyDir; }
                fbd.SelectedPath = misc.MyPath.strPathDirExistUp(strIniDir, false);
                if (DialogResult.OK != fbd.ShowDialog()) {
                    fbd.Dispose();
                    return;
                }
                // The chosen folder is checked for existence before it is stored as the previous
                // folder and passed to commander.
                if (!System.IO.Directory.Exists(fbd.SelectedPath)) {
                    MessageBox.Show(this, FormMdi_str._FILE_NOT_EXIST+"\n"+string.Format(FormMdi_str._FILE, fbd.SelectedPath), FormMdi_str._VIEWER_NAME);
                    fbd.Dispose();
                    return;
                }
                appSetting.strPrevReadStudyDir = fbd.SelectedPath;
                string[] aStrPath;
                aStrPath = new string[] { fbd.SelectedPath };

                commander(aStrPath);

                fbd.Dispose();
                return;
            } catch (Exception ex) { Share.errMsgBox(this, ex); }
        }

        private void menuReadSelectedFiles_Click(object sender, System.EventArgs e)
        {
            try {
                System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
                ofd.Title = FormMdi_str.menuReadDcmFile_Click_Title;
                string strIniDir = "";
                if (menuIniReadDcmFileDesig.Checked) {
                    strIniDir = appSetting.strIniReadDcmFileDir;
                }
                if (System.IO.Directory.Exists(strIniDir)) {
                    ofd.InitialDirectory = strIniDir;
                } else {
                    ofd.FileName = appSetting.strPrevReadDcmFile;
                }
                // Same start-folder rules as the single-file command, but several files can be
                // chosen.
                ofd.Multiselect = true;
                if (System.Windows.Forms.DialogResult.OK != ofd.ShowDialog(this)) {
                    ofd.Dispose();
                    return;
                }
                // Only the first selected file, ofd.FileName, is checked and stored as the
                // previous file.
                if (!System.IO.File.Exists(ofd.FileName)) {
                    MessageBox.Show(this, FormMdi_str._FILE_NOT_EXIST + "\n" + string.Format(FormMdi_str._FILE, ofd.FileName), FormMdi_str._VIEWER_NAME);
                    ofd.Dispose();
                    return;
                }
                appSetting.strPrevReadDcmFile = ofd.FileName;
                // The folder is taken from the first selected file. All of ofd.FileNames are
                // passed to openPFileViewer together with that folder.
                System.IO.FileInfo fi = new System.IO.FileInfo(ofd.FileName);
                string strDirPath = MyPath.formatPath(fi.DirectoryName);

                openPFileViewer(strDirPath, ofd.FileNames);

                ofd.Dispose(); return;
            } catch (Exception ex) { Share.errMsgBox(this, ex); }
        }
        private void menuReadRawFile_Click(object sender, System.EventArgs e) {
            try {
                System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
                ofd.Title = FormMdi_str.menuReadDcmFile_Click_Title;
                string strIniDir = "";
                if (menuIniReadDcmFileDesig.Checked) {
                    strIniDir = appSetting.strIniReadDcmFileDir;
                }
                if (System.IO.Directory.Exists(strIniDir)) {
                    ofd.InitialDirectory = strIniDir;
                } else {
                    ofd.FileName = appSetting.strPrevReadDcmFile;
                }
                ofd.Multiselect = false;
                if (System.Windows.Forms.DialogResult.OK != ofd.ShowDialog(this)) {
                    ofd.Dispose();
                    return;
                }
                // The path is copied out so the dialog can be disposed before the raw-parameter
                // dialog opens.
                string filePath = ofd.FileName;
                ofd.Dispose();

                if (!System.IO.File.Exists(filePath)) {
                    MessageBox.Show(this, FormMdi_str._FILE_NOT_EXIST + "\n" + string.Format(FormMdi_str._FILE, filePath), FormMdi_str._VIEWER_NAME);
                    ofd.Dispose();
                    return;
                }
                appSetting.strPrevReadDcmFile = filePath;
                paramAndOpenRaw(filePath);
                return;
            } catch (Exception ex) { Share.errMsgBox(this, ex); }
        }
        private void openImg(string strArg) {
            openImgViewer(strArg);
        }
        /// <summary>
        /// Pairs a header with a data file by stem and asks for raw parameters. If strArg equals
        /// stem+".mhd" and stem+".raw" exists, the data is the .raw file and the parameters come
        /// from the .mhd. A .hdr with a matching .img, or an .img with a matching .hdr, reads
        /// parameters from the .hdr and data from the .img. A .nii is both header and data.
        /// Anything else is read as chosen with default parameters.
        /// </summary>
        private void paramAndOpenRaw(string strArg) {
            string strDirPath = misc.MyPath.strPathDirFromFile(strArg);

            string head = misc.MyPath.strPathStemFromFile(strArg);
            string mhdFn = head + ".mhd";
            string nifFn = head + ".hdr";//NiftiPair
            string imgFn = head + ".img";//NiftiPair
            string nii_fn = head + ".nii";
            string rawFn = head + ".raw";
            string niiFn = null;
            string inFn = strArg;
            if (strArg == mhdFn && System.IO.File.Exists(rawFn)) {
                niiFn = null; inFn = rawFn;
            } else if (strArg == nifFn && System.IO.File.Exists(imgFn)) {
                niiFn = nifFn; inFn = imgFn;
            } else if (strArg == imgFn && System.IO.File.Exists(nifFn)) {
                niiFn = nifFn; inFn = imgFn;
            } else if (strArg == nii_fn && System.IO.File.Exists(nii_fn)) {
                niiFn = nii_fn; inFn = nii_fn;
            } else {
                niiFn = null; inFn = strArg;
            }

            // Size of the data file, or 0 if it is missing. It goes into lByLenFile so the
            // parameter dialog has the file length.
            long length = 0;
            System.IO.FileInfo fiRaw;
            if (System.IO.File.Exists(inFn)) {
                fiRaw = new System.IO.FileInfo(inFn);
                fiRaw.Refresh();
                length = fiRaw.Length;
            }

            FormRawParam frmRawParam = new FormRawParam();
            frmRawParam.TopMost = this.TopMost;
            RawParam rawParam = null;
            // An .mhd beside the file wins even when another file of that stem was picked. For
            // example, choosing a.raw with a.mhd present loads the parameters from a.mhd, while
            // inFn stays a.raw.
            if (strArg == mhdFn || System.IO.File.Exists(mhdFn)) {
                string strErrOut;
                rawParam = Mhd.loadParamFromFile(mhdFn, out strErrOut);
                rawParam.lByLenFile = length;
                // A parse message is shown, but the loaded rawParam is still used.
                if (strErrOut != null) {
                    MessageBox.Show(this, strErrOut, FormMdi_str._ERROR);
                }
            } else if (niiFn != null) {
                // The first argument is true only for a single .nii, where the header and data are
                // the same file.
                NifAna nifAna = new NifAna(niiFn == inFn, length);
                bool isErr = nifAna.loadFromFile(niiFn);
                // A false return copies the header fields into a new RawParam. A true return falls
                // back to defaults with only the file length set.
                if (!isErr) {
                    rawParam = new RawParam();
                    nifAna.saveAsRParam(rawParam);
                } else {
                    rawParam = new RawParam();
                    rawParam.lByLenFile = length;
                }
            } else {
                rawParam = new RawParam();
                rawParam.lByLenFile = length;
            }
            frmRawParam.rawPram = rawParam;
            // strFilePath is the path the user chose (strArg), while the data read later is inFn.
            frmRawParam.rawPram.strFilePath = strArg;
            Activate();
            // On cancel nothing opens. On OK the parameters, possibly edited, go to openRawViewer
            // together with the data path inFn.
            if (DialogResult.OK != frmRawParam.ShowDialog(this)) { frmRawParam.Dispose(); return; }
            
            openRawViewer(strDirPath, inFn, frmRawParam.rawPram);
        }
        #region "終了"
        private void menuReadCloseWnd_Click(object sender, System.EventArgs e)
        {
            try {
                // Close goes through the FormClosing handler, so in resident mode this hides the
                // window; the Exit item goes through exitApp instead.
                this.Close();
            } catch (Exception ex) { Share.errMsgBox(this, ex); }
        }
        private void menuReadExit_Click(object sender, System.EventArgs e)
        {
            try {
                this.exitApp();
            } catch (Exception ex) { Share.errMsgBox(this, ex); }
        }
        #endregion
        #region "開く-履歴"
        private void menuReadHistList_Click(object sender, System.EventArgs e)
        {
            try {
                string[] aStrPath;
                // The history menu item's text is used directly as the path to open.
                aStrPath = new string[] { ((System.Windows.Forms.ToolStripMenuItem)sender).Text };

                commander(aStrPath);
            } catch (Exception ex) { Share.errMsgBox(this, ex); }
        }
        #endregion

        #region "記録"
        /// <summary>
        /// Works only on the active MDI child when it is a FormView; any other child, or none, is
        /// ignored. isAllArg is passed through to FormView.capture unchanged.
        /// </summary>
        private void captureActive(bool isAllArg) {
            System.Windows.Forms.Form frm = ActiveMdiChild;
            FormView fv = frm as FormView;
            if (null == fv) { return; }
            fv.capture(isAllArg);
        }
        private void menuLogCapture_Click(object sender, System.EventArgs e)
        {
            try {
                this.captureActive(false);
            } catch (Exception ex) { Share.errMsgBox(this, ex); }
        }
        private void menuLogCaptureAll_Click(object sender, System.EventArgs e)
        {
            try {
                this.captureActive(true);
            } catch (Exception ex) { Share.errMsgBox(this, ex); }
        }
        private void menuLogCaptureDir_Click(object sender, System.EventArgs e)
        {
            try {
                string strDirPath=appSetting.strIniViewCapDir;
                // The capture folder must be set and must exist; otherwise a message explains that
                // it is not set.
                if (strDirPath.Length < 1 || !System.IO.Directory.Exists(strDirPath)) {
                    System.Windows.Forms.MessageBox.Show(this, FormView_str.capture_NotSet1 + "\n" + FormView_str.capture_NotSet2, FormMdi_str._VIEWER_NAME);
                    return ;
                }
                // Process.Start on a folder path opens it with the shell's default handler.
                System.Diagnostics.Process.Start(strDirPath);
            } catch (Exception ex) { Share.errMsgBox(this, ex); }
        }
        private void menuLogRecStatus_Click(object sender, System.EventArgs e)
        {
            try {
                menuLogRecStatus_Click();
            } catch (Exception ex) { Share.errMsgBox(this, ex); }
        }
        /// <summary>
        /// Acts on menuLogRecStatus.Checked as it stands when called: checked starts recording,
        /// unchecked stops it. Callers in code set Checked first, because setting it does not raise
        /// Click.
        /// </summary>
        private void menuLogRecStatus_Click() {
            if (menuLogRecStatus.Checked) {
                // With no log file chosen, the item is unchecked and the file dialog is offered;
                // that dialog can itself start recording.
                if ((m_strLogRecFile == null) || (m_strLogRecFile.Length == 0)) {
                    menuLogRecStatus.Checked = false;
                    if (System.Windows.Forms.DialogResult.Yes == MessageBox.Show(this, FormMdi_str.menuLogRecStatus_Click_NoFile, FormMdi_str._VIEWER_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)
                    ) { menuLogRecFile_Click(); }
                    return ;
                 }
                string strLogRecFile=m_strLogRecFile;
                string strBase = misc.MyPath.strPathStemFromFile(m_strLogRecFile);
                int i;
                // Finds an unused name. i=1 tries m_strLogRecFile itself, then stem-2.dcmvl,
                // stem-3.dcmvl and so on. For example, with log.dcmvl and log-2.dcmvl present, the
                // loop stops at i=3 on log-3.dcmvl.
                for (i = 1; i < 1024;i++ ) {
                    if(1<i) { strLogRecFile = strBase + "-" + i.ToString() + ".dcmvl"; }
                    if(!System.IO.File.Exists(strLogRecFile)) {
                        break;
                    }
                }
                try {
                    // If opening fails, the item is unchecked and m_swLogRec stays null, so the
                    // other log commands treat recording as off.
                    m_swLogRec = new StreamWriter(strLogRecFile);
                } catch (Exception ex) {
                    menuLogRecStatus.Checked = false;
                    MessageBox.Show(this, FormMdi_str._FILE_OPEN_FOR_WRITE_FAILED + "\n" + string.Format(FormMdi_str._FILE, strLogRecFile) + "\n" + string.Format(FormMdi_str._EX_MSG, ex.Message) + "\n" + ex.StackTrace, FormMdi_str._VIEWER_NAME);
                    m_swLogRec = null;
                    return;
                }
                DateTime dtime = DateTime.Now;
                try {
                    // Header line: the / in the custom format becomes the current culture's date
                    // separator, and milliseconds are padded to three digits, so 7 ms prints as
                    // 007.
                    m_swLogRec.WriteLine( "# Rec  Started:\t"+ dtime.ToString("yyyy/MM/dd HH:mm:ss.")+ dtime.Millisecond.ToString("000"));
                } catch (Exception ex) {
                    menuLogRecStatus.Checked = false;
                    MessageBox.Show(this, FormMdi_str._FILE_WRITE_FAILED + "\n" + string.Format(FormMdi_str._FILE, strLogRecFile) + "\n" + string.Format(FormMdi_str._EX_MSG, ex.Message) + "\n" + ex.StackTrace, FormMdi_str._VIEWER_NAME);
                    try {
                        m_swLogRec.Close();
                        m_swLogRec.Dispose();
                    } catch (Exception ex2) {
                        MessageBox.Show(this, FormMdi_str._FILE_CLOSE_FAILED + "\n" + string.Format(FormMdi_str._FILE, strLogRecFile) + "\n" + string.Format(FormMdi_str._EX_MSG, ex2.Message) + "\n" + ex2.StackTrace, FormMdi_str._VIEWER_NAME);
                    }
                    m_swLogRec = null;
                    return;
                }
                try {
                    // Every open view is asked to log its state through logAll, and the writer is
                    // flushed. A failure is reported, but recording stays on because m_swLogRec is
                    // kept.
                    foreach (FormView fv in this.aFv) {
                        fv.logAll();
                    }
                    m_swLogRec.Flush();
                } catch (Exception ex) {
                    MessageBox.Show(this, FormMdi_str.menuLogRecStatus_Click_LogAllFailed + "\n" + FormMdi_str._FILE_WRITE_FAILED + "\n" + string.Format(FormMdi_str._FILE, strLogRecFile) + "\n" + string.Format(FormMdi_str._EX_MSG, ex.Message) + "\n" + ex.StackTrace, FormMdi_str._VIEWER_NAME);
                }
                // The menu text switches to the stop label while recording.
                menuLogRecStatus.Text = FormMdi_str.menuLogRecStatus_Click_Stop;
            } else {
                // Stop branch: the finish line (separated by a space, unlike the start line's tab)
                // is written and the file is closed. m_swLogRec is cleared even when writing
                // fails.
                DateTime dtime = DateTime.Now;
                try {
                    m_swLogRec.WriteLine("# Rec Finished: "+ dtime.ToString("yyyy/MM/dd HH:mm:ss.")+ dtime.Millisecond.ToString("000"));
                    m_swLogRec.Flush();
                    m_swLogRec.Close() ;
                    m_swLogRec.Dispose() ;
                } catch (Exception ex) {
                    MessageBox.Show(this, FormMdi_str.menuLogRecStatus_Click_LogFinishFailed + "\n" + string.Format(FormMdi_str._EX_MSG, ex.Message) + "\n" + ex.StackTrace, FormMdi_str._VIEWER_NAME);
                }
                m_swLogRec = null;
                menuLogRecStatus.Text = FormMdi_str.menuLogRecStatus_Click_Start;
            }
        }
        private void menuLogRecFile_Click(object sender, System.EventArgs e)
        {
            try {
                this.menuLogRecFile_Click();
            } catch (Exception ex) { Share.errMsgBox(this, ex); }
        }
        private void menuLogRecFile_Click() {
            SaveFileDialog sfd = new SaveFileDialog();
            // The dialog starts in the designated log folder when that option is checked;
            // otherwise it is filled with the previous log file name.
            if (this.menuIniLogRecDirDesig.Checked) {
                sfd.InitialDirectory = appSetting.strIniLogRecDir;;
            } else {
                sfd.FileName = appSetting.strPrevLogRecFile;
            }
            sfd.Title = FormMdi_str.menuLogRecFile_Click_Title;
            sfd.Filter = FormMdi_str.menuLogRecFile_Click_Filter;
            if (DialogResult.OK != sfd.ShowDialog(this)) {
                sfd.Dispose(); return;
            }
            m_strLogRecFile = sfd.FileName;
            appSetting.strPrevLogRecFile = sfd.FileName;
            // The chosen path is saved to the settings at once, before recording is offered.
            appSetting.Save();
            sfd.Dispose();
            if (System.Windows.Forms.DialogResult.Yes == MessageBox.Show(this, FormMdi_str.menuLogRecFile_Click_AskStart, FormMdi_str._VIEWER_NAME, MessageBoxButtons.YesNo)
            ) {
                // Checked is set first and the helper is called directly, because setting Checked
                // in code does not raise Click.
                menuLogRecStatus.Checked = true;
                menuLogRecStatus_Click();
            }
        }
        private void menuLogRecMemo_Click(object sender, System.EventArgs e)
        {
            try {
                // A memo needs an open log. Without one, the user is offered the chance to start
                // recording and the method returns, so no memo is asked for in that pass.
                if(m_swLogRec==null) {
                    if(System.Windows.Forms.DialogResult.Yes == MessageBox.Show(this, FormMdi_str.menuLogRecMemo_Click_AskStartRec, FormMdi_str._VIEWER_NAME, MessageBoxButtons.YesNo)
                    ) {
                        menuLogRecStatus.Checked = true;
                        menuLogRecStatus_Click();
                    }
                    return ;
                }
                FormInputBox frm = new FormInputBox();
                frm.TopMost = this.TopMost;
                frm.strTitle = FormMdi_str.menuLogRecMemo_Click_Title;
                frm.strPrompt = FormMdi_str.menuLogRecMemo_Click_Prompt;
                if (DialogResult.OK != frm.ShowDialog(this)) { frm.Dispose(); return; }
                string strInput = frm.strInput;
                frm.Dispose();
                // The memo is written as "# ", the value from getTimestamp, a tab, and then the
                // entered text.
                m_swLogRec.WriteLine("# "+getTimestamp()+"\t"+strInput);
            } catch (Exception ex) { Share.errMsgBox(this, ex); }
        }
        #endregion
        #region "再生"
        private void menuLogPlayStatus_Click(object sender, System.EventArgs e)
        {
            try {
                menuLogPlayStatus_Click();
            } catch (Exception ex) { Share.errMsgBox(this, ex); }
        }
        private void menuLogPlayStatus_Click() {
            // Follows the menu's Checked state: checked starts playback, unchecked stops it.
            if (menuLogPlayStatus.Checked) {
                playStart();
            } else {
                playStop();
            }
        }

        private void menuLogPlayPause_Click(object sender, System.EventArgs e)
        {
            try {
                // The pause item works like a toggle: checked pauses and unchecked resumes through
                // playRestart.
                if (menuLogPlayPause.Checked) {
                    playPause();
                } else {
                    playRestart();
                }
            } catch (Exception ex) { Share.errMsgBox(this, ex); }
        }
        private void menuLogPlayWndSzPos_Click(object sender, System.EventArgs e)
        {
            try {
                // The option is saved to the settings as soon as it is toggled.
                appSetting.isLogPlayWndSzPos = menuLogPlayWndSzPos.Checked;
                appSetting.Save();
            } catch (Exception ex) { Share.errMsgBox(this, ex); }
        }
        private void menuLogPlayLossless_Click(object sender, System.EventArgs e)
        {
            try {
                appSetting.isLogPlayLossless = menuLogPlayLossless.Checked;
                appSetting.Save();
            } catch (Exception ex) { Share.errMsgBox(this, ex); }
        }

        private void menuLogPlayFile_Click(object sender, System.EventArgs e)
        {
            try {
                menuLogPlayFile_Click();
            } catch (Exception ex) { Share.errMsgBox(this, ex); }
        }
        private void menuLogPlayFile_Click() {
            // During playback the user is asked whether to stop. The method returns either way, so
            // a new file is chosen only on a later call.
            if(this.menuLogPlayStatus.Checked) {
                if(System.Windows.Forms.DialogResult.Yes == MessageBox.Show(this, FormMdi_str.menuLogPlayFile_Click_AskStop, FormMdi_str._VIEWER_NAME, MessageBoxButtons.YesNo)
                ) {
                    this.menuLogPlayStatus.Checked = false;
                    this.menuLogPlayStatus_Click();
                }
                return ;
            }
            OpenFileDialog ofd = new OpenFileDialog();
            if (menuIniLogPlayDirDesig.Checked) {
                ofd.InitialDirectory = appSetting.strIniLogPlayDir;
            } else {
                ofd.FileName = appSetting.strPrevLogPlayFile;
            }
            ofd.Title = FormMdi_str.menuLogPlayFile_Click_Title;
            if (DialogResult.OK != ofd.ShowDialog(this)) { ofd.Dispose(); return; }
            // The chosen path is stored in m_strLogPlayFile and passed to logCommand. After the
            // settings are saved, readLogFile loads it.
            m_strLogPlayFile = ofd.FileName;
            logCommand(ofd.FileName);
            appSetting.strPrevLogPlayFile = ofd.FileName;
            appSetting.Save();
            ofd.Dispose();
            this.readLogFile();
            return;
        }

        private void menuLogPlayForm_Click(object sender, System.EventArgs e)
        {
            try {
                // Checked is set first and the handler is called directly, since setting Checked
                // does not raise Click.
                menuWndPlay.Checked = true;
                menuWndPlay_Click(null, EventArgs.Empty);
                return;
            } catch (Exception ex) { Share.errMsgBox(this, ex); }
        }
        #endregion
        /// <summary>
        /// Maps a drag mode to its 16-pixel menu icon. Position, Scroll and any unlisted mode share
        /// slice16.
        /// </summary>
        private System.Drawing.Bitmap getBmpByDragMode(DragMode modArg) {
            switch (modArg) {
                case DragMode.Pos: return Properties.Resources.pos16;
                case DragMode.WlWw: return Properties.Resources.wlww16;
                case DragMode.Fusion: return Properties.Resources.fusion16;
                case DragMode.WlWwFu: return Properties.Resources.wlwwFu16;
                case DragMode.Position: return Properties.Resources.slice16;
                case DragMode.Scroll: return Properties.Resources.slice16;
                case DragMode.Mag: return Properties.Resources.mag16;
                case DragMode.Distance: return Properties.Resources.line16;
                case DragMode.Circle: return Properties.Resources.circle16;
                case DragMode.Delete: return Properties.Resources.del16;
                case DragMode.Loupe: return Properties.Resources.loupe16;
                case DragMode.ptLnk: return Properties.Resources.ptLnk16;
                default: return Properties.Resources.slice16;
            }
        }
        /// <summary>
        /// Maps a wheel mode to its icon. Position, Scroll, Locater and any unlisted mode all use
        /// slice16.
        /// </summary>
        private System.Drawing.Bitmap getBmpByWheelMode(WheelMode modArg) {
            switch (modArg) {
                case WheelMode.Position: return Properties.Resources.slice16;
                case WheelMode.Scroll: return Properties.Resources.slice16;
                case WheelMode.Locater: return Properties.Resources.slice16;
                case WheelMode.Mag: return Properties.Resources.mag16;
                case WheelMode.Fusion: return Properties.Resources.fusion16;
                default: return Properties.Resources.slice16;
            }
        }
    }
}
