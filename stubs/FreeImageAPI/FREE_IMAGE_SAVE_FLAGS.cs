// Stand-in for FreeImage.NET over Debian's libfreeimage3: the save flags, valued as in FreeImage.h.
namespace FreeImageAPI {
	public enum FREE_IMAGE_SAVE_FLAGS {
		J2K_DEFAULT = 0,
		JPEG_QUALITYGOOD = 0x0100,
		JPEG_QUALITYBAD = 0x0800,
	}
}
