/*
 * Opens RAW and image files in new views, and replays a recorded operation log against the views.
 * playStart, playStop, playPause and playRestart drive a play clock made of m_tsLogNow (log time
 * already played) and m_dtPlayPos (the wall-clock moment play last started or resumed).
 * playOneLine compares that clock with each LogLine's time and hands at most one due line per call
 * to runLogLine. runLogLine maps the log's view numbers to live FormView objects through
 * m_dicFvByLogNo, which is filled by open-type lines and cleared at each start, so a view's later
 * lines only act once that view has been opened or matched. updatePlayGui keeps the play menu
 * items, and so the FormPlay buttons, in step with this state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using coor;
using dcm_lib;

namespace dcm_viewer
{
    /// <summary>
    /// RAW・画像ファイルを開くことと、操作記録 (ログ) の再生です。
    /// </summary>
    public partial class FormMdi : Form
    {
        #region RAW・画像
        /// <summary>
        /// Opens a RAW file with the given parameters in a new view; a true return from setOpenRaw
        /// is treated as failure and reported with the file name.
        /// </summary>
        private void openRawViewer(string strDirArg, string strFileArg, RawParam rawParamArg)
        {
            DataView dv = new DataView(this);
            dv.isReal = true;
            if (dv.setOpenRaw(strDirArg, strFileArg, rawParamArg))
            {
                MessageBox.Show(this, FormMdi_str.openViewer_FileError + "\n" + String.Format(FormMdi_str._FILE, strFileArg), FormMdi_str._VIEWER_NAME);
            }
        }
        /// <summary>
        /// Same pattern as openRawViewer, for an ordinary image file.
        /// </summary>
        private void openImgViewer(string strFileArg)
        {
            DataView dv = new DataView(this);
            dv.isReal = true;
            if (dv.setOpenImg(strFileArg))
            {
                MessageBox.Show(this, FormMdi_str.openViewer_FileError + "\n" + String.Format(FormMdi_str._FILE, strFileArg), FormMdi_str._VIEWER_NAME);
            }
        }
        #endregion

        #region 再生
        /// <summary>ログのビュー番号から、再生で開いたビューを引きます。</summary>
        private Dictionary<int, FormView> m_dicFvByLogNo = new Dictionary<int, FormView>();

        /// <summary>再生・一時停止の状態をメニュー (FormPlay のボタンも従う) の文字と有効状態に出します。</summary>
        private void updatePlayGui()
        {
            // The pause item's check mark is the pause state; while paused m_isPlaying is false,
            // so the start/stop item counts as checked if either is set.
            bool isPaused = menuLogPlayPause.Checked;
            // Playback can only be started once a log with at least one line is loaded.
            menuLogPlayStatus.Enabled = 0 < m_lstLine.Count;
            menuLogPlayStatus.Checked = m_isPlaying || isPaused;
            menuLogPlayStatus.Text = menuLogPlayStatus.Checked ? FormMdi_str.updatePlayGui_PlayStop : FormMdi_str.updatePlayGui_PlayStart;
            menuLogPlayPause.Enabled = menuLogPlayStatus.Checked;
            menuLogPlayPause.Text = isPaused ? FormMdi_str.updatePlayGui_PauseRestart : FormMdi_str.updatePlayGui_PauseStop;
        }

        private void playStart()
        {
            // With no log lines there is nothing to play, and the status item is unchecked so it
            // does not show playback as running.
            if (m_lstLine.Count < 1)
            {
                MessageBox.Show(this, FormMdi_str.playStart_AskFile, FormMdi_str._VIEWER_NAME);
                menuLogPlayStatus.Checked = false;
                return;
            }
            // Views bound by an earlier run are forgotten; each run binds view numbers again as
            // its open lines are replayed.
            m_dicFvByLogNo.Clear();
            m_iCurCmd = 0;
            // The play clock restarts at zero log time, counted from now.
            m_tsLogNow = TimeSpan.Zero;
            m_dtPlayPos = DateTime.Now;
            m_isPlaying = true;
            menuLogPlayPause.Checked = false;
            updatePlayGui();
            updateTitleReal(FormMdi_str.playOneLine_PlayTitle + m_strLogPlayFile);
        }

        private void playStop()
        {
            m_isPlaying = false;
            // Rewinds to the first line so the next start replays from the beginning.
            m_iCurCmd = 0;
            menuLogPlayPause.Checked = false;
            updatePlayGui();
            updateTitleReal(null);
            setStatusText(-1, FormMdi_str.playStop_Stopped);
        }

        private void playPause()
        {
            m_isPlaying = false;
            // Adds the time played since the last start or resume, so the clock stands still while
            // paused. Example: 5 s played, 3 s paused, then 2 s more gives 7 s of log time, not
            // 10.
            m_tsLogNow += DateTime.Now - m_dtPlayPos;
            updatePlayGui();
            setStatusText(-1, FormMdi_str.playPause_Pause);
        }

        private void playRestart()
        {
            // Only the anchor moves; m_tsLogNow keeps the time played before the pause.
            m_dtPlayPos = DateTime.Now;
            m_isPlaying = true;
            updatePlayGui();
        }

        /// <summary>
        /// 記録の時刻になった行を一つ実行します (タイマーから一回に一行)。
        /// 欠落なし (menuLogPlayLossless) でなければ、同じビューの同じ操作が続けて時刻を過ぎている時は後の行だけ実行します。
        /// </summary>
        private void playOneLine()
        {
            // All lines are done: stop and report completion.
            if (m_lstLine.Count <= m_iCurCmd)
            {
                playStop();
                setStatusText(-1, FormMdi_str.playOneLine_Finish);
                return;
            }
            // Current log time is the first line's time plus the time played so far.
            DateTime dtNow = m_lstLine[0].dt + m_tsLogNow + (DateTime.Now - m_dtPlayPos);
            LogLine line = m_lstLine[m_iCurCmd];
            // Not yet due: m_iCurCmd is left unchanged so the same line is checked on the next
            // call.
            if (dtNow < line.dt) return;
            ++m_iCurCmd;
            // Catch-up example: wlww lines for view 1 at 1.0, 1.1 and 1.2 s with the clock at 1.3
            // s; the first two calls each skip one line because the next is also due with the same
            // view and command, and the third call runs only the 1.2 s line.
            if (!menuLogPlayLossless.Checked && m_iCurCmd < m_lstLine.Count)
            {
                LogLine lineNext = m_lstLine[m_iCurCmd];
                if (lineNext.dt <= dtNow && lineNext.iViewNo == line.iViewNo && lineNext.cmd == line.cmd) return;
            }
            // Any exception from a line, including a malformed field, shows the line number and
            // text and leaves playback paused at the following line, so it can be resumed.
            try
            {
                runLogLine(line);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, FormMdi_str._COMMAND_RUN_FAILED + "\n" + String.Format(FormMdi_str._LINE_2, line.iLineNo, line.strLine) + "\n" +
                    String.Format(FormMdi_str._EX_MSG, ex.Message), FormMdi_str._VIEWER_NAME);
                playPause();
                // playPause does not touch the pause item, so it is checked here and the GUI is
                // refreshed again to show the paused state.
                menuLogPlayPause.Checked = true;
                updatePlayGui();
            }
        }

        /// <summary>ログ１行の操作を、そのビューに行います (DataView の log* の逆)。</summary>
        private void runLogLine(LogLine lineArg)
        {
            // Parameters are tab-separated fields whose positions depend on the command.
            string[] astr = lineArg.strParams.Split(ACH_TAB);
            FormView fv;
            // fv stays null if this view number has not been opened in this run.
            m_dicFvByLogNo.TryGetValue(lineArg.iViewNo, out fv);
            switch (lineArg.cmd)
            {
                case DataView.Cmd.open:
                case DataView.Cmd.all:
                case DataView.Cmd.oldLogAll:
                case DataView.Cmd.oldShown:
                    DataView dv = new DataView(this);
                    // open carries folder and file names; the other three carry the full view
                    // state, which setAll parses from the unsplit string.
                    if (DataView.Cmd.open == lineArg.cmd ? dv.setOpen(astr[0], astr[1]) : dv.setAll(lineArg.strParams))
                    {
                        // フォルダーが開いたまま (二度目の再生など) なら、そのビューをこの番号に当てて記録の状態にします
                        fv = getFvByDirPath(astr[0]);
                        if (fv == null) return;
                        m_dicFvByLogNo[lineArg.iViewNo] = fv;
                        // Field 16 is read only when at least 17 fields are present; otherwise -1
                        // is passed.
                        fv.changeSliceIdxByStrNameAndINo(false, astr[1], 17 <= astr.Length ? int.Parse(astr[16]) : -1);
                        fv.changeWlww(new Wlww(astr[2]), false, false);
                        // An open line holds only slice and window, so nothing more is restored.
                        if (DataView.Cmd.open == lineArg.cmd) return;
                        fv.changeInv(bool.Parse(astr[3]), false);
                        fv.changeSpin(int.Parse(astr[4]), false);
                        fv.changeMirror(bool.Parse(astr[5]), false, true);
                        // Field 7 holds magnification in 1/256 units and is used for both axes:
                        // 384 gives 1.5.
                        fv.changeImgPtMag(new Pt2d(DataView.ptParse(astr[6])), int.Parse(astr[7]) / 256.0, int.Parse(astr[7]) / 256.0, false, false);
                        return;
                    }
                    // A newly opened view is bound to the log's view number.
                    m_dicFvByLogNo[lineArg.iViewNo] = dv.frmView;
                    return;
            }
            // Lines for an unknown or already closed view are ignored.
            if (fv == null || fv.IsDisposed) return;
            switch (lineArg.cmd)
            {
                case DataView.Cmd.close: fv.Close(); break;
                case DataView.Cmd.wndAct: fv.Activate(); break;
                case DataView.Cmd.wndPt: fv.Location = DataView.ptParse(astr[0]); break;
                // Sizes are stored in the same point text format and converted.
                case DataView.Cmd.wndSz: fv.Size = (Size)DataView.ptParse(astr[0]); break;
                case DataView.Cmd.wndWs: fv.WindowState = (FormWindowState)Enum.Parse(typeof(FormWindowState), astr[0]); break;
                // Field 3 says whether the window was active.
                case DataView.Cmd.wndAll:
                    fv.Location = DataView.ptParse(astr[0]);
                    fv.Size = (Size)DataView.ptParse(astr[1]);
                    fv.WindowState = (FormWindowState)Enum.Parse(typeof(FormWindowState), astr[2]);
                    if (bool.Parse(astr[3])) fv.Activate();
                    break;
                case DataView.Cmd.fileByStrNameAndINo: fv.changeSliceIdxByStrNameAndINo(false, astr[0], int.Parse(astr[1])); break;
                case DataView.Cmd.wlww: fv.changeWlww(new Wlww(astr[0]), false, false); break;
                case DataView.Cmd.inv: fv.changeInv(bool.Parse(astr[0]), false); break;
                case DataView.Cmd.spin: fv.changeSpin(int.Parse(astr[0]), false); break;
                case DataView.Cmd.mirror: fv.changeMirror(bool.Parse(astr[0]), false, true); break;
                case DataView.Cmd.filter:
                    // Fields go in as 0 (flag), 1 (filter mode name), 3 (flag), then 2 and 4
                    // (numbers); redraw then shows the result.
                    fv.dv.setFilter(true, bool.Parse(astr[0]), (FormFilter.FilterMode)Enum.Parse(typeof(FormFilter.FilterMode), astr[1]),
                        bool.Parse(astr[3]), double.Parse(astr[2]), double.Parse(astr[4]));
                    fv.redraw(true);
                    break;
                case DataView.Cmd.imgPt: fv.changeImgPt(new Pt2d(DataView.ptParse(astr[0])), false, false); break;
                // Keeps the current image point and changes only the X and Y magnifications, each
                // in 1/256 units.
                case DataView.Cmd.imgMag2: fv.changeImgPtMag(fv.dv.pt2dImg, int.Parse(astr[0]) / 256.0, int.Parse(astr[1]) / 256.0, false, false); break;
                case DataView.Cmd.imgPtMag2: fv.changeImgPtMag(new Pt2d(DataView.ptParse(astr[0])), int.Parse(astr[1]) / 256.0, int.Parse(astr[2]) / 256.0, false, false); break;
            }
        }
        #endregion
    }
}
