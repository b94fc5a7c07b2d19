/*
 * Sets up the main MDI window of an image viewer and drives it afterwards. The static constructor
 * locates the history file, and the instance constructor fills in missing first-run settings and
 * saves them before building the controls. FormMdi_Load then copies many stored options into menu
 * check marks and view state. Shown and Activated only raise a one-shot flag; startup later opens
 * the play window, tracks MDI children, starts a 10 ms UI timer and passes command-line arguments
 * to commander. Each timer tick redraws, refreshes memory and child views, runs any queued command
 * and advances log playback, while processAbyGaze turns a raw gaze packet into a status-bar line.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Timers;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using misc;
using img_prinerix;
using dcm_lib;
using amy_dx;
using dmy_dx;
using coor;
using dcm_setting;
using path_scr;
using System.Threading;
using AForge.Video.VFW;

namespace dcm_viewer
{
    public partial class FormMdi : Form
    {
        /// <summary>
        /// Runs once before the first FormMdi is created. It builds the history path as
        /// LocalApplicationData\ProductName\history.txt, hands it to initializeHistFile and creates
        /// the tab separator that the instance constructor uses to split strDirEx. Any exception is
        /// swallowed, so form creation goes on even if the folder cannot be resolved.
        /// </summary>
        static FormMdi()
        {
            try
            {
                //----------------
                // ★アプリのメジャーバージョンを変更したら、ここを修正する。
                //----------------
                string strDir = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    Application.ProductName);

                // sm_strHistory is static, so every FormMdi instance shares the one history file
                // path.
                sm_strHistory = Path.Combine(strDir, "history.txt");
                initializeHistFile(sm_strHistory, false);

                ACH_TAB = new char[] { '\t' };
            }
            catch
            {
            }
        }

        /// <summary>
        /// Every settings read and every Save in this class goes through this shared default
        /// Settings instance. Values assigned to it persist only when Save is called.
        /// </summary>
        private dcm_viewer.Properties.Settings appSetting = dcm_viewer.Properties.Settings.Default;

        /// <summary>
        /// Fills in missing first-run values (install date, install number, memory limit) and saves
        /// them. It then resets all per-session state, and only after that calls
        /// InitializeComponent and applies background, layout and bar settings to the new controls.
        /// </summary>
        public FormMdi()
        {
            //
            // 設定ファイルの入力。
            //
            if (appSetting.dtInstall < new DateTime(1900, 1, 1))
            {
                // A dtInstall before 1900 is treated as never set, since a default DateTime is
                // year 1. Upgrade is tried first, and only if the value is still unset does the
                // current time become the install date.
                appSetting.Upgrade();
                if (appSetting.dtInstall < new DateTime(1900, 1, 1))
                {
                    appSetting.dtInstall = DateTime.Now;
                }
            }

            m_iNumInstall = appSetting.iNumInstall;
            // Zero means no install number exists yet. A random one is drawn and stored in
            // settings, and the Save call further down writes it to disk.
            if (m_iNumInstall == 0)
            {
                // The seed is the current millisecond, 0 to 999, so this draw can produce only a
                // thousand different numbers. Next may itself return 0, in which case the next
                // start draws again.
                Random rand = new Random(DateTime.Now.Millisecond);
                m_iNumInstall = rand.Next();
                appSetting.iNumInstall = m_iNumInstall;
            }

            // m_iNumAppIns is read and written back unchanged here.
            m_iNumAppIns = appSetting.iNumAppIns;
            appSetting.iNumAppIns = m_iNumAppIns;

            // Per-session state starts empty: the serial counter, the old-to-new UID map and the
            // next view number.
            m_iNumSerial = 0;
            m_dicStrUidNewByOld = new Dictionary<string, string>();
            DateTime now = DateTime.Now;
            // m_strUnique is the launch time as 17 fixed-width digits, yyyyMMddHHmmssfff; a time
            // of 09:05:07.042 contributes the tail 090507042. Because every field is zero-padded,
            // strings from different launches compare in time order.
            m_strUnique =
                now.Year.ToString("0000") +
                now.Month.ToString("00") +
                now.Day.ToString("00") +
                now.Hour.ToString("00") +
                now.Minute.ToString("00") +
                now.Second.ToString("00") +
                now.Millisecond.ToString("000");
            m_iNewViewNo = 0;

            m_isHiddenEx = appSetting.isHiddenEx;
            string strDirEx = appSetting.strDirEx;
            if (strDirEx != null)
            {
                // strDirEx holds several folders joined by tabs. A null setting leaves m_astrDirEx
                // null rather than an empty array, so code reading it has to allow for null.
                m_astrDirEx = strDirEx.Split(ACH_TAB);
            }
            else
            {
                m_astrDirEx = null;
            }

            // Log recording and playback start idle, with no open writer, no loaded lines and the
            // command cursor at the first line.
            m_swLogRec = null;
            m_lstLine = new List<LogLine>();
            m_iCurCmd = 0;

            // Views are tracked twice: by view number in the two dictionaries, and as a list in
            // m_lstFv.
            m_dicDvByViewNo = new Dictionary<int, DataView>();
            m_dicFvByViewNo = new Dictionary<int, FormView>();
            m_lstFv = new List<FormView>();

            // m_isShown makes my_Shown act only once.
            m_isShown = false;
            m_isEndSession = false;

            // No timer exists yet because startup creates it. m_iTimesTimer counts ticks modulo
            // 100 in m_timer_Tick.
            m_timer = null;
            m_iTimesTimer = 0;

             m_isPlayInteracting = false;
             m_isPlaying = false;
            // m_isTicking is the re-entry guard checked at the top of m_timer_Tick.
            m_isTicking = false;
            m_tsLogNow = new TimeSpan();
            m_dtPlayPos = new DateTime();

            // These are the default gammas. FormMdi_Load replaces them when current.gamma and
            // currentFu.gamma exist and load.
            m_gam = new Gamma();
            m_gamFu = new Gamma();

            m_modeDragLtCur = DragSetting.DragMode.None;
            m_loupeMag = LoupeMag.x100;
            m_loupeSize = LoupeSize.x128;

            m_dicPt3dRefByStrStUid = new Dictionary<string, Pt3d>();
            m_dicPt3dRefByStrSeUid = new Dictionary<string, Pt3d>();

            //
            // 現在のスレッドのカルチャとUIカルチャを新しいカルチャに変更する。
            //
            string strIniLang = appSetting.strIniLang;
            // The UI culture is changed only for a non-empty strIniLang, and it is changed before
            // InitializeComponent. Localized designer code reads its resources for the current UI
            // culture, so setting it later would leave the controls in the system language.
            if (strIniLang != null && 0 < strIniLang.Length)
            {
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(strIniLang);
            }

            //
            // メモリ使用率。
            //
            int iMemMax = appSetting.iMemMax;
            // An iMemMax of 0 means no limit has been chosen yet, so one is derived from physical
            // memory. Under 4,000,000,000 bytes the limit is half of it; otherwise it is
            // everything except 2,000,000,000 bytes. The result is stored in units of 1,000,000
            // bytes: 8,000,000,000 gives 6000, and 3,000,000,000 gives 1500.
            if (iMemMax == 0)
            {
                Microsoft.VisualBasic.Devices.ComputerInfo info =
                    new Microsoft.VisualBasic.Devices.ComputerInfo();
                ulong mem = info.TotalPhysicalMemory;
                ulong i64MemMax;
                if (mem < (ulong)4000000000U)
                {
                    i64MemMax = mem / 2;
                }
                else
                {
                    i64MemMax = mem - (ulong)2000000000U;
                }

                appSetting.iMemMax = (int)(i64MemMax / 1000000);
            }
            // The 1000L factors make the product a long value. In int arithmetic 6000 * 1000 *
            // 1000 would overflow; here it yields 6,000,000,000 bytes. Used memory starts at zero
            // and not over the limit.
            m_lMemMax = appSetting.iMemMax * 1000L * 1000L;
            m_lMemUsed = 0;
            m_isMemOver = false;

            //
            // 設定保存時刻。
            //
            m_dtLastSave = DateTime.Now;

            //
            // 最小限の状態のコマンド。
            //
            m_lstCmdMini = new List<PathCmd>();
            // strInfMini is parsed into PathCmd entries, and analizePathCmd returns an error
            // string on failure. In that case the whole list is replaced by null, so m_lstCmdMini
            // is either a fully parsed list or null, never a partial one.
            string strErrMini = PathCmd.analizePathCmd(m_lstCmdMini, appSetting.strInfMini);
            if (strErrMini != null)
            {
                m_lstCmdMini = null;
            }

            //
            // 現在の設定を保存する。
            //
            appSetting.Save();

            //
            // ★★★ここから、①フォームデザイナで生成するコードをここに書く。
            //
            InitializeComponent();

            //
            // 背景
            //
            if (appSetting.isWndBgPict)
            {
                // With a picture background, setWndBg is called only when applyImg returns true.
                // Without a picture, the color is applied directly.
                if (applyImg(appSetting.strImgWndBg))
                {
                    setWndBg(appSetting.colWndBg);
                }
            }
            else
            {
                setWndBg(appSetting.colWndBg);
            }

            //
            // 設定を保存。背景用。
            //
            m_isWndGzBgPict = appSetting.isWndBgPict;
            m_strImgWndBg = appSetting.strImgWndBg;

            // These handlers are attached here because InitializeComponent has just created the
            // controls.
            mc.Paint += new PaintEventHandler(mc_Paint);
            mc.Resize += new EventHandler(mc_Resize);

            setILayIcon(appSetting.iLayIcon);
            // The row and column counts are stored before updateMenuRows and updateMenuColumns
            // run.
            m_iXLayout = appSetting.iXLayout;
            m_iYLayout = appSetting.iYLayout;
            updateMenuRows();
            updateMenuColumns();
            isAutoLayout = appSetting.isAutoLayout;

            menuWndBarCustom.Checked = appSetting.isViewBarCustom;
        }

        /// <summary>
        /// Runs on the UI thread with a nominal 10 ms interval. m_iTimesTimer cycles 1 to 99 and
        /// then 0, so 0 marks every 100th tick (about a second) and multiples of 25 mark every 25th
        /// tick (about a quarter second). On the 0 tick both kinds of work run.
        /// </summary>
        private void m_timer_Tick(object sender, EventArgs e)
        {
            // Guards against nested ticks. If anything below pumps messages, such as a modal
            // dialog from errMsgBox, the timer keeps firing on the same thread; the nested Tick
            // returns at once instead of running the work a second time.
            if (m_isTicking)
            {
                return;
            }

            try
            {
                m_isTicking = true;

                // The counter runs ..., 24, 25 (quarter tick), ..., 99, 0 (both kinds). The modulo
                // keeps it in 0..99.
                m_iTimesTimer = (m_iTimesTimer + 1) % 100;

                bool isPmersTimer = (0 == m_iTimesTimer);
                bool isPsecTimer = (0 == m_iTimesTimer % 25);

                if (isPmersTimer)
                {
                    // The full redraw is skipped while the window is minimized.
                    if (WindowState != FormWindowState.Minimized)
                    {
                        redrawAll();
                    }
                }

                if (isPsecTimer)
                {
                    // On each quarter tick, memory use is refreshed and onTick runs for each view
                    // in aFv. The title is then updated when (clock shown and play status not
                    // shown) or memory shown, because && binds tighter than ||.
                    updateMem();

                    foreach (FormView fv in aFv)
                    {
                        fv.onTick();
                    }

                    if (menuWndClock.Checked && !menuLogPlayStatus.Checked ||
                        menuWndMemory.Checked)
                    {
                        updateTitleReal(null);
                    }
                }

                // m_astrCmd is a pending command array set outside this method. Before commander
                // runs it, the window is made visible, activated and restored from minimized; the
                // field is then set to null so the command runs only once.
                if (m_astrCmd != null)
                {
                    Visible = true;
                    Activate();
                    if (WindowState == FormWindowState.Minimized)
                    {
                        WindowState = FormWindowState.Normal;
                    }

                    commander(m_astrCmd);

                    m_astrCmd = null;
                }

                //
                // 再生中なら一つ進める。
                //
                if (m_isPlaying)
                {
                    // playOneLine is called once per tick for as long as m_isPlaying stays set.
                    playOneLine();
                }
            }
            catch (Exception ex)
            {
                // An error from any step is shown and ends this tick. The finally block releases
                // the guard so later ticks still run.
                Share.errMsgBox(this, ex);
            }
            finally
            {
                m_isTicking = false;
            }

        }

        /// <summary>
        /// Decodes a gaze sample from raw bytes with StruGaze.ToStruGaze and shows the gaze point
        /// and timestamp in status field 0. It returns "OK", or "ERROR:" followed by the exception
        /// message and stack trace, so the caller gets failures as text rather than as an
        /// exception.
        /// </summary>
        public string processAbyGaze(byte[] abyGazeArg)
        {
            try
            {
                StruGaze struGaze = StruGaze.ToStruGaze(abyGazeArg);
                bool isDraw = true;
                float x, y;
                // The code treats a validity of 0 as usable. When exactly one eye has 0, only that
                // eye's position is taken; when both have 0, the two positions are averaged, so x
                // values of 0.40 and 0.44 give 0.42. When neither eye has 0, nothing is drawn.
                if (struGaze.validity_lefteye == 0 || struGaze.validity_righteye == 0)
                {
                    if (struGaze.validity_lefteye == 0 && struGaze.validity_righteye != 0)
                    {
                        x = struGaze.x_gazepos_lefteye;
                        y = struGaze.y_gazepos_lefteye;
                    }
                    else if (struGaze.validity_lefteye != 0 && struGaze.validity_righteye == 0)
                    {
                        x = struGaze.x_gazepos_righteye; ;
                        y = struGaze.y_gazepos_righteye;
                    }
                    else if (struGaze.validity_lefteye == 0 && struGaze.validity_righteye == 0)
                    {
                        x = (struGaze.x_gazepos_lefteye + struGaze.x_gazepos_righteye) / 2;
                        y = (struGaze.y_gazepos_lefteye + struGaze.y_gazepos_righteye) / 2;
                        float f = (struGaze.distance_lefteye + struGaze.distance_righteye) / 2;
                    }
                    else
                    {
                        isDraw = false;
                        x = y = 0F;
                    }
                }
                else
                {
                    isDraw = false;
                    x = y = 0F;
                }

                if (isDraw)
                {
                    // Positions are multiplied by the primary screen's width and height, so x =
                    // 0.25 on a 1920-pixel-wide screen shows 480; the int cast drops the fraction.
                    // Both timestamp parts are printed as received.
                    setStatusText(0, "EYE:(" + ((int)(x * Screen.PrimaryScreen.Bounds.Width)) + "," + ((int)(y * Screen.PrimaryScreen.Bounds.Height))
                        + ") sec:" + struGaze.timestamp_sec + " msec:"
                        + struGaze.timestamp_microsec);
                }
            }
            catch (Exception ex)
            {
                return "ERROR:" + ex.Message + "\n" + ex.StackTrace;
            }

            return "OK";
        }

        /// <summary>
        /// Places the window, builds the drag, wheel, WL/WW and overlay settings from their stored
        /// strings, and loads the current gamma and clut files. It also recreates the cache folder
        /// and copies stored options into menu checks and view state. One try block covers the
        /// whole method, so an exception skips every step after it and leaves later menus in their
        /// designer state.
        /// </summary>
        private void FormMdi_Load(object sender, EventArgs e)
        {
            try
            {
                // The saved position and size are passed to Wnd.setWithinScreen together with a
                // fixed 640x480 size.
                Wnd.setWithinScreen(this, appSetting.ptFormMdi, appSetting.szFormMdi,
                    new Size(640, 480));

                //
                // 設定を確認する
                //

                //
                // ドラッグ反応の設定。
                //
                string strDragList = appSetting.strIniViewDragList;
                // m_dragSetting has to exist here because setLDrag, near the end of this method,
                // reads modLtC0S0 from it.
                m_dragSetting = new DragSetting(strDragList);

                //
                // ホイール反応の設定。
                //
                string strWheelList = appSetting.strIniViewWheelList;
                m_wheelSetting = new WheelSetting(strWheelList);

                //
                // 初期値。
                //
                string strWlwwDefault = appSetting.strWlwwDefault;
                m_wlwwDefault = new Wlww(strWlwwDefault);

                //
                // WL/WWの設定。
                //
                string strWlwwList = appSetting.strIniViewWlwwList;
                m_wlwwSetting = new WlwwSetting(strWlwwList);

                //
                // gamma。
                //
                if (appSetting.isMenuIniViewGammaMdi)
                {
                    menuIniViewGammaMdi.Checked = true;
                    menuIniViewGammaCustom.Checked = false;
                }
                else
                {
                    menuIniViewGammaMdi.Checked = false;
                    menuIniViewGammaCustom.Checked = true;
                }

                {
                    // current.gamma in the configured gamma folder replaces the constructor's
                    // default only when the file exists and loadFromFile returns an object. A
                    // failed load leaves m_gam unchanged, and its error text is not used.
                    string strDirGamma = MyPath.formatPath(common_config.Conf.strDirGamma);
                    string strCurrent = strDirGamma + "\\" + "current.gamma";
                    if (File.Exists(strCurrent))
                    {
                        string strErr = null;
                        Gamma gam1 = Gamma.loadFromFile(strCurrent, out strErr);
                        if (gam1 != null)
                        {
                            m_gam = gam1;
                        }
                    }
                }

                //
                // clut。
                //
                {
                    // current.clut sets m_clutDefault under the same rule: the file must exist and
                    // load.
                    string strDirClut = MyPath.formatPath(common_config.Conf.strDirClut);
                    string strCurrent = strDirClut + "\\" + "current.clut";
                    if (File.Exists(strCurrent))
                    {
                        string strErr = null;
                        Clut clut1 = Clut.loadFromFile(strCurrent, out strErr);
                        if (clut1 != null)
                        {
                            m_clutDefault = clut1;
                        }
                    }
                }

                //
                // fusion gamma
                //
                if (appSetting.isMenuIniViewFusionGammaMdi)
                {
                    menuIniViewFusionGammaMdi.Checked = true;
                    menuIniViewFusionGammaBase.Checked = false;
                    menuIniViewFusionGammaCustom.Checked = false;
                }
                else
                {
                    if (appSetting.isMenuIniViewFusionGammaBase)
                    {
                        menuIniViewFusionGammaMdi.Checked = false;
                        menuIniViewFusionGammaBase.Checked = true;
                        menuIniViewFusionGammaCustom.Checked = false;
                    }
                    else
                    {
                        menuIniViewFusionGammaMdi.Checked = false;
                        menuIniViewFusionGammaBase.Checked = false;
                        menuIniViewFusionGammaCustom.Checked = true;
                    }
                }

                {
                    // currentFu.gamma and currentFu.clut load the same way into the fusion gamma
                    // and fusion clut.
                    string strDirGamma = MyPath.formatPath(common_config.Conf.strDirGamma);
                    string strCurrent = strDirGamma + "\\" + "currentFu.gamma";
                    if (File.Exists(strCurrent))
                    {
                        string strErr = null;
                        Gamma gam1 = Gamma.loadFromFile(strCurrent, out strErr);
                        if (gam1 != null)
                        {
                            m_gamFu = gam1;
                        }
                    }
                }

                //
                // fusion clut。
                //
                {
                    string strDirClut = MyPath.formatPath(common_config.Conf.strDirClut);
                    string strCurrent = strDirClut + "\\" + "currentFu.clut";
                    if (File.Exists(strCurrent))
                    {
                        string strErr = null;
                        Clut clut1 = Clut.loadFromFile(strCurrent, out strErr);
                        if (clut1 != null)
                        {
                            m_clutFuDefault = clut1;
                        }
                    }
                }

                //
                // 情報の設定。
                //
                string strOverlaySetting = appSetting.strOverlaySetting;
                m_infoSetting = new OverlaySetting(strOverlaySetting);

                //
                // 情報の表示。
                //
                menuIniViewInfoShowHide.Checked = appSetting.isOverlayShow;
                menuIniViewDrawShowHide.Checked = appSetting.isDrawShow;
                menuIniViewProgShow.Checked = appSetting.isProgShow;
                menuIniViewFuInfShow.Checked = appSetting.isFuInfShow;
                menuIniViewOriShow.Checked = appSetting.isOriShow;

                //
                // 定規の表示。
                //
                menuIniViewRulerShow.Checked = appSetting.isRulerShow;

                //
                // タイトルバー。
                //
                menuIniViewTitle.Checked = appSetting.isTitleShow;
                menuIniViewTitleShort.Checked = appSetting.isTitleShort;

                //
                // reload
                //
                menuIniViewSaveDesig.Checked = appSetting.isIniViewSaveDesig;

                //
                // キャッシュ。
                //
                menuIniViewCacheMemoryDcm.Checked = appSetting.isCacheMemDcm;
                menuIniViewCacheMemoryImg.Checked = appSetting.isCacheMemImg;
                menuIniViewCacheMemoryBmp.Checked = appSetting.isCacheMemBmp;
                menuIniViewCacheFile.Checked = appSetting.isCacheFileImg;
                // The stored cache path is normalized by formatPath. If that leaves it empty, the
                // system temp path is used instead, with C:\tmp as the fallback when GetTempPath
                // throws or returns null. The product name is then appended as a subfolder.
                m_strIniViewCacheDir = appSetting.strIniViewCacheFolder;
                {
                    m_strIniViewCacheDir = MyPath.formatPath(m_strIniViewCacheDir);
                    if (m_strIniViewCacheDir.Length <= 0)
                    {
                        //
                        // 指定が無いときは一時フォルダを用意する。
                        //
                        try
                        {
                            m_strIniViewCacheDir = Path.GetTempPath();
                        }
                        catch
                        {
                            m_strIniViewCacheDir = "C:\\tmp";
                        }
                        if (m_strIniViewCacheDir == null)
                        {
                            m_strIniViewCacheDir = "C:\\tmp";
                        }
                        m_strIniViewCacheDir = MyPath.formatPath(m_strIniViewCacheDir);
                        m_strIniViewCacheDir = m_strIniViewCacheDir + "\\" +
                            Application.ProductName;
                    }
                }

                //
                // 一時フォルダを作る
                //
                try
                {
                    // The folder is deleted with all its contents and created empty on every load,
                    // so whatever folder strIniViewCacheFolder names is emptied at each start.
                    // Failures are ignored, and the folder may then not exist.
                    if (Directory.Exists(m_strIniViewCacheDir))
                    {
                        Directory.Delete(m_strIniViewCacheDir, true);
                    }
                    Directory.CreateDirectory(m_strIniViewCacheDir);
                }
                catch
                {
                }

                //
                // クロスヘア。
                //
                menuIniViewCross.Checked = appSetting.isIniViewCross;
                // Crosshair color, dash and bold are applied through their setters, so the view
                // state follows the stored values.
                setCrossFrontCol(appSetting.colCrossFront);
                setCrossFrontDash(appSetting.isCrossFrontDash);
                setCrossFrontBold(appSetting.isCrossFrontBold);
                setCrossPlaneDash(appSetting.isCrossPlaneDash);
                setCrossPlaneBold(appSetting.isCrossPlaneBold);
                setCrossBackDash(appSetting.isCrossBackDash);
                setCrossBackBold(appSetting.isCrossBackBold);

                //
                // シネの表示フレーム。
                //
                menuIniViewCine.Checked = appSetting.isNumCine;

                    //
                    // AmiVoice対応。
                    //
                    menuIniViewDx.Checked = appSetting.isDx && IntPtr.Size == 4;

                //
                // 履歴ファイルのファイル名。
                //
                menuIniReadDcmFileDesig.Checked = appSetting.isIniReadDcmFileDesig;

                //
                // 履歴フォルダのフォルダ名。
                //
                menuIniReadStudyDirDesig.Checked = appSetting.isIniReadStudyDirDesig;

                //
                // historyの個数。
                //
                setIniHistNum(appSetting.iIniHist);
                // The history menu is rebuilt after setIniHistNum has set the count it shows.
                updateMenuReadHist();

                //
                // 位置線。
                //
                menuIniLDragPosLinkDesig.Checked = appSetting.isIniPosLinkDesig;
                // Most options from here on follow one pattern. The Desig item decides whether a
                // fixed start value applies: if it is checked, the stored Mode value is used; if
                // not, the last session's value (isPosLink here) is restored. Either way the Mode
                // item shows the fixed value.
                bool isPosLink = appSetting.isIniPosLinkMode;
                menuIniLDragPosLinkMode.Checked = isPosLink;
                if (menuIniLDragPosLinkDesig.Checked)
                {
                    setPosLink(isPosLink);
                }
                else
                {
                    setPosLink(appSetting.isPosLink);
                }

                //
                // スライス連動。
                //
                menuIniLDragSliceLinkDesig.Checked = appSetting.isIniSliceLinkDesig;
                bool isSliceLink = appSetting.isIniSliceLinkMode;
                menuIniLDragSliceLinkMode.Checked = isSliceLink;
                if (menuIniLDragSliceLinkDesig.Checked)
                {
                    setSliceLink(isSliceLink);
                }
                else
                {
                    setSliceLink(appSetting.isSliceLink);
                }

                // Unlike the other options, this one has no else branch. When its Desig item is
                // clear, menuLDragImgSliceOptLinkMini keeps the check state it already has.
                menuIniLDragSliceLinkMiniDesig.Checked = appSetting.isIniSliceLinkMiniDesig;
                bool isSliceLinkMini = appSetting.isIniSliceLinkMiniMode;
                menuIniLDragSliceLinkMiniMode.Checked = isSliceLinkMini;
                if (menuIniLDragSliceLinkMiniDesig.Checked)
                {
                    menuLDragImgSliceOptLinkMini.Checked = isSliceLinkMini;
                }

                //
                // スライス移動。
                //
                menuIniLDragSliceLinkDragDesig.Checked = appSetting.isIniSliceLinkDragDesig;
                bool isSliceLinkDrag = appSetting.isIniSliceLinkDragMode;
                menuIniLDragSliceLinkDragMode.Checked = isSliceLinkDrag;
                if (menuIniLDragSliceLinkDragDesig.Checked)
                {
                    setSliceLinkDrag(isSliceLinkDrag);
                }
                else
                {
                    setSliceLinkDrag(appSetting.isSliceLinkDrag);
                }

                //
                // 情報移動。
                //
                menuIniLDragSliceInfDragDesig.Checked = appSetting.isIniSliceInfDragDesig;
                bool isSliceInfDrag = appSetting.isIniSliceInfDragMode;
                menuIniLDragSliceInfDragMode.Checked = isSliceInfDrag;
                if (menuIniLDragSliceInfDragDesig.Checked)
                {
                    setSliceInfDrag(isSliceInfDrag);
                }
                else
                {
                    setSliceInfDrag(appSetting.isSliceInfDrag);
                }

                //
                // 図形移動。
                //
                menuIniLDragSliceDrawDragDesig.Checked = appSetting.isIniSliceDrawDragDesig;
                bool isSliceDrawDrag = appSetting.isIniSliceDrawDragMode;
                menuIniLDragSliceDrawDragMode.Checked = isSliceDrawDrag;
                if (menuIniLDragSliceDrawDragDesig.Checked)
                {
                    setSliceDrawDrag(isSliceDrawDrag);
                }
                else
                {
                    setSliceDrawDrag(appSetting.isSliceDrawDrag);
                }

                //
                // レントゲン画像移動。
                //
                menuIniLDragSliceProgDragDesig.Checked = appSetting.isIniSliceProgDragDesig;
                bool isSliceProgDrag = appSetting.isIniSliceProgDragMode;
                menuIniLDragSliceProgDragMode.Checked = isSliceProgDrag;
                if (menuIniLDragSliceProgDragDesig.Checked)
                {
                    setSliceProgDrag(isSliceProgDrag);
                }
                else
                {
                    setSliceProgDrag(appSetting.isSliceProgDrag);
                }

                //
                // 位置決め用標準化レントゲン画像移動。
                //
                menuIniLDragSliceFuInfDragDesig.Checked = appSetting.isIniSliceFuInfDragDesig;
                bool isSliceFuInfDrag = appSetting.isIniSliceFuInfDragMode;
                menuIniLDragSliceFuInfDragMode.Checked = isSliceFuInfDrag;
                if (menuIniLDragSliceFuInfDragDesig.Checked)
                {
                    setSliceFuInfDrag(isSliceFuInfDrag);
                }
                else
                {
                    setSliceFuInfDrag(appSetting.isSliceFuInfDrag);
                }

                //
                // WL/WW連動。
                //
                menuIniLDragWlwwLinkDesig.Checked = appSetting.isIniWlwwLinkDesig;
                bool isWlwwLink = appSetting.isIniWlwwLinkMode;
                menuIniLDragWlwwLinkMode.Checked = isWlwwLink;
                if (menuIniLDragWlwwLinkDesig.Checked)
                {
                    setWlwwLink(isWlwwLink);
                }
                else
                {
                    setWlwwLink(appSetting.isWlwwLink);
                }

                //
                // 除去連動。
                //
                menuIniLDragWlwwKernelDesig.Checked = appSetting.isIniWlwwKernelDesig;
                bool isWlwwKernel = appSetting.isIniWlwwKernelMode;
                menuIniLDragWlwwKernelMode.Checked = isWlwwKernel;
                if (menuIniLDragWlwwKernelDesig.Checked)
                {
                    setWlwwKernel(isWlwwKernel);
                }
                else
                {
                    setWlwwKernel(appSetting.isWlwwKernel);
                }

                //
                // 学習連動。
                //
                menuIniLDragWlwwStudyDesig.Checked = appSetting.isIniWlwwStudy;
                bool isWlwwStudy = appSetting.isIniWlwwStudyMode;
                menuIniLDragWlwwStudyMode.Checked = isWlwwStudy;
                if (menuIniLDragWlwwStudyDesig.Checked)
                {
                    setWlwwStudy(isWlwwStudy);
                }
                else
                {
                    setWlwwStudy(appSetting.isWlwwStudy);
                }

                //
                // 拡大連動。
                //
                menuIniLDragMagLinkDesig.Checked = appSetting.isIniMagLinkDesig;
                bool isMagLink = appSetting.isIniMagLinkMode;
                menuIniLDragMagLinkMode.Checked = isMagLink;
                if (menuIniLDragMagLinkDesig.Checked)
                {
                    setMagLink(isMagLink);
                }
                else
                {
                    setMagLink(appSetting.isMagLink);
                }

                //
                // 拡大方向。
                //
                menuIniLDragMagDirecDesig.Checked = appSetting.isIniMagDirecDesig;
                bool isMagDirec = appSetting.isIniMagDirecMode;
                menuIniLDragMagDirecMode.Checked = isMagDirec;
                if (menuIniLDragMagDirecDesig.Checked)
                {
                    setMagDirec(isMagDirec);
                }
                else
                {
                    setMagDirec(appSetting.isMagDirec);
                }

                //
                // 拡大中心。
                //
                menuIniLDragMagCenterDesig.Checked = appSetting.isIniMagCenterDesig;
                bool isMagCenter = appSetting.isIniMagCenterMode;
                menuIniLDragMagCenterMode.Checked = isMagCenter;
                if (menuIniLDragMagCenterDesig.Checked)
                {
                    setMagCenter(isMagCenter);
                }
                else
                {
                    setMagCenter(appSetting.isMagCenter);
                }

                //
                // 図形：フォント。
                //
                menuIniLDragDrawingFontDesig.Checked = appSetting.isIniDrawFontDesig;
                // Font and color use the same choice between a fixed value and last session's
                // value, but they have no Mode item.
                if (menuIniLDragDrawingFontDesig.Checked)
                {
                    setDrawFont(appSetting.fontIniDrawFont);
                }
                else
                {
                    setDrawFont(appSetting.fontDraw);
                }

                //
                // 図形：色。
                //
                menuIniLDragDrawingColorDesig.Checked = appSetting.isIniDrawColDesig;
                if (menuIniLDragDrawingColorDesig.Checked)
                {
                    setDrawColCol(appSetting.colIniDrawCol);
                }
                else
                {
                    setDrawColCol(appSetting.colDraw);
                }

                //
                // 図形：太字。
                //
                menuIniLDragDrawingBoldDesig.Checked = appSetting.isIniDrawBoldDesig;
                bool isDrawBold = appSetting.isIniDrawBoldMode;
                menuIniLDragDrawingBoldMode.Checked = isDrawBold;
                if (menuIniLDragDrawingBoldDesig.Checked)
                {
                    setDrawBold(isDrawBold);
                }
                else
                {
                    setDrawBold(appSetting.isDrawBold);
                }

                //
                // 図形：破線。
                //
                menuIniLDragDrawingDashDesig.Checked = appSetting.isIniDrawDashDesig;
                bool isDrawDash = appSetting.isIniDrawDashMode;
                menuIniLDragDrawingDashMode.Checked = isDrawDash;
                if (menuIniLDragDrawingDashDesig.Checked)
                {
                    setDrawDash(isDrawDash);
                }
                else
                {
                    setDrawDash(appSetting.isDrawDash);
                }

                //
                // ルーペ：拡大倍率。
                //
                menuIniLDragLoupeMagDesig.Checked = appSetting.isIniLoupeMagDesig;
                // The stored integer is cast to LoupeMag, and setIniLoupeMag(false, ...) records
                // it as the fixed value. The live loupe then gets either that value or the last
                // session's iMagLoupe, depending on the Desig item.
                LoupeMag loupeMag = (LoupeMag)(appSetting.iMagIniLoupeMag);
                setIniLoupeMag(false, loupeMag);
                if (menuIniLDragLoupeMagDesig.Checked)
                {
                    setLoupeMag(loupeMag);
                }
                else
                {
                    LoupeMag loupeMag1 = (LoupeMag)(appSetting.iMagLoupe);
                    setLoupeMag(loupeMag1);
                }

                //
                // ルーペ：ルーペサイズ。
                //
                menuIniLDragLoupeSizeDesig.Checked = appSetting.isIniLoupeSizeDesig;
                // The loupe size follows the same steps, using sizeIniLoupeSize and sizeLoupe.
                LoupeSize loupeSize = (LoupeSize)(appSetting.sizeIniLoupeSize);
                setIniLoupeSize(false, loupeSize);
                if (menuIniLDragLoupeSizeDesig.Checked)
                {
                    setLoupeSize(loupeSize);
                }
                else
                {
                    LoupeSize loupeSize1 = (LoupeSize)(appSetting.sizeLoupe);
                    setLoupeSize(loupeSize1);
                }

                //
                // リンク：移動。
                //
                menuIniLDragLnkShiftDesig.Checked = appSetting.isIniLnkShiftDesig;
                // For the link options, the Mode menu item's Checked state, just loaded from
                // settings, is passed instead of a local copy; the value is the same.
                menuIniLDragLnkShiftMode.Checked = appSetting.isIniLnkShiftMode;
                if (menuIniLDragLnkShiftDesig.Checked)
                {
                    setLnkShift(menuIniLDragLnkShiftMode.Checked);
                }
                else
                {
                    setLnkShift(appSetting.isLnkShift);
                }

                //
                // リンク：拡大。
                //
                menuIniLDragLnkScaleDesig.Checked = appSetting.isIniLnkScaleDesig;
                menuIniLDragLnkScaleMode.Checked = appSetting.isIniLnkScaleMode;
                if (menuIniLDragLnkScaleDesig.Checked)
                {
                    setLnkScale(menuIniLDragLnkScaleMode.Checked);
                }
                else
                {
                    setLnkScale(appSetting.isLnkScale);
                }

                //
                // リンク：WL/WW。
                //
                menuIniLDragLnkWlwwDesig.Checked = appSetting.isIniLnkWlwwDesig;
                menuIniLDragLnkWlwwMode.Checked = appSetting.isIniLnkWlwwMode;
                if (menuIniLDragLnkWlwwDesig.Checked)
                {
                    setLnkWlww(menuIniLDragLnkWlwwMode.Checked);
                }
                else
                {
                    setLnkWlww(appSetting.isLnkWlww);
                }

                //
                // リンク：色。
                //
                menuIniLDragLnkColorDesig.Checked = appSetting.isIniLnkColDesig;
                if (menuIniLDragLnkColorDesig.Checked)
                {
                    setLnkCol(appSetting.colIniLnkCol);
                }
                else
                {
                    setLnkCol(appSetting.colLnk);
                }

                //
                // リンク：破線。
                //
                menuIniLDragLnkDashDesig.Checked = appSetting.isIniLnkDashDesig;
                menuIniLDragLnkDashMode.Checked = appSetting.isIniLnkDashMode;
                if (menuIniLDragLnkDashDesig.Checked)
                {
                    setLnkDash(menuIniLDragLnkDashMode.Checked);
                }
                else
                {
                    setLnkDash(appSetting.isLnkDash);
                }

                //
                // リンク：太線。
                //
                menuIniLDragLnkBoldDesig.Checked = appSetting.isIniLnkBoldDesig;
                menuIniLDragLnkBoldMode.Checked = appSetting.isIniLnkBoldMode;
                if (menuIniLDragLnkBoldDesig.Checked)
                {
                    setLnkBold(menuIniLDragLnkBoldMode.Checked);
                }
                else
                {
                    setLnkBold(appSetting.isLnkBold);
                }

                //
                // ドラッグ動作。
                //
                setLDrag(m_dragSetting.modLtC0S0);

                //
                // ログ機能。
                //
                menuIniLogPlayDirDesig.Checked = appSetting.isIniLogPlayDirDesig;
                // The log and window options first load every Desig and OnOff item. Then each live
                // item takes its OnOff value when its Desig item is checked, and its last-session
                // value otherwise.
                menuIniLogPlayWndSzPosDesig.Checked = appSetting.isIniLogPlayWndSzPosDesig;
                menuIniLogPlayWndSzPosOnOff.Checked = appSetting.isIniLogPlayWndSzPosOnOff;
                menuIniLogPlayLosslessDesig.Checked = appSetting.isIniLogPlayLosslessDesig;
                menuIniLogPlayLosslessOnOff.Checked = appSetting.isIniLogPlayLosslessOnOff;

                menuIniLogRecDirDesig.Checked = appSetting.isIniLogRecDirDesig;

                //
                // 再生機能。
                //
                menuIniWndPlayDesig.Checked = appSetting.isIniWndPlayDesig;
                menuIniWndPlayOnOff.Checked = appSetting.isIniWndPlayOnOff;
                menuIniWndClockDesig.Checked = appSetting.isIniWndClockDesig;
                menuIniWndClockOnOff.Checked = appSetting.isIniWndClockOnOff;
                menuIniWndMemoryDesig.Checked = appSetting.isIniWndMemoryDesig;
                menuIniWndMemoryOnOff.Checked = appSetting.isIniWndMemoryOnOff;
                menuIniWndTopDesig.Checked = appSetting.isIniWndTopDesig;
                menuIniWndTopOnOff.Checked = appSetting.isIniWndTopOnOff;
              
                if (menuIniLogPlayWndSzPosDesig.Checked)
                {
                    menuLogPlayWndSzPos.Checked = menuIniLogPlayWndSzPosOnOff.Checked;
                }
                else
                {
                    menuLogPlayWndSzPos.Checked = appSetting.isLogPlayWndSzPos;
                }

                if (menuIniLogPlayLosslessDesig.Checked)
                {
                    menuLogPlayLossless.Checked = menuIniLogPlayLosslessOnOff.Checked;
                }
                else
                {
                    menuLogPlayLossless.Checked = appSetting.isLogPlayLossless;
                }

                if (menuIniWndPlayDesig.Checked)
                {
                    menuWndPlay.Checked = menuIniWndPlayOnOff.Checked;
                }
                else
                {
                    menuWndPlay.Checked = appSetting.isWndPlay;
                }

                if (menuIniWndClockDesig.Checked)
                {
                    menuWndClock.Checked = menuIniWndClockOnOff.Checked;
                }
                else
                {
                    menuWndClock.Checked = appSetting.isWndClock;
                }

                if (menuIniWndMemoryDesig.Checked)
                {
                    menuWndMemory.Checked = menuIniWndMemoryOnOff.Checked;
                }
                else
                {
                    menuWndMemory.Checked = appSetting.isWndMemory;
                }

                if (menuIniWndTopDesig.Checked)
                {
                    menuWndTop.Checked = menuIniWndTopOnOff.Checked;
                }
                else
                {
                    menuWndTop.Checked = appSetting.isWndTop;
                }

                // TopMost is set only after menuWndTop has been resolved, so the window follows
                // whichever source won.
                TopMost = menuWndTop.Checked;

                //
                // タイトルバーを隠すか。
                //
                menuWndTitleHide.Checked = appSetting.isMdiBarHideOnMax;

                //
                // タイトルバーのフォント。
                //
                applyBarFont(appSetting.fontBar);

                //
                // ウィンドウメニューにリストを。
                //
                menuStripBar.MdiWindowListItem = menuWnd;

                //
                // 言語。
                //
                string strLang = appSetting.strIniLang;
                // A null strIniLang leaves all three language items as designed. "en" and "ja"
                // check their own items; any other string, including an empty one, checks the
                // default item.
                if (strLang != null)
                {
                    switch (strLang)
                    {
                        case "en":
                            menuIniLangDefault.Checked = false;
                            menuIniLangEn.Checked = true;
                            menuIniLangJa.Checked = false;
                            break;
                        case "ja":
                            menuIniLangDefault.Checked = false;
                            menuIniLangEn.Checked = false;
                            menuIniLangJa.Checked = true;
                            break;
                        default:
                            menuIniLangDefault.Checked = true;
                            menuIniLangEn.Checked = false;
                            menuIniLangJa.Checked = false;
                            break;
                    }
                }

                //
                // 常駐。
                //
                setResi(appSetting.isResident);

                // SessionEnding is a static system event, so exitApp runs when the Windows session
                // ends. It is attached last, so a failure earlier in Load leaves it unattached.
                Microsoft.Win32.SystemEvents.SessionEnding +=
                    new Microsoft.Win32.SessionEndingEventHandler(SystemEvents_SessionEnding);

            }
            catch(Exception ex)
            {
                misc.Share.errMsgBox(this, ex);
            }
        }

        private void SystemEvents_SessionEnding(
            object sender, Microsoft.Win32.SessionEndingEventArgs e)
        {
            exitApp();
        }

        /// <summary>
        /// Deferred start-up work. Clearing m_isToStartup first keeps a later check of the flag
        /// from running this again.
        /// </summary>
        private void startup()
        {
            m_isToStartup = false;

            //
            // 再生画面を出す。
            //
            bool isStartPlay = false;
            // The decision repeats the rule from Load: the fixed OnOff value when Desig is
            // checked, otherwise the last session's isWndPlay. An existing FormPlay is reused, and
            // it copies this window's TopMost.
            if (menuIniWndPlayDesig.Checked)
            {
                isStartPlay = menuIniWndPlayOnOff.Checked;
            }
            else
            {
                isStartPlay = appSetting.isWndPlay;
            }
            if (isStartPlay)
            {
                if (frmPlay == null)
                {
                    frmPlay = new FormPlay(this);
                }
                frmPlay.TopMost = TopMost;
                frmPlay.Show();
                frmPlay.Activate();
                updatePlayGui();
            }

            //
            // mcの表示データ更新。
            //
            mc.ControlAdded += new ControlEventHandler(mdiClient_ControlAdded);
            // ControlAdded and ControlRemoved keep the data current as MDI children come and go.
            // The direct call brings it in line with children that already exist.
            mc.ControlRemoved += new ControlEventHandler(mdiClient_ControlRemoved);
            mdiClient_ControlAddedOrRemoved();

            //
            // 定時動作。
            //
            m_timer = new System.Windows.Forms.Timer();
            // A WinForms timer raises Tick through the message loop on the UI thread. No tick can
            // therefore arrive before this method returns, even though the timer is enabled before
            // the handler is attached. 10 ms is only the requested interval; actual ticks can come
            // slower.
            m_timer.Interval = 10;
            m_timer.Enabled = true;
            // Tickというイベント
            m_timer.Tick += new EventHandler(m_timer_Tick);
            m_timer.Start();

            //
            // コマンドラインでファイルが指定されたか。
            //
            string[] astrArg = Environment.GetCommandLineArgs();
            // The first element is the program path and is dropped, so "app a.dcm b.dcm" becomes {
            // "a.dcm", "b.dcm" }. With no arguments, commander receives an empty array.
            if (astrArg != null && 0 < astrArg.Length)
            {
                string[] astrCmd = new string[astrArg.Length - 1];
                Array.Copy(astrArg, 1, astrCmd, 0, astrArg.Length - 1);
                commander(astrCmd);
            }

            //
            // スプラッシュを出している場合は閉じる。
            //
            FormSplash.CloseSplash();
        }

        /// <summary>
        /// Shared by the Shown and Activated handlers. Only the first call does anything: it marks
        /// the form shown and raises m_isToStartup instead of calling startup inside the event.
        /// Later activations return at once.
        /// </summary>
        private void my_Shown()
        {
            if (m_isShown)
            {
                return;
            }

            m_isShown = true;                
            m_isToStartup = true;     // 遅くして
        }

        /// <summary>
        /// Both event handlers swallow every exception from my_Shown.
        /// </summary>
        private void FormMdi_Shown(object sender, EventArgs e)
        {
            try
            {
                my_Shown();
            }
            catch
            {
            }
        }

        private void FormMdi_Activated(object sender, EventArgs e)
        {
            try
            {
                my_Shown();
            }
            catch
            {
            }
        }

        private void FormMdi_Paint(object sender, PaintEventArgs e)
        {
        }
    }

}
