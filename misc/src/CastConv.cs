/*
 * Reinterprets arrays between signed and unsigned element types of the same width by copying raw
 * bytes. It also flips the top bit of each element in place to move between two's complement and
 * offset binary.
 */
using System;

namespace misc {
	// 符号付き⇔符号なし配列の読み替え（ビット列はそのまま複写する）
	public class CastConv
	{
		public static sbyte[] convArray( byte[] aArg )		{ sbyte[] aRet = new sbyte[aArg.Length];	Buffer.BlockCopy( aArg, 0, aRet, 0, aArg.Length );		return aRet; }
		public static byte[] convArray( sbyte[] aArg )		{ byte[] aRet = new byte[aArg.Length];		Buffer.BlockCopy( aArg, 0, aRet, 0, aArg.Length );		return aRet; }
		/// <summary>
		/// Buffer.BlockCopy counts bytes, hence the element count times 2 here and times 4 for the
		/// 32-bit pairs; for example, ushort 0xFFFF becomes short -1.
		/// </summary>
		public static short[] convArray( ushort[] aArg )	{ short[] aRet = new short[aArg.Length];	Buffer.BlockCopy( aArg, 0, aRet, 0, aArg.Length * 2 );	return aRet; }
		public static ushort[] convArray( short[] aArg )	{ ushort[] aRet = new ushort[aArg.Length];	Buffer.BlockCopy( aArg, 0, aRet, 0, aArg.Length * 2 );	return aRet; }
		public static int[] convArray( uint[] aArg )		{ int[] aRet = new int[aArg.Length];		Buffer.BlockCopy( aArg, 0, aRet, 0, aArg.Length * 4 );	return aRet; }
		public static uint[] convArray( int[] aArg )		{ uint[] aRet = new uint[aArg.Length];		Buffer.BlockCopy( aArg, 0, aRet, 0, aArg.Length * 4 );	return aRet; }

		// 各要素の最上位ビットを反転する（符号付き⇔オフセットバイナリ）
		public static void invMsb( byte[] aArg )	{ for( int i = 0; i < aArg.Length; i++ ) aArg[i] ^= 0x80; }
		/// <summary>
		/// The mask is cast unchecked because 0x80 is outside the sbyte range. Flipping turns -128
		/// into 0 and 0 into -128, matching offset binary, where 128 stands for zero.
		/// </summary>
		public static void invMsb( sbyte[] aArg )	{ for( int i = 0; i < aArg.Length; i++ ) aArg[i] = (sbyte)( aArg[i] ^ unchecked((sbyte)0x80) ); }
		public static void invMsb( ushort[] aArg )	{ for( int i = 0; i < aArg.Length; i++ ) aArg[i] ^= 0x8000; }
		public static void invMsb( short[] aArg )	{ for( int i = 0; i < aArg.Length; i++ ) aArg[i] = (short)( aArg[i] ^ unchecked((short)0x8000) ); }
		public static void invMsb( uint[] aArg )	{ for( int i = 0; i < aArg.Length; i++ ) aArg[i] ^= 0x80000000u; }
		public static void invMsb( int[] aArg )		{ for( int i = 0; i < aArg.Length; i++ ) aArg[i] ^= unchecked((int)0x80000000); }
	}
};//end namespace
