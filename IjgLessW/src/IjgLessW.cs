/*
 * Wraps the native IJGWin32 library to decode and encode JPEG Lossless images held as 16-bit
 * samples. The caller sets either the compressed bytes or the sample array, plus the image
 * dimensions, through properties and then calls one method. Each method pins the managed arrays
 * and fields with fixed and passes pointers to the native functions. IjgLessReadHeader writes the
 * component count, color space, width, stride and height straight into the fields, and
 * IjgLessReadData sizes its output from those fields. Every public method returns false on success
 * and true on failure, and a caught exception leaves its message and stack trace in strErr.
 */
using System;
using System.Runtime.InteropServices;   //[DllImport]を使用する

namespace IjgLessW20{
	public class IjgLessW{
		/// <summary>
		/// Library name shared by all three DllImport declarations below.
		/// </summary>
		const string strIjgLess = "IJGWin32";
		const bool isCli=true;
		//IJPEG SDKの定義
		const int	JCS_UNKNOWN = 0;
		const int	JCS_GRAYSCALE = 1;
		const int	JCS_RGB = 2;
		const int	JCS_YCbCr = 3;
		const int	JCS_CMYK = 4;
		const int	JCS_YCCK = 5;
		public string	strErr;
		//private メンバ
		private int		m_iColSpc;		//色数
		private int		m_iComponents;	//JPEG Losslessの圧縮色数
		private int		m_iWidth;		//原画像の幅
		/// <summary>
		/// Normally width rounded up to a multiple of 4 by the iWidth setter, and used as the row
		/// length in every buffer size.
		/// </summary>
		private int		m_iStride;		//原画像の幅調整値
		private int		m_iHeight;		//原画像の高さ
		private byte[]	m_abyCmp;		//原画像(圧縮データ)
		private UInt16[]	m_aui16UnCmp;	//圧縮後の画像(非圧縮データ)
		//public métodos
		public IjgLessW(){
			m_iColSpc=0;		//色数
			m_iComponents=0;	//JPEG Losslessの圧縮色数
			m_iWidth=0;			//原画像の幅
			m_iStride=0;		//原画像の幅調整値
			m_iHeight=0;		//原画像の高さ
		}
		~IjgLessW(){
		}
		/// <summary>
		/// Only drops the references to both arrays so they can be collected; the finalizer does
		/// nothing.
		/// </summary>
		public void Dispose(){
			m_abyCmp=null;		//原画像(圧縮データ)
			m_aui16UnCmp=null;	//圧縮後の画像(非圧縮データ)
		}
		//public プロパティ
		public byte[] abyCmp{		//原画像(圧縮データ)
			get{
				return m_abyCmp;
			}
			set{
				m_abyCmp=value;
			}
		}
		public UInt16[] aui16UnCmp{		//圧縮後の画像(非圧縮データ)
			get{
				return m_aui16UnCmp;
			}
			// Copies element by element, so later changes to the caller's array do not reach the
			// stored samples; null clears them.
			set{
				if(value==null){
					m_aui16UnCmp=null;
					return;
				}
				int iLength=value.Length;
				m_aui16UnCmp=new UInt16[iLength];
				for(int ii=0;ii<iLength;ii++){
					m_aui16UnCmp[ii]=value[ii];
				}
			}
		}
		public int iColSpc{		//色数
			get{
				return m_iColSpc;
			}
			set{
				m_iColSpc=value;
			}
		}
		public int iComponents{	//JPEG Losslessの圧縮色数
			get{
				return m_iComponents;
			}
			set{
				m_iComponents=value;
			}
		}
		public int iWidth{		//原画像の幅
			get{
				return m_iWidth;
			}
			set{
				m_iWidth=value;
				// Example: width 10 gives 10%4=2, so stride becomes 12; a later iStride assignment
				// overrides this until iWidth is set again.
				m_iStride=m_iWidth;
				if(m_iWidth%4!=0){
					m_iStride+=(4-m_iWidth%4);
				}
			}
		}
		public int iStride{		//原画像の幅調整値
			get{
				return m_iStride;
			}
			set{
				m_iStride=value;
			}
		}
		public int iHeight{		//原画像の高さ
			get{
				return m_iHeight;
			}
			set{
				m_iHeight=value;
			}
		}
		//公開関数
		public bool IjgLessReadHeader(){
			if(m_abyCmp==null)
				return true;
			//P/invokeの引数で配列を渡すときは固定し、アドレス渡しする必要がある
			unsafe{
				try{
					fixed (byte *apbyCmp=m_abyCmp){
						uint	ui32Param=(uint)m_abyCmp.Length;
						// Pinning the int fields lets the native call write the header values
						// directly into this object.
						fixed(int	*aipComponents=&m_iComponents,aipColSpc=&m_iColSpc,
									aipWidth=&m_iWidth,aipStride=&m_iStride,aipHeight=&m_iHeight){
							// The native return value is ignored; failure is detected only by the
							// component count being zero afterwards.
							IjgLessReadHeader(apbyCmp,ui32Param,aipComponents,aipColSpc,aipWidth,aipStride,aipHeight);
							//画像情報の設定
							if(0==m_iComponents)
								return true;
						}	//fixedおわり
					}
				}catch(Exception e){
					strErr=e.Message+"\n"+e.StackTrace;
					return true;
				}
			}
			return false;
		}
		//-----------------------------------------------------------------------------
		//	関数概要	JPEG Lossless圧縮データの解凍
		//	戻り値	false:成功 true:失敗
		//-----------------------------------------------------------------------------
		public bool IjgLessReadData(){
			if(m_abyCmp==null)
				return true;
			//P/invokeの引数で配列を渡すときは固定し、アドレス渡しする必要がある
			unsafe{
				try{
					fixed (byte *apbyCmp=m_abyCmp){
						uint	ui32CompLen=(uint)m_abyCmp.LongLength;
						uint	ui32ByteAll;
						uint	ui32Param;
						uint	*pui32Uncomp;
						//サイズを調べる
						long	lCount=PixelCount();
						if(lCount<=0||lCount>int.MaxValue){
							return true;
						}
						ui32ByteAll=(uint)lCount;
						m_aui16UnCmp=new UInt16[ui32ByteAll];
						uint	ui32Uncomp;
						fixed(UInt16 *aui16UnComp=m_aui16UnCmp){
							ui32Param=2*ui32ByteAll;
							pui32Uncomp=&ui32Uncomp;
							IjgLessReadData(apbyCmp,ui32CompLen,aui16UnComp,ui32Param,pui32Uncomp);
							 // Success is a positive decoded length reported by the native side.
							 if(0<ui32Uncomp)
								return false;
						}	//fixedおわり
						// If the first attempt decoded nothing, the header is re-read to refresh
						// the dimensions, the buffer is reallocated and decoding is tried once
						// more; a second failure ends at the final return true.
						this.IjgLessReadHeader();
						lCount=PixelCount();
						if(lCount<1||lCount>int.MaxValue){
							return true;
						}
						ui32ByteAll=(uint)lCount;
						m_aui16UnCmp=new UInt16[ui32ByteAll];
						fixed(UInt16 *aui16UnComp=m_aui16UnCmp){
							ui32Param=2*ui32ByteAll;
							pui32Uncomp=&ui32Uncomp;
							IjgLessReadData(apbyCmp,ui32CompLen,aui16UnComp,ui32Param,pui32Uncomp);
							 if(0<ui32Uncomp)
								return false;
						}	//fixedおわり
					}
				}catch(Exception e){
					strErr=e.Message+"\n"+e.StackTrace;
					return true;
				}
			}
			return true;
		}
		//-----------------------------------------------------------------------------
		//	関数概要	JPEG Lossless圧縮
		//	戻り値	false:成功 true:失敗
		//-----------------------------------------------------------------------------
		public bool IjgLessWriteData(){
			if(m_aui16UnCmp==null)
				return true;
			//P/invokeの引数で配列を渡すときは固定し、アドレス渡しする必要がある
			unsafe{
				try{
					fixed (UInt16 *aui16UnComp=m_aui16UnCmp){
						//圧縮用メモリ領域の確保
						long	lCount=PixelCount();
						// Output buffer is two bytes per sample plus 512, e.g. 288 samples give
						// 1088 bytes; sizes that would exceed int.MaxValue are rejected.
						if(lCount<0||2*lCount+512>int.MaxValue)
							return true;
						int		i32Len=(int)(2*lCount+512);
						byte[]	abyConp=new byte[i32Len];
						//配列を固定し、アドレス渡しする
						fixed(byte *apbyComp=abyConp){
							uint	ui32Components=(uint)m_iComponents;
							// Color space is derived from the component count alone: 1 gives
							// grayscale, 3 gives RGB, anything else unknown; the iColSpc field is
							// not used here.
							int		iColSpc=0;	//JCS_UNKNOWN
							if(1==ui32Components)
								iColSpc=1;	//JCS_GRAYSCALE
							else if(3==ui32Components)
								iColSpc=2;	//JCS_RGB
							uint	ui32Width=(uint)m_iWidth;
							uint	ui32Stride=(uint)m_iStride;
							uint	ui32Height=(uint)m_iHeight;
							uint	ui32Length=(uint)i32Len;
							// Order of entries: components, color space, width, stride, height,
							// output buffer length in bytes.
							uint[]	aui32Params=new uint[]{(uint)m_iComponents, (uint)iColSpc,
															ui32Width, ui32Stride, ui32Height, ui32Length};
							//圧縮
							fixed(uint *apui32Params=aui32Params){
								uint	ui32CompLen;
								uint	*pui32CompLen=&ui32CompLen;
								IjgLessWriteData(aui16UnComp,apui32Params,apbyComp,
												pui32CompLen);
								 //圧縮データの格納
								 if(0<ui32CompLen){
									int		iLenAll=(int)ui32CompLen;
									// Stored length is rounded up to even, e.g. 1001 becomes 1002,
									// and only 1001 bytes are copied, leaving the last byte zero.
									if(0!=(iLenAll%2))
										iLenAll++;
									m_abyCmp=new byte[iLenAll];
									Array.Copy(abyConp,m_abyCmp,(int)ui32CompLen);
									return false;
								}
							}	//入力パラメータfixedおわり
						}	//bufferのfixedおわり
					}	//入力バッファのfixedおわり
				}catch(Exception e){
					strErr=e.Message+"\n"+e.StackTrace;
					return true;
				}
			}
			return true;
		}
		//画素数(色数×幅調整値×高さ)を返す。不正な値のときは-1
		private long PixelCount(){
			// Returns -1 for any negative dimension or when components × stride exceeds
			// int.MaxValue; the final product with height can still exceed int.MaxValue, so
			// callers check the range again.
			if(m_iComponents<0||m_iStride<0||m_iHeight<0)
				return -1;
			long	lCount=(long)m_iComponents*m_iStride;
			if(lCount>int.MaxValue)
				return -1;
			return lCount*m_iHeight;
		}
		//(DLLの関数,公開するC#の関数名
		[DllImport(strIjgLess,EntryPoint="IjgLessReadHeader")]
		private static extern unsafe int IjgLessReadHeader(void* compressedData,uint uiLen,
							int* pComponents,int* pColSpc,int* pWidth,int* pStride,int* pHeight);

		/// <summary>
		/// prepairedLen is given in bytes, twice the number of samples in the output array.
		/// </summary>
		[DllImport(strIjgLess,EntryPoint="IjgLessReadData")]
		//(DLLの関数,公開するC#の関数名
		private static extern unsafe int IjgLessReadData(void* compressedData,
					uint compLen, void* uncompData, uint prepairedLen,uint* uncompLen);
		//(DLLの関数,公開するC#の関数名
		[DllImport(strIjgLess,EntryPoint="IjgLessWriteData")]
		private static extern unsafe int IjgLessWriteData(void* uncompressedData,
				uint* pui32params, byte* compData, uint* compLen);
	}
}
