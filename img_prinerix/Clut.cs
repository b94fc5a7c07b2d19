/*
 * Wraps a color array as a display palette, loaded from any file form that clut.Clut can parse and
 * saved back only in the Siemens form. Load and save report failure through an out string holding
 * the path and the exception message instead of throwing, and load returns null in that case.
 */
using System;
using System.Drawing;
using System.IO;

namespace img_prinerix
{
    /// <summary>
    /// 表示の色テーブル. パレットとファイル形式は clut.Clut のもの: 読むのはそのどの形式でも, 保存は Siemens 形式 (.clut)
    /// </summary>
    public class Clut
    {
        private Color[] m_acol;

        public Clut(Color[] acolArg)
        {
            // The array is stored by reference, so the acol getter hands out this same array, and
            // changes made through it show in this Clut.
            m_acol = acolArg;
        }

        public Color[] acol { get { return m_acol; } }

        public static Clut getClut8Gray()
        {
            return new Clut(clut.Clut.acol8Gray);
        }

        public static Clut loadFromFile(string strPathArg, out string strErrOut)
        {
            strErrOut = null;
            try
            {
                bool isEr = false;
                Color[] acol = clut.Clut.getAcolFromAby(File.ReadAllBytes(strPathArg), ref isEr);
                if (isEr) throw new InvalidDataException();
                return new Clut(acol);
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
                File.WriteAllBytes(strPathArg, clut.Clut.getAbyClutSiemens(m_acol));
            }
            catch (Exception ex)
            {
                strMsgOut = strPathArg + "\n" + ex.Message;
            }
        }

        public static Bitmap getBmpIconFromClut(Clut clutArg)
        {
            return clutArg == null ? null : clut.Clut.getBmpIconFromAcol(clutArg.m_acol);
        }
    }
}
