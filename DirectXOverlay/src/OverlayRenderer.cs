/*
 * Draws a layered 2D picture into a WinForms control with Managed Direct3D: a main bitmap, a
 * semi-transparent second bitmap over it, edge and corner text, numbered shapes, four cross
 * polylines (front, plane, back, corner), four arms toward a point, a loupe bitmap with a frame,
 * two rulers and scroll marks. Each public property writes a Buf field and raises an m_isNew flag.
 * redraw then copies flagged values into Draw fields and rebuilds only the matching fonts,
 * textures and vertex shapes, and dxDraw paints them in a fixed order and presents. initialize
 * must succeed before anything is drawn. Dispose and the device-lost handler free every device
 * object and raise the flags so the next redraw rebuilds everything.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Font = System.Drawing.Font;
using DxFont = Microsoft.DirectX.Direct3D.Font;
using InterpolationMode = System.Drawing.Drawing2D.InterpolationMode;

namespace DirectXOverlay {
  /// <summary>
  /// Most settings come as three members: a property over a Buf field, a bool flag, and a Draw
  /// field or device object that only redraw fills and only dxDraw reads. A setter given an equal
  /// value returns early. For the bitmap, font and caption-array properties that check compares
  /// references, so editing a bitmap's pixels in place and assigning the same object again leaves
  /// the old texture on screen.
  /// </summary>
  public class OverlayRenderer : IDisposable {
    /// <summary>
    /// redraw paints only in loaded. State is unloaded before initialize and after Dispose, and
    /// initializing while initialize runs. It is drawing for the duration of redraw and disposing
    /// while Dispose runs.
    /// </summary>
    public enum state { unloaded, initializing, loaded, drawing, disposing }
    /// <summary>
    /// The font and texture helpers overwrite this text on failure, while redraw fills it only when
    /// it is empty. While it is non-null, dxDraw shows it in place of the top-left text. Only
    /// clearError sets it back to null.
    /// </summary>
    string m_strError;
    state m_state;
   /// <summary>
   /// Field initializers such as M_FONT_DEF run before this body, so the clone source exists here.
   /// Each font slot gets its own clone, so replacing or disposing one slot's Font leaves the other
   /// slots and the default untouched.
   /// </summary>
   public OverlayRenderer() {
        m_strError = null;
        m_state = state.unloaded;
        m_font1Buf = (Font)M_FONT_DEF.Clone();
        m_font2Buf = (Font)M_FONT_DEF.Clone();
        m_font3Buf = (Font)M_FONT_DEF.Clone();
        m_font4Buf = (Font)M_FONT_DEF.Clone();
        m_fontOriBuf = (Font)M_FONT_DEF.Clone();
        m_fontShapeBuf = (Font)M_FONT_DEF.Clone();
      }
    /// <summary>
    /// The finalizer calls Dispose as well. Every release inside Dispose is skipped for a field
    /// already set to null, so running it after an explicit Dispose only resets the flags again.
    /// </summary>
    ~OverlayRenderer() {
        Dispose();
      }

    public string strError { get {return m_strError;} }
    public state enumState { get {return m_state;} }

    /// <summary>
    /// When true, setters only store the value and raise their flag, and nothing appears until the
    /// caller invokes redraw. Several properties can then change before one frame paints them
    /// together.
    /// </summary>
    public bool isRedrawManual { get {return m_isRedrawManual;} set {m_isRedrawManual = value;} } bool m_isRedrawManual = false;

    /// <summary>
    /// In redraw only the Direct3D magnification filter follows this value. Bicubic and
    /// HighQualityBicubic map to PyramidalQuad, Bilinear and HighQualityBilinear map to Linear, and
    /// every other mode maps to Point. m_isNewIp starts false, so no filter is set until the mode
    /// changes or Dispose raises the flag.
    /// </summary>
    public InterpolationMode ipMode {
        get { return m_ipBuf; }
        set { if(m_ipBuf == value) return; m_ipBuf = value; m_isNewIp = true; }
      } InterpolationMode m_ipBuf;
    bool m_isNewIp = false;
    /// <summary>
    /// Holds the filter last chosen from ipMode, so the mapping is worked out again only when the
    /// mode changes.
    /// </summary>
    TextureFilter m_txrFilter;

    /// <summary>
    /// When true, redraw sleeps one millisecond after presenting a frame, which spaces out
    /// back-to-back redraw calls.
    /// </summary>
    public bool isNoDrop { get {return m_isNoDrop;} set {m_isNoDrop = value;} } bool m_isNoDrop = false;


    /// <summary>
    /// Becomes true after the first successful initialize, and Dispose leaves it as it is.
    /// </summary>
    public bool isOkDwmFlush { get {return m_isOkDwmFlush;} } bool m_isOkDwmFlush = false;
    /// <summary>
    /// The DeviceLost handler sets this flag. It tells the next redraw that an unloaded state came
    /// from a lost device, so that redraw calls initialize again with the stored form and control
    /// instead of staying idle.
    /// </summary>
    bool m_isLost = false;


    Form m_frmView = null;
    Control m_ctrlView = null;
    /// <summary>
    /// This text area holds the error and top-right text and is the reference for placing text
    /// against the bottom and right edges. initialize sets it once from the control's size, so a
    /// later resize shows up only after the next initialize.
    /// </summary>
    Rectangle m_rectAll;
    Device m_dxDev = null;
    Sprite m_dxSprite = null;


    /// <summary>
    /// Assigning a different Bitmap, or null, marks the texture for rebuild. redraw encodes the
    /// bitmap into a texture, so the caller keeps ownership and the object must stay valid until
    /// that redraw has run. A null bitmap gives no texture, and the image is then not drawn.
    /// </summary>
    public Bitmap bmpImg {
        get {return m_bmpImgBuf;}
        set { if(m_bmpImgBuf == value) return;
              m_isNewTxrImgDraw = true;
              m_bmpImgBuf = value;
              if(!m_isRedrawManual) redraw(); }
      } Bitmap m_bmpImgBuf = null;
    bool m_isNewTxrImgDraw = true;
    Texture m_dxTxrImgDraw = null;

    /// <summary>
    /// The getter truncates each float toward zero, so X 10.7 reads back as 10. The setter widens
    /// to RectangleF and goes through rectfImg, so the same change check and automatic redraw
    /// apply.
    /// </summary>
    public Rectangle rectImg {
        get {
          return new Rectangle((int)m_rectfImgBuf.X, (int)m_rectfImgBuf.Y, (int)m_rectfImgBuf.Width, (int)m_rectfImgBuf.Height);
        }
        set {
          rectfImg = new RectangleF(value.X, value.Y, value.Width, value.Height);
        }
      }
    /// <summary>
    /// Sets where the main bitmap goes in control pixels. dxDraw scales the texture to Width by
    /// Height and puts its top-left corner at X, Y.
    /// </summary>
    public RectangleF rectfImg {
        get {return m_rectfImgBuf;}
        set { if(m_rectfImgBuf == value) return;
              m_isNewRectImgDraw = true;
              m_rectfImgBuf = value;
              if(!m_isRedrawManual) redraw(); }
      } RectangleF m_rectfImgBuf = new RectangleF();
    bool m_isNewRectImgDraw = true;
    RectangleF m_rectfImgDraw = new RectangleF();

    /// <summary>
    /// Copies the screen pixels over the control's client area with CopyFromScreen into a new
    /// Bitmap, which the caller must dispose. The control must already be stored by initialize. Any
    /// window lying over the control at that moment is captured too.
    /// </summary>
    public Bitmap bmpCtrl {
        get {
          Rectangle rectScreen = m_ctrlView.RectangleToScreen( m_ctrlView.ClientRectangle );
          Bitmap bmp = new Bitmap( m_ctrlView.ClientSize.Width, m_ctrlView.ClientSize.Height );
          Graphics gra = Graphics.FromImage(bmp);
          gra.CopyFromScreen( rectScreen.X, rectScreen.Y, 0, 0, rectScreen.Size, CopyPixelOperation.SourceCopy );
          gra.Dispose();

          return bmp;
        }
      }


    /// <summary>
    /// Shows or hides a small corner triangle. Unlike most setters it does not call redraw, so the
    /// change appears on the next redraw.
    /// </summary>
    public bool isCached {
        get {return m_isCachedBuf;}
        set { if(value == m_isCachedBuf) return;
              m_isCachedBuf = value;
              m_isNewCachedDraw = true; }
      } bool m_isCachedBuf = false;
    /// <summary>
    /// Sets the triangle's colour. No setter exists for it, so it stays orange.
    /// </summary>
    Color m_colCachedBuf = Color.Orange;
    bool m_isNewCachedDraw = true;
    DxShape m_dxShCachedDraw = null;


    /// <summary>
    /// The second bitmap goes through the same sprite batch right after the main one, so it lies on
    /// top, blended with the fAlphaFusion alpha. Null removes it.
    /// </summary>
    public Bitmap bmpFusion {
        get {return m_bmpFusionBuf;}
        set { if(m_bmpFusionBuf == value) return;
              m_bmpFusionBuf = value;
              m_isNewBmpFusionDraw = true;
              if(!m_isRedrawManual) redraw(); }
      } Bitmap m_bmpFusionBuf = null;
    bool m_isNewBmpFusionDraw = true;
    Texture m_dxTxrFusionDraw = null;

    public RectangleF rectfFusion {
        get {return m_rectfFusionBuf;}
        set { if(m_rectfFusionBuf == value) return;
              m_rectfFusionBuf = value;
              m_isNewRectFusionDraw = true;
              if(!m_isRedrawManual) redraw(); }
      } RectangleF m_rectfFusionBuf = new RectangleF();
    bool m_isNewRectFusionDraw = true;
    RectangleF m_rectfFusionDraw = new RectangleF();

    /// <summary>
    /// This is the opacity of the second bitmap, expected from 0 to 1. redraw turns it into an
    /// alpha byte as 255 times the value, truncated, so 0.5 gives 127. Values outside that range
    /// are not clamped.
    /// </summary>
    public float fAlphaFusion {
        get {return m_fAlfaFusionBuf;}
        set { if(m_fAlfaFusionBuf == value) return;
              m_fAlfaFusionBuf = value;
              m_isNewIAlphaFusionDraw = true;
              if(!m_isRedrawManual) redraw(); }
      } float m_fAlfaFusionBuf = 0.5F;
    bool m_isNewIAlphaFusionDraw = true;
    /// <summary>
    /// Starts at 127, the same byte the 0.5 default produces.
    /// </summary>
    int m_iAlfaFusionDraw = 127;


    public Color colTopLeft {
        get {return m_col1Buf;}
        set { if(m_col1Buf == value) return;
              m_isNewCol1Draw = true;
              m_col1Buf = value;
              if(!m_isRedrawManual) redraw(); }
      } Color m_col1Buf = Color.LightGreen;
    bool m_isNewCol1Draw = true;
    Color m_col1Draw = Color.LightGreen;
    /// <summary>
    /// Assigning another Font object rebuilds the Direct3D font in redraw. If the slot is null at
    /// that point, it is refilled with a fresh clone of the default.
    /// </summary>
    public Font fontTopLeft {
        get {return m_font1Buf;}
        set { if(m_font1Buf == value) return;
              m_isNewDxFont1Draw = true;
              m_font1Buf = value;
              if(!m_isRedrawManual) redraw(); }
      } Font m_font1Buf;
    bool m_isNewDxFont1Draw = true;
    DxFont m_dxFont1Draw = null;
    /// <summary>
    /// Decides how iArea1Wid is read: as pixels when true, or as a percentage of the text area
    /// width when false. Like iArea1Wid, it only raises the flag and waits for the next redraw.
    /// </summary>
    public bool isArea1Px {
        get {return m_isArea1PxBuf;}
        set { if(m_isArea1PxBuf == value) return;
              m_isArea1PxBuf = value;
              m_isNewArea1Draw = true; }
      } bool m_isArea1PxBuf = false;
    /// <summary>
    /// Sets the width of the box that wraps strTextTopLeft. With the default 100 in percentage
    /// mode, the box spans the full text area width.
    /// </summary>
    public int iArea1Wid {
        get {return m_iArea1Buf;}
        set { if(m_iArea1Buf == value) return;
              m_iArea1Buf = value;
              m_isNewArea1Draw = true; }
      } int m_iArea1Buf = 100;
    bool m_isNewArea1Draw = true;
    /// <summary>
    /// Holds the wrapping box for strTextTopLeft. It starts at the client area's top-left corner,
    /// with the width derived in redraw and the full text-area height.
    /// </summary>
    Rectangle m_rectArea1Draw;
    public string strTextTopLeft {
        get {return m_strText1Buf;}
        set { if(m_strText1Buf == value) return;
              m_isNewText1Draw = true;
              m_strText1Buf = value;
              if(!m_isRedrawManual) redraw();  }
      } string m_strText1Buf = null;
    bool m_isNewText1Draw = true;
    string m_strText1Draw = null;


    public Color colTopRight {
        get {return m_col2Buf;}
        set { if(m_col2Buf == value) return;
              m_isNewCol2Draw = true;
              m_col2Buf = value;
              if(!m_isRedrawManual) redraw(); }
      } Color m_col2Buf = Color.Orange;
    bool m_isNewCol2Draw = true;
    Color m_col2Draw = Color.Orange;
    public Font fontTopRight {
        get {return m_font2Buf;}
        set { if(m_font2Buf == value) return;
              m_isNewDxFont2Draw = true;
              m_font2Buf = value;
              if(!m_isRedrawManual) redraw(); }
      } Font m_font2Buf;
    bool m_isNewDxFont2Draw = true;
    DxFont m_dxFont2Draw = null;
    public string strTextTopRight {
        get {return m_strText2Buf;}
        set { if(m_strText2Buf == value) return;
              m_isNewText2Draw = true;
              m_strText2Buf = value;
              if(!m_isRedrawManual) redraw(); }
      } string m_strText2Buf = null;
    bool m_isNewText2Draw = true;
    string m_strText2Draw = null;


    public Color colBottomLeft {
        get {return m_col3Buf;}
        set { if(m_col3Buf == value) return;
              m_isNewCol3Draw = true;
              m_col3Buf = value;
              if(!m_isRedrawManual) redraw(); }
      } Color m_col3Buf = Color.Orange;
    bool m_isNewCol3Draw = true;
    Color m_col3Draw = Color.Orange;
    public Font fontBottomLeft {
        get {return m_font3Buf;}
        set { if(m_font3Buf == value) return;
              m_isNewDxFont3Draw = true;
              m_font3Buf = value;
              if(!m_isRedrawManual) redraw(); }
      } Font m_font3Buf;
    bool m_isNewDxFont3Draw = true;
    DxFont m_dxFont3Draw = null;
    public string strTextBottomLeft {
        get {return m_strText3Buf;}
        set { if(m_strText3Buf == value) return;
              m_isNewText3Draw = true;
              m_strText3Buf = value;
              if(!m_isRedrawManual) redraw(); }
      } string m_strText3Buf = null;
    bool m_isNewText3Draw = true;
    string m_strText3Draw = null;
    /// <summary>
    /// Caches where the bottom-left text is placed. Rectangle.Empty means not measured yet: dxDraw
    /// measures and stores it on first use, and redraw sends it back to Empty when the font or text
    /// changes.
    /// </summary>
    Rectangle m_rectText3Draw;


    public Color colBottomRight {
        get {return m_col4Buf;}
        set { if(m_col4Buf == value) return;
              m_isNewCol4Draw = true;
              m_col4Buf = value;
              if(!m_isRedrawManual) redraw(); }
      } Color m_col4Buf = Color.Orange;
    bool m_isNewCol4Draw = true;
    Color m_col4Draw = Color.Orange;
    public Font fontBottomRight {
        get {return m_font4Buf;}
        set { if(m_font4Buf == value) return;
              m_isNewDxFont4Draw = true;
              m_font4Buf = value;
              if(!m_isRedrawManual) redraw(); }
      } Font m_font4Buf;
    bool m_isNewDxFont4Draw = true;
    DxFont m_dxFont4Draw = null;
    public string strTextBottomRight {
        get {return m_strText4Buf;}
        set { if(m_strText4Buf == value) return;
              m_isNewText4Draw = true;
              m_strText4Buf = value;
              if(!m_isRedrawManual) redraw();  }
      } string m_strText4Buf = null;
    bool m_isNewText4Draw = true;
    string m_strText4Draw = null;
    /// <summary>
    /// Caches the same kind of placement for the bottom-right text, with the same Empty rule.
    /// </summary>
    Rectangle m_rectText4Draw;

        

    public Color colOri {
        get {return m_colOriBuf;}
        set { if(m_colOriBuf == value) return;
              m_colOriBuf = value;
              m_isNewColOriDraw = true;
              if(!m_isRedrawManual) redraw();  }
      } Color m_colOriBuf = Color.Yellow;
    bool m_isNewColOriDraw = true;
    Color m_colOriDraw = Color.Yellow;
    public Font fontOri {
        get {return m_fontOriBuf;}
        set { if(m_fontOriBuf == value) return;
              m_fontOriBuf = value;
              m_isNewDxFontOriDraw = true;
              if(!m_isRedrawManual) redraw();  }
      } Font m_fontOriBuf;
    bool m_isNewDxFontOriDraw = true;
    DxFont m_dxFontOriDraw = null;
    /// <summary>
    /// Holds four optional edge captions, which dxDraw reads by index: 0 left, 1 bottom, 2 right, 3
    /// top. Null entries are skipped, and an array shorter than four shows nothing. redraw copies
    /// the entries, so later writes into the caller's array take effect only when a new array is
    /// assigned.
    /// </summary>
    public string[] astrTextOri {
        get {return m_astrTextOriBuf;}
        set { if(m_astrTextOriBuf == value) return;
              m_astrTextOriBuf = value;
              m_isNewTextOriDraw = true;
              if(!m_isRedrawManual) redraw();  }
      } string[] m_astrTextOriBuf = null;
    bool m_isNewTextOriDraw = true;
    string[] m_astrTextOriDraw = null;
    /// <summary>
    /// Caches where the four edge captions go. Empty marks a caption to be measured on its next
    /// draw.
    /// </summary>
    Rectangle m_rectOriLtDraw = Rectangle.Empty;
    Rectangle m_rectOriRtDraw = Rectangle.Empty;
    Rectangle m_rectOriTopDraw = Rectangle.Empty;
    Rectangle m_rectOriBottomDraw = Rectangle.Empty;




    public Color colShape {
        get {return m_colShapeBuf;}
        set { if(m_colShapeBuf == value) return;
              m_isNewColShapeDraw = true;
              m_colShapeBuf = value;
              if(!m_isRedrawManual) redraw(); }
      } Color m_colShapeBuf = Color.Orange;
    bool m_isNewColShapeDraw = true;
    Color m_colShapeDraw = Color.Orange;
    /// <summary>
    /// This setter has no equality check. Assigning even the same object rebuilds the shape font
    /// and, through the shape flag raised in redraw, every shape in lstShape.
    /// </summary>
    public Font fontShape {
        get {return m_fontShapeBuf;}
        set { m_isNewDxFontShapeDraw = true;
              m_fontShapeBuf = value;
              if(!m_isRedrawManual) redraw(); }
      } Font m_fontShapeBuf;
    bool m_isNewDxFontShapeDraw = true;
    DxFont m_dxFontShapeDraw = null;

    public bool isDashShape {
        get {return m_isDashShapeBuf;}
        set { if(m_isDashShapeBuf == value) return;
              m_isNewAdxShapeDraw = true;
              m_isDashShapeBuf = value;
              if(!m_isRedrawManual) redraw(); }
      } bool m_isDashShapeBuf = false;
    public float fWidthShape {
        get {return m_fWidthShapeBuf;}
        set { if(m_fWidthShapeBuf == value) return;
              m_isNewAdxShapeDraw = true;
              m_fWidthShapeBuf = value;
              if(!m_isRedrawManual) redraw(); }
      } float m_fWidthShapeBuf = 1F;
    /// <summary>
    /// redraw turns these shapes into vertex data, and dxDraw labels each one with its 1-based
    /// position in the list. Any assignment rebuilds them, including the same list object, which is
    /// how in-place edits of the list become visible. Null clears them.
    /// </summary>
    public System.Collections.Generic.List<coor.Shape2d> lstShape {
        get {return m_lstShapeBuf;}
        set { m_isNewAdxShapeDraw = true;
              m_lstShapeBuf = value;
              if(!m_isRedrawManual) redraw();  }
      } System.Collections.Generic.List<coor.Shape2d> m_lstShapeBuf = null;
    bool m_isNewAdxShapeDraw = true;
    System.Collections.Generic.List<DxShape> m_lstDxShapeDraw = null;




    /// <summary>
    /// Front style. The colour, dash and width triplets for front, plane and back also style the
    /// corner polyline, chosen by the sign of dDistCornerCross.
    /// </summary>
    public Color colCrossFront {
        get {return m_colCrossFrontBuf;}
        set { if(m_colCrossFrontBuf == value) return;
              m_colCrossFrontBuf = value;
              m_isNewAdxShCrossDraw = true;
              if(!m_isRedrawManual) redraw();
            }
      } Color m_colCrossFrontBuf = Color.Orange;
    public Color colCrossPlane {
        get {return m_colCrossPlaneBuf;}
        set { if(m_colCrossPlaneBuf == value) return;
              m_colCrossPlaneBuf = value;
              m_isNewAdxShCrossDraw = true;
              if(!m_isRedrawManual) redraw();
            }
      } Color m_colCrossPlaneBuf = Color.Yellow;
    public Color colCrossBack {
        get {return m_colCrossBackBuf;}
        set { if(m_colCrossBackBuf == value) return;
              m_colCrossBackBuf = value;
              m_isNewAdxShCrossDraw = true;
              if(!m_isRedrawManual) redraw();
            }
      } Color m_colCrossBackBuf = Color.Blue;


    public bool isDashCrossFront {
        get {return m_isDashCrossFrontBuf;}
        set { if(m_isDashCrossFrontBuf == value) return;
              m_isDashCrossFrontBuf = value;
              m_isNewAdxShCrossDraw = true;
              if(!m_isRedrawManual) redraw();
            }
      } bool m_isDashCrossFrontBuf = true;
    public bool isDashCrossPlane {
        get {return m_isDashCrossPlaneBuf;}
        set { if(m_isDashCrossPlaneBuf == value) return;
              m_isDashCrossPlaneBuf = value;
              m_isNewAdxShCrossDraw = true;
              if(!m_isRedrawManual) redraw();
            }
      } bool m_isDashCrossPlaneBuf = true;
    public bool isDashCrossBack {
        get {return m_isDashCrossBackBuf;}
        set { if(m_isDashCrossBackBuf == value) return;
              m_isDashCrossBackBuf = value;
              m_isNewAdxShCrossDraw = true;
              if(!m_isRedrawManual) redraw();
            }
      } bool m_isDashCrossBackBuf = true;


    public float fWidthCrossFront {
        get {return m_fWidthCrossFrontBuf;}
        set { if(m_fWidthCrossFrontBuf == value) return;
              m_fWidthCrossFrontBuf = value;
              m_isNewAdxShCrossDraw = true;
              if(!m_isRedrawManual) redraw();
            }
      } float m_fWidthCrossFrontBuf = 1F;
    public float fWidthCrossPlane {
        get {return m_fWidthCrossPlaneBuf;}
        set { if(m_fWidthCrossPlaneBuf == value) return;
              m_fWidthCrossPlaneBuf = value;
              m_isNewAdxShCrossDraw = true;
              if(!m_isRedrawManual) redraw();
            }
      } float m_fWidthCrossPlaneBuf = 1F;
    public float fWidthCrossBack {
        get {return m_fWidthCrossBackBuf;}
        set { if(m_fWidthCrossBackBuf == value) return;
              m_fWidthCrossBackBuf = value;
              m_isNewAdxShCrossDraw = true;
              if(!m_isRedrawManual) redraw();
            }
      } float m_fWidthCrossBackBuf = 1F;


    /// <summary>
    /// Chooses the corner polyline's style: a positive value uses the front style, a negative value
    /// the back style, and exactly zero the plane style. Every assignment rebuilds all four
    /// polylines.
    /// </summary>
    public double dDistCornerCross {
        get {return m_dDistCorner;}
        set {m_dDistCorner = value;
              m_isNewAdxShCrossDraw = true;
              if(!m_isRedrawManual) redraw();
            }
      } double m_dDistCorner;


    /// <summary>
    /// Holds polyline points in control pixels, where N points give N-1 line segments. Null or
    /// fewer than two points draws nothing for this polyline. There is no equality check, so
    /// reassigning the same array after editing it takes effect.
    /// </summary>
    public coor.Pt2d[] apt2dFrontCross {
        get {return m_apt2dCrossFrontBuf;}
        set {m_apt2dCrossFrontBuf = value;
              m_isNewAdxShCrossDraw = true;
              if(!m_isRedrawManual) redraw();
            }
      } coor.Pt2d[] m_apt2dCrossFrontBuf = null;
    public coor.Pt2d[] apt2dPlaneCross {
        get {return m_apt2dCrossPlaneBuf;}
        set {m_apt2dCrossPlaneBuf = value;
              m_isNewAdxShCrossDraw = true;
              if(!m_isRedrawManual) redraw();
            }
      } coor.Pt2d[] m_apt2dCrossPlaneBuf = null;
    public coor.Pt2d[] apt2dBackCross {
        get {return m_apt2dCrossBackBuf;}
        set {m_apt2dCrossBackBuf = value;
              m_isNewAdxShCrossDraw = true;
              if(!m_isRedrawManual) redraw();
            }
      } coor.Pt2d[] m_apt2dCrossBackBuf = null;
    public coor.Pt2d[] apt2dCornerCross {
        get {return m_apt2dCrossCornerBuf;}
        set {m_apt2dCrossCornerBuf = value;
              m_isNewAdxShCrossDraw = true;
              if(!m_isRedrawManual) redraw();
            }
      } coor.Pt2d[] m_apt2dCrossCornerBuf = null;
    /// <summary>
    /// One flag covers all four polylines, so changing any cross property rebuilds all of them.
    /// </summary>
    bool m_isNewAdxShCrossDraw = true;
    DxShape[] m_adxShCrossFrontDraw = null;
    DxShape[] m_adxShCrossPlaneDraw = null;
    DxShape[] m_adxShCrossBackDraw = null;
    DxShape[] m_adxShCrossCornerDraw = null;


    public Color colCorrespond {
        get {return m_colCorrespondBuf;}
        set { if(m_colCorrespondBuf == value) return;
              m_isNewAdxShCorrespondDraw = true;
              m_colCorrespondBuf = value;
              if(!m_isRedrawManual) redraw();
            }
      } Color m_colCorrespondBuf = Color.Red;
    public bool isDashCorrespond {
        get {return m_isDashCorrespondBuf;}
        set { if(m_isDashCorrespondBuf == value) return;
              m_isNewAdxShCorrespondDraw = true;
              m_isDashCorrespondBuf = value;
              if(!m_isRedrawManual) redraw();
            }
      } bool m_isDashCorrespondBuf = false;
    public float fWidthCorrespond {
        get {return m_fWidthCorrespondBuf;}
        set { if(m_fWidthCorrespondBuf == value) return;
              m_isNewAdxShCorrespondDraw = true;
              m_fWidthCorrespondBuf = value;
              if(!m_isRedrawManual) redraw();
            }
      } float m_fWidthCorrespondBuf = 1F;
    /// <summary>
    /// Sets the point the four arms aim at. Null, or a point whose isEmpty is true, removes the
    /// arms. Every assignment rebuilds them.
    /// </summary>
    public coor.Pt2d pt2dCorrespond {
        get {return m_pt2dCorrespondBuf;}
        set { m_isNewAdxShCorrespondDraw = true;
              m_pt2dCorrespondBuf = value;
              if(!m_isRedrawManual) redraw();
            }
      } coor.Pt2d m_pt2dCorrespondBuf = new coor.Pt2d();
    bool m_isNewAdxShCorrespondDraw = true;
    DxShape[] m_adxShCorrespondDraw = null;


    public Bitmap bmpLoupe {
        get {return m_bmpLoupeBuf;}
        set { if(m_bmpLoupeBuf == value) return;
              m_isNewTxrLoupeDraw = true;
              m_bmpLoupeBuf = value;
              if(!m_isRedrawManual) redraw(); }
      } Bitmap m_bmpLoupeBuf = null;
    bool m_isNewTxrLoupeDraw = true;
    Texture m_dxTxrLoupeDraw = null;

    /// <summary>
    /// Sets the screen rectangle for the loupe bitmap and its frame. redraw rebuilds the frame's
    /// vertices from it.
    /// </summary>
    public Rectangle rectLoupe {
        get {return m_rectLoupeBuf;}
        set { if(m_rectLoupeBuf == value) return;
              m_isNewRectLoupeDraw = true;
              m_rectLoupeBuf = value;
              if(!m_isRedrawManual) redraw(); }
      } Rectangle m_rectLoupeBuf = new Rectangle();
    bool m_isNewRectLoupeDraw = true;
    Rectangle m_rectLoupeDraw = new Rectangle();
    DxShape m_dxShLoupeDraw = null;

    public Color colRuler {
        get {return m_colRulerBuf;}
        set { if(m_colRulerBuf == value) return;
              m_colRulerBuf = value;
              m_isNewDxShRulerDraw = true;
              if(!m_isRedrawManual) redraw(); }
      } Color m_colRulerBuf = Color.Violet;
    public bool isShowRuler {
        get {return m_isShowRulerBuf;}
        set { if(m_isShowRulerBuf == value) return;
              m_isShowRulerBuf = value;
              m_isNewDxShRulerDraw = true;
              if(!m_isRedrawManual) redraw(); }
      } bool m_isShowRulerBuf = true;
    /// <summary>
    /// Scales the bottom ruler's tick spacing: ticks sit 10 times this value apart. fPpmY does the
    /// same for the right ruler.
    /// </summary>
    public float fPpmX {
        get {return m_fDpmXBuf;}
        set { if(m_fDpmXBuf == value) return;
              m_fDpmXBuf = value;
              m_isNewDxShRulerDraw = true;
              if(!m_isRedrawManual) redraw(); }
      } float m_fDpmXBuf = 1F;
    public float fPpmY {
        get {return m_fDpmYBuf;}
        set { if(m_fDpmYBuf == value) return;
              m_fDpmYBuf = value;
              m_isNewDxShRulerDraw = true;
              if(!m_isRedrawManual) redraw(); }
      } float m_fDpmYBuf = 1F;
    bool m_isNewDxShRulerDraw = true;
    DxShape m_dxShRulerDraw = null;


    /// <summary>
    /// The scroll colour and the four scroll counters only raise flags and never call redraw
    /// themselves.
    /// </summary>
    public Color colScr {
        get {return m_colScrBuf;}
        set { if(m_colScrBuf == value) return;
              m_colScrBuf = value;
              m_isNewXScrDraw = true;
              m_isNewYSCrDraw = true; }
      } Color m_colScrBuf = Color.Orange;
    public int iXScrCur {
        get {return m_iXScrCurBuf;}
        set { if(m_iXScrCurBuf == value) return;
              m_iXScrCurBuf = value;
              m_isNewXScrDraw = true; }
      } int m_iXScrCurBuf = 0;
    /// <summary>
    /// Sets the number of slots along the width; 0 or 1 hides the horizontal marks. iXScrCur picks
    /// the highlighted slot, counted from 0.
    /// </summary>
    public int iXScrAll {
        get {return m_iXScrAllBuf;}
        set { if(m_iXScrAllBuf == value) return;
              m_iXScrAllBuf = value;
              m_isNewXScrDraw = true; }
      } int m_iXScrAllBuf = 0;
    public int iYScrCur {
        get {return m_iYScrCurBuf;}
        set { if(m_iYScrCurBuf == value) return;
              m_iYScrCurBuf = value;
              m_isNewYSCrDraw = true; }
      } int m_iYScrCurBuf = 0;
    public int iYScrAll {
        get {return m_iYScrAllBuf;}
        set { if(m_iYScrAllBuf == value) return;
              m_iYScrAllBuf = value;
              m_isNewYSCrDraw = true; }
      } int m_iYScrAllBuf = 0;
    /// <summary>
    /// Unlike the other flags these two start false. The scroll marks are first built only after a
    /// scroll property changes or Dispose raises the flags.
    /// </summary>
    bool m_isNewXScrDraw = false;
    bool m_isNewYSCrDraw = false;
    DxShape m_dxShXScrLineDraw = null;
    DxShape m_dxShYScrLineDraw = null;
    DxShape m_dxShXScrBarDraw = null;
    DxShape m_dxShYScrBarDraw = null;


    readonly Point M_PT_0_0 = new Point(0, 0);
    /// <summary>
    /// This is the default for every font slot and for any null font: Times New Roman, 12 pixels,
    /// bold. Slots always receive clones, never this object.
    /// </summary>
    readonly Font M_FONT_DEF = new Font("Times New Roman", 12.0F, FontStyle.Bold, GraphicsUnit.Pixel);

    /// <summary>
    /// Lets the top-left text show again, because dxDraw prefers the error text while one is held.
    /// </summary>
    public void clearError() {
        m_strError = null;
      }
    /// <summary>
    /// Returns false only when the device and sprite were created. True means either that the
    /// object was not unloaded, so nothing changed, or that setup failed. The form handle becomes
    /// the device's focus window and the control becomes its drawing window.
    /// </summary>
    public bool initialize(Form frmViewArg, Control ctrlViewArg) {
        // A call while loaded, drawing or initializing returns true without touching the device.
        if(m_state != state.unloaded) return true;
        m_state = state.initializing;
        // With a null form or control the state stays at initializing, and redraw does not paint
        // in that state.
        if(frmViewArg == null) return true;
        if(ctrlViewArg == null) return true;

        m_frmView = frmViewArg;
        m_ctrlView = ctrlViewArg;

        // The text area is the control's outer size less 6 pixels each way, anchored at 0,0. For
        // example, a 640 by 480 control gives 634 by 474.
        m_rectAll = new Rectangle( new Point(0, 0), new Size(ctrlViewArg.Size.Width - 4 - 2, ctrlViewArg.Size.Height - 4 - 2) );

        // Uses windowed mode with a discarded back buffer, so dxDraw clears and fully repaints
        // every frame.
        PresentParameters pp = new PresentParameters();
        try {
          pp.Windowed = true;
          pp.SwapEffect = SwapEffect.Discard;
          pp.DeviceWindow = m_ctrlView;
          }
        catch {
          return true;
          }

        bool isCreated = false;
        // Tries a hardware device with hardware vertex processing first, then hardware with
        // software vertex processing, then the reference device. The loop body runs once, because
        // each branch either sets isCreated or returns. If all three fail, the state goes back to
        // unloaded.
        while(!isCreated) {
          if(m_dxDev != null) m_dxDev.Dispose();
          try {
            m_dxDev = new Device(0, DeviceType.Hardware, m_frmView.Handle, CreateFlags.HardwareVertexProcessing, pp);
            isCreated = true;
            }
          catch {
            try {
              m_dxDev = new Device(0, DeviceType.Hardware, m_frmView.Handle, CreateFlags.SoftwareVertexProcessing, pp);
              isCreated = true;
              }
            catch {
              try {
                m_dxDev = new Device(0, DeviceType.Reference, m_frmView.Handle, CreateFlags.SoftwareVertexProcessing, pp);
                isCreated = true;
                }
              catch {
                m_state = state.unloaded;
                return true;
                }
              }
            }
          }

        // When the device is lost, the Dispose(object, EventArgs) handler runs. It frees
        // everything and sets m_isLost, so a later redraw builds the device again.
        m_dxDev.DeviceLost += new EventHandler(Dispose);
        // Sets source-alpha over inverse-source-alpha blending, so the fusion alpha and
        // translucent colours mix with what is already drawn.
        m_dxDev.RenderState.AlphaBlendEnable = true;
        m_dxDev.RenderState.SourceBlend = Blend.SourceAlpha;
        m_dxDev.RenderState.DestinationBlend = Blend.InvSourceAlpha;

        // The sprite draws the bitmaps. It is created against the new device, after any sprite
        // left from an earlier device is disposed.
        if(m_dxSprite != null) m_dxSprite.Dispose();
        m_dxSprite = new Sprite(m_dxDev);

        m_state = state.loaded;
        m_isOkDwmFlush = true;
        return false;
      }
    /// <summary>
    /// Frees the six fonts, three textures and the sprite, then the device last. Errors during
    /// release are swallowed, so the flag reset below still runs. The vertex shapes in Draw fields
    /// are left as they are and replaced when their flags cause a rebuild.
    /// </summary>
    public void Dispose() {
        m_state = state.disposing;
        try {
          if(m_dxFont1Draw != null) m_dxFont1Draw.Dispose();
          m_dxFont1Draw = null;
          if(m_dxFont2Draw != null) m_dxFont2Draw.Dispose();
          m_dxFont2Draw = null;
          if(m_dxFont3Draw != null) m_dxFont3Draw.Dispose();
          m_dxFont3Draw = null;
          if(m_dxFont4Draw != null) m_dxFont4Draw.Dispose();
          m_dxFont4Draw = null;
          if(m_dxFontOriDraw != null) m_dxFontOriDraw.Dispose();
          m_dxFontOriDraw = null;
          if(m_dxFontShapeDraw != null) m_dxFontShapeDraw.Dispose();
          m_dxFontShapeDraw = null;
          if(m_dxTxrImgDraw != null) m_dxTxrImgDraw.Dispose();
          m_dxTxrImgDraw = null;
          if(m_dxTxrLoupeDraw != null) m_dxTxrLoupeDraw.Dispose();
          m_dxTxrLoupeDraw = null;
          if(m_dxTxrFusionDraw != null) m_dxTxrFusionDraw.Dispose();
          m_dxTxrFusionDraw = null;
          if(m_dxSprite != null) m_dxSprite.Dispose();
          m_dxSprite = null;
          if(m_dxDev != null) m_dxDev.Dispose();
          m_dxDev = null;
          }
        catch {
          }

        // Raising these flags makes the first redraw after a new initialize rebuild every font,
        // texture and shape against the new device. The area, second-bitmap rectangle and alpha
        // flags are not raised, because their Draw values are plain numbers that stay valid.
        m_isNewTxrImgDraw = true;
        m_isNewRectImgDraw = true;
        m_isNewCachedDraw = true;
        m_isNewCol1Draw = true;
        m_isNewDxFont1Draw = true;
        m_isNewText1Draw = true;
        m_isNewCol2Draw = true;
        m_isNewDxFont2Draw = true;
        m_isNewText2Draw = true;
        m_isNewCol3Draw = true;
        m_isNewDxFont3Draw = true;
        m_isNewText3Draw = true;
        m_isNewCol4Draw = true;
        m_isNewDxFont4Draw = true;
        m_isNewText4Draw = true;
        m_isNewColOriDraw = true;
        m_isNewDxFontOriDraw = true;
        m_isNewTextOriDraw = true;
        m_isNewColShapeDraw = true;
        m_isNewDxFontShapeDraw = true;
        m_isNewAdxShapeDraw = true;
        m_isNewAdxShCrossDraw = true;
        m_isNewAdxShCorrespondDraw = true;
        m_isNewTxrLoupeDraw = true;
        m_isNewRectLoupeDraw = true;
        m_isNewDxShRulerDraw = true;
        m_isNewBmpFusionDraw = true;
        m_isNewIp = true;

        m_isNewXScrDraw = true;
        m_isNewYSCrDraw = true;

        // Ending at unloaded lets initialize run again.
        m_state = state.unloaded;
      }
    /// <summary>
    /// This handles DeviceLost. It unhooks itself first, so a later DeviceLost on this device does
    /// not call it again, then frees everything. m_isLost is set after Dispose, which does not
    /// touch it, so the next redraw initializes again.
    /// </summary>
    void Dispose(object sender, EventArgs e) {
        try {
          m_dxDev.DeviceLost -= new EventHandler(Dispose);
          }
        catch {
          }
        Dispose();
        m_isLost = true;
      }








    /// <summary>
    /// Builds a Direct3D font on the current device from a GDI+ Font: the height comes from
    /// Font.Height, plus the face name, the italic flag and a weight of Bold or Medium. Underline
    /// and strikeout are not carried over. A DirectXException leaves its message in m_strError and
    /// returns null.
    /// </summary>
    DxFont getDxFontFromFont(Font fontArg) {
        if(fontArg == null) fontArg = (Font)M_FONT_DEF.Clone();

      FontDescription fd = new FontDescription();
      fd.Height = fontArg.Height;
      fd.FaceName = fontArg.Name;
      fd.IsItalic = fontArg.Italic;
      fd.Weight = fontArg.Bold ? FontWeight.Bold : FontWeight.Medium;
      try {
        return new DxFont(m_dxDev, fd);
        }
      catch(DirectXException ex) {
        m_strError = "failed at new Microsoft.DirectX.Direct3D.Font(m_dxDev, fd);\nerror message: " + ex.Message + "\n" + ex.StackTrace;
        }
      return null;
      }
    /// <summary>
    /// Makes a device texture by saving the bitmap as BMP into a memory stream and loading that
    /// stream with TextureLoader. A null bitmap gives a null texture, which dxDraw skips. A load
    /// failure is recorded in m_strError and returns null.
    /// </summary>
    Texture getTxrFromBmp(Bitmap bmpArg) {
      if(bmpArg == null) return null;
      Stream strm = new MemoryStream();
      bmpArg.Save(strm, System.Drawing.Imaging.ImageFormat.Bmp);
      // Rewinds the stream after Save; otherwise the loader would start reading at its end.
      strm.Seek(0, SeekOrigin.Begin);
      try {
        return TextureLoader.FromStream(m_dxDev, strm, (int)strm.Length);
        }
      catch(DirectXException ex) {
        m_strError = "failed at TextureLoader.FromStream(this.device, strm, " + (int)strm.Length + ")\nerror message: " + ex.Message + "\n" + ex.StackTrace;
        }
      return null;
      }











    /// <summary>
    /// These are the ARGB values for the loupe frame: white on its left and top sides, black on its
    /// right and bottom.
    /// </summary>
    int M_INT_WHITE = Color.White.ToArgb();
    int M_INT_BLACK = Color.Black.ToArgb();
    /// <summary>
    /// Builds screen-space vertices for one line or circle. Widths up to 1.5 become 1-pixel line
    /// primitives, and wider ones become filled triangles spanning half the width on each side.
    /// Dashes alternate drawn and skipped pieces of about 5 times the width. dDist is used as the
    /// line's length or the circle's radius, and any other kind returns null.
    /// </summary>
    DxShape getDxShapeOfShape(coor.Shape2d shArg, Color colArg, bool isDashArg, float fWidthArg) {
      DxShape dxsh = null;


      // Every vertex gets this one colour, so each shape is a single flat colour.
      int iColorShRev = colArg.ToArgb();

      CustomVertex.TransformedColored[] verts;


//-- 線--
      if(shArg.kind == coor.Shape2d.Kind.line) {
//- 太さ 1 以下 -
        if(fWidthArg <= 1.5f) {
//-- 点線 --
          if(isDashArg) {
            // Counts equal pieces along the line and forces the count odd, so the first and last
            // pieces are both drawn. For example, length 100 and width 1 gives 20, raised to 21,
            // so 22 vertices make 11 dashes about 4.76 pixels long with 10 gaps between them.
            int iLineCnt = (int)(shArg.dDist / (fWidthArg * 5f));
            if(iLineCnt % 2 == 0) ++iLineCnt;

            double dX = shArg.pt2dEnd.dX - shArg.pt2dStart.dX;
            double dY = shArg.pt2dEnd.dY - shArg.pt2dStart.dY;

            // Vertex i sits at fraction i over the count along the line. The final vertex is taken
            // from ptfEnd instead.
            verts = new CustomVertex.TransformedColored[iLineCnt + 1];
            for(int iL = 0; iL < iLineCnt; ++iL) {
              float x = (float)(shArg.pt2dStart.dX + ((dX * iL) / iLineCnt));
              float y = (float)(shArg.pt2dStart.dY + ((dY * iL) / iLineCnt));
              verts[iL] = new CustomVertex.TransformedColored(x, y, 0f, 1f, iColorShRev);
              }
              // 線の終点
            verts[iLineCnt] = new CustomVertex.TransformedColored(shArg.ptfEnd.X, shArg.ptfEnd.Y, 0f, 1f, iColorShRev);

            // The line list pairs vertices 0-1, 2-3 and so on, so even pieces are drawn and odd
            // pieces become gaps.
            dxsh = new DxShape(PrimitiveType.LineList, (iLineCnt+1)/2, verts, shArg.pt2dStart.pt);
            }
//-- 実線 --
          else {
            // A solid thin line is a single pair of vertices from start to end.
            verts = new CustomVertex.TransformedColored[2];
            verts[0] = new CustomVertex.TransformedColored(shArg.ptfStart.X, shArg.ptfStart.Y, 0f, 1f, iColorShRev);
            verts[1] = new CustomVertex.TransformedColored(shArg.ptfEnd.X, shArg.ptfEnd.Y, 0f, 1f, iColorShRev);
            dxsh = new DxShape(PrimitiveType.LineList, 1, verts, shArg.pt2dStart.pt);
            }
          }
//- 太さ 1 以上 -
        else {
//-- 垂直方向のベクトル・オフセット --
          double dX = shArg.pt2dEnd.dX - shArg.pt2dStart.dX;
          double dY = shArg.pt2dEnd.dY - shArg.pt2dStart.dY;
          // Offsets each edge by half the width perpendicular to the line: (dY, -dX) scaled by
          // width over twice the length. For example, (0,0) to (100,0) with width 4 gives an X
          // offset 0 and a Y offset -2, so the band spans y -2 to 2. A zero length gives NaN
          // offsets.
          float fXOfs = (float)((fWidthArg * dY) / (shArg.dDist * 2.0));
          float fYOfs = (float)((fWidthArg * dX * -1.0) / (shArg.dDist * 2.0));
//-- 点線 --
          if(isDashArg) {
            // Uses the same odd count rule as the thin dashed line; length 100 and width 4 gives
            // 5, already odd. vertsPlus and vertsMinus hold the two band edges at each of the
            // count+1 stations.
            int iRectCnt = (int)(shArg.dDist / (fWidthArg * 5f));
            if(iRectCnt % 2 == 0) ++iRectCnt;
            CustomVertex.TransformedColored[] vertsPlus = new CustomVertex.TransformedColored[iRectCnt + 1];
            CustomVertex.TransformedColored[] vertsMinus = new CustomVertex.TransformedColored[iRectCnt + 1];

            for(int iRc = 0; iRc <= iRectCnt; ++iRc) {
              float x  =  (float)(shArg.pt2dStart.dX + ((dX * iRc) / iRectCnt));
              float y  =  (float)(shArg.pt2dStart.dY + ((dY * iRc) / iRectCnt));
              float xP = x + fXOfs;
              float yP = y + fYOfs;
              float xM = x - fXOfs;
              float yM = y - fYOfs;
              vertsPlus[iRc] = new CustomVertex.TransformedColored(xP, yP, 0f, 1f, iColorShRev);
              vertsMinus[iRc] = new CustomVertex.TransformedColored(xM, yM, 0f, 1f, iColorShRev);
              }

            // Uses three vertices per station, and each even/odd pair of stations forms one dash
            // quad: even i adds P[i], P[i+1], M[i], and odd i adds P[i], M[i], M[i-1]. With 5
            // pieces, the quads fall between stations 0-1, 2-3 and 4-5, giving 3 dashes from 6
            // triangles. Because the count is odd the last index is odd, so P[i+1] stays in range.
            verts = new CustomVertex.TransformedColored[(iRectCnt+1) * 3];
            for(int iRc = 0; iRc <= iRectCnt; ++iRc) {
              if(iRc % 2 == 0) {
                verts[(iRc*3)+0] = vertsPlus[iRc];
                verts[(iRc*3)+1] = vertsPlus[iRc+1];
                verts[(iRc*3)+2] = vertsMinus[iRc];
                }
              else {
                verts[(iRc*3)+0] = vertsPlus[iRc];
                verts[(iRc*3)+1] = vertsMinus[iRc];
                verts[(iRc*3)+2] = vertsMinus[iRc-1];
                }
              }

            dxsh = new DxShape(PrimitiveType.TriangleList, iRectCnt+1, verts, shArg.pt2dStart.pt);
            }
//-- 実線 --
          else {
            // A solid thick line is one quad made of two triangles: start+, end+, start- and
            // start-, end+, end-.
            verts = new CustomVertex.TransformedColored[6];
            verts[0] = new CustomVertex.TransformedColored(shArg.ptfStart.X + fXOfs, shArg.ptfStart.Y + fYOfs, 0f, 1f, iColorShRev);
            verts[1] = new CustomVertex.TransformedColored(shArg.ptfEnd.X + fXOfs, shArg.ptfEnd.Y + fYOfs, 0f, 1f, iColorShRev);
            verts[2] = new CustomVertex.TransformedColored(shArg.ptfStart.X - fXOfs, shArg.ptfStart.Y - fYOfs, 0f, 1f, iColorShRev);
            verts[3] = verts[2];
            verts[4] = verts[1];
            verts[5] = new CustomVertex.TransformedColored(shArg.ptfEnd.X - fXOfs, shArg.ptfEnd.Y - fYOfs, 0f, 1f, iColorShRev);
            dxsh = new DxShape(PrimitiveType.TriangleList, 2, verts, shArg.pt2dStart.pt);
            }
//- 太さ 1 以上 --
          }
        }
//-- 円 --
      else if(shArg.kind == coor.Shape2d.Kind.circle) {
//- 中心と半径 -
        double dX = shArg.pt2dStart.dX;    // 円・中心X座標
        double dY = shArg.pt2dStart.dY;    // 円・中心Y座標
        double dR = shArg.dDist;           // 円・半径
//- 点数 -
        int iPtCnt = (int)(dR * 6.28 / (fWidthArg * 5.0));  // 円を三角形で近似するとき。"* 6.28" は円周。
        // Places about one point per 5 times the width of arc, at least 16, and always even so
        // that dashes pair up. For example, radius 50 and width 1 gives 314 over 5, which is 62.8
        // truncated to 62, already even. A count below 16 becomes 16, which is even.
        if(iPtCnt < 16) iPtCnt = 16;
        else if(iPtCnt % 2 != 0) ++iPtCnt;
//-- 線 --
        if(fWidthArg <= 1.5f) {
//-- 点線 --
          if(isDashArg) {
            // Point 0 is at angle 0, where Sin for X and Cos for Y put it straight below the
            // centre in screen coordinates, and each step adds 6.28 over the count. Here the
            // coordinates are truncated to whole pixels. The line list pairs points 0-1, 2-3 and
            // so on, so 62 points give 31 dashes.
            verts = new CustomVertex.TransformedColored[iPtCnt];
            for(int iP = 0; iP < iPtCnt; ++iP) {
              float xP = (int)(dX  +  dR * Math.Sin(iP * 6.28 / iPtCnt));
              float yP = (int)(dY  +  dR * Math.Cos(iP * 6.28 / iPtCnt));
              verts[iP] = new CustomVertex.TransformedColored(xP, yP, 0f, 1f, iColorShRev);
              }
            dxsh = new DxShape(PrimitiveType.LineList, iPtCnt/2, verts, shArg.pt2dStart.pt);
            }
//-- 実線 --
          else {
            // The strip needs one extra vertex, and copying the first point into it closes the
            // ring; 62 points draw 62 segments.
            verts = new CustomVertex.TransformedColored[iPtCnt+1];
            for(int iP = 0; iP < iPtCnt; ++iP) {
              float xP = (float)(dX  +  dR * Math.Sin(iP * 6.28 / iPtCnt));
              float yP = (float)(dY  +  dR * Math.Cos(iP * 6.28 / iPtCnt));
              verts[iP] = new CustomVertex.TransformedColored(xP, yP, 0f, 1f, iColorShRev);
              }
            verts[iPtCnt] = verts[0];
            dxsh = new DxShape(PrimitiveType.LineStrip, iPtCnt, verts, shArg.pt2dStart.pt);
            }
          }
//-- 太さ 1 以上 --
        else {
//- 円の内側と外側の半径 -
          double dRIn = dR - fWidthArg/2.0;
          // The inner radius is clamped at 0. When the width is more than twice the radius, all
          // inner points meet at the centre and the ring becomes a filled disc.
          if(dRIn < 0) dRIn = 0;
          double dROut = dR + fWidthArg/2.0;
//- 点の座標 -
          CustomVertex.TransformedColored[] vertsIn = new CustomVertex.TransformedColored[iPtCnt+1];
          // Both rings get a copy of point 0 at index iPtCnt, so the last segment can reach one
          // index past the loop.
          CustomVertex.TransformedColored[] vertsOut = new CustomVertex.TransformedColored[iPtCnt+1];
          for(int iP = 0; iP < iPtCnt; ++iP) {
            double dSin = Math.Sin( iP * 6.28 / iPtCnt );
            double dCos = Math.Cos( iP * 6.28 / iPtCnt );
            float xPIn =  (float)(dX  +  dRIn * dSin);
            float yPIn =  (float)(dY  +  dRIn * dCos);
            float xPOut = (float)(dX  +  dROut * dSin);
            float yPOut = (float)(dY  +  dROut * dCos);
            vertsIn[iP] =  new CustomVertex.TransformedColored(xPIn, yPIn, 0f, 1f, iColorShRev);
            vertsOut[iP] = new CustomVertex.TransformedColored(xPOut, yPOut, 0f, 1f, iColorShRev);
            }
          vertsIn[iPtCnt] = vertsIn[0];
          vertsOut[iPtCnt] = vertsOut[0];
//-- 点線 --
          if(isDashArg) {
            // Uses one triangle per point, and each even/odd pair forms one dash: even i gives
            // Out[i], In[i], In[i+1], and odd i gives Out[i], Out[i-1], In[i]. For example, radius
            // 50 and width 3 gives 314 over 15, which truncates to 20, so 20 triangles make 10
            // dashes.
            verts = new CustomVertex.TransformedColored[iPtCnt*3];
            for(int iP = 0; iP < iPtCnt; ++iP) {
              if(iP % 2 == 0) {
                verts[(iP*3)] = vertsOut[iP];
                verts[(iP*3)+1] = vertsIn[iP];
                verts[(iP*3)+2] = vertsIn[iP+1];
                }
              else {
                verts[(iP*3)] = vertsOut[iP];
                verts[(iP*3)+1] = vertsOut[iP-1];
                verts[(iP*3)+2] = vertsIn[iP];
                }
              }
            dxsh = new DxShape(PrimitiveType.TriangleList, iPtCnt, verts, shArg.pt2dStart.pt);
            }
//-- 実線 --
          else {
            // A solid ring gives every segment a quad of two triangles, so each point uses 6
            // vertices and 2 triangles.
            verts = new CustomVertex.TransformedColored[iPtCnt*6];
            for(int iP = 0; iP < iPtCnt; ++iP) {
              verts[(iP*6)] = vertsOut[iP];
              verts[(iP*6)+1] = vertsIn[iP];
              verts[(iP*6)+2] = vertsIn[iP+1];
              verts[(iP*6)+3] = vertsOut[iP+1];
              verts[(iP*6)+4] = vertsOut[iP];
              verts[(iP*6)+5] = vertsIn[iP+1];
              }
            dxsh = new DxShape(PrimitiveType.TriangleList, iPtCnt*2, verts, shArg.pt2dStart.pt);
            }
          }
        }

      // Returns null when the kind is neither line nor circle.
      return dxsh;
      }







    /// <summary>
    /// Copies each changed "Buf" value into its "Draw" counterpart and rebuilds only the device
    /// resources whose dirty flag is set, then draws one frame. It does nothing unless the state is
    /// loaded, or unloaded after a lost device, when it initializes again first. While it runs the
    /// state is drawing, so a setter that calls redraw from inside returns at once. Any exception
    /// ends the scene, its message goes into strError if that is empty, and the state goes back to
    /// loaded.
    /// </summary>
    public void redraw() {
        // Only an earlier lost device brings an unloaded object back here. Any other non-loaded
        // state just returns on the next line.
        if(m_isLost && m_state == state.unloaded) initialize(m_frmView, m_ctrlView);
        if(m_state != state.loaded) return;
        // Cleared only once the state is loaded again, so a failed initialize is retried on each
        // later call.
        m_isLost = false;

        // If CheckCooperativeLevel reports false, the device cannot render now, so it is thrown
        // away and rebuilt. The flags raised by Dispose make the steps below recreate every
        // resource.
        if(m_dxDev == null || !m_dxDev.CheckCooperativeLevel()) {
          Dispose();
          initialize(m_frmView, m_ctrlView);
          }

        // A setter reached during this call sees the drawing state, so its redraw returns at once.
        // Its flag stays raised for the next redraw if its block here has already run.
        m_state = state.drawing;

        try {
//----- 画像を書くための DirectX Texture -----
//- フィルタには "POINT"(なし) と "LINEAR"(あり) があり...
//  拡大・縮小の時、これを使い分ける。
            if(m_isNewIp) {
              m_isNewIp = false;
              switch(m_ipBuf) {
                case InterpolationMode.Bicubic:
                case InterpolationMode.HighQualityBicubic:
                  m_txrFilter = TextureFilter.PyramidalQuad;
                  break;
                case InterpolationMode.Bilinear:
                case InterpolationMode.HighQualityBilinear:
                  m_txrFilter = TextureFilter.Linear;
                  break;
                default:
                  m_txrFilter = TextureFilter.Point;
                  break;
                }
              // Only stage 0's magnification filter is set, so minification keeps whatever filter
              // the device already uses.
              m_dxDev.SetSamplerState(0, SamplerStageStates.MagFilter, (int)m_txrFilter);
              }

//----- 画像を書くための DirectX Texture -----
            if(m_isNewTxrImgDraw) {
              m_isNewTxrImgDraw = false;
              // The old texture is released before the new one is loaded, so a failed load leaves
              // no image instead of the previous one.
              if(m_dxTxrImgDraw != null) m_dxTxrImgDraw.Dispose();
              m_dxTxrImgDraw = getTxrFromBmp(m_bmpImgBuf);
              }
//----- 書く画像の位置と大きさ -----
            if(m_isNewRectImgDraw) {
              m_isNewRectImgDraw = false;

              m_rectfImgDraw = m_rectfImgBuf;
              }
//----- 下層に表示される画像を書くための DirectX Texture -----
            if(m_isNewBmpFusionDraw) {
              m_isNewBmpFusionDraw = false;
              if(m_dxTxrFusionDraw != null) m_dxTxrFusionDraw.Dispose();
              m_dxTxrFusionDraw = getTxrFromBmp(m_bmpFusionBuf);
              }
//----- 下層に表示される画像を書く位置と大きさ -----
            if(m_isNewRectFusionDraw) {
              m_isNewRectFusionDraw = false;

              m_rectfFusionDraw = m_rectfFusionBuf;
              }
//----- 二つの画像を合成する時の、上層の画像の淡さ -----
            if(m_isNewIAlphaFusionDraw) {
              m_isNewIAlphaFusionDraw = false;

              // For example, 0.5 gives 127.5, truncated to 127, and 1 gives 255.
              m_iAlfaFusionDraw = (int)(255 * m_fAlfaFusionBuf);
              }
//----- 図形を書くための "DxShape" -----
            if(m_isNewCachedDraw) {
              m_isNewCachedDraw = false;
              if(m_isCachedBuf) {
                // Builds a triangle in the bottom-left corner with 8-pixel legs: (0, H-8), (8, H),
                // (0, H). It uses the client height at the time of this rebuild only.
                int iHei = m_ctrlView.ClientSize.Height;

                int iYUR = iHei - 8;

                int iColorShRev = m_colCachedBuf.ToArgb();
                CustomVertex.TransformedColored[] verts = new CustomVertex.TransformedColored[3];
                verts[0] = new CustomVertex.TransformedColored(0.0f, iYUR, 0f, 1f, iColorShRev);
                verts[1] = new CustomVertex.TransformedColored(8.0f, iHei, 0f, 1f, iColorShRev);
                verts[2] = new CustomVertex.TransformedColored(0.0f, iHei, 0f, 1f, iColorShRev);

                m_dxShCachedDraw = new DxShape(PrimitiveType.TriangleList, 1, verts);
                }
              else
                m_dxShCachedDraw = null;
              }
//----- 図形を書くための "DxShape" -----
            if(m_isNewDxShRulerDraw) {
              m_isNewDxShRulerDraw = false;
              if(m_isShowRulerBuf) {
                CustomVertex.TransformedColored[] verts = new CustomVertex.TransformedColored[24];

                // Bottom ruler: six 10-pixel ticks on the bottom edge, at offsets -25, -15, -5, 5,
                // 15 and 25 times fPpmX from the horizontal centre. For example, width 640 and
                // fPpmX 2 put them at x 270, 290, 310, 330, 350 and 370.
                float fY0 = m_ctrlView.ClientSize.Height;
                float fY1 = fY0 - 10f;
                float fX0 = m_ctrlView.ClientSize.Width / 2f;
                for(int iLn = 0; iLn < 6; ++iLn) {
                  float fX = fX0 + m_fDpmXBuf * (-25f + 10f * iLn);
                  verts[(iLn*2)] =  new CustomVertex.TransformedColored(fX, fY1, 0f, 1f, m_colRulerBuf.ToArgb());
                  verts[(iLn*2)+1] = new CustomVertex.TransformedColored(fX, fY0, 0f, 1f, m_colRulerBuf.ToArgb());
                  }

                // The right ruler mirrors it with six 10-pixel ticks on the right edge around the
                // vertical centre, scaled by fPpmY, filling vertices 12 to 23. Together the 24
                // vertices make 12 lines.
                float fX0R = m_ctrlView.ClientSize.Width;
                float fX1R = fX0R - 10f;
                float fY0R = m_ctrlView.ClientSize.Height / 2f;
                for(int iLn = 0; iLn < 6; ++iLn) {
                  float fY = fY0R + m_fDpmYBuf * (-25f + 10f * iLn);
                  verts[(iLn*2)+12] =  new CustomVertex.TransformedColored(fX1R, fY, 0f, 1f, m_colRulerBuf.ToArgb());
                  verts[(iLn*2)+13] = new CustomVertex.TransformedColored(fX0R, fY, 0f, 1f, m_colRulerBuf.ToArgb());
                  }

                m_dxShRulerDraw = new DxShape(PrimitiveType.LineList, 12, verts);
                }
              else
                m_dxShRulerDraw = null;
              }
            // Records whether a font or text change in the current group invalidates the cached
            // text placements. dxDraw measures again any placement left Empty.
            bool isOkReset;
//----- 大コメント用の "Font" -----
            isOkReset = false;
            if(m_isNewColOriDraw) {
              m_isNewColOriDraw = false;
              m_colOriDraw = m_colOriBuf;
              }
            // A missing font is rebuilt too. That covers the first redraw after initialize and a
            // font that failed to build earlier. A null Font slot is first refilled with a default
            // clone.
            if(m_isNewDxFontOriDraw || m_dxFontOriDraw == null) {
              m_isNewDxFontOriDraw = false;
              if(m_dxFontOriDraw != null) m_dxFontOriDraw.Dispose();
              if(m_fontOriBuf == null) m_fontOriBuf = (Font)M_FONT_DEF.Clone();
              m_dxFontOriDraw = getDxFontFromFont(m_fontOriBuf);
              isOkReset = true;
              }
            if(m_isNewTextOriDraw) {
              m_isNewTextOriDraw = false;
              if(m_astrTextOriBuf == null)
                m_astrTextOriDraw = null;
              else {
                // Copying the entries keeps dxDraw unaffected by later writes into the caller's
                // array. A null array does not reset the placements, but dxDraw then draws no
                // captions.
                m_astrTextOriDraw = new string[ m_astrTextOriBuf.Length ];
                for(int iA = 0; iA < m_astrTextOriBuf.Length; ++iA)
                  m_astrTextOriDraw[iA] = m_astrTextOriBuf[iA];
                isOkReset = true;
                }
              }
            if(isOkReset) {
              m_rectOriLtDraw = Rectangle.Empty;
              m_rectOriBottomDraw = Rectangle.Empty;
              m_rectOriRtDraw = Rectangle.Empty;
              m_rectOriTopDraw = Rectangle.Empty;
              }
//----- エラーメッセージ用の "Font" -----
            if(m_isNewCol1Draw) {
              m_isNewCol1Draw = false;
              m_col1Draw = m_col1Buf;
              }
            if(m_isNewDxFont1Draw || m_dxFont1Draw == null) {
              m_isNewDxFont1Draw = false;
              if(m_dxFont1Draw != null) m_dxFont1Draw.Dispose();
              if(m_font1Buf == null) m_font1Buf = (Font)M_FONT_DEF.Clone();
              m_dxFont1Draw = getDxFontFromFont(m_font1Buf);
              }
            // Pixel mode clamps the width to the text area width. Percent mode scales it, so a
            // 634-pixel area at 50 gives 317. Percent values are not clamped, so 150 gives a box
            // wider than the area.
            if(m_isNewArea1Draw) {
              m_isNewArea1Draw = false;
              int iWid = 0;
              if(m_isArea1PxBuf) {
                iWid = m_iArea1Buf;
                if(m_rectAll.Width < iWid) iWid = m_rectAll.Width;
                }
              else
                iWid =  (m_rectAll.Width * m_iArea1Buf) / 100;
              Size sizeRect = new Size(iWid, m_rectAll.Height);
              m_rectArea1Draw = new Rectangle(m_ctrlView.ClientRectangle.Location, sizeRect);
              }
            if(m_isNewText1Draw) {
              m_isNewText1Draw = false;
              m_strText1Draw = m_strText1Buf;
              }
//----- 右上用の "Font" -----
            if(m_isNewCol2Draw) {
              m_isNewCol2Draw = false;
              m_col2Draw = m_col2Buf;
              }
            if(m_isNewDxFont2Draw || m_dxFont2Draw == null) {
              m_isNewDxFont2Draw = false;
              if(m_dxFont2Draw != null) m_dxFont2Draw.Dispose();
              if(m_font2Buf == null) m_font2Buf = (Font)M_FONT_DEF.Clone();
              m_dxFont2Draw = getDxFontFromFont(m_font2Buf);
              }
            if(m_isNewText2Draw) {
              m_isNewText2Draw = false;
              m_strText2Draw = m_strText2Buf;
              }
//----- 左下用の "Font" -----
            isOkReset = false;
            if(m_isNewCol3Draw) {
              m_isNewCol3Draw = false;
              m_col3Draw = m_col3Buf;
              }
            if(m_isNewDxFont3Draw || m_dxFont3Draw == null) {
              m_isNewDxFont3Draw = false;
              if(m_dxFont3Draw != null) m_dxFont3Draw.Dispose();
              if(m_font3Buf == null) m_font3Buf = (Font)M_FONT_DEF.Clone();
              m_dxFont3Draw = getDxFontFromFont(m_font3Buf);
              isOkReset = true;
              }
            if(m_isNewText3Draw) {
              m_isNewText3Draw = false;
              m_strText3Draw = m_strText3Buf;
              isOkReset = true;
              }
            // The bottom-left placement depends on both font and text, so either change sends it
            // back to Empty. A colour change alone keeps it.
            if(isOkReset) m_rectText3Draw = Rectangle.Empty;
//----- 右下用の "Font" -----
            isOkReset = false;
            if(m_isNewCol4Draw) {
              m_isNewCol4Draw = false;
              m_col4Draw = m_col4Buf;
              }
            if(m_isNewDxFont4Draw || m_dxFont4Draw == null) {
              m_isNewDxFont4Draw = false;
              if(m_dxFont4Draw != null) m_dxFont4Draw.Dispose();
              if(m_font4Buf == null) m_font4Buf = (Font)M_FONT_DEF.Clone();
              m_dxFont4Draw = getDxFontFromFont(m_font4Buf);
              isOkReset = true;
              }
            if(m_isNewText4Draw) {
              m_isNewText4Draw = false;
              m_strText4Draw = m_strText4Buf;
              isOkReset = true;
              }
            if(isOkReset) m_rectText4Draw = Rectangle.Empty;
//----- 図形を書くための "DxShape" -----
            if(m_isNewColShapeDraw) {
              // A new shape colour or font also raises the shape flag. The colour is baked into
              // the vertices, so every shape must be rebuilt.
              m_isNewColShapeDraw = false;
              m_colShapeDraw = m_colShapeBuf;
              m_isNewAdxShapeDraw = true;
              }
            // A null fontShape is passed as it is, and getDxFontFromFont substitutes the default
            // for it.
            if(m_isNewDxFontShapeDraw || m_dxFontShapeDraw == null) {
              m_isNewDxFontShapeDraw = false;
              if(m_dxFontShapeDraw != null) m_dxFontShapeDraw.Dispose();
              m_dxFontShapeDraw = getDxFontFromFont(m_fontShapeBuf);
              m_isNewAdxShapeDraw = true;
              }
            if(m_isNewAdxShapeDraw) {
              m_isNewAdxShapeDraw = false;
              // Each Shape2d becomes one DxShape with the shape colour, dash and width. The new
              // list keeps lstShape's order, which the numeric labels in dxDraw follow.
              if(m_lstShapeBuf == null)
                m_lstDxShapeDraw = null;
              else {
                m_lstDxShapeDraw = new System.Collections.Generic.List<DxShape>();
                foreach(coor.Shape2d sh in m_lstShapeBuf)
                  m_lstDxShapeDraw.Add( getDxShapeOfShape(sh, m_colShapeDraw, m_isDashShapeBuf, m_fWidthShapeBuf) );
                }
              }
            // Rebuilds all four polylines together when any cross setting changes. Each
            // consecutive pair of points becomes a line Shape2d converted with that polyline's
            // style.
            if(m_isNewAdxShCrossDraw) {
              m_isNewAdxShCrossDraw = false;
//-- 手前側断面 --
              if(m_apt2dCrossFrontBuf == null || m_apt2dCrossFrontBuf.Length < 2)
                m_adxShCrossFrontDraw = null;
              else {
                m_adxShCrossFrontDraw = new DxShape[m_apt2dCrossFrontBuf.Length - 1] ;
                for(int iCn = 0; iCn < m_apt2dCrossFrontBuf.Length - 1; ++iCn) {
                  coor.Shape2d sh = new coor.Shape2d(coor.Shape2d.Kind.line, m_apt2dCrossFrontBuf[iCn], m_apt2dCrossFrontBuf[iCn + 1]);
                  m_adxShCrossFrontDraw[iCn] = getDxShapeOfShape(sh, m_colCrossFrontBuf, m_isDashCrossFrontBuf, m_fWidthCrossFrontBuf);
                  }
                }
//-- 基準面断面 --
              if(m_apt2dCrossPlaneBuf == null || m_apt2dCrossPlaneBuf.Length < 2)
                m_adxShCrossPlaneDraw = null;
              else {
                m_adxShCrossPlaneDraw = new DxShape[m_apt2dCrossPlaneBuf.Length - 1] ;
                for(int iCn = 0; iCn < m_apt2dCrossPlaneBuf.Length - 1; ++iCn) {
                  coor.Shape2d sh = new coor.Shape2d(coor.Shape2d.Kind.line, m_apt2dCrossPlaneBuf[iCn], m_apt2dCrossPlaneBuf[iCn + 1]);
                  m_adxShCrossPlaneDraw[iCn] = getDxShapeOfShape(sh, m_colCrossPlaneBuf, m_isDashCrossPlaneBuf, m_fWidthCrossPlaneBuf);
                  }
                }
//-- 奥側断面 --
              if(m_apt2dCrossBackBuf == null || m_apt2dCrossBackBuf.Length < 2)
                m_adxShCrossBackDraw = null;
              else {
                m_adxShCrossBackDraw = new DxShape[m_apt2dCrossBackBuf.Length - 1] ;
                for(int iCn = 0; iCn < m_apt2dCrossBackBuf.Length - 1; ++iCn) {
                  coor.Shape2d sh = new coor.Shape2d(coor.Shape2d.Kind.line, m_apt2dCrossBackBuf[iCn], m_apt2dCrossBackBuf[iCn + 1]);
                  m_adxShCrossBackDraw[iCn] = getDxShapeOfShape(sh, m_colCrossBackBuf, m_isDashCrossBackBuf, m_fWidthCrossBackBuf);
                  }
                }
//-- コーナー断面 --
              if(m_apt2dCrossCornerBuf == null || m_apt2dCrossCornerBuf.Length < 2)
                m_adxShCrossCornerDraw = null;
              else {
                Color colBuf;
                bool isDashBuf;
                float fWidthBuf;
                if(0.0 < m_dDistCorner) {
                  colBuf = m_colCrossFrontBuf;    isDashBuf = m_isDashCrossFrontBuf;    fWidthBuf = m_fWidthCrossFrontBuf;
                  }
                else if(m_dDistCorner < 0.0) {
                  colBuf = m_colCrossBackBuf;    isDashBuf = m_isDashCrossBackBuf;    fWidthBuf = m_fWidthCrossBackBuf;
                  }
                else {
                  colBuf = m_colCrossPlaneBuf;    isDashBuf = m_isDashCrossPlaneBuf;    fWidthBuf = m_fWidthCrossPlaneBuf;
                  }
                m_adxShCrossCornerDraw = new DxShape[m_apt2dCrossCornerBuf.Length - 1] ;
                for(int iCn = 0; iCn < m_apt2dCrossCornerBuf.Length - 1; ++iCn) {
                  coor.Shape2d sh = new coor.Shape2d(coor.Shape2d.Kind.line, m_apt2dCrossCornerBuf[iCn], m_apt2dCrossCornerBuf[iCn + 1]);
                  m_adxShCrossCornerDraw[iCn] = getDxShapeOfShape(sh, colBuf, isDashBuf, fWidthBuf);
                  }
                }
              }
            if(m_isNewAdxShCorrespondDraw) {
              m_isNewAdxShCorrespondDraw = false;
              // Four arms run from the control edges toward the point and stop 10 pixels short of
              // it. For example, point (200,150) on a 640 by 480 client gives top
              // (200,0)-(200,140), right (640,150)-(210,150), bottom (200,480)-(200,160) and left
              // (0,150)-(190,150).
              if(m_pt2dCorrespondBuf == null || m_pt2dCorrespondBuf.isEmpty) 
                m_adxShCorrespondDraw = null;
              else {
                float fX = (float)m_pt2dCorrespondBuf.dX;
                float fY = (float)m_pt2dCorrespondBuf.dY;
                m_adxShCorrespondDraw = new DxShape[4] ;
                coor.Shape2d sh = new coor.Shape2d(coor.Shape2d.Kind.line, new coor.Pt2d(fX, 0), new coor.Pt2d(fX, fY - 10));
                m_adxShCorrespondDraw[0] = getDxShapeOfShape(sh, m_colCorrespondBuf, m_isDashCorrespondBuf, m_fWidthCorrespondBuf);
                sh = new coor.Shape2d(coor.Shape2d.Kind.line, new coor.Pt2d(m_ctrlView.ClientSize.Width, fY), new coor.Pt2d(fX + 10, fY));
                m_adxShCorrespondDraw[1] = getDxShapeOfShape(sh, m_colCorrespondBuf, m_isDashCorrespondBuf, m_fWidthCorrespondBuf);
                sh = new coor.Shape2d(coor.Shape2d.Kind.line, new coor.Pt2d(fX, m_ctrlView.ClientSize.Height), new coor.Pt2d(fX, fY + 10));
                m_adxShCorrespondDraw[2] = getDxShapeOfShape(sh, m_colCorrespondBuf, m_isDashCorrespondBuf, m_fWidthCorrespondBuf);
                sh = new coor.Shape2d(coor.Shape2d.Kind.line, new coor.Pt2d(0, fY), new coor.Pt2d(fX - 10, fY));
                m_adxShCorrespondDraw[3] = getDxShapeOfShape(sh, m_colCorrespondBuf, m_isDashCorrespondBuf, m_fWidthCorrespondBuf);
                }
              }
//----- 画像を書くための DirectX Texture -----
            if(m_isNewTxrLoupeDraw) {
              m_isNewTxrLoupeDraw = false;
              // Uses the same release-then-load step as the main image, so a failed load shows no
              // loupe bitmap.
              if(m_dxTxrLoupeDraw != null) m_dxTxrLoupeDraw.Dispose();
              m_dxTxrLoupeDraw = getTxrFromBmp(m_bmpLoupeBuf);
              }
//----- 図形を書くための "DxShape" -----
            if(m_isNewRectLoupeDraw) {
              m_isNewRectLoupeDraw = false;

              m_rectLoupeDraw = m_rectLoupeBuf;

              // Builds the frame as four lines on the rectangle's own edges: left and top in
              // white, right and bottom in black.
              CustomVertex.TransformedColored[] verts = new CustomVertex.TransformedColored[8];
              verts[0] = new CustomVertex.TransformedColored(m_rectLoupeDraw.Left, m_rectLoupeDraw.Bottom, 0f, 1f, M_INT_WHITE);
              verts[1] = new CustomVertex.TransformedColored(m_rectLoupeDraw.Left, m_rectLoupeDraw.Top, 0f, 1f, M_INT_WHITE);
              verts[2] = verts[1];
              verts[3] = new CustomVertex.TransformedColored(m_rectLoupeDraw.Right, m_rectLoupeDraw.Top, 0f, 1f, M_INT_WHITE);

              verts[4] = new CustomVertex.TransformedColored(m_rectLoupeDraw.Right, m_rectLoupeDraw.Top, 0f, 1f, M_INT_BLACK);
              verts[5] = new CustomVertex.TransformedColored(m_rectLoupeDraw.Right, m_rectLoupeDraw.Bottom, 0f, 1f, M_INT_BLACK);
              verts[6] = verts[5];
              verts[7] = new CustomVertex.TransformedColored(m_rectLoupeDraw.Left, m_rectLoupeDraw.Bottom, 0f, 1f, M_INT_BLACK);

              m_dxShLoupeDraw = new DxShape(PrimitiveType.LineList, 4, verts);
              }
//----- 図形を書くための "DxShape" -----
            if(m_isNewXScrDraw) {
              m_isNewXScrDraw = false;
              // With one slot or fewer, nothing is drawn along the width.
              if(m_iXScrAllBuf <= 1) {
                m_dxShXScrLineDraw = null;
                m_dxShXScrBarDraw = null;
                }
              else {
                int iColBuf = m_colScrBuf.ToArgb();
                // Each slot gets an equal share of the client width. For example, width 640, 4
                // slots and current 1 give a slot width of 160 and 10-pixel ticks at x 240, the
                // slot centre, on the top and bottom edges. A 4-pixel-high bar then runs from x
                // 160 to 320 along the bottom.
                float fWid =
                    m_ctrlView.ClientSize.Width / (float)m_iXScrAllBuf;
                float fYBase = m_ctrlView.ClientSize.Height;
                float fX = fWid * (m_iXScrCurBuf + 0.5f);
                float fY2 = fYBase - 10;
                CustomVertex.TransformedColored[] verts;
                verts = new CustomVertex.TransformedColored[4];
                verts[0] = new CustomVertex.TransformedColored(fX, 0, 0f, 1f, iColBuf);
                verts[1] = new CustomVertex.TransformedColored(fX, 10, 0f, 1f, iColBuf);
                verts[2] = new CustomVertex.TransformedColored(fX, fY2, 0f, 1f, iColBuf);
                verts[3] = new CustomVertex.TransformedColored(fX, fYBase, 0f, 1f, iColBuf);
                m_dxShXScrLineDraw = new DxShape(PrimitiveType.LineList, 2, verts);

                float fX0 = fWid * m_iXScrCurBuf;
                float fX1 = fWid * (m_iXScrCurBuf + 1);
                float fY0 = fYBase - 4;

                verts = new CustomVertex.TransformedColored[6];
                verts[0] = new CustomVertex.TransformedColored(fX0, fY0, 0f, 1f, iColBuf);
                verts[1] = new CustomVertex.TransformedColored(fX1, fY0, 0f, 1f, iColBuf);
                verts[2] = new CustomVertex.TransformedColored(fX1, fYBase, 0f, 1f, iColBuf);
                verts[3] = new CustomVertex.TransformedColored(fX1, fYBase, 0f, 1f, iColBuf);
                verts[4] = new CustomVertex.TransformedColored(fX0, fYBase, 0f, 1f, iColBuf);
                verts[5] = new CustomVertex.TransformedColored(fX0, fY0, 0f, 1f, iColBuf);
                m_dxShXScrBarDraw = new DxShape(PrimitiveType.TriangleList, 2, verts);

                }
              }
            if(m_isNewYSCrDraw) {
              m_isNewYSCrDraw = false;
              // Vertical counterpart: the slots divide the client height, 10-pixel ticks sit on
              // the left and right edges at the slot's centre height, and a 4-pixel-wide bar runs
              // along the right edge.
              if(m_iYScrAllBuf <= 1) {
                m_dxShYScrLineDraw = null;
                m_dxShYScrBarDraw = null;
                }
              else {
                int iColBuf = m_colScrBuf.ToArgb();
                float fXBase = m_ctrlView.ClientSize.Width;
                float fHei =
                    m_ctrlView.ClientSize.Height / (float)m_iYScrAllBuf;
                float fX2 = fXBase - 10;
                float fY = fHei * (m_iYScrCurBuf + 0.5f);
                CustomVertex.TransformedColored[] verts;
                verts = new CustomVertex.TransformedColored[4];
                verts[0] = new CustomVertex.TransformedColored(0, fY, 0f, 1f, iColBuf);
                verts[1] = new CustomVertex.TransformedColored(10, fY, 0f, 1f, iColBuf);
                verts[2] = new CustomVertex.TransformedColored(fX2, fY, 0f, 1f, iColBuf);
                verts[3] = new CustomVertex.TransformedColored(fXBase, fY, 0f, 1f, iColBuf);
                m_dxShYScrLineDraw = new DxShape(PrimitiveType.LineList, 2, verts);

                float fX0 = fXBase - 4;
                float fY0 = fHei * m_iYScrCurBuf;
                float fY1 = fHei * (m_iYScrCurBuf + 1);

                verts = new CustomVertex.TransformedColored[6];
                verts[0] = new CustomVertex.TransformedColored(fX0, fY0, 0f, 1f, iColBuf);
                verts[1] = new CustomVertex.TransformedColored(fXBase, fY0, 0f, 1f, iColBuf);
                verts[2] = new CustomVertex.TransformedColored(fXBase, fY1, 0f, 1f, iColBuf);
                verts[3] = new CustomVertex.TransformedColored(fXBase, fY1, 0f, 1f, iColBuf);
                verts[4] = new CustomVertex.TransformedColored(fX0, fY1, 0f, 1f, iColBuf);
                verts[5] = new CustomVertex.TransformedColored(fX0, fY0, 0f, 1f, iColBuf);
                m_dxShYScrBarDraw = new DxShape(PrimitiveType.TriangleList, 2, verts);
                }
              }

            // Everything dxDraw reads has been brought up to date above, so it only issues draw
            // calls.
            dxDraw();

            if(m_isNoDrop) System.Threading.Thread.Sleep(1);
          }
        catch(Exception ex) {
          // Keeping an earlier message means the text shown is the first failure rather than the
          // latest. EndScene is attempted in case the exception came after BeginScene.
          if(m_strError == null) m_strError = "failed at redraw\nerror message: " + ex.Message + "\n" + ex.StackTrace;
          try {
            if(m_dxDev != null) m_dxDev.EndScene();
            }
          catch {
            }
          }
        
        // Both the normal and the failed path end at loaded, so later calls can draw again.
        m_state = state.loaded;
      }


    /// <summary>
    /// Paints one frame in a fixed order, with later items covering earlier ones: bitmaps, corner
    /// mark, rulers, texts, labelled shapes, cross polylines, arms, loupe with frame, scroll marks.
    /// It runs from redraw after every Draw field and device object is current.
    /// </summary>
    void dxDraw() {
        // Clears to black each frame, so any area nothing covers shows black.
        m_dxDev.Clear(ClearFlags.Target, Color.Black, 1f, 0);
        m_dxDev.BeginScene();

        // Both bitmaps share one sprite batch. Draw2D scales each texture to its Draw rectangle's
        // size and places it at X, Y with no rotation. The second bitmap's white colour carries
        // only the fusion alpha, so it changes transparency without tinting.
        m_dxSprite.Begin(SpriteFlags.None);
        if(m_dxTxrImgDraw != null)
          m_dxSprite.Draw2D(m_dxTxrImgDraw, Rectangle.Empty, new SizeF(m_rectfImgDraw.Width, m_rectfImgDraw.Height), new PointF(0f, 0f), 0f, new PointF(m_rectfImgDraw.X, m_rectfImgDraw.Y), Color.White);
        if(m_dxTxrFusionDraw != null)
          m_dxSprite.Draw2D(m_dxTxrFusionDraw, Rectangle.Empty, new SizeF(m_rectfFusionDraw.Width, m_rectfFusionDraw.Height), new PointF(0f, 0f), 0f, new PointF(m_rectfFusionDraw.X, m_rectfFusionDraw.Y), Color.FromArgb(m_iAlfaFusionDraw, Color.White));
        m_dxSprite.End();

        if(m_dxShCachedDraw != null)
          m_dxShCachedDraw.draw(m_dxDev);

        // Shapes use pre-transformed coloured vertices, so the vertex format is set to match
        // before they are drawn.
        if(m_dxShRulerDraw != null) {
          m_dxDev.VertexFormat = CustomVertex.TransformedColored.Format;
          m_dxShRulerDraw.draw(m_dxDev);
          }
//----- 大コメントの表示 -----
        if(m_astrTextOriDraw != null && 4 <= m_astrTextOriDraw.Length) {
          if(m_astrTextOriDraw[ 0 ] != null) {
            // Left caption: measured once, then placed at x 0 and centred vertically in the client
            // area. For example, a 20-pixel-high text in a 480-pixel client goes at y 230.
            if(m_rectOriLtDraw == Rectangle.Empty) {
              Rectangle rectText = m_dxFontOriDraw.MeasureString(null, m_astrTextOriDraw[ 0 ], DrawTextFormat.None, m_colOriDraw);
              Point ptFig = new Point(0, (m_ctrlView.ClientSize.Height - rectText.Height) / 2);
              m_rectOriLtDraw = new Rectangle(ptFig, rectText.Size);
              }
            m_dxFontOriDraw.DrawText(null, m_astrTextOriDraw[ 0 ], m_rectOriLtDraw, DrawTextFormat.None, m_colOriDraw);
            }
          if(m_astrTextOriDraw[ 1 ] != null) {
            if(m_rectOriBottomDraw == Rectangle.Empty) {
              Rectangle rectText = m_dxFontOriDraw.MeasureString(null, m_astrTextOriDraw[ 1 ], DrawTextFormat.Center, m_colOriDraw);
              // The bottom caption is centred horizontally and sits one pixel above the text
              // area's bottom edge.
              Point ptFig = new Point((m_ctrlView.ClientSize.Width - rectText.Width) / 2, m_rectAll.Height - rectText.Height - 1);
              m_rectOriBottomDraw = new Rectangle(ptFig, rectText.Size);
              }
            m_dxFontOriDraw.DrawText(null, m_astrTextOriDraw[ 1 ], m_rectOriBottomDraw, DrawTextFormat.Center, m_colOriDraw);
            }
          if(m_astrTextOriDraw[ 2 ] != null) {
            if(m_rectOriRtDraw == Rectangle.Empty) {
              Rectangle rectText = m_dxFontOriDraw.MeasureString(null, m_astrTextOriDraw[ 2 ], DrawTextFormat.Right, m_colOriDraw);
              // The right caption ends one pixel inside the text area's right edge and is centred
              // vertically in the client area.
              Point ptFig = new Point(m_rectAll.Width - rectText.Width - 1, (m_ctrlView.ClientSize.Height - rectText.Height) / 2);
              m_rectOriRtDraw = new Rectangle(ptFig, rectText.Size);
              }
            m_dxFontOriDraw.DrawText(null, m_astrTextOriDraw[ 2 ], m_rectOriRtDraw, DrawTextFormat.Right, m_colOriDraw);
            }
          if(m_astrTextOriDraw[ 3 ] != null) {
            if(m_rectOriTopDraw == Rectangle.Empty) {
              Rectangle rectText = m_dxFontOriDraw.MeasureString(null, m_astrTextOriDraw[ 3 ], DrawTextFormat.Center, m_colOriDraw);
              // The top caption is centred horizontally at y 0.
              Point ptFig = new Point((m_ctrlView.ClientSize.Width - rectText.Width) / 2, 0);
              m_rectOriTopDraw = new Rectangle(ptFig, rectText.Size);
              }
            m_dxFontOriDraw.DrawText(null, m_astrTextOriDraw[ 3 ], m_rectOriTopDraw, DrawTextFormat.Center, m_colOriDraw);
            }
          }
//----- エラーメッセージの表示 -----
        if(m_strError != null) {
          // While an error is held, it replaces the top-left text and wraps across the whole text
          // area.
          m_dxFont1Draw.DrawText(null, m_strError, m_rectAll, DrawTextFormat.WordBreak, m_col1Draw);
          }
        else if(m_strText1Draw != null) {
          m_dxFont1Draw.DrawText(null, m_strText1Draw, m_rectArea1Draw, DrawTextFormat.WordBreak, m_col1Draw);
          }
//----- 右上のメッセージの表示 -----
        if(m_strText2Draw != null) {
          // The top-right text is right-aligned and wrapped within the whole text area instead of
          // a measured box.
          m_dxFont2Draw.DrawText(null, m_strText2Draw, m_rectAll, DrawTextFormat.WordBreak | DrawTextFormat.Right, m_col2Draw);
          }
//----- 左下のメッセージの表示 -----
        if(m_strText3Draw != null) {
          // The bottom-left text is measured on first draw and placed one pixel above the text
          // area's bottom at x 0.
          if(m_rectText3Draw == Rectangle.Empty) {
            Rectangle rectText = m_dxFont3Draw.MeasureString(null, m_strText3Draw, DrawTextFormat.None, m_col3Draw);
            Point ptFig = new Point(0, m_rectAll.Height - rectText.Height - 1);
            m_rectText3Draw = new Rectangle(ptFig, rectText.Size);
            }
          m_dxFont3Draw.DrawText(null, m_strText3Draw, m_rectText3Draw, DrawTextFormat.None, m_col3Draw);
          }
//----- 右下のメッセージの表示 -----
        if(m_strText4Draw != null) {
          if(m_rectText4Draw == Rectangle.Empty) {
            Rectangle rectText = m_dxFont4Draw.MeasureString(null, m_strText4Draw, DrawTextFormat.Right, m_col4Draw);
            // The bottom-right box ends two pixels inside the text area's right edge and one pixel
            // above its bottom.
            Point ptFig = new Point(m_rectAll.Width - rectText.Width - 2, m_rectAll.Height - rectText.Height - 1);
            m_rectText4Draw = new Rectangle(ptFig, rectText.Size);
            }
          m_dxFont4Draw.DrawText(null, m_strText4Draw, m_rectText4Draw, DrawTextFormat.Right, m_col4Draw);
          }
//----- 図形の表示 -----
        if(m_lstDxShapeDraw != null) {
          // Each shape is drawn, then labelled with its 1-based index in the shape colour at the
          // point its ptFig reports. A list of three shapes gets the labels 1, 2 and 3.
          m_dxDev.VertexFormat = CustomVertex.TransformedColored.Format;
          for(int iL = 0; iL < m_lstDxShapeDraw.Count; ++iL) {
            DxShape dxsh = m_lstDxShapeDraw[iL];
            dxsh.draw(m_dxDev);
            Point ptFig = dxsh.ptFig;
            m_dxFontShapeDraw.DrawText(null, (iL + 1).ToString(), ptFig.X, ptFig.Y, m_colShapeDraw);
            }
          }
//----- 総切図の表示 -----
        if(m_adxShCrossFrontDraw != null) {
          // The polylines draw in the order front, plane, back, corner, so a later one covers an
          // earlier one where they cross.
          foreach(DxShape dxsh in m_adxShCrossFrontDraw)
            dxsh.draw(m_dxDev);
          }
        if(m_adxShCrossPlaneDraw != null) {
          foreach(DxShape dxsh in m_adxShCrossPlaneDraw)
            dxsh.draw(m_dxDev);
          }
        if(m_adxShCrossBackDraw != null) {
          foreach(DxShape dxsh in m_adxShCrossBackDraw)
            dxsh.draw(m_dxDev);
          }
        if(m_adxShCrossCornerDraw != null) {
          foreach(DxShape dxsh in m_adxShCrossCornerDraw)
            dxsh.draw(m_dxDev);
          }
        if(m_adxShCorrespondDraw != null) {
          // Draws exactly four arms, as redraw always builds them.
          m_dxDev.VertexFormat = CustomVertex.TransformedColored.Format;
          for(int iSh=0; iSh<4; ++iSh)
            m_adxShCorrespondDraw[ iSh ].draw(m_dxDev);
          }
        // The loupe bitmap gets its own sprite batch after all shapes, so it covers them, and its
        // frame is drawn over its edges. The frame appears only while a loupe texture exists.
        if(m_dxTxrLoupeDraw != null) {
          m_dxSprite.Begin(SpriteFlags.None);
          m_dxSprite.Draw2D(m_dxTxrLoupeDraw, Rectangle.Empty, new SizeF(m_rectLoupeDraw.Width, m_rectLoupeDraw.Height), new PointF(0f, 0f), 0f, new PointF(m_rectLoupeDraw.X, m_rectLoupeDraw.Y), Color.White);
          m_dxSprite.End();
          m_dxDev.VertexFormat = CustomVertex.TransformedColored.Format;
          m_dxShLoupeDraw.draw(m_dxDev);
          }
        // The scroll marks come last, so they stay above everything else.
        if(m_dxShXScrLineDraw != null)
          m_dxShXScrLineDraw.draw(m_dxDev);
        if(m_dxShXScrBarDraw != null)
          m_dxShXScrBarDraw.draw(m_dxDev);

        if(m_dxShYScrLineDraw != null)
          m_dxShYScrLineDraw.draw(m_dxDev);
        if(m_dxShYScrBarDraw != null)
          m_dxShYScrBarDraw.draw(m_dxDev);

        // Present shows the finished back buffer in the control that initialize set as the device
        // window.
        m_dxDev.EndScene();
        m_dxDev.Present();
      }
    }
  }
