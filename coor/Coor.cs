/*
 * Holds a Euclidean length helper that the shape distance code uses.
 */
using System;

namespace coor {
	// 座標計算の共用関数
	public class Coor
	{
		// ベクトルの長さ
		public static double calcDLen( double[] adVecArg )
		{
			// Adds the square of every component. An empty array gives 0.
			double dSum = 0;
			foreach( double d in adVecArg ) dSum += d * d;
			return Math.Sqrt( dSum );
		}
	}
}
