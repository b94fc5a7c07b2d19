/*
 * Base for the measurement shapes. It holds a kind tag, an ordered vertex list and a label that
 * ToString returns. Each subclass decides how many vertices the constructor receives. The start
 * and end accessors read the first and last vertex, so the list must not be empty. The outline hit
 * test and bounding box here work for any vertex count; the circle overrides them, and the polygon
 * overrides the inside test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace coor {
	// 計測図形。頂点の並び (線: 始点・終点, 円: 中心・円周上の点, 多角形: 頂点, 点: 1点) を持つ
	public class Shape2d
	{
		public enum Kind { line, circle, polygon, point }
		public delegate Pt2d delePt2dByPt2d( Pt2d pt2dArg );

		public Kind kind { get; }
		/// <summary>
		/// The private setter lets convShWithConvPt2d give a clone its own list.
		/// </summary>
		public List<Pt2d> lstPt2d { get; private set; }
		public string strExp { get; set; }

		public Shape2d( Kind kindArg, params Pt2d[] apt2dArg )
		{
			kind = kindArg;
			// Copies the vertices into a new list, so later changes do not touch the caller's
			// array.
			lstPt2d = new List<Pt2d>( apt2dArg );
		}

		public Pt2d pt2dStart { get { return lstPt2d[ 0 ]; } }
		public Pt2d pt2dEnd { get { return lstPt2d[ lstPt2d.Count - 1 ]; } }
		public PointF ptfStart { get { return pt2dStart.ptf; } }
		public PointF ptfEnd { get { return pt2dEnd.ptf; } }
		// 始点と終点の距離 (線の長さ, 円の半径)
		public double dDist { get { return calcDDist( pt2dStart, pt2dEnd ); } }

		/// <summary>
		/// Replaces the last vertex. For a polygon, that is the vertex added most recently.
		/// </summary>
		public void setEnd( Pt2d pt2dArg )
		{
			lstPt2d[ lstPt2d.Count - 1 ] = pt2dArg;
		}

		// 各頂点を変換した同じ種類の図形
		public Shape2d convShWithConvPt2d( delePt2dByPt2d deleArg )
		{
			// MemberwiseClone copies kind and strExp but would share the same list. The next line
			// therefore gives the clone a new list of mapped points.
			Shape2d sh = (Shape2d)MemberwiseClone();
			sh.lstPt2d = lstPt2d.ConvertAll( pt2d => deleArg( pt2d ) );
			return sh;
		}

		// 囲まれた内側か (線・点は内側を持たない)
		public virtual bool isContained( Pt2d pt2dArg )
		{
			return false;
		}

		// 輪郭から iTolArg 以内か。頂点を順に結び、最後の頂点は最初の頂点へ戻る
		public virtual bool isOver( Pt2d pt2dArg, int iTolArg )
		{
			// With n vertices this tests n segments, the last one wrapping back to index 0. A line
			// therefore tests its one segment twice, and a point tests a zero-length segment.
			for( int i = 0; i < lstPt2d.Count; i++ )
				if( calcDDistToSeg( pt2dArg, lstPt2d[ i ], lstPt2d[ (i + 1) % lstPt2d.Count ] ) <= iTolArg ) return true;
			return false;
		}

		// 外接矩形 (画素単位, 両端を含む)
		public virtual void getCircumRect( out int iLeftArg, out int iRightArg, out int iTopArg, out int iBottomArg )
		{
			// The bounds start at the opposite extremes, so the first vertex sets all four of
			// them.
			double dL = double.MaxValue, dR = double.MinValue, dT = double.MaxValue, dB = double.MinValue;
			foreach( Pt2d pt2d in lstPt2d ) {
				dL = Math.Min( dL, pt2d.dX );
				dR = Math.Max( dR, pt2d.dX );
				dT = Math.Min( dT, pt2d.dY );
				dB = Math.Max( dB, pt2d.dY );
			}
			// Floor and Ceiling round outward, so the box still covers vertices with fractional
			// coordinates.
			iLeftArg = (int)Math.Floor( dL );
			iRightArg = (int)Math.Ceiling( dR );
			iTopArg = (int)Math.Floor( dT );
			iBottomArg = (int)Math.Ceiling( dB );
		}

		public override string ToString()
		{
			return strExp;
		}

		/// <summary>
		/// Straight-line distance between two points.
		/// </summary>
		protected static double calcDDist( Pt2d pt2d1Arg, Pt2d pt2d2Arg )
		{
			return Coor.calcDLen( new double[] { pt2d2Arg.dX - pt2d1Arg.dX, pt2d2Arg.dY - pt2d1Arg.dY } );
		}
		// 点から線分への距離
		static double calcDDistToSeg( Pt2d pt2dArg, Pt2d pt2dAArg, Pt2d pt2dBArg )
		{
			double dX = pt2dBArg.dX - pt2dAArg.dX;
			double dY = pt2dBArg.dY - pt2dAArg.dY;
			double dLen2 = dX * dX + dY * dY;
			// dT is where the point projects onto the segment, as a fraction of its length. A
			// zero-length segment uses its start point.
			double dT = dLen2 == 0 ? 0 : ((pt2dArg.dX - pt2dAArg.dX) * dX + (pt2dArg.dY - pt2dAArg.dY) * dY) / dLen2;
			// Clamping to the range 0 to 1 makes a point beyond either end measure to the nearer
			// end. For A(0,0), B(10,0) and P(15,3), dT is 1.5, which clamps to 1, so the distance
			// is to (10,0) and comes out at about 5.83.
			dT = Math.Max( 0, Math.Min( 1, dT ) );
			return calcDDist( pt2dArg, new Pt2d( pt2dAArg.dX + dX * dT, pt2dAArg.dY + dY * dT ) );
		}
	}
}
