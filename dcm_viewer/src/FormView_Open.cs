/*
 * Opens an image series in a viewer form and prepares it for display. open checks that the source
 * directory exists, subscribes to the loader m_dd's events, starts that loader's method on a new
 * thread and polls briefly for the first slice. The loader's callbacks then set up the view:
 * onReadFirst picks modality and window level/width, and on a clean start computes the fitted
 * magnification and offset; onReadOne caches overlay tag strings; onReadAll refreshes progress,
 * title and picture. The coordinate helpers map points between original-image and drawn-view space
 * using the spin, mirror, magnification and offset held in m_dv. redrawBmp builds or reuses a
 * bitmap from the filtered or raw plane, bracketing each plane access with a capture/release pair.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using dcm_lib;
using dcm_setting;
using img_prinerix;
using coor;
using amy_dx;
using path_scr;
using misc;
using my_dx;

namespace dcm_viewer
  {
  /// <summary>
  /// 画像のビューポート
  /// </summary>
  public partial class FormView : Form
    {
    /// <summary>
    /// 蛍光合成ガンマを書き換える
    /// </summary>
    public void downloadAndApplyFusionGamma()
      {
      // Nothing is applied unless the fusion-gamma menu item is checked.
      if( !menuFusionGammaMdi.Checked ) return;

      Gamma gm = m_dv.frmMdi.gammaFu;
      // When the MDI parent has no fusion gamma, a default Gamma is used, so applyFusionGam always
      // receives a non-null object.
      if( gm == null ) gm = new Gamma();
      this.applyFusionGam( gm, false );
      }

    /// <summary>
    /// ファイルを開く
    /// </summary>
    /// <param name="isCleanStartArg">
    /// 新規起動フラグ true:新規起動, false:再読み込み
    /// </param>
    /// <returns>成否</returns>
    public bool open( bool isCleanStartArg )
      {
      // onReadFirst reads this flag from a loader callback, so it must be stored before any loader
      // thread starts.
      m_isCleanStartArg = isCleanStartArg;

      switch( m_dv.src )
        {
        case DataView.Source.folder: case DataView.Source.files:
        case DataView.Source.raw: case DataView.Source.img:
          // Only the four file-based sources have their directory checked. When it is missing, the
          // user is told, the form is closed and disposed, and true is returned; the normal path
          // below returns false.
          if( !Directory.Exists( m_dv.strDirPath ) )
            {
            try
              {
              MessageBox.Show( this.m_dv.frmMdi,
                FormView_str.open_NoDir + "\n" +
                string.Format( FormMdi_str._DIR, m_dv.strDirPath ),
                FormMdi_str._VIEWER_NAME );
              Close();
              this.Dispose();
              }
            catch
              {}  
            // Any exception from the message box, Close or Dispose is swallowed, and the method
            // still returns.
            return true;
            }  
        break;
        }

      //>>>完了イベントをセット
      m_dd.onLoadTimer  += this.redraw;
      // These handlers, together with the timer redraw above, are attached before any loader
      // thread starts, so the first-slice and later callbacks cannot fire before they are
      // subscribed.
      m_dd.onReadFirst  += this.onReadFirst;
      m_dd.onShiftOne += this.onShiftOne;
      m_dd.onReadOne   += this.onReadOne;
      m_dd.onReadAll    += this.onReadAll;
      //<<<

      updateTitleReal();
      // The form is shown before loading starts, so the picture box has a client size when
      // onReadFirst computes the fit.
      this.Show();

      //>>>開く
      switch( m_dv.src )
        {
        // Each case copies the source-specific paths and parameters from m_dv into m_dd, then runs
        // the matching loader method on a new thread. open never joins these threads.
        case DataView.Source.folder:
          m_dd.strDirPath      = m_dv.strDirPath;
          m_dd.strFirstDcmFileName = m_dv.strFileName;
          {
          // A thread made with new Thread is a foreground thread by default, so the process stays
          // alive until the loader finishes.
          Thread thrd = new Thread( m_dd.loadDir );
          thrd.Start();
          }
        break;
        case DataView.Source.files:
          m_dd.strDirPath   = m_dv.strDirPath;
          m_dd.astrDcmPath  = m_dv.astrFilePath;
          {
          Thread thrd = new Thread( m_dd.loadFiles );
          thrd.Start();
          }
        break;
        case DataView.Source.raw:
          m_dd.strDirPath   = m_dv.strDirPath;
          m_dd.rawParam     = m_dv.rawParam;
          m_dd.strRawPath   = m_dv.strRawPath;
          {
          Thread thrd = new Thread( m_dd.loadRaw );
          thrd.Start();
          }
        break;
        case DataView.Source.img:
          m_dd.strDirPath   = m_dv.strDirPath;
          m_dd.imgParam     = m_dv.imgParam;
          m_dd.strImgPath   = m_dv.strImgPath;
          {
          Thread thrd = new Thread( m_dd.loadImg );
          thrd.Start();
          }
        break;
        }
      //<<<

      //>>>最初の1枚が読み込まれるまでしばし待つ(５秒)
      int iWait = 0;
      // The loop polls every 100 ms until the first slice or the whole set is loaded. iWait is
      // compared before it is incremented, so the break comes on the 52nd pass, after about 5.2
      // seconds. Loading continues after the loop exits either way.
      while( !m_dd.isFirstLoaded && !m_dd.isAllLoaded )
        {
        Thread.Sleep(100);
        if( 50 < iWait++ ) break;
        }
      //<<<

      return false;
      }

    /// <summary>
    /// キャッシュメモリに情報を読み込む
    /// </summary>
    /// <param name="dfArg">
    /// 情報を読み込むファイル
    /// </param>
    private void cacheInfo( dcmFile dfArg )
      {
      //<<<nullエラー
      if( m_lstInfoItem == null ) return;

      //>>>引数エラー
      if( dfArg == null ) throw new ArgumentNullException( "dfArg" );
      //<<<

      dfArg.reloadDcm();

      //======================================================================
      foreach( OverlayItem item in m_lstInfoItem )
        {
        // Only overlay items of DICOM type read a tag. The returned string is discarded; the call
        // is made for its effect inside dfArg. A null m_lstInfoItem returns before the argument
        // check, so a null dfArg goes unreported in that case.
        if( item.type == OverlayItem.TypeItem.dicom )
          {
          dfArg.getStringFitOfTag( item.iGrp, item.iTag );
          }
        }
      //======================================================================
      }

    /// <summary>
    /// 拡大率、オフセットを取得する
    /// </summary>
    /// <param name="sliceArg">画像</param>
    /// <param name="szArg">描画領域サイズ</param>
    /// <returns>[0]=拡大率X,[1]=拡大率Y,[2]=オフセットX,[3]=オフセットY</returns>
    private double[] getAdPtMagFit( dcmSlice2 sliceArg, Size szArg )
      {
      //>>>引数エラー
      if( sliceArg == null )
        throw new ArgumentNullException( "sliceArg" );
      // Size.IsEmpty is true only when both width and height are zero, so a size with just one
      // zero dimension passes this check.
      if( szArg.IsEmpty )
        throw new ArgumentOutOfRangeException( "szArg" );
      //<<<

      //>>>未読み込みのファイルなら
      if( (m_slice.iImgWidth == 0) || (m_slice.iImgHeight == 0) ) return null;
      //<<<

      bool is90 = (0 < m_dv.iSpin % 2);
      // An odd iSpin means a quarter-turn, so the area's width is matched against the image height
      // and its height against the image width. Example: a 512×400 area and a 256×256 image
      // unrotated give dx=2 and dy=1.5625.
      double dx = szArg.Width;
      if(  is90 ) 
        dx /= sliceArg.iImgHeight;
      else
        dx /= sliceArg.iImgWidth;

      double dy = szArg.Height;
      if( is90 )
        dy /= sliceArg.iImgWidth;
      else
        dy /= sliceArg.iImgHeight;

      // wh is the pixel's height-to-width ratio, inverted for a quarter-turn, and is used to keep
      // the drawn pixels in proportion.
      Sz2d sz = m_slice.sz2dPix;
      double wh = sz.Height / sz.Width;
      double whb = is90 ? 1.0 / wh : wh;
      // The smaller scale wins and the other is derived from it through the pixel ratio.
      // Continuing the example with square pixels (wh=1): dy<dx, so dx becomes 1.5625 and the
      // image fits the height.
      if( dy < dx ) dx = dy / whb; else dy = dx * whb;

      double x0 = 0;
      double y0 = 0;
      // Offsets center the image, using the Sub1 spans scaled by the chosen magnification.
      // Example: width 512, iImgWidthSub1=255, dx=2 gives x0=(512−510)/2=1.
      if( is90 )
        {
        x0 = (szArg.Width  - sliceArg.iImgHeightSub1 * dx)/2.0;
        y0 = (szArg.Height - sliceArg.iImgWidthSub1  * dy)/2.0;
        }
      else
        {
        x0 = (szArg.Width  - sliceArg.iImgWidthSub1  * dx)/2.0;
        y0 = (szArg.Height - sliceArg.iImgHeightSub1 * dy)/2.0;
        }

      // The layout is [magX, magY, offsetX, offsetY], which onReadFirst unpacks by index after
      // checking for a length of 4.
      double[] ret = new double[4];
      ret[0] = dx;
      ret[1] = dy;
      ret[2] = x0;
      ret[3] = y0;
      return ret;
      }

    /// <summary>
    /// 最初の１枚の読み込み完了の通知 コントロールスレッド版
    /// </summary>
    private void onReadFirstCtrl()
      {
      // Clears the flag that onReadFirst raises, then refreshes the window, info, spin/mirror and
      // cross menus from the newly set slice.
      m_isOnReadFirst = false;

      updateMenuWlww();
      updateInfo( null );
      updateMenuSpinAndMirror();
      updateMenuCross();
      }

    /// <summary>
    /// 最初の１枚の読み込み完了の通知
    /// </summary>
    /// <param name="sliceArg">最初の１枚io</param>
    private void onReadFirst( dcmSlice2 sliceArg )
      {
      // A null slice is ignored, leaving every view field unchanged.
      if( sliceArg == null ) return;

      // Modality comes from the DICOM file first, then the raw source, then the image parameters.
      // If none is present, m_strModality keeps its previous value.
      if( sliceArg.df != null )
        {
        m_strModality = sliceArg.df.strModality;
        }
      else
      if( sliceArg.raw != null )
        {
        m_strModality = sliceArg.raw.strModality;
        }
      else
      if( m_dv.imgParam != null )
        {
        m_strModality = m_dv.imgParam.strMod;
        }

      m_isOnReadFirst = true;

      //>>>最初の１枚，画像群セット
      m_slice        = sliceArg;
      // The shape list belonging to this slice is looked up by its frame name in the loader.
      m_lstShOrg     = m_dd.getLstShByName( m_slice.strFileFrame );
      //<<<

      //Dcmの参照ポイントを付け替える
      m_dv.updateFileInf( m_slice.dSliceLoc, m_slice.strFile, m_slice.iNo );
      m_dv.updateFileInf( 0, 0 );
      m_dv.isNewFile = true;

      // DICOM slices use their original window. Raw slices use it only if it is set; otherwise a
      // window spanning the plane's decoded min and max is used. Image sources get no window here
      // and fall to the default below.
      Wlww wlww = null;
      if( sliceArg.df != null )
        wlww = sliceArg.wlwwOrg;
      else
      if( sliceArg.raw != null )
        {
        if( sliceArg.wlwwOrg.isUnset )
          {
          //初期表示のWLWWは、最大・最小
          Plane pl   = m_slice.plImg;
          if( pl != null )
            {
            double ddMaxVal  = pl.dValDecodeMax;
            double ddMinVal  = pl.dValDecodeMin;
            wlww = Wlww.wlwwMaxMin( ddMaxVal, ddMinVal );
            }
          }
        else
          {
          wlww = sliceArg.wlwwOrg;
          }
        }

      if( wlww == null ) wlww = new Wlww();
      // On a reload, the view's current window overrides the one derived above, so the user's
      // level/width survives the reopen.
      if( !m_isCleanStartArg ) wlww = m_dv.wlww;
      m_dv.logOpen( m_dv.strDirPath, m_slice.strFile, wlww );
      m_dv.isNewFile = true;

      //>>>新規起動時なら，第１座標，拡大率を算出する
      if( m_isCleanStartArg )
        {
        // On a clean start, the defaults are magnification 1 and offset (0,0). They are replaced
        // by the fitted values only when the slice has a size and getAdPtMagFit returns four
        // values. The picture box is resized first if its client area is still empty.
        double ddMagX = 1.0;
        double ddMagY = 1.0;
        Pt2d pt2dImg = new Pt2d( 0.0, 0.0 );
        if( (m_slice.iImgWidth != 0) && (m_slice.iImgHeight != 0) )
          {
          if( pbox.ClientSize.IsEmpty ) adjPboxSize();
          double[] ad = this.getAdPtMagFit( m_slice, pbox.ClientSize );
          if( (ad != null ) && (4 == ad.Length) )
            {
            pt2dImg = new Pt2d( ad[2],      ad[3] );
            ddMagX  = ad[0];
            ddMagY  = ad[1];
            }
          }
        //>>>初期表示の座標
        this.m_dv.updateImgPt( pt2dImg); 
        // After the offset and magnification are stored, the active MDI child leads the cross
        // reference and the other windows follow it, with any exception swallowed. The view then
        // redraws and pushes its shift to every other window.
        updateMagPpmOfDvWithMag( ddMagX, ddMagY );
        //<<<
        try
          {
          //>>右パネルがクロスする
          if( isActiveMdiChild )
            this.leadCrossRef( false );
          else
            this.followCrossRef( false );
          //<<
          }
        catch
          {}
        //<<<

        this.redraw();

        //>>指定したシフト量を それ以外のウィンドウに適用する
        this.flushDvAllOthers();
        //<<
        }
      }

    /// <summary>
    /// 追加で１枚読み込まれたときのコールバック
    /// </summary>
    private void onShiftOne()
      {
      //シフト量を更新（追加読み込み中に，再読み込みがかかった場合のnull対策）
      if( m_dv != null )
      if( m_dd.lstlstSliceAll != null )
      if( m_dv.iIdxAll + 1 < m_dd.lstlstSliceAll[0].Count )
        m_dv.updateFileInf( m_dv.iIdxAll + 1, m_dv.iIdxCol );
      }

    /// <summary>
    /// １枚読み込み完了の通知
    /// </summary>
    /// <param name="sliceArg">このスレッドが読み込んだ１枚</param>
    private void onReadOne( dcmSlice2 sliceArg )
      {
      //>>>DICOMの読み込み完了（すべてとは限らない，途中経過や失敗を含む）
      if( (sliceArg != null) && (sliceArg.df != null) && sliceArg.isSrcLoaded )
        cacheInfo( sliceArg.df );
      }

    /// <summary>
    /// 全ての読み込み完了の通知
    /// </summary>
    private void onReadAll()
      {
      // Runs once the loader reports that everything is loaded, refreshing the progress text and
      // title before the forced redraw.
      this.updateStrProgress();
      this.updateTitle();

      // The flag is raised before redraw(true) so that this redraw sees it.
      m_isNewStrInf = true;
      this.redraw( true );
      }

    /// <summary>
    /// エラーメッセージをセットする
    /// </summary>
    /// <param name="strArg">
    /// エラーメッセージ
    /// </param>
    public void setErrorMsg( string strArg )
      {
      m_strMsg = strArg;
      }

    /// <summary>
    /// ベースとなる座標を更新する
    /// </summary>
    /// <param name="strArg">
    /// 座標，フィルタ名文字列
    /// </param>
    public void setLastMsg( string strArg )
      {
      m_strMsgLast = strArg;
      }

    /// <summary>
    /// 倍率と変形を考慮し，原画像座標→描画画像座標
    /// </summary>
    /// <param name="pt2dArg">原画像座標</param>
    /// <returns>描画画像座標</returns>
    public Pt2d getPt2dViewByPt2dOrg( Pt2d pt2dArg )
      {
      //>>>引数エラー
      if( pt2dArg == null ) return null;
      // A null point gives null. A missing view or slice, or a magnification below 0.01, gives the
      // point (0,0) rather than null.
      if( (m_dv == null) || (m_dv.dMagX < 0.01) || (m_dv.dMagY < 0.01) || 
            (m_slice == null) )
        {
        return new Pt2d();
        }
      //<<<

      double ddX = 0;
      double ddY = 0;

      // The case index is spin×2 plus 1 when mirrored, so spins 0–3 give cases 0–7. Any other
      // value matches no case and returns (0,0).
      int i = m_dv.iSpin * 2;
      if( m_dv.isMirror ) i += 1;
      // Example for case 2 (spin 1, no mirror), with offset (1,1), magnification 2,
      // iImgWidthSub1=255 and point (10,20): x=1+20×2=41 and y=1+(255−10)×2=491.
      switch( i )
        {
        case 0:
        ddX = m_dv.pt2dImg.dX + pt2dArg.X * m_dv.dMagX;
        ddY = m_dv.pt2dImg.dY + pt2dArg.Y * m_dv.dMagY;
        break;
        case 1:
        ddX = m_dv.pt2dImg.dX + (m_slice.iImgWidthSub1 - pt2dArg.X) 
                                                         * m_dv.dMagX;
        ddY = m_dv.pt2dImg.dY + pt2dArg.Y * m_dv.dMagY;
        break;
        case 2:
        ddX = m_dv.pt2dImg.dX + pt2dArg.Y *  m_dv.dMagY;
        ddY = m_dv.pt2dImg.dY + (m_slice.iImgWidthSub1 - pt2dArg.X) 
                                                         * m_dv.dMagX;
        break;
        case 3:
        ddX = m_dv.pt2dImg.dX + pt2dArg.Y *  m_dv.dMagY;
        ddY = m_dv.pt2dImg.dY + pt2dArg.X * m_dv.dMagX;
        break;
        case 4:
        ddX = m_dv.pt2dImg.dX + (m_slice.iImgWidthSub1 - pt2dArg.X) 
                                                         * m_dv.dMagX;
        ddY = m_dv.pt2dImg.dY + (m_slice.iImgHeightSub1 - pt2dArg.Y) 
                                                         * m_dv.dMagY;
        break;
        case 5:
        ddX = m_dv.pt2dImg.dX + pt2dArg.X * m_dv.dMagX;
        ddY = m_dv.pt2dImg.dY + (m_slice.iImgHeightSub1 - pt2dArg.Y) 
                                                         * m_dv.dMagY;
        break;
        case 6:
        ddX = m_dv.pt2dImg.dX + (m_slice.iImgHeightSub1 - pt2dArg.Y) 
                                                         * m_dv.dMagY;
        ddY = m_dv.pt2dImg.dY + pt2dArg.X *  m_dv.dMagX;
        break;
        case 7:
        ddX = m_dv.pt2dImg.dX + (m_slice.iImgHeightSub1 - pt2dArg.Y) 
                                                         * m_dv.dMagY;
        ddY = m_dv.pt2dImg.dY + (m_slice.iImgWidthSub1 - pt2dArg.X) 
                                                         * m_dv.dMagX;
        break;
        }

      return new Pt2d( ddX, ddY );
      }

    /// <summary>
    /// 倍率と変形を考慮し，原画像座標群→描画画像座標群
    /// </summary>
    /// <param name="apt2dOrgArg">原画像座標群</param>
    /// <returns>描画画像座標群</returns>
    Pt2d[] getApt2dViewByApt2dOrg( Pt2d[] apt2dOrgArg )
      {
      // Each point is mapped on its own, so a null element comes back null and the array length is
      // kept.
      if( apt2dOrgArg == null ) return null;

      Pt2d[] apt2dView = new Pt2d[apt2dOrgArg.Length];
      for( int i=0; i<apt2dOrgArg.Length; i++ )
        {
        apt2dView[i] = this.getPt2dViewByPt2dOrg( apt2dOrgArg[i] );
        }
      return apt2dView;
      }

    /// <summary>
    /// 倍率と変形を考慮し，描画画像座標→原画像座標
    /// </summary>
    /// <param name="pt2dArg">描画画像座標</param>
    /// <returns>原画像座標</returns>
    private Pt2d getPt2dOrgByPt2dView( Pt2d pt2dArg )
      {
      //>>>引数エラー
      if( (m_dv == null) || (m_dv.dMagX < 0.01) || (m_dv.dMagY < 0.01) || 
            (m_slice == null) )
        return new Pt2d();
      //<<<

      double ddX = 0;
      double ddY = 0;

      // Uses the same spin/mirror index, and each case undoes the matching case of
      // getPt2dViewByPt2dOrg. Example for case 2: the view point (41,491) maps back to
      // x=255−(491−1)/2=10 and y=(41−1)/2=20.
      int i = m_dv.iSpin * 2;
      if( m_dv.isMirror ) i += 1;
      switch( i )
        {
        case 0:
        ddX = (pt2dArg.dX - m_dv.pt2dImg.dX) / m_dv.dMagX;
        ddY = (pt2dArg.dY - m_dv.pt2dImg.dY) / m_dv.dMagY;
        break;
        case 1:
        ddX = m_slice.iImgWidthSub1 - (pt2dArg.dX - m_dv.pt2dImg.dX) / 
                                                            m_dv.dMagX;
        ddY = (pt2dArg.dY - m_dv.pt2dImg.dY) / m_dv.dMagY;
        break;
        case 2:
        ddX = m_slice.iImgWidthSub1 - (pt2dArg.dY - m_dv.pt2dImg.dY) / 
                                                            m_dv.dMagX;
        ddY = (pt2dArg.dX - m_dv.pt2dImg.dX) / m_dv.dMagY;
        break;
        case 3:
        ddX = (pt2dArg.dY - m_dv.pt2dImg.dY) / m_dv.dMagX;
        ddY = (pt2dArg.dX - m_dv.pt2dImg.dX) / m_dv.dMagY;
        break;
        case 4:
        ddX = m_slice.iImgWidthSub1 - (pt2dArg.dX - m_dv.pt2dImg.dX) / 
                                                            m_dv.dMagX;
        ddY = m_slice.iImgHeightSub1 - (pt2dArg.dY - m_dv.pt2dImg.dY) / 
                                                            m_dv.dMagY;
        break;
        case 5:
        ddX = (pt2dArg.dX - m_dv.pt2dImg.dX) / m_dv.dMagX;
        ddY = m_slice.iImgHeightSub1 - (pt2dArg.dY - m_dv.pt2dImg.dY) / 
                                                            m_dv.dMagY;
        break;
        case 6:
        ddX = (pt2dArg.dY - m_dv.pt2dImg.dY) / m_dv.dMagX;
        ddY = m_slice.iImgHeightSub1 - (pt2dArg.dX - m_dv.pt2dImg.dX) / 
                                                            m_dv.dMagY;
        break;
        case 7:
        ddX = m_slice.iImgWidthSub1 - (pt2dArg.dY - m_dv.pt2dImg.dY) / 
                                                            m_dv.dMagX;
        ddY = m_slice.iImgHeightSub1 - (pt2dArg.dX - m_dv.pt2dImg.dX) / 
                                                            m_dv.dMagY;
        break;
        }
      return new Pt2d( ddX, ddY );
      }

    /// <summary>
    /// 倍率と変形を考慮し，原画像座標群→描画画像座標群
    /// </summary>
    /// <param name="lstShOrgArg">原画像座標群</param>
    /// <returns>描画画像座標群</returns>
    List<Shape2d> getLstShViewByLstShOrg( List<Shape2d> lstShOrgArg )
      {
      //>>>引数エラー
      if( lstShOrgArg == null ) return null;
      // An empty list gives null, not an empty list.
      if( lstShOrgArg.Count < 1 ) return null;
      //<<<

      List<Shape2d> lstShView = new List<Shape2d>();
      for( int i=0; i<lstShOrgArg.Count; i++ )
        {
        Shape2d sh = lstShOrgArg[i];
        // The forward point mapper is passed as the conversion delegate. Shapes whose conversion
        // returns null are dropped, so the result can be shorter than the input.
        Shape2d shConv = sh.convShWithConvPt2d( 
          new Shape2d.delePt2dByPt2d( this.getPt2dViewByPt2dOrg ) );
        if( shConv != null ) lstShView.Add( shConv );
        }
      return lstShView;
      }

    /// <summary>
    /// 指定したフィルタを掛けた画像を読み込み，キャッシュメモリにキャッシュする
    /// </summary>
    /// <param name="SliceArg">フィルタをかける画像</param>
    /// <param name="lstSliceArg">フィルタに使う参照画像群</param>
    public void calcAndCacheFiltOnMem( dcmSlice2 SliceArg, 
                                       List<dcmSlice2> lstSliceArg )
      {
      // Both arguments are required. After the switch, a null filter result falls back to the
      // unfiltered plane. isFilteredFinal is set false while m_dd is still loading.
      if( SliceArg == null )
        throw new ArgumentNullException( "SliceArg" );
      if( lstSliceArg == null ) 
        throw new ArgumentNullException( "lstSliceArg" );

      // The three length arguments follow one pattern. Slab modes pass 0, 0, dLength; Cubic modes
      // pass dLength for all three; Plane modes pass dLength, dLength, 0. Sharpen modes also pass
      // dSharp.
      switch( m_dv.modeFilter )
        {
        case FormFilter.FilterMode.SlabAve: //スラブ重畳
        SliceArg.plFilt = dcmSlice2.calcCubeAve( SliceArg, lstSliceArg, 
          m_dv.isFilterMm, 0, 0, m_dv.dLength );
        break;
        case FormFilter.FilterMode.SlabMIP: //スラブ膨張
        SliceArg.plFilt = dcmSlice2.calcCubeDilate( SliceArg, lstSliceArg,
          m_dv.isFilterMm, 0, 0, m_dv.dLength );
        break;
        case FormFilter.FilterMode.SlabMinIP: //スラブ収縮
        SliceArg.plFilt = dcmSlice2.calcCubeErode( SliceArg, lstSliceArg, 
          m_dv.isFilterMm, 0, 0, m_dv.dLength );
        break;
        case FormFilter.FilterMode.SlabMedian: //スラブメディアン
        SliceArg.plFilt = dcmSlice2.calcCubeMed( SliceArg, lstSliceArg,
          m_dv.isFilterMm, 0, 0, m_dv.dLength );
        break;
        case FormFilter.FilterMode.SlabSharp: //スラブシャープ
        SliceArg.plFilt = dcmSlice2.calcCubeSharp( SliceArg, lstSliceArg,
          m_dv.isFilterMm, 0, 0, m_dv.dLength, m_dv.dSharp );
        break;
        case FormFilter.FilterMode.CubicAve: //キュービック重畳
        SliceArg.plFilt = dcmSlice2.calcCubeAve( SliceArg, lstSliceArg, 
          m_dv.isFilterMm, m_dv.dLength, m_dv.dLength, m_dv.dLength );
        break;
        case FormFilter.FilterMode.CubicDilate: //キュービック膨張
        SliceArg.plFilt = dcmSlice2.calcCubeDilate( SliceArg, lstSliceArg,
          m_dv.isFilterMm, m_dv.dLength, m_dv.dLength, m_dv.dLength );
        break;
        case FormFilter.FilterMode.CubicErode: //キュービック収縮
        SliceArg.plFilt = dcmSlice2.calcCubeErode( SliceArg, lstSliceArg, 
          m_dv.isFilterMm, m_dv.dLength, m_dv.dLength, m_dv.dLength );
        break;
        case FormFilter.FilterMode.CubicMedian: //キュービックメディアン
        SliceArg.plFilt = dcmSlice2.calcCubeMed( SliceArg, lstSliceArg,
          m_dv.isFilterMm, m_dv.dLength, m_dv.dLength, m_dv.dLength );
        break;
        case FormFilter.FilterMode.CubicSharp: //キュービックシャープ
        SliceArg.plFilt = dcmSlice2.calcCubeSharp( SliceArg, lstSliceArg,
          m_dv.isFilterMm, m_dv.dLength, m_dv.dLength, m_dv.dLength, 
           m_dv.dSharp );
        break;
        case FormFilter.FilterMode.CubicHsMedian: //キュービックHSメディアン
        SliceArg.plFilt = dcmSlice2.calcCubeHSMedian( SliceArg, lstSliceArg,
          m_dv.isFilterMm, m_dv.dLength, m_dv.dLength, m_dv.dLength);
        break;
        case FormFilter.FilterMode.PlaneAve: //平面重畳
        SliceArg.plFilt = dcmSlice2.calcCubeAve( SliceArg, lstSliceArg, 
          m_dv.isFilterMm, m_dv.dLength, m_dv.dLength, 0 );
        break;
        case FormFilter.FilterMode.PlaneDilate: //平面膨張
        SliceArg.plFilt = dcmSlice2.calcCubeDilate( SliceArg, lstSliceArg,
          m_dv.isFilterMm, m_dv.dLength, m_dv.dLength, 0 );
        break;
        case FormFilter.FilterMode.PlaneErode: //平面収縮
        SliceArg.plFilt = dcmSlice2.calcCubeErode( SliceArg, lstSliceArg, 
          m_dv.isFilterMm, m_dv.dLength, m_dv.dLength, 0 );
        break;
        case FormFilter.FilterMode.PlaneMedian: //平面メディアン
        SliceArg.plFilt = dcmSlice2.calcCubeMed( SliceArg, lstSliceArg,
          m_dv.isFilterMm, m_dv.dLength, m_dv.dLength, 0 );
        break;
        case FormFilter.FilterMode.PlaneSharp: //平面シャープ
        SliceArg.plFilt = dcmSlice2.calcCubeSharp( SliceArg, lstSliceArg,
          m_dv.isFilterMm, m_dv.dLength, m_dv.dLength, 0, m_dv.dSharp );
        break;
        case FormFilter.FilterMode.PlaneSharp2: //平面シャープ
        // PlaneSharp2 uses only the slice itself; the reference list is ignored.
        SliceArg.plFilt = dcmSlice2.calcPlaneSharp2( SliceArg, m_dv.dSharp );
        break;
        case FormFilter.FilterMode.PlaneHsMedian: //平面HSメディアン
        SliceArg.plFilt = dcmSlice2.calcCubeHSMedian( SliceArg, lstSliceArg,
          m_dv.isFilterMm, m_dv.dLength, m_dv.dLength, 0);
        break;
        // Any unlisted mode is handled exactly as SlabAve.
        default:
        SliceArg.plFilt = dcmSlice2.calcCubeAve( SliceArg, lstSliceArg, 
          m_dv.isFilterMm, 0, 0, m_dv.dLength );
        break;
        }

      //FiltがNGならImgを使う
      if( SliceArg.plFilt == null ) SliceArg.plFilt = SliceArg.plImg;

      //>>>フィルタ加工完了でフラグを立てる
      SliceArg.isFilteredFinal = !m_dd.isLoading;
      //<<<
      }

    /// <summary>
    /// ビットマップを作成する
    /// </summary>
    /// <param name="isNewFileArg">
    /// 新しいファイルの画像か？
    /// </param>
    /// <param name="typeSizeArg">
    /// 画像の表示サイズ
    /// </param>
    private void redrawBmp( bool isNewFileArg, TypeSize typeSizeArg )
      {
      string strSlope = null;

      //>>>フィルタを使うなら
      if( m_dv.isFilter )
        {
        // The returned time is passed to releaseFilt at the end of this branch, so the capture and
        // release stay paired on every normal exit.
        DateTime ddt = m_slice.captureFilt();

        //>>>キャッシュ読み出し
        if( m_slice.isFiltCachedOnMem )
          {
          // A memory-cached filter result is used as it is, and only marked as cached.
          m_slice.plFilt.isCached = true;
          }
        else
        if( m_slice.isFiltCachedOnFile )
          {
          // In the file-cache branch, the filter is recomputed in memory only when
          // restoreFiltFromFile returns true; otherwise plFilt is used as it stands. The reference
          // slices are the ones in column m_dv.iIdxCol.
          if( m_slice.restoreFiltFromFile() )
            {
            //フィルタ計算は時間がかかる
            this.calcAndCacheFiltOnMem( m_slice, 
                                        m_dd.lstlstSliceAll[m_dv.iIdxCol] );
            }
          }
        else
          {
          //フィルタ計算は時間がかかる
          this.calcAndCacheFiltOnMem( m_slice, 
                                      m_dd.lstlstSliceAll[m_dv.iIdxCol] );
          }
        //<<<

        Plane pl   = m_slice.plFilt;
        // With no filtered plane, the bitmap and the cached flag are both cleared.
        if( pl == null )
          {
          m_dx.isCached  = false;
          m_dx.bmpImg    = null;
          }
        else
          {
          // The cached flag is taken from the plane only for a new file; otherwise it keeps its
          // value.
          if( isNewFileArg ) m_dx.isCached = pl.isCached;

          //>>>部分イメージを読み出しに行く
          Bitmap bmp = null;
          // The plane's bitmap cache is keyed by view number and bitmap version, and is consulted
          // only when isCacheMemoryBmp is set.
          if( this.isCacheMemoryBmp )
            bmp = pl.getBmpCache( this.iViewNo, m_iVerBmp );
          if( bmp != null )
            m_dx.bmpImg = bmp;
          else
            {
            //>>>部分イメージ作成
            switch( typeSizeArg )
              {
              // Each display size has its own bitmap field, built once and reused while the field
              // stays non-null. The inversion passed is isInv XOR isMono1, so setting both shows
              // the image uninverted. The bitmap chosen is then written back into the plane's
              // cache.
              case TypeSize.OneSixtyFourth:
              if( m_bmp64 == null )
                {
                if( pl == null )
                  m_bmp64 = null;
                else
                  {
                  m_bmp64 = Plane.calcBmpFromPlane64(
                    pl, m_dv.iSpin, m_dv.isMirror,     
                    m_dv.isInv ^ m_slice.isMono1, m_dv.wlww, m_clut, m_gam,
                    out strSlope );
                  }
                m_dx.bmpImg = m_bmp64;
                }
              else
                m_dx.bmpImg = m_bmp64;
              break;
              case TypeSize.OneSixteenth:
              if( m_bmp16 == null )
                {
                if( pl == null )
                  m_bmp16 = null;
                else
                  {
                  m_bmp16 = Plane.calcBmpFromPlane16(
                    pl, m_dv.iSpin, m_dv.isMirror,     
                    m_dv.isInv ^ m_slice.isMono1, m_dv.wlww, m_clut, m_gam,
                    out strSlope );
                  }
                m_dx.bmpImg = m_bmp16;
                }
              else
                m_dx.bmpImg = m_bmp16;
              break;
              case TypeSize.OneFourth:
              if( m_bmp4 == null )
                {
                if( pl == null )
                  m_bmp4 = null;
                else
                  {
                  m_bmp4 = Plane.calcBmpFromPlane4(
                    pl, m_dv.iSpin, m_dv.isMirror,     
                    m_dv.isInv ^ m_slice.isMono1, m_dv.wlww, m_clut, m_gam, 
                    out strSlope );
                  }
                m_dx.bmpImg = m_bmp4;
                }
              else
                m_dx.bmpImg = m_bmp4;
              break;
              default:
              if( m_bmpOrg == null )
                {
                if( pl == null )
                  m_bmpOrg = null;
                else
                  {
                  m_bmpOrg = Plane.calcBmpFromPlane( 
                    pl, m_dv.iSpin, m_dv.isMirror,     
                    m_dv.isInv ^ m_slice.isMono1, m_dv.wlww, m_clut, m_gam,
                    out strSlope );
                  }
                m_dx.bmpImg = m_bmpOrg;
                }
              else
                m_dx.bmpImg = m_bmpOrg;
              break;
              }
            //<<<

            //>>>部分イメージを書き込む
            pl.setBmpCache( this.iViewNo, m_iVerBmp, m_dx.bmpImg );
            //<<<
            }
          //<<<
          }

        // Releasing and returning here keeps the unfiltered path below from also running.
        m_slice.releaseFilt( ddt );
        return;
        }
      //<<<

      DateTime ddtImg = m_slice.captureImg();

      // The unfiltered path mirrors the filtered one, with the capture taken on plImg instead of
      // the filter plane.
      Plane plImg = m_slice.plImg;
      if( plImg == null )
        {
        m_dx.isCached  = false;
        m_dx.bmpImg = null;
        }
      else
        {
        if( isNewFileArg ) m_dx.isCached = plImg.isCached;

        //>>>部分イメージを読み出しに行く
        Bitmap bmp = null;
        if( this.isCacheMemoryBmp )
          bmp = plImg.getBmpCache( this.iViewNo, m_iVerBmp );
        if( bmp != null )
          m_dx.bmpImg = bmp;
        else
          {
          //>>>部分イメージ作成
          switch( typeSizeArg )
            {
            case TypeSize.OneSixtyFourth:
            if( m_bmp64 == null )
              {
              if( plImg == null )
                m_bmp64 = null;
              else
                {
                m_bmp64 = Plane.calcBmpFromPlane64(
                  plImg, m_dv.iSpin, m_dv.isMirror,     
                  m_dv.isInv ^ m_slice.isMono1, m_dv.wlww, m_clut, m_gam, 
                  out strSlope );
                }
              m_dx.bmpImg = m_bmp64;
              }
            else
              m_dx.bmpImg = m_bmp64;
            break;
            case TypeSize.OneSixteenth:
            if( m_bmp16 == null )
              {
              if( plImg == null )
                m_bmp16 = null;
              else
                {
                m_bmp16 = Plane.calcBmpFromPlane16(
                  plImg, m_dv.iSpin, m_dv.isMirror,     
                  m_dv.isInv ^ m_slice.isMono1, m_dv.wlww, m_clut, m_gam, 
                  out strSlope );
                }
              m_dx.bmpImg = m_bmp16;
              }
            else
              m_dx.bmpImg = m_bmp16;
            break;
            case TypeSize.OneFourth:
            if( m_bmp4 == null )
              {
              if( plImg == null )
                m_bmp4 = null;
              else
                {
                m_bmp4 = Plane.calcBmpFromPlane4(
                  plImg, m_dv.iSpin, m_dv.isMirror,     
                  m_dv.isInv ^ m_slice.isMono1, m_dv.wlww, m_clut, m_gam, 
                  out strSlope );
                }
              m_dx.bmpImg = m_bmp4;
              }
            else
              m_dx.bmpImg = m_bmp4;
            break;
            default:
            if( m_bmpOrg == null )
              {
              if( plImg == null )
                m_bmpOrg = null;
              else
                {
                //>>>描画フィッティング
                m_bmpOrg = Plane.calcBmpFromPlane( 
                  plImg, m_dv.iSpin, m_dv.isMirror,     
                  m_dv.isInv ^ m_slice.isMono1, m_dv.wlww, m_clut, m_gam, 
                  out strSlope );
                //<<<
                }
              m_dx.bmpImg = m_bmpOrg;
              }
            else
              m_dx.bmpImg = m_bmpOrg;
            break;
            }
          //<<<

          //>>>部分イメージを書き込む
          plImg.setBmpCache( this.iViewNo, m_iVerBmp, m_dx.bmpImg );
          //<<<
          }
        //<<<
        }

      // Pairs with captureImg above; it is reached on every normal exit of the unfiltered path.
      m_slice.releaseImg( ddtImg );
      }
    }
  }
