/*
 * Exports viewer slices as still images or AVI movies. A plane (filtered or raw) is read from a
 * slice and rendered to a bitmap with a window, lookup table, gamma, spin and mirror. When a fused
 * second view (m_fvFu) is set, the plane is blended with a matching slice from that view. Bitmaps
 * come in two sizes: the slice's own pixel size, or the region currently shown, drawn at a
 * requested size. The batch exports walk m_dd.iIdxAllExport over the slices of the current column.
 * Before rendering each slice they refresh the export slab, hand slices that left it to the
 * memory-cache calls, and load the new slab's images. The save methods catch exceptions and report
 * them in a message box or the status message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Microsoft.VisualBasic.Devices;
using Microsoft.VisualBasic.FileIO;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Runtime.Remoting.Channels;
using coor;
using amy_dx;
using common_config;
using dcm_setting;
using my_dx;
using wlww_editor;
using gamma_editor;
using clut_editor;
using combi_editor;
using dcm_lib;
using img_prinerix;
using misc;
using FileSysPrinerix;
using path_scr;
using AForge.Video.VFW;

namespace dcm_viewer
{
    public partial class FormView : Form
    {
        /// <summary>
        /// Returns the filtered plane when the view's filter is on, otherwise the image plane; a
        /// null slice gives null. The plane is read between capture and release, and the token that
        /// capture returns is the one passed back to release.
        /// </summary>
        private Plane getPlSaveFromSlice(dcmSlice2 sliceArg)
        {
            if (sliceArg == null) return (null);

            Plane pl = null;
            // The initial DateTime.Now is overwritten by the capture call in either branch.
            DateTime createdSlice = DateTime.Now;
            if (m_dv.isFilter) 
            {
                createdSlice = sliceArg.captureFilt();
                pl = sliceArg.plFilt;
                sliceArg.releaseFilt(createdSlice);
            }
            else
            {
                createdSlice = sliceArg.captureImg();
                pl = sliceArg.plImg;
                sliceArg.releaseImg(createdSlice);
            }
            return (pl);
        }

        /// <summary>
        /// Uses the view's current lookup table m_clut.
        /// </summary>
        private Bitmap getBmpSaveFromPlane(Plane plArg, bool isForceShownWlwwArg)
        {
            return (getBmpSaveFromPlane(plArg, isForceShownWlwwArg, m_clut));
        }

        /// <summary>
        /// Chooses the conversion window m_wlww_Conv only when m_isWlww_Conv is set and the caller
        /// does not force the shown window; otherwise it uses the displayed m_dv.wlww. Inversion is
        /// the XOR of the user setting and m_slice.isMono1, so isInv true with isMono1 true renders
        /// uninverted. isMono1 is read from m_slice, the view's current slice, not from the slice
        /// the plane came from.
        /// </summary>
        private Bitmap getBmpSaveFromPlane(Plane plArg, bool isForceShownWlwwArg, Clut clutArg)
        {
            Wlww wlww = (m_isWlww_Conv && !isForceShownWlwwArg) ?
                m_wlww_Conv : m_dv.wlww;
            bool isInv = m_dv.isInv ^ m_slice.isMono1;
            return (getBmpSaveFromPlane(plArg, clutArg, wlww, isInv));
        }

        /// <summary>
        /// Applies the view's spin, mirror and gamma on top of the given window, table and
        /// inversion; the message from calcBmpFromPlane is not used here.
        /// </summary>
        private Bitmap getBmpSaveFromPlane(Plane plArg, Clut clutArg, Wlww wlwwArg, bool isInvArg)
        {
            string msg = null;
            Bitmap bmp = Plane.calcBmpFromPlane(plArg, m_dv.iSpin, m_dv.isMirror, isInvArg, wlwwArg, clutArg, m_gam, out msg);
            return (bmp);
        }

        /// <summary>
        /// Returns the same bitmap object unless 24-bit output is requested, in which case a
        /// converted bitmap is returned.
        /// </summary>
        private Bitmap bmpOrgOr24(Bitmap bmpArg, bool isForce24Arg)
        {
            if (!isForce24Arg) return (bmpArg);
            else return (ConvBmp.convBmpFmt(bmpArg, PixelFormat.Format24bppRgb));
        }

        /// <summary>
        /// Builds a bitmap of a whole slice at its own pixel size, blended with the fusion view
        /// when one is set. If any fusion step yields null, the base image is returned, converted
        /// to 24 bits only when isForce24Arg asks for it.
        /// </summary>
        private Bitmap getBmpFromSlice(dcmSlice2 sliceArg, bool isForceShownWlwwArg, bool isForce24Arg)
        {
            if (sliceArg == null) throw new System.ArgumentNullException("sliceArg");
            // The source is reloaded on demand because df is checked next and is needed to render.
            if (sliceArg.isSrcLoaded == false) sliceArg.reloadSrc();
            if (sliceArg.df == null) throw new System.ArgumentNullException("sliceArg.df");

            Plane pl = getPlSaveFromSlice(sliceArg);
            if (pl == null) return (null);
            Bitmap bmp = getBmpSaveFromPlane(pl, isForceShownWlwwArg);
            if (bmp == null) return (null);
            if (m_fvFu == null) return (bmpOrgOr24(bmp, isForce24Arg));
            // The fused slice is matched by the base slice's 3D center point within fusion column
            // m_iColFu.
            dcmSlice2 sliceFu = m_fvFu.getSliceMatch(sliceArg.pt3dCenter, m_iColFu);
            if (sliceFu == null) return (bmpOrgOr24(bmp, isForce24Arg));
            // The offset is zero and the scales are the reciprocals of sliceArg.sz2dPix, so a
            // pixel width of 0.5 gives a scale of 2.0.
            RectangleF rectFu = getRectfMatch(sliceFu, sliceArg, new Pt2d(0.0, 0.0), 1.0/sliceArg.sz2dPix.Width, 1.0/sliceArg.sz2dPix.Height);
            Plane plFu = m_fvFu.getPlSaveFromSlice(sliceFu);
            if (plFu == null) return (bmpOrgOr24(bmp, isForce24Arg));
            // The fused plane is rendered through the fusion view, with the fusion lookup table,
            // window and inversion taken from this view's settings.
            Bitmap bmpFu = m_fvFu.getBmpSaveFromPlane(plFu, m_clutFu, m_dv.wlwwFu, m_dv.isInvFu ^ m_fvFu.m_slice.isMono1);
            if (bmpFu == null) return (bmpOrgOr24(bmp, isForce24Arg));
            // The blended image is redrawn at the base image's size through the matched
            // rectangle. The result keeps the base bitmap's dimensions.
            Bitmap bmpFuResize = ConvBmp.calcBmpDraw(bmpFu, rectFu, bmp.Size, PixelFormat.Format24bppRgb, m_ipUp);
            if (bmpFuResize == null) return (bmpOrgOr24(bmp, isForce24Arg));
            // Blending takes 24-bit input, so the base bitmap is reused only when it is already
            // 24-bit and converted otherwise.
            Bitmap bmp24 = (PixelFormat.Format24bppRgb == bmp.PixelFormat) ?
                bmp : ConvBmp.convBmpFmt(bmp, PixelFormat.Format24bppRgb);
            if (bmp24 == null) return (bmpOrgOr24(bmp, isForce24Arg));
            // The two weights always sum to 1: fAlphaFusion 0.3 gives 30% fused image and 70% base
            // image. A blended result is returned without passing through bmpOrgOr24.
            double alphaFu = m_dx.fAlphaFusion;
            double alpha24 = 1.0 - alphaFu;
            Bitmap bmpFusion = ConvBmp.calcBmpMix(bmpFuResize, alphaFu, bmp24, alpha24);
            return (bmpFusion);
        }

        /// <summary>
        /// Draws the bitmap through rectfArg into a bitmap of size szArg, keeping the source pixel
        /// format unless 24-bit is forced.
        /// </summary>
        private Bitmap bmpRectOrgOr24(Bitmap bmpArg, RectangleF rectfArg, Size szArg, bool isForce24Arg)
        {
            PixelFormat pf = (isForce24Arg) ? PixelFormat.Format24bppRgb : bmpArg.PixelFormat;
            Bitmap bmp = ConvBmp.calcBmpDraw(bmpArg, rectfArg, szArg, pf, m_ipUp);
            return (bmp);
        }

        /// <summary>
        /// Computes where the whole image lies in view coordinates: its top-left is m_dv.pt2dImg
        /// and its size is the slice size times the view magnification. An odd iSpin swaps width
        /// and height. For a 512x256 image with iSpin 1 and both magnifications at 2.0, the
        /// rectangle is 512 wide and 1024 high.
        /// </summary>
        private RectangleF getRectfCur()
        {
            bool isSpinOdd = (0 < m_dv.iSpin % 2);
            int widOrg = (isSpinOdd) ? m_slice.iImgHeight : m_slice.iImgWidth;
            int heiOrg = (isSpinOdd) ? m_slice.iImgWidth : m_slice.iImgHeight;
            double wid = widOrg * m_dv.dMagX;
            double hei = heiOrg * m_dv.dMagY;
            PointF ptfLeftTop = m_dv.pt2dImg.ptf;
            RectangleF rectf = new RectangleF(ptfLeftTop, new SizeF((float)wid, (float)hei));
            return (rectf);
        }

        /// <summary>
        /// Renders the region currently shown, at the current pan and zoom, into a bitmap of size
        /// szArg, blended with the fusion view when one is set. Unlike getBmpFromSlice, the fused
        /// slice is matched by the top-left point, and its rectangle uses the view origin and the
        /// m_dv.dPpmX/dPpmY scales. Every fallback returns the base image drawn through
        /// getRectfCur.
        /// </summary>
        private Bitmap getBmpFromSliceRectSize(dcmSlice2 sliceArg, Size szArg, bool isForceShownWlwwArg, bool isForce24Arg)
        {
            if (sliceArg == null) throw new System.ArgumentNullException("sliceArg");
            if (sliceArg.isSrcLoaded == false) sliceArg.reloadSrc();
            if (sliceArg.df == null) throw new System.ArgumentNullException("sliceArg.df");

            Plane pl = getPlSaveFromSlice(sliceArg);
            if (pl == null) return (null);
            Bitmap bmp = getBmpSaveFromPlane(pl, isForceShownWlwwArg);
            if (bmp == null) return (null);
            RectangleF rectfCur = getRectfCur();
            if (m_fvFu == null) return (bmpRectOrgOr24(bmp, rectfCur, szArg, isForce24Arg));
            dcmSlice2 sliceFu = m_fvFu.getSliceMatch(sliceArg.pt3dTopLeft, m_iColFu);
            if (sliceFu == null) return (bmpRectOrgOr24(bmp, rectfCur, szArg, isForce24Arg));
            RectangleF rectFu = getRectfMatch(sliceFu, sliceArg, m_dv.pt2dImg, m_dv.dPpmX, m_dv.dPpmY);
            Plane plFu = m_fvFu.getPlSaveFromSlice(sliceFu);
            if (plFu == null) return (bmpRectOrgOr24(bmp, rectfCur, szArg, isForce24Arg));
            Bitmap bmpFu = m_fvFu.getBmpSaveFromPlane(plFu, m_clutFu, m_dv.wlwwFu, m_dv.isInvFu ^ m_fvFu.m_slice.isMono1);
            if (bmpFu == null) return (bmpRectOrgOr24(bmp, rectfCur, szArg, isForce24Arg));
            Bitmap bmpFuResize = ConvBmp.calcBmpDraw(bmpFu, rectFu, szArg, PixelFormat.Format24bppRgb, m_ipUp);
            if (bmpFuResize == null) return (bmpRectOrgOr24(bmp, rectfCur, szArg, isForce24Arg));
            // Both layers are drawn to the same size and to 24 bits, so calcBmpMix receives inputs
            // of matching size and format.
            Bitmap bmpResize = ConvBmp.calcBmpDraw(bmp, rectfCur, szArg, PixelFormat.Format24bppRgb, m_ipUp);
            if (bmpResize == null) return (bmpRectOrgOr24(bmp, rectfCur, szArg, isForce24Arg));
            double alphaFu = m_dx.fAlphaFusion;
            double alpha = 1.0 - alphaFu;
            Bitmap bmpFusion = ConvBmp.calcBmpMix(bmpFuResize, alphaFu, bmpResize, alpha);
            return (bmpFusion);
        }

        /// <summary>
        /// Saves one slice at its own pixel size into strDirArg. The return value is inverted: true
        /// means nothing was saved or an error was shown, false means the file was written.
        /// </summary>
        private bool saveSliceAsImgInOrgSize(dcmSlice2 sliceArg, int iColArg, string strDirArg, string strFileNameArg)
        {
            try
            {
                if (sliceArg == null) throw new System.ArgumentNullException("sliceArg");
                if (strDirArg == null) throw new System.ArgumentNullException("strDirArg");
                if (strFileNameArg == null) throw new System.ArgumentNullException("strFileNameArg");

                // With m_isChFilename_Conv set, the name is built from the path commands in
                // m_lstPCmd and the slice's DICOM data; otherwise the stem of strFileArg is used.
                // Either result is joined to strDirArg.
                string filePathNon = (m_isChFilename_Conv) ? 
                    System.IO.Path.Combine(strDirArg, PathCmd.calcPath(m_lstPCmd, strDirArg, "", strFileNameArg, sliceArg.df)) : 
                    System.IO.Path.Combine(strDirArg, MyPath.strPathStemFromFile(strFileNameArg));
                string filePath = "";
                // The extension follows m_fmt_Conv, and any format not listed falls back to .bmp.
                if (ImageFormat.Jpeg == m_fmt_Conv) filePath = filePathNon + ".jpg";
                else if (ImageFormat.Png == m_fmt_Conv) filePath = filePathNon + ".png";
                else if (ImageFormat.Tiff == m_fmt_Conv) filePath = filePathNon + ".tif";
                else if (ImageFormat.MemoryBmp == m_fmt_Conv) filePath = filePathNon + ".bmp";
                else if (ImageFormat.Gif == m_fmt_Conv) filePath = filePathNon + ".gif";
                else if (ImageFormat.Exif == m_fmt_Conv) filePath = filePathNon + ".exf";
                else if (ImageFormat.Wmf == m_fmt_Conv) filePath = filePathNon + ".wnf";
                else if (ImageFormat.Emf == m_fmt_Conv) filePath = filePathNon + ".emf";
                else if (ImageFormat.Icon == m_fmt_Conv) filePath = filePathNon + ".ico";
                else filePath = filePathNon + ".bmp";
                // The shown window is not forced here, so the conversion window applies when
                // enabled; JPEG output is converted to 24 bits first.
                Bitmap bmp = getBmpFromSlice(sliceArg, false, (ImageFormat.Jpeg == m_fmt_Conv));
                // A slice that renders to no bitmap counts as not saved and writes no file.
                if (bmp == null) return (true);
                ConvBmp.saveBmp(bmp, filePath, m_fmt_Conv);

                return (false);
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
                return (true);
            }
        }

        /// <summary>
        /// Writes an AVI with one frame per slice of the current column, each rendered at the
        /// slice's own pixel size with the shown window and in 24 bits. Open fixes the frame size
        /// to m_iWid_Movie by m_iHei_Movie, so frames of any other size are redrawn to it before
        /// being added.
        /// </summary>
        private void saveMovie()
        {
            try
            {
                AVIWriter awriter = new AVIWriter();
                if (m_isCodec_Movie) awriter.Codec = m_strCodec_Movie;
                awriter.FrameRate = m_iFps_Movie;
                awriter.Quality = m_iQuality_Movie;
                awriter.Open(m_strOFile_Movie, m_iWid_Movie, m_iHei_Movie);
                // The export cursor is kept on m_dd rather than in a local variable, so it lives
                // there alongside the slab list that updateSlabExport maintains.
                m_dd.iIdxAllExport = 0;
                while (m_dd.iIdxAllExport < m_dd.lstlstSliceAll[0].Count)
                {
                    dcmSlice2 slice = m_dd.lstlstSliceAll[m_dv.iIdxCol][m_dd.iIdxAllExport];
                    if ((slice != null) && (slice.df != null))
                    {
                        // The previous slab list is captured before updateSlabExport. This lets
                        // slices that dropped out of the new slab go to saveMemImg and saveMemSrc
                        // with the image and DICOM cache menu settings.
                        List<dcmSlice2> lstSlicePre = m_dd.lstSliceSlabExport;
                        m_dd.updateSlabExport();
                        if (lstSlicePre != null)
                        {
                            foreach (dcmSlice2 sliceSlabExport in lstSlicePre)
                            {
                                if (m_dd.checkWithinSlab(sliceSlabExport) == false)
                                {
                                    sliceSlabExport.saveMemImg(false, this.menuCacheMemoryImg.Checked);
                                    sliceSlabExport.saveMemSrc(this.menuCacheMemoryDcm.Checked);
                                }
                            }
                        }

                        if (m_dd.lstSliceSlabExport != null)
                        {
                            foreach (dcmSlice2 sliceSlabExport in m_dd.lstSliceSlabExport)
                            {
                                // Every slice of the refreshed slab has loadImg called on it
                                // before the current frame is rendered.
                                sliceSlabExport.loadImg();
                            }
                        }

                        if (this.m_dv.isFilter)
                        {
                            // The filter is computed for this slice with the whole current column
                            // passed along, and the result is cached in memory before rendering
                            // reads plFilt.
                            calcAndCacheFiltOnMem(slice, m_dd.lstlstSliceAll[m_dv.iIdxCol]);
                        }

                        Bitmap bmp = getBmpFromSlice(slice, true, true);                        
                        if ((bmp != null) && ((bmp.Width != m_iWid_Movie) || (bmp.Height != m_iHei_Movie)))
                        {
                            // The whole movie frame size is used both as the draw rectangle and as
                            // the output size.
                            bmp = ConvBmp.calcBmpDraw(
                                bmp, 
                                new RectangleF(0, 0, m_iWid_Movie, m_iHei_Movie), 
                                new Size(m_iWid_Movie, m_iHei_Movie), bmp.PixelFormat, m_ipUp);
                        }

                        // The slice's filtered data goes to saveMemFilt once the frame is
                        // rendered, following the image cache menu setting.
                        slice.saveMemFilt(false, this.menuCacheMemoryImg.Checked);
                        if (bmp != null) awriter.AddFrame(bmp);
                    }
                    ++m_dd.iIdxAllExport;
                }
                // Runs once more with the cursor past the last slice, then closes the writer so
                // the AVI file is finalized.
                m_dd.updateSlabExport();
                awriter.Close();

                // Opens the movie with its associated program when requested; otherwise it only
                // reports success in the status message.
                if (m_isOpenAfter_Movie) System.Diagnostics.Process.Start(m_strOFile_Movie);
                else setStrMsg(FormSaveMovie_str.saveMovie_successfully);
            }
            catch (Exception ex)
            {
                setStrMsg(FormSaveMovie_str.saveMovie_failed + "\n" + ex.Message + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Saves one image per slice of the current column into m_strODir_Conv, each showing the
        /// region visible in the picture box at the box's client size. Each file is named from the
        /// slice's own source file, or from the path commands when renaming is on.
        /// </summary>
        private void saveImgsShown()
        {
            try
            {
                // rect is read from m_dx.rectImg.
                Rectangle rect = m_dx.rectImg;
                m_dd.iIdxAllExport = 0;
                while (m_dd.iIdxAllExport < m_dd.lstlstSliceAll[0].Count)
                {
                    dcmSlice2 slice = m_dd.lstlstSliceAll[m_dv.iIdxCol][m_dd.iIdxAllExport];
                    if ((slice != null) && (slice.df != null))
                    {
                        List<dcmSlice2> lstSlicePre = m_dd.lstSliceSlabExport;
                        m_dd.updateSlabExport();
                        if (lstSlicePre != null)
                        {
                            foreach (dcmSlice2 sliceSlabExport in lstSlicePre)
                            {
                                if (m_dd.checkWithinSlab(sliceSlabExport) == false)
                                {
                                    sliceSlabExport.saveMemImg(false, this.menuCacheMemoryImg.Checked);
                                    sliceSlabExport.saveMemSrc(this.menuCacheMemoryDcm.Checked);
                                }
                            }
                        }

                        if (m_dd.lstSliceSlabExport != null)
                        {
                            foreach (dcmSlice2 sliceSlabExport in m_dd.lstSliceSlabExport)
                            {
                                sliceSlabExport.loadImg();
                            }
                        }

                        if (this.m_dv.isFilter)
                        {
                            calcAndCacheFiltOnMem(slice, m_dd.lstlstSliceAll[m_dv.iIdxCol]);
                        }

                        // The shown window is forced; 24-bit conversion is requested only for JPEG
                        // output.
                        Bitmap bmp = getBmpFromSliceRectSize(slice, this.pbox.ClientSize, true, (ImageFormat.Jpeg == m_fmt_Conv));
                        slice.saveMemFilt(false, this.menuCacheMemoryImg.Checked);
                        if (bmp != null)
                        {

                            Bitmap bmpOut = bmp;
                            if (bmpOut == null)
                            {
                                MessageBox.Show(this, FormView_str.menuDcmSave_Click_Failed, FormMdi_str._VIEWER_NAME);
                                return;
                            }
                            string strPath = slice.strFile;
                            // The path commands here receive an empty directory, unlike
                            // saveSliceAsImgInOrgSize, and the result is joined to m_strODir_Conv.
                            string filePathNon = (m_isChFilename_Conv) ? 
                                System.IO.Path.Combine(m_strODir_Conv, PathCmd.calcPath(m_lstPCmd, "", "", strPath, slice.df)) : 
                                System.IO.Path.Combine(m_strODir_Conv, MyPath.strPathStemFromFile(strPath));
                            string filePath = "";
                            if (ImageFormat.Jpeg == m_fmt_Conv) filePath = filePathNon + ".jpg";
                            else if (ImageFormat.Png == m_fmt_Conv) filePath = filePathNon + ".png";
                            else if (ImageFormat.Tiff == m_fmt_Conv) filePath = filePathNon + ".tif";
                            else if (ImageFormat.MemoryBmp == m_fmt_Conv) filePath = filePathNon + ".bmp";
                            else if (ImageFormat.Gif == m_fmt_Conv) filePath = filePathNon + ".gif";
                            else if (ImageFormat.Exif == m_fmt_Conv) filePath = filePathNon + ".exf";
                            else if (ImageFormat.Wmf == m_fmt_Conv) filePath = filePathNon + ".wnf";
                            else if (ImageFormat.Emf == m_fmt_Conv) filePath = filePathNon + ".emf";
                            else if (ImageFormat.Icon == m_fmt_Conv) filePath = filePathNon + ".ico";
                            else filePath = filePathNon + ".bmp";
                            ConvBmp.saveBmp(bmpOut, filePath, m_fmt_Conv);
                        }
                    }
                    ++m_dd.iIdxAllExport;
                }
                m_dd.updateSlabExport();
                // On success this opens the output folder or posts a status message; any exception
                // ends the whole batch at the failing slice.
                if (m_isOpenAfter_Conv) System.Diagnostics.Process.Start(m_strODir_Conv);
                else setStrMsg(FormSaveImgs_str.saveImgs_successfully);
            }
            catch (Exception ex)
            {
                setStrMsg(FormSaveMovie_str.saveMovie_failed + "\n" + ex.Message + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Same loop as saveMovie, but each frame is the region shown in the picture box, rendered
        /// at the box's client size. It is then redrawn only when that size differs from the
        /// movie's width and height.
        /// </summary>
        private void saveMovieShown()
        {
            try
            {
                AVIWriter awriter = new AVIWriter();
                if (m_isCodec_Movie) awriter.Codec = m_strCodec_Movie;
                awriter.FrameRate = m_iFps_Movie;
                awriter.Quality = m_iQuality_Movie;
                awriter.Open(m_strOFile_Movie, m_iWid_Movie, m_iHei_Movie);
                m_dd.iIdxAllExport = 0;
                while (m_dd.iIdxAllExport < m_dd.lstlstSliceAll[0].Count)
                {
                    dcmSlice2 slice = m_dd.lstlstSliceAll[m_dv.iIdxCol][m_dd.iIdxAllExport];
                    if ((slice != null) && (slice.df != null))
                    {
                        List<dcmSlice2> lstSlicePre = m_dd.lstSliceSlabExport;
                        m_dd.updateSlabExport();
                        if (lstSlicePre != null)
                        {
                            foreach (dcmSlice2 sliceSlabExport in lstSlicePre)
                            {
                                if (m_dd.checkWithinSlab(sliceSlabExport) == false)
                                {
                                    sliceSlabExport.saveMemImg(false, this.menuCacheMemoryImg.Checked);
                                    sliceSlabExport.saveMemSrc(this.menuCacheMemoryDcm.Checked);
                                }
                            }
                        }

                        if (m_dd.lstSliceSlabExport != null)
                        {
                            foreach (dcmSlice2 sliceSlabExport in m_dd.lstSliceSlabExport)
                            {
                                sliceSlabExport.loadImg();
                            }
                        }

                        if (this.m_dv.isFilter)
                        {
                            calcAndCacheFiltOnMem(slice, m_dd.lstlstSliceAll[m_dv.iIdxCol]);
                        }

                        // Both the shown window and 24-bit output are forced for movie frames.
                        Bitmap bmp = getBmpFromSliceRectSize(slice, this.pbox.ClientSize, true, true);
                        if ((bmp != null) && ((bmp.Width != m_iWid_Movie) || (bmp.Height != m_iHei_Movie)))
                        {
                            bmp = ConvBmp.calcBmpDraw(
                                bmp, 
                                new RectangleF(0, 0, m_iWid_Movie, m_iHei_Movie), 
                                new Size(m_iWid_Movie, m_iHei_Movie), bmp.PixelFormat, m_ipUp);
                        }

                        slice.saveMemFilt(false, this.menuCacheMemoryImg.Checked);
                        if (bmp != null) awriter.AddFrame(bmp);
                    }
                    ++m_dd.iIdxAllExport;
                }
                m_dd.updateSlabExport();
                awriter.Close();

                if (m_isOpenAfter_Movie) System.Diagnostics.Process.Start(m_strOFile_Movie);
                else setStrMsg(FormSaveMovie_str.saveMovie_successfully);
            }
            catch (Exception ex)
            {
                setStrMsg(FormSaveMovie_str.saveMovie_failed + "\n" + ex.Message + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Applies the conversion spin and mirror to a plane. When spin is 0 and mirror is off, the
        /// same plane object is returned and plSpinMirror is not called.
        /// </summary>
        private Plane procPl(Plane plArg)
        {
            if (plArg == null) return (null);
            // A null plane is passed through as null.
            if ((m_iSpin_Conv == 0) && (m_isMirror_Conv == false)) return (plArg);
            else return (plArg.plSpinMirror(m_iSpin_Conv, m_isMirror_Conv));
        }

        /// <summary>
        /// Returns every slice in column iColArg whose strFile equals strFileArg, using ordinal,
        /// case-sensitive string equality. Several slices may match, and the result is an empty
        /// list when none do.
        /// </summary>
        private List<dcmSlice2> lstSliceWithFile(string strFileArg, int iColArg)
        {
            List<dcmSlice2> lst = new List<dcmSlice2>();
            // The column index must be in 0 to Count-1; any other value throws before the list is
            // scanned.
            if ((iColArg < 0) || (m_dd.lstlstSliceAll.Count <= iColArg))
            {
                throw new System.ArgumentOutOfRangeException(
                    "iColArg", 
                    "iColArg=" + iColArg.ToString() + "\n" + 
                    "iColArg MUST be 0 to m_dd.lstlstSliceAll.Count - 1");
            }
            foreach (dcmSlice2 slice in m_dd.lstlstSliceAll[iColArg])
            {
                // Null entries in the column are skipped rather than compared.
                if ((slice != null) && (slice.strFile == strFileArg))
                {
                    lst.Add(slice);
                }
            }

            return (lst);
        }
    }
}
