// Stand-in for AForge.Video.VFW's AVIWriter (Video for Windows is not here): writes an uncompressed
// 24-bit RIFF AVI itself. Codec is kept but frames are always stored uncompressed ('DIB ').
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace AForge.Video.VFW {
	public class AVIWriter : IDisposable {
		public string Codec { get; set; } = "DIB ";
		public int FrameRate { get; set; } = 25;
		public int Quality { get; set; } = -1;

		private BinaryWriter m_bw;
		private int m_iWid, m_iHei, m_iStride;
		private long m_lPosMovi;
		private List<long> m_lstOff = new List<long>();

		public void Open(string strFileArg, int iWidArg, int iHeiArg) {
			Close();
			m_iWid = iWidArg; m_iHei = iHeiArg; m_iStride = (iWidArg * 3 + 3) & ~3;
			m_lstOff.Clear();
			m_bw = new BinaryWriter(new FileStream(strFileArg, FileMode.Create));
			// sizes and frame counts are 0 here and patched by Close.
			fcc("RIFF"); m_bw.Write(0); fcc("AVI ");
			fcc("LIST"); m_bw.Write(4 + 64 + 12 + 64 + 48); fcc("hdrl");
			fcc("avih"); m_bw.Write(56);
			foreach (int i in new int[] { 1000000 / Math.Max(1, FrameRate), m_iStride * m_iHei * FrameRate, 0, 0x10, 0, 0, 1, m_iStride * m_iHei, m_iWid, m_iHei, 0, 0, 0, 0 }) m_bw.Write(i);
			fcc("LIST"); m_bw.Write(4 + 64 + 48); fcc("strl");
			fcc("strh"); m_bw.Write(56); fcc("vids"); fcc("DIB ");
			foreach (int i in new int[] { 0, 0, 0, 1, FrameRate, 0, 0, m_iStride * m_iHei, Quality, 0 }) m_bw.Write(i);
			foreach (short s in new short[] { 0, 0, (short)m_iWid, (short)m_iHei }) m_bw.Write(s);
			fcc("strf"); m_bw.Write(40);
			m_bw.Write(40); m_bw.Write(m_iWid); m_bw.Write(m_iHei); m_bw.Write((short)1); m_bw.Write((short)24);
			foreach (int i in new int[] { 0, m_iStride * m_iHei, 0, 0, 0, 0 }) m_bw.Write(i);
			fcc("LIST"); m_bw.Write(0); m_lPosMovi = m_bw.BaseStream.Position; fcc("movi");
		}

		public void AddFrame(Bitmap bmpArg) {
			// Here a bitmap of another size is scaled to the size given to Open, while AForge's
			// AVIWriter throws ArgumentException; before Open this fails on the null writer
			// instead of AForge's IOException.
			using (Bitmap bmp = new Bitmap(m_iWid, m_iHei, PixelFormat.Format24bppRgb)) {
				using (Graphics g = Graphics.FromImage(bmp)) g.DrawImage(bmpArg, 0, 0, m_iWid, m_iHei);
				BitmapData bd = bmp.LockBits(new Rectangle(0, 0, m_iWid, m_iHei), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
				byte[] aby = new byte[m_iStride];
				m_lstOff.Add(m_bw.BaseStream.Position - m_lPosMovi);
				fcc("00db"); m_bw.Write(m_iStride * m_iHei);
				// DIB rows run bottom-up.
				for (int y = m_iHei - 1; 0 <= y; --y) {
					Marshal.Copy(bd.Scan0 + y * bd.Stride, aby, 0, m_iWid * 3);
					m_bw.Write(aby);
				}
				bmp.UnlockBits(bd);
			}
		}

		public void Close() {
			if (m_bw == null) return;
			long lEndMovi = m_bw.BaseStream.Position;
			fcc("idx1"); m_bw.Write(16 * m_lstOff.Count);
			foreach (long l in m_lstOff) { fcc("00db"); m_bw.Write(0x10); m_bw.Write((int)l); m_bw.Write(m_iStride * m_iHei); }
			long lEnd = m_bw.BaseStream.Position;
			patch(4, (int)(lEnd - 8));
			patch(48, m_lstOff.Count);
			patch(140, m_lstOff.Count);
			patch(m_lPosMovi - 4, (int)(lEndMovi - m_lPosMovi));
			m_bw.Close();
			m_bw = null;
		}

		public void Dispose() { Close(); }

		private void fcc(string strArg) { m_bw.Write(Encoding.ASCII.GetBytes(strArg)); }

		private void patch(long lPosArg, int iArg) {
			m_bw.BaseStream.Position = lPosArg;
			m_bw.Write(iArg);
		}
	}
}
