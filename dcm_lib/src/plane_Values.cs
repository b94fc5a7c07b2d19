/*
 * Holds the value-level side of a plane, an image buffer of height by stride pixels with m_iSmp
 * samples each, stored in the typed array that matches m_typData, with m_arImg as an untyped alias
 * of that array. iPosBy turns a (y, x, sample) triple into a flat index. The setVal overloads cast
 * any numeric input to the current element type. The getXxxVal overloads read whatever type is
 * stored and cast it to the requested one. convToTyp rebuilds the buffer through those getters
 * before it switches m_typData, and duplicate makes a deep copy. dDecodeRiRs and dEncodeRiRs apply
 * and invert the linear mapping value * dRS + dRI.
 */
using System;
using System.Drawing;


namespace dcm_lib
{
	public partial class plane
	{
		/// <summary>
		/// make a full copy of this plane
		/// </summary>
		/// <returns></returns>
		public plane duplicate()
		{
			// Scalar geometry, scaling and type fields are copied by value. Each typed array below
			// gets a fresh allocation, so the copy shares no buffers with this plane.
			plane pln = new plane();
			pln.m_iHei = m_iHei;
			pln.m_iWid = m_iWid;
			pln.m_iStride = m_iStride;
			pln.m_iSmp = m_iSmp;
			pln.m_dRS = m_dRS;
			pln.m_dRI = m_dRI;
			pln.m_isRI0RS1 = m_isRI0RS1;
			pln.m_typData = m_typData;

			// When the source has no offset array, the copy's array stays at whatever the plane
			// constructor leaves it.
			if (m_aiOffByRgb != null)
			{
				pln.m_aiOffByRgb = new int[m_aiOffByRgb.Length];
				Array.Copy(m_aiOffByRgb, pln.m_aiOffByRgb, m_aiOffByRgb.Length);
			}

			// Each non-null typed buffer is cloned, and the copy's m_arImg is pointed at the
			// clone, not at the source array. If more than one buffer were non-null, m_arImg would
			// end up on the last one in this order.
			if (m_ai8Img != null) {
				pln.m_ai8Img = new sbyte[m_ai8Img.Length];
				pln.m_arImg = pln.m_ai8Img;
				Array.Copy(m_ai8Img, pln.m_ai8Img, m_ai8Img.Length);
			}
			if (m_aui8Img != null) {
				pln.m_aui8Img = new byte[m_aui8Img.Length];
				pln.m_arImg = pln.m_aui8Img;
				Array.Copy(m_aui8Img, pln.m_aui8Img, m_aui8Img.Length);
			}

			if (m_ai16Img != null) {
				pln.m_ai16Img = new short[m_ai16Img.Length];
				pln.m_arImg = pln.m_ai16Img;
				Array.Copy(m_ai16Img, pln.m_ai16Img, m_ai16Img.Length);
			}
			if (m_aui16Img != null) { 
				pln.m_aui16Img = new ushort[m_aui16Img.Length];
				pln.m_arImg = pln.m_aui16Img;
				Array.Copy(m_aui16Img, pln.m_aui16Img, m_aui16Img.Length);
			}

			if (m_ai32Img != null) {
				pln.m_ai32Img = new int[m_ai32Img.Length];
				pln.m_arImg = pln.m_ai32Img;
				Array.Copy(m_ai32Img, pln.m_ai32Img, m_ai32Img.Length);
			}
			if (m_aui32Img != null) {
				pln.m_aui32Img = new uint[m_aui32Img.Length];
				pln.m_arImg = pln.m_aui32Img;
				Array.Copy(m_aui32Img, pln.m_aui32Img, m_aui32Img.Length);
			}

			if (m_ai64Img != null) { 
				pln.m_ai64Img = new long[m_ai64Img.Length];
				pln.m_arImg = pln.m_ai64Img;
				Array.Copy(m_ai64Img, pln.m_ai64Img, m_ai64Img.Length);
			}
			if (m_aui64Img != null) { 
				pln.m_aui64Img = new ulong[m_aui64Img.Length];
				pln.m_arImg = pln.m_aui64Img;
			  Array.Copy(m_aui64Img, pln.m_aui64Img, m_aui64Img.Length);
			}
			if (m_af32Img != null) { 
				pln.m_af32Img = new float[m_af32Img.Length];
				pln.m_arImg = pln.m_af32Img;
				Array.Copy(m_af32Img, pln.m_af32Img, m_af32Img.Length);
			}
			if (m_ad64Img != null) { 
				pln.m_ad64Img = new double[m_ad64Img.Length];
				pln.m_arImg = pln.m_ad64Img;
				Array.Copy(m_ad64Img, pln.m_ad64Img, m_ad64Img.Length);
			}

			// isCached is carried over as is, so the copy reports the same cached state as its
			// source.
			pln.isCached = isCached;
			return pln;
		}

		public TypData typData
		{
			get 
			{
				return m_typData;
			}
		}
		
		/// <summary>
		/// Floating types count as signed here, because isSignedTyp returns true for f32 and d64.
		/// </summary>
		public bool isSigned
		{
			get
			{
				return isSignedTyp(m_typData);
			}
		}

		/// <summary>
		/// This is bytes per sample, not bits. For example, s16 gives 2.
		/// </summary>
		public int iDepth
		{
			get
			{
				return iDepByTyp(m_typData);
			}
		}

		public int iSmp
		{
			get
			{
				return m_iSmp;
			}
		}

		// 
		// number of pixels of the data
		//
		public int iHei
		{
			get
			{
				return m_iHei;
			}
		}
		public int iWid
		{
			get
			{
				return m_iWid;
			}
		}
		//
		// w/o smp, number of pixels including bad pixels
		//
		public int iStride
		{
			get
			{
				return m_iStride;
			}
		}
		/// <summary>
		/// This is the element count of the buffer, not its byte count, and it includes stride
		/// padding. For example, 3 samples, stride 640 and height 480 give 921600 elements.
		/// Multiply by iDepth to get bytes.
		/// </summary>
		public int iLenData
		{
			get
			{
				return m_iSmp * m_iStride * m_iHei;
			}
		}
		
		/// <summary>
		/// System.Drawing.Size takes width first, so this is (m_iWid, m_iHei) and ignores the
		/// stride.
		/// </summary>
		public Size szImg
		{
			get
			{
				return new Size(m_iWid, m_iHei);
			}
		}

		public double dRS
		{
			get
			{
				return m_dRS;
			}
		}
		
		public double dRI
		{
			get
			{
				return m_dRI;
			}
		}

		public bool isRI0RS1
		{
			get
			{
				return m_isRI0RS1;
			}
		}

		/// <summary>
		/// Returns the internal array itself, so a caller that writes into it changes this plane
		/// and any later duplicate of it.
		/// </summary>
		public int[] aiOffbyRgb
		{
			get
			{
				return m_aiOffByRgb;
			}
		}
   
		/// <summary>
		/// Maps each TypData member to its CLR element type, so u16 maps to ushort and f32 maps to
		/// float.
		/// </summary>
		static System.Type valTypeOfTyp(TypData typDataArg) 
		{
			switch (typDataArg)
			{
				case TypData.u8:	   return typeof(byte);
				case TypData.s8:	   return typeof(sbyte);
				case TypData.u16: 	  return typeof(ushort);
				case TypData.s16: 	  return typeof(short);
				case TypData.u32:	    return typeof(uint);
				case TypData.s32:	    return typeof(int);
				case TypData.u64:	    return typeof(ulong);
				case TypData.s64:	    return typeof(long);
				case TypData.f32:	    return typeof(float);
				case TypData.d64:	    return typeof(double);
				// An unrecognised TypData yields null, so typVal can be null and callers must
				// check for it.
				default:                return null;
			}
		}

		public System.Type typVal
		{
			get
			{
				return valTypeOfTyp(m_typData);
			}
		}

		/// <summary>
		/// Only the explicitly signed integer types and the two floating types return true. Any
		/// other value, including unknown ones, returns false.
		/// </summary>
		static bool isSignedTyp(TypData typDataArg)
		{
			switch (typDataArg)
			{
				case TypData.s8:		return true;
				case TypData.s16: 	   return true;
				case TypData.s32: 	   return true;
				case TypData.s64:   	return true;
				case TypData.f32:	   return true;
				case TypData.d64:	   return true;
				default:         return false;
			}
		}

		/// <summary>
		/// Bytes per sample.
		/// Unknown types give 1.
		/// </summary>
		public static int iDepByTyp(TypData typArg)
		{
			// f32 falls in the 4-byte group with the 32-bit integers, and d64 falls in the 8-byte
			// group with the 64-bit integers.
			switch (typArg)
			{
				case TypData.s8:
				case TypData.u8:	  return 1;
				case TypData.s16:
				case TypData.u16:	 return 2;
				case TypData.s32:
				case TypData.u32:   
				case TypData.f32:	   return 4;
				case TypData.s64:
				case TypData.d64:
				case TypData.u64:	   return 8;
				default:            return 1;
			}
		}

		/// <summary>
		/// Decodes a stored value as val * RS + RI. For example, RS 2, RI -1024 and stored 1000
		/// give 976.
		/// </summary>
		public static double dDecodeRiRs(double dRiArg, double dRsArg, double dValArg)
		{
			return (double)(dValArg * dRsArg + dRiArg);
		}

		/// <summary>
		/// Uses this plane's own dRI and dRS in the static form.
		/// </summary>
		public double dDecodeRiRs(double dValArg)
		{
			return dDecodeRiRs(m_dRI, m_dRS, dValArg);
		}

		/// <summary>
		/// Inverts the decode as (val - RI) / RS. For example, 976 with RS 2 and RI -1024 gives
		/// back 1000. An RS of 0 gives infinity or NaN in double arithmetic rather than an
		/// exception.
		/// </summary>
		public static double dEncodeRiRs(double dRiArg, double dRsArg, double dValArg)
		{
			return (double)((dValArg - dRiArg) / dRsArg);
		}

		public double dEncodeRiRs(double dValArg)
		{
			return dEncodeRiRs(m_dRI, m_dRS, dValArg);
		}


		/// <summary>
		/// Converts the buffer in place to typArg, casting each element through the matching
		/// getter. The return value is false both when the type is already typArg and after a
		/// conversion.
		/// </summary>
		public bool convToTyp(TypData typArg)
		{
			if (m_typData == typArg)
				return false;

			System.Type valType = valTypeOfTyp(typArg);

			// The new buffer has the same element count as the old one, since geometry and sample
			// count do not change with the type.
			int lenArr = iLenData;

			int ii;

			// Each getter call still switches on the old m_typData and reads the old array. That
			// is why m_typData must be updated only after this switch. Setting it earlier would
			// make the getters read the new, still zero-filled array.
			switch (typArg)
			{
				case TypData.u8:	 m_aui8Img = new byte[lenArr];
					       m_arImg = m_aui8Img;
					       for (ii = 0; ii < lenArr; ii++)
								 m_aui8Img[ii] = getUi8Val(ii);
					       break;
				case TypData.s8:	 m_ai8Img = new sbyte[lenArr];
					       m_arImg = m_ai8Img;
					       for (ii = 0; ii < lenArr; ii++)
								 m_ai8Img[ii] = getI8Val(ii);
					       break;
				case TypData.u16:   m_aui16Img = new ushort[lenArr];
					       m_arImg = m_aui16Img;
					       for (ii = 0; ii < lenArr; ii++)
								 m_aui16Img[ii] = getUi16Val(ii);
					       break;
				case TypData.s16:   m_ai16Img = new short[lenArr];
					       m_arImg = m_ai16Img;
					       for (ii = 0; ii < lenArr; ii++)
								 m_ai16Img[ii] = getI16Val(ii);
					       break;
				case TypData.u32:   m_aui32Img = new uint[lenArr];
					       m_arImg = m_aui32Img;
					       for (ii = 0; ii < lenArr; ii++)
								 m_aui32Img[ii] = getUi32Val(ii);
					       break;
				case TypData.s32:   m_ai32Img = new int[lenArr];
					       m_arImg = m_ai32Img;
					       for (ii = 0; ii < lenArr; ii++)
								 m_ai32Img[ii] = getI32Val(ii);
					       break;
				case TypData.u64:   m_aui64Img = new ulong[lenArr];
					       m_arImg = m_aui64Img;
					       for (ii = 0; ii < lenArr; ii++)
								 m_aui64Img[ii] = getUi64Val(ii);
					       break;
				case TypData.s64:   m_ai64Img = new long[lenArr];
					       m_arImg = m_ai64Img;
					       for (ii = 0; ii < lenArr; ii++)
								 m_ai64Img[ii] = getI64Val(ii);
					       break;
				case TypData.f32:   m_af32Img = new float[lenArr];
					       m_arImg = m_af32Img;
					       for (ii = 0; ii < lenArr; ii++)
								 m_af32Img[ii] = getF32Val(ii);
					       break;
				case TypData.d64:   m_ad64Img = new double[lenArr];
					       m_arImg = m_ad64Img;
					       for (ii = 0; ii < lenArr; ii++)
								 m_ad64Img[ii] = getD64Val(ii);
					       break;
			}

			// Once the new type is recorded, every typed array except the new one is released.
			// This leaves one live buffer that matches m_typData and m_arImg.
			m_typData = typArg;
			if (m_typData != TypData.u8)   m_aui8Img = null;
			if (m_typData != TypData.s8)   m_ai8Img = null;
			if (m_typData != TypData.u16)  m_aui16Img = null;
			if (m_typData != TypData.s16)  m_ai16Img = null;
			if (m_typData != TypData.u32)  m_aui32Img = null;
			if (m_typData != TypData.s32)  m_ai32Img = null;
			if (m_typData != TypData.u64)  m_aui64Img = null;
			if (m_typData != TypData.s64)  m_ai64Img = null;
			if (m_typData != TypData.f32)  m_af32Img = null;
			if (m_typData != TypData.d64)  m_ad64Img = null;

			return false;
		}

		/// <summary>
		/// Computes the flat index as s + smp * (x + stride * y). For example, with 2 samples and
		/// stride 10, (y 1, x 3, s 1) gives 1 + 2 * (3 + 10) = 27.
		/// </summary>
		public int iPosBy(int iYArg, int iXArg, int iSArg)
		{
			// check range
			if (iYArg < 0 || m_iHei <= iYArg || iXArg < 0 || m_iWid <= iXArg ||
			iSArg < 0 || m_iSmp <= iSArg)
				return 0;

			// Any coordinate out of range returns 0 rather than failing. Bad coordinates therefore
			// silently read or write the first element.
			int posNew = iSArg + m_iSmp * (iXArg + m_iStride * iYArg);
			// This second check returns 0 for an index past iLenData. Such an index can arise when
			// the stride is smaller than the width or when the product overflows int.
			if (posNew < 0 || iLenData <= posNew)
				return 0;

			return posNew;
		}

		/// <summary>
		/// Writes a byte into the current element type at (y, x, sample), using iPosBy's index. The
		/// array for m_typData must exist, or the write throws NullReferenceException. An unknown
		/// type leaves the buffer unchanged.
		/// </summary>
		public void setVal(byte valArg, int iHeiArg, int iWidArg, int iSmpArg)
		{
			int pos = iPosBy(iHeiArg, iWidArg, iSmpArg);

			switch (m_typData)
			{
				case TypData.u8: 		 m_aui8Img[pos] = (byte) valArg; 		  break;
				// In the default unchecked context a narrowing cast wraps. For example, byte 200
				// stored into s8 becomes -56.
				case TypData.s8: 		 m_ai8Img[pos] = (sbyte) valArg; 		  break;
				case TypData.u16: 		 m_aui16Img[pos] = (ushort) valArg; 	  break;
				case TypData.s16: 		 m_ai16Img[pos] = (short) valArg; 		  break;
				case TypData.u32: 		 m_aui32Img[pos] = (uint) valArg; 		  break;
				case TypData.s32: 		 m_ai32Img[pos] = (int) valArg; 		  break;
				case TypData.u64: 		 m_aui64Img[pos] = (ulong) valArg; 	   break;
				case TypData.s64: 		 m_ai64Img[pos] = (long) valArg; 		  break;
				case TypData.f32: 		 m_af32Img[pos] = (float) valArg; 	  break;
				case TypData.d64: 		 m_ad64Img[pos] = (double) valArg; 	 break;
			}
		}

		public void setVal(sbyte valArg, int iHeiArg, int iWidArg, int iSmpArg)
		{
			int pos = iPosBy(iHeiArg, iWidArg, iSmpArg);

			switch (m_typData)
			{
				case TypData.u8: 		  m_aui8Img[pos] = (byte) valArg; 			break;
				case TypData.s8: 		  m_ai8Img[pos] = (sbyte) valArg; 			break;
				// A negative sbyte cast to an unsigned type wraps. For example, -1 becomes 65535
				// in u16 and 4294967295 in u32.
				case TypData.u16: 		  m_aui16Img[pos] = (ushort) valArg; 	   break;
				case TypData.s16: 		  m_ai16Img[pos] = (short) valArg; 		   break;
				case TypData.u32: 		  m_aui32Img[pos] = (uint) valArg; 		   break;
				case TypData.s32: 		  m_ai32Img[pos] = (int) valArg; 		   break;
				case TypData.u64: 		  m_aui64Img[pos] = (ulong) valArg; 	    break;
				case TypData.s64: 		  m_ai64Img[pos] = (long) valArg; 		   break;
				case TypData.f32: 		  m_af32Img[pos] = (float) valArg; 	   break;
				case TypData.d64: 		  m_ad64Img[pos] = (double) valArg; 	  break;
			}
		}

		public void setVal(ushort valArg, int iHeiArg, int iWidArg, int iSmpArg)
		{
			int pos = iPosBy(iHeiArg, iWidArg, iSmpArg);

			switch (m_typData)
			{
				case TypData.u8: 		  m_aui8Img[pos] = (byte) valArg; 			break;
				case TypData.s8: 		  m_ai8Img[pos] = (sbyte) valArg; 			break;
				case TypData.u16: 		  m_aui16Img[pos] = (ushort) valArg; 	   break;
				case TypData.s16: 		  m_ai16Img[pos] = (short) valArg; 		   break;
				case TypData.u32: 		  m_aui32Img[pos] = (uint) valArg; 		   break;
				case TypData.s32: 		  m_ai32Img[pos] = (int) valArg; 		   break;
				case TypData.u64: 		  m_aui64Img[pos] = (ulong) valArg; 	    break;
				case TypData.s64: 		  m_ai64Img[pos] = (long) valArg; 		   break;
				case TypData.f32: 		  m_af32Img[pos] = (float) valArg; 	   break;
				case TypData.d64: 		  m_ad64Img[pos] = (double) valArg; 	  break;
			}
		}

		public void setVal(short valArg, int iHeiArg, int iWidArg, int iSmpArg)
		{
			int pos = iPosBy(iHeiArg, iWidArg, iSmpArg);

			switch (m_typData)
			{
				case TypData.u8: 		  m_aui8Img[pos] = (byte) valArg; 			break;
				case TypData.s8: 		  m_ai8Img[pos] = (sbyte) valArg; 			break;
				case TypData.u16: 		  m_aui16Img[pos] = (ushort) valArg; 	   break;
				case TypData.s16: 		  m_ai16Img[pos] = (short) valArg; 		   break;
				case TypData.u32: 		  m_aui32Img[pos] = (uint) valArg; 		   break;
				case TypData.s32: 		  m_ai32Img[pos] = (int) valArg; 		   break;
				case TypData.u64: 		  m_aui64Img[pos] = (ulong) valArg; 	    break;
				case TypData.s64: 		  m_ai64Img[pos] = (long) valArg; 		   break;
				case TypData.f32: 		  m_af32Img[pos] = (float) valArg; 	   break;
				case TypData.d64: 		  m_ad64Img[pos] = (double) valArg; 	  break;
			}
		}

		public void setVal(uint valArg, int iHeiArg, int iWidArg, int iSmpArg)
		{
			int pos = iPosBy(iHeiArg, iWidArg, iSmpArg);

			switch (m_typData)
			{
				case TypData.u8: 		  m_aui8Img[pos] = (byte) valArg; 			break;
				case TypData.s8: 		  m_ai8Img[pos] = (sbyte) valArg; 			break;
				case TypData.u16: 		  m_aui16Img[pos] = (ushort) valArg; 	   break;
				case TypData.s16: 		  m_ai16Img[pos] = (short) valArg; 		   break;
				case TypData.u32: 		  m_aui32Img[pos] = (uint) valArg; 		   break;
				case TypData.s32: 		  m_ai32Img[pos] = (int) valArg; 		   break;
				case TypData.u64: 		  m_aui64Img[pos] = (ulong) valArg; 	    break;
				case TypData.s64: 		  m_ai64Img[pos] = (long) valArg; 		   break;
				case TypData.f32: 		  m_af32Img[pos] = (float) valArg; 	   break;
				case TypData.d64: 		  m_ad64Img[pos] = (double) valArg; 	  break;
			}
		}

		/// <summary>
		/// Same casting rules as the other overloads, applied to an int input. For example, 70000
		/// into u16 wraps to 4464.
		/// </summary>
		public void setVal(int valArg, int iHeiArg, int iWidArg, int iSmpArg)
		{
			int pos = iPosBy(iHeiArg, iWidArg, iSmpArg);
			if (m_aui8Img != null)	m_aui8Img[pos] = (byte) valArg;
			switch (m_typData)
			{
				case TypData.u8: 		  m_aui8Img[pos] = (byte) valArg; 			break;
				case TypData.s8: 		  m_ai8Img[pos] = (sbyte) valArg; 			break;
				case TypData.u16: 		  m_aui16Img[pos] = (ushort) valArg; 	   break;
				case TypData.s16: 		  m_ai16Img[pos] = (short) valArg; 		   break;
				case TypData.u32: 		  m_aui32Img[pos] = (uint) valArg; 		   break;
				case TypData.s32: 		  m_ai32Img[pos] = (int) valArg; 		   break;
				case TypData.u64: 		  m_aui64Img[pos] = (ulong) valArg; 	    break;
				case TypData.s64: 		  m_ai64Img[pos] = (long) valArg; 		   break;
				case TypData.f32: 		  m_af32Img[pos] = (float) valArg; 	   break;
				case TypData.d64: 		  m_ad64Img[pos] = (double) valArg; 	  break;
			}
		}

		/// <summary>
		/// A ulong above long.MaxValue stored into s64 wraps to a negative value, and a ulong
		/// converted to f32 or d64 may round.
		/// </summary>
		public void setVal(ulong valArg, int iHeiArg, int iWidArg, int iSmpArg)
		{
			int pos = iPosBy(iHeiArg, iWidArg, iSmpArg);

			switch (m_typData)
			{
				case TypData.u8: 		  m_aui8Img[pos] = (byte) valArg; 			break;
				case TypData.s8: 		  m_ai8Img[pos] = (sbyte) valArg; 			break;
				case TypData.u16: 		  m_aui16Img[pos] = (ushort) valArg; 	   break;
				case TypData.s16: 		  m_ai16Img[pos] = (short) valArg; 		   break;
				case TypData.u32: 		  m_aui32Img[pos] = (uint) valArg; 		   break;
				case TypData.s32: 		  m_ai32Img[pos] = (int) valArg; 		   break;
				case TypData.u64: 		  m_aui64Img[pos] = (ulong) valArg; 	    break;
				case TypData.s64: 		  m_ai64Img[pos] = (long) valArg; 		   break;
				case TypData.f32: 		  m_af32Img[pos] = (float) valArg; 	   break;
				case TypData.d64: 		  m_ad64Img[pos] = (double) valArg; 	  break;
			}
		}

		public void setVal(long valArg, int iHeiArg, int iWidArg, int iSmpArg)
		{
			int pos = iPosBy(iHeiArg, iWidArg, iSmpArg);

			switch (m_typData)
			{
				case TypData.u8: 		  m_aui8Img[pos] = (byte) valArg; 			break;
				case TypData.s8: 		  m_ai8Img[pos] = (sbyte) valArg; 			break;
				case TypData.u16: 		  m_aui16Img[pos] = (ushort) valArg; 	   break;
				case TypData.s16: 		  m_ai16Img[pos] = (short) valArg; 		   break;
				case TypData.u32: 		  m_aui32Img[pos] = (uint) valArg; 		   break;
				case TypData.s32: 		  m_ai32Img[pos] = (int) valArg; 		   break;
				case TypData.u64: 		  m_aui64Img[pos] = (ulong) valArg; 	    break;
				case TypData.s64: 		  m_ai64Img[pos] = (long) valArg; 		   break;
				case TypData.f32: 		  m_af32Img[pos] = (float) valArg; 	   break;
				case TypData.d64: 		  m_ad64Img[pos] = (double) valArg; 	  break;
			}
		}

		/// <summary>
		/// Float-to-integer casts drop the fraction toward zero. For example, 12.8 becomes 12 and
		/// -2.7 becomes -2.
		/// </summary>
		public void setVal(float valArg, int iHeiArg, int iWidArg, int iSmpArg)
		{
			int pos = iPosBy(iHeiArg, iWidArg, iSmpArg);

			switch (m_typData)
			{
				case TypData.u8: 		  m_aui8Img[pos] = (byte) valArg; 			break;
				case TypData.s8: 		  m_ai8Img[pos] = (sbyte) valArg; 			break;
				case TypData.u16: 		  m_aui16Img[pos] = (ushort) valArg; 	   break;
				case TypData.s16: 		  m_ai16Img[pos] = (short) valArg; 		   break;
				case TypData.u32: 		  m_aui32Img[pos] = (uint) valArg; 		   break;
				case TypData.s32: 		  m_ai32Img[pos] = (int) valArg; 		   break;
				case TypData.u64: 		  m_aui64Img[pos] = (ulong) valArg; 	    break;
				case TypData.s64: 		  m_ai64Img[pos] = (long) valArg; 		   break;
				case TypData.f32: 		  m_af32Img[pos] = (float) valArg; 	   break;
				case TypData.d64: 		  m_ad64Img[pos] = (double) valArg; 	  break;
			}
		}

		/// <summary>
		/// Double-to-integer casts also drop the fraction toward zero. The result for values
		/// outside the target range is not defined by the language in an unchecked context.
		/// </summary>
		public void setVal(double valArg, int iHeiArg, int iWidArg, int iSmpArg)
		{
			int pos = iPosBy(iHeiArg, iWidArg, iSmpArg);

			switch (m_typData)
			{
				case TypData.u8: 		  m_aui8Img[pos] = (byte) valArg; 			break;
				case TypData.s8: 		  m_ai8Img[pos] = (sbyte) valArg; 			break;
				case TypData.u16: 		  m_aui16Img[pos] = (ushort) valArg; 	   break;
				case TypData.s16: 		  m_ai16Img[pos] = (short) valArg; 		   break;
				case TypData.u32: 		  m_aui32Img[pos] = (uint) valArg; 		   break;
				case TypData.s32: 		  m_ai32Img[pos] = (int) valArg; 		   break;
				case TypData.u64: 		  m_aui64Img[pos] = (ulong) valArg; 	    break;
				case TypData.s64: 		  m_ai64Img[pos] = (long) valArg; 		   break;
				case TypData.f32: 		  m_af32Img[pos] = (float) valArg; 	   break;
				case TypData.d64: 		  m_ad64Img[pos] = (double) valArg; 	  break;
			}
		}

		/// <summary>
		/// Returns the element boxed in the stored type, not a converted one. For example, a u16
		/// plane yields a boxed ushort. It returns null when no buffer is attached.
		/// </summary>
		public object getVal(int iYArg, int iXArg, int iSArg)
		{
			int pos = iPosBy(iYArg, iXArg, iSArg);

			return  m_arImg == null ? null : m_arImg.GetValue(pos);
		}

		/// <summary>
		/// The coordinate forms of the getters all delegate to their flat-index form through
		/// iPosBy, so out-of-range coordinates read element 0.
		/// </summary>
		public byte getUi8Val(int iYArg, int iXArg, int iSArg) 
		{
			return getUi8Val(iPosBy(iYArg, iXArg, iSArg));
		}
	   
		/// <summary>
		/// Reads the element at a flat index from whichever array m_typData selects and casts it to
		/// byte. For example, a u16 value of 300 gives 44, because only the low byte survives.
		/// </summary>
		public byte getUi8Val(int iPosArg) 
		{
			switch (m_typData)
			{
				case TypData.u8: 		return m_aui8Img[iPosArg];
				case TypData.s8: 		return (byte) m_ai8Img[iPosArg];
				case TypData.u16: 		return (byte) m_aui16Img[iPosArg];
				case TypData.s16: 		return (byte) m_ai16Img[iPosArg];
				case TypData.u32: 		return (byte) m_aui32Img[iPosArg];
				case TypData.s32: 		return (byte) m_ai32Img[iPosArg];
				case TypData.u64: 		return (byte) m_aui64Img[iPosArg];
				case TypData.s64: 		return (byte) m_ai64Img[iPosArg];
				case TypData.f32: 		return (byte) m_af32Img[iPosArg];
				case TypData.d64: 		return (byte) m_ad64Img[iPosArg];
				// An unknown TypData reads nothing and yields 0. No exception is raised for it.
				default:           return 0;
			}
		}

		public sbyte getI8Val(int iYArg, int iXArg, int iSArg) 
		{
			return getI8Val(iPosBy(iYArg, iXArg, iSArg));
		}
	   
		/// <summary>
		/// Casts to sbyte with wrapping. For example, u8 200 gives -56 and s16 300 gives 44.
		/// </summary>
		public sbyte getI8Val(int iPosArg) 
		{
			switch (m_typData)
			{
				case TypData.u8: 		return (sbyte) m_aui8Img[iPosArg];
				case TypData.s8: 		return (sbyte) m_ai8Img[iPosArg];
				case TypData.u16: 		return (sbyte) m_aui16Img[iPosArg];
				case TypData.s16: 		return (sbyte) m_ai16Img[iPosArg];
				case TypData.u32: 		return (sbyte) m_aui32Img[iPosArg];
				case TypData.s32: 		return (sbyte) m_ai32Img[iPosArg];
				case TypData.u64: 		return (sbyte) m_aui64Img[iPosArg];
				case TypData.s64: 		return (sbyte) m_ai64Img[iPosArg];
				case TypData.f32: 		return (sbyte) m_af32Img[iPosArg];
				case TypData.d64: 		return (sbyte) m_ad64Img[iPosArg];
				default:           return 0;
			}
		}

		public UInt16 getUi16Val(int iYArg, int iXArg, int iSArg) 
		{
			return getUi16Val(iPosBy(iYArg, iXArg, iSArg));
		}
	   
		/// <summary>
		/// Values from the unsigned types u8 and u16 widen without a cast. Signed sources wrap, so
		/// s8 -1 gives 65535.
		/// </summary>
		public UInt16 getUi16Val(int iPosArg) 
		{
			switch (m_typData)
			{
				case TypData.u8: 		return m_aui8Img[iPosArg];
				case TypData.s8: 		return (ushort) m_ai8Img[iPosArg]; 
				case TypData.u16: 		return m_aui16Img[iPosArg]; 
				case TypData.s16: 		return (ushort) m_ai16Img[iPosArg];
				case TypData.u32: 		return (ushort) m_aui32Img[iPosArg];
				case TypData.s32: 		return (ushort) m_ai32Img[iPosArg];
				case TypData.u64: 		return (ushort) m_aui64Img[iPosArg];
				case TypData.s64: 		return (ushort) m_ai64Img[iPosArg];
				case TypData.f32: 		return (ushort) m_af32Img[iPosArg];
				case TypData.d64: 		return (ushort) m_ad64Img[iPosArg];
				default:           return 0;
			}
		}

		public Int16 getI16Val(int iYArg, int iXArg, int iSArg) 
		{
			return getI16Val(iPosBy(iYArg, iXArg, iSArg));
		}
	   
		/// <summary>
		/// u16 values above 32767 wrap negative. For example, 40000 gives -25536. The 8-bit types
		/// widen exactly.
		/// </summary>
		public Int16 getI16Val(int iPosArg) 
		{
			switch (m_typData)
			{
				case TypData.u8: 		return m_aui8Img[iPosArg];
				case TypData.s8: 		return m_ai8Img[iPosArg];
				case TypData.u16: 		return (short) m_aui16Img[iPosArg];
				case TypData.s16: 		return m_ai16Img[iPosArg];
				case TypData.u32: 		return (short) m_aui32Img[iPosArg];
				case TypData.s32: 		return (short) m_ai32Img[iPosArg];
				case TypData.u64: 		return (short) m_aui64Img[iPosArg];
				case TypData.s64: 		return (short) m_ai64Img[iPosArg];
				case TypData.f32: 		return (short) m_af32Img[iPosArg];
				case TypData.d64: 		return (short) m_ad64Img[iPosArg];
				default:           return 0;
			}
		}

		public UInt32 getUi32Val(int iYArg, int iXArg, int iSArg) 
		{
			return getUi32Val(iPosBy(iYArg, iXArg, iSArg));
		}
	   
		/// <summary>
		/// Negative signed sources wrap into the high range. For example, s16 -2 gives 4294967294.
		/// 64-bit sources keep only their low 32 bits.
		/// </summary>
		public UInt32 getUi32Val(int iPosArg) 
		{
			switch (m_typData)
			{
				case TypData.u8: 		return m_aui8Img[iPosArg];
				case TypData.s8: 		return (uint) m_ai8Img[iPosArg];
				case TypData.u16: 		return m_aui16Img[iPosArg];
				case TypData.s16: 		return (uint) m_ai16Img[iPosArg];
				case TypData.u32: 		return m_aui32Img[iPosArg];
				case TypData.s32: 		return (uint) m_ai32Img[iPosArg];
				case TypData.u64: 		return (uint) m_aui64Img[iPosArg];
				case TypData.s64: 		return (uint) m_ai64Img[iPosArg];
				case TypData.f32: 		return (uint) m_af32Img[iPosArg];
				case TypData.d64: 		return (uint) m_ad64Img[iPosArg];
				default:           return 0;
			}
		}

		public Int32 getI32Val(int iYArg, int iXArg, int iSArg) 
		{
			return getI32Val(iPosBy(iYArg, iXArg, iSArg));
		}
	   
		/// <summary>
		/// Types up to 16 bits widen exactly. A u32 above int.MaxValue wraps negative, so
		/// 3000000000 gives -1294967296.
		/// </summary>
		public Int32 getI32Val(int iPosArg) 
		{
			switch (m_typData)
			{
				case TypData.u8: 		return m_aui8Img[iPosArg];
				case TypData.s8: 		return m_ai8Img[iPosArg]; 	
				case TypData.u16: 		return m_aui16Img[iPosArg]; 		
				case TypData.s16: 		return m_ai16Img[iPosArg]; 		
				case TypData.u32: 		return (int) m_aui32Img[iPosArg]; 	
				case TypData.s32: 		return m_ai32Img[iPosArg]; 	
				case TypData.u64: 		return (int) m_aui64Img[iPosArg]; 	
				case TypData.s64: 		return (int) m_ai64Img[iPosArg]; 	
				case TypData.f32: 		return (int) m_af32Img[iPosArg]; 	
				case TypData.d64: 		return (int) m_ad64Img[iPosArg]; 
				default:           return 0;
			}
		}

		public UInt64 getUi64Val(int iYArg, int iXArg, int iSArg) 
		{
			return getUi64Val(iPosBy(iYArg, iXArg, iSArg));
		}
	   
		/// <summary>
		/// Negative signed sources sign-extend and then reinterpret. For example, s8 -1 gives
		/// 18446744073709551615.
		/// </summary>
		public UInt64 getUi64Val(int iPosArg) 
		{
			switch (m_typData)
			{
				case TypData.u8: 		return m_aui8Img[iPosArg];
				case TypData.s8: 		return (ulong) m_ai8Img[iPosArg];
				case TypData.u16: 		return m_aui16Img[iPosArg];
				case TypData.s16: 		return (ulong) m_ai16Img[iPosArg];
				case TypData.u32: 		return m_aui32Img[iPosArg];
				case TypData.s32: 		return (ulong) m_ai32Img[iPosArg];
				case TypData.u64: 		return m_aui64Img[iPosArg];
				case TypData.s64: 		return (ulong) m_ai64Img[iPosArg];
				case TypData.f32: 		return (ulong) m_af32Img[iPosArg];
				case TypData.d64: 		return (ulong) m_ad64Img[iPosArg];
				default:           return 0;
			}
		}

		public Int64 getI64Val(int iYArg, int iXArg, int iSArg) 
		{
			return getI64Val(iPosBy(iYArg, iXArg, iSArg));
		}
	   
		/// <summary>
		/// Every integer type up to 32 bits widens exactly. Only u64 above long.MaxValue wraps
		/// negative.
		/// </summary>
		public Int64 getI64Val(int iPosArg) 
		{
			switch (m_typData)
			{
				case TypData.u8: 		return m_aui8Img[iPosArg];
				case TypData.s8: 		return m_ai8Img[iPosArg]; 		
				case TypData.u16: 		return m_aui16Img[iPosArg]; 		
				case TypData.s16: 		return m_ai16Img[iPosArg]; 		
				case TypData.u32: 		return m_aui32Img[iPosArg]; 		
				case TypData.s32: 		return m_ai32Img[iPosArg]; 	
				case TypData.u64: 		return (long) m_aui64Img[iPosArg]; 	
				case TypData.s64: 		return m_ai64Img[iPosArg]; 	
				case TypData.f32: 		return (long) m_af32Img[iPosArg]; 	
				case TypData.d64: 		return (long) m_ad64Img[iPosArg]; 	
				default:           return 0;
			}
		}

		public float getF32Val(int iYArg, int iXArg, int iSArg) 
		{
			return getF32Val(iPosBy(iYArg, iXArg, iSArg));
		}
	   
		/// <summary>
		/// Integer sources convert implicitly to float. This can round above 2^24, so 16777217
		/// reads as 16777216. d64 values lose precision when narrowed to float.
		/// </summary>
		public float getF32Val(int iPosArg) 
		{
			switch (m_typData)
			{
				case TypData.u8: 		return m_aui8Img[iPosArg];
				case TypData.s8: 		return m_ai8Img[iPosArg]; 	
				case TypData.u16: 		return m_aui16Img[iPosArg]; 		
				case TypData.s16: 		return m_ai16Img[iPosArg]; 		
				case TypData.u32: 		return m_aui32Img[iPosArg]; 		
				case TypData.s32: 		return m_ai32Img[iPosArg]; 		
				case TypData.u64: 		return m_aui64Img[iPosArg]; 		
				case TypData.s64: 		return m_ai64Img[iPosArg]; 		
				case TypData.f32: 		return (float) m_af32Img[iPosArg]; 		
				case TypData.d64: 		return (float) m_ad64Img[iPosArg]; 		
				default:           return 0;
			}
		}

		/// <summary>
		/// Delegates to the flat-index getD64Val, which convToTyp also uses when it fills a d64
		/// buffer.
		/// </summary>
		public double getD64Val(int iYArg, int iXArg, int iSArg) 
		{
			return getD64Val(iPosBy(iYArg, iXArg, iSArg));
		}
	}
}
