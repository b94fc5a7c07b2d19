/*
 * Lets a derived class build an object over an existing plane by copying every field. It also lets
 * the rescale slope and intercept be replaced without touching pixel data.
 */
using System;

namespace dcm_lib {
	public partial class plane {
		/// <summary>
		/// 派生クラス (img_prinerix.Plane) 用: plArg と同じ画素配列を共有する
		/// </summary>
		protected plane(plane plArg) {
			m_iHei = plArg.m_iHei;
			m_iWid = plArg.m_iWid;
			m_iStride = plArg.m_iStride;
			m_iSmp = plArg.m_iSmp;
			m_dRS = plArg.m_dRS;
			m_dRI = plArg.m_dRI;
			m_isRI0RS1 = plArg.m_isRI0RS1;
			m_typData = plArg.m_typData;
			m_aiOffByRgb = plArg.m_aiOffByRgb;
			m_strError = plArg.m_strError;
			// The array fields are assigned, not cloned, so pixel writes through either object are
			// seen by both.
			m_arImg = plArg.m_arImg;
			m_ai8Img = plArg.m_ai8Img;
			m_aui8Img = plArg.m_aui8Img;
			m_ai16Img = plArg.m_ai16Img;
			m_aui16Img = plArg.m_aui16Img;
			m_ai32Img = plArg.m_ai32Img;
			m_aui32Img = plArg.m_aui32Img;
			m_ai64Img = plArg.m_ai64Img;
			m_aui64Img = plArg.m_aui64Img;
			m_af32Img = plArg.m_af32Img;
			m_ad64Img = plArg.m_ad64Img;
			isCached = plArg.isCached;
		}

		/// <summary>
		/// 画素値はそのままで Rescale Slope/Intercept を付け替える. 傾きが 0 か有限でなければ変えずに true
		/// </summary>
		public bool setDRsDRi(double dRsArg, double dRiArg) {
			// A true result means the pair was rejected and the old values stay; a NaN or infinite
			// sum catches either argument being non-finite.
			if (dRsArg == 0 || double.IsNaN(dRsArg + dRiArg) || double.IsInfinity(dRsArg + dRiArg)) return true;
			m_dRS = dRsArg;
			m_dRI = dRiArg;
			// Near-identity flag: slope within 0.001 of 1 and intercept within 0.5 of 0. For
			// example, RS 1 with RI -1024 gives false.
			m_isRI0RS1 = 0.999 < m_dRS && m_dRS < 1.001 && -0.5 < m_dRI && m_dRI < 0.5;
			return false;
		}
	}
}
