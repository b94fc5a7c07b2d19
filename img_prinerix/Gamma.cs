/*
 * Maps 16-bit gray values to palette indices through a power curve, caches the table it builds,
 * stores γ as a one-number text file, and draws a small curve icon. getAiGamma fills all 65536
 * entries for a palette length and returns the same array again while the length is unchanged. γ
 * is set only in the constructor, so the cached table always matches it.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;

namespace img_prinerix
{
    /// <summary>
    /// 表示のガンマ: 16bit の階調 v (0..65535) をパレット番号 iLenPal*(v/65536)^(1/γ) にする. ファイルは γ の値だけのテキスト
    /// </summary>
    public class Gamma
    {
        private double m_dGamma;
        // 最後に作った表とそのパレット長
        private int[] m_aiGamma;
        private int m_iLenPal;

        public Gamma() : this(1.0) { }

        public Gamma(double dGammaArg)
        {
            m_dGamma = dGammaArg;
        }

        public double dGamma { get { return m_dGamma; } }

        public Gamma duplicate()
        {
            return new Gamma(m_dGamma);
        }

        /// <summary>dcm_lib.plane の描画が引く 65536 段の表 (γ=1 で dcmSlice2.aiGamma と同じ)</summary>
        public int[] getAiGamma(int iLenPalArg)
        {
            // The cache is keyed on palette length alone, so every caller asking for the same
            // length gets the same array instance.
            if (m_aiGamma != null && m_iLenPal == iLenPalArg) return m_aiGamma;
            int[] ai = new int[65536];
            for (int i = 0; i < ai.Length; i++)
                ai[i] = (int)(iLenPalArg * Math.Pow(i / 65536.0, 1.0 / m_dGamma));
            m_iLenPal = iLenPalArg;
            return m_aiGamma = ai;
        }

        public static Gamma loadFromFile(string strPathArg, out string strErrOut)
        {
            strErrOut = null;
            try
            {
                double d = double.Parse(File.ReadAllText(strPathArg).Trim(), CultureInfo.InvariantCulture);
                if (!(0 < d)) throw new FormatException();
                return new Gamma(d);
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
                File.WriteAllText(strPathArg, m_dGamma.ToString("R", CultureInfo.InvariantCulture));
            }
            catch (Exception ex)
            {
                strMsgOut = strPathArg + "\n" + ex.Message;
            }
        }

        /// <summary>16 x 16 の白地に黒の曲線 (左下が 0)</summary>
        public static Bitmap getBmpIconFromGamma(Gamma gamArg)
        {
            if (gamArg == null) return null;
            Bitmap bmp = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bmp)) g.Clear(Color.White);
            for (int x = 0; x < 16; x++)
                bmp.SetPixel(x, 15 - (int)Math.Round(15 * Math.Pow(x / 15.0, 1.0 / gamArg.m_dGamma)), Color.Black);
            return bmp;
        }
    }
}
