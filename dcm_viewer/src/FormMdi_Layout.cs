/*
 * Keeps the MDI child viewers in a slot list, m_lstFv, and lays them out from it. Indices below
 * iXLayout*iYLayout are grid cells, and higher indices are icon slots along the right or bottom
 * edge. Null entries in the list are empty cells. arrangeFv is the main entry point: it reads the
 * windows' states and any drag held in m_fvMoving, moves entries between grid and icon slots, and
 * then calls applyLayout on each window. Menu handlers change the grid size, icon side, colours,
 * background and fonts, save them to appSetting, and then usually re-run arrangeFv.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using img_prinerix;
using dcm_lib;
using System.IO;

namespace dcm_viewer {
  /*外部ＩＦ*/
  public partial class FormMdi : Form {
    /********************/
    /*   最大表示階層   */
    /********************/
    public System.Drawing.Size szMax {
      // Computed lazily: an empty m_szMax makes calcSz fill it on first read.
      get {
        if (m_szMax.IsEmpty) calcSz();
        return m_szMax;
      }
    }
    private void squeezeIcon() {
      // Only the icon area is compacted; nulls inside the grid are kept because they mark empty
      // cells. Decrementing i re-checks the element that shifted into the removed index.
      for (int i = iXLayout * iYLayout ; i < m_lstFv.Count ; ++i) {
        if (m_lstFv[i] == null) {
          m_lstFv.RemoveAt(i);
          --i;
        }
      }
    }

    /****************************/
    /*   外部ＩＦ：最大化窓情報   */
    /****************************/
    public int iMax {
      get {
        // Index in m_lstFv of the maximized window, or -1 when none.
        return m_iMax;
      }
    }
    public bool isMax {
      get {
        return (0 <= m_iMax);
      }
    }
    public void updateMax() {
      int iMaxNew = -1;
      // Takes the first window whose state is max, so with two such windows the lower index wins.
      // With none found, m_iMax resets to -1.
      for (int i = 0 ; i < m_lstFv.Count ; ++i) {
        if (m_lstFv[i] != null && FormView.State.max == m_lstFv[i].state) {
          iMaxNew = i;
          break;
        }
      }
      m_iMax = iMaxNew;
    }
    public void maxmizeFv(FormView fvArg) {
      // Every other non-null window is set to min. If fvArg is not in the list, all windows end up
      // min while m_iMax keeps its old value.
      for (int i = 0 ; i < m_lstFv.Count ; ++i) {
        if (m_lstFv[i] != null) {
          if (fvArg == m_lstFv[i]) {
            m_lstFv[i].state = FormView.State.max;
            m_iMax = i;
          } else {
            m_lstFv[i].state = FormView.State.min;
          }
        }
      }
    }

    /********************/
    /*   ウインドウ配置   */
    /********************/
    /* フォーム配置 */
    public void arrangeFv(bool isFinishArg) {
      // The previous max state is captured before updateMax overwrites it, so the else branch can
      // tell a window just left maximized mode.
      bool isWasMax = this.isMax;
      int iMaxOld = this.iMax;

      this.updateMax();//窓状態を見て、最大ウインドウ位置を更新する
      int iMaxNew = this.iMax;

      if (isMax) {
        //有効なウインドウ数を取得
        int iValidLen = 0;
        for (int i = 0 ; i < m_lstFv.Count ; ++i) if (m_lstFv[i] != null) ++iValidLen;

        //ウインドウ数に応じてアイコンサイズ調整
        calcSz(iValidLen-1);

        if (m_fvMoving != null) {
          //ドラッグ中
          int iMoving = m_lstFv.FindIndex(m_fvMoving.Equals);

          // On drop, the dragged window becomes the new maximized one only if it lands on a grid
          // cell; a drop on an icon slot keeps the current maximized window.
          if (isFinishArg) {
            int iPosTo = getIPosMovingTo();

            if (0 <= iPosTo && iPosTo < iXLayout * iYLayout) {
              //通常配置に入ったら
              m_lstFv[iMoving].state = FormView.State.max;
              if (0 <= iMaxNew && iMaxNew < m_lstFv.Count && m_lstFv[iMaxNew] != null) m_lstFv[iMaxNew].state = FormView.State.min;
              iMaxNew = iMoving;
            } else {
              //アイコン窓外ならば、最大化ウインドウは移動しない
              //すでにm_iMaxは更新済み
            }
            m_fvMoving = null;
          } else {
            // While dragging, the dragged window takes the max index, and the icon loop skips it.
            // As a result, the previously maximized window is laid out as an icon until the drop.
            iMaxNew = iMoving;
          }

        }

        //アイコン化
        int iIcon = 0;
        // Icons are numbered consecutively from iXLayout*iYLayout in list order, skipping the
        // maximized window. With a 2x2 grid and windows at indices 0, 1 and 3 where 1 is max,
        // index 0 gets slot 4 and index 3 gets slot 5.
        for (int i = 0 ; i < m_lstFv.Count ; ++i) {
          if (m_lstFv[i] != null && m_fvMoving != m_lstFv[i]) {
            if (i == iMaxNew) {
              m_lstFv[i].applyLayout(-1);
            } else {
              m_lstFv[i].applyLayout(iXLayout * iYLayout + iIcon++);
            }
          }
        }
      } else {
        //以前の状態が最大表示ならば
        if (isWasMax) {
          //ウインドウ位置の復元
          if (iMaxOld < m_lstFv.Count && m_lstFv[iMaxOld] != null && m_lstFv[iMaxOld].state == FormView.State.min) {
            while (m_lstFv.Count < iXLayout * iYLayout) m_lstFv.Add(null);
            // A formerly maximized window that is now minimized is moved to the end of the icon
            // area. The padding first guarantees that the append lands past the grid.
            m_lstFv.Add(m_lstFv[iMaxOld]);
            m_lstFv[iMaxOld] = null;
          }

          // Leaving maximized mode restores every grid window to normal.
          for (int i = 0 ; i < m_lstFv.Count && i < iXLayout * iYLayout ; ++i) {
            if (m_lstFv[i] != null) {
              m_lstFv[i].state = FormView.State.normal;
            }
          }
        }

        if (m_fvMoving == null) {
          // Reconciles slots with window state. Grid windows that are minimized, or marked min,
          // move to the first free icon slot or the end of the list. Icon windows marked normal
          // move to the first empty grid cell.
          if (isFinishArg == false) {//ドラッグ開始時など
            for (int i = 0 ; i < this.lstFv.Count ; ++i) {
              if (m_lstFv[i] == null) continue;
              FormView fv = m_lstFv[i];
              if (i < iXLayout * iYLayout) {
                // A window minimized by the system is restored to Normal and marked min, so that
                // it is shown as an icon by this layout instead.
                if (fv.WindowState == FormWindowState.Minimized) {
                  fv.WindowState = FormWindowState.Normal;
                  fv.state = FormView.State.min;
                }
                if (fv.state == FormView.State.min) {
                  while (m_lstFv.Count < iXLayout * iYLayout) m_lstFv.Add(null);

                  bool isExec = true;
                  for (int j = iXLayout * iYLayout ; j < m_lstFv.Count ; ++j) {
                    if (m_lstFv[j] == null) {
                      m_lstFv[j] = fv;
                      isExec = false;
                      break;
                    }
                  }
                  if (isExec) m_lstFv.Add(fv);

                  m_lstFv[i] = null;
                }
              } else {
                if (FormView.State.normal == fv.state) {
                  bool isExec = true;
                  for (int j = 0 ; j < iXLayout * iYLayout ; ++j) {
                    if (m_lstFv[j] == null) {
                      m_lstFv[j] = m_lstFv[i];
                      m_lstFv[i] = null;
                      isExec = false;
                      break;
                    }
                  }
                  if (isExec) {
                    FormView fvTmp1 = m_lstFv[0];
                    FormView fvTmp2 = m_lstFv[i];
                    m_lstFv[0] = fvTmp1;
                    m_lstFv[i] = fvTmp2;
                  }
                  squeezeIcon();
                }
              }
            }
          }
        }

        if (m_fvMoving != null) {
          if (isFinishArg) {//ドラッグ終了直前
            // On drop, the dragged window swaps with whatever sits at the target slot. If the
            // target holds null, the dragged window's old slot is left empty, for example a grid
            // cell vacated by dragging into the icon area.
            int iMoving = m_lstFv.FindIndex(m_fvMoving.Equals);
            int iPosTo = getIPosMovingTo();

            while (m_lstFv.Count < iPosTo + 1) m_lstFv.Add(null);

            if (0 <= iMoving && 0 <= iPosTo) {
              FormView fv1 = m_lstFv[iMoving];
              FormView fv2 = m_lstFv[iPosTo];
              m_lstFv[iMoving] = fv2;
              m_lstFv[iPosTo] = fv1;
            } else {
              //ウインドウ外ドラッグなど
            }
            m_fvMoving = null;
            squeezeIcon();
          } else {//ドラッグ開始からずっと
          }
        }

        // The dragged window is not re-laid during a drag, so it stays where the user is moving
        // it.
        calcSz();
        for (int i = 0 ; i < this.lstFv.Count ; ++i) {
          if (m_lstFv[i] != null) {
            if (isFinishArg == true || m_fvMoving != m_lstFv[i]) {
              m_lstFv[i].applyLayout(-3);
            }
          }
        }
      }
    }

    /*===========================================*/
    /*          使い方と役割                     */
    /*===========================================*/
    /*
     使い方：
       FormView.cs のコード「m_fvMdi.movingFv(this);」箇所を参考とせよ。

     役割：
       ドラッグ中のウインドウの移動先位置を求める。
    */
    private int getIPosMovingTo() {
      #region
      // Converts the dragged window's top-left corner to a slot index by rounding to the nearest
      // cell.
      if (m_fvMoving == null) return -1;

      int iX = 0;
      int iY = 0;
      if (menuWndLayIconRight.Checked) {
        // A column equal to iXLayout means the right icon column. For example, with iXLayout=2 and
        // a child width of 400, Left=820 gives round(2.05)=2, which selects the icon area.
        iX = (int)Math.Round(m_fvMoving.Left / (double)szChild.Width);
        if (iX < 0) {
          //左外側
          iX = 0;
        } else if (iXLayout < iX) {
          //右外側
          iX = iXLayout;
        }

        if (iX == iXLayout) {
          //右アイコン窓内

          iY = (int)Math.Round(m_fvMoving.Top / (double)szMin.Height);
          // Only the lower bound is clamped, so a drop below the last icon can give an index past
          // the current list end.
          if (iY < 0) iY = 0;
          int iPos = iXLayout * iYLayout + iY;
          return iPos;
        } else {
          //通常窓内

          iY = (int)Math.Round(m_fvMoving.Top / (double)szChild.Height);
          if (iY < 0) {
            //上外側
            iY = 0;
          } else if (iYLayout <= iY) {
            //下外側
            iY = iYLayout - 1;
          }

          int iPos = iXLayout * iY + iX;
          return iPos;
        }
      } else {
        // Mirrors the right-icon case with the axes swapped: a row equal to iYLayout means the
        // bottom icon row.
        iY = (int)Math.Round(m_fvMoving.Top / (double)szChild.Height);
        if (iY < 0) {
          //上外側
          iY = 0;
        } else if (iYLayout < iY) {
          //下外側
          iY = iYLayout;
        }

        if (iY == iYLayout) {
          //下アイコン窓内

          iX = (int)Math.Round(m_fvMoving.Left / (double)szMin.Width);
          if (iX < 0) iX = 0;
          int iPos = iXLayout * iYLayout + iX;
          return iPos;
        } else {
          //通常窓内

          iX = (int)Math.Round(m_fvMoving.Left / (double)szChild.Width);
          if (iX < 0) {
            //左外側
            iX = 0;
          } else if (iXLayout <= iX) {
            //右外側
            iX = iXLayout - 1;
          }

          int iPos = iXLayout * iY + iX;
          return iPos;
        }
      }
      #endregion
    }
    /// <summary>
    /// During a drag, the window whose slot is the drop target reports the dragged window's current
    /// index instead of its own. This lets callers preview the swap that the drop will perform.
    /// </summary>
    public int getIPosByFv(FormView fvArg) {
      if (m_lstFv == null) return -1;
      int iPos = m_lstFv.FindIndex(fvArg.Equals);

      int iPosMovingTo = getIPosMovingTo();

      if (0 <= iPos && 0 <= iPosMovingTo && iPos == iPosMovingTo) {//ドラッグ中に他窓に重なると、被せた窓と入れ替わる
        return m_lstFv.FindIndex(m_fvMoving.Equals);
      }

      return iPos;
    }
    public FormView.State getStateByIPos(int iPosArg) {
      // Negative positions also count as min.
      if (0 <= iPosArg && iPosArg < iXLayout * iYLayout) {
        return FormView.State.normal;
      } else {
        return FormView.State.min;
      }
    }
    public System.Drawing.Rectangle getRectByIPos(int iPosArg) {
      #region
      // Grid example: with iXLayout=3, position 5 gives iX=2 and iY=1, so the cell at (2*width,
      // 1*height).
      if (iPosArg < 0) return System.Drawing.Rectangle.Empty;

      int iX = 0;
      int iY = 0;

      if (iPosArg < iXLayout * iYLayout) {
        iX = iPosArg % iXLayout;
        iY = (iPosArg - iX) / iXLayout;

        return new System.Drawing.Rectangle(szChild.Width * iX, szChild.Height * iY, szChild.Width, szChild.Height);
      }

      //アイコン位置
      int iPos = iPosArg - iXLayout * iYLayout;

      // Right icons fill downward in columns of iMinRows. iX is still 0 here, so the column is
      // iPos / iMinRows. Columns are offset from the client's right edge so that all iMinCols of
      // them fit; for example, iMinCols=1 and iPos=2 give x = width - szMin.Width and y =
      // 2*szMin.Height.
      if (menuWndLayIconRight.Checked) {
        iY = iPos % iMinRows;
        iX = (iPos - iX) / iMinRows;

        int iiX = mc.ClientSize.Width - (szMin.Width * (iMinCols - iX));
        int iiY = szMin.Height * iY;
        return new System.Drawing.Rectangle(iiX, iiY, szMin.Width, szMin.Height);
      } else {
        // Bottom icons fill across in rows of iMinCols. iY is still 0, so the row is iPos /
        // iMinCols, and the rows are anchored to the client's bottom edge.
        iX = iPos % iMinCols;
        iY = (iPos - iY) / iMinCols;

        int iiY = mc.ClientSize.Height - (szMin.Height * (iMinRows - iY));
        int iiX = szMin.Width * iX;
        return new System.Drawing.Rectangle(iiX, iiY, szMin.Width, szMin.Height);
      }
      #endregion
    }

    /*===========================================*/
    /*          使い方と役割                     */
    /*===========================================*/
    /*
     使い方：
      FormView.cs の「fv.Moving += delegate」処理を参照
     役割：
      外部クラスから ドラッグ状態を FormView にかけられる様にした

    */
    public void movingFv(FormView fvArg) {
      m_fvMoving = fvArg;
      // Records the dragged window and re-lays the others without finishing the drag; the drop
      // itself is applied by a later arrangeFv(true).
      arrangeFv(false);
    }

    /****************************/
    /*   ウインドウ配置法変更   */
    /****************************/
    /* フォーム自動再配置 */
    private void updateFvSizeStyle() {
      foreach (FormView fvTmp in aFv) {
        fvTmp.applyLayout(-3);
      }
    }
    /// <summary>
    /// Keeps the bar-custom menu item enabled only in auto layout, even when the value does not
    /// change. Turning auto layout on also triggers an immediate arrangement.
    /// </summary>
    public bool isAutoLayout {
      set {
        menuWndBarCustom.Enabled = value;

        if (menuWndLayAuto.Checked == value) return;

        menuWndLayAuto.Checked = value;
        updateFvSizeStyle();

        if (isAutoLayout) arrangeFv(false);
      }
      get {
        return menuWndLayAuto.Checked;
      }
    }
    private void menuWndLayAuto_Click(object sender, EventArgs e) {
      try {
        isAutoLayout = !isAutoLayout;
        appSetting.isAutoLayout = isAutoLayout;
        appSetting.Save();
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
    }

    /* 自動アイコンバー調整制御 */
    private void menuWndBarCustom_Click(object sender, EventArgs e) {
      try {
        appSetting.isViewBarCustom = menuWndBarCustom.Checked;
        appSetting.Save();

        updateFvSizeStyle();
        if (isAutoLayout) arrangeFv(false);
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
    }
    
    /* アイコンバー_色 */
    private void updateWndCol() {
      // Only the active MDI child gets the active bar colour; all other views get the inactive
      // one.
      FormView fvActive = ActiveMdiChild as FormView;

      foreach (FormView fvTmp in aFv) {
        if (fvTmp == fvActive) fvTmp.BackColor = appSetting.colViewBarActive;
        else fvTmp.BackColor = appSetting.colViewBarInactive;
      }
    }
    private void menuWndBarActiveCol_Click(object sender, EventArgs e) {
      try {
        ColorDialog dlg = new ColorDialog();
        dlg.Color = appSetting.colViewBarActive;
        if (DialogResult.OK != dlg.ShowDialog(this)) {
          dlg.Dispose();
          return;
        }
        appSetting.colViewBarActive = dlg.Color;

        updateWndCol();
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
    }
    private void menuWndBarInactiveCol_Click(object sender, EventArgs e) {
      try {
        try {
          ColorDialog dlg = new ColorDialog();
          dlg.Color = appSetting.colViewBarInactive;
          if (DialogResult.OK != dlg.ShowDialog(this)) {
            dlg.Dispose();
            return;
          }
          appSetting.colViewBarInactive = dlg.Color;

          updateWndCol();
        } catch (Exception ex) {
          misc.Share.errMsgBox(this, ex);
          return;
        }
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
    }

    /*==============*/
    /* ウインドウ追加・削除・更新 */
    /*==============*/
    private void mdiClient_ControlAddedOrRemoved() {
      // Snapshots the previous window set before rebuilding the dictionary from MdiChildren.
      // Comparing the two finds closed and new windows. If two children share an iViewNo, only the
      // first one seen is kept.
      FormView[] aFvOld = new FormView[m_dicFvByViewNo.Count];
      m_dicFvByViewNo.Values.CopyTo(aFvOld, 0);
      m_dicFvByViewNo.Clear();

      foreach (Form frmTmp in this.MdiChildren) {
        FormView fvTmp = frmTmp as FormView;

        if (fvTmp != null) {
          if (!m_dicFvByViewNo.ContainsKey(fvTmp.iViewNo)) {
            m_dicFvByViewNo.Add(fvTmp.iViewNo, fvTmp);
          }
        }
      }

      for (int i = 0 ; i < aFvOld.Length ; ++i) {
        FormView fvSand = aFvOld[i];
        // Slots of closed windows are cleared, and trailing nulls are trimmed so the list does not
        // grow past its last window.
        if (!m_dicFvByViewNo.ContainsValue(aFvOld[i])) {
          for (int j = 0 ; j < m_lstFv.Count ; ++j) {
            if (m_lstFv[j] == fvSand) m_lstFv[j] = null;
          }
          while (0 < m_lstFv.Count && m_lstFv[m_lstFv.Count - 1] == null) m_lstFv.RemoveAt(m_lstFv.Count - 1);
        }
      }

      foreach (FormView fvTmp in m_dicFvByViewNo.Values) {
        if (fvTmp == null) continue;
        // A new window fills the first empty slot anywhere in the list, grid or icon, and is
        // appended only when there is none.
        if (System.Array.Find(aFvOld, fvTmp.Equals) == null) {
          #region
          bool isExec = true;
          for (int i = 0 ; i < m_lstFv.Count ; ++i) {
            if (m_lstFv[i] == null) {
              m_lstFv[i] = fvTmp;
              isExec = false;
              break;
            }
          }

          if (isExec) m_lstFv.Add(fvTmp);
          #endregion
        }
      }

      squeezeIcon();

      if (isAutoLayout) arrangeFv(false);
      aFvOld = null;
      System.GC.Collect();
    }
    /// <summary>
    /// Errors during bookkeeping are swallowed, so adding or removing a control never raises from
    /// this event.
    /// </summary>
    private void mdiClient_ControlAdded(object sender, ControlEventArgs e) {
      #region
      try {
        mdiClient_ControlAddedOrRemoved();
      } catch (Exception) {
      }
      #endregion
    }
    private void mdiClient_ControlRemoved(object sender, ControlEventArgs e) {
      #region
      try {
        mdiClient_ControlAddedOrRemoved();
      } catch (Exception) {
      }
      #endregion
    }

    /*================================*/
    /* ウインドウ配置_アイコンウインドウ列数 */
    /*================================*/
    private void updateMenuRows() {
      #region
      menuWndLayRows1.Checked = false;
      menuWndLayRows2.Checked = false;
      menuWndLayRows3.Checked = false;
      menuWndLayRows4.Checked = false;
      menuWndLayRows5.Checked = false;
      menuWndLayRows6.Checked = false;
      menuWndLayRows7.Checked = false;
      menuWndLayRows8.Checked = false;

      // Values outside 1 to 8 leave every row item unchecked.
      switch (m_iYLayout) {
      case 1:
        menuWndLayRows1.Checked = true;
        break;
      case 2:
        menuWndLayRows2.Checked = true;
        break;
      case 3:
        menuWndLayRows3.Checked = true;
        break;
      case 4:
        menuWndLayRows4.Checked = true;
        break;
      case 5:
        menuWndLayRows5.Checked = true;
        break;
      case 6:
        menuWndLayRows6.Checked = true;
        break;
      case 7:
        menuWndLayRows7.Checked = true;
        break;
      case 8:
        menuWndLayRows8.Checked = true;
        break;
      }
      #endregion
    }
    private void updateMenuColumns() {
      #region
      menuWndLayColumns1.Checked = false;
      menuWndLayColumns2.Checked = false;
      menuWndLayColumns3.Checked = false;
      menuWndLayColumns4.Checked = false;
      menuWndLayColumns5.Checked = false;
      menuWndLayColumns6.Checked = false;
      menuWndLayColumns7.Checked = false;
      menuWndLayColumns8.Checked = false;

      switch (m_iXLayout) {
      case 1:
        menuWndLayColumns1.Checked = true;
        break;
      case 2:
        menuWndLayColumns2.Checked = true;
        break;
      case 3:
        menuWndLayColumns3.Checked = true;
        break;
      case 4:
        menuWndLayColumns4.Checked = true;
        break;
      case 5:
        menuWndLayColumns5.Checked = true;
        break;
      case 6:
        menuWndLayColumns6.Checked = true;
        break;
      case 7:
        menuWndLayColumns7.Checked = true;
        break;
      case 8:
        menuWndLayColumns8.Checked = true;
        break;
      }
      #endregion
    }
    private void saveAndApplyRows(int iArg) {
      // The grid size is set before any arrangement, since arrangeFv and the slot boundaries read
      // it. Setting isAutoLayout arranges only when it changes, so arrangeFv is called again
      // explicitly.
      m_iYLayout = iArg;
      isAutoLayout = true;
      arrangeFv(false);
      appSetting.iYLayout = m_iYLayout;
      appSetting.Save();
    }
    private void menuWndLayRows1_Click(object sender, EventArgs e) {
      try {
        saveAndApplyRows(1);
        updateMenuRows();
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
    }
    private void menuWndLayRows2_Click(object sender, EventArgs e) {
      try {
        saveAndApplyRows(2);
        updateMenuRows();
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
    }
    private void menuWndLayRows3_Click(object sender, EventArgs e) {
      try {
        saveAndApplyRows(3);
        updateMenuRows();
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
    }
    private void menuWndLayRows4_Click(object sender, EventArgs e) {
      try {
        saveAndApplyRows(4);
        updateMenuRows();
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
    }
    private void menuWndLayRows5_Click(object sender, EventArgs e) {
      try {
        saveAndApplyRows(5);
        updateMenuRows();
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
    }
    private void menuWndLayRows6_Click(object sender, EventArgs e) {
      try {
        saveAndApplyRows(6);
        updateMenuRows();
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
    }
    private void menuWndLayRows7_Click(object sender, EventArgs e) {
      try {
        saveAndApplyRows(7);
        updateMenuRows();
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
    }
    private void menuWndLayRows8_Click(object sender, EventArgs e) {
      try {
        saveAndApplyRows(8);
        updateMenuRows();
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
    }
    private void saveAndApplyColumns(int iArg) {
      m_iXLayout = iArg;
      isAutoLayout = true;
      arrangeFv(false);
      appSetting.iXLayout = m_iXLayout;
      appSetting.Save();
    }
    private void menuWndLayColumns1_Click(object sender, EventArgs e) {
      try {
        saveAndApplyColumns(1);
        updateMenuColumns();
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
    }
    private void menuWndLayColumns2_Click(object sender, EventArgs e) {
      try {
        saveAndApplyColumns(2);
        updateMenuColumns();
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
    }
    private void menuWndLayColumns3_Click(object sender, EventArgs e) {
      try {
        saveAndApplyColumns(3);
        updateMenuColumns();
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
    }
    private void menuWndLayColumns4_Click(object sender, EventArgs e) {
      try {
        saveAndApplyColumns(4);
        updateMenuColumns();
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
    }
    private void menuWndLayColumns5_Click(object sender, EventArgs e) {
      try {
        saveAndApplyColumns(5);
        updateMenuColumns();
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
    }
    private void menuWndLayColumns6_Click(object sender, EventArgs e) {
      try {
        saveAndApplyColumns(6);
        updateMenuColumns();
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
    }
    private void menuWndLayColumns7_Click(object sender, EventArgs e) {
      try {
        saveAndApplyColumns(7);
        updateMenuColumns();
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
    }
    private void menuWndLayColumns8_Click(object sender, EventArgs e) {
      try {
        saveAndApplyColumns(8);
        updateMenuColumns();
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
    }

    /*==================*/
    /*  ウインドウ配置_アイコン配置  */
    /*==================*/
    private void setILayIcon(int iArg) {
      menuWndLayIconRight.Checked = false;
      menuWndLayIconBottom.Checked = false;

      // Any value other than 2 shows the icons on the right, but iArg is stored unchanged. Callers
      // are responsible for calling Save.
      switch (iArg) {
      case 2:
        menuWndLayIconBottom.Checked = true;
        break;
      default:
        menuWndLayIconRight.Checked = true;
        break;
      }

      appSetting.iLayIcon = iArg;
    }
    private void menuWndLayIconRight_Click(object sender, EventArgs e) {
      try {
        setILayIcon(1);
        isAutoLayout = true;
        arrangeFv(false);
        appSetting.Save();
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
    }
    private void menuWndLayIconBottom_Click(object sender, EventArgs e) {
      try {
        setILayIcon(2);
        isAutoLayout = true;
        arrangeFv(false);
        appSetting.Save();
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
    }

    /*==========================*/
    /*  ウインドウ管理_すべて閉じる  */
    /*==========================*/
    private void closeAllWnd() {
      // The loop works on a copy because mdiClient_ControlAddedOrRemoved clears and rebuilds
      // m_dicFvByViewNo. Each close is wrapped separately, so one failure does not stop the rest.
      FormView[] aFv = new FormView[m_dicFvByViewNo.Count];
      m_dicFvByViewNo.Values.CopyTo(aFv, 0);

      for (int i = 0 ; i < aFv.Length ; ++i) {
        try {
          aFv[i].Close();
          aFv[i].Dispose();
          aFv[i] = null;
        } catch (Exception) {
        }
      }
    }
    private void menuWndCloseAll_Click(object sender, EventArgs e) {
      try {
        closeAllWnd();
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
    }
    private void menuWndCascade_Click(object sender, EventArgs e) {
      LayoutMdi(MdiLayout.Cascade);
    }
    private void menuWndTileVertical_Click(object sender, EventArgs e) {
      LayoutMdi(MdiLayout.TileVertical);
    }
    private void menuWndTileHorizontal_Click(object sender, EventArgs e) {
      LayoutMdi(MdiLayout.TileHorizontal);
    }
    private void menuWndIcon_Click(object sender, EventArgs e) {
      LayoutMdi(MdiLayout.ArrangeIcons);
    }

    /*==========================*/
    /*  ウインドウ管理_タイトルバー  */
    /*==========================*/
    private void menuWndTitleTide_Click(object sender, EventArgs e) {
      #region
      try {
        appSetting.isMdiBarHideOnMax = menuWndTitleHide.Checked;
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
      #endregion
    }

    /*==============================*/
    /* 背景_色 */
    /*==============================*/
    private void mc_Paint(object sender, PaintEventArgs e) {
      #region
      if (m_bmpWndBg == null) return;
      if (mc == null) return;
      // The background bitmap is stretched over the whole client area.
      e.Graphics.DrawImage(m_bmpWndBg, mc.ClientRectangle);//背景
      #endregion
    }
    private void mc_Resize(object sender, EventArgs e) {
      #region
      if (m_bmpWndBg == null) return;
      if (mc == null) return;
      // Repaints after a resize so the stretched bitmap is redrawn at the new size.
      mc.Invalidate();
      #endregion
    }
    /// <summary>
    /// Returns true when the path is unusable, i.e. null, empty, or a missing file. An unreadable
    /// image makes the Bitmap constructor throw, which reaches the caller's catch.
    /// </summary>
    private bool applyImg(string strArg) {
      #region
      if (strArg == null || strArg.Length < 1) return true;
      if (!File.Exists(strArg)) return true;

      Bitmap bmpTmp = new Bitmap(strArg);
      if (bmpTmp == null) return true;//ファイル情報が入っていない
      // The clone is kept and the file-loaded bitmap is disposed.
      m_bmpWndBg = (Bitmap)bmpTmp.Clone();

      bmpTmp.Dispose();
      mc.Invalidate();
      menuWndBgCol.Checked = false;
      menuWndBgPict.Checked = true;

      appSetting.isWndBgPict = true;
      appSetting.strImgWndBg = strArg;
      appSetting.Save();

      return false;
      #endregion
    }
    private void setWndBg(System.Drawing.Color colArg) {
      #region
      mc.BackColor = colArg;
      // Clearing the bitmap makes mc_Paint return early, so BackColor is what shows.
      m_bmpWndBg = null;
      menuWndBgCol.Checked = true;
      menuWndBgPict.Checked = false;
      appSetting.isWndBgPict = false;
      appSetting.colWndBg = colArg;
      appSetting.Save();
      #endregion
    }
    private void menuWndBgCol_Click(object sender, EventArgs e) {
      #region
      try {
        ColorDialog dlg = new ColorDialog();
        dlg.Color = appSetting.colWndBg;
        if (DialogResult.OK != dlg.ShowDialog(this)) {
          dlg.Dispose();
          return;
        }

        setWndBg(dlg.Color);
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
      #endregion
    }
    private void menuWndBgPict_Click(object sender, EventArgs e) {
      #region
      try {
        OpenFileDialog dlg = new OpenFileDialog();
        dlg.FileName = appSetting.strImgWndBg;
        if (DialogResult.OK != dlg.ShowDialog(this)) {
          dlg.Dispose();
          return;
        }

        bool isInvalid = applyImg(dlg.FileName);
        // A rejected file falls back to the stored background colour.
        if (isInvalid) {
          MessageBox.Show(this, FormMdi_str.menuWndBgPict_Click_Invalid);
          setWndBg(appSetting.colWndBg);
        }
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
      #endregion
    }
    private void applyBarFont(System.Drawing.Font fontArg) {
      lblStatus.Font      = fontArg;
      lblSpring.Font      = fontArg;

      lblDragSetting.Font = fontArg;

      lblLeft.Font        = fontArg;
      lblLtDrag.Font      = fontArg;
      lblSplitLM.Font     = fontArg;
      lblMid.Font         = fontArg;
      lblMidDrag.Font     = fontArg;
      lblSplitMR.Font     = fontArg;
      lblRight.Font       = fontArg;
      lblRtDrag.Font      = fontArg;
      lblSplitRB.Font     = fontArg;
      lblLeftRight.Font   = fontArg;
      lblLtRtDrag.Font    = fontArg;
    }
    private void menuWndStatusFont_Click(object sender, EventArgs e) {
      #region
      try {
        FontDialog dlg = new FontDialog();
        dlg.Font = appSetting.fontBar;
        if (DialogResult.OK != dlg.ShowDialog(this)) {
          dlg.Dispose();
          return;
        }
        appSetting.fontBar = dlg.Font;

        applyBarFont(dlg.Font);
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
      #endregion
    }

    /*==================*/
    /* ウインドウ配置_画像再生ウインドウ */
    /*==================*/
    private void openPlayWnd() {
      // A new play window is created only when none exists or the old one is disposed; otherwise
      // the same one is re-shown.
      if (frmPlay == null || frmPlay.IsDisposed) {
        this.frmPlay = new FormPlay(this);
      }
      frmPlay.TopMost = this.TopMost;

      frmPlay.Show();
      frmPlay.Activate();

      menuWndPlay.Checked = true;
      appSetting.isWndPlay = true;
      appSetting.Save();
    }
    private void closePlayWnd() {
      // Only drops the reference and saves the setting. Closing the window is done by the menu
      // handler before it calls this.
      frmPlay = null;

      menuWndPlay.Checked = false;
      appSetting.isWndPlay = false;
      appSetting.Save();
    }
    public bool isMenuWndPlay {
      set {
        if (value) openPlayWnd();
        else closePlayWnd();
      }
      get {
        return menuWndPlay.Checked;
      }
    }
    private void menuWndPlay_Click(object sender, EventArgs e) {
      #region
      try {
        if (menuWndPlay.Checked) {
          openPlayWnd();
        } else {
          // The window is closed and disposed before the reference is dropped in closePlayWnd.
          if (frmPlay != null && !frmPlay.IsDisposed) {
            frmPlay.Close();
            frmPlay.Dispose();
          }
          closePlayWnd();
        }
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
      #endregion
    }

    /*==================*/
    /* ウインドウ配置_ウィンドウ配置_バー欄 */
    /*==================*/
    private void menuWndClock_Click(object sender, EventArgs e) {
      try {
        appSetting.isWndClock = menuWndClock.Checked;
        appSetting.Save();

        updateTitleReal(null);
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
    }
    private void menuWndMemory_Click(object sender, EventArgs e) {
      try {
        appSetting.isWndMemory = menuWndMemory.Checked;
        appSetting.Save();

        updateTitleReal(null);
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
    }
    private void setWndTop(bool isArg) {
      menuWndTop.Checked = isArg;
      // The two top-most menu items are kept in step, and the flag is applied to this form and to
      // every view.
      menuNotifyTop.Checked = isArg;
      appSetting.isWndTop = menuWndTop.Checked;
      this.TopMost = menuWndTop.Checked;
      foreach (FormView fv in aFv) {
        fv.TopMost = menuWndTop.Checked;
      }

      appSetting.Save();
    }
    private void menuWndTop_Click(object sender, EventArgs e) {
      try {
        setWndTop(menuWndTop.Checked);
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
    }

    /////////////
    //  初期設定  //
    /////////////
    /*=============*/
    /* ドラッグ初期設定 */
    /*=============*/
    public void presetDrag() {
      //利用者の設定を読み込む
      dcm_setting.FormDragSetting fds = new dcm_setting.FormDragSetting(m_dragSetting);
      fds.TopMost = TopMost;
      if (DialogResult.OK != fds.ShowDialog(this)) {
        fds.Dispose();
        return;
      }
      // The ini string is read from m_dragSetting itself after OK; nothing is copied back from the
      // dialog.
      string strNewIni = m_dragSetting.ToString();

      appSetting.strIniViewDragList = strNewIni;
      appSetting.Save();
    }
    private void menuIniViewDrag_Click(object sender, EventArgs e) {
      try {
        presetDrag();
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
    }

    /*=============*/
    /* ホイール初期設定 */
    /*=============*/
    public void presetWheel() {
      //利用者の設定を読み込む
      dcm_setting.FormWheelSetting fvset = new dcm_setting.FormWheelSetting(m_wheelSetting);
      fvset.TopMost = TopMost;
      if (DialogResult.OK != fvset.ShowDialog(this)) {
        fvset.Dispose();
        return;
      }
      string strNewIni = m_wheelSetting.ToString();

      appSetting.strIniViewWheelList = strNewIni;
      appSetting.Save();
    }
    private void menuIniViewWheel_Click(object sender, EventArgs e) {
      try {
        presetWheel();
      } catch (Exception ex) {
        misc.Share.errMsgBox(this, ex);
      }
    }
    public void presetWlww(string strModArg) {
      //利用者の設定を読み込む
      dcm_setting.FormWlwwPreset fvset = new dcm_setting.FormWlwwPreset(FormMdi_str._VIEWER_NAME);
      fvset.TopMost = TopMost;
      // The dialog edits a duplicate, so cancelling leaves m_wlwwSetting unchanged. On OK, the
      // dialog's object replaces it.
      fvset.wlwwSetting = m_wlwwSetting.duplicateData();
      fvset.strModCur = strModArg;
      if (DialogResult.OK != fvset.ShowDialog()) {
        fvset.Dispose();
        return;
      }
      this.m_wlwwSetting = fvset.wlwwSetting;

      fvset.Dispose();

      string strNewIni = m_wlwwSetting.ToString();

      appSetting.strIniViewWlwwList = strNewIni;
      appSetting.Save();

      // Each view rebuilds its wlww menus so that they list the new presets.
      foreach (FormView fvTmp in aFv) {
        fvTmp.updateMenuWlww();
        fvTmp.updateMenuWlwwFu();
      }
    }
  }
}
