/*
 * Converts bitmaps between pixel formats by redrawing them through calcBmpDraw, saves them with a
 * TIFF workaround, and blends two images byte by byte. calcBmpMix first makes 24bpp copies of both
 * inputs so their bytes line up channel for channel, then writes the weighted sum into the copy of
 * A and returns it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace img_prinerix
{
    /// <summary>
    /// Bitmap の変換. calcBmpDraw は clut.ConvBmp のもの
    /// </summary>
    public class ConvBmp : clut.ConvBmp
    {
        /// <summary>同じ大きさで画素形式 pfArg の新しい Bitmap</summary>
        public static Bitmap convBmpFmt(Bitmap bmpArg, PixelFormat pfArg)
        {
            // The source rectangle and output size both equal the image, and nearest-neighbor
            // sampling keeps each pixel value, so only the format changes.
            return calcBmpDraw(bmpArg, new RectangleF(PointF.Empty, bmpArg.Size), bmpArg.Size, pfArg, InterpolationMode.NearestNeighbor);
        }

        /// <summary>
        /// fmtArg で保存する. インデックス形式の TIFF は 24bpp の複写で保存する (libgdiplus は 8bpp インデックスの TIFF を書けない)
        /// </summary>
        public static void saveBmp(Bitmap bmpArg, string strPathArg, ImageFormat fmtArg)
        {
            if (ImageFormat.Tiff.Equals(fmtArg) && (bmpArg.PixelFormat & PixelFormat.Indexed) != 0)
            {
                using (Bitmap bmp = convBmpFmt(bmpArg, PixelFormat.Format24bppRgb))
                    bmp.Save(strPathArg, fmtArg);
            }
            else
                bmpArg.Save(strPathArg, fmtArg);
        }

        /// <summary>
        /// dAArg*A + dBArg*B を画素毎に (24bpp). 大きさは A のもの. B の外は黒とする
        /// </summary>
        public static Bitmap calcBmpMix(Bitmap bmpAArg, double dAArg, Bitmap bmpBArg, double dBArg)
        {
            Bitmap bmpA = convBmpFmt(bmpAArg, PixelFormat.Format24bppRgb);
            Bitmap bmpB = convBmpFmt(bmpBArg, PixelFormat.Format24bppRgb);
            BitmapData bmdA = bmpA.LockBits(new Rectangle(Point.Empty, bmpA.Size), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            BitmapData bmdB = bmpB.LockBits(new Rectangle(Point.Empty, bmpB.Size), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            byte[] abyA = new byte[bmdA.Stride * bmpA.Height];
            byte[] abyB = new byte[bmdB.Stride * bmpB.Height];
            Marshal.Copy(bmdA.Scan0, abyA, 0, abyA.Length);
            Marshal.Copy(bmdB.Scan0, abyB, 0, abyB.Length);
            // The inner loop covers only the 3*width color bytes of a row, so padding bytes at the
            // end of each stride are left as they are.
            for (int y = 0; y < bmpA.Height; y++)
                for (int x = 0; x < 3 * bmpA.Width; x++)
                {
                    // Where B is smaller than A, bytes past its height or row width count as 0
                    // (black).
                    int iB = (y < bmpB.Height && x < 3 * bmpB.Width) ? abyB[y * bmdB.Stride + x] : 0;
                    int iA = y * bmdA.Stride + x;
                    // The sum is rounded and clamped to 0..255: with weights 0.5 and 0.5 on A=200
                    // and B=100 the result is 150, and with weights 1 and 1 it is 300, stored as
                    // 255.
                    abyA[iA] = (byte)Math.Max(0, Math.Min(255, Math.Round(dAArg * abyA[iA] + dBArg * iB)));
                }
            Marshal.Copy(abyA, 0, bmdA.Scan0, abyA.Length);
            bmpA.UnlockBits(bmdA);
            bmpB.UnlockBits(bmdB);
            // Only the B copy is released; the A copy is returned and belongs to the caller.
            bmpB.Dispose();
            return bmpA;
        }
    }
}
