/*
 * Redraws a bitmap into a new one of a given size, placed at a floating rectangle. When the
 * requested format is indexed, the drawing goes to 24bpp and each pixel is then mapped back to the
 * nearest colour in the source palette.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace clut
{
    /// <summary>
    /// Bitmapの変換
    /// </summary>
    public class ConvBmp
    {
        /// <summary>
        /// bmpArgをszArgの大きさの新しいBitmapのrectfArgの位置に描く。
        /// インデックス形式のpfArgなら、bmpArgのパレットで最も近い色の番号にする
        /// </summary>
        public static Bitmap calcBmpDraw(Bitmap bmpArg, RectangleF rectfArg, Size szArg, PixelFormat pfArg, InterpolationMode ipArg)
        {
            // GDI+ cannot give a Graphics for an indexed image, so an indexed request draws in
            // 24bpp first.
            bool isIndexed = (pfArg & PixelFormat.Indexed) != 0;
            Bitmap bmpRet = new Bitmap(szArg.Width, szArg.Height, isIndexed ? PixelFormat.Format24bppRgb : pfArg);
            using (Graphics g = Graphics.FromImage(bmpRet)) {
                // The nearest-neighbour pass is always drawn first; the chosen interpolation then
                // draws over it.
                g.InterpolationMode = InterpolationMode.NearestNeighbor;
                // Half offset puts pixel centres at .5, so both passes sample the same grid.
                g.PixelOffsetMode = PixelOffsetMode.Half;
                // 最近傍の下地に補間で重ねる: 補間が縁の外から拾う分は縁の色になり, 縁が暗くならない
                // (libgdiplus は ImageAttributes.SetWrapMode を描画に使わない)
                g.DrawImage(bmpArg, rectfArg);
                g.InterpolationMode = ipArg;
                g.DrawImage(bmpArg, rectfArg);
            }
            if (!isIndexed) return bmpRet;

            // 24bppの結果をパレットの番号に戻す
            Color[] acol = bmpArg.Palette.Entries;
            // Whatever indexed format was asked for, the result is 8bpp indexed with the source
            // palette.
            Bitmap bmpIdx = new Bitmap(szArg.Width, szArg.Height, PixelFormat.Format8bppIndexed);
            bmpIdx.Palette = bmpArg.Palette;
            BitmapData bmdS = bmpRet.LockBits(new Rectangle(Point.Empty, szArg), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            BitmapData bmdD = bmpIdx.LockBits(new Rectangle(Point.Empty, szArg), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
            byte[] abyS = new byte[bmdS.Stride * szArg.Height];
            byte[] abyD = new byte[bmdD.Stride * szArg.Height];
            Marshal.Copy(bmdS.Scan0, abyS, 0, abyS.Length);
            // Caches the chosen index per RGB value, so the palette is searched once per distinct
            // colour and not once per pixel.
            Dictionary<int, byte> dicIdxByRgb = new Dictionary<int, byte>();
            for (int y = 0; y < szArg.Height; y++) {
                for (int x = 0; x < szArg.Width; x++) {
                    // The row offset uses Stride, because rows can be padded past width*3 bytes.
                    int iOff = y * bmdS.Stride + x * 3;
                    int iRgb = abyS[iOff + 2] << 16 | abyS[iOff + 1] << 8 | abyS[iOff];
                    byte byIdx;
                    if (!dicIdxByRgb.TryGetValue(iRgb, out byIdx)) {
                        int iDistMin = int.MaxValue;
                        // Squared RGB distance over at most the first 256 palette entries, as an
                        // 8-bit index cannot address more.
                        for (int i = 0; i < acol.Length && i < 256; i++) {
                            int iR = acol[i].R - abyS[iOff + 2], iG = acol[i].G - abyS[iOff + 1], iB = acol[i].B - abyS[iOff];
                            int iDist = iR * iR + iG * iG + iB * iB;
                            // Strict < keeps the lowest index when two entries are equally close.
                            if (iDist < iDistMin) { iDistMin = iDist; byIdx = (byte)i; }
                        }
                        dicIdxByRgb[iRgb] = byIdx;
                    }
                    abyD[y * bmdD.Stride + x] = byIdx;
                }
            }
            Marshal.Copy(abyD, 0, bmdD.Scan0, abyD.Length);
            bmpRet.UnlockBits(bmdS);
            bmpIdx.UnlockBits(bmdD);
            // The 24bpp buffer is only an intermediate, and the caller owns the returned bitmap.
            bmpRet.Dispose();
            return bmpIdx;
        }
    }
}
