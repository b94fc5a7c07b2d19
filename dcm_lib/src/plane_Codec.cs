/*
 * Converts plane sample buffers to and from external image forms: FreeImage bitmaps, JPEG-LS
 * streams through CharLsW, and lossless JPEG streams through IjgLessW. It also mixes interleaved
 * samples into one channel and reorders three colour samples. Each sample sits in one typed array
 * chosen by m_typData, at index iSmp*(iStride*row+column)+sample. Before encoding, signed samples
 * go through misc.CastConv.convArray and invMsb, and decoded data goes through the same pair when
 * the caller asks for signed output. Failures are reported as a null result, usually with a
 * message in an out string; a few paths return null with no message.
 */
using System;
using System.Linq;

using FreeImageAPI;
using CharLsW20;
using IjgLessW20;

namespace dcm_lib {
    [Serializable]
    public partial class plane {
        #region fields
        /// <summary>
        /// Rows in the image; every loop below runs h from 0 to this value.
        /// </summary>
        private int m_iHei;
        /// <summary>
        /// Pixels per row that carry data; the copy loops move only this many pixels per row.
        /// </summary>
        private int m_iWid;
        /// <summary>
        /// Distance between rows, counted in pixels rather than samples; an index is built as
        /// stride*h+w and then multiplied by the sample count.
        /// </summary>
        private int m_iStride;
        /// <summary>
        /// Samples per pixel. The conversions accept 1, 2, 3 or 4 depending on the path, and most
        /// paths return null for values below 1.
        /// </summary>
        private int m_iSmp;
        /// <summary>
        /// Rescale slope. Conversions copy it unchanged onto the planes they create, and
        /// checkSameRiRs compares it across planes.
        /// </summary>
        private double m_dRS;
        private double m_dRI;
        private bool m_isRI0RS1;
        /// <summary>
        /// Selects which of the typed arrays below holds the samples; every switch in this part
        /// branches on it.
        /// </summary>
        private TypData m_typData;
        /// <summary>
        /// Offset of red, green and blue inside one pixel's samples. convRgb reads the source
        /// sample at pixel start plus entry s for channel s.
        /// </summary>
        private int[] m_aiOffByRgb;
        private string m_strError;
        /// <summary>the typed array below that holds the samples (only one is not null)</summary>
        private Array m_arImg;
        /// <summary>
        /// Only the array that matches m_typData is read by the conversion methods.
        /// </summary>
        private sbyte[] m_ai8Img;
        private byte[] m_aui8Img;
        private short[] m_ai16Img;
        private ushort[] m_aui16Img;
        private int[] m_ai32Img;
        private uint[] m_aui32Img;
        private long[] m_ai64Img;
        private ulong[] m_aui64Img;
        private float[] m_af32Img;
        private double[] m_ad64Img;

        /// <summary>
        /// Offset tables for m_aiOffByRgb and convRgb. 000 is given to the one-sample result of
        /// convMono, 012 stores red, green, blue in that order, and 210 stores them as blue, green,
        /// red for the FreeImage colour bitmaps.
        /// </summary>
        public static readonly int[] aiOffByRgb000 = { 0, 0, 0 };
        public static readonly int[] aiOffByRgb012 = { 0, 1, 2 };
        public static readonly int[] aiOffByRgb210 = { 2, 1, 0 };

        /// <summary>true while the samples are saved to the cache file and not held in memory</summary>
        public bool isCached { get; set; }
        public string strError { get { return m_strError; } }

        /// <summary>true when every plane has the same rescale intercept and slope</summary>
        public static bool checkSameRiRs(plane[] aplArg) {
            foreach (plane pl in aplArg) {
                if (pl.m_dRI != aplArg[0].m_dRI || pl.m_dRS != aplArg[0].m_dRS) return false;
            }
            return true;
        }

        private plane() { }

        /// <summary>binds only the plane's own types when a cache file is read back</summary>
        public class CacheBinder : System.Runtime.Serialization.SerializationBinder {
            /// <summary>
            /// Matches only the full type name; the assembly name is ignored. Any other requested
            /// type name throws SerializationException, which stops the read.
            /// </summary>
            public override Type BindToType(string strAsmArg, string strTypArg) {
                if (strTypArg == typeof(plane).FullName) return typeof(plane);
                if (strTypArg == typeof(TypData).FullName) return typeof(TypData);
                throw new System.Runtime.Serialization.SerializationException(strTypArg);
            }
        }

        /// <summary>
        /// s8 through d64 each map to one typed array. RGB and undefined have no array, so the
        /// switches below send them to their default branch or skip them.
        /// </summary>
        public enum TypData {
            undefined = 0,
            s8,
            u8,
            s16,
            u16,
            s32,
            u32,
            s64,
            u64,
            f32,
            d64,
            RGB,
        }
        #endregion

        #region public methods

        /// <summary>
        /// Builds a FreeImage bitmap whose pixel type follows the sample type and count. The source
        /// row iHei-h-1 goes into scanline h, so row order is reversed: with a height of 4,
        /// scanline 0 receives row 3. A null plane throws ArgumentNullException. A missing
        /// FreeImage library, or a type and sample count with no matching branch, returns null.
        /// </summary>
        public static FreeImageBitmap calcFiBmpOfPl( plane plArg, out string strErrOut ) {
            strErrOut = null;
            if( plArg == null ) { throw new ArgumentNullException( "plArg" ); }

            try {
                if( !FreeImageAPI.FreeImage.IsAvailable() ) {
                    strErrOut = "FreeImage is not available.";
                    return null;
                }
                FreeImageAPI.FreeImageBitmap fiBmp2 = null;
                IntPtr ipScl;
                // Height, width and stride come from plArg even when pl2 is a converted plane;
                // convMono and convRgb keep all three.
                int iHei2 = plArg.iHei; int iWid2 = plArg.iWid; int iStd2 = plArg.iStride;
                plane pl2 = null; 
                switch( plArg.typData ) {
                    case (TypData.s8):
                    case (TypData.u8):
                        byte[] abyS8 = null;
                        #region conv color
                        // A sample count below 1 returns null with strErrOut still null.
                        if( plArg.iSmp < 1 ) return null;
                        // One sample is used as is. Two samples are mixed with weights {1, 0},
                        // which keeps only the first sample. Three or more samples may be rebuilt
                        // as a three-sample plane in 210 order through convRgb, which drops any
                        // samples past the third.
                        if( plArg.iSmp == 1 ) pl2 = plArg;
                        else if( plArg.iSmp == 2 ) {
                            double[] adMix = new double[2] { 1, 0 };
                            pl2 = plArg.convMono( adMix );
                        } else if( 3 <= plArg.iSmp ) {
                            if( plArg.iSmp != 3 || plArg.aiOffbyRgb[0] == 2 || plArg.aiOffbyRgb[1] == 1 || plArg.aiOffbyRgb[2] == 0 ) pl2 = plArg.convRgb( aiOffByRgb210 );
                            else pl2 = plArg;
                        }
                        #endregion
                        // Marshal.Copy has no sbyte[] overload, so signed 8-bit samples are
                        // converted to bytes and passed through invMsb before copying.
                        if( pl2.typData == TypData.s8 ) {
                            abyS8 = misc.CastConv.convArray( pl2.m_ai8Img );
                            misc.CastConv.invMsb( abyS8 );
                        } else abyS8 = pl2.m_aui8Img;
                        if( pl2.iSmp == 1 ) {
                            // Copies iWid2 bytes per row starting at iStd2 times the source row.
                            // For example, with width 3, stride 4 and height 2, scanline 0 takes
                            // bytes 4 to 6 and scanline 1 takes bytes 0 to 2.
                            fiBmp2 = new FreeImageBitmap( iWid2, iHei2, System.Drawing.Imaging.PixelFormat.Format8bppIndexed );
                            for( int h = 0; h < iHei2; h++ ) {
                                ipScl = fiBmp2.GetScanlinePointer( h );                  
                                System.Runtime.InteropServices.Marshal.Copy( abyS8, iStd2 * (iHei2 - h - 1), ipScl, iWid2 );
                            }
                        } else if( 3 <= pl2.iSmp ) {
                            // The three-sample branch uses the same row arithmetic scaled by 3,
                            // because each pixel holds three bytes.
                            fiBmp2 = new FreeImageBitmap( iWid2, iHei2, System.Drawing.Imaging.PixelFormat.Format24bppRgb );
                            for( int h = 0; h < iHei2; h++ ) {
                                ipScl = fiBmp2.GetScanlinePointer( h );
                                System.Runtime.InteropServices.Marshal.Copy( abyS8, 3 * iStd2 * (iHei2 - h - 1), ipScl, 3 * iWid2 );
                            }
                        }
                        break;

                    case (TypData.s16):
                    case (TypData.u16):
                        Int16[] ai16S = null;
                        #region conv color
                        if( plArg.iSmp < 1 ) return null;
                        if( plArg.iSmp == 1 ) pl2 = plArg;
                        else if( plArg.iSmp == 2 ) {
                            double[] adMix = new double[2] { 1, 0 };
                            pl2 = plArg.convMono( adMix );
                        } else if( 3 <= plArg.iSmp ) {
                            if( plArg.iSmp != 3 || plArg.aiOffbyRgb[0] == 2 || plArg.aiOffbyRgb[1] == 1 || plArg.aiOffbyRgb[2] == 0 ) pl2 = plArg.convRgb( aiOffByRgb210 );
                            else pl2 = plArg;
                        }
                        #endregion
                        if( pl2.typData == TypData.s16 ) {
                            // Clone gives invMsb a copy to work on, leaving the plane's own
                            // samples untouched.
                            ai16S = (Int16[])pl2.m_ai16Img.Clone();
                            misc.CastConv.invMsb( ai16S );
                        } else ai16S = misc.CastConv.convArray( pl2.m_aui16Img );
                        if( pl2.iSmp == 1 ) {    // special case
                            #region 1-Gray
                            // One 16-bit sample per pixel becomes a FIT_UINT16 bitmap; three
                            // samples become a 48-bit RGB bitmap. Other counts leave fiBmp2 null.
                            fiBmp2 = new FreeImageBitmap( iWid2, iHei2, FREE_IMAGE_TYPE.FIT_UINT16 );
                            for( int h = 0; h < iHei2; h++ ) {
                                ipScl = fiBmp2.GetScanlinePointer( h );
                                System.Runtime.InteropServices.Marshal.Copy( ai16S, iStd2 * (iHei2 - h - 1), ipScl, iWid2 );
                            }
                            #endregion
                        } else if( pl2.iSmp == 3 ) {
                            #region 3-RGB
                            fiBmp2 = new FreeImageBitmap( plArg.iWid, plArg.iHei, System.Drawing.Imaging.PixelFormat.Format48bppRgb );
                            for( int h = 0; h < iHei2; h++ ) {
                                ipScl = fiBmp2.GetScanlinePointer( h );
                                System.Runtime.InteropServices.Marshal.Copy( ai16S, 3 * iStd2 * (iHei2 - h - 1), ipScl, 3 * iWid2 );
                            }
                            #endregion
                        }
                        break;

                    case (TypData.s32):
                    case (TypData.u32):
                        Int32[] ai32S = null;
                        // The 32-bit path does no colour conversion, and only one sample per pixel
                        // produces a FIT_UINT32 bitmap; any other count returns null with no
                        // message. Unsigned samples become Int32 because Marshal.Copy has no
                        // uint[] overload.
                        if( plArg.typData == TypData.s32 ) {
                            ai32S = (Int32[])plArg.m_ai32Img.Clone();
                            misc.CastConv.invMsb( ai32S );
                        } else ai32S = misc.CastConv.convArray( plArg.m_aui32Img );
                        if( plArg.iSmp == 1 ) {    
                            #region 1-Gray
                            fiBmp2 = new FreeImageBitmap( plArg.iWid, plArg.iHei, FREE_IMAGE_TYPE.FIT_UINT32 );
                            for( int h = 0; h < iHei2; h++ ) {
                                ipScl = fiBmp2.GetScanlinePointer( h );
                                System.Runtime.InteropServices.Marshal.Copy( ai32S, iStd2 * (iHei2 - h - 1), ipScl, iWid2 );
                            }
                            #endregion
                        }
                        break;


                    case (TypData.f32):
                        // Float samples are copied directly. One, three and four samples map to
                        // FIT_FLOAT, FIT_RGBF and FIT_RGBAF, and the row offset is scaled by the
                        // sample count.
                        float[] af32 = plArg.m_af32Img;
                       if( plArg.iSmp == 1 ) {
                            #region 1-Gray
                            fiBmp2 = new FreeImageBitmap( plArg.iWid, plArg.iHei, FREE_IMAGE_TYPE.FIT_FLOAT );
                            for( int h = 0; h < iHei2; h++ ) {
                                ipScl = fiBmp2.GetScanlinePointer( h );
                                System.Runtime.InteropServices.Marshal.Copy( af32, iStd2 * (iHei2 - h - 1), ipScl, iWid2 ); 
                            }
                            #endregion
                        } else if( plArg.iSmp == 3 ) {
                            #region 3-RGB
                            fiBmp2 = new FreeImageBitmap( plArg.iWid, plArg.iHei, FREE_IMAGE_TYPE.FIT_RGBF );
                            for( int h = 0; h < iHei2; h++ ) {
                                ipScl = fiBmp2.GetScanlinePointer( h );
                                System.Runtime.InteropServices.Marshal.Copy( af32, 3*iStd2 * (iHei2 - h - 1), ipScl, 3*iWid2 ); 
                            }
                            #endregion
                        } else if( plArg.iSmp == 4 ) {
                            #region 4-RGBAF
                            fiBmp2 = new FreeImageBitmap( plArg.iWid, plArg.iHei, FREE_IMAGE_TYPE.FIT_RGBAF );
                            for( int h = 0; h < iHei2; h++ ) {
                                ipScl = fiBmp2.GetScanlinePointer( h );
                                System.Runtime.InteropServices.Marshal.Copy( af32, 4*iStd2 * (iHei2 - h - 1), ipScl, 4*iWid2 ); 
                            }
                            #endregion
                        }
                        break;

                    case (TypData.d64):
                        #region double
                        double[] ad64 = plArg.m_ad64Img;
                        if( plArg.iSmp == 1 ) {
                            // One double per pixel becomes FIT_DOUBLE. Two doubles become
                            // FIT_COMPLEX, which takes them as the real and imaginary parts of
                            // each pixel.
                            fiBmp2 = new FreeImageBitmap( plArg.iWid, plArg.iHei, FREE_IMAGE_TYPE.FIT_DOUBLE );
                            for( int h = 0; h < iHei2; h++ ) {
                                ipScl = fiBmp2.GetScanlinePointer( h );
                                System.Runtime.InteropServices.Marshal.Copy( ad64, iStd2 * (iHei2 - h - 1), ipScl, iWid2 );
                            }
                        } else if( plArg.iSmp == 2 ) {
                            fiBmp2 = new FreeImageBitmap( plArg.iWid, plArg.iHei, FREE_IMAGE_TYPE.FIT_COMPLEX );
                            for( int h = 0; h < iHei2; h++ ) {
                                ipScl = fiBmp2.GetScanlinePointer( h );
                                System.Runtime.InteropServices.Marshal.Copy( ad64, 2*iStd2 * (iHei2 - h - 1), ipScl, 2*iWid2 );
                            }
                        }
                        break;
                    #endregion
                    // u64, s64, RGB and undefined reach this branch and return null.
                    default:
                        break;
                }
                return fiBmp2;
            } catch( Exception x ) {
                // Any exception thrown while building the bitmap, including a null pl2 from a
                // failed conversion, ends here. It returns null with the message and stack trace
                // in strErrOut.
                strErrOut = dcmFile_str.calcBstrImgAsJpegToIntArray_JpegError + "\n" + string.Format( dcmFile_str._EX_MSG, x.Message ) + "\n" + x.StackTrace + "\n";
                return null;
            }
        }

        /// <summary>
        /// Writes the bitmap to memory in the requested format and flags. A null bitmap returns
        /// null.
        /// </summary>
        public static byte[] calcAbyFromFiBmp( FreeImageBitmap fiBmpArg, FREE_IMAGE_FORMAT fmtArg, FREE_IMAGE_SAVE_FLAGS flagArg ) {
            if( null == fiBmpArg ) return null;
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            fiBmpArg.Save( ms, fmtArg, flagArg );
            long len = ms.Length;
            // Extending a MemoryStream fills the new byte with zero. For example, a 1001-byte
            // image is returned as 1002 bytes ending in 0.
            if( 0 != (len) % 2 ) ms.SetLength( len + 1 );      // Make it even number.

            return ms.ToArray();
        }

        public static bBuf calcBufFromFiBmp( FreeImageBitmap fiBmpArg, FREE_IMAGE_FORMAT fmtArg, FREE_IMAGE_SAVE_FLAGS flagArg ) {
            return new bBuf( calcAbyFromFiBmp( fiBmpArg, fmtArg, flagArg ) );
        }

        public static bString calcBstrFromFiBmp( FreeImageBitmap fiBmpArg, FREE_IMAGE_FORMAT fmtArg, FREE_IMAGE_SAVE_FLAGS flagArg ) {
            return new bString( calcBufFromFiBmp( fiBmpArg, fmtArg, flagArg ) );
        }

        /// <summary>
        /// Reads only the JPEG-LS header and returns CharLsW's bytes per sample. It returns 0 for a
        /// null string, for a header read that reports failure (a true result), or for zero
        /// components.
        /// </summary>
        public static int calcDepthOfCharLs( bString bstrArg, bool isSignedArg ) {
            if( bstrArg == null ) return 0;
            CharLsW cls = new CharLsW();
            bBuf bb = bstrArg.readToBbuf();
            cls.abyCmp = bb.abyData;
            if( cls.JpegLsReadHeader() ) return 0;
            if( cls.iComponents == 0 ) return 0;
            return cls.iBytesPerSample;
        }

        /// <summary>
        /// Decodes a JPEG-LS stream into a new plane. On both JpegLsReadHeader and JpegLsDecode, a
        /// true result means failure.
        /// </summary>
        public static plane calcPlaneFromBstrImgByCharLs( bString bstrArg, bool isSignedArg, double dRsArg, double dRiArg, out string strErrOut ) {
            strErrOut = null;
            if( bstrArg == null ) {
                strErrOut = "calcPlaneFromBstrImgByCharLs(): bstrArg is null.";
                return null;
            }
            CharLsW cls = new CharLsW();
            bBuf bb = bstrArg.readToBbuf();
            cls.abyCmp = bb.abyData;
            if( cls.JpegLsReadHeader() || cls.iComponents == 0 || cls.JpegLsDecode() ) {
                strErrOut = "calcPlaneFromBstrImgByCharLs(): CharLsW failed during decoding.";
                return null;
            }
            // Only 1, 2 and 4 bytes per sample produce a plane; any other size returns null
            // without a message.
            switch( cls.iBytesPerSample ) {
                case (1):
                    // For signed output, the decoder's unsigned samples are converted and passed
                    // through invMsb, the same pair calcAbyFromPlaneByCharLs applies before
                    // encoding.
                    if( isSignedArg ) {
                        sbyte[] ai8 = misc.CastConv.convArray( cls.aui8UnCmp );
                        misc.CastConv.invMsb( ai8 );
                        // Width is passed as both the width and the stride, so the decoded rows
                        // are packed with no padding.
                        return new plane( ai8, cls.iHeight, cls.iWidth, cls.iWidth
                            , cls.iComponents, dRsArg, dRiArg );
                    } else {
                        return new plane( cls.aui8UnCmp, cls.iHeight, cls.iWidth, cls.iWidth
                            , cls.iComponents, dRsArg, dRiArg );
                    }
                case (2): {
                    if( isSignedArg ) {
                        var ai16 = misc.CastConv.convArray( cls.aui16UnCmp );
                        misc.CastConv.invMsb( ai16 );
                        return new plane( ai16, cls.iHeight, cls.iWidth, cls.iWidth
                            , cls.iComponents, dRsArg, dRiArg );
                    } else {
                        return new plane( cls.aui16UnCmp, cls.iHeight, cls.iWidth, cls.iWidth
                            , cls.iComponents, dRsArg, dRiArg );
                    }
                }
                case (4): {
                    if( isSignedArg ) {
                        var ai32 = misc.CastConv.convArray( cls.aui32UnCmp );
                        misc.CastConv.invMsb( ai32 );
                        return new plane( ai32, cls.iHeight, cls.iWidth, cls.iWidth
                            , cls.iComponents, dRsArg, dRiArg );
                    } else {
                        return new plane( cls.aui32UnCmp, cls.iHeight, cls.iWidth, cls.iWidth
                            , cls.iComponents, dRsArg, dRiArg );
                    }
                }
                default:
                    return null;
            }
        }

        /// <summary>
        /// Encodes a plane as JPEG-LS and returns the compressed bytes. iErrArg is passed through
        /// unchanged as the last setPara argument.
        /// </summary>
        public static byte[] calcAbyFromPlaneByCharLs( plane plArg, int iErrArg, out string strErrOut ) {
            strErrOut = null;
            if( plArg == null ) {
                strErrOut = "calcAbyFromPlaneByCharLs(plane plArg, int iErrArg): plArg is null.";
                return null;
            }
            plane pl2 = null;
            // One sample is encoded as is. Three or more are rebuilt in 012 order unless the plane
            // already has exactly three samples in that order. Two samples leave pl2 null, which
            // gives the not-supported message below.
            if( plArg.iSmp < 1 ) return null;
            if( plArg.iSmp == 1 ) pl2 = plArg;
            else if( 3 <= plArg.iSmp ) {
                if( plArg.iSmp != 3 || plArg.aiOffbyRgb[0] != 0 || plArg.aiOffbyRgb[1] != 1 || plArg.aiOffbyRgb[2] != 2 ) pl2 = plArg.convRgb( aiOffByRgb012 );
                else pl2 = plArg;
            }

            if( pl2 == null ) {
                strErrOut = "calcAbyFromPlaneByCharLs(plane plArg, int iErrArg): sample count not supported.";
                return null;
            }
            CharLsW cls = new CharLsW();
            // The codec parameters come from pl2, so a reordered plane's three samples and
            // geometry are what get encoded.
            cls.setPara( pl2.iDepth, pl2.iSmp, pl2.iWid, pl2.iStride, pl2.iHei, iErrArg );

            switch( pl2.typData ) {
                case (TypData.s8):
                case (TypData.u8):
                    byte[] abyU8 = null;
                    // Signed samples are converted to unsigned and passed through invMsb, so
                    // CharLsW always receives unsigned arrays. A missing source array for the
                    // chosen type returns null with a message.
                    if( pl2.typData == TypData.u8 ) {
                        abyU8 = pl2.m_aui8Img;
                    }
                    if( pl2.typData == TypData.s8 ) {
                        abyU8 = misc.CastConv.convArray( pl2.m_ai8Img );
                        misc.CastConv.invMsb( abyU8 );
                    }
                    if( abyU8 == null ) {
                        strErrOut = "calcAbyFromPlaneByCharLs(plane plArg, int iErrArg): source not set.";
                        return null;
                    }
                    cls.aui8UnCmp = abyU8;
                    break;
                case (TypData.s16):
                case (TypData.u16):
                    ushort[] auiU16 = null;
                    if( pl2.typData == TypData.u16 ) {
                        auiU16 = pl2.m_aui16Img;
                    }
                    if( pl2.typData == TypData.s16 ) {
                        auiU16 = misc.CastConv.convArray( pl2.m_ai16Img );
                        misc.CastConv.invMsb( auiU16 );
                    }
                    if( auiU16 == null ) {
                        strErrOut = "calcAbyFromPlaneByCharLs(plane plArg, int iErrArg): source not set.";
                        return null;
                    }
                    cls.aui16UnCmp = auiU16;
                    break;
                case (TypData.s32):
                case (TypData.u32):
                    uint[] auiU32 = null;
                    if( pl2.typData == TypData.u32 ) {
                        auiU32 = pl2.m_aui32Img;
                    }
                    if( pl2.typData == TypData.s32 ) {
                        auiU32 = misc.CastConv.convArray( pl2.m_ai32Img );
                        misc.CastConv.invMsb( auiU32 );
                    }
                    if( auiU32 == null ) {
                        strErrOut = "calcAbyFromPlaneByCharLs(plane plArg, int iErrArg): source not set.";
                        return null;
                    }
                    cls.aui32UnCmp = auiU32;
                    break;
            }

            // A true result from JpegLsEncode means failure.
            if( cls.JpegLsEncode() ) {
                strErrOut = "calcAbyFromPlaneByCharLs(plane plArg, int iErrArg): Encode failed.";
                return null;
            }
            return cls.abyCmp;
        }

        /// <summary>
        /// Decodes a lossless JPEG stream. The caller supplies the components, width and height,
        /// because they are set on IjgLessW before reading. The decoder always produces 16-bit
        /// unsigned samples, and the stride is read back from it afterwards.
        /// </summary>
        public static plane calcPlaneFromBstrImgByIjgLess( bString bstrArg, int iSmpArg, int iWidArg, int iHeiArg
            , bool isSignedArg, double dRsArg, double dRiArg, out string strErrOut ) {
            strErrOut = null;
            if( bstrArg == null ) {
                strErrOut = "calcPlaneFromBstrImgByIjgLess(): bstrArg is null.";
                return null;
            }
            IjgLessW ijg = new IjgLessW();
            bBuf bb = bstrArg.readToBbuf();
            ijg.abyCmp = bb.abyData;
            ijg.iComponents = iSmpArg;
            ijg.iWidth = iWidArg;
            ijg.iHeight = iHeiArg;
            // A true result from IjgLessReadData means failure; strErrOut is filled only when the
            // codec set strErr.
            if( ijg.IjgLessReadData() ) {
                if( ijg.strErr != null ) strErrOut = ijg.strErr;
                return null;
            }
            if( ijg.aui16UnCmp == null ) {
                strErrOut = "calcPlaneFromBstrImgByIjgLess(): Output of the encoder is null.";
                return null;
            }
            // For signed output, the 16-bit samples are converted to short and passed through
            // invMsb before the plane is built.
            if( isSignedArg ) {   // signed to bit invert
                short[] ai16 = misc.CastConv.convArray( ijg.aui16UnCmp );
                misc.CastConv.invMsb( ai16 );
                return new plane( ai16, ijg.iHeight, ijg.iStride, ijg.iWidth
                        , ijg.iComponents, dRsArg, dRiArg );
            }
            return new plane( ijg.aui16UnCmp, ijg.iHeight, ijg.iStride, ijg.iWidth
                , ijg.iComponents, dRsArg, dRiArg );
        }

        /// <summary>
        /// Encodes a plane as lossless JPEG, which here always takes 16-bit unsigned samples.
        /// Unsigned 8-, 32- and 64-bit types are converted to u16. Signed and floating types go to
        /// s16 and then through convArray and invMsb. Each conversion runs on a duplicate, so
        /// convToTyp does not change plArg.
        /// </summary>
        public static byte[] calcAbyFromPlaneByIjgLess( plane plArg, out string strErrOut ) {
            strErrOut = null;
            if( plArg == null ) {
                strErrOut = "calcAbyFromPlaneByIjgLess(): plArg is null.";
                return null;
            }
            IjgLessW ijg = new IjgLessW();
            switch( plArg.typData ) {
                case (TypData.u8):
                case (TypData.u32):
                case (TypData.u64): {
                    plane pl2 = plArg.duplicate();
                    pl2.convToTyp( TypData.u16 );
                    ijg.aui16UnCmp = pl2.m_aui16Img;
                    break;
                }
                case (TypData.s8):
                case (TypData.s32):
                case (TypData.s64):
                case (TypData.f32):
                case (TypData.d64): {
                    plane pl2 = plArg.duplicate();
                    pl2.convToTyp( TypData.s16 );
                    var ai16u = misc.CastConv.convArray( pl2.m_ai16Img );
                    misc.CastConv.invMsb( ai16u );
                    ijg.aui16UnCmp = ai16u;
                    break;
                }
                case (TypData.u16):
                    // u16 samples are handed over directly; s16 samples only need the convArray
                    // and invMsb step.
                    ijg.aui16UnCmp = plArg.m_aui16Img;
                    break;
                case (TypData.s16): {
                    var ai16u = misc.CastConv.convArray( plArg.m_ai16Img );
                    misc.CastConv.invMsb( ai16u );
                    ijg.aui16UnCmp = ai16u;
                    break;
                }
            }

            // Geometry is set after the samples, from plArg itself; the converted duplicates keep
            // the same sample count and layout.
            ijg.iComponents = plArg.iSmp;
            ijg.iWidth = plArg.iWid;
            ijg.iStride = plArg.iStride;
            ijg.iHeight = plArg.iHei;
            // A true result from IjgLessWriteData means failure, and the codec's own strErr, when
            // set, becomes strErrOut.
            if( ijg.IjgLessWriteData() ) {
                if( ijg.strErr != null ) strErrOut = ijg.strErr;
                return null;
            }
            return ijg.abyCmp;
        }

        /// <summary>
        /// Builds a one-sample plane of the same type, where each pixel is the weighted sum of its
        /// samples. With weights {0.5, 0.5} and samples 10 and 20, the result is 15.
        /// Convert.ChangeType rounds to the nearest integer for integer types, so 12.5 becomes 12,
        /// and it throws OverflowException when the sum is out of range. A one-sample plane returns
        /// a duplicate even when the weights are null. A weight array whose length differs from the
        /// sample count returns null.
        /// </summary>
        public plane convMono( double[] adMixArg ) {
            #region Input check
            if( m_iSmp < 1 ) return null;
            if( m_iSmp == 1 ) return duplicate();
            if( adMixArg == null ) return null;
            if( adMixArg.Length != m_iSmp ) return null;
            #endregion

            // The result keeps the stride, so pixels are written at stride*h+w and padding
            // positions keep their default value.
            plane plMx = new plane( m_typData, m_iHei, m_iWid, m_iStride, 1, m_dRS, m_dRI, aiOffByRgb000 );

            Array y, x;
            switch( m_typData ) {
                case (TypData.u8):
                    y = m_aui8Img;
                    x = plMx.m_aui8Img;
                    break;
                case (TypData.u16):
                    y = m_aui16Img;
                    x = plMx.m_aui16Img;
                    break;
                case (TypData.u32):
                    y = m_aui32Img;
                    x = plMx.m_aui32Img;
                    break;
                case (TypData.u64):
                    y = m_aui64Img;
                    x = plMx.m_aui64Img;
                    break;
                case (TypData.s8):
                    y = m_ai8Img;
                    x = plMx.m_ai8Img;
                    break;
                case (TypData.s16):
                    y = m_ai16Img;
                    x = plMx.m_ai16Img;
                    break;
                case (TypData.s32):
                    y = m_ai32Img;
                    x = plMx.m_ai32Img;
                    break;
                case (TypData.s64):
                    y = m_ai64Img;
                    x = plMx.m_ai64Img;
                    break;
                case (TypData.f32):
                    y = m_af32Img;
                    x = plMx.m_af32Img;
                    break;
                case (TypData.d64):
                    y = m_ad64Img;
                    x = plMx.m_ad64Img;
                    break;
                default:
                    return null;
            }

            double dSum;
            for( int h = 0; h < m_iHei; h++ ) {
                for( int w = 0; w < m_iWid; w++ ) {
                    // iS indexes the one-sample result, and iPos is the first sample of the same
                    // pixel in the source.
                    int iS = m_iStride * h + w;
                    int iPos = m_iSmp * iS;
                    dSum = 0;
                    for( int s = 0; s < m_iSmp; s++ ) {
                        dSum += adMixArg[s] * Convert.ToDouble( y.GetValue( iPos + s ) );
                    }
                    x.SetValue( Convert.ChangeType( dSum, x.GetType().GetElementType() ), iS );
                }
            }
            return plMx;
        }

        /// <summary>
        /// Builds a three-sample plane with channels moved to the offsets in aiRgbArg. With source
        /// offsets {0,1,2} and target {2,1,0}, source samples R,G,B land as B,G,R. Samples past the
        /// three colour offsets, such as a fourth sample, are dropped. A plane with fewer than
        /// three samples, or an argument that is not three entries long, returns null.
        /// </summary>
        public plane convRgb( int[] aiRgbArg ) {
            #region Input check
            if( m_iSmp < 3 ) return null;
            if( aiRgbArg == null || aiRgbArg.Length != 3 ) return null;
            // When the plane already has exactly three samples in the requested order, a duplicate
            // is returned instead of copying element by element.
            if( m_iSmp == 3 && aiRgbArg[0] == m_aiOffByRgb[0] && aiRgbArg[1] == m_aiOffByRgb[1] && aiRgbArg[2] == m_aiOffByRgb[2] ) return duplicate();
            #endregion

            plane plRgb = new plane( m_typData, m_iHei, m_iWid, m_iStride, 3, m_dRS, m_dRI, aiRgbArg );

            Array y, x;
            switch( m_typData ) {
                case (TypData.u8):
                    y = m_aui8Img;
                    x = plRgb.m_aui8Img;
                    break;
                case (TypData.u16):
                    y = m_aui16Img;
                    x = plRgb.m_aui16Img;
                    break;
                case (TypData.u32):
                    y = m_aui32Img;
                    x = plRgb.m_aui32Img;
                    break;
                case (TypData.u64):
                    y = m_aui64Img;
                    x = plRgb.m_aui64Img;
                    break;
                case (TypData.s8):
                    y = m_ai8Img;
                    x = plRgb.m_ai8Img;
                    break;
                case (TypData.s16):
                    y = m_ai16Img;
                    x = plRgb.m_ai16Img;
                    break;
                case (TypData.s32):
                    y = m_ai32Img;
                    x = plRgb.m_ai32Img;
                    break;
                case (TypData.s64):
                    y = m_ai64Img;
                    x = plRgb.m_ai64Img;
                    break;
                case (TypData.f32):
                    y = m_af32Img;
                    x = plRgb.m_af32Img;
                    break;
                case (TypData.d64):
                    y = m_ad64Img;
                    x = plRgb.m_ad64Img;
                    break;
                default:
                    return null;
            }

            for( int h = 0; h < m_iHei; h++ ) {
                for( int w = 0; w < m_iWid; w++ ) {
                    // The source position steps by the plane's sample count and the target
                    // position by 3, while both use the same stride. With 4 samples, stride 10, h
                    // 1 and w 2, iPos is 48 and iRgb is 36.
                    int iPos = m_iSmp*(m_iStride * h + w);
                    int iRgb = 3*(m_iStride * h + w);
                    for( int s = 0; s < 3; s++ ) {
                        // Channel s is read from its current offset m_aiOffByRgb[s] and written to
                        // its requested offset aiRgbArg[s].
                        x.SetValue( y.GetValue( iPos + m_aiOffByRgb[s] ), iRgb + aiRgbArg[s] );
                    }
                }
            }
            return plRgb;
        }


        #endregion
    }
}
