/*
 * Extends dcm_lib's plane with what the viewer needs around it. It keeps one cached bitmap per
 * view number, tagged with a version, and finds decoded min and max by scanning every pixel. It
 * builds turned and mirrored copies of a plane, and offers static drawing wrappers. Each wrapper
 * turns a Clut into a colour table (grey when null) and a Gamma into a gamma table sized to that
 * colour table. It then calls the base drawing routine of the same scale and, when isDllDlg is
 * set, shows any error text in a message box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using dcm_lib;

namespace img_prinerix
{
    /// <summary>
    /// ビューアの画素平面. 窓掛けとビットマップ作成は dcm_lib.plane のものを Clut と Gamma で呼ぶ
    /// </summary>
    public class Plane : plane
    {
        // 表示 (iViewNo) 毎に最後に作ったビットマップとその版
        private Dictionary<int, KeyValuePair<int, Bitmap>> m_dicBmpByView = new Dictionary<int, KeyValuePair<int, Bitmap>>();

        /// <summary>true なら描画の失敗をこのライブラリがダイアログで知らせる (全 Plane 共通)</summary>
        public static bool isDllDlg { get; set; }

        public Plane(Bitmap bmpArg) : base(bmpArg) { }

        /// <summary>plArg と同じ画素を共有する (複製しない)</summary>
        public Plane(plane plArg) : base(plArg) { }

        public int iPxWid { get { return iWid; } }
        public int iPxHei { get { return iHei; } }

        /// <summary>RI/RS を掛けた値の最大 (RGB は 3 成分とも)</summary>
        public double dValDecodeMax { get { return calcDValDecode(true); } }
        public double dValDecodeMin { get { return calcDValDecode(false); } }

        /// <summary>
        /// Scans every pixel and at most the first three samples of each. On a plane with no
        /// pixels, the loops never run and the start value is returned as is: double.MinValue for
        /// the maximum, double.MaxValue for the minimum.
        /// </summary>
        private double calcDValDecode(bool isMaxArg)
        {
            double dRet = isMaxArg ? double.MinValue : double.MaxValue;
            for (int y = 0; y < iHei; y++)
                for (int x = 0; x < iWid; x++)
                    for (int s = 0; s < Math.Min(iSmp, 3); s++)
                    {
                        double d = dDecodeRiRs(getD64Val(y, x, s));
                        dRet = isMaxArg ? Math.Max(dRet, d) : Math.Min(dRet, d);
                    }
            return dRet;
        }

        /// <summary>
        /// A hit needs both the view number and the version to match. A stored bitmap of an older
        /// version gives null, so the caller must redraw and store the new one.
        /// </summary>
        public Bitmap getBmpCache(int iViewNoArg, int iVerArg)
        {
            KeyValuePair<int, Bitmap> kv;
            return m_dicBmpByView.TryGetValue(iViewNoArg, out kv) && kv.Key == iVerArg ? kv.Value : null;
        }

        public void setBmpCache(int iViewNoArg, int iVerArg, Bitmap bmpArg)
        {
            // Replaces any earlier entry for this view, whatever its version.
            m_dicBmpByView[iViewNoArg] = new KeyValuePair<int, Bitmap>(iVerArg, bmpArg);
        }

        /// <summary>
        /// 回した平面: 描画 (calcBmpFromPlane) と同じく, 鏡像 (左右) のあと 1/4 回転毎に (x, y) を (y, 幅-1-x) へ
        /// </summary>
        public Plane plSpinMirror(int iSpinArg, bool isMirrorArg)
        {
            // Masking with 3 folds any count into 0..3, negatives included. For example, -1 & 3 is
            // 3, so a quarter turn one way equals three the other way.
            int iSpin = iSpinArg & 3;
            // An odd number of quarter turns swaps width and height.
            int iWidNew = iSpin % 2 == 0 ? iWid : iHei, iHeiNew = iSpin % 2 == 0 ? iHei : iWid;
            Plane pl = new Plane(new plane(typData, iHeiNew, iWidNew, iWidNew, iSmp, dRS, dRI, aiOffbyRgb));
            for (int y = 0; y < iHei; y++)
                for (int x = 0; x < iWid; x++)
                {
                    // The mirror is applied first, in the source coordinates, before any turn.
                    int iX = isMirrorArg ? iWid - 1 - x : x, iY = y, iW = iWid, iH = iHei;
                    for (int k = 0; k < iSpin; k++)
                    {
                        // Example: a 4-wide, 2-high source with one turn. Pixel (0,0) goes to (0,
                        // 4-1-0) = (0,3), and pixel (3,1) goes to (1,0). Both fit the new plane,
                        // which is 2 wide and 4 high.
                        int t = iX; iX = iY; iY = iW - 1 - t;
                        // The tracked width and height swap after each step, so the next quarter
                        // turn uses the turned width.
                        t = iW; iW = iH; iH = t;
                    }
                    for (int s = 0; s < iSmp; s++)
                        pl.setVal(getD64Val(y, x, s), iY, iX, s);
                }
            return pl;
        }

        #region Clut と Gamma での描画: 等倍, 1/2, 1/4, 1/8 (縦横), 部分
        public static Bitmap calcBmpFromPlane(plane plArg, int iSpinArg, bool isMirrorArg, bool isInvArg, Wlww wlwwArg, Clut clutArg, Gamma gamArg, out string strErrOut)
        {
            // The gamma table is built with the colour table's length, so both tables index the
            // same range of levels.
            Color[] acol = getAcol(clutArg);
            return showErr(calcBmpFromPlane(plArg, iSpinArg, isMirrorArg, isInvArg, wlwwArg, acol, getAiGamma(gamArg, acol), out strErrOut), strErrOut);
        }

        public static Bitmap calcBmpFromPlane4(plane plArg, int iSpinArg, bool isMirrorArg, bool isInvArg, Wlww wlwwArg, Clut clutArg, Gamma gamArg, out string strErrOut)
        {
            Color[] acol = getAcol(clutArg);
            return showErr(calcBmpFromPlane4(plArg, iSpinArg, isMirrorArg, isInvArg, wlwwArg, acol, getAiGamma(gamArg, acol), out strErrOut), strErrOut);
        }

        public static Bitmap calcBmpFromPlane16(plane plArg, int iSpinArg, bool isMirrorArg, bool isInvArg, Wlww wlwwArg, Clut clutArg, Gamma gamArg, out string strErrOut)
        {
            Color[] acol = getAcol(clutArg);
            return showErr(calcBmpFromPlane16(plArg, iSpinArg, isMirrorArg, isInvArg, wlwwArg, acol, getAiGamma(gamArg, acol), out strErrOut), strErrOut);
        }

        public static Bitmap calcBmpFromPlane64(plane plArg, int iSpinArg, bool isMirrorArg, bool isInvArg, Wlww wlwwArg, Clut clutArg, Gamma gamArg, out string strErrOut)
        {
            Color[] acol = getAcol(clutArg);
            return showErr(calcBmpFromPlane64(plArg, iSpinArg, isMirrorArg, isInvArg, wlwwArg, acol, getAiGamma(gamArg, acol), out strErrOut), strErrOut);
        }

        /// <summary>isInvArg は MONOCHROME1 の反転も含めたもの</summary>
        public static Bitmap calcBmpFromPlanePart(plane plArg, Rectangle rectOrgArg, int iSpinArg, bool isMirrorArg, bool isInvArg, Wlww wlwwArg, Clut clutArg, Gamma gamArg, out string strErrOut)
        {
            Color[] acol = getAcol(clutArg);
            return showErr(calcBmpFromPlanePart(plArg, rectOrgArg, iSpinArg, isMirrorArg, isInvArg, wlwwArg, false, acol, getAiGamma(gamArg, acol), out strErrOut), strErrOut);
        }

        // Clut が無ければグレー (RGB の平面はそのままの色になる)
        private static Color[] getAcol(Clut clutArg)
        {
            // A null Clut falls back to the 8-bit grey table.
            return clutArg == null ? clut.Clut.acol8Gray : clutArg.acol;
        }

        private static int[] getAiGamma(Gamma gamArg, Color[] acolArg)
        {
            // A null Gamma passes a null table on to the base drawing call.
            return gamArg == null ? null : gamArg.getAiGamma(acolArg.Length);
        }

        private static Bitmap showErr(Bitmap bmpArg, string strErrArg)
        {
            // The dialog appears only when isDllDlg is set and there is an error text; the bitmap
            // is returned either way.
            if (isDllDlg && strErrArg != null) MessageBox.Show(strErrArg);
            return bmpArg;
        }
        #endregion
    }
}
