/*
 * Renders a rectangle of a plane's stored samples into a System.Drawing Bitmap, repacks plane
 * samples into a bBuf of another numeric type and layout, and builds planes from images that
 * FreeImage decodes out of a bString. calcBmpFromPlanePart picks one of three branches: 24bpp
 * output with each RGB channel windowed on its own, 24bpp output through a palette of more than
 * 256 colours, or an 8bpp indexed bitmap. All three branches share the same window, orientation,
 * inversion and gamma set up at the start. The bufData overloads either copy samples with their
 * stored scaling or first re-encode them to a new RI/RS pair. calcPlaneFromBstrByFreeImage gets
 * its channel offsets through calcAiOffByRgbFromFiBmp, which relies on calcIOffByIMask;
 * calcDepthOfFreeImage separately reports a byte width for the same kind of input.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

using misc;

using @string = System.String;

namespace dcm_lib {
	#region plane

	/// <summary>
	/// 画像データ
	/// </summary>
	public partial class plane {

		/// <summary>
		/// planeのRGB配列をBMPに変換する.
		/// </summary>
		/// <param name="plArg">変換されるplane</param>
		/// <param name="rectOrgArg">変換されるplane内の矩形範囲</param>
		/// <param name="iSpinArg">変換後に右に90度回転する回数</param>
		/// <param name="isMirrorArg">変換後に上下方向に鏡像にする</param>
		/// <param name="isInvArg">変換後に最大値最小値を反転する</param>
		/// <param name="wlwwArg">表示するCT値の範囲を指定する値</param>
		/// <param name="isMono1Arg">変換する圧縮方式</param>
		/// <param name="aColPalArg">パレット色配列</param>
		/// <param name="aiGammaArg">非線形処理を行う配列</param>
		/// <param name="strErrOut">エラー文字列</param>
		public static Bitmap calcBmpFromPlanePart( plane plArg, Rectangle rectOrgArg,
			int iSpinArg, bool isMirrorArg, bool isInvArg, Wlww wlwwArg, bool isMono1Arg,
			Color[] aColPalArg, int[] aiGammaArg, out @string strErrOut ) {
			// Only the try block below sets an error string. The argument checks that follow throw
			// instead, and a null plane returns null with strErrOut still null.
			strErrOut = null;

			if( null == wlwwArg )
				throw new ArgumentNullException("wlwwArg");

			// The rectangle must be at least 1x1. It may still lie partly or wholly outside the
			// plane, because the loops give outside pixels a fill value instead of reading them.
			if( 1 > rectOrgArg.Width || 1 > rectOrgArg.Height )
				throw new ArgumentOutOfRangeException(
					"rectOrgArg", dcmSlice_str.calcBmpFromPlanePart_rectOrgArgError
				);

			if( null == plArg )
				return null;

			// The rectangle is converted to half-open bounds. X runs from iOfsXOrg up to but not
			// including iOverXOrg, and Y works the same way.
			int iOfsXOrg = rectOrgArg.X;
			int iOverXOrg = rectOrgArg.X + rectOrgArg.Width;
			int iOfsYOrg = rectOrgArg.Y;
			int iOverYOrg = rectOrgArg.Y + rectOrgArg.Height;

			// The window runs from level minus half the width to level plus half the width, turned
			// back into stored values: (edge - RI) / RS. For level 40, width 400, RI -1024 and RS 1
			// this gives l64Min 864 and l64Max 1264.
			Int64 l64Min = (Int64)( ( ( 2.0 * wlwwArg.dWl - wlwwArg.dWw ) / 2 - plArg.dRI ) / plArg.dRS );
			Int64 l64Max = (Int64)( ( ( 2.0 * wlwwArg.dWl + wlwwArg.dWw ) / 2 - plArg.dRI ) / plArg.dRS );
			// l64Rp is a fixed-point slope with 8 fractional bits that maps one stored unit inside
			// the window onto the 0..0xffff range. For width 400 and RS 1 it is 0xffff*256/400 =
			// 41942. A stored value of 1064 in the comment's example window then maps to
			// ((1064-864)*41942+0x80)>>8 = 32767.
			Int64 l64Rp = (Int64)( 0xffff * 0x100 * plArg.dRS / wlwwArg.dWw );
			// This is the value read for pixels outside the plane, and it goes through the same
			// window. With the example window, -32768 clamps to 0 and 32767 clamps to 0xffff. With
			// isMono1Arg, iInv is 0xffff, so 0xffff^0xffff gives index 0. When isInvArg is false,
			// outside pixels therefore land on gamma index 0 either way.
			Int32 i32Rmin = isMono1Arg ? 32767 : -32768; 

			// Spin (0..3) doubled plus a mirror bit gives orientation codes 0..7, and the switches
			// below dispatch on that code. A negative iSpinArg gives a negative remainder, which
			// falls to the default (unrotated) case.
			int iOrient = ( iSpinArg % 4 ) * 2;
			if( isMirrorArg ) {
				iOrient++;
			}
			// XORing a 16-bit index with 0xffff turns v into 0xffff-v. This inversion happens when
			// exactly one of isInvArg and isMono1Arg is set.
			int iInv = ( isInvArg != isMono1Arg ) ? 0xffff : 0;
			// The gamma table is indexed by windowed values up to 0xffff, so it needs at least
			// 65536 entries. When none is passed, one is made by dcmSlice2.aiGamma from the length
			// of the palette, or of the gray palette when no palette is given.
			int[] aiGammaUse = ( null == aiGammaArg ) ? dcmSlice2.aiGamma( ( null == aColPalArg ? clut.Clut.acol8Gray : aColPalArg ).Length ) : aiGammaArg;
			// For odd spins (90 or 270 degrees) the output bitmap takes the rectangle's height as
			// its width and its width as its height.
			bool isEvenSpin = 0 == ( iSpinArg % 2 );

			try {
				// This branch is taken for planes with three or more samples when there is no
				// palette or the palette is the shared gray one. Each of the first three channels
				// is windowed and gamma-mapped on its own, so colour survives.
				if( 3 <= plArg.iSmp && ( null == aColPalArg || clut.Clut.acol8Gray == aColPalArg ) ) {
					#region グレー階調のRGB24BPPの計算

					Bitmap bmpOut = new Bitmap( isEvenSpin ? rectOrgArg.Width : rectOrgArg.Height,
							isEvenSpin ? rectOrgArg.Height : rectOrgArg.Width,
							System.Drawing.Imaging.PixelFormat.Format24bppRgb );
					System.Drawing.Imaging.BitmapData bmpData = bmpOut.LockBits(
						new Rectangle( 0, 0, bmpOut.Width, bmpOut.Height ),
						System.Drawing.Imaging.ImageLockMode.ReadWrite, bmpOut.PixelFormat );

					// Stride can be larger than Width*3 because bitmap rows are padded. The
					// managed buffer is sized by stride and copied back whole, padding included.
					int iStrd = bmpData.Stride;
					int iSizImg = iStrd * bmpOut.Height;
					IntPtr ipImg = bmpData.Scan0;
					byte[] aui8Img = new byte[iSizImg];
					long l64Value;
					int iOfs = 0;
					int iXnew, iYnew, iRgb;
					
					for( iYnew = iOfsYOrg; iYnew < iOverYOrg; iYnew++ ) {
						for( iXnew = iOfsXOrg; iXnew < iOverXOrg; iXnew++ ) {
							// Each case maps source pixel (x, y) to a byte offset in the rotated
							// or mirrored output. Case 1 reverses the columns only. Case 2 sends x
							// to the reversed row and y to the column. For example, in a 3-wide
							// region, source (0,0) goes to output row 2, column 0.
							switch( iOrient ) {
								case 1: iOfs = ( iYnew - iOfsYOrg ) * iStrd + ( iOverXOrg - iXnew - 1 ) * 3; break;
								case 2: iOfs = ( iOverXOrg - iXnew - 1 ) * iStrd + ( iYnew - iOfsYOrg ) * 3; break;
								case 3: iOfs = ( iXnew - iOfsXOrg ) * iStrd + ( iYnew - iOfsYOrg ) * 3; break;
								case 4: iOfs = ( iOverYOrg - iYnew - 1 ) * iStrd + ( iOverXOrg - iXnew - 1 ) * 3; break;
								case 5: iOfs = ( iOverYOrg - iYnew - 1 ) * iStrd + ( iXnew - iOfsXOrg ) * 3; break;
								case 6: iOfs = ( iXnew - iOfsXOrg ) * iStrd + ( iOverYOrg - iYnew - 1 ) * 3; break;
								case 7: iOfs = ( iOverXOrg - iXnew - 1 ) * iStrd + ( iOverYOrg - iYnew - 1 ) * 3; break;
								default: iOfs = ( iYnew - iOfsYOrg ) * iStrd + ( iXnew - iOfsXOrg ) * 3; break;
							}
							for( iRgb = 0; iRgb < 3; iRgb++ ) {
								// Pixels outside the plane's width or height take the fill value
								// and never index the sample arrays.
								if( 0 > iXnew || plArg.iWid <= iXnew ||
									0 > iYnew || plArg.iHei <= iYnew ) {
										l64Value = i32Rmin;
								} else {
									// Samples are interleaved. The offset is the channel's
									// position from m_aiOffByRgb plus m_iSmp times the pixel index
									// x + m_iStride*y.
									int iOff = plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * iXnew + plArg.m_iSmp * plArg.m_iStride * iYnew;
									switch( plArg.m_typData ) {
										case TypData.u8: l64Value = plArg.m_aui8Img[iOff]; break;
										case TypData.s8: l64Value = plArg.m_ai8Img[iOff]; break;
										case TypData.u16: l64Value = plArg.m_aui16Img[iOff]; break;
										case TypData.s16: l64Value = plArg.m_ai16Img[iOff]; break;
										case TypData.u32: l64Value = plArg.m_aui32Img[iOff]; break;
										case TypData.s32: l64Value = plArg.m_ai32Img[iOff]; break;
										// Unsigned 64-bit values above Int64.MaxValue wrap
										// negative in this cast. Float and double samples are
										// truncated toward zero.
										case TypData.u64: l64Value = (Int64)plArg.m_aui64Img[iOff]; break;
										case TypData.s64: l64Value = plArg.m_ai64Img[iOff]; break;
										case TypData.f32: l64Value = (Int64)plArg.m_af32Img[iOff]; break;
										case TypData.d64: l64Value = (Int64)plArg.m_ad64Img[iOff]; break;
										default: l64Value = 0; break;
									}
								}
								// Values at or below the lower edge become 0, and values at or
								// above the upper edge become 0xffff. Values in between are scaled
								// with rounding by adding 0x80 before the shift by 8.
								if( l64Value <= l64Min ) {
									l64Value = 0;
								} else if( l64Value >= l64Max ) {
									l64Value = 0xffff;
								} else {
									l64Value = ( ( l64Value - l64Min ) * l64Rp + 0x80 ) >> 8;
								}

								// Format24bppRgb stores bytes as blue, green, red, so channel 0 is
								// written at +2 and channel 2 at +0. Only the low 8 bits of the
								// gamma entry are kept.
								aui8Img[iOfs + 2 - iRgb] = (Byte)aiGammaUse[(int)l64Value ^ iInv];
							}
						}
					}

					// The pixels are built in a managed array and copied in one block. UnlockBits
					// must follow the copy so the bitmap takes the new data.
					Marshal.Copy( aui8Img, 0, ipImg, iSizImg );
					bmpOut.UnlockBits( bmpData );
					return bmpOut;

					#endregion
				}

				// This branch is for palettes longer than 256 colours, which an 8bpp indexed
				// bitmap cannot hold. The channels are averaged into one value, windowed,
				// gamma-mapped and then looked up in the palette.
				if( null != aColPalArg && 256 < aColPalArg.Length ) {
					#region パレット色256以上のRGB24BPPの計算

					Bitmap bmpOut = new Bitmap( isEvenSpin ? rectOrgArg.Width : rectOrgArg.Height,
							isEvenSpin ? rectOrgArg.Height : rectOrgArg.Width,
							System.Drawing.Imaging.PixelFormat.Format24bppRgb );
					System.Drawing.Imaging.BitmapData bmpData = bmpOut.LockBits(
						new Rectangle( 0, 0, bmpOut.Width, bmpOut.Height ),
						System.Drawing.Imaging.ImageLockMode.ReadWrite, bmpOut.PixelFormat );

					int iStrd = bmpData.Stride;
					int iSizImg = iStrd * bmpOut.Height;
					IntPtr ipImg = bmpData.Scan0;
					byte[] aui8Img = new byte[iSizImg];
					// Single-sample planes use only channel 0 here, and planes with more channels
					// average at most three of them.
					int iRgbMax = Math.Min( 3, plArg.iSmp );
					long l64Value;
					int iOfs = 0;
					int iXnew, iYnew, iRgb, iOff;
					int iOver;
					int iColAve = 0;
					Color col;

					// iInv is reused here as the last palette index, and inversion subtracts from
					// it instead of XORing. For a 1024-colour palette, a gamma result of 10
					// becomes 1013.
					iInv = isInvArg ? aColPalArg.Length - 1 : 0;

					for( iYnew = iOfsYOrg; iYnew < iOverYOrg; iYnew++ ) {
						for( iXnew = iOfsXOrg; iXnew < iOverXOrg; iXnew++ ) {
							switch( iOrient ) {
								case 1: iOfs = ( iYnew - iOfsYOrg ) * iStrd + ( iOverXOrg - iXnew - 1 ) * 3; break;
								case 2: iOfs = ( iOverXOrg - iXnew - 1 ) * iStrd + ( iYnew - iOfsYOrg ) * 3; break;
								case 3: iOfs = ( iXnew - iOfsXOrg ) * iStrd + ( iYnew - iOfsYOrg ) * 3; break;
								case 4: iOfs = ( iOverYOrg - iYnew - 1 ) * iStrd + ( iOverXOrg - iXnew - 1 ) * 3; break;
								case 5: iOfs = ( iOverYOrg - iYnew - 1 ) * iStrd + ( iXnew - iOfsXOrg ) * 3; break;
								case 6: iOfs = ( iXnew - iOfsXOrg ) * iStrd + ( iOverYOrg - iYnew - 1 ) * 3; break;
								case 7: iOfs = ( iOverXOrg - iXnew - 1 ) * iStrd + ( iOverYOrg - iYnew - 1 ) * 3; break;
								default: iOfs = ( iYnew - iOfsYOrg ) * iStrd + ( iXnew - iOfsXOrg ) * 3; break;
							}
							l64Value = 0;

							for( iRgb = 0; iRgb < iRgbMax; iRgb++ ) {
								if( 0 > iXnew || plArg.iWid <= iXnew ||
									0 > iYnew || plArg.iHei <= iYnew ) {
										// An outside pixel adds the fill value once per channel.
										// After the division below, the average is the fill value
										// itself.
										l64Value += i32Rmin;
										continue;
								}
								iOver = ( iXnew + plArg.m_iStride * iYnew );
								iOff = plArg.m_aiOffByRgb[iRgb] + plArg.m_iSmp * iOver;
								switch( plArg.m_typData ) {
									case TypData.u8: l64Value += plArg.m_aui8Img[iOff]; break;
									case TypData.s8: l64Value += plArg.m_ai8Img[iOff]; break;
									case TypData.u16: l64Value += plArg.m_aui16Img[iOff]; break;
									case TypData.s16: l64Value += plArg.m_ai16Img[iOff]; break;
									case TypData.u32: l64Value += plArg.m_aui32Img[iOff]; break;
									case TypData.s32: l64Value += plArg.m_ai32Img[iOff]; break;
									case TypData.u64: l64Value += (Int64)plArg.m_aui64Img[iOff]; break;
									case TypData.s64: l64Value += plArg.m_ai64Img[iOff]; break;
									case TypData.f32: l64Value += (Int64)plArg.m_af32Img[iOff]; break;
									case TypData.d64: l64Value += (Int64)plArg.m_ad64Img[iOff]; break;
								}
							}

							// Integer division truncates toward zero. For example, channels 100,
							// 101 and 103 average to 101.
							l64Value /= iRgbMax;
							if( l64Value <= l64Min ) {
								l64Value = 0;
							}
							else if( l64Value >= l64Max ) {
								l64Value = 0xffff;
							} else {
								l64Value = ( ( l64Value - l64Min ) * l64Rp + 0x80 ) >> 8;
							}
							// The gamma output is used directly as a palette index. It must fall
							// inside the palette, or the lookup throws and the catch returns null.
							iColAve = isInvArg ? iInv - aiGammaUse[(int)l64Value] : aiGammaUse[(int)l64Value];

							col = aColPalArg[iColAve];
							aui8Img[iOfs + 2] = col.R;
							aui8Img[iOfs + 1] = col.G;
							aui8Img[iOfs + 0] = col.B;
						}
					}

					Marshal.Copy( aui8Img, 0, ipImg, iSizImg );
					bmpOut.UnlockBits( bmpData );
					return bmpOut;

					#endregion
				}

				#region インデクスBMPの計算

				// The indexed path is used when neither 24bpp branch applied. Array.Copy needs
				// aColPalArg to be non-null with at least 256 entries; otherwise it throws, and
				// the catch below reports the error.
				Bitmap bmpOut2 = new Bitmap(
					isEvenSpin ? rectOrgArg.Width : rectOrgArg.Height,
					isEvenSpin ? rectOrgArg.Height : rectOrgArg.Width,
					System.Drawing.Imaging.PixelFormat.Format8bppIndexed );
				System.Drawing.Imaging.ColorPalette bmpPal = bmpOut2.Palette;
				Array.Copy( aColPalArg, bmpPal.Entries, 256 );
				bmpOut2.Palette = bmpPal;
				System.Drawing.Imaging.BitmapData bmpData2 = bmpOut2.LockBits(
					new Rectangle( 0, 0, bmpOut2.Width, bmpOut2.Height ),
					System.Drawing.Imaging.ImageLockMode.ReadWrite, bmpOut2.PixelFormat );

				int iStrd2 = bmpData2.Stride;
				int iSizImg2 = iStrd2 * bmpOut2.Height;
				IntPtr ipImg2 = bmpData2.Scan0;
				byte[] aui8Img2 = new byte[iSizImg2];
				long l64Value2;
				int iOfs2 = 0;
				int iRgb2 = 0;
				int iOff2;
				int iXnew2, iYnew2;

				for( iYnew2 = iOfsYOrg; iYnew2 < iOverYOrg; iYnew2++ ) {
					for( iXnew2 = iOfsXOrg; iXnew2 < iOverXOrg; iXnew2++ ) {
						switch( iOrient ) {
							case 1: iOfs2 = ( iYnew2 - iOfsYOrg ) * iStrd2 + ( iOverXOrg - iXnew2 - 1 ); break;
							case 2: iOfs2 = ( iOverXOrg - iXnew2 - 1 ) * iStrd2 + ( iYnew2 - iOfsYOrg ); break;
							case 3: iOfs2 = ( iXnew2 - iOfsXOrg ) * iStrd2 + ( iYnew2 - iOfsYOrg ); break;
							case 4: iOfs2 = ( iOverYOrg - iYnew2 - 1 ) * iStrd2 + ( iOverXOrg - iXnew2 - 1 ); break;
							case 5: iOfs2 = ( iOverYOrg - iYnew2 - 1 ) * iStrd2 + ( iXnew2 - iOfsXOrg ); break;
							case 6: iOfs2 = ( iXnew2 - iOfsXOrg ) * iStrd2 + ( iOverYOrg - iYnew2 - 1 ); break;
							case 7: iOfs2 = ( iOverXOrg - iXnew2 - 1 ) * iStrd2 + ( iOverYOrg - iYnew2 - 1 ); break;
							default: iOfs2 = ( iYnew2 - iOfsYOrg ) * iStrd2 + ( iXnew2 - iOfsXOrg ); break;
						}
						if( 0 > iXnew2 || plArg.iWid <= iXnew2 ||
							0 > iYnew2 || plArg.iHei <= iYnew2 ) {
								l64Value2 = i32Rmin;
						} else {
							// Channel 0 is read first. For planes with three or more samples this
							// value is then replaced by the average of three channels.
							iOff2 = plArg.m_aiOffByRgb[0] + plArg.m_iSmp * iXnew2 + plArg.m_iSmp * plArg.m_iStride * iYnew2;
							switch( plArg.m_typData ) {
								case TypData.u8: l64Value2 = plArg.m_aui8Img[iOff2]; break;
								case TypData.s8: l64Value2 = plArg.m_ai8Img[iOff2]; break;
								case TypData.u16: l64Value2 = plArg.m_aui16Img[iOff2]; break;
								case TypData.s16: l64Value2 = plArg.m_ai16Img[iOff2]; break;
								case TypData.u32: l64Value2 = plArg.m_aui32Img[iOff2]; break;
								case TypData.s32: l64Value2 = plArg.m_ai32Img[iOff2]; break;
								case TypData.u64: l64Value2 = (Int64)plArg.m_aui64Img[iOff2]; break;
								case TypData.s64: l64Value2 = plArg.m_ai64Img[iOff2]; break;
								case TypData.f32: l64Value2 = (Int64)plArg.m_af32Img[iOff2]; break;
								case TypData.d64: l64Value2 = (Int64)plArg.m_ad64Img[iOff2]; break;
								default: l64Value2 = 0; break;
							}
							if( 3 <= plArg.iSmp ) {
								l64Value2 = 0;
								for( iRgb2 = 0; iRgb2 < 3; iRgb2++ ) {
									// The channel-0 offset is removed and each channel's own
									// offset added. getD64Val therefore reads the same pixel's
									// red, green and blue, and each value is truncated to an
									// integer.
									l64Value2 += (Int64)plArg.getD64Val( iOff2 - plArg.m_aiOffByRgb[0] + plArg.m_aiOffByRgb[iRgb2] );
								}
								l64Value2 /= 3;
							}
						}
						if( l64Value2 <= l64Min ) {
							l64Value2 = 0;
						}
						else if( l64Value2 >= l64Max ) {
							l64Value2 = 0xffff;
						} else {
							l64Value2 = ( ( l64Value2 - l64Min ) * l64Rp + 0x80 ) >> 8;
						}
						// One byte per pixel is written, the inverted gamma entry cast to byte,
						// and the palette copied above turns it into a colour.
						aui8Img2[iOfs2] = (Byte)aiGammaUse[(int)l64Value2 ^ iInv];
					}
				}

				Marshal.Copy( aui8Img2, 0, ipImg2, iSizImg2 );
				bmpOut2.UnlockBits( bmpData2 );
				return bmpOut2;

				#endregion
			}
			catch( System.Exception ex ) {
				// An exception in any branch ends up here. The message and stack trace go to
				// strErrOut and the method returns null.
				strErrOut = dcmSlice_str.calcBmpByPlane_Error + "\n" +
					string.Format( dcmSlice_str._EX_MSG, ex.Message ) + "\n" +
					ex.StackTrace + "\n";
			}
			return null;
		}

		/// <summary>
		/// プレーンを別様の詰め方に変換する。
		/// </summary>
		public bBuf bufData( TypData typArg, bool isBigArg, bool isSmpByPlaneArg ) {
			// Uses the plane's full height and width.
			return bufData( typArg, isBigArg, isSmpByPlaneArg, iHei, iWid );
		}

		/// <summary>
		/// プレーンを別様の詰め方に変換する。
		/// </summary>
		public bBuf bufData( TypData typArg, bool isBigArg, bool isSmpByPlaneArg, int iHArg, int iWArg ) {
			// Bytes per value come from the target type. Three or more samples are written as
			// three channels, and any other count is written as one.
			int iDepByPix = iDepByTyp( typArg );
			int iSmp = ( 3 <= m_iSmp ) ? 3 : 1;
			// Requests larger than the plane are clipped to it, and the buffer is sized from the
			// clipped dimensions.
			int iWout = ( iWArg < iWid ) ? iWArg : iWid;
			int iHout = ( iHArg < iHei ) ? iHArg : iHei;
			int iSizOut = iDepByPix * iSmp * iWout * iHout;
			bBuf abufOut = new bBuf( iSizOut );

			for( int iY = 0; iY < iHout; iY++ ) {
				for( int iX = 0; iX < iWout; iX++ ) {
					for( int iC = 0; iC < iSmp; iC++ ) {
						int iOfsOut;
						// With isSmpByPlaneArg, each channel fills its own contiguous block;
						// without it, the channels alternate per pixel. For depth 2 on a 2x2
						// output with channel 1 at (x=1, y=0), the planar offset is 2*(4+0+1)=10
						// and the interleaved offset is 2*(1+3*1)=8.
						if( isSmpByPlaneArg ) {
							iOfsOut = iDepByPix * ( iWout * iHout * iC + iWout * iY + iX );
						} else {
							iOfsOut = iDepByPix * ( iC + iSmp * ( iWout * iY + iX ) );
						}

						// Offsets built from the clipped sizes always fit, so this check is not
						// expected to fire. If it does, it asserts in debug builds and returns
						// null.
						if( iSizOut < iOfsOut + iDepByPix ) {
							System.Diagnostics.Debug.Assert( false, "あり得ない" );
							return null;
						}
						bString bstrOut = new bString( abufOut, iOfsOut, iDepByPix );
					
						switch( typArg ) {
							// Integer targets read the stored value as signed or unsigned 64-bit
							// and write iDepByPix bytes in the requested byte order. Float and
							// double writes take no byte-order flag.
							case TypData.s8: bstrOut.writeFromLong( getI64Val( iY, iX, m_aiOffByRgb[iC] ), isBigArg ); break;
							case TypData.s16: bstrOut.writeFromLong( getI64Val( iY, iX, m_aiOffByRgb[iC] ), isBigArg ); break;
							case TypData.s32: bstrOut.writeFromLong( getI64Val( iY, iX, m_aiOffByRgb[iC] ), isBigArg ); break;
							case TypData.s64: bstrOut.writeFromLong( getI64Val( iY, iX, m_aiOffByRgb[iC] ), isBigArg ); break;
							case TypData.u8: bstrOut.writeFromUlong( getUi64Val( iY, iX, m_aiOffByRgb[iC] ), isBigArg ); break;
							case TypData.u16: bstrOut.writeFromUlong( getUi64Val( iY, iX, m_aiOffByRgb[iC] ), isBigArg ); break;
							case TypData.u32: bstrOut.writeFromUlong( getUi64Val( iY, iX, m_aiOffByRgb[iC] ), isBigArg ); break;
							case TypData.u64: bstrOut.writeFromUlong( getUi64Val( iY, iX, m_aiOffByRgb[iC] ), isBigArg ); break;
							case TypData.f32: bstrOut.writeFromFloat( getF32Val( iY, iX, m_aiOffByRgb[iC] ) ); break;
							case TypData.d64: bstrOut.writeFromDouble( getD64Val( iY, iX, m_aiOffByRgb[iC] ) ); break;
						}
					}
				}
			}
			return abufOut;
		}

		/// <summary>
		/// プレーンを別様の詰め方に変換する。
		/// </summary>
		public bBuf bufData( TypData typArg, bool isBigArg, bool isSmpByPlaneArg, double dRiArg, double dRsArg ) {
			return bufData( typArg, isBigArg, isSmpByPlaneArg, iHei, iWid, dRiArg, dRsArg );
		}

		/// <summary>
		/// プレーンを別様の詰め方に変換する。
		/// </summary>
		public bBuf bufData( TypData typArg, bool isBigArg, bool isSmpByPlaneArg, int iHArg, int iWArg, double dRiArg, double dRsArg ) {
			// RI and RS are compared with exact double equality. Only an exact match skips
			// re-encoding and goes to the plain copy.
			if( m_dRI == dRiArg && m_dRS == dRsArg ) {
				return bufData( typArg, isBigArg, isSmpByPlaneArg, iHArg, iWArg );
			}

			int iSmp = ( 3 <= m_iSmp ) ? 3 : 1;
			int iDepByPix = iDepByTyp( typArg );
			// Unlike the plain copy, this buffer is sized and addressed with the requested iWArg
			// and iHArg. When those exceed the plane, the cells past its edge are never written.
			int iSizOut = iDepByPix * iSmp * iWArg * iHArg;
			bBuf abufOut = new bBuf( iSizOut );
			bString bstrOut;
			double dValue;
			int iX, iY, iC;
			int iHnow = ( iHArg < iHei ) ? iHArg : iHei;
			int iWnow = ( iWArg < iWid ) ? iWArg : iWid;

			for( iY = 0; iY < iHnow; iY++ ) {
				for( iX = 0; iX < iWnow; iX++ ) {
					for( iC = 0; iC < iSmp; iC++ ) {
						dValue = getD64Val( iY, iX, m_aiOffByRgb[iC] );
						// Values are decoded with this plane's RI/RS, re-encoded with the
						// requested ones, and then cast to the target type. The casts truncate
						// toward zero.
						dValue = dEncodeRiRs( dRiArg, dRsArg, dDecodeRiRs( dValue ) );

						int iOfsOut;
						if( isSmpByPlaneArg ) {
							iOfsOut = iDepByPix * ( iWArg * iHArg * iC + iWArg * iY + iX );
						} else {
							iOfsOut = iDepByPix * ( iC + iSmp * ( iWArg * iY + iX ) );
						}

						// Offsets stay within the requested size, so this guard returns null only
						// if the layout arithmetic goes wrong.
						if( iSizOut < iOfsOut + iDepByPix ) {
							return null;
						}
						bstrOut = new bString( abufOut, iOfsOut, iDepByPix );

						switch( typArg ) {
							case TypData.s8: bstrOut.writeFromLong( (Int64)dValue, isBigArg ); break;
							case TypData.s16: bstrOut.writeFromLong( (Int64)dValue, isBigArg ); break;
							case TypData.s32: bstrOut.writeFromLong( (Int64)dValue, isBigArg ); break;
							case TypData.s64: bstrOut.writeFromLong( (Int64)dValue, isBigArg ); break;
							case TypData.u8: bstrOut.writeFromUlong( (UInt64)dValue, isBigArg ); break;
							case TypData.u16: bstrOut.writeFromUlong( (UInt64)dValue, isBigArg ); break;
							case TypData.u32: bstrOut.writeFromUlong( (UInt64)dValue, isBigArg ); break;
							case TypData.u64: bstrOut.writeFromUlong( (UInt64)dValue, isBigArg ); break;
							case TypData.f32: bstrOut.writeFromFloat( (Single)dValue ); break;
							case TypData.d64: bstrOut.writeFromDouble( dValue ); break;
						}
					}
				}
			}
			return abufOut;
		}

		/// <summary>
		/// FreeImage対応のBstrからImage I/Oの形式を計算する
		/// </summary>
		public static int calcDepthOfFreeImage( bString bstrArg, out @string strErrOut ) {
			// Returns 0 for a null input, when the FreeImage library is not available, and on any
			// exception. In the last two cases strErrOut is set.
			strErrOut = null;
			if( null == bstrArg ) {
				return 0;
			}
			try {
				if( false == FreeImageAPI.FreeImage.IsAvailable() ) {
					strErrOut = "FreeImage is not available.";
					return 0;
				}
				System.IO.MemoryStream msn = new System.IO.MemoryStream(
					bstrArg.abyData, (int)bstrArg.lStart, (int)bstrArg.lLen
				);
				FreeImageAPI.FreeImageBitmap fiBmp = new FreeImageAPI.FreeImageBitmap( msn );
				// Types not matched below keep the value 2. For bitmaps the value is whole bytes
				// per pixel, with 1- to 8-bit depths all giving 1. For float types it is the width
				// of one component, so FIT_RGBF gives 4, not 12.
				int iDepPix = 2;
				switch( fiBmp.ImageType ) {
					case FreeImageAPI.FREE_IMAGE_TYPE.FIT_BITMAP: {
						switch( fiBmp.ColorDepth ) {
							case 1:
							case 2:
							case 4:
							case 8: { iDepPix = 1; break; }
							case 16: { iDepPix = 2; break; }
							case 24: { iDepPix = 3; break; }
							case 32: { iDepPix = 4; break; }
						}
						break;
					}
					case FreeImageAPI.FREE_IMAGE_TYPE.FIT_UINT16:
					case FreeImageAPI.FREE_IMAGE_TYPE.FIT_INT16: {
						iDepPix = 2;
						break;
					}
					case FreeImageAPI.FREE_IMAGE_TYPE.FIT_UINT32:
					case FreeImageAPI.FREE_IMAGE_TYPE.FIT_INT32:
					case FreeImageAPI.FREE_IMAGE_TYPE.FIT_FLOAT:
					case FreeImageAPI.FREE_IMAGE_TYPE.FIT_RGBF:
					case FreeImageAPI.FREE_IMAGE_TYPE.FIT_RGBAF: {
						iDepPix = 4;
						break;
					}
					case FreeImageAPI.FREE_IMAGE_TYPE.FIT_DOUBLE:
					case FreeImageAPI.FREE_IMAGE_TYPE.FIT_COMPLEX: {
						iDepPix = 8;
						break;
					}
				}
				// The FreeImage bitmap and the stream are released only on this success path.
				fiBmp.Dispose();
				msn.Close();
				return iDepPix;
			}
			catch( System.Exception ex ) {
				strErrOut = dcmFile_str.calcBstrImgAsJpegToIntArray_JpegError + "\n" +
					String.Format( dcmFile_str._EX_MSG, ex.Message ) + "\n" +
					ex.StackTrace + "\n";
				return 0;
			}
		}

		/// <summary>
		/// FreeImageのiRedMask等から0～3を取得する
		/// </summary>
		public static int calcIOffByIMask( uint iMaskArg ) {
			// Maps a channel mask to the index of the byte it covers; for example, 0xff0000 gives
			// 2. Any other mask, including 0, gives 0.
			if( 0xff == iMaskArg ) {
				return 0;
			} else if( 0xff00 == iMaskArg ) {
				return 1;
			} else if( 0xff0000 == iMaskArg ) {
				return 2;
			} else if( 0xff000000 == iMaskArg ) {
				return 3;
			}
			return 0;
		}

		/// <summary>
		/// FreeImageから Mask情報を取得する
		/// </summary>
		public static int[] calcAiOffByRgbFromFiBmp( FreeImageAPI.FreeImageBitmap fiBmpArg, int iDepPixArg ) {
			// The result holds the byte offsets of red, green and blue, in that order, and is used
			// as a plane's per-channel offset table.
			int[] aiOfsRet = new int[3];
			aiOfsRet[0] = calcIOffByIMask( fiBmpArg.RedMask );
			aiOfsRet[1] = calcIOffByIMask( fiBmpArg.GreenMask );
			aiOfsRet[2] = calcIOffByIMask( fiBmpArg.BlueMask );
			return aiOfsRet;
		}

		/// <summary>
		/// FreeImage対応のBstrよりplaneを生成する
		/// </summary>
		public static plane calcPlaneFromBstrByFreeImage( bString bstrArg, bool isSignedArg,
			double dRsArg, double dRiArg, out @string strErrOut ) {
			// Returns null with no error for a null input. Returns null with a message when
			// FreeImage is not available or decoding throws.
			strErrOut = null;
			if( null == bstrArg ) {
				return null;
			}
			try {
				if( false == FreeImageAPI.FreeImage.IsAvailable() ) {
					strErrOut = "FreeImage is not available.";
					return null;
				}
				// The stream covers only the bString's slice, from lStart for lLen bytes of
				// abyData.
				System.IO.MemoryStream msn = new System.IO.MemoryStream(
					bstrArg.abyData, (int)bstrArg.lStart, (int)bstrArg.lLen );
				FreeImageAPI.FreeImageBitmap fiBmp = new FreeImageAPI.FreeImageBitmap( msn );

				int iWid = fiBmp.Width;
				int iHei = fiBmp.Height;

				switch( fiBmp.ImageType ) {
					#region FIT_BITMAP
					case FreeImageAPI.FREE_IMAGE_TYPE.FIT_BITMAP: {
						switch( fiBmp.ColorDepth ) {
							case 8: {
								byte[] abyDat = new byte[iWid * iHei];
								// FreeImage scanlines are stored bottom-up, so scanline iY is
								// written to row iHei-iY-1. For a height of 3, scanline 0 becomes
								// row 2. Only iWid values are copied per row, which leaves out any
								// scanline padding.
								for( int iY = 0; iY < iHei; iY++ ) {
									IntPtr ipScan = fiBmp.GetScanlinePointer( iY );
									Marshal.Copy( ipScan, abyDat, iWid * ( iHei - iY - 1 ), iWid );
								}
								return new plane( abyDat, iHei, iWid, iWid, 1, dRsArg, dRiArg, aiOffByRgb000 );
							}
							case 16: {
								short[] aDat = new short[iWid * iHei];
								for( int iY = 0; iY < iHei; iY++ ) {
									IntPtr ipScan = fiBmp.GetScanlinePointer( iY );
									Marshal.Copy( ipScan, aDat, iWid * ( iHei - iY - 1 ), iWid );
								}
								if( isSignedArg ) {
									for( int i = 0; i < aDat.Length; i++ ) {
										// XOR with -0x8000 flips the top bit of each 16-bit value.
										// 0x0000 becomes -32768, and -1 becomes 32767.
										aDat[i] = (short)( aDat[i] ^ -0x8000 );
									}
								}
								return new plane( aDat, iHei, iWid, iWid, 1, dRsArg, dRiArg, aiOffByRgb000 );
							}
							case 24: {
								byte[] abyDat = new byte[3 * iWid * iHei];
								for( int iY = 0; iY < iHei; iY++ ) {
									IntPtr ipScan = fiBmp.GetScanlinePointer( iY );
									Marshal.Copy( ipScan, abyDat, 3 * iWid * ( iHei - iY - 1 ), 3 * iWid );
								}
								// For 24- and 32-bit pixels, the channel positions come from the
								// bitmap's colour masks instead of a fixed order.
								return new plane( abyDat, iHei, iWid, iWid, 3, dRsArg, dRiArg, calcAiOffByRgbFromFiBmp( fiBmp, 3 ) );
							}
							case 32: {
								byte[] abyDat = new byte[4 * iWid * iHei];
								for( int iY = 0; iY < iHei; iY++ ) {
									IntPtr ipScan = fiBmp.GetScanlinePointer( iY );
									Marshal.Copy( ipScan, abyDat, 4 * iWid * ( iHei - iY - 1 ), 4 * iWid );
								}
								return new plane( abyDat, iHei, iWid, iWid, 4, dRsArg, dRiArg, calcAiOffByRgbFromFiBmp( fiBmp, 4 ) );
							}
						}
						// Other bitmap depths, such as 1, 2 or 4 bits, break out here and return
						// null with strErrOut left null.
						break;
					}
					#endregion
					#region FIT_DOUBLE
					// Complex pixels hold two doubles each, so the plane gets 2 samples per pixel
					// and the fixed offset table aiOffByRgb000.
					case FreeImageAPI.FREE_IMAGE_TYPE.FIT_COMPLEX: {
						double[] adDat = new double[2 * iWid * iHei];
						for( int iY = 0; iY < iHei; iY++ ) {
							IntPtr ipScan = fiBmp.GetScanlinePointer( iY );
							Marshal.Copy( ipScan, adDat, 2 * iWid * ( iHei - iY - 1 ), 2 * iWid );
						}
						return new plane( adDat, iHei, iWid, iWid, 2, dRsArg, dRiArg, aiOffByRgb000 );
					}
					case FreeImageAPI.FREE_IMAGE_TYPE.FIT_DOUBLE: {
						double[] adDat = new double[1 * iWid * iHei];
						for( int iY = 0; iY < iHei; iY++ ) {
							IntPtr ipScan = fiBmp.GetScanlinePointer( iY );
							Marshal.Copy( ipScan, adDat, 1 * iWid * ( iHei - iY - 1 ), 1 * iWid );
						}
						return new plane( adDat, iHei, iWid, iWid, 1, dRsArg, dRiArg, aiOffByRgb000 );
					}
					#endregion
					#region FIT_FLOAT
					case FreeImageAPI.FREE_IMAGE_TYPE.FIT_FLOAT: {
						float[] aDat = new float[1 * iWid * iHei];
						for( int iY = 0; iY < iHei; iY++ ) {
							IntPtr ipScan = fiBmp.GetScanlinePointer( iY );
							Marshal.Copy( ipScan, aDat, 1 * iWid * ( iHei - iY - 1 ), 1 * iWid );
						}
						return new plane( aDat, iHei, iWid, iWid, 1, dRsArg, dRiArg, aiOffByRgb000 );
					}
					#endregion
					#region FIT_RGBAF/FIT_RGBF
					// The float RGBA and RGB types keep FreeImage's component order and use
					// aiOffByRgb012 as their offset table.
					case FreeImageAPI.FREE_IMAGE_TYPE.FIT_RGBAF: {
						float[] aDat = new float[4 * iWid * iHei];
						for( int iY = 0; iY < iHei; iY++ ) {
							IntPtr ipScan = fiBmp.GetScanlinePointer( iY );
							Marshal.Copy( ipScan, aDat, 4 * iWid * ( iHei - iY - 1 ), 4 * iWid );
						}
						return new plane( aDat, iHei, iWid, iWid, 4, dRsArg, dRiArg, aiOffByRgb012 );
					}
					case FreeImageAPI.FREE_IMAGE_TYPE.FIT_RGBF: {
						float[] aDat = new float[3 * iWid * iHei];
						for( int iY = 0; iY < iHei; iY++ ) {
							IntPtr ipScan = fiBmp.GetScanlinePointer( iY );
							Marshal.Copy( ipScan, aDat, 3 * iWid * ( iHei - iY - 1 ), 3 * iWid );
						}
						return new plane( aDat, iHei, iWid, iWid, 3, dRsArg, dRiArg, aiOffByRgb012 );
					}
					#endregion
					#region FIT_INT32/FIT_UINT32
					case FreeImageAPI.FREE_IMAGE_TYPE.FIT_INT32:
					case FreeImageAPI.FREE_IMAGE_TYPE.FIT_UINT32: {
						int[] aiDat = new int[iWid * iHei];
						for( int iY = 0; iY < iHei; iY++ ) {
							IntPtr ipScan = fiBmp.GetScanlinePointer( iY );
							Marshal.Copy( ipScan, aiDat, iWid * ( iHei - iY - 1 ), iWid );
						}
						// When a signed plane is wanted, FIT_UINT32 data first goes through
						// misc.CastConv.invMsb, and FIT_INT32 data is used as read. When unsigned
						// is wanted, either type goes through misc.CastConv.convArray.
						if( isSignedArg ) {
							if( FreeImageAPI.FREE_IMAGE_TYPE.FIT_UINT32 == fiBmp.ImageType ) {
								misc.CastConv.invMsb( aiDat );
							}
							return new plane( aiDat, iHei, iWid, iWid, 1, dRsArg, dRiArg, aiOffByRgb000 );
						} else {
							return new plane( misc.CastConv.convArray( aiDat ), iHei, iWid, iWid, 1, dRsArg, dRiArg, aiOffByRgb000 );
						}
					}
					#endregion
					#region FIT_UINT16/FIT_INT16
					case FreeImageAPI.FREE_IMAGE_TYPE.FIT_UINT16:
					case FreeImageAPI.FREE_IMAGE_TYPE.FIT_INT16: {
						short[] aDat = new short[iWid * iHei];
						for( int iY = 0; iY < iHei; iY++ ) {
							IntPtr ipScan = fiBmp.GetScanlinePointer( iY );
							Marshal.Copy( ipScan, aDat, iWid * ( iHei - iY - 1 ), iWid );
						}
						// The 16-bit types follow the same signed and unsigned rule as the 32-bit
						// case above.
						if( isSignedArg ) {
							if( FreeImageAPI.FREE_IMAGE_TYPE.FIT_UINT16 == fiBmp.ImageType ) {
								misc.CastConv.invMsb( aDat );
							}
							return new plane( aDat, iHei, iWid, iWid, 1, dRsArg, dRiArg, aiOffByRgb000 );
						} else {
							return new plane( misc.CastConv.convArray( aDat ), iHei, iWid, iWid, 1, dRsArg, dRiArg, aiOffByRgb000 );
						}
					}
					#endregion
				}
			}
			catch( System.Exception ex ) {
				strErrOut = dcmFile_str.calcBstrImgAsJpegToIntArray_JpegError + "\n" +
					String.Format( dcmFile_str._EX_MSG, ex.Message ) + "\n" +
					ex.StackTrace + "\n";
				return null;
			}
			// Image types with no case above, and bitmap depths not handled, reach this point and
			// return null with no error string.
			return null;
		}
	}

	#endregion

}
