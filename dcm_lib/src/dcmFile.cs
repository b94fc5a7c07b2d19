/*
 * Keeps one DICOM file in memory: loadFile reads the whole file into one byte buffer, detects its
 * byte order and has dcmElement.readEleFromBstr split it into an element list, and setEleToDf
 * copies common header values into fields. Element data are bString views into that buffer, so
 * reloadDcm can refill it after saveMemDcm releases it, unless the file has changed; captureDcm
 * handles block that release. Pixel data are decoded per image number into cached plane objects
 * and written back by writePlToImgNo or writeAplToImgAll. convEle and overWriteTag edit elements
 * before saveFile streams them. Most methods return true on failure and append to strError.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using System.Diagnostics;
using mime_ext;
using misc;
using FreeImageAPI;

namespace dcm_lib {
    /// <summary>
    /// Each instance is single-use. loadFile works only from the unloaded state, so reading another
    /// file needs a new object; duplicateData is the way to get a second, independent copy of a
    /// loaded one.
    /// </summary>
    public class dcmFile {
        /// <summary>
        /// Size threshold in bytes (1,048,576). A file longer than this first has its first 134
        /// bytes tested by checkIsDcm, so a large file without a recognised start is rejected
        /// before it is read into memory. Smaller files are read whole straight away and tested
        /// from the buffer.
        /// </summary>
        const int I_FILE_MAX = 1048576;

        /// <summary>
        /// Accumulated error text, null when there is none. addError puts each new message in front
        /// of the older ones, swHeader prints the whole text, and loadFile passes it by reference
        /// to readEleFromBstr so parsing errors land here too.
        /// </summary>
        private string m_strError;

        /// <summary>
        /// Outcome of loadFile. The status advances through nonexistent, unreadable, nonDicom and
        /// badDicom as each stage passes, and becomes goodDicom only when element parsing reports
        /// no error. Lookups accept goodDicom or badDicom; convEle, setEndian, overWriteTag and
        /// saveFile require goodDicom. Only unloaded allows loadFile and setFileName.
        /// </summary>
        public enum state {
            unloaded,
            goodDicom,
            badDicom,
            nonDicom,
            unreadable,
            nonexistent
        };
        private state m_status;
        /// <summary>
        /// How the data set starts. With conventional, the marker at offsets 128–131 was found and
        /// parsing begins at byte 132. With surpressed, there is no preamble and the data set
        /// begins at byte 0. With unrecognizable, neither layout matched and loadFile stops with
        /// nonDicom.
        /// </summary>
        public enum dcmType {
            unrecognizable,
            conventional,
            surpressed
        };
        private dcmType m_dcmType;
        private bString m_bstrBuf; //バッファ全体
        /// <summary>
        /// Set only when loadFile finds the preamble, by set128, or by duplicateData. While it is
        /// null, saveFile writes neither preamble nor marker, and swHeader reports the file as
        /// lacking one.
        /// </summary>
        private bString m_bstr128; //(ディレクトリレコード等をのぞく)バッファ先頭部128バイト

        // series buffer
        private DateTime m_dtFile;			//m_strPathにおけるファイルの最終更新日時
        /// <summary>
        /// True from the start of loadFile until its finally block. During that time isDcmLoaded
        /// reports false, reloadDcm polls this flag for about a second, and saveMemDcm refuses to
        /// release the buffer.
        /// </summary>
        private bool m_isDcmLoading;
        /// <summary>
        /// Outstanding handles returned by captureDcm. While any remain, isCapturedDcm is true and
        /// saveMemDcm leaves the buffer in memory. Handles are DateTime values that are kept
        /// distinct by moving duplicates forward 1 ms at a time.
        /// </summary>
        private List<DateTime> m_lstDtCaptureDcm;
        /// <summary>
        /// Top-level elements in file order. overWriteTag and convEle insert new elements in front
        /// of the first larger tag, so the list is expected to stay sorted by tag. saveFile needs a
        /// (0002,0000) element at the front and adds one if it is missing.
        /// </summary>
        private List<dcmElement> m_lstElement;
        private string m_strPath;			//seriesファイルのフルパス
        /// <summary>
        /// Transfer syntax descriptor. setFileFmt sets it and writeAplToImgAll replaces it.
        /// loadImgNo, iDepth and bstrImgFrame choose their decoding path from its isCmp, isLs and
        /// isLess values and from the two MPEG values that isMpeg tests.
        /// </summary>
        private FmtDcm m_fmtDcm;
        private bool m_isBigEndian;			//m_bstrのビッグエンディアン
        /// <summary>
        /// Set when the pixel element's actual VR is OW. calcBstrImgToPlane swaps the two bytes of
        /// each 16-bit word only when both this flag and m_isBigEndian are true.
        /// </summary>
        private bool m_isImgOw;				//ピクセルデータの書き方がOW
        private bool m_isEncapslated;		//エンカプセレーション
        private string m_strModality;		//モダリティ
        private string m_strConvKernel;		//変換カーネル名
        private int m_iStudy;				//検査No
        private int m_iSeries;				//シリーズNo
        private int m_iAcquisition;			//撮影No
        private int m_iInstance;			//イメージNo
        private string m_strStUid;			//検査UID
        private string m_strSeUid;			//シリーズUID
        private string m_strInUid;			//イメージUID
        private double m_dSliceLoc;			//スライス位置
        private double m_dSliceThick;		//スライス厚さ
        private bool m_isSigned;			//データの符号
        private int m_iBitAlloc;			//データのビット数
        private int m_iBitStored;			//データの有効ビット数
        private int m_iBitHigh;				//データの有効色ビットの上位ビット位置
        private int m_iBitLow;				//データの有効色ビットの下位ビット位置
        private double m_dRI;				//Intercept
        private double m_dRS;				//Slope
        private bool m_isRI0RS1;			// m_dRI==0 && m_dRS==1 のバイナリ画像
        private bool m_isMono1;				//最大値が黒白のモノクロ画像
        private double m_dWl;				//中心信号値
        private double m_dWw;				//ウィンドウ幅
        /// <summary>
        /// A value of -1 means not yet known. loadFile sets it from bits stored for uncompressed
        /// data; for compressed formats the iDepth getter computes it on first use and keeps it.
        /// </summary>
        private int m_iDepth;			//Samples */Bits
        private int m_iSamples;				//色数
        private bool m_isSmpByPlane;		//行ピクセルセット
        private int m_iImgWidth;			//画像幅
        private int m_iImgHeight;			//画像高さ
        private int m_iFrameCount;			//フレーム数
        private dcmElement m_eleImg;			//画像データエレメント
        /// <summary>
        /// Raw item index inside the pixel-data element, set from tag (0054,1330) by setEleToDf or
        /// by the iImgNestIdx setter. bstrImg reads this item directly, without the mapping kept in
        /// m_lstINestIdx.
        /// </summary>
        private int m_iImgNestIdx;			//画像としてアクティブなイテムの番号
        /// <summary>
        /// Raw item numbers of pixel-data items that hold images. setEleToDf skips item 0 and any
        /// item shorter than 16 bytes, so image number n maps to m_lstINestIdx[n] in bstrImgNestOk
        /// and writePlToImgNo.
        /// </summary>
        private List<int> m_lstINestIdx;		//本来の画像ネストイテムの番号を登録したリスト
        /// <summary>
        /// When this is true before loadFile runs, filterInvEndian swaps every byte pair of the
        /// active image inside the shared buffer after a goodDicom load. Changing it later through
        /// the property only clears the decoded caches.
        /// </summary>
        private bool m_isInvImgEndian;

        // image buffer
        // イメージキャッシュ
        private Rectangle m_rectMask;		//表示済み最大枠
        /// <summary>
        /// Decoded planes keyed by image number, which is a frame index or a 0-based nested image.
        /// loadImgNo and restoreImgFromFile fill it, and the write methods put edited planes here.
        /// saveMemImgNo and invalidateImg remove entries. A key may map to null, which plImgNo
        /// treats as not cached.
        /// </summary>
        private Dictionary<int, plane> m_dicPlByINo;
        /// <summary>
        /// Capture handles per image number. A key exists only while at least one handle is held,
        /// because releaseImgNo removes a list once it is empty. isCapturedNo tests only for the
        /// key, and saveMemImgNo will not drop a plane while the key is present.
        /// </summary>
        private Dictionary<int, List<DateTime>> m_dicLstDtCaptureByINo;
        private string m_strImgCacheDir;
        private string m_strImgCacheExt;
        /// <summary>
        /// Marks image numbers whose plane cacheImgInFile has serialised to the cache folder. An
        /// entry is removed when its file is found missing or unreadable, or when delFileCache
        /// deletes it. invalidateImg clears all entries but leaves the files on disk.
        /// </summary>
        private Dictionary<int, bool> m_dicIsImgCachedOnFileByINo;
        private DateTime m_dtLoaded;			//ファイルから読み込んだ日時
        private DateTime m_dtRef;	//直近の参照日時

        // cache of some well-used values.
        private Dictionary<long, string> m_dicStrByLTag;
        /// <summary>
        /// Values cached from the header. setEleToDf fills the arrays and strings from their tags
        /// as elements are handed to it. m_strOriX and m_strOriY stay null until calcStrOriXY
        /// splits m_strOrientation on first use.
        /// </summary>
        private double[] m_adPtTopLeft;
        private double[] m_adVxVy;
        private double[] m_adSzPix;
        private double[] m_adOffset;
        private string m_strOrientation;
        private string m_strOriX;
        private string m_strOriY;
        private string m_strPPos;
        /// <summary>
        /// undefined means not yet worked out. patPos parses m_strPPos once and stores the result,
        /// which may be unspecified, so the text is never parsed twice.
        /// </summary>
        private PatPosition m_ppos;

        /// <summary>
        /// Search key read by IsSameWithSearchKey, IsGreaterThanSearchKey and
        /// IsSameGrpWithSearchKey, which List.Find, FindAll and FindIndex call back. Each lookup
        /// assigns it just before searching, so two lookups on one instance must not run at the
        /// same time.
        /// </summary>
        private long m_lSearch;

        /// <summary>
        /// Selects the layout getDtOfTag parses: date as YYYYMMDD, time as HHMMSS followed by a
        /// fraction, or datetime as both together.
        /// </summary>
        public enum DateTimeType {
            date,
            time,
            datetime
        }

        /// <summary>
        /// First word of a convEle key, parsed case-insensitively. GRP takes a hex group, TAG takes
        /// a hex group and element, and SET must be followed by 'private' and selects every element
        /// in an odd group. NC is only the starting value and ends in the invalid-key error.
        /// </summary>
        private enum KeyType {
            NC,
            GRP,
            TAG,
            SET
        }

        /// <summary>
        /// First word of a convEle value, parsed case-insensitively. With a TAG key for a tag the
        /// file lacks, add and the commands ending in _or_add insert the element, and copy and
        /// copy_or_add insert a copy of another element; the other commands leave the tag missing.
        /// </summary>
        private enum ValType {
            nc,
            del,
            emptify,
            copy,
            copy_or_add,
            overwrite,
            overwrite_or_add,
            add,
            lt_overwrite,
            rt_overwrite,
            trim_end_rt_overwrite,
            ins_lt,
            ins_lt_or_add,
            ins_rt,
            ins_rt_or_add,
            trim_end_ins_rt,
            trim_end_ins_rt_or_add,
            substring,
            substring_or_add,
            rsubstring,
            rsubstring_or_add,
            initial,
            initial_or_add,
            encrypt,
            decrypt,
            encrypt_text,
            decrypt_text
        }

        /// <summary>
        /// Sets the values kept when a tag is missing: window level 127.5 and width 255, intercept
        /// 0 and slope 0 (loadFile later turns a slope within 0.1 of zero into 1), signed data, one
        /// sample and one frame. A depth of -1 marks depth as unknown, and the status starts at
        /// unloaded, the only state in which loadFile and setFileName work.
        /// </summary>
        public dcmFile() {
            this.m_strError = null;
            this.m_status = state.unloaded;
            this.m_dcmType = dcmType.unrecognizable;
            this.m_lstElement = new List<dcmElement>();
            this.m_bstrBuf = null;
            this.m_bstr128 = null;
            this.m_dtFile = new DateTime();
            this.m_strPath = "";
            this.m_isBigEndian = false;
            this.m_isImgOw = false;
            this.m_isEncapslated = false;
            this.m_strModality = "";
            this.m_strConvKernel = "";
            this.m_iStudy = 0;
            this.m_iSeries = 0;
            this.m_iAcquisition = 0;
            this.m_iInstance = 0;
            this.m_strStUid = null;
            this.m_strSeUid = null;
            this.m_strInUid = null;
            this.m_dSliceLoc = 0;
            this.m_dSliceThick = 0;
            this.m_iBitAlloc = 0;
            this.m_iBitStored = 0;
            this.m_iBitHigh = 0;
            this.m_iBitLow = 0;
            this.m_isSigned = true;
            this.m_dRI = 0;
            this.m_dRS = 0;
            this.m_isRI0RS1 = false;
            this.m_isMono1 = false;
            this.m_dWl = 127.5;
            this.m_dWw = 255;
            this.m_iDepth = -1;
            this.m_iSamples = 1;
            this.m_isSmpByPlane = false;
            this.m_iImgWidth = 0;
            this.m_iImgHeight = 0;
            this.m_iFrameCount = 1;
            this.m_isInvImgEndian = false;

            this.m_rectMask = Rectangle.Empty;
            this.m_eleImg = null;
            this.m_iImgNestIdx = 0;
            this.m_lstINestIdx = new List<int>();
            this.m_lstDtCaptureDcm = new List<DateTime>();
            this.m_dicPlByINo = new Dictionary<int, plane>();
            this.m_dicLstDtCaptureByINo = new Dictionary<int, List<DateTime>>();
            this.m_strImgCacheDir = null;
            this.m_strImgCacheExt = ".cache";
            this.m_dicIsImgCachedOnFileByINo = new Dictionary<int, bool>();
            this.m_dtRef = DateTime.MinValue;

            this.m_dicStrByLTag = null;
            this.m_adSzPix = null;
            this.m_ppos = PatPosition.undefined;
        }

        /// <summary>
        /// Finalizer. It calls Dispose, whose body is empty, so nothing is released here.
        /// </summary>
        ~dcmFile() {
            this.Dispose();
            return;
        }

        public void Dispose() {
        }

        /// <summary>
        /// Makes an independent copy, or returns null when the buffer cannot be reloaded. The
        /// buffer bytes are duplicated and each element is rebuilt over the new buffer at the same
        /// offset and length, so byte edits in one object do not show in the other. Decoded planes,
        /// capture handles and the cache folder are not carried over; the copy starts with empty
        /// caches and the default extension.
        /// </summary>
        public dcmFile duplicateData() {
            if (this.reloadDcm()) {
                return null;
            }

            // Image 0 stays captured while the copy is built and is released with the same handle
            // at the end, so isCapturedNo(0) reports true during the copy.
            DateTime dtRefImg = this.captureImgNo(0);

            dcmFile dfNew = new dcmFile();

            dfNew.m_status = this.m_status;
            dfNew.m_dcmType = this.m_dcmType;
            dfNew.m_bstrBuf = this.m_bstrBuf.dupulicateData();
            // The copy's preamble view is always the first 128 bytes of its new buffer, even when
            // the original held none, so saveFile on the copy writes a preamble and marker.
            dfNew.m_bstr128 = new bString(dfNew.m_bstrBuf.bBufData, 0, 128);
            dfNew.m_isDcmLoading = false;
            dfNew.m_lstDtCaptureDcm = new List<DateTime>();
            foreach (dcmElement ele in this.m_lstElement) {
                dcmElement eleNew = new dcmElement(ele.isBig, ele.iTag1, ele.iTag2,
                    ele.iType, ele.vr, new bString(dfNew.m_bstrBuf.bBufData,
                    ele.bstrData.lStart, ele.bstrData.lLen));
                // The copy's m_eleImg must point at its own pixel element, found here by the
                // pixel-data tag, not at the original's element.
                if (eleNew.lTag == 0x7fe00010) {
                    dfNew.m_eleImg = eleNew;
                }
                dfNew.m_lstElement.Add(eleNew);
            }
            dfNew.m_strPath = this.m_strPath;
            dfNew.m_dtFile = this.m_dtFile;
            dfNew.m_fmtDcm = this.m_fmtDcm;
            dfNew.m_isBigEndian = this.m_isBigEndian;
            dfNew.m_isImgOw = this.m_isImgOw;
            dfNew.m_isEncapslated = this.m_isEncapslated;
            dfNew.m_strModality = this.m_strModality;
            dfNew.m_strConvKernel = this.m_strConvKernel;
            dfNew.m_iStudy = this.m_iStudy;
            dfNew.m_iSeries = this.m_iSeries;
            dfNew.m_iAcquisition = this.m_iAcquisition;
            dfNew.m_iInstance = this.m_iInstance;
            dfNew.m_strStUid = this.m_strStUid;
            dfNew.m_strSeUid = this.m_strSeUid;
            dfNew.m_strInUid = this.m_strInUid;
            dfNew.m_dSliceLoc = this.m_dSliceLoc;
            dfNew.m_dSliceThick = this.m_dSliceThick;
            dfNew.m_isSigned = this.m_isSigned;
            dfNew.m_iDepth = this.m_iDepth;
            dfNew.m_iSamples = this.m_iSamples;
            dfNew.m_iImgWidth = this.m_iImgWidth;
            dfNew.m_iImgHeight = this.m_iImgHeight;
            dfNew.m_dWl = this.m_dWl;
            dfNew.m_dWw = this.m_dWw;
            dfNew.m_iBitAlloc = this.m_iBitAlloc;
            dfNew.m_iBitStored = this.m_iBitStored;
            dfNew.m_iBitHigh = this.m_iBitHigh;
            dfNew.m_iBitLow = this.m_iBitLow;
            dfNew.m_dRI = this.m_dRI;
            dfNew.m_dRS = this.m_dRS;
            dfNew.m_isRI0RS1 = this.m_isRI0RS1;
            dfNew.m_isMono1 = this.m_isMono1;
            dfNew.m_isSmpByPlane = this.m_isSmpByPlane;
            dfNew.m_iFrameCount = this.m_iFrameCount;
            dfNew.m_isInvImgEndian = this.m_isInvImgEndian;
            // m_adOffset and m_adSzPix are assigned by reference and so are shared with the
            // original, while the position and direction arrays below are copied element by
            // element.
            dfNew.m_adOffset = this.m_adOffset;
            if (this.m_adSzPix != null) {
                dfNew.m_adSzPix = this.m_adSzPix;
            }
            dfNew.m_iImgNestIdx = this.m_iImgNestIdx;
            dfNew.m_lstINestIdx = new List<int>(this.m_lstINestIdx);
            dfNew.m_dicPlByINo = new Dictionary<int, plane>();
            dfNew.m_dicLstDtCaptureByINo = new Dictionary<int, List<DateTime>>();
            dfNew.m_strImgCacheDir = null;
            dfNew.m_strImgCacheExt = ".cache";
            dfNew.m_dicIsImgCachedOnFileByINo = new Dictionary<int, bool>();
            dfNew.m_dtLoaded = this.m_dtLoaded;
            dfNew.m_dtRef = this.m_dtRef;

            // cache of some well-used values.
            this.m_dicStrByLTag = null;
            // The original's tag-text cache was set to null just above and the copy's stays null
            // from its constructor, so both objects rebuild tag text on demand.
            if (this.m_adPtTopLeft != null) {
                double[] adPtTophNew = new double[this.m_adPtTopLeft.Length];
                for (int i = 0; i < this.m_adPtTopLeft.Length; i++) {
                    adPtTophNew[i] = this.m_adPtTopLeft[i];
                }
                dfNew.m_adPtTopLeft = adPtTophNew;
            }
            if (this.m_adVxVy != null) {
                double[] adVxVyNew = new double[this.m_adVxVy.Length];
                for (int i = 0; i < this.m_adVxVy.Length; i++) {
                    adVxVyNew[i] = this.m_adVxVy[i];
                }
                dfNew.m_adVxVy = adVxVyNew;
            }
            dfNew.m_strOrientation=this.m_strOrientation;
            dfNew.m_strOriX=this.m_strOriX;
            dfNew.m_strOriY=this.m_strOriY;
            dfNew.m_strPPos=this.m_strPPos;
            dfNew.m_ppos = this.m_ppos;

            // Gives back the capture of image 0 taken at the start; the handle must be the one
            // captureImgNo returned.
            this.releaseImgNo(0, dtRefImg);

            return dfNew;
        }

        // 出力
        // データの取得（info）
        //error
        public string strError {
            get {
                return this.m_strError;
            }
        }

        public void clearErrMsg() {
            this.m_strError = null;
        }

        /// <summary>
        /// Puts the message first: adding 'a' and then 'b' to an empty error gives "b\na\n". A null
        /// argument is ignored and leaves the error text as it is.
        /// </summary>
        private void addError(string strErrorArg) {
            if (strErrorArg == null) {
                return;
            }

            if (m_strError == null) {
                m_strError = "";
            }
            this.m_strError = strErrorArg + "\n" + this.m_strError;
        }

        public state status {
            get {
                return this.m_status;
            }
        }

        /// <summary>
        /// Reloads the buffer if needed and returns null when that fails. Otherwise it returns the
        /// live list, so changes made through it affect later lookups and saveFile.
        /// </summary>
        public List<dcmElement> lstElement {
            get {
                if (this.reloadDcm()) {
                    return null;
                }

                return this.m_lstElement;
            }
        }

        public string strPath {
            get {
                return this.m_strPath;
            }
        }

        /// <summary>
        /// File name part of m_strPath as MyPath.strNameFileFromPath extracts it; strImgCachePath
        /// and createEncap build cache file names from it.
        /// </summary>
        public string strFile {
            get {
                return MyPath.strNameFileFromPath(this.m_strPath);
            }
        }

        /// <summary>
        /// Records the path without reading the file, and only while the status is unloaded. The
        /// first reloadDcm, which most accessors call, then loads the file through loadFile, so an
        /// object can be prepared before its data are needed.
        /// </summary>
        public void setFileName(string strArg) {
            if (this.m_status != state.unloaded) {
                throw new Exception("invalid call of dcmFile.setFileName()");
            }

            this.m_strPath = strArg;
        }

        public bool isBigEndian {
            get {
                return this.m_isBigEndian;
            }
        }

        public string strModality {
            get {
                return this.m_strModality;
            }
        }

        // ConvolutionKernel, 撮影対象部位
        public string strConvKernel {
            get {
                return this.m_strConvKernel;
            }
        }

        public int iStudy {
            get {
                return this.m_iStudy;
            }
        }

        public int iSeries {
            get {
                return this.m_iSeries;
            }
        }

        public int iAcquisition {
            get {
                return this.m_iAcquisition;
            }
        }

        public int iInstance {
            get {
                return this.m_iInstance;
            }
        }

        /// <summary>
        /// Packs the four numbers into one sortable value: study in bits 40–54, series in bits
        /// 32–39, acquisition in bits 24–31 and instance in bits 0–23. Larger values are masked, so
        /// series 257 counts as 1, and the -1 that setEleToDf may store for an unreadable series
        /// becomes 255 (for an instance, 0xffffff).
        /// </summary>
        static public long lOrderBy(int iStArg, int iSeArg, int iAcArg, int iInArg) {
            // 15+8+8+24 bit
            long l = iStArg & 0x7fff;
            long t = (iSeArg & 0xff);
            l = l << 8 | t;
            t = (iAcArg & 0xff);
            l = l << 8 | t;
            t = (iInArg & 0xffffff);
            l = l << 24 | t;

            return l;
        }

        /// <summary>
        /// Sort key of this file from lOrderBy, ordering by study, then series, acquisition and
        /// instance number.
        /// </summary>
        public long lOrder {
            get {
                return lOrderBy(m_iStudy, m_iSeries, m_iAcquisition,
                    m_iInstance);
            }
        }
        public string strStUid {
            get {
                return this.m_strStUid;
            }
        }

        public string strSeUid {
            get {
                return this.m_strSeUid;
            }
        }

        public string strInUid {
            get {
                return this.m_strInUid;
            }
        }

        public double dSliceLoc {
            get {
                return this.m_dSliceLoc;
            }
        }

        public double dSliceThick {
            get {
                return this.m_dSliceThick;
            }
        }

        /// <summary>
        /// Reports signed whenever depth is more than one byte, whatever m_isSigned holds; only
        /// one-byte data can be reported as unsigned.
        /// </summary>
        public bool isSigned {
            get {
                return this.m_isSigned || 1 < this.m_iDepth;
            }
        }

        /// <summary>
        /// Depth in bytes per sample. For compressed formats it is worked out on the first call and
        /// kept: MPEG gives 1, isLs formats probe image 0 with CharLS, isLess formats give 2, and
        /// other compressed formats probe image 0 with FreeImage. Uncompressed depth comes from
        /// loadFile. A probe error is appended to strError, and the computed value is still
        /// returned.
        /// </summary>
        public int iDepth {
            get {
                string strError = null;
                if (this.m_iDepth < 0 && this.m_fmtDcm.isCmp) {
                    if (this.isMpeg) {
                        this.m_iDepth = 1;
                    } else if (this.m_fmtDcm.isLs) {
                        bString bstrImgNo0 = bstrImgNo(0);
                        this.m_iDepth = plane.calcDepthOfCharLs(
                            bstrImgNo0,
                            this.m_isSigned);
                    } else if (this.m_fmtDcm.isLess) {
                        this.m_iDepth = 2;
                    } else {
                        bString bstrImgNo0 = bstrImgNo(0);
                        this.m_iDepth = plane.calcDepthOfFreeImage(
                            bstrImgNo0, out strError);
                    }
                }

                if (strError != null) {
                    this.addError(strError);
                }
                return this.m_iDepth;
            }
        }

        public int iSamples {
            get {
                return this.m_iSamples;
            }
        }

        public double dRI {
            get {
                return this.m_dRI;
            }
        }

        public double dRS {
            get {
                return this.m_dRS;
            }
        }

        public bool isRI0RS1 {
            get {
                return this.m_isRI0RS1;
            }
        }

        public int iImgWidth {
            get {
                return this.m_iImgWidth;
            }
        }

        public int iImgHeight {
            get {
                return this.m_iImgHeight;
            }
        }

        public int iWL {
            get {
                return (int)this.m_dWl;
            }
        }
        public double dWl {
            get {
                return this.m_dWl;
            }
        }

        public int iWW {
            get {
                return (int)this.m_dWw;
            }
        }

        public double dWw {
            get {
                return this.m_dWw;
            }
        }

        /// <summary>
        /// Window level and width as read from the file, or the defaults, wrapped in a new Wlww on
        /// each call.
        /// </summary>
        public Wlww wlwwOrg {
            get {
                return new Wlww(this.dWl, this.dWw);
            }
        }

        public bool isMono1 {
            get {
                return this.m_isMono1;
            }
        }

        //画素寸法
        public double[] adSzPix {
            get {
                return this.m_adSzPix;
            }
        }

        // Offset of Other Modality（非PET、0データかもしれない）
        public double[] adOffset {
            get {
                return this.m_adOffset;
            }
        }

        public FmtDcm fmtDcm {
            get {
                return this.m_fmtDcm;
            }
        }

        public bool isCmp {
            get {
                return this.m_fmtDcm.isCmp;
            }
        }

        /// <summary>
        /// True only for FmtDcm.mpgMain and FmtDcm.mpgHigh. loadImgNo shows a built-in resource
        /// picture for these formats instead of decoding them, and iDepth reports 1.
        /// </summary>
        public bool isMpeg {
            get {
                if (this.m_fmtDcm == FmtDcm.mpgMain
                        || this.m_fmtDcm == FmtDcm.mpgHigh) {
                    return true;
                }

                return false;
            }
        }
        public bool isEncapsulated {
            get {
                return this.m_isEncapslated;
            }
        }
        /// <summary>
        /// True once setEleToDf has seen the pixel-data element.
        /// </summary>
        public bool isImg {
            get {
                return !(null == this.m_eleImg);
            }
        }

        /// <summary>
        /// True when the pixel element holds items (iCount above 0). Image numbers then go through
        /// m_lstINestIdx instead of frame slicing.
        /// </summary>
        public bool isNest {
            get {
                return this.isImg && 0 < m_eleImg.iCount;
            }
        }

        // もしくは何度もメモリ確保すると思われる

        // 編集用の使い方（、必要なら再計算してes.bstrDataに格納）
        // [1]RAW表示や書き出し
        // [2]n番のフレームのみをファイル書き出し等
        // [3]nestの場合アクティブなデータそのままバイナリ書き出し
        // [4]フレーム画像を編集する時はbstrImgNoを使い、
        //    pl編集後bstrImgNo書き出し
        public bString bstrImg {
            // Bytes of the pixel-data item whose raw index is m_iImgNestIdx, looked up without the
            // m_lstINestIdx mapping. Null when the buffer cannot be reloaded or there is no pixel
            // element. filterInvEndian swaps bytes through this view.
            get {
                return this.bstrImgNestOrg(this.m_iImgNestIdx);
            }
        }

        // bstrImgNoよりbstrImgを使う理由は
        // ・185等の画像そのものが連続していない画像がある
        // ・nestに入らないtagにnest以外画像データが保存される
        public bString bstrImgAll {
            // Whole pixel-data value as one view, or null without a pixel element. Unlike the item
            // accessors, it does not call reloadDcm first.
            get {
                if (!this.isImg) {
                    return null;
                }

                return this.m_eleImg.bstrData;
            }
        }

        /// <summary>
        /// Number of addressable images: 0 without pixel data, the count of kept items for itemised
        /// pixel data, and otherwise the frame count read from the header.
        /// </summary>
        public int iImgNoCount {
            get {
                if (!this.isImg) {
                    return 0;
                }

                if (this.isNest) {
                    return this.iImgNestCount;
                }

                return this.iFrameCount;
            }
        }

        /// <summary>
        /// Image n as raw bytes: the n-th kept item for itemised pixel data, otherwise the n-th
        /// frame slice. Returns null without pixel data or when n is out of range.
        /// </summary>
        public bString bstrImgNo(int iNoArg) {
            if (!this.isImg) {
                return null;
            }

            if (this.isNest) {
                return this.bstrImgNestOk(iNoArg);
            }

            return this.bstrImgFrame(iNoArg);
        }

        /// <summary>
        /// Number of items setEleToDf kept as images, or 0 when the list is null.
        /// </summary>
        public int iImgNestCount {
            get {
                if (this.m_lstINestIdx == null) {
                    return 0;
                }

                return this.m_lstINestIdx.Count;
            }
        }

        // activeな画像ネストIndex
        public int iImgNestIdx {
            get {
                return this.m_iImgNestIdx;
            }
            set {
                this.m_iImgNestIdx = value;
            }
        }

        // 指定したネスト番号の画像(index引数は0～iImgNestCount-1)
        // 画像ネストのイテムの番号は0からiImgNestCount-1ではない
        public bString bstrImgNestOk(int iIdxArg) {
            // Maps a 0-based image number to its raw item. If items 1 and 3 were kept because item
            // 2 is under 16 bytes, m_lstINestIdx is [1, 3] and image 1 returns item 3. Numbers out
            // of range give null.
            if (this.m_lstINestIdx == null) {
                return null;
            }

            if (iIdxArg < 0 || this.m_lstINestIdx.Count <= iIdxArg) {
                return null;
            }

            return this.bstrImgNestOrg(this.m_lstINestIdx[iIdxArg]);
        }

        // ネスト画像の描画に必要な最小必要な画像イメージそのままの取得。
        // 指定した0～nの画像番号イテムのバイナリ取り出し
        public bString bstrImgNestOrg(int iIdxArg) {
            // Raw item by its index inside the pixel element, after making sure the buffer is
            // loaded; null without a pixel element.
            if (reloadDcm()) {
                return null;
            }
            if (this.m_eleImg == null) {
                return null;
            }

            return this.m_eleImg.bstrNestData(iIdxArg);
        }


        public int iFrameCount {
            get {
                return this.m_iFrameCount;
            }
        }

        /// <summary>
        /// Slice for frame n of uncompressed data. Frame size is bits allocated × samples × width ×
        /// height / 8: 16 bits, 1 sample and 512×512 give 524,288 bytes, so frame 2 starts
        /// 1,048,576 bytes into the pixel value. Compressed formats return the whole value, and so
        /// does pixel data too short to hold frame n in full.
        /// </summary>
        private bString bstrImgFrame(int iNoArg) {
            if (iNoArg < 0 || this.m_iFrameCount <= iNoArg) {
                return null;
            }

            if (reloadDcm()) {
                return null;
            }

            if (this.m_fmtDcm.isCmp) {
                return this.bstrImgAll;
            }

            //2010/01/22 version 1.1.4更新であってもエンカプスレートデータサイズが
            //ファイルデータの全サイズより小さい場合があることの対処
            long lImgFrame = ((long)m_iBitAlloc * (long)m_iSamples * m_iImgWidth *
                m_iImgHeight) >> 3;
            if (this.bstrImgAll.lLen < lImgFrame * (iNoArg + 1)) {
                return this.bstrImgAll;
            }

            bString bstrF = new bString(this.bstrImgAll.bBufData,
              this.bstrImgAll.lStart + lImgFrame * iNoArg, lImgFrame);
            return bstrF;
        }

        public DateTime dtFile {
            get {
                return this.m_dtFile;
            }
        }

        /// <summary>
        /// False when the buffer or its byte array is null, or while loadFile is running; in those
        /// cases reloadDcm has work to do before element views can be read.
        /// </summary>
        public bool isDcmLoaded {
            get {
                if (this.m_bstrBuf == null) {
                    return false;
                }

                if (this.m_bstrBuf.abyData == null) {
                    return false;
                }

                if (this.m_isDcmLoading == true) {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Returns false when the buffer is usable and true on failure. An unloaded object loads
        /// its path through loadFile. Otherwise the method waits for a running load and, if the
        /// bytes were released, reads the file again. It fails when the file was modified after
        /// loading, cannot be opened or read, or has a different length.
        /// </summary>
        public bool reloadDcm() {
            if (this.isDcmLoaded == true) {
                return false;
            }

            if (this.m_strPath == null) {
                this.addError(dcmFile_str.reloadDcm_NotFile);
                return true;
            }

            if (this.status == state.unloaded) {
                //データを取り込んでいないのでload
                return this.loadFile(this.m_strPath);
            }

            // Waits for a concurrent load in 10 ms sleeps and gives up after about 100 rounds,
            // roughly one second; the loaded check that follows decides the result.
            int i = 0;
            while (this.m_isDcmLoading == true) {
                System.Threading.Thread.Sleep(10);
                if (100 < i++) {
                    break;
                }
            }

            if (this.isDcmLoaded == true) {
                return false;
            }

            // A file that never parsed as DICOM has no element views to refill, so there is
            // nothing to reload.
            if (this.m_status != state.goodDicom
                && this.m_status != state.badDicom) {
                return true;
            }

            // A newer write time means the file may no longer match the parsed element offsets, so
            // reloading is refused rather than mixing old views with new bytes.
            if (this.m_dtFile < File.GetLastWriteTime(this.m_strPath)) {
                //メモリへ取り込んだ以降にファイルが更新された時はエラー
                this.addError(dcmFile_str.reloadDcm_Updated);
                return true;
            }

            FileStream fs;
            try {
                fs = new FileStream(this.m_strPath, FileMode.Open,
                    FileAccess.Read, FileShare.Read);
            } catch (Exception e) {
                this.addError(dcmFile_str.loadFile_FileOpenError + "\n"
                    + string.Format(dcmFile_str._FILE, this.m_strPath) + "\n"
                    + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                    + e.StackTrace + "\n");
                return true;
            }

            // Element views hold absolute offsets into the buffer, so a file of another length
            // cannot be reused as it is.
            if (fs.Length != this.m_bstrBuf.lLen) {
                fs.Close();
                addError(dcmFile_str.reloadDcm_LenChanged);
                return true;
            }

            byte[] aby = new byte[this.m_bstrBuf.lLen];
            try {
                fs.Read(aby, 0, (int)this.m_bstrBuf.lLen);
                fs.Close();
            } catch (Exception e) {
                this.addError(dcmFile_str.loadFile_FileReadError + "\n"
                    + string.Format(dcmFile_str._FILE, this.m_strPath) + "\n"
                    + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                    + e.StackTrace + "\n");
                return true;
            }
            fs.Dispose();

            // The bytes go into the existing bBuf that every element view shares, so all views
            // become readable again; the result of bBuf.reload becomes this method's result.
            return this.m_bstrBuf.bBufData.reload(aby);
        }

        /// <summary>
        /// Releases the buffer's bytes through saveMem when the caller does not want them kept in
        /// memory, nothing is loading and no captureDcm handle is outstanding. It returns false in
        /// every case, including when it did nothing. A later access brings the bytes back through
        /// reloadDcm.
        /// </summary>
        public bool saveMemDcm(bool isCacheDcmOnMemArg) {
            if (m_isDcmLoading) {
                return false;
            }

            if (this.isCapturedDcm) {
                return false;
            }

            // ファイルに残してあるならバッファを開放する
            if (!isCacheDcmOnMemArg && m_bstrBuf != null && m_bstrBuf.bBufData != null) {
                m_bstrBuf.bBufData.saveMem();
            }
            return false;
        }

        /// <summary>
        /// Returns a new handle for releaseDcm. Handles are the current time, moved forward 1 ms at
        /// a time until unique: two captures in the same tick give T and T + 1 ms. While any handle
        /// is held, saveMemDcm keeps the buffer.
        /// </summary>
        public DateTime captureDcm() {
            if (m_lstDtCaptureDcm == null) {
                throw new Exception("m_lstDtCaptureDcm is null");
            }

            DateTime dt = DateTime.Now;
            while (this.m_lstDtCaptureDcm.Contains(dt)) {
                dt = dt.AddMilliseconds(1d);
            }
            this.m_lstDtCaptureDcm.Add(dt);

            return dt;
        }

        public bool isCapturedDcm {
            get {
                if (m_lstDtCaptureDcm == null) {
                    throw new Exception("m_lstDtCaptureDcm is null");
                }

                if (0 < m_lstDtCaptureDcm.Count) {
                    return true;
                }

                return false;
            }
        }
        /// <summary>
        /// Removes one handle. Returns false when it was removed, and true when the handle is not
        /// held, for example because it was already released.
        /// </summary>
        public bool releaseDcm(DateTime dtHandleArg) {
            if (m_lstDtCaptureDcm == null) {
                throw new Exception("m_lstDtCaptureDcm is null");
            }

            if (!m_lstDtCaptureDcm.Contains(dtHandleArg)) {
                return true;
            }

            try {
                if (m_lstDtCaptureDcm.Remove(dtHandleArg)) {
                    return false;
                }
            } catch {
            }

            return true;
        }

        // キャッシュ制御

        // 指定したフレームを読む。
        // フレーム画像し必要なら中途必要な部分も計算してdicPlByInoへ格納
        public bool loadImgNo(int iNoArg) {
            // Decodes image n into m_dicPlByINo and replaces any cached plane. It returns true for
            // a negative n, a failed reload or a decoder error. MPEG formats get a fixed resource
            // picture; isLs, isLess and other compressed formats use their plane helpers on
            // bstrImgNo(n); uncompressed data go through calcBstrImgToPlane.
            if (iNoArg < 0) {
                //フレーム番号が負の数は異常
                return true;
            }

            // The buffer is captured for the whole decode so saveMemDcm cannot release it
            // meanwhile, and every return path below gives the handle back.
            DateTime dtHandle = this.captureDcm();
            if (this.reloadDcm()) {
                this.releaseDcm(dtHandle);
                return true;
            }

            // 同じ画像データでもフレーム毎にバイナリ変換必要
            plane plImgNo = null;
            bString bstrImgNo;
            string strError = null;
            // With no format known, null is stored for this image number; plImgNo treats a null
            // entry as not cached and returns null.
            if (this.m_fmtDcm == null) {
                plImgNo = null;
            } else if (this.m_fmtDcm.isCmp) {
                if (this.isMpeg) {
                    plImgNo = new plane(
                        dcm_lib.Properties.Resources.mpeg256);
                } else if (this.m_fmtDcm.isLs) {
                    bstrImgNo = this.bstrImgNo(iNoArg);
                    plImgNo = plane.calcPlaneFromBstrImgByCharLs(
                        bstrImgNo, this.m_isSigned, this.m_dRS, this.m_dRI,
                        out strError);
                } else if (this.m_fmtDcm.isLess) {
                    bstrImgNo = this.bstrImgNo(iNoArg);
                    plImgNo = plane.calcPlaneFromBstrImgByIjgLess(
                        bstrImgNo, this.m_iSamples,
                        this.m_iImgWidth, this.m_iImgHeight,
                        this.m_isSigned, this.m_dRS, this.m_dRI, out strError);
                } else {
                    bstrImgNo = this.bstrImgNo(iNoArg);
                    plImgNo = plane.calcPlaneFromBstrByFreeImage(
                        bstrImgNo, this.m_isSigned, this.m_dRS, this.m_dRI,
                        out strError);
                }
            } else {
                bstrImgNo = this.bstrImgNo(iNoArg);
                // calcBstrImgToPlane records its own errors and returns null, while the local
                // strError stays null, so a null plane is stored and false is returned.
                plImgNo = this.calcBstrImgToPlane(bstrImgNo);
            }

            if (strError != null) {
                this.addError(strError);
                this.releaseDcm(dtHandle);
                return true;
            }

            if (this.m_dicPlByINo.ContainsKey(iNoArg)) {
                this.m_dicPlByINo[iNoArg] = plImgNo;
            } else {
                this.m_dicPlByINo.Add(iNoArg, plImgNo);
            }
            this.releaseDcm(dtHandle);
            return false;
        }

        // メモリ上にある圧縮してるならば解凍まで行った画像
        // （再取込み前に）
        // 中途で字の計算あるの用に見せて、インデックスでアクセスは違和感ある
        public plane plImgNo(int iNoArg) {
            // Returns the decoded plane for image n, and decodes through loadImgNo when nothing is
            // cached. Each call records the time in m_dtRef. A cached plane is marked isCached
            // before it is returned; a freshly decoded plane is returned as it is. Null means a
            // negative n or a failed decode.
            this.m_dtRef = DateTime.Now;
            if (iNoArg < 0) {
                return null;
            }

            if (this.m_dicPlByINo.ContainsKey(iNoArg)
                    && this.m_dicPlByINo[iNoArg] != null) {
                plane pl = this.m_dicPlByINo[iNoArg];
                if (pl != null) {
                    pl.isCached = true;
                    return pl;
                }
            }

            if (this.loadImgNo(iNoArg)) {
                return null;
            }

            if (!this.m_dicPlByINo.ContainsKey(iNoArg)) {
                return null;
            }

            return m_dicPlByINo[iNoArg];
        }

        /// <summary>
        /// Drops every decoded plane and every on-file flag; the cache files themselves stay on
        /// disk. It always returns false.
        /// </summary>
        private bool invalidateImg() {
            this.m_dicPlByINo.Clear();
            this.m_dicIsImgCachedOnFileByINo.Clear();

            return false;
        }

        /// <summary>
        /// True when a non-null plane for the image is held in memory; cache files on disk are not
        /// considered.
        /// </summary>
        public bool isImgFrameCachedOnMem(int iFrameArg) {
            if (this.m_dicPlByINo.ContainsKey(iFrameArg)
                && this.m_dicPlByINo[iFrameArg] != null) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Image-level counterpart of captureDcm. It returns a handle unique within this image's
        /// list and creates the list on first capture. The handle must be given back to
        /// releaseImgNo with the same image number.
        /// </summary>
        public DateTime captureImgNo(int iNoArg) {
            if (this.m_dicLstDtCaptureByINo == null) {
                throw new Exception("m_dicLstDtCapture is null.");
            }

            DateTime dtHandle = DateTime.Now;
            if (this.m_dicLstDtCaptureByINo.ContainsKey(iNoArg)) {
                while (this.m_dicLstDtCaptureByINo[iNoArg].Contains(dtHandle)) {
                    dtHandle = dtHandle.AddMilliseconds(1d);
                }

                this.m_dicLstDtCaptureByINo[iNoArg].Add(dtHandle);
            } else {
                List<DateTime> lstDtCaptureNew = new List<DateTime>();
                lstDtCaptureNew.Add(dtHandle);
                this.m_dicLstDtCaptureByINo.Add(iNoArg, lstDtCaptureNew);
            }
            return dtHandle;
        }

        /// <summary>
        /// True while any handle for the image is held, since releaseImgNo removes the key when its
        /// list becomes empty.
        /// </summary>
        public bool isCapturedNo(int iNoArg) {
            if (this.m_dicLstDtCaptureByINo == null) {
                throw new Exception("m_dicLstDtCapture is null.");
            }

            if (this.m_dicLstDtCaptureByINo.ContainsKey(iNoArg)) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns false when the handle was removed, and true when the image has no handles or
        /// does not hold this one. Removing the last handle removes the key, which then lets
        /// saveMemImgNo drop the plane.
        /// </summary>
        public bool releaseImgNo(int iNoArg, DateTime dtHandleArg) {
            if (this.m_dicLstDtCaptureByINo == null) {
                throw new Exception("m_dicLstDtCapture is null.");
            }

            if (this.m_dicLstDtCaptureByINo.ContainsKey(iNoArg)) {
                if (!this.m_dicLstDtCaptureByINo[iNoArg].Contains(dtHandleArg)) {
                    return true;
                }

                try {
                    if (!this.m_dicLstDtCaptureByINo[iNoArg].Remove(dtHandleArg)) {
                        return true;
                    }
                } catch {
                    return true;
                }

                if (this.m_dicLstDtCaptureByINo[iNoArg].Count == 0) {
                    try {
                        this.m_dicLstDtCaptureByINo.Remove(iNoArg);
                    } catch {
                        return true;
                    }
                }
                return false;
            }

            return true;
        }

        // キャッシュ制御2
        // キャッシュフォルダ
        public string strImgCacheDir {
            // Folder for plane cache files and exports. While it is null, strImgCachePath returns
            // null, which turns off the file cache.
            get {
                return this.m_strImgCacheDir;
            }
            set {
                this.m_strImgCacheDir = value;
            }
        }

        // 大文字は付けない
        public string strImgCacheExt {
            // Appended after the image number, including its dot; the default is '.cache'.
            get {
                return this.m_strImgCacheExt;
            }
            set {
                this.m_strImgCacheExt = value;
            }
        }

        /// <summary>
        /// Reports the recorded flag only and does not check that the file still exists.
        /// </summary>
        public bool isImgFrameCachedOnFile(int iNoArg) {
            if ((!m_dicIsImgCachedOnFileByINo.ContainsKey(iNoArg))
                || m_dicIsImgCachedOnFileByINo[iNoArg] == false) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Cache file path made of folder, file name, image number and extension. With folder F,
        /// file a.dcm, image 3 and the default extension this gives F\a.dcm.3.cache. Null when no
        /// folder is set.
        /// </summary>
        private string strImgCachePath(int iNoArg) {
            if (m_strImgCacheDir == null) {
                return null;
            }

            string strPath = m_strImgCacheDir + "\\" + this.strFile;
            strPath += "." + iNoArg.ToString();
            strPath += this.m_strImgCacheExt;

            return strPath;
        }

        // 指定したフレームしを生成、バイナリでファイルにキャッシュ。
        // （必要なら中途必要な部分も計算して格納）
        private bool cacheImgInFile(int iNoArg) {
            // Serialises the in-memory plane of image n with BinaryFormatter into its cache file,
            // creates the folder if needed, and flags the image in m_dicIsImgCachedOnFileByINo.
            // Returns true when n is out of the frame range, no plane is in memory, no folder is
            // set, or writing fails.
            if (iNoArg < 0 || this.m_iFrameCount <= iNoArg) {
                return true;
            }

            plane plImgInNo = (this.m_dicPlByINo.ContainsKey(iNoArg)) ?
                this.m_dicPlByINo[iNoArg] : null;
            if (plImgInNo == null) {
                return true;
            }

            string strPath = this.strImgCachePath(iNoArg);
            if (strPath == null) {
                this.addError(dcmFile_str.cacheImgInFile_CachePathInvalid);
                return true;
            }

            try {
                if (!Directory.Exists(this.m_strImgCacheDir)) {
                    Directory.CreateDirectory(m_strImgCacheDir);
                }
                // FileMode.Create replaces an older cache file of the same image.
                FileStream fsCache = new FileStream(strPath, FileMode.Create);
                BinaryFormatter bfCache = new BinaryFormatter();
                bfCache.Serialize(fsCache, plImgInNo);
                fsCache.Close();
            } catch (Exception e) {
                this.addError(dcmFile_str.cacheImgInFile_Error + "\n"
                    + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                    + e.StackTrace + "\n");
                return true;
            }

            if (this.m_dicIsImgCachedOnFileByINo.ContainsKey(iNoArg)) {
                this.m_dicIsImgCachedOnFileByINo[iNoArg] = true;
            } else {
                this.m_dicIsImgCachedOnFileByINo.Add(iNoArg, true);
            }

            return false;
        }

        //指定したフレームしを取り出し。
        //（必要なら中途必要な部分も計算して格納）
        private bool restoreImgFromFile(int iNoArg) {
            // Reads image n's plane back from its cache file into m_dicPlByINo, with
            // plane.CacheBinder as the formatter's binder. An n outside the frame range throws.
            // With no folder set, all on-file flags are cleared; a missing or unreadable file
            // clears that image's flag. Returns false on success.
            if (iNoArg < 0 || this.m_iFrameCount <= iNoArg) {
                throw new ArgumentOutOfRangeException("iFrameArg");
            }

            string strPath = this.strImgCachePath(iNoArg);
            if (strPath == null) {
                this.m_dicIsImgCachedOnFileByINo.Clear();
                this.addError(dcmFile_str.restoreImgFromFile_CachePathInvalid);
                return true;
            }

            if (!File.Exists(strPath)) {
                if (this.m_dicIsImgCachedOnFileByINo.ContainsKey(iNoArg)) {
                    try {
                        this.m_dicIsImgCachedOnFileByINo.Remove(iNoArg);
                    } catch {
                    }
                }
                return true;
            }

            try {
                FileStream fs = new System.IO.FileStream(strPath, FileMode.Open);
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new plane.CacheBinder();
                plane plNew = (plane) bf.Deserialize(fs);
                fs.Close();

                if (plNew == null) {
                    return true;
                }

                if (this.m_dicPlByINo.ContainsKey(iNoArg)) {
                    this.m_dicPlByINo[iNoArg] = plNew;
                } else {
                    this.m_dicPlByINo.Add(iNoArg, plNew);
                }
            } catch (Exception e) {
                if (m_dicIsImgCachedOnFileByINo.ContainsKey(iNoArg)) {
                    try {
                        m_dicIsImgCachedOnFileByINo.Remove(iNoArg);
                    } catch {
                    }
                }

                this.addError(dcmFile_str.restoreImgFromFile_Error + "\n"
                    + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                    + e.StackTrace + "\n");
                return true;
            }

            return false;
        }

        //キャッシュファイル削除。キャッシュファイルを残していると一度でも
        //行った通常処理にも時間がかかるようになるので必ず削除しなければならない箇所あり
        public bool delFileCache(int iNoArg) {
            // Deletes image n's cache file and its flag. Without a cache folder there is nothing
            // to delete and it returns false; it returns true only when deleting the file or the
            // flag throws.
            string strPath = this.strImgCachePath(iNoArg);
            if (strPath == null) {
                return false;
            }

            if (File.Exists(strPath)) {
                try {
                    File.Delete(strPath);
                } catch {
                    return true;
                }
            }

            if (m_dicIsImgCachedOnFileByINo.ContainsKey(iNoArg)) {
                try {
                    m_dicIsImgCachedOnFileByINo.Remove(iNoArg);
                } catch {
                    return true;
                }
            }
            return false;
        }

        // 引数falseでも、キャプチャーされていたら開放しない
        // 画像の計算結果をファイルキャッシュする
        public bool saveMemImgNo(int iNoArg, bool isImgOnFileArg,
                                 bool isImgOnMemArg) {
            // Lets image n leave memory. With isImgOnFileArg it first writes the cache file unless
            // the image is already flagged, and a failed write stops here. Without isImgOnMemArg
            // the plane is removed from memory, but only while no handle for the image is held.
            // Returns true for a negative n or a failure.
            if (iNoArg < 0) {
                return true;
            }

            // ファイルキャッシュ有りで、まだ書いてなければ書く
            if (isImgOnFileArg && !this.isImgFrameCachedOnFile(iNoArg)) {
                if (this.cacheImgInFile(iNoArg)) {
                    // 失敗
                    return true;
                }
            }

            // キャッシュするしないに関わらず
            // capture状態でキャッシュが残っていると動作が不都合
            // できたら、captureとは関わらず、referenceのカウントみたいな形で解放してもかまいそうな
            // キャプチャは、誰かの3D表示が追加で参照しているかもしれないなど
            // たとえばshallow copyとかあるから･･
            if (!isImgOnMemArg && !this.isCapturedNo(iNoArg)
                && this.m_dicPlByINo.ContainsKey(iNoArg)) {
                try {
                    this.m_dicPlByINo.Remove(iNoArg);
                } catch {
                    return true;
                }
            }

            return false;
        }

        // ファイルから読み込んだ日時
        public DateTime dtLoaded {
            get {
                return this.m_dtLoaded;
            }
        }
        // 最終参照日時
        public DateTime dtRef {
            get {
                return this.m_dtRef;
            }
        }

        public double[] adPtTopLeft {
            get {
                return this.m_adPtTopLeft;
            }
        }

        public double[] adVxVy {
            get {
                return this.m_adVxVy;
            }
        }

        //画像方向のX,Y指定方向
        private void calcStrOriXY() {
            // Splits the orientation text at backslashes, so 'L\P' gives X 'L' and Y 'P'. Empty
            // text or fewer than two parts give empty strings, which are not null, so the getters
            // do not recompute them.
            if (this.m_strOrientation == null
                || this.m_strOrientation.Length < 1) {
                this.m_strOriX = "";
                this.m_strOriY = "";
                return;
            }

            char[] aCrDelimiters = { '\\' };
            string[] astrOris = this.m_strOrientation.Split(aCrDelimiters);
            if (astrOris == null || astrOris.Length < 2) {
                this.m_strOriX = "";
                this.m_strOriY = "";
                return;
            }

            this.m_strOriX = astrOris[0];
            this.m_strOriY = astrOris[1];
        }

        //X方向の方向
        public string strOrientationX {
            // Worked out once, by calcStrOriXY, the first time either direction is asked for.
            get {
                if (this.m_strOriX == null) {
                    this.calcStrOriXY();
                }

                return this.m_strOriX;
            }
        }

        //Y方向の方向
        public string strOrientationY {
            get {
                if (this.m_strOriY == null) {
                    this.calcStrOriXY();
                }

                return this.m_strOriY;
            }
        }

        public enum PatPosition {
            undefined,		// 未確認
            unspecified,	// 非指定
            FFS,			// フィートファースト－スカパイン
            HFS,			// ヘッドファースト－スカパイン
            FFP,			// フィートファースト－プローン
            HFP,			// ヘッドファースト－プローン
            HFDR,			// ヘッドファースト－デクビタスライト
            FFDR,			// フィートファースト－デクビタスライト
            HFDL,			// ヘッドファースト－デクビタスレフト
            FFDL			// フィートファースト－デクビタスレフト
        }

        //患者体位
        //FFS	// Feet First-Supine		フィートファースト－スカパイン
        //HFS	// Head First-Supine		ヘッドファースト－スカパイン
        //FFP	// Feet First-Prone		フィートファースト－プローン
        //HFP	// Head First-Prone		ヘッドファースト－プローン
        //HFDR	// Head First-Decubitus Right	ヘッドファースト－デクビタスライト
        //FFDR	// Feet First-Decubitus Right	フィートファースト－デクビタスライト
        //HFDL	// Head First-Decubitus Left	ヘッドファースト－デクビタスレフト
        //FFDL	// Feet First-Decubitus Left	フィートファースト－デクビタスレフト
        public PatPosition patPos {
            // Parses m_strPPos on first use and keeps the result. Text shorter than three
            // characters, or text that no PatPosition name matches case-insensitively, gives
            // unspecified; 'hfs' gives HFS.
            get {
                if (this.m_ppos != PatPosition.undefined) {
                    return this.m_ppos;
                }

                if (this.m_strPPos == null || this.m_strPPos.Length < 3) {
                    this.m_ppos = PatPosition.unspecified;
                } else {
                    try {
                        this.m_ppos = (PatPosition)(Enum.Parse(typeof(PatPosition),
                            this.m_strPPos, true));
                    } catch {
                        this.m_ppos = PatPosition.unspecified;
                    }
                }

                return this.m_ppos;
            }
        }

        //datetime to strings
        public static string convDt2StrDa(DateTime dtArg) {
            // Formats the date as YYYYMMDD with zero padding, the year to four digits and month
            // and day to two.
            int iY = dtArg.Year;
            string str = iY.ToString("0000")
                + dtArg.Month.ToString("00") + dtArg.Day.ToString("00");
            return str;
        }
        /// <summary>
        /// Formats the time as HHMMSS.ffffff. Milliseconds are multiplied by 1000 to fill six
        /// digits, so 9:05:07 and 123 ms give '090507.123000'.
        /// </summary>
        public static string convDt2StrTm(DateTime dtArg) {
            string str = dtArg.Hour.ToString("00")
                + dtArg.Minute.ToString("00")
                + dtArg.Second.ToString("00") + "."
                + (dtArg.Millisecond * 1000).ToString("000000");
            return str;
        }
        /// <summary>
        /// Date and time together as YYYYMMDDHHMMSS.ffffff, built the same way as convDt2StrDa
        /// followed by convDt2StrTm.
        /// </summary>
        public static string convDt2StrDt(DateTime dtArg) {
            string str = dtArg.Year.ToString("0000")
                + dtArg.Month.ToString("00") + dtArg.Day.ToString("00")
                + dtArg.Hour.ToString("00")
                + dtArg.Minute.ToString("00") + dtArg.Second.ToString("00") + "."
                + (dtArg.Millisecond * 1000).ToString("000000");
            return str;
        }

        // The milliseconds of a fraction of a second, its first three digits: ".5" and ".500000"
        // give "500".
        private static string strMsOfFraction(string strFracArg) {
            return strFracArg.Trim().PadRight(3, '0').Substring(0, 3);
        }

        /// <summary>
        /// Combines a date tag and a time tag of one group into a DateTime. The date needs at least
        /// eight characters, YYYYMMDD, while the time may be empty or shortened and its missing
        /// parts stay 0. A failed number parse returns DateTime.MinValue instead.
        /// </summary>
        public DateTime getDtOfTags(int iGrpArg, int iTag1Arg, int iTag2Arg) {
            string str1 = getStrDataOfTag(iGrpArg, iTag1Arg);
            string str2 = getStrDataOfTag(iGrpArg, iTag2Arg);
            // str2は秒以下が無い場合は空文字もありうる
            if (str1.Length < 8) {
                return DateTime.MinValue;
            }

            int iY = 0, iNt = 0, iD = 0, iH = 0, iM = 0, iS = 0, iMs = 0;
            DateTime dt = DateTime.MinValue;
            bool isParseSuccessfully = true;
            if (isParseSuccessfully) {
                isParseSuccessfully &= int.TryParse(str1.Substring(0, 4), out iY);
            }
            if (isParseSuccessfully) {
                isParseSuccessfully &= int.TryParse(str1.Substring(4, 2), out iNt);
            }

            if (isParseSuccessfully) {
                isParseSuccessfully &= int.TryParse(str1.Substring(6, 2), out iD);
            }

            // Each time part is read only if the text reaches it: '1234' gives 12:34:00 and
            // '123456.7' gives 12:34:56.700.
            if (2 <= str2.Length) {
                if (isParseSuccessfully) {
                    isParseSuccessfully &= int.TryParse(str2.Substring(0, 2), out iH);
                }
            }
            if (4 <= str2.Length) {
                if (isParseSuccessfully) {
                    isParseSuccessfully &= int.TryParse(str2.Substring(2, 2), out iM);
                }
            }
            if (6 <= str2.Length) {
                if (isParseSuccessfully) {
                    isParseSuccessfully &= int.TryParse(str2.Substring(4, 2), out iS);
                }
            }
            // Digits after index 7, past "HHMMSS.", are the fraction of a second.
            if (7 <= str2.Length) {
                if (isParseSuccessfully) {
                    isParseSuccessfully &= int.TryParse(strMsOfFraction(str2.Substring(7)), out iMs);
                }
            }
            if (isParseSuccessfully) {
                dt = new DateTime(iY, iNt, iD, iH, iM, iS, iMs);
            }

            return dt;
        }

        /// <summary>
        /// Parses one tag as a date, time or datetime. Unlike getDtOfTags, every failure (no text,
        /// text too short, a bad number) returns DateTime.Now rather than DateTime.MinValue. A time
        /// is placed on a fixed day chosen in the code, so only its time of day is meaningful.
        /// </summary>
        public DateTime getDtOfTag(int iTag1Arg, int iTag2Arg, DateTimeType dttypArg) {
            string str = getStrDataOfTag(iTag1Arg, iTag2Arg);
            int iY = 0, iM = 0, iD = 0, iH = 0, iNt = 0, iS = 0, iMils = 0;
            DateTime dt = System.DateTime.Now;
            bool isParseSuccessfully = true;
            if (str == null) {
                return dt;
            }

            switch (dttypArg) {
                case DateTimeType.date:
                    if (str.Length < 8) {
                        return dt;
                    }
                    if (isParseSuccessfully) {
                        isParseSuccessfully &= int.TryParse(str.Substring(0, 4), out iY);
                    }
                    if (isParseSuccessfully) {
                        isParseSuccessfully &= int.TryParse(str.Substring(4, 2), out iM);
                    }

                    if (isParseSuccessfully) {
                        isParseSuccessfully &= int.TryParse(str.Substring(6, 2), out iD);
                    }

                    if (isParseSuccessfully) {
                        dt = new DateTime(iY, iM, iD, 0, 0, 0, 0);
                    }

                    break;
                // Time needs at least eight characters. The fraction starts at index 7, after
                // HHMMSS and the separator, so '123456.5' gives 12:34:56.500.
                case DateTimeType.time:
                    if (str.Length < 8) {
                        return dt;
                    }
                    if (isParseSuccessfully) {
                        isParseSuccessfully &= int.TryParse(str.Substring(0, 2), out iH);
                    }
                    if (isParseSuccessfully) {
                        isParseSuccessfully &= int.TryParse(str.Substring(2, 2), out iNt);
                    }
                    if (isParseSuccessfully) {
                        isParseSuccessfully &= int.TryParse(str.Substring(4, 2), out iS);
                    }

                    if (isParseSuccessfully) {
                        isParseSuccessfully &= int.TryParse(strMsOfFraction(str.Substring(7)), out iMils);
                    }
                    if (isParseSuccessfully) {
                        dt = new DateTime(1970, 1, 1, iH, iNt, iS, iMils);
                    }

                    break;
                case DateTimeType.datetime:
                    // The datetime form needs at least 16 characters: "YYYYMMDDHHMMSS." plus at
                    // least one more. The first three digits from index 15 on give the milliseconds.
                    if (str.Length < 16) {
                        return dt;
                    }
                    if (isParseSuccessfully) {
                        isParseSuccessfully &= int.TryParse(str.Substring(0, 4), out iY);
                    }

                    if (isParseSuccessfully) {
                        isParseSuccessfully &= int.TryParse(str.Substring(4, 2), out iM);
                    }

                    if (isParseSuccessfully) {
                        isParseSuccessfully &= int.TryParse(str.Substring(6, 2), out iD);
                    }

                    if (isParseSuccessfully) {
                        isParseSuccessfully &= int.TryParse(str.Substring(8, 2), out iH);
                    }

                    if (isParseSuccessfully) {
                        isParseSuccessfully &= int.TryParse(str.Substring(10, 2), out iNt);
                    }

                    if (isParseSuccessfully) {
                        isParseSuccessfully &= int.TryParse(str.Substring(12, 2), out iS);
                    }

                    if (isParseSuccessfully) {
                        isParseSuccessfully &= int.TryParse(strMsOfFraction(str.Substring(15)), out iMils);
                    }

                    if (isParseSuccessfully) {
                        dt = new DateTime(iY, iM, iD, iH, iNt, iS, iMils);
                    }

                    break;
            }
            return dt;
        }

        /// <summary>
        /// Returns the element's text as ASCII, or an empty string when the tag is missing, and
        /// keeps it in m_dicStrByLTag under (group &lt;&lt; 16) | element, so later calls do not
        /// touch the buffer. overWriteTag clears that cache.
        /// </summary>
        public string getStrDataOfTag(int tag1Arg, int tag2Arg) {
            long lTag = (tag1Arg << 16) | tag2Arg;
            if (this.m_dicStrByLTag == null) {
                this.m_dicStrByLTag = new Dictionary<long, string>();
            }
            if (this.m_dicStrByLTag.ContainsKey(lTag)) {
                return this.m_dicStrByLTag[lTag];
            }

            // The buffer is captured during the lookup so saveMemDcm cannot release it meanwhile;
            // the finally block releases it on every path.
            DateTime dt = this.captureDcm();
            bString bstr = this.getBstrDataOfTag(tag1Arg, tag2Arg);
            string strNew = (bstr == null) ? "" : bstr.toStringAscii();
            // Add throws when the key appeared in the meantime; the value already stored is then
            // returned instead.
            try {
                this.m_dicStrByLTag.Add(lTag, strNew);
            } catch {
                return this.m_dicStrByLTag[lTag];
            } finally {
                releaseDcm(dt);
            }

            return strNew;
        }

        /// <summary>
        /// Works like getStrDataOfTag but converts with toStringPath. It shares the same cache and
        /// key, so whichever of the two reads a tag first decides the text both return afterwards.
        /// </summary>
        public string getStrPathOfTag(int tag1Arg, int tag2Arg) {
            long lTag = (tag1Arg << 16) | tag2Arg;
            if (this.m_dicStrByLTag == null) {
                this.m_dicStrByLTag = new Dictionary<long, string>();
            }
            if (this.m_dicStrByLTag.ContainsKey(lTag)) {
                return this.m_dicStrByLTag[lTag];
            }

            DateTime dt = this.captureDcm();
            bString bstr = this.getBstrDataOfTag(tag1Arg, tag2Arg);
            string strNew = (bstr == null) ? "" : bstr.toStringPath();
            try {
                this.m_dicStrByLTag.Add(lTag, strNew);
            } catch {
                return this.m_dicStrByLTag[lTag];
            } finally {
                releaseDcm(dt);
            }

            return strNew;
        }

        // 制御文字とファイル名に使えない文字を %HH にした値
        public string getStringAsciiPerOfTag(int tag1Arg, int tag2Arg) {
            // Not cached: the bytes are read, trimmed and escaped on every call, and a missing tag
            // gives an empty string.
            bString bstr = this.getBstrDataOfTag(tag1Arg, tag2Arg);
            return (bstr == null) ? "" : EncDec.encStrToPerEsc(bstr.toStringAscii().Trim());
        }

        // 表示用の値 (US SS UL SL は数値, 他は前後の空白を除く)。元を開放しても読めるよう覚えておく
        public string getStringFitOfTag(int tag1Arg, int tag2Arg) {
            // Bit 32 is set in the key so this entry never coincides with the (group << 16) |
            // element keys of getStrDataOfTag. Binary US, SS, UL and SL values become decimal
            // text, for example a two-byte 512 gives '512'; other VRs give their trimmed ASCII
            // text.
            long lKey = (1L << 32) | (uint)((tag1Arg << 16) | tag2Arg);
            if (this.m_dicStrByLTag == null) {
                this.m_dicStrByLTag = new Dictionary<long, string>();
            }
            string str;
            if (!this.m_dicStrByLTag.TryGetValue(lKey, out str)) {
                dcmElement ele = this.findOneEleOfTag(tag1Arg, tag2Arg);
                str = (ele == null) ? "" : (Array.IndexOf(new[] { dcmEleStd.VR.US, dcmEleStd.VR.SS, dcmEleStd.VR.UL, dcmEleStd.VR.SL },
                    ele.vrAct) < 0) ? ele.bstrData.toStringAscii().Trim() : ele.readToInt(0).ToString();
                this.m_dicStrByLTag[lKey] = str;
            }
            return str;
        }

        // PET: 画素値 (RS/RI 後, Bq/ml) から SUVbw への係数 = 体重[g] / (投与量[Bq] × 2^(-経過時間/半減期))。
        // 経過時間は投与開始からシリーズ (なければ収集) の時刻まで。求まらなければ 0
        public double dPx2Suv {
            // Reads the first item of sequence (0054,0016), and takes the start time from
            // (0018,1072), the dose from (0018,1074) and the half-life from (0018,1075) within
            // that item; the weight comes from (0010,1030). With weight 70, dose 2e8 and half-life
            // equal to the elapsed time, the factor is 70 × 1000 / (2e8 × 0.5) = 0.0007.
            get {
                dcmElement eleSq = this.findOneEleOfTag(0x0054, 0x0016);
                string strErr = null;
                bool isErr = false;
                List<dcmElement> lst = (eleSq == null || eleSq.iCount < 1) ? new List<dcmElement>()
                    : dcmElement.readEleFromBstr(eleSq.bstrNestData(0), this.m_isBigEndian, null, ref strErr, ref isErr);
                Func<long, string> strOf = l => { dcmElement e = lst.Find(x => x.lTag == l); return (e == null) ? "" : e.bstrData.toStringAscii(); };
                Func<string, double> d = s => { double dRet; return double.TryParse(s.Trim(' ', '\0'), System.Globalization.NumberStyles.Float,
                    System.Globalization.CultureInfo.InvariantCulture, out dRet) ? dRet : double.NaN; };
                // Converts HHMMSS text to seconds and keeps any fraction: '123456.5' gives 12 ×
                // 3600 + 34 × 60 + 56.5 = 45296.5. Fewer than six characters give NaN, which makes
                // the result 0.
                Func<string, double> dSec = s => (s.Trim().Length < 6) ? double.NaN
                    : d(s.Trim().Substring(0, 2)) * 3600 + d(s.Trim().Substring(2, 2)) * 60 + d(s.Trim().Substring(4));
                string strScan = this.getStrDataOfTag(0x0008, 0x0031);
                // The series time is replaced by the acquisition time when it is shorter than
                // HHMMSS.
                if (strScan.Trim().Length < 6) strScan = this.getStrDataOfTag(0x0008, 0x0032);
                double dT = dSec(strScan) - dSec(strOf(0x00181072));
                double dWeight = d(this.getStrDataOfTag(0x0010, 0x1030)), dDose = d(strOf(0x00181074)), dHalf = d(strOf(0x00181075));
                // Missing or non-positive weight, dose or half-life, or a time that could not be
                // parsed, yields 0 rather than a factor.
                if (!(0 < dWeight && 0 < dDose && 0 < dHalf) || double.IsNaN(dT)) return 0;
                // A negative elapsed time is taken to cross midnight and gets a day added: a scan
                // at 000500 after a start at 235500 gives -85800 + 86400 = 600 seconds.
                return dWeight * 1000 / (dDose * Math.Pow(2, -((dT < 0) ? dT + 86400 : dT) / dHalf));
            }
        }

        /// <summary>
        /// Returns the element's data view, or null when the buffer cannot be reloaded or the tag
        /// is absent. The view points into the shared buffer.
        /// </summary>
        public bString getBstrDataOfTag(int tag1Arg, int tag2Arg) {
            if (this.reloadDcm()) {
                return null;
            }
            dcmElement ele = this.findOneEleOfTag(tag1Arg, tag2Arg);
            if (ele == null) {
                return null;
            }

            return ele.bstrData;
        }

        /// <summary>
        /// First top-level element with the tag. It requires goodDicom or badDicom, reloads the
        /// buffer if needed, and returns null on any failure with the reason in strError. Items
        /// inside sequences are not searched.
        /// </summary>
        public dcmElement findOneEleOfTag(int tag1Arg, int tag2Arg) {
            if (dcmFile.state.goodDicom != this.m_status
                && dcmFile.state.badDicom != this.m_status) {
                this.addError(dcmFile_str.getEleOfTag_DicomInvalid + "\n"
                    + string.Format(dcmFile_str._FILE, m_strPath) + "\n");
                return null;
            }
            if (this.reloadDcm()) {
                return null;
            }

            // The key is (group << 16) | element, the same form IsSameWithSearchKey builds from
            // each element.
            this.m_lSearch = (tag1Arg << 16) | tag2Arg;
            try {
                dcmElement ele = this.m_lstElement.Find(IsSameWithSearchKey);
                if (ele == null) {
                    return null;
                }
                return ele;
            } catch (Exception e) {
                this.addError(dcmFile_str.getEleOfTag_Error + "\n"
                    + string.Format(dcmFile_str._FILE, m_strPath) + "\n"
                    + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                    + e.StackTrace + "\n");
            }

            return null;
        }

        /// <summary>
        /// All top-level elements with the tag. List.FindAll gives an empty list when none match,
        /// so null means a failed status check, reload or search.
        /// </summary>
        public List<dcmElement> findAllEleOfTag(int tag1Arg, int tag2Arg) {
            if (dcmFile.state.goodDicom != this.m_status
                && dcmFile.state.badDicom != this.m_status) {
                this.addError(dcmFile_str.getEleOfTag_DicomInvalid + "\n"
                    + string.Format(dcmFile_str._FILE, m_strPath) + "\n");
                return null;
            }

            if (this.reloadDcm()) {
                return null;
            }

            this.m_lSearch = (tag1Arg << 16) | tag2Arg;
            try {
                List<dcmElement> lstFoundElmnt = this.m_lstElement.FindAll(IsSameWithSearchKey);
                if (lstFoundElmnt == null) {
                    return null;
                }
                return lstFoundElmnt;
            } catch (Exception e) {
                this.addError(dcmFile_str.getEleOfTag_Error + "\n"
                    + string.Format(dcmFile_str._FILE, m_strPath) + "\n"
                    + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                    + e.StackTrace + "\n");
                return null;
            }
        }

        /// <summary>
        /// All top-level elements of one group; only the upper 16 bits of the key take part in the
        /// comparison.
        /// </summary>
        public List<dcmElement> findAllEleOfGrp(int tag1Arg) {
            if (dcmFile.state.goodDicom != this.m_status
                && dcmFile.state.badDicom != this.m_status) {
                this.addError(dcmFile_str.getEleOfTag_DicomInvalid + "\n"
                    + string.Format(dcmFile_str._FILE, m_strPath) + "\n");
                return null;
            }
            if (this.reloadDcm()) {
                return null;
            }

            this.m_lSearch = (tag1Arg << 16);
            try {
                List<dcmElement> lstFoundElmnt = this.m_lstElement.FindAll(IsSameGrpWithSearchKey);
                if (lstFoundElmnt == null) {
                    return null;
                }
                return lstFoundElmnt;
            } catch (Exception e) {
                this.addError(dcmFile_str.getEleOfTag_Error + "\n"
                    + string.Format(dcmFile_str._FILE, m_strPath) + "\n"
                    + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                    + e.StackTrace + "\n");
                return null;
            }
        }

        /// <summary>
        /// Predicate for Find and FindAll: compares m_lSearch with the element's (group &lt;&lt;
        /// 16) | element. A null element throws.
        /// </summary>
        bool IsSameWithSearchKey(dcmElement eleArg) {
            if (eleArg == null) {
                throw new ArgumentNullException("eleArg");
            }

            //最小単位荷の同じなら
            if (this.m_lSearch == ((eleArg.iTag1 << 16) | eleArg.iTag2)) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Predicate for FindIndex in overWriteTag: true for the first element whose tag is above
        /// the key, which is where a new element is inserted.
        /// </summary>
        bool IsGreaterThanSearchKey(dcmElement eleArg) {
            if (eleArg == null) {
                throw new ArgumentNullException("eleArg");
            }

            if (this.m_lSearch < ((eleArg.iTag1 << 16) | eleArg.iTag2)) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True when the element's group equals the group held in the key's upper 16 bits.
        /// </summary>
        bool IsSameGrpWithSearchKey(dcmElement eleArg) {
            if (eleArg == null) {
                throw new ArgumentNullException("eleArg");
            }

            //グループ番号だけ同じなら
            if ((this.m_lSearch & 0xffff0000) == eleArg.iTag1 << 16) {
                return true;
            }

            return false;
        }

        // DICOMガイドより
        /*
        (1)ファイルオフセット = 128
        値の表記 = DICM
        (2)ファイルオフセット = 0000
        値の表記 = (0002, 0000)
        値 = 0000000AH
        (3)ファイルオフセット = 000BH
        値の表記 = (0008, 0005)
        値 = "ISO_IR 100"
         */
        // ビッグかスモールかエクスプライシットかインプライシットか
        // の4パターンをチェック
        public bool checkIsDcm(byte[] aby134, string strFileArg) {
            // Returns false when the first bytes look like DICOM and true otherwise. With the
            // marker at offsets 128–131, bytes 132–133 must read as group 2, 8 or 16 in either
            // byte order; without the marker, bytes 0–1 must. loadFile calls it only for files
            // above I_FILE_MAX and repeats the same test on the full buffer.
            if (68 == aby134[128] && 73 == aby134[129]
                && 67 == aby134[130] && 77 == aby134[131]) {
                if (0x02 == aby134[132] && 0x00 == aby134[133]) {
                    //スモール・エクスプライシット
                    return false;
                } else if (0x00 == aby134[132] && 0x02 == aby134[133]) {
                    //ビック・エクスプライシット
                    return false;
                } else if (2 + 6 == aby134[132] && 0x00 == aby134[133]) {
                    //スモール・インプライシット
                    return false;
                } else if (0x00 == aby134[132] && (2 + 6) == aby134[133]) {
                    //ビック・インプライシット
                    return false;
                } else if ((2 + 14) == aby134[132] && 0x00 == aby134[133]) {
                    //スモール・エクスプライシット
                    return false;
                } else if (0x00 == aby134[132] && (2 + 14) == aby134[133]) {
                    //ビック・エクスプライシット
                    return false;
                }
            } else {
                if (0x02 == aby134[0] && 0x00 == aby134[1]) {
                    //スモール・エクスプライシット
                    return false;
                } else if (0x00 == aby134[0] && ((2)) == aby134[1]) {
                    //ビック・エクスプライシット
                    return false;
                } else if (6 + 2 == aby134[0] && 0x00 == aby134[1]) {
                    //スモール・インプライシット
                    return false;
                } else if (0x00 == aby134[0] && (6 + 2) == aby134[1]) {
                    //ビック・インプライシット
                    return false;
                } else if ((14 + 2) == aby134[0] && 0x00 == aby134[1]) {
                    //スモール・エクスプライシットイメージポーリング?
                    return false;
                } else if (0x00 == aby134[0] && (14 + 2) == aby134[1]) {
                    //ビック・エクスプライシットイメージポーリング?
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Stores the byte order and the transfer syntax descriptor. Returns true and changes
        /// nothing when the format is null.
        /// </summary>
        public bool setFileFmt(bool isBigArg, FmtDcm fmtArg) {
            if (fmtArg == null) {
                // 例外保留
                return true;
            }

            this.m_isBigEndian = isBigArg;
            this.m_fmtDcm = fmtArg;

            return false;
        }

        /// <summary>
        /// Copies the values this class caches out of one element, chosen by its (group &lt;&lt;
        /// 16) | element tag; other tags are ignored. It returns false for any non-null element.
        /// </summary>
        public bool setEleToDf(dcmElement eleArg) {
            if (eleArg == null) {
                //例外保留
                return true;
            }

            // Text values are stored as trimmed ASCII. Numbers held as text go through the
            // readToString helpers, while binary values such as height, width and the bit counts
            // go through readToInt.
            switch (eleArg.lTag) {
                case 0x00080018:
                    this.m_strInUid = eleArg.bstrData.toStringAscii().Trim();
                    break;
                case 0x00080060:
                    this.m_strModality = eleArg.bstrData.toStringAscii().Trim();
                    break;
                case 0x00181210:
                    this.m_strConvKernel = eleArg.bstrData.toStringAscii().Trim();
                    break;
                case 0x00180050:
                    this.m_dSliceThick = eleArg.bstrData.readToStringToDouble(0d);
                    break;
                case 0x00185100:
                    this.m_strPPos = eleArg.bstrData.toStringAscii().Trim();
                    break;
                case 0x0020000d:
                    this.m_strStUid = eleArg.bstrData.toStringAscii().Trim();
                    break;
                case 0x0020000e:
                    this.m_strSeUid = eleArg.bstrData.toStringAscii().Trim();
                    break;
                case 0x00200010:
                    this.m_iStudy = eleArg.bstrData.readToStringToInt(-1);
                    break;
                case 0x00200011:
                    this.m_iSeries = eleArg.bstrData.readToStringToInt(-1);
                    break;
                case 0x00200012:
                    this.m_iAcquisition = eleArg.bstrData.readToStringToInt(-1);
                    break;
                case 0x00200013:
                    this.m_iInstance = eleArg.bstrData.readToStringToInt(-1);
                    break;
                case 0x00200032:
                    this.m_adPtTopLeft = eleArg.bstrData.readToStringToADouble(null);
                    break;
                case 0x00200037:
                    this.m_adVxVy = eleArg.bstrData.readToStringToADouble(null);
                    break;
                case 0x00200020:
                    this.m_strOrientation = eleArg.bstrData.readToString().Trim();
                    break;
                case 0x00201041:
                    this.m_dSliceLoc = eleArg.bstrData.readToStringToDouble(0d);
                    break;
                case 0x00280002:
                    this.m_iSamples = eleArg.bstrData.readToInt(eleArg.isBig);
                    break;
                case 0x00280004:
                    this.m_isMono1 = eleArg.bstrData.toStringAscii().StartsWith("MONOCHROME1");
                    break;
                case 0x00280006:
                    this.m_isSmpByPlane = (1 == eleArg.bstrData.readToInt(eleArg.isBig));
                    break;
                case 0x00280008:
                    this.m_iFrameCount = eleArg.bstrData.readToStringToInt(1);
                    break;
                case 0x00280010:
                    this.m_iImgHeight = eleArg.readToInt(0);
                    break;
                case 0x00280011:
                    this.m_iImgWidth = eleArg.readToInt(0);
                    break;
                case 0x00280030:
                    this.m_adSzPix = eleArg.bstrData.readToStringToADouble(null);
                    break;
                case 0x00280100:
                    this.m_iBitAlloc = eleArg.readToInt(0);
                    break;
                case 0x00280101:
                    this.m_iBitStored = eleArg.readToInt(0);
                    break;
                case 0x00280102:
                    this.m_iBitHigh = eleArg.readToInt(0);
                    break;
                case 0x00280103:
                    this.m_isSigned = !(0 == eleArg.bstrData.readToInt(eleArg.isBig));
                    break;
                case 0x00281050:
                    this.m_dWl = eleArg.bstrData.readToStringToDouble(127.5);
                    break;
                case 0x00281051:
                    this.m_dWw = eleArg.bstrData.readToStringToDouble(255d);
                    break;
                case 0x00281052:
                    this.m_dRI = eleArg.bstrData.readToStringToDouble(0d);
                    break;
                case 0x00281053:
                    this.m_dRS = eleArg.bstrData.readToStringToDouble(1d);
                    break;
                case 0x3004000c:
                    this.m_adOffset = eleArg.bstrData.readToStringToADouble(null);
                    break;
                case 0x00420011:
                    // Only the presence of this element is noted; createEncap reads its content
                    // later.
                    this.m_isEncapslated = true;
                    break;
                case 0x00541330:
                    this.m_iImgNestIdx = eleArg.readToInt(0);
                    break;
                // Pixel data. Item 0 is never kept, and an item must hold at least 16 bytes to
                // count as an image. A VR of OW also sets m_isImgOw, which calcBstrImgToPlane uses
                // for byte swapping.
                case 0x7fe00010:
                    this.m_eleImg = eleArg;
                    if (0 < this.m_eleImg.iCount) {
                        for (int iNest = 0; iNest < this.m_eleImg.iCount; iNest++) {
                            //0xfffee000付きのダミーが最初だととりあえず最低16byte
                            if (iNest != 0) {
                                bString bstrImgNest = eleArg.bstrNestData(iNest);
                                // ダミー等（薬2k8付きでよく落ちページヘッダ+データ7byte）
                                if (bstrImgNest != null && 16 <= bstrImgNest.lLen) {
                                    this.m_lstINestIdx.Add(iNest);
                                }
                            }
                        }
                    }
                    if (eleArg.vrAct == dcmEleStd.VR.OW) {
                        this.m_isImgOw = true;
                    }
                    break;
            }
            return false;
        }

        //文字列配列からインスタンスメンバを初期化する。
        // 1:ファイルオープン
        //   (ビック・スモール共用ファイル)
        // 1.1明示的な128byte+DICMマジックNo確認
        // 1.3残りをbstrへ取り込む+フラグメンテーション問題有無
        // 1.4(2,2)からDICOM3.0必須の0002グループをdicPi128へ取り込む
        //    +ビック・スモール判定
        // 2:メインデータ(グループ2以外のDICOMオブジェクト取り込み) 
        // 2.1トランスファシンタックスのUIDと固有のエレメントを格納
        // 2.2暗黙的・明示的判定
        // 2.3データセット全体(＋ピクセルデータ・要素・項目)を配列へ書き込み
        public bool loadFile(string strFileArg) {
            // Reads and parses a file once; a second call on the same object fails with 'reused'.
            // It returns false for goodDicom and badDicom and true otherwise, with the reason in
            // strError. After parsing it derives depth, bit positions and the rescale shortcut,
            // replaces unusable window and slope values, and applies filterInvEndian for
            // goodDicom. m_isDcmLoading is cleared on every exit.
            if (strFileArg == null) {
                throw new ArgumentNullException("strFileArg");
            }

            if (this.m_status != state.unloaded) {
                // 再利用
                this.addError("reused");
                return true;
            }

            // Set before any check so that concurrent reloadDcm calls wait; every early return
            // below clears it again.
            this.m_isDcmLoading = true;
            this.m_status = state.nonexistent;

            if (!File.Exists(strFileArg)) {
                this.addError(dcmFile_str.loadFile_FileNotFound + "\n"
                    + string.Format(dcmFile_str._FILE, strFileArg) + "\n");
                this.m_isDcmLoading = false;
                return true;
            }

            this.m_status = state.unreadable;
            this.m_strPath = strFileArg;
            // The write time is taken before reading so that reloadDcm can later tell whether the
            // file changed on disk.
            this.m_dtFile = File.GetLastWriteTime(this.m_strPath);

            FileStream fs;
            try {
                fs = new FileStream(strFileArg, FileMode.Open,
                    FileAccess.Read, FileShare.Read);
            } catch (Exception e) {
                this.addError(dcmFile_str.loadFile_FileOpenError + "\n"
                    + string.Format(dcmFile_str._FILE, strFileArg) + "\n"
                    + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                    + e.StackTrace + "\n");
                this.m_isDcmLoading = false;
                return true;
            }

            // At least 133 bytes are required before any offset past the preamble is read.
            if (fs.Length < 133) {
                //132byte+DICMマジックナンバー以上でないとdicom失格
                this.addError(dcmFile_str.loadFile_FileLenTooShort + "\n"
                    + string.Format(dcmFile_str._FILE, strFileArg) + "\n");
                fs.Close();
                this.m_isDcmLoading = false;
                return true;
            }

            int iLenBVB = (int)fs.Length;
            // Large files: read 134 bytes, test them with checkIsDcm, then seek back to the start
            // for the full read.
            if (I_FILE_MAX < iLenBVB) {
                //大きいファイルの場合の補助プレチェック
                byte[] aby134 = new byte[134];
                try {
                    fs.Read(aby134, 0, 134);
                } catch (Exception e) {
                    this.addError(dcmFile_str.loadFile_FileReadError + "\n"
                        + string.Format(dcmFile_str._FILE, strFileArg) + "\n"
                        + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                        + e.StackTrace + "\n");
                    fs.Close();
                    this.m_isDcmLoading = false;
                    return true;
                }

                if (this.checkIsDcm(aby134, strFileArg)) {
                    this.addError(dcmFile_str.loadFile_File132Invalid + "\n"
                        + string.Format(dcmFile_str._FILE, strFileArg) + "\n");
                    fs.Close();
                    this.m_isDcmLoading = false;
                    return true;
                }

                fs.Seek(0, SeekOrigin.Begin);
            }

            // The whole file goes into one bBuf sized from the length cast to int, and all element
            // views point into this buffer.
            bBuf bvb = new bBuf(iLenBVB);
            try {
                fs.Read(bvb.abyData, 0, iLenBVB);
                fs.Close();
                fs.Dispose();
                fs = null;
            } catch (Exception e) {
                this.addError(dcmFile_str.loadFile_FileReadError + "\n"
                    + string.Format(dcmFile_str._FILE, strFileArg) + "\n"
                    + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                    + e.StackTrace + "\n");
                if (fs != null) fs.Close();
                this.m_isDcmLoading = false;
                return true;
            }
            this.m_bstrBuf = new bString(bvb);
            this.m_status = state.nonDicom;
            try {
                /// 128読み捨て 
                /// /// 3.0では、プリアンブルの先頭16バイトに ACR-NEMA 2.0 への 
                /// 下位互換性のため、"DICM" の文字が記入されています。
                /// /// this.dPi132; 
                /// ここからが、スモール・ビック自動判定
                /// この段階ではOBとかシークエンストかわわからない
                /// 256<16bit幅data bigEndianでスモールエンディアン
                /// 256<16bit幅data smallEndianでビックエンディアン
                /// 無し..?
                byte[] aby = this.m_bstrBuf.abyData;
                bool isBig = false;
                // Marker at offsets 128–131: the next two bytes, the first group number, decide
                // byte order. Group 2, 8 or 16 with the low byte first means little-endian; with
                // the high byte first it means big-endian. Anything else there fails, even though
                // the marker matched.
                if (68 == aby[128] && 73 == aby[129]
                    && 67 == aby[130] && 77 == aby[131]) {
                    this.m_dcmType = dcmType.conventional;
                    if (0x02 == aby[132] && 0x00 == aby[133]) {
                        isBig = false;
                    } else
                        if (0x00 == aby[132] && 0x02 == aby[133]) {
                        isBig = true;
                    } else
                            if (8 == aby[132] && 0x00 == aby[133]) {
                        isBig = false;
                    } else
                                if (0x00 == aby[132] && 8 == aby[133]) {
                        isBig = true;
                    } else
                                    if (16 == aby[132] && 0x00 == aby[133]) {
                        isBig = false;
                    } else
                                        if (0x00 == aby[132] && 16 == aby[133]) {
                        isBig = true;
                    } else {
                        //DICM文字だけ一致、正常DICOM先頭データが来る
                        this.addError(dcmFile_str.loadFile_File132Invalid + "\n"
                            + string.Format(dcmFile_str._FILE, strFileArg) + "\n");
                        this.m_isDcmLoading = false;
                        return true;
                    }
                    // The preamble is kept as a view of the first 128 bytes for saveFile and
                    // swHeader.
                    this.m_bstr128 = new bString(this.m_bstrBuf.bBufData, 0, 128);
                } else {
                    //古い教科書型
                    if (0x02 == aby[0] || 8 == aby[0] || 16 == aby[0]) {
                        if (aby[1] == 0) {
                            this.m_dcmType = dcmType.surpressed;
                            isBig = false;
                        }
                    } else if (aby[0] == 0) {
                        if (0x02 == aby[1] || 8 == aby[1] || 16 == aby[1]) {
                            this.m_dcmType = dcmType.surpressed;
                            isBig = true;
                        }
                    }
                }

                if (this.m_dcmType == dcmType.unrecognizable) {
                    this.addError(dcmFile_str.loadFile_File128Invalid + "\n"
                        + string.Format(dcmFile_str._FILE, strFileArg) + "\n");
                    this.m_isDcmLoading = false;
                    return true;
                }

                // From here on a failure leaves badDicom, which lookups still accept.
                this.m_status = state.badDicom;

                /************************************************
                 * 2.ここから初めて、dsa.psから文法を読み取るs
                 * 
                 * 要素を順番に読む
                 * OBと書くか、SQと書くか？
                 * ビック・リトルの自動判定は上でやった
                 * 
                 * このフラグだけ？暗黙明示が中で行われるメソッドの
                 * 前後で異なるときになるようにしないといけない
                 * だめならこのメソッドの前にtuple[0002,0000](8byteとる)
                 * して見ないといけない
                 ************************************************/
                bString bstr = (this.m_dcmType == dcmType.conventional) ?
                    new bString(bvb, 132, bvb.lLen - 132) : this.m_bstrBuf;

                // Parsing starts at byte 132 for conventional files and at byte 0 otherwise.
                // readEleFromBstr writes errors into m_strError, and its flag set to true keeps
                // the status at badDicom.
                bool isFullHeadRead = false;
                this.m_lstElement = dcmElement.readEleFromBstr(bstr, isBig, this, ref this.m_strError, ref isFullHeadRead);
                if (!isFullHeadRead) {
                    this.m_status = state.goodDicom;
                }

                //ウィンドウ幅0、0.015625で0x、240がすべて黒になるし
                if (this.m_dWw < 2) {
                    this.m_dWw = 255;
                    this.m_dWl = 127.5;
                }

                //RSがm_doubleはゼロになってる具合が悪い。
                //90.0.1.1.2.1.0(肺、肝等胸腹部CT/Ge/※窓のない肺画像)
                if (-0.1 < this.m_dRS && this.m_dRS < 0.1) {
                    this.m_dRS = 1;
                }
                // Lowest valid bit: 12 bits stored with high bit 11 give 0; 12 bits stored with
                // high bit 15 give 4.
                this.m_iBitLow = this.m_iBitHigh + 1 - this.m_iBitStored;
                // Marks intercept 0 and slope 1 within small tolerances; slope 1.0005 with
                // intercept 0.3 still counts.
                this.m_isRI0RS1 = (0.999 < this.m_dRS && this.m_dRS < 1.001 && -0.5 < this.m_dRI && this.m_dRI < 0.5);
                if (!this.m_fmtDcm.isCmp) {
                    // Bytes per sample from bits stored: up to 8 gives 1, 12 gives 2 and 24 gives
                    // 3. Compressed formats keep -1 for the iDepth getter.
                    this.m_iDepth = (m_iBitStored <= 8) ? 1 : (int)Math.Ceiling(m_iBitStored / 8.0);
                }

                // Byte-pair swapping applies only to files parsed without error, and only when
                // m_isInvImgEndian was set before loading.
                if (this.m_status == state.goodDicom) {
                    this.filterInvEndian();
                }
            } catch (Exception e) {
                this.addError("" + e.Message + "\n" + e.StackTrace + "\n"
                    + string.Format(dcmFile_str._FILE, strFileArg) + "\n");
                this.m_isDcmLoading = false;
                return true;
            } finally {
                this.m_isDcmLoading = false;
            }

            this.m_dtLoaded = System.DateTime.Now;

            // badDicom still reports success (false); every other state except goodDicom reports
            // failure.
            if (m_status != state.goodDicom) {
                return (m_status != state.badDicom);
            }

            return false;
        }

        // 画像エンディアンが反対の場合の対処をすべきかどうか judge すべきかどうか
        public bool isInvImgEndian {
            // Changing the value clears the decoded planes and the on-file flags; the buffer
            // itself is swapped only by filterInvEndian during loadFile.
            get {
                return this.m_isInvImgEndian;
            }
            set {
                if (this.m_isInvImgEndian == value) {
                    return;
                }
                this.m_isInvImgEndian = value;
                // データ計算方法が変わったので、再計算
                this.invalidateImg();
            }
        }

        /// <summary>
        /// Swaps each byte pair of the active image in place in the shared buffer, so 12 34 56 78
        /// becomes 34 12 78 56. An odd final byte stays where it is, and nothing happens unless
        /// m_isInvImgEndian is true.
        /// </summary>
        private void filterInvEndian() {
            if (!this.m_isInvImgEndian) {
                return;
            }
            // OWの場合はハードのエンディアンとファイル上のエンディアンが違う場合
            // ハードによりみかけが逆になる
            // Windowsソフトウェア的にはこれで判断して逆エンディアンをwindowに表示する前に
            // セットする。他のオブジェクトの取り出し方･取り扱い方はdataset編集の項をご覧下さい
            bString bstrImg = this.bstrImg;
            for (int i = 0; i < bstrImg.lLen - 1; i += 2) {
                byte byTmp = bstrImg.abyData[bstrImg.lStart + i];
                bstrImg.abyData[bstrImg.lStart + i] =
                    bstrImg.abyData[bstrImg.lStart + i + 1];
                bstrImg.abyData[bstrImg.lStart + i + 1] = byTmp;
            }
        }

        // ファイル編集用
        //1.読込チェック含めた前処理
        // 正常ならfalseを返す
        // これ通ったら、statusからユーザへfileReloadDcm()もらう(チェック含む)
        public bool checkValidity() {
            // Returns true and adds a message unless the status is goodDicom.
            if (dcmFile.state.goodDicom != this.m_status) {
                this.addError(dcmFile_str.convEndian_DicomInvalid + "\n"
                    + string.Format(dcmFile_str._FILE, this.m_strPath) + "\n");
                return true;
            }

            return false;
        }

        /// <summary>
        /// Converts every element outside groups 0000–0002 to the requested byte order, so group 2
        /// keeps its own form. It stops at the first element that fails and returns true, and
        /// changes nothing when the order is already the requested one.
        /// </summary>
        public bool setEndian(bool isBigArg) {
            if (this.checkValidity()) {
                return true;
            }

            if (this.m_isBigEndian == isBigArg) {
                return false;
            }
            this.m_isBigEndian = isBigArg;

            for (int i = 0; i < this.m_lstElement.Count; i++) {
                dcmElement ele = this.m_lstElement[i];
                if (2 < ele.iTag1 && ele.setEndian(isBigArg)) {
                    this.addError(dcmFile_str.convEndian_InvEndianFailed + "\n"
                        + string.Format(dcmFile_str._FILE, this.m_strPath)
                        + ele.strError);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Switches every element outside groups 0000–0002 between explicit (true) and implicit VR
        /// form and stops at the first failure. writeAplToImgAll calls it after replacing the pixel
        /// data.
        /// </summary>
        public bool setExIm(bool isExArg) {
            if (this.checkValidity()) {
                return true;
            }

            for (int i = 0; i < this.m_lstElement.Count; i++) {
                dcmElement ele = this.m_lstElement[i];
                if (ele.iTag1 > 2 && ele.setExIm(isExArg)) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Applies one edit command to the element list. The key is 'GRP gggg', 'TAG gggg eeee' or
        /// 'SET private' with hex numbers, and the value is a ValType word followed by its
        /// arguments. Arguments are checked first, and any problem returns true before anything
        /// changes. Each element the key matches then gets the value operation, and a TAG key may
        /// insert a missing element. Returns false once the loop ends.
        /// </summary>
        public bool convEle(string strKeyArg, string strValArg) {
            if (strKeyArg == null) {
                throw new ArgumentNullException("strKeyArg");
            }
            if (strValArg == null) {
                throw new ArgumentNullException("strValArg");
            }

            if (state.goodDicom != this.m_status) {
                this.addError(dcmFile_str.convEle_DicomInvalid + "\n"
                    + string.Format(dcmFile_str._FILE, this.m_strPath) + "\n");
                return true;
            }

            if (this.reloadDcm()) {
                return true;
            }

            // Split on single spaces, so two spaces in a row produce an empty word in that
            // position.
            string[] astrLeft = strKeyArg.Split(' ');
            string[] astrRight = strValArg.Split(' ');

            if (astrRight == null || astrRight.Length < 1) {
                this.addError(dcmFile_str.convEle_LeftNull + "\n"
                    + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                    + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                return true;
            }

            KeyType keyTyp = KeyType.NC;
            try {
                keyTyp = (KeyType)
                    Enum.Parse(typeof(KeyType), astrLeft[0], true);
            } catch (Exception e) {
                this.addError(dcmFile_str.convEle_LeftInterpretError + "\n"
                    + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                    + string.Format(dcmFile_str.VAL, strValArg) + "\n"
                    + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                    + e.StackTrace + "\n");
                return true;
            }

            int iGrp = -1;
            int iTag1 = -1;
            long lTag = -1;
            switch (keyTyp) {
                case KeyType.GRP:
                    if (astrLeft.Length < 2) {
                        // これだけならここで例外保留
                        this.addError(dcmFile_str.convEle_LeftGrpArgInvalid + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    try {
                        // Group numbers are hexadecimal, so '0010' is 16.
                        iGrp = Convert.ToInt32(astrLeft[1], 16);
                    } catch (Exception e) {
                        this.addError(dcmFile_str.convEle_LeftGrpArgError + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n"
                            + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                            + e.StackTrace + "\n");
                        return true;
                    }

                    break;
                case KeyType.TAG:
                    if (astrLeft.Length < 3) {
                        this.addError(dcmFile_str.convEle_LeftTagArgInvalid + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    try {
                        iGrp = Convert.ToInt32(astrLeft[1], 16);
                    } catch (Exception e) {
                        this.addError(dcmFile_str.convEle_LeftTagArg1Error + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n"
                            + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                            + e.StackTrace + "\n");
                        return true;
                    }

                    try {
                        iTag1 = Convert.ToInt32(astrLeft[2], 16);
                    } catch (Exception e) {
                        this.addError(dcmFile_str.convEle_LeftTagArg2Error + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n"
                            + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                            + e.StackTrace + "\n");
                        return true;
                    }

                    // The tag is (group << 16) | element in a long, e.g. 'TAG 0028 0010' gives
                    // 0x00280010, the same form as dcmElement.lTag.
                    lTag = ((long)iGrp << 16) | (uint)iTag1;
                    break;
                case KeyType.SET:
                    if (astrLeft.Length < 2) {
                        this.addError(dcmFile_str.convEle_LeftSetArgInvalid + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    // SET accepts only 'private', in any case.
                    if ("private" != astrLeft[1].ToLower()) {
                        this.addError(dcmFile_str.convEle_LeftSetArg1Invalid + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    break;
                default:
                    this.addError(dcmFile_str.convEle_LeftInvalid + "\n"
                       + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                        + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                    return true;
            }

            if (astrRight == null || astrRight.Length < 1) {
                this.addError(dcmFile_str.convEle_RightNull + "\n"
                    + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                    + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                return true;
            }

            ValType valTyp = ValType.nc;
            try {
                valTyp = (ValType)
                    Enum.Parse(typeof(ValType), astrRight[0], true);
            } catch (Exception e) {
                this.addError(dcmFile_str.convEle_RightInterpretError + "\n"
                    + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                    + string.Format(dcmFile_str.VAL, strValArg) + "\n"
                    + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                + e.StackTrace + "\n");
                return true;
            }

            // Arguments collected for the value operation: the source tag for copies, element type
            // and VR for inserts, hex offset and length for substrings, and the bytes to write.
            // strCrVr holds two spaces until an insert command sets a VR.
            int iCpyTg1 = 0, iCpyTg2 = 0;
            int iAddType = 0, iSub0 = 0, iSub1 = 0;
            byte[] abyAdd = null;
            string strCrVr = "  ";
            switch (valTyp) {
                case ValType.copy:
                    // 'copy gggg eeee' with a hex source tag. The value switch further down has no
                    // copy case, so copy changes nothing when the target exists and inserts a copy
                    // of the source only when the target is missing.
                    if (astrRight.Length < 3) {
                        this.addError(string.Format(dcmFile_str.convEle_RightCmdInvalid,
                            "copy", 2) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    try {
                        iCpyTg1 = Convert.ToInt32(astrRight[1], 16);
                    } catch (Exception e) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArg16Error, "copy", 1) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n"
                            + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                            + e.StackTrace + "\n");
                        return true;
                    }

                    try {
                        iCpyTg2 = Convert.ToInt32(astrRight[2], 16);
                    } catch (Exception e) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArg16Error, "copy", 2) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n"
                            + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                            + e.StackTrace + "\n");
                        return true;
                    }

                    break;
                case ValType.copy_or_add:
                    // 'copy_or_add gggg eeee type VR bytes': copies the source when the source
                    // exists, otherwise inserts a new element from the given bytes.
                    if (astrRight.Length < 6) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightCmdInvalid, "copy_or_add", 5) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    try {
                        iCpyTg1 = Convert.ToInt32(astrRight[1], 16);
                    } catch (Exception e) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArg16Error, "copy_or_add", 1) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n"
                            + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                            + e.StackTrace + "\n");
                        return true;
                    }

                    try {
                        iCpyTg2 = Convert.ToInt32(astrRight[2], 16);
                    } catch (Exception e) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArg16Error, "copy_or_add", 2) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n"
                            + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                            + e.StackTrace + "\n");
                        return true;
                    }

                    try {
                        // The element type is decimal and goes unchanged to the dcmElement
                        // constructor of an inserted element.
                        iAddType = Convert.ToInt32(astrRight[3]);
                    } catch (Exception e) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArg10Error, "copy_or_add", 3) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n"
                            + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                            + e.StackTrace + "\n");
                        return true;
                    }

                    // The VR must be exactly two characters that dcmEleStd accepts.
                    strCrVr = astrRight[4];
                    if (2 != strCrVr.Length) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArgVrNot2Str, "copy_or_add", 4) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    if (dcmEleStd.isInvalidVrStr(strCrVr)) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArgVrInvalid, "copy_or_add", 4) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    // The bytes come from convBsEscStrToAby, so the command carries them in the
                    // escaped form that helper reads.
                    abyAdd = EncDec.convBsEscStrToAby(astrRight[5]);

                    break;
                case ValType.overwrite:
                    if (astrRight.Length < 2) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightCmdInvalid, "overwrite", 1) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    // 'overwrite bytes' replaces the data of each matched element.
                    abyAdd = EncDec.convBsEscStrToAby(astrRight[1]);
                    break;
                case ValType.overwrite_or_add:
                    if (astrRight.Length < 4) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightCmdInvalid, "overwrite_or_add", 3) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    abyAdd = EncDec.convBsEscStrToAby(astrRight[1]);

                    try {
                        iAddType = Convert.ToInt32(astrRight[2]);
                    } catch (Exception e) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArg10Error, "overwrite_or_add", 2) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n"
                            + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                            + e.StackTrace + "\n");
                        return true;
                    }

                    strCrVr = astrRight[3];
                    if (2 != strCrVr.Length) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArgVrNot2Str, "overwrite_or_add", 3) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    if (dcmEleStd.isInvalidVrStr(strCrVr)) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArgVrInvalid, "overwrite_or_add", 3) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    break;
                case ValType.add:
                    if (astrRight.Length < 4) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightCmdInvalid, "add", 3) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    try {
                        iAddType = Convert.ToInt32(astrRight[1]);
                    } catch (Exception e) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArg10Error, "add", 1) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n"
                            + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                            + e.StackTrace + "\n");
                        return true;
                    }

                    strCrVr = astrRight[2];
                    if (2 != strCrVr.Length) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArgVrNot2Str, "add", 2) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    if (dcmEleStd.isInvalidVrStr(strCrVr)) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArgVrInvalid, "overwrite_or_add", 2) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    abyAdd = EncDec.convBsEscStrToAby(astrRight[3]);
                    break;
                case ValType.lt_overwrite:
                    if (astrRight.Length < 2) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightCmdInvalid, "lt_overwrite", 1) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    abyAdd = EncDec.convBsEscStrToAby(astrRight[1]);
                    break;
                case ValType.rt_overwrite:
                case ValType.trim_end_rt_overwrite:
                    if (astrRight.Length < 2) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightCmdInvalid, "rt_overwrite", 1) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    abyAdd = EncDec.convBsEscStrToAby(astrRight[1]);
                    break;
                case ValType.ins_lt:
                    if (astrRight.Length < 2) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightCmdInvalid, "ins_lt", 1) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    abyAdd = EncDec.convBsEscStrToAby(astrRight[1]);
                    break;
                case ValType.ins_lt_or_add:
                    if (astrRight.Length < 4) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightCmdInvalid, "ins_lt_or_add", 3) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    abyAdd = EncDec.convBsEscStrToAby(astrRight[1]);
                    try {
                        iAddType = Convert.ToInt32(astrRight[2]);
                    } catch (Exception e) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArg10Error, "ins_lt_or_add", 2) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n"
                            + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                            + e.StackTrace + "\n");
                        return true;
                    }

                    strCrVr = astrRight[3];
                    if (2 != strCrVr.Length) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArgVrNot2Str, "ins_lt_or_add", 3) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    if (dcmEleStd.isInvalidVrStr(strCrVr)) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArgVrInvalid, "ins_lt_or_add", 3) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    break;
                case ValType.ins_rt:
                case ValType.trim_end_ins_rt:
                    if (astrRight.Length < 2) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightCmdInvalid, "trim_end_ins_rt", 1) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    abyAdd = EncDec.convBsEscStrToAby(astrRight[1]);
                    break;
                case ValType.ins_rt_or_add:
                case ValType.trim_end_ins_rt_or_add:
                    if (astrRight.Length < 4) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightCmdInvalid, "trim_end_ins_rt_or_add", 3) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    abyAdd = EncDec.convBsEscStrToAby(astrRight[1]);
                    try {
                        iAddType = Convert.ToInt32(astrRight[2]);
                    } catch (Exception e) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArg10Error, "trim_end_ins_rt_or_add", 2) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n"
                            + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                            + e.StackTrace + "\n");
                        return true;
                    }

                    strCrVr = astrRight[3];
                    if (2 != strCrVr.Length) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArgVrNot2Str, "trim_end_ins_rt_or_add", 3) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    if (dcmEleStd.isInvalidVrStr(strCrVr)) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArgVrInvalid, "trim_end_ins_rt_or_add", 3) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    break;
                // 'substring offset length', both hex: '2 3' takes three bytes starting at byte 2.
                case ValType.substring:
                    if (astrRight.Length < 3) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightCmdInvalid, "substring", 2) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    try {
                        iSub0 = Convert.ToInt32(astrRight[1], 16);
                    } catch (Exception e) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArg16Error, "substring", 1) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n"
                            + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                            + e.StackTrace + "\n");
                        return true;
                    }

                    try {
                        iSub1 = Convert.ToInt32(astrRight[2], 16);
                    } catch (Exception e) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArg16Error, "substring", 2) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n"
                            + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                            + e.StackTrace + "\n");
                        return true;
                    }

                    break;
                case ValType.substring_or_add:
                    if (astrRight.Length < 6) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightCmdInvalid, "substring_or_add", 5) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    try {
                        iSub0 = Convert.ToInt32(astrRight[1], 16);
                    } catch (Exception e) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArg16Error, "substring_or_add", 1) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n"
                            + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                            + e.StackTrace + "\n");
                        return true;
                    }

                    try {
                        iSub1 = Convert.ToInt32(astrRight[2], 16);
                    } catch (Exception e) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArg16Error, "substring_or_add", 2) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n"
                            + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                            + e.StackTrace + "\n");
                        return true;
                    }

                    try {
                        iAddType = Convert.ToInt32(astrRight[3]);
                    } catch (Exception e) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArg16Error, "substring_or_add", 3) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n"
                            + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                            + e.StackTrace + "\n");
                        return true;
                    }

                    strCrVr = astrRight[4];
                    if (2 != strCrVr.Length) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArgVrNot2Str, "substring_or_add", 4) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    if (dcmEleStd.isInvalidVrStr(strCrVr)) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArgVrInvalid, "substring_or_add", 4) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    abyAdd = EncDec.convBsEscStrToAby(astrRight[5]);

                    break;
                // 'rsubstring offset length', both hex: the offset counts back from the end of the
                // data once trailing NULs are dropped.
                case ValType.rsubstring:
                    if (astrRight.Length < 3) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightCmdInvalid, "rsubstring", 2) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    try {
                        iSub0 = Convert.ToInt32(astrRight[1], 16);
                    } catch (Exception e) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArg16Error, "rsubstring", 1) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n"
                            + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                            + e.StackTrace + "\n");
                        return true;
                    }

                    try {
                        iSub1 = Convert.ToInt32(astrRight[2], 16);
                    } catch (Exception e) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArg16Error, "rsubstring", 2) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n"
                            + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                            + e.StackTrace + "\n");
                        return true;
                    }
                    break;
                case ValType.rsubstring_or_add:
                    if (astrRight.Length < 6) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightCmdInvalid, "rsubstring_or_add", 5) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    try {
                        iSub0 = Convert.ToInt32(astrRight[1], 16);
                    } catch (Exception e) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArg16Error, "rsubstring_or_add", 1) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n"
                            + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                            + e.StackTrace + "\n");
                        return true;
                    }

                    try {
                        iSub1 = Convert.ToInt32(astrRight[2], 16);
                    } catch (Exception e) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArg16Error, "rsubstring_or_add", 2) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n"
                            + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                            + e.StackTrace + "\n");
                        return true;
                    }

                    try {
                        iAddType = Convert.ToInt32(astrRight[3]);
                    } catch (Exception e) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArg16Error, "rsubstring_or_add", 3) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n"
                            + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                            + e.StackTrace + "\n");
                        return true;
                    }

                    strCrVr = astrRight[4];
                    if (2 != strCrVr.Length) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArgVrNot2Str, "rsubstring_or_add", 4) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    if (dcmEleStd.isInvalidVrStr(strCrVr)) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArgVrInvalid, "rsubstring_or_add", 4) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    abyAdd = EncDec.convBsEscStrToAby(astrRight[5]);

                    break;
                // 'initial_or_add type VR bytes': the bytes are used only when the element has to
                // be inserted.
                case ValType.initial_or_add:
                    if (astrRight.Length < 4) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightCmdInvalid, "initial_or_add", 3) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    try {
                        iAddType = Convert.ToInt32(astrRight[1]);
                    } catch (Exception e) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArg16Error, "initial_or_add", 1) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n"
                            + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                            + e.StackTrace + "\n");
                        return true;
                    }
                    strCrVr = astrRight[2];
                    if (2 != strCrVr.Length) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArgVrNot2Str, "initial_or_add", 2) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    if (dcmEleStd.isInvalidVrStr(strCrVr)) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightArgVrInvalid, "initial_or_add", 2) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    abyAdd = EncDec.convBsEscStrToAby(astrRight[3]);
                    break;
                // 'encrypt key': the value operation passes astrRight[1] to dcmElement.encrypt.
                case ValType.encrypt:
                    if (astrRight.Length < 2) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightCmdInvalid, "encrypt", 1) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    abyAdd = EncDec.convBsEscStrToAby(astrRight[1]);
                    break;
                case ValType.encrypt_text:
                    if (astrRight.Length < 2) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightCmdInvalid, "encrypt_text", 1) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    break;
                case ValType.decrypt:
                    if (astrRight.Length < 2) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightCmdInvalid, "decrypt", 1) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    break;
                case ValType.decrypt_text:
                    if (astrRight.Length < 2) {
                        this.addError(string.Format(
                            dcmFile_str.convEle_RightCmdInvalid, "decrypt_text", 1) + "\n"
                            + string.Format(dcmFile_str.KEY, strKeyArg) + "\n"
                            + string.Format(dcmFile_str.VAL, strValArg) + "\n");
                        return true;
                    }

                    break;
                // These commands take no arguments; initial works from the element's own bytes.
                case ValType.nc:
                case ValType.del:
                case ValType.emptify:
                case ValType.initial:
                    break;
                default:
                    this.addError(dcmFile_str.convEle_RightInvalid + "\n");
                    return true;
            }

            // lSearch and lSearchLast hold the tags of the current and previous element, which
            // lets a TAG key find the gap where a missing tag belongs.
            long lSearch = 0;
            for (int i = 0; i < this.m_lstElement.Count; i++) {
                dcmElement ele = this.m_lstElement[i];
                long lSearchLast = lSearch;
                lSearch = ele.lTag;
                // Group length elements (element number 0) are never matched or edited.
                if (0 == ele.iTag2) {
                    //グループ長は触らないなんちゃって仕様
                    continue;
                }

                switch (keyTyp) {
                    case KeyType.GRP:
                        if (ele.iTag1 != iGrp) {
                            continue;
                        }

                        break;
                    case KeyType.TAG:
                        // Not the target. If the target falls between the previous and the current
                        // tag, it is missing from the file and this is its place; a target below
                        // the first element's tag also qualifies, since lSearchLast starts at 0.
                        if (lSearch != lTag) {
                            // キーが含んでいないものは飛ばし
                            if (lSearchLast < lTag && lTag < lSearch) {
                                //copy or addならソースをコピー
                                //add指定してソース元無ければ処理も行わない
                                if (valTyp == ValType.copy
                                    || valTyp == ValType.copy_or_add) {
                                    dcmElement eleFound = this.findOneEleOfTag(
                                        iCpyTg1, iCpyTg2);
                                    if (eleFound != null) {
                                        try {
                                            // The copy keeps the source's byte order, type, VR and
                                            // data view but takes the target's tag, and it goes in
                                            // front of the current element.
                                            this.m_lstElement.Insert(i,
                                                new dcmElement(eleFound.isBig,
                                                    iGrp, iTag1, eleFound.iType,
                                                    eleFound.strVrSafe,
                                                    eleFound.bstrData));
                                        } catch (Exception e) {
                                            this.addError(string.Format(
                                                dcmFile_str.convEle_TagCopyError,
                                                iCpyTg1, iCpyTg2, iGrp, iTag1) + "\n"
                                                + string.Format(dcmFile_str._EX_MSG,
                                                    e.Message) + "\n"
                                                + e.StackTrace + "\n");
                                            return true;
                                        }
                                        // After the insert the loop moves past the new element, so
                                        // the value operation is not applied to it.
                                        ele = this.m_lstElement[i];
                                        lSearchLast = lSearch;
                                        lSearch = ele.lTag;
                                        continue;
                                    }
                                }

                                //引数・実現はしていないがコピーするときでもaddは、
                                //1.トランスファ文法 2.格納値の長さによる 判別を行っているので
                                //引数の正しくない入力でエラーが出たら、anonimyzeを手動で行い
                                //それを格納しているキーで一時ソースにするべきである。
                                if (valTyp != ValType.add
                                    && valTyp != ValType.copy_or_add
                                    && valTyp != ValType.ins_lt_or_add
                                    && valTyp != ValType.ins_rt_or_add
                                    && valTyp != ValType.trim_end_ins_rt_or_add
                                    && valTyp != ValType.overwrite_or_add
                                    && valTyp != ValType.rsubstring_or_add
                                    && valTyp != ValType.substring_or_add
                                    && valTyp != ValType.initial_or_add) {
                                    // Commands without add or _or_add leave a missing tag missing.
                                    continue;
                                }

                                //異グループ同士、VRが異なるタグの連続記述はエラーにしてくれる
                                //addメソッド
                                try {
                                    // New element built from the command's type, VR and bytes,
                                    // with the current element's byte order. The length is rounded
                                    // up to even, so five bytes give six, and byPadding supplies
                                    // the fill byte for the VR.
                                    this.m_lstElement.Insert(i, new dcmElement(
                                        ele.isBig, iGrp, iTag1, iAddType,
                                        strCrVr, new bString(
                                            abyAdd.Length + abyAdd.Length % 2,
                                            abyAdd, byPadding(strCrVr))));
                                } catch (Exception e) {
                                    this.addError(string.Format(
                                        dcmFile_str.convEle_TagAddError, iGrp, iTag1) + "\n"
                                        + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                                        + e.StackTrace + "\n");
                                    return true;
                                }
                                ele = this.m_lstElement[i];
                                lSearchLast = lSearch;
                                lSearch = ele.lTag;
                            }
                            continue;
                        }
                        break;
                    case KeyType.SET:
                        //if private;
                        if (1 != (ele.iTag1 % 2)) {
                            continue;
                        }
                        break;
                    default:
                        continue;
                }

                switch (valTyp) {
                    case ValType.nc://no change
                        break;
                    // i-- keeps the element that moves into this slot from being skipped.
                    case ValType.del:
                        this.m_lstElement.RemoveAt(i);
                        i--;
                        break;
                    case ValType.emptify:
                        ele.emptify();
                        break;
                    // The new bytes replace the data, and byPadding of the element's VR gives the
                    // fill byte for odd lengths.
                    case ValType.overwrite:
                    case ValType.overwrite_or_add:
                        ele.overwrite(abyAdd, byPadding(ele.strVrActSafe));
                        break;
                    // Keeps the existing text and fills the rest from the new bytes at the same
                    // positions, so existing 'AB' with 'XXXXX' gives 'ABXXX'. Existing data at
                    // least as long as the new bytes stay unchanged.
                    case ValType.lt_overwrite:
                        if (ele.bstrData != null && ele.bstrData.abyData != null) {
                            if (ele.lDataLen >= abyAdd.Length) {
                                // 既存データの方が長ければ何もしない
                                break;
                            }
                            bString bs = ele.bstrData;
                            byte[] aby = bs.abyData;
                            byte[] abyNw = new byte[abyAdd.Length];
                            long lEnd;
                            // lEnd ends as the data length without trailing NUL bytes.
                            for (lEnd = bs.lLen; 0 < lEnd; lEnd--) {
                                char k = (char)aby[ele.bstrData.lStart + lEnd - 1];
                                if (k != '\0') {
                                    break;
                                }
                            }

                            Array.Copy(aby, bs.lStart, abyNw, 0, lEnd);
                            Array.Copy(abyAdd, lEnd, abyNw, lEnd,
                                abyAdd.Length - lEnd);
                            ele.overwrite(abyNw, byPadding(ele.strVrActSafe));
                        } else {
                            // 強制停止と同じ
                            ele.overwrite(abyAdd, byPadding(ele.strVrActSafe));
                        }
                        break;
                    // Right-aligns: the existing text keeps its place at the end and the front is
                    // filled from the new bytes, so 'AB' with 'XXXXX' gives 'XXXAB'. Existing text
                    // at least as long as the new bytes stays as it is.
                    case ValType.rt_overwrite:
                        if (ele.bstrData != null && ele.bstrData.abyData != null) {
                            bString bs = ele.bstrData;
                            byte[] aby = bs.abyData;
                            long lEnd;
                            for (lEnd = bs.lLen; 0 < lEnd; lEnd--) {
                                char k = (char)aby[ele.bstrData.lStart + lEnd - 1];
                                if (k != '\0') {
                                    break;
                                }
                            }

                            if (abyAdd.Length <= lEnd) {
                                // 既存データの方が長ければ何もしない
                                break;
                            }

                            byte[] abyNw = new byte[abyAdd.Length];
                            Array.Copy(abyAdd, 0, abyNw, 0,
                                abyAdd.Length - lEnd);
                            Array.Copy(aby, bs.lStart, abyNw, abyAdd.Length - lEnd,
                                lEnd);
                            ele.overwrite(abyNw, byPadding(ele.strVrActSafe));
                        } else {
                            // 強制停止と同じ
                            ele.overwrite(abyAdd, byPadding(ele.strVrActSafe));
                        }
                        break;
                    // Same as rt_overwrite, except that trailing spaces, tabs and newlines are
                    // also dropped before measuring, so 'AB  ' with 'XXXXX' gives 'XXXAB'.
                    case ValType.trim_end_rt_overwrite:
                        if (ele.bstrData != null && ele.bstrData.abyData != null) {
                            bString bs = ele.bstrData;
                            byte[] aby = bs.abyData;
                            long lEnd;
                            for (lEnd = bs.lLen; 0 < lEnd; lEnd--) {
                                char k = (char)aby[ele.bstrData.lStart + lEnd - 1];
                                // NULL, space, \t, \n
                                if (k != '\0' && k != ' '
                                    && k != '\t' && k != '\n') {
                                    break;
                                }
                            }

                            if (abyAdd.Length <= lEnd) {
                                // 既存データの方が長ければ何もしない
                                break;
                            }

                            byte[] abyNw = new byte[abyAdd.Length];

                            Array.Copy(abyAdd, 0, abyNw, 0,
                                abyAdd.Length - lEnd);
                            Array.Copy(aby, bs.lStart, abyNw, abyAdd.Length - lEnd,
                                lEnd);
                            ele.overwrite(abyNw, byPadding(ele.strVrActSafe));
                        } else {
                            // 強制停止と同じ
                            ele.overwrite(abyAdd, byPadding(ele.strVrActSafe));
                        }
                        break;
                    // Prepends the new bytes to the existing text without its trailing NULs, so
                    // 'AB' with 'X' gives 'XAB'. With no data view, the new bytes are written
                    // alone.
                    case ValType.ins_lt:
                    case ValType.ins_lt_or_add:
                        if (ele.bstrData != null && ele.bstrData.abyData != null) {
                            bString bs = ele.bstrData;
                            byte[] aby = bs.abyData;
                            //データ左寄せしていること前提で
                            long lEnd;
                            for (lEnd = bs.lLen; 0 < lEnd; lEnd--) {
                                char k = (char)aby[ele.bstrData.lStart
                                    + lEnd - 1];
                                if (k != '\0') {
                                    break;
                                }
                            }

                            byte[] abyNw = new byte[abyAdd.Length + lEnd];
                            Array.Copy(abyAdd, 0, abyNw, 0, abyAdd.Length);
                            Array.Copy(aby, bs.lStart, abyNw, abyAdd.Length, lEnd);
                            ele.overwrite(abyNw, byPadding(ele.strVrActSafe));
                        } else {
                            // 強制停止と同じ
                            ele.overwrite(abyAdd, byPadding(ele.strVrActSafe));
                        }

                        break;
                    // Appends the new bytes after the existing text without its trailing NULs, so
                    // 'AB' with 'X' gives 'ABX'.
                    case ValType.ins_rt:
                    case ValType.ins_rt_or_add:
                        if (ele.bstrData != null && ele.bstrData.abyData != null) {
                            bString bs = ele.bstrData;
                            byte[] aby = ele.bstrData.abyData;
                            //データ左寄せしていること前提で
                            long lEnd;
                            for (lEnd = bs.lLen; 0 < lEnd; lEnd--) {
                                char k = (char)aby[ele.bstrData.lStart + lEnd - 1];
                                if (k != '\0') {
                                    break;
                                }
                            }

                            byte[] abyNw = new byte[abyAdd.Length + lEnd];
                            Array.Copy(aby, bs.lStart, abyNw, 0, lEnd);
                            Array.Copy(abyAdd, 0, abyNw, lEnd, abyAdd.Length);
                            ele.overwrite(abyNw, byPadding(ele.strVrActSafe));
                        } else {
                            // 強制停止と同じ
                            ele.overwrite(abyAdd, byPadding(ele.strVrActSafe));
                        }
                        break;
                    // Drops trailing NULs, spaces, tabs and newlines and then appends, so 'AB '
                    // with 'X' gives 'ABX'. Here odd results are padded with 0 rather than with
                    // the VR's byte.
                    case ValType.trim_end_ins_rt:
                    case ValType.trim_end_ins_rt_or_add:
                        if (ele.bstrData != null && ele.bstrData.abyData != null) {
                            bString bs = ele.bstrData;
                            byte[] aby = ele.bstrData.abyData;
                            //データ左寄せしていること前提で
                            long lEnd;
                            for (lEnd = bs.lLen; 0 < lEnd; lEnd--) {
                                char k = (char)aby[ele.bstrData.lStart + lEnd - 1];
                                // NULL, space, \t, \n
                                if (k != '\0' && k != ' ' && k != '\t'
                                    && k != '\n') {
                                    break;
                                }
                            }
                            byte[] abyNw = new byte[abyAdd.Length + lEnd];
                            Array.Copy(aby, bs.lStart, abyNw, 0, lEnd);
                            Array.Copy(abyAdd, 0, abyNw, lEnd, abyAdd.Length);
                            ele.overwrite(abyNw, 0);
                        } else {
                            // 強制停止と同じ
                            ele.overwrite(abyAdd, byPadding(ele.strVrActSafe));
                        }
                        break;
                    // Takes iSub1 bytes from offset iSub0, so 'ABCDEF' with '1 3' gives 'BCD'. If
                    // offset plus length passes the data length, the element is emptied.
                    case ValType.substring:
                    case ValType.substring_or_add:
                        if (ele.lDataLen < iSub0 + iSub1) {
                            // メモリオーバーするか、長さ０の場合
                            abyAdd = new byte[0];
                        } else {
                            abyAdd = new byte[iSub1];
                            bString bs = ele.bstrData;
                            for (int j = 0; j < iSub1; j++) {
                                abyAdd[j] = bs.abyData[bs.lStart + iSub0 + j];
                            }
                        }
                        ele.overwrite(abyAdd, byPadding(ele.strVrActSafe));
                        break;
                    case ValType.rsubstring:
                    case ValType.rsubstring_or_add:
                        // Counts back from the end of the text without trailing NULs, so 'ABCDEF'
                        // with '3 2' gives 'DE', starting at 6 - 3. The offset must be at least
                        // the length and both must be non-negative; otherwise, or when the offset
                        // passes the start, the element is emptied.
                        if (iSub0 < 0 || iSub1 < 0 || iSub0 < iSub1) {
                            //範囲外不正アクセス
                            abyAdd = new byte[0];
                        } else {
                            abyAdd = new byte[iSub1];
                            bString bs = ele.bstrData;
                            byte[] aby = ele.bstrData.abyData;
                            long lEnd;
                            for (lEnd = bs.lLen; 0 < lEnd; lEnd--) {
                                char k = (char)aby[ele.bstrData.lStart + lEnd - 1];
                                if (k != '\0') {
                                    break;
                                }
                            }
                            if (lEnd < iSub0) {
                                // メモリオーバーするか、長さ０の場合
                                abyAdd = new byte[0];
                            } else {
                                for (int j = 0; j < iSub1; j++) {
                                    abyAdd[j] = bs.abyData[bs.lStart + lEnd - iSub0 + j];
                                }
                            }
                        }
                        ele.overwrite(abyAdd, byPadding(ele.strVrActSafe));
                        break;
                    // Reduces the text to initials: the first byte of each word, with ASCII lower
                    // case raised, and one space for each run of NUL, tab, newline or space after
                    // a word, so 'abc def' gives 'A D'. The first loop counts those transitions to
                    // size the result, and the second fills it.
                    case ValType.initial:
                    case ValType.initial_or_add:
                        if (ele.lDataLen < 1) {
                            // メモリオーバーするか、長さ０の場合
                            abyAdd = new byte[0];
                        } else {
                            bString bs = ele.bstrData;
                            byte[] aby = ele.bstrData.abyData;

                            long lJmp = 0;
                            bool isBeforeSpace = true;
                            // 頭
                            for (int j = 0; j < ele.lDataLen; j++) {
                                bool isSpecialChar = false;
                                byte k = aby[bs.lStart + j];
                                // \0,\t,\n, space
                                if (k == '\0' || 0x9 == k || 0xa == k || 0x20 == k) {
                                    isSpecialChar = true;
                                }
                                if (isBeforeSpace != isSpecialChar) {
                                    lJmp++;
                                }
                                isBeforeSpace = isSpecialChar;
                            }

                            abyAdd = new byte[lJmp];
                            lJmp = 0;
                            isBeforeSpace = true;
                            for (int j = 0; j < ele.lDataLen; j++) {
                                bool isSpecialChar = false;
                                byte k = aby[bs.lStart + j];
                                if (k == '\0' || 0x9 == k
                                    || 0xa == k || 0x20 == k) {
                                    isSpecialChar = true;
                                }
                                if (isBeforeSpace != isSpecialChar) {
                                    if (isSpecialChar) {
                                        k = 0x20;
                                    } else {
                                        if (0x61 <= k && k <= 0x7a) {
                                            // 大文字
                                            k -= 0x20;
                                        }
                                    }

                                    abyAdd[lJmp] = k;
                                    lJmp++;
                                }
                                isBeforeSpace = isSpecialChar;
                            }
                        }
                        ele.overwrite(abyAdd, byPadding(ele.strVrActSafe));
                        break;
                    // Failures of the four crypt commands are added to strError, but they do not
                    // stop the loop or change what convEle returns.
                    case ValType.encrypt:
                        if (ele.encrypt(astrRight[1], false)) {
                            this.addError(dcmFile_str.convEle_EncryptFailed + "\n"
                                + ele.strError + "\n");
                        }
                        break;
                    case ValType.decrypt:
                        if (ele.decrypt(astrRight[1], false)) {
                            this.addError(dcmFile_str.convEle_DecryptFailed + "\n"
                                + ele.strError + "\n");
                        }
                        break;
                    case ValType.encrypt_text:
                        if (ele.encrypt(astrRight[1], true)) {
                            this.addError(dcmFile_str.convEle_EncryptTextFailed + "\n"
                                + ele.strError + "\n");
                        }
                        break;
                    case ValType.decrypt_text:
                        if (ele.decrypt(astrRight[1], true)) {
                            this.addError(dcmFile_str.convEle_DecryptTextFailed + "\n"
                                + ele.strError + "\n");
                        }
                        break;
                }
            }

            return false;
        }

        /// <summary>
        /// Sets the 128-byte preamble; any other length throws. An existing preamble is replaced
        /// only when isOverwriteArg is true.
        /// </summary>
        public void set128(bString bstrArg, bool isOverwriteArg) {
            if (bstrArg == null) {
                throw new ArgumentNullException("bstrArg");
            }

            if (bstrArg.lLen != 128) {
                throw new ArgumentException(dcmFile_str.set128_bstrArgInvalid);
            }

            if (this.m_bstr128 != null && !isOverwriteArg) {
                return;
            }
            this.m_bstr128 = bstrArg;
        }

        /// <summary>
        /// Fill byte for odd-length data: 0 for UI, OB or an unknown VR, and a space for every
        /// other VR.
        /// </summary>
        byte byPadding(string strVrArg) {
            if (null == strVrArg) {
                return 0;
            }

            if ("UI" == strVrArg || "OB" == strVrArg) {
                return 0;
            }

            return 0x20;
        }

        /// <summary>
        /// Replaces the data of every top-level element with the tag, or inserts a new element in
        /// front of the first larger tag. Requires goodDicom and returns true on failure.
        /// </summary>
        public bool overWriteTag(int tag1Arg, int tag2Arg, bString bstrArg) {
            if (bstrArg == null) {
                throw new ArgumentNullException("bstrArg");
            }

            if (dcmFile.state.goodDicom != this.m_status) {
                this.addError(dcmFile_str.overWriteTag_DicomInvalid + "\n"
                    + string.Format(dcmFile_str._FILE, m_strPath) + "\n");
                return true;
            }

            this.m_lSearch = (tag1Arg << 16) | tag2Arg;
            // The text cache is cleared because cached strings may belong to data replaced here.
            this.m_dicStrByLTag = null;
            try {
                List<dcmElement> lstFoundElmnt = this.m_lstElement.FindAll(
                    this.IsSameWithSearchKey);
                if (0 < lstFoundElmnt.Count) {
                    foreach (dcmElement ele in lstFoundElmnt) {
                        ele.bstrData = bstrArg;
                    }
                } else {
                    // Index of the first element with a larger tag, or -1 when every tag is
                    // smaller; with -1 the new element is built but not inserted, and the method
                    // still returns false.
                    int iInsertPosition = this.m_lstElement.FindIndex(
                        this.IsGreaterThanSearchKey);
                    this.m_lSearch = ((8) << 16) | (0);
                    // Group 2 elements are always created explicit little-endian, whatever the
                    // data set's form and byte order are.
                    bool isBig = (2 != tag1Arg) ? this.m_isBigEndian : false;
                    dcmEleStd es = dcmEleStd.getEleStdByIGrpITagAssured(
                        tag1Arg, tag2Arg);
                    dcmEleStd.VR vr = es.vr1st;
                    int iType;
                    // Data set elements of implicit little-endian files get element type 3.
                    // Otherwise a VR that dcmEleStd.isInvalidVrType1 flags gets type 2, and any
                    // other VR gets 1.
                    if (FmtDcm.imLit == this.m_fmtDcm && 2 != tag1Arg) {
                        iType = 3;
                    } else if (dcmEleStd.isInvalidVrType1(vr)) {
                        iType = 2;
                    } else {
                        iType = 1;
                    }
                    dcmElement eleNew = new dcmElement(isBig,
                        tag1Arg, tag2Arg, iType, vr, bstrArg);
                    if (eleNew.strError != null && 0 < eleNew.strError.Length) {
                        this.addError(string.Format(dcmFile_str.NEW_ELE_FAILED,
                            "overWriteTag") + "\n" + eleNew.strError + "\n");
                        return true;
                    }

                    if (0 <= iInsertPosition) {
                        this.m_lstElement.Insert(iInsertPosition, eleNew);
                    }
                }
            } catch (Exception e) {
                this.addError(dcmFile_str.overWriteTag_Error + "\n"
                    + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                    + e.StackTrace + "\n");
                return true;
            }
            return false;
        }

        //指定のフレーム画像置換
        public bString bstrImgFromPl(plane plArg, FmtDcm fmtArg) {
            // Encodes a plane as pixel bytes in the given format: raw samples through
            // plane.bufData for uncompressed formats, FreeImage for isFi formats (J2K lossless,
            // J2K lossy, JPEG), and CharLS for isLs formats. Returns null with a message for a
            // failed conversion or a format with no branch here.
            if (plArg == null) {
                return null;
            }

            bString bstrWritten = null;
            // 必要な計算結果をキャッシュ
            // 取り出し
            if (!fmtArg.isCmp) {
                // Passes this file's byte order, planar setting, size, intercept and slope along
                // with the plane's own data type.
                bBuf bstrNo = plArg.bufData(plArg.typData, m_isBigEndian,
                    m_isSmpByPlane, m_iImgHeight, m_iImgWidth, m_dRI, m_dRS);
                if (bstrNo == null) {
                    string a = "bstrImgFromPl(): plane.bufData() returns null.";
                    if (plArg.strError != null) {
                        a += "\n" + plArg.strError;
                    }

                    this.addError(a);
                    return null;
                }

                bstrWritten = new bString(bstrNo);
            } else if (fmtArg.isFi) {
                string strError;
                FreeImageBitmap objInitPlane = plane.calcFiBmpOfPl(plArg,
                    out strError);
                if (strError != null) {
                    this.addError(strError);
                }

                if (null == objInitPlane) {
                    bstrWritten = null;
                } else if (fmtArg == FmtDcm.jp2kLess) {
                    // FreeImage saves J2K lossless only for a flag outside its rate range 1..512.
                    bstrWritten = plane.calcBstrFromFiBmp(objInitPlane,
                            FREE_IMAGE_FORMAT.FIF_J2K, FREE_IMAGE_SAVE_FLAGS.JPEG_QUALITYBAD);
                } else if (fmtArg == FmtDcm.jp2kLossy) {
                    bstrWritten = plane.calcBstrFromFiBmp(objInitPlane,
                        FREE_IMAGE_FORMAT.FIF_J2K,
                        FREE_IMAGE_SAVE_FLAGS.J2K_DEFAULT);
                } else if (fmtArg == FmtDcm.jpgEx) {
                    // JPEGはUINT16は無理で0から255
                    if (objInitPlane.ImageType == FREE_IMAGE_TYPE.FIT_UINT16) {
                        objInitPlane.ConvertType(
                            FREE_IMAGE_TYPE.FIT_BITMAP, true);
                    }

                    bstrWritten = plane.calcBstrFromFiBmp(objInitPlane,
                        FREE_IMAGE_FORMAT.FIF_JPEG, FREE_IMAGE_SAVE_FLAGS.JPEG_QUALITYGOOD);
                }

                if (bstrWritten == null) {
                    string a = "bstrImgFromPl(): plane.calcBstrFromFiBmp() returns null.";
                    this.addError(a);
                    return null;
                }
            } else if (fmtArg.isLs) {
                // 上は間違った値では生成しないことが前提
                int CorLS = (fmtArg == FmtDcm.lsLess) ? 0 : 10;

                string strErrorOut;
                byte[] bstrEnced = plane.calcAbyFromPlaneByCharLs(
                    plArg, CorLS, out strErrorOut);
                if (bstrEnced == null) {
                    string a = "bstrImgFromPl(): plane.calcAbyFromPlaneByCharLs() returns null.";
                    if (strErrorOut != null) {
                        a += "\n" + strErrorOut;
                    }

                    this.addError(a);
                    return null;
                }
                bstrWritten = new bString(new bBuf(bstrEnced), 0, bstrEnced.Length);
            }

            if (bstrWritten == null) {
                this.addError("Conversion image to this type is not supported");
                return null;
            }
            return bstrWritten;
        }

        // フレーム置換
        public bool writePlToFrame(int iFrameArg, plane plArg) {
            // Overwrites frame n of uncompressed pixel data in place. It returns true for
            // compressed data, an out-of-range frame, a plane of another width or height, pixel
            // data too short for the frame, or an original frame that cannot be decoded, and false
            // after writing. A null plane throws.
            if (this.m_fmtDcm.isCmp) {
                return true;
            }

            if (iFrameArg < 0) {
                return true;
            }
            if (this.m_iFrameCount <= iFrameArg) {
                return true;
            }

            if (plArg == null) {
                throw new ArgumentNullException("plArg");
            }

            if (plArg.iWid != this.m_iImgWidth) {
                return true;
            }
            if (plArg.iHei != this.m_iImgHeight) {
                return true;
            }

            // Frame size in bytes, e.g. 16 bits × 1 sample × 256 × 256 / 8 = 131,072.
            long lImgFrame = ((long)this.m_iBitAlloc * (long)this.m_iSamples *
                this.m_iImgWidth * this.m_iImgHeight) >> 3;
            if (this.bstrImgAll.lLen < lImgFrame * (iFrameArg + 1)) {
                //2010/01/22 version 1.1.4更新であってもエンカプスレートデータ
                //サイズがファイルデータの全サイズより小さい場合があることの対処
                return true;
            }

            // 上書きなので入力データの我起案数列の幅チェック
            plane initial = this.plImgNo(iFrameArg);
            if (initial == null) {
                return true;
            }

            // The current frame is decoded only to learn its data type, which the new bytes are
            // written in.
            bBuf bstrNo = plArg.bufData(initial.typData, this.m_isBigEndian,
                this.m_isSmpByPlane, this.m_iImgHeight, this.m_iImgWidth,
                this.m_dRI, this.m_dRS);

            DateTime dtCap = this.captureDcm();
            // The view covers exactly this frame inside the shared buffer, so the bytes change in
            // place; the buffer is captured meanwhile so it cannot be released.
            bString bstrF = new bString(this.bstrImgAll.bBufData,
                this.bstrImgAll.lStart + lImgFrame * iFrameArg, lImgFrame);

            bstrF.writeFromAby(bstrNo.abyData);

            this.releaseDcm(dtCap);

            return false;
        }

        // このメソッドで書き込んだら、disposeしても動作は変わらない
        // 編集はnest以外の場合、ネスト内etc画像を適当に加工してもよいoverwriteやaddでな
        public bool writePlToImgNo(int iNoArg, plane plArg, out string strErrOut) {
            // Writes an edited plane back as image n. Itemised pixel data: the plane is encoded in
            // the file's own format and replaces item m_lstINestIdx[n]. Multi-frame uncompressed
            // data go through writePlToFrame, which needs the same size. For a single frame, size
            // and sample tags are updated first and frame 0 is written. Compressed data without
            // items return true. On success the plane is cached for image n.
            strErrOut = null;

            bool isSucceeded = false;

            // Nested images are re-encoded with the file's own format and swapped into image
            // iNoArg's own item (m_lstINestIdx, item 0 being the offset table). The plane is
            // cached when overBstrNestAt returns false.
            if (this.isNest) {
                //DICOM初期化定時表示はないと思われる
                bString bstrImgNo = bstrImgFromPl(plArg, this.m_fmtDcm);
                if (bstrImgNo == null) {
                    strErrOut = "This type of comversion is not supported.";
                    return true;
                }
                isSucceeded = this.m_eleImg.overBstrNestAt(bstrImgNo, this.m_lstINestIdx[iNoArg]);
                if (!isSucceeded) {
                    // 次回、reflect時反映させる
                    this.m_dicPlByINo[iNoArg] = plArg;
                }

                return isSucceeded;
            }

            // NEMA系DICOM
            if (this.m_fmtDcm.isCmp) {
                return true;
            }

            // フレーム加工の場合
            if (1 < this.m_iFrameCount) {
                // エラーなので、サイズを変更するなら別の加工方法を考えること
                isSucceeded = writePlToFrame(iNoArg, plArg);
            } else {
                // 1フレームの場合変更する
                if (this.m_iImgWidth != plArg.iWid) {
                    // A single frame may change size: the new width and height are written through
                    // overWriteTag as two-byte binary values in the file's byte order.
                    this.m_iImgWidth = plArg.iWid;
                    bString bsw = new bString(sizeof(Int16));
                    bsw.writeFromInt(this.m_iImgWidth, this.m_isBigEndian);
                    this.overWriteTag(0x0028, 0x0011, bsw);
                }

                if (this.m_iImgHeight != plArg.iHei) {
                    this.m_iImgHeight = plArg.iHei;
                    bString bsw = new bString(sizeof(Int16));
                    bsw.writeFromInt(this.m_iImgHeight, this.m_isBigEndian);
                    this.overWriteTag(0x0028, 0x0010, bsw);
                }

                // Three or more samples switch the file to three samples, 'RGB ' in (0028,0004)
                // and 0 in (0028,0103); fewer than three switch only the sample count back to one.
                if (3 <= plArg.iSmp && 3 != this.m_iSamples) {
                    this.m_iSamples = 3;
                    bString bs2 = new bString(sizeof(Int16));
                    bs2.writeFromInt(3, this.m_isBigEndian);
                    this.overWriteTag(0x0028, 0x0002, bs2);

                    bString bsSpClr = new bString("RGB ");
                    this.overWriteTag(0x0028, 0x0004, bsSpClr);

                    bString bs259 = new bString(sizeof(Int16));
                    bs259.writeFromInt(0, this.m_isBigEndian);
                    this.overWriteTag(0x0028, 0x0103, bs259);
                } else if (plArg.iSmp < 3 && 1 != this.m_iSamples) {
                    this.m_iSamples = 1;
                    bString bs2 = new bString(sizeof(Int16));
                    bs2.writeFromInt(1, this.m_isBigEndian);
                    this.overWriteTag(0x0028, 0x0002, bs2);
                }

                isSucceeded = writePlToFrame(0, plArg);
            }

            if (!isSucceeded) {
                //次回、reflect時反映させる
                if (this.m_dicPlByINo == null) {
                    this.m_dicPlByINo = new Dictionary<int, plane>();
                }

                if (this.m_dicPlByINo.ContainsKey(iNoArg)) {
                    this.m_dicPlByINo[iNoArg] = plArg;
                } else {
                    this.m_dicPlByINo.Add(iNoArg, plArg);
                }
            }

            return isSucceeded;
        }

        // 全画像置換
        public bool writeAplToImgAll(plane[] aplArg, plane.TypData typArg,
            FmtDcm fmtArg) {
            // Replaces all pixel data with the given planes in the given format. The first plane
            // decides size and samples, plus intercept and slope when all planes share them.
            // Compressed formats rebuild itemised pixel data with 8-bit tags, uncompressed formats
            // write one block with bit tags from the data type. Then the planes are cached, the
            // format's explicit or implicit form is applied, and the transfer syntax UID is
            // written.
            if (aplArg == null || aplArg.Length < 1 || aplArg[0] == null) {
                throw new ArgumentNullException("plArg");
            }

            DateTime dt = this.captureDcm();

            // Intercept and slope are written as decimal text only when every plane shares them
            // and they differ from the file's values.
            if (plane.checkSameRiRs(aplArg)) {
                if (this.m_dRI != aplArg[0].dRI) {
                    this.m_dRI = aplArg[0].dRI;
                    string str = this.m_dRI.ToString();
                    int iStrLen = str.Length;
                    // Text is padded to even length, so '1.5' gets four bytes.
                    if (0 < iStrLen % 2) {
                        ++iStrLen;
                    }
                    bString bstrRI = new bString(iStrLen, str);
                    this.overWriteTag(0x0028, 0x1052, bstrRI);
                }

                if (this.m_dRS != aplArg[0].dRS) {
                    this.m_dRS = aplArg[0].dRS;
                    string str = this.m_dRS.ToString();
                    int iStrLen = str.Length;
                    if (0 < iStrLen % 2) {
                        ++iStrLen;
                    }
                    bString bstrRS = new bString(iStrLen, str);
                    this.overWriteTag(0x0028, 0x1053, bstrRS);
                }
            }
            if (3 <= aplArg[0].iSmp && 3 != this.m_iSamples) {
                this.m_iSamples = 3;
                bString bs2 = new bString(sizeof(Int16));
                bs2.writeFromInt(3, this.m_isBigEndian);
                this.overWriteTag(0x0028, 0x0002, bs2);

                bString bsSpClr = new bString("RGB ");
                this.overWriteTag(0x0028, 0x0004, bsSpClr);

                bString bs259 = new bString(sizeof(Int16));
                bs259.writeFromInt(0, this.m_isBigEndian);
                this.overWriteTag(0x0028, 0x0103, bs259);
            } else if (aplArg[0].iSmp < 3 && 1 != this.m_iSamples) {
                this.m_iSamples = 1;
                bString bs2 = new bString(sizeof(Int16));
                bs2.writeFromInt(1, this.m_isBigEndian);
                this.overWriteTag(0x0028, 0x0002, bs2);
            }

            if (this.m_iImgHeight != aplArg[0].iHei) {
                this.m_iImgHeight = aplArg[0].iHei;
                bString bsw = new bString(sizeof(Int16));
                bsw.writeFromInt(this.m_iImgHeight, this.m_isBigEndian);
                this.overWriteTag(0x0028, 0x0010, bsw);
            }

            if (this.m_iImgWidth != aplArg[0].iWid) {
                this.m_iImgWidth = aplArg[0].iWid;
                bString bsw = new bString(sizeof(Int16));
                bsw.writeFromInt(this.m_iImgWidth, this.m_isBigEndian);
                this.overWriteTag(0x0028, 0x0011, bsw);
            }

            if (fmtArg.isCmp) {
                if (this.m_iBitAlloc != 8) {
                    this.m_iBitAlloc = 8;
                    bString bsw = new bString(sizeof(UInt16));
                    bsw.writeFromInt(this.m_iBitAlloc, this.m_isBigEndian);
                    this.overWriteTag(0x0028, 0x0100, bsw);
                }
                if (this.m_iBitStored != 8) {
                    this.m_iBitStored = 8;
                    bString bsw = new bString(sizeof(UInt16));
                    bsw = new bString(sizeof(UInt16));
                    bsw.writeFromInt(this.m_iBitStored, this.m_isBigEndian);
                    this.overWriteTag(0x0028, 0x0101, bsw);
                }
                if (this.m_iBitHigh != 7) {
                    this.m_iBitHigh = 7;
                    bString bsw = new bString(sizeof(UInt16));
                    bsw.writeFromInt(m_iBitHigh, this.m_isBigEndian);
                    this.overWriteTag(0x0028, 0x0102, bsw);
                }

                // The pixel element's type number moves 1/2 to 5 and 3 to 7 here, and back 5/6 to
                // 1 and 7/8 to 3 in the uncompressed branch; what the numbers mean lies in
                // dcmElement.
                if (1 == this.m_eleImg.iType || 2 == this.m_eleImg.iType) {
                    this.m_eleImg.iType = 5;
                } else if (3 == this.m_eleImg.iType) {
                    this.m_eleImg.iType = 7;
                }

                this.m_eleImg.clearNest();
                // エンカプスレートデータ総数１個のデータ数４バイト+
                // 内容４バイトのオフセット数 
                bBuf bstrOfst = new bBuf(4 * aplArg.Length);
                long isSumLen = 0;
                this.m_eleImg.addBstrNest(new bString(bstrOfst));
                for (int i = 0; i < aplArg.Length; i++) {
                    plane pl = aplArg[i];
                    // plane takes responsibility to validate pl.typData

                    bString bstrNoEnc = this.bstrImgFromPl(pl, fmtArg);
                    if (bstrNoEnc == null) {
                        this.addError("Conversion image to this type is not supported");
                        return true;
                    }

                    this.m_eleImg.addBstrNest(bstrNoEnc);
                    // Each offset is the sum of the earlier frames' lengths plus 8 bytes of item
                    // header each, so frames of 100 and 200 bytes get offsets 0 and 108.
                    bString bstrOfstW = new bString(
                        bstrOfst, 4 * i, 4);
                    bstrOfstW.writeFromLong(isSumLen, fmtArg.isBig);
                    isSumLen += bstrNoEnc.lLen + 8;
                }
            } else {
                // 非エンカプスレートデータあるいは、タグを生データに変更する場合のみ
                // 画像の深さを計算
                int iDep = plane.iDepByTyp(typArg);
                // 非エンカプスレート場合しか、深さ変更できない
                if (this.m_iBitAlloc != 8 * iDep) {
                    // Bits allocated and bits stored become 8 × depth and the high bit one less,
                    // so depth 2 gives 16, 16 and 15.
                    this.m_iBitAlloc = 8 * iDep;
                    bString bsw = new bString(sizeof(UInt16));
                    bsw.writeFromInt(this.m_iBitAlloc, this.m_isBigEndian);
                    this.overWriteTag(0x0028, 0x0100, bsw);
                }
                if (this.m_iBitStored != 8 * iDep) {
                    this.m_iBitStored = 8 * iDep;
                    bString bsw = new bString(sizeof(UInt16));
                    bsw = new bString(sizeof(UInt16));
                    bsw.writeFromInt(this.m_iBitStored, this.m_isBigEndian);
                    this.overWriteTag(0x0028, 0x0101, bsw);
                }
                if (this.m_iBitHigh != 8 * iDep - 1) {
                    this.m_iBitHigh = 8 * iDep - 1;
                    bString bsw = new bString(sizeof(UInt16));
                    bsw.writeFromInt(this.m_iBitHigh, this.m_isBigEndian);
                    this.overWriteTag(0x0028, 0x0102, bsw);
                }

                // フレーム数は書いてる(赤道)かもしれないので強制的に整形して書き込む
                string str = this.m_iFrameCount.ToString();
                // The frame count is rewritten from m_iFrameCount as text padded to even length.
                int iStrLen = str.Length;
                bString bs = new bString(iStrLen + iStrLen % 2, str);
                overWriteTag(0x0028, 0x0008, bs);

                // 強制的にフラグメンテーション等問題有りのピクセルデータが書き込むか
                // 決定している場合
                long lEleDataLen = ((long)m_iBitAlloc * (long)m_iSamples *
                    m_iImgWidth * m_iImgHeight) >> 3;

                // All frames use the first plane's data type and sit back to back, frame i at i ×
                // frame size.
                plane.TypData typ = aplArg[0].typData;
                bString bstrNo = new bString(lEleDataLen * aplArg.Length);
                for (int i = 0; i < aplArg.Length; i++) {
                    plane pl = aplArg[i];

                    // plane takes responsibility to validate pl.typData
                    bool isBig = (pl.iDepth <= 2) && fmtArg.isBig;
                    // Big-endian output is used only for planes of one or two bytes per sample and
                    // only for big-endian formats.
                    bBuf bstrNoSl = pl.bufData(typ, isBig, this.m_isSmpByPlane,
                        this.m_iImgHeight, this.m_iImgWidth, this.m_dRI, this.m_dRS);

                    // オフセットを計算して
                    bString bstrNoW = new bString(bstrNo.bBufData,
                        lEleDataLen * i, lEleDataLen);
                    bstrNoW.writeFromAby(bstrNoSl.abyData);
                }
                if (5 == m_eleImg.iType || 6 == m_eleImg.iType) {
                    this.m_eleImg.iType = 1;
                } else if (7 == m_eleImg.iType || 8 == m_eleImg.iType) {
                    this.m_eleImg.iType = 3;
                }
                this.m_eleImg.bstrData = bstrNo;
                // OW when the first plane has two bytes per sample, otherwise OB.
                this.m_eleImg.vr = ((2 == aplArg[0].iDepth) ?
                    dcmEleStd.VR.OW : dcmEleStd.VR.OB);
            }

            // The given planes become the decoded cache for images 0 to N - 1, so reads return
            // them without decoding the new bytes.
            if (this.m_dicPlByINo == null) {
                this.m_dicPlByINo = new Dictionary<int, plane>();
            }
            for (int i = 0; i < aplArg.Length; i++) {
                plane pl = aplArg[i];
                if (this.m_dicPlByINo.ContainsKey(i)) {
                    this.m_dicPlByINo[i] = pl;
                } else {
                    this.m_dicPlByINo.Add(i, pl);
                }
            }

            // Every data set element, those added above included, takes fmtArg's explicit or
            // implicit form.
            if (this.setExIm(FmtDcm.imLit != fmtArg)) {
                return true;
            }

            // (0002,0010) receives the format's UID, padded to even length.
            string strUid = fmtArg.strUid;
            int iStrLenUid = strUid.Length;
            bString bstrUid = new bString(iStrLenUid + iStrLenUid % 2, strUid);
            if (this.overWriteTag(0x0002, 0x0010, bstrUid)) {
                this.addError(dcmFile_str.convEndian_strEndianWriteFailed +
                    "\n" + string.Format(
                    dcmFile_str._FILE, this.m_strPath));
                return true;
            }

            this.m_fmtDcm = fmtArg;
            this.releaseDcm(dt);

            return false;
        }

        // DICOMファイル出力
        public bool saveOrgFile(string strFileArg) {
            // Writes the buffer exactly as it is in memory, not the element list: element edits do
            // not appear in the output, but in-place pixel writes and byte swaps do.
            if (strFileArg == null) {
                throw new ArgumentNullException("strFileArg");
            }

            if (this.reloadDcm()) {
                return true;
            }

            FileStream fs;
            try {
                fs = new FileStream(strFileArg, FileMode.Create,
                    FileAccess.Write, FileShare.None);
            } catch (Exception e) {
                this.addError(dcmFile_str.saveFile_FileOpenError + "\n"
                    + string.Format(dcmFile_str._FILE, strFileArg) + "\n"
                    + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                    + e.StackTrace + "\n");
                return true;
            }

            this.m_bstrBuf.readToFileStream(fs);
            fs.Flush();
            fs.Close();
            fs.Dispose();

            return false;
        }

        /// <summary>
        /// Writes the element list as a new file and requires goodDicom. A (0002,0000) element is
        /// added at the front if missing, group lengths are recomputed, and then the preamble and
        /// marker (when a preamble is held) and the elements are streamed out. Returns true on
        /// failure.
        /// </summary>
        public bool saveFile(string strFileArg) {
            if (strFileArg == null) {
                throw new ArgumentNullException("strFileArg");
            }

            if (dcmFile.state.goodDicom != this.m_status
                || null == this.m_lstElement) {
                this.addError(dcmFile_str.saveFile_DicomInvalid + "\n"
                    + string.Format(dcmFile_str._FILE1, this.strPath) + "\n"
                    + string.Format(dcmFile_str._FILE2, strFileArg) + "\n");
                return true;
            }

            if (this.reloadDcm()) {
                return true;
            }

            // A zero-valued four-byte UL group length of type 2, little-endian; correctGroup fills
            // in its value.
            if (m_lstElement[0].lTag != 0x00020000) {
                m_lstElement.Insert(0, new dcmElement(false, 2, 0,
                    2, dcmEleStd.VR.UL, new bString(4)));
            }

            // Group lengths must be recomputed before writing, because edits and inserts change
            // element sizes.
            this.correctGroup();

            FileStream fs;
            try {
                fs = new FileStream(strFileArg, FileMode.Create,
                    FileAccess.Write, FileShare.None);
            } catch (Exception e) {
                this.addError(dcmFile_str.saveFile_FileOpenError + "\n"
                    + string.Format(dcmFile_str._FILE, strFileArg) + "\n"
                    + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                    + e.StackTrace + "\n");
                return true;
            }

            // Only files with a preamble get the 128 bytes and the four-byte marker before the
            // elements.
            if (this.m_bstr128 != null) {
                if (this.m_bstr128.readToFileStream(fs)) {
                    this.addError(dcmFile_str.saveFile_128Failed + "\n"
                        + this.m_bstr128.strError);
                    return true;
                }

                byte[] aby = { 68, 73, 67, 77 };
                fs.Write(aby, 0, 4);
            }

            if (dcmElement.convLstEleToStrm(this.m_lstElement,
                fs, ref this.m_strError)) {
                fs.Close();
                fs.Dispose();
                return true;
            }

            fs.Close();

            return false;
        }

        // ファイル出力(グループ数)
        private void correctGroup() {
            // Sets each group's length element, element 0000 at the start of the group, to the
            // full length of the group's following elements, so lengths 26, 14 and 30 give 70. A
            // group that does not start with a length element is left alone. A group's value is
            // written when the next group begins.
            dcmElement tmp = null;

            int iGrpWas = 0;
            long lLen = 0;
            for (int i = 0; i < m_lstElement.Count; i++) {
                if (iGrpWas == m_lstElement[i].iTag1) {
                    lLen += m_lstElement[i].lFullLen;
                } else {
                    if (tmp != null) {
                        bString bs = new bString(4);
                        bs.writeFromInt((int)lLen, tmp.isBig);
                        tmp.bstrData = bs;
                    }

                    iGrpWas = m_lstElement[i].iTag1;
                    lLen = 0;
                    tmp = null;
                    if (m_lstElement[i].iTag2 == 0) {
                        tmp = m_lstElement[i];
                    }
                }
            }
        }

        /// <summary>
        /// Writes a text dump: the preamble in escaped form followed by the marker, or a note that
        /// there is none; each element's own dump; and the accumulated errors with CRLF line ends.
        /// Returns true if any element failed to dump or an exception occurred.
        /// </summary>
        public bool swHeader(StringWriter swArg) {
            if (swArg == null) {
                throw new ArgumentNullException("swArg");
            }
            bool isErr = false;

            if (dcmFile.state.goodDicom != this.m_status
                && dcmFile.state.badDicom != this.m_status) {
                this.addError(dcmFile_str.swHeader_DicomInvalid + "\n"
                    + string.Format(dcmFile_str._FILE, m_strPath) + "\n");
                return true;
            }

            if (this.reloadDcm()) {
                return true;
            }

            try {
                if (this.m_bstr128 != null) {
                    swArg.WriteLine(dcmFile_str.swHeader_128Begin);
                    swArg.WriteLine(this.m_bstr128.toStringEsc());
                    swArg.WriteLine(dcmFile_str.swHeader_128End);
                    swArg.WriteLine("DICM");
                } else {
                    swArg.WriteLine(dcmFile_str.swHeader_Supressed);
                }

                swArg.WriteLine(dcmFile_str.swHeader_EleBegin);
                int i;
                for (i = 0; i < this.m_lstElement.Count; i++) {
                    if (this.m_lstElement[i].swHeader(swArg)) {
                        this.addError(dcmFile_str.swHeader_EleFailed + "\n"
                            + this.m_lstElement[i].strError + "\n");
                        isErr = true;
                    }
                }

                swArg.WriteLine(dcmFile_str.swHeader_EleEnd);

                if (this.m_strError != null) {
                    swArg.WriteLine(dcmFile_str.swHeader_ErrBegin);
                    swArg.WriteLine(this.m_strError.Replace("\n", "\r\n"));
                    swArg.WriteLine(dcmFile_str.swHeader_ErrEnd);
                }
            } catch (Exception e) {
                this.addError(dcmFile_str.swHeader_Error + "\n"
                    + string.Format(dcmFile_str._EX_MSG, e.Message) + "\n"
                    + e.StackTrace + "\n");
                return true;
            }

            return isErr;
        }

        #region プレーン計算メソッド
        // エンディアン・浮動小数点数・(OW/OB)考慮、
        // シフト処理だけなので、工夫してポインターに置き換える高速処理も可能。
        //現在の実装JPEGロスレスではOBでも、ビックエンディアンの時が有る不思議。
        //さらに、ハードのエンディアンとOW部分のつじつまには注意しないといけない。
        // エンディアンの反対を指定しているかどうかの確認も台無しになる。
        private plane calcBstrImgToPlane(bString bstrArg) {
            // Unpacks uncompressed pixel bytes into a plane. Each sample takes m_iBitAlloc bits
            // starting at bit m_iBitAlloc × index. Its bytes are joined, shifted so the first bit
            // lands at bit 0, masked to the high bit, shifted down by the low bit and
            // sign-extended for signed data. Returns null with a message when the data are shorter
            // than one frame.
            if (bstrArg == null) {
                return null;
            }
            if (bstrArg.lLen < this.m_iBitAlloc * this.m_iSamples * this.m_iImgWidth
                * this.m_iImgHeight >> 3) {
                this.addError(dcmFile_str.calcBstrImgToIntArray_LenTooShort + "\n"
                    + string.Format(dcmFile_str._FILE, this.m_strPath) + "\n");
                return null;
            }

            byte[] aby = bstrArg.abyData;
            long ofsF = bstrArg.lStart;
            // XOR 1 on a byte index swaps the bytes of each 16-bit word (0 with 1, 2 with 3); it
            // is used only for big-endian OW data.
            int iXor = ((!this.m_isBigEndian || !this.m_isImgOw) ? 0 : 1);

            // 下位詰めてクリア
            long lBd = (1L << (1 + this.m_iBitHigh)) - 1;
            // ２の補数用の基点
            long lOfsSg = 1L << (this.m_iBitStored - 1);
            // 2の補数係数
            long ofsS = -1L << this.m_iBitStored;

            // lBd keeps bits 0 up to the high bit, lOfsSg is the sign bit of the stored value and
            // ofsS the bits above it. With 12 bits stored, the sign bit is 0x800 and a set sign
            // bit ORs in -1 << 12.
            plane ret = new plane(this.m_isSigned, this.m_iDepth, this.m_iImgHeight,
                this.m_iImgWidth, this.m_iImgWidth, this.m_iSamples,
                this.m_dRS, this.m_dRI);
            long lVal;
            // Planar layout: all of sample 0, then all of sample 1, each stored row by row.
            if (this.m_isSmpByPlane) {
                for (int s = 0; s < this.m_iSamples; s++) {
                    for (int h = 0; h < this.m_iImgHeight; h++) {
                        for (int w = 0; w < this.m_iImgWidth; w++) {
                            // Index in planar order: sample s, row h, column w of a 512 × 512
                            // image is s × 262,144 + h × 512 + w.
                            long lP = w + h * this.m_iImgWidth +
                                s * this.m_iImgWidth * this.m_iImgHeight;
                            // 先頭、最終バイナリ機番号、ビット移動数計算  
                            long lBInB = this.m_iBitAlloc * lP;
                            // First byte and bit offset of the sample. With 12 bits allocated,
                            // index 1 covers bits 12–23, giving first byte 1, offset 4 and last
                            // byte 2 with all eight of its bits used.
                            long l1stB = lBInB >> 3;
                            long lBFtB = lBInB & 7;
                            long l1stMd = this.m_iBitAlloc * (lP + 1) - 1;
                            long lEndMd = l1stMd >> 3;
                            long lMdFt = l1stMd & 7;
                            // 最終バイトクリア
                            long lMdBt = (1L << (int)(lMdFt + 1)) - 1;
                            // 値を連結していく、ビッグとアリトルの入れ替え位置はxorで解決
                            lVal = (aby[ofsF + (lEndMd ^ iXor)] & lMdBt);
                            // The last byte is masked to the sample's bits and the earlier bytes
                            // are shifted in beneath it, so a higher address ends up in the higher
                            // bits.
                            for (long l = lEndMd - 1; l1stB <= l; l--) {
                                lVal = (lVal << 8) | aby[ofsF + (l ^ iXor)];
                            }
                            // 必要部分を下位に移動する
                            lVal = lVal >> (int)lBFtB;
                            // 不要部分クリア
                            lVal = lVal & lBd;
                            lVal >>= this.m_iBitLow;
                            // 必要なら符号反転
                            if (this.m_isSigned
                                && (0 != (lVal & lOfsSg))) {
                                // Signed example: 12 bits stored, high bit 11, bytes FF 0F give
                                // 0x0FFF; the sign bit is set, so ORing in -1 << 12 yields -1.
                                lVal = lVal | ofsS;
                            }

                            ret.setVal(lVal, h, w, s);
                        }
                    }
                }
            } else {
                // Interleaved layout: all samples of one pixel sit together.
                for (int h = 0; h < this.m_iImgHeight; h++) {
                    for (int w = 0; w < this.m_iImgWidth; w++) {
                        for (int s = 0; s < this.m_iSamples; s++) {
                            // Interleaved index: with three samples, pixel 1 of row 0, sample 2 is
                            // 3 × 1 + 2 = 5.
                            long lP = this.m_iSamples * (w + h * this.m_iImgWidth) + s;
                            // 先頭、最終バイナリ機番号、ビット移動数計算  
                            long lBInB = this.m_iBitAlloc * (lP);
                            long lTop = lBInB >> 3;
                            long lBBs = lBInB & 0x07;
                            long lLBi = this.m_iBitAlloc * (lP + 1) - 1;
                            long lEnd = lLBi >> 3;
                            long lBLs = lLBi & 0x07;
                            // 最終バイトクリア
                            long lBAl = (1L << ((int)lBLs + 1)) - 1;
                            // 値を連結していく、ビッグとアリトルの入れ替え位置はxorで解決
                            lVal = (aby[ofsF + (lEnd ^ iXor)] & lBAl);
                            for (long l = lEnd - 1; lTop <= l; l--) {
                                lVal = (lVal << 8)
                                    | aby[ofsF + (l ^ iXor)];
                            }
                            // 必要部分を下位に移動する
                            lVal = lVal >> (int)lBBs;
                            // 不要部分クリア
                            lVal = lVal & lBd;
                            lVal >>= this.m_iBitLow;
                            // 必要なら符号反転
                            if (this.m_isSigned
                                && (0 != (lVal & lOfsSg))) {
                                lVal = lVal | ofsS;
                            }

                            ret.setVal(lVal, h, w, s);
                        }
                    }
                }
            }

            return ret;
        }
        #endregion

        #region 実験やデバグのために作られたメソッド
        // WINDOWS関連だし追加実装ものは必要に応じて別dllに記述やUIにいれるほうがよい
        // WindowsXP･Vista mpegファイル対象 == jpeg + mpg
        public bool openTmpDir(Form frmArg) {
            // Opens the cache folder through Process.Start; an exception is shown with
            // Share.errMsgBox and returns true.
            try {
                Process.Start(this.m_strImgCacheDir);
            } catch (Exception e) {
                Share.errMsgBox(frmArg, e);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes the bytes of each image to a file named after image 0's cache path with '.mpeg'
        /// appended. Any exception is shown to the user and returns true.
        /// </summary>
        public bool createMpg(Form frmArg) {
            try {
                for (int i = 0; i < iImgNoCount; i++) {
                    bString bs = bstrImgNo(i);
                    if (bs != null) {
                        string str = strImgCachePath(0) + ".mpeg";
                        FileStream fs = new FileStream(str,
                            FileMode.Create, FileAccess.Write);
                        fs.Write(bs.abyData, (int)bs.lStart, (int)bs.lLen);
                        fs.Flush();
                        fs.Close();
                        fs.Dispose();
                        fs = null;
                    }
                }
            } catch (Exception e) {
                Share.errMsgBox(frmArg, e);
                return true;
            }

            return false;
        }

        // WindowsXP･Vista WMV HD１枚 == jpeg2000
        public bool createEncap(Form frmArg) {
            // Exports an encapsulated document into the cache folder. (0042,0012) gives the MIME
            // type, which ExtByMime turns into an extension, and (0042,0011) holds the data: it is
            // written as one file when it has no items, or as one file per item named after that
            // item's cache path. Returns true when that element is absent or writing throws.
            try {
                string strExt = "";
                dcmElement cf = this.findOneEleOfTag(0x0042, 0x0012);
                if (cf != null) {
                    string strMimeType = cf.getStrData(false);
                    if (strMimeType != null) {
                        strMimeType = strMimeType.Trim();
                    }
                    strExt = ExtByMime.strExtByMime(strMimeType);
                    if (strExt == null || strExt.Length < 1) {
                        strExt = "";
                    } else {
                        strExt = "." + strExt;
                    }
                }

                dcmElement cfc = this.findOneEleOfTag(0x0042, 0x0011);
                if (cfc == null) {
                    return true;
                }
                int iNestC = cfc.iCount;

                if (iNestC == 0) {
                    bString bstr = cfc.bstrData;
                    string strFilePath = m_strImgCacheDir + "\\" +
                        this.strFile + strExt;
                    FileStream fs = new FileStream(strFilePath,
                        FileMode.Create, FileAccess.Write);
                    fs.Write(bstr.abyData, (int)bstr.lStart, (int)bstr.lLen);
                    fs.Flush();
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                } else {
                    for (int iNestI = 0; iNestI < iNestC; iNestI++) {
                        bString bstrNest = cfc.bstrNestData(iNestI);
                        string strFilePath = this.strImgCachePath(iNestI)
                            + strExt;
                        FileStream fs = new FileStream(strFilePath, FileMode.Create,
                            FileAccess.Write);
                        fs.Write(bstrNest.abyData, (int)bstrNest.lStart,
                            (int)bstrNest.lLen);
                        fs.Flush();
                        fs.Close();
                        fs.Dispose();
                        fs = null;
                    }
                }
            } catch (Exception e) {
                Share.errMsgBox(frmArg, e);
                return true;
            }

            return false;
        }
        #endregion
    }
}
