/*
 * Copies one received byte buffer into this packed, sequential gaze sample. ToStruGaze rejects
 * buffers shorter than the struct's marshalled size; any extra trailing bytes are ignored.
 */
using System;
using System.Runtime.InteropServices;

namespace dcm_viewer
{
	/// <summary>
	/// 視線計測装置から受け取る1サンプルの視線データ（座標は画面に対する0～1の割合，validityは0が有効）
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct StruGaze
	{
		public int timestamp_sec;
		public int timestamp_microsec;
		public float x_gazepos_lefteye;
		public float y_gazepos_lefteye;
		public float distance_lefteye;
		public int validity_lefteye;
		public float x_gazepos_righteye;
		public float y_gazepos_righteye;
		public float distance_righteye;
		public int validity_righteye;

		/// <summary>受信したバイト列を構造体に写す（長さが足りなければ例外）</summary>
		public static StruGaze ToStruGaze(byte[] abyArg)
		{
			if (abyArg.Length < Marshal.SizeOf(typeof(StruGaze)))
				throw new ArgumentException("gaze data too short", "abyArg");
			// Pinning stops the garbage collector from moving the array while PtrToStructure reads
			// from its address. The finally block frees the handle even when reading throws.
			GCHandle gch = GCHandle.Alloc(abyArg, GCHandleType.Pinned);
			try {
				return (StruGaze)Marshal.PtrToStructure(gch.AddrOfPinnedObject(), typeof(StruGaze));
			} finally {
				gch.Free();
			}
		}
	}
}
