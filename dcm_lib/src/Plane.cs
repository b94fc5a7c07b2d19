/*
 * Builds an image plane: one typed sample array plus its geometry (height, width, row stride in
 * pixels, samples per pixel), a linear rescale slope and intercept, and a table saying where red,
 * green and blue sit within a pixel. One constructor copies a locked GDI+ bitmap into 8-bit or
 * 16-bit samples, expanding packed 16-bit and palette formats to three bytes per pixel. The other
 * constructors either wrap a caller's array of one of ten element types, or allocate a zeroed
 * array chosen by byte depth or by TypData. Those constructors all go through ini for the shared
 * fields. Each one also points m_arImg at the same array as its typed field, so code can reach the
 * samples without knowing the element type.
 */
using System;
using misc;
using System.Runtime.InteropServices;
using coor;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using MimeTypesMap;
using clut;

namespace dcm_lib
{
    /// <summary>
    /// image plane in internal format
    /// with only 1/2/4/8 bytes signed/unsigned integers
    /// and 32/64 bits floating points 
    /// </summary>
    public partial class plane
    {
        #region constructor/destructor

        /// <summary>
        /// Copies the pixels of a GDI+ bitmap into a new sample array, chosen by the bitmap's pixel
        /// format, and sets height, width and stride from the locked data. Formats the switch does
        /// not list leave every sample array null, although height, width and stride are still set.
        /// </summary>
        public plane(Bitmap bmpArg)
        {
            // A null bitmap leaves the plane with all fields at their defaults. Nothing is locked
            // in that case, so there is nothing to unlock.
            if (bmpArg == null) return;

            PixelFormat pf = bmpArg.PixelFormat;

            // The bitmap is locked in its own pixel format, so GDI+ hands back the stored bytes
            // without converting them. Each case below therefore has to decode the layout itself.
            BitmapData bmpDt = bmpArg.LockBits(
                new System.Drawing.Rectangle(0, 0, bmpArg.Width, bmpArg.Height),
                ImageLockMode.ReadOnly, pf);

            if (bmpDt == null) return;

            m_iHei = bmpArg.Height;
            m_iWid = bmpArg.Width;

            // iRest is the size of the whole locked buffer in bytes, row padding included. For
            // example, 100 rows with a stride of 1200 give 120000. Every case sizes its copy from
            // this value, so padding bytes become samples too.
            int iRest = bmpDt.Stride * m_iHei;

            // A bitmap carries no rescale, so the slope is 1 and the intercept 0. The flag that
            // marks this identity case is set directly rather than worked out as ini does.
            m_dRS = 1;
            m_dRI = 0;
            m_isRI0RS1 = true;

            // This is the default RGB offset table; each case below sets the one that fits its own
            // output layout.
            m_aiOffByRgb = aiOffByRgb012;

            IntPtr scan0 = bmpDt.Scan0;

            switch (pf)
            {
                // Each 16-bit word is split into three 5-bit fields, stored as bytes in the range
                // 0 to 31 without rescaling to 0 to 255. The low field goes to offset 2 and the
                // high field to offset 0. For example, 0x7FFF gives 31, 31, 31.
                case PixelFormat.Format16bppRgb555:
                    {
                        // Sample count is half the byte count, so each row yields stride/2 pixels,
                        // padding included.
                        int iSam = iRest / 2;
                        Int16[] a = new Int16[iSam];
                        System.Runtime.InteropServices.Marshal.Copy(scan0, a, 0, iSam);

                        m_iSmp = 3;
                        // The output has three bytes for each source word, so the pixel stride
                        // computed at the end still matches it.
                        m_aui8Img = new byte[3 * iSam];
                        m_arImg = m_aui8Img;
                        m_typData = TypData.u8;
                        m_aiOffByRgb = aiOffByRgb012;

                        // step by 5
                        for (int iPix = 0; iPix < iSam; iPix++)
                        {
                            // The word is signed, so the shifts below copy the top bit down. The
                            // masks remove those copied bits from every field.
                            int i2 = a[iPix];
                            m_aui8Img[3 * iPix + 2] = (byte)(i2 & 31); i2 >>= 5;
                            m_aui8Img[3 * iPix + 1] = (byte)(i2 & 31); i2 >>= 5;
                            m_aui8Img[3 * iPix + 0] = (byte)(i2 & 31);
                        }
                    }
                    isCached = false;
                    break;
                // Here the middle field is 6 bits wide (0 to 63) and the other two are 5 bits. For
                // example, 0xF800 is -2048 as Int16: the mask 31 gives 0, a shift by 5 and mask 63
                // give 0, and a shift by 6 and mask 31 give 31. That stores 31, 0, 0 at offsets 0,
                // 1 and 2.
                case PixelFormat.Format16bppRgb565:
                    {
                        int iSam = iRest / 2;
                        Int16[] a = new Int16[iSam];
                        System.Runtime.InteropServices.Marshal.Copy(scan0, a, 0, iSam);

                        m_iSmp = 3;
                        m_aui8Img = new byte[3 * iSam];
                        m_arImg = m_aui8Img;
                        m_typData = TypData.u8;
                        m_aiOffByRgb = aiOffByRgb012;

                        for (int iPix = 0; iPix < iSam; iPix++)
                        {
                            int i2 = a[iPix];
                            m_aui8Img[3 * iPix + 2] = (byte)(i2 & 31); i2 >>= 5;
                            m_aui8Img[3 * iPix + 1] = (byte)(i2 & 63); i2 >>= 6;
                            m_aui8Img[3 * iPix + 0] = (byte)(i2 & 31);
                        }
                        m_typData = TypData.u8;
                    }
                    isCached = false;
                    break;
                // Same unpacking as the 555 case. Bit 15 lies above the third 5-bit mask, so it is
                // not kept in any sample.
                case PixelFormat.Format16bppArgb1555:
                    {
                        int iSam = iRest / 2;
                        Int16[] a = new Int16[iSam];
                        System.Runtime.InteropServices.Marshal.Copy(scan0, a, 0, iSam);

                        m_iSmp = 3;
                        m_aui8Img = new byte[3 * iSam];
                        m_arImg = m_aui8Img;
                        m_typData = TypData.u8;
                        m_aiOffByRgb = aiOffByRgb012;

                        for (int iPix = 0; iPix < iSam; iPix++)
                        {
                            int i2 = a[iPix];
                            m_aui8Img[3 * iPix + 2] = (byte)(i2 & 31); i2 >>= 5;
                            m_aui8Img[3 * iPix + 1] = (byte)(i2 & 31); i2 >>= 5;
                            m_aui8Img[3 * iPix + 0] = (byte)(i2 & 31);
                        }
                    }
                    isCached = false;
                    break;
                // The locked bytes become the plane's array as they are, three samples per pixel
                // with no reordering. Row padding bytes stay in the array too.
                case PixelFormat.Format24bppRgb:
                    {
                        Byte[] a = new Byte[iRest];
                        System.Runtime.InteropServices.Marshal.Copy(scan0, a, 0, iRest);

                        // The array from the copy is used directly, so no second buffer is made.
                        m_aui8Img = a;
                        m_iSmp = 3;
                        m_arImg = m_aui8Img;
                        m_typData = TypData.u8;
                        m_aiOffByRgb = aiOffByRgb210;
                    }
                    isCached = false;
                    break;
                // Four bytes per pixel are kept as they are, and the fourth byte stays in the
                // plane as an extra sample. GDI+ stores them as blue, green, red, unused.
                case PixelFormat.Format32bppRgb:
                case PixelFormat.Canonical:
                    {
                        Byte[] a = new Byte[iRest];
                        System.Runtime.InteropServices.Marshal.Copy(scan0, a, 0, iRest);

                        m_iSmp = 4;
                        m_aui8Img = a;
                        m_arImg = m_aui8Img;
                        m_typData = TypData.u8;
                        m_aiOffByRgb = aiOffByRgb210;
                    }
                    isCached = false;
                    break;
                case PixelFormat.Format32bppPArgb:
                case PixelFormat.Format32bppArgb:
                    {
                        Byte[] a = new Byte[iRest];
                        System.Runtime.InteropServices.Marshal.Copy(scan0, a, 0, iRest);

                        m_iSmp = 4;
                        m_aui8Img = a;
                        m_arImg = m_aui8Img;
                        m_typData = TypData.u8;
                        // GDI+ stores these as blue, green, red, alpha in memory, as 24-bit ones.
                        m_aiOffByRgb = aiOffByRgb210;
                    }
                    isCached = false;
                    break;
                // Three 16-bit samples per pixel are copied as Int16 and then converted by
                // CastConv.convArray to the UInt16 array that the u16 type uses. The sample order
                // stays as it was in memory, and the offset table is 0, 1, 2.
                case PixelFormat.Format48bppRgb:
                    {
                        int iSam = iRest / 2;
                        Int16[] a = new Int16[iSam];
                        System.Runtime.InteropServices.Marshal.Copy(scan0, a, 0, iSam);

                        m_iSmp = 3;
                        m_aui16Img = CastConv.convArray(a);
                        m_arImg = m_aui16Img;
                        m_typData = TypData.u16;
                        m_aiOffByRgb = aiOffByRgb012;
                    }
                    isCached = false;
                    break;
                // Four 16-bit samples per pixel are kept. The offset table 1, 2, 3 points the
                // colour lookups at samples 1 to 3, so no colour is read from sample 0.
                case PixelFormat.Format64bppPArgb:
                case PixelFormat.Format64bppArgb:
                    {
                        int iSam = iRest / 2;
                        Int16[] a = new Int16[iSam];
                        System.Runtime.InteropServices.Marshal.Copy(scan0, a, 0, iSam);

                        m_iSmp = 4;
                        m_aui16Img = CastConv.convArray(a);
                        m_arImg = m_aui16Img;
                        m_typData = TypData.u16;
                        m_aiOffByRgb = new int[] { 1, 2, 3 };
                    }
                    isCached = false;
                    break;
                // A single 16-bit sample per pixel. The RGB table is still set, but with one
                // sample per pixel only offset 0 can exist.
                case PixelFormat.Format16bppGrayScale:
                    {
                        int iSam = iRest / 2;
                        Int16[] a = new Int16[iSam];
                        System.Runtime.InteropServices.Marshal.Copy(scan0, a, 0, iSam);

                        m_iSmp = 1;
                        m_aui16Img = CastConv.convArray(a);
                        m_arImg = m_aui16Img;
                        m_typData = TypData.u16;
                        m_aiOffByRgb = aiOffByRgb012;
                    }
                    isCached = false;
                    break;
                // Each source byte holds eight pixels. The most significant bit is the leftmost
                // pixel, and each bit indexes the bitmap's palette. The result is three bytes per
                // pixel in R, G, B order at offsets 0, 1, 2.
                case PixelFormat.Format1bppIndexed:
                    {
                        // Every byte of the locked buffer is read.
                        int iSam = iRest;
                        Byte[] a = new Byte[iSam];
                        System.Runtime.InteropServices.Marshal.Copy(scan0, a, 0, iSam);

                        m_iSmp = 3;
                        // The output is sized at 3 bytes per pixel, 24 per byte of the locked
                        // buffer. The final source byte is handled separately below.
                        m_aui8Img = new Byte[24 * iRest];
                        m_arImg = m_aui8Img;
                        m_typData = TypData.u8;
                        m_aiOffByRgb = aiOffByRgb012;

                        // Every byte except the last is expanded in full here. Stopping one short
                        // is what lets the last byte take the guarded path below.
                        for (int iByt = 0; iByt < iSam - 1; iByt++)
                        {
                            int i2 = a[iByt];
                            int iIdx;
                            Color col;

                            // Bit 0 is pixel 7 of the group, at bytes 21 to 23; bit 7 is pixel 0,
                            // at bytes 0 to 2. For example, 0x80 puts palette entry 1 in pixel 0
                            // and entry 0 in pixels 1 to 7.
                            iIdx = i2 & 1;
                            col = bmpArg.Palette.Entries[iIdx];
                            m_aui8Img[24 * iByt + 23] = col.B;
                            m_aui8Img[24 * iByt + 22] = col.G;
                            m_aui8Img[24 * iByt + 21] = col.R;
                            i2 >>= 1;

                            iIdx = i2 & 1;
                            col = bmpArg.Palette.Entries[iIdx];
                            m_aui8Img[24 * iByt + 20] = col.B;
                            m_aui8Img[24 * iByt + 19] = col.G;
                            m_aui8Img[24 * iByt + 18] = col.R;
                            i2 >>= 1;

                            iIdx = i2 & 1;
                            col = bmpArg.Palette.Entries[iIdx];
                            m_aui8Img[24 * iByt + 17] = col.B;
                            m_aui8Img[24 * iByt + 16] = col.G;
                            m_aui8Img[24 * iByt + 15] = col.R;
                            i2 >>= 1;

                            iIdx = i2 & 1;
                            col = bmpArg.Palette.Entries[iIdx];
                            m_aui8Img[24 * iByt + 14] = col.B;
                            m_aui8Img[24 * iByt + 13] = col.G;
                            m_aui8Img[24 * iByt + 12] = col.R;
                            i2 >>= 1;

                            iIdx = i2 & 1;
                            col = bmpArg.Palette.Entries[iIdx];
                            m_aui8Img[24 * iByt + 11] = col.B;
                            m_aui8Img[24 * iByt + 10] = col.G;
                            m_aui8Img[24 * iByt + 9] = col.R;
                            i2 >>= 1;

                            iIdx = i2 & 1;
                            col = bmpArg.Palette.Entries[iIdx];
                            m_aui8Img[24 * iByt + 8] = col.B;
                            m_aui8Img[24 * iByt + 7] = col.G;
                            m_aui8Img[24 * iByt + 6] = col.R;
                            i2 >>= 1;

                            iIdx = i2 & 1;
                            col = bmpArg.Palette.Entries[iIdx];
                            m_aui8Img[24 * iByt + 5] = col.B;
                            m_aui8Img[24 * iByt + 4] = col.G;
                            m_aui8Img[24 * iByt + 3] = col.R;
                            i2 >>= 1;

                            iIdx = i2 & 1;
                            col = bmpArg.Palette.Entries[iIdx];
                            m_aui8Img[24 * iByt + 2] = col.B;
                            m_aui8Img[24 * iByt + 1] = col.G;
                            m_aui8Img[24 * iByt + 0] = col.R;
                        }

                        // last byte carefully 
                        int iByt1 = iSam - 1;
                        // The last byte is decoded the same way, and each pixel is written only if
                        // its index is below the output length 24 * iRest. If iRest is zero, iByt1
                        // is -1 and this read throws IndexOutOfRangeException.
                        int i21 = a[iByt1];
                        int iIdx1 = i21 & 1;

                        if (24 * iByt1 + 23 < 24 * iRest)
                        {
                            Color col = bmpArg.Palette.Entries[iIdx1];
                            m_aui8Img[24 * iByt1 + 23] = col.B;
                            m_aui8Img[24 * iByt1 + 22] = col.G;
                            m_aui8Img[24 * iByt1 + 21] = col.R;
                        }
                        i21 >>= 1;
                        iIdx1 = i21 & 1;

                        if (24 * iByt1 + 20 < 24 * iRest)
                        {
                            Color col = bmpArg.Palette.Entries[iIdx1];
                            m_aui8Img[24 * iByt1 + 20] = col.B;
                            m_aui8Img[24 * iByt1 + 19] = col.G;
                            m_aui8Img[24 * iByt1 + 18] = col.R;
                        }
                        i21 >>= 1;
                        iIdx1 = i21 & 1;

                        if (24 * iByt1 + 17 < 24 * iRest)
                        {
                            Color col = bmpArg.Palette.Entries[iIdx1];
                            m_aui8Img[24 * iByt1 + 17] = col.B;
                            m_aui8Img[24 * iByt1 + 16] = col.G;
                            m_aui8Img[24 * iByt1 + 15] = col.R;
                        }
                        i21 >>= 1;
                        iIdx1 = i21 & 1;

                        if (24 * iByt1 + 14 < 24 * iRest)
                        {
                            Color col = bmpArg.Palette.Entries[iIdx1];
                            m_aui8Img[24 * iByt1 + 14] = col.B;
                            m_aui8Img[24 * iByt1 + 13] = col.G;
                            m_aui8Img[24 * iByt1 + 12] = col.R;
                        }
                        i21 >>= 1;
                        iIdx1 = i21 & 1;

                        if (24 * iByt1 + 11 < 24 * iRest)
                        {
                            Color col = bmpArg.Palette.Entries[iIdx1];
                            m_aui8Img[24 * iByt1 + 11] = col.B;
                            m_aui8Img[24 * iByt1 + 10] = col.G;
                            m_aui8Img[24 * iByt1 + 9] = col.R;
                        }
                        i21 >>= 1;
                        iIdx1 = i21 & 1;

                        if (24 * iByt1 + 8 < 24 * iRest)
                        {
                            Color col = bmpArg.Palette.Entries[iIdx1];
                            m_aui8Img[24 * iByt1 + 8] = col.B;
                            m_aui8Img[24 * iByt1 + 7] = col.G;
                            m_aui8Img[24 * iByt1 + 6] = col.R;
                        }
                        i21 >>= 1;
                        iIdx1 = i21 & 1;

                        if (24 * iByt1 + 5 < 24 * iRest)
                        {
                            Color col = bmpArg.Palette.Entries[iIdx1];
                            m_aui8Img[24 * iByt1 + 5] = col.B;
                            m_aui8Img[24 * iByt1 + 4] = col.G;
                            m_aui8Img[24 * iByt1 + 3] = col.R;
                        }
                        i21 >>= 1;
                        iIdx1 = i21 & 1;

                        if (24 * iByt1 + 2 < 24 * iRest)
                        {
                            Color col = bmpArg.Palette.Entries[iIdx1];
                            m_aui8Img[24 * iByt1 + 2] = col.B;
                            m_aui8Img[24 * iByt1 + 1] = col.G;
                            m_aui8Img[24 * iByt1 + 0] = col.R;
                        }
                    }
                    isCached = false;
                    break;
                // Each source byte holds two pixels. The high nibble is the left pixel, at bytes 0
                // to 2, and the low nibble the right, at bytes 3 to 5. Each nibble indexes the
                // palette. For example, 0x2F gives palette entry 2, then entry 15.
                case PixelFormat.Format4bppIndexed:
                    {
                        // Every byte of the locked buffer is read.
                        int iSam = iRest;
                        Byte[] a = new Byte[iSam];
                        System.Runtime.InteropServices.Marshal.Copy(scan0, a, 0, iSam);

                        m_iSmp = 3;
                        // The output is six bytes per source byte, three for each of its two
                        // pixels, so padding bytes are expanded as well.
                        m_aui8Img = new Byte[6 * iRest];
                        m_arImg = m_aui8Img;
                        m_typData = TypData.u8;
                        m_aiOffByRgb = aiOffByRgb012;

                        for (int iByt = 0; iByt < iSam - 1; iByt++)
                        {
                            int i2 = a[iByt];
                            int iIdx;
                            Color col;

                            // The low nibble is decoded first and written to the second pixel,
                            // then the byte is shifted so the high nibble fills the first pixel.
                            iIdx = i2 & 15;
                            col = bmpArg.Palette.Entries[iIdx];
                            m_aui8Img[6 * iByt + 5] = col.B;
                            m_aui8Img[6 * iByt + 4] = col.G;
                            m_aui8Img[6 * iByt + 3] = col.R;
                            i2 >>= 4;

                            iIdx = i2 & 15;
                            col = bmpArg.Palette.Entries[iIdx];
                            m_aui8Img[6 * iByt + 2] = col.B;
                            m_aui8Img[6 * iByt + 1] = col.G;
                            m_aui8Img[6 * iByt + 0] = col.R;
                        }
                        // last byte carefully 
                        int iByt1 = iSam - 1;
                        int i21 = a[iByt1];
                        // The last byte is decoded the same way, and each pixel is written only if
                        // its index fits the output length 6 * iRest.
                        int iIdx1 = i21 & 15;

                        if (6 * iByt1 + 5 < 6 * iRest)
                        {
                            Color col = bmpArg.Palette.Entries[iIdx1];
                            m_aui8Img[6 * iByt1 + 5] = col.B;
                            m_aui8Img[6 * iByt1 + 4] = col.G;
                            m_aui8Img[6 * iByt1 + 3] = col.R;
                        }
                        i21 >>= 4;
                        iIdx1 = i21 & 15;

                        if (6 * iByt1 + 2 < 6 * iRest)
                        {
                            Color col = bmpArg.Palette.Entries[iIdx1];
                            m_aui8Img[6 * iByt1 + 2] = col.B;
                            m_aui8Img[6 * iByt1 + 1] = col.G;
                            m_aui8Img[6 * iByt1 + 0] = col.R;
                        }
                    }
                    isCached = false;
                    break;
                // Each byte is a palette index for one pixel. It becomes three bytes in R, G, B
                // order, so the output is three times the locked size.
                case PixelFormat.Format8bppIndexed:
                    {
                        int iSam = iRest;
                        Byte[] a = new Byte[iSam];
                        System.Runtime.InteropServices.Marshal.Copy(scan0, a, 0, iSam);

                        m_iSmp = 3;
                        m_aui8Img = new Byte[3 * iRest];
                        m_arImg = m_aui8Img;
                        m_typData = TypData.u8;
                        m_aiOffByRgb = aiOffByRgb012;

                        // The loop covers every byte, row padding included. Each palette look-up
                        // reads the bitmap's Palette property again.
                        for (int iPix = 0; iPix < iSam; iPix++)
                        {
                            int i2 = a[iPix];
                            int iIdx = i2;
                            Color col = bmpArg.Palette.Entries[iIdx];

                            m_aui8Img[3 * iPix + 2] = col.B;
                            m_aui8Img[3 * iPix + 1] = col.G;
                            m_aui8Img[3 * iPix + 0] = col.R;
                        }
                    }

                    isCached = false;
                    break;
                // Unlisted formats fall through without allocating samples, and isCached is left
                // as it was.
                default:
                    break;
            }

            // Stride is stored in pixels, not bytes. For example, a 24-bit row with a stride of
            // 1200 bytes gives 400, and a 1-bit row of 4 bytes gives 32.
            m_iStride = bmpDt.Stride * 8 / System.Drawing.Image.GetPixelFormatSize(pf);

            // The bits stay locked until every case has finished reading from scan0, because the
            // copies above read straight from that locked memory.
            bmpArg.UnlockBits(bmpDt);
        }

        /// <summary>
        /// Sets the fields every array-based constructor shares: geometry, rescale, RGB offsets and
        /// the cache flag. It does not touch the sample arrays or m_typData, so callers set those
        /// themselves, before or after the call.
        /// </summary>
        void ini(int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg,
            double dRsArg, double dRiArg, int[] aiOffByRgbArg) 
        {
            m_iHei = iHeiArg;
            m_iWid = iWidArg;
            m_iStride = iStrideArg;
            m_iSmp = iSmpArg;

            m_dRS = dRsArg;
            m_dRI = dRiArg;
            // The identity flag allows a slope within 0.001 of 1 and an intercept within 0.5 of 0.
            // For example, a slope of 1.0005 with an intercept of 0.3 counts as identity, while a
            // slope of 1.002 does not. An intercept under 0.5 would round away on integer samples.
            m_isRI0RS1 = 0.999 < m_dRS && m_dRS < 1.001 && -0.5 < m_dRI && m_dRI < 0.5;

            m_aiOffByRgb = aiOffByRgbArg;

            isCached = false;
        }
        /// <summary>
        /// Each element type has three overloads. The shortest adds a slope of 1 and an intercept
        /// of 0. The middle one picks the RGB offsets: the 0, 1, 2 table for three or more samples
        /// per pixel, and the all-zero table otherwise, so a grey plane reads its one sample as
        /// every colour.
        /// </summary>
        public plane(SByte[] ai8Arg, int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg)
            : this(ai8Arg, iHeiArg, iStrideArg, iWidArg, iSmpArg, 1, 0) { }
        public plane(SByte[] ai8Arg, int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg,
            double dRsArg, double dRiArg)
            : this(ai8Arg, iHeiArg, iStrideArg, iWidArg, iSmpArg, dRsArg, dRiArg,
                  3 <= iSmpArg ? aiOffByRgb012 : aiOffByRgb000) { }
        /// <summary>
        /// The caller's array is kept by reference, not copied, so later changes made through
        /// either reference are seen by both. The constructor does not check the array's length
        /// against height, stride and samples.
        /// </summary>
        public plane(SByte[] ai8Arg, int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg,
            double dRsArg, double dRiArg, int[] aiOffByRgbArg)
        {
            m_ai8Img = ai8Arg;
            m_arImg = m_ai8Img;
            m_typData = TypData.s8;

            this.ini(iHeiArg, iStrideArg, iWidArg, iSmpArg, dRsArg, dRiArg, aiOffByRgbArg);
        }
        public plane(Byte[] aui8Arg, int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg)
            : this(aui8Arg, iHeiArg, iStrideArg, iWidArg, iSmpArg, 1, 0) { }
        public plane(Byte[] aui8Arg, int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg,
            double dRsArg, double dRiArg)
            : this(aui8Arg, iHeiArg, iStrideArg, iWidArg, iSmpArg, dRsArg, dRiArg,
                  3 <= iSmpArg ? aiOffByRgb012 : aiOffByRgb000) { }
        /// <summary>
        /// Same as the signed form, for Byte samples tagged u8.
        /// </summary>
        public plane(Byte[] aui8Arg, int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg,
            double dRsArg, double dRiArg,
            int[] aiOffByRgbArg)
        {
            m_aui8Img = aui8Arg;
            m_arImg = m_aui8Img;
            m_typData = TypData.u8;

            ini(iHeiArg, iStrideArg, iWidArg, iSmpArg, dRsArg, dRiArg, aiOffByRgbArg);
        }
        public plane(Int16[] ai16Arg, int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg)
            : this(ai16Arg, iHeiArg, iStrideArg, iWidArg, iSmpArg, 1, 0) { }
        public plane(Int16[] ai16Arg, int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg,
            double dRsArg, double dRiArg)
            : this(ai16Arg, iHeiArg, iStrideArg, iWidArg, iSmpArg, dRsArg, dRiArg,
                  3 <= iSmpArg ? aiOffByRgb012 : aiOffByRgb000) { }
        /// <summary>
        /// Stores Int16 samples tagged s16 and passes the geometry and rescale to ini.
        /// </summary>
        public plane(Int16[] ai16Arg, int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg,
            double dRsArg, double dRiArg, int[] aiOffByRgbArg) 
        {
            m_ai16Img = ai16Arg;
            m_arImg = m_ai16Img;
            m_typData = TypData.s16;

            ini(iHeiArg, iStrideArg, iWidArg, iSmpArg, dRsArg, dRiArg, aiOffByRgbArg);
        }
        public plane(UInt16[] aui16Arg, int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg)
            : this(aui16Arg, iHeiArg, iStrideArg, iWidArg, iSmpArg, 1, 0) { }
        public plane(UInt16[] aui16Arg, int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg,
            double dRsArg, double dRiArg)
            : this(aui16Arg, iHeiArg, iStrideArg, iWidArg, iSmpArg, dRsArg, dRiArg,
                  3 <= iSmpArg ? aiOffByRgb012 : aiOffByRgb000) { }
        /// <summary>
        /// Stores UInt16 samples tagged u16. This is the same type the bitmap constructor produces
        /// for 16-bit formats.
        /// </summary>
        public plane(UInt16[] aui16Arg, int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg,
            double dRsArg, double dRiArg, int[] aiOffByRgbArg) 
        {
            m_aui16Img = aui16Arg;
            m_arImg = m_aui16Img;
            m_typData = TypData.u16;

            ini(iHeiArg, iStrideArg, iWidArg, iSmpArg, dRsArg, dRiArg, aiOffByRgbArg);
        }
        public plane(Int32[] ai32Arg, int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg)
            : this(ai32Arg, iHeiArg, iStrideArg, iWidArg, iSmpArg, 1, 0) { }
        public plane(Int32[] ai32Arg, int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg,
            double dRsArg, double dRiArg)
            : this(ai32Arg, iHeiArg, iStrideArg, iWidArg, iSmpArg, dRsArg, dRiArg,
                  3 <= iSmpArg ? aiOffByRgb012 : aiOffByRgb000) { }
        /// <summary>
        /// Stores Int32 samples tagged s32. The geometry and rescale are handled by ini in the same
        /// way as the other types.
        /// </summary>
        public plane(Int32[] ai32Arg, int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg,
            double dRsArg, double dRiArg, int[] aiOffByRgbArg) 
        {
            m_ai32Img = ai32Arg;
            m_arImg = m_ai32Img;
            m_typData = TypData.s32;

            ini(iHeiArg, iStrideArg, iWidArg, iSmpArg, dRsArg, dRiArg, aiOffByRgbArg);
        }
        public plane(UInt32[] aui32Arg, int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg)
            : this(aui32Arg, iHeiArg, iStrideArg, iWidArg, iSmpArg, 1, 0) { }
        public plane(UInt32[] aui32Arg, int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg,
            double dRsArg, double dRiArg)
            : this(aui32Arg, iHeiArg, iStrideArg, iWidArg, iSmpArg, dRsArg, dRiArg,
                  3 <= iSmpArg ? aiOffByRgb012 : aiOffByRgb000) { }
        /// <summary>
        /// Stores UInt32 samples tagged u32, without copying the array.
        /// </summary>
        public plane(UInt32[] aui32Arg, int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg,
            double dRsArg, double dRiArg, int[] aiOffByRgbArg) 
        {
            m_aui32Img = aui32Arg;
            m_arImg = m_aui32Img;
            m_typData = TypData.u32;

            ini(iHeiArg, iStrideArg, iWidArg, iSmpArg, dRsArg, dRiArg, aiOffByRgbArg);
        }
        public plane(Int64[] ai64Arg, int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg)
            : this(ai64Arg, iHeiArg, iStrideArg, iWidArg, iSmpArg, 1, 0) { }
        public plane(Int64[] ai64Arg, int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg,
            double dRsArg, double dRiArg)
            : this(ai64Arg, iHeiArg, iStrideArg, iWidArg, iSmpArg, dRsArg, dRiArg,
                  3 <= iSmpArg ? aiOffByRgb012 : aiOffByRgb000) { }
        /// <summary>
        /// Stores Int64 samples tagged s64, without copying the array.
        /// </summary>
        public plane(Int64[] ai64Arg, int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg,
            double dRsArg, double dRiArg, int[] aiOffByRgbArg)
        {
            m_ai64Img = ai64Arg;
            m_arImg = m_ai64Img;
            m_typData = TypData.s64;

            ini(iHeiArg, iStrideArg, iWidArg, iSmpArg, dRsArg, dRiArg, aiOffByRgbArg);
        }
        public plane(UInt64[] aui64Arg, int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg)
            : this(aui64Arg, iHeiArg, iStrideArg, iWidArg, iSmpArg, 1, 0) { }
        public plane(UInt64[] aui64Arg, int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg,
            double dRsArg, double dRiArg)
            : this(aui64Arg, iHeiArg, iStrideArg, iWidArg, iSmpArg, dRsArg, dRiArg,
                  3 <= iSmpArg ? aiOffByRgb012 : aiOffByRgb000) { }
        /// <summary>
        /// Stores UInt64 samples tagged u64, without copying the array.
        /// </summary>
        public plane(UInt64[] aui64Arg, int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg,
            double dRsArg, double dRiArg, int[] aiOffByRgbArg) 
        {
            m_aui64Img = aui64Arg;
            m_arImg = m_aui64Img;
            m_typData = TypData.u64;

            ini(iHeiArg, iStrideArg, iWidArg, iSmpArg, dRsArg, dRiArg, aiOffByRgbArg);
        }
        public plane(float[] af32Arg, int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg)
            : this(af32Arg, iHeiArg, iStrideArg, iWidArg, iSmpArg, 1, 0) { }
        public plane(float[] af32Arg, int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg,
            double dRsArg, double dRiArg)
            : this(af32Arg, iHeiArg, iStrideArg, iWidArg, iSmpArg, dRsArg, dRiArg,
                  3 <= iSmpArg ? aiOffByRgb012 : aiOffByRgb000) { }
        /// <summary>
        /// Stores float samples tagged f32. The byte-depth constructor below never creates this
        /// type.
        /// </summary>
        public plane(float[] af32Arg, int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg,
            double dRsArg, double dRiArg, int[] aiOffByRgbArg) 
        {
            m_af32Img = af32Arg;
            m_arImg = m_af32Img;
            m_typData = TypData.f32;

            ini(iHeiArg, iStrideArg, iWidArg, iSmpArg, dRsArg, dRiArg, aiOffByRgbArg);
        }
        public plane(double[] ad64Arg, int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg)
            : this(ad64Arg, iHeiArg, iStrideArg, iWidArg, iSmpArg, 1, 0) { }
        public plane(double[] ad64Arg, int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg,
            double dRsArg, double dRiArg)
            : this(ad64Arg, iHeiArg, iStrideArg, iWidArg, iSmpArg, dRsArg, dRiArg,
                  3 <= iSmpArg ? aiOffByRgb012 : aiOffByRgb000) { }
        /// <summary>
        /// Stores double samples tagged d64. Like f32, this type can be allocated only through the
        /// TypData constructor.
        /// </summary>
        public plane(double[] ad64Arg, int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg,
            double dRsArg, double dRiArg, int[] aiOffByRgbArg) 
        {
            m_ad64Img = ad64Arg;
            m_arImg = m_ad64Img;
            m_typData = TypData.d64;

            ini(iHeiArg, iStrideArg, iWidArg, iSmpArg, dRsArg, dRiArg, aiOffByRgbArg);
        }
        /// <summary>
        /// These overloads allocate a zeroed integer plane from a signed flag and a byte depth,
        /// with the same defaults as the array-taking overloads.
        /// </summary>
        public plane(bool isSignedArg, int iDepthArg,
            int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg)
            : this(isSignedArg, iDepthArg, iHeiArg, iStrideArg, iWidArg, iSmpArg, 1, 0) { }
        public plane(bool isSignedArg, int iDepthArg,
            int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg,
            double dRsArg, double dRiArg)
            : this(isSignedArg, iDepthArg, iHeiArg, iStrideArg, iWidArg, iSmpArg, dRsArg, dRiArg,
                  3 <= iSmpArg ? aiOffByRgb012 : aiOffByRgb000) { }
        public plane(bool isSignedArg, int iDepthArg,
            int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg,
            double dRsArg, double dRiArg, int[] aiOffByRgbArg)
        {
            // ini has to run first, because the array sizes below read m_iSmp, m_iStride and
            // m_iHei, which ini sets.
            ini(iHeiArg, iStrideArg, iWidArg, iSmpArg, dRsArg, dRiArg, aiOffByRgbArg);

            // The depth is a byte count, rounded up to 1, 2, 4 or 8. For example, a depth of 3
            // allocates 32-bit samples, and a depth of 0 or less allocates 8-bit ones. No depth
            // gives a floating point plane.
            if (iDepthArg <= 1)
            {
                if (isSignedArg)
                {
                    // The size is samples × stride × height, so it follows the stride rather than
                    // the width. For example, 3 × 512 × 256 gives 393216 elements.
                    m_ai8Img = new SByte[m_iSmp * m_iStride * m_iHei];
                    m_arImg = m_ai8Img;
                    m_typData = TypData.s8;
                
                }
                else
                {
                    m_aui8Img = new Byte[m_iSmp * m_iStride * m_iHei];
                    m_arImg = m_aui8Img;
                    m_typData = TypData.u8;
                }
            }
            else if (iDepthArg <= 2)
            {
                // A depth of 2 picks 16-bit samples, signed or unsigned as the flag says.
                if (isSignedArg)
                {
                    m_ai16Img = new Int16[m_iSmp * m_iStride * m_iHei];
                    m_arImg = m_ai16Img;
                    m_typData = TypData.s16;
                }
                else
                {
                    m_aui16Img = new UInt16[m_iSmp * m_iStride * m_iHei];
                    m_arImg = m_aui16Img;
                    m_typData = TypData.u16;
                }
            }
            else if (iDepthArg <= 4)
            {
                // A depth of 3 or 4 picks 32-bit samples.
                if (isSignedArg)
                {
                    m_ai32Img = new Int32[m_iSmp * m_iStride * m_iHei];
                    m_arImg = m_ai32Img;
                    m_typData = TypData.s32;
                }
                else
                {
                    m_aui32Img = new UInt32[m_iSmp * m_iStride * m_iHei];
                    m_arImg = m_aui32Img;
                    m_typData = TypData.u32;
                }
            }
            else 
            {
                // Any depth above 4 picks 64-bit samples.
                if (isSignedArg)
                {
                    m_ai64Img = new Int64[m_iSmp * m_iStride * m_iHei];
                    m_arImg = m_ai64Img;
                    m_typData = TypData.s64;
                }
                else
                {
                    m_aui64Img = new UInt64[m_iSmp * m_iStride * m_iHei];
                    m_arImg = m_aui64Img;
                    m_typData = TypData.u64;
                }
            }

            isCached = false;
        }
        /// <summary>
        /// Allocates a zeroed plane of any of the ten element types. This is the only allocating
        /// path that reaches float and double.
        /// </summary>
        public plane(TypData typArg,
            int iHeiArg, int iStrideArg, int iWidArg, int iSmpArg,
            double dRsArg, double dRiArg, int[] aiOffByRgbArg)
        {
            // The type is set before ini, and ini leaves it alone, so the switch can rely on it. A
            // TypData value with no case here leaves every array null while m_typData still holds
            // it.
            m_typData = typArg;
            ini(iHeiArg, iStrideArg, iWidArg, iSmpArg, dRsArg, dRiArg, aiOffByRgbArg);

            switch (typArg)
            {
                case TypData.s8:
                    m_ai8Img = new SByte[m_iSmp * m_iStride * m_iHei];
                    m_arImg = m_ai8Img;
                    break;
                case TypData.u8:
                    m_aui8Img = new Byte[m_iSmp * m_iStride * m_iHei];
                    m_arImg = m_aui8Img;
                    break;
                case TypData.s16:
                    m_ai16Img = new Int16[m_iSmp * m_iStride * m_iHei];
                    m_arImg = m_ai16Img;
                    break;
                case TypData.u16:
                    m_aui16Img = new UInt16[m_iSmp * m_iStride * m_iHei];
                    m_arImg = m_aui16Img;
                    break;
                case TypData.s32:
                    m_ai32Img = new Int32[m_iSmp * m_iStride * m_iHei];
                    m_arImg = m_ai32Img;
                    break;
                case TypData.u32:
                    m_aui32Img = new UInt32[m_iSmp * m_iStride * m_iHei];
                    m_arImg = m_aui32Img;
                    break;
                case TypData.s64:
                    m_ai64Img = new Int64[m_iSmp * m_iStride * m_iHei];
                    m_arImg = m_ai64Img;
                    break;
                case TypData.u64:
                    m_aui64Img = new UInt64[m_iSmp * m_iStride * m_iHei];
                    m_arImg = m_aui64Img;
                    break;
                case TypData.f32:
                    m_af32Img = new Single[m_iSmp * m_iStride * m_iHei];
                    m_arImg = m_af32Img;
                    break;
                case TypData.d64:
                    m_ad64Img = new Double[m_iSmp * m_iStride * m_iHei];
                    m_arImg = m_ad64Img;
                    break;
            }
        }
        #endregion constructor

    }
}
