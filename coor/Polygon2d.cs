/*
 * A polygon shape built one vertex at a time. It uses the inherited outline test, which joins the
 * last vertex back to the first.
 */
using System;

namespace coor {
	// 多角形: クリックごとに頂点を足し、終了で閉じる
	public class Polygon2d : Shape2d
	{
		public bool isFinished;

		public Polygon2d( Pt2d pt2dFirstArg, string strExpArg ) : base( Kind.polygon, pt2dFirstArg )
		{
			strExp = strExpArg;
		}

		/// <summary>
		/// Appends after the current last vertex, so a later setEnd moves this new vertex.
		/// </summary>
		public void addPt2d( Pt2d pt2dArg )
		{
			lstPt2d.Add( pt2dArg );
		}

		// 内外判定: 点から右へ伸ばした半直線が辺と交わる回数が奇数なら内側
		public override bool isContained( Pt2d pt2dArg )
		{
			bool isIn = false;
			// j trails i by one and starts at the last vertex, so every edge, including the
			// closing one, is tested exactly once.
			for( int i = 0, j = lstPt2d.Count - 1; i < lstPt2d.Count; j = i++ ) {
				Pt2d pt2dI = lstPt2d[ i ], pt2dJ = lstPt2d[ j ];
				// The strict comparisons on both ends mean a horizontal edge never counts, and
				// that short-circuit also keeps the division from being by zero.
				if( (pt2dI.dY > pt2dArg.dY) != (pt2dJ.dY > pt2dArg.dY) &&
					pt2dArg.dX < pt2dI.dX + (pt2dArg.dY - pt2dI.dY) * (pt2dJ.dX - pt2dI.dX) / (pt2dJ.dY - pt2dI.dY) )
					isIn = !isIn;
			}
			return isIn;
		}
	}
}
