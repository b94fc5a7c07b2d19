/*
 * Reads a headerless raw image file, using the layout in a RawParam, splits its bytes into equal
 * frames, and decodes each frame into a plane when it is asked for. loadFile must run first: it
 * reads the whole file into one buffer, skips any leading header, and sets the frame count that
 * the frame methods check against. loadImgFrame and plImgFrame fill a lazily built frame array.
 * captureImgFrame and releaseImgFrame keep timestamp handles per frame, and saveMemImgFrame uses
 * them to decide whether a frame may leave memory after an optional write to a binary cache file.
 * The load, release and cache methods return true on failure or refusal and false on success, and
 * some failures also append a message to strError.
 */
using System;
using System.IO;
using System.Collections.Generic;

using dcm_lib.Image.Ops;

using dcm_lib.Util;
using misc;
using dcm_lib.MemMgr;
using clut;

namespace dcm_lib {
	/// <summary>
	/// RawFile keeps the instance it is given, not a copy, so writes through RawFile setters land
	/// in the caller's object. These writes include isMono1, adSzPix and the lazily filled UIDs.
	/// </summary>
	public class RawParam {
		public bool isBigEndian;
		public NumType numType;
		public int    iSamples;
		public int    iWidth;
		public int    iHeight;
		public bool   isMono1;
		public double[] adSzPix;
		public double   dInterval;
		public double[] adTopLeft;
		/// <summary>
		/// Row direction in the first three entries and column direction in the last three, as read
		/// by isSupInfBy.
		/// </summary>
		public double[] adVxVy;
		public bool     isSupInf;
		public string   strStUid;
		public string   strSeUid;
		public string   strMod;
		// Bytes of the data at the end of the file; any bytes before them are a header to skip
		public long     lByLenFile;
		public string   strFilePath;

		public RawParam() {
			isBigEndian = false;
			numType = NumType.s16;
			iSamples= 1;
			iWidth  = 512;
			iHeight = 512;
			isMono1 = false;
			adSzPix = new double[] { 0.684, 0.684 };
			dInterval = 1.0;
			adTopLeft = new double[3];
			adVxVy = new double[6] { 1,0,0, 0,1,0 };
			isSupInf = true;
			strStUid = null;
			strSeUid = null;
			strMod = "";
		}
		// 3軸目 adVzArg が 行 x 列 (法線) と逆向きなら上から下 (isSupInf)
		internal static bool isSupInfBy(double[] v, double[] adVzArg) {
			// adVzArg dotted with row × column. With row (1,0,0) and column (0,1,0), the cross
			// product is (0,0,1), so adVzArg (0,0,-1) gives -1 and the result is true.
			return adVzArg[0] * (v[1] * v[5] - v[2] * v[4]) + adVzArg[1] * (v[2] * v[3] - v[0] * v[5])
				+ adVzArg[2] * (v[0] * v[4] - v[1] * v[3]) < 0;
		}
	}

	public class RawFile {
		private string m_strError;

		private RawParam m_rParam;
		private bool m_isOnceRead;
		/// <summary>
		/// Samples per frame, samples × width × height; with the defaults, 1 × 512 × 512 = 262144.
		/// </summary>
		private long m_lFrameLen;
		/// <summary>
		/// Bytes per frame, element size times m_lFrameLen; 262144 × 2 = 524288 for s16.
		/// </summary>
		private long m_lFrameSize;
		/// <summary>
		/// Stays -1 until loadFile sets it, so the frame methods refuse every index before a load.
		/// </summary>
		private int  m_iFrameCount;
		private long m_lRemainder;
		/// <summary>
		/// Byte position of frame 0 in m_bufAll, past any header.
		/// </summary>
		private long m_lOffset;
		private string m_strPath;
		private DateTime m_dtFile;

		private bBuf m_bufAll;
		/// <summary>
		/// For each frame, the timestamp handles given out by captureImgFrame and not yet released.
		/// </summary>
		private List<DateTime>[] m_aLstDtCapture;
		/// <summary>
		/// Decoded frames by index; a null entry was never decoded or has been dropped.
		/// </summary>
		private plane[] m_aplImgFrame;
		private DateTime m_dtLoaded;
		private DateTime m_dtRef;

		string m_strImgCacheDir;
		string m_strImgCacheExt;
		bool[] m_aisImgFrameCachedOnFile;

		public static int sizeOfTyp(NumType typArg) {
			switch(typArg) {
				case NumType.s8:
				case NumType.u8:
					return 1;
				case NumType.s16:
				case NumType.u16:
					return 2;
				case NumType.s32:
				case NumType.u32:
					return 4;
				case NumType.s64:
				case NumType.u64:
					return 8;
				default:
					// Types without a listed case give 0, which makes the frame size 0.
					return 0;
			}
		}
		public static bool signedOfTyp(NumType typArg) {
			switch(typArg) {
				case NumType.s8:
				case NumType.s16:
				case NumType.s32:
				case NumType.s64:
					return true;
				default:
					return false;
			}
		}

		public RawFile(RawParam rawParamArg) {
			ini(rawParamArg);
		}
		public RawFile(string strPathArg, RawParam rawParamArg) {
			ini(rawParamArg);
			m_strPath = strPathArg;
		}
		private void ini(RawParam rawParamArg) {
			m_isOnceRead = false;
			m_rParam = rawParamArg;
			// The frame sizes are fixed here; changing iWidth, iHeight, iSamples or numType on the
			// RawParam later does not update them.
			m_lFrameLen = m_rParam.iSamples * m_rParam.iWidth * m_rParam.iHeight;
			m_lFrameSize = sizeOfTyp(m_rParam.numType) * m_lFrameLen;
			m_iFrameCount = -1;
			m_lRemainder = -1;
			m_strImgCacheExt = ".cache";
			m_dtLoaded = DateTime.MinValue;
			m_dtRef = DateTime.MinValue;
		}

		public string strError { get { return m_strError; } }

		public void clearErrMsg() {
			m_strError = null;
		}
		/// <summary>
		/// Messages pile up, each ending in a newline, until clearErrMsg resets the text to null.
		/// </summary>
		private void addError(string strErrorArg) {
			if(strErrorArg == null) {
				throw new ArgumentNullException("strErrorArg");
			}
			if (m_strError == null) {
				m_strError = "";
			}
			m_strError += strErrorArg + "\n";
		}

		public bool isOnceRead { get { return m_isOnceRead; } }
		public bool isSigned { get { return signedOfTyp(m_rParam.numType); } }
		public int  iDepth { get { return sizeOfTyp(m_rParam.numType); } }
		public int  iSamples { get { return m_rParam.iSamples; } }
		public int  iImgWidth { get { return m_rParam.iWidth; } }
		public int  iImgHeight { get { return m_rParam.iHeight; } }
		public int  iFrameCount { get { return m_iFrameCount; } }
		public long lRemainder { get { return m_lRemainder; } }
		public bool isMono1 { get { return m_rParam.isMono1; } set { m_rParam.isMono1 = value; } }
		public double[] adSzPix { get { return m_rParam.adSzPix; }
			// An array that is null or not exactly two long is ignored without notice.
			set { if (value != null && value.Length == 2) { m_rParam.adSzPix = value; } } }
		public double[] adVxVy { get { return m_rParam.adVxVy; } }
		public double dInterval { get { return m_rParam.dInterval; } }
		public double[] adPtTopLeft { get { return m_rParam.adTopLeft; } }
		public bool isSupInf { get { return m_rParam.isSupInf; } }
		public string strModality { get { return m_rParam.strMod; } }

		public string strPath { get { return m_strPath; } }
		public string strFile { get { return misc.MyPath.strNameFileFromPath(m_strPath); } }
		public string strStUid{ get {
				// A missing UID is filled once with the current time as text and stored in the
				// RawParam, so later reads return the same value.
				if(m_rParam.strStUid == null) {
					m_rParam.strStUid = DateTime.Now.ToString();
				}
				return m_rParam.strStUid;
			}
		}
		public string strSeUid { get {
				// Same lazy fill as strStUid, stamped separately.
				if (m_rParam.strSeUid == null) {
					m_rParam.strSeUid = DateTime.Now.ToString();
				}
				return m_rParam.strSeUid;
			}
		}

		public DateTime dtFile{ get { return m_dtFile; } }
		public DateTime dtLoaded { get { return m_dtLoaded; } }
		public DateTime dtRef { get { return m_dtRef; } }

		public bool isRawLoaded {
			get {
				if (m_bufAll == null) {
					return false;
				}
				if (m_bufAll.abyData == null) {
					return false;
				}
				return true;
			}
		}
		/// <summary>
		/// Returns true on failure. A missing file, or an open or read error, adds a message and
		/// leaves m_bufAll and the frame layout as they were.
		/// </summary>
		public bool loadFile(string strFileArg) {
			if (strFileArg == null) {
				throw new ArgumentNullException("strFileArg");
			}
			if (!File.Exists(strFileArg)) {
				addError(dcmFile_str.loadFile_FileNotFound + "\n" +
					string.Format(dcmFile_str._FILE, strFileArg) + "\n");
				return true;
			}
			m_strPath = strFileArg;
			m_dtFile = File.GetLastWriteTime(m_strPath);

			FileStream fs;
			int iLength;
			byte[] abyData;
			double dSize;

			try {
				fs = new FileStream(strFileArg, FileMode.Open, FileAccess.Read, FileShare.Read);
			}
			catch(Exception ex) {
				addError(
					dcmFile_str.loadFile_FileOpenError + "\n" +
					string.Format(dcmFile_str._FILE, strFileArg) + "\n" +
					string.Format(dcmFile_str._EX_MSG, ex.Message) + "\n" + ex.StackTrace + "\n");
				return true;
			}
			try {
				iLength = (int)fs.Length;
				abyData = new byte[iLength];
				fs.Read(abyData, 0, iLength);

				fs.Close();
				fs.Dispose();
				fs = null;

				m_bufAll = new bBuf(abyData);
			}
			catch(Exception ex) {
				addError(
					dcmFile_str.loadFile_FileReadError + "\n" +
					string.Format(dcmFile_str._FILE, strFileArg) + "\n" +
					string.Format(dcmFile_str._EX_MSG, ex.Message) + "\n" + ex.StackTrace + "\n");
				return true;
			}
			m_isOnceRead = true;
			m_dtLoaded = DateTime.Now;
			// The header size is the file length minus lByLenFile, used only when lByLenFile is
			// above 0 and below the length. For example, 524800 bytes with lByLenFile 524288 give
			// offset 512; otherwise the offset is 0.
			m_lOffset = (0 < m_rParam.lByLenFile && m_rParam.lByLenFile < m_bufAll.lLen) ? m_bufAll.lLen - m_rParam.lByLenFile : 0;
			// The frame count rounds up, so a short tail still counts: 1000000 bytes of s16 512 ×
			// 512 data give 1000000 / 524288 ≈ 1.91, so 2 frames and a remainder of -48576.
			dSize = (m_bufAll.lLen - m_lOffset) / (double)m_lFrameSize;
			m_iFrameCount = (int)Math.Ceiling(dSize);
			// A negative value is how many bytes the last frame lacks; loadImgFrame refuses that
			// frame.
			m_lRemainder = m_bufAll.lLen - m_lOffset - m_lFrameSize * m_iFrameCount;
			return false;
		}
		public bool reloadRaw() {
			return loadFile(m_strPath);
		}
		public void saveMemRaw() {
			m_bufAll.saveMem();
		}

		/// <summary>
		/// Decodes one frame into m_aplImgFrame and returns false; an already decoded frame also
		/// returns false. It returns true for an index out of range, before any load, for an
		/// incomplete tail frame, or for a type with no decoder here, such as s8.
		/// </summary>
		public bool loadImgFrame(int iFrameArg) {
			if (iFrameArg < 0)
				return true;
			if (m_iFrameCount <= iFrameArg)
				return true;
			if (!isOnceRead)
				return true;
			if ((m_aplImgFrame != null)&&(iFrameArg < m_aplImgFrame.Length)&&(m_aplImgFrame[iFrameArg]!=null)) {
				return false;
			}
			if(!isRawLoaded) {
				// If the raw buffer is gone, the file is read again from m_strPath before
				// decoding.
				reloadRaw();
			}

			plane pl = null;
			// Frame n starts n frame sizes past the header. Frame 1 of s16 512 × 512 data with
			// offset 512 starts at 512 + 524288 = 524800.
			long lBegin = m_lOffset + m_lFrameSize * iFrameArg;
			// A trailing partial frame lacks bytes and cannot be decoded.
			if (m_bufAll.lLen < lBegin + m_lFrameSize)
				return true;
			// A big-endian frame is swapped in a copy of its bytes, so the raw buffer keeps the
			// file's order for a later decode of the same frame.
			byte[] abyData = m_bufAll.abyData;
			if (m_rParam.isBigEndian) {
				abyData = new byte[m_lFrameSize];
				Array.Copy(m_bufAll.abyData, lBegin, abyData, 0, m_lFrameSize);
				lBegin = 0;
			}

			switch(m_rParam.numType) {
				case NumType.u8:
					// One byte per sample needs no swap, so the bytes are copied straight into the
					// plane's buffer.
					byte[] abBuf = new byte[m_lFrameLen];
					Array.Copy(abyData, lBegin, abBuf, 0, m_lFrameLen);
					pl = new plane(abBuf,
						m_rParam.iHeight, m_rParam.iWidth,
						m_rParam.iWidth, m_rParam.iSamples);
					break;
				case NumType.s16:
					short[] asBuf2 = new short[m_lFrameLen];
					// Sample i sits 2 × i bytes past lBegin, which is 0 when reading from a
					// big-endian copy.
					for (int i = 0; i < m_lFrameLen; i++) {
						if (m_rParam.isBigEndian) {
							// The swap is done in the frame's copy, not in the raw buffer.
							Array.Reverse(abyData, (int)(lBegin + 2 * i), 2);
						}
						asBuf2[i] = BitConverter.ToInt16(abyData, (int)(lBegin + 2 * i));
					}
					pl = new plane(asBuf2,
						m_rParam.iHeight, m_rParam.iWidth,
						m_rParam.iWidth, m_rParam.iSamples);
					break;
				case NumType.u16:
					ushort[] asBuf3 = new ushort[m_lFrameLen];
					for (int i = 0; i < m_lFrameLen; i++) {
						if (m_rParam.isBigEndian) {
							Array.Reverse(abyData, (int)(lBegin + 2 * i), 2);
						}
						asBuf3[i] = BitConverter.ToUInt16(abyData, (int)(lBegin + 2 * i));
					}
					pl = new plane(asBuf3,
						m_rParam.iHeight, m_rParam.iWidth,
						m_rParam.iWidth, m_rParam.iSamples);
					break;
				case NumType.s32:
					int[] asBuf4 = new int[m_lFrameLen];
					for (int i = 0; i < m_lFrameLen; i++) {
						if (m_rParam.isBigEndian) {
							Array.Reverse(abyData, (int)(lBegin + 4 * i), 4);
						}
						asBuf4[i] = BitConverter.ToInt32(abyData, (int)(lBegin + 4 * i));
					}
					pl = new plane(asBuf4,
						m_rParam.iHeight, m_rParam.iWidth,
						m_rParam.iWidth, m_rParam.iSamples);
					break;
				case NumType.u32:
					uint[] auBuf5 = new uint[m_lFrameLen];
					for (int i = 0; i < m_lFrameLen; i++) {
						if (m_rParam.isBigEndian) {
							Array.Reverse(abyData, (int)(lBegin + 4 * i), 4);
						}
						auBuf5[i] = BitConverter.ToUInt32(abyData, (int)(lBegin + 4 * i));
					}
					pl = new plane(auBuf5,
						m_rParam.iHeight, m_rParam.iWidth,
						m_rParam.iWidth, m_rParam.iSamples);
					break;
				case NumType.s64:
					long[] alBuf6 = new long[m_lFrameLen];
					for (int i = 0; i < m_lFrameLen; i++) {
						if (m_rParam.isBigEndian) {
							Array.Reverse(abyData, (int)(lBegin + 8 * i), 8);
						}
						alBuf6[i] = BitConverter.ToInt64(abyData, (int)(lBegin + 8 * i));
					}
					pl = new plane(alBuf6,
						m_rParam.iHeight, m_rParam.iWidth,
						m_rParam.iWidth, m_rParam.iSamples);
					break;
				case NumType.u64:
					ulong[] alBuf7 = new ulong[m_lFrameLen];
					for (int i = 0; i < m_lFrameLen; i++) {
						if (m_rParam.isBigEndian) {
							Array.Reverse(abyData, (int)(lBegin + 8 * i), 8);
						}
						alBuf7[i] = BitConverter.ToUInt64(abyData, (int)(lBegin + 8 * i));
					}
					pl = new plane(alBuf7,
						m_rParam.iHeight, m_rParam.iWidth,
						m_rParam.iWidth, m_rParam.iSamples);
					break;
			}
			// Types without a case above reach here with pl still null.
			if (pl == null) {
				return true;
			}
			// The frame array is sized, on the first decode, to the frame count from loadFile.
			if (m_aplImgFrame == null) {
				m_aplImgFrame = new plane[m_iFrameCount];
			}
			m_aplImgFrame[iFrameArg] = pl;
			return false;
		}
		/// <summary>
		/// Returns the stored plane marked isCached, or decodes it through loadImgFrame; null means
		/// decoding was refused or failed.
		/// </summary>
		public plane plImgFrame(int iFrameArg) {
			m_dtFile = DateTime.Now;

			if ((m_aplImgFrame != null) && (iFrameArg < m_aplImgFrame.Length)) {
				plane pl = m_aplImgFrame[iFrameArg];
				if (pl != null) {
					pl.isCached = true;
					return pl;
				}
			}
			if (loadImgFrame(iFrameArg)) {
				return null;
			}
			return m_aplImgFrame[iFrameArg];
		}
		public bool isImgFrameCachedOnMem(int iFrameArg) {
			if (m_aplImgFrame == null) {
				return false;
			}
			if (m_aplImgFrame.Length<=iFrameArg) {
				return false;
			}
			return m_aplImgFrame[iFrameArg] != null;
		}
		/// <summary>
		/// Gives out a handle unique within the frame. If the current time is already held, it
		/// moves forward 1 ms at a time, so two captures in the same tick get T and T + 1 ms.
		/// Returns DateTime.MinValue for a bad index or before any load.
		/// </summary>
		public DateTime captureImgFrame(int iFrameArg){
			DateTime dt = DateTime.Now;

			if (0 < m_iFrameCount) {
				if ((iFrameArg < 0)||(m_iFrameCount <= iFrameArg)) {
					return DateTime.MinValue;
				}
				if (m_aLstDtCapture == null) {
					m_aLstDtCapture = new List<System.DateTime>[m_iFrameCount];
				}
				if (m_aLstDtCapture[iFrameArg] == null) {
					m_aLstDtCapture[iFrameArg] = new List<DateTime>();
				}
				while (m_aLstDtCapture[iFrameArg].Contains(dt)) {
					dt = dt.AddMilliseconds(1);
				}
				m_aLstDtCapture[iFrameArg].Add(dt);
			} else {
				return DateTime.MinValue;
			}
			return dt;
		}
		/// <summary>
		/// A negative index reports true; any other index is captured only while it holds at least
		/// one handle.
		/// </summary>
		public bool isCapturedFrame(int iFrameArg) {
			if (0 <= iFrameArg) {
				if (m_aLstDtCapture == null) {
					return false;
				}
				if (m_aLstDtCapture.Length <= iFrameArg) {
					return false;
				}
				if (m_aLstDtCapture[iFrameArg] == null) {
					return false;
				}
				if (0 < m_aLstDtCapture[iFrameArg].Count) {
					return true;
				}
			} else {
				return true;
			}
			return false;
		}
		/// <summary>
		/// Returns false only when the given handle was held for this frame and is removed. The
		/// frame itself stays decoded; dropping it is left to saveMemImgFrame.
		/// </summary>
		public bool releaseImgFrame(int iFrameArg, DateTime dtHandleArg) {
			if (iFrameArg < 0)
				return true;
			if (m_aLstDtCapture == null)
				return true;
			if (m_aLstDtCapture.Length <= iFrameArg)
				return true;
			if (m_aLstDtCapture[iFrameArg] == null)
				return true;
			if (!m_aLstDtCapture[iFrameArg].Contains(dtHandleArg))
				return true;
			try {
				if (!m_aLstDtCapture[iFrameArg].Remove(dtHandleArg))
					return true;
			}
			catch (Exception) {
				return true;
			}
			return false;
		}

		#region img cache
		public string strImgCacheDir { get { return m_strImgCacheDir; } set { m_strImgCacheDir = value; } }
		public string strImgCacheExt { get { return m_strImgCacheExt; } set { m_strImgCacheExt = value; } }
		public bool isImgFrameCachedOnFile(int iFrameArg) {
			if (m_aisImgFrameCachedOnFile == null)
				return false;
			if (m_aisImgFrameCachedOnFile.Length <= iFrameArg)
				return false;
			if (m_aisImgFrameCachedOnFile[iFrameArg] == false)
				return false;
			return true;
		}
		/// <summary>
		/// With cache directory cache and file a.raw, frame 3 gives cache\a.raw.3.cache. A negative
		/// frame leaves out the number.
		/// </summary>
		private string strImgCachePath(int iFrameArg) {
			if (m_strImgCacheDir == null)
				return null;
			string str = m_strImgCacheDir + "\\" + strFile;
			if (0 <= iFrameArg) {
				str += "." + iFrameArg.ToString();
			}
			str += m_strImgCacheExt;
			return str;
		}
		/// <summary>
		/// Writes a decoded frame to its cache path with BinaryFormatter, creating the directory if
		/// needed, and marks it as on file. Returns true when the frame is not decoded, the
		/// directory is unset, or the write fails.
		/// </summary>
		private bool cacheImgInFile(int iFrameArg) {
			plane pl;
			if (0 < m_iFrameCount) {
				if (iFrameArg < 0)
					return true;
				if (m_iFrameCount <= iFrameArg)
					return true;
				if (m_aplImgFrame == null)
					return true;
				if (m_aplImgFrame.Length <= iFrameArg)
					return true;
				pl = m_aplImgFrame[iFrameArg];
			} else {
				return true;
			}
			if (pl == null)
				return true;
			string str = strImgCachePath(iFrameArg);
			if (str == null) {
				addError(dcmFile_str.cacheImgInFile_CachePathInvalid);
				return true;
			}
			FileStream fStream;
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bnFrm;
			try {
				if (!Directory.Exists(strImgCacheDir)) {
					Directory.CreateDirectory(m_strImgCacheDir);
				}
				fStream =
					new FileStream(str, FileMode.Create);
				bnFrm =
					new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				bnFrm.Serialize(fStream, pl);
				fStream.Close();
			}
			catch (Exception ex) {
				addError(
					dcmFile_str.cacheImgInFile_Error + "\n" +
					string.Format(dcmFile_str._EX_MSG, ex.Message) + "\n" + ex.StackTrace + "\n");
				return true;
			}
			if (m_aisImgFrameCachedOnFile == null) {
				// The flags are sized to the frame count on the first successful write.
				m_aisImgFrameCachedOnFile = new bool[m_iFrameCount];
			}
			m_aisImgFrameCachedOnFile[iFrameArg] = true;
			return false;
		}
		/// <summary>
		/// Reads a cached plane back, with plane.CacheBinder steering type lookup, and stores it as
		/// the decoded frame. A missing file clears that frame's flag, an unset directory clears
		/// all flags, and a negative index reads the file but stores nothing and returns true.
		/// </summary>
		private bool restoreImgFromFile(int iFrameArg) {
			if (m_iFrameCount <= iFrameArg) {
				throw new ArgumentOutOfRangeException("iFrameArg");
			}
			string str = strImgCachePath(iFrameArg);
			if (str == null) {
				m_aisImgFrameCachedOnFile = null;
				addError(dcmFile_str.restoreImgFromFile_CachePathInvalid);
				return true;
			}
			if (!File.Exists(str)) {
				if ((m_aisImgFrameCachedOnFile != null) && (iFrameArg < m_aisImgFrameCachedOnFile.Length)) {
					m_aisImgFrameCachedOnFile[iFrameArg] = false;
				}
				return true;
			}
			try {
				FileStream fStream = new FileStream(str, FileMode.Open);
				System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bnFrm =
					new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				bnFrm.Binder = new plane.CacheBinder();
				plane pl = (plane)bnFrm.Deserialize(fStream);
				fStream.Close();
				if (pl == null) {
					return true;
				}
				if (iFrameArg < 0) {
					return true;
				}
				if (m_aplImgFrame == null) {
					m_aplImgFrame = new plane[m_iFrameCount];
				}
				m_aplImgFrame[iFrameArg] = pl;
			}
			catch (Exception ex) {
				if ((m_aisImgFrameCachedOnFile != null) && (iFrameArg < m_aisImgFrameCachedOnFile.Length)) {
					m_aisImgFrameCachedOnFile[iFrameArg] = false;
				}
				addError(
					dcmFile_str.restoreImgFromFile_Error + "\n" +
					string.Format(dcmFile_str._EX_MSG, ex.Message) + "\n" + ex.StackTrace + "\n");
				return true;
			}
			return false;
		}
		/// <summary>
		/// With no cache directory there is nothing to delete, so it reports success. A failed
		/// delete returns true and keeps the flag set.
		/// </summary>
		public bool delFileCache(int iFrameArg) {
			string str = strImgCachePath(iFrameArg);
			if (str == null) {
				return false;
			}
			if (File.Exists(str)) {
				try { File.Delete(str); }
				catch { return true; }
			}
			if((m_aisImgFrameCachedOnFile != null) && (iFrameArg < m_aisImgFrameCachedOnFile.Length)) {
				m_aisImgFrameCachedOnFile[iFrameArg] = false;
			}
			return false;
		}
		/// <summary>
		/// Returns false only when the frame is released from memory. Keeping it returns true,
		/// whether isImgOnMemArg asked for that or open capture handles force it; a failed file
		/// write also returns true.
		/// </summary>
		public bool saveMemImgFrame(int iFrameArg, bool isImgOnFileArg, bool isImgOnMemArg) {
			if ((m_aplImgFrame==null)||(m_aplImgFrame.Length <= iFrameArg)) {
				return true;
			}
			// The file write runs only when the frame is not yet cached on file.
			if (isImgOnFileArg&&!isImgFrameCachedOnFile(iFrameArg)) {
				if (cacheImgInFile(iFrameArg)) {
					return true;
				}
			}
			// Release only clears the array slot; a later plImgFrame decodes the frame again from
			// the raw buffer, not from the cache file.
			if (!isImgOnMemArg) {
				if (!isCapturedFrame(iFrameArg)) {
					m_aplImgFrame[iFrameArg] = null;
					return false;
				}
			}
			return true;
		}
		#endregion
	}
}
