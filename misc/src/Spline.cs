/*
 * Interpolates with a natural cubic spline. setData stores the knots, calcSpline solves for the
 * second derivatives and builds per-interval coefficients, and getValOf evaluates them. The calls
 * must come in that order, because getValOf reads arrays that only calcSpline creates. setData
 * keeps the caller's arrays by reference, so later changes to them affect the spline.
 */
using System.Windows.Forms;

namespace misc {
	// 3次スプライン補間
	public class Spline
	{
		private double[] m_adX;
		private double[] m_adY;
		private double[] m_adA;
		private double[] m_adB;
		private double[] m_adC;
		private double[] m_adD;

		//-------------------

		public Spline() {
		}
		//-------------------

		// 元になるデータ設定する
		public bool setData(double[] adXArg ,double[] AdYArg )    	
		{
			// Returns true when the data is rejected and false when accepted; only strictly
			// decreasing X pairs fail, so equal neighbours pass.
			if( adXArg==null || AdYArg==null ) return true;
			if( adXArg.Length != AdYArg.Length ) return true;
			for( int n = 1 ;  n < adXArg.Length ;  n++ ){
				if( adXArg[n-1] > adXArg[n] ) return true;
			}
			m_adX = adXArg;
			m_adY = AdYArg;	
			return false;
		}
		//-------------------
		// 必要な値の計算を行なう
		// この関数は必要なときに一度だけ呼び出すようにする
		public bool calcSpline()
		{
			if( m_adX==null || m_adY==null ) return true;
			if( m_adX.Length != m_adY.Length ) return true;
			int nN = m_adX.Length;
			int n;

			// ah holds the step widths, ag the slopes between neighbouring knots.
			double[] ah = new double[nN];
			double[] ag = new double[nN];
			double[] af = new double[nN];
	
			ah[0] = 0;
			ag[0] = 0;	
			for ( n = 1; n < nN ; n++)
      		{
				ah[n] = m_adX[n] - m_adX[n-1];
				ag[n] = ( m_adY[n] - m_adY[n-1] ) / ah[n];
 	     	}			
		
			af[0] = 0;
			double[] aw = new double[nN];
			for ( n = 1; n < nN-1 ; n++)
      		{
 	       		// af holds the second derivative at each knot of a natural spline; this loop is the
 	       		// forward elimination of the tridiagonal system and aw holds the reduced diagonal.
 	       		aw[n] = 2*(ah[n]+ah[n+1]) - ( n>1 ? ah[n]*ah[n]/aw[n-1] : 0 );
 	       		af[n] = 6*(ag[n+1]-ag[n]) - ( n>1 ? ah[n]*af[n-1]/aw[n-1] : 0 );
      		}
      		// Zero second derivatives at both ends give the natural end conditions.
      		af[nN-1] = 0;
      		for ( n = nN-2; n >= 1 ; n--)
      		{
      			af[n] = (af[n] - ah[n+1]*af[n+1])/aw[n];
      		}

			
			m_adA = new double[nN+1];
			m_adB = new double[nN+1];
			m_adC = new double[nN+1];
			m_adD = new double[nN+1];

			m_adA[0] = 0;
			m_adB[0] = 0;
			m_adC[0] = 0;
			m_adD[0] = m_adY[0];

			for ( n = 1; n < nN ; n++)
			{
				// On interval n, from X[n-1] to X[n], the curve is A*(X[n]-x)^3 + B*(x-X[n-1])^3 +
				// C*(X[n]-x) + D*(x-X[n-1]), which getValOf evaluates.
				m_adA[n] = af[n-1]/( 6*ah[n] );
				m_adB[n] = af[n]/( 6*ah[n] );
				m_adC[n] = m_adY[n-1]/ah[n] - ah[n]*af[n-1]/6;
				m_adD[n] = m_adY[n]/ah[n] - ah[n]*af[n]/6;
			}
			
			m_adA[nN] = 0;
			m_adB[nN] = 0;
			m_adC[nN] = 0;
			m_adD[0] = m_adY[nN-1];

			return false;
		}
		//-------------------

		// 補間関数から補間したい値を取得する
		public double getValOf(double dXArg)
		{
			// Outside the knot range, the end Y values are returned instead of extrapolating.
			if( dXArg <= m_adX[0] ) return m_adY[0];
			if( m_adX[m_adX.Length-1] <= dXArg ) return m_adY[m_adY.Length-1];
			int n;
			// A linear search finds the first knot at or above x, which selects the interval.
			for( n=1; n<m_adX.Length; n++ ){
				if( dXArg <= m_adX[n] ) break;
			}
			double dA = m_adX[n] - dXArg;
			double dB = dXArg - m_adX[n-1];
			double dRet;

			dRet  = m_adA[n] * dA * dA * dA;
			dRet += m_adB[n] * dB * dB * dB;
			dRet += m_adC[n] * dA;
			dRet += m_adD[n] * dB;
			return dRet;
		}
    }
}
