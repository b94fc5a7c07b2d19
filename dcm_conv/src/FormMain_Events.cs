/*
 * Event handlers and helpers for the converter's main window. They load the selected input file
 * into a cache keyed by full path, build the overlay text and bitmap, and hand both to the m_dx
 * renderer. Selecting a list item sets m_strCurFile and calls loadDcm, then updateView, which
 * calls reCalcText, reCalcImg and redraw in that order. Changing the mask or image number only
 * sets m_isImgParamChanged, and the next load throws the whole cache away so every file is read
 * again. Commands arrive from the command line, from dropped files and from file names created in
 * the watched folder, and all three go through commander.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;


namespace dcm_conv
{
	/// <summary>変換ソフトのメインウインドウ</summary>
	/*!
	 *  <dl id="issue"><dt><h1><b>主要な問題</b></h1></dt>
	 *  <dd><ul>
	 *  <li id="pkDrop">メインウインドウにのみドロップを有効にしている。初期作成時にはメインウインドウ内の各コントロールにもドロップを有効にしていたが、各コントロール用イベントハンドラを都度記述維持できないので見送った。</li>
	 *  </ul></dd>
	 *  <dt><h1><b>補足説明</b></h1></dt>
	 *  <dd><ul>
	 *  <li>m_watcher_Createdでコマンド通信後不要となったファイルを削除するがtry-catchで保護している。エクスプローラで表示しているファイル群を操作しようとすると通不良が起こる。</li>
	 *  </ul></dd>
	 *  </dl>
	 */
	public partial class FormMain : Form
	{
		#region 各メソッド
		#region ファイルロード、表示更新
		/// <summary>現在ファイルのロード</summary>
		/*!
		 *  @return true:失敗またはロード対象なし、false:成功
		 *  @note ロード済みファイルはキャッシュから取得する
		 */
		private bool loadDcm()
		{
			// The cache is created lazily because updateView and the selection handler set it to
			// null to force every file to be read again.
			if (m_dicDcmFile == null) {
				m_dicDcmFile = new Dictionary<string, dcm_lib.dcmFile>();
			}
			if (m_dfCur != null) {
				// The outgoing file gets saveMemDcm with the cache checkbox state before m_dfCur
				// is replaced.
				m_dfCur.saveMemDcm(chkBCache.Checked);
			}
			// An empty path shows the "nothing loaded" text and counts as a failure (true), so
			// callers skip updateView.
			if (m_strCurFile == "") {
				m_strView = FormMain_str.loadDcm_Empy;
				m_dx.strTextTopLeft = m_strView;
				m_dx.redraw();
				return true;
			}
			// The key is the full path built from m_strIDir and the list item, so the same name in
			// another folder gets its own entry.
			if (m_dicDcmFile.ContainsKey(m_strCurFile)) {
				m_dfCur = m_dicDcmFile[m_strCurFile];
			} else {
				m_dfCur = new dcm_lib.dcmFile();
				// The new entry is cached before it is loaded, so a later pass finds it again
				// instead of creating another object.
				m_dicDcmFile.Add(m_strCurFile, m_dfCur);
			}
			// A true result from updateMask or setDcmParams aborts the load. The entry stays in
			// the cache, and m_dfCur already points to it.
			if (updateMask(true)) {
				return true;
			}
			if (setDcmParams(m_dfCur)) {
				return true;
			}
			// if 未ロード & ロード失敗
			if (m_dfCur.status == default(dcm_lib.dcmFile.state) && m_dfCur.loadFile(m_strCurFile)) {
				m_strView = FormMain_str.loadDcm_LoadDcmFailed + "\n"
					+ string.Format(FormMain_str._FILE, m_strCurFile) + "\n"
					+ m_dfCur.strError;
				// The error text is copied into the view string first and then cleared from the
				// file, so it is not shown again the next time reCalcText runs.
				m_dfCur.clearErrMsg();
				m_dx.strTextTopLeft = m_strView;
				// Clearing the bitmap stops the previous file's image from staying on screen under
				// the error text.
				m_dx.bmpImg = null;
				m_dx.redraw();
				return true;
			}
			return false;
		}

		/// <summary>現在ファイルの切替</summary>
		/*!
		 *  @param iCountArg 移動数、または位置(負値は末尾から)
		 *  @param isRelativeArg true:相対移動、false:絶対位置
		 *  @return true:失敗、false:成功
		 *  @note 範囲外は反対端へ循環する
		 */
		private bool changeCurFile(int iCountArg, bool isRelativeArg)
		{
			// A true result from checkListSelected means the list state is not usable, and the
			// method reports failure at once.
			if (checkListSelected(true)) {
				return true;
			}
			int	iIdx;
			if (isRelativeArg) {
				// Relative move: with 5 items and index 4 selected, +1 gives 5.
				iIdx = listBInputFiles.SelectedIndex + iCountArg;
			} else if (iCountArg < 0) {
				// A negative absolute position counts from the end: with 5 items, -1 gives 4, the
				// last item.
				iIdx = listBInputFiles.Items.Count + iCountArg;
			} else {
				iIdx = iCountArg;
			}
			// Out-of-range values jump to the opposite end instead of wrapping modulo the count.
			// With 5 items, -1 becomes 4, and both 5 and 7 become 0.
			if (iIdx < 0) {
				iIdx = listBInputFiles.Items.Count - 1;
			} else if (iIdx >= listBInputFiles.Items.Count) {
				iIdx = 0;
			}
			try
			{
				// Setting SelectedIndex raises SelectedIndexChanged, which loads and shows the
				// file. Exceptions thrown there can come back through this assignment.
				listBInputFiles.SelectedIndex = iIdx;
			}
			catch (System.Exception exp)
			{
				MessageBox.Show(this, FormMain_str.changeCurFile_Error + "\n"
					+ string.Format(FormMain_str._EX_MSG, exp.Message) + "\n" + exp.StackTrace,
					FormMain_str._CONV_NAME);
				return true;
			}
			return false;
		}

		/// <summary>表示文字列の再計算</summary>
		/*!
		 *  @note エラー、検査、患者、治験情報をチェック状態に従い表示文字列にする
		 */
		private void reCalcText()
		{
			// With no current file the previous overlay text is kept unchanged. This method only
			// builds the string, and the caller redraws.
			if (m_dfCur == null) {
				return;
			}
			string strStudy = "";
			// The error block comes first, between the begin and end markers, so load problems
			// appear above the tag values.
			if (m_dfCur.strError != null) {
				strStudy = strStudy + FormMain_str._ERR_BEGIN + "\n";
				strStudy += m_dfCur.strError;
				strStudy = strStudy + FormMain_str._ERR_END + "\n";
			}
			if (chkBStudy.Checked) {
				// Tags follow the DICOM (group, element) numbering: (0008,0020) is Study Date.
				// Series, acquisition and instance numbers come from properties of the file
				// object.
				strStudy = strStudy + "Study Date:" + m_dfCur.getStrDataOfTag(0x0008, 0x0020);
				strStudy = strStudy + " Series:" + m_dfCur.iSeries;
				strStudy = strStudy + " Acquisition:" + m_dfCur.iAcquisition;
				strStudy = strStudy + " Instance:" + m_dfCur.iInstance + "\r\n";
			}
			string strPatient = "";
			if (chkBPtName.Checked) {
				// (0010,xxxx) are the patient module tags: name, ID, birth date, sex, age and
				// weight. Each one is added only when its checkbox is ticked.
				strPatient = strPatient + "  Name: " + m_dfCur.getStrDataOfTag(0x0010, 0x0010) + "\r\n";
			}
			if (chkBPtID.Checked) {
				strPatient = strPatient + "  ID: " + m_dfCur.getStrDataOfTag(0x0010, 0x0020) + "\r\n";
			}
			if (chkBPtBirth.Checked) {
				strPatient = strPatient + "  Birthday: " + m_dfCur.getStrDataOfTag(0x0010, 0x0030) + "\r\n";
			}
			if (chkBPtSex.Checked) {
				strPatient = strPatient + "  Sex: " + m_dfCur.getStrDataOfTag(0x0010, 0x0040) + "\r\n";
			}
			if (chkBPtAge.Checked) {
				strPatient = strPatient + "  Age: " + m_dfCur.getStrDataOfTag(0x0010, 0x1010) + "\r\n";
			}
			if (chkBPtWeight.Checked) {
				strPatient = strPatient + "  Weight: " + m_dfCur.getStrDataOfTag(0x0010, 0x1030) + "\r\n";
			}
			// The "Patient's Information" heading is added only when at least one patient field
			// was chosen, so an all-unchecked state adds nothing.
			if (strPatient.Length > 0) {
				strPatient = "Patient's Information:\r\n" + strPatient;
			}
			string strTrial = "";
			// (0012,xxxx) are the clinical trial tags. The last line has no trailing line break
			// because nothing is appended after it.
			if (chkBTrial.Checked) {
				strTrial += "Trial:\r\n";
				strTrial = strTrial + "  SponserName:" + m_dfCur.getStrDataOfTag(0x0012, 0x0010) + "\r\n";
				strTrial = strTrial + "  ProtoId:" + m_dfCur.getStrDataOfTag(0x0012, 0x0020) + "\r\n";
				strTrial = strTrial + "  ProtoName:" + m_dfCur.getStrDataOfTag(0x0012, 0x0021) + "\r\n";
				strTrial = strTrial + "  SiteId:" + m_dfCur.getStrDataOfTag(0x0012, 0x0030) + "\r\n";
				strTrial = strTrial + "  SiteName:" + m_dfCur.getStrDataOfTag(0x0012, 0x0031) + "\r\n";
				strTrial = strTrial + "  SubjId:" + m_dfCur.getStrDataOfTag(0x0012, 0x0040) + "\r\n";
				strTrial = strTrial + "  ReadId:" + m_dfCur.getStrDataOfTag(0x0012, 0x0042) + "\r\n";
				strTrial = strTrial + "  TimeId:" + m_dfCur.getStrDataOfTag(0x0012, 0x0050) + "\r\n";
				strTrial = strTrial + "  TimeDesc:" + m_dfCur.getStrDataOfTag(0x0012, 0x0051) + "\r\n";
				strTrial = strTrial + "  CenterName:" + m_dfCur.getStrDataOfTag(0x0012, 0x0060);
			}
			m_strView = strStudy + strPatient + strTrial;
			m_dx.strTextTopLeft = m_strView;
		}

		/// <summary>表示画像の再計算</summary>
		/*!
		 *  @note WL/WW、白黒反転に従い表示用ビットマップを作成する
		 */
		private void reCalcImg()
		{
			int	iWw = (int)numWw.Value;
			int	iWl = (int)numWl.Value;
			// A window width below 1 is forced to 2, both for this call and in the control. This
			// happens before the null check, so it applies even with no file loaded.
			if (iWw < 1) {
				iWw = 2;
				numWw.Value = 2;
			}
			if (m_dfCur == null) {
				return;
			}
			// The frame is chosen by the image number control. A null plane means it could not be
			// read, and the error text is shown in place of an image.
			dcm_lib.plane plImg = m_dfCur.plImgNo((int)numImgNo.Value);
			if (plImg == null) {
				m_strView = FormMain_str.convCopyDcm_SrcReadFailed + "\n"
					+ string.Format(FormMain_str._FILE, m_dfCur.strFile) + "\n"
					+ m_dfCur.strError;
				m_dfCur.clearErrMsg();
				m_dx.strTextTopLeft = m_strView;
				m_dx.bmpImg = null;
				m_dx.redraw();
				return;
			}
			string strErr = null;
			// The invert checkbox is XORed with isMono1, so a MONOCHROME1 image is inverted by
			// default and the checkbox flips it back. For example, isMono1 true with the box
			// unchecked passes true.
			m_bmpView = dcm_lib.plane.calcBmpFromPlane(procPl(plImg), 0, false,
				chkBInv.Checked ^ m_dfCur.isMono1, new dcm_lib.Wlww(iWl, iWw), out strErr);
			// The bitmap is assigned even when strErr is set, and the error is then reported in a
			// message box.
			m_dx.bmpImg = m_bmpView;
			if (strErr != null) {
				MessageBox.Show(this, FormMain_str._PROG_ERR + "\n" + strErr, FormMain_str._CONV_NAME);
			}
		}

		/// <summary>再描画</summary>
		private void redraw()
		{
			m_dx.redraw();
		}

		/// <summary>表示の更新</summary>
		/*!
		 *  @note 初期値読込指示時は画像サイズ、WL/WWを現在ファイルの値に戻す
		 */
		private void updateView()
		{
			// This branch reads m_dfCur without a null check, so the default reset needs a current
			// file. It runs before the reload below and takes its size and WW/WL from the file
			// that is current before any reload.
			if (m_isTobeLoadDefault) {
				m_rectView = new Rectangle(0, 0, m_dfCur.iImgWidth, m_dfCur.iImgHeight);
				numWw.Value = (decimal)m_dfCur.dWw;
				numWl.Value = (decimal)m_dfCur.dWl;
				m_isTobeLoadDefault = false;
			}
			if (m_isImgParamChanged) {
				// Dropping the dictionary makes loadDcm create a new one, so mask or image-number
				// changes reach every file and not only the current one. A failed reload ends the
				// update before any drawing.
				m_dicDcmFile = null;
				m_isImgParamChanged = false;
				if (loadDcm()) {
					return;
				}
			}
			// numMag is a percentage computed in decimal and truncated. A width of 511 at 150
			// gives 766.5, stored as 766.
			m_rectView.Width = (int)(m_dfCur.iImgWidth * numMag.Value / 100);
			m_rectView.Height = (int)(m_dfCur.iImgHeight * numMag.Value / 100);
			m_dx.rectImg = m_rectView;
			// Text and image are rebuilt before the single redraw, so one frame shows both.
			reCalcText();
			reCalcImg();
			redraw();
		}
		#endregion

		#region ロード時、表示、終了移動時、終了処理
		/// <summary>フォームの表示準備</summary>
		/*!
		 *  @param sender eventSender.
		 *  @param e eventArg.
		 *  @note 設定ファイル読取、各入力タブの初期選択、出力形式候補の設定
		 */
		private void FormMain_Load(object sender, EventArgs e)
		{
			try
			{
				// The saved window position is applied through setWithinScreen before the rest of
				// the form is prepared.
				misc.Wnd.setWithinScreen(this, appSetting.ptFormMain);
				prepairForm();
				m_fontView = appSetting.fontPrev;
				m_dx.fontTopLeft = m_fontView;
				m_colView = appSetting.colPrev;
				m_dx.colTopLeft = m_colView;
				int	iLang = appSetting.iLang;
				// A stored language index outside the combo's range falls back to the first entry.
				if (iLang < 0 || cmBLang.Items.Count <= iLang) {
					iLang = 0;
				}
				cmBLang.SelectedIndex = iLang;
				cmbSpin.SelectedIndex = 0;
				cmBFmtDcm.Items.Clear();
				// The DICOM output format combo is rebuilt from FmtDcm.arW, and selecting index 0
				// needs that list to have at least one entry.
				foreach (dcm_lib.FmtDcm fmtD in dcm_lib.FmtDcm.arW) {
					cmBFmtDcm.Items.Add(fmtD.strExpW);
				}
				cmBFmtDcm.SelectedIndex = 0;
				// sm_strError holds an error recorded before the form was loaded, and it is shown
				// once the form exists.
				if (sm_strError != null) {
					MessageBox.Show(this, sm_strError);
				}
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}

		/// <summary>メインウインドウを閉じる記録</summary>
		/*!
		 *  @param sender eventSender.
		 *  @param e eventArg.
		 *  @note .NET 保存(記憶機能)利用、メインウインドウ位置、各入力詳細
		 */
		private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				// The watcher and DirectX resources are released before the settings are saved, so
				// a failure while saving still leaves them shut down.
				if (m_watcher != null)
				{
					stopWatcher();
				}
				disposeDirectX();
				// Formの位置とサイズを記憶 //////////
				appSetting.ptFormMain = this.Location;
				appSetting.strInputDirPrev = txtBIDir.Text;
				appSetting.isCopyNonDicomPrev = chkBCpNonDicom.Checked;
				appSetting.isInvEndianPrev = chkBImgEndian.Checked;
				appSetting.isOptDlgPrev = chkBOptDlg.Checked;
				appSetting.isOptFilePrev = chkBOptFile.Checked;
				appSetting.strOptFilePrev = txtBOptFile.Text;
				appSetting.strOutputDirPrev = txtBODir.Text;
				appSetting.isOutputPathPrev = chkBPath.Checked;
				appSetting.isExtPrev = chkBExt.Checked;
				appSetting.strOutputPathPrev = m_strOutputFilePath;
				appSetting.isOutputOverPrev = chkBOverWrite.Checked;
				appSetting.strLogFilePrev = txtBLogFile.Text;
				appSetting.isStudyPrev = chkBStudy.Checked;
				appSetting.isPtNamePrev = chkBPtName.Checked;
				appSetting.isPtIdPrev = chkBPtID.Checked;
				appSetting.isPtBirthPrev = chkBPtBirth.Checked;
				appSetting.isPtSexPrev = chkBPtSex.Checked;
				appSetting.isPtAgePrev = chkBPtAge.Checked;
				appSetting.isPtWeightPrev = chkBPtWeight.Checked;
				appSetting.iLang = cmBLang.SelectedIndex;
				appSetting.fontPrev = m_fontView;
				appSetting.colPrev = m_colView;

				appSetting.Save();
				// The message folder used for watched commands is deleted recursively. Errors are
				// ignored because files there may still be open, for example in Explorer.
				if (Directory.Exists(sm_strMsgDir)) {
					try {
						Directory.Delete(sm_strMsgDir, true);
					}
					catch {
					}
				}
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}

		/// <summary>
		/// Called from both Shown and Activated. lblLog is refreshed on every activation, and the
		/// rest runs only until m_isShown is set.
		/// </summary>
		private void myShown()
		{
			lblLog.Visible = appSetting.isReqLog;
			if (m_isShown) {
				return;
			}
			// If initializeDirectX or a command throws, m_isShown stays false, so the next
			// activation tries the whole start-up again.
			initializeDirectX();
			// GetCommandLineArgs puts the executable path first, so it is dropped. With no real
			// arguments, commander receives an empty array.
			string[] arArg = Environment.GetCommandLineArgs();
			// if コマンドラインから起動されてたら
			if (arArg != null && 0 < arArg.Length) {
				string[] arArg2 = new string[arArg.Length - 1];
				System.Array.Copy(arArg, 1, arArg2, 0, arArg.Length - 1);
				commander(arArg2);
			}
			// The watcher starts only after command-line commands have run, so those are handled
			// before any command that arrives through the folder.
			startWatcher();
			m_isShown = true;
		}

		/// <summary>フォームの描画前処理</summary>
		/*!
		 *  @param sender eventSender.
		 *  @param e eventArg.
		 *  @note コマンドライン起動時のコマンド処理
		 */
		private void FormMain_Shown(object sender, EventArgs e)
		{
			try
			{
				myShown();
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}

		private void FormMain_Activated(object sender, EventArgs e)
		{
			try
			{
				myShown();
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}

		/// <summary>フォームの描画</summary>
		/*!
		 *  @param sender eventSender.
		 *  @param e eventArg.
		 */
		private void FormMain_Paint(object sender, PaintEventArgs e)
		{
			try
			{
				// Painting only asks the renderer to draw its current state and rebuilds neither
				// text nor image.
				redraw();
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}
		#endregion 

		#region イベント処理
		#region 他アプリからWin変化による追加処理
		private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
		{
			try
			{
				// A display change releases DirectX in the Changing handler and rebuilds it in the
				// Changed handler, so the renderer never draws across the switch.
				restartDirectX();
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}

		private void SystemEvents_DisplaySettingsChanging(object sender, EventArgs e)
		{
			try
			{
				disposeDirectX();
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}

		private void SystemEvents_EventsThreadShutdown(object sender, EventArgs e)
		{
			try
			{
				// Shutdown of the system events thread releases DirectX without starting it again.
				disposeDirectX();
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}

		private void SystemEvents_InstalledFontsChanged(object sender, EventArgs e)
		{
			try
			{
				// A font installation change rebuilds the renderer, which draws the overlay text
				// with m_fontView.
				restartDirectX();
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}
		#endregion 

		#region メインフォームのドロップ機能
		/// <summary>ドロップ処理</summary>
		/*!
		 *  @param sender eventSender.
		 *  @param e eventArg.
		 *  @note ドロップされたファイル、フォルダ群をコマンドとして処理する。
		 */
		private void FormMain_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				string[] fileName;

				// ドロップされたファイル名の取得
				try
				{
					// A failure to read the dropped file list gets its own message with the stack
					// trace. Failures inside commander go to the outer catch instead.
					fileName = (string[])(e.Data.GetData(DataFormats.FileDrop, false));
				}
				catch (System.Exception exp)
				{
					MessageBox.Show(this, FormMain_str.FormMdi_DragDrop_Failed + "\n"
						+ string.Format(FormMain_str._EX_MSG, exp.Message) + "\n" + exp.StackTrace,
						FormMain_str._CONV_NAME);
					return;
				}
				// Dropped files and folders are treated like command-line arguments.
				commander(fileName);
				// If nothing is selected yet, the first item is selected, which fires
				// SelectedIndexChanged and loads it. Activate then brings the window forward,
				// because the drop comes from another application.
				if (listBInputFiles.Items.Count > 0 && listBInputFiles.SelectedIndex < 0) {
					listBInputFiles.SelectedIndex = 0;
				}
				Activate();
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}

		// ドラッグ＆ドロップでファイル名の受け取り可否を判定する
		private void FormMain_DragEnter(object sender, DragEventArgs e)
		{
			try
			{
				// Only file drops get the Copy effect. With None, Windows Forms does not raise
				// DragDrop.
				if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
					e.Effect = DragDropEffects.Copy;
				} else {
					e.Effect = DragDropEffects.None;
				}
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}
		#endregion 

		#region 外部からのコマンド通信による機能追加
		private void m_watcher_Created(object sender, FileSystemEventArgs e)
		{
			try
			{
				// The command is carried in the created file's name and not in its contents. The
				// name is percent-unescaped and then split into arguments.
				string strEnc = misc.EncDec.decPerEscToStr(e.Name);
				string[] arCmd = misc.EncDec.decodeCmdLine(strEnc);
				// A name that does not decode into a command is skipped, but its file is still
				// deleted.
				if (arCmd != null) {
					commander(arCmd);
				}
				try
				{
					// Delete errors are ignored. A file that is still locked stays in the folder.
					File.Delete(e.FullPath);
				}
				catch
				{
				}
				// The watcher is stopped and started again after each command, in that order.
				stopWatcher();
				startWatcher();
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}
		#endregion 
		#region INPUT TAB
		/// <summary>新INPUT Load</summary>
		/*!
		 *  @param sender eventSender.
		 *  @param e eventArg.
		 *  @note 入力ファイルリスト(.dcmci)を読み込む。
		 */
		private void btnILoad_Click(object sender, EventArgs e)
		{
			try
			{
				FileDialog dlgFile = new OpenFileDialog();
				dlgFile.DefaultExt = "dcmci";
				dlgFile.Filter = FormMain_str._FILTER_DCMCI + FormMain_str._FILTER_ALL;
				dlgFile.FilterIndex = 0;
				// Show the dialog and get result.
				if (DialogResult.OK != dlgFile.ShowDialog(this)) {
					dlgFile.Dispose();
					return;
				}
				string	strInputPath = dlgFile.FileName;
				dlgFile.Dispose();
				// if 失敗した
				if (loadIFile(strInputPath, true)) {
					return;
				}
				if (listBInputFiles.Items.Count > 0 && listBInputFiles.SelectedIndex < 0) {
					listBInputFiles.SelectedIndex = 0;
				}
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}

		/// <summary>新INPUT Save</summary>
		/*!
		 *  @param sender eventSender.
		 *  @param e eventArg.
		 *  @note 現状の入力元フォルダ、ファイル群を入力ファイルリスト(.dcmci)に保存する。
		 */
		private void btnISave_Click(object sender, EventArgs e)
		{
			try
			{
				FileDialog dlgFile = new SaveFileDialog();
				dlgFile.DefaultExt = "dcmci";
				dlgFile.Filter = FormMain_str._FILTER_DCMCI + FormMain_str._FILTER_ALL;
				dlgFile.FilterIndex = 0;
				// Show the dialog and get result.
				if (DialogResult.OK != dlgFile.ShowDialog(this)) {
					dlgFile.Dispose();
					return;
				}
				// The .dcmci layout is a header line, then the input folder, then one full path
				// per list item, joined as folder + "\" + item.
				StreamWriter sw = new StreamWriter(dlgFile.FileName);
				dlgFile.Dispose();
				sw.WriteLine(STR_DCMCI_LINE1);
				sw.WriteLine(m_strIDir);
				foreach (string str in listBInputFiles.Items) {
					sw.WriteLine(m_strIDir + "\\" + str);
				}
				sw.Flush();
				// Close also flushes the writer, so the explicit Flush and Dispose add nothing to
				// what is written.
				sw.Close();
				sw.Dispose();
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}

		/// <summary>テキストフィールドから入力元への値更新</summary>
		/*!
		 *  @param sender eventSender.
		 *  @param e eventArg.
		 */
		private void txtBIDir_Leave(object sender, EventArgs e)
		{
			try
			{
				// An unchanged folder skips validation, so leaving the field without editing has
				// no cost.
				if (m_strIDir == txtBIDir.Text) {
					return;
				}
				// 更新に失敗した場合
				if (updateIDir(txtBIDir.Text, true)) {
					txtBIDir.Text = m_strIDir;
					txtBIDir.Focus();
					return;
				}
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}

		#region INPUT TAB FILE
		/// <summary>入力元フォルダ設定</summary>
		/*!
		 *  @param sender eventSender.
		 *  @param e eventArg.
		 *  @note リストが空でなければ確認の上クリアし、選択したフォルダで入力元を更新する
		 */
		private void btnIDirRef_Click(object sender, EventArgs e)
		{
			try
			{
				int	iInpSetting = appSetting.iInputSetting;
				// When iInputSetting equals 4 the folder change is refused with a message.
				if (4 == iInpSetting) {
					MessageBox.Show(this, FormMain_str._NotAllowed, FormMain_str._CONV_NAME);
					return;
				}
				// リストに値があったら
				if (0 < listBInputFiles.Items.Count) {
					// if リスト削除許容しない場合
					if (DialogResult.Yes != MessageBox.Show(this, FormMain_str.btnInputDir_Click_ClearAsk,
							FormMain_str._CONV_NAME, MessageBoxButtons.YesNo,
							MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2)) {
					return;
					}
					// リスト削除
					listBInputFiles.Items.Clear();
				}
				// The cache is cleared before the folder dialog opens, so cancelling the dialog
				// still leaves the cache empty.
				if (m_dicDcmFile != null) {
					m_dicDcmFile.Clear();
				}
				FolderBrowserDialog dlgFolder = new FolderBrowserDialog();
				dlgFolder.Description = FormMain_str.btnInputDir_Click_Desc;
				// フォルダ選択ダイアログの初期表示
				string strInitFolder = misc.MyPath.strPathDirExistUp(txtBIDir.Text, false);
				dlgFolder.SelectedPath = strInitFolder;
				if (DialogResult.OK != dlgFolder.ShowDialog()) {
					return;
				}
				string strInputPath = dlgFolder.SelectedPath;
				dlgFolder.Dispose();
				// 更新に失敗した場合
				if (updateIDir(strInputPath, true)) {
					return;
				}
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}

		/// <summary>入力元フォルダ表示</summary>
		/*!
		 *  @param sender eventSender.
		 *  @param e eventArg.
		 *  @note ProcessStart 参照フォルダ上、快速表示
		 */
		private void btnIDirOpen_Click(object sender, EventArgs e)
		{
			try
			{
				// The folder text goes straight to Process.Start, which opens it in the shell. A
				// bad path ends up in errMsgBox.
				Process.Start(txtBIDir.Text);
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}

		/// <summary>入力室選択時処理</summary>
		/*!
		 *  @param sender eventSender.
		 *  @param e eventArg.
		 *  @note 入力元からの参照ファイル名選択時、現ファイル名更新、リロード、画像表示スライドTabPage再表示
		 */
		private void listBInputFiles_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// A negative index means nothing is selected, for example after Clear, and is
				// ignored.
				if (0 > listBInputFiles.SelectedIndex) {
					return;
				}
				string strFileSel = listBInputFiles.SelectedItem.ToString();
				// パラメータ整合失敗なら終了、失敗でなければ ロード実施
				m_strCurFile = m_strIDir + "\\" + strFileSel;
				// The flag is cleared here after the cache is dropped, so the updateView below
				// does not reload a second time.
				if (m_isImgParamChanged) {
					m_dicDcmFile = null;
					m_isImgParamChanged = false;
				}
				// Any loadDcm failure, including an empty path, labels the file "Non DICOM" and
				// skips the view update.
				if (loadDcm()) {
					txtBEndianCur.Text = "Non DICOM";
					return; 
				}
				// The format label is only updated when the file, its format and the format text
				// are all present. Otherwise the previous text stays.
				if (m_dfCur != null && m_dfCur.fmtDcm != null && m_dfCur.fmtDcm.strExp != null) {
					txtBEndianCur.Text = m_dfCur.fmtDcm.strExp;
				}
				updateView();
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}
		#endregion
		#region INPUT TAB
		#region INPUT TAB LIST
		/// <summary>入力ファイル追加</summary>
		/*!
		 *  @param sender eventSender.
		 *  @param e eventArg.
		 *  @note OpenFileDlg で複数OK によるファイル群処理
		 */
		private void btnAddFiles_Click(object sender, EventArgs e)
		{
			try
			{
				// updateIDir checks the current input folder again before files are added against
				// it.
				if (updateIDir(m_strIDir, true)) {
					return;
				}
				OpenFileDialog dlgFile = new OpenFileDialog();
				dlgFile.Multiselect = true;
				dlgFile.InitialDirectory = m_strIDir;
				if (DialogResult.OK != dlgFile.ShowDialog()) {
					return;
				}
				foreach (string strFileName in dlgFile.FileNames) {
					// Adding stops at the first file that fails, and files added before it stay in
					// the list.
					if (addFile(strFileName, true)) {
						return;
					}
				}
				if (listBInputFiles.Items.Count > 0 && listBInputFiles.SelectedIndex < 0) {
					listBInputFiles.SelectedIndex = 0;
				}
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}

		/// <summary>フォルダ内ファイル追加</summary>
		/*!
		 *  @param sender eventSender.
		 *  @param e eventArg.
		 *  @note 選択フォルダ内のファイル群を確認の上追加
		 */
		private void btnAddDir_Click(object sender, EventArgs e)
		{
			try
			{
				if (updateIDir(m_strIDir, true)) {
					return;
				}
				FolderBrowserDialog dlgFolder = new FolderBrowserDialog();
				dlgFolder.SelectedPath = misc.MyPath.strPathDirExistUp(m_strIDir, false);
				if (DialogResult.OK != dlgFolder.ShowDialog()) {
					return;
				}
				// The folder is only added after a second confirmation, with No as the default
				// button.
				if (DialogResult.Yes != MessageBox.Show(this, FormMain_str.btnAddDir_Click_AddFilesAsk,
						FormMain_str._CONV_NAME, MessageBoxButtons.YesNo,
						MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2)) {
					return;
				}
				addFilesFromDir(dlgFolder.SelectedPath, true);
				if (listBInputFiles.Items.Count > 0 && listBInputFiles.SelectedIndex < 0) {
					listBInputFiles.SelectedIndex = 0;
				}
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}

		/// <summary>入力元ファイル削除</summary>
		/*!
		 *  @param sender eventSender.
		 *  @param e eventArg.
		 *  @note 選択処理すべてのファイル、ファイルラベル削除
		 */
		private void btnDelFile_Click(object sender, EventArgs e)
		{
			try
			{
				if(checkListSelected(true)) {
					return;
				}
				// SelectedIndices changes as items are removed. Going from the highest index down
				// keeps each lower index valid: with 1 and 3 selected, 3 is removed first and then
				// 1.
				for (int idx = listBInputFiles.SelectedIndices.Count - 1; 0 <= idx; idx--) {
					listBInputFiles.Items.RemoveAt(listBInputFiles.SelectedIndices[idx]);
				}
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}

		/// <summary>入力元ファイル全削除</summary>
		/*!
		 *  @param sender eventSender.
		 *  @param e eventArg.
		 *  @note ファイル、入力元ファイルラベル全削除
		 */
		private void btnDelAll_Click(object sender, EventArgs e)
		{
			try
			{
				// A true result from checkListNotEmpty stops the clear. The confirmation uses
				// OK/Cancel with Cancel as the default.
				if (checkListNotEmpty(true)) {
					return;
				}
				if (DialogResult.OK != MessageBox.Show(this, FormMain_str.btnDelAll_Click_Ask,
						FormMain_str._CONV_NAME, MessageBoxButtons.OKCancel,
						MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2)) {
					return;
				}
				listBInputFiles.Items.Clear();
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}
		#endregion
		#region RIGHT
		#region 文字系情報表示
		/// <summary>ヘッダ情報表示</summary>
		/*!
		 *  @param sender eventSender.
		 *  @param e eventArg.
		 *  @note ナビゲーション：ヘッダファイル情報表示
		 */
		private void btnShowHeader_Click(object sender, EventArgs e)
		{
			try
			{
				// A true result from checkDcmFileForm stops the action before m_dfCur is used.
				if (checkDcmFileForm()) {
					return;
				}

				StringWriter twHeader = new StringWriter();
				// swHeader returns true on failure, and the file's error text is shown.
				if (m_dfCur.swHeader(twHeader)) {
					MessageBox.Show(this, FormMain_str.btnShowHeader_Click_Failed + "\n"
						+ m_dfCur.strError, FormMain_str._CONV_NAME);
					return;
				}
				dcm_lib.FormText FrmMain = new dcm_lib.FormText();
				// The header window is modeless and owned by the main form, so it stays above the
				// main form and closes with it. Several can be open at once.
				AddOwnedForm(FrmMain);
				FrmMain.txtHeader = twHeader.ToString();
				FrmMain.Text = m_strCurFile;	// Window中央上部に表示
				FrmMain.Show();
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}

		/// <summary>画像形式情報の表示</summary>
		/*!
		 *  @param sender eventSender.
		 *  @param e eventArg.
		 *  @note 初期値で画像を再表示
		 */
		private void btnShowImg_Click(object sender, EventArgs e)
		{
			try
			{
				if (checkDcmFileForm()) {
					return;
				}
				// The flag makes updateView reset the view size and WW/WL to the file's own
				// values.
				m_isTobeLoadDefault = true;
				updateView();
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}
		#endregion
		#region コピー用全パラメータ読取
		private void btnCLoad_Click(object sender, EventArgs e)
		{
			try
			{
				FileDialog dlgFile = new OpenFileDialog();
				dlgFile.DefaultExt = "dcmcc";
				dlgFile.Filter = FormMain_str._FILTER_DCMCC + FormMain_str._FILTER_ALL;
				dlgFile.FilterIndex = 0;
				// Show the dialog and get result.
				if (DialogResult.OK != dlgFile.ShowDialog()) {
					dlgFile.Dispose();
					return;
				}
				string	strNewIFile = dlgFile.FileName;
				dlgFile.Dispose();
				// if 失敗した
				if (loadCFile(strNewIFile, true)) {
					return;
				}
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}

		private void btnCSave_Click(object sender, EventArgs e)
		{
			try
			{
				FileDialog dlgFile = new SaveFileDialog();
				dlgFile.DefaultExt = "dcmcc";
				dlgFile.Filter = FormMain_str._FILTER_DCMCC + FormMain_str._FILTER_ALL;
				dlgFile.FilterIndex = 0;
				dlgFile.CheckFileExists = false;
				// Show the dialog and get result.
				if (DialogResult.OK != dlgFile.ShowDialog()) {
					dlgFile.Dispose();
					return;
				}
				StreamWriter swConvC = new StreamWriter(dlgFile.FileName);
				dlgFile.Dispose();
				// The .dcmcc layout is a header line, one marker line per tab, that tab's
				// controls, STR_DCMCC_SPLIT, and finally the option dialog's data. The Controls
				// collections hold only direct children, so nested controls are not written.
				swConvC.WriteLine(STR_DCMCC_LINE1);
				swConvC.WriteLine("### Main Opt TAB Filter    ###");
				foreach (Control ctrl in tabPgFilter.Controls) {
					misc.EncDec.saveCtrlToFs(ctrl, swConvC);
				}
				swConvC.WriteLine("### Main Opt TAB Format    ###");
				foreach (Control ctrl in tabPgFormat.Controls) {
					// Controls whose names end in "Cur", such as txtBEndianCur, show the current
					// file's state and are not written as settings.
					if (!ctrl.Name.EndsWith("Cur")) {
						misc.EncDec.saveCtrlToFs(ctrl, swConvC);
					}
				}
				swConvC.WriteLine("### Main Opt TAB Header    ###");
				foreach (Control ctrl in tabPgHeader.Controls) {
					misc.EncDec.saveCtrlToFs(ctrl, swConvC);
				}
				swConvC.WriteLine("### Main Opt TAB Image     ###");
				foreach (Control ctrl in tabPgImg.Controls) {
					misc.EncDec.saveCtrlToFs(ctrl, swConvC);
				}
				swConvC.WriteLine("### Main Opt TAB Path      ###");
				foreach (Control ctrl in tabPgOut.Controls) {
					misc.EncDec.saveCtrlToFs(ctrl, swConvC);
				}
				swConvC.WriteLine(STR_DCMCC_SPLIT);
				m_FrmOpt.saveOpt(swConvC);
				swConvC.Flush();
				swConvC.Close();
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}
		#endregion
		#region FILTER TAB PAGE
		// 日付制限有効
		/// <summary>チェック状態に従いコントロールの有効無効を切替</summary>
		/*!
		 *  @param sender eventSender.
		 *  @param e eventArg.
		 */
		private void chkBDate_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				// The date range fields and their flag are only editable while date filtering is
				// on.
				dtPkStart.Enabled = chkBDate.Checked;
				dtPkEnd.Enabled = chkBDate.Checked;
				chkBDateOut.Enabled = chkBDate.Checked;
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}

		// 画像番号制限有効
		/// <summary>チェック状態に従いコントロールの有効無効を切替</summary>
		/*!
		 *  @param sender eventSender.
		 *  @param e eventArg.
		 */
		private void chkBLoc_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				// The image number range fields follow the same rule as the date fields.
				numLocStart.Enabled = chkBLoc.Checked;
				numLocEnd.Enabled = chkBLoc.Checked;
				chkBLocOut.Enabled = chkBLoc.Checked;
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}
		#endregion
		#region FORMAT TAB PAGE
		#region
		// 変換出力有効
		/// <summary>チェック状態に従いコントロールの有効無効を切替</summary>
		/*!
		 *  @param sender eventSender.
		 *  @param e eventArg.
		 */
		private void chkBToImg_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				cmBConvImg.Enabled = chkBToImg.Checked;
				// When conversion is switched on, the first image format is chosen if none is
				// selected, so a format is always set.
				if (chkBToImg.Checked && cmBConvImg.SelectedIndex < 0) {
					cmBConvImg.SelectedIndex = 0;
				}
				chkBConvWlww.Enabled = chkBToImg.Checked;
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}

		// WLWW複数出力有効
		/// <summary>チェック状態に従いコントロールの有効無効を切替</summary>
		/*!
		 *  @param sender eventSender.
		 *  @param e eventArg.
		 */
		private void chkBConvWlww_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				// The WL/WW fields need both conversion and the multiple WL/WW option to be on.
				numConvWl.Enabled = chkBToImg.Checked && chkBConvWlww.Checked;
				numConvWw.Enabled = chkBToImg.Checked && chkBConvWlww.Checked;
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}
		#endregion
		#region
		// ファイル出力(endian)有効
		/// <summary>チェック状態に従いコントロールの有効無効を切替</summary>
		/*!
		 *  @param sender eventSender.
		 *  @param e eventArg.
		 */
		private void chkBFileEndian_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				// The DICOM format combo follows chkBConvFmtDcm and not the checkbox named in this
				// handler.
				cmBFmtDcm.Enabled = chkBConvFmtDcm.Checked;
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}
		#endregion
		#region INPUT TAB PAGE
		// オプションファイル有効
		private void chkBOptFile_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				// The field and button are only enabled when the box is ticked and
				// m_isPossibleOptFile is true. Focus moves to the browse button.
				if (chkBOptFile.Checked && m_isPossibleOptFile) {
					txtBOptFile.Enabled = true;
					btnOptFile.Enabled = true;
					btnOptFile.Focus();
				} else {
					txtBOptFile.Enabled = false;
					btnOptFile.Enabled = false;
				}
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}

		/// <summary>テキストフィールドロスト後のオプションファイル更新</summary>
		/*!
		 *  @param sender eventSender.
		 *  @param e eventArg.
		 *  @note 現在値と異なる場合に更新し、失敗時は元の値に戻す
		 */
		private void txtBOptFile_Leave(object sender, EventArgs e)
		{
			try
			{
				// An unchanged text skips updateOptFile. On failure the accepted value is put back
				// and focus returns to the field.
				if (m_strOptFile == txtBOptFile.Text) {
					return;
				}
				// 更新に失敗した場合
				if (updateOptFile(txtBOptFile.Text, true)) {
					txtBOptFile.Text = m_strOptFile;
					txtBOptFile.Focus();
					return;
				}
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}

		/// <summary>ユーザー指示によるオプションファイル選択</summary>
		/*!
		 *  @param sender eventSender.
		 *  @param e eventArg.
		 *  @note 選択したファイルでオプションファイルを更新する
		 */
		private void btnOptFile_Click(object sender, EventArgs e)
		{
			try
			{
				// 指示不可なら即終了
				int	iOptSetting = appSetting.iOptSetting;
				// When iOptSetting equals 4 the dialog is not shown, and unlike the input folder
				// case no message appears.
				if (4 == iOptSetting) {
					return;
				}
				OpenFileDialog dlgFile = new OpenFileDialog();
				// 初期表示ファイル
				if (Directory.Exists(txtBOptFile.Text)) {
					dlgFile.InitialDirectory = txtBOptFile.Text;
				} else if (File.Exists(txtBOptFile.Text)) {
					dlgFile.FileName = txtBOptFile.Text;
				}
				// Show the dialog and get result.
				if (DialogResult.OK != dlgFile.ShowDialog()) {
					return;
				}
				string strOptPath = dlgFile.FileName;
				dlgFile.Dispose();
				// The result of updateOptFile is not checked here.
				updateOptFile(strOptPath, true);
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}
		#endregion
		#region OUTPUT TAB PAGE
		/// <summary>ProcessStart マニュアルを開く</summary>
		private void lblLinkConv_Click(object sender, EventArgs e)
		{
			try
			{
				// The manual is opened from the application folder with the shell's default
				// program for its file type.
				Process.Start(Application.StartupPath + "\\" + FormMain_str._CONV_MANUAL);
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}
		#endregion
		#region HEADER TAB PAGE and IMAGE TAB PAGE
		/// <summary>チェック状態に従いコントロールの有効無効を切替</summary>
		/*!
		 *  @param sender eventSender.
		 *  @param e eventArg.
		 */
		private void chkBOptDlg_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				// The option dialog button is enabled only while the box is ticked, and it gets
				// focus when enabled.
				if (chkBOptDlg.Checked) {
					btnOptDlg.Enabled = true;
					btnOptDlg.Focus();
				} else {
					btnOptDlg.Enabled = false;
				}
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}

		/// <summary>現在ファイルを渡してオプションダイアログを表示</summary>
		/*!
		 *  @param sender eventSender.
		 *  @param e eventArg.
		 */
		private void btnOptDlg_Click(object sender, EventArgs e)
		{
			try
			{
				// The current file, which may be null, is handed to the option form before it is
				// shown modally. Cancel returns, and any other result also ends here.
				m_FrmOpt.dicomFile = m_dfCur;
				if (DialogResult.Cancel == m_FrmOpt.ShowDialog()) {
					return;
				}
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}
		#endregion
		#region FILTER TAB PAGE(あぶない)
		// 画像選択
		/// <summary>閲覧画像の変更時に_m_isImgParamChangedを設定</summary>
		/*!
		 *  @param sender eventSender.
		 *  @param e eventArg.
		 */
		private void numImgIdx_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				// Only the flag is set. Files are read again on the next selection change or view
				// update, which drop the whole cache.
				m_isImgParamChanged = true;
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}
		#endregion
		#region IMAGE TAB
		// マスク操作有効
		/// <summary>チェック状態に従いコントロールの有効無効を切替、_m_isImgParamChangedを更新</summary>
		/*!
		 *  @param sender eventSender.
		 *  @param e eventArg.
		 */
		private void chkBMask_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				// The four mask fields follow the checkbox. Setting the flag makes the next load
				// reapply the mask through updateMask to every file.
				numMaskX.Enabled = chkBMask.Checked;
				numMaskY.Enabled = chkBMask.Checked;
				numMaskH.Enabled = chkBMask.Checked;
				numMaskW.Enabled = chkBMask.Checked;
				m_isImgParamChanged = true;
			}
			catch (System.Exception exp)
			{
				errMsgBox(this, exp);
			}
		}
		#endregion
		#endregion
		#endregion
		#endregion
		#endregion
		#endregion
		#endregion
	}/*<! メインウインドウ(class FormMain)の末尾*/
}/* [EOF]dcm_conv.cs */
