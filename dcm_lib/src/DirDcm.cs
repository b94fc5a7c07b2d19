/*
 * Loads images from a folder, a file list, a raw file or one bitmap into a sorted list of slices,
 * then groups them into per-series columns and serves navigation, filter slabs and idle caching
 * for one view. Each load runs begin, inserts slices through add, which keeps column 0 sorted and
 * iIdxAll on the same slice, and finishes in end, which builds the columns and raises onReadAll or
 * onFatalError. The search methods read iIdxAll and iIdxCol and return positions without setting
 * them. The view, export and idle slabs decide what release keeps in memory, and proceedIdleCache
 * does one slice of background work per call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using coor;

namespace dcm_lib
{
    /// <summary>
    /// 1つのビューのスライス群: 読込み (別スレッド, イベントもそのスレッドで), 列, スラブ, キャッシュ, 形状。
    /// 列0は全スライス (検査, シリーズ, 収集, インスタンス番号, フレームの順)。シリーズが複数なら、読込み完了後に
    /// シリーズ毎の列が続き、列0と同じ行に同じスライスを、他のシリーズの行には null を持つ
    /// </summary>
    public class DirDcm
    {
        /// <summary>
        /// Signature for calcAndCacheFilt: the slice to filter and the whole column list it sits
        /// in, null cells included, so that its slab neighbours can be found.
        /// </summary>
        public delegate void ProcSliceUsingLstSlices(dcmSlice2 sliceArg, List<dcmSlice2> lstSliceArg);

        /// <summary>
        /// Raised once, for the first slice inserted, after iIdxAll has been set to 0; onReadOne
        /// still follows for that same slice.
        /// </summary>
        public event Action<dcmSlice2> onReadFirst;
        /// <summary>
        /// Raised for every slice inserted, including the first.
        /// </summary>
        public event Action<dcmSlice2> onReadOne;
        /// <summary>今の行 (iIdxAll) より前にスライスが入り、iIdxAll を1つ進めた</summary>
        public event Action onShiftOne;
        /// <summary>
        /// Raised by end when at least one slice exists; by then the columns and counts have
        /// already been rebuilt.
        /// </summary>
        public event Action onReadAll;
        /// <summary>読込み中、0.5 秒毎</summary>
        public event Action onLoadTimer;
        /// <summary>
        /// Raised only from proceedIdleCache, when writing a filtered image to the cache reports
        /// failure.
        /// </summary>
        public event Action<string> onError;
        /// <summary>
        /// Raised by end when no slice was added; the message joins the load-failure text with the
        /// error or, if there is none, the folder path.
        /// </summary>
        public event Action<string> onFatalError;
        /// <summary>スライスのフィルタ済画像を作る (行の一覧はその列)</summary>
        public event ProcSliceUsingLstSlices calcAndCacheFilt;

        /// <summary>
        /// Shape lists by frame name; each list is created once and handed out by reference, and
        /// the dictionary is cleared on close.
        /// </summary>
        private Dictionary<string, List<Shape2d>> m_dicLstShByName = new Dictionary<string, List<Shape2d>>();
        /// <summary>
        /// Current slabs of the view and of the idle cache; together with lstSliceSlabExport, they
        /// hold the slices that checkWithinSlab keeps in memory.
        /// </summary>
        private List<dcmSlice2> m_lstSliceSlabView;
        private List<dcmSlice2> m_lstSliceSlabIdle;
        private string m_strCacheDir;
        /// <summary>
        /// Set by close and never cleared in this class; load loops stop at the next file or frame,
        /// and proceedIdleCache returns at once.
        /// </summary>
        private bool m_isClosing;
        /// <summary>
        /// Time of the last onLoadTimer, restarted in begin, so ticks come at least 500 ms apart.
        /// </summary>
        private DateTime m_dtTimer;

        public DirDcm()
        {
            // Column 0 exists from the start, so lstlstSliceAll[0] is valid before and during
            // loading, when it is the only column.
            lstlstSliceAll = new List<List<dcmSlice2>> { new List<dcmSlice2>() };
            lstStrColDesc = new List<string> { dcmSlice_str._ALL };
            lstICount = new List<int> { 0 };
            lstIShown = new List<int> { 0 };
            lstSliceToSaveMem = new List<dcmSlice2>();
            isCacheSrcOnMem = true;
            isCacheImgOnMem = true;
            // -1 so that the first pre-increment in proceedIdleCache starts at row 0.
            iIdxAllDcmIdle = iIdxAllImgIdle = iIdxColImgIdle = -1;
        }

        #region 読込みの指定
        public Form frmParent { get; set; }
        public string strDirPath { get; set; }
        /// <summary>フォルダの内、最初に読むファイルの名前</summary>
        public string strFirstDcmFileName { get; set; }
        /// <summary>
        /// astrDcmPath feeds loadFiles; the raw and image path/parameter pairs feed loadRaw and
        /// loadImg.
        /// </summary>
        public string[] astrDcmPath { get; set; }
        public RawParam rawParam { get; set; }
        public string strRawPath { get; set; }
        public RawParam imgParam { get; set; }
        public string strImgPath { get; set; }
        #endregion

        #region 状態
        /// <summary>
        /// True from begin until end; proceedIdleCache does nothing while it is set.
        /// </summary>
        public bool isLoading { get; private set; }
        public bool isFirstLoaded { get; private set; }
        /// <summary>
        /// Set by end on every outcome, including failure and an empty result.
        /// </summary>
        public bool isAllLoaded { get; private set; }
        /// <summary>暇な時のキャッシュが進行中</summary>
        public bool isBkLoading { get; private set; }
        /// <summary>
        /// Counts every path given, including ones later skipped as non-images; raw and bitmap
        /// loads count 1.
        /// </summary>
        public int iCountFileTotal { get; private set; }
        /// <summary>
        /// Replaced as a whole in end, so a caller holding the old list keeps seeing column 0 only.
        /// </summary>
        public List<List<dcmSlice2>> lstlstSliceAll { get; private set; }
        public List<string> lstStrColDesc { get; private set; }
        /// <summary>列毎のスライスの数</summary>
        public List<int> lstICount { get; private set; }
        /// <summary>列毎の、画像を一度は読んだスライスの数</summary>
        public List<int> lstIShown { get; private set; }
        #endregion

        #region ビューの状態
        /// <summary>
        /// Row index shared by all columns: row r holds the same slice in column 0 and in its
        /// series column.
        /// </summary>
        public int iIdxAll { get; set; }
        public int iIdxCol { get; set; }
        public bool isFilter { get; set; }
        /// <summary>フィルタがスライスの向きにも及ぶ</summary>
        public bool isSlab { get; set; }
        /// <summary>フィルタの長さ (isMm なら mm, でなければ枚数)</summary>
        public double dLen { get; set; }
        public bool isMm { get; set; }
        /// <summary>メモリが足りない: 暇な時に読まない</summary>
        public bool isMemOver { get; set; }
        public bool isCacheSrcOnMem { get; set; }
        public bool isCacheImgOnMem { get; set; }
        public bool isCacheImgOnFile { get; set; }
        public string strCacheDir {
            get { return m_strCacheDir; }
            set {
                m_strCacheDir = value;
                // Only slices already loaded are updated here; add stamps later slices with
                // m_strCacheDir.
                foreach (dcmSlice2 slice in lstlstSliceAll[0]) slice.strCacheDir = value;
            }
        }
        /// <summary>書き出し中の行 (列は iIdxCol)</summary>
        public int iIdxAllExport { get; set; }
        /// <summary>暇な時に元を読む列0の行, -1 で初めから</summary>
        public int iIdxAllDcmIdle { get; set; }
        /// <summary>暇な時に画像を読む行と列, -1 で初めから</summary>
        public int iIdxAllImgIdle { get; set; }
        public int iIdxColImgIdle { get; set; }
        #endregion

        #region 読込み
        public void loadDir()
        {
            begin();
            try {
                List<string> lstPath = new List<string>(Directory.GetFiles(strDirPath));
                lstPath.Sort(StringComparer.Ordinal);
                int i = lstPath.FindIndex(str => Path.GetFileName(str) == strFirstDcmFileName);
                // The ordinal sort makes the read order independent of culture. The chosen first
                // file is then moved to the front: for [a, b, c] with c chosen, i is 2, inserting
                // gives [c, a, b, c], and removing index 3 leaves [c, a, b]. An i of 0, or -1 when
                // the file is not found, leaves the order unchanged.
                if (0 < i) {
                    lstPath.Insert(0, lstPath[i]);
                    lstPath.RemoveAt(i + 1);
                }
                loadPaths(lstPath.ToArray());
            } catch (Exception ex) {
                // An exception while listing or reading goes to end with its message, which then
                // builds the columns as for a normal finish.
                end(ex.Message);
            }
        }

        public void loadFiles()
        {
            begin();
            try {
                loadPaths(astrDcmPath);
            } catch (Exception ex) {
                end(ex.Message);
            }
        }

        private void loadPaths(string[] astrPathArg)
        {
            iCountFileTotal = astrPathArg.Length;
            foreach (string strPath in astrPathArg) {
                if (m_isClosing) break;
                dcmFile df = new dcmFile();
                // DICOM でない (true) か画素がなければ飛ばす
                if (df.loadFile(strPath) || !df.isImg) continue;
                int n = df.iImgNoCount;
                // A multi-frame file gives one slice per frame, indexed 0 to n-1; a single-frame
                // file gets -1.
                for (int i = 0; i < n; i++) add(new dcmSlice2(df, (1 < n) ? i : -1));
                // Runs only after every frame of the file has its slice, and only when the source
                // is not kept in memory.
                if (!isCacheSrcOnMem) df.saveMemDcm(false);
            }
            // Also reached after a break on close, so whatever was read so far becomes the result.
            end(null);
        }

        public void loadRaw()
        {
            begin();
            try {
                iCountFileTotal = 1;
                RawFile raw = new RawFile(strRawPath, rawParam);
                // loadFile returns true on failure; its strError is passed to end.
                if (raw.loadFile(strRawPath)) {
                    end(raw.strError);
                    return;
                }
                // 末尾の欠けたフレームは使わない
                int n = raw.iFrameCount - ((raw.lRemainder < 0) ? 1 : 0);
                for (int i = 0; i < n && !m_isClosing; i++) add(new dcmSlice2(raw, i));
                end(null);
            } catch (Exception ex) {
                end(ex.Message);
            }
        }

        public void loadImg()
        {
            begin();
            try {
                iCountFileTotal = 1;
                // The bitmap is disposed when the using block ends, after plane has been built
                // from it.
                using (Bitmap bmp = new Bitmap(strImgPath)) add(new dcmSlice2(strImgPath, new plane(bmp), imgParam));
                end(null);
            } catch (Exception ex) {
                end(ex.Message);
            }
        }

        private void begin()
        {
            isLoading = true;
            m_dtTimer = DateTime.Now;
        }

        /// <summary>並びの位置へ入れる。最初の1枚は onReadFirst, 今の行より前なら onShiftOne</summary>
        private void add(dcmSlice2 sliceArg)
        {
            // Inserts at the sorted position found by binary search with dcmSlice2.cmp; ~i turns a
            // not-found result into the insertion point, and a slice with an equal key is inserted
            // at the match. Column 0 must stay sorted by that comparer, or the search gives wrong
            // positions.
            sliceArg.strCacheDir = m_strCacheDir;
            List<dcmSlice2> lst = lstlstSliceAll[0];
            int i = lst.BinarySearch(sliceArg, Comparer<dcmSlice2>.Create(dcmSlice2.cmp));
            if (i < 0) i = ~i;
            lst.Insert(i, sliceArg);
            if (!isFirstLoaded) {
                isFirstLoaded = true;
                iIdxAll = 0;
                onReadFirst?.Invoke(sliceArg);
            } else if (i <= iIdxAll) {
                // An insertion at or before the current row pushes the viewed slice down by one,
                // and raising iIdxAll keeps the view on it. Example: rows [A, B, C] with iIdxAll 1
                // (B); a new slice sorting to 0 makes [N, A, B, C] and iIdxAll 2, still B.
                iIdxAll++;
                onShiftOne?.Invoke();
            }
            onReadOne?.Invoke(sliceArg);
            // Checked only when a slice is added, so files skipped as non-images raise no tick.
            if (500 <= (DateTime.Now - m_dtTimer).TotalMilliseconds) {
                m_dtTimer = DateTime.Now;
                onLoadTimer?.Invoke();
            }
        }

        /// <summary>シリーズ毎の列を作って完了。1枚もなければ onFatalError</summary>
        private void end(string strErrArg)
        {
            // Series are listed in order of first appearance in the sorted column 0; with only one
            // series, no extra column is made.
            List<dcmSlice2> lst0 = lstlstSliceAll[0];
            List<List<dcmSlice2>> lstlst = new List<List<dcmSlice2>> { lst0 };
            List<string> lstDesc = new List<string> { dcmSlice_str._ALL };
            List<string> lstSeUid = new List<string>();
            foreach (dcmSlice2 slice in lst0) {
                if (!lstSeUid.Contains(slice.strSeUid)) lstSeUid.Add(slice.strSeUid);
            }
            if (1 < lstSeUid.Count) {
                foreach (string strSeUid in lstSeUid) {
                    // Each series column has column 0's length, holding the slice where the series
                    // matches and null elsewhere. Example: series X, X, Y, X, Y gives [s0, s1,
                    // null, s3, null] and [null, null, s2, null, s4], counted 3 and 2.
                    List<dcmSlice2> lstCol = lst0.ConvertAll(slice => (slice.strSeUid == strSeUid) ? slice : null);
                    dcmSlice2 sl = lstCol.Find(slice => slice != null);
                    lstlst.Add(lstCol);
                    // sl cannot be null, since the UID came from column 0. A slice with no DICOM
                    // file is labelled with its file name; others use iSeId and the trimmed DICOM
                    // tag (0008,103E), Series Description.
                    lstDesc.Add((sl.df == null) ? sl.strFile : sl.iSeId + " " + sl.df.getStrDataOfTag(0x0008, 0x103E).Trim());
                }
            }
            // New lists are assigned whole rather than changed in place, so no reader sees a list
            // while it is half built.
            lstStrColDesc = lstDesc;
            lstlstSliceAll = lstlst;
            updateCounts();
            isLoading = false;
            isAllLoaded = true;
            // isAllLoaded is already true here, even when nothing was read.
            if (lst0.Count < 1) {
                onFatalError?.Invoke(dcmSlice_str.readDcmFile_LoadFileFailed + "\n" + (strErrArg ?? strDirPath));
            } else {
                onReadAll?.Invoke();
            }
        }

        private void updateCounts()
        {
            // An iTimes above 0 counts as shown; null cells in series columns are skipped in both
            // counts.
            List<int> lstCount = new List<int>(), lstShown = new List<int>();
            foreach (List<dcmSlice2> lst in lstlstSliceAll) {
                lstCount.Add(lst.FindAll(slice => slice != null).Count);
                lstShown.Add(lst.FindAll(slice => slice != null && 0 < slice.iTimes).Count);
            }
            lstICount = lstCount;
            lstIShown = lstShown;
        }

        /// <summary>読込みを止め、キャッシュのファイルとフォルダを消す</summary>
        public void close()
        {
            // Set first, so the load loops stop before the cache files are removed.
            m_isClosing = true;
            // Iterates over a copy of column 0, so a slice added by a load that is still running
            // cannot break the enumeration.
            foreach (dcmSlice2 slice in lstlstSliceAll[0].ToArray()) {
                slice.delFileCacheFilt();
                slice.delFileCacheImg();
            }
            try {
                // Errors while deleting the folder are ignored.
                if (m_strCacheDir != null && Directory.Exists(m_strCacheDir)) Directory.Delete(m_strCacheDir, true);
            } catch (Exception) {
            }
            m_dicLstShByName.Clear();
        }
        #endregion

        #region 探す
        private dcmSlice2 sliceAt(int iColArg, int iRowArg)
        {
            List<List<dcmSlice2>> lstlst = lstlstSliceAll;
            // Out-of-range indices give null, as does a null cell in a series column.
            if (iColArg < 0 || lstlst.Count <= iColArg || iRowArg < 0 || lstlst[iColArg].Count <= iRowArg) return null;
            return lstlst[iColArg][iRowArg];
        }

        public int getIIdxAllByStrNameAndINo(string strNameArg, int iNoArg)
        {
            // Matches file name and frame number in column 0; returns -1 if none matches.
            return lstlstSliceAll[0].FindIndex(slice => slice.strFile == strNameArg && slice.iNo == iNoArg);
        }

        /// <summary>列 iColArg で点を厚みの内に含むスライス (最も近いもの, 厚みが分からなければ最も近いもの) の行, なければ -1</summary>
        public int getIIdxAllByIdxColAndPt3d(int iColArg, Pt3d pt3dArg)
        {
            // Picks the slice whose plane is nearest the point, skipping null cells and slices
            // that are not is3dAble.
            if (pt3dArg == null || iColArg < 0 || lstlstSliceAll.Count <= iColArg) return -1;
            List<dcmSlice2> lst = lstlstSliceAll[iColArg];
            int iRet = -1;
            double dMin = double.MaxValue;
            for (int i = 0; i < lst.Count; i++) {
                if (lst[i] == null || !lst[i].is3dAble) continue;
                double d = Math.Abs(lst[i].dDistFromPt3d(pt3dArg));
                if (d < dMin) {
                    dMin = d;
                    iRet = i;
                }
            }
            // With a known thickness, the nearest slice must lie within half of it plus 1e-3.
            // Example: with thickness 2, a distance of 1.0005 is kept and 1.01 gives -1. A
            // thickness of 0 or less accepts the nearest slice at any distance.
            if (0 <= iRet && 0 < lst[iRet].dSliceThick && lst[iRet].dSliceThick / 2 + 1e-3 < dMin) return -1;
            return iRet;
        }

        /// <summary>列 lstArg で sliceArg に位置の最も近い (同じなら iRowArg に近い) 行</summary>
        private static int iIdxNearest(List<dcmSlice2> lstArg, dcmSlice2 sliceArg, int iRowArg)
        {
            // Ties in dSliceLoc distance go to the row nearest iRowArg. With sliceArg null every
            // distance is 0, so the result is the non-null row nearest iRowArg; it is -1 when the
            // column has no slice.
            int iRet = -1;
            double dMin = double.MaxValue;
            for (int i = 0; i < lstArg.Count; i++) {
                if (lstArg[i] == null) continue;
                double d = (sliceArg == null) ? 0 : Math.Abs(lstArg[i].dSliceLoc - sliceArg.dSliceLoc);
                if (d < dMin || (d == dMin && Math.Abs(i - iRowArg) < Math.Abs(iRet - iRowArg))) {
                    dMin = d;
                    iRet = i;
                }
            }
            return iRet;
        }

        /// <summary>今から列を iColStepArg, 行を (null を飛ばして) iRowStepArg 動かす: {列, 行, 動いた数}</summary>
        private int[] searchSlice(int iColStepArg, int iRowStepArg)
        {
            // Returns null when nothing is loaded.
            List<List<dcmSlice2>> lstlst = lstlstSliceAll;
            if (lstlst[0].Count < 1) return null;
            // Column and row are clamped, so stale indices still give a position.
            int iColCur = Math.Max(0, Math.Min(lstlst.Count - 1, iIdxCol));
            int iCol = Math.Max(0, Math.Min(lstlst.Count - 1, iColCur + iColStepArg));
            int iRow = Math.Max(0, Math.Min(lstlst[0].Count - 1, iIdxAll));
            // Changing column, or standing on a null cell, moves to the row with the nearest slice
            // location in the target column; if the current cell is null, that is simply the
            // nearest non-null row.
            if (iCol != iColCur || lstlst[iCol][iRow] == null) iRow = iIdxNearest(lstlst[iCol], lstlst[iColCur][iRow], iRow);
            int iSign = Math.Sign(iRowStepArg), iMoved = Math.Abs(iCol - iColCur), iMovedRow = 0;
            // Steps over null cells, counts only real slices and stops at either end. Example:
            // column [a, null, b, null, c] at row 0 with step +2 visits b, then c, and returns row
            // 4 with 2 moved. A step of 0 gives iSign 0, so the loop does not run.
            for (int i = iRow + iSign; iMovedRow < Math.Abs(iRowStepArg) && 0 <= i && i < lstlst[iCol].Count; i += iSign) {
                if (lstlst[iCol][i] == null) continue;
                iRow = i;
                iMovedRow++;
            }
            // The third value is the sum of column and row moves.
            return new int[] { iCol, iRow, iMoved + iMovedRow };
        }

        /// <summary>キー等の一歩: {列, 行}, スライスがなければ null</summary>
        public int[] searchSliceIdxByStep(int iXMoveArg, int iYMoveArg)
        {
            // Returns searchSlice's result unchanged, including the moved count as the third
            // value.
            return searchSlice(iXMoveArg, iYMoveArg);
        }

        /// <summary>マウスの縦の移動 (溜まった画素数) で行を動かす: {列, 行, 残りX, 残りY, 飛ばしたら1}</summary>
        public int[] searchSliceTB(int iYArg, double dSensArg)
        {
            return searchSliceByMouse(0, iYArg, dSensArg);
        }

        /// <summary>マウスの横の移動で列を動かす</summary>
        public int[] searchSliceLR(int iXArg, double dSensArg)
        {
            return searchSliceByMouse(iXArg, 0, dSensArg);
        }

        // dSensArg: 1画素あたりの枚数。端に着いたら残りは0
        private int[] searchSliceByMouse(int iXArg, int iYArg, double dSensArg)
        {
            // Callers pass one axis as 0, so iPx is the movement on the other axis; iStep
            // truncates toward zero.
            int iPx = iXArg + iYArg;
            int iStep = (0 < dSensArg) ? (int)(iPx * dSensArg) : 0;
            int[] ai = searchSlice((iXArg != 0) ? iStep : 0, (iYArg != 0) ? iStep : 0);
            if (ai == null) return null;
            // The rest carries unused pixels into the next call: 0 if the move stopped short at an
            // end, all of iPx if no whole step was reached, otherwise what the step did not use.
            // Example: iPx 7 and dSensArg 0.5 give iStep 3; if all 3 moved, the rest is 7 - 6 = 1.
            int iRest = (ai[2] < Math.Abs(iStep)) ? 0 : (iStep == 0) ? iPx : iPx - (int)(iStep / dSensArg);
            // The last value is 1 when more than one position was moved.
            return new int[] { ai[0], ai[1], (iXArg != 0) ? iRest : 0, (iYArg != 0) ? iRest : 0, (1 < ai[2]) ? 1 : 0 };
        }
        #endregion

        #region スラブ
        // 列 iColArg の中で sliceArg とフィルタを共にするスライス
        private List<dcmSlice2> lstSlabOf(dcmSlice2 sliceArg, int iColArg)
        {
            // Without filter or slab, the slab is just the slice itself.
            if (sliceArg == null || iColArg < 0 || lstlstSliceAll.Count <= iColArg) return null;
            if (!isFilter || !isSlab) return new List<dcmSlice2> { sliceArg };
            return dcmSlice2.lstSlab(sliceArg, lstlstSliceAll[iColArg], isMm, dLen);
        }

        // どのスラブにもなくなったスライスを、キャッシュの設定に従って開放する
        private void release(List<dcmSlice2> lstOldArg)
        {
            // A slice is released according to the cache settings only if no current slab (view,
            // export or idle) still contains it.
            if (lstOldArg == null) return;
            foreach (dcmSlice2 slice in lstOldArg) {
                if (!checkWithinSlab(slice)) saveMem(slice, isCacheImgOnMem, isCacheSrcOnMem);
            }
        }

        private void saveMem(dcmSlice2 sliceArg, bool isImgOnMemArg, bool isSrcOnMemArg)
        {
            sliceArg.saveMemFilt(isCacheImgOnFile, isImgOnMemArg);
            sliceArg.saveMemImg(isCacheImgOnFile, isImgOnMemArg);
            sliceArg.saveMemSrc(isSrcOnMemArg);
        }

        public bool checkWithinSlab(dcmSlice2 sliceArg)
        {
            foreach (List<dcmSlice2> lst in new[] { m_lstSliceSlabView, lstSliceSlabExport, m_lstSliceSlabIdle }) {
                if (lst != null && lst.Contains(sliceArg)) return true;
            }
            return false;
        }

        /// <summary>表示中のスライス (列 iIdxCol) のスラブ</summary>
        public void updateSlabView(dcmSlice2 sliceArg)
        {
            // The new slab is set before the old one is released, so slices in both stay loaded.
            List<dcmSlice2> lstOld = m_lstSliceSlabView;
            m_lstSliceSlabView = lstSlabOf(sliceArg, iIdxCol);
            release(lstOld);
        }

        /// <summary>ビューが iIdxAll, iIdxCol のスライスに変わった</summary>
        public void sliceChanged()
        {
            // Call after iIdxAll or iIdxCol changes; an out-of-range position gives a null slab
            // and releases the old one.
            updateSlabView(sliceAt(iIdxCol, iIdxAll));
        }

        public List<dcmSlice2> lstSliceSlabExport { get; private set; }

        /// <summary>書き出し中の行 iIdxAllExport のスラブ (行が列の外なら null)</summary>
        public void updateSlabExport()
        {
            List<dcmSlice2> lstOld = lstSliceSlabExport;
            // Uses column iIdxCol; once the export row is past the column's end, the slab becomes
            // null and its slices can be released.
            lstSliceSlabExport = lstSlabOf(sliceAt(iIdxCol, iIdxAllExport), iIdxCol);
            release(lstOld);
        }

        public void updateSlabIdle()
        {
            List<dcmSlice2> lstOld = m_lstSliceSlabIdle;
            // Once the idle row runs past the end, this slab becomes null and releases what the
            // idle pass held.
            m_lstSliceSlabIdle = lstSlabOf(sliceAt(iIdxColImgIdle, iIdxAllImgIdle), iIdxColImgIdle);
            release(lstOld);
        }
        #endregion

        #region キャッシュ
        /// <summary>
        /// 暇な時に1枚分: 元をメモリへ (isCacheSrcOnMem), 次に今の列の画像を読み、フィルタ中ならフィルタ済画像を作って
        /// キャッシュする
        /// </summary>
        public void proceedIdleCache()
        {
            isBkLoading = false;
            // One unit of work per call; returns at once while loading, while closing or when
            // short of memory.
            if (isLoading || m_isClosing || isMemOver) return;
            List<dcmSlice2> lst0 = lstlstSliceAll[0];
            // The first phase walks column 0 once, reloading one missing source per call; after
            // the end is reached, the loop exits at once on later calls.
            while (isCacheSrcOnMem && ++iIdxAllDcmIdle < lst0.Count) {
                if (lst0[iIdxAllDcmIdle].isSrcLoaded) continue;
                lst0[iIdxAllDcmIdle].reloadSrc();
                isBkLoading = true;
                return;
            }
            // There is nothing to cache when images are not kept in memory, unless filtering with
            // a file cache.
            if (!isCacheImgOnMem && !(isFilter && isCacheImgOnFile)) return;
            // A change of view column restarts the image pass at the top of the new column.
            if (iIdxColImgIdle != iIdxCol) {
                iIdxColImgIdle = iIdxCol;
                iIdxAllImgIdle = -1;
            }
            if (iIdxCol < 0 || lstlstSliceAll.Count <= iIdxCol) return;
            List<dcmSlice2> lst = lstlstSliceAll[iIdxCol];
            while (++iIdxAllImgIdle < lst.Count) {
                dcmSlice2 slice = lst[iIdxAllImgIdle];
                if (slice == null) continue;
                // While filtering, a slice is skipped if a final filtered image is in memory or
                // one is in the file cache; otherwise it is skipped if the plain image is in
                // memory.
                if (isFilter ? (slice.isFiltCachedOnMem && slice.isFilteredFinal) || slice.isFiltCachedOnFile : slice.isImgCachedOnMem) continue;
                slice.loadImg();
                if (isFilter) {
                    updateSlabIdle();
                    calcAndCacheFilt?.Invoke(slice, lst);
                    // A true result from saveMemFilt is treated as failure and reported through
                    // onError.
                    if (slice.saveMemFilt(isCacheImgOnFile, isCacheImgOnMem)) onError?.Invoke(dcmSlice_str.cacheFiltInFile_Error);
                }
                isBkLoading = true;
                updateCounts();
                return;
            }
            // Reached when the column is done: the idle slab is cleared and the counts are
            // refreshed.
            updateSlabIdle();
            updateCounts();
        }

        public List<dcmSlice2> lstSliceToSaveMem { get; private set; }

        /// <summary>メモリを開放できるスライス (スラブの外で画像か元がメモリにある)</summary>
        public void updateLstSliceToSaveMem()
        {
            // Candidates are slices with an image, filtered image or source in memory that are in
            // no current slab.
            lstSliceToSaveMem = lstlstSliceAll[0].FindAll(
                slice => (slice.isImgCachedOnMem || slice.isFiltCachedOnMem || slice.isSrcLoaded) && !checkWithinSlab(slice));
        }

        /// <summary>isToSaveMem の印のあるスライスをメモリから開放する</summary>
        public void saveMemOfCheckedSlices()
        {
            // Frees image and source regardless of the cache settings and clears the mark; slab
            // membership is checked only when the list was built, not again here.
            foreach (dcmSlice2 slice in lstSliceToSaveMem) {
                if (!slice.isToSaveMem) continue;
                saveMem(slice, false, false);
                slice.isToSaveMem = false;
            }
        }
        #endregion

        #region 形状
        /// <summary>フレーム名 (dcmSlice2.strFileFrame) の形状, なければ null</summary>
        public List<Shape2d> getLstShByName(string strNameArg)
        {
            List<Shape2d> lst;
            return m_dicLstShByName.TryGetValue(strNameArg, out lst) ? lst : null;
        }

        /// <summary>なければ空の一覧を作る</summary>
        public List<Shape2d> getLstShByNameAssured(string strNameArg)
        {
            // The created list is stored, so later calls return the same instance and changes made
            // to it persist.
            List<Shape2d> lst = getLstShByName(strNameArg);
            if (lst == null) {
                lst = new List<Shape2d>();
                m_dicLstShByName.Add(strNameArg, lst);
            }
            return lst;
        }
        #endregion
    }
}
