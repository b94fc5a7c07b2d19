/*
 * Holds the main window's state that views read and the settings applied to all of them. Views
 * live in m_dicFvByViewNo; aFv copies its values, and applyAll runs a change on each copied view
 * and then redraws it. Most setters write the menu check, the appSetting value and each view in
 * one step, while the dialog helpers read a setting by name through the appSetting indexer, save
 * it on OK and optionally push it to the views. calcSz splits the MDI client area between the view
 * grid and the icon strip.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using coor;
using dcm_lib;
using dcm_setting;

namespace dcm_viewer
{
    /// <summary>
    /// ビューから参照される状態と、全ビューに適用する設定です。
    /// 左ドラッグ等の現在値は conMenuLDrag のチェックが持ち、appSetting に覚えます。
    /// </summary>
    public partial class FormMdi : Form
    {
        #region 窓一覧・配置
        /// <summary>
        /// Found lazily among the form's controls and cached in m_mc; while none is found it
        /// returns null and searches again on the next read.
        /// </summary>
        private MdiClient mc
        {
            get
            {
                if (m_mc == null) foreach (Control ctrl in Controls) if (ctrl is MdiClient) m_mc = (MdiClient)ctrl;
                return m_mc;
            }
        }

        /// <summary>開いているビュー (コピーなので、回しながら閉じてもよい)。</summary>
        public FormView[] aFv { get { return new List<FormView>(m_dicFvByViewNo.Values).ToArray(); } }
        /// <summary>配置順のビュー: 格子 iXLayout*iYLayout の後にアイコン。空きは null。</summary>
        public List<FormView> lstFv { get { return m_lstFv; } }

        public int iXLayout { get { return m_iXLayout; } }
        public int iYLayout { get { return m_iYLayout; } }
        public int iMinRows { get { return m_iMinRows; } }
        public int iMinCols { get { return m_iMinCols; } }
        public Size szMin { get { return m_szMin; } }
        public Size szChild { get { return m_szChild; } }
        /// <summary>
        /// True while m_fvMoving refers to a view.
        /// </summary>
        public bool isMoving { get { return m_fvMoving != null; } }
        public bool isHideViewBar { get { return menuWndBarCustom.Checked; } }

        /// <summary>格子の外のアイコンの位置の数 (getRectByIPos と同じく空きも数え、最後のアイコンまで) から大きさを求めます。</summary>
        private void calcSz()
        {
            int iIcon = 0;
            // Counts icon slots up to the last non-null entry, gaps included: with a 2 by 2 grid
            // and entries 4 to 6 being null, a view, null, iIcon is 5 - 4 + 1 = 2.
            for (int i = iXLayout * iYLayout; i < m_lstFv.Count; ++i) if (m_lstFv[i] != null) iIcon = i - iXLayout * iYLayout + 1;
            calcSz(iIcon);
        }

        /// <summary>
        /// アイコン iIconArg 個を右の列 (下の行) に szMin で並べ、残りを最大表示 (szMax) と格子 (szChild) に分けます。
        /// </summary>
        private void calcSz(int iIconArg)
        {
            Size szCl = mc.ClientSize;
            if (menuWndLayIconRight.Checked)
            {
                // Icons fill whole rows of height szMin.Height in columns at the right; there is
                // at least one row even when the client is shorter than one icon.
                m_iMinRows = Math.Max(1, szCl.Height / m_szMin.Height);
                // Ceiling division: 5 icons in 4 rows need 2 columns, and 0 icons need 0 columns,
                // leaving the full width.
                m_iMinCols = (iIconArg + m_iMinRows - 1) / m_iMinRows;
                // Example: a 1000 by 600 client with a 100 by 150 szMin and 5 icons gives 4 rows,
                // 2 columns and szMax 800 by 600.
                m_szMax = new Size(Math.Max(1, szCl.Width - m_iMinCols * m_szMin.Width), Math.Max(1, szCl.Height));
            }
            else
            {
                m_iMinCols = Math.Max(1, szCl.Width / m_szMin.Width);
                m_iMinRows = (iIconArg + m_iMinCols - 1) / m_iMinCols;
                // Same split with icons in rows along the bottom; Math.Max keeps each side at
                // least 1 when the icons take all the space.
                m_szMax = new Size(Math.Max(1, szCl.Width), Math.Max(1, szCl.Height - m_iMinRows * m_szMin.Height));
            }
            // Each grid cell is szMax divided by the grid counts, truncated: 800 by 600 in a 2 by
            // 2 grid gives 400 by 300; a zero count is treated as 1.
            m_szChild = new Size(m_szMax.Width / Math.Max(1, iXLayout), m_szMax.Height / Math.Max(1, iYLayout));
        }

        /// <summary>
        /// Post-increment: each call returns the current counter and moves it on, so a number is
        /// not handed out twice by this instance.
        /// </summary>
        public int getNewViewNo() { return m_iNewViewNo++; }

        public FormView getFvByIViewNo(int iViewNoArg)
        {
            FormView fv;
            // Returns null when no open view has that number.
            return m_dicFvByViewNo.TryGetValue(iViewNoArg, out fv) ? fv : null;
        }

        private FormView getFvByDirPath(string strDirArg)
        {
            // First view in dictionary order whose strDirPath equals the argument exactly, with
            // case-sensitive ordinal comparison; null if none.
            foreach (FormView fv in aFv) if (fv.strDirPath == strDirArg) return fv;
            return null;
        }

        private void redrawAll()
        {
            foreach (FormView fv in aFv) fv.redraw();
        }

        /// <summary>全ビューに適用して再描画します。</summary>
        private void applyAll(Action<FormView> deleArg)
        {
            // Each view gets the change and its redraw before the next view is visited.
            foreach (FormView fv in aFv) { deleArg(fv); fv.redraw(); }
        }

        /// <summary>
        /// 設定を開いているビューにも適用するか聞きます。適用しない (ビューが無いか「いいえ」) なら true。
        /// strConfirmArg は質問の前に添える文です。
        /// </summary>
        private bool checkFvAndApplyAtOnce(string strConfirmArg = "")
        {
            // A note, when given, goes on its own line before the question.
            string strPre = strConfirmArg.Length < 1 ? "" : strConfirmArg + "\n";
            if (aFv.Length < 1)
            {
                // With no views, a non-empty note is shown with the no-window message and an empty
                // note shows nothing; either way the result is true.
                if (0 < strPre.Length) MessageBox.Show(this, strPre + FormMdi_str.checkAtOnce_NoWnd, FormMdi_str._VIEWER_NAME);
                return true;
            }
            return checkApplyAtOnce(strPre);
        }
        private bool checkApplyAtOnce(string strPreArg = "")
        {
            // Only Yes returns false; No or closing the box counts as not applying.
            return DialogResult.Yes != MessageBox.Show(this, strPreArg + FormMdi_str.checkAtOnce_AllWnd,
                FormMdi_str._VIEWER_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
        #endregion

        #region ビューが参照する設定
        public dcm_lib.Wlww wlwwDefault { get { return m_wlwwDefault; } }
        public img_prinerix.Clut clutDefault { get { return m_clutDefault; } }
        public img_prinerix.Clut clutFuDefault { get { return m_clutFuDefault; } }
        public img_prinerix.Gamma gamma { get { return m_gam; } }
        public img_prinerix.Gamma gammaFu { get { return m_gamFu; } }
        public WlwwSetting wlwwSetting { get { return m_wlwwSetting; } }
        public DragSetting dragSetting { get { return m_dragSetting; } }
        public WheelSetting wheelSetting { get { return m_wheelSetting; } }
        public OverlaySetting infoSetting { get { return m_infoSetting; } }
        public List<path_scr.PathCmd> lstCmdMini { get { return m_lstCmdMini; } }
        /// <summary>
        /// m_strUnique is appended with a backslash as a subfolder of m_strIniViewCacheDir.
        /// </summary>
        public string strCacheDirBase { get { return m_strIniViewCacheDir + "\\" + m_strUnique; } }
        public Dictionary<string, Pt3d> dicPt3dRefByStrStUid { get { return m_dicPt3dRefByStrStUid; } }
        public Dictionary<string, Pt3d> dicPt3dRefByStrSeUid { get { return m_dicPt3dRefByStrSeUid; } }
        public bool isNumPadCine { get { return menuIniViewCine.Checked; } }
        public bool isPlaying { get { return m_isPlaying; } }
        /// <summary>.dcmva のビューを開き直している間 true (後のビューを開く配置換えで前のビューの倍率を変えないため)。</summary>
        public bool isRunDcmva { get { return m_isRunDcmva; } }
        private bool m_isRunDcmva;
        public StreamWriter swLogRec { get { return m_swLogRec; } }

        /// <summary>新しい UID の部品: インストール毎、起動毎、UID 毎 (読む度に増える)。</summary>
        private int iNumInstall { get { return m_iNumInstall; } }
        private int iNumAppIns { get { return m_iNumAppIns; } }
        /// <summary>
        /// Pre-increment: every read uses up a number and returns one more than the previous read,
        /// so read it once per UID.
        /// </summary>
        private int iNumSerial { get { return ++m_iNumSerial; } }

        /// <summary>ログ行の時刻 "yyyy-MM-dd HH:mm:ss.fff" (LogLine が桁位置で読む)。</summary>
        public string getTimestamp() { return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"); }

        /// <summary>履歴ファイルが無いか isResetArg なら、見出し行だけで作り直します。</summary>
        private static void initializeHistFile(string strPathArg, bool isResetArg)
        {
            // Without a reset, an existing file is kept unchanged.
            if (!isResetArg && File.Exists(strPathArg)) return;
            // CreateDirectory makes any missing parent folders and does nothing if they already
            // exist.
            Directory.CreateDirectory(Path.GetDirectoryName(strPathArg));
            // WriteAllText replaces any existing content, so a reset drops every earlier line.
            File.WriteAllText(strPathArg, STR_HIST_LINE1 + STR_CRLF);
        }

        /// <summary>モダリティ (またはプリセット) の重ねる情報の項目を "項目|項目|..." で編集します。</summary>
        public void presetInfo(string strModArg, string strPresetArg)
        {
            // The key is the preset if non-empty, otherwise the modality if non-empty, otherwise
            // "default".
            string strKey = !string.IsNullOrEmpty(strPresetArg) ? strPresetArg : 0 < strModArg.Length ? strModArg : "default";
            List<OverlayItem> lst;
            // A key with no entry starts from the "default" items, but the result is saved under
            // the key itself, so editing creates a separate entry for it.
            if (!m_infoSetting.dic.TryGetValue(strKey, out lst)) m_infoSetting.dic.TryGetValue("default", out lst);
            FormInputBox frm = new FormInputBox();
            frm.TopMost = TopMost;
            frm.strTitle = strKey;
            frm.strPrompt = strKey;
            // Each item's ToString() joined by '|', or an empty box when neither key has an entry.
            frm.strInput = lst == null ? "" : string.Join("|", lst.ConvertAll(item => item.ToString()));
            if (DialogResult.OK != frm.ShowDialog(this)) { frm.Dispose(); return; }
            // The edited text is parsed by building an OverlaySetting from "key:text" and taking
            // that key's list; entries for other keys are left as they were.
            m_infoSetting.dic[strKey] = new OverlaySetting(strKey + ":" + frm.strInput).dic[strKey];
            frm.Dispose();
            // The whole overlay setting is written back as one string and saved before the views
            // update.
            appSetting.strOverlaySetting = m_infoSetting.ToString();
            appSetting.Save();
            // Views get the original preset argument, which may be empty.
            applyAll(fv => fv.updateInfo(strPresetArg));
        }
        #endregion

        #region 状態表示
        public void setStatusText(int iViewNoArg, string strArg)
        {
            // Shows, for example, "3: text" for view 3; only the latest call stays visible.
            lblStatus.Text = iViewNoArg + ": " + strArg;
        }

        /// <summary>いま押している修飾キーでの、左・中・右ドラッグの動作を表示します。</summary>
        public void setLblDrag()
        {
            // Reads the modifier keys at call time, so the labels show what a drag would do with
            // the keys held now.
            bool isShift = 0 != (ModifierKeys & Keys.Shift), isCtrl = 0 != (ModifierKeys & Keys.Control);
            // The three calls differ only in which of the left, middle and right flags is true.
            lblLtDrag.Text = m_dragSetting.getModByMBtnAndModifier(m_modeDragLtCur, true, false, false, isShift, isCtrl).ToString();
            lblMidDrag.Text = m_dragSetting.getModByMBtnAndModifier(m_modeDragLtCur, false, true, false, isShift, isCtrl).ToString();
            lblRtDrag.Text = m_dragSetting.getModByMBtnAndModifier(m_modeDragLtCur, false, false, true, isShift, isCtrl).ToString();
        }
        public void setLblWheel()
        {
            lblWheel.Text = m_wheelSetting.getModByModifier(0 != (ModifierKeys & Keys.Shift), 0 != (ModifierKeys & Keys.Control)).ToString();
        }
        #endregion

        #region 左ドラッグ
        public DragSetting.DragMode ltDrag { get { return m_modeDragLtCur; } }

        /// <summary>左ドラッグの動作のメニュー項目。</summary>
        private Dictionary<ToolStripMenuItem, DragSetting.DragMode> dicModeByMenuLDrag
        {
            get
            {
                // Builds a new dictionary on each read, pairing twelve menu items with their
                // modes.
                return new Dictionary<ToolStripMenuItem, DragSetting.DragMode> {
                    { menuLDragImgPos, DragSetting.DragMode.Move }, { menuLDragImgSlice, DragSetting.DragMode.Slice },
                    { menuLDragImgSliceNS, DragSetting.DragMode.SliceNonSkip }, { menuLDragImgWlww, DragSetting.DragMode.Wlww },
                    { menuLDragImgFusion, DragSetting.DragMode.Fusion }, { menuLDragImgFusionWlww, DragSetting.DragMode.WlwwFu },
                    { menuLDragImgMag, DragSetting.DragMode.Mag }, { menuLDragLoupe, DragSetting.DragMode.Loupe },
                    { menuLDragDrawLine, DragSetting.DragMode.Line }, { menuLDragDrawCircle, DragSetting.DragMode.Circle },
                    { menuLDragDel, DragSetting.DragMode.DelDrawings }, { menuLDragLnkPt, DragSetting.DragMode.PtLnk } };
            }
        }

        /// <summary>修飾キーなしの左ドラッグの動作を選び、メニューのチェックと表示を合わせます。</summary>
        private void setLDrag(DragSetting.DragMode modeArg)
        {
            // Keeps the mode being replaced so endModeDrawingPolygon can return to it; calling
            // with the current mode makes both the same.
            m_modeDragLtPrev = m_modeDragLtCur;
            m_modeDragLtCur = modeArg;
            // Checks exactly the item whose mode matches; with None, no item in the dictionary is
            // checked.
            foreach (KeyValuePair<ToolStripMenuItem, DragSetting.DragMode> kv in dicModeByMenuLDrag) kv.Key.Checked = kv.Value == modeArg;
            // The polygon item can stay checked only when the new mode is None.
            menuLDragDrawPolygon.Checked &= DragSetting.DragMode.None == modeArg;
            setLblDrag();
        }

        public bool isPosLink { get { return menuLDragImgPosOptLink.Checked; } }
        public bool isSliceLink { get { return menuLDragImgSliceOptLink.Checked; } }
        public bool isSliceLinkMini { get { return menuLDragImgSliceOptLinkMini.Checked; } }
        public bool isSliceLinkDrag { get { return menuLDragImgSliceOptLinkDrag.Checked; } }
        public bool isShowInfDuringSliceDrag { get { return menuLDragImgSliceOptInfDrag.Checked; } }
        public bool isShowDrawDuringSliceDrag { get { return menuLDragImgSliceOptDrawDrag.Checked; } }
        public bool isShowProgDuringSliceDrag { get { return menuLDragImgSliceOptProgDrag.Checked; } }
        public bool isShowFuInfDuringSliceDrag { get { return menuLDragImgSliceOptFuInfDrag.Checked; } }
        public bool isWlwwLink { get { return menuLDragImgWlwwOptLink.Checked; } }
        public bool isWlwwKernel { get { return menuLDragImgWlwwOptKernel.Checked; } }
        public bool isWlwwStudy { get { return menuLDragImgWlwwOptStudy.Checked; } }
        public bool isMagLink { get { return menuLDragImgMagOptLink.Checked; } }
        public bool isMagDirec { get { return menuLDragImgMagOptDirec.Checked; } }
        public bool isMagCenter { get { return menuLDragImgMagOptCenter.Checked; } }
        public bool isLnkShift { get { return menuLDragLnkOptShift.Checked; } }
        public bool isLnkScale { get { return menuLDragLnkOptScale.Checked; } }
        public bool isLnkWlww { get { return menuLDragLnkOptWlww.Checked; } }

        /// <summary>
        /// Each of these setters writes the menu check and the appSetting value in one chained
        /// assignment; none of them calls appSetting.Save().
        /// </summary>
        private void setPosLink(bool isArg) { menuLDragImgPosOptLink.Checked = appSetting.isPosLink = isArg; }
        private void setSliceLink(bool isArg) { menuLDragImgSliceOptLink.Checked = appSetting.isSliceLink = isArg; }
        private void setSliceLinkDrag(bool isArg) { menuLDragImgSliceOptLinkDrag.Checked = appSetting.isSliceLinkDrag = isArg; }
        private void setSliceInfDrag(bool isArg) { menuLDragImgSliceOptInfDrag.Checked = appSetting.isSliceInfDrag = isArg; }
        private void setSliceDrawDrag(bool isArg) { menuLDragImgSliceOptDrawDrag.Checked = appSetting.isSliceDrawDrag = isArg; }
        private void setSliceProgDrag(bool isArg) { menuLDragImgSliceOptProgDrag.Checked = appSetting.isSliceProgDrag = isArg; }
        private void setSliceFuInfDrag(bool isArg) { menuLDragImgSliceOptFuInfDrag.Checked = appSetting.isSliceFuInfDrag = isArg; }
        private void setWlwwLink(bool isArg) { menuLDragImgWlwwOptLink.Checked = appSetting.isWlwwLink = isArg; }
        private void setWlwwKernel(bool isArg) { menuLDragImgWlwwOptKernel.Checked = appSetting.isWlwwKernel = isArg; }
        private void setWlwwStudy(bool isArg) { menuLDragImgWlwwOptStudy.Checked = appSetting.isWlwwStudy = isArg; }
        private void setMagLink(bool isArg) { menuLDragImgMagOptLink.Checked = appSetting.isMagLink = isArg; }
        private void setMagDirec(bool isArg) { menuLDragImgMagOptDirec.Checked = appSetting.isMagDirec = isArg; }
        private void setMagCenter(bool isArg) { menuLDragImgMagOptCenter.Checked = appSetting.isMagCenter = isArg; }
        private void setLnkShift(bool isArg) { menuLDragLnkOptShift.Checked = appSetting.isLnkShift = isArg; }
        private void setLnkScale(bool isArg) { menuLDragLnkOptScale.Checked = appSetting.isLnkScale = isArg; }
        private void setLnkWlww(bool isArg) { menuLDragLnkOptWlww.Checked = appSetting.isLnkWlww = isArg; }

        public LoupeMag loupeMag { get { return m_loupeMag; } }
        public LoupeSize loupeSize { get { return m_loupeSize; } }
        private void setLoupeMag(LoupeMag magArg)
        {
            m_loupeMag = magArg;
            appSetting.iMagLoupe = (int)magArg;
            // One of the five items is checked; a value outside them leaves all of them unchecked.
            menuLDragLoupeMag100.Checked = LoupeMag.x100 == magArg;
            menuLDragLoupeMag150.Checked = LoupeMag.x150 == magArg;
            menuLDragLoupeMag200.Checked = LoupeMag.x200 == magArg;
            menuLDragLoupeMag300.Checked = LoupeMag.x300 == magArg;
            menuLDragLoupeMag400.Checked = LoupeMag.x400 == magArg;
        }
        private void setLoupeSize(LoupeSize sizeArg)
        {
            m_loupeSize = sizeArg;
            appSetting.sizeLoupe = (int)sizeArg;
            // One of the four items is checked; a value outside them leaves all of them unchecked.
            menuLDragLoupeSize64.Checked = LoupeSize.x64 == sizeArg;
            menuLDragLoupeSize128.Checked = LoupeSize.x128 == sizeArg;
            menuLDragLoupeSize256.Checked = LoupeSize.x256 == sizeArg;
            menuLDragLoupeSize512.Checked = LoupeSize.x512 == sizeArg;
        }

        /// <summary>多角形を描くモード (メニューのチェック) と、描いているビュー。</summary>
        public bool isDrawingPolygon { get { return menuLDragDrawPolygon.Checked; } }
        /// <summary>
        /// Unchecks the polygon item first, then restores the previous mode: with Line before
        /// polygon drawing, the modes go Line, None, Line, leaving Line current and None as
        /// previous.
        /// </summary>
        public void endModeDrawingPolygon() { menuLDragDrawPolygon.Checked = false; setLDrag(m_modeDragLtPrev); }
        public FormView getFvDrawingPolygon() { return m_fvDrawingPolygon; }
        public void setFvDrawingPolygon(FormView fvArg) { m_fvDrawingPolygon = fvArg; }

        /// <summary>多角形を描く間の左ドラッグは None (DragMode に多角形はありません)。やめると前の動作に戻ります。</summary>
        private void menuLDragDrawPolygon_Click(object sender, EventArgs e)
        {
            try
            {
                // Reads the item's check state as it is in the handler: checked selects None,
                // unchecked restores the mode saved before.
                setLDrag(menuLDragDrawPolygon.Checked ? DragSetting.DragMode.None : m_modeDragLtPrev);
            }
            catch (Exception ex)
            {
                misc.Share.errMsgBox(this, ex);
            }
        }
        #endregion

        #region 全ビューの線・文字
        /// <summary>
        /// Starts from the isIniViewCross setting; setCross changes only this field, not the
        /// setting.
        /// </summary>
        private bool m_isCrossRef = Properties.Settings.Default.isIniViewCross;
        public bool isCrossRef { get { return m_isCrossRef; } }
        public void setCross(bool isArg)
        {
            m_isCrossRef = isArg;
            redrawAll();
        }
        /// <summary>
        /// No menu item shows the front colour, so only the setting and the views change.
        /// </summary>
        private void setCrossFrontCol(Color colArg) { appSetting.colCrossFront = colArg; applyAll(fv => fv.setColCrossFront(colArg)); }
        private void setCrossFrontDash(bool isArg) { menuIniViewCrossOptDashFront.Checked = appSetting.isCrossFrontDash = isArg; applyAll(fv => fv.setDashCrossFront(isArg)); }
        private void setCrossFrontBold(bool isArg) { menuIniViewCrossOptBoldFront.Checked = appSetting.isCrossFrontBold = isArg; applyAll(fv => fv.setBoldCrossFront(isArg)); }
        private void setCrossPlaneDash(bool isArg) { menuIniViewCrossOptDashPlane.Checked = appSetting.isCrossPlaneDash = isArg; applyAll(fv => fv.setDashCrossPlane(isArg)); }
        private void setCrossPlaneBold(bool isArg) { menuIniViewCrossOptBoldPlane.Checked = appSetting.isCrossPlaneBold = isArg; applyAll(fv => fv.setBoldCrossPlane(isArg)); }
        private void setCrossBackDash(bool isArg) { menuIniViewCrossOptDashBack.Checked = appSetting.isCrossBackDash = isArg; applyAll(fv => fv.setDashCrossBack(isArg)); }
        private void setCrossBackBold(bool isArg) { menuIniViewCrossOptBoldBack.Checked = appSetting.isCrossBackBold = isArg; applyAll(fv => fv.setBoldCrossBack(isArg)); }

        public void setDrawFont(Font fontArg) { appSetting.fontDraw = fontArg; applyAll(fv => fv.setFontDraw(fontArg)); }
        public void setDrawColCol(Color colArg) { appSetting.colDraw = colArg; applyAll(fv => fv.setColDraw(colArg)); }
        /// <summary>
        /// Two menu items show the same value and are kept equal here, together with the setting.
        /// </summary>
        public void setDrawBold(bool isArg) { menuLDragDrawOptBold.Checked = menuIniViewDrawBold.Checked = appSetting.isDrawBold = isArg; applyAll(fv => fv.setBoldDraw(isArg)); }
        public void setDrawDash(bool isArg) { menuLDragDrawOptDash.Checked = menuIniViewDrawDash.Checked = appSetting.isDrawDash = isArg; applyAll(fv => fv.setDashDraw(isArg)); }
        public void setLnkCol(Color colArg) { appSetting.colLnk = colArg; applyAll(fv => fv.setColCorrespond(colArg)); }
        public void setLnkBold(bool isArg) { menuLDragLnkOptBold.Checked = appSetting.isLnkBold = isArg; applyAll(fv => fv.setBoldCorrespond(isArg)); }
        public void setLnkDash(bool isArg) { menuLDragLnkOptDash.Checked = appSetting.isLnkDash = isArg; applyAll(fv => fv.setDashCorrespond(isArg)); }

        /// <summary>設定 strSettingArg のフォント (色) を選ばせて保存し、deleArg があれば全ビューに適用します。</summary>
        private void showFontDlg(string strSettingArg, Action<FormView, Font> deleArg)
        {
            FontDialog fd = new FontDialog();
            // The named setting must hold a Font, or the cast throws.
            fd.Font = (Font)appSetting[strSettingArg];
            // Cancel leaves the setting and the views unchanged.
            if (DialogResult.OK != fd.ShowDialog(this)) { fd.Dispose(); return; }
            appSetting[strSettingArg] = fd.Font;
            appSetting.Save();
            // Every view receives the same Font object chosen in the dialog.
            if (deleArg != null) applyAll(fv => deleArg(fv, fd.Font));
        }
        private void showColorDlg(string strSettingArg, Action<FormView, Color> deleArg)
        {
            ColorDialog cd = new ColorDialog();
            cd.Color = (Color)appSetting[strSettingArg];
            if (DialogResult.OK != cd.ShowDialog(this)) { cd.Dispose(); return; }
            appSetting[strSettingArg] = cd.Color;
            appSetting.Save();
            if (deleArg != null) applyAll(fv => deleArg(fv, cd.Color));
        }
        /// <summary>項目 tsmiArg のチェックを設定 strSettingArg に保存し、deleArg があれば聞いてから全ビューに適用します。</summary>
        private void saveCheck(ToolStripMenuItem tsmiArg, string strSettingArg, Action<FormView, bool> deleArg)
        {
            // The check is saved at once; the question only decides whether open views follow it.
            appSetting[strSettingArg] = tsmiArg.Checked;
            appSetting.Save();
            // Returns without asking when deleArg is null; with no views, checkFvAndApplyAtOnce
            // returns true silently because no note is passed.
            if (deleArg == null || checkFvAndApplyAtOnce()) return;
            applyAll(fv => deleArg(fv, tsmiArg.Checked));
        }
        /// <summary>設定 strSettingArg の文字列を FormInputBox で編集して保存します。OK なら true。</summary>
        private bool showInputDlg(string strSettingArg, string strTitleArg)
        {
            FormInputBox frm = new FormInputBox();
            frm.TopMost = TopMost;
            frm.strTitle = frm.strPrompt = strTitleArg;
            // The named setting must hold a string.
            frm.strInput = (string)appSetting[strSettingArg];
            if (DialogResult.OK != frm.ShowDialog(this)) { frm.Dispose(); return false; }
            appSetting[strSettingArg] = frm.strInput;
            frm.Dispose();
            appSetting.Save();
            return true;
        }
        public void showDrawFontDlg() { showFontDlg("fontDraw", (fv, f) => fv.setFontDraw(f)); }
        public void showDrawColDlg() { showColorDlg("colDraw", (fv, c) => fv.setColDraw(c)); }
        public void showInfoFontDlg() { showFontDlg("fontOverlay", (fv, f) => fv.setInfoFont(f)); }
        public void showInfoColorDlg() { showColorDlg("colOverlay", (fv, c) => fv.setInfoCol(c)); }
        public void showInfoWidthDlg()
        {
            FormOverArea fo = new FormOverArea();
            fo.TopMost = TopMost;
            // Edits the width and the pixel flag together; both are saved only on OK.
            fo.iWid = appSetting.iWidOverlay;
            fo.isPix = appSetting.isPixOverlay;
            if (DialogResult.OK != fo.ShowDialog(this)) { fo.Dispose(); return; }
            appSetting.iWidOverlay = fo.iWid;
            appSetting.isPixOverlay = fo.isPix;
            fo.Dispose();
            appSetting.Save();
            applyAll(fv => fv.setInfoWidth(appSetting.iWidOverlay, appSetting.isPixOverlay));
        }
        public void showProgFontDlg() { showFontDlg("fontProg", (fv, f) => fv.setProgFont(f)); }
        public void showProgColorDlg() { showColorDlg("colProg", (fv, c) => fv.setProgCol(c)); }
        public void showFuInfFontDlg() { showFontDlg("fontFuInf", (fv, f) => fv.setFuInfFont(f)); }
        public void showFuInfColorDlg() { showColorDlg("colFuInf", (fv, c) => fv.setFuInfCol(c)); }
        public void showRulerColorDlg() { showColorDlg("colRuler", (fv, c) => fv.setRulerCol(c)); }
        /// <summary>
        /// Header settings are only saved; no view is updated, because deleArg is null.
        /// </summary>
        public void showHeaderFontDlg() { showFontDlg("fontHeader", null); }
        public void showHeaderColForeDlg() { showColorDlg("colHeaderFore", null); }
        public void showHeaderColBackDlg() { showColorDlg("colHeaderBack", null); }
        #endregion
    }
}
