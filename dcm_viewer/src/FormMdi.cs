/*
 * Declares the state of the main MDI window. Constants give the viewer's DICOM UID root, the first
 * lines of capture, all-capture and history files, tab and backslash separators, and Win32 message
 * and system-command codes. Fields hold open-file history, log recording and playback, the open
 * views, display and drag settings, memory accounting, child layout, and the menu and status
 * controls. Open views are tracked three ways at once: by number in two dictionaries and in order
 * in a list. Log recording goes through one open writer, while playback walks a loaded list of log
 * lines by index. Fields without an initializer start as null, zero or false until they are
 * assigned.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using System.Runtime.Remoting;
using System.Threading;
using System.IO;

using coor;
using path_scr;

using img_prinerix;
using misc;

using dcm_setting;
using FileSysPrinerix;

using System.Security.Principal;
using Microsoft.Win32;

using my_dx;
using amy_dx;

namespace dcm_viewer
{
  public partial class FormMdi : Form
  {
    #region windows

    /// <summary>
    /// DICOM UID root for this viewer; DICOM UIDs are dot-separated digit strings of at most 64
    /// characters, so any suffix appended to this root must keep the total within that limit.
    /// </summary>
    public const string STR_DCMV_UID = "1.2.826.0.1.3680043.8.582.3";
    /// <summary>
    /// First line of a capture file; it starts with '#' like the other header lines below.
    /// </summary>
    public const string STR_DCMVC_LINE1 = "# DICOM Viewer Capture File";
    /// <summary>
    /// First line of an all-capture file; must differ from the capture header so the two file kinds
    /// can be told apart by their first line.
    /// </summary>
    public const string STR_DCMVA_LINE1 = "# DICOM Viewer All-capture File";
    /// <summary>
    /// First line of the open file/folder history file.
    /// </summary>
    public const string STR_HIST_LINE1 = "# DICOM Viewer, Open File/Folder History";
    /// <summary>
    /// Holds a single line feed with no carriage return, whatever the name suggests.
    /// </summary>
    public const string STR_CRLF = "\n";
    /// <summary>
    /// A tab as a one-character string, for building or matching tab-separated text with string
    /// methods. CH_TAB is the char form of the same character.
    /// </summary>
    public const string STR_TAB = "\t";
    /// <summary>
    /// In a regular C# string the escape "\\" is a single backslash, so this string is one
    /// character long, the Windows path separator.
    /// </summary>
    public const string STR_BS = "\\";

    /// <summary>
    /// Char form of STR_BS, for char-based calls such as IndexOf, LastIndexOf or TrimEnd.
    /// </summary>
    public const char CH_BS = '\\';
    /// <summary>
    /// ACH_TAB is built from this value. Changing it also changes the separator that every Split
    /// call using ACH_TAB splits on.
    /// </summary>
    public const char CH_TAB = '\t';

    /// <summary>
    /// Win32 WM_QUERYENDSESSION (0x11), sent when Windows asks whether the session may end (logoff
    /// or shutdown).
    /// </summary>
    private const int WM_QUERYENDSESSION = 17;
    /// <summary>
    /// Win32 WM_SYSCOMMAND (0x112); the command is in wParam.
    /// </summary>
    private const int WM_SYSCOMMAND = 274;
    /// <summary>
    /// SC_MOVE (0xF010). Windows uses the low four bits of a WM_SYSCOMMAND wParam internally, so
    /// wParam must be masked with 0xFFF0 before it is compared with this and the SC_ values below.
    /// </summary>
    private const int SC_MOVE = 61456;
    /// <summary>
    /// SC_MINIMIZE (0xF020).
    /// </summary>
    private const int SC_MINIMIZE = 61472;
    /// <summary>
    /// SC_MAXIMIZE (0xF030).
    /// </summary>
    private const int SC_MAXIMIZE = 61488;
    /// <summary>
    /// SC_RESTORE (0xF120).
    /// </summary>
    private const int SC_RESTORE = 61728;
    /// <summary>
    /// Win32 WM_NCHITTEST (0x84), sent to ask which part of the window lies under the cursor.
    /// </summary>
    private const int WM_NCHITTEST = 132;
    /// <summary>
    /// Returning HTCAPTION from WM_NCHITTEST makes Windows treat that point as the title bar, so a
    /// drag there moves the window.
    /// </summary>
    private const int HTCAPTION = 2;

    /// <summary>
    /// Separator array for string.Split on tabs. It is built once and shared because it is static;
    /// code must not change its element.
    /// </summary>
    static public char[] ACH_TAB
      = new char[] {
        CH_TAB
      };

    /// <summary>
    /// Starts as an empty array, not null, so it can be enumerated before any command is stored.
    /// </summary>
    private string[] m_astrCmd = new string[] { };

    #endregion windows

    #region frmMdi 拡張.
    #region フィールド.

    #region IO

    /// <summary>
    /// Static, so one value is shared by every instance of the form.
    /// </summary>
    private static string sm_strHistory;

    #endregion IO

    #region IO

    /// <summary>
    /// Number of history entries to keep. The menu offers 1, 5, 10 and 30 (menuIniReadHistNum01 to
    /// menuIniReadHistNum30).
    /// </summary>
    private int m_iHistNum;
    /// <summary>
    /// Has no initializer, so it is null until assigned, unlike m_strImgWndBg, which starts as an
    /// empty string. Code reading it must allow for null.
    /// </summary>
    private string m_strIniViewCacheDir;

    #endregion IO

    /// <summary>
    /// Maps an old UID string to its replacement. A Dictionary throws on Add of a key that is
    /// already present, so a repeated old UID must be looked up first or written through the
    /// indexer.
    /// </summary>
    private Dictionary<string, string> m_dicStrUidNewByOld
      = new Dictionary<string, string>();
    /// <summary>
    /// Counter that starts at 0, like the two below it. As an int in C#'s default unchecked
    /// context, it wraps to a negative value if incremented past int.MaxValue (2,147,483,647).
    /// </summary>
    private int m_iNumInstall = 0;
    /// <summary>
    /// Starts at 0 and is kept apart from m_iNumInstall.
    /// </summary>
    private int m_iNumAppIns = 0;
    /// <summary>
    /// Starts at 0 and is an int, so it has the same wrap limit as the counters above.
    /// </summary>
    private int m_iNumSerial = 0;
    /// <summary>
    /// Starts as an empty string, not null, so calls such as Length or Equals can run on it before
    /// it is assigned.
    /// </summary>
    private string m_strUnique = "";

    #endregion フィールド.

    /// <summary>
    /// Starts false, since a bool field with no initializer defaults to false.
    /// </summary>
    private bool m_isHiddenEx;
    /// <summary>
    /// Unlike m_astrCmd, it has no initializer and is null until assigned. It must be assigned
    /// before it is enumerated or indexed, or a NullReferenceException follows.
    /// </summary>
    private string[] m_astrDirEx;

    /// <summary>
    /// Path of the log being recorded. m_swLogRec is the writer open on it. The path and the writer
    /// are separate fields, so one can be set while the other is still null.
    /// </summary>
    private string m_strLogRecFile;
    /// <summary>
    /// Open writer for the log being recorded. Text written to it may stay buffered until it is
    /// flushed or closed, so it must be closed when recording stops or the form closes.
    /// </summary>
    private StreamWriter m_swLogRec;
    /// <summary>
    /// Path of the log chosen for playback, kept apart from m_strLogRecFile, so recording and
    /// playback can name different files.
    /// </summary>
    private string m_strLogPlayFile;
    /// <summary>
    /// Log lines loaded for playback; m_iCurCmd is the index of the next one.
    /// </summary>
    private List<LogLine> m_lstLine;
    /// <summary>
    /// Valid values run from 0 to m_lstLine.Count. Equal to Count means every line has been played.
    /// It must go back to 0 when a new list is loaded, or indexing the shorter list can go out of
    /// range.
    /// </summary>
    private int m_iCurCmd;

    /// <summary>
    /// Public reference to the playback window, so other classes can reach it. It is null until a
    /// FormPlay is created and assigned.
    /// </summary>
    public FormPlay frmPlay;

    #endregion frmMdi 拡張.

    #region  FormViewList.

    /// <summary>
    /// View data keyed by view number. It is kept beside m_dicFvByViewNo, so adding or removing a
    /// view must update both maps and m_lstFv together.
    /// </summary>
    private Dictionary<int, DataView> m_dicDvByViewNo
      = new Dictionary<int, DataView>();
    /// <summary>
    /// Holds the window for each view number, with the same keys as m_dicDvByViewNo. Its indexer
    /// throws KeyNotFoundException for a number not present, while TryGetValue returns false
    /// instead.
    /// </summary>
    private Dictionary<int, FormView> m_dicFvByViewNo
      = new Dictionary<int, FormView>();

    /// <summary>
    /// Open view windows in list order; the dictionaries above give lookup by number.
    /// </summary>
    private List<FormView> m_lstFv
      = new List<FormView>();

    /// <summary>
    /// Next view number to hand out; starts at 0.
    /// </summary>
    private int m_iNewViewNo = 0;

    #endregion FormViewList.

    /// <summary>
    /// Starts false. As a bool field with no initializer, it reads false until the form sets it.
    /// </summary>
    private bool m_isShown;
    /// <summary>
    /// Starts false. Kept apart from m_isShown, so the two flags can differ.
    /// </summary>
    private bool m_isEndSession;
    /// <summary>
    /// A Windows Forms timer raises Tick on the UI thread, so its handler can touch controls
    /// directly but blocks the UI while it runs.
    /// </summary>
    private System.Windows.Forms.Timer m_timer;
    /// <summary>
    /// Counter paired with m_timer. It starts at 0 and, as an int, wraps past int.MaxValue in
    /// unchecked code.
    /// </summary>
    private int m_iTimesTimer;
    /// <summary>
    /// Playback state. m_isPlaying and m_isPlayInteracting are separate flags and can be set in any
    /// combination.
    /// </summary>
    private bool m_isPlayInteracting;
    /// <summary>
    /// Set while playback runs. The existing note on m_isPlayInteracting says the two playback
    /// flags are independent.
    /// </summary>
    private bool m_isPlaying;
    /// <summary>
    /// Starts false. Tick runs on the UI thread, so this flag is read and written on that one
    /// thread unless other code reaches it from elsewhere.
    /// </summary>
    private bool m_isTicking;
    /// <summary>
    /// Elapsed log time at the current playback point; m_dtPlayPos holds the matching absolute
    /// time.
    /// </summary>
    private TimeSpan m_tsLogNow;
    /// <summary>
    /// A DateTime field with no initializer reads DateTime.MinValue until assigned. Adding
    /// m_tsLogNow to a start time gives a value of this kind. For example, a start plus a span of 5
    /// seconds is 5 seconds later.
    /// </summary>
    private DateTime m_dtPlayPos;

    /// <summary>
    /// Mouse-drag settings object from dcm_setting. It has no initializer, so it holds its type's
    /// default until assigned.
    /// </summary>
    private dcm_setting.DragSetting m_dragSetting;
    /// <summary>
    /// Wheel settings from dcm_setting, kept separate from the drag settings above.
    /// </summary>
    private dcm_setting.WheelSetting m_wheelSetting;
    /// <summary>
    /// Default Wlww value from dcm_lib. m_wlwwSetting below is the separate settings object.
    /// </summary>
    private dcm_lib.Wlww m_wlwwDefault;
    /// <summary>
    /// Wlww settings object from dcm_setting. It is distinct from the single default value in
    /// m_wlwwDefault.
    /// </summary>
    private dcm_setting.WlwwSetting m_wlwwSetting;
    /// <summary>
    /// Default Clut. m_clutFuDefault holds a separate default for the Fu side, so changing one does
    /// not change the other.
    /// </summary>
    private img_prinerix.Clut m_clutDefault;
    /// <summary>
    /// Fu-side default Clut, stored apart from m_clutDefault.
    /// </summary>
    private img_prinerix.Clut m_clutFuDefault;
    /// <summary>
    /// Gamma value for the base side. m_gamFu holds the Fu side, matching the separate Gamma and
    /// FusionGamma menus.
    /// </summary>
    private img_prinerix.Gamma m_gam;
    /// <summary>
    /// Fu-side Gamma, stored apart from m_gam.
    /// </summary>
    private img_prinerix.Gamma m_gamFu;
    /// <summary>
    /// Overlay settings object from dcm_setting, stored under the name m_infoSetting.
    /// </summary>
    private dcm_setting.OverlaySetting m_infoSetting;
    /// <summary>
    /// List of path_scr.PathCmd with no initializer, so it is null until a list is assigned. It
    /// must be created before Add or foreach is used on it.
    /// </summary>
    private List<path_scr.PathCmd> m_lstCmdMini;

    /// <summary>
    /// Previous and current left-drag modes. The previous mode is kept so the left button can
    /// return to it after a temporary mode ends.
    /// </summary>
    private dcm_setting.DragSetting.DragMode m_modeDragLtPrev;
    /// <summary>
    /// The left-drag mode in effect now. m_modeDragLtPrev above holds the mode to return to.
    /// </summary>
    private dcm_setting.DragSetting.DragMode m_modeDragLtCur;

    /// <summary>
    /// Loupe magnification. The menus offer 100, 150, 200, 300 and 400 (menuLDragLoupeMag100 to
    /// menuLDragLoupeMag400).
    /// </summary>
    private LoupeMag m_loupeMag;
    /// <summary>
    /// Loupe size. The menus offer 64, 128, 256 and 512 (menuLDragLoupeSize64 to
    /// menuLDragLoupeSize512).
    /// </summary>
    private LoupeSize m_loupeSize;

    /// <summary>
    /// Reference points keyed by study UID here and by series UID below; a lookup misses when a UID
    /// has no entry.
    /// </summary>
    private Dictionary<string, coor.Pt3d> m_dicPt3dRefByStrStUid;
    /// <summary>
    /// Neither reference map has an initializer, so both are null until created. On a miss, the
    /// Dictionary indexer throws KeyNotFoundException, while TryGetValue returns false.
    /// </summary>
    private Dictionary<string, coor.Pt3d> m_dicPt3dRefByStrSeUid;

    /// <summary>
    /// Memory limit and current use are long because byte counts can pass int's 2 GB range.
    /// </summary>
    private long m_lMemMax;
    /// <summary>
    /// Compared against m_lMemMax. For example, 3 GB is 3,221,225,472 bytes, which already passes
    /// int.MaxValue (2,147,483,647). That is why both fields are long.
    /// </summary>
    private long m_lMemUsed;
    /// <summary>
    /// Set while use is over the limit.
    /// </summary>
    private bool m_isMemOver;
    /// <summary>
    /// Reads DateTime.MinValue until first assigned. Elapsed time measured from it before then
    /// comes out very large.
    /// </summary>
    private DateTime m_dtLastSave;

    #region mdi.

    #region user setting

    /// <summary>
    /// Starts false, since it has no initializer.
    /// </summary>
    private bool m_isToStartup;

    /// <summary>
    /// Starts at Normal, so the window restores to its normal state if this is read before any
    /// other state has been stored.
    /// </summary>
    private FormWindowState m_statePrev = FormWindowState.Normal;

    /// <summary>
    /// Both resizing flags start false. They are separate fields, so one can be set without the
    /// other.
    /// </summary>
    private bool m_isResizing = false;
    private bool m_isManuResizing = false;
    /// <summary>
    /// Layout coordinate pair with m_iYLayout. Both start at 0 until assigned.
    /// </summary>
    private int m_iXLayout;
    private int m_iYLayout;
    /// <summary>
    /// Minimum row count, paired with m_iMinCols. The Window menu offers 1 to 8 rows and 1 to 8
    /// columns (menuWndLayRows1 to menuWndLayRows8, menuWndLayColumns1 to menuWndLayColumns8).
    /// </summary>
    private int m_iMinRows;
    private int m_iMinCols;
    /// <summary>
    /// Child size. A Size field with no initializer is Size.Empty (0 by 0) until assigned, unlike
    /// m_szMin, which starts at the clsMdi minimum.
    /// </summary>
    private Size m_szChild;
    /// <summary>
    /// Starts at the minimum child size defined by clsMdi.
    /// </summary>
    private Size m_szMin = new Size(clsMdi.DW_MIN_WIDTH, clsMdi.DW_MIN_HEIGHT);
    /// <summary>
    /// Reads 0 by 0 until assigned. Before then it is smaller than m_szMin.
    /// </summary>
    private Size m_szMax;
    /// <summary>
    /// Starts at 0 until assigned.
    /// </summary>
    private int m_iMax;
    /// <summary>
    /// The view being moved. It is null when no view is moving, so it must be checked for null
    /// before use.
    /// </summary>
    private FormView m_fvMoving;
    /// <summary>
    /// Background picture for the MDI area. Bitmap holds unmanaged resources, so the old one must
    /// be disposed when it is replaced or cleared; null means no picture.
    /// </summary>
    private Bitmap m_bmpWndBg = null;
    /// <summary>
    /// Starts false. It is stored apart from m_bmpWndBg, so the flag and the presence of a bitmap
    /// can disagree.
    /// </summary>
    private bool m_isWndGzBgPict = false;
    /// <summary>
    /// Path of the background image; an empty string means none is set.
    /// </summary>
    private string m_strImgWndBg = "";

    /// <summary>
    /// One DropDownOpening flag exists for each directory menu: Wlww, Gamma, Clut, Combi,
    /// FusionGamma and FusionClut. Each starts false and is tracked on its own.
    /// </summary>
    private bool m_isMenuIniViewWlwwDirMenu_DropDownOpening;

    /// <summary>
    /// Flag for menuIniViewGammaDirMenu, separate from the FusionGamma flag below.
    /// </summary>
    private bool m_isMenuIniViewGammaDirMenu_DropDownOpening;

    /// <summary>
    /// Flag for menuIniViewClutDirMenu, separate from the FusionClut flag.
    /// </summary>
    private bool m_isMenuIniViewClutDirMenu_DropDownOpening;

    /// <summary>
    /// Flag for menuIniViewCombiDirMenu.
    /// </summary>
    private bool m_isMenuIniViewCombiDirMenu_DropDownOpening;

    /// <summary>
    /// Flag for menuIniViewFusionGammaDirMenu.
    /// </summary>
    private bool m_isMenuIniViewFusionGammaDirMenu_DropDownOpening;

    /// <summary>
    /// Flag for menuIniViewFusionClutDirMenu.
    /// </summary>
    private bool m_isMenuIniViewFusionClutDirMenu_DropDownOpening;

    #endregion user setting
    #region var

    /// <summary>
    /// The view in which a polygon is being drawn. It is null when none is, matching the
    /// menuLDragDrawPolygon item.
    /// </summary>
    private FormView m_fvDrawingPolygon = null;
    #endregion var
    #endregion mdi 操作.

    #region loupe.


    #endregion loupe.

    #region controls

    /// <summary>
    /// Windows Forms designer container. Components added to it are disposed when it is disposed.
    /// </summary>
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Status bar. lblStatus is one of its labels, next to the drag and wheel labels further below.
    /// </summary>
    private StatusStrip statusStrip;
    private ToolStripStatusLabel lblStatus;
    /// <summary>
    /// The four ToolStripPanel fields and ContentPanel below are the parts a ToolStripContainer
    /// uses for its four edges and its center.
    /// </summary>
    private ToolStripPanel BottomToolStripPanel;
    private ToolStripPanel TopToolStripPanel;
    private ToolStripPanel RightToolStripPanel;
    private ToolStripPanel LeftToolStripPanel;
    private ToolStripContentPanel ContentPanel;
    /// <summary>
    /// Read menu, with items to open a DICOM file, a study folder, selected files or a raw file,
    /// and to close windows or exit.
    /// </summary>
    private ToolStripMenuItem menuRead;
    private ToolStripMenuItem menuReadDcmFile;
    private ToolStripMenuItem menuReadStudyDir;
    /// <summary>
    /// Window menu, covering cascade, tiling, icons, closing, clock, layout, background, title bar
    /// and memory items.
    /// </summary>
    private ToolStripMenuItem menuWnd;
    private ToolStripMenuItem menuWndCascade;
    private ToolStripMenuItem menuWndTileVertical;
    private ToolStripMenuItem menuWndTileHorizontal;
    private ToolStripMenuItem menuWndIcon;
    private ToolStripMenuItem menuWndCloseAll;
    private ToolStripSeparator toolStripMenuItem2;
    private ToolStripMenuItem menuWndClock;
    /// <summary>
    /// Settings menu. Its submenus pair a Desig item with an OnOff, Mode, Dlg, list or edit item
    /// for most settings.
    /// </summary>
    private ToolStripMenuItem menuIni;
    private ToolStripMenuItem menuIniRead;
    private ToolStripMenuItem menuIniReadDcmFile;
    private ToolStripMenuItem menuIniReadDcmFileDesig;
    private ToolStripMenuItem menuIniReadDcmFileDlg;
    private ToolStripMenuItem menuIniReadStudyDir;
    private ToolStripMenuItem menuIniReadStudyDirDesig;
    private ToolStripMenuItem menuIniReadStudyDirDlg;
    private ToolStripMenuItem menuIniWnd;
    private ToolStripMenuItem menuIniWndClock;
    private ToolStripMenuItem menuIniWndClockDesig;
    private ToolStripMenuItem menuIniWndClockOnOff;
    /// <summary>
    /// Help menu, holding menuHelpAbout and menuHelpViewer.
    /// </summary>
    private ToolStripMenuItem menuHelp;
    private ToolStripMenuItem menuHelpAbout;
    /// <summary>
    /// Main menu bar that holds the top-level menus above.
    /// </summary>
    private MenuStrip menuStripBar;
    /// <summary>
    /// Left-drag menu in the main bar. conMenuLDrag further below is the separate context-menu
    /// form.
    /// </summary>
    private ToolStripMenuItem menuLDrag;
    private ToolStripMenuItem menuHelpViewer;
    /// <summary>
    /// Log menu, covering recording, playback, memo and capture items.
    /// </summary>
    private ToolStripMenuItem menuLog;
    private ToolStripMenuItem menuLogRecStatus;
    private ToolStripMenuItem menuLogRecFile;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripMenuItem menuLogPlayStatus;
    private ToolStripMenuItem menuLogPlayPause;
    private ToolStripMenuItem menuLogPlayLossless;
    private ToolStripMenuItem menuLogPlayFile;
    private ToolStripSeparator toolStripMenuItem6;
    private ToolStripMenuItem menuLogPlayForm;
    private ToolStripMenuItem menuIniLog;
    private ToolStripMenuItem menuIniLogRecDir;
    private ToolStripMenuItem menuIniLogRecDirDesig;
    private ToolStripMenuItem menuIniLogRecDirDlg;
    private ToolStripSeparator toolStripMenuItem11;
    private ToolStripMenuItem menuIniLogPlayLossless;
    private ToolStripMenuItem menuIniLogPlayLosslessDesig;
    private ToolStripMenuItem menuIniLogPlayLosslessOnOff;
    private ToolStripMenuItem menuIniLogPlayDir;
    private ToolStripMenuItem menuIniLogPlayDirDesig;
    private ToolStripMenuItem menuIniLogPlayDirDlg;
    private ToolStripMenuItem menuIniWndPlay;
    private ToolStripMenuItem menuIniWndPlayDesig;
    private ToolStripMenuItem menuIniWndPlayOnOff;
    private ToolStripMenuItem menuWndPlay;
    private ToolStripMenuItem menuLogRecMemo;
    private ToolStripMenuItem menuIniLang;
    private ToolStripMenuItem menuIniLangEn;
    private ToolStripMenuItem menuIniLangJa;
    private ToolStripMenuItem menuIniLangDefault;
    private ToolStripMenuItem menuIniLDrag;
    private ToolStripMenuItem menuIniLDragLoupeMag;
    private ToolStripMenuItem menuIniLDragLoupeMagDesig;
    private ToolStripMenuItem menuIniLDragLoupeMagList;
    /// <summary>
    /// Magnification choices 100 to 400, the same set as menuLDragLoupeMag100 to
    /// menuLDragLoupeMag400.
    /// </summary>
    private ToolStripMenuItem menuIniLDragLoupeMagList100;
    private ToolStripMenuItem menuIniLDragLoupeMagList150;
    private ToolStripMenuItem menuIniLDragLoupeMagList200;
    private ToolStripMenuItem menuIniLDragLoupeMagList300;
    private ToolStripMenuItem menuIniLDragLoupeMagList400;
    private ToolStripMenuItem menuIniLDragLoupeSize;
    private ToolStripMenuItem menuIniLDragLoupeSizeDesig;
    private ToolStripMenuItem menuIniLDragLoupeSizeList;
    /// <summary>
    /// Size choices 64 to 512, the same set as menuLDragLoupeSize64 to menuLDragLoupeSize512.
    /// </summary>
    private ToolStripMenuItem menuIniLDragLoupeSizeList64;
    private ToolStripMenuItem menuIniLDragLoupeSizeList128;
    private ToolStripMenuItem menuIniLDragLoupeSizeList256;
    private ToolStripMenuItem menuIniLDragLoupeSizeList512;
    private ToolStripMenuItem menuLDragImgPos;
    private ToolStripMenuItem menuLDragImgSlice;
    private ToolStripMenuItem menuLDragImgWlww;
    private ToolStripMenuItem menuLDragImgMag;
    private ToolStripSeparator toolStripMenuItem1;
    private ToolStripMenuItem menuLDragDrawLine;
    private ToolStripMenuItem menuLDragDrawCircle;
    private ToolStripMenuItem menuLDragDel;
    private ToolStripMenuItem menuLDragDelAll;
    private ToolStripSeparator toolStripMenuItem8;
    private ToolStripMenuItem menuLDragLoupe;
    private ToolStripMenuItem menuLDragLoupeMag;
    private ToolStripMenuItem menuLDragLoupeMag100;
    private ToolStripMenuItem menuLDragLoupeMag150;
    private ToolStripMenuItem menuLDragLoupeMag200;
    private ToolStripMenuItem menuLDragLoupeMag300;
    private ToolStripMenuItem menuLDragLoupeMag400;
    private ToolStripMenuItem menuLDragLoupeSize;
    private ToolStripMenuItem menuLDragLoupeSize64;
    private ToolStripMenuItem menuLDragLoupeSize128;
    private ToolStripMenuItem menuLDragLoupeSize256;
    private ToolStripMenuItem menuLDragLoupeSize512;
    /// <summary>
    /// Public, unlike the other menus, so code outside this form can reach the left-drag context
    /// menu.
    /// </summary>
    public ContextMenuStrip conMenuLDrag;
    private ToolStripMenuItem menuLDragLnkPt;
    private ToolStripSeparator toolStripMenuItem12;
    private ToolStripMenuItem menuLDragLnkOpt;
    private ToolStripMenuItem menuLDragLnkOptShift;
    private ToolStripMenuItem menuLDragLnkOptScale;
    private ToolStripMenuItem menuLDragLnkOptWlww;
    private ToolStripSeparator toolStripMenuItem13;
    private ToolStripSeparator toolStripMenuItem14;
    private ToolStripMenuItem menuLDragImgMagOpt;
    private ToolStripSeparator toolStripMenuItem15;
    private ToolStripMenuItem menuIniLDragLnkShift;
    private ToolStripMenuItem menuIniLDragLnkShiftDesig;
    private ToolStripMenuItem menuIniLDragLnkShiftMode;
    private ToolStripMenuItem menuIniLDragLnkWlww;
    private ToolStripMenuItem menuIniLDragLnkWlwwDesig;
    private ToolStripMenuItem menuIniLDragLnkWlwwMode;
    private ToolStripMenuItem menuIniLDragLnkScale;
    private ToolStripMenuItem menuIniLDragLnkScaleDesig;
    private ToolStripMenuItem menuIniLDragLnkScaleMode;
    private ToolStripMenuItem menuLDragDrawOpt;
    private ToolStripMenuItem menuLDragDrawOptCol;
    private ToolStripMenuItem menuLDragDrawOptBold;
    private ToolStripMenuItem menuLDragDrawOptDash;
    private ToolStripSeparator toolStripMenuItem21;
    private ToolStripMenuItem menuLDragLnkOptCol;
    private ToolStripMenuItem menuLDragLnkOptBold;
    private ToolStripMenuItem menuLDragLnkOptDash;
    private ToolStripMenuItem menuLDragDrawOptFont;
    private ToolStripMenuItem menuIniLDragLnkColor;
    private ToolStripMenuItem menuIniLDragLnkBold;
    private ToolStripMenuItem menuIniLDragLnkDash;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripMenuItem menuIniLDragDrawingFont;
    private ToolStripMenuItem menuIniLDragDrawingFontDesig;
    private ToolStripMenuItem menuIniLDragDrawingFontFont;
    private ToolStripMenuItem menuIniLDragDrawingColor;
    private ToolStripMenuItem menuIniLDragDrawingColorDesig;
    private ToolStripMenuItem menuIniLDragDrawingColorColor;
    private ToolStripMenuItem menuIniLDragDrawingBold;
    private ToolStripMenuItem menuIniLDragDrawingDash;
    private ToolStripMenuItem menuIniLDragLnkBoldDesig;
    private ToolStripMenuItem menuIniLDragLnkBoldMode;
    private ToolStripMenuItem menuIniLDragLnkDashDesig;
    private ToolStripMenuItem menuIniLDragLnkDashMode;
    private ToolStripMenuItem menuIniLDragDrawingBoldDesig;
    private ToolStripMenuItem menuIniLDragDrawingDashDesig;
    private ToolStripMenuItem menuIniLDragLnkColorDesig;
    private ToolStripMenuItem menuIniLDragDrawingBoldMode;
    private ToolStripMenuItem menuIniLDragDrawingDashMode;
    private ToolStripMenuItem menuIniLDragLnkColorColor;
    private ToolStripSeparator toolStripMenuItem9;
    private ToolStripMenuItem menuIniReadHistNum;
    /// <summary>
    /// Four history-count choices: 1, 5, 10 and 30. The 30 item is declared apart from the others,
    /// after Clear and Open.
    /// </summary>
    private ToolStripMenuItem menuIniReadHistNum01;
    private ToolStripMenuItem menuIniReadHistNum05;
    private ToolStripMenuItem menuIniReadHistNum10;
    private ToolStripMenuItem menuIniReadHistClear;
    private ToolStripMenuItem menuIniReadHistOpen;
    private ToolStripMenuItem menuIniReadHistNum30;
    private ToolStripSeparator toolStripMenuItem16;
    private ToolStripMenuItem menuLDragImgPosOpt;
    private ToolStripSeparator toolStripSeparator4;
    private ToolStripMenuItem menuLDragImgSliceLOpt;
    private ToolStripSeparator toolStripSeparator5;
    private ToolStripMenuItem menuLDragImgWlwwOpt;
    private ToolStripMenuItem menuLDragImgWlwwOptKernel;
    private ToolStripMenuItem menuLDragImgWlwwOptStudy;
    private ToolStripMenuItem menuLDragImgMagOptDirec;
    private ToolStripMenuItem menuLDragImgMagOptLink;
    private ToolStripMenuItem menuLDragImgPosOptLink;
    private ToolStripMenuItem menuLDragImgSliceOptLink;
    private ToolStripMenuItem menuLDragImgWlwwOptLink;
    private ToolStripMenuItem menuIniLDragPosLink;
    private ToolStripMenuItem menuIniLDragPosLinkDesig;
    private ToolStripMenuItem menuIniLDragPosLinkMode;
    private ToolStripSeparator toolStripMenuItem20;
    private ToolStripMenuItem menuIniLDragSliceLink;
    private ToolStripSeparator toolStripMenuItem17;
    private ToolStripMenuItem menuIniLDragMagLink;
    private ToolStripMenuItem menuIniLDragMagDirec;
    private ToolStripMenuItem menuIniLDragSliceLinkMode;
    private ToolStripMenuItem menuIniLDragSliceLinkDesig;
    private ToolStripMenuItem menuIniLDragWlwwLink;
    private ToolStripMenuItem menuIniLDragWlwwLinkMode;
    private ToolStripMenuItem menuIniLDragWlwwLinkDesig;
    private ToolStripMenuItem menuIniLDragWlwwKernel;
    private ToolStripMenuItem menuIniLDragWlwwKernelMode;
    private ToolStripMenuItem menuIniLDragWlwwKernelDesig;
    private ToolStripSeparator toolStripMenuItem22;
    private ToolStripMenuItem menuIniLDragMagLinkMode;
    private ToolStripMenuItem menuIniLDragMagLinkDesig;
    private ToolStripMenuItem menuIniLDragMagDirecMode;
    private ToolStripMenuItem menuIniLDragMagDirecDesig;
    private ToolStripMenuItem menuIniLDragWlwwStudy;
    private ToolStripMenuItem menuIniLDragWlwwStudyDesig;
    private ToolStripMenuItem menuIniLDragWlwwStudyMode;
    /// <summary>
    /// Status bar labels. Each drag label (lblLtDrag, lblMidDrag, lblRtDrag, lblLtRtDrag) has a
    /// heading label (lblLeft, lblMid, lblRight, lblLeftRight). lblSplitLM, lblSplitMR and
    /// lblSplitRB sit between the groups.
    /// </summary>
    private ToolStripStatusLabel lblLtDrag;
    private ToolStripStatusLabel lblLeft;
    private ToolStripSeparator toolStripMenuItem18;
    private ToolStripMenuItem menuLDragSetting;
    private ToolStripSeparator toolStripSeparator6;
    private ToolStripMenuItem menuReadSelectedFiles;
    private ToolStripMenuItem menuReadRawFile;
    private ToolStripMenuItem menuLogCapture;
    private ToolStripSeparator toolStripSeparator7;
    private ToolStripMenuItem menuLogPlayWndSzPos;
    private ToolStripMenuItem menuIniLogPlayWndSzPos;
    private ToolStripMenuItem menuIniLogPlayWndSzPosDesig;
    private ToolStripMenuItem menuIniLogPlayWndSzPosOnOff;
    private ToolStripMenuItem menuLogCaptureAll;
    private ToolStripSeparator toolStripSeparator8;
    private ToolStripMenuItem menuLDragImgSliceNS;
    private ToolStripMenuItem menuIniMemory;
    private ToolStripSeparator toolStripSeparator11;
    private ToolStripMenuItem menuWndMemory;
    private ToolStripMenuItem menuIniWndMemory;
    private ToolStripMenuItem menuIniWndMemoryDesig;
    private ToolStripMenuItem menuIniWndMemoryOnOff;
    private ToolStripMenuItem menuLogCaptureDir;
    /// <summary>
    /// Status label named for the Spring behavior of ToolStripStatusLabel, which lets a label take
    /// up the strip's free width.
    /// </summary>
    private ToolStripStatusLabel lblSpring;
    private ToolStripStatusLabel toolStripStatusLa;
    private ToolStripStatusLabel lblMid;
    private ToolStripStatusLabel lblMdDrag;
    private ToolStripStatusLabel lblMidDrag;
    private ToolStripStatusLabel lblRight;
    private ToolStripStatusLabel lblRtDrag;
    private ToolStripStatusLabel lblLeftRight;
    private ToolStripStatusLabel lblLtRtDrag;
    private ToolStripStatusLabel lblDragSetting;
    private ToolStripStatusLabel lblSplitLM;
    private ToolStripStatusLabel lblSplitMR;
    private ToolStripStatusLabel lblSplitRB;
    private ToolStripMenuItem menuReadCloseAll;
    private ToolStripSeparator toolStripSeparator12;
    private ToolStripMenuItem menuWndLayAuto;
    private ToolStripSeparator toolStripSeparator13;
    private ToolStripSeparator toolStripSeparator14;
    private ToolStripSeparator toolStripSeparator15;
    private ToolStripMenuItem menuWndLayIcon;
    private ToolStripMenuItem menuWndLayIconRight;
    private ToolStripMenuItem menuWndLayIconBottom;
    private ToolStripSeparator toolStripSeparator16;
    private ToolStripMenuItem menuWndBg;
    private ToolStripMenuItem menuWndBgCol;
    private ToolStripMenuItem menuWndBgPict;
    private ToolStripMenuItem menuWndLayRows;
    /// <summary>
    /// Row choices 1 to 8. The column items further below offer the same 1 to 8.
    /// </summary>
    private ToolStripMenuItem menuWndLayRows1;
    private ToolStripMenuItem menuWndLayRows2;
    private ToolStripMenuItem menuWndLayRows3;
    private ToolStripMenuItem menuWndLayRows4;
    private ToolStripMenuItem menuWndLayRows5;
    private ToolStripMenuItem menuWndLayRows6;
    private ToolStripMenuItem menuWndLayRows7;
    private ToolStripMenuItem menuWndLayRows8;
    private ToolStripMenuItem menuWndLayColumns;
    /// <summary>
    /// Column choices 1 to 8, matching the row items.
    /// </summary>
    private ToolStripMenuItem menuWndLayColumns1;
    private ToolStripMenuItem menuWndLayColumns2;
    private ToolStripMenuItem menuWndLayColumns3;
    private ToolStripMenuItem menuWndLayColumns4;
    private ToolStripMenuItem menuWndLayColumns5;
    private ToolStripMenuItem menuWndLayColumns6;
    private ToolStripMenuItem menuWndLayColumns7;
    private ToolStripMenuItem menuWndLayColumns8;
    private ToolStripMenuItem menuIniSet;
    private ToolStripMenuItem menuIniView;
    private ToolStripMenuItem menuIniViewDrag;
    private ToolStripMenuItem menuIniViewWlww;
    private ToolStripMenuItem menuIniViewTitle;
    private ToolStripMenuItem menuIniViewCross;
    private ToolStripMenuItem menuIniViewCrossOpt;
    /// <summary>
    /// Cross options come in three groups (Front, Plane and Back), each with Col, Bold and Dash
    /// items, split by two separators.
    /// </summary>
    private ToolStripMenuItem menuIniViewCrossOptColFront;
    private ToolStripMenuItem menuIniViewCrossOptBoldFront;
    private ToolStripMenuItem menuIniViewCrossOptDashFront;
    private ToolStripSeparator toolStripSeparator9;
    private ToolStripMenuItem menuIniViewCrossOptColPlane;
    private ToolStripMenuItem menuIniViewCrossOptBoldPlane;
    private ToolStripMenuItem menuIniViewCrossOptDashPlane;
    private ToolStripSeparator toolStripSeparator10;
    private ToolStripMenuItem menuIniViewCrossOptColBack;
    private ToolStripMenuItem menuIniViewCrossOptBoldBack;
    private ToolStripMenuItem menuIniViewCrossOptDashBack;
    private ToolStripMenuItem menuIniViewCine;
    private ToolStripSeparator toolStripMenuItem7;
    private ToolStripMenuItem menuIniViewCap;
    private ToolStripMenuItem menuIniViewSave;
    private ToolStripMenuItem menuIniViewSaveDesig;
    private ToolStripMenuItem menuIniViewSaveDlg;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripMenuItem menuIniViewCache;
    private ToolStripMenuItem menuIniViewCacheMemoryDcm;
    private ToolStripMenuItem menuIniViewCacheMemoryImg;
    private ToolStripSeparator toolStripMenuItem3;
    private ToolStripMenuItem menuIniViewCacheFile;
    private ToolStripMenuItem menuIniViewCacheDir;
    private ToolStripMenuItem menuIniViewCineOpt;
    private ToolStripMenuItem menuLDragImgMagOptCenter;
    private ToolStripMenuItem menuIniLDragMagCenter;
    private ToolStripMenuItem menuIniLDragMagCenterDesig;
    private ToolStripMenuItem menuIniLDragMagCenterMode;
    private ToolStripMenuItem menuIniSetExport;
    private ToolStripMenuItem menuIniSetImport;
    private ToolStripSeparator toolStripSeparator17;
    private ToolStripMenuItem menuLDragImgFusion;
    private ToolStripMenuItem menuLDragImgSliceOptLinkDrag;
    private ToolStripMenuItem menuLDragImgSliceOOpt;
    private ToolStripMenuItem menuLDragImgSliceOptInfDrag;
    private ToolStripMenuItem menuLDragImgSliceOptDrawDrag;
    private ToolStripMenuItem menuLDragImgSliceOptProgDrag;
    private ToolStripMenuItem menuLDragImgSliceOptFuInfDrag;
    private ToolStripMenuItem menuIniLDragSliceLinkDrag;
    private ToolStripMenuItem menuIniLDragSliceLinkDragDesig;
    private ToolStripMenuItem menuIniLDragSliceLinkDragMode;
    private ToolStripMenuItem menuIniLDragSliceFuInfDrag;
    private ToolStripMenuItem menuIniLDragSliceProgDrag;
    private ToolStripMenuItem menuIniLDragSliceDrawDrag;
    private ToolStripMenuItem menuIniLDragSliceInfDrag;
    private ToolStripMenuItem menuIniLDragSliceInfDragDesig;
    private ToolStripMenuItem menuIniLDragSliceInfDragMode;
    private ToolStripMenuItem menuIniLDragSliceDrawDragDesig;
    private ToolStripMenuItem menuIniLDragSliceDrawDragMode;
    private ToolStripMenuItem menuIniLDragSliceProgDragDesig;
    private ToolStripMenuItem menuIniLDragSliceProgDragMode;
    private ToolStripMenuItem menuIniLDragSliceFuInfDragDesig;
    private ToolStripMenuItem menuIniLDragSliceFuInfDragMode;
    private ToolStripMenuItem menuWndTop;
    private ToolStripMenuItem menuIniWndTop;
    private ToolStripMenuItem menuIniWndTopDesig;
    private ToolStripMenuItem menuIniWndTopOnOff;
    private ToolStripMenuItem menuIniViewMini;
    private ToolStripMenuItem menuReadCloseWnd;
    private ToolStripMenuItem menuReadExit;
    private ToolStripSeparator toolStripSeparator20;
    private ToolStripMenuItem menuIniResi;
    /// <summary>
    /// Icon in the taskbar notification area. A NotifyIcon stays visible until its Visible property
    /// is false or it is disposed.
    /// </summary>
    private NotifyIcon notifyIcon;
    /// <summary>
    /// Context menu with open-file, open-folder, show, top, resident and exit items, spelled
    /// conMenuNofity as declared.
    /// </summary>
    private ContextMenuStrip conMenuNofity;
    private ToolStripMenuItem menuNofityOpenFile;
    private ToolStripMenuItem menuNotifyOpenFolder;
    private ToolStripSeparator toolStripMenuItem4;
    private ToolStripMenuItem menuNotifyShow;
    private ToolStripSeparator toolStripMenuItem5;
    private ToolStripMenuItem menuNotifyExit;
    private ToolStripMenuItem menuNotifyTop;
    private ToolStripSeparator toolStripMenuItem10;
    private ToolStripSeparator toolStripSeparator21;
    private ToolStripMenuItem menuNotifyResi;
    private ToolStripMenuItem menuIniViewTitleShort;
    private ToolStripMenuItem menuIniReadStudyDirEx;
    private ToolStripMenuItem menuIniViewDetail;
    private ToolStripMenuItem menuIniViewMouseSens;
    private ToolStripMenuItem menuIniViewPfmc;
    private ToolStripMenuItem menuIniViewIpUp;
    /// <summary>
    /// Seven choices for IpUp: Lq, Hq, Bl, Bc, Nn, Hbl and Hbc. menuIniViewIpDn below has the same
    /// seven suffixes.
    /// </summary>
    private ToolStripMenuItem menuIniViewIpUpLq;
    private ToolStripMenuItem menuIniViewIpUpHq;
    private ToolStripMenuItem menuIniViewIpUpBl;
    private ToolStripMenuItem menuIniViewIpUpBc;
    private ToolStripMenuItem menuIniViewIpUpNn;
    private ToolStripMenuItem menuIniViewIpUpHbl;
    private ToolStripMenuItem menuIniViewIpUpHbc;
    private ToolStripMenuItem menuIniViewNoDrop;
    private ToolStripMenuItem menuIniViewIpDn;
    /// <summary>
    /// Same seven suffixes as the IpUp items, for IpDn.
    /// </summary>
    private ToolStripMenuItem menuIniViewIpDnLq;
    private ToolStripMenuItem menuIniViewIpDnHq;
    private ToolStripMenuItem menuIniViewIpDnBl;
    private ToolStripMenuItem menuIniViewIpDnBc;
    private ToolStripMenuItem menuIniViewIpDnNn;
    private ToolStripMenuItem menuIniViewIpDnHbl;
    private ToolStripMenuItem menuIniViewIpDnHbc;
    private ToolStripMenuItem menuWndTitleHide;
    private ToolStripMenuItem menuWndStatusFont;
    /// <summary>
    /// The only Button field on the form. The rest of the UI is menus and strips.
    /// </summary>
    private Button btnEsc;
    private ToolStripSeparator toolStripSeparator22;
    private ToolStripSeparator toolStripSeparator23;
    private ToolStripSeparator toolStripSeparator24;
    private ToolStripMenuItem titleBarOfViewerWindowToolStripMenuItem;
    private ToolStripMenuItem menuWndBarCustom;
    private ToolStripMenuItem menuWndBarActiveCol;
    private ToolStripMenuItem menuWndBarInactiveCol;
    /// <summary>
    /// Clut settings submenu. The Default, DirMenu, DirOpen, DirChange, Cur and Edit items follow
    /// the pattern used by the Gamma, Wlww and Combi submenus.
    /// </summary>
    private ToolStripMenuItem menuIniViewClut;
    private ToolStripSeparator toolStripSeparator25;
    private ToolStripMenuItem menuLDragImgFusionWlww;
    private ToolStripMenuItem menuLDragImgSliceOptLinkMini;
    private ToolStripMenuItem menuIniLDragSliceLinkMini;
    private ToolStripMenuItem menuIniLDragSliceLinkMiniDesig;
    private ToolStripMenuItem menuIniLDragSliceLinkMiniMode;
    private ToolStripStatusLabel lblWheelSetting;
    private ToolStripStatusLabel lblWheel;
    private ToolStripMenuItem menuIniViewWheel;
    private ToolStripMenuItem menuIniViewDx;
    private ToolStripMenuItem menuIniViewOverlay;
    private ToolStripMenuItem menuIniViewInfo;
    private ToolStripMenuItem menuIniViewInfoShowHide;
    private ToolStripMenuItem menuIniViewInfoItems;
    private ToolStripMenuItem menuIniViewInfoFont;
    private ToolStripMenuItem menuIniViewInfoColor;
    private ToolStripMenuItem menuIniViewInfoWidth;
    private ToolStripMenuItem menuIniViewDraw;
    private ToolStripMenuItem menuIniViewDrawShowHide;
    private ToolStripMenuItem menuIniViewDrawFont;
    private ToolStripMenuItem menuIniViewDrawColor;
    private ToolStripMenuItem menuIniViewDrawBold;
    private ToolStripMenuItem menuIniViewDrawDash;
    private ToolStripMenuItem menuIniViewProg;
    private ToolStripMenuItem menuIniViewProgShow;
    private ToolStripMenuItem menuIniViewProgFont;
    private ToolStripMenuItem menuIniViewProgCol;
    private ToolStripMenuItem menuIniViewFuInf;
    private ToolStripMenuItem menuIniViewFuInfShow;
    private ToolStripMenuItem menuIniViewFuInfFont;
    private ToolStripMenuItem menuIniViewFuInfCol;
    private ToolStripMenuItem menuIniViewOri;
    private ToolStripMenuItem menuIniViewOriShow;
    private ToolStripMenuItem menuIniViewOriFont;
    private ToolStripMenuItem menuIniViewOriCol;
    private ToolStripMenuItem menuIniViewRuler;
    private ToolStripMenuItem menuIniViewRulerShow;
    private ToolStripMenuItem menuIniViewRulerCol;
    private ToolStripMenuItem menuIniViewGamma;
    private ToolStripMenuItem menuIniViewGammaMdi;
    private ToolStripMenuItem menuIniViewGammaEdit;
    private ToolStripSeparator toolStripSeparator18;
    private ToolStripMenuItem menuIniViewHeader;
    private ToolStripMenuItem menuIniViewHeaderFont;
    private ToolStripMenuItem menuIniViewHeaderColFore;
    private ToolStripMenuItem menuIniViewHeaderColBack;
    private ToolStripSeparator toolStripSeparator19;
    private ToolStripMenuItem menuIniViewGammaCustom;
    private ToolStripSeparator toolStripSeparator31;
    private ToolStripMenuItem menuIniViewGammaDirChange;
    private ToolStripMenuItem menuIniViewGammaDirMenu;
    private ToolStripSeparator toolStripSeparator32;
    /// <summary>
    /// Fusion submenu, with separate Clut, Gamma and Wlww preset groups that mirror the base ones.
    /// </summary>
    private ToolStripMenuItem menuIniViewFusion;
    private ToolStripSeparator toolStripSeparator36;
    private ToolStripMenuItem menuIniViewWlwwEdit;
    private ToolStripMenuItem menuIniViewWlwwPreset;
    private ToolStripMenuItem menuIniViewClutDirMenu;
    private ToolStripMenuItem menuIniViewClutDirChange;
    private ToolStripMenuItem menuIniViewWlwwDefault;
    private ToolStripSeparator toolStripSeparator34;
    private ToolStripMenuItem menuIniViewClutDefault;
    private ToolStripSeparator toolStripSeparator33;
    private ToolStripMenuItem menuIniViewGammaDefault;
    private ToolStripMenuItem menuIniViewClutDirOpen;
    private ToolStripMenuItem menuIniViewGammaDirOpen;
    private ToolStripMenuItem menuIniViewFusionClut;
    private ToolStripMenuItem menuIniViewFusionClutDefault;
    private ToolStripMenuItem menuIniViewFusionClutDirMenu;
    private ToolStripSeparator toolStripSeparator37;
    private ToolStripMenuItem menuIniViewFusionClutDirOpen;
    private ToolStripMenuItem menuIniViewFusionGamma;
    private ToolStripMenuItem menuIniViewFusionGammaMdi;
    private ToolStripMenuItem menuIniViewFusionGammaCustom;
    private ToolStripSeparator toolStripSeparator38;
    private ToolStripMenuItem menuIniViewFusionGammaDefault;
    private ToolStripMenuItem menuIniViewFusionGammaDirMenu;
    private ToolStripMenuItem menuIniViewFusionGammaEdit;
    private ToolStripSeparator toolStripSeparator39;
    private ToolStripMenuItem menuIniViewGammaFusionDirOpen;
    private ToolStripMenuItem menuIniViewFusionGammaBase;
    private ToolStripMenuItem menuIniViewFusionClutCur;
    private ToolStripSeparator toolStripSeparator35;
    private ToolStripMenuItem menuIniViewClutCur;
    private ToolStripSeparator toolStripSeparator40;
    private ToolStripSeparator toolStripSeparator41;
    private ToolStripMenuItem menuIniViewWlwwCur;
    private ToolStripSeparator toolStripSeparator42;
    private ToolStripMenuItem menuIniViewGammaCur;
    private ToolStripMenuItem menuIniViewFusionWlwwPreset;
    private ToolStripMenuItem menuIniViewFusionGammaCur;
    private ToolStripSeparator toolStripSeparator43;
    private ToolStripMenuItem menuIniViewClutEdit;
    private ToolStripMenuItem menuIniViewFusionClutEdit;
    private ToolStripMenuItem menuIniViewWlwwDirMenu;
    private ToolStripMenuItem menuIniViewWlwwDirOpen;
    private ToolStripMenuItem menuIniViewWlwwDirChange;
    private ToolStripSeparator toolStripSeparator44;
    private ToolStripMenuItem menuIniViewCombi;
    private ToolStripMenuItem menuIniViewCombiEdit;
    private ToolStripMenuItem menuIniViewCombiDirMenu;
    private ToolStripSeparator toolStripSeparator45;
    private ToolStripMenuItem menuIniViewCombiDirOpen;
    private ToolStripMenuItem menuIniViewCombiDirChange;
    private ToolStripMenuItem menuIniViewDlgDll;
    private ToolStripMenuItem menuIniSetDir;
    private ToolStripMenuItem menuIniSetReg;
    private ToolStripSeparator toolStripSeparator46;
    private ToolStripMenuItem menuIniViewCacheMemoryBmp;
    /// <summary>
    /// Polygon drawing item, related to m_fvDrawingPolygon, which holds the view being drawn in.
    /// </summary>
    private ToolStripMenuItem menuLDragDrawPolygon;
    private ToolStripMenuItem menuLDragDrawOptComments;

    #endregion controls

    /// <summary>
    /// Child view that is currently active; may be null when no view is open.
    /// </summary>
    public FormView fvActive;
    /// <summary>
    /// The MDI client control that hosts the child windows.
    /// </summary>
    private MdiClient m_mc;
    /// <summary>
    /// Counter that starts at 0. As an int, it wraps past int.MaxValue in unchecked code.
    /// </summary>
    private int m_iIdleNo;
  }
}
