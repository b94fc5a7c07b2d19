/*
 * Collects save settings in a modal dialog: the output folder, an optional file-name pattern,
 * image export with WL/WW, spin, mirror and invert choices, and the DICOM edit options. The caller
 * fills the editable controls and the read-only Org text boxes through the property setters, shows
 * the dialog, then reads the getters. Before any close other than Cancel, FormSaveDcm_FormClosing
 * checks the folder and parses the pattern into m_lstPCmd. btnCan_Click marks a Cancel through
 * m_isCancel. Checkbox handlers and updateEnable keep dependent fields enabled to match their
 * boxes, and the SC and SUV handlers keep those two boxes exclusive.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Security.AccessControl;
using System.Windows.Forms;
using dcm_lib;
using FileSysPrinerix;
using misc;
using path_scr;

namespace dcm_viewer
{
  /// <summary>
  /// Dialog that collects the output folder, file-name pattern, image conversion and DICOM edit
  /// options for saving. The caller reads the results through the properties below.
  /// </summary>
  public class FormSaveDcm : Form
  {
    /// <summary>
    /// Filled by PathCmd.analizePathCmd from txtBFilename on each close attempt that passes the
    /// folder checks. Callers read it through lstPCmd.
    /// </summary>
    private List<PathCmd> m_lstPCmd;
    /// <summary>
    /// True only after btnCan_Click. While it is set, FormSaveDcm_FormClosing returns at once.
    /// </summary>
    private bool m_isCancel;

    private IContainer components;
    private NumericUpDown numSeAdd;
    private Label lblSeNo;
    private CheckBox chkBStId;
    private NumericUpDown numStId;
    private CheckBox chkBStUid;
    private TextBox txtBSeOrg;
    private TextBox txtBStIdOrg;
    private TextBox txtBStUidOrg;
    private CheckBox chkBAnony;
    private CheckBox chkBPrivate;
    private CheckBox chkBPatName;
    private TextBox txtBPatName;
    private TextBox txtBPatNameOrg;
    private CheckBox chkBPatId;
    private TextBox txtBPatIdOrg;
    private TextBox txtBPatId;
    private Button btnOk;
    private Button btnCan;
    private Label lblDir;
    private TextBox txtBDir;
    private Button btnDirRef;
    private Button btnDirOpen;
    private CheckBox chkBOpenAfter;
    private CheckBox chkBChFilename;
    private TextBox txtBFilename;
    private TextBox txtBFilenameOrg;
    private LinkLabel linkSyntaxFilename;
    private CheckBox chkBIgnoreErr;
    private Label label1;
    private NumericUpDown numConvWw;
    private NumericUpDown numConvWl;
    private CheckBox chkBConvWlww;
    private ComboBox cmBConvImg;
    private CheckBox chkBToImg;
    private Label label27;
    private Label label28;
    private ComboBox cmbSpin;
    private Label label2;
    private CheckBox chkBMirror;
    private CheckBox chkBInv;
    private Label label3;
    private ComboBox cmBFmtDcm;
    private CheckBox chkBConvFmtDcm;
    private CheckBox chkBSC;
    private CheckBox chkBSuv;

    public FormSaveDcm()
    {
      InitializeComponent();
      // btnCan_Click closes the dialog: a DialogResult on the button (CancelButton gives it one)
      // closes it before Click under Mono, and the checks in FormClosing would run on Cancel.
      btnCan.DialogResult = DialogResult.None;

      // The designer's resource items are replaced with FmtDcm.arW in the same order, so combo
      // index i matches arW[i] in the fmtDcm property. arW must not be empty, or setting
      // SelectedIndex to 0 throws.
      cmBFmtDcm.Items.Clear();
      foreach( FmtDcm w in FmtDcm.arW ) {
        cmBFmtDcm.Items.Add( w.strExpW );
      }
      cmBFmtDcm.SelectedIndex = 0;
    }


    /// <summary>
    /// The text comes back exactly as typed, with no trimming. Only FormSaveDcm_FormClosing checks
    /// it.
    /// </summary>
    public string strDir {
      get {
        return txtBDir.Text;
      }
      set {
        txtBDir.Text = value;
      }
    }


    public bool isOpenAfter {
      get {
        return chkBOpenAfter.Checked;
      }
      set {
        chkBOpenAfter.Checked = value;
      }
    }


    public bool isIgnoreErr {
      get {
        return chkBIgnoreErr.Checked;
      }
      set {
        chkBIgnoreErr.Checked = value;
      }
    }


    public bool isChFilename {
      get {
        return chkBChFilename.Checked;
      }
      set {
        chkBChFilename.Checked = value;
      }
    }


    /// <summary>
    /// Returned whether or not chkBChFilename is checked, so callers must test isChFilename
    /// themselves.
    /// </summary>
    public string strFilename {
      get {
        return txtBFilename.Text;
      }
      set {
        txtBFilename.Text = value;
      }
    }


    public string strFilenameOrg {
      get {
        return txtBFilenameOrg.Text;
      }
      set {
        txtBFilenameOrg.Text = value;
      }
    }


    /// <summary>
    /// After a close rejected for its pattern, this holds the list built in that attempt. Read it
    /// only when ShowDialog returned OK.
    /// </summary>
    public List<PathCmd> lstPCmd {
      get { return m_lstPCmd; }
    }


    public bool isToImg {
      get {
        return chkBToImg.Checked;
      }
      set {
        chkBToImg.Checked = value;
      }
    }


    /// <summary>
    /// Example: setting ImageFormat.Png selects index 2, and the getter maps index 2 back to Png.
    /// The same round trip holds for each listed format.
    /// </summary>
    public ImageFormat fmt {
      get {
        // The indices must follow the order of the cmBConvImg.Items resources. Index 0, no
        // selection (-1) and any unknown index all give Bmp.
        switch( cmBConvImg.SelectedIndex ) {
        case 1:
          return ImageFormat.Jpeg;
        case 2:
          return ImageFormat.Png;
        case 3:
          return ImageFormat.Tiff;
        case 4:
          return ImageFormat.MemoryBmp;
        case 5:
          return ImageFormat.Gif;
        case 6:
          return ImageFormat.Exif;
        case 7:
          return ImageFormat.Wmf;
        case 8:
          return ImageFormat.Emf;
        case 9:
          return ImageFormat.Icon;
        case 0:
        default:
          return ImageFormat.Bmp;
        }
      }

      // Any format not listed, null included, selects index 0 (Bmp).
      set {
        if( value == ImageFormat.Jpeg ) {
          cmBConvImg.SelectedIndex = 1;
        } else if( value == ImageFormat.Png ) {
          cmBConvImg.SelectedIndex = 2;
        } else if( value == ImageFormat.Tiff ) {
          cmBConvImg.SelectedIndex = 3;
        } else if( value == ImageFormat.MemoryBmp ) {
          cmBConvImg.SelectedIndex = 4;
        } else if( value == ImageFormat.Gif ) {
          cmBConvImg.SelectedIndex = 5;
        } else if( value == ImageFormat.Exif ) {
          cmBConvImg.SelectedIndex = 6;
        } else if( value == ImageFormat.Wmf ) {
          cmBConvImg.SelectedIndex = 7;
        } else if( value == ImageFormat.Emf ) {
          cmBConvImg.SelectedIndex = 8;
        } else if( value == ImageFormat.Icon ) {
          cmBConvImg.SelectedIndex = 9;
        } else {
          cmBConvImg.SelectedIndex = 0;
        }
      }
    }


    public bool isWlww {
      get {
        return chkBConvWlww.Checked;
      }
      set {
        chkBConvWlww.Checked = value;
      }
    }


    public double dWl {
      get {
        return (double)numConvWl.Value;
      }
      set {
        // NumericUpDown.Value throws outside Minimum..Maximum, so the value is passed through
        // Share.withinMaxMin with the control's own limits first. The limits here are ±99999, with
        // 128 as the designer default.
        numConvWl.Value = Share.withinMaxMin( (decimal)value, numConvWl.Maximum, numConvWl.Minimum );
      }
    }


    public double dWw {
      get {
        return (double)numConvWw.Value;
      }
      set {
        numConvWw.Value = Share.withinMaxMin( (decimal)value, numConvWw.Maximum, numConvWw.Minimum );
      }
    }


    /// <summary>
    /// Returns -1 while nothing is selected. The setter, by contrast, never leaves the list without
    /// a selection.
    /// </summary>
    public int iSpin {
      get {
        return cmbSpin.SelectedIndex;
      }
      set {
        // cmbSpin holds four entries. Any index outside 0..3 falls back to 0.
        if( 0 <= value && value < cmbSpin.Items.Count ) {
          cmbSpin.SelectedIndex = value;
        } else {
          cmbSpin.SelectedIndex = 0;
        }
      }
    }


    public bool isMirror {
      get {
        return chkBMirror.Checked;
      }
      set {
        chkBMirror.Checked = value;
      }
    }


    public bool isInv {
      get {
        return chkBInv.Checked;
      }
      set {
        chkBInv.Checked = value;
      }
    }

    public bool isSc {
      get {
        return chkBSC.Checked;
      }
      set {
        // Checking this box fires chkBSC_CheckedChanged, which clears chkBSuv. If a caller sets
        // isSc and isSuv both true, only the one set last stays checked.
        chkBSC.Checked = value;
      }
    }

    /// <summary>
    /// Write-only. It enables or disables the SUV option without changing its checked state.
    /// </summary>
    public bool isSuvOk {
      set {
        chkBSuv.Enabled = value;
      }
    }

    public bool isSuv {
      get {
        return chkBSuv.Checked;
      }
      set {
        chkBSuv.Checked = value;
      }
    }

    /// <summary>
    /// DCM の形式を変換するかどうか
    /// </summary>
    public bool isConvFmt {
      get {
        return chkBConvFmtDcm.Checked;
      }
      set {
        chkBConvFmtDcm.Checked = value;
      }
    }

    /// <summary>
    /// どの形式に変換するか
    /// </summary>
    public FmtDcm fmtDcm {
      // Relies on the combo items matching FmtDcm.arW one to one. Returns null when nothing is
      // selected.
      get {
        if( cmBFmtDcm.SelectedIndex < 0 ) return null;
        if( cmBFmtDcm.Items.Count <= cmBFmtDcm.SelectedIndex ) return null;
        return FmtDcm.arW[cmBFmtDcm.SelectedIndex];
      }
      // Null selects the first entry. A value not found in arW leaves the current selection
      // unchanged.
      set {
        if( value == null ) {
          cmBFmtDcm.SelectedIndex = 0;
          return;
        }
        // The loop bound is the item count but the lookup goes into arW. That holds only because
        // the constructor loads one item per arW entry.
        for( int i = 0; i < cmBFmtDcm.Items.Count; ++i ) {
          if( FmtDcm.arW[i] == value ) {
            cmBFmtDcm.SelectedIndex = i;
            return;
          }
        }
      }
    }


    public int iSeAdd {
      get {
        return (int)numSeAdd.Value;
      }
      set {
        // An out-of-range count is clamped to the control's limits instead of making NumericUpDown
        // throw.
        numSeAdd.Value = Share.withinMaxMin( (decimal)value, numSeAdd.Maximum, numSeAdd.Minimum );
      }
    }


    /// <summary>
    /// Nothing in the dialog reads txtBSeOrg back. The same is true of the other write-only Org
    /// setters, so those boxes only show values beside the editable fields.
    /// </summary>
    public int iSeNumOrg {
      set {
        txtBSeOrg.Text = value.ToString();
      }
    }


    public bool isChStId {
      get {
        return chkBStId.Checked;
      }
      set {
        chkBStId.Checked = value;
      }
    }


    public int iStId {
      get {
        return (int)numStId.Value;
      }
      set {
        numStId.Value = Share.withinMaxMin( (decimal)value, numStId.Maximum, numStId.Minimum );
      }
    }


    public int iStIdOrg {
      set {
        txtBStIdOrg.Text = value.ToString();
      }
    }


    public bool isChStUid {
      get {
        return chkBStUid.Checked;
      }
      set {
        chkBStUid.Checked = value;
      }
    }


    public string strStUidOrg {
      set {
        txtBStUidOrg.Text = value;
      }
    }


    public bool isChPtName {
      get {
        return chkBPatName.Checked;
      }
      set {
        chkBPatName.Checked = value;
      }
    }


    public string strPtName {
      get {
        return txtBPatName.Text;
      }
      set {
        txtBPatName.Text = value;
      }
    }

    public string strPtNameOrg {
      set {
        txtBPatNameOrg.Text = value;
      }
    }

    public bool isChPtId {
      get {
        return chkBPatId.Checked;
      }
      set {
        chkBPatId.Checked = value;
      }
    }


    public string strPtId {
      get {
        return txtBPatId.Text;
      }
      set {
        txtBPatId.Text = value;
      }
    }


    public string strPtIdOrg {
      set {
        txtBPatIdOrg.Text = value;
      }
    }


    public bool isAnony {
      get {
        return chkBAnony.Checked;
      }
      set {
        chkBAnony.Checked = value;
      }
    }


    public bool isPrivate {
      get {
        return chkBPrivate.Checked;
      }
      set {
        chkBPrivate.Checked = value;
      }
    }


    /// <summary>
    /// Resets the flag so a reused dialog validates again after an earlier Cancel.
    /// </summary>
    private void FormSaveDcm_Load( object sender, EventArgs e )
    {
      m_isCancel = false;
    }


    /// <summary>
    /// Only the Cancel button sets m_isCancel, so closing any other way, including the title bar,
    /// runs the checks below. Setting e.Cancel keeps the dialog open with focus on the field at
    /// fault.
    /// </summary>
    private void FormSaveDcm_FormClosing( object sender, FormClosingEventArgs e )
    {
      if( m_isCancel ) {
        return;
      }

      string strDir;

      strDir = txtBDir.Text;
      // Only an empty string is caught here. Whitespace goes on to the existence check.
      if( strDir.Length < 1 ) {
        MessageBox.Show( this, FormSaveDcm_str.FormSaveDcm_FormClosing_ODirNotInput, FormMdi_str._VIEWER_NAME );
        txtBDir.Focus();
        e.Cancel = true;
        return;
      }
      // The folder text is tested as given. On failure the message adds the folder through the
      // _DIR format, so the user sees which path was rejected.
      if( !MyPath.existDirOrUncComputer( strDir ) ) {
        MessageBox.Show( this, FormSaveDcm_str.FormSaveDcm_FormClosing_ODirNotExist + "\n" + string.Format( FormMdi_str._DIR, strDir ), FormMdi_str._VIEWER_NAME );
        txtBDir.Focus();
        e.Cancel = true;
        return;
      }

      // The command list is rebuilt on every close attempt, so lstPCmd stays null until a close
      // gets past both folder checks.
      m_lstPCmd = new List<PathCmd>();
      // A non-null return is the error text, shown before the dialog stays open; null means the
      // pattern parsed. The field is parsed even when chkBChFilename is unchecked and txtBFilename
      // is disabled.
      string strErrW = PathCmd.analizePathCmd( m_lstPCmd, txtBFilename.Text );
      if( strErrW != null ) {
        MessageBox.Show( this, strErrW, FormMdi_str._VIEWER_NAME );
        txtBFilename.Focus();
        e.Cancel = true;
      }
    }


    private void btnDirRef_Click( object sender, EventArgs e )
    {
      try {
        FolderBrowserDialog dlg = new FolderBrowserDialog();

        dlg.Description  = FormSaveDcm_str.btnDirRef_Click_Desc;
        dlg.SelectedPath = MyPath.strPathDirExistUp( txtBDir.Text, false );
        if( DialogResult.OK != dlg.ShowDialog( this ) ) {
          dlg.Dispose();
          return;
        }
        // Reached only on OK, so a cancelled browse leaves txtBDir as the user typed it.
        txtBDir.Text = dlg.SelectedPath;
      } catch( Exception err ) {
        Share.errMsgBox( this, err );
      }
    }


    private void btnDirOpen_Click( object sender, EventArgs e )
    {
      try {
        // Starting a folder path opens it in the shell. An empty or missing path raises an
        // exception, which is shown through Share.errMsgBox instead of escaping the handler.
        Process.Start( txtBDir.Text );
      } catch( Exception err ) {
        Share.errMsgBox( this, err );
      }
    }


    private void chkBChFilename_CheckedChanged( object sender, EventArgs e )
    {
      try {
        // Focus moves to the field just enabled so the user can type straight away.
        txtBFilename.Enabled = chkBChFilename.Checked;
        // chkBStId_CheckedChanged, chkBPatName_CheckedChanged and chkBPatId_CheckedChanged follow
        // the same enable-then-focus steps. These handlers weigh only their own checkbox, while
        // updateEnable also weighs image output.
        if( txtBFilename.Enabled ) {
          txtBFilename.Focus();
        }
      } catch( Exception err ) {
        Share.errMsgBox( this, err );
      }
    }


    private void linkSyntaxFilename_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
    {
      try {
        // A failure to start PathCmd.strManual is reported in a message box, as in
        // btnDirOpen_Click.
        Process.Start( PathCmd.strManual );
      } catch( Exception err ) {
        Share.errMsgBox( this, err );
      }
    }


    private void chkBStId_CheckedChanged( object sender, EventArgs e )
    {
      try {
        numStId.Enabled = chkBStId.Checked;
        if( numStId.Enabled ) {
          numStId.Focus();
        }
      } catch( Exception err ) {
        Share.errMsgBox( this, err );
      }
    }


    private void chkBPatName_CheckedChanged( object sender, EventArgs e )
    {
      try {
        txtBPatName.Enabled = chkBPatName.Checked;
        if( txtBPatName.Enabled ) {
          txtBPatName.Focus();
        }
      } catch( Exception err ) {
        Share.errMsgBox( this, err );
      }
    }


    private void chkBPatId_CheckedChanged( object sender, EventArgs e )
    {
      try {
        txtBPatId.Enabled = chkBPatId.Checked;
        if( txtBPatId.Enabled ) {
          txtBPatId.Focus();
        }
      } catch( Exception err ) {
        Share.errMsgBox( this, err );
      }
    }


    /// <summary>
    /// The button's DialogResult closes the form, and all checks run in FormSaveDcm_FormClosing.
    /// </summary>
    private void btnOk_Click( object sender, EventArgs e )
    {
    }


    /// <summary>
    /// Sets the flag before it closes the dialog, so FormClosing skips its checks.
    /// </summary>
    private void btnCan_Click( object sender, EventArgs e )
    {
      m_isCancel = true;
      DialogResult = DialogResult.Cancel;
    }


    /// <summary>
    /// Image output excludes every DICOM-editing option. Each edit field is enabled only when image
    /// output is off and its own checkbox is checked.
    /// </summary>
    private void updateEnable()
    {
      bool isImg = chkBToImg.Checked;
      bool isWlww = chkBConvWlww.Checked;

      cmBConvImg.Enabled = isImg;
      // The window fields follow only chkBConvWlww, not image output. Either way, the WL and WW
      // numbers stay editable whenever that box is checked.
      numConvWl.Enabled = isWlww;
      numConvWw.Enabled = isWlww;

      // chkBSuv is not touched here; only the isSuvOk setter changes its Enabled state. So image
      // output disables SC but can leave SUV available.
      chkBSC.Enabled = !isImg;
      chkBConvFmtDcm.Enabled = !isImg;
      cmBFmtDcm.Enabled = !isImg && chkBConvFmtDcm.Checked;

      // numSeAdd has no checkbox of its own, so it follows image output alone.
      numSeAdd.Enabled = !isImg;

      chkBPatName.Enabled = !isImg;
      txtBPatName.Enabled = !isImg && chkBPatName.Checked;

      chkBStId.Enabled = !isImg;
      numStId.Enabled = !isImg && chkBStId.Checked;

      chkBPatId.Enabled = !isImg;
      txtBPatId.Enabled = !isImg && chkBPatId.Checked;

      chkBStUid.Enabled = !isImg;
      chkBAnony.Enabled = !isImg;
      chkBPrivate.Enabled = !isImg;
    }


    private void chkBToImg_CheckedChanged( object sender, EventArgs e )
    {
      // updateEnable recomputes every dependent control, so the three handlers hold no logic of
      // their own. It runs only when a checked state actually changes, so setting a property to
      // its current value does not refresh enablement.
      updateEnable();
    }


    private void chkBConvWlww_CheckedChanged( object sender, EventArgs e )
    {
      updateEnable();
    }


    private void chkBConvFmtDcm_CheckedChanged( object sender, EventArgs e )
    {
      updateEnable();
    }


    /// <summary>
    /// SC and SUV are mutually exclusive. Clearing the other box fires its handler with Checked
    /// false, so the two handlers do not bounce.
    /// </summary>
    private void chkBSC_CheckedChanged( object sender, EventArgs e )
    {
      if( chkBSC.Checked ) {
        chkBSuv.Checked = false;
      }
    }


    private void chkBSuv_CheckedChanged( object sender, EventArgs e )
    {
      if( chkBSuv.Checked ) {
        chkBSC.Checked = false;
      }
    }


    protected override void Dispose( bool disposing )
    {
      // components is released only on an explicit Dispose, not during finalization, because
      // base.Dispose receives the same flag.
      if( disposing && components != null ) {
        components.Dispose();
      }
      base.Dispose( disposing );
    }


    /// <summary>
    /// Builds every control and applies text, layout and other settings from the form's resources.
    /// The item lists of cmBConvImg and cmbSpin set the indices that fmt and iSpin map, while the
    /// constructor replaces the three cmBFmtDcm resource items. btnCan gets DialogResult.Cancel
    /// here, which the constructor then clears. FormClosing and Load are attached here, so the
    /// validation and the flag reset only run for instances built through this method.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager( typeof( FormSaveDcm ) );
      numSeAdd = new NumericUpDown();
      lblSeNo = new Label();
      chkBStId = new CheckBox();
      numStId = new NumericUpDown();
      chkBStUid = new CheckBox();
      txtBSeOrg = new TextBox();
      txtBStIdOrg = new TextBox();
      txtBStUidOrg = new TextBox();
      chkBAnony = new CheckBox();
      chkBPrivate = new CheckBox();
      chkBPatName = new CheckBox();
      txtBPatName = new TextBox();
      txtBPatNameOrg = new TextBox();
      chkBPatId = new CheckBox();
      txtBPatIdOrg = new TextBox();
      txtBPatId = new TextBox();
      btnOk = new Button();
      btnCan = new Button();
      lblDir = new Label();
      txtBDir = new TextBox();
      btnDirRef = new Button();
      btnDirOpen = new Button();
      chkBOpenAfter = new CheckBox();
      chkBChFilename = new CheckBox();
      txtBFilename = new TextBox();
      txtBFilenameOrg = new TextBox();
      linkSyntaxFilename = new LinkLabel();
      chkBIgnoreErr = new CheckBox();
      label1 = new Label();
      numConvWw = new NumericUpDown();
      numConvWl = new NumericUpDown();
      chkBConvWlww = new CheckBox();
      cmBConvImg = new ComboBox();
      chkBToImg = new CheckBox();
      label27 = new Label();
      label28 = new Label();
      cmbSpin = new ComboBox();
      label2 = new Label();
      chkBMirror = new CheckBox();
      chkBInv = new CheckBox();
      label3 = new Label();
      cmBFmtDcm = new ComboBox();
      chkBConvFmtDcm = new CheckBox();
      chkBSC = new CheckBox();
      chkBSuv = new CheckBox();
      ((ISupportInitialize)numSeAdd).BeginInit();
      ((ISupportInitialize)numStId).BeginInit();
      ((ISupportInitialize)numConvWw).BeginInit();
      ((ISupportInitialize)numConvWl).BeginInit();
      SuspendLayout();

      // numSeAdd
      resources.ApplyResources( numSeAdd, "numSeAdd" );
      numSeAdd.Maximum = new decimal( new int[] { 1410065407, 2, 0, 0 } );
      numSeAdd.Minimum = new decimal( new int[] { 1410065407, 2, 0, int.MinValue } );
      numSeAdd.Name = "numSeAdd";

      // lblSeNo
      resources.ApplyResources( lblSeNo, "lblSeNo" );
      lblSeNo.Name = "lblSeNo";

      // chkBStId
      resources.ApplyResources( chkBStId, "chkBStId" );
      chkBStId.Name = "chkBStId";
      chkBStId.UseVisualStyleBackColor = true;
      chkBStId.CheckedChanged += new EventHandler( chkBStId_CheckedChanged );

      // numStId
      resources.ApplyResources( numStId, "numStId" );
      numStId.Maximum = new decimal( new int[] { 1410065407, 2, 0, 0 } );
      numStId.Minimum = new decimal( new int[] { 1410065407, 2, 0, int.MinValue } );
      numStId.Name = "numStId";

      // chkBStUid
      resources.ApplyResources( chkBStUid, "chkBStUid" );
      chkBStUid.Name = "chkBStUid";
      chkBStUid.UseVisualStyleBackColor = true;

      // txtBSeOrg
      resources.ApplyResources( txtBSeOrg, "txtBSeOrg" );
      txtBSeOrg.Name = "txtBSeOrg";
      txtBSeOrg.ReadOnly = true;

      // txtBStIdOrg
      resources.ApplyResources( txtBStIdOrg, "txtBStIdOrg" );
      txtBStIdOrg.Name = "txtBStIdOrg";
      txtBStIdOrg.ReadOnly = true;

      // txtBStUidOrg
      resources.ApplyResources( txtBStUidOrg, "txtBStUidOrg" );
      txtBStUidOrg.Name = "txtBStUidOrg";
      txtBStUidOrg.ReadOnly = true;

      // chkBAnony
      resources.ApplyResources( chkBAnony, "chkBAnony" );
      chkBAnony.Name = "chkBAnony";
      chkBAnony.UseVisualStyleBackColor = true;

      // chkBPrivate
      resources.ApplyResources( chkBPrivate, "chkBPrivate" );
      chkBPrivate.Name = "chkBPrivate";
      chkBPrivate.UseVisualStyleBackColor = true;

      // chkBPatName
      resources.ApplyResources( chkBPatName, "chkBPatName" );
      chkBPatName.Name = "chkBPatName";
      chkBPatName.UseVisualStyleBackColor = true;
      chkBPatName.CheckedChanged += new EventHandler( chkBPatName_CheckedChanged );

      // txtBPatName
      resources.ApplyResources( txtBPatName, "txtBPatName" );
      txtBPatName.Name = "txtBPatName";

      // txtBPatNameOrg
      resources.ApplyResources( txtBPatNameOrg, "txtBPatNameOrg" );
      txtBPatNameOrg.Name = "txtBPatNameOrg";
      txtBPatNameOrg.ReadOnly = true;

      // chkBPatId
      resources.ApplyResources( chkBPatId, "chkBPatId" );
      chkBPatId.Name = "chkBPatId";
      chkBPatId.UseVisualStyleBackColor = true;
      chkBPatId.CheckedChanged += new EventHandler( chkBPatId_CheckedChanged );

      // txtBPatIdOrg
      resources.ApplyResources( txtBPatIdOrg, "txtBPatIdOrg" );
      txtBPatIdOrg.Name = "txtBPatIdOrg";
      txtBPatIdOrg.ReadOnly = true;

      // txtBPatId
      resources.ApplyResources( txtBPatId, "txtBPatId" );
      txtBPatId.Name = "txtBPatId";

      // btnOk
      btnOk.DialogResult = DialogResult.OK;
      resources.ApplyResources( btnOk, "btnOk" );
      btnOk.Name = "btnOk";
      btnOk.UseVisualStyleBackColor = true;
      btnOk.Click += new EventHandler( btnOk_Click );

      // btnCan
      btnCan.DialogResult = DialogResult.Cancel;
      resources.ApplyResources( btnCan, "btnCan" );
      btnCan.Name = "btnCan";
      btnCan.UseVisualStyleBackColor = true;
      btnCan.Click += new EventHandler( btnCan_Click );

      // lblDir
      resources.ApplyResources( lblDir, "lblDir" );
      lblDir.Name = "lblDir";

      // txtBDir
      resources.ApplyResources( txtBDir, "txtBDir" );
      txtBDir.Name = "txtBDir";

      // btnDirRef
      resources.ApplyResources( btnDirRef, "btnDirRef" );
      btnDirRef.Name = "btnDirRef";
      btnDirRef.UseVisualStyleBackColor = true;
      btnDirRef.Click += new EventHandler( btnDirRef_Click );

      // btnDirOpen
      resources.ApplyResources( btnDirOpen, "btnDirOpen" );
      btnDirOpen.Name = "btnDirOpen";
      btnDirOpen.UseVisualStyleBackColor = true;
      btnDirOpen.Click += new EventHandler( btnDirOpen_Click );

      // chkBOpenAfter
      resources.ApplyResources( chkBOpenAfter, "chkBOpenAfter" );
      chkBOpenAfter.Name = "chkBOpenAfter";
      chkBOpenAfter.UseVisualStyleBackColor = true;

      // chkBChFilename
      resources.ApplyResources( chkBChFilename, "chkBChFilename" );
      chkBChFilename.Name = "chkBChFilename";
      chkBChFilename.UseVisualStyleBackColor = true;
      chkBChFilename.CheckedChanged += new EventHandler( chkBChFilename_CheckedChanged );

      // txtBFilename
      resources.ApplyResources( txtBFilename, "txtBFilename" );
      txtBFilename.Name = "txtBFilename";

      // txtBFilenameOrg
      resources.ApplyResources( txtBFilenameOrg, "txtBFilenameOrg" );
      txtBFilenameOrg.Name = "txtBFilenameOrg";
      txtBFilenameOrg.ReadOnly = true;

      // linkSyntaxFilename
      resources.ApplyResources( linkSyntaxFilename, "linkSyntaxFilename" );
      linkSyntaxFilename.Name = "linkSyntaxFilename";
      linkSyntaxFilename.TabStop = true;
      linkSyntaxFilename.LinkClicked += new LinkLabelLinkClickedEventHandler( linkSyntaxFilename_LinkClicked );

      // chkBIgnoreErr
      resources.ApplyResources( chkBIgnoreErr, "chkBIgnoreErr" );
      chkBIgnoreErr.Name = "chkBIgnoreErr";
      chkBIgnoreErr.UseVisualStyleBackColor = true;

      // label1
      resources.ApplyResources( label1, "label1" );
      label1.Name = "label1";

      // numConvWw
      resources.ApplyResources( numConvWw, "numConvWw" );
      numConvWw.Maximum = new decimal( new int[] { 99999, 0, 0, 0 } );
      numConvWw.Minimum = new decimal( new int[] { 99999, 0, 0, int.MinValue } );
      numConvWw.Name = "numConvWw";
      numConvWw.Value = new decimal( new int[] { 256, 0, 0, 0 } );

      // numConvWl
      resources.ApplyResources( numConvWl, "numConvWl" );
      numConvWl.Maximum = new decimal( new int[] { 99999, 0, 0, 0 } );
      numConvWl.Minimum = new decimal( new int[] { 99999, 0, 0, int.MinValue } );
      numConvWl.Name = "numConvWl";
      numConvWl.Value = new decimal( new int[] { 128, 0, 0, 0 } );

      // chkBConvWlww
      resources.ApplyResources( chkBConvWlww, "chkBConvWlww" );
      chkBConvWlww.Name = "chkBConvWlww";
      chkBConvWlww.UseVisualStyleBackColor = true;
      chkBConvWlww.CheckedChanged += new EventHandler( chkBConvWlww_CheckedChanged );

      // cmBConvImg
      cmBConvImg.DropDownStyle = ComboBoxStyle.DropDownList;
      resources.ApplyResources( cmBConvImg, "cmBConvImg" );
      cmBConvImg.FormattingEnabled = true;
      cmBConvImg.Items.AddRange( new object[] {
        resources.GetString( "cmBConvImg.Items" ),
        resources.GetString( "cmBConvImg.Items1" ),
        resources.GetString( "cmBConvImg.Items2" ),
        resources.GetString( "cmBConvImg.Items3" ),
        resources.GetString( "cmBConvImg.Items4" ),
        resources.GetString( "cmBConvImg.Items5" ),
        resources.GetString( "cmBConvImg.Items6" ),
        resources.GetString( "cmBConvImg.Items7" ),
        resources.GetString( "cmBConvImg.Items8" ),
        resources.GetString( "cmBConvImg.Items9" ) } );
      cmBConvImg.Name = "cmBConvImg";

      // chkBToImg
      resources.ApplyResources( chkBToImg, "chkBToImg" );
      chkBToImg.Name = "chkBToImg";
      chkBToImg.UseVisualStyleBackColor = true;
      chkBToImg.CheckedChanged += new EventHandler( chkBToImg_CheckedChanged );

      // label27
      resources.ApplyResources( label27, "label27" );
      label27.Name = "label27";

      // label28
      resources.ApplyResources( label28, "label28" );
      label28.Name = "label28";

      // cmbSpin
      cmbSpin.DropDownStyle = ComboBoxStyle.DropDownList;
      cmbSpin.FormattingEnabled = true;
      cmbSpin.Items.AddRange( new object[] {
        resources.GetString( "cmbSpin.Items" ),
        resources.GetString( "cmbSpin.Items1" ),
        resources.GetString( "cmbSpin.Items2" ),
        resources.GetString( "cmbSpin.Items3" ) } );
      resources.ApplyResources( cmbSpin, "cmbSpin" );
      cmbSpin.Name = "cmbSpin";

      // label2
      resources.ApplyResources( label2, "label2" );
      label2.Name = "label2";

      // chkBMirror
      resources.ApplyResources( chkBMirror, "chkBMirror" );
      chkBMirror.Name = "chkBMirror";
      chkBMirror.UseVisualStyleBackColor = true;

      // chkBInv
      resources.ApplyResources( chkBInv, "chkBInv" );
      chkBInv.Name = "chkBInv";
      chkBInv.UseVisualStyleBackColor = true;

      // label3
      resources.ApplyResources( label3, "label3" );
      label3.Name = "label3";

      // cmBFmtDcm
      cmBFmtDcm.DropDownStyle = ComboBoxStyle.DropDownList;
      resources.ApplyResources( cmBFmtDcm, "cmBFmtDcm" );
      cmBFmtDcm.FormattingEnabled = true;
      cmBFmtDcm.Items.AddRange( new object[] {
        resources.GetString( "cmBFmtDcm.Items" ),
        resources.GetString( "cmBFmtDcm.Items1" ),
        resources.GetString( "cmBFmtDcm.Items2" ) } );
      cmBFmtDcm.Name = "cmBFmtDcm";

      // chkBConvFmtDcm
      resources.ApplyResources( chkBConvFmtDcm, "chkBConvFmtDcm" );
      chkBConvFmtDcm.Name = "chkBConvFmtDcm";
      chkBConvFmtDcm.UseVisualStyleBackColor = true;
      chkBConvFmtDcm.CheckedChanged += new EventHandler( chkBConvFmtDcm_CheckedChanged );

      // chkBSC
      resources.ApplyResources( chkBSC, "chkBSC" );
      chkBSC.Name = "chkBSC";
      chkBSC.UseVisualStyleBackColor = true;
      chkBSC.CheckedChanged += new EventHandler( chkBSC_CheckedChanged );

      // chkBSuv
      resources.ApplyResources( chkBSuv, "chkBSuv" );
      chkBSuv.Name = "chkBSuv";
      chkBSuv.UseVisualStyleBackColor = true;
      chkBSuv.CheckedChanged += new EventHandler( chkBSuv_CheckedChanged );

      // FormSaveDcm
      AcceptButton = btnOk;
      resources.ApplyResources( this, "$this" );
      AutoScaleMode = AutoScaleMode.Font;
      CancelButton = btnCan;
      Controls.Add( chkBSuv );
      Controls.Add( chkBSC );
      Controls.Add( cmBFmtDcm );
      Controls.Add( chkBConvFmtDcm );
      Controls.Add( label3 );
      Controls.Add( chkBInv );
      Controls.Add( chkBMirror );
      Controls.Add( label2 );
      Controls.Add( cmbSpin );
      Controls.Add( label28 );
      Controls.Add( label27 );
      Controls.Add( numConvWw );
      Controls.Add( numConvWl );
      Controls.Add( chkBConvWlww );
      Controls.Add( cmBConvImg );
      Controls.Add( chkBToImg );
      Controls.Add( label1 );
      Controls.Add( chkBIgnoreErr );
      Controls.Add( linkSyntaxFilename );
      Controls.Add( txtBFilename );
      Controls.Add( chkBChFilename );
      Controls.Add( chkBOpenAfter );
      Controls.Add( btnDirOpen );
      Controls.Add( btnDirRef );
      Controls.Add( lblDir );
      Controls.Add( btnCan );
      Controls.Add( btnOk );
      Controls.Add( txtBPatId );
      Controls.Add( txtBDir );
      Controls.Add( txtBPatName );
      Controls.Add( chkBPrivate );
      Controls.Add( txtBPatIdOrg );
      Controls.Add( chkBAnony );
      Controls.Add( txtBPatNameOrg );
      Controls.Add( txtBStUidOrg );
      Controls.Add( txtBStIdOrg );
      Controls.Add( chkBPatId );
      Controls.Add( txtBFilenameOrg );
      Controls.Add( txtBSeOrg );
      Controls.Add( chkBPatName );
      Controls.Add( chkBStUid );
      Controls.Add( chkBStId );
      Controls.Add( lblSeNo );
      Controls.Add( numStId );
      Controls.Add( numSeAdd );
      FormBorderStyle = FormBorderStyle.FixedDialog;
      Name = "FormSaveDcm";
      FormClosing += new FormClosingEventHandler( FormSaveDcm_FormClosing );
      Load += new EventHandler( FormSaveDcm_Load );
      ((ISupportInitialize)numSeAdd).EndInit();
      ((ISupportInitialize)numStId).EndInit();
      ((ISupportInitialize)numConvWw).EndInit();
      ((ISupportInitialize)numConvWl).EndInit();
      ResumeLayout( false );
      PerformLayout();
    }
  }
}
