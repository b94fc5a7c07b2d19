/*
 * A mutable 3D point that uses Ve3d for its arithmetic.
 */
using System;

namespace coor {
	// 3次元の点 (患者座標系、mm)
	public class Pt3d
	{
		public double dX;
		public double dY;
		public double dZ;

		public Pt3d( double dXArg, double dYArg, double dZArg )
		{
			dX = dXArg;
			dY = dYArg;
			dZ = dZArg;
		}

		/// <summary>
		/// Builds a fresh array on every call, in x, y, z order, in the form Coor.calcDLen takes.
		/// </summary>
		public double[] ad3d { get { return new double[] { dX, dY, dZ }; } }

		// 点から点へのベクトル
		public static Ve3d operator -( Pt3d pt3dToArg, Pt3d pt3dFromArg )
		{
			return new Ve3d( pt3dToArg.dX - pt3dFromArg.dX, pt3dToArg.dY - pt3dFromArg.dY, pt3dToArg.dZ - pt3dFromArg.dZ );
		}
		/// <summary>
		/// Moves the point by a vector and returns the result as a new point.
		/// </summary>
		public static Pt3d operator +( Pt3d pt3dArg, Ve3d ve3dArg )
		{
			return new Pt3d( pt3dArg.dX + ve3dArg.dX, pt3dArg.dY + ve3dArg.dY, pt3dArg.dZ + ve3dArg.dZ );
		}
	}
}
