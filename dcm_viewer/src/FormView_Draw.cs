/*
 * Handles the menu for the drawn shapes and their top right text in one viewer window: copying
 * that text, showing or hiding the shapes, and choosing font, colour, bold and dash. The show
 * state is held in both m_isDrawShow and the menu check mark. setDrawShow changes both together,
 * and toggleDrawShowHide relies on them being equal. Each style handler asks whether the change is
 * for every window or only this one. Yes passes the choice to the MDI parent through m_dv.frmMdi,
 * No changes this window's drawing helper m_dx and redraws, and Cancel matches no case and changes
 * nothing. Every handler catches its own exceptions and shows them in an error box.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace dcm_viewer
{
    public partial class FormView
    {
        /// <summary>
        /// Copies the top right text held by m_dx to the clipboard; if that text is null,
        /// Clipboard.SetText throws and the catch reports it in an error box.
        /// </summary>
        private void menuDrawCopy_Click(object sender, EventArgs e)
        {
            try
            {
                Clipboard.SetText(m_dx.strTextTopRight);
            }
            catch (Exception ex)
            {
                misc.Share.errMsgBox(this, ex);
            }
        }

        /// <summary>
        /// Read-only; change the state through setDrawShow so the check mark and the rebuild flags
        /// stay in step with it.
        /// </summary>
        public bool isDrawShow { get { return m_isDrawShow; } }

        /// <summary>
        /// Raises the dirty flags so the shapes and their text are rebuilt on the next draw.
        /// </summary>
        public void setDrawShow(bool isShowArg)
        {
            // The check mark is set along with the field so that code reading either one, like
            // toggleDrawShowHide, sees the same state.
            menuDrawShowHide.Checked = isShowArg;
            m_isDrawShow = isShowArg;
            m_isNewSh = true;
            m_isNewStrDraw = true;
        }

        /// <summary>
        /// Each opening reloads the bold and dash marks from appSetting. This overwrites any mark
        /// left by a local No answer, so the marks show the shared setting rather than this
        /// window's own.
        /// </summary>
        private void menuDraw_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                menuDrawBold.Checked = appSetting.isDrawBold;
                menuDrawDash.Checked = appSetting.isDrawDash;
            }
            catch (Exception ex)
            {
                misc.Share.errMsgBox(this, ex);
            }
        }

        private void toggleDrawShowHide()
        {
            // Flips from the menu check mark, which setDrawShow keeps equal to m_isDrawShow.
            setDrawShow( ! menuDrawShowHide.Checked );
            // Redraw comes after setDrawShow so the flags it raised are seen by this draw.
            redraw();
        }

        /// <summary>
        /// The check mark has already flipped by the time the click arrives, so its new value is
        /// the wanted state.
        /// </summary>
        private void menuDrawShowHide_Click(object sender, EventArgs e)
        {
            try
            {
                setDrawShow((menuDrawShowHide.Checked));
                redraw();
            }
            catch (Exception ex)
            {
                misc.Share.errMsgBox(this, ex);
            }
        }

        private void menuDrawFont_Click(object sender, EventArgs e)
        {
            try
            {
                // Yes hands the font choice to the MDI parent for all windows, and No edits only
                // this window. Cancel matches no case and does nothing.
                switch (MessageBox.Show(this,
                    FormView_str.ask_all_or_local1 + "\n" +
                    FormView_str.ask_all_or_local2 + "\n" +
                    FormView_str.ask_all_or_local3,
                    FormMdi_str._VIEWER_NAME,
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1))
                {
                    case DialogResult.Yes:
                        m_dv.frmMdi.showDrawFontDlg();
                        break;

                    case DialogResult.No:
                        // The dialog opens on this window's current top right font, so OK without
                        // a change reapplies the same font.
                        FontDialog fd = new FontDialog();
                        fd.Font = m_dx.fontTopRight;
                        // Cancelling the font dialog disposes it and returns before anything is
                        // changed or redrawn.
                        if (DialogResult.OK != fd.ShowDialog())
                        {
                            fd.Dispose();
                            return;
                        }

                        // setFontDraw changes only this window; the redraw after it shows the new
                        // font.
                        setFontDraw(fd.Font );
                        redraw();
                        break;
                }

            }
            catch (Exception ex)
            {
                misc.Share.errMsgBox(this, ex);
            }
        }

        private void menuDrawColor_Click(object sender, EventArgs e)
        {
            try
            {
                // The same three-way choice as for the font: Yes opens the MDI parent's colour
                // dialog, and No picks a colour for this window alone.
                switch (MessageBox.Show(this,
                    FormView_str.ask_all_or_local1 + "\n" +
                    FormView_str.ask_all_or_local2 + "\n" +
                    FormView_str.ask_all_or_local3,
                    FormMdi_str._VIEWER_NAME,
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1))
                {
                    case DialogResult.Yes:
                        m_dv.frmMdi.showDrawColDlg();
                        break;

                    case DialogResult.No:
                        // Seeded with the current top right colour, so the dialog opens on it.
                        ColorDialog cd = new ColorDialog();
                        cd.Color = m_dx.colTopRight;
                        // Cancel disposes the dialog and leaves the colour and the picture as they
                        // were.
                        if (DialogResult.OK != cd.ShowDialog())
                        {
                            cd.Dispose();
                            return;
                        }

                        setColDraw(cd.Color );
                        redraw();
                        break;
                }

            }
            catch (Exception ex)
            {
                misc.Share.errMsgBox(this, ex);
            }
        }

        /// <summary>
        /// The check mark, which menuDraw_DropDownOpening loads from appSetting, has already
        /// flipped by the time the click arrives, so its new value is the wanted bold state.
        /// </summary>
        private void menuDrawBold_Click(object sender, EventArgs e)
        {
            try
            {
                // Yes applies to all windows through the MDI parent, No to this window only.
                switch (MessageBox.Show(this,
                    FormView_str.ask_all_or_local1 + "\n" +
                    FormView_str.ask_all_or_local2 + "\n" +
                    FormView_str.ask_all_or_local3,
                    FormMdi_str._VIEWER_NAME,
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1))
                {
                    case DialogResult.Yes:
                        // The MDI parent gets the check mark as the click left it; this handler
                        // does no redraw on this path.
                        m_dv.frmMdi.setDrawBold(menuDrawBold.Checked);
                        break;

                    case DialogResult.No:
                        // Local bold change, then an immediate redraw of this window only.
                        setBoldDraw(menuDrawBold.Checked);
                        redraw();
                        break;
                }

            }
            catch (Exception ex)
            {
                misc.Share.errMsgBox(this, ex);
            }
        }

        /// <summary>
        /// Like bold, the dash state is the check mark as the click has flipped it.
        /// </summary>
        private void menuDrawDash_Click(object sender, EventArgs e)
        {
            try
            {
                switch (MessageBox.Show(this,
                    FormView_str.ask_all_or_local1 + "\n" +
                    FormView_str.ask_all_or_local2 + "\n" +
                    FormView_str.ask_all_or_local3,
                    FormMdi_str._VIEWER_NAME,
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1))
                {
                    case DialogResult.Yes:
                        // For all windows, the dash state goes to the MDI parent just as the check
                        // mark now shows it, without a local redraw here.
                        m_dv.frmMdi.setDrawDash(menuDrawDash.Checked);
                        break;

                    case DialogResult.No:
                        // Local dash change for this window, followed by its redraw.
                        setDashDraw(menuDrawDash.Checked);
                        redraw();
                        break;
                }

            }
            catch (Exception ex)
            {
                misc.Share.errMsgBox(this, ex);
            }
        }
    }
}
