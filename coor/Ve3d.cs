/*
 * 3D vector with a dot-product operator and a cosine of the angle between two vectors.
 */
using System;

namespace coor {
	// 3次元のベクトル
	public class Ve3d
	{
		public double dX;
		public double dY;
		public double dZ;

		public Ve3d( double dXArg, double dYArg, double dZArg )
		{
			dX = dXArg;
			dY = dYArg;
			dZ = dZArg;
		}

		// 内積
		public static double operator &( Ve3d ve3d1Arg, Ve3d ve3d2Arg )
		{
			return ve3d1Arg.dX * ve3d2Arg.dX + ve3d1Arg.dY * ve3d2Arg.dY + ve3d1Arg.dZ * ve3d2Arg.dZ;
		}
		// 二つのベクトルのなす角の余弦
		public static double calcDCos( Ve3d ve3d1Arg, Ve3d ve3d2Arg )
		{
			// Dot product divided by the product of the two lengths. A zero-length vector makes
			// both parts 0, so the result is NaN.
			return (ve3d1Arg & ve3d2Arg) / Math.Sqrt( (ve3d1Arg & ve3d1Arg) * (ve3d2Arg & ve3d2Arg) );
		}
	}
}
