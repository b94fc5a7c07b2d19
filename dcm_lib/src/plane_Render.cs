/*
 * Renders a plane's pixel samples into GDI+ bitmaps for display, and reads single pixel values
 * back as numbers. Each renderer maps stored samples through a window taken from Wlww onto a
 * 0..0xffff intensity, can invert it, and passes it through a gamma table. It then writes the
 * result into a managed byte buffer laid out for the chosen rotation and mirroring, and copies
 * that buffer into the locked bitmap memory in one block. The output form depends on sample count
 * and palette: 24-bit direct colour for RGB planes with the grey palette, 24-bit palette lookup
 * for palettes over 256 entries, and 8-bit indexed otherwise. calcBmpFromPlane4 repeats these
 * paths at half size by averaging two diagonal source samples per output pixel.
 */
using System;

using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace dcm_lib {
	public partial class plane {
        /// <summary>
        /// Returns the sample at flat index iPosArg from whichever typed array matches m_typData,
        /// widened to double. The index addresses the interleaved sample array directly, so the
        /// caller must already include the channel offset and the m_iSmp scaling. An index outside
        /// the array raises the array's IndexOutOfRangeException.
        /// </summary>
        public double getD64Val(int iPosArg) {
            switch (m_typData) {
                case TypData.u8:
                    return (double)m_aui8Img[iPosArg];
                case TypData.s8:
                    return (double)m_ai8Img[iPosArg];

                case TypData.u16:
                    return (double)m_aui16Img[iPosArg];
                case TypData.s16:
                    return (double)m_ai16Img[iPosArg];

                case TypData.u32:
                    return (double)m_aui32Img[iPosArg];
                case TypData.s32:
                    return (double)m_ai32Img[iPosArg];

                case TypData.u64:
                    return (double)m_aui64Img[iPosArg];
                case TypData.s64:
                    return (double)m_ai64Img[iPosArg];

                case TypData.f32:
                    return (double)m_af32Img[iPosArg];
                case TypData.d64:
                    return m_ad64Img[iPosArg];
            }
            // Reached only when m_typData matches none of the listed types; such a plane reads as
            // all zeros.
            return 0.0;
        }

        /// <summary>
        /// Returns the value at pixel (iXArg, iYArg) after checking both coordinates against m_iWid
        /// and m_iHei. Planes with three or more samples per pixel average the channels at the
        /// first three offsets in m_aiOffByRgb; other planes read only the first offset. The result
        /// passes through dDecodeRiRs and is then cut to a whole number, so the returned double
        /// never has a fractional part.
        /// </summary>
        public double getD64ValAt(int iXArg, int iYArg) {
            if (iXArg < 0 || m_iWid <= iXArg) {
                throw new ArgumentOutOfRangeException("iXArg", "0 to iImgWidth");
            }
            if (iYArg < 0 || m_iHei <= iYArg) {
                throw new ArgumentOutOfRangeException("iYArg", "0 to iImgHeight");
            }
            double dVal = 0.0;

            // Planes with more than three samples still average only three channels; for example,
            // samples 30, 60 and 90 give 60 before decoding.
            int iLoopCount = (3 <= m_iSmp) ? 3 : 1;
            for (int iLoop = 0; iLoop < iLoopCount; iLoop++) {
                // The three-argument getD64Val takes the row before the column, which is why iYArg
                // comes ahead of iXArg here.
                dVal += getD64Val(iYArg, iXArg, m_aiOffByRgb[iLoop]);
            }
            // With a single channel the sum is already the value, so the division is skipped.
            if (1 < iLoopCount) {
                dVal /= (double)iLoopCount;
            }
            // The int cast truncates toward zero, so 12.9 becomes 12 and -12.9 becomes -12.
            int iVal = (int)dDecodeRiRs(dVal);
            return (double)iVal;
        }
        /// <summary>
        /// Gives the same number as getD64ValAt; that value is already whole, so the cast only
        /// changes the type.
        /// </summary>
        public int getI32ValAt(int iXArg, int iYArg) {
            return (int)getD64ValAt(iXArg, iYArg);
        }

        /// <summary>
        /// Identical in behaviour to getI32ValAt.
        /// </summary>
        public int getValAt(int iXArg, int iYArg) {
            return (int)getD64ValAt(iXArg, iYArg);
        }

        
        /// <summary>
        /// Convenience overload that renders with the grey palette clut.Clut.acol8Gray and a null
        /// gamma table, so the full overload builds a gamma table for that palette's length.
        /// </summary>
        public static Bitmap calcBmpFromPlane(plane plArg, int iSpinArg, bool isMirrorArg, bool isInvArg, Wlww wlwwArg
                , out string strErrOut) {
            return calcBmpFromPlane(plArg, iSpinArg, isMirrorArg, isInvArg, wlwwArg, clut.Clut.acol8Gray, null, out strErrOut);
        }
        /// <summary>To display as an image, convert plane to Bitmap.</summary>
        ///<param name="plArg">target plane</param>
        ///<param name="iSpinArg">Specify number of rotation with int. Only lower 2bit is valid.</param>
        ///<param name="isMirrorArg">mirror left and right</param>
        ///<param name="isInvArg">invert</param>
        ///<param name="wlwwArg">Specify WL,WW with Wlww class.</param>
        ///<param name="strErrOut"> error message </param>
        ///<param name="aColPalArg"> like clut.Clut.acol8Gray </param>
        ///<returns>Bitmap object</returns>
        public static Bitmap calcBmpFromPlane(plane plArg, int iSpinArg, bool isMirrorArg, bool isInvArg, Wlww wlwwArg
                , Color[] aColPalArg, int[] aiGammaArg, out string strErrOut) {
            // strErrOut stays null on success; only the catch block fills it.
            strErrOut = null;
            // A missing window throws, whereas a missing plane just returns null and leaves
            // strErrOut null.
            if (wlwwArg == null) {
                throw new ArgumentNullException("wlwwArg");
            }
            if (plArg == null) {
                return null;
            }
            // Lower window edge Wl - Ww/2, moved into the stored-sample domain by subtracting dRI
            // and dividing by dRS, then truncated to Int64. Example: with Wl 40, Ww 400, dRI -1024
            // and dRS 1, (80 - 400)/2 = -160, and -160 + 1024 gives 864.
            Int64 i64Wl = (Int64)(((wlwwArg.dWl * 2.0 - wlwwArg.dWw) / 2.0 - plArg.dRI) / plArg.dRS);
            // Upper window edge Wl + Ww/2 in the same domain; with the numbers above, (80 + 400)/2
            // = 240, and 240 + 1024 gives 1264.
            Int64 i64Wh = (Int64)(((wlwwArg.dWl * 2.0 + wlwwArg.dWw) / 2.0 - plArg.dRI) / plArg.dRS);
            // Fixed-point slope with 8 fraction bits that maps a sample's distance above i64Wl
            // onto 0..0xffff; 0xffff00 is 0xffff shifted left by 8. With dRS 1 and Ww 400 it is
            // 16776960 / 400, truncated to 41942.
            Int64 i64BitRsh24 = (Int64)((1.0 * 0xffff00) * plArg.dRS / wlwwArg.dWw);

            // Packs orientation as quarter turns times two, plus one when mirrored, giving the
            // codes 0 to 7 used by the layout switches; spin 3 with mirroring gives 7.
            int iRotMirror = ((iSpinArg % 4) * 2);
            if (isMirrorArg)
                iRotMirror++;

            // XOR with 0xffff turns a 16-bit intensity v into 0xffff - v, so 0 becomes 0xffff; XOR
            // with 0 leaves values unchanged.
            int iInv = (isInvArg ? 0xffff : 0);

            // iOffRGB serves as the channel loop counter in the direct RGB path and as the channel
            // count in the palette path, where it starts at 3.
            int iVal, iX, iY, iOffRGB = 3, iPos = 0;
            Int64 iPixVal = 0;

            int iRGBIndex;
            Color val;

            int iTmp = 0;

            // Without a supplied table, one is built for the palette length, using the grey
            // palette's length when aColPalArg is null. The table is indexed with intensities up
            // to 0xffff, so a supplied table needs at least 0x10000 entries.
            int[] aiGamma = aiGammaArg == null ? dcmSlice2.aiGamma((aColPalArg == null ? clut.Clut.acol8Gray : aColPalArg).Length) : aiGammaArg;

            try {
                // Direct 24-bit colour is used only for planes with three or more samples that get
                // no palette or the grey palette itself. The palette comparison is by reference,
                // so an equal copy of the grey palette takes one of the palette paths below
                // instead.
                if (3 <= plArg.iSmp) { // RGB
                    if (aColPalArg == null || aColPalArg == clut.Clut.acol8Gray) { // RGB 24bit
                        // Odd spin counts turn the image a quarter turn, so width and height swap:
                        // spin 1 on a 512 by 256 plane yields a 256 by 512 bitmap.
                        Bitmap bmp = new Bitmap(iSpinArg % 2 == 0 ? plArg.iWid : plArg.iHei, iSpinArg % 2 == 0 ? plArg.iHei : plArg.iWid, PixelFormat.Format24bppRgb);
                        BitmapData bmpd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);

                        // GDI+ pads each row to a multiple of four bytes, so stride can exceed
                        // width times 3. The buffer includes that padding so that one Marshal.Copy
                        // fills the whole locked area.
                        int iStride = bmpd.Stride, iSize = iStride * bmp.Height;
                        IntPtr ptrScan = bmpd.Scan0;

                        byte[] arru8Tmp = new byte[iSize];

                        for (iY = 0; iY < plArg.iHei; iY++) {
                            for (iX = 0; iX < plArg.iWid; iX++) {
                                // Destination byte offset per orientation code. 0 keeps the layout
                                // and 1 mirrors columns. 2 sends source column x to output row
                                // W-1-x, a quarter turn counterclockwise, and 3 transposes. 4
                                // turns the image half way and 5 flips the rows. 6 sends source
                                // row y to output column H-1-y, a quarter turn clockwise, and 7
                                // transposes across the other diagonal.
                                switch (iRotMirror) {
                                    case 0x01: iPos = iY * iStride + (plArg.iWid - iX - 1) * 3; break;
                                    case 0x02: iPos = (plArg.iWid - iX - 1) * iStride + iY * 3; break;
                                    case 0x03: iPos = iX * iStride + iY * 3; break;
                                    case 0x04: iPos = (plArg.iHei - iY - 1) * iStride + (plArg.iWid - iX - 1) * 3; break;
                                    case 0x05: iPos = (plArg.iHei - iY - 1) * iStride + iX * 3; break;
                                    case 0x06: iPos = iX * iStride + (plArg.iHei - iY - 1) * 3; break;
                                    case 0x07: iPos = (plArg.iWid - iX - 1) * iStride + (plArg.iHei - iY - 1) * 3; break;
                                    default: iPos = iY * iStride + iX * 3; break;
                                }
                                for (iOffRGB = 0; iOffRGB < 3; iOffRGB++) {
                                    // Samples are interleaved: pixel (x, y) starts at m_iSmp * (x
                                    // + m_iStride * y), where m_iStride counts pixels per stored
                                    // row, and m_aiOffByRgb picks the channel within that pixel.
                                    iTmp = plArg.m_aiOffByRgb[iOffRGB] + plArg.m_iSmp * (iX + plArg.m_iStride * iY);
                                    // Float and double samples are truncated toward zero by the
                                    // Int64 cast before windowing.
                                    switch (plArg.m_typData) {
                                        case TypData.u8:
                                            iPixVal = (Int64)plArg.m_aui8Img[iTmp];
                                            break;
                                        case TypData.s8:
                                            iPixVal = (Int64)plArg.m_ai8Img[iTmp];
                                            break;
                                        case TypData.u16:
                                            iPixVal = (Int64)plArg.m_aui16Img[iTmp];
                                            break;
                                        case TypData.s16:
                                            iPixVal = (Int64)plArg.m_ai16Img[iTmp];
                                            break;
                                        case TypData.u32:
                                            iPixVal = (Int64)plArg.m_aui32Img[iTmp];
                                            break;
                                        case TypData.s32:
                                            iPixVal = (Int64)plArg.m_ai32Img[iTmp];
                                            break;
                                        case TypData.u64:
                                            iPixVal = (Int64)plArg.m_aui64Img[iTmp];
                                            break;
                                        case TypData.s64:
                                            iPixVal = (Int64)plArg.m_ai64Img[iTmp];
                                            break;
                                        case TypData.f32:
                                            iPixVal = (Int64)plArg.m_af32Img[iTmp];
                                            break;
                                        case TypData.d64:
                                            iPixVal = (Int64)plArg.m_ad64Img[iTmp];
                                            break;
                                        default:
                                            iPixVal = 0;
                                            break;
                                    }
                                    // Samples at or below the low edge render as 0, and samples at
                                    // or above the high edge as 0xffff. Values in between get the
                                    // fixed-point slope, with 0x80 added so the shift by 8 rounds
                                    // to nearest. With the numbers above, sample 1064 gives ((1064
                                    // - 864) * 41942 + 128) >> 8 = 32767.
                                    if (iPixVal <= i64Wl) {
                                        iVal = 0;
                                    } else if (i64Wh <= iPixVal) {
                                        iVal = 0x0ffff;
                                    } else {
                                        iVal = (int)(((iPixVal - i64Wl) * i64BitRsh24 + 0x80) >> 8);
                                    }
                                    // GDI+ stores 24-bit pixels as blue, green, red in memory, so
                                    // channel index 0 lands in byte +2 and channel 2 in byte +0.
                                    // Each channel is windowed, inverted and gamma-mapped on its
                                    // own, and the table output is truncated to a byte.
                                    arru8Tmp[iPos + 2 - iOffRGB] = (byte)aiGamma[iVal ^ iInv];
                                }
                                
                            }
                        }
                         
                        // Pixels are composed in managed memory and copied in a single block; the
                        // bitmap is unlocked before it is returned.
                        Marshal.Copy(arru8Tmp, 0, ptrScan, iSize);
                        
                        bmp.UnlockBits(bmpd);

                        return bmp;
                    }
                }
                
                // Palettes longer than 256 entries cannot fit an 8-bit indexed bitmap, so each
                // pixel's colour is looked up here and written as 24-bit RGB. This path serves
                // planes with fewer than three samples, and RGB planes given any palette other
                // than the grey one.
                if (aColPalArg != null && 0x100 < aColPalArg.Length) { // not Indexed Color OR over 256 palette num.
                    Bitmap bmp = new Bitmap(iSpinArg % 2 == 0 ? plArg.iWid : plArg.iHei, iSpinArg % 2 == 0 ? plArg.iHei : plArg.iWid, PixelFormat.Format24bppRgb);
                    BitmapData bmpd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);

                    int iStride = bmpd.Stride, iSize = iStride * bmp.Height;
                    IntPtr ptrScan = bmpd.Scan0;

                    byte[] arru8Tmp = new byte[iSize];

                    // Number of channels to average: the plane's sample count when it is below 3,
                    // otherwise 3.
                    if (plArg.iSmp < 3)
                        iOffRGB = plArg.iSmp;

                    // Inversion here mirrors the palette index instead of the intensity: with a
                    // 1024-entry palette, a gamma output of 100 becomes index 923.
                    iInv = (isInvArg ? (aColPalArg.Length - 1) : 0);

                    for (iY = 0; iY < plArg.iHei; iY++) {
                        for (iX = 0; iX < plArg.iWid; iX++) {
                            switch (iRotMirror) {
                                case 0x01: iPos = iY * iStride + (plArg.iWid - iX - 1) * 3; break;
                                case 0x02: iPos = (plArg.iWid - iX - 1) * iStride + iY * 3; break;
                                case 0x03: iPos = iX * iStride + iY * 3; break;
                                case 0x04: iPos = (plArg.iHei - iY - 1) * iStride + (plArg.iWid - iX - 1) * 3; break;
                                case 0x05: iPos = (plArg.iHei - iY - 1) * iStride + iX * 3; break;
                                case 0x06: iPos = iX * iStride + (plArg.iHei - iY - 1) * 3; break;
                                case 0x07: iPos = (plArg.iWid - iX - 1) * iStride + (plArg.iHei - iY - 1) * 3; break;
                                default: iPos = iY * iStride + iX * 3; break;
                            }

                            // Channel samples are summed in Int64 and then divided by the channel
                            // count with truncation toward zero; RGB 10, 20 and 31 give 61 / 3 =
                            // 20.
                            iPixVal = 0;
                            for (int iOffsetChannel = 0; iOffsetChannel < iOffRGB; iOffsetChannel++) {
                                iTmp = plArg.m_aiOffByRgb[iOffsetChannel] + plArg.m_iSmp * (iX + plArg.m_iStride * iY);
                                switch (plArg.m_typData) {
                                    case TypData.u8:
                                        iPixVal += (Int64)plArg.m_aui8Img[iTmp];
                                        break;
                                    case TypData.s8:
                                        iPixVal += (Int64)plArg.m_ai8Img[iTmp];
                                        break;
                                    case TypData.u16:
                                        iPixVal += (Int64)plArg.m_aui16Img[iTmp];
                                        break;
                                    case TypData.s16:
                                        iPixVal += (Int64)plArg.m_ai16Img[iTmp];
                                        break;
                                    case TypData.u32:
                                        iPixVal += (Int64)plArg.m_aui32Img[iTmp];
                                        break;
                                    case TypData.s32:
                                        iPixVal += (Int64)plArg.m_ai32Img[iTmp];
                                        break;
                                    case TypData.u64:
                                        iPixVal += (Int64)plArg.m_aui64Img[iTmp];
                                        break;
                                    case TypData.s64:
                                        iPixVal += (Int64)plArg.m_ai64Img[iTmp];
                                        break;
                                    case TypData.f32:
                                        iPixVal += (Int64)plArg.m_af32Img[iTmp];
                                        break;
                                    case TypData.d64:
                                        iPixVal += (Int64)plArg.m_ad64Img[iTmp];
                                        break;
                                }
                            }
                            iPixVal /= iOffRGB;

                            if (iPixVal <= i64Wl) {
                                iVal = 0;
                            } else if (i64Wh <= iPixVal) {
                                iVal = 0x0ffff;
                            } else {
                                iVal = (int)(((iPixVal - i64Wl) * i64BitRsh24 + 0x80) >> 8);
                            }

                            // The gamma output is used directly as a palette index, so the table's
                            // values must stay below aColPalArg.Length.
                            iRGBIndex = isInvArg ? iInv - aiGamma[iVal] : aiGamma[iVal];
                            val = aColPalArg[iRGBIndex];
                            
                            arru8Tmp[iPos + 2] = val.R;
                            arru8Tmp[iPos + 1] = val.G;
                            arru8Tmp[iPos] = val.B;
                        }
                    }

                    Marshal.Copy(arru8Tmp, 0, ptrScan, iSize);
                    bmp.UnlockBits(bmpd);
                    return bmp;
                } else { // Indexed Color
                    Bitmap bmp = new Bitmap(iSpinArg % 2 == 0 ? plArg.iWid : plArg.iHei, iSpinArg % 2 == 0 ? plArg.iHei : plArg.iWid, PixelFormat.Format8bppIndexed);
                    // Bitmap.Palette returns a copy, so the edited palette must be assigned back
                    // to take effect. Array.Copy needs at least 0x100 entries in aColPalArg and
                    // throws otherwise. A null aColPalArg also reaches this branch and throws
                    // there. Both end in the catch, which returns null with strErrOut set.
                    ColorPalette pal = bmp.Palette;
                    Array.Copy(aColPalArg, pal.Entries, 0x100);
                    bmp.Palette = pal;
                    
                    BitmapData bmpd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);

                    int iStride = bmpd.Stride, iSize = iStride * bmp.Height, iOffR = 0;
                    IntPtr ptrScan = bmpd.Scan0;

                    byte[] arru8Tmp = new byte[iSize];

                    for (iY = 0; iY < plArg.iHei; iY++) {
                        for (iX = 0; iX < plArg.iWid; iX++) {
                            // Same orientation codes as in the RGB path, with one byte per pixel
                            // instead of three.
                            switch (iRotMirror) {
                                case 0x01: iPos = iY * iStride + plArg.iWid - iX -1; break;
                                case 0x02: iPos = (plArg.iWid - iX - 1) * iStride + iY; break;
                                case 0x03: iPos = iX * iStride + iY; break;
                                case 0x04: iPos = (plArg.iHei - iY - 1) * iStride + plArg.iWid - iX -1; break;
                                case 0x05: iPos = (plArg.iHei - iY - 1) * iStride + iX; break;
                                case 0x06: iPos = iX * iStride + plArg.iHei - iY - 1; break;
                                case 0x07: iPos = (plArg.iWid - iX - 1) * iStride + plArg.iHei - iY - 1; break;
                                default: iPos = iY * iStride + iX; break;
                            }
                            
                            // Offset of the first channel of pixel (x, y); for planes with fewer
                            // than three samples, this is the only sample read.
                            iOffR = plArg.m_aiOffByRgb[0] + plArg.m_iSmp * (iX + plArg.m_iStride * iY);

                            switch (plArg.m_typData) {
                                case TypData.u8:
                                    iPixVal = (Int64)plArg.m_aui8Img[iOffR];
                                    break;
                                case TypData.s8:
                                    iPixVal = (Int64)plArg.m_ai8Img[iOffR];
                                    break;
                                case TypData.u16:
                                    iPixVal = (Int64)plArg.m_aui16Img[iOffR];
                                    break;
                                case TypData.s16:
                                    iPixVal = (Int64)plArg.m_ai16Img[iOffR];
                                    break;
                                case TypData.u32:
                                    iPixVal = (Int64)plArg.m_aui32Img[iOffR];
                                    break;
                                case TypData.s32:
                                    iPixVal = (Int64)plArg.m_ai32Img[iOffR];
                                    break;
                                case TypData.u64:
                                    iPixVal = (Int64)plArg.m_aui64Img[iOffR];
                                    break;
                                case TypData.s64:
                                    iPixVal = (Int64)plArg.m_ai64Img[iOffR];
                                    break;
                                case TypData.f32:
                                    iPixVal = (Int64)plArg.m_af32Img[iOffR];
                                    break;
                                case TypData.d64:
                                    iPixVal = (Int64)plArg.m_ad64Img[iOffR];
                                    break;
                                default:
                                    iPixVal = 0;
                                    break;
                            }
                            // For planes with three or more samples, the single read above is
                            // replaced by the mean of three channels. Each is read through
                            // getD64Val at the pixel base plus that channel's offset, and the
                            // Int64 casts and the integer division truncate the result.
                            if (3 <= plArg.iSmp) {
                                iPixVal = 0;
                                for (int iC = 0; iC < 3; iC++) {
                                    iPixVal += (Int64)plArg.getD64Val(iOffR - plArg.m_aiOffByRgb[0] + plArg.m_aiOffByRgb[iC]);
                                }
                                iPixVal /= 3;
                            }

                            if (iPixVal <= i64Wl) {
                                iVal = 0;
                            } else if (i64Wh <= iPixVal) {
                                iVal = 0x0ffff;
                            } else {
                                iVal = (int)(((iPixVal - i64Wl) * i64BitRsh24 + 0x80) >> 8);
                            }

                            // Intensity is inverted by XOR before the gamma lookup, and the table
                            // output is truncated to the byte that indexes the 256-entry palette.
                            arru8Tmp[iPos] = (byte)aiGamma[iVal^iInv];
                        }
                    }
                    Marshal.Copy(arru8Tmp, 0, ptrScan, iSize);
                    bmp.UnlockBits(bmpd);
                    return bmp;
                }
            }
            catch (Exception ex) {
                // Any failure while building the bitmap, such as an out-of-range index or a short
                // palette, becomes a message holding the exception text and stack trace. The
                // method then returns null instead of throwing.
                strErrOut = dcmSlice_str.calcBmpByPlane_Error + "\n" + string.Format(dcmSlice_str._EX_MSG, ex.Message) + "\n" + ex.StackTrace + "\n";
            }
            return null;
        }

        /// <summary>
        /// Half-size counterpart of the short calcBmpFromPlane overload, rendering with the grey
        /// palette and a null gamma table.
        /// </summary>
        public static Bitmap calcBmpFromPlane4(plane plArg, int iSpinArg, bool isMirrorArg, bool isInvArg, Wlww wlwwArg
                , out string strErrOut) {
            return calcBmpFromPlane4(plArg, iSpinArg, isMirrorArg, isInvArg, wlwwArg, clut.Clut.acol8Gray, null, out strErrOut);
        }
        /// <summary>
        /// Renders the plane at half width and half height, with the same windowing, inversion,
        /// gamma, orientation and output-format choices as calcBmpFromPlane. Each output pixel (x,
        /// y) comes from only two source samples, (2x, 2y) and (2x+1, 2y+1), not from the full 2 by
        /// 2 block.
        /// </summary>
        public static Bitmap calcBmpFromPlane4(plane plArg, int iSpinArg, bool isMirrorArg, bool isInvArg, Wlww wlwwArg
                , Color[] aColPalArg, int[] aiGammaArg, out string strErrOut) {
            strErrOut = null;
            if (wlwwArg == null) {
                throw new ArgumentNullException("wlwwArg");
            }
            if (plArg == null) {
                return null;
            }
            // Odd sizes drop the last column or row, so a width of 513 gives 256. A 1-pixel
            // dimension gives 0; the Bitmap constructor then throws inside the try, and the call
            // returns null with strErrOut set.
            int iOutWid = (plArg.iWid - plArg.iWid % 2) / 2;
            int iOutHei = (plArg.iHei - plArg.iHei % 2) / 2;
            Int64 i64Wl = (Int64)(((wlwwArg.dWl * 2.0 - wlwwArg.dWw) / 2.0 - plArg.dRI) / plArg.dRS);
            Int64 i64Wh = (Int64)(((wlwwArg.dWl * 2.0 + wlwwArg.dWw) / 2.0 - plArg.dRI) / plArg.dRS);
            Int64 i64BitRsh24 = (Int64)((1.0 * 0xffff00) * plArg.dRS / wlwwArg.dWw);

            int iRotMirror = ((iSpinArg % 4) * 2);
            if (isMirrorArg)
                iRotMirror++;

            int iInv = (isInvArg ? 0xffff : 0);

            int iVal, iX, iY, iOffRGB = 3, iPos = 0;
            Int64 iPixVal = 0;

            int iRGBIndex;
            Color val;
            int iSum = 0;
            int[] aiGamma = aiGammaArg == null ? dcmSlice2.aiGamma((aColPalArg == null ? clut.Clut.acol8Gray : aColPalArg).Length) : aiGammaArg;

            int iTmp = 0, iTmp2 = 0;

            try {
                if (3 <= plArg.iSmp) { // RGB
                    if (aColPalArg == null || aColPalArg == clut.Clut.acol8Gray) { // RGB 24bit
                        // Quarter-turn spins swap the half-size width and height.
                        Bitmap bmp = new Bitmap(iSpinArg % 2 == 0 ? iOutWid : iOutHei, iSpinArg % 2 == 0 ? iOutHei : iOutWid, PixelFormat.Format24bppRgb);
                        BitmapData bmpd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);

                        int iStride = bmpd.Stride, iSize = iStride * bmp.Height;
                        IntPtr ptrScan = bmpd.Scan0;

                        byte[] arru8Tmp = new byte[iSize];

                        for (iY = 0; iY < iOutHei; iY++) {
                            for (iX = 0; iX < iOutWid; iX++) {
                                // Orientation codes as in calcBmpFromPlane, worked out against the
                                // half-size dimensions.
                                switch (iRotMirror) {
                                    case 0x01: iPos = iY * iStride + (iOutWid - iX - 1) * 3; break;
                                    case 0x02: iPos = (iOutWid - iX - 1) * iStride + iY * 3; break;
                                    case 0x03: iPos = iX * iStride + iY * 3; break;
                                    case 0x04: iPos = (iOutHei - iY - 1) * iStride + (iOutWid - iX - 1) * 3; break;
                                    case 0x05: iPos = (iOutHei - iY - 1) * iStride + iX * 3; break;
                                    case 0x06: iPos = iX * iStride + (iOutHei - iY - 1) * 3; break;
                                    case 0x07: iPos = (iOutWid - iX - 1) * iStride + (iOutHei - iY - 1) * 3; break;
                                    default: iPos = iY * iStride + iX * 3; break;
                                }
                                for (iOffRGB = 0; iOffRGB < 3; iOffRGB++) {
                                    // iTmp is the top-left sample of the output pixel's 2 by 2
                                    // source block, and iTmp2 is the bottom-right one, both for
                                    // the same channel.
                                    iTmp = plArg.m_aiOffByRgb[iOffRGB] + plArg.m_iSmp * iX * 2 + plArg.m_iSmp * plArg.m_iStride * iY * 2;
                                    iTmp2 = plArg.m_aiOffByRgb[iOffRGB] + plArg.m_iSmp * (iX * 2 + 1) + plArg.m_iSmp * plArg.m_iStride * (iY * 2 + 1);
                                    switch (plArg.m_typData) {
                                        case TypData.u8:
                                            iPixVal = (Int64)(plArg.m_aui8Img[iTmp]);
                                            iPixVal += (Int64)plArg.m_aui8Img[iTmp2];
                                            break;
                                        case TypData.s8:
                                            iPixVal = (Int64)plArg.m_ai8Img[iTmp];
                                            iPixVal += (Int64)plArg.m_ai8Img[iTmp2];
                                            break;
                                        case TypData.u16:
                                            iPixVal = (Int64)plArg.m_aui16Img[iTmp];
                                            iPixVal += (Int64)plArg.m_aui16Img[iTmp2];
                                            break;
                                        case TypData.s16:
                                            iPixVal = (Int64)plArg.m_ai16Img[iTmp];
                                            iPixVal += (Int64)plArg.m_ai16Img[iTmp2];
                                            break;
                                        case TypData.u32:
                                            iPixVal = (Int64)plArg.m_aui32Img[iTmp];
                                            iPixVal += (Int64)plArg.m_aui32Img[iTmp2];
                                            break;
                                        case TypData.s32:
                                            iPixVal = (Int64)plArg.m_ai32Img[iTmp];
                                            iPixVal += (Int64)plArg.m_ai32Img[iTmp2];
                                            break;
                                        case TypData.u64:
                                            iPixVal = (Int64)plArg.m_aui64Img[iTmp];
                                            iPixVal += (Int64)plArg.m_aui64Img[iTmp2];
                                            break;
                                        case TypData.s64:
                                            iPixVal = (Int64)plArg.m_ai64Img[iTmp];
                                            iPixVal += (Int64)plArg.m_ai64Img[iTmp2];
                                            break;
                                        case TypData.f32:
                                            iPixVal = (Int64)plArg.m_af32Img[iTmp];
                                            iPixVal += (Int64)plArg.m_af32Img[iTmp2];
                                            break;
                                        case TypData.d64:
                                            iPixVal = (Int64)plArg.m_ad64Img[iTmp];
                                            iPixVal += (Int64)plArg.m_ad64Img[iTmp2];
                                            break;
                                        default:
                                            iPixVal = 0;
                                            break;
                                    }
                                    // Adding 1 before the shift rounds the pair's mean half up:
                                    // 100 and 103 sum to 203, and 204 >> 1 = 102. For negative
                                    // sums the arithmetic shift rounds toward negative infinity.
                                    iPixVal++;
                                    iPixVal >>= 1;

                                    // Same clamp and rounded fixed-point scaling as in the
                                    // full-size renderer, applied to the pair's mean.
                                    if (iPixVal <= i64Wl) {
                                        iVal = 0;
                                    } else if (i64Wh <= iPixVal) {
                                        iVal = 0x0ffff;
                                    } else {
                                        iVal = (int)(((iPixVal - i64Wl) * i64BitRsh24 + 0x80) >> 8);
                                    }
                                    // Blue-green-red memory order again, so channel 0 goes to byte
                                    // +2.
                                    arru8Tmp[iPos + 2 - iOffRGB] = (byte)aiGamma[iVal ^ iInv];
                                }
                            }
                        }

                        Marshal.Copy(arru8Tmp, 0, ptrScan, iSize);

                        bmp.UnlockBits(bmpd);
                        return bmp;
                    }
                }
                
                // Same palette lookup as in calcBmpFromPlane, but fed by both diagonal samples of
                // every averaged channel.
                if(aColPalArg!=null && 0x100<aColPalArg.Length) { // not Indexed Color OR over 256 palette num.
                    Bitmap bmp = new Bitmap(iSpinArg % 2 == 0 ? iOutWid : iOutHei, iSpinArg % 2 == 0 ? iOutHei : iOutWid, PixelFormat.Format24bppRgb);
                    BitmapData bmpd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);

                    int iStride = bmpd.Stride, iSize = iStride * bmp.Height;
                    IntPtr ptrScan = bmpd.Scan0;

                    byte[] arru8Tmp = new byte[iSize];

                    if (plArg.iSmp < 3)
                        iOffRGB = plArg.iSmp;

                    // As in the full-size palette path, inversion mirrors the palette index around
                    // aColPalArg.Length - 1.
                    iInv = (isInvArg ? (aColPalArg.Length - 1) : 0);

                    for (iY = 0; iY < iOutHei; iY++) {
                        for (iX = 0; iX < iOutWid; iX++) {
                            switch (iRotMirror) {
                                case 0x01: iPos = iY * iStride + (iOutWid - iX - 1) * 3; break;
                                case 0x02: iPos = (iOutWid - iX - 1) * iStride + iY * 3; break;
                                case 0x03: iPos = iX * iStride + iY * 3; break;
                                case 0x04: iPos = (iOutHei - iY - 1) * iStride + (iOutWid - iX - 1) * 3; break;
                                case 0x05: iPos = (iOutHei - iY - 1) * iStride + iX * 3; break;
                                case 0x06: iPos = iX * iStride + (iOutHei - iY - 1) * 3; break;
                                case 0x07: iPos = (iOutWid - iX - 1) * iStride + (iOutHei - iY - 1) * 3; break;
                                default: iPos = iY * iStride + iX * 3; break;
                            }

                            iPixVal = 0;
                            for (int iLoop = 0; iLoop < iOffRGB; iLoop++) {
                                iTmp = plArg.m_aiOffByRgb[iLoop] + plArg.m_iSmp * iX * 2 + plArg.m_iSmp * plArg.m_iStride * iY * 2;
                                iTmp2 = plArg.m_aiOffByRgb[iLoop] + plArg.m_iSmp * (iX * 2 + 1) + plArg.m_iSmp * plArg.m_iStride * (iY * 2 + 1);
                                switch (plArg.m_typData) {
                                    case TypData.u8:
                                        iPixVal += (Int64)plArg.m_aui8Img[iTmp];
                                        iPixVal += (Int64)plArg.m_aui8Img[iTmp2];
                                        break;
                                    case TypData.s8:
                                        iPixVal += (Int64)plArg.m_ai8Img[iTmp];
                                        iPixVal += (Int64)plArg.m_ai8Img[iTmp2];
                                        break;
                                    case TypData.u16:
                                        iPixVal += (Int64)plArg.m_aui16Img[iTmp];
                                        iPixVal += (Int64)plArg.m_aui16Img[iTmp2];
                                        break;
                                    case TypData.s16:
                                        iPixVal += (Int64)plArg.m_ai16Img[iTmp];
                                        iPixVal += (Int64)plArg.m_ai16Img[iTmp2];
                                        break;
                                    case TypData.u32:
                                        iPixVal += (Int64)plArg.m_aui32Img[iTmp];
                                        iPixVal += (Int64)plArg.m_aui32Img[iTmp2];
                                        break;
                                    case TypData.s32:
                                        iPixVal += (Int64)plArg.m_ai32Img[iTmp];
                                        iPixVal += (Int64)plArg.m_ai32Img[iTmp2];
                                        break;
                                    case TypData.u64:
                                        iPixVal += (Int64)plArg.m_aui64Img[iTmp];
                                        iPixVal += (Int64)plArg.m_aui64Img[iTmp2];
                                        break;
                                    case TypData.s64:
                                        iPixVal += (Int64)plArg.m_ai64Img[iTmp];
                                        iPixVal += (Int64)plArg.m_ai64Img[iTmp2];
                                        break;
                                    case TypData.f32:
                                        iPixVal += (Int64)plArg.m_af32Img[iTmp];
                                        iPixVal += (Int64)plArg.m_af32Img[iTmp2];
                                        break;
                                    case TypData.d64:
                                        iPixVal += (Int64)plArg.m_ad64Img[iTmp];
                                        iPixVal += (Int64)plArg.m_ad64Img[iTmp2];
                                        break;
                                }
                            }
                            // Divides by twice the channel count with truncation and no rounding
                            // term, unlike the other half-size paths; three channel pairs summing
                            // to 605 give 605 / 6 = 100.
                            iPixVal /= iOffRGB * 2;

                            if (iPixVal <= i64Wl) {
                                iVal = 0;
                            } else if (i64Wh <= iPixVal) {
                                iVal = 0x0ffff;
                            } else {
                                iVal = (int)(((iPixVal - i64Wl) * i64BitRsh24 + 0x80) >> 8);
                            }

                            iRGBIndex = isInvArg ? iInv - aiGamma[iVal] : aiGamma[iVal];
                            val = aColPalArg[iRGBIndex];
                            arru8Tmp[iPos + 2] = val.R;
                            arru8Tmp[iPos + 1] = val.G;
                            arru8Tmp[iPos] = val.B;

                        }
                    }

                    Marshal.Copy(arru8Tmp, 0, ptrScan, iSize);
                    bmp.UnlockBits(bmpd);
                    return bmp;
                } else { // Indexed Color
                    Bitmap bmp = new Bitmap(iSpinArg % 2 == 0 ? iOutWid : iOutHei, iSpinArg % 2 == 0 ? iOutHei : iOutWid, PixelFormat.Format8bppIndexed);
                    ColorPalette pal = bmp.Palette;
                    Array.Copy(aColPalArg, pal.Entries, 0x100);
                    bmp.Palette = pal;

                    BitmapData bmpd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);

                    int iStride = bmpd.Stride, iSize = iStride * bmp.Height;
                    IntPtr ptrScan = bmpd.Scan0;

                    byte[] arru8Tmp = new byte[iSize];

                    iSum = 0;
                    for (iY = 0; iY < iOutHei; iY++) {
                        for (iX = 0; iX < iOutWid; iX++) {
                            switch (iRotMirror) {
                                case 0x01: iPos = iY * iStride + iOutWid - iX -1; break;
                                case 0x02: iPos = (iOutWid - iX - 1) * iStride + iY; break;
                                case 0x03: iPos = iX * iStride + iY; break;
                                case 0x04: iPos = (iOutHei - iY - 1) * iStride + iOutWid - iX -1; break;
                                case 0x05: iPos = (iOutHei - iY - 1) * iStride + iX; break;
                                case 0x06: iPos = iX * iStride + iOutHei - iY - 1; break;
                                case 0x07: iPos = (iOutWid - iX - 1) * iStride + iOutHei - iY - 1; break;
                                default: iPos = iY * iStride + iX; break;
                            }

                            // Channel-0 samples at the two diagonal corners of the source block;
                            // for planes with fewer than three samples, these are the only samples
                            // read.
                            iTmp = plArg.m_aiOffByRgb[0] + plArg.m_iSmp * iX * 2 + plArg.m_iSmp * plArg.m_iStride * iY * 2;
                            iTmp2 = plArg.m_aiOffByRgb[0] + plArg.m_iSmp * (iX * 2 + 1) + plArg.m_iSmp * plArg.m_iStride * (iY * 2 + 1);
                            switch (plArg.m_typData) {
                                case TypData.u8:
                                    iPixVal = (Int64)plArg.m_aui8Img[iTmp];
                                    iPixVal += (Int64)plArg.m_aui8Img[iTmp2];
                                    break;
                                case TypData.s8:
                                    iPixVal = (Int64)plArg.m_ai8Img[iTmp];
                                    iPixVal += (Int64)plArg.m_ai8Img[iTmp2];
                                    break;
                                case TypData.u16:
                                    iPixVal = (Int64)plArg.m_aui16Img[iTmp];
                                    iPixVal += (Int64)plArg.m_aui16Img[iTmp2];
                                    break;
                                case TypData.s16:
                                    iPixVal = (Int64)plArg.m_ai16Img[iTmp];
                                    iPixVal += (Int64)plArg.m_ai16Img[iTmp2];
                                    break;
                                case TypData.u32:
                                    iPixVal = (Int64)plArg.m_aui32Img[iTmp];
                                    iPixVal += (Int64)plArg.m_aui32Img[iTmp2];
                                    break;
                                case TypData.s32:
                                    iPixVal = (Int64)plArg.m_ai32Img[iTmp];
                                    iPixVal += (Int64)plArg.m_ai32Img[iTmp2];
                                    break;
                                case TypData.u64:
                                    iPixVal = (Int64)plArg.m_aui64Img[iTmp];
                                    iPixVal += (Int64)plArg.m_aui64Img[iTmp2];
                                    break;
                                case TypData.s64:
                                    iPixVal = (Int64)plArg.m_ai64Img[iTmp];
                                    iPixVal += (Int64)plArg.m_ai64Img[iTmp2];
                                    break;
                                case TypData.f32:
                                    iPixVal = (Int64)plArg.m_af32Img[iTmp];
                                    iPixVal += (Int64)plArg.m_af32Img[iTmp2];
                                    break;
                                case TypData.d64:
                                    iPixVal = (Int64)plArg.m_ad64Img[iTmp];
                                    iPixVal += (Int64)plArg.m_ad64Img[iTmp2];
                                    break;
                                default:
                                    iPixVal = 0;
                                    break;
                            }
                            // RGB planes replace the pair with the sum of three channels at both
                            // corners, divided by 3. That leaves twice the per-sample mean, so the
                            // shift below still halves it. For example, six samples 100 to 105 sum
                            // to 615, giving 205, and then (205 + 1) >> 1 = 103.
                            if (3 <= plArg.iSmp) {
                                iPixVal = 0;
                                for (int iC = 0; iC < 3; iC++) {
                                    iPixVal += (Int64)plArg.getD64Val(iTmp - plArg.m_aiOffByRgb[0] + plArg.m_aiOffByRgb[iC]);
                                    iPixVal += (Int64)plArg.getD64Val(iTmp2 - plArg.m_aiOffByRgb[0] + plArg.m_aiOffByRgb[iC]);
                                }
                                iPixVal /= 3;
                            }

                            // Rounds the two-sample mean half up before windowing.
                            iPixVal++;
                            iPixVal >>= 1;

                            if (iPixVal <= i64Wl) {
                                iVal = 0;
                            } else if (i64Wh <= iPixVal) {
                                iVal = 0x0ffff;
                            } else {
                                iVal = (int)(((iPixVal - i64Wl) * i64BitRsh24 + 0x80) >> 8);
                            }

                            // XOR inversion, gamma lookup and byte truncation work as in the
                            // full-size indexed path.
                            arru8Tmp[iPos] = (byte)aiGamma[iVal^iInv];
                        }
                    }
                    Marshal.Copy(arru8Tmp, 0, ptrScan, iSize);
                    bmp.UnlockBits(bmpd);
                    return bmp;
                }
            }
            catch (Exception ex) {
                // Any exception becomes an error message with the exception text and stack trace,
                // and the method returns null.
                strErrOut = dcmSlice_str.calcBmpByPlane_Error + "\n" + string.Format(dcmSlice_str._EX_MSG, ex.Message) + "\n" + ex.StackTrace + "\n";
            }
            return null;
        }

        /// <summary>
        /// Convenience overload that forwards to the calcBmpFromPlane16 overload taking a palette
        /// and gamma table, passing the grey palette and a null gamma table.
        /// </summary>
        public static Bitmap calcBmpFromPlane16(plane plArg, int iSpinArg, bool isMirrorArg, bool isInvArg, Wlww wlwwArg
                , out string strErrOut) {
            return calcBmpFromPlane16(plArg, iSpinArg, isMirrorArg, isInvArg, wlwwArg, clut.Clut.acol8Gray, null, out strErrOut);
        }
    }
}
