/*
 * Decodes the fixed 348-byte header of a NIfTI-1 or Analyze 7.5 file into a RawParam. loadFromFile
 * must run first and return false: it fills m_abyHdr and sets m_isBig, which lAt, iAt and fAt use
 * to read fields at fixed offsets. saveAsRParam then copies size, type, spacing and data length,
 * builds the voxel-to-world matrix from sform or else qform, converts it to LPS, and reduces it to
 * unit row and column directions, an origin and a slice-direction test.
 */
using System;
using System.IO;

namespace dcm_lib {
	/// <summary>
	/// NIfTI-1 (.nii, .hdr/.img) と Analyze 7.5 (.hdr/.img) の 348 バイトのヘッダ
	/// </summary>
	public class NifAna {
		private bool m_isNii;
		private long m_lLenFile;
		private byte[] m_abyHdr;
		private bool m_isBig;

		/// <param name="isNiiArg">ヘッダとデータが一つのファイル (.nii)</param>
		/// <param name="lLenFileArg">データのファイルの長さ</param>
		public NifAna(bool isNiiArg, long lLenFileArg) {
			m_isNii = isNiiArg;
			m_lLenFile = lLenFileArg;
		}

		/// <summary>
		/// Casting to short makes 0xFFFF read as -1.
		/// </summary>
		private short iAt(int iOffArg) { return (short)lAt(iOffArg, 2); }
		/// <summary>
		/// The four bytes are read as an integer in header order, and its bit pattern is
		/// reinterpreted as a float.
		/// </summary>
		private float fAt(int iOffArg) { return BitConverter.ToSingle(BitConverter.GetBytes((int)lAt(iOffArg, 4)), 0); }
		private long lAt(int iOffArg, int iLenArg) {
			long l = 0;
			for (int i = 0; i < iLenArg; i++) {
				// For the bytes 5C 01 00 00, little-endian order gives 0x15C = 348, while
				// big-endian order gives 0x5C010000.
				l |= (long)m_abyHdr[iOffArg + i] << (8 * (m_isBig ? iLenArg - 1 - i : i));
			}
			return l;
		}

		/// <summary>読めない・ヘッダでないならtrue</summary>
		public bool loadFromFile(string strPathArg) {
			try {
				using (FileStream fs = File.OpenRead(strPathArg)) {
					m_abyHdr = new byte[348];
					if (fs.Read(m_abyHdr, 0, 348) < 348) return true;
				}
			} catch (Exception) {
				return true;
			}
			// sizeof_hdr が 348 になる方のバイト順
			m_isBig = false;
			// sizeof_hdr must equal 348 in one of the two byte orders. Little-endian is tried
			// first, and if neither matches the file is rejected.
			if (lAt(0, 4) == 348) return false;
			m_isBig = true;
			return lAt(0, 4) != 348;
		}

		public void saveAsRParam(RawParam rpArg) {
			rpArg.isBigEndian = m_isBig;
			// dim[1] and dim[2] give the width and height.
			rpArg.iWidth = iAt(42);
			rpArg.iHeight = iAt(44);
			int iTyp = iAt(70);
			// The datatype code at offset 70 maps to the NumType at the same index. Code 128 is
			// RGB, with three u8 samples. Codes not in the list leave numType and iSamples as they
			// were.
			int iIdx = Array.IndexOf(new[] { 2, 4, 8, 256, 512, 768, 1024, 1280, 128 }, iTyp);
			if (0 <= iIdx) {
				rpArg.numType = new[] { NumType.u8, NumType.s16, NumType.s32, NumType.s8, NumType.u16, NumType.u32,
					NumType.s64, NumType.u64, NumType.u8 }[iIdx];
				rpArg.iSamples = (iTyp == 128) ? 3 : 1;
			}
			float[] afPixDim = new float[8];
			// pixdim[0..7] start at offset 76. pixdim[0] holds the qfac sign used in the
			// quaternion branch.
			for (int i = 0; i < 8; i++) afPixDim[i] = fAt(76 + 4 * i);
			rpArg.adSzPix = new double[] { afPixDim[1], afPixDim[2] };
			// Abs keeps the slice spacing positive whatever sign is stored.
			rpArg.dInterval = Math.Abs(afPixDim[3]);
			// A .nii file stores its data after vox_offset (the float at offset 108), so that many
			// bytes are subtracted. A separate .img file is all data.
			rpArg.lByLenFile = m_isNii ? m_lLenFile - (long)fAt(108) : m_lLenFile;
			// ボクセル (i,j,k,1) から RAS への 3x4 行列: sform, なければ qform の四元数
			double[,] a = new double[3, 4];
			// sform_code is at offset 254; the srow_x, srow_y and srow_z rows follow from offset
			// 280.
			if (0 < iAt(254)) {
				for (int r = 0; r < 3; r++) for (int c = 0; c < 4; c++) a[r, c] = fAt(280 + 16 * r + 4 * c);
			} else if (0 < iAt(252)) {
				// quatern_b, quatern_c and quatern_d come from offset 256. q is -1 when pixdim[0]
				// is negative and 1 otherwise.
				double b = fAt(256), c = fAt(260), d = fAt(264), q = (afPixDim[0] < 0) ? -1 : 1;
				// Max(0, ...) stops rounding from giving a negative square-root argument when
				// b²+c²+d² slightly exceeds 1.
				double w = Math.Sqrt(Math.Max(0, 1 - b * b - c * c - d * d));
				double[] adR = { w*w + b*b - c*c - d*d, 2*(b*c - w*d), 2*(b*d + w*c),
					2*(b*c + w*d), w*w + c*c - b*b - d*d, 2*(c*d - w*b),
					2*(b*d - w*c), 2*(c*d + w*b), w*w + d*d - b*b - c*c };
				for (int r = 0; r < 3; r++) {
					// Column k is scaled by pixdim[k+1], and the slice column also by q. The
					// offsets come from qoffset_x, qoffset_y and qoffset_z at offset 268.
					for (int k = 0; k < 3; k++) a[r, k] = adR[3 * r + k] * afPixDim[k + 1] * (k == 2 ? q : 1);
					a[r, 3] = fAt(268 + 4 * r);
				}
			} else {
				// Analyze: 向きの情報がなく、k は下から上
				rpArg.isSupInf = false;
				return;
			}
			// RAS -> LPS
			for (int k = 0; k < 4; k++) { a[0, k] = -a[0, k]; a[1, k] = -a[1, k]; }
			// Column lengths equal the pixel spacing, so dividing by them leaves unit direction
			// vectors.
			double dLenX = Math.Sqrt(a[0, 0] * a[0, 0] + a[1, 0] * a[1, 0] + a[2, 0] * a[2, 0]);
			double dLenY = Math.Sqrt(a[0, 1] * a[0, 1] + a[1, 1] * a[1, 1] + a[2, 1] * a[2, 1]);
			// With b=c=d=0, w is 1 and the matrix is diag(sx, sy, sz). After the LPS negation this
			// gives adVxVy = (-1,0,0, 0,-1,0).
			rpArg.adVxVy = new double[] { a[0, 0] / dLenX, a[1, 0] / dLenX, a[2, 0] / dLenX, a[0, 1] / dLenY, a[1, 1] / dLenY, a[2, 1] / dLenY };
			rpArg.adTopLeft = new double[] { a[0, 3], a[1, 3], a[2, 3] };
			// Column 2 is the slice (k) direction.
			rpArg.isSupInf = RawParam.isSupInfBy(rpArg.adVxVy, new double[] { a[0, 2], a[1, 2], a[2, 2] });
		}
	}
}
