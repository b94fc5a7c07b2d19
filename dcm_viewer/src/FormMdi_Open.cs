/*
 * Turns command-line parameters, path lists and recorded command files into opened views, and
 * keeps the read history, the new-UID mapping and the idle-time memory trimming of the main MDI
 * window. commander walks each parameter in order: slash switches change the window state or set
 * type flags, and each path goes, by flag or extension, to a directory opener, log playback, the
 * .dcmvc/.dcmva/.dcmvf readers, or the raw or image openers, after which logCommand records it in
 * the history file and the menu. The open methods show their own message box and return true on
 * error. onIdle runs on every idle tick to start up, flush the record log, poll one view and, near
 * the memory cap, mark slices to release across all views.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;

namespace dcm_viewer
{
    /// <summary>
    /// 本ビューワの処理全般です。
    /// </summary>
    public partial class FormMdi : Form
    {
        /// <summary>ファイルをを開く準備を行います。</summary>
        private Boolean openPFileViewer(String strDirArg, String[] astrFileArg)
        {
            // The directory is normalized first so that the existence check and the messages use
            // the same form of the path. A missing directory is reported and counts as an error
            // (true).
            strDirArg = misc.MyPath.formatPath(strDirArg);
            if (!Directory.Exists(strDirArg))
            {
                MessageBox.Show(this, FormMdi_str._DIR_NOT_EXIST + "\n" +
                    String.Format(FormMdi_str._DIR, strDirArg), FormMdi_str._VIEWER_NAME);
                return true;
            }
            try
            {
                // A fresh DataView is built on each call. A true result from setOpenFile is
                // treated as a failure and shown with the already-opened text, so this method
                // returns false only when the open went through.
                DataView dv = new DataView(this);
                dv.isReal = true;
                if (dv.setOpenFile(strDirArg, astrFileArg))
                {
                    MessageBox.Show(this, FormMdi_str.openViewer_AlreadyOpened + "\n" +
                        String.Format(FormMdi_str._DIR, strDirArg), FormMdi_str._VIEWER_NAME);
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any exception while preparing is shown with its message and stack trace under
                // the directory-missing text, and the method returns true.
                MessageBox.Show(this, FormMdi_str._DIR_NOT_EXIST + "\n" +
                    String.Format(FormMdi_str._DIR, strDirArg) + "\n" +
                    String.Format(FormMdi_str._EX_MSG, ex.Message) + "\n" + ex.StackTrace, FormMdi_str._VIEWER_NAME);
                return true;
            }
            return false;
        }

        /// <summary>ファイルやフォルダーをを開く準備を行います。</summary>
        private Boolean openDirViewer(String strDirArg, String strFileArg)
        {
            // Uses the same directory normalization and missing-directory handling as
            // openPFileViewer. A true result means an error was already shown.
            strDirArg = misc.MyPath.formatPath(strDirArg);
            if (!Directory.Exists(strDirArg))
            {
                MessageBox.Show(this, FormMdi_str._DIR_NOT_EXIST + "\n" +
                    String.Format(FormMdi_str._DIR, strDirArg), FormMdi_str._VIEWER_NAME);
                return true;
            }

            //同じフォルダーが開いていたら Activate(true); して終わり。
            FormView fv = getFvByDirPath(strDirArg);
            // When a view for this directory already exists, no new DataView is made. The existing
            // view is brought forward and told to move to the slice named strFileArg, and false is
            // returned as success.
            if (fv != null)
            {
                fv.Activate();
                fv.changeSliceIdxByStrNameAndINo(true, strFileArg, 0);
                return false;
            }
            //開く準備
            try
            {
                // Otherwise a new DataView opens the directory at the given file name. As above, a
                // true result from setOpen shows the already-opened text and returns true.
                DataView dv = new DataView(this);
                dv.isReal = true;
                if (dv.setOpen(strDirArg, strFileArg))
                {
                    MessageBox.Show(this, FormMdi_str.openViewer_AlreadyOpened + "\n" +
                        String.Format(FormMdi_str._DIR, strDirArg), FormMdi_str._VIEWER_NAME);
                    return true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, FormMdi_str._DIR_NOT_EXIST + "\n" +
                    String.Format(FormMdi_str._DIR, strDirArg) + "\n" +
                    String.Format(FormMdi_str._EX_MSG, ex.Message) + "\n" + ex.StackTrace, FormMdi_str._VIEWER_NAME);
                return true;
            }
            return false;
        }

        /// <summary>ファイルやフォルダーを開く準備を行います。</summary>
        private Boolean openDirViewer(String strPathArg)
        {
            // Dispatches on what the path is. A directory is opened and walked recursively, an
            // existing file opens its parent directory at that file, and anything else is reported
            // as missing. isErr gathers the results from every subdirectory, so one failure
            // anywhere makes the whole call return true.
            Boolean isErr = false;
            if (Directory.Exists(strPathArg))
            {
                // ディレクトリが存在する場合
                if (0 < Directory.GetFiles(strPathArg).Length)
                {
                    // Only a directory that directly holds files gets a view, and it is opened
                    // with an empty file name. A folder that holds only subfolders opens nothing
                    // itself.
                    isErr = openDirViewer(strPathArg, "");
                }
                // Each subdirectory is visited depth-first, after the two filters below.
                foreach (String strDir in Directory.GetDirectories(strPathArg))
                {
                    // Folders with the hidden attribute are skipped only when m_isHiddenEx is set,
                    // and their whole subtree is skipped with them.
                    if (m_isHiddenEx)
                    {
                        // 非表示・隠しファイル(属性)を無視する場合
                        DirectoryInfo di = new DirectoryInfo(strDir);
                        if (FileAttributes.Hidden == (di.Attributes & FileAttributes.Hidden))
                        {
                            continue;
                        }
                    }
                    if (m_astrDirEx != null)
                    {
                        // 除外フォルダー名の配列がある場合
                        Boolean isEx = false;
                        foreach (String strDirEx in m_astrDirEx)
                        {
                            // The match is on "\\" plus the excluded name at the end of the path.
                            // With m_astrDirEx {"tmp"}, C:\a\tmp is skipped but C:\a\mytmp is not,
                            // and the comparison is case-sensitive.
                            if (strDir.EndsWith("\\" + strDirEx))
                            {
                                isEx = true;
                                break;
                            }
                        }
                        if (isEx)
                        {
                            continue;
                        }
                    }
                    // The conditional keeps isErr true once it is set, so a later subdirectory
                    // that succeeds does not clear an earlier error.
                    isErr = openDirViewer(strDir) ? true : isErr;
                }
                return isErr;
            }
            else if (File.Exists(strPathArg))
            {
                // ディレクトリは存在しないが、ファイルが存在する場合
                try
                {
                    // FileInfo splits the path into its folder and its name. Opening C:\s\1.dcm
                    // therefore opens C:\s with the view placed on 1.dcm.
                    FileInfo fi = new FileInfo(strPathArg);
                    return openDirViewer(fi.DirectoryName, fi.Name);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, FormMdi_str.openViewer_FileError + "\n" +
                        String.Format(FormMdi_str._FILE, strPathArg) + "\n" +
                        String.Format(FormMdi_str._EX_MSG, ex.Message) + "\n" + ex.StackTrace, FormMdi_str._VIEWER_NAME);
                    return true;
                }
            }
            else
            {
                // ディレクトリもファイルも存在しない場合
                MessageBox.Show(this, FormMdi_str._PATH_NOT_EXIST + "\n" +
                    String.Format(FormMdi_str._PATH, strPathArg), FormMdi_str._VIEWER_NAME);
                return true;
            }
        }

        /// <summary>記録を再現できる形式のファイルを読みこみ、再生できるようにメニューにいれます。</summary>
        private void readLogFile()
        {
            // Loads the file named by m_strLogPlayFile into m_lstLine as LogLine entries, one per
            // usable line. It then refreshes the playback GUI and offers to start playback. A
            // failure to open or read the file shows a message and returns without touching the
            // GUI.
            StreamReader sr;
            try
            {
                sr = new StreamReader(m_strLogPlayFile);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, FormMdi_str._FILE_OPEN_FOR_READ_FAILED + "\n" +
                    String.Format(FormMdi_str._FILE, m_strLogPlayFile) + "\n" +
                    String.Format(FormMdi_str._EX_MSG, ex.Message) + "\n" + ex.StackTrace, FormMdi_str._VIEWER_NAME);
                return;
            }
            // The list is cleared only after the file has opened, so a bad path keeps the lines
            // loaded earlier.
            m_lstLine.Clear();
            String strLine;
            // i counts every line read, comments and blanks included. It is therefore the 1-based
            // line number passed to LogLine and shown in the error prompt.
            int i = 0;
            for (; ; )
            {
                try
                {
                    strLine = sr.ReadLine();
                    i++;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, FormMdi_str._FILE_READ_FAILED + "\n" +
                        String.Format(FormMdi_str._FILE, m_strLogPlayFile) + "\n" +
                        String.Format(FormMdi_str._EX_MSG, ex.Message) + "\n" + ex.StackTrace, FormMdi_str._VIEWER_NAME);
                    return;
                }
                // ReadLine returns null at the end of the file, which is the only normal way out
                // of the loop.
                if (strLine == null)
                {
                    break;
                }
                // Empty lines and lines whose first character is '#' are skipped. A '#' after
                // leading spaces does not mark a comment.
                if (1 <= strLine.Length && '#' != strLine[0])
                {
                    LogLine logLine = new LogLine(strLine, i);
                    // Only lines that parse to a command other than invalid are kept.
                    if (logLine.cmd != DataView.Cmd.invalid)
                    {
                        m_lstLine.Add(logLine);
                    }
                    else
                    {
                        // For a line that fails to parse, the user chooses. Yes skips the line and
                        // carries on. Any other answer ends loading at once, leaving m_lstLine
                        // with only the earlier lines and skipping updatePlayGui and the start
                        // prompt.
                        if (DialogResult.Yes != MessageBox.Show(this,
                            FormMdi_str.readLogFile_InterpretFailed + "\n" +
                            String.Format(FormMdi_str._LINE_2, i, strLine),
                            FormMdi_str._VIEWER_NAME,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1))
                        {
                            return;
                        }
                    }
                }
            }

            // The GUI is refreshed before the question, so the loaded lines are shown whatever the
            // answer.
            updatePlayGui();
            if (DialogResult.Yes == MessageBox.Show(this,
                FormMdi_str.readLogFile_AskStart,
                FormMdi_str._VIEWER_NAME,
                MessageBoxButtons.YesNo))
            {
                // The menu check is set before its click handler runs, so the handler sees
                // playback as switched on.
                menuLogPlayStatus.Checked = true;
                menuLogPlayStatus_Click();
            }
        }

        /// <summary>記録を再現できる形式の１行を読みこみ、処理します。</summary>
        private Boolean setAllOneLine(String strLineArg)
        {
            // Runs one recorded command line. The line must split on ACH_TAB into at least 12
            // fields, and then a new DataView receives the whole line through setAll. The method
            // returns true, after a message, when the line is too short, when setAll returns true,
            // or when an exception is thrown. For example, a line with 11 tab-separated fields is
            // refused before any DataView is created.
            String[] astrItems = strLineArg.Split(ACH_TAB);
            if (astrItems.Length < 12)
            {
                MessageBox.Show(this, FormMdi_str._COMMAND_INTERPRET_FAILED + "\n" + 
                    String.Format(FormMdi_str._COMMAND, strLineArg), FormMdi_str._VIEWER_NAME);
                return true;
            }

            try
            {
                DataView dv = new DataView(this);
                dv.isReal = true;
                if (dv.setAll(strLineArg))
                {
                    MessageBox.Show(this, FormMdi_str._COMMAND_RUN_FAILED + "\n" +
                        String.Format(FormMdi_str._COMMAND, strLineArg), FormMdi_str._VIEWER_NAME);
                    return true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, FormMdi_str._COMMAND_RUN_FAILED + "\n" +
                    String.Format(FormMdi_str._COMMAND, strLineArg) + "\n" +
                    String.Format(FormMdi_str._EX_MSG, ex.Message) + "\n" + ex.StackTrace, FormMdi_str._VIEWER_NAME);
                return true;
            }
            return false;
        }

        /// <summary>.dcmvc ファイルを扱います。</summary>
        private Boolean runDcmvc(String strPathArg)
        {
            // A .dcmvc file holds a header line that must start with STR_DCMVC_LINE1, then one
            // command line; lines after the second are ignored. An empty file gives a null first
            // line, and the exception that follows is reported through the catch.
            try
            {
                StreamReader sr = new StreamReader(strPathArg);
                String strLine = sr.ReadLine();
                if (!strLine.StartsWith(STR_DCMVC_LINE1))
                {
                    MessageBox.Show(this, FormMdi_str.runDcmvc_NotDcmvc, FormMdi_str._VIEWER_NAME);
                    return true;
                }

                strLine = sr.ReadLine();
                // The result of setAllOneLine is not used. That method shows its own message on
                // failure, and this method still returns false.
                setAllOneLine(strLine);                
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, FormMdi_str.runDcmvc_Error + "\n" +
                    String.Format(FormMdi_str._FILE, strPathArg) + "\n" +
                    String.Format(FormMdi_str._EX_MSG, ex.Message) + "\n" + ex.StackTrace, FormMdi_str._VIEWER_NAME);
                return true;
            }
            return false;
        }

        /// <summary>.dcmva ファイルを扱います。</summary>
        private Boolean runDcmva(String strPathArg)
        {
            try
            {
                // Works like runDcmvc, except that every line after the header is run as a
                // command, in file order.
                StreamReader sr = new StreamReader(strPathArg);
                String strLine = sr.ReadLine();
                if (!strLine.StartsWith(STR_DCMVA_LINE1))
                {
                    // The header-mismatch message reuses the .dcmvc text.
                    MessageBox.Show(this, FormMdi_str.runDcmvc_NotDcmvc, FormMdi_str._VIEWER_NAME);
                    return true;
                }

                // m_isRunDcmva marks the span while the lines run. The finally block clears it on
                // every exit, including the header-mismatch return and exceptions.
                m_isRunDcmva = true;
                while ((strLine = sr.ReadLine()) != null)
                {
                    // A failing line shows its own message, and the loop goes on with the next
                    // line.
                    setAllOneLine(strLine);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, FormMdi_str.runDcmvc_Error + "\n" +
                    String.Format(FormMdi_str._FILE, strPathArg) + "\n" +
                    String.Format(FormMdi_str._EX_MSG, ex.Message) + "\n" + ex.StackTrace, FormMdi_str._VIEWER_NAME);
                return true;
            }
            finally
            {
                m_isRunDcmva = false;
            }
            return false;
        }

        /// <summary>テキスト形式者ファイルフォルダーリストファイルの.dcmvf を扱います。</summary>
        private Boolean openFileFolderList(String strPathArg)
        {
            try
            {
                // Each line not starting with '#' is trimmed and opened by openDirViewer(String),
                // which reports its own errors, so one bad path does not stop the list. A blank
                // line trims to "" and is reported as a missing path. Only an exception from
                // reading the list file itself returns true.
                StreamReader sr = new StreamReader(strPathArg);
                String strLine;
                while ((strLine = sr.ReadLine()) != null)
                {
                    if (!strLine.StartsWith("#"))
                    {
                        openDirViewer(strLine.Trim());
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, FormMdi_str.openFileFolderList_Error + "\n" +
                    String.Format(FormMdi_str._FILE, strPathArg) + "\n" +
                    String.Format(FormMdi_str._EX_MSG, ex.Message) + "\n" + ex.StackTrace, FormMdi_str._VIEWER_NAME);
                return true;
            }
            return false;
        }

        /// <summary>起動時の履歴をメニューにする。</summary>
        private void updateMenuReadHist()
        {
            //すべてクリアしてから開始。
            for (int i = menuRead.DropDownItems.Count; 10 < i; i--)
            {
                // The first 10 dropdown items are fixed entries. Only items at index 10 and later
                // are history, and they are removed from the end so the remaining indexes stay
                // valid.
                menuRead.DropDownItems.RemoveAt(i - 1);
            }
            // 履歴を読む。
            String[] astrHist = File.ReadAllLines(sm_strHistory);
            // An empty history file leaves the menu with only the fixed entries.
            if (astrHist == null || astrHist.Length < 1)
            {
                return;
            }
            // 履歴の最後から順に加えていく。
            List<String> lstStrHis = new List<String>();
            // The loop walks from the last line backwards, so the menu lists the most recent entry
            // first. It stops before index 0, so the first line of the file is never listed.
            for (int i = astrHist.Length - 1; 0 < i; i--)
            {
                String strLine = astrHist[i];
                if (strLine == null || strLine.StartsWith("#"))
                {
                    continue;
                }
                String strLineTrim = strLine.Trim();
                // Entries shorter than two characters after trimming are dropped.
                if (strLineTrim.Length < 2)
                {
                    continue;
                }
                // A duplicate keeps only its newest place. A path opened three times appears once,
                // at the position of its last line in the file.
                if (lstStrHis.Contains(strLineTrim))
                {
                    continue;
                }
                lstStrHis.Add(strLineTrim);
                // Gathering stops once m_iHistNum distinct entries are collected. With m_iHistNum
                // 5 and 40 lines, only the newest 5 distinct paths are listed.
                if (m_iHistNum <= lstStrHis.Count)
                {
                    break;
                }
            }
            // メニューにいれる。
            for (int i = 0; i < lstStrHis.Count; i++)
            {
                // Each item's Text is the path itself, and addMenuReadHist compares against this
                // Text to find duplicates.
                ToolStripMenuItem menuHist = new ToolStripMenuItem(lstStrHis[i], null, this.menuReadHistList_Click);
                menuRead.DropDownItems.Add(menuHist);
            }
        }

        /// <summary>起動時の履歴をメニューにする。</summary>
        private void addMenuReadHist(String strPathArg)
        {
            // Null or empty paths are not added.
            if (strPathArg == null || strPathArg.Length < 1)
            {
                return;
            }
            ToolStripMenuItem menuHist = new ToolStripMenuItem(strPathArg, null, this.menuReadHistList_Click);
            // Inserting at index 10 puts the newest path first in the history part, right after
            // the 10 fixed items.
            menuRead.DropDownItems.Insert(10, menuHist);
            // あれば消す。
            for (int i = 10 + 1; i < menuRead.DropDownItems.Count; i++)
            {
                // Starting the search at index 11 skips the item just inserted, so only an older
                // copy of the same path is removed. The match is on exact, case-sensitive text.
                if (strPathArg == menuRead.DropDownItems[i].Text)
                {
                    menuRead.DropDownItems.RemoveAt(i);
                }
            }
            // 履歴数を超えていたら削る。
            for (int i = menuRead.DropDownItems.Count - 1; m_iHistNum + 10 <= i; i--)
            {
                // History items sit at indexes 10 through m_iHistNum + 9, and anything at index
                // m_iHistNum + 10 or later is removed from the end. With m_iHistNum 5, indexes 10
                // to 14 stay.
                menuRead.DropDownItems.RemoveAt(i);
            }
        }

        /// <summary>１行分をファイルに追加します。</summary>
        private void appendLine(String strPathArg, String strLineArg)
        {
            // The true argument opens the file in append mode and creates it when it does not
            // exist. The writer is closed right away, so the line is written out when the call
            // returns.
            StreamWriter sw = new StreamWriter(strPathArg, true);
            sw.WriteLine(strLineArg);
            sw.Close();
        }

        /// <summary>実行したファイルパスを記録します。</summary>
        private void logCommand(String strArg)
        {
            // Every logged path goes both to the history file, for the next updateMenuReadHist,
            // and to the live menu.
            appendLine(sm_strHistory, strArg);
            addMenuReadHist(strArg);
        }

        /// <summary>コマンドの解析を行います。</summary>
        private void commander(String[] astrArg)
        {
            //開く操作を行ったら表示だけ行う。
            this.Visible = true;

            // The window is made visible above, before the null and empty checks, so it shows even
            // when there are no parameters.
            if (astrArg == null)
            {
                return;
            }
            if (astrArg.Length < 1)
            {
                return;
            }
            // The type flags live outside the loop. A type switch therefore applies to every later
            // path parameter until another unlisted switch sets them again. By default isByExt is
            // true and the extension decides.
            String strUpper = "";
            Boolean isDecPth = false;
            Boolean isEcdPth = false;
            Boolean isLogPth = false;
            Boolean isDcmvc = false;
            Boolean isDcmva = false;
            Boolean isDcmvf = false;
            Boolean isRaw = false;
            Boolean isByExt = true;

            // コマンドによって動作をかえる
            foreach (String strParam in astrArg)
            {
                // Parameters are trimmed, and empty ones are ignored.
                String strParamTrim = strParam.Trim();

                if (1 <= strParamTrim.Length)
                {
                    // A parameter counts as a switch only if it starts with "/" and is not an
                    // existing file or directory. An existing path that starts with "/" is still
                    // opened.
                    if (strParamTrim.StartsWith("/") && !File.Exists(strParamTrim) && !Directory.Exists(strParamTrim))
                    {
                        // Switch names are matched exactly and case-sensitively. Each acts at
                        // once, in parameter order, so "/Maximize" followed by "/Vertical"
                        // maximizes the window and then tiles the child windows.
                        switch (strParamTrim)
                        {
                            case "/Maximize":
                                this.WindowState = FormWindowState.Maximized;
                                break;
                            case "/Normalize":
                                this.WindowState = FormWindowState.Normal;
                                break;
                            case "/Minimize":
                                this.WindowState = FormWindowState.Minimized;
                                break;
                            case "/Overlap":
                                LayoutMdi(System.Windows.Forms.MdiLayout.Cascade);
                                break;
                            case "/Vertical":
                                LayoutMdi(System.Windows.Forms.MdiLayout.TileVertical);
                                break;
                            case "/Horizontal":
                                LayoutMdi(System.Windows.Forms.MdiLayout.TileHorizontal);
                                break;
                            case "/CloseAllWnd":
                                closeAllWnd();
                                break;
                            case "/Capture":
                                captureActive(false);
                                break;
                            case "/CaptureAll":
                                captureActive(true);
                                break;
                            // "/Exit" closes this form, but the loop still goes on with the
                            // remaining parameters.
                            case "/Exit":
                                this.Close();
                                break;
                            case "/ExitApp":
                                exitApp();
                                break;
                            case "/Top":
                            case "/Top_On":
                                setWndTop(true);
                                break;
                            case "/Top_Off":
                                setWndTop(false);
                                break;
                            case "/Resident":
                            case "/Resident_On":
                                setResi(true);
                                break;
                            case "/Resident_Off":
                                setResi(false);
                                break;
                            default:
                                // 記録系・再生系のパラメーターチェック。
                                strUpper = strParamTrim.ToUpper();
                                isDecPth = 0 <= strUpper.IndexOf('D');
                                isEcdPth = 0 <= strUpper.IndexOf('P');
                                isLogPth = 0 <= strUpper.IndexOf('L');
                                isDcmvc = 0 <= strUpper.IndexOf('C');
                                isDcmva = 0 <= strUpper.IndexOf('A');
                                isDcmvf = 0 <= strUpper.IndexOf('F');
                                isRaw = 0 <= strUpper.IndexOf('R');
                                // 種別の指定がなければ拡張子で判断します。
                                isByExt = !isDecPth && !isEcdPth && !isLogPth && !isDcmvc && !isDcmva && !isDcmvf && !isRaw;
                                break;
                        }
                    }
                    else
                    {
                        // A shortcut file is replaced by its target path before dispatch, so the
                        // target's extension chooses the handler.
                        if (strParamTrim.ToLower().EndsWith(".lnk") && File.Exists(strParamTrim))
                        {
                            FileSysPrinerix.ShellLink slnk = new FileSysPrinerix.ShellLink(strParamTrim);
                            strParamTrim = slnk.TargetPath;
                        }

                        // Directories are checked first, and the branches below are tried in
                        // order, so the earliest branch wins when several flags are set. For
                        // example, with "/DL" a file goes to log playback, not to the DICOM
                        // opener.
                        if (Directory.Exists(strParam))
                        {
                            openDirViewer(strParamTrim);
                            logCommand(strParamTrim);
                        }
                        else if (isLogPth ||
                            (isByExt && (strParamTrim.ToLower().EndsWith(".dcmvl") || strParamTrim.ToLower().EndsWith(".log"))))
                        {
                            // 記録再生の場合
                            if (menuLogPlayStatus.Checked)
                            {
                                // Only one playback runs at a time. While playback is checked the
                                // new log is not loaded, but it is still recorded in the history.
                                MessageBox.Show(this,
                                    FormMdi_str.commander_AlreadyPlay,
                                    FormMdi_str._VIEWER_NAME);
                            }
                            else
                            {
                                m_strLogPlayFile = strParamTrim;
                                readLogFile();
                            }
                            logCommand(strParamTrim);
                        }
                        else if (isEcdPth)
                        {
                            // With P, the parameter itself is an encoded command. It is decoded by
                            // decBsEscToStr and run as one command line, and it is not written to
                            // the history.
                            String strArg = misc.EncDec.decBsEscToStr(strParamTrim);
                            setAllOneLine(strArg);
                        }
                        else if (isDcmvc || (isByExt && strParamTrim.ToLower().EndsWith(".dcmvc")))
                        {
                            runDcmvc(strParamTrim);
                            logCommand(strParamTrim);
                        }
                        else if (isDcmva || (isByExt && strParamTrim.ToLower().EndsWith(".dcmva")))
                        {
                            runDcmva(strParamTrim);
                            logCommand(strParamTrim);
                        }
                        else if (isDcmvf || (isByExt && strParamTrim.ToLower().EndsWith(".dcmvf")))
                        {
                            openFileFolderList(strParamTrim);
                            logCommand(strParamTrim);
                        }
                        else if (isRaw ||
                            (isByExt && strParamTrim.ToLower().EndsWith(".mhd")) ||
                            (isByExt && strParamTrim.ToLower().EndsWith(".raw")) ||
                            (isByExt && strParamTrim.ToLower().EndsWith(".hdr")) ||
                            (isByExt && strParamTrim.ToLower().EndsWith(".nii")) ||
                            (isByExt && strParamTrim.ToLower().EndsWith(".img")))
                        {
                            // The raw-volume extensions are chosen by extension only when no type
                            // flag is set; otherwise only the R flag leads here.
                            paramAndOpenRaw(strParamTrim);
                            logCommand(strParamTrim);
                        }
                        else if ((isByExt && strParamTrim.ToLower().EndsWith(".ljpg")) ||
                            (isByExt && strParamTrim.ToLower().EndsWith(".ljpeg")) ||
                            (isByExt && strParamTrim.ToLower().EndsWith(".jpegls")) ||
                            (isByExt && strParamTrim.ToLower().EndsWith(".jpls")) ||
                            (isByExt && strParamTrim.ToLower().EndsWith(".jls")) ||
                            (isByExt && strParamTrim.ToLower().EndsWith(".jp2")) ||
                            (isByExt && strParamTrim.ToLower().EndsWith(".j2c")) ||
                            (isByExt && strParamTrim.ToLower().EndsWith(".j2k")) ||
                            (isByExt && strParamTrim.ToLower().EndsWith(".jpf")) ||
                            (isByExt && strParamTrim.ToLower().EndsWith(".jpx")) ||
                            (isByExt && strParamTrim.ToLower().EndsWith(".jpm")) ||
                            (isByExt && strParamTrim.ToLower().EndsWith(".mj2")) ||
                            (isByExt && strParamTrim.ToLower().EndsWith(".jpeg")) ||
                            (isByExt && strParamTrim.ToLower().EndsWith(".jpg")) ||
                            (isByExt && strParamTrim.ToLower().EndsWith(".jpe")) ||
                            (isByExt && strParamTrim.ToLower().EndsWith(".bmp")) ||
                            (isByExt && strParamTrim.ToLower().EndsWith(".tif")) ||
                            (isByExt && strParamTrim.ToLower().EndsWith(".tiff")) ||
                            (isByExt && strParamTrim.ToLower().EndsWith(".gif")) ||
                            (isByExt && strParamTrim.ToLower().EndsWith(".png")))
                        {
                            // The image extensions lead here only when no type flag is set. There
                            // is no letter that forces this branch.
                            openImgViewer(strParamTrim);
                            logCommand(strParamTrim);
                        }
                        else if (isDecPth ||
                            (isByExt && strParamTrim.ToLower().EndsWith(".dcm")) ||
                            (isByExt && strParamTrim.ToLower().EndsWith(".dicom")))
                        {
                            // A D flag, or a .dcm or .dicom extension, sends the path to the
                            // directory-or-file opener.
                            openDirViewer(strParamTrim);
                            logCommand(strParamTrim);
                        }
                        else if (File.Exists(strParamTrim))
                        {
                            // An existing file whose extension matched nothing is judged by its
                            // content. At most WM_NCHITTEST bytes are read from its start.
                            FileStream fs = null;
                            try
                            {
                                fs = new FileStream(strParamTrim,
                                    FileMode.Open, FileAccess.Read, FileShare.Read);
                                // The file length is cast to int and then capped at WM_NCHITTEST,
                                // which also sets the buffer size.
                                int iLenGot = (int)fs.Length;
                                if (WM_NCHITTEST < iLenGot)
                                {
                                    iLenGot = WM_NCHITTEST;
                                }
                                // 読み出しデータサイズバイト数
                                byte[] abyt = new byte[iLenGot];
                                // 読み出し開始位置好み
                                fs.Read(abyt, 0, iLenGot);
                                // ファイルを閉じる
                                fs.Close();
                                fs.Dispose();
                                // fs is set to null after closing so the finally block does not
                                // close it again. The header tests below run only on a buffer
                                // filled to the full WM_NCHITTEST length. They look for "DICM" at
                                // offset 0x80, the Part 10 marker, or for one of six listed
                                // two-byte pairs at the start.
                                fs = null;
                                // Part.10 ヘッダ
                                if (iLenGot == WM_NCHITTEST &&
                                    (('D' == abyt[0x80 + 0] && 'I' == abyt[0x80 + 1] && 'C' == abyt[0x80 + 2] && 'M' == abyt[0x80 + 3]) ||
                                    (0x02 == abyt[0 + 0] && 0x00 == abyt[0 + 1]) ||
                                    (0x08 == abyt[0 + 0] && 0x00 == abyt[0 + 1]) ||
                                    (0x10 == abyt[0 + 0] && 0x00 == abyt[0 + 1]) ||
                                    (0x00 == abyt[0 + 0] && 0x02 == abyt[0 + 1]) ||
                                    (0x00 == abyt[0 + 0] && 0x08 == abyt[0 + 1]) ||
                                    (0x00 == abyt[0 + 0] && 0x10 == abyt[0 + 1])))
                                {
                                    // A match opens the file through the DICOM path. Anything
                                    // else, including a file shorter than the cap, goes to the
                                    // image viewer.
                                    openDirViewer(strParamTrim);
                                    logCommand(strParamTrim);
                                }
                                else
                                {
                                    // 画像ファイル
                                    openImgViewer(strParamTrim);
                                    logCommand(strParamTrim);
                                }
                            }
                            catch
                            {
                            }
                            finally
                            {
                                // Any exception while opening or reading is swallowed, and the
                                // finally block releases the stream if it is still open.
                                if (fs != null)
                                {
                                    fs.Close();
                                    fs.Dispose();
                                    fs = null;
                                }
                            }
                        }
                        else
                        {
                            // A path that is neither an existing directory nor an existing file
                            // still goes to openDirViewer, which reports it as missing. It is
                            // recorded in the history anyway.
                            openDirViewer(strParamTrim);
                            logCommand(strParamTrim);
                        }
                    }
                }
            }
        }

        /// <summary>SOP Instance UID の変更後の値を取得します。同じ変更前の値には同じ値を返します。</summary>
        public String createNewSopUidFor(String strSopUidOrgArg)
        {
            // Returns the cached replacement when this original UID was seen before. Otherwise it
            // builds the fixed prefix ending in .3.4, followed by iNumInstall, iNumAppIns and
            // iNumSerial, and caches the result. A null original is never cached.
            // m_dicStrUidNewByOld is shared with the series and study methods, so an original
            // first given to one of them returns that method's value from the others too.
            String strRet;
            if (strSopUidOrgArg != null && m_dicStrUidNewByOld.ContainsKey(strSopUidOrgArg))
            {
                strRet = m_dicStrUidNewByOld[strSopUidOrgArg];
            }
            else
            {
                strRet = "1.2.826.0.1.3680043.8.582.3.4." + iNumInstall.ToString() + "." +
                    iNumAppIns.ToString() + "." + iNumSerial.ToString();
                if (strSopUidOrgArg != null)
                {
                    m_dicStrUidNewByOld.Add(strSopUidOrgArg, strRet);
                }
            }
            return strRet;
        }

        /// <summary>Series Instance UID の変更後の値を取得します。同じ変更前の値には同じ値を返します。</summary>
        public String createNewSeUidFor(String strSeUidOrgArg)
        {
            // Uses the same lookup and caching as createNewSopUidFor, with .3.3 at the end of the
            // prefix.
            String strRet;
            if (strSeUidOrgArg != null && m_dicStrUidNewByOld.ContainsKey(strSeUidOrgArg))
            {
                strRet = m_dicStrUidNewByOld[strSeUidOrgArg];
            }
            else
            {
                strRet = "1.2.826.0.1.3680043.8.582.3.3." + iNumInstall.ToString() + "." +
                    iNumAppIns.ToString() + "." + iNumSerial.ToString();
                if (strSeUidOrgArg != null)
                {
                    m_dicStrUidNewByOld.Add(strSeUidOrgArg, strRet);
                }
            }
            return strRet;
        }

        /// <summary>Study Instance UID の変更後の値を取得します。同じ変更前の値には同じ値を返します。</summary>
        public String createNewStUidFor(String strStUidOrgArg)
        {
            // Uses the same lookup and caching as createNewSopUidFor, with .3.2 at the end of the
            // prefix.
            String strRet;
            if (strStUidOrgArg != null && m_dicStrUidNewByOld.ContainsKey(strStUidOrgArg))
            {
                strRet = m_dicStrUidNewByOld[strStUidOrgArg];
            }
            else
            {
                strRet = "1.2.826.0.1.3680043.8.582.3.2." + iNumInstall.ToString() + "." +
                    iNumAppIns.ToString() + "." + iNumSerial.ToString();
                if (strStUidOrgArg != null)
                {
                    m_dicStrUidNewByOld.Add(strStUidOrgArg, strRet);
                }
            }
            return strRet;
        }

        /// <summary><see cref="m_isMemOver"/> を取得します。</summary>
        public Boolean isMemOver { get { return m_isMemOver; } }

        /** <summary>現在使用メモリ量を更新します。</summary> */
        private void updateMem()
        {
            // GetTotalMemory(false) reads the managed heap size without forcing a collection.
            // m_isMemOver turns true only when the use is strictly above m_lMemMax.
            m_lMemUsed = GC.GetTotalMemory(false); // (50バイトくらいの差はあるが～)
            m_isMemOver = m_lMemMax < m_lMemUsed;
        }

        /// <summary>アイドル中に１回実行する処理です。</summary>
        public void onIdle(Object sender, EventArgs e)
        {
            // Every step runs inside a catch-all, so an exception from any of them ends this tick
            // quietly, and the next idle event starts over.
            try
            {
                if (m_isToStartup)
                {
                    startup();
                }
                if (m_swLogRec != null)
                {
                    // The record writer is flushed on each idle tick, so recorded lines reach the
                    // file without waiting for it to close.
                    m_swLogRec.Flush();
                }
                if (m_fvMoving != null)
                {
                    arrangeFv(true);
                }
                // The views are copied into an array, so the loops below iterate over a snapshot
                // of m_dicFvByViewNo.
                FormView[] aFormViewIbl = new FormView[m_dicFvByViewNo.Count];
                m_dicFvByViewNo.Values.CopyTo(aFormViewIbl, 0);

                // Only one entry of aFv gets onIdle per tick, chosen round-robin by the running
                // counter. With three entries, the ticks go 0, 1, 2, 0.
                int i = m_iIdleNo++ % aFv.Length;
                aFv[i].onIdle();

                // updateMem runs before the test, so the test uses the current heap size. Trimming
                // starts when use exceeds 90% of m_lMemMax and more than one second has passed
                // since the last pass. With m_lMemMax at 1,000,000,000, it starts above
                // 900,000,000 bytes.
                updateMem();
                //メモの開放
                if ((m_lMemMax * 0.9 < m_lMemUsed) && (m_dtLastSave.AddSeconds(1) < DateTime.Now))
                {   // m_lMemUsed の切り替えに 50バイトくらい誤差がある！
                    // The time is stored first, so any further tick within the same second skips
                    // trimming.
                    m_dtLastSave = DateTime.Now;
                    foreach (FormView fv in aFormViewIbl)
                    {
                        // Each view first rebuilds its lstSliceToSaveMem, and then the candidates
                        // from all views are pooled into one list.
                        fv.updateLstSlicesToSaveMem();
                    }
                    List<dcm_lib.dcmSlice2> lstSliceToSaveMemAll = new List<dcm_lib.dcmSlice2>();
                    foreach (FormView fv in aFormViewIbl)
                    {
                        foreach (dcm_lib.dcmSlice2 slice in fv.lstSliceToSaveMem)
                        {
                            lstSliceToSaveMemAll.Add(slice);
                        }
                    }
                    // After sorting with cmpSlices, only the first 20 slices in the pooled order
                    // get isToSaveMem true, and every other candidate is set false. Each view then
                    // acts on its checked slices, and a forced collection follows.
                    lstSliceToSaveMemAll.Sort(cmpSlices);
                    for (int j = 0; j < lstSliceToSaveMemAll.Count; j++)
                    {
                        lstSliceToSaveMemAll[j].isToSaveMem = (j < 20);
                    }
                    foreach (FormView fv in aFormViewIbl)
                    {
                        fv.saveMemOfCheckedSlices();
                    }
                    // ガーベッジコレクション
                    GC.Collect();
                }
            }
            catch { }
        }

        /// <summary>メモリを切り捨てる時に、対象のスライスを比較します。</summary>
        private int cmpSlices(dcm_lib.dcmSlice2 slice1Arg, dcm_lib.dcmSlice2 slice2Arg)
        {
            // Orders slices into bands. Slices whose dtRef is later than 60 seconds before now
            // come first. Among the rest, a dtRef of DateTime.MinValue comes before a set time,
            // and within a band the earlier dtRef comes first. For example, dtRef values of 10 s
            // ago, MinValue and 5 min ago sort as 10 s, MinValue, 5 min. DateTime.Now is read on
            // each comparison, so the bound can shift slightly during one sort.
            DateTime dtBound = DateTime.Now.AddSeconds(-60);
            Boolean isNotBound1 = dtBound < slice1Arg.dtRef;
            Boolean isNotBound2 = dtBound < slice2Arg.dtRef;
            if (isNotBound1 && !isNotBound2)
            {
                return -1;
            }
            else if (!isNotBound1 && isNotBound2)
            {
                return 1;
            }
            Boolean isDtMin1 = DateTime.MinValue == slice1Arg.dtRef;
            Boolean isDtMin2 = DateTime.MinValue == slice2Arg.dtRef;
            if (isDtMin1 && !isDtMin2)
            {
                return -1;
            }
            else if (!isDtMin1 && isDtMin2)
            {
                return 1;
            }
            if (slice1Arg.dtRef < slice2Arg.dtRef)
            {
                return -1;
            }
            else if (slice1Arg.dtRef == slice2Arg.dtRef)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>コマンドを指定します。</summary>
        public String setCmd(String strArg)
        {
            String[] astrCmd = misc.EncDec.decodeCmdLine(strArg);
            if (astrCmd == null || astrCmd.Length < 1)
            {
                // A null or empty decode result is replaced by a single empty string, so
                // astrCmd[0] can always be read.
                astrCmd = new String[] { "" };
            }
            // "/WNDSTATE" is answered at once: "none" while the form is hidden, otherwise "max",
            // "min" or "normal" from WindowState. Any other command is only stored in m_astrCmd
            // and "" is returned; the command is not run here.
            if (1 <= astrCmd.Length && "/WNDSTATE" == astrCmd[0])
            {
                if (!this.Visible)
                {
                    return "none";
                }
                if (FormWindowState.Maximized == this.WindowState)
                {
                    return "max";
                }
                else if (FormWindowState.Minimized == this.WindowState)
                {
                    return "min";
                }
                else
                {
                    return "normal";
                }
            }
            else
            {
                m_astrCmd = astrCmd;
                return "";
            }
        }

        /// <summary>ウィンドウのタイトルバーを更新します。</summary>
        private void updateTitleReal(String strArg)
        {
            // With a null argument the default title is used, and when menuWndClock is checked the
            // current time in the "F" full date-time pattern is appended. A given title gets no
            // clock. In both cases the memory figure from the last updateMem is appended when
            // menuWndMemory is checked.
            String strTitle = strArg == null ? FormMdi_str._WND_TITLE : strArg;
            // 動的タイトル
            if (strArg == null && menuWndClock.Checked)
            { 
                strTitle += FormMdi_str.m_timer_Tick_TitleWithCurTime + DateTime.Now.ToString("F");
            }
            if (menuWndMemory.Checked)
            {
                strTitle += String.Format(FormMdi_str.m_timer_Tick_TitleWithCurMemory, m_lMemUsed);
            }
            // Text is assigned only when it differs, so repeated calls with the same title leave
            // the form's title untouched.
            if (strTitle != this.Text)
            {
                this.Text = strTitle;
            }
        }

        /// <summary>マウスによる矩形をドラッグ選択する時にズームする拡大率の選択肢です。</summary>
        public enum LoupeMag { x100, x150, x200, x300, x400 }
        /// <summary>マウスによる矩形をドラッグ選択する時に表示するルーペの大きさの選択肢です。</summary>
        public enum LoupeSize { x64, x128, x256, x512 }
    }
}
