/*
 * Handles the menu for the fusion text drawn at the bottom right of one viewer window: copying it,
 * showing or hiding it, and choosing its font and colour. setFuInfShow sets m_isFuInfShow and the
 * menu check mark together and raises m_isNewStrFusion. A font or colour choice goes either to the
 * MDI parent for all windows or into m_dx for this window alone. Every local change ends in
 * redraw(true), and each handler shows its own exceptions in an error box.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace dcm_viewer
{
    public partial class FormView
    {
        private void menuFuInfCopy_Click(object sender, EventArgs e)
        {
            try
            {
                // Copies the bottom right text from m_dx; a null text makes SetText throw, which
                // the catch reports.
                Clipboard.SetText(m_dx.strTextBottomRight);
            }
            catch (Exception ex)
            {
                misc.Share.errMsgBox(this, ex);
            }
        }

        /// <summary>
        /// Read-only; change the state through setFuInfShow so the check mark and the text flag
        /// follow it.
        /// </summary>
        public bool isFuInfShow { get { return m_isFuInfShow; } }

        /// <summary>
        /// Raises the flag so the bottom right fusion text is rebuilt on the next draw.
        /// </summary>
        public void setFuInfShow(bool isShowArg)
        {
            menuFuInfShow.Checked = isShowArg;
            m_isFuInfShow = isShowArg;
            m_isNewStrFusion = true;
        }

        /// <summary>
        /// Flips from the check mark, which setFuInfShow keeps equal to m_isFuInfShow, and then
        /// redraws.
        /// </summary>
        private void toggleFuInfShowHide()
        {
            setFuInfShow(! menuFuInfShow.Checked);
            redraw(true);
        }

        /// <summary>
        /// The check mark has already flipped when the click arrives, so its value is the new
        /// state.
        /// </summary>
        private void menuFuInfShow_Click(object sender, EventArgs e)
        {
            try
            {
                setFuInfShow(menuFuInfShow.Checked);
                redraw(true);
            }
            catch (Exception ex)
            {
                misc.Share.errMsgBox(this, ex);
            }
        }

        /// <summary>
        /// Only stores the font in m_dx and does not redraw; the local font handler calls
        /// redraw(true) right after it.
        /// </summary>
        public void setFuInfFont(Font fontArg)
        {
            m_dx.fontBottomRight = fontArg;
        }

        private void menuFuInfFont_Click(object sender, EventArgs e)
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
                        m_dv.frmMdi.showFuInfFontDlg();
                        break;

                    case DialogResult.No:
                        // The dialog opens on this window's current bottom right font.
                        FontDialog fd = new FontDialog();
                        fd.Font = m_dx.fontBottomRight;
                        // Cancel disposes the dialog and returns with the font and the picture
                        // unchanged.
                        if (DialogResult.OK != fd.ShowDialog())
                        {
                            fd.Dispose();
                            return;
                        }
                        setFuInfFont(fd.Font);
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
        /// Only stores the colour; nothing is redrawn until the caller does so, as the local colour
        /// handler does.
        /// </summary>
        public void setFuInfCol(Color colArg)
        {
            m_dx.colBottomRight = colArg;
        }

        private void menuFuInfCol_Click(object sender, EventArgs e)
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
                        m_dv.frmMdi.showFuInfColorDlg();
                        break;

                    case DialogResult.No:
                        // The dialog opens on the current bottom right colour, and Cancel leaves
                        // that colour unchanged.
                        ColorDialog cd = new ColorDialog();
                        cd.Color = m_dx.colBottomRight;
                        if (DialogResult.OK != cd.ShowDialog())
                        {
                            cd.Dispose();
                            return;
                        }
                        setFuInfCol(cd.Color);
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
