/*
 * A single-point marker. With one vertex, the inherited hit test measures the distance to that
 * point.
 */
using System;

namespace coor {
	// 点の印
	public class Point2d : Shape2d
	{
		public Point2d( Pt2d pt2dArg, string strExpArg ) : base( Kind.point, pt2dArg )
		{
			strExp = strExpArg;
		}
	}
}
