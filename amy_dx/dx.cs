/*
 * Holds every setting that an image view can show: the image with its rectangle, a second image
 * blended over it with an alpha, four corner texts, orientation labels, shapes, cross-section
 * lines, a linked point, a loupe image, rulers and scroll positions. These are plain settable
 * properties with defaults. Derived classes supply the state, the setup on a form and control, the
 * drawing and the disposal, and read these properties when redraw runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using coor;

namespace amy_dx {
	// 画像表示の共通部分: 表示する内容を持ち、redraw で派生クラス (my_dx: DirectX, dmy_dx: GDI+) が描く。
	// 設定は redraw を呼んだ時に反映される (isRedrawManual の値に依らない)
	public abstract class dx : IDisposable
	{
		// 並びは DirectXOverlay.OverlayRenderer.state と同じ (loaded が idle)
		public enum state { unloaded, initializing, idle, drawing, disposing }

		/// <summary>
		/// Reports where the derived renderer is in its life cycle, using the five states of the
		/// enum.
		/// </summary>
		public abstract state enumState { get; }
		/// <summary>
		/// Binds the renderer to the form and to the control it draws into; the bool result is the
		/// derived class's answer.
		/// </summary>
		public abstract bool initialize( Form frmViewArg, Control ctrlViewArg );
		public abstract void redraw();
		public abstract void Dispose();
		// 描画先コントロールの表示内容
		public abstract Bitmap bmpCtrl { get; }
		/// <summary>
		/// Derived classes that support a DWM flush override this; the base answers false.
		/// </summary>
		public virtual bool isOkDwmFlush { get { return false; } }
		/// <summary>
		/// Does nothing in the base class.
		/// </summary>
		public virtual void clearError() { }

		public bool isRedrawManual { get; set; }
		public bool isNoDrop { get; set; }
		public InterpolationMode ipMode { get; set; }

		public Bitmap bmpImg { get; set; }
		public RectangleF rectfImg { get; set; }
		/// <summary>
		/// Integer view of rectfImg, truncated toward zero: (1.7, 2.2, 10.9, 5.5) gives (1, 2, 10,
		/// 5).
		/// </summary>
		public Rectangle rectImg {
			get { return Rectangle.Truncate( rectfImg ); }
			// Storing a Rectangle converts it to RectangleF, so reading rectfImg afterwards
			// returns whole numbers.
			set { rectfImg = value; }
		}
		public bool isCached { get; set; }
		public Bitmap bmpFusion { get; set; }
		public RectangleF rectfFusion { get; set; }
		/// <summary>
		/// Blend weight of bmpFusion over the image, 0.5 by default.
		/// </summary>
		public float fAlphaFusion { get; set; } = 0.5F;

		public Color colTopLeft { get; set; } = Color.LightGreen;
		public Font fontTopLeft { get; set; } = fontDef();
		public string strTextTopLeft { get; set; }
		// 左上の文字の領域幅: 画素数か、全体に対する百分率
		public bool isArea1Px { get; set; }
		/// <summary>
		/// The default of 100 means 100 pixels or 100 percent, depending on isArea1Px.
		/// </summary>
		public int iArea1Wid { get; set; } = 100;
		public Color colTopRight { get; set; } = Color.Orange;
		public Font fontTopRight { get; set; } = fontDef();
		public string strTextTopRight { get; set; }
		public Color colBottomLeft { get; set; } = Color.Orange;
		public Font fontBottomLeft { get; set; } = fontDef();
		public string strTextBottomLeft { get; set; }
		public Color colBottomRight { get; set; } = Color.Orange;
		public Font fontBottomRight { get; set; } = fontDef();
		public string strTextBottomRight { get; set; }
		// 方向文字: 左・下・右・上
		public Color colOri { get; set; } = Color.Yellow;
		public Font fontOri { get; set; } = fontDef();
		/// <summary>
		/// Four strings, in the order given in the comment above.
		/// </summary>
		public string[] astrTextOri { get; set; }

		public Color colShape { get; set; } = Color.Orange;
		public Font fontShape { get; set; } = fontDef();
		public bool isDashShape { get; set; }
		public float fWidthShape { get; set; } = 1F;
		public List<Shape2d> lstShape { get; set; }

		// 断面線: 手前・基準面・奥、コーナーは dDistCornerCross の符号で手前(+)・奥(-)・基準面(0)の線種
		public Color colCrossFront { get; set; } = Color.Orange;
		public Color colCrossPlane { get; set; } = Color.Yellow;
		public Color colCrossBack { get; set; } = Color.Blue;
		public bool isDashCrossFront { get; set; } = true;
		public bool isDashCrossPlane { get; set; } = true;
		public bool isDashCrossBack { get; set; } = true;
		public float fWidthCrossFront { get; set; } = 1F;
		public float fWidthCrossPlane { get; set; } = 1F;
		public float fWidthCrossBack { get; set; } = 1F;
		/// <summary>
		/// Only its sign matters for the corner lines: positive uses the front style, negative the
		/// back style, and zero the plane style.
		/// </summary>
		public double dDistCornerCross { get; set; }
		public Pt2d[] apt2dFrontCross { get; set; }
		public Pt2d[] apt2dPlaneCross { get; set; }
		public Pt2d[] apt2dBackCross { get; set; }
		public Pt2d[] apt2dCornerCross { get; set; }

		// 連動点: 空の点なら表示しない
		public Color colCorrespond { get; set; } = Color.Red;
		public bool isDashCorrespond { get; set; }
		public float fWidthCorrespond { get; set; } = 1F;
		/// <summary>
		/// The default is an empty point, so the linked point is hidden until it is set.
		/// </summary>
		public Pt2d pt2dCorrespond { get; set; } = new Pt2d();

		public Bitmap bmpLoupe { get; set; }
		public Rectangle rectLoupe { get; set; }

		public Color colRuler { get; set; } = Color.Violet;
		public bool isShowRuler { get; set; } = true;
		// 1単位(mm)あたりの画素数
		public float fPpmX { get; set; } = 1F;
		public float fPpmY { get; set; } = 1F;

		// スクロール位置: 全数が2以上の時に表示
		public int iXScrCur { get; set; }
		public int iXScrAll { get; set; }
		public int iYScrCur { get; set; }
		public int iYScrAll { get; set; }

		/// <summary>
		/// Each property initializer calls this, so every text kind gets its own Font instance;
		/// GraphicsUnit.Pixel keeps the size at 12 pixels whatever the screen DPI.
		/// </summary>
		static Font fontDef()
		{
			return new Font( "Times New Roman", 12.0F, FontStyle.Bold, GraphicsUnit.Pixel );
		}
	}
}
