using System.Drawing;
using System.Windows.Forms;
using System;
using System.ComponentModel;

namespace dcm_viewer
{
  public partial class FormView : System.Windows.Forms.Form
  {
    /// <summary>
    /// Builds menus and wires handlers; sizes, positions and text come from resources.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dcm_viewer.FormView));
      this.conMenuView = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.menuLDrag = new System.Windows.Forms.ToolStripMenuItem();
      this.menuCol = new System.Windows.Forms.ToolStripMenuItem();
      this.menuColDummy = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
      this.menuMag = new System.Windows.Forms.ToolStripMenuItem();
      this.menuMagFit = new System.Windows.Forms.ToolStripMenuItem();
      this.menuMagSep1 = new System.Windows.Forms.ToolStripSeparator();
      this.menuMag256 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuMagSep2 = new System.Windows.Forms.ToolStripSeparator();
      this.menuMag16 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuMag32 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuMag64 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuMag128 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuMag192 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuMagSep3 = new System.Windows.Forms.ToolStripSeparator();
      this.menuMag320 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuMag392 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuMag512 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuMag768 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuMag1024 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuMag2048 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuMag4096 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuMagSep4 = new System.Windows.Forms.ToolStripSeparator();
      this.menuSpin = new System.Windows.Forms.ToolStripMenuItem();
      this.menuSpinOrg = new System.Windows.Forms.ToolStripMenuItem();
      this.menuSpinOrg0 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuSpinOrg1 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuSpinOrg2 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuSpinOrg3 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuSpinOrgSep = new System.Windows.Forms.ToolStripSeparator();
      this.menuSpinOrgMirror = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
      this.menuSpinOrgVMirror = new System.Windows.Forms.ToolStripMenuItem();
      this.menuSpinCur = new System.Windows.Forms.ToolStripMenuItem();
      this.menuSpinCur1 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuSpinCur2 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuSpinCur3 = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.menuSpinCurMirror = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
      this.menuSpinCurVMirror = new System.Windows.Forms.ToolStripMenuItem();
      this.menuSpinSep = new System.Windows.Forms.ToolStripSeparator();
      this.menuSpinReset = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFilter = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
      this.menuWlww = new System.Windows.Forms.ToolStripMenuItem();
      this.menuWlwwCur = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
      this.menuWlwwAdj = new System.Windows.Forms.ToolStripMenuItem();
      this.menuWlwwInput = new System.Windows.Forms.ToolStripMenuItem();
      this.menuWlwwDirMenu = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator25 = new System.Windows.Forms.ToolStripSeparator();
      this.menuWlwwOrg = new System.Windows.Forms.ToolStripMenuItem();
      this.menuWlww1 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuWlww2 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuWlww3 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuWlww4 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuWlww5 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuWlww6 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuWlww7 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuWlww8 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuWlww9 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuWlwwPreset = new System.Windows.Forms.ToolStripMenuItem();
      this.menuWlwwSep = new System.Windows.Forms.ToolStripSeparator();
      this.menuWlwwInv = new System.Windows.Forms.ToolStripMenuItem();
      this.menuGamma = new System.Windows.Forms.ToolStripMenuItem();
      this.menuGammaCur = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
      this.menuGammaMdi = new System.Windows.Forms.ToolStripMenuItem();
      this.menuGammaCustom = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
      this.menuGammaDefault = new System.Windows.Forms.ToolStripMenuItem();
      this.menuGammaDirMenu = new System.Windows.Forms.ToolStripMenuItem();
      this.menuGammaEdit = new System.Windows.Forms.ToolStripMenuItem();
      this.menuClut = new System.Windows.Forms.ToolStripMenuItem();
      this.menuClutCur = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
      this.menuClutDefault = new System.Windows.Forms.ToolStripMenuItem();
      this.menuClutDirMenu = new System.Windows.Forms.ToolStripMenuItem();
      this.menuClutEdit = new System.Windows.Forms.ToolStripMenuItem();
      this.menuCombi = new System.Windows.Forms.ToolStripMenuItem();
      this.menuCombiDirMenu = new System.Windows.Forms.ToolStripMenuItem();
      this.menuCombiEdit = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
      this.menuFusion = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFusionSimple = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFusionAdjust = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFusionClear = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
      this.menuFusionWlww = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFusionWlwwCur = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
      this.menuFusionWlwwAdj = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFusionWlwwInput = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
      this.menuFusionWlwwOrg = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFusionWlww1 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFusionWlww2 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFusionWlww3 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFusionWlww4 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFusionWlww5 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFusionWlww6 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFusionWlww7 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFusionWlww8 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFusionWlww9 = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFusionWlwwPreset = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.menuFusionWlwwInv = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFusionGamma = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFusionGammaCur = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
      this.menuFusionGammaMdi = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFusionGammaBase = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFusionGammaCustom = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
      this.menuFusionGammaDefault = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFusionGammaDir = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFusionGammaEdit = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFusionClut = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFusionClutCur = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator24 = new System.Windows.Forms.ToolStripSeparator();
      this.menuFusionClutDefault = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFusionClutDir = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFusionClutEdit = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFusionCombi = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFusionCombiDirMenu = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFusionCombiEdit = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
      this.menuReset = new System.Windows.Forms.ToolStripMenuItem();
      this.menuSep1 = new System.Windows.Forms.ToolStripSeparator();
      this.menuOverlay = new System.Windows.Forms.ToolStripMenuItem();
      this.menuInf = new System.Windows.Forms.ToolStripMenuItem();
      this.conMenuInf = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.menuInfCopy = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
      this.menuInfShowHide = new System.Windows.Forms.ToolStripMenuItem();
      this.menuInfPreset = new System.Windows.Forms.ToolStripMenuItem();
      this.menuInfFont = new System.Windows.Forms.ToolStripMenuItem();
      this.menuInfColor = new System.Windows.Forms.ToolStripMenuItem();
      this.menuInfWidth = new System.Windows.Forms.ToolStripMenuItem();
      this.menuDraw = new System.Windows.Forms.ToolStripMenuItem();
      this.conMenuDraw = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.menuDrawCopy = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
      this.menuDrawShowHide = new System.Windows.Forms.ToolStripMenuItem();
      this.menuDrawFont = new System.Windows.Forms.ToolStripMenuItem();
      this.menuDrawColor = new System.Windows.Forms.ToolStripMenuItem();
      this.menuDrawBold = new System.Windows.Forms.ToolStripMenuItem();
      this.menuDrawDash = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFuInf = new System.Windows.Forms.ToolStripMenuItem();
      this.conMenuFu = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.menuFuInfCopy = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
      this.menuFuInfShow = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFuInfFont = new System.Windows.Forms.ToolStripMenuItem();
      this.menuFuInfCol = new System.Windows.Forms.ToolStripMenuItem();
      this.menuProg = new System.Windows.Forms.ToolStripMenuItem();
      this.conMenuProg = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.menuProgCopy = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
      this.menuProgShow = new System.Windows.Forms.ToolStripMenuItem();
      this.menuProgFont = new System.Windows.Forms.ToolStripMenuItem();
      this.menuProgCol = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOri = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOriShow = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOriFont = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOriCol = new System.Windows.Forms.ToolStripMenuItem();
      this.menuRuler = new System.Windows.Forms.ToolStripMenuItem();
      this.menuRulerShow = new System.Windows.Forms.ToolStripMenuItem();
      this.menuRulerCol = new System.Windows.Forms.ToolStripMenuItem();
      this.menuTitle = new System.Windows.Forms.ToolStripMenuItem();
      this.menuHeader = new System.Windows.Forms.ToolStripMenuItem();
      this.menuHeaderShow = new System.Windows.Forms.ToolStripMenuItem();
      this.menuHeaderFont = new System.Windows.Forms.ToolStripMenuItem();
      this.menuHeaderColFore = new System.Windows.Forms.ToolStripMenuItem();
      this.menuHeaderColBack = new System.Windows.Forms.ToolStripMenuItem();
      this.menuSep6 = new System.Windows.Forms.ToolStripSeparator();
      this.menuCross = new System.Windows.Forms.ToolStripMenuItem();
      this.menuLnk = new System.Windows.Forms.ToolStripMenuItem();
      this.menuLnkAdd = new System.Windows.Forms.ToolStripMenuItem();
      this.menuLnkDelSt = new System.Windows.Forms.ToolStripMenuItem();
      this.menuLnkDelSe = new System.Windows.Forms.ToolStripMenuItem();
      this.menuLnkDelAll = new System.Windows.Forms.ToolStripMenuItem();
      this.menuSep2 = new System.Windows.Forms.ToolStripSeparator();
      this.menuCapture = new System.Windows.Forms.ToolStripMenuItem();
      this.menuSave = new System.Windows.Forms.ToolStripMenuItem();
      this.menuSaveSliceOrg = new System.Windows.Forms.ToolStripMenuItem();
      this.menuSaveSliceOrgImg = new System.Windows.Forms.ToolStripMenuItem();
      this.menuSaveSliceOrgDcm = new System.Windows.Forms.ToolStripMenuItem();
      this.menuSaveSliceShown = new System.Windows.Forms.ToolStripMenuItem();
      this.menuSaveSliceShownImg = new System.Windows.Forms.ToolStripMenuItem();
      this.menuSaveColOrg = new System.Windows.Forms.ToolStripMenuItem();
      this.menuSaveColOrgDcm = new System.Windows.Forms.ToolStripMenuItem();
      this.menuSaveColOrgMovie = new System.Windows.Forms.ToolStripMenuItem();
      this.menuSaveColShown = new System.Windows.Forms.ToolStripMenuItem();
      this.menuSaveColShownImg = new System.Windows.Forms.ToolStripMenuItem();
      this.menuSaveColShownMovie = new System.Windows.Forms.ToolStripMenuItem();
      this.menuSep3 = new System.Windows.Forms.ToolStripSeparator();
      this.menuCache = new System.Windows.Forms.ToolStripMenuItem();
      this.menuCacheMemoryDcm = new System.Windows.Forms.ToolStripMenuItem();
      this.menuCacheMemoryImg = new System.Windows.Forms.ToolStripMenuItem();
      this.menuCacheMemoryBmp = new System.Windows.Forms.ToolStripMenuItem();
      this.menuCacheSep = new System.Windows.Forms.ToolStripSeparator();
      this.menuCacheFile = new System.Windows.Forms.ToolStripMenuItem();
      this.menuCacheDir = new System.Windows.Forms.ToolStripMenuItem();
      this.menuDetail = new System.Windows.Forms.ToolStripMenuItem();
      this.menuPfmc = new System.Windows.Forms.ToolStripMenuItem();
      this.menuMouseSens = new System.Windows.Forms.ToolStripMenuItem();
      this.menuIpUp = new System.Windows.Forms.ToolStripMenuItem();
      this.menuIpUpLq = new System.Windows.Forms.ToolStripMenuItem();
      this.menuIpUpHq = new System.Windows.Forms.ToolStripMenuItem();
      this.menuIpUpBl = new System.Windows.Forms.ToolStripMenuItem();
      this.menuIpUpBc = new System.Windows.Forms.ToolStripMenuItem();
      this.menuIpUpNn = new System.Windows.Forms.ToolStripMenuItem();
      this.menuIpUpHbl = new System.Windows.Forms.ToolStripMenuItem();
      this.menuIpUpHbc = new System.Windows.Forms.ToolStripMenuItem();
      this.menuIpDn = new System.Windows.Forms.ToolStripMenuItem();
      this.menuIpDnLq = new System.Windows.Forms.ToolStripMenuItem();
      this.menuIpDnHq = new System.Windows.Forms.ToolStripMenuItem();
      this.menuIpDnBl = new System.Windows.Forms.ToolStripMenuItem();
      this.menuIpDnBc = new System.Windows.Forms.ToolStripMenuItem();
      this.menuIpDnNn = new System.Windows.Forms.ToolStripMenuItem();
      this.menuIpDnHbl = new System.Windows.Forms.ToolStripMenuItem();
      this.menuIpDnHbc = new System.Windows.Forms.ToolStripMenuItem();
      this.menuNoDrop = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
      this.menuGuide = new System.Windows.Forms.ToolStripMenuItem();
      this.pbox = new System.Windows.Forms.PictureBox();
      this.tipView = new System.Windows.Forms.ToolTip(this.components);
      this.lblMain = new System.Windows.Forms.Label();
      this.pboxIcon = new System.Windows.Forms.PictureBox();
      this.pboxMin = new System.Windows.Forms.PictureBox();
      this.pboxMax = new System.Windows.Forms.PictureBox();
      this.pboxClose = new System.Windows.Forms.PictureBox();
      this.conMenuView.SuspendLayout();
      this.conMenuInf.SuspendLayout();
      this.conMenuDraw.SuspendLayout();
      this.conMenuFu.SuspendLayout();
      this.conMenuProg.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pbox)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pboxIcon)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pboxMin)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pboxMax)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pboxClose)).BeginInit();
      this.SuspendLayout();
      // 
      // conMenuView
      // 
      this.conMenuView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuLDrag,
            this.menuCol,
            this.toolStripSeparator11,
            this.menuMag,
            this.menuSpin,
            this.menuFilter,
            this.toolStripSeparator12,
            this.menuWlww,
            this.menuGamma,
            this.menuClut,
            this.menuCombi,
            this.toolStripSeparator13,
            this.menuFusion,
            this.toolStripSeparator10,
            this.menuReset,
            this.menuSep1,
            this.menuOverlay,
            this.menuTitle,
            this.menuHeader,
            this.menuSep6,
            this.menuCross,
            this.menuLnk,
            this.menuSep2,
            this.menuCapture,
            this.menuSave,
            this.menuSep3,
            this.menuCache,
            this.menuDetail,
            this.toolStripSeparator15,
            this.menuGuide});
      this.conMenuView.Name = "contextMenuStrip1";
      resources.ApplyResources(this.conMenuView, "conMenuView");
      this.conMenuView.Opening += new System.ComponentModel.CancelEventHandler(this.conMenuView_Opening);
      // 
      // menuLDrag
      // 
      resources.ApplyResources(this.menuLDrag, "menuLDrag");
      this.menuLDrag.Name = "menuLDrag";
      // 
      // menuCol
      // 
      this.menuCol.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuColDummy});
      this.menuCol.Image = global::dcm_viewer.Properties.Resources.colu16;
      this.menuCol.Name = "menuCol";
      resources.ApplyResources(this.menuCol, "menuCol");
      this.menuCol.DropDownOpening += new System.EventHandler(this.menuCol_DropDownOpening);
      // 
      // menuColDummy
      // 
      this.menuColDummy.Name = "menuColDummy";
      resources.ApplyResources(this.menuColDummy, "menuColDummy");
      // 
      // toolStripSeparator11
      // 
      this.toolStripSeparator11.Name = "toolStripSeparator11";
      resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
      // 
      // menuMag
      // 
      this.menuMag.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuMagFit,
            this.menuMagSep1,
            this.menuMag256,
            this.menuMagSep2,
            this.menuMag16,
            this.menuMag32,
            this.menuMag64,
            this.menuMag128,
            this.menuMag192,
            this.menuMagSep3,
            this.menuMag320,
            this.menuMag392,
            this.menuMag512,
            this.menuMag768,
            this.menuMag1024,
            this.menuMag2048,
            this.menuMag4096,
            this.menuMagSep4});
      resources.ApplyResources(this.menuMag, "menuMag");
      this.menuMag.Name = "menuMag";
      // 
      // menuMagFit
      // 
      resources.ApplyResources(this.menuMagFit, "menuMagFit");
      this.menuMagFit.Name = "menuMagFit";
      this.menuMagFit.Click += new System.EventHandler(this.menuMagFit_Click);
      // 
      // menuMagSep1
      // 
      this.menuMagSep1.Name = "menuMagSep1";
      resources.ApplyResources(this.menuMagSep1, "menuMagSep1");
      // 
      // menuMag256
      // 
      this.menuMag256.Name = "menuMag256";
      resources.ApplyResources(this.menuMag256, "menuMag256");
      this.menuMag256.Click += new System.EventHandler(this.menuMag256_Click);
      // 
      // menuMagSep2
      // 
      this.menuMagSep2.Name = "menuMagSep2";
      resources.ApplyResources(this.menuMagSep2, "menuMagSep2");
      // 
      // menuMag16
      // 
      this.menuMag16.Name = "menuMag16";
      resources.ApplyResources(this.menuMag16, "menuMag16");
      this.menuMag16.Click += new System.EventHandler(this.menuMag16_Click);
      // 
      // menuMag32
      // 
      this.menuMag32.Name = "menuMag32";
      resources.ApplyResources(this.menuMag32, "menuMag32");
      this.menuMag32.Click += new System.EventHandler(this.menuMag32_Click);
      // 
      // menuMag64
      // 
      this.menuMag64.Name = "menuMag64";
      resources.ApplyResources(this.menuMag64, "menuMag64");
      this.menuMag64.Click += new System.EventHandler(this.menuMag64_Click);
      // 
      // menuMag128
      // 
      this.menuMag128.Name = "menuMag128";
      resources.ApplyResources(this.menuMag128, "menuMag128");
      this.menuMag128.Click += new System.EventHandler(this.menuMag128_Click);
      // 
      // menuMag192
      // 
      this.menuMag192.Name = "menuMag192";
      resources.ApplyResources(this.menuMag192, "menuMag192");
      this.menuMag192.Click += new System.EventHandler(this.menuMag192_Click);
      // 
      // menuMagSep3
      // 
      this.menuMagSep3.Name = "menuMagSep3";
      resources.ApplyResources(this.menuMagSep3, "menuMagSep3");
      // 
      // menuMag320
      // 
      this.menuMag320.Name = "menuMag320";
      resources.ApplyResources(this.menuMag320, "menuMag320");
      this.menuMag320.Click += new System.EventHandler(this.menuMag320_Click);
      // 
      // menuMag392
      // 
      this.menuMag392.Name = "menuMag392";
      resources.ApplyResources(this.menuMag392, "menuMag392");
      this.menuMag392.Click += new System.EventHandler(this.menuMag392_Click);
      // 
      // menuMag512
      // 
      this.menuMag512.Name = "menuMag512";
      resources.ApplyResources(this.menuMag512, "menuMag512");
      this.menuMag512.Click += new System.EventHandler(this.menuMag512_Click);
      // 
      // menuMag768
      // 
      this.menuMag768.Name = "menuMag768";
      resources.ApplyResources(this.menuMag768, "menuMag768");
      this.menuMag768.Click += new System.EventHandler(this.menuMag768_Click);
      // 
      // menuMag1024
      // 
      this.menuMag1024.Name = "menuMag1024";
      resources.ApplyResources(this.menuMag1024, "menuMag1024");
      this.menuMag1024.Click += new System.EventHandler(this.menuMag1024_Click);
      // 
      // menuMag2048
      // 
      this.menuMag2048.Name = "menuMag2048";
      resources.ApplyResources(this.menuMag2048, "menuMag2048");
      this.menuMag2048.Click += new System.EventHandler(this.menuMag2048_Click);
      // 
      // menuMag4096
      // 
      this.menuMag4096.Name = "menuMag4096";
      resources.ApplyResources(this.menuMag4096, "menuMag4096");
      this.menuMag4096.Click += new System.EventHandler(this.menuMag4096_Click);
      // 
      // menuMagSep4
      // 
      this.menuMagSep4.Name = "menuMagSep4";
      resources.ApplyResources(this.menuMagSep4, "menuMagSep4");
      // 
      // menuSpin
      // 
      this.menuSpin.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSpinOrg,
            this.menuSpinCur,
            this.menuSpinSep,
            this.menuSpinReset});
      resources.ApplyResources(this.menuSpin, "menuSpin");
      this.menuSpin.Name = "menuSpin";
      // 
      // menuSpinOrg
      // 
      this.menuSpinOrg.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSpinOrg0,
            this.menuSpinOrg1,
            this.menuSpinOrg2,
            this.menuSpinOrg3,
            this.menuSpinOrgSep,
            this.menuSpinOrgMirror,
            this.toolStripSeparator8,
            this.menuSpinOrgVMirror});
      resources.ApplyResources(this.menuSpinOrg, "menuSpinOrg");
      this.menuSpinOrg.Name = "menuSpinOrg";
      // 
      // menuSpinOrg0
      // 
      this.menuSpinOrg0.CheckOnClick = true;
      resources.ApplyResources(this.menuSpinOrg0, "menuSpinOrg0");
      this.menuSpinOrg0.Name = "menuSpinOrg0";
      this.menuSpinOrg0.Click += new System.EventHandler(this.menuSpinOrg0_Click);
      // 
      // menuSpinOrg1
      // 
      this.menuSpinOrg1.CheckOnClick = true;
      resources.ApplyResources(this.menuSpinOrg1, "menuSpinOrg1");
      this.menuSpinOrg1.Name = "menuSpinOrg1";
      this.menuSpinOrg1.Click += new System.EventHandler(this.menuSpinOrg1_Click);
      // 
      // menuSpinOrg2
      // 
      this.menuSpinOrg2.CheckOnClick = true;
      resources.ApplyResources(this.menuSpinOrg2, "menuSpinOrg2");
      this.menuSpinOrg2.Name = "menuSpinOrg2";
      this.menuSpinOrg2.Click += new System.EventHandler(this.menuSpinOrg2_Click);
      // 
      // menuSpinOrg3
      // 
      this.menuSpinOrg3.CheckOnClick = true;
      resources.ApplyResources(this.menuSpinOrg3, "menuSpinOrg3");
      this.menuSpinOrg3.Name = "menuSpinOrg3";
      this.menuSpinOrg3.Click += new System.EventHandler(this.menuSpinOrg3_Click);
      // 
      // menuSpinOrgSep
      // 
      this.menuSpinOrgSep.Name = "menuSpinOrgSep";
      resources.ApplyResources(this.menuSpinOrgSep, "menuSpinOrgSep");
      // 
      // menuSpinOrgMirror
      // 
      this.menuSpinOrgMirror.CheckOnClick = true;
      resources.ApplyResources(this.menuSpinOrgMirror, "menuSpinOrgMirror");
      this.menuSpinOrgMirror.Name = "menuSpinOrgMirror";
      this.menuSpinOrgMirror.Click += new System.EventHandler(this.menuSpinOrgMirror_Click);
      // 
      // toolStripSeparator8
      // 
      this.toolStripSeparator8.Name = "toolStripSeparator8";
      resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
      // 
      // menuSpinOrgVMirror
      // 
      this.menuSpinOrgVMirror.Image = global::dcm_viewer.Properties.Resources.vmirror16;
      this.menuSpinOrgVMirror.Name = "menuSpinOrgVMirror";
      resources.ApplyResources(this.menuSpinOrgVMirror, "menuSpinOrgVMirror");
      this.menuSpinOrgVMirror.Click += new System.EventHandler(this.menuSpinOrgVMirror_Click);
      // 
      // menuSpinCur
      // 
      this.menuSpinCur.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSpinCur1,
            this.menuSpinCur2,
            this.menuSpinCur3,
            this.toolStripSeparator1,
            this.menuSpinCurMirror,
            this.toolStripSeparator9,
            this.menuSpinCurVMirror});
      resources.ApplyResources(this.menuSpinCur, "menuSpinCur");
      this.menuSpinCur.Name = "menuSpinCur";
      // 
      // menuSpinCur1
      // 
      resources.ApplyResources(this.menuSpinCur1, "menuSpinCur1");
      this.menuSpinCur1.Name = "menuSpinCur1";
      this.menuSpinCur1.Click += new System.EventHandler(this.menuSpinCur1_Click);
      // 
      // menuSpinCur2
      // 
      resources.ApplyResources(this.menuSpinCur2, "menuSpinCur2");
      this.menuSpinCur2.Name = "menuSpinCur2";
      this.menuSpinCur2.Click += new System.EventHandler(this.menuSpinCur2_Click);
      // 
      // menuSpinCur3
      // 
      resources.ApplyResources(this.menuSpinCur3, "menuSpinCur3");
      this.menuSpinCur3.Name = "menuSpinCur3";
      this.menuSpinCur3.Click += new System.EventHandler(this.menuSpinCur3_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
      // 
      // menuSpinCurMirror
      // 
      resources.ApplyResources(this.menuSpinCurMirror, "menuSpinCurMirror");
      this.menuSpinCurMirror.Name = "menuSpinCurMirror";
      this.menuSpinCurMirror.Click += new System.EventHandler(this.menuSpinCurMirror_Click);
      // 
      // toolStripSeparator9
      // 
      this.toolStripSeparator9.Name = "toolStripSeparator9";
      resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
      // 
      // menuSpinCurVMirror
      // 
      this.menuSpinCurVMirror.Image = global::dcm_viewer.Properties.Resources.vmirror16;
      this.menuSpinCurVMirror.Name = "menuSpinCurVMirror";
      resources.ApplyResources(this.menuSpinCurVMirror, "menuSpinCurVMirror");
      this.menuSpinCurVMirror.Click += new System.EventHandler(this.menuSpinCurVMirror_Click);
      // 
      // menuSpinSep
      // 
      this.menuSpinSep.Name = "menuSpinSep";
      resources.ApplyResources(this.menuSpinSep, "menuSpinSep");
      // 
      // menuSpinReset
      // 
      resources.ApplyResources(this.menuSpinReset, "menuSpinReset");
      this.menuSpinReset.Name = "menuSpinReset";
      this.menuSpinReset.Click += new System.EventHandler(this.menuSpinReset_Click);
      // 
      // menuFilter
      // 
      resources.ApplyResources(this.menuFilter, "menuFilter");
      this.menuFilter.Name = "menuFilter";
      this.menuFilter.Click += new System.EventHandler(this.menuFilter_Click);
      // 
      // toolStripSeparator12
      // 
      this.toolStripSeparator12.Name = "toolStripSeparator12";
      resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
      // 
      // menuWlww
      // 
      this.menuWlww.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuWlwwCur,
            this.toolStripSeparator18,
            this.menuWlwwAdj,
            this.menuWlwwInput,
            this.menuWlwwDirMenu,
            this.toolStripSeparator25,
            this.menuWlwwOrg,
            this.menuWlww1,
            this.menuWlww2,
            this.menuWlww3,
            this.menuWlww4,
            this.menuWlww5,
            this.menuWlww6,
            this.menuWlww7,
            this.menuWlww8,
            this.menuWlww9,
            this.menuWlwwPreset,
            this.menuWlwwSep,
            this.menuWlwwInv});
      resources.ApplyResources(this.menuWlww, "menuWlww");
      this.menuWlww.Name = "menuWlww";
      this.menuWlww.DropDownOpening += new System.EventHandler(this.menuWlww_DropDownOpening);
      // 
      // menuWlwwCur
      // 
      this.menuWlwwCur.Name = "menuWlwwCur";
      resources.ApplyResources(this.menuWlwwCur, "menuWlwwCur");
      // 
      // toolStripSeparator18
      // 
      this.toolStripSeparator18.Name = "toolStripSeparator18";
      resources.ApplyResources(this.toolStripSeparator18, "toolStripSeparator18");
      // 
      // menuWlwwAdj
      // 
      this.menuWlwwAdj.Name = "menuWlwwAdj";
      resources.ApplyResources(this.menuWlwwAdj, "menuWlwwAdj");
      this.menuWlwwAdj.Click += new System.EventHandler(this.menuWlwwAdj_Click);
      // 
      // menuWlwwInput
      // 
      this.menuWlwwInput.Image = global::dcm_viewer.Properties.Resources.admWlww16;
      this.menuWlwwInput.Name = "menuWlwwInput";
      resources.ApplyResources(this.menuWlwwInput, "menuWlwwInput");
      this.menuWlwwInput.Click += new System.EventHandler(this.menuWlwwInput_Click);
      // 
      // menuWlwwDirMenu
      // 
      resources.ApplyResources(this.menuWlwwDirMenu, "menuWlwwDirMenu");
      this.menuWlwwDirMenu.Name = "menuWlwwDirMenu";
      this.menuWlwwDirMenu.DropDownOpening += new System.EventHandler(this.menuWlwwDirMenu_DropDownOpening);
      // 
      // toolStripSeparator25
      // 
      this.toolStripSeparator25.Name = "toolStripSeparator25";
      resources.ApplyResources(this.toolStripSeparator25, "toolStripSeparator25");
      // 
      // menuWlwwOrg
      // 
      this.menuWlwwOrg.Name = "menuWlwwOrg";
      resources.ApplyResources(this.menuWlwwOrg, "menuWlwwOrg");
      this.menuWlwwOrg.Click += new System.EventHandler(this.menuWlwwOrg_Click);
      // 
      // menuWlww1
      // 
      this.menuWlww1.Name = "menuWlww1";
      resources.ApplyResources(this.menuWlww1, "menuWlww1");
      this.menuWlww1.Click += new System.EventHandler(this.menuWlww1_Click);
      // 
      // menuWlww2
      // 
      this.menuWlww2.Name = "menuWlww2";
      resources.ApplyResources(this.menuWlww2, "menuWlww2");
      this.menuWlww2.Click += new System.EventHandler(this.menuWlww2_Click);
      // 
      // menuWlww3
      // 
      this.menuWlww3.Name = "menuWlww3";
      resources.ApplyResources(this.menuWlww3, "menuWlww3");
      this.menuWlww3.Click += new System.EventHandler(this.menuWlww3_Click);
      // 
      // menuWlww4
      // 
      this.menuWlww4.Name = "menuWlww4";
      resources.ApplyResources(this.menuWlww4, "menuWlww4");
      this.menuWlww4.Click += new System.EventHandler(this.menuWlww4_Click);
      // 
      // menuWlww5
      // 
      this.menuWlww5.Name = "menuWlww5";
      resources.ApplyResources(this.menuWlww5, "menuWlww5");
      this.menuWlww5.Click += new System.EventHandler(this.menuWlww5_Click);
      // 
      // menuWlww6
      // 
      this.menuWlww6.Name = "menuWlww6";
      resources.ApplyResources(this.menuWlww6, "menuWlww6");
      this.menuWlww6.Click += new System.EventHandler(this.menuWlww6_Click);
      // 
      // menuWlww7
      // 
      this.menuWlww7.Name = "menuWlww7";
      resources.ApplyResources(this.menuWlww7, "menuWlww7");
      this.menuWlww7.Click += new System.EventHandler(this.menuWlww7_Click);
      // 
      // menuWlww8
      // 
      this.menuWlww8.Name = "menuWlww8";
      resources.ApplyResources(this.menuWlww8, "menuWlww8");
      this.menuWlww8.Click += new System.EventHandler(this.menuWlww8_Click);
      // 
      // menuWlww9
      // 
      this.menuWlww9.Name = "menuWlww9";
      resources.ApplyResources(this.menuWlww9, "menuWlww9");
      this.menuWlww9.Click += new System.EventHandler(this.menuWlww9_Click);
      // 
      // menuWlwwPreset
      // 
      resources.ApplyResources(this.menuWlwwPreset, "menuWlwwPreset");
      this.menuWlwwPreset.Name = "menuWlwwPreset";
      this.menuWlwwPreset.Click += new System.EventHandler(this.menuWlwwPreset_Click);
      // 
      // menuWlwwSep
      // 
      this.menuWlwwSep.Name = "menuWlwwSep";
      resources.ApplyResources(this.menuWlwwSep, "menuWlwwSep");
      // 
      // menuWlwwInv
      // 
      this.menuWlwwInv.CheckOnClick = true;
      resources.ApplyResources(this.menuWlwwInv, "menuWlwwInv");
      this.menuWlwwInv.Name = "menuWlwwInv";
      this.menuWlwwInv.Click += new System.EventHandler(this.menuWlwwInv_Click);
      // 
      // menuGamma
      // 
      this.menuGamma.CheckOnClick = true;
      this.menuGamma.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuGammaCur,
            this.toolStripSeparator19,
            this.menuGammaMdi,
            this.menuGammaCustom,
            this.toolStripSeparator17,
            this.menuGammaDefault,
            this.menuGammaDirMenu,
            this.menuGammaEdit});
      resources.ApplyResources(this.menuGamma, "menuGamma");
      this.menuGamma.Name = "menuGamma";
      this.menuGamma.DropDownOpening += new System.EventHandler(this.menuGamma_DropDownOpening);
      // 
      // menuGammaCur
      // 
      this.menuGammaCur.Name = "menuGammaCur";
      resources.ApplyResources(this.menuGammaCur, "menuGammaCur");
      // 
      // toolStripSeparator19
      // 
      this.toolStripSeparator19.Name = "toolStripSeparator19";
      resources.ApplyResources(this.toolStripSeparator19, "toolStripSeparator19");
      // 
      // menuGammaMdi
      // 
      this.menuGammaMdi.Name = "menuGammaMdi";
      resources.ApplyResources(this.menuGammaMdi, "menuGammaMdi");
      this.menuGammaMdi.Click += new System.EventHandler(this.menuGammaMdi_Click);
      // 
      // menuGammaCustom
      // 
      this.menuGammaCustom.Name = "menuGammaCustom";
      resources.ApplyResources(this.menuGammaCustom, "menuGammaCustom");
      this.menuGammaCustom.Click += new System.EventHandler(this.menuGammaCustom_Click);
      // 
      // toolStripSeparator17
      // 
      this.toolStripSeparator17.Name = "toolStripSeparator17";
      resources.ApplyResources(this.toolStripSeparator17, "toolStripSeparator17");
      // 
      // menuGammaDefault
      // 
      resources.ApplyResources(this.menuGammaDefault, "menuGammaDefault");
      this.menuGammaDefault.Name = "menuGammaDefault";
      this.menuGammaDefault.Click += new System.EventHandler(this.menuGammaDefault_Click);
      // 
      // menuGammaDirMenu
      // 
      resources.ApplyResources(this.menuGammaDirMenu, "menuGammaDirMenu");
      this.menuGammaDirMenu.Name = "menuGammaDirMenu";
      this.menuGammaDirMenu.DropDownOpening += new System.EventHandler(this.menuGammaDirMenu_DropDownOpening);
      // 
      // menuGammaEdit
      // 
      this.menuGammaEdit.Image = global::dcm_viewer.Properties.Resources.gamma16;
      this.menuGammaEdit.Name = "menuGammaEdit";
      resources.ApplyResources(this.menuGammaEdit, "menuGammaEdit");
      this.menuGammaEdit.Click += new System.EventHandler(this.menuGammaEdit_Click);
      // 
      // menuClut
      // 
      this.menuClut.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuClutCur,
            this.toolStripSeparator20,
            this.menuClutDefault,
            this.menuClutDirMenu,
            this.menuClutEdit});
      this.menuClut.Image = global::dcm_viewer.Properties.Resources.pallete16;
      this.menuClut.Name = "menuClut";
      resources.ApplyResources(this.menuClut, "menuClut");
      this.menuClut.DropDownOpening += new System.EventHandler(this.menuClut_DropDownOpening);
      // 
      // menuClutCur
      // 
      this.menuClutCur.Name = "menuClutCur";
      resources.ApplyResources(this.menuClutCur, "menuClutCur");
      // 
      // toolStripSeparator20
      // 
      this.toolStripSeparator20.Name = "toolStripSeparator20";
      resources.ApplyResources(this.toolStripSeparator20, "toolStripSeparator20");
      // 
      // menuClutDefault
      // 
      this.menuClutDefault.Image = global::dcm_viewer.Properties.Resources.col16;
      this.menuClutDefault.Name = "menuClutDefault";
      resources.ApplyResources(this.menuClutDefault, "menuClutDefault");
      this.menuClutDefault.Click += new System.EventHandler(this.menuClutDefault_Click);
      // 
      // menuClutDirMenu
      // 
      resources.ApplyResources(this.menuClutDirMenu, "menuClutDirMenu");
      this.menuClutDirMenu.Name = "menuClutDirMenu";
      this.menuClutDirMenu.DropDownOpening += new System.EventHandler(this.menuClutDir_DropDownOpening);
      // 
      // menuClutEdit
      // 
      this.menuClutEdit.Image = global::dcm_viewer.Properties.Resources.pallete16;
      this.menuClutEdit.Name = "menuClutEdit";
      resources.ApplyResources(this.menuClutEdit, "menuClutEdit");
      this.menuClutEdit.Click += new System.EventHandler(this.menuClutEdit_Click);
      // 
      // menuCombi
      // 
      this.menuCombi.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCombiDirMenu,
            this.menuCombiEdit});
      resources.ApplyResources(this.menuCombi, "menuCombi");
      this.menuCombi.Name = "menuCombi";
      // 
      // menuCombiDirMenu
      // 
      resources.ApplyResources(this.menuCombiDirMenu, "menuCombiDirMenu");
      this.menuCombiDirMenu.Name = "menuCombiDirMenu";
      this.menuCombiDirMenu.DropDownOpening += new System.EventHandler(this.menuCombiDirMenu_DropDownOpening);
      // 
      // menuCombiEdit
      // 
      resources.ApplyResources(this.menuCombiEdit, "menuCombiEdit");
      this.menuCombiEdit.Name = "menuCombiEdit";
      this.menuCombiEdit.Click += new System.EventHandler(this.menuCombiEdit_Click);
      // 
      // toolStripSeparator13
      // 
      this.toolStripSeparator13.Name = "toolStripSeparator13";
      resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
      // 
      // menuFusion
      // 
      this.menuFusion.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFusionSimple,
            this.menuFusionAdjust,
            this.menuFusionClear,
            this.toolStripSeparator14,
            this.menuFusionWlww,
            this.menuFusionGamma,
            this.menuFusionClut,
            this.menuFusionCombi});
      this.menuFusion.Image = global::dcm_viewer.Properties.Resources.fusion16;
      this.menuFusion.Name = "menuFusion";
      resources.ApplyResources(this.menuFusion, "menuFusion");
      this.menuFusion.DropDownOpening += new System.EventHandler(this.menuFusion_DropDownOpening);
      // 
      // menuFusionSimple
      // 
      this.menuFusionSimple.Name = "menuFusionSimple";
      resources.ApplyResources(this.menuFusionSimple, "menuFusionSimple");
      this.menuFusionSimple.DropDownOpening += new System.EventHandler(this.menuFusionSimple_DropDownOpening);
      // 
      // menuFusionAdjust
      // 
      this.menuFusionAdjust.Name = "menuFusionAdjust";
      resources.ApplyResources(this.menuFusionAdjust, "menuFusionAdjust");
      this.menuFusionAdjust.DropDownOpening += new System.EventHandler(this.menuFusionAdjust_DropDownOpening);
      // 
      // menuFusionClear
      // 
      this.menuFusionClear.Name = "menuFusionClear";
      resources.ApplyResources(this.menuFusionClear, "menuFusionClear");
      this.menuFusionClear.Click += new System.EventHandler(this.menuFusionClear_Click);
      // 
      // toolStripSeparator14
      // 
      this.toolStripSeparator14.Name = "toolStripSeparator14";
      resources.ApplyResources(this.toolStripSeparator14, "toolStripSeparator14");
      // 
      // menuFusionWlww
      // 
      this.menuFusionWlww.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFusionWlwwCur,
            this.toolStripSeparator21,
            this.menuFusionWlwwAdj,
            this.menuFusionWlwwInput,
            this.toolStripSeparator22,
            this.menuFusionWlwwOrg,
            this.menuFusionWlww1,
            this.menuFusionWlww2,
            this.menuFusionWlww3,
            this.menuFusionWlww4,
            this.menuFusionWlww5,
            this.menuFusionWlww6,
            this.menuFusionWlww7,
            this.menuFusionWlww8,
            this.menuFusionWlww9,
            this.menuFusionWlwwPreset,
            this.toolStripSeparator2,
            this.menuFusionWlwwInv});
      this.menuFusionWlww.Image = global::dcm_viewer.Properties.Resources.wlwwFu16;
      this.menuFusionWlww.Name = "menuFusionWlww";
      resources.ApplyResources(this.menuFusionWlww, "menuFusionWlww");
      this.menuFusionWlww.DropDownOpening += new System.EventHandler(this.menuFusionWlww_DropDownOpening);
      // 
      // menuFusionWlwwCur
      // 
      this.menuFusionWlwwCur.Name = "menuFusionWlwwCur";
      resources.ApplyResources(this.menuFusionWlwwCur, "menuFusionWlwwCur");
      // 
      // toolStripSeparator21
      // 
      this.toolStripSeparator21.Name = "toolStripSeparator21";
      resources.ApplyResources(this.toolStripSeparator21, "toolStripSeparator21");
      // 
      // menuFusionWlwwAdj
      // 
      this.menuFusionWlwwAdj.Name = "menuFusionWlwwAdj";
      resources.ApplyResources(this.menuFusionWlwwAdj, "menuFusionWlwwAdj");
      this.menuFusionWlwwAdj.Click += new System.EventHandler(this.menuFusionWlwwAdj_Click);
      // 
      // menuFusionWlwwInput
      // 
      this.menuFusionWlwwInput.Image = global::dcm_viewer.Properties.Resources.admWlww16;
      this.menuFusionWlwwInput.Name = "menuFusionWlwwInput";
      resources.ApplyResources(this.menuFusionWlwwInput, "menuFusionWlwwInput");
      this.menuFusionWlwwInput.Click += new System.EventHandler(this.menuFusionWlwwInput_Click);
      // 
      // toolStripSeparator22
      // 
      this.toolStripSeparator22.Name = "toolStripSeparator22";
      resources.ApplyResources(this.toolStripSeparator22, "toolStripSeparator22");
      // 
      // menuFusionWlwwOrg
      // 
      this.menuFusionWlwwOrg.Name = "menuFusionWlwwOrg";
      resources.ApplyResources(this.menuFusionWlwwOrg, "menuFusionWlwwOrg");
      this.menuFusionWlwwOrg.Click += new System.EventHandler(this.menuFusionWlwwOrg_Click);
      // 
      // menuFusionWlww1
      // 
      this.menuFusionWlww1.Name = "menuFusionWlww1";
      resources.ApplyResources(this.menuFusionWlww1, "menuFusionWlww1");
      this.menuFusionWlww1.Click += new System.EventHandler(this.menuFusionWlww1_Click);
      // 
      // menuFusionWlww2
      // 
      this.menuFusionWlww2.Name = "menuFusionWlww2";
      resources.ApplyResources(this.menuFusionWlww2, "menuFusionWlww2");
      this.menuFusionWlww2.Click += new System.EventHandler(this.menuFusionWlww2_Click);
      // 
      // menuFusionWlww3
      // 
      this.menuFusionWlww3.Name = "menuFusionWlww3";
      resources.ApplyResources(this.menuFusionWlww3, "menuFusionWlww3");
      this.menuFusionWlww3.Click += new System.EventHandler(this.menuFusionWlww3_Click);
      // 
      // menuFusionWlww4
      // 
      this.menuFusionWlww4.Name = "menuFusionWlww4";
      resources.ApplyResources(this.menuFusionWlww4, "menuFusionWlww4");
      this.menuFusionWlww4.Click += new System.EventHandler(this.menuFusionWlww4_Click);
      // 
      // menuFusionWlww5
      // 
      this.menuFusionWlww5.Name = "menuFusionWlww5";
      resources.ApplyResources(this.menuFusionWlww5, "menuFusionWlww5");
      this.menuFusionWlww5.Click += new System.EventHandler(this.menuFusionWlww5_Click);
      // 
      // menuFusionWlww6
      // 
      this.menuFusionWlww6.Name = "menuFusionWlww6";
      resources.ApplyResources(this.menuFusionWlww6, "menuFusionWlww6");
      this.menuFusionWlww6.Click += new System.EventHandler(this.menuFusionWlww6_Click);
      // 
      // menuFusionWlww7
      // 
      this.menuFusionWlww7.Name = "menuFusionWlww7";
      resources.ApplyResources(this.menuFusionWlww7, "menuFusionWlww7");
      this.menuFusionWlww7.Click += new System.EventHandler(this.menuFusionWlww7_Click);
      // 
      // menuFusionWlww8
      // 
      this.menuFusionWlww8.Name = "menuFusionWlww8";
      resources.ApplyResources(this.menuFusionWlww8, "menuFusionWlww8");
      this.menuFusionWlww8.Click += new System.EventHandler(this.menuFusionWlww8_Click);
      // 
      // menuFusionWlww9
      // 
      this.menuFusionWlww9.Name = "menuFusionWlww9";
      resources.ApplyResources(this.menuFusionWlww9, "menuFusionWlww9");
      this.menuFusionWlww9.Click += new System.EventHandler(this.menuFusionWlww9_Click);
      // 
      // menuFusionWlwwPreset
      // 
      resources.ApplyResources(this.menuFusionWlwwPreset, "menuFusionWlwwPreset");
      this.menuFusionWlwwPreset.Name = "menuFusionWlwwPreset";
      this.menuFusionWlwwPreset.Click += new System.EventHandler(this.menuFusionWlwwPreset_Click);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
      // 
      // menuFusionWlwwInv
      // 
      this.menuFusionWlwwInv.CheckOnClick = true;
      resources.ApplyResources(this.menuFusionWlwwInv, "menuFusionWlwwInv");
      this.menuFusionWlwwInv.Name = "menuFusionWlwwInv";
      this.menuFusionWlwwInv.Click += new System.EventHandler(this.menuFusionWlwwInv_Click);
      // 
      // menuFusionGamma
      // 
      this.menuFusionGamma.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFusionGammaCur,
            this.toolStripSeparator23,
            this.menuFusionGammaMdi,
            this.menuFusionGammaBase,
            this.menuFusionGammaCustom,
            this.toolStripSeparator16,
            this.menuFusionGammaDefault,
            this.menuFusionGammaDir,
            this.menuFusionGammaEdit});
      this.menuFusionGamma.Image = global::dcm_viewer.Properties.Resources.gamma16;
      this.menuFusionGamma.Name = "menuFusionGamma";
      resources.ApplyResources(this.menuFusionGamma, "menuFusionGamma");
      this.menuFusionGamma.DropDownOpening += new System.EventHandler(this.menuFusionGamma_DropDownOpening);
      // 
      // menuFusionGammaCur
      // 
      this.menuFusionGammaCur.Name = "menuFusionGammaCur";
      resources.ApplyResources(this.menuFusionGammaCur, "menuFusionGammaCur");
      // 
      // toolStripSeparator23
      // 
      this.toolStripSeparator23.Name = "toolStripSeparator23";
      resources.ApplyResources(this.toolStripSeparator23, "toolStripSeparator23");
      // 
      // menuFusionGammaMdi
      // 
      this.menuFusionGammaMdi.Name = "menuFusionGammaMdi";
      resources.ApplyResources(this.menuFusionGammaMdi, "menuFusionGammaMdi");
      this.menuFusionGammaMdi.Click += new System.EventHandler(this.menuFusionGammaMdi_Click);
      // 
      // menuFusionGammaBase
      // 
      this.menuFusionGammaBase.Name = "menuFusionGammaBase";
      resources.ApplyResources(this.menuFusionGammaBase, "menuFusionGammaBase");
      this.menuFusionGammaBase.Click += new System.EventHandler(this.menuFusionGammaBase_Click);
      // 
      // menuFusionGammaCustom
      // 
      this.menuFusionGammaCustom.Name = "menuFusionGammaCustom";
      resources.ApplyResources(this.menuFusionGammaCustom, "menuFusionGammaCustom");
      this.menuFusionGammaCustom.Click += new System.EventHandler(this.menuFusionGammaCustom_Click);
      // 
      // toolStripSeparator16
      // 
      this.toolStripSeparator16.Name = "toolStripSeparator16";
      resources.ApplyResources(this.toolStripSeparator16, "toolStripSeparator16");
      // 
      // menuFusionGammaDefault
      // 
      resources.ApplyResources(this.menuFusionGammaDefault, "menuFusionGammaDefault");
      this.menuFusionGammaDefault.Name = "menuFusionGammaDefault";
      this.menuFusionGammaDefault.Click += new System.EventHandler(this.menuFusionGammaDefault_Click);
      // 
      // menuFusionGammaDir
      // 
      resources.ApplyResources(this.menuFusionGammaDir, "menuFusionGammaDir");
      this.menuFusionGammaDir.Name = "menuFusionGammaDir";
      this.menuFusionGammaDir.DropDownOpening += new System.EventHandler(this.menuFusionGammaDir_DropDownOpening);
      // 
      // menuFusionGammaEdit
      // 
      this.menuFusionGammaEdit.Image = global::dcm_viewer.Properties.Resources.gamma16;
      this.menuFusionGammaEdit.Name = "menuFusionGammaEdit";
      resources.ApplyResources(this.menuFusionGammaEdit, "menuFusionGammaEdit");
      this.menuFusionGammaEdit.Click += new System.EventHandler(this.menuFusionGammaEdit_Click);
      // 
      // menuFusionClut
      // 
      this.menuFusionClut.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFusionClutCur,
            this.toolStripSeparator24,
            this.menuFusionClutDefault,
            this.menuFusionClutDir,
            this.menuFusionClutEdit});
      this.menuFusionClut.Image = global::dcm_viewer.Properties.Resources.pallete16;
      this.menuFusionClut.Name = "menuFusionClut";
      resources.ApplyResources(this.menuFusionClut, "menuFusionClut");
      this.menuFusionClut.DropDownOpening += new System.EventHandler(this.menuFusionClut_DropDownOpening);
      // 
      // menuFusionClutCur
      // 
      this.menuFusionClutCur.Name = "menuFusionClutCur";
      resources.ApplyResources(this.menuFusionClutCur, "menuFusionClutCur");
      // 
      // toolStripSeparator24
      // 
      this.toolStripSeparator24.Name = "toolStripSeparator24";
      resources.ApplyResources(this.toolStripSeparator24, "toolStripSeparator24");
      // 
      // menuFusionClutDefault
      // 
      this.menuFusionClutDefault.Image = global::dcm_viewer.Properties.Resources.col16;
      this.menuFusionClutDefault.Name = "menuFusionClutDefault";
      resources.ApplyResources(this.menuFusionClutDefault, "menuFusionClutDefault");
      this.menuFusionClutDefault.Click += new System.EventHandler(this.menuFusionClutDefault_Click);
      // 
      // menuFusionClutDir
      // 
      resources.ApplyResources(this.menuFusionClutDir, "menuFusionClutDir");
      this.menuFusionClutDir.Name = "menuFusionClutDir";
      this.menuFusionClutDir.DropDownOpening += new System.EventHandler(this.menuFusionClutDir_DropDownOpening);
      // 
      // menuFusionClutEdit
      // 
      this.menuFusionClutEdit.Image = global::dcm_viewer.Properties.Resources.pallete16;
      this.menuFusionClutEdit.Name = "menuFusionClutEdit";
      resources.ApplyResources(this.menuFusionClutEdit, "menuFusionClutEdit");
      this.menuFusionClutEdit.Click += new System.EventHandler(this.menuFusionClutEdit_Click);
      // 
      // menuFusionCombi
      // 
      this.menuFusionCombi.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFusionCombiDirMenu,
            this.menuFusionCombiEdit});
      resources.ApplyResources(this.menuFusionCombi, "menuFusionCombi");
      this.menuFusionCombi.Name = "menuFusionCombi";
      // 
      // menuFusionCombiDirMenu
      // 
      resources.ApplyResources(this.menuFusionCombiDirMenu, "menuFusionCombiDirMenu");
      this.menuFusionCombiDirMenu.Name = "menuFusionCombiDirMenu";
      this.menuFusionCombiDirMenu.DropDownOpening += new System.EventHandler(this.menuFusionCombiDirMenu_DropDownOpening);
      // 
      // menuFusionCombiEdit
      // 
      resources.ApplyResources(this.menuFusionCombiEdit, "menuFusionCombiEdit");
      this.menuFusionCombiEdit.Name = "menuFusionCombiEdit";
      this.menuFusionCombiEdit.Click += new System.EventHandler(this.menuFusionCombiEdit_Click);
      // 
      // toolStripSeparator10
      // 
      this.toolStripSeparator10.Name = "toolStripSeparator10";
      resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
      // 
      // menuReset
      // 
      resources.ApplyResources(this.menuReset, "menuReset");
      this.menuReset.Name = "menuReset";
      this.menuReset.Click += new System.EventHandler(this.menuReset_Click);
      // 
      // menuSep1
      // 
      this.menuSep1.Name = "menuSep1";
      resources.ApplyResources(this.menuSep1, "menuSep1");
      // 
      // menuOverlay
      // 
      this.menuOverlay.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuInf,
            this.menuDraw,
            this.menuFuInf,
            this.menuProg,
            this.menuOri,
            this.menuRuler});
      this.menuOverlay.Name = "menuOverlay";
      resources.ApplyResources(this.menuOverlay, "menuOverlay");
      // 
      // menuInf
      // 
      this.menuInf.DropDown = this.conMenuInf;
      resources.ApplyResources(this.menuInf, "menuInf");
      this.menuInf.Name = "menuInf";
      // 
      // conMenuInf
      // 
      this.conMenuInf.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuInfCopy,
            this.toolStripSeparator3,
            this.menuInfShowHide,
            this.menuInfPreset,
            this.menuInfFont,
            this.menuInfColor,
            this.menuInfWidth});
      this.conMenuInf.Name = "conMenuOverlay";
      this.conMenuInf.OwnerItem = this.menuInf;
      resources.ApplyResources(this.conMenuInf, "conMenuInf");
      // 
      // menuInfCopy
      // 
      this.menuInfCopy.Name = "menuInfCopy";
      resources.ApplyResources(this.menuInfCopy, "menuInfCopy");
      this.menuInfCopy.Click += new System.EventHandler(this.menuInfoCopy_Click);
      // 
      // toolStripSeparator3
      // 
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
      // 
      // menuInfShowHide
      // 
      this.menuInfShowHide.Checked = true;
      this.menuInfShowHide.CheckState = System.Windows.Forms.CheckState.Checked;
      this.menuInfShowHide.Name = "menuInfShowHide";
      resources.ApplyResources(this.menuInfShowHide, "menuInfShowHide");
      this.menuInfShowHide.Click += new System.EventHandler(this.menuInfoShowHide_Click);
      // 
      // menuInfPreset
      // 
      resources.ApplyResources(this.menuInfPreset, "menuInfPreset");
      this.menuInfPreset.Name = "menuInfPreset";
      this.menuInfPreset.Click += new System.EventHandler(this.menuInfoPreset_Click);
      // 
      // menuInfFont
      // 
      resources.ApplyResources(this.menuInfFont, "menuInfFont");
      this.menuInfFont.Name = "menuInfFont";
      this.menuInfFont.Click += new System.EventHandler(this.menuInfoFont_Click);
      // 
      // menuInfColor
      // 
      resources.ApplyResources(this.menuInfColor, "menuInfColor");
      this.menuInfColor.Name = "menuInfColor";
      this.menuInfColor.Click += new System.EventHandler(this.menuInfoColor_Click);
      // 
      // menuInfWidth
      // 
      resources.ApplyResources(this.menuInfWidth, "menuInfWidth");
      this.menuInfWidth.Name = "menuInfWidth";
      this.menuInfWidth.Click += new System.EventHandler(this.menuInfoWidth_Click);
      // 
      // menuDraw
      // 
      this.menuDraw.DropDown = this.conMenuDraw;
      resources.ApplyResources(this.menuDraw, "menuDraw");
      this.menuDraw.Name = "menuDraw";
      // 
      // conMenuDraw
      // 
      this.conMenuDraw.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuDrawCopy,
            this.toolStripSeparator6,
            this.menuDrawShowHide,
            this.menuDrawFont,
            this.menuDrawColor,
            this.menuDrawBold,
            this.menuDrawDash});
      this.conMenuDraw.Name = "conMenuDraw";
      this.conMenuDraw.OwnerItem = this.menuDraw;
      resources.ApplyResources(this.conMenuDraw, "conMenuDraw");
      // 
      // menuDrawCopy
      // 
      this.menuDrawCopy.Name = "menuDrawCopy";
      resources.ApplyResources(this.menuDrawCopy, "menuDrawCopy");
      this.menuDrawCopy.Click += new System.EventHandler(this.menuDrawCopy_Click);
      // 
      // toolStripSeparator6
      // 
      this.toolStripSeparator6.Name = "toolStripSeparator6";
      resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
      // 
      // menuDrawShowHide
      // 
      this.menuDrawShowHide.Checked = true;
      this.menuDrawShowHide.CheckOnClick = true;
      this.menuDrawShowHide.CheckState = System.Windows.Forms.CheckState.Checked;
      this.menuDrawShowHide.Name = "menuDrawShowHide";
      resources.ApplyResources(this.menuDrawShowHide, "menuDrawShowHide");
      this.menuDrawShowHide.Click += new System.EventHandler(this.menuDrawShowHide_Click);
      // 
      // menuDrawFont
      // 
      resources.ApplyResources(this.menuDrawFont, "menuDrawFont");
      this.menuDrawFont.Name = "menuDrawFont";
      this.menuDrawFont.Click += new System.EventHandler(this.menuDrawFont_Click);
      // 
      // menuDrawColor
      // 
      resources.ApplyResources(this.menuDrawColor, "menuDrawColor");
      this.menuDrawColor.Name = "menuDrawColor";
      this.menuDrawColor.Click += new System.EventHandler(this.menuDrawColor_Click);
      // 
      // menuDrawBold
      // 
      this.menuDrawBold.CheckOnClick = true;
      resources.ApplyResources(this.menuDrawBold, "menuDrawBold");
      this.menuDrawBold.Name = "menuDrawBold";
      this.menuDrawBold.Click += new System.EventHandler(this.menuDrawBold_Click);
      // 
      // menuDrawDash
      // 
      this.menuDrawDash.CheckOnClick = true;
      resources.ApplyResources(this.menuDrawDash, "menuDrawDash");
      this.menuDrawDash.Name = "menuDrawDash";
      this.menuDrawDash.Click += new System.EventHandler(this.menuDrawDash_Click);
      // 
      // menuFuInf
      // 
      this.menuFuInf.DropDown = this.conMenuFu;
      this.menuFuInf.Image = global::dcm_viewer.Properties.Resources.fuInf16;
      this.menuFuInf.Name = "menuFuInf";
      resources.ApplyResources(this.menuFuInf, "menuFuInf");
      // 
      // conMenuFu
      // 
      this.conMenuFu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFuInfCopy,
            this.toolStripSeparator4,
            this.menuFuInfShow,
            this.menuFuInfFont,
            this.menuFuInfCol});
      this.conMenuFu.Name = "conMenuFusion";
      this.conMenuFu.OwnerItem = this.menuFuInf;
      resources.ApplyResources(this.conMenuFu, "conMenuFu");
      // 
      // menuFuInfCopy
      // 
      this.menuFuInfCopy.Name = "menuFuInfCopy";
      resources.ApplyResources(this.menuFuInfCopy, "menuFuInfCopy");
      this.menuFuInfCopy.Click += new System.EventHandler(this.menuFuInfCopy_Click);
      // 
      // toolStripSeparator4
      // 
      this.toolStripSeparator4.Name = "toolStripSeparator4";
      resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
      // 
      // menuFuInfShow
      // 
      this.menuFuInfShow.Checked = true;
      this.menuFuInfShow.CheckOnClick = true;
      this.menuFuInfShow.CheckState = System.Windows.Forms.CheckState.Checked;
      this.menuFuInfShow.Name = "menuFuInfShow";
      resources.ApplyResources(this.menuFuInfShow, "menuFuInfShow");
      this.menuFuInfShow.Click += new System.EventHandler(this.menuFuInfShow_Click);
      // 
      // menuFuInfFont
      // 
      resources.ApplyResources(this.menuFuInfFont, "menuFuInfFont");
      this.menuFuInfFont.Name = "menuFuInfFont";
      this.menuFuInfFont.Click += new System.EventHandler(this.menuFuInfFont_Click);
      // 
      // menuFuInfCol
      // 
      resources.ApplyResources(this.menuFuInfCol, "menuFuInfCol");
      this.menuFuInfCol.Name = "menuFuInfCol";
      this.menuFuInfCol.Click += new System.EventHandler(this.menuFuInfCol_Click);
      // 
      // menuProg
      // 
      this.menuProg.DropDown = this.conMenuProg;
      resources.ApplyResources(this.menuProg, "menuProg");
      this.menuProg.Name = "menuProg";
      // 
      // conMenuProg
      // 
      this.conMenuProg.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuProgCopy,
            this.toolStripSeparator5,
            this.menuProgShow,
            this.menuProgFont,
            this.menuProgCol});
      this.conMenuProg.Name = "conMenuProgress";
      this.conMenuProg.OwnerItem = this.menuProg;
      resources.ApplyResources(this.conMenuProg, "conMenuProg");
      // 
      // menuProgCopy
      // 
      this.menuProgCopy.Name = "menuProgCopy";
      resources.ApplyResources(this.menuProgCopy, "menuProgCopy");
      this.menuProgCopy.Click += new System.EventHandler(this.menuProgCopy_Click);
      // 
      // toolStripSeparator5
      // 
      this.toolStripSeparator5.Name = "toolStripSeparator5";
      resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
      // 
      // menuProgShow
      // 
      this.menuProgShow.Checked = true;
      this.menuProgShow.CheckOnClick = true;
      this.menuProgShow.CheckState = System.Windows.Forms.CheckState.Checked;
      this.menuProgShow.Name = "menuProgShow";
      resources.ApplyResources(this.menuProgShow, "menuProgShow");
      this.menuProgShow.Click += new System.EventHandler(this.menuProgShow_Click);
      // 
      // menuProgFont
      // 
      resources.ApplyResources(this.menuProgFont, "menuProgFont");
      this.menuProgFont.Name = "menuProgFont";
      this.menuProgFont.Click += new System.EventHandler(this.menuProgFont_Click);
      // 
      // menuProgCol
      // 
      resources.ApplyResources(this.menuProgCol, "menuProgCol");
      this.menuProgCol.Name = "menuProgCol";
      this.menuProgCol.Click += new System.EventHandler(this.menuProgCol_Click);
      // 
      // menuOri
      // 
      this.menuOri.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuOriShow,
            this.menuOriFont,
            this.menuOriCol});
      resources.ApplyResources(this.menuOri, "menuOri");
      this.menuOri.Name = "menuOri";
      // 
      // menuOriShow
      // 
      this.menuOriShow.Checked = true;
      this.menuOriShow.CheckOnClick = true;
      this.menuOriShow.CheckState = System.Windows.Forms.CheckState.Checked;
      this.menuOriShow.Name = "menuOriShow";
      resources.ApplyResources(this.menuOriShow, "menuOriShow");
      this.menuOriShow.Click += new System.EventHandler(this.menuOriShow_Click);
      // 
      // menuOriFont
      // 
      resources.ApplyResources(this.menuOriFont, "menuOriFont");
      this.menuOriFont.Name = "menuOriFont";
      this.menuOriFont.Click += new System.EventHandler(this.menuOriFont_Click);
      // 
      // menuOriCol
      // 
      resources.ApplyResources(this.menuOriCol, "menuOriCol");
      this.menuOriCol.Name = "menuOriCol";
      this.menuOriCol.Click += new System.EventHandler(this.menuOriCol_Click);
      // 
      // menuRuler
      // 
      this.menuRuler.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuRulerShow,
            this.menuRulerCol});
      resources.ApplyResources(this.menuRuler, "menuRuler");
      this.menuRuler.Name = "menuRuler";
      // 
      // menuRulerShow
      // 
      this.menuRulerShow.Checked = true;
      this.menuRulerShow.CheckOnClick = true;
      this.menuRulerShow.CheckState = System.Windows.Forms.CheckState.Checked;
      this.menuRulerShow.Name = "menuRulerShow";
      resources.ApplyResources(this.menuRulerShow, "menuRulerShow");
      this.menuRulerShow.Click += new System.EventHandler(this.menuRulerShow_Click);
      // 
      // menuRulerCol
      // 
      resources.ApplyResources(this.menuRulerCol, "menuRulerCol");
      this.menuRulerCol.Name = "menuRulerCol";
      this.menuRulerCol.Click += new System.EventHandler(this.menuRulerCol_Click);
      // 
      // menuTitle
      // 
      this.menuTitle.Checked = true;
      this.menuTitle.CheckOnClick = true;
      this.menuTitle.CheckState = System.Windows.Forms.CheckState.Checked;
      this.menuTitle.Name = "menuTitle";
      resources.ApplyResources(this.menuTitle, "menuTitle");
      this.menuTitle.Click += new System.EventHandler(this.menuTitle_Click);
      // 
      // menuHeader
      // 
      this.menuHeader.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuHeaderShow,
            this.menuHeaderFont,
            this.menuHeaderColFore,
            this.menuHeaderColBack});
      resources.ApplyResources(this.menuHeader, "menuHeader");
      this.menuHeader.Name = "menuHeader";
      // 
      // menuHeaderShow
      // 
      this.menuHeaderShow.Name = "menuHeaderShow";
      resources.ApplyResources(this.menuHeaderShow, "menuHeaderShow");
      this.menuHeaderShow.Click += new System.EventHandler(this.menuHeaderShow_Click);
      // 
      // menuHeaderFont
      // 
      resources.ApplyResources(this.menuHeaderFont, "menuHeaderFont");
      this.menuHeaderFont.Name = "menuHeaderFont";
      this.menuHeaderFont.Click += new System.EventHandler(this.menuHeaderFont_Click);
      // 
      // menuHeaderColFore
      // 
      resources.ApplyResources(this.menuHeaderColFore, "menuHeaderColFore");
      this.menuHeaderColFore.Name = "menuHeaderColFore";
      this.menuHeaderColFore.Click += new System.EventHandler(this.menuHeaderColor_Click);
      // 
      // menuHeaderColBack
      // 
      resources.ApplyResources(this.menuHeaderColBack, "menuHeaderColBack");
      this.menuHeaderColBack.Name = "menuHeaderColBack";
      this.menuHeaderColBack.Click += new System.EventHandler(this.menuHeaderColBack_Click);
      // 
      // menuSep6
      // 
      this.menuSep6.Name = "menuSep6";
      resources.ApplyResources(this.menuSep6, "menuSep6");
      // 
      // menuCross
      // 
      this.menuCross.Checked = true;
      this.menuCross.CheckOnClick = true;
      this.menuCross.CheckState = System.Windows.Forms.CheckState.Checked;
      this.menuCross.Name = "menuCross";
      resources.ApplyResources(this.menuCross, "menuCross");
      this.menuCross.Click += new System.EventHandler(this.menuCross_Click);
      // 
      // menuLnk
      // 
      this.menuLnk.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuLnkAdd,
            this.menuLnkDelSt,
            this.menuLnkDelSe,
            this.menuLnkDelAll});
      resources.ApplyResources(this.menuLnk, "menuLnk");
      this.menuLnk.Name = "menuLnk";
      // 
      // menuLnkAdd
      // 
      resources.ApplyResources(this.menuLnkAdd, "menuLnkAdd");
      this.menuLnkAdd.Name = "menuLnkAdd";
      this.menuLnkAdd.Click += new System.EventHandler(this.menuLnkAdd_Click);
      // 
      // menuLnkDelSt
      // 
      resources.ApplyResources(this.menuLnkDelSt, "menuLnkDelSt");
      this.menuLnkDelSt.Name = "menuLnkDelSt";
      this.menuLnkDelSt.Click += new System.EventHandler(this.menuLnkDelSt_Click);
      // 
      // menuLnkDelSe
      // 
      resources.ApplyResources(this.menuLnkDelSe, "menuLnkDelSe");
      this.menuLnkDelSe.Name = "menuLnkDelSe";
      this.menuLnkDelSe.Click += new System.EventHandler(this.menuLnkDelSe_Click);
      // 
      // menuLnkDelAll
      // 
      resources.ApplyResources(this.menuLnkDelAll, "menuLnkDelAll");
      this.menuLnkDelAll.Name = "menuLnkDelAll";
      this.menuLnkDelAll.Click += new System.EventHandler(this.menuLnkDelAll_Click);
      // 
      // menuSep2
      // 
      this.menuSep2.Name = "menuSep2";
      resources.ApplyResources(this.menuSep2, "menuSep2");
      // 
      // menuCapture
      // 
      resources.ApplyResources(this.menuCapture, "menuCapture");
      this.menuCapture.Name = "menuCapture";
      this.menuCapture.Click += new System.EventHandler(this.menuCapture_Click);
      // 
      // menuSave
      // 
      this.menuSave.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSaveSliceOrg,
            this.menuSaveSliceShown,
            this.menuSaveColOrg,
            this.menuSaveColShown});
      resources.ApplyResources(this.menuSave, "menuSave");
      this.menuSave.Name = "menuSave";
      // 
      // menuSaveSliceOrg
      // 
      this.menuSaveSliceOrg.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSaveSliceOrgImg,
            this.menuSaveSliceOrgDcm});
      this.menuSaveSliceOrg.Name = "menuSaveSliceOrg";
      resources.ApplyResources(this.menuSaveSliceOrg, "menuSaveSliceOrg");
      // 
      // menuSaveSliceOrgImg
      // 
      resources.ApplyResources(this.menuSaveSliceOrgImg, "menuSaveSliceOrgImg");
      this.menuSaveSliceOrgImg.Name = "menuSaveSliceOrgImg";
      this.menuSaveSliceOrgImg.Click += new System.EventHandler(this.menuSaveImg_Click);
      // 
      // menuSaveSliceOrgDcm
      // 
      resources.ApplyResources(this.menuSaveSliceOrgDcm, "menuSaveSliceOrgDcm");
      this.menuSaveSliceOrgDcm.Name = "menuSaveSliceOrgDcm";
      this.menuSaveSliceOrgDcm.Click += new System.EventHandler(this.menuSaveDcm_Click);
      // 
      // menuSaveSliceShown
      // 
      this.menuSaveSliceShown.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSaveSliceShownImg});
      this.menuSaveSliceShown.Name = "menuSaveSliceShown";
      resources.ApplyResources(this.menuSaveSliceShown, "menuSaveSliceShown");
      // 
      // menuSaveSliceShownImg
      // 
      resources.ApplyResources(this.menuSaveSliceShownImg, "menuSaveSliceShownImg");
      this.menuSaveSliceShownImg.Name = "menuSaveSliceShownImg";
      this.menuSaveSliceShownImg.Click += new System.EventHandler(this.menuSaveImgShown_Click);
      // 
      // menuSaveColOrg
      // 
      this.menuSaveColOrg.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSaveColOrgDcm,
            this.menuSaveColOrgMovie});
      this.menuSaveColOrg.Name = "menuSaveColOrg";
      resources.ApplyResources(this.menuSaveColOrg, "menuSaveColOrg");
      // 
      // menuSaveColOrgDcm
      // 
      resources.ApplyResources(this.menuSaveColOrgDcm, "menuSaveColOrgDcm");
      this.menuSaveColOrgDcm.Name = "menuSaveColOrgDcm";
      this.menuSaveColOrgDcm.Click += new System.EventHandler(this.menuSaveCol_Click);
      // 
      // menuSaveColOrgMovie
      // 
      this.menuSaveColOrgMovie.Image = global::dcm_viewer.Properties.Resources.movieFile16;
      this.menuSaveColOrgMovie.Name = "menuSaveColOrgMovie";
      resources.ApplyResources(this.menuSaveColOrgMovie, "menuSaveColOrgMovie");
      this.menuSaveColOrgMovie.Click += new System.EventHandler(this.menuSaveMovie_Click);
      // 
      // menuSaveColShown
      // 
      this.menuSaveColShown.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSaveColShownImg,
            this.menuSaveColShownMovie});
      this.menuSaveColShown.Name = "menuSaveColShown";
      resources.ApplyResources(this.menuSaveColShown, "menuSaveColShown");
      // 
      // menuSaveColShownImg
      // 
      this.menuSaveColShownImg.Image = global::dcm_viewer.Properties.Resources.imgFiles16;
      this.menuSaveColShownImg.Name = "menuSaveColShownImg";
      resources.ApplyResources(this.menuSaveColShownImg, "menuSaveColShownImg");
      this.menuSaveColShownImg.Click += new System.EventHandler(this.menuSaveColImgShown_Click);
      // 
      // menuSaveColShownMovie
      // 
      this.menuSaveColShownMovie.Image = global::dcm_viewer.Properties.Resources.movieFile16;
      this.menuSaveColShownMovie.Name = "menuSaveColShownMovie";
      resources.ApplyResources(this.menuSaveColShownMovie, "menuSaveColShownMovie");
      this.menuSaveColShownMovie.Click += new System.EventHandler(this.menuSaveMovieShown_Click);
      // 
      // menuSep3
      // 
      this.menuSep3.Name = "menuSep3";
      resources.ApplyResources(this.menuSep3, "menuSep3");
      // 
      // menuCache
      // 
      this.menuCache.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCacheMemoryDcm,
            this.menuCacheMemoryImg,
            this.menuCacheMemoryBmp,
            this.menuCacheSep,
            this.menuCacheFile,
            this.menuCacheDir});
      resources.ApplyResources(this.menuCache, "menuCache");
      this.menuCache.Name = "menuCache";
      // 
      // menuCacheMemoryDcm
      // 
      this.menuCacheMemoryDcm.CheckOnClick = true;
      this.menuCacheMemoryDcm.Name = "menuCacheMemoryDcm";
      resources.ApplyResources(this.menuCacheMemoryDcm, "menuCacheMemoryDcm");
      this.menuCacheMemoryDcm.CheckedChanged += new System.EventHandler(this.menuCacheMemoryDcm_CheckedChanged);
      // 
      // menuCacheMemoryImg
      // 
      this.menuCacheMemoryImg.CheckOnClick = true;
      this.menuCacheMemoryImg.Name = "menuCacheMemoryImg";
      resources.ApplyResources(this.menuCacheMemoryImg, "menuCacheMemoryImg");
      this.menuCacheMemoryImg.CheckedChanged += new System.EventHandler(this.menuCacheMemoryImg_CheckedChanged);
      // 
      // menuCacheMemoryBmp
      // 
      this.menuCacheMemoryBmp.CheckOnClick = true;
      this.menuCacheMemoryBmp.Name = "menuCacheMemoryBmp";
      resources.ApplyResources(this.menuCacheMemoryBmp, "menuCacheMemoryBmp");
      // 
      // menuCacheSep
      // 
      this.menuCacheSep.Name = "menuCacheSep";
      resources.ApplyResources(this.menuCacheSep, "menuCacheSep");
      // 
      // menuCacheFile
      // 
      this.menuCacheFile.CheckOnClick = true;
      this.menuCacheFile.Name = "menuCacheFile";
      resources.ApplyResources(this.menuCacheFile, "menuCacheFile");
      this.menuCacheFile.CheckedChanged += new System.EventHandler(this.menuCacheFile_CheckedChanged);
      // 
      // menuCacheDir
      // 
      resources.ApplyResources(this.menuCacheDir, "menuCacheDir");
      this.menuCacheDir.Name = "menuCacheDir";
      this.menuCacheDir.Click += new System.EventHandler(this.menuCacheDir_Click);
      // 
      // menuDetail
      // 
      this.menuDetail.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuPfmc,
            this.menuMouseSens,
            this.menuIpUp,
            this.menuIpDn,
            this.menuNoDrop});
      this.menuDetail.Name = "menuDetail";
      resources.ApplyResources(this.menuDetail, "menuDetail");
      this.menuDetail.DropDownOpening += new System.EventHandler(this.menuDetail_DropDownOpening);
      // 
      // menuPfmc
      // 
      resources.ApplyResources(this.menuPfmc, "menuPfmc");
      this.menuPfmc.Name = "menuPfmc";
      this.menuPfmc.Click += new System.EventHandler(this.menuPfmc_Click);
      // 
      // menuMouseSens
      // 
      resources.ApplyResources(this.menuMouseSens, "menuMouseSens");
      this.menuMouseSens.Name = "menuMouseSens";
      this.menuMouseSens.Click += new System.EventHandler(this.menuMouseSens_Click);
      // 
      // menuIpUp
      // 
      this.menuIpUp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuIpUpLq,
            this.menuIpUpHq,
            this.menuIpUpBl,
            this.menuIpUpBc,
            this.menuIpUpNn,
            this.menuIpUpHbl,
            this.menuIpUpHbc});
      this.menuIpUp.Image = global::dcm_viewer.Properties.Resources.interpolate16;
      this.menuIpUp.Name = "menuIpUp";
      resources.ApplyResources(this.menuIpUp, "menuIpUp");
      this.menuIpUp.DropDownOpening += new System.EventHandler(this.menuIpUp_DropDownOpening);
      // 
      // menuIpUpLq
      // 
      this.menuIpUpLq.Name = "menuIpUpLq";
      resources.ApplyResources(this.menuIpUpLq, "menuIpUpLq");
      this.menuIpUpLq.Click += new System.EventHandler(this.menuIpUpLq_Click);
      // 
      // menuIpUpHq
      // 
      this.menuIpUpHq.Name = "menuIpUpHq";
      resources.ApplyResources(this.menuIpUpHq, "menuIpUpHq");
      this.menuIpUpHq.Click += new System.EventHandler(this.menuIpUpHq_Click);
      // 
      // menuIpUpBl
      // 
      this.menuIpUpBl.Name = "menuIpUpBl";
      resources.ApplyResources(this.menuIpUpBl, "menuIpUpBl");
      this.menuIpUpBl.Click += new System.EventHandler(this.menuIpUpBl_Click);
      // 
      // menuIpUpBc
      // 
      this.menuIpUpBc.Name = "menuIpUpBc";
      resources.ApplyResources(this.menuIpUpBc, "menuIpUpBc");
      this.menuIpUpBc.Click += new System.EventHandler(this.menuIpUpBc_Click);
      // 
      // menuIpUpNn
      // 
      this.menuIpUpNn.Name = "menuIpUpNn";
      resources.ApplyResources(this.menuIpUpNn, "menuIpUpNn");
      this.menuIpUpNn.Click += new System.EventHandler(this.menuIpUpNn_Click);
      // 
      // menuIpUpHbl
      // 
      this.menuIpUpHbl.Name = "menuIpUpHbl";
      resources.ApplyResources(this.menuIpUpHbl, "menuIpUpHbl");
      this.menuIpUpHbl.Click += new System.EventHandler(this.menuIpUpHbl_Click);
      // 
      // menuIpUpHbc
      // 
      this.menuIpUpHbc.Name = "menuIpUpHbc";
      resources.ApplyResources(this.menuIpUpHbc, "menuIpUpHbc");
      this.menuIpUpHbc.Click += new System.EventHandler(this.menuIpUpHbc_Click);
      // 
      // menuIpDn
      // 
      this.menuIpDn.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuIpDnLq,
            this.menuIpDnHq,
            this.menuIpDnBl,
            this.menuIpDnBc,
            this.menuIpDnNn,
            this.menuIpDnHbl,
            this.menuIpDnHbc});
      this.menuIpDn.Image = global::dcm_viewer.Properties.Resources.interpolate16;
      this.menuIpDn.Name = "menuIpDn";
      resources.ApplyResources(this.menuIpDn, "menuIpDn");
      this.menuIpDn.DropDownOpening += new System.EventHandler(this.menuIpDn_DropDownOpening);
      // 
      // menuIpDnLq
      // 
      this.menuIpDnLq.Name = "menuIpDnLq";
      resources.ApplyResources(this.menuIpDnLq, "menuIpDnLq");
      this.menuIpDnLq.Click += new System.EventHandler(this.menuIpDnLq_Click);
      // 
      // menuIpDnHq
      // 
      this.menuIpDnHq.Name = "menuIpDnHq";
      resources.ApplyResources(this.menuIpDnHq, "menuIpDnHq");
      this.menuIpDnHq.Click += new System.EventHandler(this.menuIpDnHq_Click);
      // 
      // menuIpDnBl
      // 
      this.menuIpDnBl.Name = "menuIpDnBl";
      resources.ApplyResources(this.menuIpDnBl, "menuIpDnBl");
      this.menuIpDnBl.Click += new System.EventHandler(this.menuIpDnBl_Click);
      // 
      // menuIpDnBc
      // 
      this.menuIpDnBc.Name = "menuIpDnBc";
      resources.ApplyResources(this.menuIpDnBc, "menuIpDnBc");
      this.menuIpDnBc.Click += new System.EventHandler(this.menuIpDnBc_Click);
      // 
      // menuIpDnNn
      // 
      this.menuIpDnNn.Name = "menuIpDnNn";
      resources.ApplyResources(this.menuIpDnNn, "menuIpDnNn");
      this.menuIpDnNn.Click += new System.EventHandler(this.menuIpDnNn_Click);
      // 
      // menuIpDnHbl
      // 
      this.menuIpDnHbl.Name = "menuIpDnHbl";
      resources.ApplyResources(this.menuIpDnHbl, "menuIpDnHbl");
      this.menuIpDnHbl.Click += new System.EventHandler(this.menuIpDnHbl_Click);
      // 
      // menuIpDnHbc
      // 
      this.menuIpDnHbc.Name = "menuIpDnHbc";
      resources.ApplyResources(this.menuIpDnHbc, "menuIpDnHbc");
      this.menuIpDnHbc.Click += new System.EventHandler(this.menuIpDnHbc_Click);
      // 
      // menuNoDrop
      // 
      this.menuNoDrop.CheckOnClick = true;
      this.menuNoDrop.Name = "menuNoDrop";
      resources.ApplyResources(this.menuNoDrop, "menuNoDrop");
      this.menuNoDrop.Click += new System.EventHandler(this.menuNoDrop_Click);
      // 
      // toolStripSeparator15
      // 
      this.toolStripSeparator15.Name = "toolStripSeparator15";
      resources.ApplyResources(this.toolStripSeparator15, "toolStripSeparator15");
      // 
      // menuGuide
      // 
      resources.ApplyResources(this.menuGuide, "menuGuide");
      this.menuGuide.Name = "menuGuide";
      this.menuGuide.Click += new System.EventHandler(this.menuGuide_Click);
      // 
      // pbox
      // 
      this.pbox.BackColor = System.Drawing.Color.Black;
      resources.ApplyResources(this.pbox, "pbox");
      this.pbox.Name = "pbox";
      this.pbox.TabStop = false;
      this.pbox.Paint += new System.Windows.Forms.PaintEventHandler(this.pbox_Paint);
      this.pbox.DoubleClick += new System.EventHandler(this.pbox_DoubleClick);
      this.pbox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbox_MouseDown);
      this.pbox.MouseEnter += new System.EventHandler(this.pbox_MouseEnter);
      this.pbox.MouseLeave += new System.EventHandler(this.pbox_MouseLeave);
      this.pbox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbox_MouseMove);
      this.pbox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pbox_MouseUp);
      this.pbox.Resize += new System.EventHandler(this.pbox_Resize);
      // 
      // lblMain
      // 
      resources.ApplyResources(this.lblMain, "lblMain");
      this.lblMain.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
      this.lblMain.Name = "lblMain";
      this.lblMain.MouseEnter += new System.EventHandler(this.lblMain_MouseEnter);
      // 
      // pboxIcon
      // 
      this.pboxIcon.Image = global::dcm_viewer.Properties.Resources.red16;
      resources.ApplyResources(this.pboxIcon, "pboxIcon");
      this.pboxIcon.Name = "pboxIcon";
      this.pboxIcon.TabStop = false;
      // 
      // pboxMin
      // 
      this.pboxMin.Image = global::dcm_viewer.Properties.Resources.minBox;
      resources.ApplyResources(this.pboxMin, "pboxMin");
      this.pboxMin.Name = "pboxMin";
      this.pboxMin.TabStop = false;
      this.pboxMin.Click += new System.EventHandler(this.btnMin_Click);
      this.pboxMin.MouseEnter += new System.EventHandler(this.pboxMin_MouseEnter);
      this.pboxMin.MouseLeave += new System.EventHandler(this.pboxMin_MouseLeave);
      // 
      // pboxMax
      // 
      this.pboxMax.Image = global::dcm_viewer.Properties.Resources.maxBox;
      resources.ApplyResources(this.pboxMax, "pboxMax");
      this.pboxMax.Name = "pboxMax";
      this.pboxMax.TabStop = false;
      this.pboxMax.Click += new System.EventHandler(this.btnMax_Click);
      this.pboxMax.MouseEnter += new System.EventHandler(this.pboxMax_MouseEnter);
      this.pboxMax.MouseLeave += new System.EventHandler(this.pboxMax_MouseLeave);
      // 
      // pboxClose
      // 
      this.pboxClose.Image = global::dcm_viewer.Properties.Resources.closeBox;
      resources.ApplyResources(this.pboxClose, "pboxClose");
      this.pboxClose.Name = "pboxClose";
      this.pboxClose.TabStop = false;
      this.pboxClose.Click += new System.EventHandler(this.btnClose_Click);
      this.pboxClose.MouseEnter += new System.EventHandler(this.pboxClose_MouseEnter);
      this.pboxClose.MouseLeave += new System.EventHandler(this.pboxClose_MouseLeave);
      // 
      // $this
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.Controls.Add(this.pbox);
      this.Controls.Add(this.pboxClose);
      this.Controls.Add(this.pboxMax);
      this.Controls.Add(this.pboxMin);
      this.Controls.Add(this.pboxIcon);
      this.Controls.Add(this.lblMain);
      this.KeyPreview = true;
      this.Name = "FormView";
      this.Activated += new System.EventHandler(this.FormView_Activated);
      this.Deactivate += new System.EventHandler(this.FormView_Deactivate);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormView_FormClosing);
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormView_FormClosed);
      this.Load += new System.EventHandler(this.FormView_Load);
      this.Shown += new System.EventHandler(this.FormView_Shown);
      this.ResizeBegin += new System.EventHandler(this.FormView_ResizeBegin);
      this.ResizeEnd += new System.EventHandler(this.FormView_ResizeEnd);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormView_KeyDown);
      this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FormView_KeyUp);
      this.MouseLeave += new System.EventHandler(this.FormView_MouseLeave);
      this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormView_MouseMove);
      this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.FormView_MouseWheel);
      this.Move += new System.EventHandler(this.FormView_Move);
      this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.FormView_PreviewKeyDown);
      this.Resize += new System.EventHandler(this.FormView_Resize);
      this.conMenuView.ResumeLayout(false);
      this.conMenuInf.ResumeLayout(false);
      this.conMenuDraw.ResumeLayout(false);
      this.conMenuFu.ResumeLayout(false);
      this.conMenuProg.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pbox)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pboxIcon)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pboxMin)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pboxMax)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pboxClose)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }
}
