// Stand-in for FreeImage.NET over Debian's libfreeimage3: the image types, numbered as in FreeImage.h.
namespace FreeImageAPI {
	public enum FREE_IMAGE_TYPE {
		FIT_BITMAP = 1,
		FIT_UINT16 = 2,
		FIT_INT16 = 3,
		FIT_UINT32 = 4,
		FIT_INT32 = 5,
		FIT_FLOAT = 6,
		FIT_DOUBLE = 7,
		FIT_COMPLEX = 8,
		FIT_RGB16 = 9,
		FIT_RGBF = 11,
		FIT_RGBAF = 12,
	}
}
