/*
 * Drives one MDI child viewer window that shows a DataView: the constructor sets up state, and the
 * handlers below route window, activation, resize and mouse events and keep the fusion
 * window/level menu and the spin/mirror menu checks in line with the view. Mouse and key input
 * either runs at once or, in latency mode, is queued with a timestamp and later drained on a
 * worker thread started by the timer, where adjacent events of the same kind are merged before
 * dispatch. onIdle shows messages posted by worker threads, holds back follow-ups from other views
 * while minimized, and advances the DirDcm idle cache. Changes to window size, location and state
 * are logged to the DataView and trigger picture-box layout and rescaling of image position and
 * magnification. Shared flags such as m_isIdling, m_isTicking and m_isMouseInterpreting stop these
 * paths from re-entering.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using coor;
using dcm_lib;
using dcm_setting;
using dmy_dx;
using img_prinerix;
using misc;
using my_dx;
using path_scr;

namespace dcm_viewer
{
    public partial class FormView : Form
    {
        /// <summary>
        /// Picks the window/level preset list for the fusion partner's modality and rebuilds the
        /// fusion menu from it. A blank or unknown modality falls back to the "default" entry.
        /// Missing dependencies, or no "default" entry, leave the list null. createMenuWlwwFu is
        /// called on every path, so the menu is rebuilt even when the list is cleared. Example:
        /// modality " CT " is trimmed to "CT"; if the dictionary has no "CT" key but has "default",
        /// the default list is used.
        /// </summary>
        public void updateMenuWlwwFu()
        {
            if (null == m_dv || null == m_dv.frmMdi || null == m_fvFu || null == m_dv.frmMdi.wlwwSetting)
            {
                m_lstWlwwItemFu = null;
                createMenuWlwwFu();
                return;
            }

            WlwwSetting ws = m_dv.frmMdi.wlwwSetting;
            string strTmpModality = m_fvFu.m_strModality;
            // Turns null into an empty string so the Length check below cannot throw.
            strTmpModality = null == strTmpModality ? "" : strTmpModality.Trim();
            if (strTmpModality.Length < 1 || false == ws.dic.ContainsKey(strTmpModality))
            {
                if (ws.dic.ContainsKey("default"))
                {
                    strTmpModality = "default";
                }
                else
                {
                    m_lstWlwwItemFu = null;
                    createMenuWlwwFu();
                    return;
                }
            }
            m_lstWlwwItemFu = ws.dic[strTmpModality];
            createMenuWlwwFu();
        }

        /// <summary>
        /// Copies the data view's spin index and mirror flag into the menu checks. Only spin values
        /// 0 to 3 match a menu item, so any other value leaves all four unchecked. The
        /// vertical-mirror item is checked only when spin 2 and mirror are both set. For example,
        /// iSpin 2 with isMirror true checks menuSpinOrg2, menuSpinOrgMirror and menuSpinOrgVMirror
        /// together.
        /// </summary>
        public void updateMenuSpinAndMirror()
        {
            menuSpinOrg0.Checked = (0 == m_dv.iSpin);
            menuSpinOrg1.Checked = (1 == m_dv.iSpin);
            menuSpinOrg2.Checked = (2 == m_dv.iSpin);
            menuSpinOrg3.Checked = (3 == m_dv.iSpin);
            menuSpinOrgMirror.Checked = m_dv.isMirror;
            menuSpinOrgVMirror.Checked = (2 == m_dv.iSpin) && m_dv.isMirror;
        }

        public void updateMenuCross()
        {
            // m_dv.frmMdi is dereferenced without a check, so the view must already be attached to
            // its MDI parent.
            menuCross.Checked = m_dv.frmMdi.isCrossRef;
        }

        //--------------------------------------------------
        // メンバ
        //--------------------------------------------------

        public static System.Drawing.Brush brushWhite
        {
            get
            {
                // Created on first use and then shared by every FormView, because the field is
                // static; disposing it would affect all views.
                if (null != sm_brushWhite) return sm_brushWhite;
                sm_brushWhite = new SolidBrush(Color.FromArgb(255, 255, 255, 255));  // 白
                return sm_brushWhite;
            }
        }

        public static System.Drawing.Brush brushBlack
        {
            get
            {
                if (null != sm_brushBlack) return sm_brushBlack;
                sm_brushBlack = new SolidBrush(Color.FromArgb(255, 0, 0, 0));  // 黒
                return sm_brushBlack;
            }
        }

        /// <summary>
        /// Refers to the DirDcm created in ini; it becomes null once FormClosed has run.
        /// </summary>
        public dcm_lib.DirDcm dd { get { return m_dd; } }

        public DataView dv
        {
            get { return m_dv; }
            set { m_dv = value; }
        }

        public int iViewNo
        {
            get { return m_iViewNo; }
            set { m_iViewNo = value; }
        }

        /// <summary>
        /// This and the following write-only setters pass values to m_dd. They do nothing when m_dd
        /// is null, for example after the form has closed.
        /// </summary>
        public int iIdxAllOfDd
        {
            set { if (null != m_dd) m_dd.iIdxAll = value; }
        }

        public int iIdxColOfDd
        {
            set { if (null != m_dd) m_dd.iIdxCol = value; }
        }

        public bool isFilter
        {
            set { if (null != m_dd) m_dd.isFilter = value; }
        }

        public bool isSlabOfDd
        {
            set { if (null != m_dd) m_dd.isSlab = value; }
        }

        public double dLenOfDd
        {
            set { if (null != m_dd) m_dd.dLen = value; }
        }

        public bool isMmOfDd
        {
            set { if (null != m_dd) m_dd.isMm = value; }
        }

        public List<Shape2d> lstShOrg
        {
            get { return m_lstShOrg; }
            set { m_lstShOrg = value; }
        }

        public List<OverlayItem> lstInfoItem { get { return m_lstInfoItem; } }

        //--------------------------------------------------
        // コンストラクタ
        //--------------------------------------------------

        public void setStrMsg(string strMsgArg) { m_strMsg = strMsgArg; } // ワーカスレッドから呼ばれるので注意
        /// <summary>
        /// Messages set here are picked up by onIdle on the UI thread. A message from setStrMsg is
        /// only shown, while a message from setStrMsgLast is shown and then closes and disposes the
        /// form.
        /// </summary>
        public void setStrMsgLast(string strMsgArg) { m_strMsgLast = strMsgArg; } // ワーカスレッドから呼ばれるので注意

        // リソース
        Properties.Settings appSetting = Properties.Settings.Default;
        //--------------------------------------------------

        public FormView(DataView dvArg)
        {
            // m_dv must be assigned before ini, because ini reads m_dv.frmMdi throughout and
            // registers this form on the view.
            m_dv = dvArg;

            ini();
        }

        /// <summary>
        /// Order matters here: m_dx is loaded before the overlay width is applied, and m_dd is
        /// created and wired before InitializeComponent. The appearance setters and the menu-item
        /// arrays run after InitializeComponent, because the arrays capture the menu item
        /// references at that point. MdiParent is assigned last, once all state is in place.
        /// </summary>
        private void ini()
        {
            m_isErrorPrev = false;
            m_strError = null;

            m_isClosing = false;

            System.Version ver = Assembly.GetExecutingAssembly().GetName().Version;
            m_str_DCMV_VER = "YAKAMIV" +
                /*MAJOR*/ver.Major.ToString("00") + /*MINOR*/ver.Minor.ToString("00") + /*BUILD*/ver.Build.ToString("00") + /*REVISION*/ver.Revision.ToString("00");
            m_dv.frmView = this;
            // The view number also names this view's cache subdirectory below, so view 3 caches
            // under the base directory followed by "\3".
            m_iViewNo = m_dv.frmMdi.getNewViewNo();
            m_isShown = false;
            //---
            loadDx();
            m_dx.isRedrawManual = true;
            //---
            setInfoWidth(appSetting.iWidOverlay, appSetting.isPixOverlay);

            m_dd = new dcm_lib.DirDcm();
            m_dd.frmParent = this;
            m_dd.strCacheDir = m_dv.frmMdi.strCacheDirBase + "\\" + m_iViewNo;
            // DirDcm reports errors through these events, possibly from another thread. They only
            // store the text; onIdle shows it, and for fatal errors closes the form.
            m_dd.calcAndCacheFilt += new dcm_lib.DirDcm.ProcSliceUsingLstSlices(calcAndCacheFiltOnMem);
            m_dd.onError += new Action<string>(setStrMsg);
            m_dd.onFatalError += new Action<string>(setStrMsgLast);

            InitializeComponent();

            setDrawShow(appSetting.isDrawShow);
            setColDraw(appSetting.colDraw);
            setFontDraw(appSetting.fontDraw);
            setDashDraw(appSetting.isDrawDash);
            setBoldDraw(appSetting.isDrawBold);

            setFontLoupe32(appSetting.fontLoupe32);
            setFontLoupe64(appSetting.fontLoupe64);
            m_strFmt = new StringFormat();
            m_strFmt.Alignment = StringAlignment.Center;
            m_strFmt.LineAlignment = StringAlignment.Center;

            setColCrossFront(appSetting.colCrossFront);
            setDashCrossFront(appSetting.isCrossFrontDash);
            setBoldCrossFront(appSetting.isCrossFrontBold);
            setColCrossPlane(appSetting.colCrossPlane);
            setDashCrossPlane(appSetting.isCrossPlaneDash);
            setBoldCrossPlane(appSetting.isCrossPlaneBold);
            setColCrossBack(appSetting.colCrossBack);
            setDashCrossBack(appSetting.isCrossBackDash);
            setBoldCrossBack(appSetting.isCrossBackBold);

            setColCorrespond(appSetting.colLnk);
            setDashCorrespond(appSetting.isLnkDash);
            setBoldCorrespond(appSetting.isLnkBold);

            // Placeholder text for the top-left overlay until the first data has been read.
            m_dx.strTextTopLeft = FormView_str.ini_NotYet;
            setInfoShow(appSetting.isOverlayShow);
            setInfoFont(appSetting.fontOverlay);
            setInfoCol(appSetting.colOverlay);

            setProgShow(appSetting.isProgShow);
            setProgFont(appSetting.fontProg);
            setProgCol(appSetting.colProg);

            setFuInfShow(appSetting.isFuInfShow);
            setFuInfFont(appSetting.fontFuInf);
            setFuInfCol(appSetting.colFuInf);

            setOriShow(appSetting.isOriShow);
            setOriFont(appSetting.fontOri);
            setOriCol(appSetting.colOri);

            setRulerShow(appSetting.isRulerShow);
            setRulerCol(appSetting.colRuler);

            setNoDrop(appSetting.isNoDrop);

            // These flags are set true here and again after every layout change in WndProc and
            // adjPboxSize, so the overlay strings are rebuilt for the new area.
            m_isNewStrInf = true;
            m_strInf = "";
            m_strStatus = "";
            m_isNewStrDraw = true;
            m_isNewStrProg = true;
            m_isNewStrFusion = true;
            m_isNewOri = true;

            m_typeSizePrev = FormView.TypeSize.Original;

            // All cached bitmaps start empty, with version counter 0.
            m_bmpOrg = null;
            m_bmp4 = null;
            m_bmp16 = null;
            m_bmp64 = null;
            m_bmpFuOrg = null;
            m_bmpFu4 = null;
            m_bmpFu16 = null;
            m_bmpFu64 = null;
            m_iVerBmp = 0;

            //---

            if (appSetting.isMenuIniViewGammaMdi)
            {
                menuGammaMdi.Checked = true;
                m_gam = m_dv.frmMdi.gamma;
                m_gamFu = m_dv.frmMdi.gammaFu;
            }
            else
            {
                menuGammaMdi.Checked = false;
                m_gam = m_dv.frmMdi.gamma.duplicate();
                m_gamFu = m_dv.frmMdi.gammaFu.duplicate();
            }
            applyClut(m_dv.frmMdi.clutDefault);
            applyFusionClut(m_dv.frmMdi.clutFuDefault);

            //---

            m_fvFu = null;
            m_typFu = typFusion.simple;

            //---

            m_isNewSh = false;
            m_lstShOrg = null;

            //---

            m_strModality = "";

            // Nine fixed preset slots, filled in by position from the window/level list. The
            // fusion array below has the same layout.
            m_aMenuItemWlww =
            new ToolStripMenuItem[]{
                menuWlww1, menuWlww2, menuWlww3,
                menuWlww4, menuWlww5, menuWlww6,
                menuWlww7, menuWlww8, menuWlww9
            };

            //---

            m_aMenuItemWlwwFu =
            new ToolStripMenuItem[]{
                menuFusionWlww1, menuFusionWlww2, menuFusionWlww3,
                menuFusionWlww4, menuFusionWlww5, menuFusionWlww6,
                menuFusionWlww7, menuFusionWlww8, menuFusionWlww9
            };

            //---

            menuLDrag.DropDown = m_dv.frmMdi.conMenuLDrag;
            menuCacheMemoryDcm.Checked = appSetting.isCacheMemDcm;
            menuCacheMemoryImg.Checked = appSetting.isCacheMemImg;
            menuCacheMemoryBmp.Checked = appSetting.isCacheMemBmp;
            menuCacheFile.Checked = appSetting.isCacheFileImg;
            menuTitle.Checked = appSetting.isTitleShow;
            m_strMsgLast = null;
            // m_lstEvQue is filled on the UI thread and drained by tickEvQue on a worker thread,
            // so both sides lock it. m_lstEvProc is used only inside tickEvQue.
            m_lstEvQue = new List<GuiEvent>();
            m_lstEvProc = new List<GuiEvent>();
            //---
            m_iWait = appSetting.iPfmcWait;
            m_isLat = appSetting.isPfmcLat;
            m_iLat = appSetting.iPfmcLatMsec;
            m_iInterval = appSetting.iPfmcIntervalMsec;
            //---
            m_isOnReadFirst = false;
            m_isIdling = false;
            m_isTicking = false;
            m_isEvRedrawing = false;
            m_isEvRedrawing2 = false;
            m_isEvRedrawing2Prev = false;
            m_isEvRedrawing3 = false;
            m_isEvRedrawing3Prev = false;
            m_isSkipped = false;
            m_isSkippedPrev = false;
            m_isToUpdateTitle = true;
            // The title shows this loading text until progress updates replace it.
            m_strProgTitle = "[loading ...]";
            updateTitleReal();
            //---
            m_resizing = false;
            m_pntWndLocPrev = new Point(0, 0);
            m_wndStatePrev = FormWindowState.Normal;
            m_ActivatedNotRedraw = false;
            m_readProg = ReadProg.little;
            m_isLoadingPrev = false;
            m_isBkLoadingPrev = false;
            m_isStartingDrag = false;
            m_isMouseInterpreting = false;
            m_modeDragRealPrev = DragSetting.DragMode.none;
            m_modeDragProcPrev = DragSetting.DragMode.none;
            m_ptScrOnMouseDown = new Point(0, 0);
            m_ptScrOnMousePrev = new Point(0, 0);
            m_ptFormOnMouseDown = new Point(0, 0);
            m_ptFormOnMousePrev = new Point(0, 0);
            m_pt2dOrgOnMouseDown = new Pt2d();
            m_pt2dOrgOnMousePrev = new Pt2d();
            m_ptImgOnMouseDown = new Point(0, 0);
            m_iMouseXDiffSum = 0;
            m_iMouseYDiffSum = 0;
            m_iMouseXCur = 0;
            m_iMouseYCur = 0;
            m_dMouseXSens = appSetting.dMouseXSens;
            m_dMouseYSens = appSetting.dMouseYSens;
            m_isCursorHidden = false;
            m_cursorPrev = null;
            m_isDragSlice = false;
            m_isDragPos = false;
            m_isDragMag = false;
            m_isDragWlww = false;
            //---
            m_strODir_Conv = appSetting.strSaveDir;
            m_isOpenAfter_Conv = true;
            m_isIgnoreErr_Conv = false;
            m_isChFilename_Conv = false;
            m_strFilename_Conv = null;
            m_lstPCmd = null;
            //---
            m_isToImg_Conv = false;
            // Defaults for the per-view conversion and movie export settings.
            m_fmt_Conv = ImageFormat.Bmp;
            m_isWlww_Conv = false;
            m_wlww_Conv = new Wlww();
            m_iSpin_Conv = 0;
            m_isMirror_Conv = false;
            m_isInv_Conv = false;
            m_isSc_Conv = false;
            m_isSuv_Conv = false;
            m_isConvFmtDcm_Conv = false;
            m_fmtDcm_Conv = null;
            m_iSeAdd_Conv = 1000;
            m_isChStId_Conv = false;
            m_iStId_Conv = 0;
            m_isChStUid_Conv = false;
            m_isChPtName_Conv = false;
            m_strPtName_Conv = null;
            m_isChPtId_Conv = false;
            m_strPtId_Conv = null;
            m_isAnony_Conv = false;
            m_isPrivate_Conv = false;
            m_isCodec_Movie = true;
            m_strCodec_Movie = "MSVC";
            m_isOpenAfter_Conv = true;
            m_iFps_Movie = 15;
            m_iQuality_Movie = -1;
            //---
            if (m_dv.frmMdi.isAutoLayout)
            {
                // With auto layout, the MDI parent positions the views itself, so Windows must not
                // choose a start location.
                StartPosition = FormStartPosition.Manual;
            }
            //---
            MdiParent = m_dv.frmMdi;
        }

        [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.LinkDemand,
            Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            // In auto-layout mode, minimize and maximize system commands are handled by the MDI
            // layout instead of Windows. The low four bits of wParam are masked off because Win32
            // uses them internally for SC_* commands.
            if (m.Msg == WM_SYSCOMMAND && m_dv.frmMdi.isAutoLayout)
            {
                IntPtr iptSys = m.WParam;
                int isysCmd = iptSys.ToInt32() & 0xFFF0;
                switch (isysCmd)
                {
                    // Shrinks area 1 to width 100 with the pixel flag off and lets the parent
                    // rearrange the views. Returning without base.WndProc stops Windows from
                    // really minimizing the window.
                    case SC_MINIMIZE:
                        {
                            state = State.min;
                            m_dx.iArea1Wid = 100;
                            m_dx.isArea1Px = false;
                            m_dv.frmMdi.arrangeFv(false);
                            m_isNewStrInf = true;
                            m_isNewStrDraw = true;
                            m_isNewStrProg = true;
                            m_isNewStrFusion = true;
                            return;
                        }
                    // Maximize toggles between three states. From min, the view becomes max only
                    // if the MDI parent reports max mode, otherwise normal. From max it goes to
                    // normal, and from normal it goes to max. Example: a normal view gets
                    // SC_MAXIMIZE and becomes max; a second SC_MAXIMIZE returns it to normal.
                    case SC_MAXIMIZE:
                        {
                            if (State.min == m_state)
                            {
                                m_dv.frmMdi.updateMax();
                                if (m_dv.frmMdi.isMax)
                                {
                                    m_dv.frmMdi.maxmizeFv(this);
                                }
                                else
                                {
                                    state = State.normal;
                                }
                            }
                            else if (State.max == m_state)
                            {
                                state = State.normal;
                            }
                            else
                            {
                                state = State.max;
                            }
                            // Restores the area-1 settings that the minimize branch overwrote.
                            m_dx.isArea1Px = m_isArea1Px;
                            m_dx.iArea1Wid = m_iArea1Wid;
                            m_dv.frmMdi.arrangeFv(false);
                            m_isNewStrInf = true;
                            m_isNewStrDraw = true;
                            m_isNewStrProg = true;
                            m_isNewStrFusion = true;
                            return;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
            base.WndProc(ref m);
            // ヒットテストの結果を書き換える
            if (m.Msg == WM_NCHITTEST)
            {
                // In Win32, hit-test result 1 is HTCLIENT and 2 is HTCAPTION.
                if (m.Result.ToInt32() == 1)
                {
                    // クライアント領域をタイトルバー扱いにし、ドラッグでウィンドウを移動できるようにする
                    m.Result = (System.IntPtr)2;
                }
            }
        }

        public void updateLstSlicesToSaveMem()
        {
            m_dd.updateLstSliceToSaveMem();
        }

        public List<dcm_lib.dcmSlice2> lstSliceToSaveMem { get { return m_dd.lstSliceToSaveMem; } }
        public void saveMemOfCheckedSlices()
        {
            m_dd.saveMemOfCheckedSlices();
        }

        /// <summary>
        /// Handles at most one kind of pending work per call. A normal message is shown and the
        /// call returns. Otherwise a fatal message is shown and the form is closed. Otherwise
        /// postponed follow-ups run if the view is minimized. Then the call stops while loading or
        /// during mouse or redraw work, performs any redraw deferred from Activated, and advances
        /// the idle cache. Exceptions are swallowed.
        /// </summary>
        public void onIdle()
        {
            if (m_isIdling) return; // onIdleでビジーの時、再度onIdle動かすと無応答になることがあったので 2012/01/09
            if (m_isClosing) return; // onIdle閉じてからも走ってた
            try
            {
                m_isIdling = true;

                if (null != m_strMsg)
                {
                    // The message is cleared even when it could not be shown because the form is
                    // not created or is being disposed; otherwise it would repeat on every idle.
                    if (Created && !Disposing) MessageBox.Show(this, m_strMsg, FormMdi_str._VIEWER_NAME);
                    m_strMsg = null;
                    return;
                }
                if (null != m_strMsgLast)
                {
                    try
                    {
                        if (Created && !Disposing) MessageBox.Show(this, m_strMsgLast, FormMdi_str._VIEWER_NAME);
                        Close();
                        // Errors during close are swallowed, and the return afterwards keeps the
                        // rest of the method off a disposed form.
                        Dispose();
                    }
                    catch { }
                    return;
                }
                // 最小化の場合は時間の掛かるほかのビューからの影響を遅延させる
                if (State.min == state)
                {
                    followSlicePostponed();
                    followWlwwPostponed();
                    followPtLnkPostponed();
                    followCrossRefPostponed();
                }
                //---
                // 情報更新中にここに入ってくる
                if (m_dd.isLoading) return;
                if (m_isMouseInterpreting || m_isEvRedrawing) return; // マウスイベントでの再描画などもあるので
                if (m_ActivatedNotRedraw)
                {
                    m_ActivatedNotRedraw = false;
                    redraw(); // アクティベート時の再描画(そのほかのビューの再描画を起こすため、アクティベート内では不可) 2012/05/31
                }
                m_dd.proceedIdleCache();
            }
            catch { }
            finally
            {
                // Resets the guard even after an early return or an exception, so the next idle
                // call is not blocked.
                m_isIdling = false;
            }
        }

        /// <summary>
        /// Runs on every tick until closing: copies the MDI memory-over flag into DirDcm and
        /// refreshes the title.
        /// </summary>
        public void onTick()
        {
            if (m_isClosing) return;   // onTick閉じてからも走ってた
            m_dd.isMemOver = m_dv.frmMdi.isMemOver;   // m_dd.isMemOverだけは見たいので
            updateTitleReal();
        }

        /// <summary>
        /// Each tick starts a new thread for tickEvQue. The m_isTicking flag makes a thread return
        /// at once if an earlier one is still working.
        /// </summary>
        private void m_timer_Tick(object sender, EventArgs e)
        {
            if (m_isOnReadFirst) onReadFirstCtrl();
            Thread th = new Thread(new ThreadStart(tickEvQue));
            th.Start();
        }

        /// <summary>
        /// Takes the queued events that are at least m_iLat milliseconds old and removes them from
        /// the queue. It merges runs of adjacent events of the same kind with GuiEvent.add and then
        /// calls the matching handler for each merged event. Example: with m_iLat 50 and a queue of
        /// Move at -80 ms, Move at -60 ms, Wheel at -55 ms and Move at -10 ms, the first three are
        /// taken. The two moves become one event and the wheel is handled separately, while the
        /// last move waits for a later tick.
        /// </summary>
        private void tickEvQue()
        {
            // 非同期メソッドの中で非同期に呼ばれるとトラブるので
            if (m_isTicking)
            {
                return;
            }
            try
            {
                m_isTicking = true;
                updateTitleReal();
                if (m_lstEvQue.Count < 1)
                {
                    return;
                }
                DateTime dtNow = DateTime.Now;
                // Cutoff time: any event stamped at or before now minus the latency is ready.
                dtNow = dtNow.AddMilliseconds((double)m_iLat * -1);
                List<GuiEvent> lstGem = new List<GuiEvent>();
                // Copies the due events under the lock, so the UI thread can keep queuing while
                // they are handled.
                lock (m_lstEvQue)
                {
                    foreach (GuiEvent em in m_lstEvQue)
                    {
                        if (em.dt <= dtNow)
                        {
                            lstGem.Add(em);
                        }
                    }
                }
                GuiEvent emPrev = null;
                GuiEvent em2;
                for (int i = 0; i < lstGem.Count; i++)
                {
                    em2 = lstGem[i];
                    lock (m_lstEvQue) m_lstEvQue.Remove(em2);
                    if (emPrev == null)
                    {
                        emPrev = em2;
                        continue;
                    }
                    // Only neighbours merge, so Move, Wheel, Move stays three separate dispatches.
                    if (emPrev.kind == em2.kind)
                    {
                        emPrev.add(em2);
                        continue;
                    }
                    m_lstEvProc.Add(emPrev);
                    emPrev = em2;
                }
                if (emPrev != null)
                {
                    m_lstEvProc.Add(emPrev);
                }
                // These handlers run on this worker thread, not on the UI thread.
                foreach (GuiEvent em3 in m_lstEvProc)
                {
                    switch (em3.kind)
                    {
                        case GuiEvent.Kind.MouseWheel:
                            FormView_MouseWheel(em3.iDelta, em3.keyData);
                            break;
                        case GuiEvent.Kind.MouseMove:
                            pbox_MouseMove(em3.ptMouse, em3.mbtn, em3.keyData, em3.iXDiff, em3.iYDiff, em3.isStopped);
                            break;
                        case GuiEvent.Kind.MouseDown:
                            pbox_MouseDown(em3.ptMouse, em3.mbtn, em3.keyData);
                            break;
                        case GuiEvent.Kind.MouseUp:
                            pbox_MouseUp(em3.ptMouse, em3.mbtn, em3.keyData);
                            break;
                        case GuiEvent.Kind.PrevKeyDown:
                            FormView_PreviewKeyDown(em3.keyData);
                            break;
                        case GuiEvent.Kind.KeyDown:
                            FormView_KeyDown(em3.keyData);
                            break;
                    }
                }
                // Cleared after dispatch so the same merged events are not handled again on the
                // next tick.
                m_lstEvProc.Clear();
            }
            catch
            {
            }
            finally
            {
                m_isTicking = false;
            }
        }

        private void FormView_Load(object sender, EventArgs e)
        {
            try
            {
                updateStyle();
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        /// <summary>
        /// Does the first-display setup once. If m_dx.initialize returns true, the method returns
        /// with m_isShown still false, so the next Shown or Activated event tries again. On success
        /// it logs the full window state, applies the layout, marks the file as new, starts the
        /// timer and redraws.
        /// </summary>
        private void myShown()
        {
            if (m_dx.initialize(this, pbox))
            {
                return;
            }
            m_isShown = true;
            m_dv.logWndAll(this.Location, this.Size, WindowState, true);
            applyLayout(-2);
            checkChangeAndLogWnd();
            m_dv.isNewFile = true;
            restartTimer();
            redraw();
        }

        private void FormView_Shown(object sender, EventArgs e)
        {
            try
            {
                // Shown and Activated can come in either order, and whichever arrives first runs
                // myShown. m_isShown stops it from running twice.
                if (!m_isShown)
                {
                    myShown();
                }
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        } // FormView_Shown

        /// <summary>
        /// Redraws the other views, marks the view as no longer real, releases drawing resources
        /// and closes DirDcm. After m_dd is set to null, the setters that pass values to it do
        /// nothing. Errors are swallowed because the form is already closed.
        /// </summary>
        private void FormView_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                redrawAllOthers(false);
                m_dv.isReal = false;
                disposeDx();
                m_dd.close();
                m_dd = null;
            }
            catch
            {
            }
        }

        private void FormView_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Set first so that onIdle and onTick, which may still fire, return straight away.
                m_isClosing = true;
                stopTimer();
                stopCineTimer();
                m_dv.logClose();
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        /// <summary>
        /// Makes this the active view of the MDI parent and colors its bar, finishes first display
        /// if needed, and logs the activation. It updates cross references and correspondences for
        /// the other views and flushes them. The view's own redraw is left to onIdle through
        /// m_ActivatedNotRedraw.
        /// </summary>
        private void FormView_Activated(object sender, EventArgs e)
        {
            try
            {
                m_dv.frmMdi.fvActive = this;
                BackColor = appSetting.colViewBarActive;
                if (!m_isShown)
                {
                    myShown();
                }
                m_dv.logWndAct();
                checkChangeAndLogWnd();
                leadCrossRef(false);
                clearCorrespondAll(false);
                flushDvAllOthers();
                m_ActivatedNotRedraw = true; // 再描画する
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        private void FormView_Deactivate(object sender, EventArgs e)
        {
            try
            {
                BackColor = appSetting.colViewBarInactive;
                checkChangeAndLogWnd();
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        } // FormView_Deactivate

        /// <summary>
        /// Ignored while the user is drag-resizing, between ResizeBegin and ResizeEnd. ResizeEnd
        /// then does the size check once, instead of on every intermediate size.
        /// </summary>
        private void FormView_Resize(object sender, EventArgs e)
        {
            try
            {
                if (m_resizing)
                {
                    return;
                }
                checkChangeAndLogWnd();
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        private void FormView_ResizeBegin(object sender, EventArgs e)
        {
            m_resizing = true;
        }

        private void FormView_ResizeEnd(object sender, EventArgs e)
        {
            try
            {
                // Clears the flag before the check, so checkChangeAndLogWnd applies the final
                // size.
                m_resizing = false;
                checkChangeAndLogWnd();
                if (!m_isShown)
                {
                    return;
                }
                if (m_dx.enumState != amy_dx.dx.state.idle)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        private void pbox_Resize(object sender, EventArgs e)
        {
            // すべてFormで行っているので未使用
        }

        private void FormView_Move(object sender, EventArgs e)
        {
            try
            {
                // The parent is told about a move only when the user drags the active view itself.
                // Moves made by the layout code are left out, so arranging views does not feed
                // back into arranging.
                if (!m_isLayouting && m_dv.frmMdi.isAutoLayout && isActiveMdiChild)
                {
                    m_dv.frmMdi.movingFv(this);
                }
                // Recording the location here means checkChangeAndLogWnd will not log the same
                // position a second time.
                m_pntWndLocPrev = Location;
                m_dv.logWndPt(this.Location);
                m_pntWndLocPrev = Location;
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }//

        /// <summary>
        /// Keeps the image centred and scaled in proportion when the window size changes. The scale
        /// is the square root of the area ratio. Example: going from 400x300 to 800x600 gives
        /// sqrt(480000/120000) = 2. With X = 10, iImgWidthSub1 = 511 and dMagX = 1, dPtX = 10 + 200
        /// - 511*1*(2-1)/2 = -45.5, and the magnification becomes 2.
        /// </summary>
        private void adjPosMag(Size szWndPrevArg, Size szWndNewArg)
        {
            // Nothing is adjusted during playback or while the dcmva run is active. Sizes of zero
            // or below 16 pixels return early, which also stops further recursion.
            if (m_dv.frmMdi.isPlaying || m_dv.frmMdi.isRunDcmva) return;
            // これ以上の再帰を防止するために
            if (0 == szWndPrevArg.Width || 0 == szWndPrevArg.Height ||
                0 == szWndNewArg.Width || 0 == szWndNewArg.Height)
                return;
            if (szWndPrevArg.Width < 16 || szWndPrevArg.Height < 16 ||
                szWndNewArg.Width < 16 || szWndNewArg.Height < 16)
                return;
            //---
            if (null == m_slice) return;
            m_statePrevAdj = m_state;
            //---
            // ウィンドウをフィットさせる場合は例外処理する必要があるので、
            if (State.min == m_state || State.max == m_state)
            {
                double[] aryRet = getAdPtMagFit(m_slice, pbox.ClientSize);
                if (null != aryRet && 4 == aryRet.Length)
                {
                    updateMagPpmOfDvWithMag(aryRet[0], aryRet[1]);
                    m_dv.updateImgPt(new Pt2d(aryRet[2], aryRet[3]));
                    redraw();
                    return;
                }
            }
            //---
            Pt2d pt2dOrg = m_dv.pt2dImg;
            double dPtX, dPtY;
            double dScale = Math.Sqrt((double)szWndNewArg.Width * (double)szWndNewArg.Height / ((double)szWndPrevArg.Width * (double)szWndPrevArg.Height));
            // For odd spin values (90 or 270 degrees) the image is drawn rotated, so its height is
            // used along X and its width along Y.
            if (0 < m_dv.iSpin % 2)
            {
                dPtX = pt2dOrg.X + ((szWndNewArg.Width - szWndPrevArg.Width) / 2.0) - (double)m_slice.iImgHeightSub1 * m_dv.dMagX * (dScale - 1.0) / 2.0;
                dPtY = pt2dOrg.Y + ((szWndNewArg.Height - szWndPrevArg.Height) / 2.0) - (double)m_slice.iImgWidthSub1 * m_dv.dMagY * (dScale - 1.0) / 2.0;
            }
            else
            {
                dPtX = pt2dOrg.X + ((szWndNewArg.Width - szWndPrevArg.Width) / 2.0) - (double)m_slice.iImgWidthSub1 * m_dv.dMagX * (dScale - 1.0) / 2.0;
                dPtY = pt2dOrg.Y + ((szWndNewArg.Height - szWndPrevArg.Height) / 2.0) - (double)m_slice.iImgHeightSub1 * m_dv.dMagY * (dScale - 1.0) / 2.0;
            }
            changeImgPtMag(new Pt2d(dPtX, dPtY), m_dv.dMagX * dScale, m_dv.dMagY * dScale, false, false);
        }

        /// <summary>
        /// With auto layout and a hidden view bar, the form draws its own close, maximize and
        /// minimize boxes from right to left in a 16-pixel strip along the top. The picture box
        /// takes the rest of the client area, and the minimize box is hidden while the view is
        /// minimized. Otherwise the picture box fills the whole client area. adjPosMag compares
        /// against m_szWndPrev, so this must run before that field is updated to the new size.
        /// </summary>
        public void adjPboxSize()
        {
            if (m_dv.frmMdi.isAutoLayout && m_dv.frmMdi.isHideViewBar)
            {
                pboxClose.Location = new Point(this.ClientSize.Width - pboxClose.Width, 0);
                pboxClose.Visible = true;
                pboxMax.Location = new Point(pboxClose.Left - pboxMax.Width, 0);
                pboxMax.Visible = true;
                pboxMin.Location = new Point(pboxMax.Left - pboxMin.Width, 0);
                if (State.min == m_state) pboxMin.Visible = false;
                else pboxMin.Visible = true;
                pbox.SetBounds(0, 16, ClientSize.Width, ClientSize.Height - 16);
            }
            else
            {
                pboxClose.Visible = false;
                pboxMax.Visible = false;
                pboxMin.Visible = false;
                pbox.Bounds = this.ClientRectangle;
            }
            //---
            // 描画関連
            refreshDx();
            adjPosMag(m_szWndPrev, this.Size);
            // 文字関連
            m_isNewStrInf = true;
            m_isNewStrDraw = true;
            m_isNewStrProg = true;
            m_isNewStrFusion = true;
        }

        private void checkChangeAndLogWnd()
        {
            // 最大化化・最小化中の設定は最終状態を保存する
            if (this.WindowState != m_wndStatePrev && m_isShown)
            {
                m_dv.logWndWs(this.WindowState);
            }
            m_wndStatePrev = this.WindowState;
            if (Location != m_pntWndLocPrev && m_isShown)
            {
                m_dv.logWndPt(this.Location);
            }
            m_pntWndLocPrev = Location;
            // Minimized windows are left out, so their small size is neither recorded nor laid
            // out.
            if (FormWindowState.Minimized != this.WindowState)
            {
                // updateStyle is called first and always runs; the size comparison matters only
                // when it returns false.
                if (updateStyle() || this.Size != m_szWndPrev)
                {
                    adjPboxSize();
                }
                if (this.Size != m_szWndPrev)
                {
                    m_szWndPrev = this.Size;
                    if (m_isShown)
                    {
                        m_dv.logWndSz(this.Size);
                    }
                }
                m_szWndPrev = this.Size;
            }
        }

        private void pbox_Paint(object sender, PaintEventArgs e)
        {
            // Painting is skipped while the MDI parent moves views and before first display has
            // succeeded.
            if (m_dv.frmMdi.isMoving) return;
            if (m_isShown)
            {
                m_dx.redraw();
            }
        }

        private void FormView_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                // The label is shown while the pointer is outside the form and hidden by MouseMove
                // while the pointer is over it.
                lblMain.Show(); //-3399 右上の二重再描画問題は気にしないで
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        private void FormView_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                lblMain.Hide(); //-3399 右上の二重再描画問題は気にしないで
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        private void FormView_MouseWheel(object sender, MouseEventArgs e)
        {
            try
            {
                // Modifier keys are read now, when the event is queued, because they may have
                // changed by the time tickEvQue handles it.
                if (m_isLat)
                {
                    lock (m_lstEvQue) m_lstEvQue.Add(new GuiEvent(GuiEvent.Kind.MouseWheel, DateTime.Now, sender, e, Control.ModifierKeys));
                }
                else
                {
                    FormView_MouseWheel(e.Delta, ModifierKeys);
                }
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        private void FormView_MouseWheel(int iDeltaArg, Keys keyArg)
        {
            try
            {
                // Wheel input that arrives while another mouse action or a redraw is being handled
                // is dropped, not queued.
                if (m_isMouseInterpreting || m_isEvRedrawing3)
                {
                    return;
                }
                m_isMouseInterpreting = true;
                WheelSetting.WheelMode wm = getWheelModeFromKey(keyArg);
                switch (wm)
                {
                    // A negative delta (wheel turned toward the user) moves forward. For example,
                    // delta -120 in slice8 mode calls changeSliceIdx(0, 8), and +120 calls it with
                    // -8. Zoom and fusion use the same sign rule with a step of 16.
                    case WheelSetting.WheelMode.slice1:
                        {
                            changeSliceIdx(0, iDeltaArg < 0 ? 1 : -1);
                            break;
                        }
                    case WheelSetting.WheelMode.slice8:
                        {
                            changeSliceIdx(0, iDeltaArg < 0 ? 8 : -8);
                            break;
                        }
                    case WheelSetting.WheelMode.slice16:
                        {
                            changeSliceIdx(0, iDeltaArg < 0 ? 16 : -16);
                            break;
                        }
                    case WheelSetting.WheelMode.zoom:
                        {
                            changeImgMag256Modify(iDeltaArg < 0 ? 16 : -16, false, false);
                            break;
                        }
                    case WheelSetting.WheelMode.fuUpDown:
                        {
                            changeFusionModify((iDeltaArg < 0 ? 16 : -16), true);
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
            finally
            {
                // Released in finally, so an exception in a handler does not block later wheel
                // input.
                m_isMouseInterpreting = false;
            }
            return;
        }

        /// <summary>
        /// Only Shift and Control are passed on, so Alt and other modifiers do not affect the wheel
        /// mode.
        /// </summary>
        private WheelSetting.WheelMode getWheelModeFromKey(Keys keysModArg)
        {
            bool isShift = 0 != ((int)keysModArg & (int)Keys.Shift);
            bool isCtrl = 0 != ((int)keysModArg & (int)Keys.Control);

            return m_dv.frmMdi.wheelSetting.getModByModifier(isShift, isCtrl);
        }
    }// class
}// namespace
