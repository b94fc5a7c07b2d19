/*
 * Builds a GDI+ bitmap at a quarter of a plane's width and height by averaging four raw samples
 * from each 4×4 block. Each average is mapped through a window level/width expressed in stored
 * units, optionally inverted, passed through a 16-bit-indexed gamma table, and written in one of
 * eight rotate/mirror orientations. The output path depends on the sample count and palette: a
 * per-channel 24bpp image when the plane has more than two samples and the palette is gray or
 * absent, a palette-coloured 24bpp image when the palette has more than 256 entries, and an 8bpp
 * indexed image otherwise. Exceptions inside rendering come back as a null bitmap with a message
 * in strErrOut. A shorter overload forwards to calcBmpFromPlane64 with the gray palette and no
 * gamma table.
 */
using System;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FreeImageAPI;

namespace dcm_lib
{
    public partial class plane //Plane as one of the Lower Multiframes(HiDef)
    {
        /// <summary>
        /// Returns null with strErrOut still null when plArg is null, and throws when wlwwArg is
        /// null. The output is iWid/4 by iHei/4 pixels, with width and height swapped when iSpinArg
        /// is odd. Any exception raised while rendering is caught, so the caller gets null plus a
        /// message instead.
        /// </summary>
        public static Bitmap calcBmpFromPlane16(plane plArg, int iSpinArg, bool isMirrorArg, bool isInvArg, Wlww wlwwArg, Color[] aColPalArg, int[] aiGammaArg, out string strErrOut)
        {
            // Cleared first so that both the success path and the null-plane return report no
            // error.
            strErrOut = null;
            if (wlwwArg == null)
                throw new ArgumentNullException(nameof(wlwwArg));
            if (plArg == null)
                return null;

            // Integer quarter sizes; leftover columns and rows are dropped (iWid 514 gives iWid4
            // 128, so the last 2 columns are never read). A plane narrower or shorter than 4 gives
            // a zero dimension, which the Bitmap constructor rejects inside the try.
            int iWid = plArg.iWid, iWid4 = (iWid - iWid % 4) / 4,
                iHei = plArg.iHei, iHei4 = (iHei - iHei % 4) / 4;
            // The window bounds (centre ± width/2) are turned back into stored sample units with
            // (value − dRI) / dRS, so pixels can be compared without rescaling each one. Example:
            // dWl 40, dWw 400, dRI −1024, dRS 1 gives lWlMin 864 and lWlMax 1264.
            long lWlMin = (long)(((wlwwArg.dWl * 2 - wlwwArg.dWw) / 2 - plArg.dRI) / plArg.dRS),
                 lWlMax = (long)(((wlwwArg.dWl * 2 + wlwwArg.dWw) / 2 - plArg.dRI) / plArg.dRS),
                 lWwRate = (long)((0xFFFF * 0x0100) * plArg.dRS / wlwwArg.dWw);
            // Packs orientation into 0..7: twice the quarter-turn count plus 1 when mirrored. For
            // a negative iSpinArg, % yields a negative value, so the switches fall to their
            // default case.
            int iMove = ((iSpinArg % 4) * 2) + (isMirrorArg ? 1 : 0);
            // XOR with 65535 flips a 0..65535 index end for end (0 becomes 65535), which inverts
            // the grey scale before the gamma lookup; XOR with 0 leaves it unchanged.
            int iWl65535 = isInvArg ? 65535 : 0;
            int iXXX, iHei4_iYYY4, iOffRgb;
            // Number of channel offsets averaged together in the >256-entry palette path.
            int iDoOverRGB = 3;
            long lSum = 0;
            long lSumOrg;
            int iGamma;
            int offReg0, offReg2, offReg1, offReg3;
            Color col;
            // When no gamma table is passed, one is built for the length of the palette in use
            // (the gray palette when aColPalArg is null). Its entries are later cast to a byte or
            // used as a palette index, and every windowed value from 0 to 65535 indexes into it.
            int[] aiGamma = aiGammaArg == null ? dcmSlice2.aiGamma((aColPalArg == null ? clut.Clut.acol8Gray : aColPalArg).Length) : aiGammaArg;
            try
            {
                Bitmap bmp;
                BitmapData bmd;
                IntPtr bmp_top;
                int bmp_stride, bmp_size;
                // Colour path: more than two samples per pixel and no palette, or the shared gray
                // palette by reference. Each channel is windowed on its own, and the palette is
                // not applied.
                if ((2 < plArg.iSmp) && ((aColPalArg == null) || (clut.Clut.acol8Gray == aColPalArg)))
                {
                    // Odd spins are quarter turns, so the output swaps width and height.
                    bmp = new Bitmap(iSpinArg % 2 == 0 ? iWid4 : iHei4, iSpinArg % 2 == 0 ? iHei4 : iWid4, PixelFormat.Format24bppRgb);
                    bmd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
                    bmp_stride = bmd.Stride;
                    // GDI+ pads Stride to a multiple of 4 bytes; the managed buffer covers the
                    // padding too and leaves it zero.
                    bmp_size = bmp_stride * bmp.Height;
                    bmp_top = bmd.Scan0;
                    byte[] aui8Img = new byte[bmp_size];
                    // iXXX and iHei4_iYYY4 index the reduced source grid; the switch below places
                    // each reduced pixel in the destination.
                    for (iHei4_iYYY4 = 0; iHei4_iYYY4 < iHei4; ++iHei4_iYYY4)
                    for (iXXX = 0; iXXX < iWid4; ++iXXX)
                    {
                        // Destination offset per orientation, three bytes per pixel: 1 flips
                        // columns, 2 sends source top-right to destination top-left, 3 swaps rows
                        // and columns, 4 flips both axes, 5 flips rows only, 6 sends source
                        // top-left to destination top-right, 7 swaps and flips both, and default
                        // copies straight across.
                        switch (iMove)
                        {
                            case 0x1: iOffRgb = iHei4_iYYY4 * bmp_stride + (iWid4 - iXXX - 1) * 3;
                                break;
                            case 0x2: iOffRgb = (iWid4 - iXXX - 1) * bmp_stride + iHei4_iYYY4 * 3;
                                break;
                            case 0x3: iOffRgb = iXXX * bmp_stride + iHei4_iYYY4 * 3;
                                break;
                            case 0x4: iOffRgb = (iHei4 - iHei4_iYYY4 - 1) * bmp_stride + (iWid4 - iXXX - 1) * 3;
                                break;
                            case 0x5: iOffRgb = (iHei4 - iHei4_iYYY4 - 1) * bmp_stride + iXXX * 3;
                                break;
                            case 0x6: iOffRgb = iXXX * bmp_stride + (iHei4 - iHei4_iYYY4 - 1) * 3;
                                break;
                            case 0x7: iOffRgb = (iWid4 - iXXX - 1) * bmp_stride + (iHei4 - iHei4_iYYY4 - 1) * 3;
                                break;
                            default: iOffRgb = iHei4_iYYY4 * bmp_stride + iXXX * 3;
                                break;
                        }
                        // One pass per colour channel; each channel gets its own average, window
                        // and gamma lookup.
                        for (int iO = 0; iO < 3; ++iO)
                        {
                            // Four of the sixteen samples in the 4×4 block are read, one per block
                            // row, at block columns 0, 2, 1, 3. m_aiOffByRgb selects the channel,
                            // m_iSmp steps between interleaved pixels, and m_iStride is scaled by
                            // m_iSmp, so it counts pixels per row.
                            offReg0 = plArg.m_aiOffByRgb[iO] + plArg.m_iSmp * (iXXX * 4 + 0) + plArg.m_iSmp * plArg.m_iStride * (iHei4_iYYY4 * 4 + 0);
                            offReg2 = plArg.m_aiOffByRgb[iO] + plArg.m_iSmp * (iXXX * 4 + 2) + plArg.m_iSmp * plArg.m_iStride * (iHei4_iYYY4 * 4 + 1);
                            offReg1 = plArg.m_aiOffByRgb[iO] + plArg.m_iSmp * (iXXX * 4 + 1) + plArg.m_iSmp * plArg.m_iStride * (iHei4_iYYY4 * 4 + 2);
                            offReg3 = plArg.m_aiOffByRgb[iO] + plArg.m_iSmp * (iXXX * 4 + 3) + plArg.m_iSmp * plArg.m_iStride * (iHei4_iYYY4 * 4 + 3);
                            // Only the array that matches m_typData is read; an unlisted type
                            // leaves the sum at 0, so the pixel takes the low end of the window.
                            switch (plArg.m_typData)
                            {
                                case TypData.u8:
                                    lSumOrg = plArg.m_aui8Img[offReg0];
                                    lSumOrg = lSumOrg + plArg.m_aui8Img[offReg2];
                                    lSumOrg = lSumOrg + plArg.m_aui8Img[offReg1];
                                    lSumOrg = lSumOrg + plArg.m_aui8Img[offReg3];
                                    break;
                                case TypData.s8:
                                    lSumOrg = plArg.m_ai8Img[offReg0];
                                    lSumOrg = lSumOrg + plArg.m_ai8Img[offReg2];
                                    lSumOrg = lSumOrg + plArg.m_ai8Img[offReg1];
                                    lSumOrg = lSumOrg + plArg.m_ai8Img[offReg3];
                                    break;
                                case TypData.u16:
                                    lSumOrg = plArg.m_aui16Img[offReg0];
                                    lSumOrg = lSumOrg + plArg.m_aui16Img[offReg2];
                                    lSumOrg = lSumOrg + plArg.m_aui16Img[offReg1];
                                    lSumOrg = lSumOrg + plArg.m_aui16Img[offReg3];
                                    break;
                                case TypData.s16:
                                    lSumOrg = plArg.m_ai16Img[offReg0];
                                    lSumOrg = lSumOrg + plArg.m_ai16Img[offReg2];
                                    lSumOrg = lSumOrg + plArg.m_ai16Img[offReg1];
                                    lSumOrg = lSumOrg + plArg.m_ai16Img[offReg3];
                                    break;
                                case TypData.u32:
                                    lSumOrg = plArg.m_aui32Img[offReg0];
                                    lSumOrg = lSumOrg + plArg.m_aui32Img[offReg2];
                                    lSumOrg = lSumOrg + plArg.m_aui32Img[offReg1];
                                    lSumOrg = lSumOrg + plArg.m_aui32Img[offReg3];
                                    break;
                                case TypData.s32:
                                    lSumOrg = plArg.m_ai32Img[offReg0];
                                    lSumOrg = lSumOrg + plArg.m_ai32Img[offReg2];
                                    lSumOrg = lSumOrg + plArg.m_ai32Img[offReg1];
                                    lSumOrg = lSumOrg + plArg.m_ai32Img[offReg3];
                                    break;
                                case TypData.u64:
                                    lSumOrg = (long)plArg.m_aui64Img[offReg0];
                                    lSumOrg = lSumOrg + (long)plArg.m_aui64Img[offReg2];
                                    lSumOrg = lSumOrg + (long)plArg.m_aui64Img[offReg1];
                                    lSumOrg = lSumOrg + (long)plArg.m_aui64Img[offReg3];
                                    break;
                                case TypData.s64:
                                    lSumOrg = (long)plArg.m_ai64Img[offReg0];
                                    lSumOrg = lSumOrg + (long)plArg.m_ai64Img[offReg2];
                                    lSumOrg = lSumOrg + (long)plArg.m_ai64Img[offReg1];
                                    lSumOrg = lSumOrg + (long)plArg.m_ai64Img[offReg3];
                                    break;
                                case TypData.f32:
                                    // Floating-point samples are truncated toward zero one by one
                                    // before they are summed.
                                    lSumOrg = (long)plArg.m_af32Img[offReg0];
                                    lSumOrg = lSumOrg + (long)plArg.m_af32Img[offReg2];
                                    lSumOrg = lSumOrg + (long)plArg.m_af32Img[offReg1];
                                    lSumOrg = lSumOrg + (long)plArg.m_af32Img[offReg3];
                                    break;
                                case TypData.d64:
                                    lSumOrg = (long)plArg.m_ad64Img[offReg0];
                                    lSumOrg = lSumOrg + (long)plArg.m_ad64Img[offReg2];
                                    lSumOrg = lSumOrg + (long)plArg.m_ad64Img[offReg1];
                                    lSumOrg = lSumOrg + (long)plArg.m_ad64Img[offReg3];
                                    break;
                                default:
                                    lSumOrg = 0;
                                    break;
                            }
                            // Rounded mean of the four samples: 10+11+11+11 = 43, plus 2 is 45,
                            // and 45>>2 = 11. For negative sums the shift floors.
                            lSumOrg = lSumOrg + 2;
                            lSumOrg = lSumOrg >> 2;
                            // Values at or below the window floor clamp to 0 and values at or
                            // above the ceiling clamp to 0xFFFF, so the gamma index stays within
                            // 0..65535.
                            if (lSumOrg <= lWlMin) lSum = 0;
                            else if (lWlMax <= lSumOrg) lSum = 0xFFFF;
                            else lSum = ((lSumOrg - lWlMin) * lWwRate + 0x80) >> 8;
                            // GDI+ 24bpp stores bytes as B, G, R, so channel 0 goes to byte 2
                            // (red) and channel 2 to byte 0 (blue). The cast keeps only the low
                            // byte of the gamma value.
                            aui8Img[iOffRgb + (2 - iO)] =
                                 (byte)aiGamma[(int)lSum ^ iWl65535];
                        }
                    }
                    // Copies the whole buffer, padding included, into the locked bits in a single
                    // block.
                    Marshal.Copy(aui8Img, 0, bmp_top, bmp_size);
                }
                else
                {
                    // A palette with more than 256 entries can't be held by an 8bpp indexed
                    // bitmap, so this path looks colours up itself and writes 24bpp.
                    if ((aColPalArg != null) && 256 < aColPalArg.Length) //20240731
                    {
                        bmp = new Bitmap(iSpinArg % 2 == 0 ? iWid4 : iHei4, iSpinArg % 2 == 0 ? iHei4 : iWid4, PixelFormat.Format24bppRgb);
                        bmd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
                        bmp_stride = bmd.Stride;
                        bmp_size = bmp_stride * bmp.Height;
                        bmp_top = bmd.Scan0;
                        byte[] aui8Img = new byte[bmp_size];
                        for (iHei4_iYYY4 = 0; iHei4_iYYY4 < iHei4; ++iHei4_iYYY4)
                        for (iXXX = 0; iXXX < iWid4; ++iXXX)
                        {
                            // The same eight orientation mappings as the colour path, with three
                            // bytes per pixel.
                            switch (iMove) //20160816
                            {
                                case 0x1: iOffRgb = iHei4_iYYY4 * bmp_stride + (iWid4 - iXXX - 1) * 3;
                                    break;
                                case 0x2: iOffRgb = (iWid4 - iXXX - 1) * bmp_stride + iHei4_iYYY4 * 3;
                                    break;
                                case 0x3: iOffRgb = iXXX * bmp_stride + iHei4_iYYY4 * 3;
                                    break;
                                case 0x4: iOffRgb = (iHei4 - iHei4_iYYY4 - 1) * bmp_stride + (iWid4 - iXXX - 1) * 3;
                                    break;
                                case 0x5: iOffRgb = (iHei4 - iHei4_iYYY4 - 1) * bmp_stride + iXXX * 3;
                                    break;
                                case 0x6: iOffRgb = iXXX * bmp_stride + (iHei4 - iHei4_iYYY4 - 1) * 3;
                                    break;
                                case 0x7: iOffRgb = (iWid4 - iXXX - 1) * bmp_stride + (iHei4 - iHei4_iYYY4 - 1) * 3;
                                    break;
                                default: iOffRgb = iHei4_iYYY4 * bmp_stride + iXXX * 3;
                                    break;
                            }
                            // Accumulates across all three channel offsets, so it must be reset
                            // for each output pixel.
                            lSum = 0;
                            // Sums 4 samples for each of iDoOverRGB channel offsets, 12 values in
                            // all, into one grey level.
                            for (int iO = 0; iO < iDoOverRGB; ++iO)
                            {
                                offReg0 = plArg.m_aiOffByRgb[iO] + plArg.m_iSmp * (iXXX * 4 + 0) + plArg.m_iSmp * plArg.m_iStride * (iHei4_iYYY4 * 4 + 0);
                                offReg2 = plArg.m_aiOffByRgb[iO] + plArg.m_iSmp * (iXXX * 4 + 2) + plArg.m_iSmp * plArg.m_iStride * (iHei4_iYYY4 * 4 + 1);
                                offReg1 = plArg.m_aiOffByRgb[iO] + plArg.m_iSmp * (iXXX * 4 + 1) + plArg.m_iSmp * plArg.m_iStride * (iHei4_iYYY4 * 4 + 2);
                                offReg3 = plArg.m_aiOffByRgb[iO] + plArg.m_iSmp * (iXXX * 4 + 3) + plArg.m_iSmp * plArg.m_iStride * (iHei4_iYYY4 * 4 + 3);
                                switch (plArg.m_typData)
                                {
                                    case TypData.u8:
                                        lSum = lSum + plArg.m_aui8Img[offReg0];
                                        lSum = lSum + plArg.m_aui8Img[offReg2];
                                        lSum = lSum + plArg.m_aui8Img[offReg1];
                                        lSum = lSum + plArg.m_aui8Img[offReg3];
                                        break;
                                    case TypData.s8:
                                        lSum = lSum + plArg.m_ai8Img[offReg0];
                                        lSum = lSum + plArg.m_ai8Img[offReg2];
                                        lSum = lSum + plArg.m_ai8Img[offReg1];
                                        lSum = lSum + plArg.m_ai8Img[offReg3];
                                        break;
                                    case TypData.u16:
                                        lSum = lSum + plArg.m_aui16Img[offReg0];
                                        lSum = lSum + plArg.m_aui16Img[offReg2];
                                        lSum = lSum + plArg.m_aui16Img[offReg1];
                                        lSum = lSum + plArg.m_aui16Img[offReg3];
                                        break;
                                    case TypData.s16:
                                        lSum = lSum + plArg.m_ai16Img[offReg0];
                                        lSum = lSum + plArg.m_ai16Img[offReg2];
                                        lSum = lSum + plArg.m_ai16Img[offReg1];
                                        lSum = lSum + plArg.m_ai16Img[offReg3];
                                        break;
                                    case TypData.u32:
                                        lSum = lSum + plArg.m_aui32Img[offReg0];
                                        lSum = lSum + plArg.m_aui32Img[offReg2];
                                        lSum = lSum + plArg.m_aui32Img[offReg1];
                                        lSum = lSum + plArg.m_aui32Img[offReg3];
                                        break;
                                    case TypData.s32:
                                        lSum = lSum + plArg.m_ai32Img[offReg0];
                                        lSum = lSum + plArg.m_ai32Img[offReg2];
                                        lSum = lSum + plArg.m_ai32Img[offReg1];
                                        lSum = lSum + plArg.m_ai32Img[offReg3];
                                        break;
                                    case TypData.u64:
                                        lSum = lSum + (long)plArg.m_aui64Img[offReg0];
                                        lSum = lSum + (long)plArg.m_aui64Img[offReg2];
                                        lSum = lSum + (long)plArg.m_aui64Img[offReg1];
                                        lSum = lSum + (long)plArg.m_aui64Img[offReg3];
                                        break;
                                    case TypData.s64:
                                        lSum = lSum + plArg.m_ai64Img[offReg0];
                                        lSum = lSum + plArg.m_ai64Img[offReg2];
                                        lSum = lSum + plArg.m_ai64Img[offReg1];
                                        lSum = lSum + plArg.m_ai64Img[offReg3];
                                        break;
                                    case TypData.f32:
                                        lSum = lSum + (long)plArg.m_af32Img[offReg0];
                                        lSum = lSum + (long)plArg.m_af32Img[offReg2];
                                        lSum = lSum + (long)plArg.m_af32Img[offReg1];
                                        lSum = lSum + (long)plArg.m_af32Img[offReg3];
                                        break;
                                    case TypData.d64:
                                        lSum = lSum + (long)plArg.m_ad64Img[offReg0];
                                        lSum = lSum + (long)plArg.m_ad64Img[offReg2];
                                        lSum = lSum + (long)plArg.m_ad64Img[offReg1];
                                        lSum = lSum + (long)plArg.m_ad64Img[offReg3];
                                        break;
                                    default: break;
                                }
                            }
                            // Plain integer division truncates toward zero instead of rounding: a
                            // sum of 1211 over 12 samples gives 100.
                            lSum = lSum / (iDoOverRGB * 4);
                            // The two variables swap roles here: lSum holds the raw average and
                            // lSumOrg holds the windowed 0..0xFFFF value.
                            if (lSum <= lWlMin) lSumOrg = 0;
                            else if (lWlMax <= lSum) lSumOrg = 0xFFFF;
                            else lSumOrg = ((lSum - lWlMin) * lWwRate + 0x80) >> 8;
                            // The gamma output is used as an index into the palette, so every
                            // gamma entry has to be less than aColPalArg.Length.
                            iGamma = aiGamma[(int)lSumOrg ^ iWl65535];
                            col = aColPalArg[iGamma];
                            // The palette colour is written in GDI+ B, G, R byte order.
                            aui8Img[iOffRgb + 2] = col.R;                
                            aui8Img[iOffRgb + 1] = col.G;
                            aui8Img[iOffRgb + 0] = col.B;
                        }                        
                        Marshal.Copy(aui8Img, 0, bmp_top, bmp_size);
                    }
                    else
                    {
                        // Remaining case: a single byte per pixel indexing a 256-colour palette
                        // taken from aColPalArg.
                        bmp = new Bitmap(iSpinArg % 2 == 0 ? iWid4 : iHei4, iSpinArg % 2 == 0 ? iHei4 : iWid4, PixelFormat.Format8bppIndexed);
                        ColorPalette bmp_cp = bmp.Palette;
                        // Needs aColPalArg non-null with at least 256 entries; otherwise
                        // Array.Copy throws and the catch below returns null with a message.
                        Array.Copy(aColPalArg, bmp_cp.Entries, 256);
                        // Bitmap.Palette returns a copy, so the edited palette has to be assigned
                        // back for the entries to take effect.
                        bmp.Palette = bmp_cp;

                        bmd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
                        bmp_stride = bmd.Stride;
                        bmp_size = bmp_stride * bmp.Height;
                        bmp_top = bmd.Scan0;
                        byte[] aui8Img = new byte[bmp_size];
                        // Counts channel offsets across the whole image, so the channel used for
                        // each sample keeps rotating from pixel to pixel.
                        int iRgbCnt = 0;
                        for (iHei4_iYYY4 = 0; iHei4_iYYY4 < iHei4; ++iHei4_iYYY4)
                        for (iXXX = 0; iXXX < iWid4; ++iXXX)
                        {
                            // The same orientation mappings again, at one byte per pixel, so
                            // columns are not multiplied by 3.
                            switch (iMove)
                            {
                                case 0x1: iOffRgb = iHei4_iYYY4 * bmp_stride + iWid4 - iXXX - 1;
                                    break;
                                case 0x2: iOffRgb = (iWid4 - iXXX - 1) * bmp_stride + iHei4_iYYY4;
                                    break;
                                case 0x3: iOffRgb = iXXX * bmp_stride + iHei4_iYYY4;
                                    break;
                                case 0x4: iOffRgb = (iHei4 - iHei4_iYYY4 - 1) * bmp_stride + iWid4 - iXXX - 1;
                                    break;
                                case 0x5: iOffRgb = (iHei4 - iHei4_iYYY4 - 1) * bmp_stride + iXXX;
                                    break;
                                case 0x6: iOffRgb = iXXX * bmp_stride + iHei4 - iHei4_iYYY4 - 1;
                                    break;
                                case 0x7: iOffRgb = (iWid4 - iXXX - 1) * bmp_stride + iHei4 - iHei4_iYYY4 - 1;
                                    break;
                                default: iOffRgb = iHei4_iYYY4 * bmp_stride + iXXX;
                                    break;
                            }
                            // Each of the four samples takes the next channel offset in turn:
                            // pixel 0 uses channels 0,1,2,0, pixel 1 uses 1,2,0,1, pixel 2 uses
                            // 2,0,1,2, and the cycle repeats.
                            offReg0 = plArg.m_aiOffByRgb[iRgbCnt++ % 3] + plArg.m_iSmp * (iXXX * 4 + 0) + plArg.m_iSmp * plArg.m_iStride * (iHei4_iYYY4 * 4 + 0);
                            offReg2 = plArg.m_aiOffByRgb[iRgbCnt++ % 3] + plArg.m_iSmp * (iXXX * 4 + 2) + plArg.m_iSmp * plArg.m_iStride * (iHei4_iYYY4 * 4 + 1);
                            offReg1 = plArg.m_aiOffByRgb[iRgbCnt++ % 3] + plArg.m_iSmp * (iXXX * 4 + 1) + plArg.m_iSmp * plArg.m_iStride * (iHei4_iYYY4 * 4 + 2);
                            offReg3 = plArg.m_aiOffByRgb[iRgbCnt++ % 3] + plArg.m_iSmp * (iXXX * 4 + 3) + plArg.m_iSmp * plArg.m_iStride * (iHei4_iYYY4 * 4 + 3);
                            switch (plArg.m_typData)
                            {
                                case TypData.u8:
                                    lSumOrg = plArg.m_aui8Img[offReg0];
                                    lSumOrg = lSumOrg + plArg.m_aui8Img[offReg2];
                                    lSumOrg = lSumOrg + plArg.m_aui8Img[offReg1];
                                    lSumOrg = lSumOrg + plArg.m_aui8Img[offReg3];
                                    break;
                                case TypData.s8:
                                    lSumOrg = plArg.m_ai8Img[offReg0];
                                    lSumOrg = lSumOrg + plArg.m_ai8Img[offReg2];
                                    lSumOrg = lSumOrg + plArg.m_ai8Img[offReg1];
                                    lSumOrg = lSumOrg + plArg.m_ai8Img[offReg3];
                                    break;
                                case TypData.u16:
                                    lSumOrg = plArg.m_aui16Img[offReg0];
                                    lSumOrg = lSumOrg + plArg.m_aui16Img[offReg2];
                                    lSumOrg = lSumOrg + plArg.m_aui16Img[offReg1];
                                    lSumOrg = lSumOrg + plArg.m_aui16Img[offReg3];
                                    break;
                                case TypData.s16:
                                    lSumOrg = plArg.m_ai16Img[offReg0];
                                    lSumOrg = lSumOrg + plArg.m_ai16Img[offReg2];
                                    lSumOrg = lSumOrg + plArg.m_ai16Img[offReg1];
                                    lSumOrg = lSumOrg + plArg.m_ai16Img[offReg3];
                                    break;
                                case TypData.u32:
                                    lSumOrg = plArg.m_aui32Img[offReg0];
                                    lSumOrg = lSumOrg + plArg.m_aui32Img[offReg2];
                                    lSumOrg = lSumOrg + plArg.m_aui32Img[offReg1];
                                    lSumOrg = lSumOrg + plArg.m_aui32Img[offReg3];
                                    break;
                                case TypData.s32:
                                    lSumOrg = plArg.m_ai32Img[offReg0];
                                    lSumOrg = lSumOrg + plArg.m_ai32Img[offReg2];
                                    lSumOrg = lSumOrg + plArg.m_ai32Img[offReg1];
                                    lSumOrg = lSumOrg + plArg.m_ai32Img[offReg3];
                                    break;
                                case TypData.u64:
                                    lSumOrg = (long)plArg.m_aui64Img[offReg0];
                                    lSumOrg = lSumOrg + (long)plArg.m_aui64Img[offReg2];
                                    lSumOrg = lSumOrg + (long)plArg.m_aui64Img[offReg1];
                                    lSumOrg = lSumOrg + (long)plArg.m_aui64Img[offReg3];
                                    break;
                                case TypData.s64:
                                    lSumOrg = plArg.m_ai64Img[offReg0];
                                    lSumOrg = lSumOrg + plArg.m_ai64Img[offReg2];
                                    lSumOrg = lSumOrg + plArg.m_ai64Img[offReg1];
                                    lSumOrg = lSumOrg + plArg.m_ai64Img[offReg3];
                                    break;
                                case TypData.f32:
                                    lSumOrg = (long)plArg.m_af32Img[offReg0];
                                    lSumOrg = lSumOrg + (long)plArg.m_af32Img[offReg2];
                                    lSumOrg = lSumOrg + (long)plArg.m_af32Img[offReg1];
                                    lSumOrg = lSumOrg + (long)plArg.m_af32Img[offReg3];
                                    break;
                                case TypData.d64:
                                    lSumOrg = (long)plArg.m_ad64Img[offReg0];
                                    lSumOrg = lSumOrg + (long)plArg.m_ad64Img[offReg2];
                                    lSumOrg = lSumOrg + (long)plArg.m_ad64Img[offReg1];
                                    lSumOrg = lSumOrg + (long)plArg.m_ad64Img[offReg3];
                                    break;
                                default:
                                    lSumOrg = 0;
                                    break;
                            }
                            // Same rounded four-sample mean and window clamp as the colour path.
                            lSumOrg = lSumOrg + 2;
                            lSumOrg = lSumOrg >> 2;
                            if (lSumOrg <= lWlMin) lSum = 0;
                            else if (lWlMax <= lSumOrg) lSum = 0xFFFF;
                            else lSum = ((lSumOrg - lWlMin) * lWwRate + 0x80) >> 8;
                            // The gamma value, cut to a byte, becomes the palette index stored for
                            // this pixel.
                            aui8Img[iOffRgb] = //20160705
                                (byte)aiGamma[(int)lSum ^ iWl65535];
                        }
                        Marshal.Copy(aui8Img, 0, bmp_top, bmp_size);
                    }
                }
                // All three paths leave bmd locked, and a single unlock here publishes the copied
                // pixels before the bitmap is returned.
                bmp.UnlockBits(bmd);
                return bmp;
            }
            catch (Exception ex)
            {
                // The error text combines a localized heading, the formatted exception message and
                // the stack trace, each ending in a newline.
                strErrOut = dcmSlice_str.calcBmpByPlane_Error +
                    "\n" + string.Format(dcmSlice_str._EX_MSG, ex.Message) + "\n"+ ex.StackTrace + "\n";
                return null;
            }
        }
        /// <summary>
        /// Gray-scale convenience overload with no palette or gamma argument.
        /// </summary>
        public static Bitmap calcBmpFromPlane64(plane plArg, int iSpinArg, bool isMirrorArg, bool isInvArg, Wlww wlwwArg, out string strErrOut)
        {
            // Forwards to the calcBmpFromPlane64 overload that takes a palette and gamma table,
            // passing the shared gray palette and a null gamma table.
            return calcBmpFromPlane64(plArg, iSpinArg, isMirrorArg, isInvArg, wlwwArg, clut.Clut.acol8Gray, null, out strErrOut);
        }
    }
}
