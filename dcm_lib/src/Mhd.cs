/*
 * Reads a MetaImage header file line by line into a new RawParam. Each line is split at its first
 * '=' into a trimmed key and value, and the value is also parsed as numbers separated by spaces or
 * tabs, using the invariant culture. Known keys set size, channels, spacing, origin, axis
 * directions, byte order, modality and element type. Lines without '=' and unknown keys are
 * skipped. A read failure returns at once with its message, while unknown element types are
 * appended to the error text, which stays null if nothing goes wrong.
 */
using System;
using System.Globalization;
using System.IO;

namespace dcm_lib {
	/// <summary>
	/// MetaImage (.mhd) のヘッダ: "鍵 = 値" の行 (座標は患者座標 LPS)
	/// </summary>
	public class Mhd {
		/// <summary>
		/// This array runs parallel to sm_atyp: the index of the name found here picks the type at
		/// the same index there. For example, MET_LONG maps to s32.
		/// </summary>
		static readonly string[] sm_astrTyp = { "MET_CHAR", "MET_UCHAR", "MET_SHORT", "MET_USHORT", "MET_INT", "MET_UINT",
			"MET_LONG", "MET_ULONG", "MET_LONG_LONG", "MET_ULONG_LONG" };
		static readonly NumType[] sm_atyp = { NumType.s8, NumType.u8, NumType.s16, NumType.u16, NumType.s32, NumType.u32,
			NumType.s32, NumType.u32, NumType.s64, NumType.u64 };

		/// <summary>読めない行や型は strErrOut に書き、残りは RawParam の既定のまま</summary>
		public static RawParam loadParamFromFile(string strPathArg, out string strErrOut) {
			RawParam rp = new RawParam();
			// isSupInf stays false unless an orientation key is present.
			rp.isSupInf = false;
			strErrOut = null;
			string[] astrLine;
			try {
				astrLine = File.ReadAllLines(strPathArg);
			} catch (Exception ex) {
				strErrOut = dcmFile_str.loadFile_FileReadError + "\n" + string.Format(dcmFile_str._FILE, strPathArg) + "\n"
					+ string.Format(dcmFile_str._EX_MSG, ex.Message);
				return rp;
			}
			foreach (string strLine in astrLine) {
				int i = strLine.IndexOf('=');
				if (i < 0) continue;
				string strKey = strLine.Substring(0, i).Trim(), strVal = strLine.Substring(i + 1).Trim();
				// A token that does not parse becomes 0, so "0.5 abc 2" gives [0.5, 0, 2].
				double[] ad = Array.ConvertAll(strVal.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries),
					str => { double d; return double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0; });
				switch (strKey) {
				case "DimSize": rp.iWidth = (int)ad[0]; rp.iHeight = (int)ad[1]; break;
				case "ElementNumberOfChannels": rp.iSamples = (int)ad[0]; break;
				case "ElementSpacing":
					rp.adSzPix = new double[] { ad[0], ad[1] };
					if (2 < ad.Length) rp.dInterval = ad[2];
					break;
				// The whole parsed array is stored, whatever its length.
				case "Offset": case "Position": case "Origin": rp.adTopLeft = ad; break;
				case "TransformMatrix": case "Rotation": case "Orientation":
					// 各軸の向き: 行, 列, スライス
					rp.adVxVy = new double[] { ad[0], ad[1], ad[2], ad[3], ad[4], ad[5] };
					// The first six values are the row and column directions, and ad[6..8] is the
					// slice direction. Together they decide isSupInf.
					rp.isSupInf = RawParam.isSupInfBy(rp.adVxVy, new double[] { ad[6], ad[7], ad[8] });
					break;
				case "BinaryDataByteOrderMSB": case "ElementByteOrderMSB":
					// Any value other than "True" (in any letter case) means little-endian.
					rp.isBigEndian = strVal.Equals("True", StringComparison.OrdinalIgnoreCase);
					break;
				// For example, "MET_MOD_CT" becomes "CT", and values without the prefix are kept
				// as they are.
				case "Modality": rp.strMod = strVal.StartsWith("MET_MOD_") ? strVal.Substring(8) : strVal; break;
				case "ElementType":
					int iTyp = Array.IndexOf(sm_astrTyp, strVal);
					if (iTyp < 0) {
						// Each unknown type adds its own key and value lines, so several bad lines
						// accumulate in the error text.
						strErrOut += string.Format(dcmFile_str.KEY, strKey) + "\n" + string.Format(dcmFile_str.VAL, strVal) + "\n";
					} else {
						rp.numType = sm_atyp[iTyp];
					}
					break;
				}
			}
			return rp;
		}
	}
}
