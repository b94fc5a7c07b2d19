/*
 * Sets up and drives the main converter form: the constructor picks a renderer, gives this launch
 * its install and launch numbers and hooks system events, and prepairForm fills the controls from
 * saved values under the admin modes 0–4 that checkBySetting enforces again later. Input files are
 * kept in the list as paths relative to m_strIDir, and commander, loadIFile, addFilesFromDir and
 * addFile are the routes into it. Most helpers return true on failure, after a message box when
 * isGuiArg is set, so callers stop at the first true. btnRun_Click checks the output folder, path
 * script, option file, mask and log, sets the filters, then calls convCopyDcm for each list entry
 * in order until one returns true.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

using dcm_lib;
using misc;
using path_scr;

namespace dcm_conv
{
    /// <summary>メインフォーム: メンバ変数、準備、入力リスト、設定ファイル、実行</summary>
    public partial class FormMain
    {
        #region メンバ変数
        /// <summary>
        /// Holds both the previous values and the admin settings; the constructor also writes the
        /// install number and launch count into it.
        /// </summary>
        private Properties.Settings appSetting = Properties.Settings.Default;
        // 先に宣言: initMsgDir が書く
        private static string sm_strError = null;
        // 二重起動した側がコマンドをファイル名にして置くフォルダ
        private static string sm_strMsgDir = initMsgDir();
        public static string strMsgDir { get { return sm_strMsgDir; } }

        // 入力ファイルリスト(.dcmci)と設定ファイル(.dcmcc)の1行目、設定ファイルのフォームとオプションダイアログの区切り
        private const string STR_DCMCI_LINE1 = "# DICOM Converter input list 1";
        /// <summary>
        /// loadIFile and loadCFile compare the first line of a file to these headers exactly, with
        /// no trimming or case folding.
        /// </summary>
        private const string STR_DCMCC_LINE1 = "# DICOM Converter settings 1";
        /// <summary>
        /// In a .dcmcc file, lines before this one are form controls and the rest of the stream
        /// goes to m_FrmOpt.loadOpt.
        /// </summary>
        private const string STR_DCMCC_SPLIT = "##### Conv Opt Dialog #####";
        // Implementation Version Name (0002,0013)
        private readonly string m_str_DCMC_VER = "DCMCONV_1_0";

        private amy_dx.dx m_dx;
        /// <summary>
        /// Created once in the constructor and filled by loadCFile; it is not recreated per
        /// settings file.
        /// </summary>
        private FormOption m_FrmOpt;
        /// <summary>
        /// Non-null only between startWatcher and stopWatcher.
        /// </summary>
        private FileSystemWatcher m_watcher;
        /// <summary>
        /// restartDirectX does nothing until this is set.
        /// </summary>
        private bool m_isShown = false;

        // 入力元フォルダ(リストはここからの相対パス)、出力先フォルダ、オプションファイル、経路スクリプト
        private String m_strIDir = "";
        /// <summary>
        /// Set from txtBODir at the start of each run.
        /// </summary>
        private String m_strODir = "";
        /// <summary>
        /// Changed only after updateOptFile has parsed every line of the file without error.
        /// </summary>
        private String m_strOptFile = "";
        private String m_strOutputFilePath = "";
        /// <summary>
        /// False when the admin option-file mode is 4 (fixed value).
        /// </summary>
        private bool m_isPossibleOptFile = true;
        /// <summary>
        /// Null when the path script is unchecked; rebuilt on every run.
        /// </summary>
        private List<PathCmd> m_lstCmd = null;
        /// <summary>
        /// Replaced as a whole only on a successful parse, so a bad option file leaves the earlier
        /// lines in force.
        /// </summary>
        private List<KvLine> m_lineList = new List<KvLine>();

        // 表示中のファイルとキャッシュ
        private String m_strCurFile = "";
        private Dictionary<String, dcmFile> m_dicDcmFile;
        /// <summary>
        /// checkDcmFileForm reads its status before headers or images are shown.
        /// </summary>
        private dcmFile m_dfCur;
        private String m_strView;
        private Bitmap m_bmpView;
        private Font m_fontView;
        private Color m_colView;
        private Rectangle m_rectView;
        private Rectangle m_rectMask;
        // 最初に表示するファイルは自分の WL/WW で
        private bool m_isTobeLoadDefault = true;
        /// <summary>
        /// Set after a settings file is loaded, since that can change image controls.
        /// </summary>
        private bool m_isImgParamChanged = false;

        // 絞込み: 検査日(YYYYMMDD)とスライス位置の範囲
        private int m_iDateStart, m_iDateEnd;
        /// <summary>
        /// Taken from numLocStart and numLocEnd when a run starts; the dates above are packed as
        /// Year*10000+Month*100+Day, so plain integer comparison orders days correctly.
        /// </summary>
        private Double m_dLocStart, m_dLocEnd;

        // 新 UID: 1.2.826.0.1.3680043.8.582.1.n.インストール番号.起動番号.通番
        private Dictionary<String, String> m_dicStrNewUidByOldUid = new Dictionary<String, String>();
        /// <summary>
        /// Only m_iNumSerial has an initializer here; the other two are assigned in the
        /// constructor.
        /// </summary>
        private int m_iNumInstall, m_iNumAppIns, m_iNumSerial = 0;
        #endregion

        /// <summary>
        /// Chooses the renderer, takes the install and launch numbers from the settings and
        /// subscribes to static SystemEvents handlers.
        /// </summary>
        public FormMain()
        {
            InitializeComponent();
            // 描画は FormView_ConvCine.cs の loadDx と同じく選ぶ
            if (appSetting.isDx && IntPtr.Size == 4) m_dx = new my_dx.dx();
            else m_dx = new dmy_dx.dx();
            m_FrmOpt = new FormOption();
            m_iNumInstall = appSetting.iNumInstall;
            // Zero means no install number has been assigned; Random.Next(1, int.MaxValue) yields
            // 1 to int.MaxValue-1, so it can never produce 0 again.
            if (0 == m_iNumInstall)
            {
                m_iNumInstall = new Random().Next(1, int.MaxValue);
                appSetting.iNumInstall = m_iNumInstall;
            }
            // Pre-increment stores the new count in the settings and gives it to this launch; a
            // stored 5 makes this launch 6.
            m_iNumAppIns = ++appSetting.iNumAppIns;
            // SystemEvents is static, so these subscriptions outlive the form unless removed.
            SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;
            SystemEvents.DisplaySettingsChanging += SystemEvents_DisplaySettingsChanging;
            SystemEvents.EventsThreadShutdown += SystemEvents_EventsThreadShutdown;
            SystemEvents.InstalledFontsChanged += SystemEvents_InstalledFontsChanged;
        }

        /// <summary>
        /// Builds the message folder under local application data; exceptions are caught and kept
        /// in sm_strError so the type initializer cannot fail, and the path is returned either way.
        /// </summary>
        private static string initMsgDir()
        {
            String strDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "dcm_conv_msg");
            try
            {
                // CreateDirectory does nothing if the folder already exists.
                Directory.CreateDirectory(strDir);
            }
            catch (Exception exc)
            {
                sm_strError = String.Format(FormMain_str._EX_MSG, exc.Message) + "\n" + strDir;
            }
            return strDir;
        }

        public static void errMsgBox(Form frmArg, Exception exArg)
        {
            Share.errMsgBox(frmArg, exArg);
        }

        #region 準備、描画、コマンド受信
        /// <summary>前回値と管理者設定(0:空 1:前回値 2:設定値 3:設定フォルダ以下 4:設定値で固定)をフォームに入れる</summary>
        private void prepairForm()
        {
            // Applied without GUI, so a missing or disallowed folder leaves m_strIDir unchanged
            // without a message.
            String strIDir = strInitBySetting(appSetting.iInputSetting, appSetting.strInputDirPrev, appSetting.strInputDirSetting, true);
            if (0 < strIDir.Length) updateIDir(strIDir, false);
            // Mode 4 fixes the value, so the field is made read-only; the same rule follows for
            // output, log and option file.
            txtBIDir.ReadOnly = (4 == appSetting.iInputSetting);
            txtBODir.Text = strInitBySetting(appSetting.iOutputSetting, appSetting.strOutputDirPrev, appSetting.strOutputDirSetting, true);
            txtBODir.ReadOnly = (4 == appSetting.iOutputSetting);
            txtBLogFile.Text = strInitBySetting(appSetting.iLogSetting, appSetting.strLogFilePrev, appSetting.strLogFileSetting, false);
            txtBLogFile.ReadOnly = (4 == appSetting.iLogSetting);
            m_isPossibleOptFile = (4 != appSetting.iOptSetting);
            String strOpt = strInitBySetting(appSetting.iOptSetting, appSetting.strOptFilePrev, appSetting.strOptFileSetting, false);
            if (0 < strOpt.Length && updateOptFile(strOpt, false)) txtBOptFile.Text = strOpt;
            chkBOptFile.Checked = appSetting.isOptFilePrev;
            chkBOptDlg.Checked = appSetting.isOptDlgPrev;
            chkBCpNonDicom.Checked = appSetting.isCopyNonDicomPrev;
            chkBImgEndian.Checked = appSetting.isInvEndianPrev;
            chkBPath.Checked = appSetting.isOutputPathPrev;
            txtBPath.Text = appSetting.strOutputPathPrev;
            chkBExt.Checked = appSetting.isExtPrev;
            chkBOverWrite.Checked = appSetting.isOutputOverPrev;
            chkBStudy.Checked = appSetting.isStudyPrev;
            chkBPtName.Checked = appSetting.isPtNamePrev;
            chkBPtID.Checked = appSetting.isPtIdPrev;
            chkBPtBirth.Checked = appSetting.isPtBirthPrev;
            chkBPtSex.Checked = appSetting.isPtSexPrev;
            chkBPtAge.Checked = appSetting.isPtAgePrev;
            chkBPtWeight.Checked = appSetting.isPtWeightPrev;
        }

        /// <summary>
        /// Maps admin mode to the start value: 0 empty, 1 previous, 3 previous if it lies under the
        /// setting folder, otherwise the setting folder for directories and "" for files; 2, 4 and
        /// any other value give the setting. With setting C:\data and previous D:\x, a directory
        /// gets C:\data and a file gets "".
        /// </summary>
        private static String strInitBySetting(int iSettingArg, String strPrevArg, String strSettingArg, bool isDirArg)
        {
            switch (iSettingArg)
            {
                case 0: return "";
                case 1: return strPrevArg;
                // strRelPath returns "" when the previous value equals the setting, which is
                // non-null, so that value is kept.
                case 3: return (null != strRelPath(strSettingArg, strPrevArg)) ? strPrevArg : (isDirArg ? strSettingArg : "");
                default: return strSettingArg;
            }
        }

        /// <summary>管理者設定 3 ならフォルダ以下か、4 なら設定値と同じかを調べる。反していたら true</summary>
        private bool checkBySetting(int iSettingArg, String strSettingArg, String strValArg, bool isGuiArg)
        {
            String strMsg = null;
            // Mode 3 also accepts the setting folder itself, because strRelPath returns "" rather
            // than null; mode 4 is an exact, case-sensitive string compare.
            if (3 == iSettingArg && null == strRelPath(strSettingArg, strValArg)) strMsg = String.Format(FormMain_str._NotBelow, strValArg, strSettingArg);
            else if (4 == iSettingArg && strSettingArg != strValArg) strMsg = FormMain_str._NotAllowed;
            if (null == strMsg) return false;
            if (isGuiArg) MessageBox.Show(this, strMsg, FormMain_str._CONV_NAME);
            return true;
        }

        /// <summary>strPathArg が strDirArg の中なら相対パス、同じなら ""、外なら null。区切りは \ とこのOSの区切り</summary>
        private static String strRelPath(String strDirArg, String strPathArg)
        {
            // Trailing separators are trimmed so "C:\data\" and "C:\data" match; an empty result
            // means nothing is under it.
            String strDir = strDirArg.TrimEnd('\\', Path.DirectorySeparatorChar);
            if (strDir.Length < 1 || !strPathArg.StartsWith(strDir)) return null;
            if (strPathArg.Length == strDir.Length) return "";
            // The character after the prefix must be a separator: dir C:\data with C:\data\a\b.dcm
            // gives "a\b.dcm", while C:\data2\b stops at '2' and gives null.
            char c = strPathArg[strDir.Length];
            return ('\\' == c || Path.DirectorySeparatorChar == c) ? strPathArg.Substring(strDir.Length + 1) : null;
        }

        private void initializeDirectX()
        {
            // Receives the form and the preview panel.
            m_dx.initialize(this, pnlPrev);
            m_dx.clearError();
        }

        private void disposeDirectX()
        {
            m_dx.Dispose();
        }

        private void restartDirectX()
        {
            // 表示前は initializeDirectX を myShown に任せる
            if (!m_isShown) return;
            // Dispose comes before initialize so the two calls are never live at once, and redraw
            // repaints with the new one.
            disposeDirectX();
            initializeDirectX();
            redraw();
        }

        private void txtBPath_TextChanged(object sender, EventArgs e)
        {
            m_strOutputFilePath = txtBPath.Text;
        }

        /// <summary>コマンドライン、ドロップ、二重起動からの引数: .dcmci .dcmcc は読込、フォルダとファイルはリストに追加</summary>
        /*!
         *  @note リストが空で入力元の外なら、入力元をそのフォルダ(ファイルならその親)にする。"%NC"(引数なし)は前面に出すだけ
         */
        private void commander(String[] astrArg)
        {
            // A return inside the loop skips the remaining arguments, the default selection and
            // Activate.
            foreach (String strArg in astrArg)
            {
                String strExt = Path.GetExtension(strArg).ToLower();
                if ("%NC" == strArg) continue;
                // The extension is lowercased first, so .DCMCI and .DCMCC match too.
                if (".dcmci" == strExt) loadIFile(strArg, true);
                else if (".dcmcc" == strExt) loadCFile(strArg, true);
                else if (!Directory.Exists(strArg) && !File.Exists(strArg))
                    MessageBox.Show(this, String.Format(FormMain_str.commander_NotFound, strArg), FormMain_str._CONV_NAME);
                else
                {
                    // Relative arguments are resolved against the current directory before the
                    // prefix checks.
                    String strPath = Path.GetFullPath(strArg);
                    bool isDir = Directory.Exists(strPath);
                    String strDir = isDir ? strPath : MyPath.strPathDirFromFile(strPath);
                    // Only with an empty list and a folder outside m_strIDir does the input folder
                    // move; if that move fails, all remaining arguments are dropped.
                    if (listBInputFiles.Items.Count < 1 && null == strRelPath(m_strIDir, strDir) && updateIDir(strDir, true)) return;
                    // The first file that cannot be added ends processing of every later argument.
                    if (isDir ? addFilesFromDir(strPath, true) : addFile(strPath, true)) return;
                }
            }
            // Selects the first entry only if nothing is selected yet.
            if (0 < listBInputFiles.Items.Count && listBInputFiles.SelectedIndex < 0) listBInputFiles.SelectedIndex = 0;
            Activate();
        }

        private void startWatcher()
        {
            // FileSystemWatcher's constructor throws if the folder does not exist, so the folder
            // is created first.
            Directory.CreateDirectory(sm_strMsgDir);
            m_watcher = new FileSystemWatcher(sm_strMsgDir);
            // SynchronizingObject raises Created on the form's UI thread, so the handler can touch
            // controls.
            m_watcher.SynchronizingObject = this;
            m_watcher.Created += m_watcher_Created;
            m_watcher.EnableRaisingEvents = true;
        }

        private void stopWatcher()
        {
            // Assumes startWatcher ran; raising stops before Dispose, and the field is cleared.
            m_watcher.EnableRaisingEvents = false;
            m_watcher.Dispose();
            m_watcher = null;
        }
        #endregion

        #region 入力リスト
        /// <summary>入力元フォルダの更新。無いフォルダ、管理者設定に反するフォルダは知らせて true</summary>
        private bool updateIDir(String strDirArg, bool isGuiArg)
        {
            String strDir = MyPath.formatPath(strDirArg);
            if (!Directory.Exists(strDir))
            {
                if (isGuiArg) MessageBox.Show(this, String.Format(FormMain_str.updateIDir_NotFound, strDir), FormMain_str._CONV_NAME);
                return true;
            }
            // 相対パスのままでは後で \ で繋いだパスが MONO_IOMAP で読めないのでフルパスにする
            strDir = Path.GetFullPath(strDir);
            // The admin check runs on the full path, so modes 3 and 4 compare against the resolved
            // folder.
            if (checkBySetting(appSetting.iInputSetting, appSetting.strInputDirSetting, strDir, isGuiArg)) return true;
            // State changes only after every check has passed.
            m_strIDir = strDir;
            txtBIDir.Text = strDir;
            return false;
        }

        /// <summary>入力元フォルダ内のファイルを相対パスでリストに加える。外のファイルは知らせて true</summary>
        private bool addFile(String strPathArg, bool isGuiArg)
        {
            // Both null (outside) and "" (the folder itself) are rejected, since a list entry must
            // name something inside.
            String strRel = strRelPath(m_strIDir, strPathArg);
            if (String.IsNullOrEmpty(strRel))
            {
                if (isGuiArg) MessageBox.Show(this, String.Format(FormMain_str.addFile_NotInIDir, strPathArg, m_strIDir), FormMain_str._CONV_NAME);
                return true;
            }
            listBInputFiles.Items.Add(strRel);
            return false;
        }

        /// <summary>フォルダ以下の全ファイルを名前順に加える。最初の失敗で止めて true</summary>
        private bool addFilesFromDir(String strDirArg, bool isGuiArg)
        {
            // Recursive listing; the Ordinal sort puts uppercase before lowercase, so "B.dcm"
            // comes before "a.dcm".
            String[] astrFile = Directory.GetFiles(strDirArg, "*", SearchOption.AllDirectories);
            Array.Sort(astrFile, StringComparer.Ordinal);
            foreach (String strFile in astrFile)
            {
                // Files added before the failing one stay in the list.
                if (addFile(strFile, isGuiArg)) return true;
            }
            return false;
        }

        /// <summary>入力ファイルリスト(.dcmci: 1行目、入力元フォルダ、各ファイルのパス)でリストを置き換える</summary>
        private bool loadIFile(String strPathArg, bool isGuiArg)
        {
            // A missing or unreadable file throws out of this method rather than returning true.
            String[] astrLine = File.ReadAllLines(strPathArg);
            // Needs at least the header and the folder line.
            if (astrLine.Length < 2 || STR_DCMCI_LINE1 != astrLine[0])
            {
                if (isGuiArg) MessageBox.Show(this, FormMain_str.loadIFile_Invalid + "\n" + String.Format(FormMain_str._FILE, strPathArg), FormMain_str._CONV_NAME);
                return true;
            }
            // The list is cleared only after the folder is accepted.
            if (updateIDir(astrLine[1], isGuiArg)) return true;
            listBInputFiles.Items.Clear();
            for (int i = 2; i < astrLine.Length; ++i)
            {
                // Each line must be a full path beginning with that folder, since addFile derives
                // the relative path itself; a failure leaves a partly filled list.
                if (addFile(astrLine[i], isGuiArg)) return true;
            }
            return false;
        }

        private bool checkListSelected(bool isGuiArg)
        {
            if (0 <= listBInputFiles.SelectedIndex) return false;
            if (isGuiArg) MessageBox.Show(this, FormMain_str.checkListSelected_None, FormMain_str._CONV_NAME);
            return true;
        }

        private bool checkListNotEmpty(bool isGuiArg)
        {
            if (0 < listBInputFiles.Items.Count) return false;
            if (isGuiArg) MessageBox.Show(this, FormMain_str.checkListNotEmpty_Empty, FormMain_str._CONV_NAME);
            return true;
        }

        /// <summary>ヘッダや画像を見せられるファイルが表示中でなければ知らせて true</summary>
        private bool checkDcmFileForm()
        {
            // Both goodDicom and badDicom count as showable; any other status or no file gives the
            // message.
            if (null != m_dfCur && (dcmFile.state.goodDicom == m_dfCur.status || dcmFile.state.badDicom == m_dfCur.status)) return false;
            MessageBox.Show(this, FormMain_str.checkDcmFileForm_None, FormMain_str._CONV_NAME);
            return true;
        }
        #endregion

        #region 設定ファイル、オプションファイル
        /// <summary>設定ファイル(.dcmcc)をフォームとオプションダイアログに読む。読めない値は知らせて true</summary>
        private bool loadCFile(String strPathArg, bool isGuiArg)
        {
            String strErr = null;
            // The using block closes the reader on the early return too.
            using (StreamReader sr = new StreamReader(strPathArg))
            {
                if (STR_DCMCC_LINE1 != sr.ReadLine())
                {
                    if (isGuiArg) MessageBox.Show(this, FormMain_str.loadCFile_Invalid + "\n" + String.Format(FormMain_str._FILE, strPathArg), FormMain_str._CONV_NAME);
                    return true;
                }
                String strLine;
                // Reads form lines until the split line or end of file; the reader is left just
                // after the split line.
                while (null != (strLine = sr.ReadLine()) && STR_DCMCC_SPLIT != strLine)
                {
                    // Splitting into at most two parts lets values contain '=': "a=b=c" gives key
                    // "a" and value "b=c". Lines starting with # or lacking '=' are skipped.
                    String[] astr = strLine.Split(new char[] { '=' }, 2);
                    // Errors from each line are gathered into strErr, so one bad line does not
                    // stop the others.
                    if (!strLine.StartsWith("#") && 2 == astr.Length) Share.sumStrErr(ref strErr, EncDec.loadCtrlFromStr(this, astr[0], astr[1]));
                }
                // Gets the rest of the same stream; without a split line it starts at end of file.
                Share.sumStrErr(ref strErr, m_FrmOpt.loadOpt(sr));
                // Runs even when errors were collected.
                m_FrmOpt.saveValFromForm();
            }
            // Set whether or not loading produced errors.
            m_isImgParamChanged = true;
            if (null == strErr) return false;
            if (isGuiArg) MessageBox.Show(this, FormMain_str.loadCFile_Errors + "\n" + strErr, FormMain_str._CONV_NAME);
            return true;
        }

        /// <summary>オプションファイル(「左辺=右辺」の行、#行と空行は除く)を読む。失敗したら知らせて true</summary>
        private bool updateOptFile(String strPathArg, bool isGuiArg)
        {
            // The admin check runs before the existence check, so a disallowed path gets that
            // message even if it exists.
            if (checkBySetting(appSetting.iOptSetting, appSetting.strOptFileSetting, strPathArg, isGuiArg)) return true;
            if (!File.Exists(strPathArg))
            {
                if (isGuiArg) MessageBox.Show(this, FormMain_str.updateOptFile_NotFound + "\n" + String.Format(FormMain_str._FILE, strPathArg), FormMain_str._CONV_NAME);
                return true;
            }
            List<KvLine> lstLine = new List<KvLine>();
            foreach (String strLine in File.ReadAllLines(strPathArg))
            {
                // Only a # in the first column marks a comment; "  #x" goes to KvLine.parse.
                if (strLine.Trim().Length < 1 || strLine.StartsWith("#")) continue;
                KvLine line = KvLine.parse(strLine);
                // A null from KvLine.parse is treated as an invalid line and abandons the whole
                // file.
                if (null == line)
                {
                    if (isGuiArg) MessageBox.Show(this, FormMain_str.updateOptFile_Invalid + "\n" + String.Format(FormMain_str._LINE, strLine)
                        + "\n" + String.Format(FormMain_str._FILE, strPathArg), FormMain_str._CONV_NAME);
                    return true;
                }
                lstLine.Add(line);
            }
            // Committed only after every line parsed.
            m_lineList = lstLine;
            m_strOptFile = strPathArg;
            txtBOptFile.Text = strPathArg;
            return false;
        }
        #endregion

        #region 変換
        /// <summary>
        /// Copies the endian checkbox to the file and always returns false.
        /// </summary>
        private bool setDcmParams(dcmFile dcmArg)
        {
            dcmArg.isInvImgEndian = chkBImgEndian.Checked;
            return false;
        }

        private bool updateMask(bool isGuiArg)
        {
            // Built from the numeric controls even when masking is off; the size is checked only
            // when it is on.
            m_rectMask = new Rectangle((int)numMaskX.Value, (int)numMaskY.Value, (int)numMaskW.Value, (int)numMaskH.Value);
            if (!chkBMask.Checked || (0 < m_rectMask.Width && 0 < m_rectMask.Height)) return false;
            if (isGuiArg) MessageBox.Show(this, FormMain_str.updateMask_Invalid, FormMain_str._CONV_NAME);
            return true;
        }

        /// <summary>マスク(枠内を最小値で塗る)、左右反転、左回転(cmbSpin×90度)した複製。どれも無ければそのまま</summary>
        /*!
         *  @note 向きは plane.calcBmpFromPlane と同じ: 反転してから回す
         */
        private plane procPl(plane plArg)
        {
            // The index is the number of 90° left turns; 0 or -1 (nothing selected) means none.
            int iSpin = cmbSpin.SelectedIndex;
            // With nothing to do the same object is returned, not a copy.
            if (!chkBMask.Checked && iSpin < 1 && !chkBMirror.Checked) return plArg;
            int iW = plArg.iWid, iH = plArg.iHei;
            // An odd number of turns exchanges width and height, so the width and height arguments
            // are swapped.
            bool isSwap = (1 == iSpin % 2);
            plane plRet = new plane(plArg.typData, isSwap ? iW : iH, isSwap ? iH : iW, isSwap ? iH : iW, plArg.iSmp, plArg.dRS, plArg.dRI, plArg.aiOffbyRgb);
            // The minimum over every pixel and sample is computed only when masking is on.
            double dMin = double.MaxValue;
            for (int iY = 0; iY < iH && chkBMask.Checked; ++iY)
                for (int iX = 0; iX < iW; ++iX)
                    for (int iS = 0; iS < plArg.iSmp; ++iS) dMin = Math.Min(dMin, plArg.getD64Val(iY, iX, iS));
            for (int iY = 0; iY < iH; ++iY)
            {
                for (int iX = 0; iX < iW; ++iX)
                {
                    // The mask is tested in source coordinates, before mirroring or rotating.
                    bool isMask = chkBMask.Checked && m_rectMask.Contains(iX, iY);
                    // Mirroring is applied first, then rotation.
                    int iXo = chkBMirror.Checked ? iW - 1 - iX : iX, iYo = iY, iWo = iW, iHo = iH;
                    // Each turn maps (x, y) in a W×H frame to (y, W-1-x) in an H×W frame: with W=4
                    // and H=3, (0,0) becomes (0,3), the bottom-left of a 3×4 frame.
                    for (int i = 0; i < iSpin; ++i)
                    {
                        int iT = iXo;
                        iXo = iYo;
                        iYo = iWo - 1 - iT;
                        iT = iWo;
                        iWo = iHo;
                        iHo = iT;
                    }
                    // setVal takes the value first, then row, column and sample.
                    for (int iS = 0; iS < plArg.iSmp; ++iS) plRet.setVal(isMask ? dMin : plArg.getD64Val(iY, iX, iS), iYo, iXo, iS);
                }
            }
            return plRet;
        }

        /// <summary>
        /// Writes strValArg into the tag; on failure it logs, shows a message when asked and
        /// returns true.
        /// </summary>
        private bool overwriteTag(dcmFile dcmArg, int iTag1Arg, int iTag2Arg, String strValArg, String strIPathArg, StreamWriter swArg, bool isGuiArg)
        {
            // 奇数長は UI なら 0、他は空白を足して偶数長にする
            byte[] aby = System.Text.Encoding.Default.GetBytes(strValArg);
            // UI values are padded with 0 and all others with a space (0x20); the length is
            // rounded up to even, so 3 bytes become 4.
            byte byPad = (dcmEleStd.VR.UI == dcmEleStd.getEleStdByIGrpITagAssured(iTag1Arg, iTag2Arg).vr1st) ? (byte)0 : (byte)0x20;
            // overWriteTag returning true is taken as success here.
            if (!dcmArg.overWriteTag(iTag1Arg, iTag2Arg, new bString(aby.Length + aby.Length % 2, aby, byPad))) return false;
            if (null != swArg)
            {
                // The log line is tab-separated: source path, error text and the tag as
                // (gggg,eeee) in hex.
                swArg.WriteLine("{0}\t{1}\t({2:X4},{3:X4})", strIPathArg, "Tag Write Error", iTag1Arg, iTag2Arg);
                swArg.WriteLine("# Aborted");
                swArg.Flush();
            }
            if (isGuiArg) MessageBox.Show(this, FormMain_str.convCopyDcm_writeDataFailed
                + String.Format(FormMain_str._TAG_DATA, iTag1Arg, iTag2Arg, strValArg) + "\n" + dcmArg.strError, FormMain_str._CONV_NAME);
            return true;
        }

        /// <summary>
        /// Empties every element of the group; a null list from findAllEleOfGrp signals an error,
        /// which is logged.
        /// </summary>
        private bool emptifyGrp(dcmFile dcmArg, int iGrpArg, String strIPathArg, StreamWriter swArg)
        {
            List<dcmElement> lstEle = dcmArg.findAllEleOfGrp(iGrpArg);
            if (null == lstEle)
            {
                if (null != swArg)
                {
                    swArg.WriteLine("{0}\tGroup {1:X4} Error\t{2}", strIPathArg, iGrpArg, dcmArg.strError);
                    swArg.WriteLine("# Aborted");
                    swArg.Flush();
                }
                return true;
            }
            foreach (dcmElement ele in lstEle) ele.emptify();
            return false;
        }

        /// <summary>実行: 出力先、経路スクリプト、オプションファイル、マスク、ログを確かめ、リストの順に convCopyDcm</summary>
        private void btnRun_Click(object sender, EventArgs e)
        {
            // Declared outside try so finally can close it.
            StreamWriter sw = null;
            try
            {
                if (checkListNotEmpty(true)) return;
                m_strODir = MyPath.formatPath(txtBODir.Text);
                if (!Directory.Exists(m_strODir))
                {
                    MessageBox.Show(this, String.Format(FormMain_str.btnRun_Click_NoODir, m_strODir), FormMain_str._CONV_NAME);
                    return;
                }
                if (checkBySetting(appSetting.iOutputSetting, appSetting.strOutputDirSetting, m_strODir, true)) return;
                // Reset every run so an earlier script cannot carry over.
                m_lstCmd = null;
                if (chkBPath.Checked)
                {
                    m_lstCmd = new List<PathCmd>();
                    // A null return means the script parsed into m_lstCmd.
                    String strErr = PathCmd.analizePathCmd(m_lstCmd, txtBPath.Text);
                    if (null != strErr)
                    {
                        MessageBox.Show(this, FormMain_str.btnRun_Click_PathCmd + "\n" + strErr, FormMain_str._CONV_NAME);
                        return;
                    }
                }
                // The option file is read again from its text box on every run when checked.
                if (chkBOptFile.Checked && updateOptFile(txtBOptFile.Text, true)) return;
                if (updateMask(true)) return;
                String strLog = txtBLogFile.Text.Trim();
                // isReqLog makes a log file mandatory.
                if (appSetting.isReqLog && strLog.Length < 1)
                {
                    MessageBox.Show(this, FormMain_str.btnRun_Click_NoLog, FormMain_str._CONV_NAME);
                    return;
                }
                if (0 < strLog.Length)
                {
                    if (checkBySetting(appSetting.iLogSetting, appSetting.strLogFileSetting, strLog, true)) return;
                    // Opened in append mode, so each run adds under a new header line.
                    sw = new StreamWriter(strLog, true);
                    sw.WriteLine("# DICOM Converter {0:yyyy-MM-dd HH:mm:ss}", DateTime.Now);
                }
                DateTime dtS = dtPkStart.Value, dtE = dtPkEnd.Value;
                m_iDateStart = dtS.Year * 10000 + dtS.Month * 100 + dtS.Day;
                m_iDateEnd = dtE.Year * 10000 + dtE.Month * 100 + dtE.Day;
                m_dLocStart = (Double)numLocStart.Value;
                m_dLocEnd = (Double)numLocEnd.Value;
                // A fresh map per run; UID mappings from earlier runs do not carry over.
                m_dicStrNewUidByOldUid = new Dictionary<String, String>();

                Cursor = Cursors.WaitCursor;
                int iCount = listBInputFiles.Items.Count, iDone = 0;
                for (; iDone < iCount; ++iDone)
                {
                    String strRel = listBInputFiles.Items[iDone].ToString();
                    // 区切りの無い相対パスでも名前が取れるように前に区切りを付ける
                    String strName = MyPath.strNameFileFromPath("\\" + strRel);
                    // The source is m_strIDir joined with a backslash; the relative folder, stem
                    // and extension of the entry are passed separately.
                    if (convCopyDcm(m_strIDir + "\\" + strRel, MyPath.strPathDirFromFile(strRel), MyPath.strPathStemFromFile(strName),
                        MyPath.strExtFromFile(strName), sw, true)) break;
                }
                // iDone below iCount can only mean the loop broke on a failure.
                if (null != sw) sw.WriteLine(iDone < iCount ? "# Stopped" : "# Finished");
                // The count is the 1-based failing file or the total: of 10 files, a stop at index
                // 3 shows 4, and a full run (iDone 10) shows min(11, 10) = 10.
                MessageBox.Show(this, String.Format(iDone < iCount ? FormMain_str.btnRun_Click_Aborted : FormMain_str.btnRun_Click_Done,
                    Math.Min(iDone + 1, iCount), iCount), FormMain_str._CONV_NAME);
            }
            catch (Exception exc)
            {
                errMsgBox(this, exc);
            }
            finally
            {
                // finally restores the cursor and closes the log on early returns and exceptions
                // alike.
                Cursor = Cursors.Default;
                if (null != sw) sw.Close();
            }
        }
        #endregion

        /// <summary>管理者設定を開く。変えたなら画面に当てる</summary>
        private void btnSetting_Click(object sender, EventArgs e)
        {
            try
            {
                using (FormSetting frm = new FormSetting())
                {
                    frm.ShowDialog(this);
                    // The form is refilled only when the dialog reports a change.
                    if (frm.isChanged) prepairForm();
                }
            }
            catch (Exception exc) { errMsgBox(this, exc); }
        }
    }
}
