/*
 * Holds a display window as a level (center) and width pair, plus a flag that marks whether the
 * values are still the defaults. The double setters clamp what they store, and the int properties
 * pass through those setters. The constructors and modifiedWith assign the fields directly, so
 * their values are stored exactly as given. ToString writes the invariant-culture "level,width"
 * text that the string constructor parses back.
 */
using System;
using System.Globalization;

namespace dcm_lib {
	/// <summary>
	/// dcmのWindow Level, Window Widthを保持するクラス
	/// </summary>
	public class Wlww {
		#region members
		/// <summary>
		/// True only for an instance built by the parameterless constructor, or copied from one,
		/// until a setter runs.
		/// </summary>
		private bool m_isUnset;
		private double m_dWl, m_dWw;
		#endregion

		#region constructor
		public Wlww() {
			m_isUnset = true;
			m_dWl = 127.5;
			m_dWw = 256.0;
		}

		public Wlww(Wlww clone) {
			m_isUnset = clone.m_isUnset;
			m_dWl = clone.m_dWl;
			m_dWw = clone.m_dWw;
		}

		public Wlww(int iWlArg, int iWwArg) :this((double)iWlArg, (double)iWwArg) { }

		public Wlww(double dWlArg, double dWwArg) {
			m_isUnset = false;
			m_dWl = dWlArg;
			m_dWw = dWwArg;
		}

		/// <summary>
		/// Splits on commas and parses the first two parts, ignoring any further parts. With fewer
		/// than two parts the defaults stay, yet isUnset is false. TryParse writes 0 on failure, so
		/// "abc,300" gives level 0 and width 300.
		/// </summary>
		public Wlww(string strArg) {
			m_dWl = 127.5;
			m_dWw = 256.0;
			m_isUnset = false;
			char[] achIn = { ',' };
			string[] astr = strArg.Split(achIn);
			if(astr.Length < 2) return;
			double.TryParse(astr[0], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out m_dWl);
			double.TryParse(astr[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out m_dWw);
		}
		#endregion

		#region methods
		public Wlww duplicateData() {
			Wlww wlww = new Wlww();
			wlww.m_dWl = m_dWl;
			wlww.m_dWw = m_dWw;
			wlww.m_isUnset = m_isUnset;
			return wlww;
		}
		#endregion

		#region properties

		/// <summary>
		/// Width, Center が未設定かどうかを取得する。
		/// </summary>
		public bool isUnset {
			get {
				return m_isUnset;
			}
		}

		/// <summary>
		/// Window Level (Center) を取得、設定する
		/// </summary>
		public double dWl {
			get {
				return m_dWl;
			}

			set {
				m_dWl = value;
				// The level is clamped to plus or minus Int32.MaxValue, so the int cast in iWl
				// stays in range.
				if(m_dWl < -Int32.MaxValue) m_dWl = -Int32.MaxValue;
				else if(m_dWl > Int32.MaxValue) m_dWl = Int32.MaxValue;
				m_isUnset = false;
			}
		}

		/// <summary>
		/// dWl と同じ
		/// </summary>
		public int iWl {
			get {
				// The cast truncates toward zero, so a level of 127.5 reads as 127.
				return (int)dWl;
			}

			set {
				dWl = value;
			}
		}

		/// <summary>
		/// Window Width を取得、設定する
		/// </summary>
		public double dWw {
			get {
				return m_dWw;
			}

			set {
				m_dWw = value;
				// Widths below 2 are raised to 2, so a width of 0 or a negative width is stored as
				// 2.
				if(m_dWw < 2.0) m_dWw = 2.0;
				else if(m_dWw > Int32.MaxValue) m_dWw = Int32.MaxValue;
				m_isUnset = false;
			}
		}

		/// <summary>
		/// dWw と同じ
		/// </summary>
		public int iWw {
			get {
				return (int)dWw;
			}

			set {
				dWw = value;
			}
		}
		#endregion

		public Wlww modifiedWith(int iWlArg, int iWwArg) {
			return modifiedWith((double)iWlArg, (double)iWwArg);
		}

		public Wlww modifiedWith(double dWlArg, double dWwArg) {
			// Adds the offsets to the current values without clamping, e.g. 40,400 modified by
			// (10,-50) gives 50,350.
			Wlww wlww = new Wlww(dWl + dWlArg, dWw + dWwArg);
			wlww.m_isUnset = false;
			return wlww;
		}

		/// <summary>
		/// 値の範囲 dMinArg..dMaxArg を覆う WL/WW. 設定子を通すので幅は 2 以上になる
		/// </summary>
		public static Wlww wlwwMaxMin(double dMaxArg, double dMinArg) {
			Wlww wlww = new Wlww();
			// For example, max 300 and min 100 give level 200 and width 200. Equal max and min
			// give width 0, which the setter raises to 2.
			wlww.dWl = (dMaxArg + dMinArg) / 2.0;
			wlww.dWw = dMaxArg - dMinArg;
			return wlww;
		}

		public override string ToString() {
			return m_dWl.ToString(CultureInfo.InvariantCulture) + "," + m_dWw.ToString(CultureInfo.InvariantCulture);
		}
	}
}
