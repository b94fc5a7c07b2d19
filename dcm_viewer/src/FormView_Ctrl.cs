/*
 * Handles the viewer form's mouse-driven measurement drawing, its loupe, view linking and reset,
 * and screen capture, all based on the current slice and the shape list m_lstShOrg. changeCircle
 * rebuilds the last circle from the mouse-down point (centre) and the previous mouse point (rim),
 * and endCircle finishes it. A polygon collects clicks until endPolygon, and only the view
 * registered on frmMdi through setFvDrawingPolygon may add to one. Most edits set m_isNewSh, call
 * updateStrDrawings and redraw. capture takes a bitmap, then writes optional header text, a
 * tab-separated state file and an image file, and may launch a program with the chosen file names.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Threading;
using coor;
using dcm_lib;
using img_prinerix;
using wlww_editor;

namespace dcm_viewer
{
   /// <summary>
   /// FormViewの部分クラス：操作
   /// </summary>
   partial class FormView : Form
   {
      #region 描画



      /// <summary>
      /// 描画中の円の更新
      /// </summary>
      private void changeCircle()
      {
         // Returns silently while the form is closing or before m_dx, m_dv and m_dd are set; the
         // same guard opens several methods below.
         if (m_isClosing || m_dx == null || m_dv == null || m_dd == null) return;

         // While frmMdi reports a polygon in progress, circle updates are skipped entirely.
         if (m_dv.frmMdi.isDrawingPolygon) return;

         // X,Y軸の移動方向合成
         double dX = m_pt2dOrgOnMouseDown.X - m_pt2dOrgOnMousePrev.X;
         // The mouse-down point is the circle centre and the previous point lies on its rim, so
         // this difference is the radius vector in image pixels.
         double dY = m_pt2dOrgOnMouseDown.Y - m_pt2dOrgOnMousePrev.Y;
         // Odd iSpin values swap the two offset components before the pixel spacing is applied, so
         // width spacing multiplies the former Y offset and height spacing the former X offset.
         if (m_dv.iSpin % 2 == 0)
         {
            // Even spin: each component is scaled by its own axis spacing from sz2dPix.
            dX *= m_slice.sz2dPix.Width;
            dY *= m_slice.sz2dPix.Height;
         }
         else
         {
            // dXPrev keeps the old X, because dX is overwritten before dY needs it.
            double dXPrev = dX;
            dX = dY * m_slice.sz2dPix.Width;
            dY = dXPrev * m_slice.sz2dPix.Height;
         }
         // The scaled length is the radius, and doubling it gives the diameter. Example: an offset
         // of (3,4) px at 0.5 mm spacing gives (1.5,2), radius 2.5, diameter 5.000 mm, area
         // 5*5*π/4 = 19.635 mm^2.
         double dDistMm = Math.Sqrt(dX * dX + dY * dY) * 2;

         // 描画対象が円でなかったときは直径の表示と結果のリストに登録をしない
         List<Shape2d> lstSh = m_lstShOrg;
         // The circle being drawn must be the last shape in the list; an empty list or a different
         // last shape leaves everything unchanged.
         if (lstSh.Count < 1) return;
         Shape2d wrkSh = lstSh[lstSh.Count - 1];
         if (!(wrkSh is Circle2d)) return;
         Circle2d wrkCircle = (Circle2d)wrkSh;

         // The label is rebuilt from scratch on each call, so it holds only the current centre,
         // diameter and area, not an accumulation.
         wrkCircle.strExp = "Circle: Center(" + m_pt2dOrgOnMouseDown.dX.ToString("F1") + "," +
            m_pt2dOrgOnMouseDown.dY.ToString("F1") + ") Diameter:" + dDistMm.ToString("F3") + "mm Area:" +
            (dDistMm * dDistMm * Math.PI / 4).ToString("F3") + "mm^2";

         // 円の内容の変更
         wrkCircle.setEnd(m_pt2dOrgOnMousePrev);

         // Labels are refreshed after setEnd, so the overlay text matches the moved rim.
         updateStrDrawings();

         // Marks the shapes as new before the optional sleep and the forced redraw.
         m_isNewSh = true;

         // 強制待ち
         if (0 < m_iWait) Thread.Sleep(m_iWait);

         // 強制再描画
         redraw();
      }

      /// <summary>
      /// 円描画の終了
      /// </summary>
      private void endCircle()
      {
         // This assumes the list is non-empty and treats its last shape as the one just drawn. A
         // last shape that is not a circle is removed and the view redrawn, with no measurement
         // added.
         Shape2d lastSh = m_lstShOrg[m_lstShOrg.Count - 1];
         if (!(lastSh is Circle2d))
         {
            // The shape is removed by index here, whichever type it is.
            m_lstShOrg.RemoveAt(m_lstShOrg.Count - 1);
            m_isNewSh = true;
            redraw();
            return;
         }
         Circle2d lastCircle = (Circle2d)lastSh;
         // The text from getStrMeasure is appended after the centre, diameter and area label that
         // changeCircle built.
         lastCircle.strExp += getStrMeasure(lastCircle, false);
         m_isNewSh = true;

         // 円へのコメント
         if (appSetting.isDrawCommentCircle)
         {
            // endPolygon and addPoint repeat this comment-dialog flow. A result other than OK may
            // remove the shape, depending on iDrawCommentCapCancel.
            FormDrawDlg frmDraw = new FormDrawDlg();
            if (DialogResult.OK != frmDraw.ShowDialog(this))
            {
               // 円の追加を取り消したかどうかを判定する
               Boolean isCancel = false;
               // 0 keeps the shape, 1 removes it, and any other value asks with a Yes/No box that
               // defaults to Yes.
               switch (appSetting.iDrawCommentCapCancel)
               {
               case 0: isCancel = false; break;
               case 1: isCancel = true; break;
               default: isCancel = (DialogResult.Yes ==
                  MessageBox.Show(this, "Do you remove the drawing?", FormMdi_str._VIEWER_NAME,
                  MessageBoxButtons.YesNo,
                  MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1)); break;
               }
               if (isCancel)
               {
                  // Removal uses the saved reference rather than an index, then labels are
                  // refreshed and the view is redrawn with the forced flag.
                  m_lstShOrg.Remove(lastSh);
                  updateStrDrawings();
                  redraw(true);
                  return;
               }
            }
            // Decimal.MinValue is treated as no number entered, so only a real value adds a bar=
            // line; a null strVal likewise adds no text= line.
            if (Decimal.MinValue != frmDraw.decVal)
            {
               lastCircle.strExp += "\nbar=" + frmDraw.decVal.ToString();
            }
            if (frmDraw.strVal != null)
            {
               lastCircle.strExp += "\ntext=" + frmDraw.strVal;
            }
            updateStrDrawings();
            // A capture happens only on this dialog path and only when isDrawCommentCap is set;
            // redraw(true) runs first, and capture(false) then takes m_dx.bmpCtrl.
            if (appSetting.isDrawCommentCap)
            {
               redraw(true);
               capture(false);
            }
         }
         else
         {
            // Without the dialog option the labels are refreshed and nothing is captured.
            updateStrDrawings();
         }
      }

      /// <summary>
      /// 多角形描画の開始あるいは追加
      /// </summary>
      private void beginPolygonOrAddPt()
      {
         // マウスの描いている最中のFormView
         FormView fvDrawingPolygon = m_dv.frmMdi.getFvDrawingPolygon();
         // No view has a polygon in progress, so this view registers itself on frmMdi and starts a
         // polygon at the click point.
         if (fvDrawingPolygon == null)
         {
            m_dv.frmMdi.setFvDrawingPolygon(this);
            Polygon2d newPolygon = new Polygon2d(m_pt2dOrgOnMouseDown, null);
            // The list for m_slice.strFileFrame is fetched from m_dd only when this view does not
            // hold one yet.
            if (m_lstShOrg == null)
            {
               m_lstShOrg = m_dd.getLstShByNameAssured(m_slice.strFileFrame);
            }
            newPolygon.strExp = "Polygon: Start(" + m_pt2dOrgOnMouseDown.dX.ToString("F1") + "," +
               m_pt2dOrgOnMouseDown.dY.ToString("F1") + ")";
            // The new polygon becomes the last shape, and later clicks and endPolygon look for it
            // there.
            m_lstShOrg.Add(newPolygon);
         }
         else
         {
            // 多角形描画中のFormViewは他にある
            if (this != fvDrawingPolygon) return;

            // 描画中のものは自分
            if (this == fvDrawingPolygon)
            {
               // Later clicks in this view append to the last shape only if it is a polygon;
               // clicks in any other view have already returned above.
               if (m_lstShOrg.Count < 1) return;
               Shape2d wrkSh = m_lstShOrg[m_lstShOrg.Count - 1];
               if (!(wrkSh is Polygon2d)) return;
               Polygon2d wrkPolygon = (Polygon2d)wrkSh;
               // Unlike changeCircle, adding a point sets no flag and forces no redraw here.
               wrkPolygon.addPt2d(m_pt2dOrgOnMouseDown);
            }
         }
      }

      /// <summary>
      /// 多角形描画の終了
      /// </summary>
      public void endPolygon()
      {
         // The registration on frmMdi is cleared first, so even the early-return path below ends
         // polygon mode for every view.
         m_dv.frmMdi.setFvDrawingPolygon(null);
         Shape2d lastSh = m_lstShOrg[m_lstShOrg.Count - 1];
         if (!(lastSh is Polygon2d))
         {
            // As in endCircle, a last shape that is not a polygon is removed instead of being
            // finished.
            m_lstShOrg.RemoveAt(m_lstShOrg.Count - 1);
            m_isNewSh = true;
            redraw();
            return;
         }
         Polygon2d lastPolygon = (Polygon2d)lastSh;
         // isFinished is set before measuring; getStrMeasure receives true here and false for
         // circles.
         lastPolygon.isFinished = true;
         lastPolygon.strExp += getStrMeasure(lastPolygon, true);

         m_isNewSh = true;
         updateStrDrawings();

         // 多角形へのコメント
         if (appSetting.isDrawCommentPolygon)
         {
            // This dialog logic matches endCircle, and a cancel removes the whole polygon.
            FormDrawDlg frmDraw = new FormDrawDlg();
            if (DialogResult.OK != frmDraw.ShowDialog(this))
            {
               // 多角形の終了を取り消したかどうかを判定する
               Boolean isCancel = false;
               switch (appSetting.iDrawCommentCapCancel)
               {
               case 0: isCancel = false; break;
               case 1: isCancel = true; break;
               default: isCancel = (DialogResult.Yes ==
                  MessageBox.Show(this, "Do you remove the drawing?", FormMdi_str._VIEWER_NAME,
                  MessageBoxButtons.YesNo,
                  MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1)); break;
               }
               if (isCancel)
               {
                  // The polygon is already marked finished and unregistered, so removing it leaves
                  // no drawing in progress.
                  m_lstShOrg.Remove(lastSh);
                  updateStrDrawings();
                  redraw(true);
                  return;
               }
            }
            if (Decimal.MinValue != frmDraw.decVal)
            {
               lastPolygon.strExp += "\nbar=" + frmDraw.decVal.ToString();
            }
            if (frmDraw.strVal != null)
            {
               lastPolygon.strExp += "\ntext=" + frmDraw.strVal;
            }
            updateStrDrawings();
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
      /// Adds a point marker at an original-image coordinate and labels it with the coordinates to
      /// one decimal, then runs the same optional comment dialog. Example: (12.34, 5.67) gives
      /// "Point: (12.3,5.7)".
      /// </summary>
      private void addPoint(Pt2d pt2dArg)
      {
         string strExp = "Point: (" + pt2dArg.dX.ToString("F1") + "," +
            pt2dArg.dY.ToString("F1") + ")";
         Point2d newPoint = new Point2d(pt2dArg, strExp);
         if (m_lstShOrg == null)
         {
            m_lstShOrg = m_dd.getLstShByNameAssured(m_slice.strFileFrame);
         }
         // A point is complete at once, so it is added and flagged before the dialog opens.
         m_lstShOrg.Add(newPoint);
         m_isNewSh = true;

         // 点へのコメント
         if (appSetting.isDrawCommentPoint)
         {
            FormDrawDlg frmDraw = new FormDrawDlg();
            if (DialogResult.OK != frmDraw.ShowDialog(this))
            {
               // 点の追加を取り消したかどうかを判定する
               Boolean isCancel = false;
               switch (appSetting.iDrawCommentCapCancel)
               {
               case 0: isCancel = false; break;
               case 1: isCancel = true; break;
               default: isCancel = (DialogResult.Yes ==
                  MessageBox.Show(this, "Do you remove the drawing?", FormMdi_str._VIEWER_NAME,
                  MessageBoxButtons.YesNo,
                  MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1)); break;
               }
               if (isCancel)
               {
                  // A cancel removes this exact point object.
                  m_lstShOrg.Remove(newPoint);
                  updateStrDrawings();
                  redraw(true);
                  return;
               }
            }
            if (Decimal.MinValue != frmDraw.decVal)
            {
               newPoint.strExp += "\nbar=" + frmDraw.decVal.ToString();
            }
            if (frmDraw.strVal != null)
            {
               newPoint.strExp += "\ntext=" + frmDraw.strVal;
            }
            updateStrDrawings();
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
      /// 描画の消去
      /// </summary>
      /// <param name="ptArg">消去位置</param>
      private void delDrawings(Point ptArg)
      {
         // -1 means that no shape was hit.
         int iIdxSh = -1;

         // The click arrives in view pixels, and shapes hold original-image coordinates, so the
         // point is converted before hit testing.
         Pt2d pt2dOrg = getPt2dOrgByPt2dView(new Pt2d(ptArg));

         List<Shape2d> lstSh = m_lstShOrg;
         if (lstSh != null)
            for (int i = 0; i < lstSh.Count; i++)
               if (lstSh[i].isOver(pt2dOrg, 2))
               {
                  // Only the first shape in list order that isOver accepts with tolerance 2 is
                  // taken, so overlapping shapes need one call each.
                  iIdxSh = i;
                  break;
               }

         // 消すべきシェイプがあれば削除する
         if (0 <= iIdxSh)
         {
            // Nothing changes and nothing is redrawn when no shape was hit.
            lstSh.RemoveAt(iIdxSh);
            updateStrDrawings();

            m_isNewSh = true;

            // 強制再描画
            redraw();
         }
      }
      /// <summary>
      /// Empties this view's shape list in place, refreshes the labels and redraws; nothing happens
      /// when the view holds no list.
      /// </summary>
      public void delAllSh()
      {
         if (m_isClosing || m_dx == null || m_dv == null || m_dd == null) return;
         List<Shape2d> lstSh = m_lstShOrg;
         if (lstSh != null)
         {
            lstSh.Clear();
            updateStrDrawings();
            m_isNewSh = true;

            // 強制再描画
            redraw();
         }
      }
      #endregion

      #region ルーペの変更
      /// <summary>
      /// ルーペの変更
      /// </summary>
      private void changeLoupe()
      {
         if (m_isClosing || m_dx == null || m_dv == null || m_dd == null) return;
         // メッセージ
         String strError = null;
         // ルーペサイズの決定
         int iPxL = 128;
         // Enum values not listed keep the 128 default; dMag below likewise defaults to 1.0.
         switch (m_dv.frmMdi.loupeSize)
         {
         case FormMdi.LoupeSize.x64: iPxL = 64; break;
         case FormMdi.LoupeSize.x128: iPxL = 128; break;
         case FormMdi.LoupeSize.x256: iPxL = 256; break;
         case FormMdi.LoupeSize.x512: iPxL = 512; break;
         }
         // Half the loupe size, used to centre the loupe square on the mouse.
         int iPxLHalf = iPxL / 2;

         // ルーペ倍率の決定
         double dMag = 1.0;
         switch (m_dv.frmMdi.loupeMag)
         {
         case FormMdi.LoupeMag.x150: dMag = 1.5; break;
         case FormMdi.LoupeMag.x200: dMag = 2; break;
         case FormMdi.LoupeMag.x300: dMag = 3; break;
         case FormMdi.LoupeMag.x400: dMag = 4; break;
         }

         // ルーペ画像領域計算
         int iLoupeXwidth = (int)(iPxL / dMag);
         // The source area is the loupe size divided by the magnification, and its height is
         // scaled by dMagX/dMagY. Example: a 256 loupe at 2x gives width 128; with dMagX 1 and
         // dMagY 0.5 the height is 128*1/0.5 = 256.
         int iLoupeYheight = (int)((iPxL / dMag) * m_dv.dMagX / m_dv.dMagY); // 拡大率が非等方の時は調整
         Pt2d ptCenterOrg = m_pt2dOrgOnMousePrev;
         // The rectangle is in original-image coordinates and centred on the last mouse position;
         // the int casts truncate each edge.
         Rectangle rectOrg = new Rectangle(
            (int)(ptCenterOrg.dX - iLoupeXwidth * 0.5), (int)(ptCenterOrg.dY - iLoupeYheight * 0.5),
            iLoupeXwidth, iLoupeYheight);
         DateTime dt;
         Bitmap bmp = null;
         // フィルタの有無で場合分け
         if (m_dv.isFilter)
         {
            // captureFilt and releaseFilt bracket the read of plFilt with the same dt value; the
            // other branch pairs captureImg and releaseImg the same way.
            dt = m_slice.captureFilt();

            // フィルタ掛けした画像の倍率変換
            bmp = Plane.calcBmpFromPlanePart(m_slice.plFilt, rectOrg, m_dv.iSpin,
               m_dv.isMirror, m_dv.isInv != m_slice.isMono1, m_dv.wlww,
               m_clut, m_gam, out strError);
            m_slice.releaseFilt(dt);
         }
         else
         {
            dt = m_slice.captureImg();
            // The inversion argument is isInv XOR isMono1, so the two flags cancel when both are
            // true.
            bmp = Plane.calcBmpFromPlanePart(m_slice.plImg, rectOrg, m_dv.iSpin,
               m_dv.isMirror, m_dv.isInv != m_slice.isMono1, m_dv.wlww,
               m_clut, m_gam, out strError);
            m_slice.releaseImg(dt);
         }

         // With no bitmap, the previous loupe bitmap and rectangle stay in place and no redraw
         // happens.
         if (bmp != null)
         {
            m_dx.bmpLoupe = bmp;
            // The display rectangle is in form pixels, centred on m_ptFormOnMousePrev, and always
            // iPxL square whatever dMag is.
            m_dx.rectLoupe = new Rectangle(m_ptFormOnMousePrev.X - iPxLHalf,
               m_ptFormOnMousePrev.Y - iPxLHalf, iPxL, iPxL);
            // 強制再描画
            m_dx.redraw();
         }
      }
      #endregion

      #region リンク
      /// <summary>
      /// ポイント位置の連動指示
      /// </summary>
      private void changePtLnk()
      {
         // Without a slice there is no 2D-to-3D mapping, so nothing is linked.
         if (m_slice == null) return;

         // The last mouse position is converted to a 3D point and passed to leadPtLnk, then the
         // other views are refreshed.
         Pt3d wrkPt3d = m_slice.getPt3dOf(new Pt2d(m_pt2dOrgOnMousePrev));
         leadPtLnk(true, wrkPt3d);
         flushDvAllOthers();
      }

      /// <summary>
      /// ドラッグの変更結果を確定
      /// </summary>
      private void flushDrag()
      {
         if (m_isClosing || m_dx == null || m_dv == null || m_dd == null) return;
         // ドラッグフラグによる場合分け
         if (m_isDragSlice) leadSlice(false);
         // Each active drag kind is committed with false passed, in the order slice,
         // magnification, position, WL/WW; several may be active at once.
         if (m_isDragMag) leadImgPtMag(false); // 拡大縮小率を変更したとき
         if (m_isDragPos) leadImgPt(false); // 位置を変更したとき
         if (m_isDragWlww) leadWlww(false); // 濃度を変更したとき
         // 確定したのであらかじめsaveしていたimgWlwwを捨てる
         clearCorrespondAll(false);

         // ドラッグフラグを落とす
         m_isDragSlice = false;
         // The drag flags are cleared only after the commits and clearCorrespondAll have run.
         m_isDragPos = false;
         m_isDragMag = false;
         m_isDragWlww = false;

         // 連動をクリアするフラグも上げる 
         m_isNewStrInf = true;
         // All overlay flags are raised, so every text and shape layer is treated as new.
         m_isNewSh = true;
         m_isNewStrDraw = true;
         m_isNewStrProg = true;
         m_isNewStrFusion = true;

         // クロスリファレンスライン表示を行う条件の計算
         if (this.isActiveMdiChild) leadCrossRef(false);
         else followCrossRef(false);

         // 再描画
         flushDvAllOthers();
      }

      /// <summary>
      /// 表示をリセットする
      /// </summary>
      public void resetView()
      {
         if (m_isClosing || m_dx == null || m_dv == null || m_dd == null) return;
         // Without a slice there is nothing to reset.
         if (m_slice == null) return;
         // 領域ごと再生成の指示
         refreshDx();

         // WL/WWを初期化
         if (m_slice.df != null)
            m_dv.updateWlww(m_slice.df.wlwwOrg);

         // 反転を初期化
         m_dv.updateInv(false);

         // 回転を初期化
         m_dv.updateSpin(0);

         // A result of four values is used: elements 2 and 3 form the point, and elements 0 and 1
         // become the second and third arguments of changeImgPtMag. Any other result only forces a
         // redraw. Mirroring is not reset by this method.
         double[] adPtMagFitArg = getAdPtMagFit(m_slice, this.pbox.ClientSize);
         if (adPtMagFitArg != null && adPtMagFitArg.Length == 4)
         {
            // 位置・拡大率の指示
            changeImgPtMag(new Pt2d(adPtMagFitArg[2], adPtMagFitArg[3]),
               adPtMagFitArg[0], adPtMagFitArg[1], true, false);
         }
         else
         {
            // 強制再描画
            redraw(true);
         }
      }

      /// <summary>
      /// Passes the view state to m_dv.logAll, the same fields captureDvmvca writes minus the
      /// folder and the active flag; without a slice nothing is logged.
      /// </summary>
      public void logAll()
      {
         // プレーンが無かったら終了
         if (m_slice == null) return;
         // ビューの情報のログ出力
         m_dv.logAll(m_slice.strFile,
            m_dv.wlww, m_dv.isInv, m_dv.iSpin, m_dv.isMirror,
            m_dx.rectImg.Location, m_dv.iMag256X,
            this.Location, this.Size, this.WindowState, false, 
            m_dv.isFilter, m_dv.modeFilter, 
            m_dv.dLength, m_dv.iIdxCol, m_dv.iNo);
      }



      /// <summary>
      /// 描画状況のキャプチャ・検証用ログファイルへの書き込み
      /// </summary>
      /// <param name="swArg">描画状況のキャプチャ・検証用ログファイル</param>
      public Boolean captureDvmvca(StreamWriter swArg)
      {
         // 検証用ログファイルへの出力
         if (swArg == null) return true;

         // dcmsファイル
         if (m_slice == null) return true;
         // ビュワーのフォルダ
         if (m_dv == null) return true;
         // FormView
         if (this == null) return true;

         // Writes one tab-separated line per view, in this order: folder, file, WL/WW, inversion,
         // spin, mirror, image position x,y, iMag256X, form position x,y, size w,h, window state,
         // active flag, filter flag, filter mode, dLength, iIdxCol, iNo.
         swArg.WriteLine(m_dv.strDirPath + "\t"
                     + m_slice.strFile + "\t"
                     + m_dv.wlww.ToString() + "\t"
                     + m_dv.isInv.ToString() + "\t"
                     + m_dv.iSpin.ToString() + "\t"
                     + m_dv.isMirror.ToString() + "\t"
                     + m_dx.rectImg.Location.X + "," + m_dx.rectImg.Location.Y + "\t"
                     + m_dv.iMag256X + "\t"
                     + Location.X + "," + Location.Y + "\t"
                     + Size.Width + "," + Size.Height + "\t"
                     + WindowState.ToString() + "\t"
                     + isActiveMdiChild.ToString() + "\t"
                     + m_dv.isFilter.ToString() + "\t"
                     + m_dv.modeFilter.ToString() + "\t"
                     + m_dv.dLength.ToString() + "\t"
                     + m_dv.iIdxCol.ToString() + "\t"
                     + m_dv.iNo.ToString());
         // Returns true when nothing was written (null writer, slice or m_dv) and false after a
         // line; the callers in this file ignore the value.
         return false;
      }
      #endregion

      #region その他

      /// <summary>
      /// The parameterless overload captures only this view.
      /// </summary>
      public void capture() { capture(false); }

      /// <summary>
      /// 表示内容のビットマップと、指定ファイルの保存
      /// </summary>
      public void capture(Boolean isAllArg)
      {
         // ビットマップの取得
         Bitmap bmp = null;

         // With isAllArg the area of frmMdi's bounds is copied from the screen, so anything
         // showing over it is captured too; otherwise m_dx.bmpCtrl is used as is.
         if (isAllArg)
         {
            System.Drawing.Rectangle bounds = m_dv.frmMdi.Bounds;
            bmp = new Bitmap(bounds.Width, bounds.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            using (Graphics gr = Graphics.FromImage(bmp))
            {
               gr.CopyFromScreen(bounds.X, bounds.Y, 0, 0, bounds.Size, CopyPixelOperation.SourceCopy);
            }
         }
         else
         {
            bmp = m_dx.bmpCtrl;
         }

         // The clipboard copy happens before the folder check, so it still takes place when the
         // file settings are invalid.
         if (bmp != null && appSetting.isIniViewCapClip)
         {
            Clipboard.SetDataObject(bmp);
         }

         Boolean isBmpCapture = appSetting.isIniViewCapImg;
         Boolean isDvmvsaCapture = appSetting.isIniViewCapDcmvc;
         Boolean isTxtCapture = appSetting.isIniViewCapHeader;

         // キャプチャ指定の確認
         String strCaptureDir = appSetting.strIniViewCapDir;
         String strBaseName = appSetting.strIniViewCapBaseName;
         if (isBmpCapture || isDvmvsaCapture || isTxtCapture)
         {
            // When any file output is enabled, the folder must exist and the base name must not be
            // empty; otherwise a message is shown and nothing is written or launched.
            if (strCaptureDir.Length < 1 || !Directory.Exists(strCaptureDir) ||
             strBaseName.Length < 1)
            {
               MessageBox.Show(this, FormView_str.capture_NotSet1 + "\n" +
                  FormView_str.capture_NotSet2, FormMdi_str._VIEWER_NAME);
               return;
            }
         }

         // 保存するBitmapの形式
         int iBmpFormat = 0;
         String strBmpExt = ".bmp";
         System.Drawing.Imaging.ImageFormat cBitmapSaveFormat = System.Drawing.Imaging.ImageFormat.Bmp;
         if (isBmpCapture)
         {
            iBmpFormat = appSetting.iIniViewCapImgFmt;
            // Format numbers not listed keep the .bmp and Bmp defaults; 4 saves MemoryBmp under
            // .bmp.
            switch (iBmpFormat)
            {
            case 0: strBmpExt = ".bmp"; cBitmapSaveFormat = System.Drawing.Imaging.ImageFormat.Bmp; break;
            case 1: strBmpExt = ".jpg"; cBitmapSaveFormat = System.Drawing.Imaging.ImageFormat.Jpeg; break;
            case 2: strBmpExt = ".png"; cBitmapSaveFormat = System.Drawing.Imaging.ImageFormat.Png; break;
            case 3: strBmpExt = ".tif"; cBitmapSaveFormat = System.Drawing.Imaging.ImageFormat.Tiff; break;
            case 4: strBmpExt = ".bmp"; cBitmapSaveFormat = System.Drawing.Imaging.ImageFormat.MemoryBmp; break;
            case 5: strBmpExt = ".gif"; cBitmapSaveFormat = System.Drawing.Imaging.ImageFormat.Gif; break;
            case 6: strBmpExt = ".exf"; cBitmapSaveFormat = System.Drawing.Imaging.ImageFormat.Exif; break;
            case 7: strBmpExt = ".wmf"; cBitmapSaveFormat = System.Drawing.Imaging.ImageFormat.Wmf; break;
            case 8: strBmpExt = ".emf"; cBitmapSaveFormat = System.Drawing.Imaging.ImageFormat.Emf; break;
            case 9: strBmpExt = ".ico"; cBitmapSaveFormat = System.Drawing.Imaging.ImageFormat.Icon; break;
            }
         }

         /// <summary>
         /// Bitmapの保存ファイル名
         /// </summary>
         String strBitmapSaveFile = "";

         /// <summary>
         /// ヘッダの保存ファイル名
         /// </summary>
         String strHeaderSaveFile = "";

         /// <summary>
         /// .dcmvc/.dcmvaファイルの保存ファイル名
         /// </summary>
         String strDvmcvSaveFile = "";

         /// <summary>
         /// ベース名に数字がつくかどうか
         /// </summary>
         Boolean isCaptureSuffix = appSetting.isIniViewCapSuffix;
         if (isBmpCapture || isDvmvsaCapture || isTxtCapture)
         {
            // Suffixes run upward from 00001 and skip any number whose image, .dcmvc, .dcmva or
            // .txt file exists, so all outputs share one free number. Example: with base cap and
            // cap-00001.png present, the PNG becomes cap-00002.png. The image check uses strBmpExt
            // even when image saving is off.
            if (isCaptureSuffix)
            {
               int iSuffix = 0;
               for (iSuffix = 1; iSuffix < 99999; iSuffix++)
               {
                  strBitmapSaveFile = strBaseName + "-" + iSuffix.ToString("00000") + strBmpExt;
                  if (File.Exists(strCaptureDir + "\\" + strBitmapSaveFile)) continue;
                  strDvmcvSaveFile = strBaseName + "-" + iSuffix.ToString("00000") + ".dcmvc";
                  if (File.Exists(strCaptureDir + "\\" + strDvmcvSaveFile)) continue;
                  strDvmcvSaveFile = strBaseName + "-" + iSuffix.ToString("00000") + ".dcmva";
                  if (File.Exists(strCaptureDir + "\\" + strDvmcvSaveFile)) continue;
                  // Once the checks pass, the state file name is settled: .dcmva for an all-window
                  // capture, .dcmvc otherwise.
                  if(isAllArg) strDvmcvSaveFile = strBaseName + "-" + iSuffix.ToString("00000") + ".dcmva";
                  else strDvmcvSaveFile = strBaseName + "-" + iSuffix.ToString("00000") + ".dcmvc";
                  strHeaderSaveFile = strBaseName + "-" + iSuffix.ToString("00000") + ".txt";
                  if (File.Exists(strCaptureDir + "\\" + strHeaderSaveFile)) continue;
                  break;
               }
            }
            else
            {
               // Without suffixes the names are fixed, so each capture writes over the previous
               // files of the same name.
               strBitmapSaveFile = strBaseName + strBmpExt;
               if (isAllArg) strDvmcvSaveFile = strBaseName + ".dcmva";
               else strDvmcvSaveFile = strBaseName + ".dcmvc";
               strHeaderSaveFile = strBaseName + ".txt";
            }
         }

         // テキストファイルの保存
         if (isTxtCapture)
         {
            String strContents = appSetting.strIniViewCapContents;
            List<path_scr.PathCmd> lstCmd = new List<path_scr.PathCmd>();
            // The contents template from the settings is parsed into lstCmd; a non-null return is
            // an error message, shown instead of writing.
            String strMsg = path_scr.PathCmd.analizePathCmd(lstCmd, strContents);
            if (strMsg != null) { MessageBox.Show(this, strMsg); }
            else if (m_slice != null)
            {
               dcmFile dcmFile = m_slice.df;
               if (dcmFile != null)
               {
                  // calcPath expands the parsed commands against the slice's file name and dcmFile
                  // to build the header text.
                  String strCaption = path_scr.PathCmd.calcPath(lstCmd, "", "", m_slice.strFile, m_slice.df, true, false);
                  try
                  {
                     StreamWriter sw = new StreamWriter(strCaptureDir + "\\" + strHeaderSaveFile);
                     // Lines are written with "\n" endings.
                     sw.NewLine = "\n";
                     sw.Write(strCaption);
                     sw.Close();
                     sw.Dispose();
                  }
                  catch (Exception ex)
                  {
                     // A failed header write ends the whole capture and skips the state file, the
                     // image and the program call; failures in the later steps only show a
                     // message.
                     misc.Share.errMsgBox(this, ex);
                     return;
                  }
               }
               else
               {
                  MessageBox.Show(this, FormView_str.capture_NoDcmInf, FormMdi_str._VIEWER_NAME);
               }
            }
            else
            {
               MessageBox.Show(this, FormView_str.capture_NoImg, FormMdi_str._VIEWER_NAME);
            }
         }

         // 描画状況のキャプチャ・検証用ログファイルへの書き込み
         if (isDvmvsaCapture)
         {
            try
            {
               StreamWriter swCapture = new StreamWriter(strCaptureDir + "\\" + strDvmcvSaveFile);
               if (isAllArg)
               {
                  // The first line marks the kind of capture: all windows or a single view.
                  swCapture.WriteLine("# DICOM Viewer All-capture File");
               }
               else
               {
                  swCapture.WriteLine("# DICOM Viewer Capture File");
               }

               if (isAllArg)
               {
                  // An all-window capture writes one state line per view in frmMdi.aFv; a
                  // single-view capture writes its own line, then one line per shape from
                  // Shape2d.ToString.
                  foreach (FormView fv in m_dv.frmMdi.aFv)
                  {
                     fv.captureDvmvca(swCapture);
                  }
               }
               else
               {
                  captureDvmvca(swCapture);

                  List<Shape2d> lstSh = m_dd.getLstShByName(m_slice.strFileFrame);
                  if (lstSh != null)
                  {
                     foreach (Shape2d sh in lstSh)
                     {
                        swCapture.WriteLine(sh.ToString());
                     }
                  }
               }
               swCapture.Flush();
               swCapture.Close();
               swCapture.Dispose();
            }
            catch (Exception ex)
            {
               MessageBox.Show(this, FormView_str.capture_DcmvcSaveFailed +
                  string.Format(FormMdi_str._FILE, strCaptureDir + "\\" + strDvmcvSaveFile) +
                  "\n" + string.Format(FormMdi_str._EX_MSG, ex.Message) +
                  "\n" + ex.StackTrace,
                  FormMdi_str._VIEWER_NAME);
            }
         }

         // Bitmapの保存
         if (isBmpCapture)
         {
            // A missing bitmap ends the capture here, so the program call is skipped too.
            if (bmp == null)
            {
               MessageBox.Show(this, FormView_str._BMP_NULL, FormMdi_str._VIEWER_NAME);
               return;
            }
            try
            {
               bmp.Save(Path.Combine(strCaptureDir, strBitmapSaveFile), cBitmapSaveFormat);
            }
            catch (Exception ex)
            {
               MessageBox.Show(this, FormView_str.capture_BmpSaveFailed + "\n" +
                  string.Format(FormMdi_str._FILE, strCaptureDir + "\\" + strBitmapSaveFile) + "\n" +
                  string.Format(FormMdi_str._EX_MSG, ex.Message) + "\n" + ex.StackTrace,
                  FormMdi_str._VIEWER_NAME);
            }
         }

         /// 任意のキャプチャ後に呼ばれるコマンド
         if (appSetting.isIniViewCapCall)
         {
            string strProcessPath = appSetting.strIniViewCapProgPath;
            // A program path that is not an existing file shows a message and stops.
            if (!File.Exists(strProcessPath))
            {
               MessageBox.Show(this, FormView_str.capture_ProgNotExist + "\n" +
                  String.Format(FormMdi_str._FILE, strProcessPath), FormMdi_str._VIEWER_NAME);
               return;
            }
            string strArg = appSetting.strIniViewCapProgArg;
            // With an empty argument template the program starts with no arguments.
            if (strArg.Length < 1)
            {
               System.Diagnostics.Process.Start(strProcessPath);
            }
            else
            {
               // Placeholders become the chosen names, and [dcmvc_name] and [dcmva_name] both
               // receive strDvmcvSaveFile. When no file output is enabled the names are empty
               // strings.
               strArg = strArg.Replace("[dir]", strCaptureDir);
               strArg = strArg.Replace("[img_name]", strBitmapSaveFile);
               strArg = strArg.Replace("[dcmvc_name]", strDvmcvSaveFile);
               strArg = strArg.Replace("[dcmva_name]", strDvmcvSaveFile);
               strArg = strArg.Replace("[txt_name]", strHeaderSaveFile);
               System.Diagnostics.Process.Start(strProcessPath, strArg);
            }
         }
      }

      // 固定値のWL/WWセットメニュー作成
      private void createMenuWlww()
      {
         // Fills the nine fixed menu slots from m_lstWlwwItem, showing a slot only when an entry
         // with a non-empty caption exists. Example: WL 40, WW 400 and caption Head in slot 0 give
         // "&1. WL:40 WW:400 Head", where & marks 1 as the access key.
         for (int i = 0; i < 9; i++)
         {
            // Entries past the ninth are never shown.
            if (m_lstWlwwItem != null && i < m_lstWlwwItem.Count &&
               0 < m_lstWlwwItem[i].strCaption.Length)
            {
               m_aMenuItemWlww[i].Text = "&" + (i + 1).ToString() + ". WL:" +
                  m_lstWlwwItem[i].wlww.iWl.ToString() +
                  " WW:" + m_lstWlwwItem[i].wlww.iWw.ToString() + " " +
                  m_lstWlwwItem[i].strCaption;
               m_aMenuItemWlww[i].Visible = true;
            }
            else
            {
               m_aMenuItemWlww[i].Visible = false;
            }
         }
      }
      public void updateMenuWlww()
      {
         // With no settings available the list is cleared, so every slot is hidden.
         if (m_dv == null || m_dv.frmMdi == null || m_dv.frmMdi.wlwwSetting == null)
         {
            m_lstWlwwItem = null;
            createMenuWlww();
            return;
         }
         dcm_setting.WlwwSetting wlwwSetting = m_dv.frmMdi.wlwwSetting;
         // The modality is trimmed; an empty or unknown one falls back to the "default" entry, and
         // if that is absent as well the menu is emptied.
         String strModality = (m_strModality == null) ? "" : m_strModality.Trim();
         if (strModality.Length < 1 || !wlwwSetting.dic.ContainsKey(strModality))
         {
            if (wlwwSetting.dic.ContainsKey("default"))
            {
               strModality = "default";
            }
            else
            {
               m_lstWlwwItem = null;
               createMenuWlww();
               return;
            }
         }
         // The list from the settings dictionary is used directly, without copying.
         m_lstWlwwItem = wlwwSetting.dic[strModality];

         createMenuWlww();
      }
      // 固定値のWL/WWセットメニュー作成
      private void createMenuWlwwFu()
      {
         // Uses the same slot logic as createMenuWlww, over m_lstWlwwItemFu and m_aMenuItemWlwwFu.
         for (int i = 0; i < 9; i++)
         {
            if (m_lstWlwwItemFu != null && i < m_lstWlwwItemFu.Count &&
               0 < m_lstWlwwItemFu[i].strCaption.Length)
            {
               m_aMenuItemWlwwFu[i].Text = "&" + (i + 1).ToString() + ". WL:" +
                  m_lstWlwwItemFu[i].wlww.iWl.ToString() +
                  " WW:" + m_lstWlwwItemFu[i].wlww.iWw.ToString() + " " +
                  m_lstWlwwItemFu[i].strCaption;
               m_aMenuItemWlwwFu[i].Visible = true;
            }
            else
            {
               m_aMenuItemWlwwFu[i].Visible = false;
            }
         }
      }
      #endregion
   }
}
