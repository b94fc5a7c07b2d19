/*
 * Declares the per-window state of an image view form: system-command and hit-test message codes,
 * the designer's context menus, picture boxes and label, and fields for display, cine playback,
 * fusion, mouse dragging, conversion and movie settings. The class is partial, so these fields and
 * constants are visible to every other part of FormView. The two brushes are static and so shared
 * by all open views, while all other fields belong to a single window. Dispose releases the
 * designer's component container first and then calls Form.Dispose, which disposes the child
 * controls and the window handle.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using dcm_lib;
using img_prinerix;
using coor;
using path_scr;
using amy_dx;
using my_dx;
using common_config;
using Microsoft.VisualBasic;
using System.Drawing.Imaging;
using System.Threading;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using combi_editor;

namespace dcm_viewer
{
  public partial class FormView : Form
  {
    ///---------- constants

    private const int M_I_MOUSE_X_STEP = 16; //マウス操作時の横方向ステップ

    #region "Windows API"
    //ウィンドウズAPI
    private const int WM_SYSCOMMAND = 274; //メニュー押下に対応
    /// <summary>
    /// The system uses the low four bits of the WM_SYSCOMMAND wParam itself, so a command has to be
    /// compared as (wParam &amp; 0xFFF0). A move started by dragging the title bar, for one,
    /// arrives with low bits set and would not equal SC_MOVE unmasked. These values are the decimal
    /// forms of 0xF010, 0xF020, 0xF030, 0xF060 and 0xF120.
    /// </summary>
    private const int SC_MOVE = 61456;     //移動押下に対応
    /// <summary>
    /// The low four bits of this value are already zero, so masking leaves it unchanged. A wParam
    /// of 61474 (0xF022) gives 61474 &amp; 0xFFF0 = 61472 and still counts as a minimize. The
    /// default window procedure is what carries the command out, so returning without calling
    /// base.WndProc for it keeps the window from being minimized.
    /// </summary>
    private const int SC_MINIMIZE = 61472; //最小化に対応
    /// <summary>
    /// This is compared after the same mask. The default window procedure performs the maximize, so
    /// a WM_SYSCOMMAND swallowed before it leaves both the window and the WindowState property
    /// unchanged.
    /// </summary>
    private const int SC_MAXIMIZE = 61488; //最大化に対応
    /// <summary>
    /// When the default window procedure handles SC_CLOSE it sends WM_CLOSE, and that is what
    /// raises FormClosing and FormClosed. A swallowed SC_CLOSE closes nothing and raises neither
    /// event.
    /// </summary>
    private const int SC_CLOSE = 61536;    //閉じるに対応
    /// <summary>
    /// 0xF120 lies outside the 0xF0x0 range of the other four codes, but the mask still applies.
    /// The system sends it when a minimized or maximized window goes back to its normal size, for
    /// example from the Restore item of the system menu.
    /// </summary>
    private const int SC_RESTORE = 61728;  //標準化に対応
    /// <summary>
    /// If WM_NCHITTEST is answered with HTCAPTION where the default result is HTCLIENT, Windows
    /// treats that point as the title bar. Pressing there then drags the window, and a double-click
    /// maximises or restores it. 132 is 0x84.
    /// </summary>
    private const int WM_NCHITTEST = 132;
    /// <summary>
    /// The hit-test code travels in Message.Result, not in wParam, and it is available only after
    /// base.WndProc has filled it in. Reading it at that point and overwriting it afterwards is how
    /// a default answer is changed.
    /// </summary>
    private const int HTCLIENT = 1;
    /// <summary>
    /// Windows treats points answered with HTCAPTION as non-client. A press there arrives as
    /// WM_NCLBUTTONDOWN rather than WM_LBUTTONDOWN, so the form's MouseDown and MouseUp events do
    /// not fire for it. With FormBorderStyle.None this is the usual way to let a window that has no
    /// title bar be dragged.
    /// </summary>
    private const int HTCAPTION = 2;
    #endregion

    ///------------ For Windows Form Designer 
    #region "Windows Form Designer"
    /// <summary>
    /// 必要なデザイナ変数です。
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// A ContextMenuStrip assigned to a control's ContextMenuStrip property opens on right-click by
    /// itself. Its Opening event can stop the display by setting Cancel on the CancelEventArgs.
    /// That event is also the place to enable or check items for the current state.
    /// </summary>
    private System.Windows.Forms.ContextMenuStrip conMenuView;//右クリックメニュー
    /// <summary>
    /// A ToolStripMenuItem that has DropDownItems opens its submenu on hover or click, and its own
    /// Click event still fires when it is clicked.
    /// </summary>
    private System.Windows.Forms.ToolStripMenuItem menuWlww;  //WL/WW

    private System.Windows.Forms.ToolStripMenuItem menuWlwwOrg;    //WL/WW元
    private System.Windows.Forms.ToolStripMenuItem menuGuide;      //ヘルプ
    private System.Windows.Forms.ToolStripMenuItem menuWlwwInput;  //WL/WW入力
    private System.Windows.Forms.ToolStripMenuItem menuMag;        //拡大
    private System.Windows.Forms.ToolStripMenuItem menuMag64;
    private System.Windows.Forms.ToolStripMenuItem menuMag128;
    private System.Windows.Forms.ToolStripMenuItem menuMag192;
    private System.Windows.Forms.ToolStripMenuItem menuMag256;
    private System.Windows.Forms.ToolStripMenuItem menuMag16;
    private System.Windows.Forms.ToolStripMenuItem menuMag32;
    private System.Windows.Forms.ToolStripMenuItem menuMag320;
    private System.Windows.Forms.ToolStripMenuItem menuMag392;
    private System.Windows.Forms.ToolStripMenuItem menuMag512;
    private System.Windows.Forms.ToolStripMenuItem menuMag768;
    private System.Windows.Forms.ToolStripMenuItem menuMag1024;
    private System.Windows.Forms.ToolStripMenuItem menuMag2048;
    private System.Windows.Forms.ToolStripMenuItem menuMag4096;
    private System.Windows.Forms.ToolStripMenuItem menuReset;      //リセット
    private System.Windows.Forms.ToolStripSeparator menuMagSep1;
    private System.Windows.Forms.ToolStripMenuItem menuMagFit;     //ウィンドウに合わせる
    private System.Windows.Forms.ToolStripSeparator menuMagSep2;
    private System.Windows.Forms.ToolStripSeparator menuMagSep3;
    private System.Windows.Forms.ToolStripSeparator menuSep6;
    private System.Windows.Forms.ToolStripMenuItem menuCache;      //キャッシュ
    private System.Windows.Forms.ToolStripMenuItem menuCacheMemoryImg; //メモリ画像：
    private System.Windows.Forms.ToolStripMenuItem menuCacheFile;  //ファイル
    private System.Windows.Forms.ToolStripMenuItem menuWlwwInv;    //WL/WW反転
    private System.Windows.Forms.ToolStripMenuItem menuSpin;       //回転
    private System.Windows.Forms.ToolStripSeparator menuSep2;
    private System.Windows.Forms.ToolStripMenuItem menuSpinOrg;
    private System.Windows.Forms.ToolStripMenuItem menuSpinOrg0;
    private System.Windows.Forms.ToolStripMenuItem menuSpinOrg1;
    private System.Windows.Forms.ToolStripMenuItem menuSpinOrg2;
    private System.Windows.Forms.ToolStripMenuItem menuSpinOrg3;
    private System.Windows.Forms.ToolStripSeparator menuSpinOrgSep;
    private System.Windows.Forms.ToolStripMenuItem menuSpinOrgMirror;
    private System.Windows.Forms.ToolStripMenuItem menuSpinCur;
    private System.Windows.Forms.ToolStripMenuItem menuSpinCur1;
    private System.Windows.Forms.ToolStripMenuItem menuSpinCur2;
    private System.Windows.Forms.ToolStripMenuItem menuSpinCur3;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripMenuItem menuSpinCurMirror;
    private System.Windows.Forms.ToolStripSeparator menuSpinSep;
    private System.Windows.Forms.ToolStripMenuItem menuSpinReset;
    private System.Windows.Forms.ToolStripMenuItem menuWlww1;
    private System.Windows.Forms.ToolStripMenuItem menuWlww2;
    private System.Windows.Forms.ToolStripMenuItem menuWlww3;
    private System.Windows.Forms.ToolStripMenuItem menuWlww4;
    private System.Windows.Forms.ToolStripMenuItem menuWlww5;
    private System.Windows.Forms.ToolStripMenuItem menuWlww6;
    private System.Windows.Forms.ToolStripMenuItem menuWlww7;
    private System.Windows.Forms.ToolStripMenuItem menuWlww8;
    private System.Windows.Forms.ToolStripMenuItem menuWlww9;
    private System.Windows.Forms.ToolStripSeparator menuSep3;
    private System.Windows.Forms.ToolStripMenuItem menuCapture;
    private System.Windows.Forms.ToolStripMenuItem menuFilter;     //フィルタ 
    private System.Windows.Forms.ToolStripMenuItem menuLDrag;      //左ドラッグ
    private System.Windows.Forms.ToolStripMenuItem menuWlwwPreset;  //プリセット
    private System.Windows.Forms.ToolStripMenuItem menuTitle;      //タイトルバー
    private System.Windows.Forms.ToolStripSeparator menuCacheSep;
    private System.Windows.Forms.ToolStripMenuItem menuCacheDir;   //DICOM再構成フォルダ
    private System.Windows.Forms.ToolStripSeparator menuSep1;
    private System.Windows.Forms.ToolStripMenuItem menuCross;      //原点交点
    private System.Windows.Forms.ToolStripMenuItem menuLnk;        //リンク
    private System.Windows.Forms.ToolStripMenuItem menuLnkAdd;     //起動対象を追加
    private System.Windows.Forms.ToolStripMenuItem menuLnkDelSt;   //ST内リンク削除
    private System.Windows.Forms.ToolStripMenuItem menuLnkDelSe;   //SE内リンク削除
    private System.Windows.Forms.ToolStripMenuItem menuLnkDelAll;  //全リンク削除
    private System.Windows.Forms.ToolStripMenuItem menuCacheMemoryDcm;  //メモリDCM
    private System.Windows.Forms.ToolStripMenuItem menuSave;       //保存
    private System.Windows.Forms.ToolStripMenuItem
      menuHeader;        //ヘッダ再構成（ヘッダタグ未入力）
    /// <summary>
    /// Assigning Image does not dispose the image being replaced. The control repaints from
    /// whatever bitmap it still holds, so a bitmap may be disposed only after it has been taken off
    /// this control.
    /// </summary>
    private System.Windows.Forms.PictureBox pbox;                //表示部
    /// <summary>
    /// One ToolTip serves any number of controls, each given its own text through SetToolTip. That
    /// text stays attached to the control until it is set again.
    /// </summary>
    private System.Windows.Forms.ToolTip tipView;                //ツールチップ

    private System.Windows.Forms.ToolStripMenuItem menuFusion;     //融合
    private System.Windows.Forms.ToolStripMenuItem menuClut;       //疑似カラー
    private System.Windows.Forms.ToolStripSeparator menuMagSep4;
    private System.Windows.Forms.ToolStripMenuItem menuDetail;     //詳細設定
    private System.Windows.Forms.ToolStripMenuItem menuPfmc;        //性能
    private System.Windows.Forms.ToolStripMenuItem menuMouseSens;  //マウス感度
    private System.Windows.Forms.ToolStripMenuItem menuIpUp;       //補間（拡大）
    private System.Windows.Forms.ToolStripMenuItem menuIpUpLq;
    private System.Windows.Forms.ToolStripMenuItem menuIpUpHq;
    private System.Windows.Forms.ToolStripMenuItem menuIpUpBl;
    private System.Windows.Forms.ToolStripMenuItem menuIpUpBc;
    private System.Windows.Forms.ToolStripMenuItem menuIpUpNn;
    private System.Windows.Forms.ToolStripMenuItem menuIpUpHbl;
    private System.Windows.Forms.ToolStripMenuItem menuIpUpHbc;
    private System.Windows.Forms.ToolStripMenuItem menuNoDrop;  //高速再表示（特性欄参照）
    private System.Windows.Forms.ToolStripMenuItem menuIpDn;       //補間（縮小）
    private System.Windows.Forms.ToolStripMenuItem menuIpDnLq;
    private System.Windows.Forms.ToolStripMenuItem menuIpDnHq;
    private System.Windows.Forms.ToolStripMenuItem menuIpDnBl;
    private System.Windows.Forms.ToolStripMenuItem menuIpDnBc;
    private System.Windows.Forms.ToolStripMenuItem menuIpDnNn;
    private System.Windows.Forms.ToolStripMenuItem menuIpDnHbl;
    private System.Windows.Forms.ToolStripMenuItem menuIpDnHbc;

    /// <summary>
    /// Mouse events over this label are raised on the label, not on any control beneath it.
    /// Handlers on other controls therefore do not see clicks that land here.
    /// </summary>
    private System.Windows.Forms.Label lblMain;
    /// <summary>
    /// A PictureBox cannot take keyboard focus, so clicking one leaves focus where it was. It
    /// reports mouse events only.
    /// </summary>
    private System.Windows.Forms.PictureBox pboxIcon;
    private System.Windows.Forms.PictureBox pboxMin;
    private System.Windows.Forms.PictureBox pboxMax;
    private System.Windows.Forms.PictureBox pboxClose;
    private System.Windows.Forms.ToolStripMenuItem menuSaveSliceOrg;
    private System.Windows.Forms.ToolStripMenuItem menuSaveSliceOrgImg;
    private System.Windows.Forms.ToolStripMenuItem menuSaveSliceOrgDcm;
    private System.Windows.Forms.ToolStripMenuItem menuSaveSliceShown;
    private System.Windows.Forms.ToolStripMenuItem menuSaveSliceShownImg;
    private System.Windows.Forms.ToolStripMenuItem menuSaveColOrg;
    private System.Windows.Forms.ToolStripMenuItem menuSaveColOrgDcm;
    private System.Windows.Forms.ToolStripMenuItem menuSaveColOrgMovie;
    private System.Windows.Forms.ToolStripMenuItem menuSaveColShown;
    private System.Windows.Forms.ToolStripMenuItem menuSaveColShownImg;
    private System.Windows.Forms.ToolStripMenuItem menuSaveColShownMovie;
    private System.Windows.Forms.ToolStripMenuItem menuCol;
    private System.Windows.Forms.ToolStripMenuItem menuColDummy; //メニュー用
    private System.Windows.Forms.ToolStripMenuItem menuFusionClut;
    private System.Windows.Forms.ToolStripSeparator menuWlwwSep;
    private System.Windows.Forms.ToolStripMenuItem menuFusionWlww;
    private System.Windows.Forms.ToolStripMenuItem menuFusionWlwwOrg;
    private System.Windows.Forms.ToolStripMenuItem menuFusionWlww1;
    private System.Windows.Forms.ToolStripMenuItem menuFusionWlww2;
    private System.Windows.Forms.ToolStripMenuItem menuFusionWlww3;
    private System.Windows.Forms.ToolStripMenuItem menuFusionWlww4;
    private System.Windows.Forms.ToolStripMenuItem menuFusionWlww5;
    private System.Windows.Forms.ToolStripMenuItem menuFusionWlww6;
    private System.Windows.Forms.ToolStripMenuItem menuFusionWlww7;
    private System.Windows.Forms.ToolStripMenuItem menuFusionWlww8;
    private System.Windows.Forms.ToolStripMenuItem menuFusionWlww9;
    private System.Windows.Forms.ToolStripMenuItem menuFusionWlwwInput;
    private System.Windows.Forms.ToolStripMenuItem menuFusionWlwwPreset;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripMenuItem menuFusionWlwwInv;
    /// <summary>
    /// Several context menus exist on this form. When one handler serves more than one control,
    /// ContextMenuStrip.SourceControl tells which control opened the menu.
    /// </summary>
    private System.Windows.Forms.ContextMenuStrip conMenuInf; //情報欄右クリックメニュー
    private System.Windows.Forms.ToolStripMenuItem menuInfCopy;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
    private System.Windows.Forms.ContextMenuStrip conMenuDraw; //描画関連右クリックメニュー
    private System.Windows.Forms.ToolStripMenuItem menuDrawCopy;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
    private System.Windows.Forms.ContextMenuStrip conMenuFu; //融合情報欄右クリックメニュー
    private System.Windows.Forms.ToolStripMenuItem menuFuInfCopy;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
    private System.Windows.Forms.ContextMenuStrip conMenuProg; //プログレス欄右クリックメニュー
    private System.Windows.Forms.ToolStripMenuItem menuProgCopy;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
    private System.Windows.Forms.ToolStripMenuItem menuInfShowHide;
    private System.Windows.Forms.ToolStripMenuItem menuInfPreset;
    private System.Windows.Forms.ToolStripMenuItem menuInfFont;
    private System.Windows.Forms.ToolStripMenuItem menuInfColor;
    private System.Windows.Forms.ToolStripMenuItem menuInfWidth;
    private System.Windows.Forms.ToolStripMenuItem menuFuInfShow;
    private System.Windows.Forms.ToolStripMenuItem menuFuInfFont;
    private System.Windows.Forms.ToolStripMenuItem menuFuInfCol;
    private System.Windows.Forms.ToolStripMenuItem menuDrawShowHide;
    private System.Windows.Forms.ToolStripMenuItem menuDrawFont;
    private System.Windows.Forms.ToolStripMenuItem menuDrawColor;
    private System.Windows.Forms.ToolStripMenuItem menuDrawBold;
    private System.Windows.Forms.ToolStripMenuItem menuDrawDash;
    private System.Windows.Forms.ToolStripMenuItem menuProgShow;
    private System.Windows.Forms.ToolStripMenuItem menuProgFont;
    private System.Windows.Forms.ToolStripMenuItem menuProgCol;
    private System.Windows.Forms.ToolStripMenuItem menuWlwwAdj;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
    private System.Windows.Forms.ToolStripMenuItem menuSpinOrgVMirror;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
    private System.Windows.Forms.ToolStripMenuItem menuSpinCurVMirror;
    private System.Windows.Forms.ToolStripMenuItem menuGamma;
    private System.Windows.Forms.ToolStripMenuItem menuOverlay;
    private System.Windows.Forms.ToolStripMenuItem menuInf;
    private System.Windows.Forms.ToolStripMenuItem menuDraw;
    private System.Windows.Forms.ToolStripMenuItem menuFuInf;
    private System.Windows.Forms.ToolStripMenuItem menuProg;
    private System.Windows.Forms.ToolStripMenuItem menuOri;
    private System.Windows.Forms.ToolStripMenuItem menuOriShow;
    private System.Windows.Forms.ToolStripMenuItem menuOriFont;
    private System.Windows.Forms.ToolStripMenuItem menuOriCol;
    private System.Windows.Forms.ToolStripMenuItem menuRuler;
    private System.Windows.Forms.ToolStripMenuItem menuRulerShow;
    private System.Windows.Forms.ToolStripMenuItem menuRulerCol;
    private System.Windows.Forms.ToolStripMenuItem menuFusionGamma;
    private System.Windows.Forms.ToolStripMenuItem menuGammaMdi;
    private System.Windows.Forms.ToolStripMenuItem menuGammaEdit;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
    private System.Windows.Forms.ToolStripMenuItem menuHeaderShow;
    private System.Windows.Forms.ToolStripMenuItem menuHeaderFont;
    private System.Windows.Forms.ToolStripMenuItem menuHeaderColFore;
    private System.Windows.Forms.ToolStripMenuItem menuHeaderColBack;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
    private System.Windows.Forms.ToolStripMenuItem menuFusionGammaMdi;
    private System.Windows.Forms.ToolStripMenuItem menuFusionGammaBase;
    private System.Windows.Forms.ToolStripMenuItem menuFusionGammaEdit;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
    private System.Windows.Forms.ToolStripMenuItem menuGammaCustom;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
    private System.Windows.Forms.ToolStripMenuItem menuFusionGammaCustom;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
    private System.Windows.Forms.ToolStripMenuItem menuGammaDirMenu;
    private System.Windows.Forms.ToolStripMenuItem menuFusionGammaDir;
    private System.Windows.Forms.ToolStripMenuItem menuWlwwCur;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator18;
    private System.Windows.Forms.ToolStripMenuItem menuClutCur;
    private System.Windows.Forms.ToolStripMenuItem menuClutDefault;
    private System.Windows.Forms.ToolStripMenuItem menuClutDirMenu;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator20;
    private System.Windows.Forms.ToolStripMenuItem menuGammaCur;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator19;
    private System.Windows.Forms.ToolStripMenuItem menuFusionWlwwCur;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator21;
    private System.Windows.Forms.ToolStripMenuItem menuFusionWlwwAdj;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator22;
    private System.Windows.Forms.ToolStripMenuItem menuFusionGammaCur;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator23;
    private System.Windows.Forms.ToolStripMenuItem menuFusionClutCur;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator24;
    private System.Windows.Forms.ToolStripMenuItem menuFusionClutDefault;
    private System.Windows.Forms.ToolStripMenuItem menuFusionClutDir;
    private System.Windows.Forms.ToolStripMenuItem menuGammaDefault;
    private System.Windows.Forms.ToolStripMenuItem menuFusionGammaDefault;
    private System.Windows.Forms.ToolStripMenuItem menuFusionSimple;
    private System.Windows.Forms.ToolStripMenuItem menuFusionAdjust;
    private System.Windows.Forms.ToolStripMenuItem menuFusionClear;
    private System.Windows.Forms.ToolStripMenuItem menuClutEdit;
    private System.Windows.Forms.ToolStripMenuItem menuFusionClutEdit;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator25;
    private System.Windows.Forms.ToolStripMenuItem menuWlwwDirMenu;
    private System.Windows.Forms.ToolStripMenuItem menuCombi;
    private System.Windows.Forms.ToolStripMenuItem menuCombiDirMenu;
    private System.Windows.Forms.ToolStripMenuItem menuCombiEdit;
    private System.Windows.Forms.ToolStripMenuItem menuFusionCombi;
    private System.Windows.Forms.ToolStripMenuItem menuFusionCombiDirMenu;
    private System.Windows.Forms.ToolStripMenuItem menuFusionCombiEdit;
    private System.Windows.Forms.ToolStripMenuItem menuCacheMemoryBmp;  //メモリBmp
    #endregion

    ///------------ fields
    private bool m_isLayouting;
    private int m_iLayout;
    private State m_state;
    /// <summary>
    /// System.Timers.Timer raises Elapsed on a thread-pool thread unless SynchronizingObject is
    /// set. A handler must therefore go through Invoke or BeginInvoke before it touches any
    /// control. Elapsed can also still arrive after Stop, so a handler has to cope with a form that
    /// is closing or already disposed.
    /// </summary>
    private System.Timers.Timer m_timerCine;
    private int m_iStepCine;
    private bool m_isLiteCine;
    private double m_dInterval;
    private bool m_isToInvNext;
    private bool m_isBackOrg;
    /// <summary>
    /// A Thread created with new is a foreground thread unless IsBackground is set before Start. A
    /// running foreground thread keeps the process alive after the last form has closed. Its code
    /// runs off the UI thread, so any control access from it has to go through Invoke or
    /// BeginInvoke.
    /// </summary>
    private System.Threading.Thread m_thrCine;
    private bool m_isCineWaiting;
    private bool m_isCleanStartArg;
    private string m_strInfoPreset;
    private coor.Pt3d m_pt3dFollowSlicePostpone;
    /// <summary>
    /// Holds another FormView. Calling Close on a form shown modelessly disposes it, so a reference
    /// kept here can outlive that window. Members that need its handle then throw
    /// ObjectDisposedException, and IsDisposed tells the two cases apart.
    /// </summary>
    private FormView m_fvFollowSlicePostpone;
    private dcm_lib.Wlww m_wlwwFollowWlwwPostpone;
    private bool m_isFollowPtLnkPostpone;
    private FormView m_fvFollowPtLnkPostpone;
    private coor.Pt3d m_pt3dFollowPtLnkPostpone;
    private double m_dDpmXFollowPtLnkPostpone;
    private double m_dDpmYFollowPtLnkPostpone;
    private dcm_lib.Wlww m_wlwwFollowPtLnkPostpone;
    private bool m_isFollowCrossRefPostpone;
    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException for a key that was never stored. Reading
    /// with TryGetValue covers indexes that have no entry yet.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, dcm_lib.Wlww> m_dicWlwwByIidx;
    private int m_iIdxColPrev;
    private bool m_isPlay;
    /// <summary>
    /// These brushes are static, so every FormView shares the same two. Disposing one from any
    /// window breaks drawing in all other open windows.
    /// </summary>
    private static System.Drawing.Brush sm_brushWhite;
    /// <summary>
    /// GDI+ objects may not be used by two threads at once. A static brush that every window shares
    /// may therefore be drawn with on only one thread at a time.
    /// </summary>
    private static System.Drawing.Brush sm_brushBlack;
    /// <summary>
    /// This is a public instance field, so any code holding a FormView can read or overwrite it
    /// directly, with no property in between.
    /// </summary>
    public string m_str_DCMV_VER;
    private string m_strError;
    private bool m_isErrorPrev;
    private dcm_lib.DirDcm m_dd;
    private ReadProg m_readProg;
    private bool m_isLoadingPrev;
    private bool m_isBkLoadingPrev;
    private DataView m_dv;
    private int m_iViewNo;
    private bool m_isShown;
    private amy_dx.dx m_dx;
    private bool m_isClosing;
    private dcm_lib.dcmSlice2 m_slice;
    private string m_strStUid;
    private string m_strSeUid;
    /// <summary>
    /// An unassigned field holds InterpolationMode.Default, which is the zero value.
    /// InterpolationMode.Invalid must never reach Graphics.InterpolationMode, because the setter
    /// throws on it.
    /// </summary>
    private System.Drawing.Drawing2D.InterpolationMode m_ipUp;
    private System.Drawing.Drawing2D.InterpolationMode m_ipDn;
    private TypeSize m_typeSizePrev;
    /// <summary>
    /// Each Bitmap holds a GDI+ image. When one of these fields is replaced, the old bitmap has to
    /// be disposed, and nothing may still be drawing from it at that moment.
    /// </summary>
    private System.Drawing.Bitmap m_bmpOrg;
    /// <summary>
    /// GDI+ does not let two threads use one Bitmap at once. A second thread touching it while it
    /// is being drawn or locked gets an InvalidOperationException saying the object is in use
    /// elsewhere. Each LockBits call has to be paired with UnlockBits before the bitmap is drawn
    /// again.
    /// </summary>
    private System.Drawing.Bitmap m_bmp4;
    private System.Drawing.Bitmap m_bmp16;
    private System.Drawing.Bitmap m_bmp64;
    private System.Drawing.Bitmap m_bmpFuOrg;
    private System.Drawing.Bitmap m_bmpFu4;
    private System.Drawing.Bitmap m_bmpFu16;
    private System.Drawing.Bitmap m_bmpFu64;
    private img_prinerix.Clut m_clut;
    private img_prinerix.Clut m_clutFu;
    private img_prinerix.Gamma m_gam;
    private img_prinerix.Gamma m_gamFu;
    private int m_iVerBmp;
    private int m_iVerBmpFu;
    /// <summary>
    /// Another FormView reference, with the same lifetime rule as m_fvFollowSlicePostpone. Once
    /// that window is closed and disposed, its members that need a handle throw.
    /// </summary>
    private FormView m_fvFu;
    private int m_iColFu;
    private bool m_isPlusFuPrev;
    private dcm_lib.dcmSlice2 m_sliceFu;
    private typFusion m_typFu;
    private bool m_isNewSh;
    private System.Collections.Generic.List<coor.Shape2d> m_lstShOrg;
    /// <summary>
    /// Font and StringFormat are disposable GDI+ objects. Creating them once and keeping them here
    /// avoids allocating them on every paint, so they are to be disposed only once, together with
    /// the form.
    /// </summary>
    private System.Drawing.Font m_fontLoupe32;
    private System.Drawing.Font m_fontLoupe64;
    /// <summary>
    /// With Alignment and LineAlignment set to Center, DrawString centres the text inside the
    /// rectangle passed to it. When a point is passed instead of a rectangle, the same settings
    /// centre the text on that point.
    /// </summary>
    private System.Drawing.StringFormat m_strFmt;
    private coor.Pt2d[] m_apt2dCrossFrontOrg;
    private coor.Pt2d[] m_apt2dCrossPlaneOrg;
    private coor.Pt2d[] m_apt2dCrossBackOrg;
    private coor.Pt2d[] m_apt2dCrossCornerOrg;
    private System.Collections.Generic.List<dcm_setting.OverlayItem> m_lstInfoItem;
    private string m_strModality;
    private bool m_isInfoShow;
    private bool m_isNewStrInf;
    private string m_strInf;
    private string m_strStatus;
    private bool m_isDrawShow;
    private bool m_isNewStrDraw;
    private bool m_isProgShow;
    private bool m_isNewStrProg;
    private bool m_isFuInfShow;
    private bool m_isNewStrFusion;
    private bool m_isOriShow;
    private bool m_isNewOri;
    private bool m_isRulerShow;
    private string m_strMsg;
    private string m_strMsgLast;
    /// <summary>
    /// List&lt;T&gt; is not thread-safe. If the timer or cine threads and the UI thread both reach
    /// these lists, every access to them has to hold one shared lock, or items can be lost or an
    /// enumeration can throw.
    /// </summary>
    private System.Collections.Generic.List<GuiEvent> m_lstEvQue;
    private System.Collections.Generic.List<GuiEvent> m_lstEvProc;
    private int m_iWait;
    /// <summary>
    /// Interval is a double in milliseconds, and setting it to zero, a negative number or more than
    /// Int32.MaxValue throws ArgumentException. AutoReset defaults to true, so Elapsed repeats
    /// until Stop is called. If a handler runs longer than Interval, the next Elapsed can start on
    /// another pool thread before the first one has returned.
    /// </summary>
    private System.Timers.Timer m_timer;
    private bool m_isLat;
    private int m_iLat;
    private int m_iInterval;
    private bool m_isOnReadFirst;
    private bool m_isIdling;
    private bool m_isTicking;
    private bool m_isEvRedrawing;
    private bool m_isEvRedrawing2;
    private bool m_isEvRedrawing2Prev;
    private bool m_isEvRedrawing3;
    private bool m_isEvRedrawing3Prev;
    private bool m_isSkipped;
    private bool m_isSkippedPrev;
    private bool m_isGapped;
    private bool m_isGappedPrev;
    private bool m_isGappedLarge;
    private bool m_isGappedLargePrev;
    private bool m_isToUpdateTitle;
    private string m_strProgTitle;
    private bool m_resizing;
    /// <summary>
    /// FormWindowState.Normal is the zero value, so before any assignment this field reads Normal.
    /// </summary>
    private System.Windows.Forms.FormWindowState m_wndStatePrev;
    /// <summary>
    /// While a window is minimized, Location and Size report its off-screen minimized bounds.
    /// RestoreBounds gives the position and size it will return to.
    /// </summary>
    private System.Drawing.Point m_pntWndLocPrev;
    private System.Drawing.Size m_szWndPrev;
    private bool m_ActivatedNotRedraw;
    private bool m_isStartingDrag;
    private bool m_isMouseInterpreting;
    private dcm_setting.DragSetting.DragMode m_modeDragRealPrev;
    private dcm_setting.DragSetting.DragMode m_modeDragProcPrev;
    /// <summary>
    /// This is in screen coordinates, as Cursor.Position and PointToScreen give them. Screen points
    /// do not shift when the window itself moves during a drag. If the window moves 10 pixels right
    /// under a still cursor, the client x drops by 10 while the screen x stays the same.
    /// </summary>
    private System.Drawing.Point m_ptScrOnMouseDown;
    private System.Drawing.Point m_ptScrOnMousePrev;
    /// <summary>
    /// This is in client coordinates. MouseEventArgs.Location is relative to the control that
    /// raised the event. A point from a child such as pbox therefore differs from the form's own by
    /// that child's Location until PointToClient or PointToScreen converts it.
    /// </summary>
    private System.Drawing.Point m_ptFormOnMouseDown;
    private System.Drawing.Point m_ptFormOnMousePrev;
    private coor.Pt2d m_pt2dOrgOnMouseDown;
    private coor.Pt2d m_pt2dOrgOnMousePrev;
    private System.Drawing.Point m_ptImgOnMouseDown;
    private int m_iMagX256OnMouseDown;
    private int m_iMagY256OnMouseDown;
    private int m_iMag256DiffSum;
    private int m_iMouseXDiffSum;
    private int m_iMouseYDiffSum;
    private int m_iMouseXCur;
    private int m_iMouseYCur;
    private double m_dMouseXSens;
    private double m_dMouseYSens;
    /// <summary>
    /// Cursor.Hide and Cursor.Show move a display counter, so the cursor reappears only after as
    /// many Show calls as there were Hide calls. Two Hides followed by one Show leave it hidden.
    /// </summary>
    private bool m_isCursorHidden;
    /// <summary>
    /// A Cursor taken from the Cursors class is a shared object, so it must not be disposed when it
    /// is swapped back out.
    /// </summary>
    private System.Windows.Forms.Cursor m_cursorPrev;
    private bool m_isDragSlice;
    private bool m_isDragPos;
    private bool m_isDragMag;
    private bool m_isDragWlww;
    private string m_strODir_Conv;
    private bool m_isOpenAfter_Conv;
    private bool m_isIgnoreErr_Conv;
    private bool m_isChFilename_Conv;
    private string m_strFilename_Conv;
    private System.Collections.Generic.List<path_scr.PathCmd> m_lstPCmd;
    private bool m_isToImg_Conv;
    /// <summary>
    /// ImageFormat.Equals compares the format's Guid. A format read from an image's RawFormat is a
    /// different object from ImageFormat.Png, yet it matches it by Equals. Comparing the two
    /// references with == does not match.
    /// </summary>
    private System.Drawing.Imaging.ImageFormat m_fmt_Conv;
    private bool m_isWlww_Conv;
    private dcm_lib.Wlww m_wlww_Conv;
    private int m_iSpin_Conv;
    private bool m_isMirror_Conv;
    private bool m_isInv_Conv;
    private bool m_isSc_Conv;
    private bool m_isSuv_Conv;
    private bool m_isConvFmtDcm_Conv;
    private dcm_lib.FmtDcm m_fmtDcm_Conv;
    private int m_iSeAdd_Conv;
    private bool m_isChStId_Conv;
    private int m_iStId_Conv;
    private bool m_isChStUid_Conv;
    private bool m_isChPtName_Conv;
    private string m_strPtName_Conv;
    private bool m_isChPtId_Conv;
    private string m_strPtId_Conv;
    private bool m_isAnony_Conv;
    private bool m_isPrivate_Conv;
    private string m_strOFile_Movie;
    private bool m_isOpenAfter_Movie;
    private bool m_isCodec_Movie;
    private string m_strCodec_Movie;
    private int m_iFps_Movie;
    private int m_iQuality_Movie;
    private int m_iWid_Movie;
    private int m_iHei_Movie;
    /// <summary>
    /// Removing a ToolStripMenuItem from a DropDownItems collection does not dispose it, and
    /// calling Clear on the collection leaves the removed items undisposed as well.
    /// </summary>
    private System.Windows.Forms.ToolStripMenuItem[] m_aMenuItemWlww;
    private System.Collections.Generic.List<img_prinerix.WlwwItem> m_lstWlwwItem;
    private System.Windows.Forms.ToolStripMenuItem[] m_aMenuItemWlwwFu;
    private System.Collections.Generic.List<img_prinerix.WlwwItem> m_lstWlwwItemFu;
    private State m_statePrevAdj;
    /// <summary>
    /// DropDownOpening is raised each time a drop-down is about to appear, before it is shown.
    /// Items added or changed in its handler are therefore visible in that same opening.
    /// </summary>
    private bool m_isMenuWlwwDirMenu_DropDownOpening;
    private bool m_isMenuGammaDirMenu_DropDownOpening;
    private bool m_isMenuClut_DropDownOpening;
    private bool m_isMenuClutDir_DropDownOpening;
    private bool m_isMenuCombiDirMenu_DropDownOpening;
    private bool m_isMenuFusionClut_DropDownOpening;
    private bool m_isMenuFusionClutDir_DropDownOpening;
    private bool m_isMenuFusionCombiDirMenu_DropDownOpening;
    private bool m_isArea1Px;
    private int m_iArea1Wid;

    /// <summary>
    /// 使用中のリソースをすべてクリーンアップします。
    /// </summary>
    /// <param name="disposing">マネージリソースを破棄する場合は true、破棄しない場合は false です。</param>
    protected override void Dispose(bool disposing)
    {
      // components is null when the designer placed nothing that needs the container. Only items
      // the designer registered there are released by this call, while controls in Controls are
      // released by base.Dispose, which runs last. When disposing is false the call comes from the
      // finalizer, and other managed objects must not be touched.
      if (disposing && (components != null))
      {
        // Container.Dispose disposes every component it holds, last added first, and removes each
        // one from the container.
        components.Dispose();
      }
      // Form.Dispose(true) disposes every control still in Controls, destroys the window handle
      // and raises Disposed. IsDisposed is true afterwards, and later calls that need the handle
      // throw ObjectDisposedException.
      base.Dispose(disposing);
    }
  }
}
