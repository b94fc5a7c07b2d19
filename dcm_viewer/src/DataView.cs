/*
 * Holds one viewer window's display state and its logging. The update and set methods store new
 * values and raise the matching isNew flag; some also push slice indices or filter settings into
 * the FormView. Each open method records the source and path and then calls open, which reuses a
 * matching window or builds a new FormView. The log methods write tab-separated lines, and setAll
 * reads back the arguments of a logAll line.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using coor;
using dcm_lib;

namespace dcm_viewer
{
    /// <summary>
    /// ビュー１つ分の表示状態です．FormView が描画に使い，変更は記録中のログに書きます．
    /// </summary>
    public class DataView
    {
        public enum Source { folder, files, raw, img }

        /// <summary>ログ行の動作種別 (log... の名前)．old... は出力元にフォルダパスを書いた旧形式です．</summary>
        public enum Cmd { invalid, oldLogAll, oldShown, open, all, close, wndAll, wndAct, wndPt, wndWs, wndSz, fileByStrNameAndINo, wlww, inv, spin, mirror, filter, imgPt, imgMag2, imgPtMag2 }

        /// <summary>
        /// Starts at 1× magnification and 1 pixel per mm, with the image at (0,0). frmView stays
        /// null until assigned, and updateFileInf, setFileByIdx, setFilter and setAll all go
        /// through it.
        /// </summary>
        public DataView(FormMdi frmMdiArg)
        {
            frmMdi = frmMdiArg;
            wlww = new Wlww();
            wlwwFu = new Wlww();
            pt2dImg = new Pt2d(0, 0);
            dMagX = dMagY = dPpmX = dPpmY = 1.0;
        }

        /// <summary>
        /// Matches enum names exactly and case-sensitively: "wlww" gives Cmd.wlww, while "WLWW", a
        /// number such as "3" or an unknown word gives invalid.
        /// </summary>
        public static Cmd getCmdByString(string strArg)
        {
            return Enum.IsDefined(typeof(Cmd), strArg) ? (Cmd)Enum.Parse(typeof(Cmd), strArg) : Cmd.invalid;
        }

        #region 状態
        public FormMdi frmMdi { get; private set; }
        public FormView frmView { get; set; }
        /// <summary>ビューが開いている間 true (閉じたビューはログを書きません)</summary>
        public bool isReal { get; set; }

        public Source src { get; private set; }
        public string strDirPath { get; private set; }
        /// <summary>
        /// Trailing separators are trimmed first, so C:\data\ct\ gives ct; strDirPath must already
        /// be set.
        /// </summary>
        public string strDirShort { get { return Path.GetFileName(strDirPath.TrimEnd('\\', '/')); } }
        /// <summary>表示中 (開くときは最初に読む) ファイルの名前</summary>
        public string strFileName { get; private set; }
        public string[] astrFilePath { get; private set; }
        /// <summary>
        /// Set only by setOpenRaw, with the path made absolute.
        /// </summary>
        public RawParam rawParam { get; private set; }
        public string strRawPath { get; private set; }
        public RawParam imgParam { get; private set; }
        public string strImgPath { get; private set; }

        /// <summary>
        /// Row and column of the shown slice, set by updateFileInf(int, int); setAll can also set
        /// the column directly.
        /// </summary>
        public int iIdxAll { get; private set; }
        public int iIdxCol { get; private set; }
        public int iNo { get; private set; }

        public Wlww wlww { get; private set; }
        public bool isInv { get; private set; }
        public Wlww wlwwFu { get; private set; }
        public bool isInvFu { get; private set; }
        /// <summary>90度単位の回転数</summary>
        public int iSpin { get; private set; }
        public bool isMirror { get; private set; }

        /// <summary>画像左上の表示位置</summary>
        public Pt2d pt2dImg { get; private set; }
        public Point ptImg { get { return pt2dImg.pt; } }
        /// <summary>画素あたりの表示倍率</summary>
        public double dMagX { get; private set; }
        public double dMagY { get; private set; }
        /// <summary>mm あたりの表示画素数</summary>
        public double dPpmX { get; private set; }
        public double dPpmY { get; private set; }
        /// <summary>
        /// Fixed-point form, ×256 and rounded: dMagX 1.5 gives 384. setAll divides by 256 to get
        /// the factor back.
        /// </summary>
        public int iMag256X { get { return (int)Math.Round(dMagX * 256); } }
        public int iMag256Y { get { return (int)Math.Round(dMagY * 256); } }
        public int iPpm256X { get { return (int)Math.Round(dPpmX * 256); } }
        public int iPpm256Y { get { return (int)Math.Round(dPpmY * 256); } }

        public bool isFilter { get; private set; }
        public FormFilter.FilterMode modeFilter { get; private set; }
        public bool isFilterMm { get; private set; }
        public double dLength { get; private set; }
        public double dSharp { get; private set; }

        // 描画で反映してログに書くまで立っている印
        public bool isNewFile { get; set; }
        public bool isNewWlww { get; set; }
        public bool isNewInv { get; set; }
        public bool isNewWlwwFu { get; set; }
        public bool isNewInvFu { get; set; }
        public bool isNewSpin { get; set; }
        public bool isNewMirror { get; set; }
        public bool isNewFilter { get; set; }
        public bool isNewImgPt { get; set; }
        public bool isNewImgMag { get; set; }
        public bool isNewCross { get; set; }
        #endregion

        #region 変更
        /// <summary>
        /// Each setter stores the value and raises its flag even when the value is unchanged;
        /// nothing in this class clears a flag.
        /// </summary>
        public void updateWlww(Wlww wlwwArg) { wlww = wlwwArg; isNewWlww = true; }
        public void updateInv(bool isInvArg) { isInv = isInvArg; isNewInv = true; }
        public void updateWlwwFu(Wlww wlwwArg) { wlwwFu = wlwwArg; isNewWlwwFu = true; }
        public void updateInvFu(bool isInvArg) { isInvFu = isInvArg; isNewInvFu = true; }
        public void updateSpin(int iSpinArg) { iSpin = iSpinArg; isNewSpin = true; }
        public void updateMirror(bool isMirrorArg) { isMirror = isMirrorArg; isNewMirror = true; }
        public void updateImgPt(Pt2d pt2dArg) { pt2dImg = pt2dArg; isNewImgPt = true; }
        public void updatePt(Pt2d pt2dArg) { updateImgPt(pt2dArg); }

        public void updateMagPpm(double dMagXArg, double dMagYArg, double dPpmXArg, double dPpmYArg)
        {
            dMagX = dMagXArg;
            dMagY = dMagYArg;
            dPpmX = dPpmXArg;
            dPpmY = dPpmYArg;
            // One flag covers both magnification and pixels per mm.
            isNewImgMag = true;
        }

        /// <summary>表示中のスライスのファイル名とフレーム番号</summary>
        public void updateFileInf(double dSliceLocArg, string strFileArg, int iNoArg)
        {
            // Only records the name and frame number; it raises no flag and does not touch
            // frmView.
            strFileName = strFileArg;
            iNo = iNoArg;
        }

        /// <summary>表示中のスライスの行と列．DirDcm にも今のスライスとして渡します．</summary>
        public void updateFileInf(int iIdxAllArg, int iIdxColArg)
        {
            // Arguments are (all, column), the reverse order of setFileByIdx.
            iIdxAll = iIdxAllArg;
            iIdxCol = iIdxColArg;
            frmView.iIdxAllOfDd = iIdxAllArg;
            frmView.iIdxColOfDd = iIdxColArg;
        }

        /// <summary>列 iIdxColArg，行 iIdxAllArg のスライスに移ります．</summary>
        public void setFileByIdx(int iIdxColArg, int iIdxAllArg)
        {
            // Indices are stored before sliceChanged, so the view works on the new slice with
            // isNewFile already raised.
            updateFileInf(iIdxAllArg, iIdxColArg);
            isNewFile = true;
            frmView.sliceChanged();
        }

        /// <summary>フィルタの設定．DirDcm にもスラブの作り方として渡します．</summary>
        public void setFilter(bool isNewArg, bool isFilterArg, FormFilter.FilterMode modeArg, bool isMmArg, double dLenArg, double dSharpArg)
        {
            isFilter = isFilterArg;
            modeFilter = modeArg;
            isFilterMm = isMmArg;
            dLength = dLenArg;
            dSharp = dSharpArg;
            // isNewArg false stores the settings without marking them for drawing and logging;
            // open passes true.
            isNewFilter = isNewArg;
            frmView.isFilter = isFilterArg;
            // 平面 (Plane...) のフィルタは他のスライスを使いません
            frmView.isSlabOfDd = !modeArg.ToString().StartsWith("Plane");
            frmView.isMmOfDd = isMmArg;
            frmView.dLenOfDd = dLenArg;
        }
        #endregion

        #region 開く
        /// <summary>フォルダーを開きます．同じフォルダーのビューがあるか開けなければ true．</summary>
        public bool setOpen(string strDirArg, string strFileArg)
        {
            // Source and path are set before open because its duplicate check compares them with
            // every open view.
            src = Source.folder;
            strDirPath = strDirArg;
            strFileName = strFileArg;
            return open(true);
        }

        /// <summary>フォルダー内の選んだファイル (フルパス) を開きます．</summary>
        public bool setOpenFile(string strDirArg, string[] astrFileArg)
        {
            src = Source.files;
            strDirPath = strDirArg;
            astrFilePath = astrFileArg;
            return open(true);
        }

        /// <summary>RAW ボリュームを開きます．</summary>
        public bool setOpenRaw(string strDirArg, string strFileArg, RawParam rawParamArg)
        {
            src = Source.raw;
            // The path is made absolute so the same file reached by different relative paths is
            // found as already open.
            strRawPath = Path.GetFullPath(strFileArg);
            strDirPath = misc.MyPath.strPathDirFromFile(strRawPath);
            rawParam = rawParamArg;
            return open(true);
        }

        /// <summary>画像ファイル (BMP, PNG ...) を開きます．</summary>
        public bool setOpenImg(string strFileArg)
        {
            src = Source.img;
            strImgPath = Path.GetFullPath(strFileArg);
            strDirPath = misc.MyPath.strPathDirFromFile(strImgPath);
            return open(true);
        }

        /// <summary>
        /// logAll (キャプチャ) の１行の状態でフォルダーを開きます: フォルダー, ファイル, WL/WW, 反転, 回転, 鏡像,
        /// 画像位置, 倍率×256, ウィンドウ位置, 大きさ, 状態, アクティブ, [フィルタ, 種類, 長さ, 列, フレーム番号]
        /// </summary>
        public bool setAll(string strLineArg)
        {
            // Fields 0–5 are set before open so the new view starts with them. Fields up to 11 are
            // required; 12–14 are read only when at least 15 fields exist, and 15–16 only when at
            // least 17 exist.
            string[] astr = strLineArg.Split('\t');
            src = Source.folder;
            strDirPath = astr[0];
            strFileName = astr[1];
            wlww = new Wlww(astr[2]);
            isInv = bool.Parse(astr[3]);
            iSpin = int.Parse(astr[4]);
            isMirror = bool.Parse(astr[5]);
            if (open(false, astr)) return true;
            if (17 <= astr.Length)
            {
                iIdxCol = int.Parse(astr[15]);
                // The column is set first, and then the slice is chosen by the file name and frame
                // number in fields 1 and 16.
                frmView.changeSliceIdxByStrNameAndINo(false, astr[1], int.Parse(astr[16]));
            }
            // Field 7 is the ×256 magnification, applied to both axes: "384" gives 1.5.
            double dMag = int.Parse(astr[7]) / 256.0;
            frmView.changeImgPtMag(new Pt2d(ptParse(astr[6])), dMag, dMag, false, false);
            if (bool.Parse(astr[11])) frmView.Activate();
            return false;
        }

        private bool open(bool isCleanStartArg, string[] astrAllArg = null)
        {
            // A folder or file-list source matches any open view of the same folder. An image or
            // RAW source also needs the same image and RAW paths, so two images in one folder open
            // separate views.
            foreach (FormView fv in frmMdi.aFv)
            {
                if (fv != null && fv.strDirPath == strDirPath && (src == Source.folder || src == Source.files ||
                    (fv.dv.strImgPath == strImgPath && fv.dv.strRawPath == strRawPath)))
                {
                    // 開いている画像・RAW ファイルはそのビューを前に出して成功とする
                    if (src == Source.img || src == Source.raw) { fv.Activate(); return false; }
                    return true;
                }
            }
            FormView fvNew = new FormView(this);
            if (astrAllArg != null)
            {
                // Window position, size and state come from fields 8–10 only when this setting is
                // on; the size is written as "w,h" and read with ptParse.
                if (Properties.Settings.Default.isLogPlayWndSzPos)
                {
                    Point ptSz = ptParse(astrAllArg[9]);
                    fvNew.StartPosition = FormStartPosition.Manual;
                    fvNew.Location = ptParse(astrAllArg[8]);
                    fvNew.Size = new Size(ptSz.X, ptSz.Y);
                    fvNew.WindowState = (FormWindowState)Enum.Parse(typeof(FormWindowState), astrAllArg[10]);
                }
                if (15 <= astrAllArg.Length)
                    setFilter(true, bool.Parse(astrAllArg[12]), (FormFilter.FilterMode)Enum.Parse(typeof(FormFilter.FilterMode), astrAllArg[13]), isFilterMm, double.Parse(astrAllArg[14]), dSharp);
            }
            return fvNew.open(isCleanStartArg);
        }

        /// <summary>ログの "x,y" を点にします (strPt の逆)．</summary>
        public static Point ptParse(string strArg)
        {
            // Reads the first two comma-separated integers and is also used for "w,h" sizes. Fewer
            // than two parts, or non-numbers, throw.
            string[] astr = strArg.Split(',');
            return new Point(int.Parse(astr[0]), int.Parse(astr[1]));
        }
        #endregion

        #region ログ
        // 時刻, ビュー番号, 動作種別, 引数 をタブ区切りで１行 (記録中のみ)
        private void log(Cmd cmdArg, params object[] aobjArg)
        {
            StreamWriter sw = frmMdi.swLogRec;
            // Nothing is written unless a recording stream exists and the view is real and has a
            // window.
            if (!isReal || sw == null || frmView == null) return;
            // Each argument is written with its ToString, e.g. bools as True/False and enums by
            // name, which the Parse calls in setAll and open read back.
            sw.WriteLine(frmMdi.getTimestamp() + "\t" + frmView.iViewNo + "\t" + cmdArg + "\t" + string.Join("\t", aobjArg));
        }

        private static string strPt(Point ptArg) { return ptArg.X + "," + ptArg.Y; }

        /// <summary>開いた最初のスライスと WL/WW (これがビューの WL/WW になります)</summary>
        public void logOpen(string strDirArg, string strFileArg, Wlww wlwwArg)
        {
            // The WL/WW is stored and flagged before logging, so it becomes the view's value even
            // when nothing is recorded.
            updateWlww(wlwwArg);
            log(Cmd.open, strDirArg, strFileArg, wlwwArg);
        }
        public void logClose() { log(Cmd.close); }

        /// <summary>setAll で再現できる全状態</summary>
        public void logAll(string strFileArg, Wlww wlwwArg, bool isInvArg, int iSpinArg, bool isMirrorArg,
            Point ptImgArg, int iMag256Arg, Point ptWndArg, Size szWndArg, FormWindowState wsArg, bool isActArg,
            bool isFilterArg, FormFilter.FilterMode modeArg, double dLenArg, int iIdxColArg, int iNoArg)
        {
            // Argument order fixes the indices setAll reads: 0 is this view's strDirPath, 1 the
            // file, 2 WL/WW, through 16, the frame number. Timestamp, view number and command come
            // first in the line, so a reader must strip those three before calling setAll.
            log(Cmd.all, strDirPath, strFileArg, wlwwArg, isInvArg, iSpinArg, isMirrorArg, strPt(ptImgArg), iMag256Arg,
                strPt(ptWndArg), szWndArg.Width + "," + szWndArg.Height, wsArg, isActArg,
                isFilterArg, modeArg, dLenArg, iIdxColArg, iNoArg);
        }

        public void logWndAll(Point ptArg, Size szArg, FormWindowState wsArg, bool isActArg)
        {
            log(Cmd.wndAll, strPt(ptArg), szArg.Width + "," + szArg.Height, wsArg, isActArg);
        }
        public void logWndAct() { log(Cmd.wndAct); }
        public void logWndPt(Point ptArg) { log(Cmd.wndPt, strPt(ptArg)); }
        public void logWndSz(Size szArg) { log(Cmd.wndSz, szArg.Width + "," + szArg.Height); }
        public void logWndWs(FormWindowState wsArg) { log(Cmd.wndWs, wsArg); }

        public void logFileByStrNameAndINo(string strFileArg, int iNoArg) { log(Cmd.fileByStrNameAndINo, strFileArg, iNoArg); }
        /// <summary>未設定の WL/WW は既定値で書きます．</summary>
        public void logWlww(Wlww wlwwDefaultArg) { log(Cmd.wlww, wlww.isUnset ? wlwwDefaultArg : wlww); }
        public void logInv(bool isInvArg) { log(Cmd.inv, isInvArg); }
        public void logSpin(int iSpinArg) { log(Cmd.spin, iSpinArg); }
        public void logMirror(bool isMirrorArg) { log(Cmd.mirror, isMirrorArg); }
        public void logFilter(bool isFilterArg, FormFilter.FilterMode modeArg, double dLenArg, bool isMmArg, double dSharpArg)
        {
            // The order differs from logAll: length, then mm mode, then sharpness.
            log(Cmd.filter, isFilterArg, modeArg, dLenArg, isMmArg, dSharpArg);
        }
        public void logImgPt(Point ptArg) { log(Cmd.imgPt, strPt(ptArg)); }
        public void logImgMag2(int iMag256XArg, int iMag256YArg) { log(Cmd.imgMag2, iMag256XArg, iMag256YArg); }
        /// <summary>
        /// Magnifications are the ×256 integers, as given by iMag256X and iMag256Y.
        /// </summary>
        public void logImgPtMag2(Point ptArg, int iMag256XArg, int iMag256YArg) { log(Cmd.imgPtMag2, strPt(ptArg), iMag256XArg, iMag256YArg); }
        #endregion
    }
}
