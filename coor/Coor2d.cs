/*
 * Mutable base holding the x and y values that points, vectors and sizes share.
 */
using System;

namespace coor {
	// 2次元の座標値 (点・ベクトル・大きさの共通部分)
	public class Coor2d
	{
		public double dX;
		public double dY;

		public Coor2d( double dXArg, double dYArg )
		{
			dX = dXArg;
			dY = dYArg;
		}
	}
}
