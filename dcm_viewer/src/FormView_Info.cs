/*
 * Handles the menu for the information text at the top left of one viewer window: copying it,
 * showing or hiding it, applying a modality preset, and choosing its font, colour and area width.
 * Whether the text is shown is decided from the info items, not from the check mark.
 * switchInfoShow re-checks the items with updateInfo and shows the text only when m_lstInfoItem is
 * not null. The area width is kept in m_iArea1Wid and m_isArea1Px and copied into the drawing
 * helper m_dx, except while the view is minimised. Font and colour follow the same all-windows or
 * this-window choice as the other text areas.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using misc;

namespace dcm_viewer
{
    public partial class FormView
    {
        private void menuInfoCopy_Click(object sender, EventArgs e)
        {
            try
            {
                // Copies the top left text from m_dx; if that text is null, SetText throws and the
                // catch shows the error.
                Clipboard.SetText(m_dx.strTextTopLeft);
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        /// <summary>
        /// Read-only; change the state through setInfoShow so the check mark and m_isNewStrInf
        /// follow it.
        /// </summary>
        public bool isInfoShow
        {
            get { return m_isInfoShow; }
        }

        /// <summary>
        /// Keeps the menu check mark and m_isInfoShow equal and raises m_isNewStrInf, like the
        /// other show setters raise their text flags.
        /// </summary>
        public void setInfoShow(bool isShowArg)
        {
            menuInfShowHide.Checked = isShowArg;
            m_isInfoShow = isShowArg;
            m_isNewStrInf = true;
        }

        /// <summary>
        /// Re-checks the info items first; the menu shows the state that results, and a later
        /// display re-checks again.
        /// </summary>
        private void switchInfoShow()
        {
            // 現在、非表示まで念のため再チェック
            updateInfo(null);

            // 再チェックの結果、非表示になっても、
            // メニューで表示しておいて、表示時に再チェックにまかせる。
            setInfoShow(null != m_lstInfoItem);
            redraw();
        }

        /// <summary>
        /// The click does not use the flipped check mark; setInfoShow inside switchInfoShow
        /// overwrites it with the result of the re-check.
        /// </summary>
        private void menuInfoShowHide_Click(object sender, EventArgs e)
        {
            try
            {
                switchInfoShow();
                redraw();
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        /// <summary>
        /// A null modality is passed as an empty string so the preset lookup never gets null.
        /// </summary>
        private void menuInfoPreset_Click(object sender, EventArgs e)
        {
            try
            {
                // Surrounding blanks are trimmed, so a modality of " CT " is passed as "CT".
                string strMod = (null == m_strModality) ? "" : m_strModality.Trim();
                // The modality goes to the MDI parent together with this window's current preset,
                // m_strInfoPreset.
                m_dv.frmMdi.presetInfo(strMod, m_strInfoPreset);
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        /// <summary>
        /// Only stores the font in m_dx; the local font handler redraws right after calling it.
        /// </summary>
        public void setInfoFont(Font fontArg)
        {
            m_dx.fontTopLeft = fontArg;
        }

        private void menuInfoFont_Click(object sender, EventArgs e)
        {
            try
            {
                // Yes applies the font to all windows through the MDI parent, No only to this
                // window, and Cancel does nothing.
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
                        m_dv.frmMdi.showInfoFontDlg();
                        break;

                    case DialogResult.No:
                        // The dialog opens on this window's top left font; Cancel disposes it and
                        // returns with nothing changed.
                        FontDialog fd = new FontDialog();
                        fd.Font = m_dx.fontTopLeft;
                        if (DialogResult.OK != fd.ShowDialog())
                        {
                            fd.Dispose();
                            return;
                        }
                        setInfoFont(fd.Font);
                        redraw();
                        break;
                }

            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        /// <summary>
        /// Only stores the colour in m_dx; redrawing is left to the caller.
        /// </summary>
        public void setInfoCol(Color colArg)
        {
            m_dx.colTopLeft = colArg;
        }

        private void menuInfoColor_Click(object sender, EventArgs e)
        {
            try
            {
                // As with the font, Yes opens the MDI parent's colour dialog for all windows, and
                // No opens a local colour dialog. Cancel does nothing.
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
                        m_dv.frmMdi.showInfoColorDlg();
                        break;

                    case DialogResult.No:
                        // The dialog opens on the current top left colour, so OK without a change
                        // reapplies it.
                        ColorDialog cd = new ColorDialog();
                        cd.Color = m_dx.colTopLeft;
                        if (DialogResult.OK != cd.ShowDialog())
                        {
                            cd.Dispose();
                            return;
                        }
                        setInfoCol(cd.Color);
                        redraw();
                        break;
                }
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        /// <summary>
        /// The requested width is always kept in m_iArea1Wid, but a minimised view draws with 100
        /// non-pixel units until it is restored.
        /// </summary>
        public void setInfoWidth(int iWidArg, bool isPixArg)
        {
            // The values are saved before the state check, so a call made while the view is
            // minimised still records the real width. For example, setInfoWidth(250, true) while
            // minimised keeps 250 and true here but gives m_dx 100 and false. Otherwise m_dx gets
            // 250 and true.
            m_iArea1Wid = iWidArg;
            m_isArea1Px = isPixArg;
            if (FormView.State.min == state)
            { m_dx.iArea1Wid = 100; m_dx.isArea1Px = false; }
            else
            { m_dx.iArea1Wid = m_iArea1Wid; m_dx.isArea1Px = m_isArea1Px; }
            // Redraws through m_dx directly rather than through the form's own redraw.
            m_dx.redraw();
        }

        private void menuInfoWidth_Click(object sender, EventArgs e)
        {
            try
            {
                // Without the drawing helper there is no current width to show, so the dialog is
                // skipped.
                if (null == m_dx) return;
                // The dialog is seeded from m_dx, so while the view is minimised it shows 100
                // non-pixel units rather than the stored m_iArea1Wid.
                FormOverArea fo = new FormOverArea();
                // Copies TopMost so the dialog is not left behind a topmost viewer window.
                fo.TopMost = this.TopMost;
                fo.iWid = m_dx.iArea1Wid;
                fo.isPix = m_dx.isArea1Px;
                // Cancel disposes the dialog and keeps the old width in both the form and m_dx.
                if (DialogResult.OK != fo.ShowDialog(this))
                {
                    fo.Dispose();
                    return;
                }
                setInfoWidth(fo.iWid, fo.isPix);
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }
    }
}
