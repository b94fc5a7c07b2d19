/*
 * Handles the menu for the text drawn at the bottom left of one viewer window: copying it, showing
 * or hiding it, and choosing its font and colour. setProgShow keeps m_isProgShow equal to the menu
 * check mark and raises m_isNewStrProg. A font or colour change asks whether it is for all
 * windows, handled by the MDI parent, or only for this one, stored in m_dx. Local changes end in
 * redraw(true), and each handler shows its own exceptions in an error box.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace dcm_viewer
{
    public partial class FormView
    {
        private void menuProgCopy_Click(object sender, EventArgs e)
        {
            try
            {
                // Copies the bottom left text from m_dx; a null text makes SetText throw, and the
                // catch reports it.
                Clipboard.SetText(m_dx.strTextBottomLeft);
            }
            catch (Exception ex)
            {
                misc.Share.errMsgBox(this, ex);
            }
        }

        /// <summary>
        /// Read-only; change the state through setProgShow so the check mark and the text flag
        /// follow it.
        /// </summary>
        public bool isProgShow { get { return m_isProgShow; } }

        /// <summary>
        /// Raises the flag so the bottom left text is rebuilt on the next draw.
        /// </summary>
        public void setProgShow(bool isShowArg)
        {
            menuProgShow.Checked = isShowArg;
            m_isProgShow = isShowArg;
            m_isNewStrProg = true;
        }

        /// <summary>
        /// Flips from the check mark, which setProgShow keeps equal to m_isProgShow, and then
        /// redraws.
        /// </summary>
        private void toggleProgShowHide()
        {
            setProgShow(! menuProgShow.Checked);
            redraw(true);
        }

        /// <summary>
        /// The check mark has already flipped when the click arrives, so its value is the new
        /// state.
        /// </summary>
        private void menuProgShow_Click(object sender, EventArgs e)
        {
            try
            {
                setProgShow(menuProgShow.Checked);
                redraw(true);
            }
            catch (Exception ex)
            {
                misc.Share.errMsgBox(this, ex);
            }
        }

        /// <summary>
        /// Only stores the font in m_dx without redrawing; the local font handler redraws right
        /// after.
        /// </summary>
        public void setProgFont(Font fontArg)
        {
            m_dx.fontBottomLeft = fontArg;
        }

        private void menuProgFont_Click(object sender, EventArgs e)
        {
            try
            {
                // Yes applies the font to all windows, No to this one only, Cancel does nothing.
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
                        m_dv.frmMdi.showProgFontDlg();
                        break;

                    case DialogResult.No:
                        // The dialog opens on this window's current bottom left font.
                        FontDialog fd = new FontDialog();
                        fd.Font = m_dx.fontBottomLeft;
                        // Cancel disposes the dialog and returns with the font and the picture
                        // unchanged.
                        if (DialogResult.OK != fd.ShowDialog())
                        {
                            fd.Dispose();
                            return;
                        }
                        setProgFont(fd.Font);
                        redraw(true);
                        break;
                }

            }
            catch (Exception ex)
            {
                misc.Share.errMsgBox(this, ex);
            }
        }

        /// <summary>
        /// Only stores the colour; nothing is redrawn until the caller does so.
        /// </summary>
        public void setProgCol(Color colArg)
        {
            m_dx.colBottomLeft = colArg;
        }

        private void menuProgCol_Click(object sender, EventArgs e)
        {
            try
            {
                // Yes applies the colour to all windows, No to this one only, Cancel does nothing.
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
                        m_dv.frmMdi.showProgColorDlg();
                        break;

                    case DialogResult.No:
                        // The dialog opens on the current bottom left colour, and Cancel leaves
                        // that colour unchanged.
                        ColorDialog cd = new ColorDialog();
                        cd.Color = m_dx.colBottomLeft;
                        if (DialogResult.OK != cd.ShowDialog())
                        {
                            cd.Dispose();
                            return;
                        }
                        setProgCol(cd.Color);
                        redraw(true);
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
