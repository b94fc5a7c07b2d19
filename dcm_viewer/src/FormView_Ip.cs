/*
 * Menu handlers for two drawing settings of the view: the interpolation mode kept in m_ipDn and
 * the fusion gamma kept in m_gamFu. Interpolation items only store the chosen mode, and their
 * check marks are recomputed from m_ipDn each time the drop-down opens. The gamma items set the
 * gamma from a preset, from a submenu rebuilt from the configured gamma directory, or through the
 * gamma editor dialog, which can apply gammas through a callback while it is open. Every handler
 * reports exceptions in a message box through Share.errMsgBox.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using misc;

namespace dcm_viewer
{
    public partial class FormView
    {
        /// <summary>
        /// Each item is checked exactly when its mode equals m_ipDn, so one of the seven is
        /// checked; if m_ipDn holds any other InterpolationMode value, none is.
        /// </summary>
        private void prepairMenuIpDn()
        {
            menuIpDnLq.Checked = (InterpolationMode.Low == m_ipDn);
            menuIpDnHq.Checked = (InterpolationMode.High == m_ipDn);
            menuIpDnBl.Checked = (InterpolationMode.Bilinear == m_ipDn);
            menuIpDnBc.Checked = (InterpolationMode.Bicubic == m_ipDn);
            menuIpDnNn.Checked = (InterpolationMode.NearestNeighbor == m_ipDn);
            menuIpDnHbl.Checked = (InterpolationMode.HighQualityBilinear == m_ipDn);
            menuIpDnHbc.Checked = (InterpolationMode.HighQualityBicubic == m_ipDn);
        }

        /// <summary>
        /// The checks are refreshed here, when the menu opens, so they also reflect a mode set
        /// through the public setIpDn.
        /// </summary>
        private void menuIpDn_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                prepairMenuIpDn();
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        /// <summary>
        /// Only stores the mode; there is no redraw and no menu update here.
        /// </summary>
        public void setIpDn(InterpolationMode ipArg)
        {
            m_ipDn = ipArg;
        }

        /// <summary>
        /// This handler and the six after it differ only in the InterpolationMode they pass to
        /// setIpDn.
        /// </summary>
        private void menuIpDnLq_Click(object sender, EventArgs e)
        {
            try
            {
                setIpDn(InterpolationMode.Low);
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        private void menuIpDnHq_Click(object sender, EventArgs e)
        {
            try
            {
                setIpDn(InterpolationMode.High);
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        private void menuIpDnBl_Click(object sender, EventArgs e)
        {
            try
            {
                setIpDn(InterpolationMode.Bilinear);
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        private void menuIpDnBc_Click(object sender, EventArgs e)
        {
            try
            {
                setIpDn(InterpolationMode.Bicubic);
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        private void menuIpDnNn_Click(object sender, EventArgs e)
        {
            try
            {
                setIpDn(InterpolationMode.NearestNeighbor);
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        private void menuIpDnHbl_Click(object sender, EventArgs e)
        {
            try
            {
                setIpDn(InterpolationMode.HighQualityBilinear);
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        private void menuIpDnHbc_Click(object sender, EventArgs e)
        {
            try
            {
                setIpDn(InterpolationMode.HighQualityBicubic);
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        /// <summary>
        /// Shows an icon of the current fusion gamma on the menuFusionGammaCur item; if no bitmap
        /// is returned, the previous image stays.
        /// </summary>
        private void menuFusionGamma_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                System.Drawing.Bitmap bmpGamCur =
                    img_prinerix.Gamma.getBmpIconFromGamma(m_gamFu);
                if (null == bmpGamCur) return;
                menuFusionGammaCur.Image = bmpGamCur;
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        private void menuFusionGammaMdi_Click(object sender, EventArgs e)
        {
            try
            {
                setFusionGammaMdi();
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        private void menuFusionGammaBase_Click(object sender, EventArgs e)
        {
            try
            {
                setFusionGammaBase();
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        private void menuFusionGammaCustom_Click(object sender, EventArgs e)
        {
            try
            {
                setFusionGammaCustom();
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        private void menuFusionGammaDefault_Click(object sender, EventArgs e)
        {
            try
            {
                // A gamma of 1.0 is the identity curve, so this resets the fusion gamma to no
                // correction.
                applyFusionGam(new img_prinerix.Gamma(1.0));
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        /// <summary>
        /// Shared click handler for the items built from the gamma directory, which is wired up in
        /// menuFusionGammaDir_DropDownOpening. If getGamma returns null, nothing is applied or
        /// redrawn.
        /// </summary>
        private void menuFusionGammaAll(object sender, EventArgs e)
        {
            try
            {
                img_prinerix.Gamma gamma = img_prinerix.MenuItemGam.getGamma(sender as img_prinerix.MenuItemGam, this);
                if (null == gamma) return;
                applyFusionGam(gamma);
                redraw(true);
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        /// <summary>
        /// Set while the directory submenu is being rebuilt, so a nested DropDownOpening returns at
        /// once instead of clearing and filling the list again.
        /// </summary>
        private bool m_isMenuFusionGammaDir_DropDownOpening = false;
        private void menuFusionGammaDir_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                if (m_isMenuFusionGammaDir_DropDownOpening) return;
                m_isMenuFusionGammaDir_DropDownOpening = true;

                // If the gamma directory does not exist, the items from an earlier opening are
                // left in place.
                if (!System.IO.Directory.Exists(common_config.Conf.strDirGamma)) return;
                // Clearing first means each opening lists the directory's current contents with no
                // duplicates.
                menuFusionGammaDir.DropDownItems.Clear();
                menuFusionGammaDir.DropDownItems.AddRange(
                    img_prinerix.MenuItemGam.getAMenuGamFromDir(
                    common_config.Conf.strDirGamma,
                    menuFusionGammaAll, this));
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
            finally
            {
                // Runs on every exit path, including the early returns and exceptions.
                m_isMenuFusionGammaDir_DropDownOpening = false;
            }
        }

        private void menuFusionGammaEdit_Click(object sender, EventArgs e)
        {
            try
            {
                // The editor gets applyFusionGam as a callback and can change the gamma while it
                // is open, so the reference held now is put back if the dialog is cancelled.
                img_prinerix.Gamma bkupArg = m_gamFu;

                gamma_editor.FormMain fma = new gamma_editor.FormMain(m_gamFu);
                fma.strPathDirGam = common_config.Conf.strDirGamma;
                fma.TopMost = this.TopMost;
                fma.deVoidGammaApply = new Action<img_prinerix.Gamma>(applyFusionGam);

                // Centers the dialog on m_dv.frmMdi. Example: Left 100, Width 800 and a dialog 400
                // wide give iX = 100 + (800 − 400) / 2 = 300.
                int iX = m_dv.frmMdi.Left + (m_dv.frmMdi.Width - fma.Width) / 2;
                int iY = m_dv.frmMdi.Top + (m_dv.frmMdi.Height - fma.Height) / 2;
                fma.Location = new System.Drawing.Point(iX, iY);

                // Any result other than OK counts as a cancel: the saved gamma is restored and the
                // view is redrawn to drop any preview.
                if (DialogResult.OK != fma.ShowDialog(this))
                {
                    fma.Dispose();
                    m_gamFu = bkupArg;
                    redraw(true);
                    return;
                }
                applyFusionGam(fma.gamma);
                fma.Dispose();
                // A gamma accepted from the editor is marked as custom, with the other two choices
                // unchecked.
                menuFusionGammaMdi.Checked = false;
                menuFusionGammaBase.Checked = false;
                menuFusionGammaCustom.Checked = true;
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

    }
}
