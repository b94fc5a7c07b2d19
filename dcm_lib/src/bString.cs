/*
 * Treats a range of a shared bBuf as a window and reads or writes values inside it. It handles
 * integers in a chosen byte order, floats in host order, text in the default or ASCII encoding,
 * and backslash-separated numbers. Several bString objects can cover one bBuf, so a write through
 * one is seen by every window on that buffer; readToBbuf copies the bytes out instead. Positions
 * are always m_lStart plus an offset inside the window, because abyData is the whole buffer array.
 * Write and conversion failures return true and append a message to strError.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using misc;

namespace dcm_lib {
	/// <summary>
	/// bBufの一部 (lStartからlLenバイト) を指す窓。書込みは共有するbBufに直接行う
	/// </summary>
	public class bString {
		#region members
		private bBuf	m_buf;
		private long	m_lStart;
		private long	m_lLen;
		/// <summary>
		/// Messages are joined with newlines, and nothing in this class clears them.
		/// </summary>
		private string	m_strError;
		#endregion

		#region constructor
		/// <summary>
		/// This window spans the whole buffer.
		/// </summary>
		public bString(bBuf bufArg) : this(bufArg, 0, bufArg.lLen) { }

		public bString(bBuf bufArg, long lStartArg, long lLenArg) {
			m_buf = bufArg;
			m_lStart = lStartArg;
			m_lLen = lLenArg;
		}

		/// <summary>0で埋めた新しいバッファ</summary>
		public bString(long lLenArg) : this(new bBuf(lLenArg)) { }

		/// <summary>文字列のバイト列 (既定のエンコード)</summary>
		public bString(string strArg) : this(new bBuf(Encoding.Default.GetBytes(strArg))) { }

		/// <summary>長さiLenArgの新しいバッファの先頭に文字列、残りは0</summary>
		public bString(int iLenArg, string strArg) : this(iLenArg, Encoding.Default.GetBytes(strArg), 0) { }

		/// <summary>長さiLenArgの新しいバッファの先頭にabyArg、残りはbyPadArg</summary>
		public bString(int iLenArg, byte[] abyArg, byte byPadArg) : this(iLenArg) {
			// Filling first leaves the pad byte wherever abyArg stops. For example, length 4 with
			// {0x41} and pad 0x20 gives 41 20 20 20. A longer abyArg is cut to iLenArg.
			fill(byPadArg);
			Array.Copy(abyArg, 0, abyData, 0, Math.Min(abyArg.Length, iLenArg));
		}
		#endregion

		#region properties
		/// <summary>バッファ全体の配列 (窓はlStartから)。saveMem後はnull</summary>
		public byte[] abyData { get { return m_buf.abyData; } }
		public bBuf bBufData { get { return m_buf; } }
		public long lStart { get { return m_lStart; } }
		public long lLen { get { return m_lLen; } }
		public string strError { get { return m_strError; } }
		#endregion

		#region read
		/// <summary>先頭から最大4バイトを符号なし整数として読む</summary>
		public int readToInt(bool isBigArg) {
			// A window shorter than 4 bytes reads only its own bytes, and a longer one reads only
			// its first 4. For example, 01 02 read little-endian gives 0x0201, and big-endian
			// gives 0x0102.
			int iLen = (int)Math.Min(m_lLen, 4);
			long l = 0;
			for(int i = 0; i < iLen; i++) {
				l |= (long)abyData[m_lStart + i] << (8 * (isBigArg ? iLen - 1 - i : i));
			}
			// A 4-byte value with the top bit set comes out negative.
			return (int)l;
		}

		public string readToString() {
			return Encoding.Default.GetString(abyData, (int)m_lStart, (int)m_lLen);
		}

		/// <summary>末尾のNULを除いたASCII文字列</summary>
		public string toStringAscii() {
			// Only trailing NULs are removed, not leading ones.
			return Encoding.ASCII.GetString(abyData, (int)m_lStart, (int)m_lLen).TrimEnd('\0');
		}

		/// <summary>パスに使えない文字と制御文字を%HHにした文字列</summary>
		public string toStringPath() {
			return EncDec.encStrToPerEsc(readToString());
		}

		/// <summary>表示可能なASCII以外を\xHH、\を\\にした文字列</summary>
		public string toStringEsc() {
			StringBuilder sb = new StringBuilder();
			for(long l = m_lStart; l < m_lStart + m_lLen; l++) {
				byte by = abyData[l];
				// For example, 'a', '\' and 0x0A become a\\\x0a.
				if(by == '\\') sb.Append("\\\\");
				else if(0x20 <= by && by < 0x7f) sb.Append((char)by);
				else sb.Append("\\x").Append(by.ToString("x2"));
			}
			return sb.ToString();
		}

		/// <summary>前後の空白とNULを除いた文字列</summary>
		private string strTrimmed() {
			return toStringAscii().Trim(' ', '\0');
		}

		public int readToStringToInt(int iDefArg) {
			int i;
			// Empty or non-integer text returns iDefArg.
			return int.TryParse(strTrimmed(), NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : iDefArg;
		}

		/// <summary>複数値 (\区切り) なら最初の値</summary>
		public double readToStringToDouble(double dDefArg) {
			double[] ad = readToStringToADouble(null);
			// An empty field gives one empty part that fails to parse, so dDefArg is returned.
			return (ad == null) ? dDefArg : ad[0];
		}

		/// <summary>\区切りの全ての値。一つでも読めなければadDefArg</summary>
		public double[] readToStringToADouble(double[] adDefArg) {
			// For example, "1.5\-2" gives [1.5, -2], while "1.5\" returns adDefArg because its
			// last part is empty.
			string[] astr = strTrimmed().Split('\\');
			double[] ad = new double[astr.Length];
			for(int i = 0; i < astr.Length; i++) {
				if(!double.TryParse(astr[i].Trim(' ', '\0'), NumberStyles.Float, CultureInfo.InvariantCulture, out ad[i])) {
					return adDefArg;
				}
			}
			return ad;
		}

		/// <summary>窓のバイトを複写した新しいbBuf</summary>
		public bBuf readToBbuf() {
			bBuf buf = new bBuf(m_lLen);
			Array.Copy(abyData, m_lStart, buf.abyData, 0, m_lLen);
			return buf;
		}

		/// <summary>窓のバイトをストリームへ書く。失敗したらtrue</summary>
		public bool readToFileStream(Stream fsArg) {
			try {
				fsArg.Write(abyData, (int)m_lStart, (int)m_lLen);
			} catch(Exception e) {
				addError("readToFileStream: " + e.Message);
				return true;
			}
			return false;
		}
		#endregion

		#region write
		/// <summary>窓の長さ (最大8バイト) で値を書く</summary>
		public void writeFromLong(long lArg, bool isBigArg) {
			// Bytes beyond the window are dropped. For example, 0x0102 written big-endian gives 01
			// 02 in a 2-byte window but only 02 in a 1-byte window.
			int iLen = (int)Math.Min(m_lLen, 8);
			for(int i = 0; i < iLen; i++) {
				abyData[m_lStart + (isBigArg ? iLen - 1 - i : i)] = (byte)(lArg >> (8 * i));
			}
		}

		public void writeFromUlong(ulong ulArg, bool isBigArg) {
			// The ulong keeps its bit pattern when cast, so the same bytes are written.
			writeFromLong((long)ulArg, isBigArg);
		}

		public void writeFromInt(int iArg, bool isBigArg) {
			writeFromLong(iArg, isBigArg);
		}

		/// <summary>計算機のバイト順で書く</summary>
		public bool writeFromFloat(float fArg) {
			// The bytes follow the host order and do not depend on any big-endian flag.
			return writeFromAby(BitConverter.GetBytes(fArg));
		}

		public bool writeFromDouble(double dArg) {
			return writeFromAby(BitConverter.GetBytes(dArg));
		}

		/// <summary>窓の先頭へ複写する。窓より長ければ書かずにtrue</summary>
		public bool writeFromAby(byte[] abyArg) {
			return writeFrom(abyArg, 0, abyArg.Length);
		}

		public bool writeFromBstr(bString bstrArg) {
			// This copies only the source window, from its own start.
			return writeFrom(bstrArg.abyData, bstrArg.lStart, bstrArg.lLen);
		}

		/// <summary>文字列を書き、窓の残りを空白で埋める。窓より長ければtrue</summary>
		public bool writeFromString(string strArg) {
			byte[] aby = Encoding.Default.GetBytes(strArg);
			// Text longer than the window writes nothing. Otherwise the rest is padded with 0x20,
			// so "AB" in a 4-byte window gives 41 42 20 20.
			if(writeFromAby(aby)) return true;
			for(long l = aby.Length; l < m_lLen; l++) abyData[m_lStart + l] = 0x20;
			return false;
		}

		private bool writeFrom(byte[] abyArg, long lStartArg, long lLenArg) {
			// Only the length is checked against the window. Each copy starts at the window's
			// first byte.
			if(m_lLen < lLenArg) {
				addError("write: " + lLenArg + " bytes do not fit in " + m_lLen + ".");
				return true;
			}
			Array.Copy(abyArg, lStartArg, abyData, m_lStart, lLenArg);
			return false;
		}

		public void fill(byte byArg) {
			for(long l = m_lStart; l < m_lStart + m_lLen; l++) abyData[l] = byArg;
		}
		#endregion

		#region methods
		/// <summary>iBlockSizeArgバイト毎にバイト順を反転する。長さが割り切れなければtrue</summary>
		public bool invEndian(int iBlockSizeArg) {
			// With block size 2, the bytes 01 02 03 04 become 02 01 04 03. A length of 5 is
			// refused and nothing is changed.
			if(m_lLen % iBlockSizeArg != 0) {
				addError("invEndian: length " + m_lLen + " is not a multiple of " + iBlockSizeArg + ".");
				return true;
			}
			byte[] aby = abyData;
			for(long l = m_lStart; l < m_lStart + m_lLen; l += iBlockSizeArg) {
				// Each block is swapped from both ends inward. A block size of 1 leaves the bytes
				// unchanged.
				for(long i = l, j = l + iBlockSizeArg - 1; i < j; i++, j--) {
					byte by = aby[i];
					aby[i] = aby[j];
					aby[j] = by;
				}
			}
			return false;
		}

		/// <summary>バッファ全体を複製し、同じ位置の窓を返す</summary>
		public bString dupulicateData() {
			return new bString(m_buf.duplicateData(), m_lStart, m_lLen);
		}

		private void addError(string strErrorArg) {
			m_strError = (m_strError == null) ? strErrorArg : m_strError + "\n" + strErrorArg;
		}
		#endregion
	}
}
