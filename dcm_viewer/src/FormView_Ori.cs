/*
 * Settings for the "Ori" overlay: whether it is shown, kept in m_isOriShow and mirrored in
 * menuOriShow, and its font and colour, stored in m_dx. The set methods only store a value. The
 * menu handlers call them and then redraw, and they report exceptions through errMsgBox.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using dcm_setting;

namespace dcm_viewer
{
    public partial class FormView
    {
        public bool isOriShow { get { return m_isOriShow; } }

        /// <summary>
        /// Keeps the menu check mark and the field in step, so both are always set together.
        /// </summary>
        public void setOriShow(bool isShowArg)
        {
            menuOriShow.Checked = isShowArg;
            m_isOriShow = isShowArg;
        }

        private void toggleOriShowHide()
        {
            // The new state is the inverse of the menu check mark, not of m_isOriShow; the two
            // match because setOriShow sets both.
            setOriShow(! menuOriShow.Checked);
            redraw(true);
        }

        private void menuOriShow_Click(object sender, EventArgs e)
        {
            try
            {
                // Copies the check state as it stands when Click fires into m_isOriShow.
                setOriShow(menuOriShow.Checked);
                redraw(true);
            }
            catch (Exception ex)
            {
                misc.Share.errMsgBox(this, ex);
            }
        }

        public void setOriFont(Font fontArg)
        {
            m_dx.fontOri = fontArg;
        }

        private void menuOriFont_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog starts with the current font, so cancelling changes nothing.
                FontDialog fd = new FontDialog();
                fd.Font = m_dx.fontOri;
                if (DialogResult.OK != fd.ShowDialog())
                {
                    fd.Dispose();
                    return;
                }
                setOriFont(fd.Font);
                redraw(true);
            }
            catch (Exception ex)
            {
                misc.Share.errMsgBox(this, ex);
            }
        }

        public void setOriCol(Color colArg)
        {
            m_dx.colOri = colArg;
        }

        private void menuOriCol_Click(object sender, EventArgs e)
        {
            try
            {
                ColorDialog cd = new ColorDialog();
                // The dialog starts with the current colour, so cancelling leaves colOri
                // unchanged.
                cd.Color = m_dx.colOri;
                if (DialogResult.OK != cd.ShowDialog())
                {
                    cd.Dispose();
                    return;
                }
                setOriCol(cd.Color);
                redraw(true);
            }
            catch (Exception ex)
            {
                misc.Share.errMsgBox(this, ex);
            }
        }
    }
}
