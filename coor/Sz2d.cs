/*
 * Width and height stored as x and y, with the area as their product. For example, 0.5 by 0.5
 * gives 0.25.
 */
using System;

namespace coor {
	// 2次元の大きさ (画素の大きさ・FOV など、mm)
	public class Sz2d : Coor2d
	{
		public Sz2d( double dWidthArg, double dHeightArg ) : base( dWidthArg, dHeightArg ) { }

		public double Width { get { return dX; } }
		public double Height { get { return dY; } }
		public double dArea { get { return dX * dY; } }
	}
}
