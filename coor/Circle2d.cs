/*
 * A circle measurement shape. The first vertex is the centre and the last is a rim point, so the
 * inherited dDist is the radius.
 */
using System;

namespace coor {
	// 円: 中心と円周上の点
	public class Circle2d : Shape2d
	{
		public Circle2d( Pt2d pt2dCenterArg, Pt2d pt2dRimArg, string strExpArg ) : base( Kind.circle, pt2dCenterArg, pt2dRimArg )
		{
			strExp = strExpArg;
		}

		/// <summary>
		/// A point exactly one radius from the centre counts as inside.
		/// </summary>
		public override bool isContained( Pt2d pt2dArg )
		{
			return calcDDist( pt2dStart, pt2dArg ) <= dDist;
		}

		/// <summary>
		/// Hit test on the ring. For example, with radius 10 and tolerance 2, a point 11.5 from the
		/// centre differs by 1.5, so it is over the ring.
		/// </summary>
		public override bool isOver( Pt2d pt2dArg, int iTolArg )
		{
			return Math.Abs( calcDDist( pt2dStart, pt2dArg ) - dDist ) <= iTolArg;
		}

		/// <summary>
		/// Bounding box of the disc, rounded outward to whole pixels. A centre of (5.5, 3) with
		/// radius 2 gives left 3, right 8, top 1, bottom 5.
		/// </summary>
		public override void getCircumRect( out int iLeftArg, out int iRightArg, out int iTopArg, out int iBottomArg )
		{
			double dR = dDist;
			iLeftArg = (int)Math.Floor( pt2dStart.dX - dR );
			iRightArg = (int)Math.Ceiling( pt2dStart.dX + dR );
			iTopArg = (int)Math.Floor( pt2dStart.dY - dR );
			iBottomArg = (int)Math.Ceiling( pt2dStart.dY + dR );
		}
	}
}
