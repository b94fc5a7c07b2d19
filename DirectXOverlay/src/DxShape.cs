using System;
using System.Drawing;
using Microsoft.DirectX.Direct3D;

namespace DirectXOverlay {
  /// <summary>
  /// One shape of screen-space coloured vertices, drawn as a single DrawUserPrimitives call. ptFig is where
  /// its number label goes.
  /// </summary>
  class DxShape {
    PrimitiveType m_type;
    int m_iCnt;
    CustomVertex.TransformedColored[] m_verts;
    public Point ptFig { get {return m_ptFig;} } Point m_ptFig;

    public DxShape(PrimitiveType typeArg, int iCntArg, CustomVertex.TransformedColored[] vertsArg, Point ptFigArg = new Point()) {
        m_type = typeArg;
        m_iCnt = iCntArg;
        m_verts = vertsArg;
        m_ptFig = ptFigArg;
      }

    public void draw(Device devArg) {
        devArg.DrawUserPrimitives(m_type, m_iCnt, m_verts);
      }
    }
  }
