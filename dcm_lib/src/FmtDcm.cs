/*
 * Holds a fixed table of DICOM transfer syntaxes. Each entry pairs a UID with a display name and
 * flags for compression, byte order and codec family. The private constructor means the static
 * fields below are the only instances. arR groups every entry and arW only the writable ones, and
 * calcFmtFromUid resolves UIDs against arW alone. strExp gives the plain name, while strExpW marks
 * every entry except the three uncompressed standard syntaxes as experimental.
 */
using System.Text;

namespace dcm_lib
{
    /// <summary>
    /// DICOMファイルの保存形式を意味する定数クラス。<br />
    /// サポートする全ての形式の定数値を保持する。
    /// </summary>
    public class FmtDcm {
        /// <summary>
        /// UIDから対応する書込み可能な定数オブジェクトを求める
        /// </summary>
        /// <param name="strUidArg">UID文字列</param>
        /// <returns>strUidArgに対応するオブジェクト。対応オブジェクトがなければnull</returns>
        public static FmtDcm calcFmtFromUid(string strUidArg) {
            // Only arW is searched, so a readable UID such as "1.2.840.10008.1.2.4.50" (jpgBase)
            // yields null even though a constant exists for it; the match is ordinal string
            // equality.
            foreach (FmtDcm fmt in arW) {
                if (fmt.strUid == strUidArg) {
                    return fmt;
                }
            }
            // Also reached when strUidArg is null, because every constant holds a non-null UID, so
            // the comparison never matches.
            return null;
        }
        /// <summary>
        /// 定数オブジェクト作成子
        /// </summary>
        /// <param name="strUidArg">Transfer syntax UID</param>
        /// <param name="isCmpArg">圧縮転送</param>
        /// <param name="isBigArg">ビッグ エンディアン転送</param>
        /// <param name="strExpArg">名称</param>
        /// <param name="isFiArg">JPEG間違え</param>
        /// <param name="isLessArg">JPEGロスレス</param>
        /// <param name="isLsArg">JPEG-LS</param>
        private FmtDcm(string strUidArg, bool isCmpArg, bool isBigArg, string strExpArg, bool isFiArg, bool isLessArg, bool isLsArg) {
            // All seven values are stored as given and exposed only through getters, so each
            // constant stays fixed once type initialization finishes.
            m_strUid = strUidArg;
            m_isCmp = isCmpArg;
            m_isBig = isBigArg;
            m_strExp = strExpArg;
            m_isFi = isFiArg;
            m_isLess = isLessArg;
            m_isLs = isLsArg;
        }
        #region メンバ
        /// <summary>
        /// Transfer syntax UID
        /// </summary>
        public string strUid { get { return m_strUid; } }
        private string m_strUid;
        /// <summary>
        /// 圧縮転送
        /// </summary>
        public bool isCmp { get { return m_isCmp; } }
        private bool m_isCmp;
        /// <summary>
        /// 上位バイト先頭のエンディアンか (falseならリトルエンディアンになる)
        /// </summary>
        public bool isBig { get { return m_isBig; } }
        private bool m_isBig;
        /// <summary>
        /// 名称
        /// </summary>
        public string strExp { get { return m_strExp == null? "" : m_strExp; } }
        private string m_strExp;
        /// <summary>
        /// 名称を返す
        /// </summary>
        /// <returns>名称</returns>
        public override string ToString() {
            return strExp;
        }
        /// <summary>
        /// 書込み用の名称 (標準形式以外には実験的である旨を付ける)
        /// </summary>
        public string strExpW {
            get {
                // A null name becomes an empty string, as in strExp, so the suffix is never
                // appended to null.
                string str = m_strExp == null ? "" : m_strExp;
                // This compares references against the three uncompressed standard constants. For
                // example, lsLess gives "JPEG-LS LossLess (Experimental)" while exLit gives
                // "Explicit VR Little Endian" unchanged.
                if (this != imLit && this != exLit && this != exBig) {
                    str += " (Experimental)";
                }
                return str;
            }
        }
        /// <summary>
        /// 書込み用の名称を返す
        /// </summary>
        /// <returns>書込み用の名称</returns>
        public string toStringW() {
            return strExpW;
        }
        /// <summary>
        /// JPEG間違え
        /// </summary>
        public bool isFi { get { return m_isFi; } }
        private bool m_isFi;
        /// <summary>
        /// JPEGロスレスか
        /// </summary>
        public bool isLess { get { return m_isLess; } }
        private bool m_isLess;
        /// <summary>
        /// JPEG-LS？
        /// </summary>
        public bool isLs { get { return m_isLs; } }
        private bool m_isLs;
        #endregion
        /// <summary>
        /// Arguments after the UID are isCmp, isBig, name, isFi, isLess, isLs. isCmp is false only
        /// for other, imLit, exLit and exBig. isBig is true only for exBig. isFi is true for the
        /// two JPEG and four JPEG 2000 entries, isLess for losslessNh and lossless, and isLs for
        /// lsLess and lsLossy.
        /// </summary>
        public static FmtDcm other = new FmtDcm("1.2.840.10008.1.1", false, false, "Other", false, false, false);
        public static FmtDcm imLit = new FmtDcm("1.2.840.10008.1.2", false, false, "Implicit VR Little Endian", false, false, false);
        public static FmtDcm exLit = new FmtDcm("1.2.840.10008.1.2.1", false, false, "Explicit VR Little Endian", false, false, false);
        public static FmtDcm deflated = new FmtDcm("1.2.840.10008.1.2.1.99", true, false, "Deflated Explicit VR Little Endian", false, false, false);
        public static FmtDcm exBig = new FmtDcm("1.2.840.10008.1.2.2", false, true, "Explicit VR Big Endian", false, false, false);
        public static FmtDcm jpgBase = new FmtDcm("1.2.840.10008.1.2.4.50", true, false, "JPEG Baseline", true, false, false);
        public static FmtDcm jpgEx = new FmtDcm("1.2.840.10008.1.2.4.51", true, false, "JPEG Extended", true, false, false);
        public static FmtDcm losslessNh = new FmtDcm("1.2.840.10008.1.2.4.57", true, false, "JPEG Lossless, Non-Hierarchical", false, true, false);
        public static FmtDcm lossless = new FmtDcm("1.2.840.10008.1.2.4.70", true, false, "JPEG LossLess", false, true, false);
        public static FmtDcm lsLess = new FmtDcm("1.2.840.10008.1.2.4.80", true, false, "JPEG-LS LossLess", false, false, true);
        public static FmtDcm lsLossy = new FmtDcm("1.2.840.10008.1.2.4.81", true, false, "JPEG-LS Lossy", false, false, true);
        public static FmtDcm jp2kLess = new FmtDcm("1.2.840.10008.1.2.4.90", true, false, "JPEG 2000 LossLess", true, false, false);
        public static FmtDcm jp2kLossy = new FmtDcm("1.2.840.10008.1.2.4.91", true, false, "JPEG 2000", true, false, false);
        public static FmtDcm jp2kMultiLess = new FmtDcm("1.2.840.10008.1.2.4.92", true, false, "JPEG 2000 Part 2 Multi-component (Lossless Only)", true, false, false);
        public static FmtDcm jp2kMultiLossy = new FmtDcm("1.2.840.10008.1.2.4.93", true, false, "JPEG 2000 Part 2 Multi-component", true, false, false);
        public static FmtDcm jpipRef = new FmtDcm("1.2.840.10008.1.2.4.94", true, false, "JPIP Referenced", false, false, false);
        public static FmtDcm jpipRefDef = new FmtDcm("1.2.840.10008.1.2.4.95", true, false, "JPIP Referenced Deflate", false, false, false);
        public static FmtDcm mpgMain = new FmtDcm("1.2.840.10008.1.2.4.100", true, false, "MPEG2 Main Profile", false, false, false);
        public static FmtDcm mpgHigh = new FmtDcm("1.2.840.10008.1.2.4.101", true, false, "MPEG2 Main Profile / High Level", false, false, false);
        public static FmtDcm rtl = new FmtDcm("1.2.840.10008.1.2.5", true, false, "RLE Lossless", false, false, false);
        public static FmtDcm mime = new FmtDcm("1.2.840.10008.1.2.6.1", true, false, "RFC 2557 MIME encapsulation", false, false, false);
        public static FmtDcm xml = new FmtDcm("1.2.840.10008.1.2.6.2", true, false, "XML Encoding", false, false, false);
        public static FmtDcm storeDir = new FmtDcm("1.2.840.10008.1.3.10", true, false, "Media Storage Directory Storage", false, false, false);

        /// <summary>
        /// These arrays must stay below the constants, because static field initializers run in
        /// textual order; declared earlier, they would capture nulls. Listing a constant here makes
        /// calcFmtFromUid able to return it.
        /// </summary>
        public static readonly FmtDcm[] arW = new FmtDcm[] { imLit, exLit, exBig, lsLess, jp2kLess };
        /// <summary>
        /// This array holds every constant declared above, including other and storeDir, so it is
        /// the full set of recognised formats, while arW is a subset of it.
        /// </summary>
        public static readonly FmtDcm[] arR = new FmtDcm[] { other, imLit, exLit, deflated, exBig, jpgBase, jpgEx, losslessNh, lossless, lsLess, lsLossy, jp2kLess, jp2kLossy, jp2kMultiLess, jp2kMultiLossy, jpipRef, jpipRefDef, mpgMain, mpgHigh, rtl, xml, mime, storeDir };
    }
}
