/*
 * Builds the main MDI window in code rather than a designer file: menu bar, left-drag and
 * notification context menus, status bar, notification icon and a hidden Esc button.
 * InitializeComponent first creates the fixed strips. It then uses reflection to give every
 * ToolStripMenuItem or ToolStripStatusLabel field declared on FormMdi a new item named after that
 * field, and indexes all non-null fields by name. Walking STR_TREE places each item under its
 * parent, derives its caption from STR_WORDS, sets CheckOnClick, and passes a handler name,
 * remapped through STR_HANDLER_RENAME, to wire. Handlers that need arguments or settings are then
 * attached as anonymous delegates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using dcm_setting;

namespace dcm_viewer
{
    /// <summary>
    /// 画面の組立て (フォームデザイナの代わり)。メニュー項目は宣言したフィールドを名前で作り、STR_TREE の順に親へ入れます
    /// ("親:子 子 - 子;" の "-" は区切り線)。表示名は親の名前を除いた残りを STR_WORDS で読み替え、
    /// イベントは「名前_イベント名」のメソッドにつなぎます。
    /// </summary>
    public partial class FormMdi : Form
    {
        /// <summary>
        /// Each ';'-separated node is "parent:child child ...", with children separated by single
        /// spaces and "-" adding a separator. A parent may be any non-null control field looked up
        /// by name, and each child must be an item field, so an unknown name or a double space
        /// throws KeyNotFoundException. Child order here is menu order. Captions also come from
        /// these pairs: the prefix a child shares with its parent (conMenu read as menu) is cut
        /// back to a capital, never below four characters, and the rest is split into words. For
        /// example, menuRead/menuReadDcmFile leaves DcmFile, shown as "DICOM File".
        /// menuWndLayRows/menuWndLayRows1 backs up to Rows1, shown as "Rows 1".
        /// </summary>
        private const string STR_TREE =
            "menuStripBar:menuRead menuLDrag menuWnd menuLog menuIni menuHelp;" +
            "menuRead:menuReadDcmFile menuReadStudyDir menuReadSelectedFiles menuReadRawFile - menuReadCloseWnd menuReadCloseAll - menuReadExit -;" +
            "conMenuLDrag:menuLDragImgPos menuLDragImgSlice menuLDragImgSliceNS menuLDragImgWlww menuLDragImgFusion menuLDragImgFusionWlww menuLDragImgMag menuLDragLoupe" +
            " - menuLDragDrawLine menuLDragDrawCircle menuLDragDrawPolygon menuLDragDel menuLDragDelAll menuLDragLnkPt" +
            " - menuLDragImgPosOpt menuLDragImgSliceLOpt menuLDragImgSliceOOpt menuLDragImgWlwwOpt menuLDragImgMagOpt menuLDragLoupeMag menuLDragLoupeSize menuLDragLnkOpt menuLDragDrawOpt - menuLDragSetting;" +
            "menuLDragImgPosOpt:menuLDragImgPosOptLink;" +
            "menuLDragImgSliceLOpt:menuLDragImgSliceOptLink menuLDragImgSliceOptLinkDrag menuLDragImgSliceOptLinkMini;" +
            "menuLDragImgSliceOOpt:menuLDragImgSliceOptInfDrag menuLDragImgSliceOptDrawDrag menuLDragImgSliceOptProgDrag menuLDragImgSliceOptFuInfDrag;" +
            "menuLDragImgWlwwOpt:menuLDragImgWlwwOptLink menuLDragImgWlwwOptKernel menuLDragImgWlwwOptStudy;" +
            "menuLDragImgMagOpt:menuLDragImgMagOptLink menuLDragImgMagOptDirec menuLDragImgMagOptCenter;" +
            "menuLDragLoupeMag:menuLDragLoupeMag100 menuLDragLoupeMag150 menuLDragLoupeMag200 menuLDragLoupeMag300 menuLDragLoupeMag400;" +
            "menuLDragLoupeSize:menuLDragLoupeSize64 menuLDragLoupeSize128 menuLDragLoupeSize256 menuLDragLoupeSize512;" +
            "menuLDragLnkOpt:menuLDragLnkOptShift menuLDragLnkOptScale menuLDragLnkOptWlww - menuLDragLnkOptCol menuLDragLnkOptBold menuLDragLnkOptDash;" +
            "menuLDragDrawOpt:menuLDragDrawOptFont menuLDragDrawOptCol menuLDragDrawOptBold menuLDragDrawOptDash menuLDragDrawOptComments;" +
            "menuWnd:menuWndCascade menuWndTileVertical menuWndTileHorizontal menuWndIcon menuWndCloseAll - menuWndLayAuto menuWndLayIcon menuWndLayRows menuWndLayColumns" +
            " - menuWndTop menuWndClock menuWndMemory menuWndPlay - menuWndBg menuWndTitleHide menuWndStatusFont menuWndBarCustom menuWndBarActiveCol menuWndBarInactiveCol -;" +
            "menuWndLayIcon:menuWndLayIconRight menuWndLayIconBottom;" +
            "menuWndLayRows:menuWndLayRows1 menuWndLayRows2 menuWndLayRows3 menuWndLayRows4 menuWndLayRows5 menuWndLayRows6 menuWndLayRows7 menuWndLayRows8;" +
            "menuWndLayColumns:menuWndLayColumns1 menuWndLayColumns2 menuWndLayColumns3 menuWndLayColumns4 menuWndLayColumns5 menuWndLayColumns6 menuWndLayColumns7 menuWndLayColumns8;" +
            "menuWndBg:menuWndBgCol menuWndBgPict;" +
            "menuLog:menuLogRecStatus menuLogRecFile menuLogRecMemo - menuLogPlayStatus menuLogPlayPause menuLogPlayLossless menuLogPlayWndSzPos menuLogPlayFile menuLogPlayForm - menuLogCapture menuLogCaptureAll menuLogCaptureDir;" +
            "menuIni:menuIniRead menuIniWnd menuIniLog menuIniLDrag menuIniView menuIniLang menuIniMemory menuIniSet - menuIniResi;" +
            "menuIniRead:menuIniReadDcmFile menuIniReadStudyDir menuIniReadHistNum menuIniReadHistClear menuIniReadHistOpen;" +
            "menuIniReadDcmFile:menuIniReadDcmFileDesig menuIniReadDcmFileDlg;" +
            "menuIniReadStudyDir:menuIniReadStudyDirDesig menuIniReadStudyDirDlg menuIniReadStudyDirEx;" +
            "menuIniReadHistNum:menuIniReadHistNum01 menuIniReadHistNum05 menuIniReadHistNum10 menuIniReadHistNum30;" +
            "menuIniWnd:menuIniWndClock menuIniWndPlay menuIniWndMemory menuIniWndTop;" +
            "menuIniWndClock:menuIniWndClockDesig menuIniWndClockOnOff;" +
            "menuIniWndPlay:menuIniWndPlayDesig menuIniWndPlayOnOff;" +
            "menuIniWndMemory:menuIniWndMemoryDesig menuIniWndMemoryOnOff;" +
            "menuIniWndTop:menuIniWndTopDesig menuIniWndTopOnOff;" +
            "menuIniLog:menuIniLogRecDir menuIniLogPlayLossless menuIniLogPlayDir menuIniLogPlayWndSzPos;" +
            "menuIniLogRecDir:menuIniLogRecDirDesig menuIniLogRecDirDlg;" +
            "menuIniLogPlayLossless:menuIniLogPlayLosslessDesig menuIniLogPlayLosslessOnOff;" +
            "menuIniLogPlayDir:menuIniLogPlayDirDesig menuIniLogPlayDirDlg;" +
            "menuIniLogPlayWndSzPos:menuIniLogPlayWndSzPosDesig menuIniLogPlayWndSzPosOnOff;" +
            "menuIniLang:menuIniLangEn menuIniLangJa menuIniLangDefault;" +
            "menuIniLDrag:menuIniLDragPosLink menuIniLDragSliceLink menuIniLDragSliceLinkDrag menuIniLDragSliceLinkMini menuIniLDragSliceInfDrag menuIniLDragSliceDrawDrag menuIniLDragSliceProgDrag menuIniLDragSliceFuInfDrag" +
            " - menuIniLDragWlwwLink menuIniLDragWlwwKernel menuIniLDragWlwwStudy - menuIniLDragMagLink menuIniLDragMagDirec menuIniLDragMagCenter - menuIniLDragLoupeMag menuIniLDragLoupeSize" +
            " - menuIniLDragLnkShift menuIniLDragLnkScale menuIniLDragLnkWlww menuIniLDragLnkColor menuIniLDragLnkBold menuIniLDragLnkDash" +
            " - menuIniLDragDrawingFont menuIniLDragDrawingColor menuIniLDragDrawingBold menuIniLDragDrawingDash;" +
            "menuIniLDragPosLink:menuIniLDragPosLinkDesig menuIniLDragPosLinkMode;menuIniLDragSliceLink:menuIniLDragSliceLinkDesig menuIniLDragSliceLinkMode;" +
            "menuIniLDragSliceLinkDrag:menuIniLDragSliceLinkDragDesig menuIniLDragSliceLinkDragMode;" +
            "menuIniLDragSliceLinkMini:menuIniLDragSliceLinkMiniDesig menuIniLDragSliceLinkMiniMode;" +
            "menuIniLDragSliceInfDrag:menuIniLDragSliceInfDragDesig menuIniLDragSliceInfDragMode;" +
            "menuIniLDragSliceDrawDrag:menuIniLDragSliceDrawDragDesig menuIniLDragSliceDrawDragMode;" +
            "menuIniLDragSliceProgDrag:menuIniLDragSliceProgDragDesig menuIniLDragSliceProgDragMode;" +
            "menuIniLDragSliceFuInfDrag:menuIniLDragSliceFuInfDragDesig menuIniLDragSliceFuInfDragMode;" +
            "menuIniLDragWlwwLink:menuIniLDragWlwwLinkDesig menuIniLDragWlwwLinkMode;menuIniLDragWlwwKernel:menuIniLDragWlwwKernelDesig menuIniLDragWlwwKernelMode;" +
            "menuIniLDragWlwwStudy:menuIniLDragWlwwStudyDesig menuIniLDragWlwwStudyMode;menuIniLDragMagLink:menuIniLDragMagLinkDesig menuIniLDragMagLinkMode;" +
            "menuIniLDragMagDirec:menuIniLDragMagDirecDesig menuIniLDragMagDirecMode;menuIniLDragMagCenter:menuIniLDragMagCenterDesig menuIniLDragMagCenterMode;" +
            "menuIniLDragLnkShift:menuIniLDragLnkShiftDesig menuIniLDragLnkShiftMode;menuIniLDragLnkScale:menuIniLDragLnkScaleDesig menuIniLDragLnkScaleMode;" +
            "menuIniLDragLnkWlww:menuIniLDragLnkWlwwDesig menuIniLDragLnkWlwwMode;menuIniLDragLnkBold:menuIniLDragLnkBoldDesig menuIniLDragLnkBoldMode;" +
            "menuIniLDragLnkDash:menuIniLDragLnkDashDesig menuIniLDragLnkDashMode;menuIniLDragDrawingBold:menuIniLDragDrawingBoldDesig menuIniLDragDrawingBoldMode;" +
            "menuIniLDragDrawingDash:menuIniLDragDrawingDashDesig menuIniLDragDrawingDashMode;" +
            "menuIniLDragLoupeMag:menuIniLDragLoupeMagDesig menuIniLDragLoupeMagList;" +
            "menuIniLDragLoupeMagList:menuIniLDragLoupeMagList100 menuIniLDragLoupeMagList150 menuIniLDragLoupeMagList200 menuIniLDragLoupeMagList300 menuIniLDragLoupeMagList400;" +
            "menuIniLDragLoupeSize:menuIniLDragLoupeSizeDesig menuIniLDragLoupeSizeList;" +
            "menuIniLDragLoupeSizeList:menuIniLDragLoupeSizeList64 menuIniLDragLoupeSizeList128 menuIniLDragLoupeSizeList256 menuIniLDragLoupeSizeList512;" +
            "menuIniLDragLnkColor:menuIniLDragLnkColorDesig menuIniLDragLnkColorColor;" +
            "menuIniLDragDrawingFont:menuIniLDragDrawingFontDesig menuIniLDragDrawingFontFont;" +
            "menuIniLDragDrawingColor:menuIniLDragDrawingColorDesig menuIniLDragDrawingColorColor;" +
            "menuIniSet:menuIniSetExport menuIniSetImport - menuIniSetDir menuIniSetReg;" +
            "menuIniView:menuIniViewWlww menuIniViewGamma menuIniViewClut menuIniViewCombi menuIniViewFusion - menuIniViewInfo menuIniViewDraw menuIniViewProg menuIniViewFuInf menuIniViewOri menuIniViewRuler menuIniViewHeader" +
            " - menuIniViewCross menuIniViewTitle menuIniViewCine menuIniViewMini menuIniViewOverlay menuIniViewCap menuIniViewSave - menuIniViewDrag menuIniViewWheel menuIniViewDetail;" +
            "menuIniViewWlww:menuIniViewWlwwCur menuIniViewWlwwEdit menuIniViewWlwwPreset menuIniViewWlwwDefault - menuIniViewWlwwDirMenu menuIniViewWlwwDirOpen menuIniViewWlwwDirChange;" +
            "menuIniViewGamma:menuIniViewGammaCur menuIniViewGammaMdi menuIniViewGammaCustom menuIniViewGammaEdit menuIniViewGammaDefault - menuIniViewGammaDirMenu menuIniViewGammaDirOpen menuIniViewGammaDirChange;" +
            "menuIniViewClut:menuIniViewClutCur menuIniViewClutEdit menuIniViewClutDefault - menuIniViewClutDirMenu menuIniViewClutDirOpen menuIniViewClutDirChange;" +
            "menuIniViewCombi:menuIniViewCombiEdit - menuIniViewCombiDirMenu menuIniViewCombiDirOpen menuIniViewCombiDirChange;" +
            "menuIniViewFusion:menuIniViewFusionWlwwPreset menuIniViewFusionGamma menuIniViewFusionClut;" +
            "menuIniViewFusionGamma:menuIniViewFusionGammaCur menuIniViewFusionGammaMdi menuIniViewFusionGammaBase menuIniViewFusionGammaCustom menuIniViewFusionGammaEdit menuIniViewFusionGammaDefault - menuIniViewFusionGammaDirMenu menuIniViewGammaFusionDirOpen;" +
            "menuIniViewFusionClut:menuIniViewFusionClutCur menuIniViewFusionClutEdit menuIniViewFusionClutDefault - menuIniViewFusionClutDirMenu menuIniViewFusionClutDirOpen;" +
            "menuIniViewInfo:menuIniViewInfoShowHide menuIniViewInfoItems menuIniViewInfoFont menuIniViewInfoColor menuIniViewInfoWidth;" +
            "menuIniViewDraw:menuIniViewDrawShowHide menuIniViewDrawFont menuIniViewDrawColor menuIniViewDrawBold menuIniViewDrawDash;" +
            "menuIniViewProg:menuIniViewProgShow menuIniViewProgFont menuIniViewProgCol;" +
            "menuIniViewFuInf:menuIniViewFuInfShow menuIniViewFuInfFont menuIniViewFuInfCol;" +
            "menuIniViewOri:menuIniViewOriShow menuIniViewOriFont menuIniViewOriCol;" +
            "menuIniViewRuler:menuIniViewRulerShow menuIniViewRulerCol;" +
            "menuIniViewHeader:menuIniViewHeaderFont menuIniViewHeaderColFore menuIniViewHeaderColBack;" +
            "menuIniViewCross:menuIniViewCrossOpt;" +
            "menuIniViewCrossOpt:menuIniViewCrossOptColFront menuIniViewCrossOptBoldFront menuIniViewCrossOptDashFront - menuIniViewCrossOptColPlane menuIniViewCrossOptBoldPlane menuIniViewCrossOptDashPlane" +
            " - menuIniViewCrossOptColBack menuIniViewCrossOptBoldBack menuIniViewCrossOptDashBack;" +
            "menuIniViewTitle:menuIniViewTitleShort;" +
            "menuIniViewCine:menuIniViewCineOpt;" +
            "menuIniViewSave:menuIniViewSaveDesig menuIniViewSaveDlg;" +
            "menuIniViewDetail:menuIniViewMouseSens menuIniViewPfmc menuIniViewIpUp menuIniViewIpDn menuIniViewNoDrop menuIniViewCache menuIniViewDx menuIniViewDlgDll;" +
            "menuIniViewIpUp:menuIniViewIpUpNn menuIniViewIpUpLq menuIniViewIpUpHq menuIniViewIpUpBl menuIniViewIpUpBc menuIniViewIpUpHbl menuIniViewIpUpHbc;" +
            "menuIniViewIpDn:menuIniViewIpDnNn menuIniViewIpDnLq menuIniViewIpDnHq menuIniViewIpDnBl menuIniViewIpDnBc menuIniViewIpDnHbl menuIniViewIpDnHbc;" +
            "menuIniViewCache:menuIniViewCacheMemoryDcm menuIniViewCacheMemoryImg menuIniViewCacheMemoryBmp menuIniViewCacheFile menuIniViewCacheDir;" +
            "menuHelp:menuHelpViewer menuHelpAbout;" +
            "conMenuNofity:menuNotifyShow menuNofityOpenFile menuNotifyOpenFolder - menuNotifyTop menuNotifyResi - menuNotifyExit;" +
            "statusStrip:lblStatus lblSpring lblDragSetting lblLeft lblLtDrag lblSplitLM lblMid lblMidDrag lblSplitMR lblRight lblRtDrag lblSplitRB lblLeftRight lblLtRtDrag lblWheelSetting lblWheel";

        /// <summary>名前の部分の読替え ("部分=表示")。</summary>
        private const string STR_WORDS =
            "Read=File;LDrag=Left drag;Wnd=Window;Log=Log;Ini=Settings;Img=Image;Pos=Position;Opt=options;menuLDragImgSliceLOpt=Slice link options;menuLDragImgSliceOOpt=Slice display options;NS=non-skip;Wlww=WL/WW;Mag=Magnify;" +
            "Lnk=Link;Pt=point;Col=Color;Del=Delete;Dcm=DICOM;Dir=Folder;Desig=Use at start;Mode=On;OnOff=On;Dlg=Choose...;Hist=History;Num=Count;Rec=Record;Lay=Layout;Bg=Background;" +
            "Pict=Picture;Lang=Language;En=English;Ja=Japanese;Resi=Stay in notification area;Prog=Progress;FuInf=Fusion info;Ori=Orientation;Cap=Capture;Pfmc=Performance;" +
            "IpUp=Interpolation (enlarge);IpDn=Interpolation (drag);Nn=Nearest neighbour;Lq=Low quality;Hq=High quality;Bl=Bilinear;Bc=Bicubic;Hbl=High quality bilinear;" +
            "Hbc=High quality bicubic;Clut=Color table;Mdi=Main window;Cur=Current;Inf=Info;Fu=Fusion;Dx=DirectX;DlgDll=Dialog DLL;Reg=Registry;Memo=Memo;Dn=Down;Sens=sensitivity;" +
            "Nofity=Notify;Direc=Direction;lblStatus= ;lblSpring= ;lblDragSetting=Drag:;lblLeft=L;lblMid=M;lblRight=R;lblLeftRight=L+R;lblSplitLM=|;lblSplitMR=|;lblSplitRB=|;" +
            "lblWheelSetting=Wheel:;lblLtDrag= ;lblMidDrag= ;lblRtDrag= ;lblLtRtDrag= ;lblWheel= ";

        /// <summary>押すとチェックが切り替わる項目 (ハンドラは切替え後の Checked を読む)。</summary>
        private const string STR_CHECK_ON_CLICK =
            " menuWndClock menuWndTop menuWndMemory menuWndPlay menuWndBarCustom menuWndTitleHide menuLogRecStatus menuLogPlayStatus menuLogPlayPause menuLogPlayLossless menuLogPlayWndSzPos" +
            " menuIniResi menuIniViewNoDrop menuIniViewDx menuIniViewDlgDll menuIniViewCacheMemoryDcm menuIniViewCacheMemoryImg menuIniViewCacheMemoryBmp menuIniViewCacheFile" +
            " menuIniViewTitleShort menuLDragDrawPolygon" +
            " menuIniViewInfoShowHide menuIniViewDrawShowHide menuIniViewProgShow menuIniViewFuInfShow menuIniViewOriShow menuIniViewRulerShow ";

        /// <summary>名前と違うハンドラの項目 ("項目の頭=ハンドラの頭")。</summary>
        private const string STR_HANDLER_RENAME = "menuIniViewIpUp=menuIniViewIp;menuIniViewIpDn=menuIniViewIpDrag;menuIniViewCacheDir=menuIniViewCacheFolder;menuWndTitleHide=menuWndTitleTide;menuLDragSetting=menuIniViewDrag;" +
            "menuIniViewWlwwEdit=menuIniViewWlwwChange;menuIniViewGammaFusionDirOpen=menuIniViewGammaDirOpen;menuIniViewFusionClutDirOpen=menuIniViewClutDirOpen;menuReadCloseAll=menuWndCloseAll";

        /// <summary>左ドラッグの選択肢と、それを覚える設定。</summary>
        private const string STR_OPT_SETTING = "menuLDragImgPosOptLink=isPosLink;menuLDragImgSliceOptLink=isSliceLink;menuLDragImgSliceOptLinkDrag=isSliceLinkDrag;" +
            "menuLDragImgSliceOptInfDrag=isSliceInfDrag;menuLDragImgSliceOptDrawDrag=isSliceDrawDrag;menuLDragImgSliceOptProgDrag=isSliceProgDrag;" +
            "menuLDragImgSliceOptFuInfDrag=isSliceFuInfDrag;menuLDragImgWlwwOptLink=isWlwwLink;menuLDragImgWlwwOptKernel=isWlwwKernel;menuLDragImgWlwwOptStudy=isWlwwStudy;" +
            "menuLDragImgMagOptLink=isMagLink;menuLDragImgMagOptDirec=isMagDirec;menuLDragImgMagOptCenter=isMagCenter;" +
            "menuLDragLnkOptShift=isLnkShift;menuLDragLnkOptScale=isLnkScale;menuLDragLnkOptWlww=isLnkWlww";

        /// <summary>
        /// The steps must run in this order. The strips, context menus and icon are created before
        /// the reflection loop so that they land in dicCtrl as parents, since null fields are
        /// skipped. Every item exists before the tree walk links them. A child whose full name, or
        /// whose remaining part, is a STR_WORDS key takes that text directly. Every lbl status
        /// label relies on this, because the four-character floor would otherwise cut into their
        /// names. CheckOnClick matches STR_CHECK_ON_CLICK as " name ", so only whole names count.
        /// The rename loop tests every prefix and the last match wins, so menuIniViewIpUpNn is
        /// wired as menuIniViewIpNn.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            menuStripBar = new MenuStrip();
            statusStrip = new StatusStrip();
            conMenuLDrag = new ContextMenuStrip(components);
            conMenuNofity = new ContextMenuStrip(components);
            notifyIcon = new NotifyIcon(components);
            btnEsc = new Button();
            SuspendLayout();

            Dictionary<string, string> dicWord = new Dictionary<string, string>();
            foreach (string str in STR_WORDS.Split(';')) dicWord[str.Split('=')[0]] = str.Split('=')[1];
            Dictionary<string, object> dicCtrl = new Dictionary<string, object>();
            foreach (FieldInfo fi in typeof(FormMdi).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                if (fi.FieldType == typeof(ToolStripMenuItem) || fi.FieldType == typeof(ToolStripStatusLabel))
                {
                    ToolStripItem tsi = (ToolStripItem)Activator.CreateInstance(fi.FieldType);
                    tsi.Name = fi.Name;
                    fi.SetValue(this, tsi);
                }
                object obj = fi.GetValue(this);
                if (obj != null) dicCtrl[fi.Name] = obj;
            }

            foreach (string strNode in STR_TREE.Split(';'))
            {
                string[] astr = strNode.Split(':');
                object objParent = dicCtrl[astr[0]];
                ToolStripItemCollection items = objParent is ToolStrip ? ((ToolStrip)objParent).Items : ((ToolStripMenuItem)objParent).DropDownItems;
                foreach (string strChild in astr[1].Split(' '))
                {
                    if ("-" == strChild) { items.Add(new ToolStripSeparator()); continue; }
                    ToolStripItem tsi = (ToolStripItem)dicCtrl[strChild];
                    string strWord;
                    if (dicWord.TryGetValue(strChild, out strWord)) tsi.Text = strWord;
                    else
                    {
                        // 親の名前 (conMenuX なら menuX) と共通の頭を語の切れ目まで除いた残りを、語に分けて読み替える
                        string strParent = astr[0].Replace("conMenu", "menu");
                        int i = 0;
                        while (i < strParent.Length && i < strChild.Length && strParent[i] == strChild[i]) ++i;
                        while (4 < i && (i == strChild.Length || !char.IsUpper(strChild[i]))) --i;
                        string strRest = strChild.Substring(Math.Max(4, i));
                        List<string> lstWord = new List<string>();
                        foreach (Match m in Regex.Matches(strRest, "[A-Z]+(?![a-z])|[A-Z][a-z]*|[0-9]+")) lstWord.Add(dicWord.TryGetValue(m.Value, out strWord) ? strWord : m.Value);
                        tsi.Text = dicWord.TryGetValue(strRest, out strWord) ? strWord : string.Join(" ", lstWord);
                    }
                    if (tsi is ToolStripMenuItem) ((ToolStripMenuItem)tsi).CheckOnClick = 0 <= STR_CHECK_ON_CLICK.IndexOf(" " + strChild + " ")
                        || strChild.EndsWith("Desig") || strChild.EndsWith("Mode") || strChild.EndsWith("OnOff") || strChild.StartsWith("menuLDragImgSliceOpt") || strChild.Contains("OptLink")
                        || strChild.StartsWith("menuLDragImgWlwwOpt") || strChild.StartsWith("menuLDragImgMagOpt") || strChild.StartsWith("menuLDragLnkOptS") || strChild.EndsWith("OptWlww");
                    items.Add(tsi);
                    string strHandler = strChild;
                    foreach (string str in STR_HANDLER_RENAME.Split(';'))
                        if (strChild.StartsWith(str.Split('=')[0])) strHandler = str.Split('=')[1] + strChild.Substring(str.Split('=')[0].Length);
                    wire(tsi, strHandler);
                }
            }
            lblSpring.Spring = true;
            lblStatus.TextAlign = ContentAlignment.MiddleLeft;
            lblSpring.TextAlign = ContentAlignment.MiddleLeft;
            lblStatus.Text = "";

            // 左ドラッグの動作、ルーペ、描画・対応点の線
            foreach (KeyValuePair<ToolStripMenuItem, DragSetting.DragMode> kv in dicModeByMenuLDrag)
            {
                DragSetting.DragMode mode = kv.Value;
                kv.Key.Click += delegate { try { setLDrag(mode); } catch (Exception ex) { misc.Share.errMsgBox(this, ex); } };
            }
            foreach (LoupeMag mag in Enum.GetValues(typeof(LoupeMag)))
            {
                LoupeMag magTmp = mag;
                ((ToolStripMenuItem)dicCtrl["menuLDragLoupeMag" + mag.ToString().Substring(1)]).Click += delegate { setLoupeMag(magTmp); };
            }
            foreach (LoupeSize size in Enum.GetValues(typeof(LoupeSize)))
            {
                LoupeSize sizeTmp = size;
                ((ToolStripMenuItem)dicCtrl["menuLDragLoupeSize" + size.ToString().Substring(1)]).Click += delegate { setLoupeSize(sizeTmp); };
            }
            foreach (string str in STR_OPT_SETTING.Split(';'))
            {
                ToolStripMenuItem tsmi = (ToolStripMenuItem)dicCtrl[str.Split('=')[0]];
                string strSetting = str.Split('=')[1];
                tsmi.CheckedChanged += delegate { appSetting[strSetting] = tsmi.Checked; };
            }
            menuLDragDrawOptFont.Click += delegate { showDrawFontDlg(); };
            menuLDragDrawOptCol.Click += delegate { showDrawColDlg(); };
            menuLDragDrawOptBold.Click += delegate { setDrawBold(!menuLDragDrawOptBold.Checked); };
            menuLDragDrawOptDash.Click += delegate { setDrawDash(!menuLDragDrawOptDash.Checked); };
            menuLDragLnkOptCol.Click += delegate { showColorDlg("colLnk", (fv, c) => fv.setColCorrespond(c)); };
            menuLDragLnkOptBold.Click += delegate { setLnkBold(!menuLDragLnkOptBold.Checked); };
            menuLDragLnkOptDash.Click += delegate { setLnkDash(!menuLDragLnkOptDash.Checked); };
            menuLDragDelAll.Click += delegate { if (fvActive != null) fvActive.delAllSh(); };
            menuLDragDrawOptComments.Click += delegate { FormDrawDlgCfg frm = new FormDrawDlgCfg(); frm.ShowDialog(this); frm.Dispose(); appSetting.Save(); };

            // 設定 > 表示: 全ビューの表示・文字・線
            menuIniViewInfoShowHide.Click += delegate { saveCheck(menuIniViewInfoShowHide, "isOverlayShow", (fv, isShow) => fv.setInfoShow(isShow)); };
            menuIniViewInfoItems.Click += delegate { presetInfo("", "default"); };
            menuIniViewInfoFont.Click += delegate { showInfoFontDlg(); };
            menuIniViewInfoColor.Click += delegate { showInfoColorDlg(); };
            menuIniViewInfoWidth.Click += delegate { showInfoWidthDlg(); };
            menuIniViewDrawShowHide.Click += delegate { saveCheck(menuIniViewDrawShowHide, "isDrawShow", (fv, isShow) => fv.setDrawShow(isShow)); };
            menuIniViewDrawFont.Click += delegate { showDrawFontDlg(); };
            menuIniViewDrawColor.Click += delegate { showDrawColDlg(); };
            menuIniViewDrawBold.Click += delegate { setDrawBold(!menuIniViewDrawBold.Checked); };
            menuIniViewDrawDash.Click += delegate { setDrawDash(!menuIniViewDrawDash.Checked); };
            menuIniViewProgShow.Click += delegate { saveCheck(menuIniViewProgShow, "isProgShow", (fv, isShow) => fv.setProgShow(isShow)); };
            menuIniViewProgFont.Click += delegate { showProgFontDlg(); };
            menuIniViewProgCol.Click += delegate { showProgColorDlg(); };
            menuIniViewFuInfShow.Click += delegate { saveCheck(menuIniViewFuInfShow, "isFuInfShow", (fv, isShow) => fv.setFuInfShow(isShow)); };
            menuIniViewFuInfFont.Click += delegate { showFuInfFontDlg(); };
            menuIniViewFuInfCol.Click += delegate { showFuInfColorDlg(); };
            menuIniViewOriShow.Click += delegate { saveCheck(menuIniViewOriShow, "isOriShow", (fv, isShow) => { fv.setOriShow(isShow); fv.redraw(true); }); };
            menuIniViewOriFont.Click += delegate { showFontDlg("fontOri", (fv, f) => fv.setOriFont(f)); };
            menuIniViewOriCol.Click += delegate { showColorDlg("colOri", (fv, c) => fv.setOriCol(c)); };
            menuIniViewRulerShow.Click += delegate { saveCheck(menuIniViewRulerShow, "isRulerShow", (fv, isShow) => fv.setRulerShow(isShow)); };
            menuIniViewRulerCol.Click += delegate { showRulerColorDlg(); };
            menuIniViewHeaderFont.Click += delegate { showHeaderFontDlg(); };
            menuIniViewHeaderColFore.Click += delegate { showHeaderColForeDlg(); };
            menuIniViewHeaderColBack.Click += delegate { showHeaderColBackDlg(); };
            // Cross, Title and Cine hold sub-menus: they check in their handler (Mono opens the sub-menu and does not check on click)
            menuIniViewCross.Click += delegate { menuIniViewCross.Checked ^= true; saveCheck(menuIniViewCross, "isIniViewCross", null); setCross(menuIniViewCross.Checked); };
            menuIniViewCrossOptColFront.Click += delegate { showColorDlg("colCrossFront", (fv, c) => fv.setColCrossFront(c)); };
            menuIniViewCrossOptBoldFront.Click += delegate { setCrossFrontBold(!menuIniViewCrossOptBoldFront.Checked); };
            menuIniViewCrossOptDashFront.Click += delegate { setCrossFrontDash(!menuIniViewCrossOptDashFront.Checked); };
            menuIniViewCrossOptColPlane.Click += delegate { showColorDlg("colCrossPlane", (fv, c) => fv.setColCrossPlane(c)); };
            menuIniViewCrossOptBoldPlane.Click += delegate { setCrossPlaneBold(!menuIniViewCrossOptBoldPlane.Checked); };
            menuIniViewCrossOptDashPlane.Click += delegate { setCrossPlaneDash(!menuIniViewCrossOptDashPlane.Checked); };
            menuIniViewCrossOptColBack.Click += delegate { showColorDlg("colCrossBack", (fv, c) => fv.setColCrossBack(c)); };
            menuIniViewCrossOptBoldBack.Click += delegate { setCrossBackBold(!menuIniViewCrossOptBoldBack.Checked); };
            menuIniViewCrossOptDashBack.Click += delegate { setCrossBackDash(!menuIniViewCrossOptDashBack.Checked); };
            menuIniViewTitle.Click += delegate { menuIniViewTitle.Checked ^= true; saveCheck(menuIniViewTitle, "isTitleShow", (fv, isShow) => fv.setTitleShowHide(isShow)); };
            menuIniViewTitleShort.Click += delegate { saveCheck(menuIniViewTitleShort, "isTitleShort", (fv, isShow) => fv.updateTitle()); };
            menuIniViewCine.Click += delegate { menuIniViewCine.Checked ^= true; saveCheck(menuIniViewCine, "isNumCine", null); };

            menuLDrag.DropDown = conMenuLDrag;
            notifyIcon.ContextMenuStrip = conMenuNofity;
            notifyIcon.Text = FormMdi_str._VIEWER_NAME;
            notifyIcon.Icon = Icon;
            wire(notifyIcon, "notifyIcon");
            btnEsc.Text = "Esc";
            btnEsc.Visible = false;
            btnEsc.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            wire(btnEsc, "btnEsc");

            AllowDrop = true;
            KeyPreview = true;
            IsMdiContainer = true;
            MainMenuStrip = menuStripBar;
            ClientSize = new Size(1024, 768);
            Text = FormMdi_str._WND_TITLE;
            Controls.Add(btnEsc);
            Controls.Add(statusStrip);
            Controls.Add(menuStripBar);
            wire(this, "FormMdi");
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>objArg のイベント毎に、メソッド「strNameArg_イベント名」(object, EventArgs 系) があればつなぎます。</summary>
        private void wire(object objArg, string strNameArg)
        {
            // Every public event of the object's runtime type is tried, so one call can hook
            // Click, CheckedChanged, DropDownOpening and the rest at once. An item with no
            // matching method gets nothing from here, and only the anonymous delegates added in
            // InitializeComponent act on it. Passing the form itself with "FormMdi" hooks its own
            // events to methods named FormMdi_ followed by the event name.
            foreach (EventInfo ei in objArg.GetType().GetEvents())
            {
                // Without DeclaredOnly, this list also holds inherited instance methods, and it is
                // fetched again for every event of every item. A name such as menuReadExit_Click
                // is therefore compared against all of them, overloads included. The cost of
                // building the window grows with items times events times methods.
                foreach (MethodInfo mi in typeof(FormMdi).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
                {
                    // Both the exact name and a count of two parameters must match. For example,
                    // the child menuIniViewCacheDir is renamed to menuIniViewCacheFolder, so its
                    // Click event looks only for menuIniViewCacheFolder_Click. A method with that
                    // name but one or three parameters is skipped here rather than failing later.
                    if (mi.Name != strNameArg + "_" + ei.Name || mi.GetParameters().Length != 2) continue;
                    // With throwOnBindFailure false, a signature that does not fit yields null
                    // instead of an exception. Parameter contravariance lets an (object,
                    // EventArgs) method bind to events whose handler takes a derived argument
                    // type, such as MouseEventHandler. A method expecting a more specific argument
                    // type than the event supplies does not bind and is silently ignored.
                    Delegate dele = Delegate.CreateDelegate(ei.EventHandlerType, this, mi, false);
                    // Handlers are added on top of any already attached, so each object should
                    // pass through wire only once or its methods run repeatedly. Items that share
                    // a handler name after renaming, such as menuReadCloseAll and menuWndCloseAll,
                    // both call the same method.
                    if (dele != null) ei.AddEventHandler(objArg, dele);
                }
            }
        }
    }
}
