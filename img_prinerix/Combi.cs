/*
 * Bundles window level/width, inversion, gamma and an optional CLUT into one display setting and
 * moves it to and from a text file. Saving writes the parts as CRLF lines using the Wlww, Gamma
 * and CLUT text writers. Loading splits the text back and rebuilds each part, returning null with
 * an error message if any part fails.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using dcm_lib;

namespace img_prinerix
{
    /// <summary>
    /// 表示の組合せ (WL/WW, 反転, ガンマ, CLUT). ファイルはテキスト: 1 行目 "WL,WW", 2 行目 反転 (True/False),
    /// 3 行目 γ, 続く行が CLUT (clut.Clut の 16 進テキスト形式, 無ければ CLUT なし)
    /// </summary>
    public class Combi
    {
        private Wlww m_wlww;
        private bool m_isInv;
        private Gamma m_gamma;
        private Clut m_clut;

        public Combi(Wlww wlwwArg, bool isInvArg, Gamma gammaArg, Clut clutArg)
        {
            m_wlww = wlwwArg;
            m_isInv = isInvArg;
            m_gamma = gammaArg;
            m_clut = clutArg;
        }

        public Wlww wlww { get { return m_wlww; } }
        public bool isInv { get { return m_isInv; } }
        public Gamma gamma { get { return m_gamma; } }
        /// <summary>null は既定 (グレー)</summary>
        public Clut clut { get { return m_clut; } }

        public static Combi loadFromFile(string strPathArg, out string strErrOut)
        {
            strErrOut = null;
            try
            {
                // The split stops at four parts so the CLUT text, which may span several lines,
                // stays whole in astr[3]; a file with only three lines gives no CLUT, which means
                // the gray default.
                string[] astr = File.ReadAllText(strPathArg).Split(new char[] { '\n' }, 4);
                Clut clutRead = null;
                if (astr.Length == 4 && astr[3].Trim().Length > 0)
                {
                    bool isEr = false;
                    clutRead = new Clut(global::clut.Clut.getAcolFromAby(Encoding.ASCII.GetBytes(astr[3]), ref isEr));
                    // getAcolFromAby signals bad data through the flag, which is turned into an
                    // exception so it takes the same error path as the parse failures.
                    if (isEr) throw new InvalidDataException();
                }
                double dGam = double.Parse(astr[2], CultureInfo.InvariantCulture);
                // The negated test also rejects NaN, because any comparison with NaN is false;
                // zero and negative values fail too.
                if (!(0 < dGam)) throw new FormatException();
                return new Combi(MenuItemWlww.getWlwwFromStr(astr[0]), bool.Parse(astr[1].Trim()), new Gamma(dGam), clutRead);
            }
            catch (Exception ex)
            {
                strErrOut = strPathArg + "\n" + ex.Message;
            }
            return null;
        }

        public void saveAs(string strPathArg, out string strMsgOut)
        {
            strMsgOut = null;
            try
            {
                File.WriteAllText(strPathArg, MenuItemWlww.getStrFromWlww(m_wlww) + "\r\n" + m_isInv + "\r\n"
                    + m_gamma.dGamma.ToString("R", CultureInfo.InvariantCulture) + "\r\n"
                    + (m_clut == null ? "" : global::clut.Clut.getStrHexTxt(m_clut.acol)));
            }
            catch (Exception ex)
            {
                strMsgOut = strPathArg + "\n" + ex.Message;
            }
        }
    }
}
