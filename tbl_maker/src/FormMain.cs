/*
 * Gathers a list of file paths and a list of DICOM element definitions (dcmEleStd), then builds a
 * grid with one row per file and one column per element, filled from dcmFile.getStrDataOfTag.
 * Every edit to either list sets m_isDirty. tabCMain_SelectedIndexChanged rebuilds the grid
 * through makeTable only when the third tab is entered while that flag is set, and then clears it.
 * Both lists can be written to and read back from line-based text files whose '#' lines are
 * skipped, and the grid can be exported as tab- or comma-separated text. Window position, size,
 * font, language and the last folder of each dialog live in Properties.Settings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

using misc;
using dcm_lib;

namespace tbl_maker
{
    /// <summary>
    /// メインフォーム
    /// </summary>
    public partial class FormMain : Form
    {
        // フォーマットテキスト
        private const string STR_TBLMF_LINE1
            = "# TABLE Maker File List";
        /// <summary>
        /// Written as the first line of a saved tag list. Because it starts with '#',
        /// btnListTLoad_Click skips it when the file is read back, as the file-list loader does
        /// with STR_TBLMF_LINE1.
        /// </summary>
        private const string STR_TBLMT_LINE1
            = "# TABLE Maker Tag List";

        // メモリに格納する拡張文字列（ピリオド無し）
        private const string STR_TBMFL = "tbmfl";
        /// <summary>
        /// Handed to the dialogs' DefaultExt without a leading period: STR_TBMFL for file lists and
        /// STR_TBMTL for tag lists.
        /// </summary>
        private const string STR_TBMTL = "tbmtl";
        /// <summary>
        /// Default extension for an exported table, whichever separator is chosen.
        /// </summary>
        private const string STR_TXT = "txt";

        // 作業フラグ
        private bool m_isDirty;
        // ロード完了フラグ
        private bool m_isLoaded;

        // アセンブリ設定
        Properties.Settings appSetting = Properties.Settings.Default;

        // フォーム初期化
        public FormMain()
        {
			// アセンブリバージョンが上がっていて、
			// appSetting.Upgrade()が実行されていないときは、それをさせる。

			// 設置日時が不正なら
			DateTime dtMin = new DateTime( 1900, 1, 1 );
			// A saved install time before 1900 means the settings have not been carried over yet,
			// so Upgrade pulls values from a previous version's settings store. If the value is
			// still below the floor it is set to now. Nothing is saved here; the new value reaches
			// disk with the next appSetting.Save() call.
			if( appSetting.dtInstall < dtMin ) {
				appSetting.Upgrade();

				// 再度設置日時をチェック
				if( appSetting.dtInstall < dtMin ) {
					// それでもまだ不正なら初回起動と判断
					appSetting.dtInstall = DateTime.Now;
				}
			}


            // 言語をここで設定しなければならない。
            // InitializeComponent()に入ると、そのメソッド内で
            // リソースが呼ばれて、ここで言語を設定しても効かなくなる。
            string strLang = appSetting.strLang;
            // A null or empty language keeps the thread's current UI culture, which is what the
            // first language combo entry stores (see cmBLang_SelectedIndexChanged).
            if( null != strLang  &&  0 < strLang.Length )
            {	System.Threading.Thread.CurrentThread.CurrentUICulture
                    = new System.Globalization.CultureInfo( strLang );
            }

            InitializeComponent();

            // 初期化必要なフラグ類

            m_isDirty = false;
            // m_isDirty starts false, so entering the table tab before any list edit builds
            // nothing. m_isLoaded stays false until FormMain_Load finishes, which keeps
            // cmBLang_SelectedIndexChanged from acting on the index set during loading.
            m_isLoaded
                = false;
        }

        // フォント設定
        void setFont( Font fontArg )
        {
            // A null font leaves the current fonts and the stored setting untouched.
            if( null == fontArg ) return;

            lstBFiles.Font = fontArg;
            lstBTags.Font = fontArg;
            // The grid gets the font through its default cell style, so the cells makeTable adds
            // pick it up without setting it per cell.
            dGVTable.DefaultCellStyle.Font = fontArg;

            // Stored and saved at once, so FormMain_Load restores it on the next start.
            appSetting.fontAll = fontArg;
            appSetting.Save();
        }

        // ウィンドウサイズにパーツの大きさを追従
        void adjWndSize()
        {
            // Every size is derived from the client area with fixed margins. For example, a client
            // height of 440 gives a tab height of 400, a file list height of 360 and a tag list
            // height of 288.
            tabCMain.Height = this.ClientSize.Height - 40;

            lstBFiles.Width = tabCMain.Width - 125;
            lstBFiles.Height = tabCMain.Height - 40;

            lstBTags.Width = tabCMain.Width - 125;
            lstBTags.Height = tabCMain.Height - 112;

            int iWTmp = tabCMain.Width;
            // Combo width is the tab width minus 216, floored at 50. The two branches meet at a
            // tab width of 266, so a 600-pixel tab gives 384 and anything up to 266 gives 50.
            iWTmp = ( 266 < iWTmp ? iWTmp - 216 : 50 );
            cmBGrp.Width = iWTmp;
            cmBTag.Width = iWTmp;
            // The hex input boxes are right-aligned with the tag list's right edge, so they follow
            // it as the list widens.
            txtBGrp.Left = lstBTags.Left + lstBTags.Width - txtBGrp.Width;
            txtBTag.Left = lstBTags.Left + lstBTags.Width - txtBTag.Width;

            dGVTable.Width = tabCMain.Width - 125;
            dGVTable.Height = tabCMain.Height - 40;
        }

        #region フォームメインでのイベント処理

        // フォームロード時
        private void FormMain_Load( object sender, EventArgs e )
        {
            // Any exception during loading is swallowed. It also leaves m_isLoaded false, so for
            // this session later language choices are ignored.
            try
            {
                // ウィンドウが画面外に出ないように設定
                Wnd.setWithinScreen( this,
                    appSetting.ptFormMain, appSetting.szFormMain,
                    new System.Drawing.Size( 634, 478 ) );

                adjWndSize();
                setFont( appSetting.fontAll );

				// 言語
                int iIndex = 0;
                // Maps the stored code to a combo index: "en" to 1, "ja" to 2, and anything else,
                // including an empty string, to 0.
                switch( appSetting.strLang )
                {
                case "en":  // English
                    iIndex= 1;
                    break;
                case "ja":  // Japanese
                    iIndex = 2;
                    break;
                }
                // Falls back to 0 if the combo holds fewer items than the mapped index needs.
                if( iIndex < 0  ||  cmBLang.Items.Count <= iIndex )
                { iIndex= 0;
                }
                // This assignment raises cmBLang_SelectedIndexChanged, which does nothing yet
                // because m_isLoaded is still false. Setting the flag only afterwards keeps the
                // restart notice from appearing at startup.
                cmBLang.SelectedIndex = iIndex;

 
                m_isLoaded = true;
            }
            catch
            {
            }
        }
        // ファイルクローズ時
        private void FormMain_FormClosing( object sender,
                                            FormClosingEventArgs e )
        {
            try
            {
                // This Save also writes settings that were changed without an immediate save, such
                // as the language choice and the list and table folders. Exceptions are swallowed
                // so a settings failure cannot block closing.
                appSetting.ptFormMain = this.Location;
                appSetting.szFormMain = this.Size;
                appSetting.Save();
            }
            catch
            {
            }
        }
        // フォームサイズ変更
        private void FormMain_SizeChanged( object sender, EventArgs e )
        {
            try
            {
                adjWndSize();
            }
            catch
            {
            }
        }

        #endregion

        #region ファイル追加周りの処理

        /// <summary>
        /// Adds each path that currently exists as a file; null entries and missing paths are
        /// skipped without notice. Duplicates are not checked, so the same path can appear twice.
        /// Because the list box is sorted, each path lands in sorted position rather than at the
        /// end.
        /// </summary>
        void addFilesToList(string[] astrFilesArg)
        {
            if (null == astrFilesArg) throw new ArgumentNullException("astrFilesArg");

            foreach (string strFile in astrFilesArg)
            {	// ファイルが存在しなければ何もしない
                if (null != strFile && File.Exists(strFile))
                {
                    lstBFiles.Items.Add(strFile);
                }
            }
        }

        /// <summary>
        /// Adds the files of a folder and, when isSubDirArg is true, walks depth-first into every
        /// subfolder. Returns true only when a folder does not exist, and a true from any subfolder
        /// stops the walk and is passed up. A completed walk returns false.
        /// </summary>
        bool addDirToList(string strDirArg, bool isSubDirArg)
        {
            if (null == strDirArg) throw new ArgumentNullException("strDirArg");

            // ディレクトリが存在しなければここで処理終了
            if (!Directory.Exists(strDirArg))
            { return true;
            }


            // 親ディレクトリのファイルを追加する
            addFilesToList(Directory.GetFiles(strDirArg));

            // Without recursion the walk ends here, after the top-level files.
            if (!isSubDirArg)
            {
                return false;
            }

            // サブディレクトリのファイルを追加する
            foreach (string strDir in Directory.GetDirectories(strDirArg))
            {
                if (addDirToList(strDir, true))
                {
                    return true;
                }
            }

            return false;
        }

        // ファイル追加
        private void btnFilesAdd_Click( object sender, EventArgs e )
        {
            try
            {
                // Multiselect lets several files come back through FileNames in one go.
                OpenFileDialog ofdl = new OpenFileDialog();
                ofdl.Multiselect = true;
                ofdl.InitialDirectory
                    = appSetting.strAddFilesDir;
                if( DialogResult.OK != ofdl.ShowDialog( this ) )
                {
                    ofdl.Dispose();
                    return;
                }

                m_isDirty = true;
                addFilesToList( ofdl.FileNames );

                // 保存するダイアログの位置を更新する
                appSetting.strAddFilesDir
                    = MyPath.strPathDirFromFile( ofdl.FileName );
                // FileName is the first selected file, so the next dialog opens in the folder this
                // one ended in.
                appSetting.Save();
            }
            catch( Exception ex )
            {
                Share.errMsgBox( this, ex );
            }
        }
        // ディレクトリ追加
        private void btnDirAdd_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog fbdl = new FolderBrowserDialog();
                fbdl.SelectedPath
                    = MyPath.strPathDirExistUp(appSetting.strAddDir, false);
                if (DialogResult.OK != fbdl.ShowDialog(this))
                {
                    fbdl.Dispose();
                    return;
                }

                m_isDirty = true;

                // Subfolders are always included when a folder is added from this button.
                addDirToList(fbdl.SelectedPath, true);

                // DICOMディレクトリのダイアログの位置を更新する
                appSetting.strAddDir = fbdl.SelectedPath;
                appSetting.Save();
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }
        // ヘッダ情報表示
        private void btnShowHeader_Click(object sender, EventArgs e)
        {
            try
            {
                // SelectedIndex is -1 when nothing is selected. With several lines selected, the
                // first one is used.
                if( lstBFiles.SelectedIndex < 0 )
                {
                    MessageBox.Show( this,
                        FormMain_str.btnShowHeader_Click_SelFile,
                        FormMain_str._APP_NAME );
                    return;
                }

                string strFile = lstBFiles.SelectedItem.ToString();
                // Paths loaded from a file list are not checked when added, so existence is
                // checked here before reading.
                if( !File.Exists( strFile ) )
                {
                    MessageBox.Show( this,
                        FormMain_str.btnShowHeader_Click_NotExist
                        + "\n" + string.Format(
                        FormMain_str._FILE, strFile ),
                        FormMain_str._APP_NAME );
                    return;
                }

                // ファイル読込
                dcmFile dcmf = new dcmFile();
                // loadFile reports failure by returning true, which is shown here as a non-DICOM
                // file.
                if( dcmf.loadFile( strFile ) )
                {
                    MessageBox.Show( this,
                        FormMain_str.btnShowHeader_Click_NonDicom
                        + "\n" + string.Format(
                        FormMain_str._FILE, strFile ),
                        FormMain_str._APP_NAME );
                    return;
                }

                // バッファストリーム読込
                StringWriter sw = new StringWriter();
                // swHeader also signals failure with true; dcmf.strError then carries the reason
                // shown to the user.
                if( dcmf.swHeader( sw ) )
                {
                    MessageBox.Show( this,
                        FormMain_str.btnShowHeader_Click_Failed
                        + "\n" + dcmf.strError,
                        FormMain_str._APP_NAME );
                    return;
                }

                // テキストデータ表示
                FormText fText = new FormText();
                // The header window is modeless and owned by this form, so several can be open at
                // once and they stay in front of the main window.
                this.AddOwnedForm( fText );
                fText.txtHeader = sw.ToString();
                fText.Text = strFile;
                fText.Show();
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }
        // 選択ファイル削除
        private void btnSelFDel_Click( object sender, EventArgs e )
        {
            try
            {
                // The flag is set even when nothing is selected and nothing is removed.
                m_isDirty = true;

                int iNo;
                for( iNo= lstBFiles.SelectedIndices.Count - 1;  0 <= iNo;  iNo-- )
                {
                    lstBFiles.Items.RemoveAt(
                        lstBFiles.SelectedIndices[iNo] );
                }
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }
        // 全ファイル削除
        private void btnAllFDel_Click( object sender, EventArgs e )
        {
            try
            {
                // 全項目削除したら、その作業を取消できない。
                // そのため、作業再確認をするダイアログを入れて、
                // うっかり削除を防ぐ。
                if( DialogResult.OK != MessageBox.Show(
                    this, FormMain_str.btnAllFDel_Click_Ask,
                    FormMain_str._APP_NAME, MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2 ) )
                {
                    return;
                }

                m_isDirty = true;

                lstBFiles.Items.Clear();
            }
            catch( Exception ex )
            {
                Share.errMsgBox( this, ex );
            }
        }
        // 選択ファイル上移動
        private void btnSelFUp_Click( object sender, EventArgs e )
        {
            try
            {
                int iNo = lstBFiles.SelectedIndex;
                // An index below 1 covers both no selection (-1) and the top line (0). Only the
                // first selected line moves, and the selection is reset onto it at its new
                // position.
                if( iNo < 1 )
                {
                    return;
                }

                m_isDirty = true;

                object objTmp = lstBFiles.Items[iNo - 1];
                lstBFiles.Items[iNo - 1] = lstBFiles.Items[iNo];
                lstBFiles.Items[iNo] = objTmp;

                lstBFiles.ClearSelected();
                lstBFiles.SelectedIndex = iNo - 1;
            }
            catch( Exception ex )
            {
                Share.errMsgBox( this, ex );
            }
        }
        // 選択ファイル下移動
        private void btnSelFDown_Click( object sender, EventArgs e )
        {
            try
            {
                int iNo = lstBFiles.SelectedIndex;
                // Stops when nothing is selected or the selected line is already last; in a list
                // of 5 lines, index 4 cannot move down.
                if( iNo < 0 || lstBFiles.Items.Count-1 <= iNo )
                {
                    return;
                }

                m_isDirty = true;

                object objTmp = lstBFiles.Items[iNo + 1];
                lstBFiles.Items[iNo + 1] = lstBFiles.Items[iNo];
                lstBFiles.Items[iNo] = objTmp;

                lstBFiles.ClearSelected();
                lstBFiles.SelectedIndex = iNo + 1;
            }
            catch( Exception ex )
            {
                Share.errMsgBox( this, ex );
            }
        }
        // ファイルリスト読込
        private void btnListFLoad_Click( object sender, EventArgs e )
        {
            try
            {
                // Reads a list previously written by btnListFSave_Click. Every non-empty line that
                // does not start with '#' becomes one entry, taken as it is without checking that
                // the file exists.
                OpenFileDialog ofdl = new OpenFileDialog();
                ofdl.InitialDirectory
                    = appSetting.strFileListDir;
                ofdl.DefaultExt = STR_TBMFL;	// 拡張子
                ofdl.Filter
                    = FormMain_str._FILTER_FLIST_TBMFL
                    + FormMain_str._FILTER_FLIST_TEXT
                    + FormMain_str._FILTER_FLIST_ALL;
                ofdl.FilterIndex = 0;
                if( DialogResult.OK != ofdl.ShowDialog( this ) )
                {
                    ofdl.Dispose();
                    return;
                }

                // The dirty flag and the saved folder are updated before the file is opened, so
                // they change even if reading then fails.
                m_isDirty = true;

                // 保存するダイアログの位置を更新する
                appSetting.strFileListDir
                    = MyPath.strPathDirFromFile( ofdl.FileName );
                appSetting.Save();

                // リスト表示

                StreamReader sr = new StreamReader( ofdl.FileName );

                // The list is cleared only after the reader has opened, so a path that cannot be
                // opened leaves the current list intact. Lines added here still go through the
                // sorted list box, so the order on screen follows sorting rather than the file.
                lstBFiles.Items.Clear();
                while( true )
                {
                    string strTmp = sr.ReadLine();
                    if( null == strTmp )
                    { break;
                    }

                    if( 0 < strTmp.Length )
                    {	if( '#' != strTmp[0] )
                        {
                            lstBFiles.Items.Add( strTmp );
                        }
                    }
                }

                sr.Close();
                sr.Dispose();
            }
            catch( Exception ex )
            {
                Share.errMsgBox( this, ex );
            }
        }
        // ファイルリスト保存
        private void btnListFSave_Click( object sender, EventArgs e )
        {
            try
            {
                SaveFileDialog sfdl = new SaveFileDialog();
                sfdl.InitialDirectory = appSetting.strFileListDir;
                sfdl.DefaultExt = STR_TBMFL;	// 拡張子
                sfdl.Filter
                    = FormMain_str._FILTER_FLIST_TBMFL
                    + FormMain_str._FILTER_FLIST_TEXT
                    + FormMain_str._FILTER_FLIST_ALL;
                sfdl.FilterIndex = 0;
                if( DialogResult.OK != sfdl.ShowDialog( this ) )
                {
                    sfdl.Dispose();
                    return;
                }

                // 保存するダイアログの位置を更新する
                appSetting.strFileListDir
                    = MyPath.strPathDirFromFile( sfdl.FileName );

                // The header line goes first; after it only string entries are written, one path
                // per line. The chosen folder is kept in memory here and reaches disk with the
                // next Save call, such as on closing.
                StreamWriter sw = new StreamWriter( sfdl.FileName );

                sw.WriteLine( STR_TBLMF_LINE1 );
                foreach( object oTmp in lstBFiles.Items )
                {
                    string strTmp = oTmp as string;
                    if( null != strTmp )
                    {	sw.WriteLine( strTmp );
                    }
                }

                sw.Flush();
                sw.Close();
                sw.Dispose();
            }
            catch( Exception ex )
            {
                Share.errMsgBox( this, ex );
            }
        }

        #endregion

        #region テーブル列項目周りの処理

        // グループコンボ変更
        private void cmBGrp_SelectedIndexChanged( object sender, EventArgs e )
        {
            // Index 1 of the group combo means the group is typed as hex into txtBGrp, so the box
            // is enabled and focused only then. Indices 0 and 1 return before the tag combo is
            // rebuilt, so it keeps whatever items it had.
            try
            {
                // 任意入力の操作
                txtBGrp.Enabled = ( 1 == cmBGrp.SelectedIndex );
                if( txtBGrp.Enabled )
                {	txtBGrp.Focus();
                }

                int iGrp = -1;

                if( cmBGrp.SelectedIndex <= 1 )
                {	// 該当なしは何もしない
                    return;
                }

                string strTmp = cmBGrp.SelectedItem.ToString();
                // Other entries start with the group as four hex digits; an entry beginning "00AB"
                // gives 171. Text of four characters or fewer, or a prefix that is not hex, leaves
                // iGrp at -1.
                if( null != strTmp  &&  4 < strTmp.Length )
                {
                    string strTmpSub = strTmp.Substring( 0, 4 );
                    try
                    {
                        iGrp = Convert.ToInt32( strTmpSub, 16 );
                    }
                    catch
                    {	iGrp = -1;
                    }
                }

                // The tag combo is emptied before the check, so an unreadable group leaves it
                // empty.
                cmBTag.Items.Clear();

                if( iGrp < 0 )
                {   // 該当なしは何もしない
                    return;
                }

                // The first two tag entries mirror the group combo: index 0 is the prompt line and
                // index 1 selects typed hex input in txtBTag. The rest come from
                // dcmEleStd.getAEleStdByIGrp for the parsed group.
                cmBTag.Items.Add( FormMain_str._SEL_LINE );
                cmBTag.Items.Add( FormMain_str._INPUT_TXTB_16 );

                foreach( dcmEleStd es in dcmEleStd.getAEleStdByIGrp( iGrp ) )
                {
                    // Each tag is printed as four upper-case hex digits, so tag 171 shows as
                    // "00AB: " followed by its explanation. btnTagAdd_Click cuts the same
                    // four-character prefix back out.
                    cmBTag.Items.Add(
                        es.iTag.ToString( "X4" ) + ": " + es.strExp );
                }

                // Selecting index 0 raises cmBTag_SelectedIndexChanged, which disables txtBTag
                // until index 1 is picked.
                cmBTag.SelectedIndex = 0;
            }
            catch( Exception ex )
            {
                Share.errMsgBox( this, ex );
            }
        }
        // タグコンボ変更
        private void cmBTag_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // 任意入力の操作
                txtBTag.Enabled = ( 1 == cmBTag.SelectedIndex );
                if( txtBTag.Enabled )
                {	txtBTag.Focus();
                }
            }
            catch( Exception ex )
            {
                Share.errMsgBox( this, ex );
            }
        }
        // 列に項目の番号表示チェック
        private void chkBTagNo_CheckedChanged(object sender, EventArgs e)
        {
            // Either checkbox changes which header rows makeTable adds, so the table is marked for
            // rebuilding.
            m_isDirty = true;
        }
        // 列に項目の説明表示チェック
        private void chkBTagExp_CheckedChanged(object sender, EventArgs e)
        {
            m_isDirty = true;
        }
        // 列項目追加
        private void btnTagAdd_Click(object sender, EventArgs e)
        {
            try
            {
                int iGrp = 0;
                int iTag = 0;

                // Group and tag are resolved the same way. Index 0, or no selection, asks the user
                // to pick; index 1 parses the text box as hex; any later index parses the first
                // four characters of the entry text.
                if( cmBGrp.SelectedIndex <= 0 )
                {
                    MessageBox.Show( this,
                        FormMain_str.btnTagAdd_Click_SelGrp );
                    cmBGrp.Focus();
                    return;
                }
                else if( 1 == cmBGrp.SelectedIndex )
                {	// 任意入力
                    // Typed input accepts what Convert.ToInt32 reads in base 16, so "ab" gives
                    // 171. Text that is not hex shows the hex-input message and puts the focus
                    // back in the box.
                    try
                    {	iGrp = Convert.ToInt32( txtBGrp.Text, 16 );
                    }
                    catch
                    {
                        MessageBox.Show( this,
                            FormMain_str.btnTagAdd_Click_Input16 );
                        txtBGrp.Focus();
                        return;
                    }
                }
                else
                {   // その他は文字列を切れば取れる
                    string strTmp = cmBGrp.SelectedItem.ToString().Substring( 0, 4 );
                    iGrp = Convert.ToInt32( strTmp, 16 );
                }


                if( cmBTag.SelectedIndex <= 0 )
                {
                    MessageBox.Show( this,
                        FormMain_str.btnTagAdd_Click_SelTag );
                    cmBTag.Focus();
                    return;
                }
                else if( 1 == cmBTag.SelectedIndex )
                {	// 任意入力
                    try
                    {	iTag = Convert.ToInt32( txtBTag.Text, 16 );
                    }
                    catch
                    {
                        MessageBox.Show( this,
                            FormMain_str.btnTagAdd_Click_Input16 );
                        txtBTag.Focus();
                        return;
                    }
                }
                else
                {   // その他は文字列を切れば取れる
                    string strTmp = cmBTag.SelectedItem.ToString().Substring( 0, 4 );
                    iTag = Convert.ToInt32( strTmp, 16 );
                }

                m_isDirty = true;

                // The new item goes just after the first selected item, or at the end when nothing
                // is selected. With items at 0–3 and item 1 selected, it is inserted at 2.
                int iSel = ( lstBTags.SelectedIndex < 0
                    ? lstBTags.Items.Count
                    : lstBTags.SelectedIndex + 1 );

                lstBTags.Items.Insert( iSel,
                    dcmEleStd.getEleStdByIGrpITagAssured( iGrp, iTag ) );

                // The selection moves to the new item, so repeated adds stack up in the order they
                // were made.
                lstBTags.SelectedIndices.Clear();
                lstBTags.SelectedIndices.Add( iSel );
            }
            catch( Exception ex )
            {
                Share.errMsgBox( this, ex );
            }
        }
        // 選択列項目削除
        private void btnSelTDel_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing is marked dirty when nothing is selected. Otherwise removal walks the
                // selected indices backwards, for the same reason as in btnSelFDel_Click.
                if (lstBTags.SelectedIndex < 0)
                {
                    return;
                }

                m_isDirty = true;

                int iNo;
                for( iNo=lstBTags.SelectedIndices.Count-1;  0<=iNo;  iNo-- )
                {
                    lstBTags.Items.RemoveAt( lstBTags.SelectedIndices[iNo] );
                }
            }
            catch( Exception ex )
            {
                Share.errMsgBox( this, ex );
            }
        }
        // 全列項目削除
        private void btnAllTDel_Click(object sender, EventArgs e)
        {
            try
            {
                // 全項目削除したら、その作業を取消できない。
                // そのため、作業再確認をするダイアログを入れて、
                // うっかり削除を防ぐ。
                if( DialogResult.OK != MessageBox.Show(
                    this, FormMain_str.btnAllTDel_Click_Ask,
                    FormMain_str._APP_NAME, MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2 ) )
                {
                    return;
                }

                m_isDirty = true;

                lstBTags.Items.Clear();
            }
            catch( Exception ex )
            {
                Share.errMsgBox( this, ex );
            }
        }
        // 選択列項目上移動
        private void btnSelTUp_Click(object sender, EventArgs e)
        {
            try
            {
                int iSel = lstBTags.SelectedIndex;
                // Only the first selected item moves; 0 or -1 mean it is already at the top or
                // nothing is selected.
                if( iSel <= 0 )
                {
                    return;
                }

                m_isDirty = true;

                object objTmp = lstBTags.Items[iSel];
                lstBTags.Items[iSel] = lstBTags.Items[iSel - 1];
                lstBTags.Items[iSel - 1] = objTmp;

                lstBTags.SelectedIndices.Clear();
                lstBTags.SelectedIndices.Add( iSel - 1 );
            }
            catch( Exception ex )
            {
                Share.errMsgBox( this, ex );
            }
        }
        // 選択列項目下移動
        private void btnSelTDown_Click(object sender, EventArgs e)
        {
            try
            {
                // Stops when nothing is selected or the first selected item is already the last
                // one.
                if( lstBTags.SelectedIndex < 0 )
                {
                    return;
                }
                if( lstBTags.Items.Count - 1 <= lstBTags.SelectedIndex )
                {
                    return;
                }

                m_isDirty = true;

                int iSel = lstBTags.SelectedIndex;
                object objTmp = lstBTags.Items[iSel];
                lstBTags.Items[iSel] = lstBTags.Items[iSel + 1];
                lstBTags.Items[iSel + 1] = objTmp;

                lstBTags.SelectedIndices.Clear();
                lstBTags.SelectedIndices.Add( iSel + 1 );
            }
            catch( Exception ex )
            {
                Share.errMsgBox( this, ex );
            }
        }
        // タグリスト読込
        private void btnListTLoad_Click(object sender, EventArgs e)
        {
            try
            {
                // Reads a tag list written by btnListTSave_Click. Only lines of 11 or more
                // characters that do not start with '#' are used.
                OpenFileDialog ofdl = new OpenFileDialog();
                ofdl.InitialDirectory
                    = appSetting.strTagListDir;
                ofdl.DefaultExt = STR_TBMTL;	// 拡張子
                ofdl.Filter
                    = FormMain_str._FILTER_TLIST_TBMTL
                    + FormMain_str._FILTER_TLIST_TXT
                    + FormMain_str._FILTER_TLIST_ALL;
                ofdl.FilterIndex = 0;
                if( DialogResult.OK != ofdl.ShowDialog( this ) )
                {
                    ofdl.Dispose();
                    return;
                }

                m_isDirty = true;

                // 保存するダイアログの位置を更新する
                appSetting.strTagListDir
                    = MyPath.strPathDirFromFile( ofdl.FileName );
                appSetting.Save();

                // リスト表示

                StreamReader sr = new StreamReader( ofdl.FileName );

                // Unlike the file list this list box is not sorted, so items keep the order of the
                // file.
                lstBTags.Items.Clear();
                while( true )
                {
                    string strTmp = sr.ReadLine();
                    if( null == strTmp )
                    { break;
                    }

                    if( 0 < strTmp.Length )
                    {	if( '#' != strTmp[0] )
                        {
                            // The group is read from characters 1–4 and the tag from 6–9, so the
                            // line "(00AB,00CD)" gives group 171 and tag 205. Characters 0, 5 and
                            // 10 are not checked, and shorter lines are dropped silently.
                            if( 11 <= strTmp.Length )
                            {
                                string strG = strTmp.Substring( 1, 4 );
                                string strT = strTmp.Substring( 6, 4 );

                                int iG, iT;
                                // A line whose two fields are not both valid hex is skipped, and
                                // reading goes on with the next line.
                                try
                                {
                                    iG = Convert.ToInt32( strG, 16 );
                                    iT = Convert.ToInt32( strT, 16 );
                                }
                                catch
                                {	continue;   // このフォーマット違いは項目を
                                                // 飛ばす場合に書く
                                }

                                lstBTags.Items.Add(
                                    dcmEleStd.getEleStdByIGrpITagAssured( iG, iT ) );
                            }
                        }
                    }
                }

                sr.Close();
                sr.Dispose();
            }
            catch( Exception ex )
            {
                Share.errMsgBox( this, ex );
            }
        }
        // タグリスト保存
        private void btnListTSave_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog sfdl = new SaveFileDialog();
                sfdl.InitialDirectory = appSetting.strTagListDir;
                sfdl.DefaultExt = STR_TBMTL;	// 拡張子
                sfdl.Filter
                    = FormMain_str._FILTER_TLIST_TBMTL
                    + FormMain_str._FILTER_TLIST_TXT
                    + FormMain_str._FILTER_TLIST_ALL;
                sfdl.FilterIndex = 0;
                if( DialogResult.OK != sfdl.ShowDialog( this ) )
                {
                    sfdl.Dispose();
                    return;
                }

                // 保存するダイアログの位置を更新する
                appSetting.strTagListDir
                    = MyPath.strPathDirFromFile( sfdl.FileName );

                // Each item is written through its ToString, and that text must keep the group and
                // tag at the positions the loader reads for the file to load back. The folder
                // reaches disk only with a later Save call.
                StreamWriter sw = new StreamWriter( sfdl.FileName );

                sw.WriteLine( STR_TBLMT_LINE1 );
                foreach( object oTmp in lstBTags.Items )
                {
                    dcmEleStd esTmp = oTmp as dcmEleStd;
                    if( null != esTmp )
                    {
                        sw.WriteLine( esTmp.ToString() );
                    }
                }

                sw.Flush();
                sw.Close();
                sw.Dispose();
            }
            catch( Exception ex )
            {
                Share.errMsgBox( this, ex );
            }
        }

        #endregion

        #region テーブルページの処理

        // テーブル作成処理
        private bool makeTable()
        {
            // Rebuilds the grid from scratch: two fixed columns plus one per dcmEleStd in the tag
            // list, named and titled by strShort. With three tags the grid has five columns.
            dGVTable.Rows.Clear();
            dGVTable.Columns.Clear();

            // Common

            dGVTable.Columns.Add( "filename", "File Name" );
            dGVTable.Columns.Add( "status", "Status" );

            foreach( object oTmp in lstBTags.Items )
            {
                dcmEleStd esTmp = oTmp as dcmEleStd;
                if( null != esTmp )
                {	dGVTable.Columns.Add( esTmp.strShort, esTmp.strShort );
                }
            }

            // The optional first rows repeat the headers as data. One holds the short names after
            // two "--" placeholders, the other the explanations after "File Name" and "Status". As
            // grid rows they are also exported by btnTableSave_Click, which writes no column
            // header line of its own.
            if( chkBTagNo.Checked )
            {
                List<string> slsTag = new List<string>();

                slsTag.Add( "--" );
                slsTag.Add( "--" );

                foreach( object oTmp in lstBTags.Items )
                {
                    dcmEleStd esTmp = oTmp as dcmEleStd;
                    if( null != esTmp )
                    {	slsTag.Add( esTmp.strShort );
                    }
                }

                dGVTable.Rows.Add( slsTag.ToArray() );
            }

            if( chkBTagExp.Checked )
            {
                List<string> slsTag = new List<string>();

                slsTag.Add( "File Name" );
                slsTag.Add( "Status" );

                foreach( object oTmp in lstBTags.Items )
                {
                    dcmEleStd esTmp = oTmp as dcmEleStd;
                    if( null != esTmp )
                    {	slsTag.Add( esTmp.strExp );
                    }
                }

                dGVTable.Rows.Add( slsTag.ToArray() );
            }

            // Each file gets one row: its path, a status and, for DICOM files, one value per tag
            // in column order. Missing and non-DICOM files get only two values, so the tag cells
            // of those rows stay empty.
            for( int iNo = 0;  iNo < lstBFiles.Items.Count;  iNo++ )
            {
                string strFile = lstBFiles.Items[iNo] as string;
                if( null != strFile )
                {
                    List<string> slsTag = new List<string>();

                    slsTag.Add( strFile );

                    if( File.Exists( strFile ) )
                    {
                        dcmFile dlFile = new dcmFile();
                        // A true return from loadFile is read as failure, the same convention
                        // btnShowHeader_Click uses.
                        if( dlFile.loadFile( strFile ) )
                        {
                            // DICOMでなければ状態のみ
                            slsTag.Add( "non DICOM" );
                        }
                        else
                        {
                            slsTag.Add( "DICOM" );
                            foreach( object oTmp in lstBTags.Items )
                            {
                                dcmEleStd esTmp = oTmp as dcmEleStd;
                                if( null != esTmp )
                                {
                                    slsTag.Add(
                                        dlFile.getStrDataOfTag(
                                            esTmp.iGrp, esTmp.iTag ) );
                                }
                            }
                        }
                    }
                    else
                    {
                        // ファイルが存在しなければ状態のみ
                        slsTag.Add( "not found" );
                    }

                    dGVTable.Rows.Add( slsTag.ToArray() );
                }
            }

            // false signals success to tabCMain_SelectedIndexChanged. An exception raised while
            // reading a file propagates to that caller instead.
            return( false );
        }

        // テーブルタブで作業フラグをチェックする
        private void tabCMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            // テーブルタブに入るたびに動作したら重過ぎるので、
            // 作業フラグをチェックする

            if( !m_isDirty )
            {
                return;
            }

            try
            {
                // Index 2 is the third tab, the table page. Other tabs return before the flag is
                // cleared, so pending edits still trigger a rebuild on the next visit.
                if( 2 != tabCMain.SelectedIndex )
                {	// テーブル表示タブ
                    return;
                }

                // If makeTable reports failure, the partly built grid is emptied.
                if( makeTable() )
                {
                    // テーブル作成エラー
                    dGVTable.Rows.Clear();
                    dGVTable.Columns.Clear();
                }
                dGVTable.Refresh();

                // The flag is cleared only after a build. If makeTable throws, the catch leaves it
                // set and the next visit retries.
                m_isDirty = false;
            }
            catch( Exception ex )
            {
                Share.errMsgBox( this, ex );
            }
        }
        // 作成したテーブルを保存する
        private void btnTableSave_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog sfdl = new SaveFileDialog();
                sfdl.DefaultExt = STR_TXT;	// 拡張子
                sfdl.Filter
                    = FormMain_str._FILTER_TABLE_TXT
                    + FormMain_str._FILTER_TABLE_CSV;
                sfdl.FilterIndex = 0;
                sfdl.InitialDirectory
                    = appSetting.strSaveTableDir;
                if( DialogResult.OK != sfdl.ShowDialog( this ) )
                {
                    sfdl.Dispose();
                    return;
                }

                // 保存するダイアログの位置を更新する
                appSetting.strSaveTableDir
                    = MyPath.strPathDirFromFile( sfdl.FileName );

                // true の時 カンマ(csv用)
                // false の時 タブ(テキスト用)
                bool isCsvTxt
                    = ( 1 != sfdl.FilterIndex );

                // FilterIndex is 1-based after the dialog closes, so the first (text) filter gives
                // tab separators and any other choice gives commas.
                StreamWriter sw
                    = new StreamWriter( sfdl.FileName );

                // Every grid row, including the optional name and explanation rows, becomes one
                // line. A separator goes before every column but the first, so empty or null cells
                // still keep their place.
                for( int iRowNo = 0;  iRowNo < dGVTable.Rows.Count;  iRowNo++ )
                {
                    for(
                        int iColNo = 0;
                        iColNo < dGVTable.Columns.Count;
                        iColNo++ )
                    {
                        if( 0 < iColNo )
                        {
                            if( isCsvTxt )
                            {	sw.Write( "," );
                            }
                            else
                            {	sw.Write( "\t" );
                            }
                        }

                        // セルや値が null の場合は何も書かない
                        DataGridViewCell hDGVC = this.dGVTable[ iColNo, iRowNo ];
                        if (hDGVC != null)
                        {
                            Object hObj = dGVTable[iColNo, iRowNo].Value;
                            if (hObj != null)
                            {
                                string strTmp = hObj.ToString();
                                if (strTmp != null)
                                {
                                    if (isCsvTxt)
                                    {	// CSV用に引用符で囲み、中の引用符をエスケープ
                                        // For example ab"c is written as "ab\"c"; tab mode writes
                                        // values as they are.
                                        strTmp = "\"" + strTmp.Replace("\"", "\\\"") + "\"";
                                    }
                                    sw.Write(strTmp);
                                }
                            }
                        }
                    }
                    sw.WriteLine();
                }


                sw.Flush();
                sw.Close();
                sw.Dispose();
            }
            catch (Exception ex)
            {
                Share.errMsgBox(this, ex);
            }
        }

        #endregion

        #region その他メインメニューの処理

        // バージョン情報表示
        private void btnAbout_Click(object sender, EventArgs e)
        {
            try
            {
                // The about box is modal, so the main form waits until it is closed.
                AboutBoxTableMaker boxAbout = new AboutBoxTableMaker();
                boxAbout.ShowDialog( this );
            }
            catch( Exception ex )
            {
                Share.errMsgBox( this, ex );
            }
        }
		// 言語
        private void cmBLang_SelectedIndexChanged( object sender, EventArgs e )
        {
            try
            {
				// 初期化時(Load)には呼ばない
                if( m_isLoaded )
                {
                    // After loading, any change shows the restart notice and stores the code. The
                    // culture itself is applied only by the constructor at the next start, and the
                    // value reaches disk with the next Save call, such as on closing.
                    MessageBox.Show( this,
                        FormMain_str.cmBLang_SelectedIndexChanged_Msg,
                        FormMain_str._APP_NAME );

                    switch( cmBLang.SelectedIndex )
                    {
                    case 1:  // English
                        appSetting.strLang = "en";
                        break;
                    case 2:  // Japanese
                        appSetting.strLang = "ja";
                        break;
                    // Index 0 stores an empty string, which the constructor treats as keeping the
                    // default UI culture.
                    default:
                        appSetting.strLang = "";
                        break;
                    }
                }
            }
            catch( Exception ex )
            {
                Share.errMsgBox( this, ex );
            }
        }
        // フォントボタン
        private void btnFont_Click( object sender, EventArgs e )
        {   try
            {   FontDialog fontDlg = new FontDialog();

                // The dialog opens on the stored font. On OK, setFont applies the new font to both
                // lists and the grid and saves it.
                fontDlg.Font = appSetting.fontAll;
                if( DialogResult.OK != fontDlg.ShowDialog( this ) )
                {	fontDlg.Dispose();
                    return;
                }

                setFont( fontDlg.Font );

                fontDlg.Dispose();
            }
            catch( Exception ex )
            {
                Share.errMsgBox( this, ex );
            }
        }

        #endregion
    }
}
