// Stand-in for FreeImage.NET over Debian's libfreeimage3: the native calls (libfreeimage.so.3) that
// FreeImageBitmap needs, and IsAvailable.
using System;
using System.Runtime.InteropServices;

namespace FreeImageAPI {
	public static class FreeImage {
		const string strLib = "libfreeimage.so.3";

		/// <summary>
		/// True when the native library can be loaded.
		/// </summary>
		public static bool IsAvailable() {
			// FreeImage.NET also compares the native version with its own and returns false on a
			// missing entry point or bad image format; this stub catches only a missing library.
			try {
				return IntPtr.Zero != GetVersion();
			} catch( DllNotFoundException ) {
				return false;
			}
		}

		[DllImport( strLib, EntryPoint = "FreeImage_GetVersion" )]
		static extern IntPtr GetVersion();
		[DllImport( strLib, EntryPoint = "FreeImage_AllocateT" )]
		internal static extern IntPtr AllocateT( FREE_IMAGE_TYPE type, int width, int height, int bpp, uint red_mask, uint green_mask, uint blue_mask );
		[DllImport( strLib, EntryPoint = "FreeImage_Unload" )]
		internal static extern void Unload( IntPtr dib );
		[DllImport( strLib, EntryPoint = "FreeImage_OpenMemory" )]
		internal static extern IntPtr OpenMemory( IntPtr data, uint size_in_bytes );
		[DllImport( strLib, EntryPoint = "FreeImage_CloseMemory" )]
		internal static extern void CloseMemory( IntPtr stream );
		[DllImport( strLib, EntryPoint = "FreeImage_AcquireMemory" )]
		internal static extern bool AcquireMemory( IntPtr stream, out IntPtr data, out uint size_in_bytes );
		[DllImport( strLib, EntryPoint = "FreeImage_GetFileTypeFromMemory" )]
		internal static extern FREE_IMAGE_FORMAT GetFileTypeFromMemory( IntPtr stream, int size );
		[DllImport( strLib, EntryPoint = "FreeImage_LoadFromMemory" )]
		internal static extern IntPtr LoadFromMemory( FREE_IMAGE_FORMAT fif, IntPtr stream, int flags );
		[DllImport( strLib, EntryPoint = "FreeImage_SaveToMemory" )]
		internal static extern bool SaveToMemory( FREE_IMAGE_FORMAT fif, IntPtr dib, IntPtr stream, FREE_IMAGE_SAVE_FLAGS flags );
		[DllImport( strLib, EntryPoint = "FreeImage_ConvertToType" )]
		internal static extern IntPtr ConvertToType( IntPtr src, FREE_IMAGE_TYPE dst_type, bool scale_linear );
		[DllImport( strLib, EntryPoint = "FreeImage_GetImageType" )]
		internal static extern FREE_IMAGE_TYPE GetImageType( IntPtr dib );
		[DllImport( strLib, EntryPoint = "FreeImage_GetScanLine" )]
		internal static extern IntPtr GetScanLine( IntPtr dib, int scanline );
		[DllImport( strLib, EntryPoint = "FreeImage_GetBPP" )]
		internal static extern uint GetBPP( IntPtr dib );
		[DllImport( strLib, EntryPoint = "FreeImage_GetWidth" )]
		internal static extern uint GetWidth( IntPtr dib );
		[DllImport( strLib, EntryPoint = "FreeImage_GetHeight" )]
		internal static extern uint GetHeight( IntPtr dib );
		[DllImport( strLib, EntryPoint = "FreeImage_GetRedMask" )]
		internal static extern uint GetRedMask( IntPtr dib );
		[DllImport( strLib, EntryPoint = "FreeImage_GetGreenMask" )]
		internal static extern uint GetGreenMask( IntPtr dib );
		[DllImport( strLib, EntryPoint = "FreeImage_GetBlueMask" )]
		internal static extern uint GetBlueMask( IntPtr dib );
	}
}
