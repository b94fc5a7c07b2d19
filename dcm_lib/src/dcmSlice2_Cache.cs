/*
 * Caches one slice's image and filtered image in memory and on disk. Image calls go to m_df when
 * set, otherwise to m_raw, and fall back to the held base plane when neither is set. The frame
 * index comes from iNo, clamped at 0. The filtered image lives in m_plFilt and can be written to a
 * ".filt" file with BinaryFormatter, then read back through plane.CacheBinder. Capture calls
 * return a DateTime handle that must be passed to the matching release. Most bool methods return
 * true on failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using img_prinerix;

namespace dcm_lib
{
    /// <summary>
    /// 画像とフィルタ済画像のメモリとファイルのキャッシュ
    /// </summary>
    public partial class dcmSlice2
    {
        /// <summary>
        /// Each entry is an outstanding filtered-image handle; the list is also the lock object for
        /// capture, release and the memory drop in saveMemFilt.
        /// </summary>
        private List<DateTime> m_lstDtCaptureFilt = new List<DateTime>();
        private bool m_isFiltCachedOnFile;
        private string m_strCacheDir;

        /// <summary>
        /// A negative iNo maps to frame 0, so -1 and 0 read the same frame.
        /// </summary>
        private int iFrame { get { return Math.Max(iNo, 0); } }

        /// <summary>最後に画像かフィルタ済画像を参照した日時</summary>
        public DateTime dtRef { get; private set; }
        /// <summary>メモリ不足の時に開放する印</summary>
        public bool isToSaveMem { get; set; }
        /// <summary>フィルタ済画像が読込み完了後に作られた</summary>
        public bool isFilteredFinal { get; set; }

        public string strCacheDir {
            get { return m_strCacheDir; }
            set {
                m_strCacheDir = value;
                // Forwarded so the image cache of whichever source is set uses the same directory
                // as the filtered cache.
                if (m_df != null) m_df.strImgCacheDir = value;
                if (m_raw != null) m_raw.strImgCacheDir = value;
            }
        }

        /// <summary>画像: メモリになければ元 (ファイル) から読む</summary>
        public Plane plImg {
            get {
                dtRef = DateTime.Now;
                plane pl = (m_df != null) ? m_df.plImgNo(iFrame) : (m_raw != null) ? m_raw.plImgFrame(iFrame) : m_plBase;
                if (pl == null) return null;
                // A new Plane wrapper is built only when the source returns a different plane
                // object or none was built yet; repeated reads reuse it, and iTimes counts the
                // rebuilds.
                if (pl != m_plBase || m_plImg == null) {
                    m_plBase = pl;
                    m_plImg = new Plane(pl);
                    iTimes++;
                }
                // Copied on every read, because the source plane's cache flag can change without a
                // new object.
                m_plImg.isCached = pl.isCached;
                return m_plImg;
            }
        }

        public Plane plFilt {
            get { dtRef = DateTime.Now; return m_plFilt; }
            // A newly assigned filtered image makes any file copy stale, so the flag stays false
            // until saveMemFilt writes again.
            set { m_plFilt = value; m_isFiltCachedOnFile = false; }
        }

        /// <summary>
        /// With neither source set, the source counts as loaded, and isImgCachedOnMem below is
        /// true.
        /// </summary>
        public bool isSrcLoaded { get { return (m_df != null) ? m_df.isDcmLoaded : (m_raw == null) || m_raw.isRawLoaded; } }
        public bool isUnread { get { return (m_df != null) ? m_df.status == dcmFile.state.unloaded : m_raw != null && !m_raw.isOnceRead; } }
        public bool isImgCachedOnMem {
            get { return (m_df != null) ? m_df.isImgFrameCachedOnMem(iFrame) : (m_raw == null) || m_raw.isImgFrameCachedOnMem(iFrame); }
        }
        public bool isFiltCachedOnMem { get { return m_plFilt != null; } }
        public bool isFiltCachedOnFile { get { return m_isFiltCachedOnFile; } }

        /// <summary>元 (DICOM, 生ボリューム) をメモリへ読み直す。失敗ならtrue</summary>
        public bool reloadSrc()
        {
            if (isSrcLoaded) return false;
            // When both sources are null, isSrcLoaded is true and the method has already returned,
            // so m_raw is not null here.
            return (m_df != null) ? m_df.reloadDcm() : m_raw.reloadRaw();
        }

        /// <summary>元のバイト列を開放する (isSrcOnMemArg なら残す)</summary>
        public bool saveMemSrc(bool isSrcOnMemArg)
        {
            if (m_df != null) return m_df.saveMemDcm(isSrcOnMemArg);
            // The raw path always returns false, whatever saveMemRaw does.
            if (m_raw != null && !isSrcOnMemArg && m_raw.isRawLoaded) m_raw.saveMemRaw();
            return false;
        }

        /// <summary>画像をメモリへ読む。失敗ならtrue</summary>
        public bool loadImg()
        {
            // Reading plImg loads through the source as a side effect; the null test turns that
            // into the true-on-failure result.
            return plImg == null;
        }

        /// <summary>返す日時を releaseImg に渡すまで画像は開放されない</summary>
        public DateTime captureImg()
        {
            if (m_df != null) return m_df.captureImgNo(iFrame);
            // With no source, the current time is returned and releaseImg later returns false.
            return (m_raw != null) ? m_raw.captureImgFrame(iFrame) : DateTime.Now;
        }

        public bool releaseImg(DateTime dtHandleArg)
        {
            if (m_df != null) return m_df.releaseImgNo(iFrame, dtHandleArg);
            return (m_raw != null) && m_raw.releaseImgFrame(iFrame, dtHandleArg);
        }

        /// <summary>画像をファイルへキャッシュし (isImgOnFileArg), メモリから開放する (isImgOnMemArg でなければ)</summary>
        public bool saveMemImg(bool isImgOnFileArg, bool isImgOnMemArg)
        {
            bool isErr = (m_df != null) ? m_df.saveMemImgNo(iFrame, isImgOnFileArg, isImgOnMemArg)
                : (m_raw != null) && m_raw.saveMemImgFrame(iFrame, isImgOnFileArg, isImgOnMemArg);
            // Once the source no longer holds the frame, the local planes are dropped so the next
            // plImg read rebuilds them.
            if (!isImgCachedOnMem) {
                m_plImg = null;
                m_plBase = null;
            }
            return isErr;
        }

        public bool delFileCacheImg()
        {
            if (m_df != null) return m_df.delFileCache(iFrame);
            return (m_raw != null) && m_raw.delFileCache(iFrame);
        }

        /// <summary>返す日時を releaseFilt に渡すまでフィルタ済画像は開放されない</summary>
        public DateTime captureFilt()
        {
            lock (m_lstDtCaptureFilt) {
                // Handles must be unique because release removes by value; a second capture in the
                // same tick gets the time plus 1 ms.
                DateTime dt = DateTime.Now;
                while (m_lstDtCaptureFilt.Contains(dt)) dt = dt.AddMilliseconds(1);
                m_lstDtCaptureFilt.Add(dt);
                return dt;
            }
        }

        public bool releaseFilt(DateTime dtHandleArg)
        {
            // True means the handle was not in the list, for example when it is released twice.
            lock (m_lstDtCaptureFilt) return !m_lstDtCaptureFilt.Remove(dtHandleArg);
        }

        /// <summary>
        /// Null when no cache directory is set.
        /// </summary>
        private string strFiltCachePath { get { return (m_strCacheDir == null) ? null : Path.Combine(m_strCacheDir, strFileFrame + ".filt"); } }

        /// <summary>フィルタ済画像をファイルへキャッシュし (isFiltOnFileArg), メモリから開放する (isFiltOnMemArg でなく捕まえてなければ)</summary>
        public bool saveMemFilt(bool isFiltOnFileArg, bool isFiltOnMemArg)
        {
            if (isFiltOnFileArg && m_plFilt != null && !m_isFiltCachedOnFile) {
                // Without a directory the write reports failure and the memory copy is kept.
                if (strFiltCachePath == null) return true;
                try {
                    Directory.CreateDirectory(m_strCacheDir);
                    using (FileStream fs = new FileStream(strFiltCachePath, FileMode.Create)) {
                        new BinaryFormatter().Serialize(fs, m_plFilt.duplicate());
                    }
                } catch (Exception) {
                    return true;
                }
                // Set only after a successful write, so later calls skip writing until plFilt is
                // assigned again.
                m_isFiltCachedOnFile = true;
            }
            lock (m_lstDtCaptureFilt) {
                // The memory copy stays while any capture handle is outstanding, even when
                // isFiltOnMemArg is false.
                if (!isFiltOnMemArg && m_lstDtCaptureFilt.Count < 1) m_plFilt = null;
            }
            return false;
        }

        /// <summary>ファイルのキャッシュからフィルタ済画像を読む。失敗ならtrue</summary>
        public bool restoreFiltFromFile()
        {
            try {
                // A null path makes the FileStream constructor throw, which the catch reports as
                // failure.
                using (FileStream fs = new FileStream(strFiltCachePath, FileMode.Open, FileAccess.Read)) {
                    // The binder accepts only plane and TypData, so a file naming any other type
                    // fails to deserialize.
                    m_plFilt = new Plane((plane)new BinaryFormatter { Binder = new plane.CacheBinder() }.Deserialize(fs));
                }
            } catch (Exception) {
                m_isFiltCachedOnFile = false;
                return true;
            }
            isFilteredFinal = true;
            return false;
        }

        public bool delFileCacheFilt()
        {
            // Cleared before the delete, so the flag is false even when the delete fails.
            m_isFiltCachedOnFile = false;
            try {
                if (strFiltCachePath != null) File.Delete(strFiltCachePath);
            } catch (Exception) {
                return true;
            }
            return false;
        }

        /// <summary>フィルタの条件が変わった: メモリとファイルのフィルタ済画像を捨てる</summary>
        public void invalidateFilt()
        {
            m_plFilt = null;
            isFilteredFinal = false;
            // The delete result is ignored.
            delFileCacheFilt();
        }
    }
}
