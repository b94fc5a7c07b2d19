/*
 * Menu handlers of the viewer form for gamma, color lookup table (CLUT), combi presets (window
 * level/width, inversion, gamma and CLUT together), fusion with another open view, and upscaling
 * interpolation. The directory-based submenus are rebuilt from configured folders each time they
 * open, with a per-menu flag that turns away a nested opening of the same menu. The edit handlers
 * save the current setting, open an editor that receives an apply callback, restore the saved
 * value when the editor returns cancel or null, and apply the edited value otherwise. Fusion works
 * in three steps: the user picks another FormView from the MDI frame's list, the choice is written
 * into the menu item's Name, and menuFusionOne_Click parses it back into m_fvFu, m_typFu and
 * m_iColFu before updateFu and redraw. Most handlers catch exceptions and report them through
 * Share.errMsgBox.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using img_prinerix;
using common_config;
using dcm_lib;
using coor;
using misc;
using dcm_viewer.Properties;
using wlww_editor;
using gamma_editor;
using clut_editor;
using combi_editor;

namespace dcm_viewer
{
    public partial class FormView : Form
    {
        #region Event in menu ///////////////////////////////////
        #region Gamma //////////////////////////////////////////

        /// <summary>
        /// Event of "Gamma" menu opening.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuGammaDirMenu_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                // A set flag means this menu is already being rebuilt by an outer call, so the
                // nested call returns without clearing and refilling the submenu a second time.
                if (m_isMenuGammaDirMenu_DropDownOpening)
                {
                    return;
                }
                // The flag is set before any work, and the finally block clears it again on every
                // exit, including the early return for a missing folder.
                m_isMenuGammaDirMenu_DropDownOpening = true;

                //////#// Check : Folder existence
                if (!Directory.Exists(Conf.strDirGamma))
                {
                    // Returning here happens before the Clear below, so when the gamma folder is
                    // missing the submenu keeps whatever items it already had.
                    return;
                }

                //////#// Creat menu recursively

                // Initialize
                menuGammaDirMenu.DropDownItems.Clear();

                // Create menu recursively
                menuGammaDirMenu.DropDownItems.AddRange(MenuItemGam.getAMenuGamFromDir(Conf.strDirGamma, menuGammaAll, this));
            }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
            finally { m_isMenuGammaDirMenu_DropDownOpening = false; }
        }

        /// <summary>
        /// Opens the gamma editor modally over the MDI frame; the editor gets applyGam so it can
        /// push gammas to this view while open, which is why a cancel has to put the saved gamma
        /// back and redraw.
        /// </summary>
        private void menuGammaEdit_Click(object sender, EventArgs e)
        {

            try
            {
                // Saved before the editor is created, because the editor's apply callback can
                // replace m_gam while the dialog is open.
                Gamma backGamma = m_gam;

                gamma_editor.FormMain frmGamEdit = new gamma_editor.FormMain(m_gam);
                frmGamEdit.strPathDirGam = Conf.strDirGamma;
                frmGamEdit.TopMost = this.TopMost;
                frmGamEdit.deVoidGammaApply = applyGam;
                // Centers the editor on the MDI frame with integer division; for example Left 100,
                // Width 1000 and an editor 400 wide give 100 + 600 / 2 = 400.
                int iX = m_dv.frmMdi.Left + (m_dv.frmMdi.Width  - frmGamEdit.Width)/2;
                int iY = m_dv.frmMdi.Top  + (m_dv.frmMdi.Height - frmGamEdit.Height)/2;
                frmGamEdit.Location = new Point(iX, iY);

                // Any result other than OK is treated as cancel: the form is disposed, the saved
                // gamma is assigned back directly to m_gam, and redraw(true) shows it.
                if (DialogResult.OK != frmGamEdit.ShowDialog(this)) { frmGamEdit.Dispose(); m_gam = backGamma; redraw(true); return; }

                // On OK the editor's final gamma goes through applyGam, the same path the live
                // preview used.
                applyGam(frmGamEdit.gamma);

                frmGamEdit.Dispose();

                // The menuGammaMdi check is cleared once an edited gamma has been applied to this
                // view.
                menuGammaMdi.Checked = false;
                
            }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
        }

        #endregion Gamma /////////////////////////////////////////
        #region Color Look Up Table /////////////////////////////

        /// <summary>
        /// Refreshes the icon of the current-CLUT item each time the CLUT menu opens, guarded by
        /// its own reentrancy flag.
        /// </summary>
        private void menuClut_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                if (m_isMenuClut_DropDownOpening)
                {
                    return;
                }
                m_isMenuClut_DropDownOpening = true;

                // A null m_clut is shown with the built-in col16 resource; otherwise an icon is
                // generated from the current table.
                Bitmap bmpClut = (null==m_clut) ? Resources.col16 : img_prinerix.Clut.getBmpIconFromClut(m_clut);
                // If no icon can be produced, the item keeps its previous image.
                if (bmpClut == null) { return; }
                menuClutCur.Image = bmpClut;
            }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
            finally { m_isMenuClut_DropDownOpening = false; }
        }

        /// <summary>
        /// A null m_clut stands for the default display without a lookup table, and redraw(true)
        /// rebuilds the image with it.
        /// </summary>
        private void menuClutDefault_Click(object sender, EventArgs e)
        {
            try
            {
                m_clut = null;
                redraw(true);
            }
            catch (Exception ex) { Share.errMsgBox(this,ex); }
        }
        
        /// <summary>
        /// Shared Click handler for every CLUT file item built by getAMenuClutFromDir; it reads the
        /// table belonging to the clicked item.
        /// </summary>
        private void menuClutAll(object sender, EventArgs e)
        {
            try
            {
                Clut backClut = MenuItemClut.getClut(sender as MenuItemClut, this);
                // A null table leaves the current CLUT and image unchanged.
                if (backClut == null) { return; }
                m_clut = backClut;
                redraw(true);
            }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
        }
        
        private void menuClutDir_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                // Same reentrancy guard and folder check as the gamma folder menu, here for the
                // CLUT folder.
                if (m_isMenuClutDir_DropDownOpening)
                {
                    return;
                }
                m_isMenuClutDir_DropDownOpening = true;

                //////#// Check : Folder existence
                if (!Directory.Exists(Conf.strDirClut))
                {
                    return;
                }

                //////#// Creat menu recursively

                // Initialize
                menuClutDirMenu.DropDownItems.Clear();

                // Create menu recursively
                menuClutDirMenu.DropDownItems.AddRange(MenuItemClut.getAMenuClutFromDir(Conf.strDirClut, menuClutAll, this));
            }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
            finally { m_isMenuClutDir_DropDownOpening = false; }
        }
        
        /// <summary>
        /// Apply Clut given.
        /// </summary>
        /// <param name="clutArg"></param>
        private void applyClut(Clut clutArg)
        {
            // Used both as the live-preview callback handed to clutEdit and for the final apply or
            // restore; it has no catch, so its errors reach whichever caller ran it.
            m_clut = clutArg;
            redraw(true);
        }

        /// <summary>
        /// Saves the current CLUT, lets clutEdit preview changes through applyClut, and puts the
        /// saved table back when the edit yields null.
        /// </summary>
        private void menuClutEdit_Click(object sender, EventArgs e)
        {
            try
            {
                Clut backClut = m_clut;
                Clut clutEdited = m_dv.frmMdi.clutEdit(m_clut, applyClut,FormView_str.menuClutEdit_Click_Msg);
                // A null result from clutEdit counts as cancel; the saved table is applied again
                // because previews may have replaced m_clut.
                if (null == clutEdited) { applyClut(backClut); return; }
                applyClut(clutEdited);
            }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
        }

        #endregion Color Look Up Table ////////////////////////////
        #region Combi (Wlww, inv, Gamma, Clut) //////////////////

        /// <summary>
        /// Apply Combi given.
        /// </summary>
        private void applyCombi(Combi combiArg)
        {
            // A null combi is ignored, so nothing partial is applied.
            if (null == combiArg) { return; }

            // Applies window level/width, inversion, gamma and CLUT in that order; applyClut runs
            // last, so its redraw(true) comes after the other three settings have been changed.
            changeWlww(combiArg.wlww, true, false);
            changeInv(combiArg.isInv, true);
            applyGam(combiArg.gamma);
            applyClut(combiArg.clut);
        }

        /// <summary>
        /// Event of "Combi" menu all.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuCombiDirAll(object sender, EventArgs e)
        {
            // Shared handler for every combi file item; no try/catch wraps it, so only the two
            // cases below are reported, each in a message box titled with the error prefix and
            // viewer name.
            MenuItemCombi mic = sender as MenuItemCombi;
            if (mic == null)
            {
                // The sender is not a MenuItemCombi, which this handler treats as an internal
                // error.
                MessageBox.Show(this, FormView_str.Menu_InternalErr, FormMdi_str._ERROR + FormMdi_str._VIEWER_NAME);
                return;
            }
            Combi combi = MenuItemCombi.getCombi(mic, this);
            if (combi == null)
            {
                // The item's combi could not be obtained, so the user is told it is invalid and
                // the current settings stay.
                MessageBox.Show(this, FormView_str.Menu_Invalid, FormMdi_str._ERROR + FormMdi_str._VIEWER_NAME);
                return;
            }
            applyCombi(combi);
        }

        /// <summary>
        /// Event of "Combi" menu opening.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuCombiDirMenu_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                if (m_isMenuCombiDirMenu_DropDownOpening)
                {
                    return;
                }
                // The inner try starts only after the guard, so a call turned away by the flag
                // does not clear the flag still held by the call that is running.
                try
                {
                    m_isMenuCombiDirMenu_DropDownOpening = true;

                    //////#// Check : Folder existence
                    if (!Directory.Exists(Conf.strDirCombi))
                    {
                        // A missing combi folder leaves the existing submenu items in place.
                        return;
                    }

                    //////#// Creat menu recursively

                    // Initialize
                    menuCombiDirMenu.DropDownItems.Clear();

                    // Create menu recursively
                    menuCombiDirMenu.DropDownItems.AddRange(MenuItemCombi.getAMenuCombiFromDir(Conf.strDirCombi, menuCombiDirAll, this));
                }
                finally { m_isMenuCombiDirMenu_DropDownOpening = false; }
            }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
        }

        /// <summary>
        /// Saves all four display settings, lets combiEdit preview through applyCombi, and restores
        /// them one by one when the edit returns null.
        /// </summary>
        private void menuCombiEdit_Click(object sender, EventArgs e)
        {
            try
            {
                // The four values are captured separately because the preview callback can change
                // any of them while the editor is open.
                Wlww backWlww = m_dv.wlww;
                bool backInv = m_dv.isInv;
                Gamma backGam = m_gam;
                Clut backClut = m_clut;

                Combi combiEdited = m_dv.frmMdi.combiEdit(m_dv.wlww, m_dv.isInv, m_gam, m_clut, applyCombi, FormView_str.menuCombiEdit_Click_Edit);
                if (null == combiEdited) 
                {
                    // The restore goes through the same setters as applyCombi, in the same order,
                    // so the last step's redraw shows all four restored values.
                    changeWlww(backWlww, true, false);
                    changeInv(backInv, true);
                    applyGam(backGam);
                    applyClut(backClut);
                    return; 
                }
                applyCombi(combiEdited);
            }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
        }

        #endregion Combi (Wlww, inv, Gamma, Clut) ///////////////

        /// <summary>
        /// Event of "Fusion" menu opening.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuFusion_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                // The fusion Clut, Wl-Ww and Gamma submenus are enabled only when a fusion source
                // is set and the adjusted mode is active.
                bool isValid = (null!=m_fvFu && m_typFu==typFusion.adj);

                menuFusionClut .Enabled = isValid;
                menuFusionWlww .Enabled = isValid;
                menuFusionGamma.Enabled = isValid;

                // Clear needs only a fusion source, in either mode.
                menuFusionClear.Enabled = (null != m_fvFu);
            }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
        }
        /// <summary>
        /// Update fusion image.
        /// </summary>
        private void updateFu()
        {
            // All three flags are set on every call, before the window level/width copy and even
            // when m_fvFu is null.
            m_dv.isNewFile    = true;
            m_dv.isNewWlwwFu  = true;
            m_dv.isNewInvFu   = true;
            // The fusion window level/width starts from the source view's own current value.
            if (null != m_fvFu) { m_dv.updateWlwwFu(m_fvFu.m_dv.wlww); }
            // The fusion Wl-Ww menu is refreshed after the copy so it reflects the new value.
            updateMenuWlwwFu();
            return;
        }

        /// <summary>
        /// Event of "Fusion"-"Simple" menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuFusionSimple_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
				// Generate the dropdown menu
				menuFusionSimple.DropDownItems.Clear();
				// Rebuilds the list on every opening; only other views whose m_dd and
				// lstStrColDesc are both non-null are offered.
				ToolStripMenuItem toolItemIptV;
				foreach (FormView fv in m_dv.frmMdi.aFv)
				{
					if (null != fv && this != fv && null != fv.m_dd && null != fv.m_dd.lstStrColDesc)
					{
						toolItemIptV = new ToolStripMenuItem();
						menuFusionSimple.DropDownItems.Add(toolItemIptV);
						// The caption is the view number, a dot and the view's directory path.
						toolItemIptV.Text = fv.iViewNo.ToString() + ". " + fv.strDirPath;
						// The Name carries the selection: "menuFusionSimple" is 16 characters, the
						// same length as "menuFusionAdjust", so menuFusionOne_Click can strip
						// either prefix with one Substring; "menuFusionSimple3" leaves "3".
						toolItemIptV.Name = "menuFusionSimple" + fv.iViewNo.ToString();

						// Items are new on each opening, and the old ones are removed by the Clear
						// above together with their handlers.
						toolItemIptV.Click += new EventHandler(menuFusionOne_Click);
					}
				}
			}
            catch (Exception ex) { Share.errMsgBox(this, ex); }
        }

        /// <summary>
        /// Event of "Fusion"-"Adjust" menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuFusionAdjust_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
				// Generate the dropdown menu
				menuFusionAdjust.DropDownItems.Clear();
				// Builds one item per eligible view, and under it one leaf per entry of that
				// view's lstStrColDesc; only the leaves get a Click handler.
				ToolStripMenuItem toolItemIptV;
				ToolStripMenuItem toolItemIptVCFu;
				int iCol;
				foreach (FormView fv in m_dv.frmMdi.aFv)
				{
					if (null != fv && this != fv && null != fv.m_dd && null != fv.m_dd.lstStrColDesc)
					{
						toolItemIptV = new ToolStripMenuItem();
						menuFusionAdjust.DropDownItems.Add(toolItemIptV);
						toolItemIptV.Text = fv.iViewNo.ToString() + ". " + fv.strDirPath;
						toolItemIptV.Name = "menuFusionAdjust" + fv.iViewNo.ToString();

						// Column indices run from 0 to Count - 1, matching positions in
						// lstStrColDesc.
						for (iCol = 0; iCol < fv.m_dd.lstStrColDesc.Count; iCol++)
						{
							toolItemIptVCFu = new ToolStripMenuItem();
							toolItemIptVCFu.Click += new EventHandler(menuFusionOne_Click);
							// The caption is the column index, a dot and that column's
							// description, e.g. "0. " followed by the first description.
							toolItemIptVCFu.Text = iCol.ToString() + ". " + fv.m_dd.lstStrColDesc[iCol];
							// The Name is prefix, view number, underscore, column, e.g.
							// "menuFusionAdjust3_2" for view 3, column 2.
							toolItemIptVCFu.Name = "menuFusionAdjust" + fv.iViewNo.ToString() + "_" + iCol.ToString();

							toolItemIptV.DropDownItems.Add(toolItemIptVCFu);
						}
					}
				}
			}
            catch (Exception ex) { Share.errMsgBox(this, ex); }
        }

        /// <summary>
        /// Event of "Fusion"-"[Off]" menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuFusionClear_Click(object sender, EventArgs e)
        {
            try
            {
                // Turns fusion off by dropping the source view and marking the fusion caption for
                // rebuilding; redraw() is called without the true argument.
                m_fvFu = null;
                m_isNewStrFusion = true;
                redraw();
            }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
        }

        /// <summary>
        /// Event of "Fusion"-"(simple),(adjust)" menu item.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuFusionOne_Click(object sender, EventArgs e)
        {
            try
            {
                // Senders that are not menu items are ignored.
                ToolStripMenuItem ti = sender as ToolStripMenuItem;
                if (null == ti) { return; }

                // The cached fusion bitmap and its rectangle are dropped before the selection
                // changes, so the previous overlay is not reused.
                m_dx.bmpFusion  = null;
                m_dx.rectfFusion = new RectangleF();
                m_isNewStrFusion  = true;

				string strName = ti.Name;

                // An item named exactly "FusionClear" turns fusion off instead of selecting a
                // view.
                if ("FusionClear" == strName)
                {
                    m_fvFu = null;
                    redraw();
                    return;
                }

				// Removes the 16-character prefix shared by both menu families; a Name shorter
				// than that makes Substring throw, and the outer catch reports it after the fusion
				// bitmap has already been cleared.
				string str = strName.Substring("menuFusionAdjust".Length);
                int iFvIViewNo = -1;
                int iCol = -1;
				// A number that fails to parse, such as a non-numeric Name suffix, resets both
				// values to -1, which means no source and no column.
				try
				{
					string[] ss = str.Split('_');
					if (null != ss)
					{
						// "3_2" splits into view 3 and column 2; "3" gives view 3 and leaves the
						// column at -1.
						if (1 <= ss.Length && null != ss[0]) { iFvIViewNo = Convert.ToInt32(ss[0]); }
						if (2 <= ss.Length && null != ss[1]) { iCol = Convert.ToInt32(ss[1]); }
					}
				}
				catch
				{
					iFvIViewNo = -1;
					iCol = -1;
				}

                // No column means the simple mode; any column from the Adjust menu selects the
                // adjusted mode.
                m_typFu = (iCol < 0) ? typFusion.simple : typFusion.adj;
                // A view number of -1 leaves no fusion source; otherwise the MDI frame looks the
                // view up by its number.
                m_fvFu = (iFvIViewNo < 0) ? null : m_dv.frmMdi.getFvByIViewNo(iFvIViewNo);
                // A column at or beyond the source's description count falls back to -1; for
                // example, with 3 descriptions column 3 becomes -1. The mode chosen above is not
                // revisited.
                if (null != m_fvFu && null!=m_fvFu.m_dd && null!=m_fvFu.m_dd.lstStrColDesc  && m_fvFu.m_dd.lstStrColDesc.Count <= iCol) { iCol = -1; }
                m_iColFu = iCol;

                // updateFu copies the source's window level/width and refreshes the menu, then the
                // view is redrawn with the new source.
                updateFu();

                redraw();
            }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
        }

        private void menuFusionWlww_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                // The caption shows the current fusion window level/width, e.g. "-- WL:40, WW:400
                // " followed by the current-value text and " --"; when wlwwFu is null the caption
                // keeps its previous text.
                Wlww wlww = m_dv.wlwwFu;
                if (null != wlww) { menuFusionWlwwCur.Text = "-- WL:" + wlww.dWl.ToString() + ", WW:" + wlww.dWw.ToString() + " " + FormView_str.wlwwCurrent + " --"; }
                // The Adjust caption includes the computed values only when wlwwAdjFuWithImgCur
                // can produce them; otherwise it shows just the label.
                Wlww wlwwAdj = wlwwAdjFuWithImgCur();
                if(null!=wlwwAdj){menuFusionWlwwAdj.Text = "&A. WL:" + wlwwAdj.dWl.ToString() + " WW:" + wlwwAdj.dWw.ToString() + " " + FormView_str.wlwwAdjust;}
                else             {menuFusionWlwwAdj.Text = "&A. " + FormView_str.wlwwAdjust                                                                              ;}
            }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
        }
        /// <summary>
        /// Ajust Wlww to specified image.
        /// </summary>
        private Wlww wlwwAdjFuWithImgCur()
        {
            // Returns null unless a fusion source is set and the adjusted mode is active; each
            // following lookup also returns null when it finds nothing.
            if (m_fvFu == null) { return null; }
            if (m_typFu != typFusion.adj) { return null; }
            // Takes the source view's slice that matches this view's current slice top-left 3D
            // point, for the chosen column.
            dcmSlice2 slcFu = m_fvFu.getSliceMatch(m_slice.pt3dTopLeft, m_iColFu);
            if (null == slcFu) { return null; }
            Plane plImg = slcFu.plImg;
            if (null == plImg) { return null; }
            // The decoded value range of that slice's image is passed to Wlww.wlwwMaxMin to build
            // the window level/width.
            double dValMax = (double)plImg.dValDecodeMax;
            double dValMin = (double)plImg.dValDecodeMin;
            return Wlww.wlwwMaxMin(dValMax, dValMin);
        }
        /// <summary>
        /// Ajust Wlww to specified image.
        /// </summary>
        private void adjWlwwFusionWithImgCur()
        {
            // Does nothing when no adjusted window level/width can be computed.
            Wlww wlwwBack = wlwwAdjFuWithImgCur();
            if (null == wlwwBack) { return; }
            changeWlwwFu(wlwwBack, true, false);
        }

        /// <summary>
        /// Event of "Fusion"-"Wl-Ww"-"Adjust" menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuFusionWlwwAdj_Click(object sender, EventArgs e)
        {
            try
            {
                // Without a fusion source the menu does nothing.
                if (m_fvFu == null) { return; }
                // In the adjusted mode this view's fusion window is recomputed from the matching
                // slice.
                if ( m_typFu == typFusion.adj) { adjWlwwFusionWithImgCur(); return; }
                // In the simple mode the source view is asked to adjust its own window
                // level/width, so the change happens in that other view.
                m_fvFu.adjWlwwWithImgCur();
            }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
        }

        /// <summary>
        /// Apply WlwwFu given.
        /// </summary>
        /// <param name="wlwwArg"></param>
        private void applyWlwwFu(Wlww wlwwArg)
        {
            // Passed to the window level/width editor as its apply callback and also used for the
            // final apply or restore.
            changeWlwwFu(wlwwArg, true, false);
        }

        /// <summary>
        /// Event of "Fusion" -> "Wl-Ww" -> "input" menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuFusionWlwwInput_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Saved before the dialog opens because the editor's callback can change wlwwFu
                // while it is open.
                Wlww wlwwBack = m_dv.wlwwFu;
                wlww_editor.FormMain frm = new wlww_editor.FormMain(m_dv.wlwwFu);
                frm.TopMost = this.TopMost;
                frm.deVoidAppWlww = applyWlwwFu;
                // Centered on the MDI frame the same way as the gamma editor.
                int iX = m_dv.frmMdi.Left + (m_dv.frmMdi.Width  - frm.Width) / 2;
                int iY = m_dv.frmMdi.Top  + (m_dv.frmMdi.Height - frm.Height) / 2;
                frm.Location = new Point(iX, iY);
                // Any result other than OK restores the saved fusion window level/width.
                if (frm.ShowDialog() != DialogResult.OK) { applyWlwwFu(wlwwBack); return; }

                applyWlwwFu(frm.wlww);

                return;
            }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
        }

        /// <summary>
        /// Event of "Fusion" -> "Wl-Ww" -> ... preset menu.
        /// </summary>
        /// <param name="iArg"></param>
        private void aMenuItemWlwwFu_Click(int iArg)
        {
            // Indices outside the menu item array are ignored.
            if (iArg < 0 || m_aMenuItemWlwwFu.Length <= iArg) { return; }
            // A missing preset list, an index past its end, or a preset with an empty caption
            // hides that menu item and applies nothing; for example, index 4 with 3 presets hides
            // the fifth item.
            if (m_lstWlwwItemFu == null || m_lstWlwwItemFu.Count <= iArg || m_lstWlwwItemFu[iArg].strCaption.Length < 1)
            {
                m_aMenuItemWlwwFu[iArg].Visible = false; return;
            }
            // The preset is applied, and the item is made visible again in case an earlier call
            // hid it.
            changeWlwwFu(m_lstWlwwItemFu[iArg].wlww, true, false);
            m_aMenuItemWlwwFu[iArg].Visible = true;
        }

        /// <summary>
        /// Event of "Fusion" -> "Wl-Ww" -> "Use image's" menu.
        /// </summary>
        private void menuFusionWlwwOrg_Click()
        {
            try
            {
				// Uses the original window level/width stored in the file of the source view's
				// current slice, and does nothing when there is no source, slice or file.
				if (m_fvFu != null)
				{
					dcmSlice2 slcFu = m_fvFu.m_slice;
					if (null == slcFu) { return; }
					dcmFile dfFu = slcFu.df;
					if (null == dfFu) { return; }
					changeWlwwFu(dfFu.wlwwOrg, true, false);
				}
            }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
		}

        /// <summary>
        /// Event of "Fusion" -> "Wl-Ww" -> "Use image's" menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuFusionWlwwOrg_Click(object sender, EventArgs e)
        {
            // The parameterless overload has its own catch; this wrapper adds one more for the
            // event path.
            try { menuFusionWlwwOrg_Click(); }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
        }

        /// <summary>
        /// Event of "Fusion" -> "Wl-Ww" -> preset 1 ... 9 menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuFusionWlww1_Click(object sender, EventArgs e)
        {
            // Menu preset 1 maps to index 0; presets 1 to 9 use indices 0 to 8.
            try { aMenuItemWlwwFu_Click(0); }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
        }
        private void menuFusionWlww2_Click(object sender, EventArgs e)
        {
            try { aMenuItemWlwwFu_Click(1); }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
        }
        private void menuFusionWlww3_Click(object sender, EventArgs e)
        {
            try { aMenuItemWlwwFu_Click(2); }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
        }
        private void menuFusionWlww4_Click(object sender, EventArgs e)
        {
            try { aMenuItemWlwwFu_Click(3); }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
        }
        private void menuFusionWlww5_Click(object sender, EventArgs e)
        {
            try { aMenuItemWlwwFu_Click(4); }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
        }
        private void menuFusionWlww6_Click(object sender, EventArgs e)
        {
            try { aMenuItemWlwwFu_Click(5); }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
        }
        private void menuFusionWlww7_Click(object sender, EventArgs e)
        {
            try { aMenuItemWlwwFu_Click(6); }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
        }
        private void menuFusionWlww8_Click(object sender, EventArgs e)
        {
            try { aMenuItemWlwwFu_Click(7); }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
        }
        private void menuFusionWlww9_Click(object sender, EventArgs e)
        {
            try { aMenuItemWlwwFu_Click(8); }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
        }

        /// <summary>
        /// Event of "Fusion" -> "Wl-Ww" -> "Presets" menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuFusionWlwwPreset_Click(object sender, EventArgs e)
        {
            try
            {
                string strModality = "";
                // Uses the fusion source's modality when one is set, otherwise this view's own; a
                // null modality becomes an empty string and any other is trimmed.
                if (null != m_fvFu) { strModality = m_fvFu.m_strModality; if (null == strModality) { strModality = ""; } else { strModality = strModality.Trim(); } }
                else              { if (null == m_strModality   ) { strModality = ""; } else {    strModality = m_strModality   .Trim(); } }
				// The preset dialog is owned by the MDI frame and gets only the modality text.
				m_dv.frmMdi.presetWlww(strModality);
			}
            catch (Exception ex) { Share.errMsgBox(this, ex); }
		}
		
        /// <summary>
        /// Event of "Fusion" -> "Wl-Ww" -> "Inverse" menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuFusionWlwwInv_Click(object sender, System.EventArgs e)
        {
            // Passes the inverse item's current Checked state straight to changeInvFu.
            try { changeInvFu(menuFusionWlwwInv.Checked, true); }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
        }

        #endregion Event in menu ////////////////////////////
        #region Fusion /////////////////////////////////////

        #region ColorLook Up Table /////////////////////////////

        /// <summary>
        /// Same as the main CLUT menu opening, but shows the fusion table m_clutFu, with its own
        /// reentrancy flag.
        /// </summary>
        private void menuFusionClut_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                if (m_isMenuFusionClut_DropDownOpening)
                {
                    return;
                }
                m_isMenuFusionClut_DropDownOpening = true;

                Bitmap bmpClut = null == m_clutFu ? Resources.col16 : Clut.getBmpIconFromClut(m_clutFu);
                if (bmpClut == null) { return; }
                menuFusionClutCur.Image = bmpClut;
            }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
            finally { m_isMenuFusionClut_DropDownOpening = false; }
        }

        private void menuFusionClutDefault_Click(object sender, EventArgs e)
        {
            try
            {
                // A null fusion table stands for the default fusion display without a lookup
                // table.
                m_clutFu = null;
                redraw(true);
            }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
        }

        /// <summary>
        /// Shared Click handler for the fusion CLUT file items; a null table leaves m_clutFu
        /// unchanged.
        /// </summary>
        private void menuFusionClutAll(object sender, EventArgs e)
        {
            try
            {
                Clut backClut = MenuItemClut.getClut(sender as MenuItemClut, this);
                if (backClut == null) { return; }
                m_clutFu = backClut;
                redraw(true);
            }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
        }

        private void menuFusionClutDir_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                // Same guard and folder check as the main CLUT folder menu, but the items built
                // here call menuFusionClutAll.
                if (m_isMenuFusionClutDir_DropDownOpening)
                {
                    return;
                }
                m_isMenuFusionClutDir_DropDownOpening = true;

                //////#// Check : Folder existence
                if (!Directory.Exists(Conf.strDirClut))
                {
                    return;
                }

                //////#// Creat menu recursively

                // Initialize
                menuFusionClutDir.DropDownItems.Clear();

                // Create menu recursively
                menuFusionClutDir.DropDownItems.AddRange(MenuItemClut.getAMenuClutFromDir(Conf.strDirClut, menuFusionClutAll, this));
            }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
            finally { m_isMenuFusionClutDir_DropDownOpening = false; }
        }

        /// <summary>
        /// Apply ClutFu given.
        /// </summary>
        /// <param name="clutArg"></param>
        private void applyFusionClut(Clut clutArg)
        {
            // Preview and final-apply callback for the fusion CLUT editor; it has no catch, so
            // errors reach the caller.
            m_clutFu = clutArg;
            redraw(true);
        }

        private void menuFusionClutEdit_Click(object sender, EventArgs e)
        {
            try
            {
                Clut backClut = m_clutFu;
                // A null result from clutEdit counts as cancel, and the saved fusion table is
                // applied again because previews may have changed it.
                Clut clutEdited = m_dv.frmMdi.clutEdit(m_clutFu, applyFusionClut, FormView_str.menuFusionClutEdit_Click_Msg);
                if (null == clutEdited) { applyFusionClut(backClut); return; }
                applyFusionClut(clutEdited);
            }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
        }

        #endregion Color Look Up Table ////////////////////////////
        #region Combi (Wlww, inv, Gamma, Clut) //////////////////

        /// <summary>
        /// Apply ombi given.
        /// </summary>
        private void applyCombiFusion(Combi combiArg)
        {
            // Fusion counterpart of applyCombi: it applies window level/width, inversion, gamma
            // and CLUT to the fusion settings, in the same order, and ignores a null combi.
            if (null == combiArg) { return; }

            changeWlwwFu(combiArg.wlww, true, false);
            changeInvFu(combiArg.isInv, true);
            applyFusionGam(combiArg.gamma);
            applyFusionClut(combiArg.clut);
        }

        /// <summary>
        /// Event of "Combi" menu all.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuFusionCombiDirAll(object sender, EventArgs e)
        {
            // Fusion counterpart of menuCombiDirAll, with the same two error messages and no
            // try/catch.
            MenuItemCombi mic = sender as MenuItemCombi;
            if (mic == null)
            {
                MessageBox.Show(this, FormView_str.Menu_InternalErr, FormMdi_str._ERROR + FormMdi_str._VIEWER_NAME);
                return;
            }
            Combi combi = MenuItemCombi.getCombi(mic, this);
            if (combi == null)
            {
                MessageBox.Show(this, FormView_str.Menu_Invalid, FormMdi_str._ERROR + FormMdi_str._VIEWER_NAME);
                return;
            }
            applyCombiFusion(combi);
        }

        /// <summary>
        /// Event of "Combi" menu opening.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuFusionCombiDirMenu_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                if (m_isMenuFusionCombiDirMenu_DropDownOpening)
                {
                    return;
                }
                // As in the main combi menu, the inner try/finally covers only work done after
                // this call has set the flag.
                try
                {
                    m_isMenuFusionCombiDirMenu_DropDownOpening = true;

                    //////#// Check : Folder existence
                    if (!Directory.Exists(Conf.strDirCombi))
                    {
                        return;
                    }

                    //////#// Creat menu recursively

                    // Initialize
                    menuFusionCombiDirMenu.DropDownItems.Clear();

                    // Create menu recursively
                    menuFusionCombiDirMenu.DropDownItems.AddRange(MenuItemCombi.getAMenuCombiFromDir(Conf.strDirCombi, menuFusionCombiDirAll, this));
                }
                finally { m_isMenuFusionCombiDirMenu_DropDownOpening = false; }
            }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
        }

        /// <summary>
        /// Saves the four fusion settings, lets combiEdit preview through applyCombiFusion, and
        /// restores them one by one when it returns null.
        /// </summary>
        private void menuFusionCombiEdit_Click(object sender, EventArgs e)
        {
            try
            {
                Wlww backWlww = m_dv.wlwwFu;
                bool backInv = m_dv.isInvFu;
                Gamma backGam = m_gamFu;
                Clut backClut = m_clutFu;

                Combi combiEdited = m_dv.frmMdi.combiEdit(m_dv.wlwwFu, m_dv.isInvFu, m_gamFu, m_clutFu, applyCombiFusion, FormView_str.menuCombiEdit_Click_Edit);
                if (null == combiEdited) {
                    changeWlwwFu(backWlww, true, false);
                    changeInvFu(backInv, true);
                    applyFusionGam(backGam);
                    applyFusionClut(backClut);
                    return; 
                }
                applyCombiFusion(combiEdited);
            }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
        }

        #endregion Combi (Wlww, inv, Gamma, Clut) ///////////////

        #endregion Fusion /////////////////////////////////////////
        #region Interpolation /////////////////////////////////
        private void prepairMenuIpUp()
        {
			// Checks the item matching m_ipUp and unchecks the others; a value without an item,
			// such as InterpolationMode.Default, leaves every item unchecked.
			menuIpUpLq.Checked = (InterpolationMode.Low == m_ipUp);
			menuIpUpHq.Checked = (InterpolationMode.High == m_ipUp);
			menuIpUpBl.Checked = (InterpolationMode.Bilinear == m_ipUp);
			menuIpUpBc.Checked = (InterpolationMode.Bicubic == m_ipUp);
			menuIpUpNn.Checked = (InterpolationMode.NearestNeighbor == m_ipUp);
			menuIpUpHbl.Checked = (InterpolationMode.HighQualityBilinear == m_ipUp);
			menuIpUpHbc.Checked = (InterpolationMode.HighQualityBicubic == m_ipUp);
		}
        private void menuIpUp_DropDownOpening(object sender, EventArgs e)
        {
            // The check marks are recomputed each time the menu opens, so they follow changes made
            // through setIpUp from elsewhere.
            try { prepairMenuIpUp(); }
            catch (Exception ex) { Share.errMsgBox(this, ex); }
        }
        public void setIpUp(InterpolationMode ipArg)
        {
            // The mode is kept in m_ipUp even when no display object exists yet.
            m_ipUp = ipArg;
            if (null == m_dx) { return; }
            // The mode is passed to m_dx and redrawn there directly, rather than through the
            // form's redraw.
            m_dx.ipMode = m_ipUp = ipArg;
            m_dx.redraw();
        }
        /// <summary>
        /// Each interpolation item passes its InterpolationMode to setIpUp and reports any error in
        /// a message box.
        /// </summary>
        private void menuIpUpLq_Click(object sender, EventArgs e) { try { setIpUp(InterpolationMode.Low); } catch (Exception ex) { Share.errMsgBox(this, ex); } }
        private void menuIpUpHq_Click(object sender, EventArgs e) { try { setIpUp(InterpolationMode.High); } catch (Exception ex) { Share.errMsgBox(this, ex); } }
        private void menuIpUpBl_Click(object sender, EventArgs e) { try { setIpUp(InterpolationMode.Bilinear); } catch (Exception ex) { Share.errMsgBox(this, ex); } }
        private void menuIpUpBc_Click(object sender, EventArgs e) { try { setIpUp(InterpolationMode.Bicubic); } catch (Exception ex) { Share.errMsgBox(this, ex); } }
        private void menuIpUpNn_Click(object sender, EventArgs e) { try { setIpUp(InterpolationMode.NearestNeighbor); } catch (Exception ex) { Share.errMsgBox(this, ex); } }
        private void menuIpUpHbl_Click(object sender, EventArgs e) { try { setIpUp(InterpolationMode.HighQualityBilinear); } catch (Exception ex) { Share.errMsgBox(this, ex); } }
        private void menuIpUpHbc_Click(object sender, EventArgs e) { try { setIpUp(InterpolationMode.HighQualityBicubic); } catch (Exception ex) { Share.errMsgBox(this, ex); } }
        #endregion Interpolation /////////////////////////////////
    }
}
