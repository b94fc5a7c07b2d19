/*
 * Handles the ruler menu of one viewer window: showing or hiding the ruler and choosing its
 * colour. setRulerShow sets m_isRulerShow and the menu check mark together, and the callers shown
 * follow each change with redraw(true). A colour choice asks whether it is for all windows,
 * handled by the MDI parent, or only for this one, stored in m_dx.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace dcm_viewer
{
    public partial class FormView
    {
        /// <summary>
        /// Read-only; change the state through setRulerShow so the check mark stays in step.
        /// </summary>
        public bool isRulerShow { get { return m_isRulerShow; } }

        /// <summary>
        /// No rebuild flag is raised; the caller's redraw is enough.
        /// </summary>
        public void setRulerShow(bool isShowArg)
        {
            menuRulerShow.Checked = isShowArg;
            m_isRulerShow = isShowArg;
        }

        /// <summary>
        /// Flips from the check mark, which setRulerShow keeps equal to m_isRulerShow, and then
        /// redraws.
        /// </summary>
        private void toggleRulerShowHide()
        {
            setRulerShow(! menuRulerShow.Checked);
            redraw(true);
        }

        /// <summary>
        /// The check mark has already flipped when the click arrives, so its value is the new
        /// state.
        /// </summary>
        private void menuRulerShow_Click(object sender, EventArgs e)
        {
            try
            {
                setRulerShow(menuRulerShow.Checked);
                redraw(true);
            }
            catch (Exception ex)
            {
                misc.Share.errMsgBox(this, ex);
            }
        }

        /// <summary>
        /// Stores the colour only; the local colour handler redraws afterwards.
        /// </summary>
        public void setRulerCol(Color colArg)
        {
            m_dx.colRuler = colArg;
        }

        private void menuRulerCol_Click(object sender, EventArgs e)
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
                        m_dv.frmMdi.showRulerColorDlg();
                        break;

                    case DialogResult.No:
                        // The dialog opens on the current ruler colour.
                        ColorDialog cd = new ColorDialog();
                        cd.Color = m_dx.colRuler;
                        // Cancel disposes the dialog and returns with the colour unchanged.
                        if (DialogResult.OK != cd.ShowDialog())
                        {
                            cd.Dispose();
                            return;
                        }
                        setRulerCol(cd.Color );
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
