/*
 * Applies changes to what one viewer form shows: the current slice, image position, magnification,
 * window level and width, inversion, rotation, mirroring, fusion overlay settings, line and circle
 * measurements, pixel statistics inside a shape, and the cross-reference outline of the active
 * view. Most change methods follow one pattern. They return early when the form is closing or any
 * of m_dx, m_dv, m_dd is null, sleep m_iWait for GUI-driven input, update m_dv and redraw. They
 * then either set a drag flag or call a lead method so linked views follow. followCrossRefReal
 * builds corner points that finishFollowCrossRef splits into four stored point arrays for drawing.
 * sliceChanged refreshes m_slice and adjusts magnification, per-column window settings and gap
 * flags after m_dv selects a new slice.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using System.Threading;

using coor;
using dcm_lib;
using dmy_dx;
using my_dx;
using clut_editor;
using gamma_editor;
using combi_editor;
using wlww_editor;
using img_prinerix;
using path_scr;
using misc;
using common_config;
using amy_dx;
using dcm_setting;

using FileSysPrinerix;

namespace dcm_viewer
{
    // formviewは，フォーム，ダイレクトXオブジェクト，と多分にストラクチャが混在しています．実際は，ダイレクトXオブジェクト専門の要素が
    // （[ダイレクトXとウィンドウの初期化破棄]とダイレクトXの一部の描画処理を抱える形で）あり，フォーム専門のストラクチャ（描画対象データや
    // ユーザーインターフェース）があり，メッセージキューの順序の為の状態とその処理のストラクチャがあります．
    // （アニメーションに必要）最優先必読
    // ・ダイレクトXオブジェクトが生成されている時だけフォームが使用できる．
    // ・ダイレクトXオブジェクトが生成されている時だけ，
    //   ctiRef，cti，lstctiOtherCas，lstlstSliceCol
    //   空でなく，1以上の要素を持っている．
    // ・ctiRef，ctiの持っているlstlstSlice内の個々のpictmgr，メインの画像（画像を除く）は，
    //   空でなく，1以上の要素を持っていて，全てnullを含まない．
    // ・lstctiOtherCasの要素内個々のctiは，ctiRefのlstlstSliceと同数のlstSlicePerColを持っていて，下位のスライスは，リファレンスのスライスの
    //   数と等しいか1つ少ない．各スライスは，画像生成時間でソートされている．
    // ・形状・文字；揮発性・永続性とも，形状の座標は，常に画像の左上から右下の方向で計算された実スキャンピクセル座標に統一するか，
    //   任意形状（mm等）に統一する予定．個々の画像データは左上に座標0,0を打ち込んだ物として取り扱う．
    //       形状のスキャンピクセルでの表現を素数に倍率をかけて実画面上に表示する．形状は専用の描画クラスで共通化．
    //       マウス・矢印キーの入力地点は，形状と同じ座標系と倍率で変換する．
    // ・グレースケールでの画像（正面画像含む）は，全てピクチャマネージャで描画する．
    //       3画面画像に，２Ｄでの回転・差分の計算の為の軸ベクトルを保持する．
    //       正面画像に，全ての画像ピクチャマネージャのそれを用意して，描画追加して，コサイン倍する．
    // ・次のデータは各フォームが持つ．色空間は全フォーム共通で，文字のピクチャは画像専用．
    // ・ピクチャマネージャ－の位置は，良く分からないので，今後の可変読み込み領域の機能（未実装）の為にOn, Offで行う．
    //       画像を描画する時だけ位置を与えて描画し位置はリセットする．文字は文字列毎にピクチャマネージュを作る．画像の描画位置を
    //       平行移動した座標に持つ．正面画像はディフォルトのoffを使い使い回しするのでbは，指定して描画する形状の座標を，倍率とスキャンの単位に合わせて平行移動する．
    // ・ビットマップには文字と（各形状，並びに各フレーム，aly形状情報無し）がある．両立出来ないので，キャプションからタイトルを作る．ここはフォームが持つ．
    /// <summary>
    /// フォームView
    /// </summary>
    public partial class FormView : Form
    {
        #region 画像の移動
        #region 参照カーソルによる位置合わせ
        /// <summary>
        /// アクティブなビューの表示範囲をこのビューへ投影し，クロスリファレンスの形状を求めます．
        /// </summary>
        /// <param name="isRedrawNowArg"></param>
        private void followCrossRefReal(bool isRedrawNowArg)
        {
            // The MDI parent's active view is the reference. When this view is itself the active
            // one, it outlines its own image frame instead of a projection.
            FormView fvRef = m_dv.frmMdi.fvActive;
            bool isActive = this == fvRef;

            // Any of these conditions means no cross-reference shape can be drawn. Either slice
            // lacks 3D geometry, the views cannot be matched by isAbleToCorrespond, or
            // cross-reference display is off. Passing null clears the four stored arrays.
            if (!m_slice.is3dAble
            || fvRef == null
            || !fvRef.is3dAble
            || !isAbleToCorrespond(fvRef)
            || !m_dv.frmMdi.isCrossRef)
            {
                finishFollowCrossRef(null, isRedrawNowArg, isActive);
                return;
            }

            // Six points: the four image corners, plus one point on the top edge and one on the
            // left edge near the top-left corner to mark orientation.
            Pt2d ptTopLeft;
            Pt2d ptTopRight;
            Pt2d ptBottomLeft;
            Pt2d ptBottomRight;
            Pt2d ptCornerLT;
            Pt2d ptCornerTL;
            // In the active view the points are this slice's own pixel coordinates, running from
            // (0,0) to (width-1, height-1).
            if (isActive)
            {
                ptTopLeft = new Pt2d(0, 0);
                ptTopRight = new Pt2d(m_slice.iImgWidthSub1, 0);
                ptBottomRight = new Pt2d(m_slice.iImgWidthSub1, m_slice.iImgHeightSub1);
                ptBottomLeft = new Pt2d(0, m_slice.iImgHeightSub1);
                // (16,0) lies 16 pixels along the top edge and (0,16) lies 16 pixels down the left
                // edge from the top-left corner.
                ptCornerLT = new Pt2d(16, 0);
                ptCornerTL = new Pt2d(0, 16);
                // The layout must match what finishFollowCrossRef parses: groups split by empty
                // points, in the order front, plane, back, corner. The leading empty point makes
                // the front group empty. TL, TR, BR, BL, TL form the closed plane outline. The
                // pair of empty points gives an empty back group, and the last two points form the
                // corner group.
                Pt2d[] apt2d = new Pt2d[]
                {
                    new Pt2d(),
                    ptTopLeft,
                    ptTopRight,
                    ptBottomRight,
                    ptBottomLeft,
                    ptTopLeft,
                    new Pt2d(),
                    new Pt2d(),
                    ptCornerLT,
                    ptCornerTL,
                };

                // The active view keeps its own frame outline with no projection step.
                finishFollowCrossRef(apt2d, isRedrawNowArg, true);
                return;
            }

            // ここから必ずactiveでないと判る
            // これにより，ここでのm_sliceは他視点のリファレンスになる．

            // refの空間のポインタをこのビューの空間に対応させる．
            Pt3d ptTopLeft3d = fvRef.pt3dTopLeft;
            Pt3d ptTopRight3d = fvRef.pt3dTopRight;
            Pt3d ptBottomRight3d = fvRef.pt3dBottomRight;
            Pt3d ptBottomLeft3d = fvRef.pt3dBottomLeft;
            Pt3d ptCornerTL3d = fvRef.pt3dCornerTL;
            Pt3d ptCornerLT3d = fvRef.pt3dCornerLT;

            // The reference view's 3D corners may be null. Only non-null ones are mapped through
            // getPt3dCorrespondTo, and nulls pass unchanged to the projection.
            if (ptTopLeft3d != null) ptTopLeft3d = getPt3dCorrespondTo(fvRef, ptTopLeft3d);
            if (ptTopRight3d != null) ptTopRight3d = getPt3dCorrespondTo(fvRef, ptTopRight3d);
            if (ptBottomRight3d != null) ptBottomRight3d = getPt3dCorrespondTo(fvRef, ptBottomRight3d);
            if (ptBottomLeft3d != null) ptBottomLeft3d = getPt3dCorrespondTo(fvRef, ptBottomLeft3d);
            if (ptCornerTL3d != null) ptCornerTL3d = getPt3dCorrespondTo(fvRef, ptCornerTL3d);
            if (ptCornerLT3d != null) ptCornerLT3d = getPt3dCorrespondTo(fvRef, ptCornerLT3d);

            // The projection result goes straight to finishFollowCrossRef, so it must use the same
            // empty-point-separated group layout.
            Pt2d[] apt2dRet = m_slice.apt2dProjAndIntSec(
                ptTopLeft3d,
                ptTopRight3d,
                ptBottomRight3d,
                ptBottomLeft3d,
                ptCornerTL3d,
                ptCornerLT3d);

            finishFollowCrossRef(apt2dRet, isRedrawNowArg, false);
        }

        /// <summary>
        /// followCrossRefRealのファイナライズを行います．
        /// </summary>
        /// <param name="apt2dArg">交差形状，nullは交差形状を持たないことを示し，
        /// 空のポインタは形状の区切りを示す</param>
        /// <param name="isRedrawNowArg"></param>
        /// <param name="isActiveArg"></param>
        private void finishFollowCrossRef(Pt2d[] apt2dArg, bool isRedrawNowArg, bool isActiveArg)
        {
            // This guard recurs in nearly every method here: once the form is closing or any of
            // m_dx, m_dv, m_dd is null, no state is touched and nothing is redrawn.
            if (m_isClosing || m_dx == null || m_dv == null || m_dd == null)
            {
                return;
            }
            // The array is parsed only while cross-reference display is switched on. Otherwise, or
            // when the array is null, all four groups are cleared to null.
            if (apt2dArg != null && m_dv.frmMdi.isCrossRef)
            {
                List<Pt2d> lstPt2dFrontOrg = new List<Pt2d>();
                List<Pt2d> lstPt2dPlaneOrg = new List<Pt2d>();
                List<Pt2d> lstPt2dBackOrg = new List<Pt2d>();
                List<Pt2d> lstPt2dCornerOrg = new List<Pt2d>();
                // One shared index walks the whole array. Each loop collects points up to the next
                // empty one, then i++ skips that separator. If the array ends early, the remaining
                // loops stop at once and their groups become empty arrays.
                int i = 0;
                while (i < apt2dArg.Length && !apt2dArg[i].isEmpty)
                {
                    lstPt2dFrontOrg.Add(apt2dArg[i++]);
                }
                i++;
                while (i < apt2dArg.Length && !apt2dArg[i].isEmpty)
                {
                    lstPt2dPlaneOrg.Add(apt2dArg[i++]);
                }
                i++;
                while (i < apt2dArg.Length && !apt2dArg[i].isEmpty)
                {
                    lstPt2dBackOrg.Add(apt2dArg[i++]);
                }
                i++;
                while (i < apt2dArg.Length && !apt2dArg[i].isEmpty)
                {
                    lstPt2dCornerOrg.Add(apt2dArg[i++]);
                }

                // An empty group is stored as a zero-length array, not null. Null is reserved for
                // having no cross shape at all.
                m_apt2dCrossFrontOrg = lstPt2dFrontOrg.ToArray();
                m_apt2dCrossPlaneOrg = lstPt2dPlaneOrg.ToArray();
                m_apt2dCrossBackOrg = lstPt2dBackOrg.ToArray();
                m_apt2dCrossCornerOrg = lstPt2dCornerOrg.ToArray();
            }
            else
            {
                m_apt2dCrossFrontOrg = null;
                m_apt2dCrossPlaneOrg = null;
                m_apt2dCrossBackOrg = null;
                m_apt2dCrossCornerOrg = null;
            }
            // isNewCross is set on both paths, so the next draw rebuilds or removes the outline.
            // Without isRedrawNowArg, that drawing waits for a later redraw.
            m_dv.isNewCross = true;
            if (isRedrawNowArg)
                redraw();
        }
        #endregion
        #endregion
        #region ピック処理

        #region 直接データを変更して画像を変更するもの
        #region スライス番号
        /// <summary>
        /// スライス番号を変更します．
        /// 動画再生・フォームスキップ・形状アノテーション表のクリック・設定の読み込みに使います．
        /// </summary>
        /// <param name="isGuiArg">インクリメンタル検索や，フォームの移動に連動して変更されるならfalse</param>
        /// <param name="strFileName"></param>
        /// <param name="iNoArg"></param>
        public void changeSliceIdxByStrNameAndINo(bool isGuiArg, string strFileName, int iNoArg)
        {
            if (m_isClosing || m_dx == null || m_dv == null || m_dd == null)
                return;
            // Nothing can be selected unless there is at least one column holding at least one
            // slice.
            if (m_dd.lstlstSliceAll == null || m_dd.lstlstSliceAll.Count < 1 || m_dd.lstlstSliceAll[0].Count < 1)
                return;

            // A negative result means the file name and number were not found, so the current
            // index is kept.
            int iIdxAll = m_dd.getIIdxAllByStrNameAndINo(strFileName, iNoArg);
            int iIdxCol = m_dv.iIdxCol;
            if (iIdxAll < 0)
            {
                iIdxAll = m_dv.iIdxAll;
            }
            else if (m_dd.lstlstSliceAll[iIdxCol].Count <= iIdxAll)
            {
                iIdxAll = m_dd.lstlstSliceAll[iIdxCol].Count - 1;
            }
            // A column index at or beyond the column count is pulled back to the last column.
            if (iIdxCol < -1) iIdxCol = 0;
            else if (m_dd.lstlstSliceAll.Count <= iIdxCol)
                iIdxCol = m_dd.lstlstSliceAll.Count - 1;
            // The loop steps down through columns until one has a slice at iIdxAll. Column 0 is
            // taken without a check. For example, if column 2 has a null in that slot but column 1
            // does not, column 1 is used.
            for (; 0 < iIdxCol; iIdxCol--)
            {
                if (null != m_dd.lstlstSliceAll[iIdxCol][iIdxAll])
                    break;
            }

            // sliceChanged reads m_iIdxColPrev and m_isPlay. With m_isPlay true, a column change
            // stores the current window setting for the new column instead of restoring a
            // remembered one.
            m_iIdxColPrev = m_dv.iIdxCol;
            m_isPlay = true;
            m_dv.setFileByIdx(iIdxCol, iIdxAll);

            // Only GUI-driven changes push the slice to linked views. The cross-reference outline
            // is always refreshed: the active view leads it and other views follow.
            if (isGuiArg) leadSlice(false);

            if (isActiveMdiChild)
            {
                leadCrossRef(false);
            }
            else
            {
                followCrossRef(false);
            }
            redraw();

            flushDvAllOthers();
        }


        /// <summary>
        /// マウス連動のスライス変更を行います．
        /// TBの場合は，完全に形状を考慮する必要があります．
        /// LRの場合はm_isSkippedを考慮し，isSkipに必要な全ての形状を
        /// 一番近いスライスから判定する必要があります．
        /// </summary>
        /// <param name="iXMoveArg"></param>
        /// <param name="iYMoveArg"></param>
        private void changeSliceIdxByMouseNonSkip(int iXMoveArg, int iYMoveArg)
        {
            // The slice never changes while a polygon is being drawn.
            if (m_dv.frmMdi.isDrawingPolygon)
                return;

            // The direction is chosen by comparing squares. Vertical wins when |dy| > 2|dx| and
            // horizontal when |dx| > 2|dy|. For dx=3, dy=7, 36 < 49 gives vertical. For dx=3,
            // dy=5, neither test passes and no slice changes.
            if (iXMoveArg * iXMoveArg * 4 < iYMoveArg * iYMoveArg)
            {
                // A vertical move steps exactly one slice, upward for a positive dy. The Y
                // accumulator is reset, and isDragArg is true so linking follows the drag setting.
                int iToUp = (0 < iYMoveArg) ? 1 : -1;
                m_iMouseYCur = 0;
                changeSliceIdx(0, iToUp, true);
                return;
            }
            // 水平方向の動きが１/２倍以上の場合
            else if (iYMoveArg * iYMoveArg * 4 < iXMoveArg * iXMoveArg)
            {
                // A horizontal move searches from the accumulated X position plus this move,
                // scaled by the X sensitivity.
                int[] aiRet = m_dd.searchSliceLR(m_iMouseXCur + iXMoveArg, m_dMouseXSens);
                changeSliceIdxByMouseReal(aiRet);
            }
            // This is reached only by horizontal or mixed moves, because the vertical case returns
            // first.
            m_isToInvNext = false;
        }

        /// <summary>
        /// マウス連動のスライス変更を行います．
        /// TBの場合は，完全に形状を考慮する必要があります．
        /// LRの場合はm_isSkippedを考慮し，isSkipに必要な全ての形状を
        /// 一番近いスライスから判定する必要があります．
        /// </summary>
        /// <param name="iXMoveArg"></param>
        /// <param name="iYMoveArg"></param>
        /// <param name="isStoppedArg"></param>
        private void changeSliceIdxByMouse(int iXMoveArg, int iYMoveArg, bool isStoppedArg)
        {
            if (m_isClosing || m_dx == null || m_dv == null || m_dd == null)
                return;

            // This flag is cleared before any early return, including the polygon-drawing case.
            m_isToInvNext = false;

            if (m_dv.frmMdi.isDrawingPolygon)
                return;

            int[] aiRet = null;
            if (iXMoveArg * iXMoveArg * 4 < iYMoveArg * iYMoveArg)
            {
                // ジグザグ禁止の範排内にある場合，ジグザグ処理をしないで返す
                if (isStoppedArg)
                {
                    // When stopped, a vertical move takes a single step instead of searching, and
                    // the Y accumulator restarts from zero.
                    int iToUp = (0 < iYMoveArg) ? 1 : -1;
                    m_iMouseYCur = 0;
                    changeSliceIdx(0, iToUp, true);
                    return;
                }
                // Otherwise the accumulated Y position plus this move is searched with the Y
                // sensitivity.
                aiRet = m_dd.searchSliceTB(m_iMouseYCur + iYMoveArg, m_dMouseYSens);
            }
            // 水平方向の動きが１/２倍以上の場合
            else if (iYMoveArg * iYMoveArg * 4 < iXMoveArg * iXMoveArg)
            {
                aiRet = m_dd.searchSliceLR(m_iMouseXCur + iXMoveArg, m_dMouseXSens);
            }
            // In the mixed zone aiRet stays null, and changeSliceIdxByMouseReal ignores it.
            changeSliceIdxByMouseReal(aiRet);
        }

        /// <summary>
        /// changeSliceIdxByMouse, changeSliceIdxByMouseNonSkipの内，
        /// searchをした後を担当します．
        /// </summary>
        /// <param name="aiRet"></param>
        private void changeSliceIdxByMouseReal(int[] aiRet)
        {
            // aiRet is laid out as [0] column, [1] index, [2] and [3] new accumulated mouse X and
            // Y, and [4] non-zero if the search skipped. Anything shorter than five elements is
            // ignored.
            if (aiRet == null || aiRet.Length < 5)
                return;
            int iIdxColTmp = aiRet[0];
            int iIdxAllTmp = aiRet[1];
            // The accumulators are stored before the same-slice check. Small moves therefore keep
            // building up until they reach the next slice.
            m_iMouseXCur = aiRet[2];
            m_iMouseYCur = aiRet[3];
            bool isSkipped = (0 == aiRet[4]) ? false : true;
            if (iIdxColTmp == m_dv.iIdxCol && iIdxAllTmp == m_dv.iIdxAll)
                return;

            // A positive m_iWait blocks the calling thread for that many milliseconds before the
            // change is applied.
            if (0 < m_iWait)
            {
                System.Threading.Thread.Sleep(m_iWait);
            }

            m_isSkipped = isSkipped;
            m_iIdxColPrev = m_dv.iIdxCol;
            // m_isPlay is false, so sliceChanged restores or seeds the per-column window setting
            // when the column changes.
            m_isPlay = false;
            m_dv.setFileByIdx(iIdxColTmp, iIdxAllTmp);
            redraw();
            // Only the first slice change of a drag sets m_isDragSlice and marks the four text
            // caches for rebuild. Linked views are not updated here.
            if (!m_isDragSlice)
            {
                m_isDragSlice = true;
                m_isNewStrInf = true;
                m_isNewStrDraw = true;
                m_isNewStrProg = true;
                m_isNewStrFusion = true;
            }
        }

        /// <summary>
        /// iXMoveArg, iYMoveArgの移動量に従って，
        /// 可視オブジェクトの，
        /// スキャン,スライス間隔の最小値,スライス位置の最小値，
        /// の内で一番大きい値に最も近い差分となるように，
        /// スライスを変更します．
        /// 
        /// 水平垂直トグルボタンがTrueなら，マウスやキーに追従します．
        /// 
        /// </summary>
        /// <param name="iXMoveArg"></param>
        /// <param name="iYMoveArg"></param>
        private void changeSliceIdx(int iXMoveArg, int iYMoveArg)
        {
            // This overload is never treated as a drag, so the change always propagates to linked
            // views.
            changeSliceIdx(iXMoveArg, iYMoveArg, false);
        }

        /// <summary>
        /// iXMoveArg, iYMoveArgの移動量に従って，
        /// 可視オブジェクトの，
        /// スキャン,スライス間隔の最小値,スライス位置の最小値，
        /// の内で一番大きい値に最も近い差分となるように，
        /// スライスを変更します．
        /// 
        /// 水平垂直トグルボタンがTrueなら，マウスやキーに追従します．
        /// isDragArgがtrueのとき，m_isSliceLinkDragがfalseなら，動きは逐次的になります．
        /// </summary>
        /// <param name="iXMoveArg"></param>
        /// <param name="iYMoveArg"></param>
        /// <param name="isDragArg">ドラッグしてuiを操作した場合はtrue</param>
        private void changeSliceIdx(int iXMoveArg, int iYMoveArg, bool isDragArg)
        {
            if (m_isClosing || m_dx == null || m_dv == null || m_dd == null)
                return;

            if (m_dv.frmMdi.isDrawingPolygon)
                return;

            // searchSliceIdxByStep returns at least a column index and a slice index, or null when
            // there is no target.
            int[] aiRet = m_dd.searchSliceIdxByStep(iXMoveArg, iYMoveArg);
            if (aiRet == null) return;

            int iIdxColTmp = aiRet[0];
            int iIdxAllTmp = aiRet[1];

            if (0 < m_iWait)
            {
                System.Threading.Thread.Sleep(m_iWait);
            }

            // Stepped moves are never marked as skipped.
            m_isSkipped = false;
            m_iIdxColPrev = m_dv.iIdxCol;
            m_isPlay = false;
            m_dv.setFileByIdx(iIdxColTmp, iIdxAllTmp);
            if (isDragArg && !m_dv.frmMdi.isSliceLinkDrag)
            {
                // ドラッグ時にリンクを切っている場合，２以上ファイルがあると時間がかかるのでリンクしない
                if (!m_isDragSlice)
                {
                    m_isDragSlice = true;
                    m_isNewStrInf = true;
                    m_isNewStrDraw = true;
                    m_isNewStrProg = true;
                    m_isNewStrFusion = true;
                }
            }
            else
            {
                // This branch propagates the change: slice linking, then the cross-reference
                // outline, then the other views. The redraw below runs on both branches.
                leadSlice(false);
                if (isActiveMdiChild)
                {
                    leadCrossRef(false);
                }
                else
                {
                    followCrossRef(false);
                }
                flushDvAllOthers();
            }
            redraw();
        }

        /// <summary>
        /// スライスの変更に反応するコードをまとめます
        /// </summary>
        public void sliceChanged()
        {
            // The index is checked against column 0's length, which serves as the slice count for
            // every column. m_dd itself is not null-checked here.
            if (m_dv.iIdxCol < 0
                || m_dd.lstlstSliceAll.Count <= m_dv.iIdxCol
                || m_dv.iIdxAll < 0
                || m_dd.lstlstSliceAll[0].Count <= m_dv.iIdxAll)
            {
                return;
            }

            // The previous slice is kept to compare image size, series and location with the new
            // one.
            dcm_lib.dcmSlice2 sliceBefore = m_slice;
            m_slice = m_dd.lstlstSliceAll[m_dv.iIdxCol][m_dv.iIdxAll];
            // A null slot leaves m_slice null and skips every update below.
            if (m_slice == null) return;
            m_dv.updateFileInf(m_slice.dSliceLoc, m_slice.strFile, m_slice.iNo);

            // In State.min, magnification and position are refit to the picture box. getAdPtMagFit
            // must return four values: X magnification, Y magnification, X position and Y
            // position.
            if (State.min == m_state)
            {
                double[] adAdjust = getAdPtMagFit(m_slice, pbox.ClientSize);
                if (adAdjust != null && 4 == adAdjust.Length)
                {
                    // 倍率はカレントスライスを基にする
                    updateMagPpmOfDvWithMag(adAdjust[0], adAdjust[1]);
                    m_dv.updateImgPt(new Pt2d(adAdjust[2], adAdjust[3]));
                }
            }
            else if (sliceBefore != null)
            {
                // 画素数が変化する場合は倍率を再計算します．
                int iWBefore = sliceBefore.iImgWidth;
                int iHBefore = sliceBefore.iImgHeight;
                int iW = m_slice.iImgWidth;
                int iH = m_slice.iImgHeight;
                // Magnification is rescaled so the displayed area stays the same. Going from
                // 512x512 at 1.0 to 256x256 gives sqrt(512*512/256/256) = 2.0. Y then follows the
                // pixel spacing's height-to-width ratio.
                if (iWBefore != iW || iHBefore != iH)
                {
                    // 今のスライスを基にして，面積が一定となるように倍率変更を行います
                    double dMagXNew = m_dv.dMagX * Math.Sqrt((double)iWBefore * iHBefore / iW / iH);
                    double dMagYNew = (float)dMagXNew * m_slice.sz2dPix.Height / m_slice.sz2dPix.Width;
                    updateMagPpmOfDvWithMag(dMagXNew, dMagYNew);
                }
            }

            // Window settings are remembered per column index and created on first use.
            if (m_dicWlwwByIidx == null)
                m_dicWlwwByIidx = new Dictionary<int, Wlww>();
            // On a non-playback column change, the new column's remembered window setting is
            // applied. On its first visit the setting is seeded first.
            if (m_iIdxColPrev != m_dv.iIdxCol && !m_isPlay)
            {
                if (!m_dicWlwwByIidx.ContainsKey(m_dv.iIdxCol))
                {
                    string strStUidBefore = (sliceBefore == null) ? null : sliceBefore.strStUid;
                    string strSeUidBefore = (sliceBefore == null) ? null : sliceBefore.strSeUid;
                    string strConvKernelBefore = (sliceBefore == null) ? null : (sliceBefore.df == null) ? null : sliceBefore.df.strConvKernel;
                    string strStUidCurrent = (m_slice == null) ? null : m_slice.strStUid;
                    string strSeUidCurrent = (m_slice == null) ? null : m_slice.strSeUid;
                    string strConvKernelCurrent = (m_slice == null) ? null : (m_slice.df == null) ? null : m_slice.df.strConvKernel;

                    Wlww wlww = (m_slice.df == null) ? m_dv.wlww : m_slice.df.wlwwOrg;
                    // The previous setting is reused when the series UID matches, or when the
                    // study UID and a non-empty convolution kernel both match. Otherwise the
                    // file's original setting is used, or the view's current one when there is no
                    // df.
                    if (strSeUidBefore == strSeUidCurrent
                        || (strStUidBefore == strStUidCurrent
                            && strConvKernelCurrent != null
                            && 0 < strConvKernelCurrent.Length
                            && strConvKernelBefore == strConvKernelCurrent))
                    {
                        // 系列が変化しない場合は，変化前の画像のwwwlを変化後の画像にも使います．
                        m_dicWlwwByIidx.Add(m_dv.iIdxCol, new Wlww(m_dv.wlww));
                    }
                    else
                    {
                        // 系列が変化する場合はオリジナルのDICOMファイルに記載がない限りディフォルトのwwwlを使います．
                        m_dicWlwwByIidx.Add(m_dv.iIdxCol, wlww);
                    }
                }
                m_dv.updateWlww(m_dicWlwwByIidx[m_dv.iIdxCol]);
            }
            else if (m_dicWlwwByIidx.ContainsKey(m_dv.iIdxCol))
            {
                m_dicWlwwByIidx[m_dv.iIdxCol] = m_dv.wlww;
            }
            else
            {
                m_dicWlwwByIidx.Add(m_dv.iIdxCol, m_dv.wlww);
            }


            // Gap detection needs a previous slice and a non-zero thickness on both slices.
            // Otherwise m_isGapped is cleared and m_isGappedLarge is left as it was.
            if (sliceBefore != null
                && 0 != sliceBefore.dSliceThick
                && 0 != m_slice.dSliceThick)
            {
                double dLoc = m_slice.dSliceLoc - sliceBefore.dSliceLoc;
                if (dLoc < 0) dLoc *= -1;
                // It is a large gap when the centre distance is at least the sum of both
                // thicknesses. Otherwise the test 2d - 0.2 - t1 - t2 > 0 means d exceeds the mean
                // thickness by more than 0.1. For example, thicknesses 5 and 5 with d = 5.2 give
                // 0.2, so the slices are gapped; d = 5 gives -0.2, so they are not.
                if (sliceBefore.dSliceThick + m_slice.dSliceThick <= dLoc)
                {
                    m_isGappedLarge = true;
                    m_isGapped = true;
                }
                else
                {
                    m_isGappedLarge = false;
                    dLoc *= 2;
                    dLoc -= 0.2;
                    dLoc -= sliceBefore.dSliceThick;
                    dLoc -= m_slice.dSliceThick;
                    if (0 < dLoc)
                        m_isGapped = true;
                    else
                        m_isGapped = false;
                }
            }
            else
                m_isGapped = false;
            // The frame's shape list may come back null. beginLine and beginCircle fetch it again
            // with the Assured call when it is null.
            m_dd.sliceChanged();
            m_lstShOrg = m_dd.getLstShByName(m_slice.strFileFrame);
            updateTitleReal();
        }
        #endregion
        #region アノテーションの入力
        /// <summary>
        /// 形状の種類に応じて，アノテーションのダイアログを立ち上げます．
        /// </summary>
        /// <param name="kindShArg"></param>
        private void callDlgAnnoIfNeeded(Shape2d.Kind kindShArg)
        {
        }
        #endregion
        #region 表示領域の移動
        /// <summary>
        /// 位置を変更します．
        /// </summary>
        /// <param name="pt2dArg"></param>
        /// <param name="isGuiArg">マウス・コントロール連動ならfalse，設定をフォームに適応するならtrue．</param>
        /// <param name="isDragArg">ドラッグは処理が重いので連動処理をしない</param>
        public void changeImgPt(Pt2d pt2dArg, bool isGuiArg, bool isDragArg)
        {
            if (m_isClosing || m_dx == null || m_dv == null || m_dd == null)
                return;

            // Position changes are ignored in State.min.
            if (m_state == State.min)
                return;

            if (isGuiArg)
            {
                if (0 < m_iWait)
                {
                    System.Threading.Thread.Sleep(m_iWait);
                }

            }
            m_dv.updateImgPt(pt2dArg);
            redraw();
            // Only GUI input propagates the change. A drag just sets m_isDragPos, while a single
            // change leads linked views at once.
            if (isGuiArg)
            {
                if (isDragArg)
                {
                    m_isDragPos = true;
                }
                else
                {
                    leadImgPt(true);
                }
            }
        }

        /// <summary>
        /// 座標を変更します．
        /// </summary>
        /// <param name="iDiffXArg"></param>
        /// <param name="iDiffYArg"></param>
        /// <param name="isDragArg"></param>
        private void changeImgPtModify(int iDiffXArg, int iDiffYArg, bool isDragArg)
        {
            // The integer offsets are added to the current top-left display point, and the change
            // is always treated as GUI input.
            changeImgPt(
                new Pt2d(m_dv.pt2dImg.dX + iDiffXArg, m_dv.pt2dImg.dY + iDiffYArg),
                true,
                isDragArg);
        }
        #endregion

        #region 表示データのプロパティの操作
        #region ウィンドウレベルの変更

        /// <summary>
        /// ウィンドウレベルを変更します．
        /// changeWlwwであり，
        /// m_dvとvo, vnを更新します．
        /// </summary>
        /// <param name="iDiffWwArg">ウィンドウ幅の差分</param>
        /// <param name="iDiffWlArg">ウィンドウレベルの差分</param>
        /// <param name="isDragArg">ドラッグは処理が重いので連動処理をしない</param>
        private void changeWlwwModify(int iDiffWwArg, int iDiffWlArg, bool isDragArg)
        {
            // modifiedWith takes the level difference first, while this method receives the width
            // difference first.
            changeWlww(m_dv.wlww.modifiedWith(iDiffWlArg, iDiffWwArg), true, isDragArg);
        }

        /// <summary>
        /// ウィンドウレベルを変更します．
        /// wwwl値に数学的な意味の範囲外を指定してもpic_managerは範囲を制限します．
        /// changeWww,m_dmyもここを使う．
        /// wwwl値はピクトマネージャに支配されているので，vnは信用しない．
        /// </summary>
        public void changeWlww(Wlww wlwwArg, bool isGuiArg, bool isDragArg)
        {
            if (m_isClosing || m_dx == null || m_dv == null || m_dd == null)
                return;

            if (isGuiArg)
            {
                if (0 < m_iWait)
                {
                    System.Threading.Thread.Sleep(m_iWait);
                }
            }
            // Propagation follows changeImgPt: a drag sets m_isDragWlww, and other GUI changes
            // call leadWlww.
            m_dv.updateWlww(wlwwArg);
            redraw();
            if (isGuiArg)
            {
                if (isDragArg)
                {
                    m_isDragWlww = true;
                }
                else
                {
                    leadWlww(true);
                }
            }
        }
        #endregion

        #region ウィンドウレベルインバートの変更
        /// <summary>
        /// ウィンドウレベルインバートを変更します．
        /// </summary>
        public void changeInv(bool isInvArg, bool isGuiArg)
        {
            if (m_isClosing || m_dx == null || m_dv == null || m_dd == null)
                return;

            if (isGuiArg)
            {
                if (0 < m_iWait)
                {
                    System.Threading.Thread.Sleep(m_iWait);
                }
            }
            // Inversion is never propagated to linked views. isGuiArg only decides whether to
            // wait.
            m_dv.updateInv(isInvArg);
            redraw();
        }
        #endregion

        #region 回転の変更
        /// <summary>
        /// 回転を変更します．
        /// 画像の表示中心が変わらないように位置を補正します．
        /// </summary>
        public void changeSpin(int iSpinArg, bool isGuiArg)
        {
            if (m_isClosing || m_dx == null || m_dv == null || m_dd == null)
                return;

            if (isGuiArg)
            {
                if (0 < m_iWait)
                {
                    System.Threading.Thread.Sleep(m_iWait);
                }
            }

            // 回転前の表示中心を求める
            bool isSpin = 0 < (m_dv.iSpin % 2);
            double dXCenter = m_dv.pt2dImg.dX;
            if (isSpin)
                dXCenter += m_slice.iImgHeightSub1 * m_dv.dMagX / 2;
            else
                dXCenter += m_slice.iImgWidthSub1 * m_dv.dMagX / 2;
            double dYCenter = m_dv.pt2dImg.dY;
            if (isSpin)
                dYCenter += m_slice.iImgWidthSub1 * m_dv.dMagY / 2;
            else
                dYCenter += m_slice.iImgHeightSub1 * m_dv.dMagY / 2;

            // The centre must be measured before the spin changes, because the extents swap with
            // it.
            m_dv.updateSpin(iSpinArg);

            // 回転後の左上を表示中心から求める
            isSpin = 0 < (m_dv.iSpin % 2);
            // Continuing the example, spin 1 gives the new top-left (521-255, 275-511) =
            // (266,-236), so the image rotates around its visible centre.
            double dXNew = dXCenter;
            if (isSpin)
                dXNew -= m_slice.iImgHeightSub1 * m_dv.dMagX / 2;
            else
                dXNew -= m_slice.iImgWidthSub1 * m_dv.dMagX / 2;
            double dYNew = dYCenter;
            if (isSpin)
                dYNew -= m_slice.iImgWidthSub1 * m_dv.dMagY / 2;
            else
                dYNew -= m_slice.iImgHeightSub1 * m_dv.dMagY / 2;

            m_dv.updateImgPt(new Pt2d(dXNew, dYNew));
            redraw();
        }
        #endregion

        #region 鏡像の変更
        /// <summary>
        /// 鏡像表示を変更します．
        /// </summary>
        public void changeMirror(bool isMirrorArg, bool isGuiArg, bool isRedrawArg)
        {
            if (m_isClosing || m_dx == null || m_dv == null || m_dd == null)
                return;

            if (isGuiArg)
            {
                if (0 < m_iWait)
                {
                    System.Threading.Thread.Sleep(m_iWait);
                }
            }
            m_dv.updateMirror(isMirrorArg);
            // The redraw is optional so a caller can apply several changes before drawing once.
            if (isRedrawArg)
                redraw();
        }
        #endregion

        #region マグネーションの変更
        /// <summary>
        /// 倍率を差分で変更します．
        /// 倍率中心はマウスを押した位置か，表示領域の中央になります．
        /// </summary>
        private void changeImgMag256Modify(int iDiffYArg, bool isCenterArg, bool isDragArg)
        {
            if (m_isClosing || m_dx == null || m_dv == null || m_dd == null)
                return;

            if (m_slice == null || m_dd.lstlstSliceAll.Count < 1 || m_dd.lstlstSliceAll[0].Count < 1
                || m_dx.rectfImg.Width < 1 || m_dx.rectfImg.Height < 1)
                return;

            // dScOrg is the pixel height-to-width ratio, inverted for odd spins. It converts X
            // magnification into Y magnification.
            bool isSpin = 0 < (m_dv.iSpin % 2);
            double dScOrg = 1;
            if (m_slice.sz2dPix != null)
                dScOrg = m_slice.sz2dPix.Height / m_slice.sz2dPix.Width;
            double dSc = isSpin ? 1 / dScOrg : dScOrg;
            int iW = isSpin ? m_slice.iImgHeightSub1 : m_slice.iImgWidthSub1;
            int iH = isSpin ? m_slice.iImgWidthSub1 : m_slice.iImgHeightSub1;


            // Differences add up from mouse down and are applied to the magnification captured
            // then, so repeated calls do not compound.
            m_iMag256DiffSum += iDiffYArg;
            double dDiff = m_iMag256DiffSum;
            // Magnification is in 1/256 units, so 256 is 1.0x. The clamp keeps it between 16
            // (1/16x) and 4096 (16x). The smaller of X and Y is tested against the lower limit and
            // the larger against the upper. For example, with dSc = 1, a start of 256 and a sum of
            // -300, dDiff becomes -240 and the result is 0.0625x.
            if (dSc < 1)
            {
                if (m_iMagY256OnMouseDown + m_iMag256DiffSum < 16)
                {
                    dDiff = (16 - m_iMagY256OnMouseDown) / dSc;
                }
                if (4096 < m_iMagX256OnMouseDown + m_iMag256DiffSum)
                {
                    dDiff = 4096 - m_iMagX256OnMouseDown;
                }
            }
            else
            {
                if (m_iMagX256OnMouseDown + m_iMag256DiffSum < 16)
                {
                    dDiff = 16 - m_iMagX256OnMouseDown;
                }
                if (4096 < m_iMagY256OnMouseDown + m_iMag256DiffSum)
                {
                    dDiff = (4096 - m_iMagY256OnMouseDown) / dSc;
                }
            }
            // A difference that truncates to zero changes nothing.
            if ((int)dDiff == 0)
                return;
            // Point.Empty and 0 mean not yet captured, so the first call records the current
            // position and X magnification.
            if (Point.Empty == m_ptImgOnMouseDown) m_ptImgOnMouseDown = m_dv.ptImg;
            if (0 == m_iMagX256OnMouseDown) m_iMagX256OnMouseDown = m_dv.iMag256X;
            double x = m_ptImgOnMouseDown.X;
            double y = m_ptImgOnMouseDown.Y;
            // Centre mode moves the top-left by half the growth. With iW = 511 and dDiff = 256
            // (+1.0x), x shifts by 255.5, which keeps the middle fixed.
            if (isCenterArg || m_dv.frmMdi.isMagCenter || Point.Empty == m_ptFormOnMouseDown)
            {
                x -= iW * dDiff / 512.0;
                y -= iH * dDiff * dSc / (512.0);
            }
            else
            {
                // Anchor mode moves the origin by the pointer's offset from the image times dDiff
                // divided by the starting magnification. For a pointer 100 px right of the origin
                // at 256 with dDiff = 256, x shifts by 100, so the point under the pointer stays
                // put.
                x -= iW * dDiff * (m_ptFormOnMouseDown.X - m_ptImgOnMouseDown.X) / (iW * m_iMagX256OnMouseDown);
                y -= iH * dSc * dDiff * (m_ptFormOnMouseDown.Y - m_ptImgOnMouseDown.Y) / (iH * m_iMagY256OnMouseDown);
            }
            // Both magnifications come from the X value at mouse down; Y is scaled by dSc. The
            // change always counts as GUI input.
            changeImgPtMag(
                new Pt2d(x, y),
                (m_iMagX256OnMouseDown + dDiff) / 256,
                (m_iMagX256OnMouseDown + dDiff) * dSc / 256,
                true,
                isDragArg);
        }

        /// <summary>
        /// 倍率を変更します．
        /// </summary>
        /// <param name="iMagXArg"></param>
        /// <param name="isCenterArg">倍率中心点が，マウスポインタの位置で無く，画像の表示領域の中央となる</param>
        /// <param name="isDragArg"></param>
        private void changeImgMag256(int iMagXArg, bool isCenterArg, bool isDragArg)
        {
            // The absolute target becomes a difference from the current X magnification, which
            // changeImgMag256Modify adds to its running sum.
            int iMagXOrg = m_dv.iMag256X;
            changeImgMag256Modify(iMagXArg - iMagXOrg, isCenterArg, isDragArg);
        }

        /// <summary>
        /// 倍率を変更します．
        /// </summary>
        /// <param name="isGuiArg">インクリメンタル検索や，フォームの移動に連動して変更されるならfalse</param>
        /// <param name="isDragArg"></param>
        public void changeImgPtMag(Pt2d pt2dArg, double dMagXArg, double dMagYArg, bool isGuiArg, bool isDragArg)
        {
            if (m_isClosing || m_dx == null || m_dv == null || m_dd == null)
                return;

            // Ignored in State.min, the same as changeImgPt.
            if (m_state == State.min)
                return;

            if (isGuiArg)
            {
                if (0 < m_iWait)
                {
                    System.Threading.Thread.Sleep(m_iWait);
                }
            }
            //倍率と座標の変更
            updateMagPpmOfDvWithMag(dMagXArg, dMagYArg);
            m_dv.updateImgPt(pt2dArg);
            redraw();

            if (isGuiArg)
            {
                // A drag sets both the magnification and position drag flags. A single change
                // leads linked views and then flushes the others.
                if (isDragArg)
                {
                    m_isDragMag = true;
                    m_isDragPos = true;
                }
                else
                {
                    leadImgPtMag(false);
                    flushDvAllOthers();
                }
            }
        }
        #endregion
        #endregion
        #region 形状を使った選択範囲の統計
        /// <summary>
        /// 形状に囲まれた画素の統計値を文字列で返します．
        /// </summary>
        /// <param name="shArg">統計を取る形状</param>
        /// <param name="isAreaArg">面積も求めるならtrue</param>
        private string getStrMeasure(Shape2d shArg, bool isAreaArg)
        {
            // A null shape throws, while a slice without image data yields null instead of a
            // string.
            if (shArg == null) throw new ArgumentNullException("shArg");
            if (m_slice == null || m_slice.plImg == null) return null;

            // 形状を囲む矩形を求める．
            string strRet = "";
            int iLeft, iRight, iTop, iBottom;
            shArg.getCircumRect(out iLeft, out iRight, out iTop, out iBottom);

            // The area is counted over the unclipped bounding rectangle, so shape parts outside
            // the image still count.
            if (isAreaArg)
            {
                // 形状に囲まれた画素数を求める
                int iCoutMask = 0;
                for (int j = iTop; j <= iBottom; j++)
                {
                    for (int i = iLeft; i <= iRight; i++)
                    {
                        if (shArg.isContained(new Pt2d(i, j)))
                            iCoutMask++;
                    }
                }
                // With pixel spacing, the area is the pixel count times one pixel's area, shown in
                // mm^2 to 3 decimals. Without spacing it is a raw pixel count.
                Sz2d sz2dPix = m_slice.sz2dPix;
                strRet += " Area:";
                if (sz2dPix == null)
                {
                    strRet += iCoutMask.ToString() + "px";
                }
                else
                {
                    strRet += (sz2dPix.dArea * iCoutMask).ToString("F3") + "mm^2";
                }
            }

            // The rectangle is clipped to the image before any pixel value is read.
            if (iLeft < 0)
            {
                iLeft = 0;
            }
            if (m_slice.iImgWidth <= iRight)
            {
                iRight = m_slice.iImgWidthSub1;
            }
            if (iTop < 0)
            {
                iTop = 0;
            }
            if (m_slice.iImgHeight <= iBottom)
            {
                iBottom = m_slice.iImgHeightSub1;
            }
            //1.範囲をピクトマネージャとスライスから計算する．
            List<double> ld = new List<double>();
            //----------
            DateTime dt = m_slice.captureImg();
            // captureImg and releaseImg bracket the reads using the returned time stamp. The image
            // is loaded first when it is not held in memory.
            if (!m_slice.isImgCachedOnMem)
                m_slice.loadImg();
            //----------
            for (int j = iTop; j <= iBottom; j++)
            {
                for (int i = iLeft; i <= iRight; i++)
                {
                    if (shArg.isContained(new Pt2d(i, j)))
                    {
                        ld.Add(m_slice.plImg.getD64ValAt(i, j));
                    }
                }
            }
            //----------
            m_slice.releaseImg(dt);
            //----------
            double dSum = 0;
            // One pass gives the sum and sum of squares, and the population SD is sqrt(E[x^2] -
            // mean^2). Values 1, 2, 3 give mean 2 and SD 0.816. With no pixels, the mean and SD
            // are NaN and max and min keep their start values.
            double dSumOfSq = 0;
            double dMax = double.MinValue;
            double dMin = double.MaxValue;
            foreach (double d in ld)
            {
                if (dMax < d) dMax = d;
                if (dMin > d) dMin = d;
                dSum += d;
                dSumOfSq += d * d;
            }
            double dMean = dSum / ld.Count;
            double dMeanOfSq = dSumOfSq / ld.Count;
            double dSD = Math.Sqrt(dMeanOfSq - dMean * dMean);

            bool isPt = false;
            // PET values are scaled to SUVbw only when the header gives a positive factor. Area
            // and pixel count are never scaled.
            if ((m_slice.df != null) && m_slice.df.strModality == "PT")
            {
                // ヘッダにdPx2Suvが記載されているならその値もSUVbwと仮定する
                double dPx2Suv = m_slice.df.dPx2Suv;
                if (0 < dPx2Suv)
                {
                    isPt = true;
                    dMean *= dPx2Suv;
                    dSD *= dPx2Suv;
                    dMax *= dPx2Suv;
                    dMin *= dPx2Suv;
                }
            }
            string strUnit = "";
            if (isPt)
            {
                strUnit = "(Unit=SUVbw) ";
            }
            else if ((m_slice.df != null) && m_slice.df.strModality == "CT")
            {
                strUnit = "(Unit=HU) ";
            }
            // Index 5, the unit, comes first. Mean, SD, max and min use the default fixed-point
            // precision, and the pixel count uses D.
            string strRet2 = "\n{5:S}Mean:{0:F}, SD:{1:F}\nMax:{2:F}, Min:{3:F}, NumOfPix:{4:D}";

            // 求めた値から統計値の文字列を作る．
            strRet += string.Format(strRet2,
                dMean,
                dSD,
                dMax,
                dMin,
                ld.Count,
                strUnit);
            return strRet;
        }
        #endregion
        #region 計測図形の作成
        /// <summary>
        /// 線を始めます．
        /// </summary>
        private void beginLine()
        {
            // The line runs from the mouse-down point to the last mouse point in image
            // coordinates. changeLine later edits the last shape, so this shape must be appended
            // first.
            Line2d sh = new Line2d(
                m_pt2dOrgOnMouseDown,
                m_pt2dOrgOnMousePrev,
                null);
            if (m_lstShOrg == null)
            {
                m_lstShOrg = m_dd.getLstShByNameAssured(m_slice.strFileFrame);
            }
            m_lstShOrg.Add(sh);
        }

        /// <summary>
        /// 形状の変更
        /// </summary>
        private void changeLine()
        {
            if (m_isClosing || m_dx == null || m_dv == null || m_dd == null)
                return;

            if (m_dv.frmMdi.isDrawingPolygon)
                return;

            // The pixel difference is turned into mm using the pixel spacing, with X and Y swapped
            // for odd spins. For a difference of (3,4) pixels at 0.5 mm spacing, the distance is
            // 2.5 mm.
            double dXDiff = m_pt2dOrgOnMouseDown.X - m_pt2dOrgOnMousePrev.X;
            double dYDiff = m_pt2dOrgOnMouseDown.Y - m_pt2dOrgOnMousePrev.Y;
            if (m_dv.iSpin % 2 == 0)
            {
                dXDiff *= m_slice.sz2dPix.Width;
                dYDiff *= m_slice.sz2dPix.Height;
            }
            else
            {
                double dXDiffOrg = dXDiff;
                dXDiff = dYDiff * m_slice.sz2dPix.Width;
                dYDiff = dXDiffOrg * m_slice.sz2dPix.Height;
            }
            double d = Math.Sqrt(dXDiff * dXDiff + dYDiff * dYDiff);

            // Only the last shape in the list is edited, and only when it is a Line2d.
            if (m_lstShOrg.Count < 1) return;
            Shape2d sh = m_lstShOrg[m_lstShOrg.Count - 1];
            Line2d lineChanging = sh as Line2d;
            if (lineChanging == null) return;

            Line2d ln2d = lineChanging;

            // The text is rebuilt on every move: start and end to 1 decimal and distance to 3
            // decimals.
            ln2d.strExp = "Line: Start(" + m_pt2dOrgOnMouseDown.dX.ToString("F1") + "," + m_pt2dOrgOnMouseDown.dY.ToString("F1") + ")" + " End(" + m_pt2dOrgOnMousePrev.dX.ToString("F1") + "," + m_pt2dOrgOnMousePrev.dY.ToString("F1") + ")" + " Distance:" + d.ToString("F3") + "mm";

            // The end moves to the latest mouse point, and the text and shape are then flagged for
            // redraw.
            lineChanging.setEnd(m_pt2dOrgOnMousePrev);

            updateStrDrawings();
            m_isNewSh = true;

            if (0 < m_iWait)
            {
                System.Threading.Thread.Sleep(m_iWait);
            }

            redraw();
        }

        /// <summary>
        /// 要望：計測ルーラーの図形描画コメントテキストを画像上に描画
        ///線ベクトル計測時に、線ベクトルを描画だけではなく、
        ///テキストを描画する機能が欲しい。(測定情報も描画できると良いと思います)
        ///測定情報を画像に埋め込んで保存したい時は、「スクリーンキャプチャー＆コピー」上書きを使用します。
        ///このソフトは、画面上に存在する、フォームキャプションが自動的に描画されますが、
        ///マウスの移動コメント（＝計測情報）までキャプチャーしたくない場合は、テキストが描画されると便利です。
        /// </summary>
        private void endLine()
        {
            // The shape is flagged as changed even when the dialog path below returns early.
            m_isNewSh = true;

            if (appSetting.isDrawCommentLine)
            {
                if (m_lstShOrg.Count < 1) return;
                Shape2d sh = m_lstShOrg[m_lstShOrg.Count - 1];
                Line2d lineChanging = sh as Line2d;
                if (lineChanging == null) return;

                FormDrawDlg fd = new FormDrawDlg();

                DialogResult dr = fd.ShowDialog(this);

                if (DialogResult.OK != dr)
                {
                    bool isRemove = false;

                    // After a cancel, setting 0 keeps the line, 1 removes it, and any other value
                    // asks the user.
                    switch (appSetting.iDrawCommentCapCancel)
                    {
                        case 0: isRemove = false; break;
                        case 1: isRemove = true; break;
                        default:
                            {
                                DialogResult dlgRetCancel = MessageBox.Show(this, "Do you remove the drawing?", FormMdi_str._VIEWER_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                                isRemove = (DialogResult.Yes == dlgRetCancel) ? true : false;
                                break;
                            }
                    }

                    // A removed line is dropped from the list and redrawn at once. No capture is
                    // taken.
                    if (isRemove)
                    {
                        m_lstShOrg.Remove(sh);
                        updateStrDrawings();
                        redraw(true);
                        return;
                    }
                }

                // decimal.MinValue means no number was entered, and null means no text. Each
                // entered value is appended on its own line.
                if (System.Decimal.MinValue != fd.decVal)
                    lineChanging.strExp = lineChanging.strExp + "\nbar=" + fd.decVal.ToString();
                if (fd.strVal != null)
                    lineChanging.strExp = lineChanging.strExp + "\ntext=" + fd.strVal;

                updateStrDrawings();
                // The forced redraw comes before capture, so the captured image already holds the
                // new text.
                if (appSetting.isDrawCommentCap)
                {
                    redraw(true);
                    capture(false);
                }
            }
            else
            {
                updateStrDrawings();
            }
        }

        /// <summary>
        /// 円を描く処理を開始します．線と同じに扱います
        /// </summary>
        private void beginCircle()
        {
            // This is the same as beginLine, but with a Circle2d from the mouse-down point to the
            // last mouse point. The circle is appended to the frame's shape list.
            Circle2d sh = new Circle2d(
                m_pt2dOrgOnMouseDown,
                m_pt2dOrgOnMousePrev,
                null);
            if (m_lstShOrg == null)
            {
                m_lstShOrg = m_dd.getLstShByNameAssured(m_slice.strFileFrame);
            }
            m_lstShOrg.Add(sh);
        }
        #endregion

        #region グレースケール画像の融合の為に値を取り出すもの
        #region ウィンドウレベルの変更

        /// <summary>
        /// 融合グレースケールのウィンドウレベルを変更します．
        /// changeWlwwであり，
        /// </summary>
        /// <param name="iDiffWwArg">ウィンドウ幅の差分</param>
        /// <param name="iDiffWlArg">ウィンドウレベルの差分</param>
        /// <param name="isDragArg">ドラッグは処理が重いので連動処理をしない</param>
        private void changeWlwwFuModify(int iDiffWwArg, int iDiffWlArg, bool isDragArg)
        {
            // Nothing happens without a fusion window setting. As with changeWlwwModify, the level
            // difference goes first in modifiedWith.
            if (m_dv == null || m_dv.wlwwFu == null)
                return;
            changeWlwwFu(m_dv.wlwwFu.modifiedWith(iDiffWlArg, iDiffWwArg), true, isDragArg);
        }

        /// <summary>
        /// 融合グレースケールのウィンドウレベルを変更します．
        /// wwwl値に数学的な意味の範囲外を指定してもpic_managerは範囲を制限します．
        /// changeWww,m_dmyもここを使う．
        /// wwwl値はピクトマネージャに支配されているので，vnは信用しない．
        /// </summary>
        public void changeWlwwFu(Wlww wlwwArg, bool isGuiArg, bool isDragArg)
        {
            if (m_isClosing || m_dx == null || m_dv == null || m_dd == null)
                return;

            if (isGuiArg)
            {
                if (0 < m_iWait)
                {
                    System.Threading.Thread.Sleep(m_iWait);
                }
            }
            // Changing the fusion window marks the fusion text for rebuild. No linked view is
            // updated here.
            m_dv.updateWlwwFu(wlwwArg);
            m_isNewStrFusion = true;
            redraw();
        }
        #endregion
        #region 融合グレースケールのウィンドウレベルインバートを変更します．
        /// <summary>
        /// ウィンドウレベルインバートを変更します．
        /// </summary>
        public void changeInvFu(bool isInvArg, bool isGuiArg)
        {
            if (m_isClosing || m_dx == null || m_dv == null || m_dd == null)
                return;

            if (isGuiArg)
            {
                if (0 < m_iWait)
                {
                    System.Threading.Thread.Sleep(m_iWait);
                }
            }
            // Fusion inversion stays in this view, and nothing is propagated.
            m_dv.updateInvFu(isInvArg);
            redraw();
        }
        #endregion
        #region 融合の透明度の変更
        /// <summary>
        /// 融合の透明度を差分で変更します．
        /// </summary>
        /// <param name="iDiffYArg"></param>
        /// <param name="isGuiArg"></param>
        private void changeFusionModify(int iDiffYArg, bool isGuiArg)
        {
            if (m_isClosing || m_dx == null || m_dv == null || m_dd == null)
                return;
            // A fusion partner view is required. Without m_fvFu the transparency stays unchanged.
            if (null == m_fvFu)
                return;

            if (isGuiArg)
            {
                if (0 < m_iWait)
                {
                    System.Threading.Thread.Sleep(m_iWait);
                }
            }

            // Each unit changes alpha by 0.01; the float cast prevents integer division to 0. The
            // result is clamped to 0..1, so 0.95 plus 10 gives 1.0.
            float fAlphaFu = misc.Share.withinMaxMin<float>(m_dx.fAlphaFusion + (float)iDiffYArg / 100, 1, 0);
            m_dx.fAlphaFusion = fAlphaFu;
            m_isNewStrFusion = true;
            redraw();
        }
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
