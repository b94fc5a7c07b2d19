/*
 * Implements the base drawing class by forwarding to one OverlayRenderer. State, bitmap,
 * initialization, error clearing and disposal pass straight through. redraw copies every drawing
 * setting held in the base class onto the renderer and then calls the renderer's redraw. The
 * renderer is created with isRedrawManual set and is released by Dispose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DirectXOverlay;

namespace my_dx {
	// DirectX による描画: redraw のたびに設定を DirectXOverlay.OverlayRenderer へ渡し、それに描かせる
	public class dx : amy_dx.dx
	{
		OverlayRenderer m_ov = new OverlayRenderer() { isRedrawManual = true };

		/// <summary>
		/// The cast is numeric, so the base state values must match the renderer's state values one
		/// for one.
		/// </summary>
		public override state enumState { get { return (state)m_ov.enumState; } }
		public override Bitmap bmpCtrl { get { return m_ov.bmpCtrl; } }
		public override bool isOkDwmFlush { get { return m_ov.isOkDwmFlush; } }
		public override bool initialize( Form frmViewArg, Control ctrlViewArg ) { return m_ov.initialize( frmViewArg, ctrlViewArg ); }
		public override void clearError() { m_ov.clearError(); }
		public override void Dispose() { m_ov.Dispose(); }

		public override void redraw()
		{
			// Every setting is copied on each call so the renderer draws with the base values
			// current at that moment; all copies must come before m_ov.redraw on the last line.
			m_ov.isNoDrop = isNoDrop;
			m_ov.ipMode = ipMode;
			m_ov.bmpImg = bmpImg;
			m_ov.rectfImg = rectfImg;
			m_ov.isCached = isCached;
			m_ov.bmpFusion = bmpFusion;
			m_ov.rectfFusion = rectfFusion;
			m_ov.fAlphaFusion = fAlphaFusion;
			m_ov.colTopLeft = colTopLeft;
			m_ov.fontTopLeft = fontTopLeft;
			m_ov.strTextTopLeft = strTextTopLeft;
			m_ov.isArea1Px = isArea1Px;
			m_ov.iArea1Wid = iArea1Wid;
			m_ov.colTopRight = colTopRight;
			m_ov.fontTopRight = fontTopRight;
			m_ov.strTextTopRight = strTextTopRight;
			m_ov.colBottomLeft = colBottomLeft;
			m_ov.fontBottomLeft = fontBottomLeft;
			m_ov.strTextBottomLeft = strTextBottomLeft;
			m_ov.colBottomRight = colBottomRight;
			m_ov.fontBottomRight = fontBottomRight;
			m_ov.strTextBottomRight = strTextBottomRight;
			m_ov.colOri = colOri;
			m_ov.fontOri = fontOri;
			m_ov.astrTextOri = astrTextOri;
			m_ov.colShape = colShape;
			m_ov.fontShape = fontShape;
			m_ov.isDashShape = isDashShape;
			m_ov.fWidthShape = fWidthShape;
			m_ov.lstShape = lstShape;
			m_ov.colCrossFront = colCrossFront;
			m_ov.colCrossPlane = colCrossPlane;
			m_ov.colCrossBack = colCrossBack;
			m_ov.isDashCrossFront = isDashCrossFront;
			m_ov.isDashCrossPlane = isDashCrossPlane;
			m_ov.isDashCrossBack = isDashCrossBack;
			m_ov.fWidthCrossFront = fWidthCrossFront;
			m_ov.fWidthCrossPlane = fWidthCrossPlane;
			m_ov.fWidthCrossBack = fWidthCrossBack;
			m_ov.dDistCornerCross = dDistCornerCross;
			m_ov.apt2dFrontCross = apt2dFrontCross;
			m_ov.apt2dPlaneCross = apt2dPlaneCross;
			m_ov.apt2dBackCross = apt2dBackCross;
			m_ov.apt2dCornerCross = apt2dCornerCross;
			m_ov.colCorrespond = colCorrespond;
			m_ov.isDashCorrespond = isDashCorrespond;
			m_ov.fWidthCorrespond = fWidthCorrespond;
			m_ov.pt2dCorrespond = pt2dCorrespond;
			m_ov.bmpLoupe = bmpLoupe;
			m_ov.rectLoupe = rectLoupe;
			m_ov.colRuler = colRuler;
			m_ov.isShowRuler = isShowRuler;
			m_ov.fPpmX = fPpmX;
			m_ov.fPpmY = fPpmY;
			m_ov.iXScrCur = iXScrCur;
			m_ov.iXScrAll = iXScrAll;
			m_ov.iYScrCur = iYScrCur;
			m_ov.iYScrAll = iYScrAll;
			m_ov.redraw();
		}
	}
}
