/*
 * Redraws one DICOM viewer window and keeps linked windows in step with it. The public redraw
 * entry points go through FormView_Redraw, which folds nested calls into extra passes of
 * FormView_RedrawReal. That method reads the pending-change flags on m_dv, clears them, drops
 * stale cached bitmaps, and pushes bitmaps, fusion layer, shapes, cross-reference lines, text,
 * orientation, ruler and scroll data into m_dx before calling m_dx.redraw. Each lead* method walks
 * the windows in m_dv.frmMdi.aFv and calls follow* on the ones that qualify. Each follow* maps the
 * source window's 3D point into its own frame through getVe3dDiff, or, while minimised, stores the
 * arguments for a *Postponed method. Magnification and pixels-per-unit are converted through the
 * slice's pixel size, and magnification is clamped to 1/16..16.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Windows.Forms;
using my_dx;
using img_prinerix;
using coor;
using dcm_lib;
using dcm_setting;

namespace dcm_viewer
{
    public partial class FormView : Form
    {
        /// <summary>
        /// Runs one full redraw pass. Callers go through FormView_Redraw, which has already checked
        /// that lstlstSliceAll has a first column holding at least one slice; the scroll-bar step
        /// at the end depends on that. Local is* flags collect what this pass must rebuild. The
        /// m_isNew* fields carry work across passes until the step that handles them clears them.
        /// </summary>
        private void FormView_RedrawReal(bool isNewBmpArg)
        {
            // A closing window returns before any flag is consumed, so pending changes stay set.
            if (m_isClosing)
                return;
            if (m_dx == null || m_dv == null || m_dd == null)
                return;
            bool isRedrawStrInf = false; // 文字の表示が切り替わるタイミングのみ、文字の再描画
            bool isNewSize = false; // 縮小画像の種類が切り替わった場合
            TypeSize typSzNew = TypeSize.Original;
            bool isNewBmp = isNewBmpArg;
            bool isUpdateSh = false;
            bool isUpdateOri = false;
            bool isUpdateStrInf = false;
            bool isUpdateVerBmp = false;
            // Captured before the spin and mirror blocks below clear these flags, so the fusion
            // layer can still see an orientation change made in this pass.
            bool isNewSpinMirror = m_dv.isNewSpin || m_dv.isNewMirror;

            if (m_slice == null)
                return;

            // A new file or an explicit new-bitmap request invalidates everything: bitmaps,
            // shapes, orientation text and all overlay string groups are marked for rebuild, and
            // the file is logged.
            if (m_dv.isNewFile || isNewBmpArg)
            {
                isRedrawStrInf = true;
                m_dv.isNewFile = false;
                isNewBmp = true;
                isUpdateSh = true;
                m_isNewSh = true;
                isUpdateOri = true;
                m_isNewOri = true;
                isUpdateStrInf = true;
                m_isNewStrInf = true;
                m_isNewStrDraw = true;
                m_isNewStrProg = true;

                m_dv.logFileByStrNameAndINo(m_slice.strFile, m_slice.iNo);
            }

            // Only the explicit argument bumps the bitmap version here; a file change alone does
            // not set isUpdateVerBmp on this line.
            if (isNewBmpArg)
                isUpdateVerBmp = true;

            // A window/level change rebuilds the bitmap. The info text is marked stale only when
            // the overlay list contains an item that matches wlwwMag.
            if (m_dv.isNewWlww)
            {
                if (m_lstInfoItem != null)
                    if (0 <= m_lstInfoItem.FindIndex(OverlayItem.wlwwMag.isSameVal))
                        m_isNewStrInf = true;
                m_dv.isNewWlww = false;
                isNewBmp = true;
                m_dv.logWlww(m_dv.frmMdi.wlwwDefault);
                isUpdateVerBmp = true;
            }

            if (m_dv.isNewInv)
            {
                m_dv.isNewInv = false;
                isNewBmp = true;
                m_dv.logInv(m_dv.isInv);
                isUpdateVerBmp = true;
            }

            // Rotation changes the image geometry, so the view rectangle (through isUpdateSh),
            // shapes, orientation text and info text are refreshed along with the bitmap.
            if (m_dv.isNewSpin)
            {
                m_dv.isNewSpin = false;
                isUpdateSh = true;
                isNewBmp = true;
                m_isNewSh = true;
                isUpdateOri = true;
                m_isNewOri = true;
                isUpdateStrInf = true;
                m_dv.logSpin(m_dv.iSpin);
                isUpdateVerBmp = true;
            }

            // Mirroring marks shapes and orientation as stale and rebuilds the bitmap. Unlike
            // spin, it does not set isUpdateSh, so this block does not recompute the view
            // rectangle.
            if (m_dv.isNewMirror)
            {
                m_dv.isNewMirror = false;
                isNewBmp = true;
                m_isNewSh = true;
                isUpdateOri = true;
                m_isNewOri = true;
                m_dv.logMirror(m_dv.isMirror);
                isUpdateVerBmp = true;
            }

            if (m_dv.isNewFilter)
            {
                m_dv.isNewFilter = false;
                isNewBmp = true;
                m_dv.logFilter(m_dv.isFilter, m_dv.modeFilter, m_dv.dLength, m_dv.isFilterMm, m_dv.dSharp);
                isUpdateVerBmp = true;
            }
            
            // Chooses the cached reduction level from magnification, and both axes must be at or
            // below a threshold. Example: dMagX 0.3 and dMagY 0.2 fail the 0.25 test on X and land
            // on OneFourth.
            if (m_dv.dMagX <= 0.125 && m_dv.dMagY <= 0.125)
                typSzNew = TypeSize.OneSixtyFourth;
            else if (m_dv.dMagX <= 0.25 && m_dv.dMagY <= 0.25)
                typSzNew = TypeSize.OneSixteenth;
            else if (m_dv.dMagX <= 0.5 && m_dv.dMagY <= 0.5)
                typSzNew = TypeSize.OneFourth;
            else
                typSzNew = TypeSize.Original;
            // Crossing into another reduction level forces a rebuild at the new size and a version
            // bump, even when the pixels themselves did not change.
            if (typSzNew != m_typeSizePrev)
            {
                isNewSize = true;
                isUpdateVerBmp = true;
            }
            m_typeSizePrev = typSzNew;
            
            // All four cached reductions are dropped together, so no size built from the old
            // pixels stays cached.
            if (isNewBmp)
            {
                m_bmpOrg = null;
                m_bmp4 = null;
                m_bmp16 = null;
                m_bmp64 = null;
            }


            // Increments once per pass, however many causes set isUpdateVerBmp.
            if (isUpdateVerBmp)
                m_iVerBmp++;

            // CT値ファイルを再度読み込む等
            if (isNewBmp || isNewSize)
            {
                // isRedrawStrInf is true only after a new file or an explicit new-bitmap request
                // in this pass.
                this.redrawBmp(isRedrawStrInf, typSzNew);
            }
            
            // カーソル位置
            if (m_dv.isNewImgPt && m_dv.isNewImgMag)
            {
                // When position and magnification both changed, one combined log entry is written
                // and both flags are cleared here, so the two single-change blocks below are
                // skipped.
                m_dv.isNewImgPt = false;
                m_dv.isNewImgMag = false;
                if (m_lstInfoItem != null)
                    if (0 <= m_lstInfoItem.FindIndex(OverlayItem.wlwwMag.isSameVal))
                        m_isNewStrInf = true;
                isUpdateSh = true;
                isUpdateStrInf = true;
                m_dv.logImgPtMag2(m_dv.ptImg, m_dv.iMag256X, m_dv.iMag256Y);
            }
            // Panning alone refreshes the view rectangle and shapes; the info text is not marked.
            if (m_dv.isNewImgPt)
            {
                m_dv.isNewImgPt = false;
                isUpdateSh = true;
                m_dv.logImgPt(m_dv.ptImg);
            }
            if (m_dv.isNewImgMag)
            {
                m_dv.isNewImgMag = false;
                if (m_lstInfoItem != null)
                    if (0 <= m_lstInfoItem.FindIndex(OverlayItem.wlwwMag.isSameVal))
                        m_isNewStrInf = true;
                isUpdateSh = true;
                isUpdateStrInf = true;
                m_dv.logImgMag2(m_dv.iMag256X, m_dv.iMag256Y);
            }
            // Position, magnification, spin and new-file changes all recompute the image
            // rectangle. Shapes and the cross/orientation overlays depend on it, so they are
            // marked too.
            if (isUpdateSh)
            {
                m_dx.rectfImg = getRectfCur();
                m_isNewSh = true;
                isUpdateOri = true;
            }
            
            // 融合画像
            if (m_fvFu != null && m_fvFu.IsDisposed)
                m_fvFu = null; // 融合元が閉じられた場合

            // The fusion layer overlays another window's image. An alpha below 0.01 counts as
            // invisible, and the fusion bitmap is removed from m_dx.
            if (m_fvFu != null)
            {
                bool isPlusFu = 0.01f <= m_dx.fAlphaFusion;
                if (isPlusFu)
                {
                    // In adj mode this window builds its own fusion bitmap from the source
                    // window's slice that matches this slice's top-left point in column m_iColFu.
                    if (m_typFu == typFusion.adj)
                    {
                        bool isNewFu = isNewBmpArg;
                        bool isNew3dFu = m_dv.isNewWlwwFu || m_dv.isNewInvFu;
                        isNew3dFu |= isNewSpinMirror;
                        // Becoming visible again (m_isPlusFuPrev false) counts as a 3D change, so
                        // the layer is rebuilt and versioned even if nothing else changed.
                        isNew3dFu |= !m_isPlusFuPrev;

                        if (isNew3dFu)
                            m_iVerBmpFu++;

                        // 融合レイヤースライスを更新
                        if (isRedrawStrInf || isNew3dFu)
                        {
                            m_dv.isNewInvFu = false;
                            m_dv.isNewWlwwFu = false;
                            // The slice is looked up again on each qualifying pass, so the fusion
                            // layer follows this window's slice. A different slice object forces
                            // the cached fusion bitmaps to be dropped.
                            dcmSlice2 sliceFu = m_fvFu.getSliceMatch(m_slice.pt3dTopLeft, m_iColFu);
                            isNewFu |= !ReferenceEquals(m_sliceFu, sliceFu);
                            m_sliceFu = sliceFu;

                            isNewFu |= isNew3dFu;

                            if (isNewFu)
                            {
                                m_bmpFuOrg = null;
                                m_bmpFu4 = null;
                                m_bmpFu16 = null;
                                m_bmpFu64 = null;
                            }
                        }

                        // 融合レイヤーの画像を構成／更新
                        if (isNewFu || isNewSize)
                        {
                            this.redrawBmpFu(true, typSzNew);
                        }

                        // 融合レイヤー合わせ
                        if ((isRedrawStrInf || isUpdateSh) && m_sliceFu != null)
                        {
                            // Realigns the overlay after the view moved or the file changed. An
                            // empty rectangle from getRectfMatch means the mapping failed, and the
                            // previous rectfFusion is kept.
                            RectangleF rectfFu = this.getRectfMatch(m_sliceFu, m_slice, m_dv.pt2dImg, m_dv.dPpmX, m_dv.dPpmY);
                            if (rectfFu != new RectangleF())
                            {
                                m_dx.rectfFusion = rectfFu;
                            }
                        }
                    }
                    else
                    {
                        // Outside adj mode the source window's current rectangle and bitmap are
                        // copied on every visible pass, so the layer tracks the source's own pan
                        // and zoom.
                        m_dx.rectfFusion = m_fvFu.rectfImg;
                        m_dx.bmpFusion = m_fvFu.bmpImg;
                    }
                }
                else
                {
                    m_dx.bmpFusion = null;
                }
                // Remembered so the next pass can detect the layer switching from hidden to shown.
                m_isPlusFuPrev = isPlusFu;
            }
            else
            {
                // With no source, resetting m_isPlusFuPrev makes a newly attached adj-mode source
                // count as freshly shown.
                m_dx.bmpFusion = null;
                m_isPlusFuPrev = false;
            }

            // 図形
            if (m_isNewSh)
            {
                // Shapes are converted from original-image coordinates into view coordinates only
                // when stale. During a slice drag they are hidden unless the MDI setting asks to
                // show them.
                m_isNewSh = false;
                if (isDrawShow)
                {
                    if (!m_isDragSlice || m_dv.frmMdi.isShowDrawDuringSliceDrag) // スライスの移動中は図形を表示しない設定の場合
                        m_dx.lstShape = this.getLstShViewByLstShOrg(m_lstShOrg);
                    else
                        m_dx.lstShape = null;
                }
                else
                { // 図形が非表示の場合
                    m_dx.lstShape = null;
                }
            }

            // Cross
            if (m_isDragSlice)
            { // クロスリファレンスを表示しない場合
                // A drag hides every cross-reference line and zeroes the corner distance.
                m_dx.apt2dFrontCross = null;
                m_dx.apt2dPlaneCross = null;
                m_dx.apt2dBackCross = null;
                m_dx.apt2dCornerCross = null;
                m_dx.dDistCornerCross = 0;

                m_dv.isNewCross = true; // スライスの移動後にクロスリファレンスを再計算させる
            }
            else
            {
                // A pending cross-link request is folded into isUpdateOri, so cross lines are
                // recomputed both after geometry changes and on explicit requests.
                if (m_dv.isNewCross)
                    isUpdateOri = true;
                if (isUpdateOri)
                {
                    m_dv.isNewCross = false;
                    m_dx.apt2dFrontCross = this.getApt2dViewByApt2dOrg(m_apt2dCrossFrontOrg);
                    m_dx.apt2dPlaneCross = this.getApt2dViewByApt2dOrg(m_apt2dCrossPlaneOrg);
                    m_dx.apt2dBackCross = this.getApt2dViewByApt2dOrg(m_apt2dCrossBackOrg);
                    m_dx.apt2dCornerCross = this.getApt2dViewByApt2dOrg(m_apt2dCrossCornerOrg);

                    // 目標線用
                    FormView fvSpec = m_dv.frmMdi.fvActive;
                    // The active window's top-left 3D point is mapped into this window's frame,
                    // and its distance from this slice is stored. -32768 is only a local marker
                    // for no corresponding point and becomes 0 before reaching m_dx.
                    Pt3d pt3d1 = getPt3dCorrespondTo(fvSpec, fvSpec.pt3dTopLeft);
                    double dDist = -32768d;
                    if (pt3d1 != null)
                    {
                        dDist = m_slice.dDistFromPt3d(pt3d1);
                    }
                    m_dx.dDistCornerCross = (dDist == -32768d)? 0 : dDist;
                }
            }

            // インフォ
            this.updateInfo();

            // ストリングス
            if (m_isNewStrDraw)
            {
                this.updateStrDrawings();
                m_isNewStrDraw = false;
            }

            if (m_isNewStrProg)
            {
                this.updateStrProgress();
                m_isNewStrProg = false;
            }

            if (m_isNewStrFusion)
            {
                this.updateStrFusion();
                m_isNewStrFusion = false;
            }

            // 方向表示
            if (m_isDragSlice)
            {
                // Orientation labels are blanked during a drag without clearing m_isNewOri, so a
                // pending update still runs once the drag ends.
                m_dx.astrTextOri = null;
            }
            else if (m_isNewOri)
            {
                this.updateOri();
                m_isNewOri = false;
            }

            // 定規
            if (m_isDragSlice)
                m_dx.isShowRuler = false;
            else if (isRulerShow)
            {
                m_dx.isShowRuler = true;
                if (isUpdateStrInf)
                {
                    // Pixels-per-unit are kept as integers scaled by 256; for example, iPpm256X
                    // 384 gives fPpmX 1.5. They are copied only when isUpdateStrInf is set, which
                    // happens after a new file, spin or magnification change.
                    m_dx.fPpmX = m_dv.iPpm256X / 256f;
                    m_dx.fPpmY = m_dv.iPpm256Y / 256f;
                }
            }
            else
            {
                m_dx.isShowRuler = false;
            }

            // バー
            m_dx.iXScrAll = m_dd.lstlstSliceAll.Count;
            // The X bar spans the columns and the Y bar spans the slices of the first column.
            // Indexing [0] relies on the non-empty check in FormView_Redraw.
            m_dx.iXScrCur = m_dv.iIdxCol;
            m_dx.iYScrAll = m_dd.lstlstSliceAll[0].Count;
            m_dx.iYScrCur = m_dv.iIdxAll;

            // ちらつき防止用
            m_dx.redraw();
        }
        // ちらつき防止用：FormView_Redrawは短期間の中で2回以上呼ばれないようにするため、このメソッドに処理を行う。短期間の中で2回以上呼ばれるため、待たずにBreak。今回と次回でしか適用されない。
        private void FormView_Redraw(bool isNewBmpArg)
        {
            // These guards cover what FormView_RedrawReal relies on, chiefly a non-empty first
            // column for the scroll bar.
            if (m_isClosing)
                return;
            if (m_dd.lstlstSliceAll == null || m_dd.lstlstSliceAll.Count < 1 || m_dd.lstlstSliceAll[0].Count < 1)
                return;
            if (m_slice == null)
                return;
            if (m_dv == null)
                return;

            // A call that arrives while a pass is running does not recurse. It sets
            // m_isEvRedrawing2, and the running loop performs one more pass. Any number of nested
            // calls collapse into a single extra pass, and that pass reuses the outer call's
            // isNewBmpArg, not the nested one's.
            if (m_isEvRedrawing)
            {
                if (m_isEvRedrawing2) { m_isEvRedrawing3 = true; } // ３度目の呼び出しかどうか。
                m_isEvRedrawing2 = true;
                return;
            }
            m_isEvRedrawing = true;
            do
            {
                // Cleared before each pass, so only calls made during this pass cause another
                // loop.
                m_isEvRedrawing2 = false;
                FormView_RedrawReal(isNewBmpArg);
            } while (m_isEvRedrawing2);
            // Reset together with the guard, so the third-call marker lasts only for the current
            // run of the loop.
            m_isEvRedrawing3 = false;
            m_isEvRedrawing = false;
        }
        /// <summary>
        /// Skipped until the form has been shown. No pending flag is cleared, so the first later
        /// redraw picks the changes up.
        /// </summary>
        public void redraw()
        {
            if (this.m_isShown)
                FormView_Redraw(false);
        }
        public void redraw(bool isNewBmpArg)
        {
            if (this.m_isShown)
                FormView_Redraw(isNewBmpArg);
        }
        /// <summary>
        /// Skips null slots and this window; each other window still applies its own m_isShown
        /// check in redraw.
        /// </summary>
        public void redrawAllOthers(bool isNewBmpArg)
        {
            // 他のウィンドウの描画を更新する
            // この窓は再描画しない
            foreach (FormView fv2 in m_dv.frmMdi.aFv)
            {
                if (fv2 == null || fv2 == this)
                    continue;
                fv2.redraw(isNewBmpArg);
            }
        }
        /// <summary>
        /// Redraws only when some change flag on m_dv is pending. Unlike redraw, it does not check
        /// m_isShown.
        /// </summary>
        public void flushDv()
        {
            if (m_dv == null)
                return;
            if (m_dv.isNewFile || m_dv.isNewFilter || m_dv.isNewInv || m_dv.isNewWlww || m_dv.isNewMirror || m_dv.isNewSpin || m_dv.isNewImgMag || m_dv.isNewImgPt || m_dv.isNewCross)
            {
                this.FormView_Redraw(false);
            }
        }
        public void flushDvAllOthers()
        {
            // 他のウィンドウの描画を更新する
            // この窓は再描画しない
            foreach (FormView fv2 in m_dv.frmMdi.aFv)
            {
                if (fv2 == null || fv2 == this)
                    continue;
                fv2.flushDv();
            }
        }
        
        /// <summary>
        /// 画像を読み込みに行く等、時間が掛かる操作の前等に、予め下準備しておく
        /// </summary>
        private bool checkPixValid()
        {
            // Returns true when the pixel size cannot be used: there is no slice, or sz2dPix is
            // still null after reloading an unread slice. False means m_slice.sz2dPix is
            // available.
            if (m_slice == null)
                return true;
            if (m_slice.isUnread)
                m_slice.reloadSrc();
            if (m_slice.sz2dPix == null)
                return true;
            return false;
        }

        /// <summary>
        /// Clamps magnification to 1/16..16 per axis, then derives pixels-per-unit by dividing by
        /// the slice's pixel size. Example: pixel size 0.5 and dMagX 2 give dPpmX 4; a dMagX of 20
        /// is first clamped to 16.
        /// </summary>
        public void updateMagPpmOfDvWithMag(double dMagXArg, double dMagYArg)
        {
            double dMagX = dMagXArg;
            double dMagY = dMagYArg;
            if (dMagX < 1.0 / 16)
                dMagX = 1.0 / 16;
            else if (16 < dMagX)
                dMagX = 16;

            if (dMagY < 1.0 / 16)
                dMagY = 1.0 / 16;
            else if (16 < dMagY)
                dMagY = 16;

            double dPpmX;
            double dPpmY;
            // 330 - newMagPpm
            // 画像が未読み込みでないかチェック。unreadの場合は読み込みに行く。
            if (this.checkPixValid())
            { // 現在読んでいるスライスのピクの大きさを参照出来ない場合は、現在のスライスのアスペクト比を考慮しない事にする。
                // Without a pixel size, ppm equals magnification, so both axes are treated as one
                // unit per pixel.
                dPpmX = dMagX;
                dPpmY = dMagY;
            }
            else
            {
                Sz2d sz2d1 = m_slice.sz2dPix;
                // An odd iSpin swaps the axes, so screen X uses the pixel height and screen Y uses
                // the width.
                if (m_dv.iSpin % 2 == 0)
                {
                    dPpmX = (1.0 / sz2d1.Width) * dMagX;
                    dPpmY = (1.0 / sz2d1.Height) * dMagY;
                }
                else
                {
                    dPpmX = (1.0 / sz2d1.Height) * dMagX;
                    dPpmY = (1.0 / sz2d1.Width)  * dMagY;
                }
            }

            m_dv.updateMagPpm(dMagX, dMagY, dPpmX, dPpmY);
        }
        
        /// <summary>
        /// Inverse of updateMagPpmOfDvWithMag: magnification is ppm times pixel size, clamped to
        /// 1/16..16. If clamping happened, ppm is recomputed from the clamped value so the pair
        /// stays consistent. Example: pixel size 0.5 and dPpmX 40 give dMagX 20, which is clamped
        /// to 16, so dPpmX becomes 32.
        /// </summary>
        public void updateMagPpmOfDvWithPpm(double dPpmXArg, double dPpmYArg)
        {
            double dPpmX = dPpmXArg;
            double dPpmY = dPpmYArg;
            double dMagX;
            double dMagY;
            // 強制拡大率に
            bool isAjusted = false;
            // 330 - newMagPpm
            // 画像が未読み込みでないかチェック。unreadの場合は読み込みに行く。
            bool isSquare = this.checkPixValid();
            if (isSquare)
            { // 現在読んでいるスライスのピクの大きさを参照出来ない場合は、現在のスライスのアスペクト比を考慮しない事にする。
                dMagX = dPpmX;
                dMagY = dPpmY;
            }
            else
            {
                Sz2d sz2d1 = m_slice.sz2dPix;
                if (m_dv.iSpin % 2 == 0)
                {
                    dMagX = dPpmX * sz2d1.Width;
                    dMagY = dPpmY * sz2d1.Height;
                }
                else
                {
                    dMagX = dPpmX * sz2d1.Height;
                    dMagY = dPpmY * sz2d1.Width;
                }
            }

            if (dMagX < 1.0 / 16)
            {
                dMagX = 1.0 / 16;
                isAjusted = true;
            }
            else if (16 < dMagX)
            {
                dMagX = 16;
                isAjusted = true;
            }

            if (dMagY < 1.0 / 16)
            {
                dMagY = 1.0 / 16;
                isAjusted = true;
            }
            else if (16 < dMagY)
            {
                dMagY = 16;
                isAjusted = true;
            }

            if (isAjusted)
            {
                if (isSquare)
                {
                    dPpmX = dMagX;
                    dPpmY = dMagY;
                }
                else
                {
                    Sz2d sz2d1 = m_slice.sz2dPix;
                    if (m_dv.iSpin % 2 == 0)
                    {
                        dPpmX = (1.0 / sz2d1.Width) * dMagX;
                        dPpmY = (1.0 / sz2d1.Height) * dMagY;
                    }
                    else
                    {
                        dPpmX = (1.0 / sz2d1.Height) * dMagX;
                        dPpmY = (1.0 / sz2d1.Width) * dMagY;
                    }
                }
            }
            
            m_dv.updateMagPpm(dMagX, dMagY, dPpmX, dPpmY);
        }

        /// <summary>
        /// StudyInstanceUid、SeriesInstanceUidが同じか、共に基準点が登録されていれば、対応可能とする
        /// </summary>
        private bool isAbleToCorrespond(string strStUid1Arg, string strSeUid1Arg, string strStUid2Arg, string strSeUid2Arg)
        {
            // A null study UID on either side means no correspondence, even when the series UIDs
            // match. Otherwise any of these suffices, checked in order: same study, both studies
            // having a reference point, same series, both series having a reference point.
            if (strStUid1Arg == null || strStUid2Arg == null)
                return false;
            if (strStUid1Arg == strStUid2Arg)
                return true;
            Dictionary<string, Pt3d> dicPt3dRefByStrStUid = m_dv.frmMdi.dicPt3dRefByStrStUid;
            if (dicPt3dRefByStrStUid.ContainsKey(strStUid1Arg) && dicPt3dRefByStrStUid.ContainsKey(strStUid2Arg))
                return true;

            if (strSeUid1Arg == null || strSeUid2Arg == null)
                return false;
            if (strSeUid1Arg == strSeUid2Arg)
                return true;
            Dictionary<string, Pt3d> dicPt3dRefByStrSeUid = m_dv.frmMdi.dicPt3dRefByStrSeUid;
            if (dicPt3dRefByStrSeUid.ContainsKey(strSeUid1Arg) && dicPt3dRefByStrSeUid.ContainsKey(strSeUid2Arg))
                return true;

            return false;
        }
        private bool isAbleToCorrespond(FormView fvArg)
        {
            // Passes the other window's UIDs first; every check is symmetric, so the order does
            // not change the result.
            return (this.isAbleToCorrespond(fvArg.strStUid, fvArg.strSeUid, this.strStUid, this.strSeUid));
        }
        
        /// <summary>
        /// Returns the vector from the guest's reference point to the host's, so adding it to a
        /// guest point gives the host-frame point. Each side prefers its series reference and falls
        /// back to its study reference. If either side has none, a zero vector is returned when the
        /// study or series UIDs match, and null otherwise.
        /// </summary>
        private Ve3d getVe3dDiff(string strSeUidGuestArg, string strStUidGuestArg, string strSeUidHostArg, string strStUidHostArg)
        {
            Dictionary<string, Pt3d> dicPt3dRefByStrSeUid = m_dv.frmMdi.dicPt3dRefByStrSeUid;
            Dictionary<string, Pt3d> dicPt3dRefByStrStUid = m_dv.frmMdi.dicPt3dRefByStrStUid;

            Pt3d pt3dGuest = null;
            if (dicPt3dRefByStrSeUid != null && strSeUidGuestArg != null && dicPt3dRefByStrSeUid.ContainsKey(strSeUidGuestArg))
                pt3dGuest = dicPt3dRefByStrSeUid[strSeUidGuestArg];
            else if (dicPt3dRefByStrStUid != null && strStUidGuestArg != null && dicPt3dRefByStrStUid.ContainsKey(strStUidGuestArg))
                pt3dGuest = dicPt3dRefByStrStUid[strStUidGuestArg];

            Pt3d pt3dHost = null;
            if (dicPt3dRefByStrSeUid != null && strSeUidHostArg != null && dicPt3dRefByStrSeUid.ContainsKey(strSeUidHostArg))
                pt3dHost = dicPt3dRefByStrSeUid[strSeUidHostArg];
            else if (dicPt3dRefByStrStUid != null && strStUidHostArg != null && dicPt3dRefByStrStUid.ContainsKey(strStUidHostArg))
                pt3dHost = dicPt3dRefByStrStUid[strStUidHostArg];

            if (pt3dGuest == null || pt3dHost == null)
            { // 座標が不明でも、STかSEが同じアーカイブ同士なら、同じ点を照らす
                if (strStUidGuestArg != null && strStUidHostArg != null && strStUidGuestArg == strStUidHostArg)
                {// STが同じ
                    return new Ve3d(0, 0, 0);
                }
                if (strSeUidGuestArg != null && strSeUidHostArg != null && strSeUidGuestArg == strSeUidHostArg)
                {// SEが同じ
                    return new Ve3d(0, 0, 0);
                }
                return null;
            }
            // Reached only with both points set, because the null case has already returned.
            if (pt3dHost != null && pt3dGuest != null)
            { // STが違ったのに、3次元座標から計算する
                return pt3dHost - pt3dGuest;
            }

            return null;
        }

        /// <summary>
        /// Translates a point from fvArg's frame into this window's frame. Returns null when the
        /// point is null or the two windows cannot be related.
        /// </summary>
        private Pt3d getPt3dCorrespondTo(FormView fvArg, Pt3d pt3dArg)
        {
            if (pt3dArg == null)
                return null;

            Ve3d ve3d = this.getVe3dDiff(fvArg.strSeUid, fvArg.strStUid, this.strSeUid, this.strStUid);

            if (ve3d == null)
                return null;

            return pt3dArg + ve3d;
        }

        /// <summary>
        /// 相互に合わせた視点を解除
        /// </summary>
        public void clearCorrespond(bool isRedrawNowArg)
        {
            if (m_isClosing)
                return;
            if (m_dx == null || m_dv == null || m_dd == null)
                return;
            
            // 点は非表示に
            m_dx.pt2dCorrespond = new Pt2d();

            if (isRedrawNowArg)
                redraw();
        }
        /// <summary>
        /// Clears the marker in every non-null window, this one included.
        /// </summary>
        public void clearCorrespondAll(bool isRedrawNowArg)
        {
            foreach (FormView fv2 in m_dv.frmMdi.aFv)
            {
                if (fv2 == null)
                    continue;
                fv2.clearCorrespond(isRedrawNowArg);
            }
        }

        /// <summary>
        /// Takes the centre of the client area in view pixels, (W-1)/2, which is 255.5 for a width
        /// of 512. It is converted to original-image coordinates and then to the 3D point on the
        /// current slice.
        /// </summary>
        private Pt3d getPt3dCenter()
        {
            if (m_slice == null)
                return null;
            double dXView, dYView;
            Pt2d dpt2dOrg;
            dXView = (this.ClientRectangle.Width - 1) / 2d;
            dYView = (this.ClientRectangle.Height - 1) / 2d;
            dpt2dOrg = this.getPt2dOrgByPt2dView(new Pt2d(dXView, dYView));
            return m_slice.getPt3dOf(dpt2dOrg);
        }

        /// <summary>
        /// iCol行目のスライスリストから、pt3dArgを含むスライスの添え字を返す。見つからなければ-1を返す。
        /// </summary>
        private int getIdxAllMatch(int iColArg, Pt3d pt3dArg)
        {
            // Returns -1 for a null point, missing data or a column out of range. It also returns
            // -1 when getIIdxAllByIdxColAndPt3d gives an index that is negative or past the end of
            // the column.
            if (pt3dArg == null)
                return -1;
            if (m_dv == null || m_dd == null || m_dd.lstlstSliceAll == null)
                return -1;
            if (iColArg < 0 || m_dd.lstlstSliceAll.Count <= iColArg)
                return -1;

            int iIdxAll = m_dd.getIIdxAllByIdxColAndPt3d(iColArg, pt3dArg);
            if (iIdxAll < 0 || m_dd.lstlstSliceAll[iColArg].Count <= iIdxAll)
                return -1;

            return iIdxAll;
        }
        public dcmSlice2 getSliceMatch(Pt3d pt3dArg)
        {
            // Searches the column this window currently shows.
            return getSliceMatch(pt3dArg, m_dv.iIdxCol);
        }
        public dcmSlice2 getSliceMatch(Pt3d pt3dArg, int iColArg)
        {
            int iIdxAll = getIdxAllMatch(iColArg, pt3dArg);
            if (iIdxAll < 0)
                return null;
            return m_dd.lstlstSliceAll[iColArg][iIdxAll];
        }

        /// <summary>
        /// m_idxAllがpt3dArgを含むスライスに更新する。
        /// pt3dArgがnullの時、何もしない。
        /// </summary>
        /// <returns>該当するスライスが見つからなかった場合はtrue。</returns>
        private bool adjSlice(int iColArg, Pt3d pt3dArg)
        {
            int iIdxAll = getIdxAllMatch(iColArg, pt3dArg);
            if (iIdxAll < 0)
                return true;

            m_dv.setFileByIdx(iColArg, iIdxAll);
            return false;
        }
        /// <summary>
        /// 融合レイヤー合わせ処理をする
        /// sliceGuestArgの左上の座標を、sliceHostとして渡された座標系上に投影した時に、左上頂点がどの位置になるかを返す
        /// </summary>
        public RectangleF getRectfMatch(dcmSlice2 sliceGuestArg, dcmSlice2 sliceHostArg, Pt2d pt2dTLHostArg, double dpmXArg, double dpmYArg)
        {
            // A missing slice, a slice without 3D geometry or a missing host origin yields an
            // empty rectangle, which the fusion step treats as no alignment.
            if (sliceGuestArg == null || sliceHostArg == null || !sliceGuestArg.is3dAble || !sliceHostArg.is3dAble || pt2dTLHostArg == null)
                return new RectangleF();

            // アーカイブが異なれば、2次元座標が共通でない場合が多く、単純な続算では計算できないので、
            // 3次元座標から変換する
            Pt3d pt3d = sliceGuestArg.pt3dTopLeft;
            // The guest's top-left is first moved into the host's frame by the reference-point
            // offset, then taken relative to the host's top-left.
            Ve3d ve3d = this.getVe3dDiff(
                sliceGuestArg.strSeUid, sliceGuestArg.strStUid,
                sliceHostArg.strSeUid, sliceHostArg.strStUid);
            if (pt3d == null || ve3d == null)
                return new RectangleF();
            pt3d += ve3d;
            Pt3d pt3dtop = sliceHostArg.pt3dTopLeft;
            if (pt3d == null || pt3dtop == null)
                return new RectangleF();
            ve3d = pt3d - pt3dtop;
            if (ve3d == null)
                return new RectangleF();
            
            double dDotX, dDotY;
            // The offset is projected onto the host's X and Y axis vectors with the & operator,
            // then scaled by the host pixel size and the view's pixels-per-unit. It is added to
            // the host's on-screen top-left. The rectangle's size is the guest's field of view
            // times the same pixels-per-unit.
            dDotX = (ve3d & sliceHostArg.ve3dX);
            dDotY = (ve3d & sliceHostArg.ve3dY);
            Coor2d coor2dPix = sliceHostArg.sz2dPix;
            dDotX *= coor2dPix.dX;
            dDotY *= coor2dPix.dY;
            dDotX *= dpmXArg;
            dDotY *= dpmYArg;

            Ve2d ve2dOffset = new Ve2d(dDotX, dDotY);

            Pt2d pt2dMove2 = pt2dTLHostArg + ve2dOffset;
            PointF ptfRes = pt2dMove2.ptf;
            Sz2d sz2dFov2 = sliceGuestArg.sz2dFov;
            double dSzX2 = sz2dFov2.Width * dpmXArg;
            double dSzY2 = sz2dFov2.Height * dpmYArg;
            SizeF sizefRes = new SizeF((float)dSzX2, (float)dSzY2);
            return new RectangleF(ptfRes, sizefRes);
        }

        // 332 - reOrg
        /// <summary>
        /// 座標を(-30, -40)mmとか(120, 140)mmとかに移動させる。
        /// </summary>
        private bool adjPosCenter(Pt3d pt3dCenterArg)
        {
            // Sets the view offset so that the 3D point, projected onto this slice, lands on the
            // client centre: offset = centre - point x magnification. Example: a width of 513
            // gives centre 256, so X 100 at magnification 2 gives offset 56. Returns true when
            // nothing was done.
            if (m_slice == null)
                return true;
            if (pt3dCenterArg == null)
                return true;

            Pt2d pt2d = m_slice.proj3dIntoPt2d(pt3dCenterArg);
            double dOffsetX, dOffsetY;
            dOffsetX = (ClientSize.Width - 1) / 2d - pt2d.X * m_dv.dMagX;
            dOffsetY = (ClientSize.Height - 1) / 2d - pt2d.Y * m_dv.dMagY;
            m_dv.updatePt(new Pt2d(dOffsetX, dOffsetY));
            return false;
        }

        // 331 - reOrg
        /// <summary>
        /// 位置同期へ、自身の値を伝搬させる。
        /// </summary>
        private void leadImgPt(bool isRedrawNowArg)
        {
            // Propagates only when position linking is on, this window is not minimised, and it
            // has a study UID and a slice normal.
            if (!m_dv.frmMdi.isPosLink)
                return;
            if (m_state == State.min)
                return;
            if (this.strStUid == null)
                return;
            if (this.ve3dZ == null)
                return;

            Pt3d pt3d = this.getPt3dCenter();

            // 他のウィンドウの表示位置を合わせる
            foreach (FormView fv2 in m_dv.frmMdi.aFv)
            {
                if (fv2 == null || fv2 == this)
                    continue;
                // Only windows whose slice normal reaches a direction cosine of 0.9 with this one
                // follow. Comparing with false also skips a NaN result.
                if (fv2.ve3dZ == null || 0.9 <= Ve3d.calcDCos(fv2.ve3dZ, this.ve3dZ) == false)
                    continue;

                fv2.followImgPt(isRedrawNowArg, this, pt3d);
            }
        }
        /// <summary>
        /// The point is mapped before the minimised check. A minimised window simply returns here
        /// instead of storing the request.
        /// </summary>
        public void followImgPt(bool isRedrawNowArg, FormView fvArg, Pt3d pt3dCenterArg)
        {
            Pt3d pt3dPosNew = this.getPt3dCorrespondTo(fvArg, pt3dCenterArg);
            if (pt3dPosNew == null)
                return;

            if (m_state == State.min)
                return;

            // スライスは動かさない
            this.adjPosCenter(pt3dPosNew);

            // ピクセルサイズは動かさない

            // 再描画
            if (isRedrawNowArg)
                this.redraw();
        }


        private void leadSlice(bool isRedrawNowArg)
        {
            // Unlike leadImgPt, this does not check whether this window is minimised.
            if (!m_dv.frmMdi.isSliceLink)
                return;
            if (this.strStUid == null)
                return;
            if (this.ve3dZ == null)
                return;

            Pt3d pt3dCenter = this.getPt3dCenter();
            foreach (FormView fv2 in m_dv.frmMdi.aFv)
            {
                if (fv2 == null || fv2 == this)
                    continue;
                if (fv2.ve3dZ == null || 0.9 <= Ve3d.calcDCos(fv2.ve3dZ, this.ve3dZ) == false)
                    continue;
                fv2.followSlice(isRedrawNowArg, this, pt3dCenter);
            }
        }
        public void followSlice(bool isRedrawNowArg, FormView fvArg, Pt3d pt3dArg)
        {
            // Only the latest request is kept; a later call overwrites the stored point and source
            // window.
            if (this.state == State.min && !m_dv.frmMdi.isSliceLinkMini)
            { // ミニマムした後やリスタートする前などの時は、リンク引き込みを遅延させる
                m_pt3dFollowSlicePostpone = pt3dArg;
                m_fvFollowSlicePostpone = fvArg;
                return;
            }

            this.followSliceReal(isRedrawNowArg, fvArg, pt3dArg);
        }
        private void followSlicePostponed()
        {
            // The fields are cleared before running, so a repeat call does nothing; the replayed
            // request redraws straight away.
            Pt3d pt3dArg = m_pt3dFollowSlicePostpone;
            FormView fvArg = m_fvFollowSlicePostpone;
            m_pt3dFollowSlicePostpone = null;
            m_fvFollowSlicePostpone = null;
            if (pt3dArg == null || fvArg == null)
                return;
            this.followSliceReal(true, fvArg, pt3dArg);
        }
        private void followSliceReal(bool isRedrawNowArg, FormView fvArg, Pt3d pt3dArg)
        {
            if (fvArg == null || pt3dArg == null)
                return;

            Pt3d pt3dCorr = this.getPt3dCorrespondTo(fvArg, pt3dArg);
            if (pt3dCorr == null)
                return;

            // Stays in the current column. The result of adjSlice is ignored, so an unmatched
            // point leaves the slice unchanged.
            this.adjSlice(m_dv.iIdxCol, pt3dCorr);

            // 再描画
            if (isRedrawNowArg)
                this.redraw();
        }


        private void leadWlww(bool isRedrawNowArg)
        {
            if (!m_dv.frmMdi.isWlwwLink)
                return;

            foreach (FormView fv2 in m_dv.frmMdi.aFv)
            {
                if (fv2 == null || fv2 == this)
                    continue;
                // With kernel linking, both windows need a non-empty convolution kernel string,
                // and the two strings must be equal. With study linking, the pair must pass
                // isAbleToCorrespond.
                if (m_dv.frmMdi.isWlwwKernel)
                {
                    if (strConvKernel == null || strConvKernel.Length < 1)
                        continue;
                    if (fv2.strConvKernel == null || fv2.strConvKernel.Length < 1)
                        continue;
                    if (fv2.strConvKernel != strConvKernel)
                        continue;
                }
                if (m_dv.frmMdi.isWlwwStudy)
                {
                    if (!this.isAbleToCorrespond(fv2))
                        continue;
                }

                fv2.followWlww(isRedrawNowArg, m_dv.wlww);
            }
        }
        /// <summary>
        /// While minimised, only the last wlww is stored; followWlwwPostponed applies it later.
        /// </summary>
        public void followWlww(bool isRedrawNowArg, Wlww wlwwArg)
        {
            if (this.state == State.min)
            { // ミニマムした後やリスタートする前などの時は、リンク引き込みを遅延させる
                m_wlwwFollowWlwwPostpone = wlwwArg;
                return;
            }

            this.followWlwwReal(isRedrawNowArg, wlwwArg);
        }
        /// <summary>
        /// Does nothing when no wlww was stored, and clears the stored value before applying it.
        /// </summary>
        private void followWlwwPostponed()
        {
            if (m_wlwwFollowWlwwPostpone == null)
                return;
            Wlww wlwwArg = m_wlwwFollowWlwwPostpone;
            m_wlwwFollowWlwwPostpone = null;
            this.followWlwwReal(true, wlwwArg);
        }
        private void followWlwwReal(bool isRedrawNowArg, Wlww wlwwArg)
        {
            if (wlwwArg == null)
                return;

            this.changeWlww(wlwwArg, false, false);

            // 再描画
            if (isRedrawNowArg)
                this.redraw();
        }

        #region LinkImgPtMag
        // 332 - reOrg
        /// <summary>
        /// 自身の点と拡大率ppmを、他の窓に伝える。
        /// </summary>
        private void leadImgPtMag(bool isRedrawNowArg)
        {
            // Sends this window's centre and pixels-per-unit; each receiver converts the ppm to
            // its own magnification through its own pixel size.
            if (!m_dv.frmMdi.isMagLink)
                return;
            if (m_state == State.min)
                return;
            if (this.strStUid == null)
                return;
            if (this.ve3dZ == null)
                return;

            Pt3d pt3d = this.getPt3dCenter();
            
            // 他のウィンドウの拡大率・表示位置を合わせる
            foreach (FormView fv2 in m_dv.frmMdi.aFv)
            {
                if (fv2 == null || fv2 == this)
                    continue;
                if (!this.isAbleToCorrespond(fv2))
                    continue;
                if (fv2.ve3dZ == null)
                    continue;
                // Here the direction check is optional and controlled by isMagDirec, unlike
                // position and slice linking.
                if (m_dv.frmMdi.isMagDirec && Ve3d.calcDCos(fv2.ve3dZ, this.ve3dZ) < 0.9)
                    continue;

                fv2.followImgPtMag(isRedrawNowArg, this, pt3d, m_dv.dPpmX, m_dv.dPpmY);
            }
        }
        // 332 - reOrg
        public void followImgPtMag(bool isRedrawNowArg, FormView fvArg, Pt3d pt3dCenterArg, double dDpmXArg, double dDpmYArg)
        {
            Pt3d pt3dPosNew = this.getPt3dCorrespondTo(fvArg, pt3dCenterArg);
            if (pt3dPosNew == null)
                return;

            if (m_state == State.min)
                return;

            // スライスは動かさない
            this.updateMagPpmOfDvWithPpm(dDpmXArg, dDpmYArg);
            // Centring runs after the ppm update, so the offset uses the magnification that was
            // just passed to updateMagPpm.
            this.adjPosCenter(pt3dPosNew);

            // 再描画
            if (isRedrawNowArg)
                this.redraw();
        }
        #endregion

        #region LinkImg
        /// <summary>
        /// 強制リンク引き込み。
        /// </summary>
        private void leadPtLnk(bool isRedrawNowArg1, Pt3d pt3dArg1)
        {
            if (this.strStUid == null)
                return; // リンク元がスライスの無い窓の場合はリンク出来ない
            // No link switch or direction is checked here. Each other window with a study UID
            // decides in followPtLnkReal which parts to apply.
            foreach (FormView fv2 in m_dv.frmMdi.aFv)
            {
                if (fv2 == null || fv2 == this)
                    continue;
                if (fv2.strStUid == null)
                    continue;


                fv2.followPtLnk(isRedrawNowArg1, this, pt3dArg1, m_dv.dPpmX, m_dv.dPpmY, m_dv.wlww);
            }
        }

        /// <summary>
        /// 強制リンク引き込み。pt3dArg1が未確定の場合はnullを入力する。この時、pt3d2を求められないため、引き込み不能である。
        /// </summary>
        private void followPtLnk(bool isRedrawNowArg, FormView fvArg, Pt3d pt3dArg, double dDpmXArg, double dDpmYArg, Wlww wlwwArg)
        {
            if (this.state == State.min)
            { // ミニマムした後やリスタートする前などの時は、リンク引き込みを遅延させる
                // All arguments are stored with a flag, so null values are replayed as received;
                // only the latest request survives.
                m_isFollowPtLnkPostpone = true;
                m_fvFollowPtLnkPostpone = fvArg;
                m_pt3dFollowPtLnkPostpone = pt3dArg;
                m_dDpmXFollowPtLnkPostpone = dDpmXArg;
                m_dDpmYFollowPtLnkPostpone = dDpmYArg;
                m_wlwwFollowPtLnkPostpone = wlwwArg;
                return;
            }

            this.followPtLnkReal(isRedrawNowArg, fvArg, pt3dArg, dDpmXArg, dDpmYArg, wlwwArg);
        }
        private void followPtLnkPostponed()
        {
            // Replays the stored request once with an immediate redraw; the flag is cleared first,
            // so a second call does nothing.
            if (!m_isFollowPtLnkPostpone)
                return;
            m_isFollowPtLnkPostpone = false;
            this.followPtLnkReal(true, m_fvFollowPtLnkPostpone, m_pt3dFollowPtLnkPostpone, m_dDpmXFollowPtLnkPostpone, m_dDpmYFollowPtLnkPostpone, m_wlwwFollowPtLnkPostpone);
        }
        private void followPtLnkReal(bool isRedrawNowArg, FormView fvArg, Pt3d pt3dArg, double dDpmXArg, double dDpmYArg, Wlww wlwwArg)
        {
            if (m_isClosing || m_dx == null || m_dv == null || m_dd == null)
                return;
            if (pt3dArg == null)
                return;
            if (strStUid == null || strStUid.Length < 1)
                return;
            if (fvArg.strStUid == null || fvArg.strStUid.Length < 1)
                return;
            if (m_slice == null)
                return;



            // 対応する点を計算。
            Pt3d pt3dCorr = this.getPt3dCorrespondTo(fvArg, pt3dArg);
            if (pt3dCorr == null)
                return;

            {
                // A true result means no slice matched the point and the slice was left as is; the
                // marker is then hidden below.
                bool isAbleToAdj = this.adjSlice(m_dv.iIdxCol, pt3dCorr);

                // Scale is applied before the shift, so centring uses the new magnification. The
                // marker position is computed after both steps have changed the view.
                if (m_dv.frmMdi.isLnkScale)
                {
                    this.updateMagPpmOfDvWithPpm(dDpmXArg, dDpmYArg);
                }
                if (m_dv.frmMdi.isLnkShift)
                {
                    this.adjPosCenter(pt3dCorr);
                }
                if (isAbleToAdj)
                {
                    m_dx.pt2dCorrespond = new Pt2d(); // 点は非表示に
                }
                else
                {
                    // The corresponding point is projected into the current slice's original-image
                    // coordinates and then into view coordinates for the marker.
                    Pt2d pt2d2 = m_slice.proj3dIntoPt2d(pt3dCorr);
                    m_dx.pt2dCorrespond = this.getPt2dViewByPt2dOrg(pt2d2);
                }
                
                // Window/level follows only when the MDI enables it; scale, shift and wlww are
                // each switched on their own.
                if (m_dv.frmMdi.isLnkWlww)
                {
                    this.changeWlww(wlwwArg, false, false);
                }
            }
            // 再描画
            if (isRedrawNowArg)
                this.redraw();
        }
        #endregion

        /*
         * Crossリンク
         */
        public void leadCrossRef(bool isRedrawNowArg)
        {
            // If this window cannot supply 3D geometry, every window with a study UID, this one
            // included, has its cross-reference source arrays cleared.
            if (m_slice == null || !m_slice.is3dAble || this.strStUid == null || this.strStUid.Length < 1)
            { // リンク元が無い場合は、クロスを消す
                foreach (FormView fv2b in m_dv.frmMdi.aFv)
                {
                    if (fv2b == null)
                        continue;
                    if (fv2b.strStUid == null || fv2b.strStUid.Length < 1)
                        continue;
                    fv2b.followCrossRefNull(isRedrawNowArg);
                }
                return;
            }
            // Every window with a study UID is asked to follow, including this one.
            foreach (FormView fv2 in m_dv.frmMdi.aFv)
            {
                if (fv2 == null)
                    continue;
                if (fv2.strStUid == null || fv2.strStUid.Length < 1)
                    continue;

                fv2.followCrossRef(isRedrawNowArg);
            }
        }
        public void followCrossRefNull(bool isRedrawNowArg)
        { // Crossリンクヌル。「FormView_RedrawReal」参照
            m_apt2dCrossFrontOrg = null; // この数値は、FormView_RedrawRealで使われるが、フォーム更新を共有するため、変数代入のみにした。
            m_apt2dCrossPlaneOrg = null;
            m_apt2dCrossBackOrg = null;
            m_apt2dCrossCornerOrg = null;
        }

        /// <summary>
        /// The null-slice check comes first, so a window without a slice is not marked for a
        /// postponed update.
        /// </summary>
        public void followCrossRef(bool isRedrawNowArg)
        {
            if (m_slice == null)
                return;

            if (this.state == State.min)
            { // ミニマムした後やリスタートする前などの時は、リンク引き込みを遅延させる
                m_isFollowCrossRefPostpone = true;
                return;
            }

            this.followCrossRefReal(isRedrawNowArg);
        }
        /// <summary>
        /// Clears the flag before running and redraws straight away.
        /// </summary>
        private void followCrossRefPostponed()
        {
            if (!m_isFollowCrossRefPostpone)
                return;
            m_isFollowCrossRefPostpone = false;
            this.followCrossRefReal(true);
        }
    }
}
