/*
 * Filters a slice by sliding a box over it and its neighbouring slices. lstSlab picks the slices
 * that fall inside the box's thickness. calcCube visits every row, column and sample of the centre
 * plane, gathers the rescaled values inside the box into on-axis and off-axis lists, and hands
 * them with the centre value to a reducer. The public methods differ only in that reducer: mean,
 * max, min, median, hybrid median, unsharp or 4-neighbour Laplacian. Results are clamped to the
 * element type and written into plC.duplicate(), which is wrapped in a new Plane.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using img_prinerix;

namespace dcm_lib
{
    /// <summary>
    /// スラブ・立方体・平面のフィルタ: 幅 dX, 高さ dY (面内), 厚さ dZ (スライス方向) の箱の中の値から。
    /// 長さは isMmArg なら mm、でなければ画素・枚数で、中心から各向きへ半分まで。値は RS/RI を掛けた値で計算する
    /// </summary>
    public partial class dcmSlice2
    {
        /// <summary>
        /// lstSliceArg (null は飛ばす, 同じ大きさのみ) の内、sliceArg から厚さ dZArg の中にあるもの。
        /// isMmArg ならスライス位置の差、でなければ並びの差
        /// </summary>
        internal static List<dcmSlice2> lstSlab(dcmSlice2 sliceArg, List<dcmSlice2> lstSliceArg, bool isMmArg, double dZArg)
        {
            List<dcmSlice2> lstRet = new List<dcmSlice2>();
            // Only non-null slices with the centre's width and height are kept, so every plane
            // calcCube reads can be indexed with the centre's bounds. A null list leaves lst empty
            // and i0 at -1.
            List<dcmSlice2> lst = (lstSliceArg == null) ? new List<dcmSlice2>() : lstSliceArg.FindAll(
                sl => sl != null && sl.iImgWidth == sliceArg.iImgWidth && sl.iImgHeight == sliceArg.iImgHeight);
            int i0 = lst.IndexOf(sliceArg);
            // If the slice is not in the filtered list, or the thickness is zero or less, the
            // result is only the slice itself; calcPlaneSharp2 relies on this by passing a null
            // list and 0.
            if (i0 < 0 || dZArg <= 0) {
                lstRet.Add(sliceArg);
                return lstRet;
            }
            for (int i = 0; i < lst.Count; i++) {
                // In mm mode the distance is the gap in slice location, otherwise the gap in list
                // position, so list order matters. Example: dZArg 3 in count mode keeps |i - i0| ≤
                // 1.5, which is the slice and one slice on each side; dZArg 2 keeps the same
                // three.
                double d = isMmArg ? Math.Abs(lst[i].dSliceLoc - sliceArg.dSliceLoc) : Math.Abs(i - i0);
                // The 1e-6 slack keeps slices lying exactly on the half-thickness despite
                // rounding, e.g. 2.5 mm spacing with dZArg 5.
                if (d <= dZArg / 2 + 1e-6) lstRet.Add(lst[i]);
            }
            return lstRet;
        }

        /// <summary>
        /// Sorts the given list in place and returns element Count / 2, the upper middle for an
        /// even count (4 values → index 2). It is never handed an empty list here, because the
        /// centre value always lands in the axis list.
        /// </summary>
        private static double dMed(List<double> lstArg)
        {
            lstArg.Sort();
            return lstArg[lstArg.Count / 2];
        }

        /// <summary>
        /// 箱の中の値を、軸上 (中心と同じ行・列・スライスのどれか二つを共にする点と中心) とそれ以外に分けて fArg に渡す。
        /// 箱が画像の外に出る所は端の画素を使う。結果は中心の平面の型と RS/RI へ戻す
        /// </summary>
        private static Plane calcCube(dcmSlice2 sliceArg, List<dcmSlice2> lstSliceArg, bool isMmArg,
            double dXArg, double dYArg, double dZArg, Func<List<double>, List<double>, double, double> fArg)
        {
            Plane plC = sliceArg.plImg;
            if (plC == null) return null;
            List<plane> lstPl = new List<plane>();
            foreach (dcmSlice2 sl in lstSlab(sliceArg, lstSliceArg, isMmArg, dZArg)) {
                plane pl = (sl == sliceArg) ? plC : sl.plImg;
                if (pl != null) lstPl.Add(pl);
            }
            // Half-widths are truncated. 5 mm at 0.7 mm per pixel gives 7.14 / 2 → 3, a 7-pixel
            // span; 2 pixels gives 1, a 3×3 window.
            int iRx = (int)((isMmArg ? dXArg / sliceArg.sz2dPix.Width : dXArg) / 2);
            int iRy = (int)((isMmArg ? dYArg / sliceArg.sz2dPix.Height : dYArg) / 2);
            plane plOut = plC.duplicate();
            Type typ = plC.typVal;
            bool isInt = typ != typeof(float) && typ != typeof(double);
            double dMin = Convert.ToDouble(typ.GetField("MinValue").GetValue(null));
            double dMax = Convert.ToDouble(typ.GetField("MaxValue").GetValue(null));
            List<double> lstAxis = new List<double>(), lstOther = new List<double>();
            for (int y = 0; y < plC.iHei; y++) {
                for (int x = 0; x < plC.iWid; x++) {
                    for (int s = 0; s < plC.iSmp; s++) {
                        lstAxis.Clear();
                        lstOther.Clear();
                        foreach (plane pl in lstPl) {
                            for (int oy = -iRy; oy <= iRy; oy++) {
                                for (int ox = -iRx; ox <= iRx; ox++) {
                                    // Counts how many of the x, y and slice offsets are zero; two
                                    // or more puts the point on a line through the centre. With
                                    // radius 1 over 3 slices, 7 of the 27 values go to lstAxis
                                    // (the centre included) and 20 go to lstOther.
                                    int iZero = (ox == 0 ? 1 : 0) + (oy == 0 ? 1 : 0) + (pl == plC ? 1 : 0);
                                    // Coordinates are clamped into the image, so near an edge the
                                    // border pixel is counted several times.
                                    double d = pl.dDecodeRiRs(pl.getD64Val(Math.Max(0, Math.Min(plC.iHei - 1, y + oy)),
                                        Math.Max(0, Math.Min(plC.iWid - 1, x + ox)), s));
                                    (2 <= iZero ? lstAxis : lstOther).Add(d);
                                }
                            }
                        }
                        double dOut = plC.dEncodeRiRs(fArg(lstAxis, lstOther, plC.dDecodeRiRs(plC.getD64Val(y, x, s))));
                        // Integer types are rounded with Math.Round's default to-even rule (2.5 →
                        // 2). The result is then clamped, so a sharpened value past the type's
                        // range saturates instead of wrapping.
                        if (isInt) dOut = Math.Round(dOut);
                        plOut.setVal(Math.Max(dMin, Math.Min(dMax, dOut)), y, x, s);
                    }
                }
            }
            return new Plane(plOut);
        }

        private static List<double> lstAll(List<double> lstAxisArg, List<double> lstOtherArg)
        {
            return lstAxisArg.Concat(lstOtherArg).ToList();
        }

        /// <summary>平均</summary>
        public static Plane calcCubeAve(dcmSlice2 sliceArg, List<dcmSlice2> lstSliceArg, bool isMmArg, double dXArg, double dYArg, double dZArg)
        {
            return calcCube(sliceArg, lstSliceArg, isMmArg, dXArg, dYArg, dZArg, (a, o, c) => lstAll(a, o).Average());
        }

        /// <summary>膨張 (最大, MIP)</summary>
        public static Plane calcCubeDilate(dcmSlice2 sliceArg, List<dcmSlice2> lstSliceArg, bool isMmArg, double dXArg, double dYArg, double dZArg)
        {
            return calcCube(sliceArg, lstSliceArg, isMmArg, dXArg, dYArg, dZArg, (a, o, c) => lstAll(a, o).Max());
        }

        /// <summary>収縮 (最小, MinIP)</summary>
        public static Plane calcCubeErode(dcmSlice2 sliceArg, List<dcmSlice2> lstSliceArg, bool isMmArg, double dXArg, double dYArg, double dZArg)
        {
            return calcCube(sliceArg, lstSliceArg, isMmArg, dXArg, dYArg, dZArg, (a, o, c) => lstAll(a, o).Min());
        }

        /// <summary>メディアン</summary>
        public static Plane calcCubeMed(dcmSlice2 sliceArg, List<dcmSlice2> lstSliceArg, bool isMmArg, double dXArg, double dYArg, double dZArg)
        {
            return calcCube(sliceArg, lstSliceArg, isMmArg, dXArg, dYArg, dZArg, (a, o, c) => dMed(lstAll(a, o)));
        }

        /// <summary>ハイブリッドメディアン: 軸上のメディアン, それ以外 (と中心) のメディアン, 中心 の3つのメディアン</summary>
        public static Plane calcCubeHSMedian(dcmSlice2 sliceArg, List<dcmSlice2> lstSliceArg, bool isMmArg, double dXArg, double dYArg, double dZArg)
        {
            return calcCube(sliceArg, lstSliceArg, isMmArg, dXArg, dYArg, dZArg, (a, o, c) => {
                // Both lists are cleared for every pixel, so adding the centre here does not carry
                // over to the next one.
                o.Add(c);
                return dMed(new List<double> { dMed(a), dMed(o), c });
            });
        }

        /// <summary>鮮鋭化: 中心 + dSharpArg × (中心 - 平均)</summary>
        public static Plane calcCubeSharp(dcmSlice2 sliceArg, List<dcmSlice2> lstSliceArg, bool isMmArg, double dXArg, double dYArg, double dZArg, double dSharpArg)
        {
            // With dSharpArg 1, centre 100 and box mean 80, the output is 100 + 1 × 20 = 120.
            return calcCube(sliceArg, lstSliceArg, isMmArg, dXArg, dYArg, dZArg, (a, o, c) => c + dSharpArg * (c - lstAll(a, o).Average()));
        }

        /// <summary>面内の鮮鋭化: 中心 + dSharpArg × (4近傍のラプラシアン)</summary>
        public static Plane calcPlaneSharp2(dcmSlice2 sliceArg, double dSharpArg)
        {
            // A null list with width and height 2 gives one plane with radius 1. The axis list is
            // then the centre plus its 4 neighbours (Count 5), so a.Count*c - a.Sum() is 4c minus
            // the neighbours. Example: centre 100, neighbours 90 each, dSharpArg 0.5 gives 100 +
            // 0.5 × 40 = 120.
            return calcCube(sliceArg, null, false, 2, 2, 0, (a, o, c) => c + dSharpArg * (a.Count * c - a.Sum()));
        }
    }
}
