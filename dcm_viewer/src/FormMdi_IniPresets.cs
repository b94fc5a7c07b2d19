/*
 * Handles the menu commands for the default display presets of window level/width (wlww), gamma,
 * CLUT, combinations of the three (combi), and their fusion variants. Each category has an apply
 * method that stores the chosen value in a field and persists it: wlww goes into appSetting, while
 * gamma and CLUT go to a fixed-name file in the configured directory. Handlers get the value from
 * a reset, an editor dialog, or a file menu that is rebuilt from a directory each time it opens.
 * The gamma apply methods also push the new value to every open FormView. Combi handlers feed the
 * wlww, gamma and CLUT apply methods in that order.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.Windows.Forms;

using FileSysPrinerix;
using img_prinerix;
using dcm_lib;
using amy_dx;
using wlww_editor;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;
using System.Security.AccessControl;
using misc;

using System.Runtime.Serialization.Formatters.Binary;
using dcm_viewer.Properties;
using common_config;

namespace dcm_viewer {
    public partial class FormMdi : Form {
        # region wlww

        /// <summary>
        /// Rebuilds the caption of the current-value item each time the menu opens, so it always
        /// shows the present m_wlwwDefault. For example, dWl 40 and dWw 400 give the prefix string
        /// followed by " 40/400 --".
        /// </summary>
        private void menuIniViewWlww_DropDownOpening(object sender, EventArgs e) {
            try {
                menuIniViewWlwwCur.Text =
                    FormMdi_str.menuIniViewWlww_DefaultWlww + " " +
                    m_wlwwDefault.dWl + "/" + m_wlwwDefault.dWw + " --";
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }
        
        /// <summary>
        /// A null argument is ignored, so the previous default and saved setting stay as they were.
        /// Otherwise the value is stored and written to appSetting in its string form, and the
        /// settings are saved at once. Unlike the gamma apply methods, this does not touch open
        /// FormViews.
        /// </summary>
        void applyWlwwMdi(Wlww wlwwArg) {
            if (wlwwArg == null) return;
            m_wlwwDefault = wlwwArg;
            appSetting.strWlwwDefault = m_wlwwDefault.ToString();
            appSetting.Save();
        }

        /// <summary>
        /// Resets to whatever a parameterless Wlww holds and persists that through applyWlwwMdi.
        /// </summary>
        private void menuIniViewWlwwDefault_Click(object sender, EventArgs e) {
            try {
                this.applyWlwwMdi(new Wlww());
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }

        /// <summary>
        /// Shared Click handler for every item that menuIniViewWlwwDirMenu_DropDownOpening builds.
        /// Because of the "as" cast, a sender that is not a MenuItemWlww reaches getWlww as null. A
        /// null result is ignored silently, with no message.
        /// </summary>
        private void menuIniViewWlwwDirAll(object sender, EventArgs e) {
            try {
                Wlww wlwwCur = MenuItemWlww.getWlww(sender as MenuItemWlww, this);
                if (wlwwCur == null) return;
                this.applyWlwwMdi(wlwwCur);
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }

        private void menuIniViewWlwwDirMenu_DropDownOpening(object sender, EventArgs e) {
            // The flag is checked before the try block, so a nested open returns here without
            // running the finally that would clear the flag.
            if (this.m_isMenuIniViewWlwwDirMenu_DropDownOpening) return;
            try {
                this.m_isMenuIniViewWlwwDirMenu_DropDownOpening = true;
                // If the directory is missing, the method returns before Clear, so the items from
                // the last successful build stay in the menu. The finally still resets the flag.
                if (!Directory.Exists(Conf.strDirWlww)) return;
                // Clearing before AddRange keeps the entries from being duplicated on every open.
                this.menuIniViewWlwwDirMenu.DropDownItems.Clear();
                this.menuIniViewWlwwDirMenu.DropDownItems.AddRange(
                    MenuItemWlww.getAMenuWlwwFromDir(
                        Conf.strDirWlww, new EventHandler(menuIniViewWlwwDirAll), this));
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            } finally {
                this.m_isMenuIniViewWlwwDirMenu_DropDownOpening = false;
            }
        }

        private void menuIniViewWlwwDirOpen_Click(object sender, EventArgs e) {
            try {
                // Process.Start with a directory path opens it in the shell. Any failure, such as
                // a missing directory, is reported through errMsgBox.
                Process.Start(Conf.strDirWlww);
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }

        private void menuIniViewWlwwChange_Click(object sender, EventArgs e) {
            try {
                // Keeps the value from before the edit so that Cancel can reapply it. No
                // live-apply delegate is given to the editor (deVoidAppWlww is null), so nothing
                // changes while the dialog is open.
                Wlww wlwwBeforeEdit = m_wlwwDefault;
                FormMain fmMain = new wlww_editor.FormMain(m_wlwwDefault);
                fmMain.TopMost = this.TopMost;
                fmMain.deVoidAppWlww = null;
                // Centers the dialog over this form. For example, Left 100, Width 800 and a dialog
                // width of 400 give x = 100 + (800 - 400) / 2 = 300. If the dialog is wider than
                // the form, the result can land left of Left.
                int x = this.Left + (this.Width - fmMain.Width) / 2;
                int y = this.Top + (this.Height - fmMain.Height) / 2;
                fmMain.Location = new Point(x, y);
                // Cancel reapplies the pre-edit value. That still goes through applyWlwwMdi, so
                // the settings are saved either way.
                Wlww wlwwNext =
                    DialogResult.OK == fmMain.ShowDialog() ?
                    fmMain.wlww : wlwwBeforeEdit;
                this.applyWlwwMdi(wlwwNext);
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }

        private void menuIniViewWlwwDirChange_Click(object sender, EventArgs e) {
            try {
                FolderBrowserDialog fbd = new FolderBrowserDialog();
                // The dialog starts from the path that strPathDirExistUp returns for the
                // configured wlww directory.
                fbd.SelectedPath = MyPath.strPathDirExistUp(Conf.strDirWlww, false);
                if (DialogResult.OK != fbd.ShowDialog(this)) {
                    fbd.Dispose();
                    return;
                }
                // The new path is stored before the copy question, so the choice holds even if the
                // user declines the copy or the copy fails.
                Conf.strDirWlww = fbd.SelectedPath;
                // This is an exact string comparison. A path that differs only in case or a
                // trailing separator counts as different, and the copy prompt will appear.
                if (Conf.strDirWlww == Conf.strDirWlwwDef) return;
                if (DialogResult.Yes != MessageBox.Show(
                    this, FormMdi_str.menuIniViewWlwwDirChange_Click_DirCopyAsk,
                    FormMdi_str._VIEWER_NAME, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)) return;
                // AllDialogs shows the shell progress and overwrite dialogs.
                // UICancelOption.DoNothing means a cancel by the user does not throw.
                Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(
                    Conf.strDirWlwwDef, Conf.strDirWlww,
                    Microsoft.VisualBasic.FileIO.UIOption.AllDialogs,
                    Microsoft.VisualBasic.FileIO.UICancelOption.DoNothing);
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }

        private void menuIniViewWlwwPreset_Click(object sender, EventArgs e) {
            try {
                this.presetWlww(null);
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }
        # endregion

        #region gamma
        
        /// <summary>
        /// The field is assigned before the loop, so each FormView's downloadAndApplyGamma runs
        /// after m_gam already holds the new value. The value is then written to current.gamma.
        /// </summary>
        void applyGamMdi(Gamma gamArg) {
            this.m_gam = gamArg;
            foreach (FormView fv in this.aFv) fv.downloadAndApplyGamma();
            // The file name is fixed, so each apply overwrites the previous current.gamma in the
            // gamma directory.
            string strFile = Conf.strDirGamma;
            strFile = MyPath.formatPath(strFile);
            strFile += @"\current.gamma";
            string strMsg;
            this.m_gam.saveAs(strFile, out strMsg);
            // saveAs reports problems through strMsg rather than by throwing. A null message means
            // there is nothing to show.
            if (strMsg != null)
                MessageBox.Show(this, strMsg, FormMdi_str._VIEWER_NAME);
        }

        private void menuIniViewGamma_DropDownOpening(object sender, EventArgs e) {
            try {
                // A null icon leaves the previously shown image in place.
                Bitmap bmpIcon = Gamma.getBmpIconFromGamma(m_gam);
                if (bmpIcon == null) return;
                this.menuIniViewGammaCur.Image = bmpIcon;
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }

        /// <summary>
        /// This item and menuIniViewGammaCustom act as a two-way choice. The check marks and
        /// appSetting.isMenuIniViewGammaMdi are kept consistent, with true meaning the MDI gamma.
        /// </summary>
        private void menuIniViewGammaMdi_Click(object sender, EventArgs e) {
            try {
                this.menuIniViewGammaMdi.Checked = true;
                this.menuIniViewGammaCustom.Checked = false;
                this.appSetting.isMenuIniViewGammaMdi = true;
                // When checkFvAndApplyAtOnce returns true, the loop that sets each open view is
                // skipped.
                if (this.checkFvAndApplyAtOnce()) return;
                foreach (FormView fv in this.aFv) fv.setGammaMdi();
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }

        /// <summary>
        /// This is the counterpart of menuIniViewGammaMdi_Click. It sets the flag to false and
        /// switches each view to its custom gamma, unless checkFvAndApplyAtOnce returns true.
        /// </summary>
        private void menuIniViewGammaCustom_Click(object sender, EventArgs e) {
            try {
                this.menuIniViewGammaMdi.Checked = false;
                this.menuIniViewGammaCustom.Checked = true;
                this.appSetting.isMenuIniViewGammaMdi = false;
                if (this.checkFvAndApplyAtOnce()) return;
                foreach (FormView fv in this.aFv) fv.setGammaCustom();
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }

        private void menuIniViewGammaEdit_Click(object sender, EventArgs e) {
            try {
                // The editor is given applyGamMdi as its apply delegate, so it can change the
                // shared gamma while it is open. The saved reference lets Cancel put the old curve
                // back, both in the views and in current.gamma.
                Gamma gamBeforeEdit = m_gam;
                gamma_editor.FormMain fmMain = new gamma_editor.FormMain(m_gam);
                fmMain.strPathDirGam = Conf.strDirGamma;
                fmMain.TopMost = this.TopMost;
                fmMain.deVoidGammaApply = applyGamMdi;
                int x = this.Left + (this.Width - fmMain.Width) / 2;
                int y = this.Top + (this.Height - fmMain.Height) / 2;
                fmMain.Location = new Point(x, y);
                // Both paths dispose the dialog. Cancel reapplies gamBeforeEdit, and OK applies
                // the edited fmMain.gamma.
                if (DialogResult.OK != fmMain.ShowDialog(this)) {
                    fmMain.Dispose();
                    this.applyGamMdi(gamBeforeEdit);
                    return;
                }
                this.applyGamMdi(fmMain.gamma);
                fmMain.Dispose();
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }

        private void menuIniViewGammaDefault_Click(object sender, EventArgs e) {
            try {
                // Resets with a Gamma built from 1.0. The new value is pushed to the views and
                // saved like any other.
                this.applyGamMdi(new Gamma(1.0));
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }

        private void menuIniViewGammaDirMenuAll(object sender, EventArgs e) {
            try {
                // A null sender cast or a null load result returns without any message.
                Gamma gam = MenuItemGam.getGamma(sender as MenuItemGam, this);
                if (gam == null) return;
                this.applyGamMdi(gam);
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }

        private void menuIniViewGammaDirMenu_DropDownOpening(object sender, EventArgs e) {
            try {
                // The same rebuild pattern as the wlww file menu, but here the guard check sits
                // inside the try, so the finally block runs on every return path.
                if (this.m_isMenuIniViewGammaDirMenu_DropDownOpening) return;
                this.m_isMenuIniViewGammaDirMenu_DropDownOpening = true;
                if (!Directory.Exists(Conf.strDirGamma)) return;
                this.menuIniViewGammaDirMenu.DropDownItems.Clear();
                this.menuIniViewGammaDirMenu.DropDownItems.AddRange(
                    MenuItemGam.getAMenuGamFromDir(
                        Conf.strDirGamma, new EventHandler(menuIniViewGammaDirMenuAll), this));
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            } finally {
                this.m_isMenuIniViewGammaDirMenu_DropDownOpening = false;
            }
        }

        private void menuIniViewGammaDirOpen_Click(object sender, EventArgs e) {
            try {
                Process.Start(Conf.strDirGamma);
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }

        private void menuIniViewGammaDirChange_Click(object sender, EventArgs e) {
            try {
                FolderBrowserDialog fbd = new FolderBrowserDialog();
                fbd.SelectedPath = MyPath.strPathDirExistUp(Conf.strDirGamma, false);
                if (DialogResult.OK != fbd.ShowDialog(this)) {
                    fbd.Dispose();
                    return;
                }
                Conf.strDirGamma = fbd.SelectedPath;
                if (Conf.strDirGamma == Conf.strDirGammaDef) return;
                if (DialogResult.Yes != MessageBox.Show(
                    this, FormMdi_str.menuIniViewGammaDirDlg_Click_DirCopyAsk,
                    FormMdi_str._VIEWER_NAME, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)) return;
                Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(
                    Conf.strDirGammaDef, Conf.strDirGamma,
                    Microsoft.VisualBasic.FileIO.UIOption.AllDialogs,
                    Microsoft.VisualBasic.FileIO.UICancelOption.DoNothing);
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }
        #endregion

        #region clut

        /// <summary>
        /// Null means no CLUT. In that case current.clut is deleted, so the file on disk matches
        /// the cleared default, and the method returns before saving. A non-null CLUT is saved.
        /// Open views are not updated here.
        /// </summary>
        void applyClutMdi(Clut clutArg) {
            this.m_clutDefault = clutArg;
            string strFile = Conf.strDirClut;
            strFile = MyPath.formatPath(strFile);
            strFile += @"\current.clut";
            if (this.m_clutDefault == null) {
                if (File.Exists(strFile)) File.Delete(strFile);
                return;
            }
            string strMsg;
            m_clutDefault.saveAs(strFile, out strMsg);
            if (strMsg != null)
                MessageBox.Show(this, strMsg, FormMdi_str._VIEWER_NAME);
        }

        private void menuIniViewClut_DropDownOpening(object sender, EventArgs e) {
            try {
                // When there is no default CLUT, the built-in col16 resource stands in as the
                // icon.
                Bitmap bmpIcon =
                    this.m_clutDefault == null ?
                    global::dcm_viewer.Properties.Resources.col16 :
                    Clut.getBmpIconFromClut(m_clutDefault);
                if (bmpIcon == null) return;
                this.menuIniViewClutCur.Image = bmpIcon;
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }

        private void menuIniViewClutDefault_Click(object sender, EventArgs e) {
            try {
                this.applyClutMdi(null);
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }

        /// <summary>
        /// Two failures get different messages. A sender that is not a MenuItemClut gives the
        /// internal-error text, and a file that getClut could not turn into a Clut gives the
        /// invalid-item text. The caption is the error prefix, "|" and the viewer name.
        /// </summary>
        private void menuIniViewClutDirMenuAll(object sender, EventArgs e) {
            try {
                MenuItemClut menuItem = sender as MenuItemClut;
                if (menuItem == null) {
                    MessageBox.Show(this, FormMdi_str.Menu_InternalErr, FormMdi_str._ERROR + "|" + FormMdi_str._VIEWER_NAME);
                    return;
                }
                Clut clutCur = MenuItemClut.getClut(menuItem, this);
                if (clutCur == null) {
                    MessageBox.Show(this, FormMdi_str.Menu_Invalid, FormMdi_str._ERROR + "|" + FormMdi_str._VIEWER_NAME);
                    return;
                }
                this.applyClutMdi(clutCur);
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }

        private void menuIniViewClutDirMenu_DropDownOpening(object sender, EventArgs e) {
            try {
                if (this.m_isMenuIniViewClutDirMenu_DropDownOpening) return;
                this.m_isMenuIniViewClutDirMenu_DropDownOpening = true;
                if (!Directory.Exists(Conf.strDirClut)) return;
                menuIniViewClutDirMenu.DropDownItems.Clear();
                menuIniViewClutDirMenu.DropDownItems.AddRange(
                    MenuItemClut.getAMenuClutFromDir(
                        Conf.strDirClut, new EventHandler(menuIniViewClutDirMenuAll), this));
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            } finally {
                this.m_isMenuIniViewClutDirMenu_DropDownOpening = false;
            }
        }

        private void menuIniViewClutDirOpen_Click(object sender, EventArgs e) {
            try {
                Process.Start(Conf.strDirClut);
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }

        /// <summary>
        /// Opens the CLUT editor and returns the edited Clut on OK, or null on any other result. A
        /// null input is replaced by getClut8Gray, so the editor always starts with a table. A null
        /// callback or message leaves the editor's own defaults. Unlike the gamma editor, TopMost
        /// is not copied from this form.
        /// </summary>
        public Clut clutEdit(Clut clutArg, Action<Clut> deVoidClutArg, string strMsgArg) {
            if (clutArg == null) {
                clutArg = Clut.getClut8Gray();
            }
            clut_editor.FormMain fmMain = new clut_editor.FormMain(clutArg);
            if (deVoidClutArg != null) fmMain.deleVoidClutApply = deVoidClutArg;
            if (strMsgArg != null) fmMain.strMsg = strMsgArg;
            int x = this.Left + (this.Width - fmMain.Width) / 2;
            int y = this.Top + (this.Height - fmMain.Height) / 2;
            fmMain.Location = new Point(x, y);
            if (DialogResult.OK == fmMain.ShowDialog(this)) {
                return fmMain.getClut();
            }
            return null;
        }

        private void menuIniViewClutEdit_Click(object sender, EventArgs e) {
            try {
                // clutBeforeEdit may be null. Reapplying it on Cancel then deletes current.clut
                // again and undoes any live changes the editor made through applyClutMdi.
                Clut clutBeforeEdit = m_clutDefault;
                Clut clutNext =
                    this.clutEdit(m_clutDefault, this.applyClutMdi,
                    FormMdi_str.menuIniViewClutEdit_Click_Msg);
                if (clutNext == null) this.applyClutMdi(clutBeforeEdit);
                else this.applyClutMdi(clutNext);
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }

        private void menuIniViewClutDirChange_Click(object sender, EventArgs e) {
            try {
                FolderBrowserDialog fbd = new FolderBrowserDialog();
                fbd.SelectedPath = MyPath.strPathDirExistUp(Conf.strDirClut, false);
                if (DialogResult.OK != fbd.ShowDialog(this)) {
                    fbd.Dispose();
                    return;
                }
                Conf.strDirClut = fbd.SelectedPath;
                if (Conf.strDirClut == Conf.strDirClutDef) return;
                if (DialogResult.Yes != MessageBox.Show(
                    this, FormMdi_str.menuIniViewClutDirChange_Click_DirCopyAsk, 
                    FormMdi_str._VIEWER_NAME, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)) return;
                Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(
                    Conf.strDirClutDef, Conf.strDirClut,
                    Microsoft.VisualBasic.FileIO.UIOption.AllDialogs, 
                    Microsoft.VisualBasic.FileIO.UICancelOption.DoNothing);
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }
        #endregion

        # region combi

        /// <summary>
        /// Applies the three parts in order: wlww, then gamma, then CLUT. A null wlww is skipped by
        /// applyWlwwMdi, and a null clut clears the CLUT default and its file. If one step throws,
        /// the parts already applied stay in effect.
        /// </summary>
        private void menuIniViewCombiDirAll(object sender, EventArgs e) {
            try {
                MenuItemCombi menuItem = sender as MenuItemCombi;
                if (menuItem == null) {
                    MessageBox.Show(this, FormMdi_str.Menu_InternalErr, FormMdi_str._ERROR + "|" + FormMdi_str._VIEWER_NAME);
                    return;
                }
                Combi combiCur = MenuItemCombi.getCombi(menuItem, this);
                if (combiCur == null) {
                    MessageBox.Show(this, FormMdi_str.Menu_Invalid, FormMdi_str._ERROR + "|" + FormMdi_str._VIEWER_NAME);
                    return;
                }
                this.applyWlwwMdi(combiCur.wlww);
                this.applyGamMdi(combiCur.gamma);
                this.applyClutMdi(combiCur.clut);
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }

        private void menuIniViewCombiDirMenu_DropDownOpening(object sender, EventArgs e) {
            try {
                if (this.m_isMenuIniViewCombiDirMenu_DropDownOpening) return;
                // The inner try resets the flag after any error while building the menu. The outer
                // catch covers the guard check itself.
                try {
                    this.m_isMenuIniViewCombiDirMenu_DropDownOpening = true;
                    if (!Directory.Exists(Conf.strDirCombi)) return;
                    menuIniViewCombiDirMenu.DropDownItems.Clear();
                    menuIniViewCombiDirMenu.DropDownItems.AddRange(
                        MenuItemCombi.getAMenuCombiFromDir(
                            Conf.strDirCombi, new EventHandler(menuIniViewCombiDirAll), this));
                } catch (Exception ec) {
                    Share.errMsgBox(this, ec);
                } finally {
                    this.m_isMenuIniViewCombiDirMenu_DropDownOpening = false;
                }
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }

        /// <summary>
        /// Opens the combi editor with the given parts and passes isInvArg through unchanged. It
        /// returns fmMain.combi on OK and null otherwise. A null delegate or message leaves the
        /// editor's defaults.
        /// </summary>
        public Combi combiEdit(Wlww wlwwArg, bool isInvArg, Gamma gamArg, Clut clutArg, Action<Combi> deleVoidCombiArg, string strMsgArg) {
            combi_editor.FormMain fmMain = new combi_editor.FormMain(wlwwArg, isInvArg, gamArg, clutArg);
            if (deleVoidCombiArg != null) fmMain.deleVoidCombiApply = deleVoidCombiArg;
            if (strMsgArg != null) fmMain.strMsg = strMsgArg;
            int x = this.Left + (this.Width - fmMain.Width) / 2;
            int y = this.Top + (this.Height - fmMain.Height) / 2;
            fmMain.Location = new Point(x, y);
            if (DialogResult.OK == fmMain.ShowDialog(this)) {
                return fmMain.combi;
            }
            return null;
        }

        private void menuIniViewCombiEdit_Click(object sender, EventArgs e) {
            try {
                // Inversion is always passed as false here, and no live-apply delegate is given.
                // Because of that, Cancel changes nothing and can simply return without reapplying
                // old values.
                Combi combiAfterEdit = this.combiEdit(this.m_wlwwDefault, false, this.m_gam, this.m_clutDefault, null,
                    FormMdi_str.menuIniViewCombiEdit_Click_Msg);
                if (combiAfterEdit == null) return;
                this.applyWlwwMdi(combiAfterEdit.wlww);
                this.applyGamMdi(combiAfterEdit.gamma);
                this.applyClutMdi(combiAfterEdit.clut);
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }

        private void menuIniViewCombiDirOpen_Click(object sender, EventArgs e) {
            try {
                Process.Start(Conf.strDirCombi);
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }

        private void menuIniViewCombiDirChange_Click(object sender, EventArgs e) {
            try {
                FolderBrowserDialog fbd = new FolderBrowserDialog();
                fbd.SelectedPath = MyPath.strPathDirExistUp(Conf.strDirCombi, false);
                if (DialogResult.OK != fbd.ShowDialog(this)) {
                    fbd.Dispose();
                    return;
                }
                Conf.strDirCombi = fbd.SelectedPath;
                // When the chosen path differs from the default combi directory, the user is asked
                // whether to copy the default contents into it. The prompt text is the same string
                // the CLUT directory change uses.
                if (Conf.strDirCombi == Conf.strDirCombiDef) return;
                if (DialogResult.Yes != MessageBox.Show(
                    this, FormMdi_str.menuIniViewClutDirChange_Click_DirCopyAsk,
                    FormMdi_str._VIEWER_NAME, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)) return;
                Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(
                    Conf.strDirCombiDef, Conf.strDirCombi,
                    Microsoft.VisualBasic.FileIO.UIOption.AllDialogs,
                    Microsoft.VisualBasic.FileIO.UICancelOption.DoNothing);
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }
        # endregion

        #region fusion_wlww

        private void menuIniViewFusionWlwwPreset_Click(object sender, EventArgs e) {
            try {
                this.presetWlww(null);
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }
        #endregion
        
        #region fusion_clut

        /// <summary>
        /// Shares the CLUT directory with applyClutMdi but uses currentFu.clut, so the fusion and
        /// main CLUT defaults persist independently. As with the main CLUT, null deletes the file.
        /// </summary>
        void applyFusionClutMdi(Clut clutArg) {
            this.m_clutFuDefault = clutArg;
            string strFile = Conf.strDirClut;
            strFile = MyPath.formatPath(strFile);
            strFile += @"\currentFu.clut";
            if (this.m_clutFuDefault == null) {
                if (File.Exists(strFile)) File.Delete(strFile);
                return;
            }
            string strMsg;
            m_clutFuDefault.saveAs(strFile, out strMsg);
            if (strMsg != null)
                MessageBox.Show(this, strMsg, FormMdi_str._VIEWER_NAME);
        }

        private void menuIniViewFusionClutDefault_Click(object sender, EventArgs e) {
            try {
                this.applyFusionClutMdi(null);
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }

        private void menuIniViewFusionClutDirAll(object sender, EventArgs e) {
            try {
                // Unlike the main CLUT handler, both a bad sender and a load failure return
                // silently.
                Clut clutCur = MenuItemClut.getClut(sender as MenuItemClut, this);
                if (clutCur == null) return;
                this.applyFusionClutMdi(clutCur);
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }

        private void menuIniViewFusionClutDirMenu_DropDownOpening(object sender, EventArgs e) {
            try {
                // Fills the fusion CLUT menu from the same directory as the main CLUT menu, but
                // its items route to applyFusionClutMdi.
                if (this.m_isMenuIniViewFusionClutDirMenu_DropDownOpening) return;
                this.m_isMenuIniViewFusionClutDirMenu_DropDownOpening = true;
                if (!Directory.Exists(Conf.strDirClut)) return;
                this.menuIniViewFusionClutDirMenu.DropDownItems.Clear();
                this.menuIniViewFusionClutDirMenu.DropDownItems.AddRange(
                    MenuItemClut.getAMenuClutFromDir(
                        Conf.strDirClut, new EventHandler(menuIniViewFusionClutDirAll), this));
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            } finally {
                this.m_isMenuIniViewFusionClutDirMenu_DropDownOpening = false;
            }
        }

        private void menuIniViewFusionClutEdit_Click(object sender, EventArgs e) {
            try {
                Clut clutBeforeEdit = m_clutFuDefault;
                Clut clutNext =
                    this.clutEdit(m_clutFuDefault, this.applyFusionClutMdi,
                    FormMdi_str.menuIniViewFusionClutEdit_Click_Msg);
                // Cancel reapplies the fusion CLUT from before the edit, which may be null and
                // then removes currentFu.clut.
                this.applyFusionClutMdi(clutNext == null ? clutBeforeEdit : clutNext);
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }
        #endregion
        
        #region fusion_gamma

        private void menuIniViewFusionGamma_DropDownOpening(object sender, EventArgs e) {
            try {
                // Shows the icon for m_gamFu. A null icon keeps the previous image.
                Bitmap bmpIcon = Gamma.getBmpIconFromGamma(this.m_gamFu);
                if (bmpIcon == null) return;
                this.menuIniViewFusionGammaCur.Image = bmpIcon;
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }

        /// <summary>
        /// Mirrors applyGamMdi for the fusion overlay. It sets m_gamFu, calls
        /// downloadAndApplyFusionGamma on each view, and then writes currentFu.gamma.
        /// </summary>
        private void applyFusionGamMdi(Gamma gamArg) {
            this.m_gamFu = gamArg;
            foreach (FormView fv in this.aFv) fv.downloadAndApplyFusionGamma();
            string strFile = Conf.strDirGamma;
            strFile = MyPath.formatPath(strFile);
            strFile += @"\currentFu.gamma";
            string strMsg;
            this.m_gamFu.saveAs(strFile, out strMsg);
            if (strMsg != null)
                MessageBox.Show(this, strMsg, FormMdi_str._VIEWER_NAME);
        }

        /// <summary>
        /// The three fusion gamma choices are stored in two booleans. Mdi true with Base false
        /// means MDI, false with true means Base, and false with false means Custom. Each handler
        /// sets all three check marks and both flags.
        /// </summary>
        private void menuIniViewFusionGammaMdi_Click(object sender, EventArgs e) {
            try {
                this.menuIniViewFusionGammaMdi.Checked = true;
                this.menuIniViewFusionGammaBase.Checked = false;
                this.menuIniViewFusionGammaCustom.Checked = false;
                this.appSetting.isMenuIniViewFusionGammaMdi = true;
                this.appSetting.isMenuIniViewFusionGammaBase = false;
                if (this.checkFvAndApplyAtOnce()) return;
                foreach (FormView fv in this.aFv) fv.setFusionGammaMdi();
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }

        private void menuIniViewFusionGammaBase_Click(object sender, EventArgs e) {
            try {
                this.menuIniViewFusionGammaMdi.Checked = false;
                this.menuIniViewFusionGammaBase.Checked = true;
                this.menuIniViewFusionGammaCustom.Checked = false;
                this.appSetting.isMenuIniViewFusionGammaMdi = false;
                this.appSetting.isMenuIniViewFusionGammaBase = true;
                if (this.checkFvAndApplyAtOnce()) return;
                foreach (FormView fv in this.aFv) fv.setFusionGammaBase();
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }

        private void menuIniViewFusionGammaCustom_Click(object sender, EventArgs e) {
            try {
                this.menuIniViewFusionGammaMdi.Checked = false;
                this.menuIniViewFusionGammaBase.Checked = false;
                this.menuIniViewFusionGammaCustom.Checked = true;
                this.appSetting.isMenuIniViewFusionGammaMdi = false;
                this.appSetting.isMenuIniViewFusionGammaBase = false;
                if (this.checkFvAndApplyAtOnce()) return;
                foreach (FormView fv in this.aFv) fv.setFusionGammaCustom();
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }

        /// <summary>
        /// The dialog result decides in one expression whether the edited gamma or the saved one is
        /// applied. The dialog is disposed afterwards in both cases.
        /// </summary>
        private void menuIniViewFusionGammaEdit_Click(object sender, EventArgs e) {
            try {
                Gamma gamBeforeEdit = m_gamFu;
                gamma_editor.FormMain fmMain = new gamma_editor.FormMain(m_gamFu);
                fmMain.strPathDirGam = Conf.strDirGamma;
                fmMain.TopMost = this.TopMost;
                fmMain.deVoidGammaApply = applyFusionGamMdi;
                fmMain.Location = new Point(this.Left + (this.Width - fmMain.Width) / 2, this.Top + (this.Height - fmMain.Height) / 2);
                this.applyFusionGamMdi(DialogResult.OK == fmMain.ShowDialog(this) ? fmMain.gamma : gamBeforeEdit);
                fmMain.Dispose();
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }

        private void menuIniViewFusionGammaDefault_Click(object sender, EventArgs e) {
            try {
                // Resets the fusion gamma to a Gamma built from 1.0. It is pushed to each view and
                // saved to currentFu.gamma.
                this.applyFusionGamMdi(new Gamma(1.0));
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }

        private void menuIniViewFusionGammaDirAll(object sender, EventArgs e) {
            try {
                // A failed cast or load returns silently, and m_gamFu stays unchanged.
                Gamma gam = MenuItemGam.getGamma(sender as MenuItemGam, this);
                if (gam == null) return;
                this.applyFusionGamMdi(gam);
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            }
        }

        private void menuIniViewFusionGammaDirMenu_DropDownOpening(object sender, EventArgs e) {
            try {
                // The items are built from the gamma directory, as for the main gamma menu, but
                // route to applyFusionGamMdi. The finally clears the flag on every path.
                if (this.m_isMenuIniViewFusionGammaDirMenu_DropDownOpening) return;
                this.m_isMenuIniViewFusionGammaDirMenu_DropDownOpening = true;
                if (!Directory.Exists(Conf.strDirGamma)) return;
                this.menuIniViewFusionGammaDirMenu.DropDownItems.Clear();
                this.menuIniViewFusionGammaDirMenu.DropDownItems.AddRange(
                    MenuItemGam.getAMenuGamFromDir(
                        Conf.strDirGamma, new EventHandler(menuIniViewFusionGammaDirAll), this));
            } catch (Exception ec) {
                Share.errMsgBox(this, ec);
            } finally {
                this.m_isMenuIniViewFusionGammaDirMenu_DropDownOpening = false;
            }
        }
        #endregion
    }
}
