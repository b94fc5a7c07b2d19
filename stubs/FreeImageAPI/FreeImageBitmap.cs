// Stand-in for FreeImage.NET over Debian's libfreeimage3: a FIBITMAP handle with the members dcm_lib
// calls. Scanline 0 is the bottom row, as in FreeImage.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace FreeImageAPI {
	public class FreeImageBitmap : IDisposable {
		private IntPtr m_dib;

		/// <summary>
		/// Loads an image from the stream; the format is told from the data.
		/// </summary>
		public unsafe FreeImageBitmap( Stream stream ) {
			MemoryStream ms = new MemoryStream();
			stream.CopyTo( ms );
			byte[] aby = ms.ToArray();
			fixed( byte* pby = aby ) {
				IntPtr ipMem = FreeImage.OpenMemory( (IntPtr)pby, (uint)aby.Length );
				m_dib = FreeImage.LoadFromMemory( FreeImage.GetFileTypeFromMemory( ipMem, 0 ), ipMem, 0 );
				FreeImage.CloseMemory( ipMem );
			}
			if( IntPtr.Zero == m_dib ) throw new Exception( "Unable to load the image from the stream." );
		}

		public FreeImageBitmap( int width, int height, PixelFormat format )
			: this( width, height, PixelFormat.Format48bppRgb == format ? FREE_IMAGE_TYPE.FIT_RGB16 : FREE_IMAGE_TYPE.FIT_BITMAP,
				Image.GetPixelFormatSize( format ) ) {
		}

		public FreeImageBitmap( int width, int height, FREE_IMAGE_TYPE type ) : this( width, height, type, 8 ) {
		}

		private FreeImageBitmap( int width, int height, FREE_IMAGE_TYPE type, int bpp ) {
			m_dib = FreeImage.AllocateT( type, width, height, bpp, 0, 0, 0 );
			if( IntPtr.Zero == m_dib ) throw new Exception( "Unable to allocate the image." );
		}

		~FreeImageBitmap() {
			Dispose();
		}

		public void Dispose() {
			if( IntPtr.Zero != m_dib ) FreeImage.Unload( m_dib );
			m_dib = IntPtr.Zero;
			GC.SuppressFinalize( this );
		}

		public int Width { get { return (int)FreeImage.GetWidth( m_dib ); } }
		public int Height { get { return (int)FreeImage.GetHeight( m_dib ); } }
		public int ColorDepth { get { return (int)FreeImage.GetBPP( m_dib ); } }
		public FREE_IMAGE_TYPE ImageType { get { return FreeImage.GetImageType( m_dib ); } }
		public uint RedMask { get { return FreeImage.GetRedMask( m_dib ); } }
		public uint GreenMask { get { return FreeImage.GetGreenMask( m_dib ); } }
		public uint BlueMask { get { return FreeImage.GetBlueMask( m_dib ); } }

		public IntPtr GetScanlinePointer( int scanline ) {
			return FreeImage.GetScanLine( m_dib, scanline );
		}

		/// <summary>
		/// Converts the image in place; false when FreeImage cannot convert it.
		/// </summary>
		public bool ConvertType( FREE_IMAGE_TYPE type, bool scaleLinear ) {
			IntPtr ipDib = FreeImage.ConvertToType( m_dib, type, scaleLinear );
			if( IntPtr.Zero == ipDib ) return false;
			FreeImage.Unload( m_dib );
			m_dib = ipDib;
			return true;
		}

		/// <summary>
		/// Writes the image to the stream in the given format.
		/// </summary>
		public void Save( Stream stream, FREE_IMAGE_FORMAT format, FREE_IMAGE_SAVE_FLAGS flags ) {
			IntPtr ipMem = FreeImage.OpenMemory( IntPtr.Zero, 0 );
			try {
				IntPtr ipData;
				uint uiSize;
				if( !FreeImage.SaveToMemory( format, m_dib, ipMem, flags ) || !FreeImage.AcquireMemory( ipMem, out ipData, out uiSize ) )
					throw new Exception( "Unable to save the image." );
				byte[] aby = new byte[uiSize];
				Marshal.Copy( ipData, aby, 0, (int)uiSize );
				stream.Write( aby, 0, aby.Length );
			} finally {
				FreeImage.CloseMemory( ipMem );
			}
		}
	}
}
