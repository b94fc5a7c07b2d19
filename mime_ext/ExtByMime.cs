using HeyRed.Mime;

namespace mime_ext {
	// MIMEタイプから拡張子を得る（NuGetのMimeTypesMapに渡す）
	public class ExtByMime
	{
		// 拡張子（'.'なし）を返す。知らないタイプなら""
		public static string strExtByMime( string strMimeArg )
		{
			if( string.IsNullOrEmpty( strMimeArg ) ) return "";
			string strExt = HeyRed.Mime.MimeTypesMap.GetExtension( strMimeArg );
			if( strExt == "bin" && strMimeArg != "application/octet-stream" ) return "";
			return strExt;
		}
	}
}

// Plane.cs names this namespace with a using line
namespace MimeTypesMap { }
