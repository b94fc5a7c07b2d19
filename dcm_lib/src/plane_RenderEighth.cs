/*
 * Renders one image plane into a GDI+ Bitmap at one eighth of its width and height. Each 8 by 8
 * source block becomes one output pixel, averaged from samples at eight positions that hit every
 * row and every column of the block once. The average is clipped and scaled into 0 to 65535 by the
 * window in wlwwArg, optionally inverted, passed through a gamma table, and placed in the bitmap
 * after a rotation or mirror chosen by iSpinArg and isMirrorArg. There are three output paths: a
 * 24-bit colour image for planes with three or more samples per pixel and a gray or absent
 * palette, a 24-bit image coloured through a palette of more than 256 entries, and an 8-bit
 * indexed image using the first 256 palette entries. Each path fills a managed byte buffer laid
 * out with the locked bitmap's stride, copies it in one Marshal.Copy and shares a single
 * UnlockBits; the second method is a short overload that forwards to a fuller calcBmpFromPlanePart
 * overload with the gray palette.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using coor;
using misc;
using clut;

namespace dcm_lib
{
  /// <summary>
  /// CT・MR画素数値フィールド型画像平面座標１枚情報。７画像[row][col][smp]形式でsmp成分を保持
  /// </summary>
  public partial class plane
  {
    #region BMP用
    /// <summary>
    ///	2011.07.21	Ver. 1.3.9	静的メソッド「calcBmp」の暫定的な実装
    /// </summary>
    public static Bitmap calcBmpFromPlane64(plane plArg, Int32 iSpinArg, Boolean isMirrorArg, Boolean isInvArg, Wlww wlwwArg, Color[] aColPalArg, Int32[] aiGammaArg, out String strErrOut)
    {
      #region 引数チェック
      // strErrOut is cleared first, so callers see null both on success and on the early
      // null-plane return; only the catch block below fills it in.
      strErrOut = null;
      // A missing window throws here, before the try block, so it reaches the caller as an
      // exception and not as strErrOut text.
      if (wlwwArg == null){throw new ArgumentNullException("wlwwArg");}
      // A missing plane returns null with strErrOut still null, so a caller can tell this case
      // from a failed render only by the null error string.
      if (plArg == null){return null;}
      #endregion

      // These are declared outside the branches because each of the three paths creates and locks
      // its own bitmap, while the UnlockBits after the branches needs the bmData of whichever path
      // ran. iLenRowByte holds the locked stride, which can exceed width times bytes per pixel
      // because GDI+ pads every row to a multiple of four bytes.
      Bitmap bmpRet;
      BitmapData bmData;
      Int32 iLenRowByte;
      #region 共通
      #region 今後の計算に使用するInt32定数の準備
      // Output size in blocks is integer division after the remainder is dropped, so a
      // 513-pixel-wide plane gives 64 output columns and its last source column is never read. A
      // plane narrower or shorter than 8 pixels gives 0 here; building a zero-sized Bitmap below
      // then throws ArgumentException, which the catch turns into strErrOut and a null result.
      Int32 iWidPart = (plArg.iWid - plArg.iWid % 8) / 8;
      Int32 iHeiPart = (plArg.iHei - plArg.iHei % 8) / 8;
      // Lower window edge, wl - ww/2 written as (2*wl - ww)/2, is moved into the units of the
      // stored samples by subtracting dRI and dividing by dRS, then truncated toward zero by the
      // cast. Block averages are compared against it in those units. With wl 40, ww 400, dRI -1024
      // and dRS 1 it is (80 - 400)/2 + 1024 = 864.
      Int64 l64Wl0 = (Int64)(((wlwwArg.dWl * 2 - wlwwArg.dWw) / 2 - plArg.dRI) / plArg.dRS);
      // Upper window edge, wl + ww/2, is converted the same way; with the example values it is (80
      // + 400)/2 + 1024 = 1264. Block averages at or beyond either edge are clamped straight to 0
      // or 65535 without using the slope below.
      Int64 l64Wl1 = (Int64)(((wlwwArg.dWl * 2 + wlwwArg.dWw) / 2 - plArg.dRI) / plArg.dRS);
      // Fixed-point slope with eight fractional bits, 65535 * 256 * dRS / ww. It maps one sample
      // unit inside the window onto the 0 to 65535 output range. For ww 400 and dRS 1 it truncates
      // to 41942, about 163.8 output steps per sample unit.
      Int64 l64Ofst = (Int64)(65535 * 256 * plArg.dRS / wlwwArg.dWw);
      // Rotation and mirroring are packed into one selector from 0 to 7: the quarter-turn count
      // iSpinArg % 4 times two, plus one when mirrored. For example, iSpinArg 3 with mirroring
      // gives 7. A negative iSpinArg gives a negative remainder in C#, which matches no case below
      // and falls to the unrotated default.
      Int32 iSpinMirror = (iSpinArg % 4) * 2;
      if (isMirrorArg){iSpinMirror++;}
      // Inversion mask. XOR with 65535 on a value already in 0..65535 yields 65535 minus that
      // value, so 0 becomes 65535 and 32767 becomes 32768; XOR with 0 leaves the value unchanged.
      Int32 iInv = (isInvArg ? 65535 : 0);
      #endregion
      // iIndOffByRgb starts at 3, and the large-palette path uses it as the number of channels to
      // sum. The 8-bit path resets it to 0 and uses it as a running channel counter, so its
      // meaning depends on the branch taken.
      Int32 iRgb, iRow, iCol, iIndOffByRgb = 3;
      Int32 iIndBmpByte = 0;
      Int64 l64;
      // Without a supplied gamma table, dcmSlice2.aiGamma builds one from the length of the
      // palette in use, with the gray palette standing in for a null one. Every path indexes this
      // table with the windowed, possibly inverted 0..65535 value, so a table passed in must
      // accept indexes up to 65535. Its entries are written as bytes in the colour and 8-bit paths
      // and used as palette indexes in the large-palette path.
      Int32[] aiGamma = (aiGammaArg == null) ? dcmSlice2.aiGamma((aColPalArg == null ? clut.Clut.acol8Gray : aColPalArg).Length) : aiGammaArg;
      #endregion
      // Any exception raised inside, whether from bitmap creation, array indexing or the palette
      // copy, is caught below and reported through strErrOut with a null bitmap.
      try
      {
        // Colour path. It is taken only when the plane has at least three samples per pixel and
        // the palette is absent or is the very same array object as Clut.acol8Gray. The comparison
        // is by reference, so a separate array holding the same gray colours does not select this
        // path.
        if (3 <= plArg.iSmp && (aColPalArg == null || aColPalArg == clut.Clut.acol8Gray))
        {
          // Width and height swap for odd quarter-turn counts. A 64 by 48 block grid with iSpinArg
          // 1 becomes a 48 by 64 bitmap, and the destination offsets in the switch below assume
          // this swap.
          bmpRet = new Bitmap((iSpinArg % 2 == 0) ? iWidPart : iHeiPart, (iSpinArg % 2 == 0) ? iHeiPart : iWidPart, PixelFormat.Format24bppRgb);

          // The whole bitmap is locked for read and write; Stride and Scan0 from this lock define
          // the byte layout the staging buffer must follow.
          bmData = bmpRet.LockBits(new Rectangle(0, 0, bmpRet.Width, bmpRet.Height), ImageLockMode.ReadWrite, bmpRet.PixelFormat);

          #region T. Copy the values to the bitmap.
          iLenRowByte = bmData.Stride;
          // The buffer covers every padded row, so the single Marshal.Copy later overwrites the
          // entire locked area; padding bytes and any byte the loops do not set end up 0.
          Int32 iBytesNeeded = iLenRowByte * bmpRet.Height;
          IntPtr pixelPtr = bmData.Scan0;
          Byte[] img = new Byte[iBytesNeeded];
          // iRow and iCol are block indexes in the plane's own orientation. The switch turns each
          // block into its destination byte offset, so the loops never need to know the output
          // orientation.
          for (iRow = 0; iRow < iHeiPart; iRow++)
          {
            for (iCol = 0; iCol < iWidPart; iCol++)
            {
              // Each case turns block (iCol, iRow) into a destination x and y, then takes y times
              // stride plus x times 3 bytes. The default keeps the image as is, 1 reverses x, 4
              // reverses both and 5 reverses only y. Cases 2 and 6 are quarter turns in opposite
              // directions: block (0,0) lands at the bottom-left in case 2 and at the top-right in
              // case 6. Case 3 swaps x and y along the main diagonal, and case 7 along the other
              // one.
              switch (iSpinMirror)
              {
                case 1: iIndBmpByte = iRow * iLenRowByte + (iWidPart - iCol - 1) * 3; break;
                case 2: iIndBmpByte = (iWidPart - iCol - 1) * iLenRowByte + iRow * 3; break;
                case 3: iIndBmpByte = iCol * iLenRowByte + iRow * 3; break;
                case 4: iIndBmpByte = (iHeiPart - iRow - 1) * iLenRowByte + (iWidPart - iCol - 1) * 3; break;
                case 5: iIndBmpByte = (iHeiPart - iRow - 1) * iLenRowByte + iCol * 3; break;
                case 6: iIndBmpByte = iCol * iLenRowByte + (iHeiPart - iRow - 1) * 3; break;
                case 7: iIndBmpByte = (iWidPart - iCol - 1) * iLenRowByte + (iHeiPart - iRow - 1) * 3; break;
                default: iIndBmpByte = iRow * iLenRowByte + iCol * 3; break;
              }

              // Three channels are produced per block. Channel iRgb is read at m_aiOffByRgb[iRgb]
              // within each pixel's group of m_iSmp samples, so samples past the three offsets are
              // never read.
              for (iRgb = 0; iRgb < 3; iRgb++)
              {
                // Each element type has its own case, but all use the same eight positions. Sample
                // (x, y) sits at m_iSmp * (x + m_iStride * y) plus the channel offset, so
                // m_iStride counts pixels, not samples. Row offset r = 0..7 of the block pairs
                // with column offset 0, 4, 2, 6, 1, 5, 3, 7, which is r with its three bits
                // reversed, so each row and each column of the block is hit exactly once. Every
                // sample is converted to Int64 before adding.
                switch (plArg.m_typData)
                {
                  case TypData.u8:
                    // Byte samples are never negative, so the eight-sample sum here lies in
                    // 0..2040.
                    l64 = (Int64)plArg.m_aui8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8)]
                      + (Int64)plArg.m_aui8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 4) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 1)]
                      + (Int64)plArg.m_aui8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 2) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 2)]
                      + (Int64)plArg.m_aui8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 6) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 3)]
                      + (Int64)plArg.m_aui8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 1) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 4)]
                      + (Int64)plArg.m_aui8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 5) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 5)]
                      + (Int64)plArg.m_aui8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 3) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 6)]
                      + (Int64)plArg.m_aui8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 7) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 7)];
                    break;
                  case TypData.s8:
                    // Signed byte samples can be negative, and so can the sum; the rounding shift
                    // and the window comparisons below work on signed values.
                    l64 = (Int64)plArg.m_ai8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8)]
                      + (Int64)plArg.m_ai8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 4) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 1)]
                      + (Int64)plArg.m_ai8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 2) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 2)]
                      + (Int64)plArg.m_ai8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 6) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 3)]
                      + (Int64)plArg.m_ai8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 1) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 4)]
                      + (Int64)plArg.m_ai8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 5) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 5)]
                      + (Int64)plArg.m_ai8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 3) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 6)]
                      + (Int64)plArg.m_ai8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 7) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 7)];
                    break;
                  case TypData.u16:
                    l64 = (Int64)plArg.m_aui16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8)]
                      + (Int64)plArg.m_aui16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 4) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 1)]
                      + (Int64)plArg.m_aui16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 2) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 2)]
                      + (Int64)plArg.m_aui16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 6) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 3)]
                      + (Int64)plArg.m_aui16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 1) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 4)]
                      + (Int64)plArg.m_aui16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 5) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 5)]
                      + (Int64)plArg.m_aui16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 3) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 6)]
                      + (Int64)plArg.m_aui16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 7) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 7)];
                    break;
                  case TypData.s16:
                    l64 = (Int64)plArg.m_ai16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8)]
                      + (Int64)plArg.m_ai16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 4) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 1)]
                      + (Int64)plArg.m_ai16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 2) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 2)]
                      + (Int64)plArg.m_ai16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 6) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 3)]
                      + (Int64)plArg.m_ai16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 1) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 4)]
                      + (Int64)plArg.m_ai16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 5) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 5)]
                      + (Int64)plArg.m_ai16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 3) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 6)]
                      + (Int64)plArg.m_ai16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 7) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 7)];
                    break;
                  case TypData.u32:
                    l64 = (Int64)plArg.m_aui32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8)]
                      + (Int64)plArg.m_aui32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 4) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 1)]
                      + (Int64)plArg.m_aui32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 2) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 2)]
                      + (Int64)plArg.m_aui32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 6) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 3)]
                      + (Int64)plArg.m_aui32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 1) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 4)]
                      + (Int64)plArg.m_aui32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 5) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 5)]
                      + (Int64)plArg.m_aui32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 3) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 6)]
                      + (Int64)plArg.m_aui32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 7) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 7)];
                    break;
                  case TypData.s32:
                    l64 = (Int64)plArg.m_ai32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8)]
                      + (Int64)plArg.m_ai32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 4) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 1)]
                      + (Int64)plArg.m_ai32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 2) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 2)]
                      + (Int64)plArg.m_ai32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 6) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 3)]
                      + (Int64)plArg.m_ai32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 1) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 4)]
                      + (Int64)plArg.m_ai32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 5) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 5)]
                      + (Int64)plArg.m_ai32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 3) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 6)]
                      + (Int64)plArg.m_ai32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 7) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 7)];
                    break;
                  case TypData.u64:
                    l64 = (Int64)plArg.m_aui64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8)]
                      + (Int64)plArg.m_aui64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 4) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 1)]
                      + (Int64)plArg.m_aui64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 2) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 2)]
                      + (Int64)plArg.m_aui64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 6) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 3)]
                      + (Int64)plArg.m_aui64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 1) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 4)]
                      + (Int64)plArg.m_aui64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 5) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 5)]
                      + (Int64)plArg.m_aui64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 3) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 6)]
                      + (Int64)plArg.m_aui64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 7) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 7)];
                    break;
                  case TypData.s64:
                    l64 = (Int64)plArg.m_ai64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8)]
                      + (Int64)plArg.m_ai64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 4) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 1)]
                      + (Int64)plArg.m_ai64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 2) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 2)]
                      + (Int64)plArg.m_ai64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 6) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 3)]
                      + (Int64)plArg.m_ai64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 1) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 4)]
                      + (Int64)plArg.m_ai64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 5) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 5)]
                      + (Int64)plArg.m_ai64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 3) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 6)]
                      + (Int64)plArg.m_ai64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 7) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 7)];
                    break;
                  // Float samples are cast one by one, so 1.9 and -1.9 contribute 1 and -1; each
                  // fraction is dropped before the rounding step below, not after it.
                  case TypData.f32:
                    l64 = (Int64)plArg.m_af32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8)]
                      + (Int64)plArg.m_af32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 4) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 1)]
                      + (Int64)plArg.m_af32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 2) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 2)]
                      + (Int64)plArg.m_af32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 6) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 3)]
                      + (Int64)plArg.m_af32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 1) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 4)]
                      + (Int64)plArg.m_af32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 5) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 5)]
                      + (Int64)plArg.m_af32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 3) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 6)]
                      + (Int64)plArg.m_af32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 7) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 7)];
                    break;
                  case TypData.d64:
                    l64 = (Int64)plArg.m_ad64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8)]
                      + (Int64)plArg.m_ad64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 4) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 1)]
                      + (Int64)plArg.m_ad64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 2) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 2)]
                      + (Int64)plArg.m_ad64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 6) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 3)]
                      + (Int64)plArg.m_ad64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 1) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 4)]
                      + (Int64)plArg.m_ad64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 5) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 5)]
                      + (Int64)plArg.m_ad64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 3) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 6)]
                      + (Int64)plArg.m_ad64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 7) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 7)];
                    break;
                  // An unrecognised element type gives a zero sum. The block is then rendered as
                  // if its average were 0, still going through windowing, inversion and gamma.
                  default:
                    l64 = (Int64)0;
                    break;
                }
                // Rounded mean of the eight samples. Adding 4, half of 8, before the arithmetic
                // shift by 3 rounds halves upward. A sum of 8500 gives (8500 + 4) >> 3 = 1063, and
                // a sum of -12 gives -8 >> 3 = -1, because the shift floors negative values.
                l64 = (l64 + (Int64)4) >> 3;

                // Window clamp and scale. A mean at or below the lower edge gives 0, and at or
                // above the upper edge gives 65535. In between, the distance from the lower edge
                // is multiplied by the slope, 128 (half of 256) is added for rounding, and the
                // shift by 8 drops the fractional bits. With edges 864 and 1264 and slope 41942, a
                // mean of 1064 gives (200 * 41942 + 128) >> 8 = 32767.
                if (l64 <= l64Wl0){l64 = (Int64)0;}
                else if (l64 >= l64Wl1){l64 = (Int64)65535;}
                else
                {
                  l64 = ((l64 - l64Wl0) * l64Ofst + 128) >> 8;
                }
                // Inversion happens after windowing and before gamma, so the gamma curve acts on
                // the displayed brightness; the Byte cast keeps the low eight bits of the table
                // entry. The byte goes to offset 2 - iRgb within the pixel. Format24bppRgb stores
                // blue, green and red in memory, so channel 0 lands in the red byte and channel 2
                // in the blue byte.
                img[iIndBmpByte + 2 - iRgb] = (Byte)(aiGamma[(Int32)l64 ^ iInv]);
              }
            }
          }
          // One bulk copy into the locked bits, made once the whole buffer is filled; its length
          // is stride times height, exactly the size of the locked area.
          Marshal.Copy(img, 0, pixelPtr, iBytesNeeded);
          #endregion
        }
        else if (aColPalArg != null && 256 < aColPalArg.Length)
        {
          // Large-palette path. It is taken when the palette has more than 256 entries and the
          // colour path above did not apply. An 8-bit indexed bitmap holds only 256 colours, so
          // the chosen palette colours are written directly into a 24-bit bitmap.
          bmpRet = new Bitmap((iSpinArg % 2 == 0) ? iWidPart : iHeiPart, (iSpinArg % 2 == 0) ? iHeiPart : iWidPart, PixelFormat.Format24bppRgb);

          bmData = bmpRet.LockBits(new Rectangle(0, 0, bmpRet.Width, bmpRet.Height), ImageLockMode.ReadWrite, bmpRet.PixelFormat);

          #region T. Copy the values to the bitmap.
          iLenRowByte = bmData.Stride;
          Int32 iBytesNeeded = iLenRowByte * bmpRet.Height;
          IntPtr pixelPtr = bmData.Scan0;
          Byte[] img = new Byte[iBytesNeeded];
          for (iRow = 0; iRow < iHeiPart; iRow++)
          {
            for (iCol = 0; iCol < iWidPart; iCol++)
            {
              // Same destination mapping as the colour path, at three bytes per pixel.
              switch (iSpinMirror)
              {
                case 1: iIndBmpByte = iRow * iLenRowByte + (iWidPart - iCol - 1) * 3; break;
                case 2: iIndBmpByte = (iWidPart - iCol - 1) * iLenRowByte + iRow * 3; break;
                case 3: iIndBmpByte = iCol * iLenRowByte + iRow * 3; break;
                case 4: iIndBmpByte = (iHeiPart - iRow - 1) * iLenRowByte + (iWidPart - iCol - 1) * 3; break;
                case 5: iIndBmpByte = (iHeiPart - iRow - 1) * iLenRowByte + iCol * 3; break;
                case 6: iIndBmpByte = iCol * iLenRowByte + (iHeiPart - iRow - 1) * 3; break;
                case 7: iIndBmpByte = (iWidPart - iCol - 1) * iLenRowByte + (iHeiPart - iRow - 1) * 3; break;
                default: iIndBmpByte = iRow * iLenRowByte + iCol * 3; break;
              }

              // The sum is reset for each block and gathers all three channels at eight positions
              // each, 24 samples in all.
              l64 = (Int64)0;
              // iIndOffByRgb still holds 3 from its declaration, so this loop reads channels 0, 1
              // and 2 at the same eight positions as the colour path. The switch has no default,
              // so an unknown element type leaves the sum at 0.
              for (iRgb = 0; iRgb < (Int32)iIndOffByRgb; iRgb++)
              {
                switch (plArg.m_typData)
                {
                  case TypData.u8:
                    l64 += (Int64)plArg.m_aui8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8)];
                    l64 += (Int64)plArg.m_aui8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 4) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 1)];
                    l64 += (Int64)plArg.m_aui8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 2) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 2)];
                    l64 += (Int64)plArg.m_aui8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 6) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 3)];
                    l64 += (Int64)plArg.m_aui8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 1) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 4)];
                    l64 += (Int64)plArg.m_aui8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 5) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 5)];
                    l64 += (Int64)plArg.m_aui8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 3) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 6)];
                    l64 += (Int64)plArg.m_aui8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 7) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 7)];
                    break;
                  case TypData.s8:
                    l64 += (Int64)plArg.m_ai8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8)];
                    l64 += (Int64)plArg.m_ai8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 4) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 1)];
                    l64 += (Int64)plArg.m_ai8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 2) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 2)];
                    l64 += (Int64)plArg.m_ai8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 6) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 3)];
                    l64 += (Int64)plArg.m_ai8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 1) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 4)];
                    l64 += (Int64)plArg.m_ai8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 5) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 5)];
                    l64 += (Int64)plArg.m_ai8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 3) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 6)];
                    l64 += (Int64)plArg.m_ai8Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 7) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 7)];
                    break;
                  case TypData.u16:
                    l64 += (Int64)plArg.m_aui16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8)];
                    l64 += (Int64)plArg.m_aui16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 4) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 1)];
                    l64 += (Int64)plArg.m_aui16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 2) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 2)];
                    l64 += (Int64)plArg.m_aui16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 6) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 3)];
                    l64 += (Int64)plArg.m_aui16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 1) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 4)];
                    l64 += (Int64)plArg.m_aui16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 5) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 5)];
                    l64 += (Int64)plArg.m_aui16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 3) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 6)];
                    l64 += (Int64)plArg.m_aui16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 7) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 7)];
                    break;
                  case TypData.s16:
                    l64 += (Int64)plArg.m_ai16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8)];
                    l64 += (Int64)plArg.m_ai16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 4) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 1)];
                    l64 += (Int64)plArg.m_ai16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 2) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 2)];
                    l64 += (Int64)plArg.m_ai16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 6) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 3)];
                    l64 += (Int64)plArg.m_ai16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 1) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 4)];
                    l64 += (Int64)plArg.m_ai16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 5) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 5)];
                    l64 += (Int64)plArg.m_ai16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 3) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 6)];
                    l64 += (Int64)plArg.m_ai16Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 7) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 7)];
                    break;
                  case TypData.u32:
                    l64 += (Int64)plArg.m_aui32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8)];
                    l64 += (Int64)plArg.m_aui32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 4) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 1)];
                    l64 += (Int64)plArg.m_aui32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 2) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 2)];
                    l64 += (Int64)plArg.m_aui32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 6) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 3)];
                    l64 += (Int64)plArg.m_aui32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 1) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 4)];
                    l64 += (Int64)plArg.m_aui32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 5) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 5)];
                    l64 += (Int64)plArg.m_aui32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 3) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 6)];
                    l64 += (Int64)plArg.m_aui32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 7) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 7)];
                    break;
                  case TypData.s32:
                    l64 += (Int64)plArg.m_ai32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8)];
                    l64 += (Int64)plArg.m_ai32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 4) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 1)];
                    l64 += (Int64)plArg.m_ai32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 2) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 2)];
                    l64 += (Int64)plArg.m_ai32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 6) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 3)];
                    l64 += (Int64)plArg.m_ai32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 1) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 4)];
                    l64 += (Int64)plArg.m_ai32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 5) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 5)];
                    l64 += (Int64)plArg.m_ai32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 3) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 6)];
                    l64 += (Int64)plArg.m_ai32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 7) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 7)];
                    break;
                  case TypData.u64:
                    l64 += (Int64)plArg.m_aui64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8)];
                    l64 += (Int64)plArg.m_aui64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 4) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 1)];
                    l64 += (Int64)plArg.m_aui64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 2) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 2)];
                    l64 += (Int64)plArg.m_aui64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 6) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 3)];
                    l64 += (Int64)plArg.m_aui64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 1) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 4)];
                    l64 += (Int64)plArg.m_aui64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 5) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 5)];
                    l64 += (Int64)plArg.m_aui64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 3) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 6)];
                    l64 += (Int64)plArg.m_aui64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 7) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 7)];
                    break;
                  case TypData.s64:
                    l64 += (Int64)plArg.m_ai64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8)];
                    l64 += (Int64)plArg.m_ai64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 4) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 1)];
                    l64 += (Int64)plArg.m_ai64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 2) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 2)];
                    l64 += (Int64)plArg.m_ai64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 6) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 3)];
                    l64 += (Int64)plArg.m_ai64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 1) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 4)];
                    l64 += (Int64)plArg.m_ai64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 5) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 5)];
                    l64 += (Int64)plArg.m_ai64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 3) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 6)];
                    l64 += (Int64)plArg.m_ai64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 7) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 7)];
                    break;
                  case TypData.f32:
                    l64 += (Int64)plArg.m_af32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8)];
                    l64 += (Int64)plArg.m_af32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 4) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 1)];
                    l64 += (Int64)plArg.m_af32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 2) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 2)];
                    l64 += (Int64)plArg.m_af32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 6) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 3)];
                    l64 += (Int64)plArg.m_af32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 1) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 4)];
                    l64 += (Int64)plArg.m_af32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 5) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 5)];
                    l64 += (Int64)plArg.m_af32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 3) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 6)];
                    l64 += (Int64)plArg.m_af32Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 7) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 7)];
                    break;
                  case TypData.d64:
                    l64 += (Int64)plArg.m_ad64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8)];
                    l64 += (Int64)plArg.m_ad64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 4) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 1)];
                    l64 += (Int64)plArg.m_ad64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 2) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 2)];
                    l64 += (Int64)plArg.m_ad64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 6) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 3)];
                    l64 += (Int64)plArg.m_ad64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 1) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 4)];
                    l64 += (Int64)plArg.m_ad64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 5) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 5)];
                    l64 += (Int64)plArg.m_ad64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 3) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 6)];
                    l64 += (Int64)plArg.m_ad64Img[plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * (iCol * 8 + 7) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 7)];
                    break;
                }
              }
              // Mean of the 24 samples by plain integer division, which truncates toward zero with
              // no rounding offset, unlike the shift in the other two paths. A sum of 25 gives 1,
              // and a sum of -25 gives -1.
              l64 /= iIndOffByRgb * 8;

              // Same window clamp and scale as the colour path, so the value lies in 0..65535
              // before inversion.
              if (l64 <= l64Wl0){l64 = (Int64)0;}
              else if (l64 >= l64Wl1){l64 = (Int64)65535;}
              else
              {
                l64 = ((l64 - l64Wl0) * l64Ofst + 128) >> 8;
              }
              // Here the gamma entry is a palette index rather than a brightness. When the table
              // was built at the start of the method, it came from this palette's length; a
              // caller-supplied table must contain only indexes inside aColPalArg.
              Int32 iColIndex = aiGamma[(Int32)l64 ^ iInv];
              Color col = aColPalArg[iColIndex];
              // Bytes are written from offset 0 in memory order blue, green, red, matching
              // Format24bppRgb; the palette colour's alpha is not used.
              img[iIndBmpByte + 2] = col.R;
              img[iIndBmpByte + 1] = col.G;
              img[iIndBmpByte] = col.B;
            }
          }
          Marshal.Copy(img, 0, pixelPtr, iBytesNeeded);
          #endregion
        }
        else
        {
          // Indexed path, taken in two cases. One is fewer than three samples per pixel with no
          // palette or a palette of at most 256 entries. The other is three or more samples with a
          // palette of at most 256 entries that is not the Clut.acol8Gray reference. Each output
          // pixel is one byte, the gamma-mapped value used as a palette index.
          bmpRet = new Bitmap((iSpinArg % 2 == 0) ? iWidPart : iHeiPart, (iSpinArg % 2 == 0) ? iHeiPart : iWidPart, PixelFormat.Format8bppIndexed);

#region T. Set the palette to the entries of the bitmap.
          // Bitmap.Palette returns a copy, so the entries are filled on that copy and then
          // assigned back; without the assignment the bitmap keeps its default palette.
          ColorPalette cp = bmpRet.Palette;
          // Exactly 256 entries are copied, so aColPalArg must be non-null and hold at least 256
          // colours; otherwise Array.Copy throws and the catch reports it through strErrOut.
          Array.Copy(aColPalArg, cp.Entries, 256);
          bmpRet.Palette = cp;
#endregion

          #region T. Copy the values to the bitmap.
          // The lock is taken after the palette is set and uses the indexed format, so Stride here
          // counts one byte per pixel, rounded up to a multiple of four.
          bmData = bmpRet.LockBits(new Rectangle(0, 0, bmpRet.Width, bmpRet.Height), ImageLockMode.ReadWrite, bmpRet.PixelFormat);

          iLenRowByte = bmData.Stride;
          Int32 iBytesNeeded = iLenRowByte * bmpRet.Height;
          IntPtr pixelPtr = bmData.Scan0;
          Byte[] img = new Byte[iBytesNeeded];
          // Reset once before the loops, never per block. The counter runs on across blocks and
          // rows, and each of the eight reads below advances it and takes its remainder by 3 to
          // pick a channel offset.
          iIndOffByRgb = 0;
          #region T.

          for (iRow = 0; iRow < iHeiPart; iRow++)
          {
            for (iCol = 0; iCol < iWidPart; iCol++)
            {
              // Same orientation mapping as the 24-bit paths, but at one byte per pixel, so x is
              // added without the factor 3.
              switch (iSpinMirror)
              {
                case 1: iIndBmpByte = iRow * iLenRowByte + (iWidPart - iCol - 1); break;
                case 2: iIndBmpByte = (iWidPart - iCol - 1) * iLenRowByte + iRow; break;
                case 3: iIndBmpByte = iCol * iLenRowByte + iRow; break;
                case 4: iIndBmpByte = (iHeiPart - iRow - 1) * iLenRowByte + (iWidPart - iCol - 1); break;
                case 5: iIndBmpByte = (iHeiPart - iRow - 1) * iLenRowByte + iCol; break;
                case 6: iIndBmpByte = iCol * iLenRowByte + (iHeiPart - iRow - 1); break;
                case 7: iIndBmpByte = (iWidPart - iCol - 1) * iLenRowByte + (iHeiPart - iRow - 1); break;
                default: iIndBmpByte = iRow * iLenRowByte + iCol; break;
              }

              // Each of the eight reads takes the next channel in turn, so channels are spread
              // over the block's positions rather than summed per channel. Because 8 leaves 2 when
              // divided by 3, the pattern shifts from block to block: the first block reads
              // channels 0,1,2,0,1,2,0,1, the second starts at channel 2 and the third at channel
              // 1. Row 3 is read before row 2 here, which changes only which channel those two
              // positions receive.
              switch (plArg.m_typData)
              {
                case TypData.u8:
                  l64 = (Int64)plArg.m_aui8Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8)]
                    + (Int64)plArg.m_aui8Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 4) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 1)]
                    + (Int64)plArg.m_aui8Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 6) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 3)]
                    + (Int64)plArg.m_aui8Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 2) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 2)]
                    + (Int64)plArg.m_aui8Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 1) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 4)]
                    + (Int64)plArg.m_aui8Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 5) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 5)]
                    + (Int64)plArg.m_aui8Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 3) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 6)]
                    + (Int64)plArg.m_aui8Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 7) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 7)];
                  break;
                case TypData.s8:
                  l64 = (Int64)plArg.m_ai8Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8)]
                    + (Int64)plArg.m_ai8Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 4) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 1)]
                    + (Int64)plArg.m_ai8Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 6) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 3)]
                    + (Int64)plArg.m_ai8Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 2) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 2)]
                    + (Int64)plArg.m_ai8Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 1) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 4)]
                    + (Int64)plArg.m_ai8Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 5) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 5)]
                    + (Int64)plArg.m_ai8Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 3) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 6)]
                    + (Int64)plArg.m_ai8Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 7) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 7)];
                  break;
                case TypData.u16:
                  l64 = (Int64)plArg.m_aui16Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8)]
                    + (Int64)plArg.m_aui16Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 4) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 1)]
                    + (Int64)plArg.m_aui16Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 6) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 3)]
                    + (Int64)plArg.m_aui16Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 2) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 2)]
                    + (Int64)plArg.m_aui16Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 1) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 4)]
                    + (Int64)plArg.m_aui16Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 5) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 5)]
                    + (Int64)plArg.m_aui16Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 3) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 6)]
                    + (Int64)plArg.m_aui16Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 7) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 7)];
                  break;
                case TypData.s16:
                  l64 = (Int64)plArg.m_ai16Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8)]
                    + (Int64)plArg.m_ai16Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 4) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 1)]
                    + (Int64)plArg.m_ai16Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 6) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 3)]
                    + (Int64)plArg.m_ai16Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 2) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 2)]
                    + (Int64)plArg.m_ai16Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 1) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 4)]
                    + (Int64)plArg.m_ai16Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 5) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 5)]
                    + (Int64)plArg.m_ai16Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 3) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 6)]
                    + (Int64)plArg.m_ai16Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 7) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 7)];
                  break;
                case TypData.u32:
                  l64 = (Int64)plArg.m_aui32Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8)]
                    + (Int64)plArg.m_aui32Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 4) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 1)]
                    + (Int64)plArg.m_aui32Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 6) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 3)]
                    + (Int64)plArg.m_aui32Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 2) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 2)]
                    + (Int64)plArg.m_aui32Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 1) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 4)]
                    + (Int64)plArg.m_aui32Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 5) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 5)]
                    + (Int64)plArg.m_aui32Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 3) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 6)]
                    + (Int64)plArg.m_aui32Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 7) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 7)];
                  break;
                case TypData.s32:
                  l64 = (Int64)plArg.m_ai32Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8)]
                    + (Int64)plArg.m_ai32Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 4) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 1)]
                    + (Int64)plArg.m_ai32Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 6) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 3)]
                    + (Int64)plArg.m_ai32Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 2) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 2)]
                    + (Int64)plArg.m_ai32Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 1) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 4)]
                    + (Int64)plArg.m_ai32Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 5) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 5)]
                    + (Int64)plArg.m_ai32Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 3) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 6)]
                    + (Int64)plArg.m_ai32Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 7) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 7)];
                  break;
                case TypData.u64:
                  l64 = (Int64)plArg.m_aui64Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8)]
                    + (Int64)plArg.m_aui64Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 4) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 1)]
                    + (Int64)plArg.m_aui64Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 6) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 3)]
                    + (Int64)plArg.m_aui64Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 2) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 2)]
                    + (Int64)plArg.m_aui64Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 1) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 4)]
                    + (Int64)plArg.m_aui64Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 5) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 5)]
                    + (Int64)plArg.m_aui64Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 3) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 6)]
                    + (Int64)plArg.m_aui64Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 7) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 7)];
                  break;
                case TypData.s64:
                  l64 = (Int64)plArg.m_ai64Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8)]
                    + (Int64)plArg.m_ai64Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 4) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 1)]
                    + (Int64)plArg.m_ai64Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 6) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 3)]
                    + (Int64)plArg.m_ai64Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 2) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 2)]
                    + (Int64)plArg.m_ai64Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 1) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 4)]
                    + (Int64)plArg.m_ai64Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 5) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 5)]
                    + (Int64)plArg.m_ai64Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 3) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 6)]
                    + (Int64)plArg.m_ai64Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 7) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 7)];
                  break;
                case TypData.f32:
                  l64 = (Int64)plArg.m_af32Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8)]
                    + (Int64)plArg.m_af32Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 4) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 1)]
                    + (Int64)plArg.m_af32Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 6) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 3)]
                    + (Int64)plArg.m_af32Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 2) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 2)]
                    + (Int64)plArg.m_af32Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 1) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 4)]
                    + (Int64)plArg.m_af32Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 5) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 5)]
                    + (Int64)plArg.m_af32Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 3) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 6)]
                    + (Int64)plArg.m_af32Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 7) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 7)];
                  break;
                case TypData.d64:
                  l64 = (Int64)plArg.m_ad64Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8)]
                    + (Int64)plArg.m_ad64Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 4) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 1)]
                    + (Int64)plArg.m_ad64Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 6) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 3)]
                    + (Int64)plArg.m_ad64Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 2) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 2)]
                    + (Int64)plArg.m_ad64Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 1) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 4)]
                    + (Int64)plArg.m_ad64Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 5) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 5)]
                    + (Int64)plArg.m_ad64Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 3) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 6)]
                    + (Int64)plArg.m_ad64Img[plArg.m_aiOffByRgb[iIndOffByRgb++ % 3] + plArg.m_iSmp * (iCol * 8 + 7) + plArg.m_iSmp * plArg.m_iStride * (iRow * 8 + 7)];
                  break;
                // An unknown element type does not advance the channel counter and renders the
                // block as 0.
                default:
                  l64 = (Int64)0;
                  break;
              }
              // Same rounded mean of eight values as in the colour path.
              l64 = (l64 + (Int64)4) >> 3;

              if (l64 <= l64Wl0){l64 = (Int64)0;}
              else if (l64 >= l64Wl1){l64 = (Int64)65535;}
              else{l64 = ((l64 - l64Wl0) * l64Ofst + 128) >> 8;}
              // The gamma entry, cast to Byte so that only its low eight bits remain, is stored as
              // the pixel's palette index.
              img[iIndBmpByte] = (Byte)(aiGamma[(Int32)l64 ^ iInv]);

              #endregion
            }
          }
          // Copies the filled index buffer, padding included, into the locked 8-bit bits.
          Marshal.Copy(img, 0, pixelPtr, iBytesNeeded);
          #endregion
        }

        // All three paths reach this point with the bmData from the lock taken in that path; the
        // bitmap has to be unlocked before it is returned.
        bmpRet.UnlockBits(bmData);
      }
      catch (Exception ex)
      {
        // The error text joins dcmSlice_str.calcBmpByPlane_Error, the exception message formatted
        // through dcmSlice_str._EX_MSG and the stack trace, each on its own line. The method then
        // returns null rather than rethrowing.
        strErrOut = dcmSlice_str.calcBmpByPlane_Error + "\n" + String.Format(dcmSlice_str._EX_MSG, ex.Message)
          + "\n" + ex.StackTrace + "\n";
        bmpRet = null;
      }
      // The result is null either from a null plane, with strErrOut null, or from a caught
      // failure, with strErrOut set. Otherwise it is a bitmap one eighth the plane's size in each
      // direction, rotated and mirrored as requested.
      return bmpRet;
    }

    /// <summary>
    ///	2011.07.21	Ver. 1.3.9	静的メソッド「calcBmp」の暫定的な実装
    /// </summary>
    public static Bitmap calcBmpFromPlanePart(plane plArg, Rectangle rectOrgArg, Int32 iSpinArg, Boolean isMirrorArg, Boolean isInvArg, Wlww wlwwArg, Boolean isMono1Arg, out String strErrOut)
    {
      // Passes the fixed gray palette Clut.acol8Gray and null for the next argument, with every
      // other argument unchanged, to the fuller overload; strErrOut is whatever that overload
      // reports.
      return calcBmpFromPlanePart(plArg, rectOrgArg, iSpinArg, isMirrorArg, isInvArg, wlwwArg, isMono1Arg, Clut.acol8Gray, null, out strErrOut);
    }
    #endregion
  }
}
