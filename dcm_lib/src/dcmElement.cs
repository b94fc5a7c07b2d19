/*
 * Reads DICOM data-set bytes into a flat list of elements, lets callers edit values, byte order
 * and VR form, and writes the list back out. readEleFromBstr walks the buffer header by header
 * with readHead; it finds undefined-length ends through lEndOfSeq and lEndOfItem, which call each
 * other to cross nested sequences. Each element's value is a window on the same buffer. Setting
 * bstrData on a nested element splits it into items through calcNest. Editing an item nulls
 * m_bstrData, and the getter later rebuilds it from the items. Failures are appended to m_strError
 * or strErrRef instead of being thrown, so callers must check them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace dcm_lib {
	/// <summary>
	/// One data element: tag, VR, header type and its value as a bString (a window on the file
	/// buffer while unedited). iType: 1 and 2 explicit VR (the header form follows the VR),
	/// 3 implicit VR; items (sequence or encapsulated fragments) 5 explicit and 7 implicit with
	/// undefined length, 6 explicit and 8 implicit with defined length.
	/// </summary>
	public class dcmElement {
		#region members
		/// <summary>
		/// Tags are compared as group &lt;&lt; 16 | element (see lTagAt), so (FFFE,E000) is
		/// 0xfffee000; L_UNDEF is the 4-byte length that marks undefined length.
		/// </summary>
		const long L_UNDEF = 0xffffffff;
		const long L_ITEM = 0xfffee000;
		const long L_ITEM_END = 0xfffee00d;
		const long L_SEQ_END = 0xfffee0dd;
		// 明示的VRで予約2バイト+4バイト長のヘッダを持つVR
		static private dcmEleStd.VR[] sm_avrLong = { dcmEleStd.VR.OB, dcmEleStd.VR.OD, dcmEleStd.VR.OF,
			dcmEleStd.VR.OL, dcmEleStd.VR.OV, dcmEleStd.VR.OW, dcmEleStd.VR.SQ, dcmEleStd.VR.SV,
			dcmEleStd.VR.UC, dcmEleStd.VR.UN, dcmEleStd.VR.UR, dcmEleStd.VR.UT, dcmEleStd.VR.UV };

		/// <summary>
		/// Byte order of both header and value; only setEndian changes it, after the value has been
		/// converted.
		/// </summary>
		private bool				m_isBig;
		private int					m_iTag1;
		private int					m_iTag2;
		private int					m_iType;
		private dcmEleStd.VR		m_vr;
		/// <summary>
		/// Looked up once from the tag; vrAct falls back to it when the VR is UN and the length is
		/// defined.
		/// </summary>
		private dcmEleStd.VR		m_vrStd;	// 辞書の最初のVR
		private bString				m_bstrData;	// nullならm_lstNestから作り直す
		/// <summary>
		/// Stays null for elements that are not nested (iType 1 to 3), which iCount, setEndian and
		/// setExIm rely on.
		/// </summary>
		private List<dcmEleNest>	m_lstNest;
		private string				m_strError;
		#endregion

		#region constructor
		public dcmElement(bool isBigArg, int iTag1Arg, int iTag2Arg, int iTypeArg, dcmEleStd.VR vrArg, bString bstrDataArg) {
			m_isBig = isBigArg;
			m_iTag1 = iTag1Arg;
			m_iTag2 = iTag2Arg;
			m_iType = iTypeArg;
			m_vr = vrArg;
			m_vrStd = dcmEleStd.getEleStdByIGrpITagAssured(iTag1Arg, iTag2Arg).vr1st;
			// Goes through the property setter, so nested values are split into items here and
			// parse errors land in strError for the reader to check.
			bstrData = bstrDataArg;
		}

		public dcmElement(bool isBigArg, int iTag1Arg, int iTag2Arg, int iTypeArg, string strVrArg, bString bstrDataArg)
			: this(isBigArg, iTag1Arg, iTag2Arg, iTypeArg, vrOfStr(strVrArg), bstrDataArg) {
			// An unparsable VR string still builds the element, with VR UN from vrOfStr, but
			// records the error.
			if(dcmEleStd.isInvalidVrStr(strVrArg)) addError(dcmElement_str.VR + " " + strVrArg);
		}

		static private dcmEleStd.VR vrOfStr(string strArg) {
			dcmEleStd.VR vr;
			return Enum.TryParse(strArg, out vr) ? vr : dcmEleStd.VR.UN;
		}
		#endregion

		#region properties
		public bool isBig { get { return m_isBig; } }
		public int iTag1 { get { return m_iTag1; } }
		public int iTag2 { get { return m_iTag2; } }
		/// <summary>
		/// Example: (0002,0010) gives 0x00020010, the value readEleFromBstr compares against.
		/// </summary>
		public long lTag { get { return ((long)m_iTag1 << 16) | (long)m_iTag2; } }
		public int iType { get { return m_iType; } set { m_iType = value; } }
		public dcmEleStd.VR vr { get { return m_vr; } set { m_vr = value; } }
		public string strVrSafe { get { return m_vr.ToString(); } }
		public string strVrActSafe { get { return vrAct.ToString(); } }
		public string strError { get { return m_strError; } }

		/// <summary>
		/// 実際のVR。UNなら未定義長はSQ、定義長は辞書のVR
		/// </summary>
		public dcmEleStd.VR vrAct {
			get {
				if(m_vr != dcmEleStd.VR.UN) return m_vr;
				// Reading an undefined-length UN as SQ lets swHeader and setExIm treat its items
				// as element lists.
				return isUndef ? dcmEleStd.VR.SQ : m_vrStd;
			}
		}

		/// <summary>
		/// Type 5 to 8 means items; 5 and 7 are undefined length; explicit means types 1, 2, 5 and
		/// 6 (3, 7 and 8 are implicit).
		/// </summary>
		private bool isNest { get { return 4 < m_iType; } }
		private bool isUndef { get { return m_iType == 5 || m_iType == 7; } }
		private bool isEx { get { return m_iType != 3 && m_iType < 7; } }

		/// <summary>
		/// 値。項目を持つ要素で項目が変更されていれば、項目から作り直す。
		/// 設定すると項目を計算し直す
		/// </summary>
		public bString bstrData {
			get {
				// Rebuilt by concatenating each item's abyItem in list order into a new buffer, so
				// lStart is then 0 instead of a file offset.
				if(m_bstrData == null) {
					MemoryStream ms = new MemoryStream();
					foreach(dcmEleNest nest in m_lstNest) {
						byte[] aby = nest.abyItem;
						ms.Write(aby, 0, aby.Length);
					}
					m_bstrData = new bString(new bBuf(ms.ToArray()));
				}
				return m_bstrData;
			}
			set {
				m_bstrData = value;
				m_lstNest = null;
				// Items parsed before a failure stay in m_lstNest.
				if(isNest && calcNest()) addError(dcmElement_str.ctor_calcNestFailed);
			}
		}

		public long lDataLen { get { return bstrData.lLen; } }

		/// <summary>ヘッダ、値、未定義長なら区切りを含む長さ</summary>
		public long lFullLen { get { return iLenHead + lDataLen + (isUndef ? 8 : 0); } }

		/// <summary>
		/// Long VRs in explicit form take tag 4 + VR 2 + reserved 2 + length 4 = 12 bytes; other
		/// explicit VRs take tag 4 + VR 2 + length 2, and implicit takes tag 4 + length 4, both 8.
		/// </summary>
		private int iLenHead { get { return (isEx && 0 <= Array.IndexOf(sm_avrLong, m_vr)) ? 12 : 8; } }

		public int iCount { get { return (m_lstNest == null) ? 0 : m_lstNest.Count; } }
		#endregion

		#region nest
		/// <summary>m_bstrDataから項目を求める。失敗したらtrue</summary>
		private bool calcNest() {
			m_lstNest = new List<dcmEleNest>();
			bString b = m_bstrData;
			long l = 0;
			// Each item needs 8 bytes of tag and length; a tail shorter than that is ignored.
			while(l + 8 <= b.lLen) {
				long lTag = lTagAt(b, l, m_isBig);
				// Anything after a sequence delimiter is ignored.
				if(lTag == L_SEQ_END) break;
				if(lTag != L_ITEM) {
					addError(dcmElement_str.calcNest_Invalid);
					return true;
				}
				long lLen = lRead(b, l + 4, 4, m_isBig);
				bool isUndefItem = (lLen == L_UNDEF);
				// An undefined item ends at its delimiter; a defined one at l + 8 + length, e.g.
				// item at 0 with length 4 ends at 12.
				long lEnd = isUndefItem ? lEndOfItem(b, l + 8, m_isBig) : l + 8 + lLen;
				if(lEnd < 0 || b.lLen < lEnd) {
					addError(dcmElement_str.calcNest_EndNotFound);
					return true;
				}
				string strErr = null;
				// The item's value is a window from just after its 8-byte header to lEnd, on the
				// element's own buffer.
				dcmEleNest nest = new dcmEleNest(new bString(b.bBufData, b.lStart + l + 8, lEnd - l - 8),
					m_isBig, isUndefItem, this, ref strErr);
				m_lstNest.Add(nest);
				if(nest.strError != null) {
					addError(nest.strError);
					return true;
				}
				// Undefined items also skip their 8-byte delimiter.
				l = isUndefItem ? lEnd + 8 : lEnd;
			}
			return false;
		}

		public bString bstrNestData(int iIdxArg) {
			if(iIdxArg < 0 || iCount <= iIdxArg) return null;
			return m_lstNest[iIdxArg].bstrData;
		}

		/// <summary>iIdxArg番の項目を置き換える。範囲外ならtrue</summary>
		public bool overBstrNestAt(bString bstrArg, int iIdxArg) {
			if(iIdxArg < 0 || iCount <= iIdxArg) return true;
			// Replacements are always defined-length items; nulling m_bstrData makes the getter
			// rebuild the value.
			m_lstNest[iIdxArg] = newNest(bstrArg);
			m_bstrData = null;
			return false;
		}

		public void clearNest() {
			m_lstNest = new List<dcmEleNest>();
			m_bstrData = null;
		}

		/// <summary>定義長の項目を末尾に加える</summary>
		public void addBstrNest(bString bstrArg) {
			// Needs m_lstNest to exist, i.e. a nested element or one after clearNest.
			m_lstNest.Add(newNest(bstrArg));
			m_bstrData = null;
		}

		private dcmEleNest newNest(bString bstrArg) {
			string strErr = null;
			return new dcmEleNest(bstrArg, m_isBig, false, this, ref strErr);
		}
		#endregion

		#region edit
		/// <summary>値を置き換える。奇数長ならbyPadArgを加える</summary>
		public void overwrite(byte[] abyArg, byte byPadArg) {
			// Length is rounded up to even: 5 bytes become 6, the last one byPadArg.
			bstrData = new bString(abyArg.Length + abyArg.Length % 2, abyArg, byPadArg);
		}

		public void emptify() {
			bstrData = new bString(0);
		}

		public bool isPrivate() {
			// Odd group numbers are private.
			return m_iTag1 % 2 == 1;
		}

		/// <summary>US SS UL SLは数値、それ以外は文字列として読む。空ならiDefArg</summary>
		public int readToInt(int iDefArg) {
			if(bstrData.lLen < 1) return iDefArg;
			switch(vrAct) {
				// The cast to short gives SS its sign.
				case dcmEleStd.VR.SS: return (short)bstrData.readToInt(m_isBig);
				case dcmEleStd.VR.US:
				case dcmEleStd.VR.UL:
				case dcmEleStd.VR.SL: return bstrData.readToInt(m_isBig);
			}
			return bstrData.readToStringToInt(iDefArg);
		}

		public string getStrData(bool isPathArg) {
			return isPathArg ? bstrData.toStringPath() : bstrData.toStringAscii();
		}

		/// <summary>
		/// 値をAES (鍵と初期ベクトルはstrKeyArgから) で暗号化する。同じ値と鍵なら同じ結果。
		/// isTextArgなら16進文字列にする。失敗したらtrue
		/// </summary>
		public bool encrypt(string strKeyArg, bool isTextArg) {
			try {
				byte[] aby = aes(strKeyArg, bstrData.readToBbuf().abyData, true);
				// BitConverter gives "AB-CD"; removing dashes leaves two hex digits per byte,
				// always an even length, so no padding is added.
				if(isTextArg) aby = Encoding.ASCII.GetBytes(BitConverter.ToString(aby).Replace("-", ""));
				overwrite(aby, 0);
			} catch(Exception e) {
				addError(dcmElement_str.encrypt_Error + "\n" + string.Format(dcmElement_str._EX_MSG, e.Message));
				return true;
			}
			return false;
		}

		public bool decrypt(string strKeyArg, bool isTextArg) {
			try {
				byte[] aby = bstrData.readToBbuf().abyData;
				if(isTextArg) {
					// Spaces and NULs (odd-length padding) are trimmed first; then each pair of
					// hex digits becomes one byte, and an odd final digit is dropped.
					string str = Encoding.ASCII.GetString(aby).Trim(' ', '\0');
					aby = new byte[str.Length / 2];
					for(int i = 0; i < aby.Length; i++) aby[i] = Convert.ToByte(str.Substring(2 * i, 2), 16);
				}
				// Decrypted text is padded with a space unless the VR is UI; binary values are
				// padded with 0.
				overwrite(aes(strKeyArg, aby, false), (byte)((isTextArg && vrAct != dcmEleStd.VR.UI) ? 0x20 : 0));
			} catch(Exception e) {
				addError(dcmElement_str.decrypt_Error + "\n" + string.Format(dcmElement_str._EX_MSG, e.Message));
				return true;
			}
			return false;
		}

		static private byte[] aes(string strKeyArg, byte[] abyArg, bool isEncArg) {
			byte[] abyKey = Encoding.UTF8.GetBytes(strKeyArg);
			using(Aes aes = Aes.Create()) {
				// The SHA-256 hash gives a 32-byte key (AES-256) and the MD5 hash a 16-byte IV;
				// Aes.Create defaults to CBC with PKCS7 padding, so ciphertext length is a
				// multiple of 16.
				aes.Key = SHA256.Create().ComputeHash(abyKey);
				aes.IV = MD5.Create().ComputeHash(abyKey);
				ICryptoTransform ct = isEncArg ? aes.CreateEncryptor() : aes.CreateDecryptor();
				return ct.TransformFinalBlock(abyArg, 0, abyArg.Length);
			}
		}

		/// <summary>値のバイト順を変える (項目は項目ごとに)。失敗したらtrue</summary>
		public bool setEndian(bool isBigArg) {
			if(m_isBig == isBigArg) return false;
			// Items are flipped one by one; if one fails, the earlier ones stay flipped while
			// m_isBig keeps its old value.
			if(m_lstNest != null) {
				foreach(dcmEleNest nest in m_lstNest) {
					if(nest.setEndian(isBigArg)) {
						addError(dcmElement_str.invEndian_NestDataFailed + "\n" + nest.strError);
						return true;
					}
				}
				m_bstrData = null;
			} else if(m_bstrData.invEndian(dcmEleStd.getBlockSize(vrAct))) {
				addError(dcmElement_str.invEndian_DataFailed + "\n" + m_bstrData.strError);
				return true;
			}
			m_isBig = isBigArg;
			return false;
		}

		/// <summary>明示的VRと暗黙的VRを切り替える。失敗したらtrue</summary>
		public bool setExIm(bool isExArg) {
			// Only SQ items hold elements; other items (encapsulated fragments) are raw bytes and
			// are left alone.
			if(m_lstNest != null && vrAct == dcmEleStd.VR.SQ) {
				foreach(dcmEleNest nest in m_lstNest) {
					if(nest.setExIm(isExArg)) return true;
				}
				m_bstrData = null;
			}
			if(isExArg) {
				// Implicit 3 becomes 1 or 2 by VR and 7/8 become 5/6; the reverse maps 1/2 to 3
				// and 5/6 to 7/8. iLenHead and the written header follow from the new type.
				if(m_iType == 3) m_iType = dcmEleStd.isInvalidVrType1(m_vr) ? 2 : 1;
				else if(6 < m_iType) m_iType -= 2;
			} else {
				if(m_iType < 3) m_iType = 3;
				else if(m_iType == 5 || m_iType == 6) m_iType += 2;
			}
			return false;
		}

		/// <summary>一行で書き出し、項目の要素は続けて書く。失敗したらtrue</summary>
		public bool swHeader(StringWriter swArg) {
			try {
				bString b = bstrData;
				// Values are printed only for flat elements of at most 256 bytes; the address is
				// lStart within the current buffer.
				swArg.WriteLine(string.Format("{0} ({1:x4},{2:x4}){3}\t{4} {5}\t{6} {7}\t{8} {9}\t{10} {11}\t{12} 0x{13:x8}\t{14}",
					dcmElement_str.TAG, m_iTag1, m_iTag2, isPrivate() ? " " + dcmElement_str.PRIVATE_TAG : "",
					dcmElement_str.VR, strVrSafe, dcmElement_str.VRACT, strVrActSafe,
					dcmElement_str.TYPE, m_iType, dcmElement_str.LEN, b.lLen, dcmElement_str.ADDR, b.lStart,
					isNest ? "" : (b.lLen <= 256 ? "[" + b.toStringEsc() + "]" : dcmElement_str.VERY_LONG)));
				if(!isNest) return false;
				swArg.WriteLine(dcmElement_str.NEST_START);
				for(int i = 0; i < iCount; i++) {
					bString bstrNest = m_lstNest[i].bstrData;
					swArg.WriteLine(string.Format("{0} {1}\t{2} {3}", dcmElement_str.NEST_ITEM_ADDR, i, dcmElement_str.LEN, bstrNest.lLen));
					// Only SQ items are parsed into elements, with no dcmFile, so the file format
					// is not touched.
					if(vrAct != dcmEleStd.VR.SQ) continue;
					string strErr = null;
					bool isErr = false;
					foreach(dcmElement ele in readEleFromBstr(bstrNest, m_isBig, null, ref strErr, ref isErr)) {
						if(ele.swHeader(swArg)) return true;
					}
				}
				swArg.WriteLine(dcmElement_str.NEST_END);
			} catch(Exception e) {
				addError(dcmElement_str.swHeader_Error + "\n" + string.Format(dcmElement_str._EX_MSG, e.Message));
				return true;
			}
			return false;
		}

		private void addError(string strErrorArg) {
			// Messages accumulate newline-separated and are never cleared.
			m_strError = (m_strError == null) ? strErrorArg : m_strError + "\n" + strErrorArg;
		}
		#endregion

		#region read
		static private long lRead(bString bstrArg, long lOfsArg, int iLenArg, bool isBigArg) {
			// The uint cast keeps 0xffffffff positive so it equals L_UNDEF instead of -1.
			return (uint)new bString(bstrArg.bBufData, bstrArg.lStart + lOfsArg, iLenArg).readToInt(isBigArg);
		}

		static private long lTagAt(bString bstrArg, long lOfsArg, bool isBigArg) {
			return lRead(bstrArg, lOfsArg, 2, isBigArg) << 16 | lRead(bstrArg, lOfsArg + 2, 2, isBigArg);
		}

		/// <summary>
		/// lOfsArgの要素ヘッダを読む。VRの位置が有効なVR文字なら明示的VR (isImArgなら常に暗黙的)。
		/// 値の位置と長さ (未定義長はL_UNDEF) を返す。ヘッダが収まらなければfalse
		/// </summary>
		static private bool readHead(bString bstrArg, long lOfsArg, bool isBigArg, bool isImArg, out int iTag1Out,
			out int iTag2Out, out dcmEleStd.VR vrOut, out bool isExOut, out long lDataOut, out long lLenOut) {
			iTag1Out = (int)lRead(bstrArg, lOfsArg, 2, isBigArg);
			iTag2Out = (int)lRead(bstrArg, lOfsArg + 2, 2, isBigArg);
			// The two bytes after the tag are tested as a VR string even in implicit data; when
			// isImArg is false, a valid VR string means explicit.
			string strVr = Encoding.ASCII.GetString(bstrArg.abyData, (int)(bstrArg.lStart + lOfsArg + 4), 2);
			isExOut = !isImArg && !dcmEleStd.isInvalidVrStr(strVr);
			vrOut = isExOut ? vrOfStr(strVr) : dcmEleStd.getEleStdByIGrpITagAssured(iTag1Out, iTag2Out).vr1st;
			bool isLong = isExOut && 0 <= Array.IndexOf(sm_avrLong, vrOut);
			lDataOut = lOfsArg + (isLong ? 12 : 8);
			lLenOut = 0;
			// If the header does not fit, false is returned with length 0.
			if(bstrArg.lLen < lDataOut) return false;
			// Long form reads 4 bytes at +8 after the reserved pair, short form 2 bytes at +6,
			// implicit 4 bytes at +4.
			lLenOut = isExOut ? (isLong ? lRead(bstrArg, lOfsArg + 8, 4, isBigArg) : lRead(bstrArg, lOfsArg + 6, 2, isBigArg))
				: lRead(bstrArg, lOfsArg + 4, 4, isBigArg);
			return true;
		}

		/// <summary>項目の並びの後の区切り (FFFE,E0DD) の位置。見つからなければ-1</summary>
		static private long lEndOfSeq(bString bstrArg, long lOfsArg, bool isBigArg) {
			long l = lOfsArg;
			while(l + 8 <= bstrArg.lLen) {
				long lTag = lTagAt(bstrArg, l, isBigArg);
				if(lTag == L_SEQ_END) return l;
				if(lTag != L_ITEM) return -1;
				long lLen = lRead(bstrArg, l + 4, 4, isBigArg);
				// Defined items are skipped whole; undefined ones are searched for their delimiter
				// and then stepped past its 8 bytes.
				if(lLen != L_UNDEF) {
					l += 8 + lLen;
					continue;
				}
				l = lEndOfItem(bstrArg, l + 8, isBigArg);
				if(l < 0) return -1;
				l += 8;
			}
			return -1;
		}

		/// <summary>未定義長の項目の区切り (FFFE,E00D) の位置。見つからなければ-1</summary>
		static private long lEndOfItem(bString bstrArg, long lOfsArg, bool isBigArg) {
			long l = lOfsArg;
			while(l + 8 <= bstrArg.lLen) {
				// Each element is read with isImArg false, so explicit or implicit is guessed per
				// element; undefined elements recurse through lEndOfSeq.
				if(lTagAt(bstrArg, l, isBigArg) == L_ITEM_END) return l;
				int iTag1, iTag2;
				dcmEleStd.VR vr;
				bool isExEle;
				long lData, lLen;
				if(!readHead(bstrArg, l, isBigArg, false, out iTag1, out iTag2, out vr, out isExEle, out lData, out lLen)) return -1;
				if(lLen != L_UNDEF) {
					l = lData + lLen;
					continue;
				}
				l = lEndOfSeq(bstrArg, lData, isBigArg);
				if(l < 0) return -1;
				l += 8;
			}
			return -1;
		}

		/// <summary>
		/// データセットを要素のリストにする。グループ2は常にリトルエンディアン。
		/// dfArgがあれば (0002,0010) から転送構文を決めてdfArg.setFileFmtし (無ければ最初の
		/// データセット要素から推定)、各要素をdfArg.setEleToDfに渡す。
		/// 誤りがあればstrErrRefに加えisErrRefをtrueにして、読めた所までを返す
		/// </summary>
		public static List<dcmElement> readEleFromBstr(bString bstrArg, bool isBigArg, dcmFile dfArg,
			ref string strErrRef, ref bool isErrRef) {
			List<dcmElement> lst = new List<dcmElement>();
			bool isBig = isBigArg, isIm = false;
			FmtDcm fmt = null;
			long l = 0;
			while(l < bstrArg.lLen) {
				// The group is read little-endian: bytes 02 00 mark group 2, which is read
				// little-endian and with VR detection even in big-endian or implicit data.
				bool isGrp2 = (l + 2 <= bstrArg.lLen && lRead(bstrArg, l, 2, false) == 2);
				bool isBigEle = isBig && !isGrp2;
				int iTag1 = 0, iTag2 = 0;
				dcmEleStd.VR vr;
				bool isEx;
				long lData, lLen, lEnd = -1;
				if(l + 8 <= bstrArg.lLen
					&& readHead(bstrArg, l, isBigEle, isIm && !isGrp2, out iTag1, out iTag2, out vr, out isEx, out lData, out lLen)) {
					// For undefined length, lEnd is the delimiter's offset, so the value holds the
					// items but not the delimiter.
					lEnd = (lLen == L_UNDEF) ? lEndOfSeq(bstrArg, lData, isBigEle) : lData + lLen;
				} else {
					vr = dcmEleStd.VR.UN;
					isEx = false;
					lData = lLen = 0;
				}
				// A header that does not fit or an end beyond the buffer stops reading; elements
				// already read are returned.
				if(lEnd < 0 || bstrArg.lLen < lEnd) {
					strErrRef += string.Format("{0}\t{1} ({2:x4},{3:x4})\t{4} 0x{5:x8}\n", dcmElement_str.VERY_LONG,
						dcmElement_str.TAG, iTag1, iTag2, dcmElement_str.ADDR, bstrArg.lStart + l);
					isErrRef = true;
					break;
				}
				if(dfArg != null && fmt == null && iTag1 != 2) {
					// Guessing gives only exLit, exBig or imLit; once (0002,0010) sets fmt, this
					// branch is skipped.
					fmt = isEx ? (isBig ? FmtDcm.exBig : FmtDcm.exLit) : FmtDcm.imLit;
					dfArg.setFileFmt(isBig, fmt);
				}
				int iType;
				if(lLen == L_UNDEF) iType = isEx ? 5 : 7;
				else if(vr == dcmEleStd.VR.SQ) iType = isEx ? 6 : 8;
				else if(isEx) iType = dcmEleStd.isInvalidVrType1(vr) ? 2 : 1;
				else iType = 3;
				// The value window shares the input buffer, with no copy.
				dcmElement ele = new dcmElement(isBigEle, iTag1, iTag2, iType, vr,
					new bString(bstrArg.bBufData, bstrArg.lStart + lData, lEnd - lData));
				if(ele.strError != null) {
					strErrRef += ele.strError + "\n";
					isErrRef = true;
				}
				lst.Add(ele);
				// Undefined elements skip the 8-byte delimiter after their value.
				l = (lLen == L_UNDEF) ? lEnd + 8 : lEnd;
				if(dfArg == null) continue;
				if(ele.lTag == 0x00020010) {
					string strUid = ele.bstrData.toStringAscii().Trim(' ', '\0');
					// An unknown UID maps to FmtDcm.other; later elements are read with its byte
					// order and implicit flag.
					fmt = Array.Find(FmtDcm.arR, f => f.strUid == strUid) ?? FmtDcm.other;
					isBig = fmt.isBig;
					isIm = (fmt == FmtDcm.imLit);
					dfArg.setFileFmt(isBig, fmt);
				}
				dfArg.setEleToDf(ele);
			}
			return lst;
		}
		#endregion

		#region write
		/// <summary>ヘッダ、値、未定義長なら区切りを書く</summary>
		private void writeToStrm(Stream sArg) {
			bString b = bstrData;
			bString bstrHead = new bString(iLenHead);
			new bString(bstrHead.bBufData, 0, 2).writeFromInt(m_iTag1, m_isBig);
			new bString(bstrHead.bBufData, 2, 2).writeFromInt(m_iTag2, m_isBig);
			// Implicit headers carry no VR bytes.
			if(isEx) Encoding.ASCII.GetBytes(strVrSafe, 0, 2, bstrHead.abyData, 4);
			bool isLen4 = !isEx || iLenHead == 12;
			// A 4-byte length sits at the header's end (offset 4 implicit, 8 long explicit); short
			// explicit uses 2 bytes at 6.
			new bString(bstrHead.bBufData, isLen4 ? iLenHead - 4 : 6, isLen4 ? 4 : 2)
				.writeFromLong(isUndef ? L_UNDEF : b.lLen, m_isBig);
			sArg.Write(bstrHead.abyData, 0, iLenHead);
			sArg.Write(b.abyData, (int)b.lStart, (int)b.lLen);
			if(isUndef) sArg.Write(dcmEleNest.abyEleUndefEnd(m_isBig), 0, 8);
		}

		/// <summary>要素のリストをストリームに書く。失敗したらtrue</summary>
		public static bool convLstEleToStrm(List<dcmElement> lstArg, Stream sArg, ref string strErrRef) {
			try {
				// An exception stops writing; elements already written stay in the stream.
				foreach(dcmElement ele in lstArg) ele.writeToStrm(sArg);
			} catch(Exception e) {
				strErrRef += string.Format(dcmElement_str._EX_MSG, e.Message) + "\n";
				return true;
			}
			return false;
		}

		/// <summary>要素のリストを新しいバッファに書く。失敗したらnull</summary>
		public static bString getBstrFromLstEle(List<dcmElement> lstArg, ref string strErrRef) {
			MemoryStream ms = new MemoryStream();
			if(convLstEleToStrm(lstArg, ms, ref strErrRef)) return null;
			return new bString(new bBuf(ms.ToArray()));
		}
		#endregion
	}
}
