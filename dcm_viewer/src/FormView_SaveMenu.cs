/*
 * Handles the viewer form's menu commands: title and cross display, cross line styles, 3D link
 * points per study and series, capture, saving images, movies and DICOM output, the header view,
 * and memory caching. Most handlers run inside try/catch and report failures through
 * Share.errMsgBox. The save handlers follow one pattern. They fill a dialog from the m_*_Conv or
 * m_*_Movie fields, run it modally and copy its values back, so the next dialog reopens with the
 * last choices. Most also store the output directory in appSetting and call Save. Some then write
 * the output at once, and others start a background thread (saveMovie, saveMovieShown,
 * saveImgsShown, saveCol) that reads those same fields.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;
using AForge.Video.VFW;
using Microsoft.VisualBasic;
using dcm_lib;
using clut_editor;
using combi_editor;
using FileSysPrinerix;
using img_prinerix;
using my_dx;
using path_scr;
using dcm_setting;
using amy_dx;
using misc;
using coor;

namespace dcm_viewer
{
	public partial class FormView : Form
    {
        /// <summary>
        /// Sets the menu check to the requested state and raises m_isToUpdateTitle before calling
        /// updateTitleReal, so the title is refreshed right away whether this is called from the
        /// menu or from outside.
        /// </summary>
        public void setTitleShowHide(bool isShowArg)
        {
            menuTitle.Checked = isShowArg;
            m_isToUpdateTitle = true;
            updateTitleReal();
        }
        private void menuTitle_Click(object sender, EventArgs e)
        {
            try
            {
                // Passes the item's check state as it stands once the click is handled, so the
                // title follows whatever the menu now shows.
                setTitleShowHide(menuTitle.Checked);
            }
            catch (Exception x)
            {
                Share.errMsgBox(this, x);
            }
        }
        private void menuCross_Click(object sender, EventArgs e)
        {
            try
            {
                // The cross state lives on the MDI parent form, not here, so the toggle reads
                // frmMdi.isCrossRef and sends back its inverse.
                m_dv.frmMdi.setCross(!m_dv.frmMdi.isCrossRef);
            }
            catch (Exception x)
            {
                Share.errMsgBox(this, x);
            }
        }
        /// <summary>
        /// These setters only store colors, dash flags and widths on m_dx; nothing here triggers a
        /// redraw, so the new style appears at the next paint.
        /// </summary>
        public void setColCrossFront(Color colArg)
        { m_dx.colCrossFront = colArg; }
        public void setColCrossPlane(Color colArg)
        { m_dx.colCrossPlane = colArg; }
        public void setColCrossBack(Color colArg)
        { m_dx.colCrossBack = colArg; }
        public void setDashCrossFront(bool isDashArg)
        { m_dx.isDashCrossFront = isDashArg; }
        public void setDashCrossPlane(bool isDashArg)
        { m_dx.isDashCrossPlane = isDashArg; }
        public void setDashCrossBack(bool isDashArg)
        { m_dx.isDashCrossBack = isDashArg; }
        /// <summary>
        /// Bold maps to a pen width of 3.0f and normal to 1.0f; the same mapping is used for the
        /// plane and back lines below.
        /// </summary>
        public void setBoldCrossFront(bool isBoldArg)
        { m_dx.fWidthCrossFront = (isBoldArg) ? 3.0f : 1.0f; }
        public void setBoldCrossPlane(bool isBoldArg)
        { m_dx.fWidthCrossPlane = (isBoldArg) ? 3.0f : 1.0f; }
        public void setBoldCrossBack(bool isBoldArg)
        { m_dx.fWidthCrossBack= (isBoldArg) ? 3.0f : 1.0f; }

        /// <summary>
        /// Turns the point where the mouse was last pressed into a 3D point on the current slice
        /// and records it as the link point for both this study and this series. Each step returns
        /// quietly when the slice, the MDI form, its study dictionary or the study UID is missing.
        /// </summary>
        private void menuLnkAdd_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_slice == null) return;
                if ((m_dv.frmMdi == null) || (m_dv.frmMdi.dicPt3dRefByStrStUid == null)) return;
                if (strStUid == null) return;
                // m_pt2dOrgOnMouseDown is the press position, so a link set from a context menu
                // uses the point that was clicked, not where the menu was later chosen.
                Pt3d pt3dTgt = m_slice.getPt3dOf(m_pt2dOrgOnMouseDown);

                Dictionary<string, Pt3d> dicStudy = m_dv.frmMdi.dicPt3dRefByStrStUid;
                if (dicStudy == null) return;
                // Insert or replace: an existing entry for the study is overwritten, so each study
                // keeps at most one link point.
                if (dicStudy.ContainsKey(strStUid)) dicStudy[strStUid] = pt3dTgt;
                else dicStudy.Add(strStUid, pt3dTgt);

                Dictionary<string, Pt3d> dicSeries = m_dv.frmMdi.dicPt3dRefByStrSeUid;
                // The study entry is written before this check, so a null series dictionary leaves
                // the study updated and the series untouched.
                if (dicSeries == null) return;
                if (dicSeries.ContainsKey(strSeUid)) dicSeries[strSeUid] = pt3dTgt;
                else dicSeries.Add(strSeUid, pt3dTgt);
            }
            catch (Exception x)
            {
                Share.errMsgBox(this, x);
            }
        }
        /// <summary>
        /// Removes only this study's link point; a study with no entry is left as it is without any
        /// message.
        /// </summary>
        private void menuLnkDelSt_Click(object sender, EventArgs e)
        {
            try
            {
                if ((m_dv.frmMdi == null) || (m_dv.frmMdi.dicPt3dRefByStrStUid == null)) return;
                if (strStUid == null) return;
                Dictionary<string, Pt3d> dicStudy = m_dv.frmMdi.dicPt3dRefByStrStUid;
                if (!dicStudy.ContainsKey(strStUid)) return;
                dicStudy.Remove(strStUid);
            }
            catch (Exception x)
            {
                Share.errMsgBox(this, x);
            }
        }
        /// <summary>
        /// Removes the link point stored under strSeUid from the series dictionary; an absent key
        /// returns quietly.
        /// </summary>
        private void menuLnkDelSe_Click(object sender, EventArgs e)
        {
            try
            {
                if ((m_dv.frmMdi == null) || (m_dv.frmMdi.dicPt3dRefByStrSeUid == null)) return;
                if (strStUid == null) return;
                Dictionary<string, Pt3d> dicSeries = m_dv.frmMdi.dicPt3dRefByStrSeUid;
                if (!dicSeries.ContainsKey(strSeUid)) return;
                dicSeries.Remove(strSeUid);
            }
            catch (Exception x)
            {
                Share.errMsgBox(this, x);
            }
        }
        /// <summary>
        /// Empties both link dictionaries; each one is cleared only when it exists, so a null study
        /// map does not stop the series map being cleared.
        /// </summary>
        private void menuLnkDelAll_Click(object sender, EventArgs e)
        {
            try
            {
                Dictionary<string, Pt3d> dicStudy = m_dv.frmMdi.dicPt3dRefByStrStUid;
                Dictionary<string, Pt3d> dicSeries = m_dv.frmMdi.dicPt3dRefByStrSeUid;
                if (dicStudy != null) dicStudy.Clear();
                if (dicSeries != null) dicSeries.Clear();
            }
            catch (Exception x)
            {
                Share.errMsgBox(this, x);
            }
        }

        /// <summary>
        /// The capture itself happens in capture(); any exception it throws is shown in a message
        /// box by this handler.
        /// </summary>
        private void menuCapture_Click(object sender, EventArgs e)
        {
            try
            {
                capture();
            }
            catch (Exception x)
            {
                Share.errMsgBox(this, x);
            }
        }

        /// <summary>
        /// One filter entry per format, in this exact order; SaveFileDialog.FilterIndex is 1-based,
        /// and getFmtImgByIIdx maps those positions back to formats, so a filter cannot be added,
        /// removed or reordered without changing that switch too.
        /// </summary>
        private string strFiltSetImg
        {
            get
            {
                return
                    FormView_str._FILTER_BMP +
                    FormView_str._FILTER_JPEG +
                    FormView_str._FILTER_PNG +
                    FormView_str._FILTER_TIFF +
                    FormView_str._FILTER_MBMP +
                    FormView_str._FILTER_GIF +
                    FormView_str._FILTER_EXIF +
                    FormView_str._FILTER_WMF +
                    FormView_str._FILTER_EMF +
                    FormView_str._FILTER_ICON +
                    FormView_str._FILTER_ALL;
            }
        }
        /// <summary>
        /// Maps the 1-based filter position to a format: position 1 (the first filter) and any
        /// position not listed, such as 11 for the final all-files filter, fall back to Bmp. For
        /// example, picking the third entry gives FilterIndex 3, which returns Png.
        /// </summary>
        private ImageFormat getFmtImgByIIdx(int iIdxArg)
        {
            ImageFormat fmt = ImageFormat.Bmp;
            switch (iIdxArg)
            {
                case 2: fmt = ImageFormat.Jpeg; break;
                case 3: fmt = ImageFormat.Png; break;
                case 4: fmt = ImageFormat.Tiff; break;
                case 5: fmt = ImageFormat.MemoryBmp; break;
                case 6: fmt = ImageFormat.Gif; break;
                case 7: fmt = ImageFormat.Exif; break;
                case 8: fmt = ImageFormat.Wmf; break;
                case 9: fmt = ImageFormat.Emf; break;
                case 10: fmt = ImageFormat.Icon; break;
            }
            return fmt;
        }

        private void menuSaveImg_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = strFiltSetImg;
                dlg.FilterIndex = 0;
                // When a fixed save directory is set in the settings, it always wins over the
                // directory used last time.
                if (appSetting.isIniViewSaveDesig)
                    dlg.InitialDirectory = appSetting.strIniViewSaveDir;
                else
                    dlg.InitialDirectory = m_strODir_Conv;
                if (DialogResult.OK != dlg.ShowDialog()) return;
                string strFile = dlg.FileName;
                // Remembers the chosen folder for the next dialog and stores it in the settings,
                // saving them at once so the choice outlives this session.
                m_strODir_Conv = MyPath.strPathDirFromFile(strFile);
                appSetting.strSaveDir = m_strODir_Conv;
                appSetting.Save();

                // The format comes from the filter entry the user picked, not from the extension
                // typed in the file name.
                ImageFormat fmt = getFmtImgByIIdx(dlg.FilterIndex);

                // A null bitmap means nothing could be rendered from the current slice, so the
                // user is told and no file is written.
                Bitmap bmp = getBmpFromSlice(m_slice, true, false);
                if (bmp == null)
                {
                    MessageBox.Show(this, FormView_str._BMP_NULL, FormMdi_str._VIEWER_NAME);
                    return;
                }
                ConvBmp.saveBmp(bmp, strFile, fmt);

                // Reports the format and path, then asks what to open: Yes opens the saved file
                // through Process.Start with its associated program, No opens the folder that
                // holds it, and Cancel opens nothing.
                DialogResult res = MessageBox.Show(
	                this,
	                 FormView_str.menuDcmSave_Click_Succeeded +
	                 "\n" +
	                 FormView_str.menuDcmSave_Click_Format +
	                 fmt.ToString() +
	                 "\n" +
	                 string.Format(FormMdi_str._FILE, dlg.FileName) +
	                 "\n" +
	                 FormView_str.menuDcmSave_Click_Ask1 +
	                 "\n" +
	                 FormView_str.menuDcmSave_Click_Ask2 +
	                 "\n" +
	                 FormView_str.menuDcmSave_Click_Ask3, 
	                 FormMdi_str._VIEWER_NAME,
	                 MessageBoxButtons.YesNoCancel, 
	                 MessageBoxIcon.Information, 
	                 MessageBoxDefaultButton.Button1
                    );
                if (res == DialogResult.Yes)
                    Process.Start(dlg.FileName);
                else if (res == DialogResult.No)
                {
                    string strPathFile = dlg.FileName;
                    string strDir = MyPath.strPathDirFromFile(strPathFile);
                    Process.Start(strDir);
                }
            }
            catch (Exception x)
            {
                Share.errMsgBox(this, x);
            }
        }

        /// <summary>
        /// Same flow as menuSaveImg_Click, but the bitmap is rendered at the picture box's client
        /// size, so the file matches the area shown on screen. The last argument is true only when
        /// JPEG was chosen.
        /// </summary>
        private void menuSaveImgShown_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = strFiltSetImg;
                dlg.FilterIndex = 0;
                if (appSetting.isIniViewSaveDesig)
                    dlg.InitialDirectory = appSetting.strIniViewSaveDir;
                else
                    dlg.InitialDirectory = m_strODir_Conv;
                if (DialogResult.OK != dlg.ShowDialog()) return;
                string strFile = dlg.FileName;
                m_strODir_Conv = MyPath.strPathDirFromFile(strFile);
                appSetting.strSaveDir = m_strODir_Conv;
                appSetting.Save();

                ImageFormat fmt = getFmtImgByIIdx(dlg.FilterIndex);

                Bitmap bmp = getBmpFromSliceRectSize(
                	m_slice,
                	 pbox.ClientSize,
                	 true,
                	 fmt == ImageFormat.Jpeg 
                );
                // A null result here shows the save-failed text, not the null-bitmap text used by
                // the full-size save.
                if (bmp == null)
                {
                    MessageBox.Show(this, FormView_str.menuDcmSave_Click_Failed, FormMdi_str._VIEWER_NAME);
                    return;
                }
                ConvBmp.saveBmp(bmp, strFile, fmt);

                DialogResult res = MessageBox.Show(
                    this,
                    FormView_str.menuDcmSave_Click_Succeeded +
                    "\n" +
                    FormView_str.menuDcmSave_Click_Format +
                    fmt.ToString() +
                    "\n" +
                    string.Format(FormMdi_str._FILE, dlg.FileName) +
	                 "\n" +
	                 FormView_str.menuDcmSave_Click_Ask1 +
	                 "\n" +
	                 FormView_str.menuDcmSave_Click_Ask2 +
	                 "\n" +
	                 FormView_str.menuDcmSave_Click_Ask3, 
                    FormMdi_str._VIEWER_NAME,
		             MessageBoxButtons.YesNoCancel, 
		             MessageBoxIcon.Information, 
		             MessageBoxDefaultButton.Button1
                    );
                if (res == DialogResult.Yes)
                    Process.Start(dlg.FileName);
                else if (res == DialogResult.No)
                {
                    string strPathFile = dlg.FileName;
                    string strDir = MyPath.strPathDirFromFile(strPathFile);
                    Process.Start(strDir);
                }
            }
            catch (Exception x)
            {
                Share.errMsgBox(this, x);
            }
        }

        /// <summary>
        /// Saves the slice series as a movie at the slice's own image size. The dialog opens with
        /// the last fps, quality, codec and path, and the confirmed values go back into the
        /// m_*_Movie fields. saveMovie reads those fields on its own thread.
        /// </summary>
        private void menuSaveMovie_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_slice == null)
                {
                    MessageBox.Show(this, FormView_str._SLICE_NULL, FormMdi_str._VIEWER_NAME);
                    return;
                }

                FormSaveMovie frmSave = new FormSaveMovie();
                frmSave.TopMost = TopMost;
                frmSave.strFilePath = m_strOFile_Movie;
                frmSave.isOpenAfter = m_isOpenAfter_Movie;
                frmSave.isUseCodec = m_isCodec_Movie;
                frmSave.strCodec = m_strCodec_Movie;
                frmSave.iFps = m_iFps_Movie;
                frmSave.iQuality = m_iQuality_Movie;
                frmSave.iWid = m_slice.iImgWidth;
                frmSave.iHei = m_slice.iImgHeight;
                // On cancel the dialog is disposed and the stored movie settings stay as they
                // were.
                if (DialogResult.OK != frmSave.ShowDialog(this)) { frmSave.Dispose(); return; }
                m_strOFile_Movie = frmSave.strFilePath;
                m_isOpenAfter_Movie = frmSave.isOpenAfter;
                m_isCodec_Movie = frmSave.isUseCodec;
                m_strCodec_Movie = frmSave.strCodec;
                m_iFps_Movie = frmSave.iFps;
                m_iQuality_Movie = frmSave.iQuality;
                m_iWid_Movie = frmSave.iWid;//slice wid
                m_iHei_Movie = frmSave.iHei;//slice hei
                frmSave.Dispose();

                // All m_*_Movie fields are assigned before Start, since saveMovie reads them from
                // the new thread. A new Thread is a foreground thread by default, so the process
                // keeps running until the movie is written. Exceptions inside saveMovie are not
                // caught by this try block.
                Thread th = new Thread(saveMovie);
                th.Start();
            }
            catch (Exception x)
            {
                Share.errMsgBox(this, x);
            }
        }
        /// <summary>
        /// Same as menuSaveMovie_Click, except that the frame size offered is the picture box's
        /// client size and the worker is saveMovieShown. Errors go to setStrMsg with the stack
        /// trace instead of a message box.
        /// </summary>
        private void menuSaveMovieShown_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_slice == null)
                {
                    MessageBox.Show(this, FormView_str._SLICE_NULL, FormMdi_str._VIEWER_NAME);
                    return;
                }

                FormSaveMovie frmSave = new FormSaveMovie();
                frmSave.TopMost = TopMost;
                frmSave.strFilePath = m_strOFile_Movie;
                frmSave.isOpenAfter = m_isOpenAfter_Movie;
                frmSave.isUseCodec = m_isCodec_Movie;
                frmSave.strCodec = m_strCodec_Movie;
                frmSave.iFps = m_iFps_Movie;
                frmSave.iQuality = m_iQuality_Movie;
                frmSave.iWid = pbox.ClientSize.Width;
                frmSave.iHei = pbox.ClientSize.Height;
                if (DialogResult.OK != frmSave.ShowDialog(this)) { frmSave.Dispose(); return; }
                m_strOFile_Movie = frmSave.strFilePath;
                m_isOpenAfter_Movie = frmSave.isOpenAfter;
                m_isCodec_Movie = frmSave.isUseCodec;
                m_strCodec_Movie = frmSave.strCodec;
                m_iFps_Movie = frmSave.iFps;
                m_iQuality_Movie = frmSave.iQuality;
                m_iWid_Movie = frmSave.iWid;//rect wid
                m_iHei_Movie = frmSave.iHei;//rect hei
                frmSave.Dispose();

                Thread th = new Thread(saveMovieShown);
                th.Start();
            }
            catch (Exception x)
            {
                setStrMsg(
                    FormSaveMovie_str.saveMovie_failed + "\n" +
                    x.Message + "\n" + x.StackTrace	
                );
            }
        }

        /// <summary>
        /// Saves the shown images through FormSaveImgs, which is filled from the shared m_*_Conv
        /// fields and the slice's file name. On OK the dialog's command list goes into m_lstPCmd
        /// and its settings are kept. saveImgsShown then runs on a background thread.
        /// </summary>
        private void menuSaveColImgShown_Click(object sender, EventArgs e)
        {
            try
            {
                FormSaveImgs frmSaveImgs = new FormSaveImgs();
                frmSaveImgs.TopMost = TopMost;
                frmSaveImgs.strDir = m_strODir_Conv;
                frmSaveImgs.isOpenAfter = m_isOpenAfter_Conv;
                frmSaveImgs.isIgnoreErr = m_isIgnoreErr_Conv;
                frmSaveImgs.isChFilename = m_isChFilename_Conv;
                frmSaveImgs.strFilename = m_strFilename_Conv;
                frmSaveImgs.strFilenameOrg = m_slice.strFile;
                frmSaveImgs.fmt = m_fmt_Conv;
                if (DialogResult.OK != frmSaveImgs.ShowDialog(this)) { frmSaveImgs.Dispose(); return; }
                m_lstPCmd = frmSaveImgs.lstPCmd;
                m_strODir_Conv = frmSaveImgs.strDir;
                m_isOpenAfter_Conv = frmSaveImgs.isOpenAfter;
                m_isChFilename_Conv = frmSaveImgs.isChFilename;
                m_strFilename_Conv = frmSaveImgs.strFilename;
                m_fmt_Conv = frmSaveImgs.fmt;
                // The chosen directory is stored in the settings before the thread starts, so it
                // is kept even if the save later fails.
                appSetting.strSaveDir = m_strODir_Conv;
                appSetting.Save();

                Thread th = new Thread(saveImgsShown);
                th.Start();
            }
            catch (Exception x)
            {
                setStrMsg(
                    FormSaveMovie_str.saveMovie_failed + "\n" +
                    x.Message + "\n" + x.StackTrace
                );
            }
        }

        /// <summary>
        /// Saves the current slice, either as an image or as DICOM, on the UI thread. The source is
        /// reloaded when needed because the dialog is filled from the header (df), and a slice
        /// without a header is refused. After OK, every option is copied back into the m_*_Conv
        /// fields that the save routines read.
        /// </summary>
        private void menuSaveDcm_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_slice == null)
                {
                    MessageBox.Show(this, FormView_str._SLICE_NULL, FormMdi_str._VIEWER_NAME);
                    return;
                }
                if (!m_slice.isSrcLoaded) m_slice.reloadSrc();
                if (m_slice.df == null)
                {
                    MessageBox.Show(this, FormView_str.menuSave_NonDicom, FormMdi_str._VIEWER_NAME);
                    return;
                }

                FormSaveDcm frmSaveDcm = new FormSaveDcm();
                frmSaveDcm.TopMost = TopMost;
                if (appSetting.isIniViewSaveDesig)
                    frmSaveDcm.strDir = appSetting.strIniViewSaveDir;
                else
                    frmSaveDcm.strDir = m_strODir_Conv;
                frmSaveDcm.isOpenAfter = m_isOpenAfter_Conv;
                frmSaveDcm.isIgnoreErr = m_isIgnoreErr_Conv;
                frmSaveDcm.isChFilename = m_isChFilename_Conv;
                frmSaveDcm.strFilename = m_strFilename_Conv;
                frmSaveDcm.strFilenameOrg = m_slice.df.strFile;
                frmSaveDcm.isToImg = m_isToImg_Conv;
                frmSaveDcm.fmt = m_fmt_Conv;
                frmSaveDcm.isWlww = m_isWlww_Conv;
                // The window level and width are taken fresh from the current view each time, so
                // the dialog opens with the displayed window and not the one from the last save.
                m_wlww_Conv = new Wlww(m_dv.wlww);
                frmSaveDcm.dWl = m_wlww_Conv.dWl;
                frmSaveDcm.dWw = m_wlww_Conv.dWw;
                frmSaveDcm.iSpin = m_iSpin_Conv;
                frmSaveDcm.isMirror = m_isMirror_Conv;
                frmSaveDcm.isInv = m_isInv_Conv;
                frmSaveDcm.isSc = m_isSc_Conv;
                frmSaveDcm.isSuv = m_isSuv_Conv;
                // The SUV option is offered only when the header gives a positive pixel-to-SUV
                // factor.
                frmSaveDcm.isSuvOk = m_slice.df.dPx2Suv > 0;
                frmSaveDcm.isConvFmt = m_isConvFmtDcm_Conv;
                frmSaveDcm.fmtDcm = m_fmtDcm_Conv;
                // A stored value of 0 means none has been chosen yet: the series offset then
                // defaults to 1000, and the study ID falls back to the source study number.
                frmSaveDcm.iSeAdd = (m_iSeAdd_Conv == 0) ? 1000 : m_iSeAdd_Conv;
                frmSaveDcm.iSeNumOrg = m_slice.df.iSeries;
                frmSaveDcm.iStId = (0 == m_iStId_Conv) ? m_slice.df.iStudy : m_iStId_Conv;
                frmSaveDcm.iStIdOrg = m_slice.df.iStudy;
                frmSaveDcm.strStUidOrg = m_slice.df.strStUid;
                frmSaveDcm.isChPtName = m_isChPtName_Conv;
                // DICOM tags (0010,0010) and (0010,0020) are the patient's name and patient ID;
                // both are shown as the originals beside any replacement values.
                frmSaveDcm.strPtNameOrg = m_slice.df.getStringAsciiPerOfTag(0x0010, 0x0010);
                frmSaveDcm.isChPtId = m_isChPtId_Conv;
                frmSaveDcm.strPtId = m_strPtId_Conv;
                frmSaveDcm.strPtIdOrg = m_slice.df.getStringAsciiPerOfTag(0x0010, 0x0020);
                frmSaveDcm.isAnony = m_isAnony_Conv;
                frmSaveDcm.isPrivate = m_isPrivate_Conv;
                if (DialogResult.OK != frmSaveDcm.ShowDialog(this)) return;
                m_strODir_Conv = frmSaveDcm.strDir;
                // The directory is kept with a trailing separator, so file names can be appended
                // to it directly.
                if (!(m_strODir_Conv.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))) m_strODir_Conv += System.IO.Path.DirectorySeparatorChar;
                appSetting.strSaveDir = m_strODir_Conv;
                appSetting.Save();
                m_isOpenAfter_Conv = frmSaveDcm.isOpenAfter;
                m_isIgnoreErr_Conv = frmSaveDcm.isIgnoreErr;
                m_isChFilename_Conv = frmSaveDcm.isChFilename;
                m_strFilename_Conv = frmSaveDcm.strFilename;
                m_lstPCmd = frmSaveDcm.lstPCmd;
                m_isToImg_Conv = frmSaveDcm.isToImg;
                m_fmt_Conv = frmSaveDcm.fmt;
                m_isWlww_Conv = frmSaveDcm.isWlww;
                m_wlww_Conv = new Wlww(frmSaveDcm.dWl, frmSaveDcm.dWw);
                m_iSpin_Conv = frmSaveDcm.iSpin;
                m_isMirror_Conv = frmSaveDcm.isMirror;
                m_isInv_Conv = frmSaveDcm.isInv;
                m_isSc_Conv = frmSaveDcm.isSc;
                m_isSuv_Conv = frmSaveDcm.isSuv;
                m_isConvFmtDcm_Conv = frmSaveDcm.isConvFmt;
                m_fmtDcm_Conv = frmSaveDcm.fmtDcm;
                m_iSeAdd_Conv = frmSaveDcm.iSeAdd;
                m_isChStId_Conv = frmSaveDcm.isChStId;
                m_iStId_Conv = frmSaveDcm.iStId;
                m_isChStUid_Conv = frmSaveDcm.isChStUid;
                m_isChPtName_Conv = frmSaveDcm.isChPtName;
                m_strPtName_Conv = frmSaveDcm.strPtName;
                m_isChPtId_Conv = frmSaveDcm.isChPtId;
                m_strPtId_Conv = frmSaveDcm.strPtId;
                m_isAnony_Conv = frmSaveDcm.isAnony;
                m_isPrivate_Conv = frmSaveDcm.isPrivate;

                bool b = false;
                // Image output writes the slice at its original size into the chosen folder, named
                // from the source file and drawn with the view's current color index,
                // m_dv.iIdxCol. Otherwise the slice is written back as DICOM through
                // saveSliceIntoDf.
                if (m_isToImg_Conv)//imgs
                {
                    b = saveSliceAsImgInOrgSize(m_slice, m_dv.iIdxCol, m_strODir_Conv, m_slice.df.strFile);
                }
                else//dcm
                {
                    b = saveSliceIntoDf(m_slice);
                }

                // A true result selects the finished-with-errors text and false the
                // finished-without-errors text. The message goes into m_strMsg instead of a
                // dialog.
                m_strMsg = (b) ? FormView_str.menuSaveCol_Click_FinishWithErr : FormView_str.menuSaveCol_Click_FinishWoErr;
                // Opening the folder happens right after the synchronous save, so it already holds
                // the new files.
                if (m_isOpenAfter_Conv) Process.Start(m_strODir_Conv);
            }
            catch (Exception x)
            {
                Share.errMsgBox(this, x);
            }
        }
        /// <summary>
        /// Same dialog set-up and copy-back as menuSaveDcm_Click, but the work is done by saveCol
        /// on a background thread, which relies on the m_*_Conv fields assigned just before it
        /// starts.
        /// </summary>
        private void menuSaveCol_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_slice == null)
                {
                    MessageBox.Show(this, FormView_str._SLICE_NULL, FormMdi_str._VIEWER_NAME);
                    return;
                }
                if (!m_slice.isSrcLoaded) m_slice.reloadSrc();
                if (m_slice.df == null)
                {
                    MessageBox.Show(this, FormView_str.menuSave_NonDicom, FormMdi_str._VIEWER_NAME);
                    return;
                }

                FormSaveDcm frmSaveDcm = new FormSaveDcm();
                frmSaveDcm.TopMost = TopMost;
                if (appSetting.isIniViewSaveDesig)
                    frmSaveDcm.strDir = appSetting.strIniViewSaveDir;
                else
                    frmSaveDcm.strDir = m_strODir_Conv;
                frmSaveDcm.isOpenAfter = m_isOpenAfter_Conv;
                frmSaveDcm.isIgnoreErr = m_isIgnoreErr_Conv;
                frmSaveDcm.isChFilename = m_isChFilename_Conv;
                frmSaveDcm.strFilename = m_strFilename_Conv;
                frmSaveDcm.strFilenameOrg = m_slice.df.strFile;
                frmSaveDcm.isToImg = m_isToImg_Conv;
                frmSaveDcm.fmt = m_fmt_Conv;
                frmSaveDcm.isWlww = m_isWlww_Conv;
                m_wlww_Conv = new Wlww(m_dv.wlww);
                frmSaveDcm.dWl = m_wlww_Conv.dWl;
                frmSaveDcm.dWw = m_wlww_Conv.dWw;
                frmSaveDcm.iSpin = m_iSpin_Conv;
                frmSaveDcm.isMirror = m_isMirror_Conv;
                frmSaveDcm.isInv = m_isInv_Conv;
                frmSaveDcm.isSc = m_isSc_Conv;
                frmSaveDcm.isSuv = m_isSuv_Conv;
                frmSaveDcm.isSuvOk = m_slice.df.dPx2Suv > 0;
                frmSaveDcm.isConvFmt = m_isConvFmtDcm_Conv;
                frmSaveDcm.fmtDcm = m_fmtDcm_Conv;
                frmSaveDcm.iSeAdd = (m_iSeAdd_Conv == 0) ? 1000 : m_iSeAdd_Conv;
                frmSaveDcm.iSeNumOrg = m_slice.df.iSeries;
                frmSaveDcm.iStId = (0 == m_iStId_Conv) ? m_slice.df.iStudy : m_iStId_Conv;
                frmSaveDcm.iStIdOrg = m_slice.df.iStudy;
                frmSaveDcm.strStUidOrg = m_slice.df.strStUid;
                frmSaveDcm.isChPtName = m_isChPtName_Conv;
                frmSaveDcm.strPtNameOrg = m_slice.df.getStringAsciiPerOfTag(0x0010, 0x0010);
                frmSaveDcm.isChPtId = m_isChPtId_Conv;
                frmSaveDcm.strPtId = m_strPtId_Conv;
                frmSaveDcm.strPtIdOrg = m_slice.df.getStringAsciiPerOfTag(0x0010, 0x0020);
                frmSaveDcm.isAnony = m_isAnony_Conv;
                frmSaveDcm.isPrivate = m_isPrivate_Conv;
                if (DialogResult.OK != frmSaveDcm.ShowDialog(this)) return;
                m_strODir_Conv = frmSaveDcm.strDir;
                if (!(m_strODir_Conv.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))) m_strODir_Conv += System.IO.Path.DirectorySeparatorChar;
                appSetting.strSaveDir = m_strODir_Conv;
                appSetting.Save();
                m_isOpenAfter_Conv = frmSaveDcm.isOpenAfter;
                m_isIgnoreErr_Conv = frmSaveDcm.isIgnoreErr;
                m_isChFilename_Conv = frmSaveDcm.isChFilename;
                m_strFilename_Conv = frmSaveDcm.strFilename;
                m_lstPCmd = frmSaveDcm.lstPCmd;
                m_isToImg_Conv = frmSaveDcm.isToImg;
                m_fmt_Conv = frmSaveDcm.fmt;
                m_isWlww_Conv = frmSaveDcm.isWlww;
                m_wlww_Conv = new Wlww(frmSaveDcm.dWl, frmSaveDcm.dWw);
                m_iSpin_Conv = frmSaveDcm.iSpin;
                m_isMirror_Conv = frmSaveDcm.isMirror;
                m_isInv_Conv = frmSaveDcm.isInv;
                m_isSc_Conv = frmSaveDcm.isSc;
                m_isSuv_Conv = frmSaveDcm.isSuv;
                m_isConvFmtDcm_Conv = frmSaveDcm.isConvFmt;
                m_fmtDcm_Conv = frmSaveDcm.fmtDcm;
                m_iSeAdd_Conv = frmSaveDcm.iSeAdd;
                m_isChStId_Conv = frmSaveDcm.isChStId;
                m_iStId_Conv = frmSaveDcm.iStId;
                m_isChStUid_Conv = frmSaveDcm.isChStUid;
                m_isChPtName_Conv = frmSaveDcm.isChPtName;
                m_strPtName_Conv = frmSaveDcm.strPtName;
                m_isChPtId_Conv = frmSaveDcm.isChPtId;
                m_strPtId_Conv = frmSaveDcm.strPtId;
                m_isAnony_Conv = frmSaveDcm.isAnony;
                m_isPrivate_Conv = frmSaveDcm.isPrivate;

                Thread th = new Thread(saveCol);
                th.Start();
            }
            catch (Exception x)
            {
                Share.errMsgBox(this, x);
            }
        }

        /// <summary>
        /// Opens a modal header view for the slice's DICOM data, using the font and colors kept in
        /// appSetting. Unlike the save handlers, it does not reload the source first, so a slice
        /// whose header is not loaded gets the error message.
        /// </summary>
        private void menuHeaderShow_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_slice == null)
                {
                    MessageBox.Show(this, FormView_str._SLICE_NULL, FormMdi_str._VIEWER_NAME);
                    return;
                }

                if (m_slice.df == null)
                {
                    MessageBox.Show(this, FormView_str.menuDcmHeader_Click_DfError, FormMdi_str._VIEWER_NAME);
                    return;
                }

                FormHeaderDcm frmHeader = new FormHeaderDcm(m_slice.df);
                frmHeader.TopMost = TopMost;
                frmHeader.font = appSetting.fontHeader;
                frmHeader.colFore = appSetting.colHeaderFore;
                frmHeader.colBack = appSetting.colHeaderBack;
                frmHeader.ShowDialog();
            }
            catch (Exception x)
            {
                Share.errMsgBox(this, x);
            }
        }
        /// <summary>
        /// Font and color choices for the header view are handled by the MDI parent, which owns
        /// those settings.
        /// </summary>
        private void menuHeaderFont_Click(object sender, EventArgs e)
        {
            try
            {
                m_dv.frmMdi.showHeaderFontDlg();
            }
            catch (Exception x)
            {
                Share.errMsgBox(this, x);
            }
        }
        private void menuHeaderColor_Click(object sender, EventArgs e)
        {
            try
            {
                m_dv.frmMdi.showHeaderColForeDlg();
            }
            catch (Exception x)
            {
                Share.errMsgBox(this, x);
            }
        }
        private void menuHeaderColBack_Click(object sender, EventArgs e)
        {
            try
            {
                m_dv.frmMdi.showHeaderColBackDlg();
            }
            catch (Exception x)
            {
                Share.errMsgBox(this, x);
            }
        }

        public bool isCacheMemoryDcm
        {
            get { return menuCacheMemoryDcm.Checked; }
            set { menuCacheMemoryDcm.Checked = value; }
        }
        /// <summary>
        /// Copies the new state to m_dd. When DICOM caching is turned off, it walks the slices in
        /// the first list of lstlstSliceAll and calls saveMemImg and saveMemSrc with the current
        /// menu states. Slices that are null or within the current slab are skipped. Turning
        /// caching on only sets the flag.
        /// </summary>
        private void menuCacheMemoryDcm_CheckedChanged(object sender, System.EventArgs e)
        {
            m_dd.isCacheSrcOnMem = menuCacheMemoryDcm.Checked;
            if (!menuCacheMemoryDcm.Checked)//exclude dcm from memory
            {
                if ((m_dd.lstlstSliceAll != null) && (m_dd.lstlstSliceAll[0] != null))
                {
                    foreach (dcmSlice2 slice in m_dd.lstlstSliceAll[0])
                    {
                        if (slice == null) continue;
                        // Slices inside the slab are skipped and keep their in-memory data.
                        if (m_dd.checkWithinSlab(slice)) continue;
                        slice.saveMemImg(false, menuCacheMemoryImg.Checked);
                        slice.saveMemSrc(menuCacheMemoryDcm.Checked);
                    }
                }
            }
            // GC.Collect runs whether caching was turned on or off, and the DICOM idle index is
            // set back to -1 both ways.
            GC.Collect();
            m_dd.iIdxAllDcmIdle = -1;
        }
        public bool isCacheMemoryImg
        {
            get { return menuCacheMemoryImg.Checked; }
            set { menuCacheMemoryImg.Checked = value; }
        }
        /// <summary>
        /// Copies the image-cache state to m_dd, then walks the same slices whenever either image
        /// or DICOM caching is off. For example, with images on and DICOM off the walk still runs,
        /// calling saveMemSrc(false) on each slice outside the slab. Filtered, image and source
        /// data are handled in that order for each slice.
        /// </summary>
        private void menuCacheMemoryImg_CheckedChanged(object sender, EventArgs e)
        {
            m_dd.isCacheImgOnMem = menuCacheMemoryImg.Checked;
            try
            {
                if (!menuCacheMemoryImg.Checked || !menuCacheMemoryDcm.Checked)
                {
                    if ((m_dd.lstlstSliceAll != null) && (m_dd.lstlstSliceAll[0] != null))
                    {
                        foreach (dcmSlice2 slice in m_dd.lstlstSliceAll[0])
                        {
                            if (slice == null) continue;
                            if (m_dd.checkWithinSlab(slice)) continue;
                            slice.saveMemFilt(false, menuCacheMemoryImg.Checked);
                            slice.saveMemImg(false, menuCacheMemoryImg.Checked);
                            slice.saveMemSrc(menuCacheMemoryDcm.Checked);
                        }
                    }
                }
                // The memory collection and the reset of both image idle indices to -1 run after
                // every toggle, even when no slices were walked.
                GC.Collect();
                m_dd.iIdxAllImgIdle = -1;
                m_dd.iIdxColImgIdle = -1;
            }
            catch (Exception x)
            {
                Share.errMsgBox(this, x);
            }
        }
        /// <summary>
        /// Exposes the check state of the bitmap-cache menu item as a property; the same holds for
        /// the file-cache property below.
        /// </summary>
        public bool isCacheMemoryBmp
        {
            get { return menuCacheMemoryBmp.Checked; }
            set { menuCacheMemoryBmp.Checked = value; }
        }
        public bool isCacheFile
        {
            get { return menuCacheFile.Checked; }
            set { menuCacheFile.Checked = value; }
        }
    }
}
