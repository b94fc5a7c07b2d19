/*
 * Renders one view with GDI+. It draws the image, the fused overlay, text, shapes, cross lines and
 * markers from the inherited drawing properties into a back buffer the size of the client area.
 * initialize hooks the control's Paint event. redraw fills the buffer and copies it to the screen
 * at once, and Paint only recopies the last buffer. m_state gates these calls: unloaded until
 * initialize, idle between draws, and drawing during a redraw.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using coor;

namespace dmy_dx {
	// GDI+ による描画: redraw で一画面を裏画面に描いてコントロールへ写す。コントロールの再描画時も裏画面を写す。
	// 描く順と位置は DirectXOverlay.OverlayRenderer と同じ
	public class dx : amy_dx.dx
	{
		/// <summary>
		/// A redraw that starts while another is running sees drawing here and returns without
		/// drawing.
		/// </summary>
		state m_state = state.unloaded;
		Control m_ctrlView;
		Bitmap m_bmpBuf;

		public override state enumState { get { return m_state; } }
		/// <summary>
		/// Returns a new copy of the back buffer, which the caller owns and must dispose.
		/// </summary>
		public override Bitmap bmpCtrl { get { return new Bitmap( m_bmpBuf ); } }

		public override bool initialize( Form frmViewArg, Control ctrlViewArg )
		{
			// Returns true on failure: already initialized, or a null argument. False means the
			// Paint handler is attached and drawing can start.
			if( m_state != state.unloaded || frmViewArg == null || ctrlViewArg == null ) return true;
			m_ctrlView = ctrlViewArg;
			m_ctrlView.Paint += ctrlView_Paint;
			m_state = state.idle;
			return false;
		}

		public override void Dispose()
		{
			// Detaches the handler and frees the buffer, and sets the state back to unloaded so
			// initialize can run again.
			if( m_ctrlView != null ) m_ctrlView.Paint -= ctrlView_Paint;
			if( m_bmpBuf != null ) m_bmpBuf.Dispose();
			m_bmpBuf = null;
			m_state = state.unloaded;
		}

		void ctrlView_Paint( object sender, PaintEventArgs e )
		{
			// Paint only copies the last back buffer. The picture changes only through redraw.
			if( m_bmpBuf != null ) e.Graphics.DrawImageUnscaled( m_bmpBuf, 0, 0 );
		}

		public override void redraw()
		{
			if( m_state != state.idle ) return;
			Size sz = m_ctrlView.ClientSize;
			// A minimized control can report a zero client size, and a Bitmap cannot have zero
			// width or height.
			if( sz.Width < 1 || sz.Height < 1 ) return;
			m_state = state.drawing;
			try {
				// The buffer is reused while the size is unchanged and reallocated after a resize.
				if( m_bmpBuf == null || m_bmpBuf.Size != sz ) {
					if( m_bmpBuf != null ) m_bmpBuf.Dispose();
					m_bmpBuf = new Bitmap( sz.Width, sz.Height );
				}
				using( Graphics g = Graphics.FromImage( m_bmpBuf ) ) draw( g, sz.Width, sz.Height );
				// Copies to the screen immediately rather than invalidating, so the view updates
				// without waiting for a Paint message.
				using( Graphics g = m_ctrlView.CreateGraphics() ) g.DrawImageUnscaled( m_bmpBuf, 0, 0 );
			}
			finally {
				// Restores idle even if drawing throws. Otherwise every later redraw would return
				// early.
				m_state = state.idle;
			}
		}

		void draw( Graphics g, int iW, int iH )
		{
			// 文字を置く領域は、コントロールの大きさより6画素小さい
			Size szAll = m_ctrlView.Size - new Size( 6, 6 );
			g.Clear( Color.Black );
			g.InterpolationMode = ipMode;
			// Half offset applies only to the two image draws and is reset before lines and text.
			g.PixelOffsetMode = PixelOffsetMode.Half;
			if( bmpImg != null ) g.DrawImage( bmpImg, rectfImg );
			// 融合画像は fAlphaFusion の不透明度で重ねる
			if( bmpFusion != null ) {
				RectangleF rectf = rectfFusion;
				using( ImageAttributes ia = new ImageAttributes() ) {
					// The rest of the matrix stays identity and Matrix33 scales alpha, so 0.5
					// draws the fused image at half opacity.
					ia.SetColorMatrix( new ColorMatrix { Matrix33 = fAlphaFusion } );
					// The three points are the upper-left, upper-right and lower-left corners of
					// rectfFusion. The whole source bitmap is mapped onto that rectangle.
					g.DrawImage( bmpFusion, new PointF[] { rectf.Location, new PointF( rectf.Right, rectf.Top ), new PointF( rectf.Left, rectf.Bottom ) },
						new RectangleF( 0, 0, bmpFusion.Width, bmpFusion.Height ), GraphicsUnit.Pixel, ia );
				}
			}
			g.PixelOffsetMode = PixelOffsetMode.Default;
			if( isCached ) g.FillPolygon( Brushes.Orange, new Point[] { new Point( 0, iH - 8 ), new Point( 8, iH ), new Point( 0, iH ) } );
			// 物差し: 下端と右端の中央から ±5, 15, 25 mm の目盛
			if( isShowRuler ) {
				using( Pen pen = new Pen( colRuler ) )
					for( int i = 0; i < 6; i++ ) {
						// i = 0..5 gives offsets of -25, -15, -5, 5, 15 and 25 mm. For example,
						// with iW 200 and fPpmX 4, ticks land at x = 0, 40, 80, 120, 160 and 200.
						float fX = iW / 2f + fPpmX * (-25f + 10f * i);
						float fY = iH / 2f + fPpmY * (-25f + 10f * i);
						g.DrawLine( pen, fX, iH - 10, fX, iH );
						g.DrawLine( pen, iW - 10, fY, iW, fY );
					}
			}
			// The entries are drawn in the order left, bottom, right, top. With fewer than four
			// entries, none are drawn.
			if( astrTextOri != null && 4 <= astrTextOri.Length ) {
				drawText( g, astrTextOri[ 0 ], fontOri, colOri, 0, iH / 2f, 0, 0.5f );
				drawText( g, astrTextOri[ 1 ], fontOri, colOri, iW / 2f, szAll.Height - 1, 0.5f, 1 );
				drawText( g, astrTextOri[ 2 ], fontOri, colOri, szAll.Width - 1, iH / 2f, 1, 0.5f );
				drawText( g, astrTextOri[ 3 ], fontOri, colOri, iW / 2f, 0, 0.5f, 0 );
			}
			// The width is either pixels clipped to the text area or a percentage of it. For
			// example, a width of 494 with a value of 30 gives 148 by integer division.
			int iWid1 = isArea1Px ? Math.Min( iArea1Wid, szAll.Width ) : szAll.Width * iArea1Wid / 100;
			drawText( g, strTextTopLeft, fontTopLeft, colTopLeft, new RectangleF( 0, 0, iWid1, szAll.Height ), StringAlignment.Near );
			// The right-aligned text uses the full area, so it can overlap the top-left text.
			drawText( g, strTextTopRight, fontTopRight, colTopRight, new RectangleF( PointF.Empty, szAll ), StringAlignment.Far );
			drawText( g, strTextBottomLeft, fontBottomLeft, colBottomLeft, 0, szAll.Height - 1, 0, 1 );
			drawText( g, strTextBottomRight, fontBottomRight, colBottomRight, szAll.Width - 2, szAll.Height - 1, 1, 1 );
			// 図形と、その始点に番号
			if( lstShape != null ) {
				for( int i = 0; i < lstShape.Count; i++ ) {
					Shape2d sh = lstShape[ i ];
					using( Pen pen = newPen( colShape, isDashShape, fWidthShape ) ) {
						if( sh.kind == Shape2d.Kind.circle ) {
							// For a circle, dDist is the radius around the start point.
							float fR = (float)sh.dDist;
							g.DrawEllipse( pen, sh.ptfStart.X - fR, sh.ptfStart.Y - fR, fR * 2, fR * 2 );
						}
						else {
							List<Pt2d> lstPt2d = new List<Pt2d>( sh.lstPt2d );
							// Works on a copy, so closing a finished polygon by repeating its
							// first point leaves the shape's own list unchanged.
							if( sh is Polygon2d && ((Polygon2d)sh).isFinished ) lstPt2d.Add( lstPt2d[ 0 ] );
							drawLines( g, pen, lstPt2d.ToArray() );
						}
					}
					// The 1-based index is placed with its top-left corner at the shape's start
					// point.
					drawText( g, (i + 1).ToString(), fontShape, colShape, sh.pt2dStart.pt.X, sh.pt2dStart.pt.Y, 0, 0 );
				}
			}
			// 断面線
			using( Pen pen = newPen( colCrossFront, isDashCrossFront, fWidthCrossFront ) ) drawLines( g, pen, apt2dFrontCross );
			using( Pen pen = newPen( colCrossPlane, isDashCrossPlane, fWidthCrossPlane ) ) drawLines( g, pen, apt2dPlaneCross );
			using( Pen pen = newPen( colCrossBack, isDashCrossBack, fWidthCrossBack ) ) drawLines( g, pen, apt2dBackCross );
			// The sign of dDistCornerCross picks the style: positive uses front, negative uses
			// back, and zero uses plane.
			using( Pen pen = 0 < dDistCornerCross ? newPen( colCrossFront, isDashCrossFront, fWidthCrossFront )
					: dDistCornerCross < 0 ? newPen( colCrossBack, isDashCrossBack, fWidthCrossBack )
					: newPen( colCrossPlane, isDashCrossPlane, fWidthCrossPlane ) )
				drawLines( g, pen, apt2dCornerCross );
			// 連動点: 四方の端から点の10画素手前までの線
			if( pt2dCorrespond != null && !pt2dCorrespond.isEmpty ) {
				float fX = (float)pt2dCorrespond.dX;
				float fY = (float)pt2dCorrespond.dY;
				using( Pen pen = newPen( colCorrespond, isDashCorrespond, fWidthCorrespond ) ) {
					// Each line stops 10 pixels short, leaving a 20-pixel gap around the point.
					g.DrawLine( pen, fX, 0, fX, fY - 10 );
					g.DrawLine( pen, iW, fY, fX + 10, fY );
					g.DrawLine( pen, fX, iH, fX, fY + 10 );
					g.DrawLine( pen, 0, fY, fX - 10, fY );
				}
			}
			// ルーペ: 枠は左と上が白、右と下が黒
			if( bmpLoupe != null ) {
				Rectangle rect = rectLoupe;
				g.DrawImage( bmpLoupe, rect );
				g.DrawLines( Pens.White, new Point[] { new Point( rect.Left, rect.Bottom ), rect.Location, new Point( rect.Right, rect.Top ) } );
				g.DrawLines( Pens.Black, new Point[] { new Point( rect.Right, rect.Top ), new Point( rect.Right, rect.Bottom ), new Point( rect.Left, rect.Bottom ) } );
			}
			// スクロール位置: 幅(高さ)を全数で等分し、現在の区画に印 (両端に10画素) と帯 (4画素)
			if( 1 < iXScrAll ) {
				float fWid = iW / (float)iXScrAll;
				// For example, with iW 300, three sections and section 1 current, the tick is at x
				// 150 and the band covers x 100 to 200.
				float fX = fWid * (iXScrCur + 0.5f);
				g.DrawLine( Pens.Orange, fX, 0, fX, 10 );
				g.DrawLine( Pens.Orange, fX, iH - 10, fX, iH );
				g.FillRectangle( Brushes.Orange, fWid * iXScrCur, iH - 4, fWid, 4 );
			}
			if( 1 < iYScrAll ) {
				float fHei = iH / (float)iYScrAll;
				float fY = fHei * (iYScrCur + 0.5f);
				g.DrawLine( Pens.Orange, 0, fY, 10, fY );
				g.DrawLine( Pens.Orange, iW - 10, fY, iW, fY );
				g.FillRectangle( Brushes.Orange, iW - 4, fHei * iYScrCur, 4, fHei );
			}
		}

		static Pen newPen( Color colArg, bool isDashArg, float fWidthArg )
		{
			Pen pen = new Pen( colArg, fWidthArg );
			if( isDashArg ) pen.DashStyle = DashStyle.Dash;
			return pen;
		}

		// 折れ線 (2点未満なら書かない)
		static void drawLines( Graphics g, Pen penArg, Pt2d[] apt2dArg )
		{
			// DrawLines needs at least two points, so null or shorter arrays draw nothing.
			if( apt2dArg == null || apt2dArg.Length < 2 ) return;
			g.DrawLines( penArg, Array.ConvertAll( apt2dArg, pt2d => pt2d.ptf ) );
		}

		static void drawText( Graphics g, string strArg, Font fontArg, Color colArg, RectangleF rectfArg, StringAlignment saArg )
		{
			if( strArg == null ) return;
			using( Brush br = new SolidBrush( colArg ) )
			using( StringFormat sf = new StringFormat { Alignment = saArg } )
				g.DrawString( strArg, fontArg, br, rectfArg, sf );
		}
		// 文字を測った大きさの矩形に書く。矩形は、その中の割合 (fAXArg, fAYArg) の位置が (fXArg, fYArg) に来るよう置き、
		// 横の揃えも fAXArg に従う (0: 左, 0.5: 中央, 1: 右)
		static void drawText( Graphics g, string strArg, Font fontArg, Color colArg, float fXArg, float fYArg, float fAXArg, float fAYArg )
		{
			if( strArg == null ) return;
			SizeF szf = g.MeasureString( strArg, fontArg );
			// For example, text measuring 40×20 anchored at (100, 50) with fractions (0.5, 1) gets
			// a rectangle starting at (80, 30).
			PointF ptf = new PointF( fXArg - szf.Width * fAXArg, fYArg - szf.Height * fAYArg );
			// fAXArg of 0, 0.5 or 1 becomes 0, 1 or 2, which are Near, Center and Far.
			drawText( g, strArg, fontArg, colArg, new RectangleF( ptf, szf ), (StringAlignment)(int)(fAXArg * 2) );
		}
	}
}
