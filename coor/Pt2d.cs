/*
 * A mutable 2D point that uses NaN as its empty marker and converts to System.Drawing points.
 */
using System;
using System.Drawing;

namespace coor {
	// 2次元の点。引数なしで作ると空の点 (座標は NaN) になり、変換しても空のまま
	public class Pt2d : Coor2d
	{
		/// <summary>
		/// NaN coordinates mark an empty point. The + operator keeps NaN, so a moved empty point
		/// stays empty.
		/// </summary>
		public Pt2d() : base( double.NaN, double.NaN ) { }
		public Pt2d( double dXArg, double dYArg ) : base( dXArg, dYArg ) { }
		public Pt2d( Point ptArg ) : base( ptArg.X, ptArg.Y ) { }
		public Pt2d( Pt2d pt2dArg ) : base( pt2dArg.dX, pt2dArg.dY ) { }

		public double X { get { return dX; } }
		public double Y { get { return dY; } }
		public bool isEmpty { get { return double.IsNaN( dX ) || double.IsNaN( dY ); } }
		/// <summary>
		/// The int cast truncates toward zero, so (2.7, -2.7) becomes (2, -2).
		/// </summary>
		public Point pt { get { return new Point( (int)dX, (int)dY ); } }
		public PointF ptf { get { return new PointF( (float)dX, (float)dY ); } }

		/// <summary>
		/// Returns a new point and leaves both operands unchanged.
		/// </summary>
		public static Pt2d operator +( Pt2d pt2dArg, Ve2d ve2dArg )
		{
			return new Pt2d( pt2dArg.dX + ve2dArg.dX, pt2dArg.dY + ve2dArg.dY );
		}
	}
}
