/*
 * Represents one item nested in an element and keeps the item's payload bytes. When the owning
 * element's actual VR is SQ, it parses the payload into child elements, and that list, not the raw
 * bytes, then supplies the length and the data. The static helpers return fixed marker byte
 * sequences in big- or little-endian form, as an array, a bBuf or a bString. abyItem builds the
 * full item: a start marker, then a length field or four 0xff bytes, then the payload, then an end
 * marker when the length is undefined. Endian and explicit/implicit changes are passed down to the
 * children; these methods return true on failure and append the message to strError.
 */
using System;
using System.Collections.Generic;

namespace dcm_lib {
	public class dcmEleNest {
		#region members
		// 定数
		static private byte[] sm_abyItemStartBig = { 0xff, 0xfe, 0xe0, 0x00 };
		static private byte[] sm_abyItemStartLit = { 0xfe, 0xff, 0x00, 0xe0 };
		/// <summary>
		/// The undefined-length start repeats the item start array and follows it with four 0xff
		/// bytes. Each marker has a Big and a Lit array, and the accessors below choose between
		/// them by isBigArg.
		/// </summary>
		static private byte[] sm_abyItemUndefStartBig
			= { 0xff, 0xfe, 0xe0, 0x00, 0xff, 0xff, 0xff, 0xff };
		static private byte[] sm_abyItemUndefStartLit
			= { 0xfe, 0xff, 0x00, 0xe0, 0xff, 0xff, 0xff, 0xff };
		static private byte[] sm_abyItemUndefEndBig
			= { 0xff, 0xfe, 0xe0, 0x0d, 0x00, 0x00, 0x00, 0x00 };
		static private byte[] sm_abyItemUndefEndLit
			= { 0xfe, 0xff, 0x0d, 0xe0, 0x00, 0x00, 0x00, 0x00 };

		static private byte[] sm_abyEleUndefStartBig
			= { 0xff, 0xff, 0xff, 0xff, 0xff, 0xfe, 0xe0, 0x00 };
		static private byte[] sm_abyEleUndefStartLit
			= { 0xff, 0xff, 0xff, 0xff, 0xfe, 0xff, 0x00, 0xe0 };
		static private byte[] sm_abyEleUndefEndBig
			= { 0xff, 0xfe, 0xe0, 0xdd, 0x00, 0x00, 0x00, 0x00 };
		static private byte[] sm_abyEleUndefEndLit
			= { 0xfe, 0xff, 0xdd, 0xe0, 0x00, 0x00, 0x00, 0x00 };
		/// <summary>
		/// Written as the length field of an undefined-length item in abyItem.
		/// </summary>
		static private byte[]	sm_abyFFFF = { 0xff, 0xff, 0xff, 0xff };

		/// <summary>
		/// The raw payload. Once m_lstEle is non-null, it is only kept, and iLenData and bstrData
		/// are taken from the list instead.
		/// </summary>
		private bString				m_bstrData;
		private dcmElement				m_ele;
		private bool					m_isBig;
		private bool					m_isUndefLen;
		/// <summary>
		/// Stays null unless the element's actual VR is SQ.
		/// </summary>
		private List<dcmElement>	m_lstEle;
		private string				m_strError;
		#endregion

		#region statics
		/// <summary>
		/// Returns the shared static array itself, so writing into the result changes the marker
		/// for every later caller.
		/// </summary>
		static public byte[] abyItemStart(bool isBigArg) {
			if(isBigArg) return sm_abyItemStartBig;
			else return sm_abyItemStartLit;
		}

		static public bBuf bufItemStart(bool isBigArg) {
			return new bBuf(abyItemStart(isBigArg));
		}

		static public bString bstrItemStart(bool isBigArg) {
			return new bString(bufItemStart(isBigArg));
		}

		static public byte[] abyItemUndefStart(bool isBigArg) {
			if(isBigArg) return sm_abyItemUndefStartBig;
			else return sm_abyItemUndefStartLit;
		}

		static public bBuf bufItemUndefStart(bool isBigArg) {
			return new bBuf(abyItemUndefStart(isBigArg));
		}

		static public bString bstrItemUndefStart(bool isBigArg) {
			return new bString(bufItemUndefStart(isBigArg));
		}

		static public byte[] abyItemUndefEnd(bool isBigArg) {
			if(isBigArg) return sm_abyItemUndefEndBig;
			else return sm_abyItemUndefEndLit;
		}

		static public bBuf bufItemUndefEnd(bool isBigArg) {
			return new bBuf(abyItemUndefEnd(isBigArg));
		}

		static public bString bstrItemUndefEnd(bool isBigArg) {
			return new bString(bufItemUndefEnd(isBigArg));
		}

		static public byte[] abyEleUndefStart(bool isBigArg) {
			if(isBigArg) return sm_abyEleUndefStartBig;
			else return sm_abyEleUndefStartLit;
		}

		static public bBuf bufEleUndefStart(bool isBigArg) {
			return new bBuf(abyEleUndefStart(isBigArg));
		}

		static public bString bstrEleUndefStart(bool isBigArg) {
			return new bString(bufEleUndefStart(isBigArg));
		}

		static public byte[] abyEleUndefEnd(bool isBigArg) {
			if(isBigArg) return sm_abyEleUndefEndBig;
			else return sm_abyEleUndefEndLit;
		}

		static public bBuf bufEleUndefEnd(bool isBigArg) {
			return new bBuf(abyEleUndefEnd(isBigArg));
		}

		static public bString bstrEleUndefEnd(bool isBigArg) {
			return new bString(bufEleUndefEnd(isBigArg));
		}
		#endregion

		#region constructor
		public dcmEleNest(bString bstrDataArg, bool isBigArg, bool isUnDefLenArg, dcmElement eleArg, ref string strErrRef) {
			m_bstrData = bstrDataArg;
			m_isBig = isBigArg;
			m_isUndefLen = isUnDefLenArg;
			m_ele = eleArg;
			m_lstEle = null;
			// m_isBig must be assigned before this call, because the parse reads it through isBig.
			// Parse messages accumulate in m_strError by ref, and f comes back true on failure.
			if(eleArg.vrAct == dcmEleStd.VR.SQ) {
				if(strErrRef == null) strErrRef = "";
				bool f = false;
				m_lstEle = dcmElement.readEleFromBstr(
					bstrDataArg, isBig, null, ref m_strError, ref f);
				if(f) addError(dcmEleNest_str.dcmEleNest_Err);
 			}
		}
		#endregion

		#region methods
		public int iLenData {
			get {
				// For raw data this is lLen; for parsed children it is the sum of each child's
				// lFullLen, recomputed on every read.
				if(m_bstrData == null) return 0;
				else if(m_lstEle == null) {
					return (int)bstrData.lLen;
				} else {
					int iLen = 0;
					foreach(dcmElement ele in m_lstEle) {
						iLen += (int)ele.lFullLen;
					}
					return iLen;
				}
			}
		}

		public int iLenItem {
			get {
				// 8 bytes cover the 4-byte start marker and the 4-byte length field, and undefined
				// length adds the 8-byte end marker. A 10-byte payload gives 18, or 26 with
				// undefined length.
				if(m_isUndefLen) return (iLenData + 16);
				else return (iLenData + 8);
			}
		}

		public bString bstrData {
			get {
				// The children are re-serialized on each read, so changes made to them show up
				// here.
				if(m_lstEle == null) return m_bstrData;
				else return dcmElement.getBstrFromLstEle(m_lstEle, ref m_strError);
			}
		}

		public byte[] abyItem {
			get {
				// Layout: start marker at bytes 0-3, length field at 4-7, payload from byte 8.
				byte[] aby = new byte[iLenItem];
				bBuf buf = new bBuf(aby);
				Array.Copy(abyItemStart(m_isBig), 0, aby, 0, 4);
				if(m_isUndefLen) Array.Copy(sm_abyFFFF, 0, aby, 4, 4);
				else {
					// This bString spans bytes 4 to 7 and receives iLenData in the item's byte
					// order.
					bString bstr = new bString(buf, 4, 4);
					bstr.writeFromInt(iLenData, m_isBig);
				}
				bString bstrData = new bString(buf, 8, iLenData);
				bstrData.writeFromBstr(this.bstrData);
				// The end marker starts right after the payload, at offset 18 for a 10-byte
				// payload.
				if(m_isUndefLen) Array.Copy(abyItemUndefEnd(m_isBig), 0, aby, 8 + iLenData, 8);
				return aby;
			}
		}

		public bool setExIm(bool isExArg) {
			// A raw payload has no children and reports no failure; otherwise the loop stops at
			// the first child that reports one.
			if(m_lstEle == null) return false;
			foreach(dcmElement ele in m_lstEle) {
				if(ele.setExIm(isExArg)) return true;
			}
			return false;
		}

		public bool isBig {
			get {
				return m_isBig;
			}
		}

		private bool setEndian(int iBlockSizeArg, bool isBigArg) {
			// Does nothing when the item is already in the requested byte order.
			if(m_isBig == isBigArg) return false;
			if(m_lstEle == null) {
				// Raw bytes are swapped in blocks of iBlockSizeArg bytes; a true result means
				// failure and is recorded with the function name.
				if(m_bstrData.invEndian(iBlockSizeArg)) {
					addError("setEndian", m_bstrData.strError);
					return true;
				}
			} else {
				foreach(dcmElement ele in m_lstEle) {
					if(ele.setEndian(isBigArg)) {
						addError(ele.strError);
						return true;
					}
				}
			}
			// Reached only when no step reported failure, so the flag changes only after all the
			// data has been converted.
			m_isBig = isBigArg;
			return false;
		}

		public bool setEndian(bool isBigArg) {
			if(m_isBig == isBigArg) return false;
			// The block size is 1 when there is no owning element; otherwise it comes from that
			// element's actual VR.
			int iBlockSize = 1;
			if(m_ele != null) iBlockSize = dcmEleStd.getBlockSize(m_ele.vrAct);
			return setEndian(iBlockSize, isBigArg);
		}

		public string strError {
			get {
				return m_strError;
			}
		}

		private void addError(string strErrorArg) {
			if(strErrorArg == null) throw new ArgumentNullException("strErrorArg");
			if(m_strError == null) m_strError = "";
			// Messages accumulate, one per line, and nothing in this class clears them.
			m_strError = m_strError + strErrorArg + "\n";
		}

		private void addError(string strFuncArg, string strErrorArg) {
			if(strFuncArg == null) throw new ArgumentNullException("strFuncArg");
			if(strErrorArg == null) throw new ArgumentNullException("strErrorArg");
			// Produces text such as "setEndian: " followed by the message.
			addError(strFuncArg + ": " + strErrorArg);
		}
		#endregion
	}
}
