/*
 * Handles the viewer form's detail menu and its custom title-bar buttons. The cache toggle either
 * creates the cache folder or clears every slice's cached files and removes the folder. The
 * mouse-sensitivity and timing handlers copy the current fields into a modal dialog and copy them
 * back only on OK. Timing changes then call restartTimer so the new values take effect. The
 * minimize, maximize and close picture boxes share one hover handler. showLblMain resets their
 * borders and brings the title label back.
 */
using System;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using misc;
using amy_dx;
using dcm_lib;
using coor;
using dmy_dx;

namespace dcm_viewer
{
    public partial class FormView : Form
    {
        private enum ReadProg { little, half, almost, all };

        private enum typFusion
        {
            simple, adj
        }


        public enum State  // for win state
        {
            normal, min, max
        }

        /// <summary>
        /// Mirrors the menu check into m_dd.isCacheImgOnFile before any disk work, so the flag is
        /// already set even if creating or deleting the folder throws and the error box is shown.
        /// </summary>
        private void menuCacheFile_CheckedChanged(object sender, EventArgs e)
        {
            m_dd.isCacheImgOnFile = menuCacheFile.Checked;
            try
            {
                if (menuCacheFile.Checked)
                {
                    if (!Directory.Exists(m_dd.strCacheDir))
                    {    // 폴더 존재유무 체크
                        Directory.CreateDirectory(m_dd.strCacheDir); // 폴더 생성..
                    }
                }
                else
                {
                    // Walks every slice list in lstlstSliceAll and has each non-null slice drop
                    // its filtered and image cache files before the folder itself is removed; null
                    // entries are skipped.
                    for (int i = 0; i < m_dd.lstlstSliceAll.Count; i++)
                    {
                        for (int j = 0; j < m_dd.lstlstSliceAll[i].Count; j++)
                        {
                            var dsl = m_dd.lstlstSliceAll[i][j];
                            if (dsl != null)
                            {
                                dsl.delFileCacheFilt();
                                dsl.delFileCacheImg();
                            }
                        }
                    }
                    if (Directory.Exists(m_dd.strCacheDir))
                    {    // 폴더 존재유무 체크
                        // The true flag makes the delete recursive, removing the folder with any
                        // files or subfolders still in it; without it Directory.Delete throws on a
                        // non-empty folder.
                        Directory.Delete(m_dd.strCacheDir, true); // 폴더삭제
                    }
                }

                // ui, index
                m_dd.iIdxAllImgIdle = -1;
                // Both idle indexes, the all-images one above and this column one, are reset to -1
                // whether caching was just turned on or off.
                m_dd.iIdxColImgIdle = -1;
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        private void menuCacheDir_Click(object sender, EventArgs e)
        {
            try
            {
                // Folder selection is delegated to the MDI parent reached through m_dv.frmMdi.
                m_dv.frmMdi.presetCacheFolder();
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        /// <summary>
        /// Refreshes the no-drop item each time the menu opens. It is enabled only when m_dx
        /// reports isOkDwmFlush, and its check mark follows m_dx.isNoDrop, so a change made through
        /// setNoDrop shows correctly.
        /// </summary>
        private void menuDetail_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                menuNoDrop.Enabled = m_dx.isOkDwmFlush;
                menuNoDrop.Checked = m_dx.isNoDrop;
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        public double dMouseXSens
        {
            get { return m_dMouseXSens; }
            set { m_dMouseXSens = value; }
        }
        public double dMouseYSens
        {
            get { return m_dMouseYSens; }
            set { m_dMouseYSens = value; }
        }

        /// <summary>
        /// Passes the current X and Y sensitivity into a modal dialog. On any result other than OK
        /// the dialog is disposed and both fields stay unchanged.
        /// </summary>
        private void menuMouseSens_Click(object sender, EventArgs e)
        {
            try
            {
                FormMouseSense frmMouseSense = new FormMouseSense();
                frmMouseSense.TopMost = this.TopMost;

                // 멤버 크기 조절용 데이터 FormMouseSense에 전달
                frmMouseSense.dMouseXSens = m_dMouseXSens;
                frmMouseSense.dMouseYSens = m_dMouseYSens;

                if (DialogResult.OK != frmMouseSense.ShowDialog(this))
                {
                    frmMouseSense.Dispose();
                    return;
                }

                // FormMouseSense 에서 변경된 데이터 가져오기
                m_dMouseXSens = frmMouseSense.dMouseXSens;
                m_dMouseYSens = frmMouseSense.dMouseYSens;
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        public int iWait
        {
            get { return m_iWait; }
            set { m_iWait = value; }
        }
        /// <summary>
        /// Setting isLat restarts the timer at once, unlike iWait, iLat and iInterval, whose
        /// setters only store the value.
        /// </summary>
        public bool isLat
        {
            get { return m_isLat; }
            set
            {
                m_isLat = value;

                // 자동 번경
                restartTimer();
            }
        }
        public int iLat
        {
            get { return m_iLat; }
            set { m_iLat = value; }
        }
        public int iInterval
        {
            get { return m_iInterval; }
            set { m_iInterval = value; }
        }

        /// <summary>
        /// Uses the same copy-in, copy-out pattern for the four timing settings. All four are
        /// written back only after OK, and restartTimer then applies them together.
        /// </summary>
        private void menuPfmc_Click(object sender, EventArgs e)
        {
            try
            {
                FormPfmc frmPfmc = new FormPfmc();
                frmPfmc.TopMost = TopMost;
                frmPfmc.iWait = m_iWait;
                frmPfmc.isLat = m_isLat;
                frmPfmc.iLat = m_iLat;
                frmPfmc.iInterval = m_iInterval;
                if (DialogResult.OK != frmPfmc.ShowDialog(this))
                {
                    frmPfmc.Dispose();
                    return;
                }
                m_iWait = frmPfmc.iWait;
                m_isLat = frmPfmc.isLat;
                m_iLat = frmPfmc.iLat;
                m_iInterval = frmPfmc.iInterval;

                restartTimer();

                frmPfmc.Dispose();
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        /// <summary>
        /// Lets outside code set the flag. It returns quietly while m_dx is null, and unlike the
        /// menu click handler it also calls redraw so the change shows immediately.
        /// </summary>
        public void setNoDrop(bool isNoDropArg)
        {
            if (m_dx == null)
            {
                return;
            }
            m_dx.isNoDrop = isNoDropArg;
            m_dx.redraw();
        }

        private void menuNoDrop_Click(object sender, EventArgs e)
        {
            try
            {
                // Copies the item's check state, as it stands after the click, into m_dx.isNoDrop;
                // no redraw is requested here, unlike in setNoDrop.
                m_dx.isNoDrop = menuNoDrop.Checked;
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        private void menuGuide_Click(object sender, EventArgs e)
        {
            try
            {
                FormMdi.showGuide(this);
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        private void btnMin_Click(object sender, EventArgs e)
        {
            try
            {
                // Sends WM_SYSCOMMAND to the form's own handle rather than setting WindowState, so
                // Windows performs the minimize as it would for a system-menu command.
                Win.SendMessage(Handle, Win.WM_SYSCOMMAND, (IntPtr)SC_MINIMIZE, (IntPtr)0);
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        private void btnMax_Click(object sender, EventArgs e)
        {
            try
            {
                // Acts as a toggle: a maximized form is restored, and any other state is
                // maximized. For example, two clicks starting from normal give maximized, then
                // normal.
                if (WindowState == FormWindowState.Maximized)
                {
                    Win.SendMessage(Handle, Win.WM_SYSCOMMAND, (IntPtr)SC_RESTORE, (IntPtr)0);
                }
                else
                {
                    Win.SendMessage(Handle, Win.WM_SYSCOMMAND, (IntPtr)SC_MAXIMIZE, (IntPtr)0);
                }
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        /// <summary>
        /// Shows the title label again and clears the border on all three title buttons, undoing
        /// any hover highlight left by pboxMouseEnterLeave.
        /// </summary>
        public void showLblMain()
        {
            lblMain.Show();
            pboxMin.BorderStyle = BorderStyle.None;
            pboxMax.BorderStyle = BorderStyle.None;
            pboxClose.BorderStyle = BorderStyle.None;
        }

        /// <summary>
        /// Applies showLblMain to every FormView in the MDI parent's aFv, not only to this form.
        /// </summary>
        private void showLblMainAll()
        {
            foreach (FormView fv in m_dv.frmMdi.aFv)
            {
                fv.showLblMain();
            }
        }

        /// <summary>
        /// Hides the label as soon as the mouse enters it; only showLblMain brings it back.
        /// </summary>
        private void lblMain_MouseEnter(object sender, EventArgs e)
        {
            lblMain.Hide();
        }

        private void pboxMouseEnterLeave(object sender, bool isEnterArg)
        {
            // Events from any sender that is not a PictureBox are ignored.
            PictureBox pbox = sender as PictureBox;
            if (pbox == null)
            {
                return;
            }

            // On enter, the hovered box gets a single-line border and the other two lose theirs.
            // This way, even if a leave event was missed, only the box under the mouse stays
            // highlighted.
            if (isEnterArg)
            {
                pbox.BorderStyle = BorderStyle.FixedSingle;
                if (pbox != pboxMin)
                {
                    pboxMin.BorderStyle = BorderStyle.None;
                }
                if (pbox != pboxMax)
                {
                    pboxMax.BorderStyle = BorderStyle.None;
                }
                if (pbox != pboxClose)
                {
                    pboxClose.BorderStyle = BorderStyle.None;
                }
            }
            else
            {
                // On leave, only the sender's border is cleared; the others are left as they are.
                pbox.BorderStyle = BorderStyle.None;
            }
        }

        /// <summary>
        /// Each of the six enter and leave handlers forwards its sender, with true for enter and
        /// false for leave.
        /// </summary>
        private void pboxMin_MouseEnter(object sender, EventArgs e)
        {
            pboxMouseEnterLeave(sender, true);
        }

        private void pboxMin_MouseLeave(object sender, EventArgs e)
        {
            pboxMouseEnterLeave(sender, false);
        }

        private void pboxMax_MouseEnter(object sender, EventArgs e)
        {
            pboxMouseEnterLeave(sender, true);
        }

        private void pboxMax_MouseLeave(object sender, EventArgs e)
        {
            pboxMouseEnterLeave(sender, false);
        }

        private void pboxClose_MouseEnter(object sender, EventArgs e)
        {
            pboxMouseEnterLeave(sender, true);
        }

        private void pboxClose_MouseLeave(object sender, EventArgs e)
        {
            pboxMouseEnterLeave(sender, false);
        }

        private enum TypeSize
        {
            Original,
            OneFourth,
            OneSixteenth,
            OneSixtyFourth
        }
    }
}
