// Stand-in for FreeImage.NET over Debian's libfreeimage3: the file formats, numbered as in FreeImage.h.
namespace FreeImageAPI {
	public enum FREE_IMAGE_FORMAT {
		FIF_JPEG = 2,
		FIF_J2K = 30,
	}
}
