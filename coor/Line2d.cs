/*
 * A line shape with a start and an end point. Its length is the inherited dDist.
 */
using System;

namespace coor {
	// 線 (距離の計測)
	public class Line2d : Shape2d
	{
		public Line2d( Pt2d pt2dStartArg, Pt2d pt2dEndArg, string strExpArg ) : base( Kind.line, pt2dStartArg, pt2dEndArg )
		{
			strExp = strExpArg;
		}
	}
}
