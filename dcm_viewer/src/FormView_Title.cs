/*
 * Title updates are deferred: updateTitle only sets m_isToUpdateTitle, and updateTitleReal
 * rebuilds the title, at most once for each request.
 */
namespace dcm_viewer
{
    using System.Windows.Forms;
    using System.Drawing.Drawing2D;
    using misc;

    public partial class FormView : System.Windows.Forms.Form
    {
        public void updateTitleReal()
        {
            // Clearing the flag before building the title means repeated calls do nothing until
            // updateTitle is called again.
            if (false == m_isToUpdateTitle) return;
            m_isToUpdateTitle = false;

            // Example: view 2 with program title T gives "2: T". The directory path, short or
            // full, is appended only for a folder source with menuTitle checked.
            string strTitle = m_iViewNo.ToString() + ": " + m_strProgTitle;
            if (DataView.Source.folder == m_dv.src &&
                menuTitle.Checked)
            {
                strTitle += (appSetting.isTitleShort) ? m_dv.strDirShort
                    : m_dv.strDirPath;
            }

            try
            {
                this.Text = strTitle;
                lblMain.Text = strTitle;
            }
            catch { }
        }

        public void updateTitle()
        {
            m_isToUpdateTitle = true;
        }
    }
}
