/*
 * 2D vector that is added to a Pt2d to give a moved point.
 */
using System;

namespace coor {
	// 2次元のベクトル
	public class Ve2d : Coor2d
	{
		public Ve2d( double dXArg, double dYArg ) : base( dXArg, dYArg ) { }
	}
}
