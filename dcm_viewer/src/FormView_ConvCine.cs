/*
 * Exports the slices of a view column as new DICOM files or images, and holds the view's layout,
 * gamma, cine playback and drawing setup. saveCol walks the current column, keeps a sliding slab
 * of neighbouring slices in memory, and hands each slice to saveSliceIntoDf or
 * saveSliceAsImgInOrgSize while tallying failures. saveSliceIntoDf edits a duplicate of the
 * slice's dcmFile according to the m_..._Conv fields and saves it under m_strODir_Conv. Cine ticks
 * from a form-marshalled timer start a worker thread that steps the slice by m_iStepCine; a step
 * of zero means stopped.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using coor;
using dcm_lib;
using dcm_setting;
using dmy_dx;
using misc;
using img_prinerix;
using my_dx;
using path_scr;
using wlww_editor;

namespace dcm_viewer
{
  public partial class FormView : Form
  {
    #region conv

    /// <summary>
    /// Save image of a "slice" as a dicom file in an image size. 
    /// </summary>
    bool saveSliceIntoDf( dcm_lib.dcmSlice2 sliceArg )
    {
      // Returns false on success and true on failure. Each failure path shows a message box, or
      // the shared error box for exceptions, so the caller only counts results. All edits go to
      // the copy made below and never to sliceArg.df itself.
      try {
        if (sliceArg == null) {
          throw new ArgumentNullException( "sliceArg" );
        }

        // The source must be in memory before df is read, because saveCol may have moved it out of
        // memory to keep usage inside the slab.
        if ( !sliceArg.isSrcLoaded ) sliceArg.reloadSrc();

        if (sliceArg.df == null) {
          throw new ArgumentNullException("sliceArg.df");
        }

        dcmFile df = sliceArg.df.duplicateData();

        // edit as a multi-frame dcm file.
        if (1 < df.iImgNoCount) {
          // top left.
          Pt3d pt = sliceArg.pt3dTopLeft;
          // The position is joined with backslashes, and each coordinate is rounded to six
          // decimals. For example, (-125.5, -130.25, 40) gives "-125.5\-130.25\40". This runs only
          // for multi-frame sources, which are written as one file per slice.
          if ( pt != null && pt.ad3d != null ) {
            string s = null;
            foreach ( double d in pt.ad3d ) {
              if ( s == null ) s = "";
              else            s += @"\";
              s += Math.Round( (decimal)d, 6 ).ToString();
            }
            // DICOM value lengths are even, so len + len % 2 pads an odd length by one: 17 becomes
            // 18, and 18 stays 18. Every string written below uses the same pattern.
            bString bs = new bString( s.Length + (s.Length % 2), s );
            df.overWriteTag(0x00000020, 0x00000032, bs);
          }

          // shared func groups.
          List<dcmElement> lst = new List<dcmElement>();
          // Matches are gathered first and removed in a second loop, because removing from a List
          // while foreach enumerates it throws InvalidOperationException.
          foreach (dcmElement ele in df.lstElement) {
            // Every element that matches either tag is removed.
            if (ele.lTag == 0x3004000C
                || ele.lTag == 0x00280008  // number of frames.
            )
            {
              lst.Add(ele);
            }
          }
          foreach (dcmElement ele in lst) {
            df.lstElement.Remove(ele);
          }

          // edit sop inst.
          {
            // Appending the slice number gives each slice its own UID, e.g. iNo 3 adds ".3". The
            // header section further down overwrites this tag again with a UID from
            // createNewSopUidFor.
            string strNewInUid = df.strInUid + "." + sliceArg.iNo.ToString();
            bString bsNewInUid = new bString( strNewInUid.Length + (strNewInUid.Length % 2), strNewInUid);
            df.overWriteTag(0x0008, 0x0018, bsNewInUid );
          }

          // change df.strFile
          {
            string strPath = df.strPath;
            string strStem, strExt;
            MyPath.splitPathToStemExt(strPath, out strStem, out strExt);
            // The slice number goes between stem and extension, so the slices of one multi-frame
            // source do not overwrite each other in the output directory.
            string strNewPath = strStem + "." + sliceArg.iNo.ToString() + strExt;
            df.setFileName(strNewPath);
          }
        }
        
        // The returned time is handed back to releaseDcm after saving; the two calls bracket the
        // work on df.
        DateTime dtm = df.captureDcm();
        
        // check forced byte-order or forced ex/im VR.
        FmtDcm fmt = m_isConvFmtDcm_Conv ? m_fmtDcm_Conv : df.fmtDcm;
        // Byte order and VR mode are changed only when a forced format, rotation, mirror or
        // secondary-capture conversion is on. Each setter's true result is treated as failure and
        // aborts with a message.
        if (m_isConvFmtDcm_Conv || m_iSpin_Conv != 0 || m_isMirror_Conv || m_isSc_Conv)
        {
          if (df.setEndian(fmt.isBig)) {
            MessageBox.Show(
              this,
              FormView_str.convCopyDcm_invEndianFailed + "\n" 
              + string.Format(FormMdi_str._FILE, df.strFile) + "\n" + df.strError,
              FormMdi_str._VIEWER_NAME);
            return true;
          }
          // Both explicit formats switch to explicit VR, and implicit little endian switches to
          // implicit VR. Any other fmt value leaves the VR mode unchanged.
          if ((fmt == FmtDcm.exBig) || (fmt == FmtDcm.exLit)) {
            if (df.setExIm(true)) {
              MessageBox.Show(
                this,
                FormView_str.convCopyDcm_invEndianFailed + "\n" 
                + string.Format(FormMdi_str._FILE, df.strFile) + "\n" + df.strError,
                FormMdi_str._VIEWER_NAME);
              return true;
            }
          }
          else if (fmt == FmtDcm.imLit) {
            if (df.setExIm(false)) {
              MessageBox.Show(
                this,
                FormView_str.convCopyDcm_invEndianFailed + "\n"
                + string.Format(FormMdi_str._FILE, df.strFile) + "\n" + df.strError,
                FormMdi_str._VIEWER_NAME);
              return true;
            }
          }
        }

        /// edit file contents.
        /// save apl image to pics.
        Plane pl = m_dv.isFilter ? sliceArg.plFilt : sliceArg.plImg;

        // recalc pl.dRs, dRi.
        double dSuvMagni = 0;
        // SUV conversion rescales the stored values. The factor is pixel-to-SUV of the view's
        // current slice m_slice times 100, so a dPx2Suv of 0.002 gives 0.2, and slope 1 with
        // intercept 0 becomes 0.2 and 0. A factor of zero or below skips this and leaves dSuvMagni
        // at 0, which the window code below checks.
        if (m_isSuv_Conv) {
          dSuvMagni = m_slice.df.dPx2Suv;
          if (0 < dSuvMagni) {
            dSuvMagni *= 100;

            double dRs = sliceArg.df.dRS * dSuvMagni;
            double dRi = sliceArg.df.dRI * dSuvMagni;
            if (pl.setDRsDRi(dRs, dRi)) {
              return true;
            }
            // edit units.
            string strSuv = "cSUVbw";
            bString bsSuv = new bString(strSuv.Length + (strSuv.Length % 2), strSuv);
            // The units tag is only rewritten after the rescale succeeded.
            df.overWriteTag(0x0054, 0x1001, bsSuv);
          }
        }
        // With fusion or secondary capture, the slice is rendered to a bitmap as displayed and
        // written as RGB. The window is then fixed to centre 127.5 and width 255, spanning the 0
        // to 255 range of the rendered values.
        if (m_fvFu != null || m_isSc_Conv) {
          Bitmap bmp = getBmpFromSlice(sliceArg, true, true);
          Plane plNew = new Plane( bmp );
          if (plNew != null) {
            pl = plNew;
            string strWind = "127.5";                         // window center.
            bString bsWind = new bString(strWind.Length + (strWind.Length % 2), strWind);
            df.overWriteTag(0x0028, 0x1050, bsWind);
            string strWind2 = "255";                          // window width.
            bString bsWind2 = new bString(strWind2.Length + (strWind2.Length % 2), strWind2);
            df.overWriteTag(0x0028, 0x1051, bsWind2);

            df.writeAplToImgAll(new Plane [] {pl}, Plane.TypData.RGB, fmt );
          }
        }
        else {
          // Otherwise, the filtered or raw plane chosen above is written with its own data type in
          // format fmt.
          df.writeAplToImgAll(new Plane [] {pl}, pl.typData, fmt );
        }

        // An explicit window from the conversion settings wins. Otherwise, after an SUV rescale,
        // the original window is scaled by the same factor: centre 400 with factor 0.2 becomes 80.
        // Values are rounded to three decimals and replace any window written above.
        if (m_isWlww_Conv) {
          string strWind = Math.Round((decimal)m_wlww_Conv.dWl,3).ToString();
          bString bsWind = new bString(strWind.Length + (strWind.Length % 2), strWind);
          df.overWriteTag( 0x0028, 0x1050, bsWind );
          string strWind2 = Math.Round((decimal)m_wlww_Conv.dWw,3).ToString();
          bString bsWind2 = new bString(strWind2.Length + (strWind2.Length % 2), strWind2);
          df.overWriteTag( 0x0028, 0x1051, bsWind2 );
        }
        else if (0 < dSuvMagni) {
          string strWind = Math.Round((decimal)(sliceArg.df.wlwwOrg.dWl * dSuvMagni),3).ToString();
          bString bsWind = new bString(strWind.Length + (strWind.Length % 2), strWind);
          df.overWriteTag( 0x0028, 0x1050, bsWind );
          string strWind2 = Math.Round((decimal)(sliceArg.df.wlwwOrg.dWw * dSuvMagni),3).ToString();
          bString bsWind2 = new bString(strWind2.Length + (strWind2.Length % 2), strWind2);
          df.overWriteTag( 0x0028, 0x1051, bsWind2 );
        }
        
        // photo-metric inversion.  
        // changing only photo-metric tag has no effect when it writes out. written by dcmFile.writeAplToImg() .
        if (m_isInv_Conv) {
          // Swaps MONOCHROME1 and MONOCHROME2, written with fixed length 12, one more than the 11
          // characters of either name. Any other photometric value leads to an empty string
          // written with that length.
          string strOld = df.getStringAsciiPerOfTag(0x0028, 0x0004);
          string strNew = "";
          if (strOld.ToUpper().StartsWith("MONOCHROME2")) strNew = "MONOCHROME1";
          else if (strOld.ToUpper().StartsWith("MONOCHROME1")) strNew = "MONOCHROME2";
          bString bsNew = new bString(12, strNew);
          df.overWriteTag( 0x0028, 0x0004, bsNew);
        }

        /// edit dicom header.

        // impl uid. // it seems that "1.2.1.3" is already existing but forbidden.
        string strIUid = "1.2.826.0.1.3680043.8.582.3.1";
        // The implementation class UID and version name are stamped with this viewer's own values.
        int iI = strIUid.Length;
        bString bsIUid = new bString(iI + (iI % 2), strIUid);
        df.overWriteTag(0x0002, 0x0012, bsIUid);
        // version.
        int iV = m_str_DCMV_VER.Length;
        bString bsV = new bString(iV + (iV % 2), m_str_DCMV_VER);
        df.overWriteTag(0x0002, 0x0013, bsV);

        // media storage sop inst uid differ.
        string sC = df.getStringAsciiPerOfTag(0x0002, 0x0003);
        // The media storage instance UID is replaced only when it is present and non-empty. The
        // SOP instance and series UIDs below are replaced unconditionally with values the MDI form
        // creates.
        if (sC != null && 0 < sC.Length) {
            string sNewC = m_dv.frmMdi.createNewSopUidFor(sC);
            int iC = sNewC.Length;
            bString bsNewI = new bString(iC + (iC % 2), sNewC);
            df.overWriteTag(0x0002, 0x0003, bsNewI);
        }
        // sop inst uid differ.
        string sI = df.strInUid;
        string sNewI = m_dv.frmMdi.createNewSopUidFor(sI);
        int iNewI = sNewI.Length;
        bString bsNewInstUid = new bString(iNewI + (iNewI % 2), sNewI);
        df.overWriteTag(0x0008, 0x0018, bsNewInstUid);
        // se uid differ.
        string sS = df.strSeUid;
        string sNewS = m_dv.frmMdi.createNewSeUidFor(sS);
        int iNewS = sNewS.Length;
        bString bsNewS = new bString(iNewS + (iNewS % 2), sNewS);
        df.overWriteTag(0x0020, 0x000E, bsNewS);

        // series number.
        string strNewSeNo = (df.iSeries + m_iSeAdd_Conv).ToString();
        int iNewSe = strNewSeNo.Length;
        bString bsNewSe = new bString(iNewSe + (iNewSe % 2), strNewSeNo);
        df.overWriteTag(0x0020, 0x0011, bsNewSe);

        // study id.
        if (m_isChStId_Conv) {
          string sNewId = m_iStId_Conv.ToString();
          int iNewId = sNewId.Length;
          bString bsNewId = new bString(iNewId + (iNewId % 2), sNewId);
          df.overWriteTag(0x0020, 0x0010, bsNewId);
        }
        // study uid.
        if (m_isChStUid_Conv) {
          string sSt = df.strStUid;
          string sNewSt = m_dv.frmMdi.createNewStUidFor(sSt);
          int iNewSt = sNewSt.Length;
          bString bsNewStUid = new bString(iNewSt + (iNewSt % 2), sNewSt);
          df.overWriteTag(0x0020, 0x000D, bsNewStUid);
        }

        // anonymize.
        if (m_isAnony_Conv) {
          // Every element whose actual VR is PN is emptied, plus patient name and ID by tag.
          // Elements are emptied in place rather than removed, so indexing the list while looping
          // is fine.
          for (int i=0; i<df.lstElement.Count; i++) {
            if (df.lstElement[i].vrAct == dcmEleStd.VR.PN        // patient's name.
              || df.lstElement[i].lTag == 0x00100010L       // patient's name.
              || df.lstElement[i].lTag == 0x00100020L       // patient's id.
           ) {
              df.lstElement[i].emptify();
            }
          }
        }
        // remove all private tags
        if (m_isPrivate_Conv) {
          List<dcmElement> lst = new List<dcmElement>();
          foreach (dcmElement ele in df.lstElement) {
            if (ele.isPrivate()) lst.Add(ele);
          }
          foreach (dcmElement ele in lst) {
            df.lstElement.Remove(ele);
          }
        }
        // change patient name.
        if (m_isChPtName_Conv) {
          // Name and ID replacements run after anonymization and private-tag removal, so
          // explicitly set values survive both.
          string str = m_strPtName_Conv;
          int i = str.Length;
          bString bs = new bString(i + (i % 2), str);
          df.overWriteTag(0x0010, 0x0010, bs);
        }
        // change patient id.
        if (m_isChPtId_Conv) {
          string str = m_strPtId_Conv;
          int i = str.Length;
          bString bs = new bString(i + (i % 2), str);
          df.overWriteTag(0x0010, 0x0020, bs);
        }
        string strNPath;
        // The path is plain concatenation, so m_strODir_Conv must already end with a separator.
        // With renaming on, PathCmd.calcPath builds the name from m_lstPCmd and the file's data.
        if (m_isChFilename_Conv) {
          strNPath = m_strODir_Conv + PathCmd.calcPath(
            m_lstPCmd, m_strODir_Conv, "", df.strFile, df );
        }
        else {
          strNPath = m_strODir_Conv + df.strFile;
        }
        df.saveFile( strNPath );

        // destruct the object for disk saving.
        df.releaseDcm(dtm);
        
        return false;
      }
      catch (Exception err) {
        // Any exception, including the null-argument ones thrown above, is shown and reported as
        // failure.
        misc.Share.errMsgBox(this, err);
        return true;
      }

    }

    void saveCol()
    {
      // m_dd.iIdxAllExport is reset here and advanced once per pass, with the slab refreshed
      // through m_dd after each change. The loop length comes from the first column's list, while
      // slices are read from column m_dv.iIdxCol.
      try {
        bool isErr = false;
        bool isErrThis = false;

        m_dd.iIdxAllExport = 0;     // idx of export src list.
        while (m_dd.iIdxAllExport < m_dd.lstlstSliceAll[0].Count) {
          dcmSlice2 sliceCur = m_dd.lstlstSliceAll[m_dv.iIdxCol][m_dd.iIdxAllExport];
          // Null slices, or slices without a dcmFile, are skipped but still advance the index.
          if ((sliceCur != null) && (sliceCur.df != null)) {
            // The previous slab is kept so that slices leaving the slab have their image and
            // source moved out of memory, following the cache menu options. Slices entering the
            // slab are loaded, which bounds memory during long exports.
            List<dcmSlice2> lstSlabLast = m_dd.lstSliceSlabExport;
            m_dd.updateSlabExport();
            // free memory within slab.
            if ( lstSlabLast != null ) {
              foreach ( dcmSlice2 sl in lstSlabLast ) {
                if ( !m_dd.checkWithinSlab( sl ) ) {
                  sl.saveMemImg(false, menuCacheMemoryImg.Checked);
                  sl.saveMemSrc( menuCacheMemoryDcm.Checked);
                }
              }
            }
            // allocate memory within slab.
            if ( m_dd.lstSliceSlabExport != null ) {
              foreach ( dcmSlice2 sl in m_dd.lstSliceSlabExport ) {
                sl.loadImg();
              }
            }

            // The filter works over the whole column, so the current slice's filtered image is
            // computed and cached before saving.
            if (m_dv.isFilter) {
              calcAndCacheFiltOnMem(sliceCur, m_dd.lstlstSliceAll[m_dv.iIdxCol]);
            }

            if (m_isToImg_Conv) isErrThis = saveSliceAsImgInOrgSize(
              sliceCur, m_dv.iIdxCol, m_strODir_Conv, sliceCur.df.strFile);
            else              isErrThis = saveSliceIntoDf( sliceCur );

            // free memory
            sliceCur.saveMemFilt(false, menuCacheMemoryImg.Checked);

            // isErr records whether any slice failed. The loop stops on the first failure unless
            // m_isIgnoreErr_Conv is set.
            isErr |= isErrThis;

            // break if err.
            if (isErrThis && !m_isIgnoreErr_Conv) break;
          }
          // increment.
          m_dd.iIdxAllExport++;
        } // while

        // free memory within slab.
        m_dd.updateSlabExport();

        // The outcome is only stored in m_strMsg; exceptions in this method go to setErrorMsg
        // instead.
        m_strMsg = isErr ? 
          FormView_str.menuSaveCol_Click_FinishWithErr
          : FormView_str.menuSaveCol_Click_FinishWoErr
          ;
        // Opens the output directory through the shell.
        if (m_isOpenAfter_Conv) Process.Start(m_strODir_Conv);
      }
      catch (Exception err) {
        setErrorMsg("Error: " + err.Message + "\n" + err.StackTrace);
      }
    }
    #endregion conv
    /// <returns> is border style changed or not.
    /// </returns>
    public bool updateStyle()
    {
      // There are three cases. Auto layout with a hidden view bar gives a borderless form with a
      // single border on pbox. Auto layout with the bar shown gives a fixed single form border and
      // no pbox border. Without auto layout, the form is sizable and pbox has no border.
      // Properties are assigned only when they differ, so the result reports a real change.
      bool isChanged = false;

      if (m_dv.frmMdi.isAutoLayout) {
        if (m_dv.frmMdi.isHideViewBar) {
          if (FormBorderStyle != FormBorderStyle.None) {
            FormBorderStyle = FormBorderStyle.None;
            isChanged = true;
          }
          if (pbox.BorderStyle != BorderStyle.FixedSingle) {
            pbox.BorderStyle = BorderStyle.FixedSingle;
            isChanged = true;
          }
        }
        else {  // hide view bar is false.
          if (FormBorderStyle != FormBorderStyle.FixedSingle) {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            isChanged = true;
          }
          if (pbox.BorderStyle != BorderStyle.None) {
            pbox.BorderStyle = BorderStyle.None;
            isChanged = true;
          }
        }
      }
      else {  // auto layout is false.
        if (FormBorderStyle != FormBorderStyle.Sizable) {
          FormBorderStyle = FormBorderStyle.Sizable;
          isChanged = true;
        }
        if (pbox.BorderStyle != BorderStyle.None) {
          pbox.BorderStyle = BorderStyle.None;
          isChanged = true;
        }
      }

      return isChanged;
    }

    /// <param name="iArg">-3:x, 
    ///  -1:fullsize,
    ///    -2:layout pos, 
    /// 0:none, 
    /// 1:upper left, 
    /// 2:up, 
    /// 3:upper right,
    /// 4:left, 
    /// 5:center, 
    /// 6:right, 
    /// 7:lower left, 
    /// 8:down, 
    /// 9:lower right
    /// </param>
    public void applyLayout( int iArg )
    {
      // m_isLayouting marks the size changes below as coming from layout, and is cleared at the
      // end.
      m_isLayouting = true;

      // The original size is kept so that a size change made by layout also triggers adjPboxSize,
      // even if updateStyle changed nothing.
      Size szOrg = this.Size;

      if (m_dv.frmMdi.isAutoLayout) {
        Rectangle rc;

        // Values below -2 ask the MDI parent for this form's own slot and remember it. -2 reuses
        // the stored m_iLayout, and -1 fills szMax from the origin in max state. Any other value,
        // including 0, becomes the new slot.
        if (iArg < -2 ) {
          int iI =  m_dv.frmMdi.getIPosByFv(this);
          m_iLayout = iI;
          rc = m_dv.frmMdi.getRectByIPos(iI);
          m_state = m_dv.frmMdi.getStateByIPos(iI);
        }
        else if (-2 == iArg) {
          rc = m_dv.frmMdi.getRectByIPos(m_iLayout);
          m_state = m_dv.frmMdi.getStateByIPos(m_iLayout);
        }
        else if (-1 == iArg) {
          rc = new Rectangle(new Point(0,0), m_dv.frmMdi.szMax);
          m_state = State.max;
        }
        else {
          m_iLayout = iArg;
          rc = m_dv.frmMdi.getRectByIPos(iArg);
          m_state = m_dv.frmMdi.getStateByIPos(iArg);
        }

        // The state drives the caption buttons and the m_dx area width. Minimized views force a
        // width of 100 with isArea1Px false, while max and normal restore the saved m_iArea1Wid
        // and m_isArea1Px.
        switch (m_state) {
        case State.min:
          MinimizeBox = false;
          pboxMin.Visible = false;
          if (m_dv.frmMdi.isMax) {
            pboxMax.Image = dcm_viewer.Properties.Resources.maxBox;
          }
          else {
            pboxMax.Image = dcm_viewer.Properties.Resources.norBox;
          }
          m_dx.iArea1Wid = 100;
          m_dx.isArea1Px = false;
          break;
        case State.max:
          MinimizeBox = false;
          pboxMin.Visible = true;
          pboxMax.Image = dcm_viewer.Properties.Resources.norBox;
          m_dx.iArea1Wid = m_iArea1Wid;
          m_dx.isArea1Px = m_isArea1Px;
          break;
        case State.normal:
          MinimizeBox = true;
          pboxMin.Visible = true;
          pboxMax.Image = dcm_viewer.Properties.Resources.maxBox;
          m_dx.iArea1Wid = m_iArea1Wid;
          m_dx.isArea1Px = m_isArea1Px;
          break;
        }

        // SetBounds is called only when the size differs; otherwise the form is just moved.
        if ( rc.Size != this.Size ) {
          this.SetBounds( rc.X, rc.Y, rc.Width, rc.Height );
        }
        else {
          this.Location = rc.Location;
        }
      }

      // without title bar the size varies on minimized.
      if (updateStyle() || szOrg != this.Size) {adjPboxSize();}

      m_isLayouting = false;
    }
     
    #region gam.

    public void setGammaMdi()
    {
      // m_gam takes the MDI parent's gamma object, and the menu marks show the MDI source.
      menuGammaMdi.Checked = true;
      menuGammaCustom.Checked = false;

      m_gam = m_dv.frmMdi.gamma;

      redraw(true);
    }

    public void setGammaCustom()
    {
      // Switching to custom replaces m_gam with what duplicate() returns for the current gamma, so
      // later edits are applied to that object.
      menuGammaMdi.Checked = false;
      menuGammaCustom.Checked = true;

      // it makes custom gamma.
      m_gam = m_gam.duplicate();

      redraw(true);
    }

    public void applyGam( Gamma gamArg )
    { applyGam( gamArg, true ); } 

    public void applyGam( Gamma gamArg, bool isCheckCustomArg )
    {
      // With false, callers can set a gamma without moving the menu to Custom; the one-argument
      // overload always marks Custom.
      if (isCheckCustomArg) {
        menuGammaMdi.Checked = false;
        menuGammaCustom.Checked = true;
      }

      m_gam = gamArg;
      
      redraw(true);
    }

    public void downloadAndApplyGamma()
    {
      // Only views following the MDI gamma take the parent's value. A null parent gamma is
      // replaced by a new default Gamma, and false keeps the MDI menu check.
      if (!menuGammaMdi.Checked) return;

      Gamma g = m_dv.frmMdi.gamma;
      if (g == null) g = new Gamma();
      applyGam(g, false);
    }

    #endregion gam.

    #region gam2

    public void setFusionGammaMdi()
    {
      // Fusion gamma has three menu states. The MDI and Base setters both take m_dv.frmMdi.gammaFu
      // and differ only in which item is checked.
      menuFusionGammaMdi.Checked =true;
      menuFusionGammaBase.Checked = false;
      menuFusionGammaCustom.Checked = false;

      m_gamFu = m_dv.frmMdi.gammaFu;

      redraw(true);
    }

    public void setFusionGammaBase()
    {
      menuFusionGammaMdi.Checked = false;
      menuFusionGammaBase.Checked = true;
      menuFusionGammaCustom.Checked = false;

      m_gamFu = m_dv.frmMdi.gammaFu;

      redraw(true);
    }

    public void setFusionGammaCustom()
    {
      menuFusionGammaMdi.Checked = false;
      menuFusionGammaBase.Checked = false;
      menuFusionGammaCustom.Checked = true;

      // As with the base gamma, custom mode works on the object duplicate() returns for the
      // current fusion gamma.
      m_gamFu = m_gamFu.duplicate();

      redraw(true);
    }

    public void applyFusionGam( Gamma gamArg )
    { applyFusionGam( gamArg, true ); } 

    public void applyFusionGam( Gamma gamArg, bool isCheckCustomArg )
    {
      if (isCheckCustomArg) {
        menuFusionGammaMdi.Checked = false;
        menuFusionGammaBase.Checked = false;
        menuFusionGammaCustom.Checked = true;
      }

      {
        m_gamFu = gamArg;
        
        redraw(true);
      }
    }

    #endregion gam2

    public State state
    {
      get { return m_state; }
      set
      {
        // Assigning the same state returns early; otherwise the value is only stored.
        if (m_state == value) return;
        m_state = value;
      }
    }

    public bool isActiveMdiChild
    {
      get
      {
        Form frm = m_dv.frmMdi.ActiveMdiChild;
        // True only when the MDI parent's active child is this very form.
        if (frm != null && frm is FormView && (FormView)frm == this) return true;
        else return false;
      }
    }

    public string strDirPath 
    {
      get { return m_dv.strDirPath; }
    }

    /// <summary>
    /// shallow copy.
    /// </summary>
    public DataView.Source src
    {
      get { return m_dv.src; }
    }

    /// <summary>
    /// = iInstanceNoMinus1
    /// </summary>
    public string strCacheDirBase
    {
      // The view number is appended so each view gets its own cache subdirectory: "cache" for view
      // 2 becomes "cache\2".
      set { m_dd.strCacheDir = value + @"\" + m_iViewNo.ToString(); }
    }
    
    /// <summary>
    /// this returns empty or original value.
    /// new created value if empty.
    /// </summary>
    public string strStUid
    {
      get
      {
        // The current slice's UID takes precedence and is cached. A non-null cached value is
        // returned as is; only null makes the MDI form create a new study UID, which is then kept.
        if (m_slice != null)
          m_strStUid = m_slice.strStUid;

        if (m_strStUid != null)
          return m_strStUid;
        else if (m_strStUid != null && 0 < m_strStUid.Length)
          return m_strStUid;
        m_strStUid = m_dv.frmMdi.createNewStUidFor(null);
        return m_strStUid;
      }
    }
    
    /// <summary>
    /// this always returns new value if it's set null or empty.
    /// this returns empty or original value.
    /// if empty, automake new one.
    /// </summary>
    public string strSeUid
    {
      get
      {
        // Same rule as strStUid: a non-null slice or cached value wins, and only null creates and
        // keeps a new series UID.
        if (m_slice != null)
          m_strSeUid = m_slice.strSeUid;

        if (m_strSeUid != null)
          return m_strSeUid;
        else if (m_strSeUid != null && 0 < m_strSeUid.Length)
          return m_strSeUid;
        m_strSeUid = m_dv.frmMdi.createNewSeUidFor(null);
        return m_strSeUid;
      }
    }

    /// <summary>
    /// reconstruct kernel in dicom tag 0x0018,0x1210.
    /// </summary>
    public string strConvKernel
    {
      get
      {
        // Returns null when there is no current slice or it has no dcmFile.
        if (m_slice == null || m_slice.df == null) return null;
        return m_slice.df.strConvKernel;
      }
    }

    /// <summary>
    /// whether or not img_pos and img_ori are implemented in active slice.
    /// </summary>
    public bool is3dAble
    {
      get
      {
        if (m_slice == null) return false;
        return m_slice.is3dAble;
      }
    }

    /// <summary>
    /// currenspond to dicom tag 0x0020,0x0032.
    /// </summary>
    public Pt3d pt3dTopLeft
    {
      get
      {
        // This and the other corner and axis getters return null unless a current slice exists and
        // reports is3dAble.
        if (m_slice == null || !m_slice.is3dAble) return null;
        return m_slice.pt3dTopLeft;
      }
    }

    public Pt3d pt3dTopRight
    {
      get
      {
        if (m_slice == null || !m_slice.is3dAble) return null;
        return m_slice.pt3dTopRight;
      }
    }

    public Pt3d pt3dBottomRight
    {
      get
      {
        if (m_slice == null || !m_slice.is3dAble) return null;
        return m_slice.pt3dBottomRight;
      }
    }

    public Pt3d pt3dBottomLeft
    {
      get
      {
        if (m_slice == null || !m_slice.is3dAble) return null;
        return m_slice.pt3dBottomLeft;
      }
    }

    public Pt3d pt3dCornerTL
    {
      get
      {
        if (m_slice == null || !m_slice.is3dAble) return null;
        return m_slice.pt3dCornerTL;
      }
    }

    public Pt3d pt3dCornerLT
    {
      get
      {
        if (m_slice == null || !m_slice.is3dAble) return null;
        return m_slice.pt3dCornerLT;
      }
    }

    public Ve3d ve3dZ
    {
      get
      {
        if (m_slice == null || !m_slice.is3dAble) return null;
        return m_slice.ve3dZ;
      }
    }

    public bool isLoading
    {
      get
      {
        return m_dd.isLoading;
      }
    }

    #region tmr

    private void stopTimer()
    {
      // Does nothing when no timer exists. Otherwise it unsubscribes, disposes and clears the
      // timer, so restartTimer can create a fresh one.
      if (m_timer == null) return;
      
      m_timer.Stop();
      m_timer.Elapsed -= new System.Timers.ElapsedEventHandler( m_timer_Tick );
      m_timer.Dispose();
      m_timer = null;
    }

    private void restartTimer()
    {
      stopTimer();
      m_timer = new System.Timers.Timer();
      // The interval is m_iInterval when isLat is set, else one second. SynchronizingObject makes
      // Elapsed run on the form's thread.
      m_timer.Interval = isLat ? m_iInterval : 1000;
      m_timer.SynchronizingObject = this;
      m_timer.Elapsed += new System.Timers.ElapsedEventHandler( m_timer_Tick );
      m_timer.Start();
    }
    #endregion tmr

    #region cine.

    private void stopCineTimer()
    {
      // Stopping restores the normal interpolation mode and sets m_iStepCine to 0, which
      // pauseInvertCine reads as stopped.
      m_dx.ipMode = m_ipUp;
      m_iStepCine = 0;
      if (m_timerCine != null) {
        m_timerCine.Stop();
        m_timerCine.Elapsed -= new System.Timers.ElapsedEventHandler(m_timerCine_Elapsed);
        m_timerCine.Close();
        m_timerCine.Dispose();
        m_timerCine = null;
      }
      flushDrag();
      redraw( false );
    }

    private void assureCineTimer()
    {
      // The timer is created once, subscribed and marshalled to the form; an existing timer is
      // only stopped so a new interval can be set.
      if (m_timerCine == null) {
        m_timerCine = new System.Timers.Timer();
        m_timerCine.SynchronizingObject = this;
        m_timerCine.Elapsed += new System.Timers.ElapsedEventHandler(m_timerCine_Elapsed);
      }
      else {
        m_timerCine.Stop();
      }
    }

    /// <param name="iStepArg">>0: upper (earlier) image, <0:lower (later) image, 0:same</param>
    private void setCineTimer(int iStepArg, bool isLnkArg, double dIntervalArg)
    {
      // interporation mode.
      if (isLnkArg) m_dx.ipMode = m_ipUp;
      else          m_dx.ipMode = m_ipDn;
      
      // Linked playback uses m_ipUp and lite playback uses the drag mode m_ipDn. m_isLiteCine is
      // the inverse of isLnkArg and is passed to changeSliceIdx on every tick.
      assureCineTimer();

      m_dInterval = dIntervalArg;

      m_iStepCine = iStepArg;
      m_isLiteCine = !isLnkArg;
      // The drag flag and text refresh flags are set only once, when playback begins.
      if (!m_isDragSlice) {
        m_isDragSlice = true;
        m_isNewStrInf = true;
        m_isNewStrDraw = true;
        m_isNewStrProg = true;
        m_isNewStrFusion = true;
      }

      m_timerCine.Interval = m_dInterval;
      m_timerCine.Start();
    }

    private void invertCine(bool isLnkArg, double dIntervalArg)
    {
      assureCineTimer();
      // set step.
      int iStep = (m_isBackOrg == m_isToInvNext) ? 1 : -1;
      m_isToInvNext = !m_isToInvNext;

      setCineTimer(iStep, isLnkArg, dIntervalArg); 
    }
    
    /// <summary>
    /// if the timer is stopped, it starts timers as upward or downward,
    /// if the timer is started, it stops it.
    /// </summary>
    private void pauseInvertCine(bool isLnkArg, double dIntervalArg)
    {
      // Because m_iStepCine 0 means stopped, this toggles between starting in the next direction
      // and stopping.
      if (m_iStepCine == 0) invertCine(isLnkArg, dIntervalArg);
      else                  stopCineTimer();
    }

    #region im func. 

    private void setCineTimer(int iNum)
    {
      // Reads the option, link flag and frame rate for number keys 0 to 9 from appSetting. Any
      // other number keeps option 0 and returns through the default case.
      int iOpt = 0;
      int iFps = 1;
      bool isLnk = false;

      switch (iNum) {
      case 0:
        iOpt =  appSetting.iOptNum0;
        isLnk = appSetting.isLnkNum0;
        iFps =  appSetting.iFpsNum0;
        break;
      case 1:
        iOpt =  appSetting.iOptNum1;
        isLnk = appSetting.isLnkNum1;
        iFps =  appSetting.iFpsNum1;
        break;
      case 2:
        iOpt =  appSetting.iOptNum2;
        isLnk = appSetting.isLnkNum2;
        iFps =  appSetting.iFpsNum2;
        break;
      case 3:
        iOpt =  appSetting.iOptNum3;
        isLnk = appSetting.isLnkNum3;
        iFps =  appSetting.iFpsNum3;
        break;
      case 4:
        iOpt =  appSetting.iOptNum4;
        isLnk = appSetting.isLnkNum4;
        iFps =  appSetting.iFpsNum4;
        break;
      case 5:
        iOpt =  appSetting.iOptNum5;
        isLnk = appSetting.isLnkNum5;
        iFps =  appSetting.iFpsNum5;
        break;
      case 6:
        iOpt =  appSetting.iOptNum6;
        isLnk = appSetting.isLnkNum6;
        iFps =  appSetting.iFpsNum6;
        break;
      case 7:
        iOpt =  appSetting.iOptNum7;
        isLnk = appSetting.isLnkNum7;
        iFps =  appSetting.iFpsNum7;
        break;
      case 8:
        iOpt =  appSetting.iOptNum8;
        isLnk = appSetting.isLnkNum8;
        iFps =  appSetting.iFpsNum8;
        break;
      case 9:
        iOpt =  appSetting.iOptNum9;
        isLnk = appSetting.isLnkNum9;
        iFps =  appSetting.iFpsNum9;
        break;
      }

      // avoid div 0
      if (iFps < 1) iFps = 1;

      switch ( iOpt )
      {
      default:
        return;
      case 1:   // cine down pp.
        m_isBackOrg = false;
        m_isToInvNext = true;
        // The interval is in milliseconds from the frame rate, so 25 fps gives 40 ms. Options 1
        // and 2 also set the direction state, so a later invert reverses play.
        setCineTimer(1, isLnk, 1000.0/(double)(iFps));
        break;
      case 2:   // cine up pp.
        m_isBackOrg = true;
        m_isToInvNext = true;
        setCineTimer(-1, isLnk, 1000.0/(double)(iFps));
        break;
      case 3:
        stopCineTimer();
        break;
      case 4:   // pause/invert
        // If no usable interval exists yet (below 10 ms, e.g. 0 before any playback), it is taken
        // from this key's rate by integer division: 30 fps gives 33. It is then floored at 10 ms.
        // Otherwise the running interval and mode are kept.
        if ( m_dInterval < 10 ) {
          m_dInterval = 1000 / iFps;
          m_isLiteCine = !isLnk;
        }

        if (m_dInterval < 10) {
            m_dInterval = 10;
        }
        // !m_isLiteCine turns the stored lite flag back into the linked flag that pauseInvertCine
        // expects.
        pauseInvertCine(!m_isLiteCine, m_dInterval);
        break;

      case 5:   // up/down pp.
        if ( m_dInterval < 10 ) {
          m_dInterval = 1000 / iFps;
          m_isLiteCine = !isLnk;
        }
        if (m_dInterval < 10) {
            m_dInterval = 10;
        }
        invertCine(!m_isLiteCine, m_dInterval);
        break;
      }
    }

    private void cineReal()
    {
      try {
        do {
          // Runs on a worker thread. It steps once and repeats while ticks arrived during the
          // step, so late ticks become extra steps instead of parallel threads.
          m_isCineWaiting = false;

          changeSliceIdx(0, m_iStepCine, m_isLiteCine);
        } while (m_isCineWaiting);
      }
      catch {
      }
      finally {
        // Exceptions are swallowed. Clearing m_thrCine in finally lets the next tick start a new
        // thread.
        m_thrCine = null;
      }
    }

    private void m_timerCine_Elapsed( object sender, System.Timers.ElapsedEventArgs e)
    {
      // A tick during a running step only sets m_isCineWaiting, which cineReal checks after its
      // step.
      if ( m_thrCine != null ) {
        m_isCineWaiting = true;
        return;
      }
      m_thrCine = new System.Threading.Thread( new System.Threading.ThreadStart(cineReal));
      m_thrCine.Start();
    }
    
    #endregion im func.

    #endregion cine.

    #region dx

    private void loadDxDx()
    {
      m_dx = new my_dx.dx();
    }

    private void loadDxGdi()
    {
      m_dx = new dmy_dx.dx();
    }
    
    private void loadDx()
    {
      // An existing m_dx is kept. Otherwise my_dx is chosen only when appSetting.isDx is on and
      // the process is 32-bit (IntPtr.Size 4); in all other cases dmy_dx is used.
      if (m_dx != null) return;
      
      if (appSetting.isDx && System.IntPtr.Size == 4) {
        loadDxDx();
      }
      else {
        loadDxGdi();
      }
    }
    
    private void disposeDx()
    {
      // Does nothing before the form has been shown.
      if ( !m_isShown ) return;
      
      if (m_dx != null) m_dx.Dispose();
    }

    private void refreshDx()
    {
      // Rebuilds m_dx only once the form is shown and not minimized, binds it to this form and
      // pbox, and reloads both interpolation modes. m_ipUp is the normal mode; m_ipDn is used
      // during lite cine.
      if ( !m_isShown ) return;
      if ( WindowState == FormWindowState.Minimized ) return;
      
      disposeDx();
      loadDx();
      m_dx.initialize(this, pbox);
      m_dx.clearError();
      // interp.
      m_ipUp = appSetting.ipMode;
      m_ipDn = appSetting.ipModeDrag;
      m_dx.ipMode = m_ipUp;
    }

    #endregion dx

  } // c.
} // ns.
