/*
 * Dialog that gathers settings for saving images: the target directory, the output image format,
 * an optional renaming pattern, whether to keep going after errors, and whether to open the folder
 * afterward. Each property reads or writes its control directly, so a caller sets them before
 * ShowDialog and reads them after it returns. Validation runs in FormClosing: unless Cancel was
 * pressed, the directory must be non-empty and must pass MyPath.existDirOrUncComputer, and when
 * renaming is on the pattern is parsed into m_lstPCmd. Any failure shows a message, focuses the
 * offending box and keeps the dialog open.
 */
using System;
using System.Windows.Forms;
using misc;
using System.Collections.Generic;
using path_scr;
using System.Drawing.Imaging;

namespace dcm_viewer
{
    /// <summary>
    /// 画像を保存するためのフォーム
    /// </summary>
    public partial class FormSaveImgs : Form
    {
        #region プロパティ
        /// <summary>
        /// 保存先のディレクトリ
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string strDir
        {
            get { return txtBDir.Text; }
            set { txtBDir.Text = value; }
        }

        /// <summary>
        /// ファイルを保存した後にそのフォルダーを開くか否かを示す値
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool isOpenAfter
        {
            get { return chkBOpenAfter.Checked; }
            set { chkBOpenAfter.Checked = value; }
        }

        /// <summary>
        /// エラーが出ても処理を続けるかどうかを示す。
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool isIgnoreErr
        {
            get { return chkBIgnoreErr.Checked; }
            set { chkBIgnoreErr.Checked = value; }
        }

        /// <summary>
        /// ファイル名を変更するかどうか。
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool isChFilename
        {
            get { return chkBChFilename.Checked; }
            set { chkBChFilename.Checked = value; }
        }

        /// <summary>
        /// 保存するファイルの名前。
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string strFilename
        {
            get { return txtBFilename.Text; }
            set { txtBFilename.Text = value; }
        }

        /// <summary>
        /// 元のファイルの名前。
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string strFilenameOrg
        {
            get { return txtBFilenameOrg.Text; }
            set { txtBFilenameOrg.Text = value; }
        }

        /// <summary>
        /// strFilenameをlstPCmdにバイナリコードにして、Get。
        /// OKを押して、OKを返した時のみ有効。
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public List<PathCmd> lstPCmd
        {
            // Null until a close attempt gets past both directory checks. After that it is a new
            // list on each attempt: empty when renaming is off, or filled by
            // PathCmd.analizePathCmd when it is on.
            get { return m_lstPCmd; }
        }

        /// <summary>
        /// 保存する画像のフォーマット。
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ImageFormat fmt
        {
            get
            {
                // The indices must match the order of the combo box items loaded from resources.
                // Index 0 and -1 (nothing selected) both yield Bmp; for example, SelectedIndex 2
                // yields Png.
                switch (cmBFmtImg.SelectedIndex)
                {
                    case 1: return ImageFormat.Jpeg;
                    case 2: return ImageFormat.Png;
                    case 3: return ImageFormat.Tiff;
                    case 4: return ImageFormat.MemoryBmp;
                    case 5: return ImageFormat.Gif;
                    case 6: return ImageFormat.Exif;
                    case 7: return ImageFormat.Wmf;
                    case 8: return ImageFormat.Emf;
                    case 9: return ImageFormat.Icon;
                    default: return ImageFormat.Bmp;
                }
            }
            set
            {
                // Mirrors the getter's index table, so each listed format round-trips. Any other
                // value selects index 0, which the getter reports as Bmp.
                if (value == ImageFormat.Jpeg) cmBFmtImg.SelectedIndex = 1;
                else if (value == ImageFormat.Png) cmBFmtImg.SelectedIndex = 2;
                else if (value == ImageFormat.Tiff) cmBFmtImg.SelectedIndex = 3;
                else if (value == ImageFormat.MemoryBmp) cmBFmtImg.SelectedIndex = 4;
                else if (value == ImageFormat.Gif) cmBFmtImg.SelectedIndex = 5;
                else if (value == ImageFormat.Exif) cmBFmtImg.SelectedIndex = 6;
                else if (value == ImageFormat.Wmf) cmBFmtImg.SelectedIndex = 7;
                else if (value == ImageFormat.Emf) cmBFmtImg.SelectedIndex = 8;
                else if (value == ImageFormat.Icon) cmBFmtImg.SelectedIndex = 9;
                else cmBFmtImg.SelectedIndex = 0;
            }
        }
        #endregion プロパティ
        #region フィールド
        private List<PathCmd> m_lstPCmd;
        /// <summary>
        /// Set only by btnCan_Click. It tells FormClosing to skip validation so Cancel always
        /// closes, and FormSaveImgs_Load clears it.
        /// </summary>
        private bool m_isCancel;
        #endregion フィールド

        #region コンストラクタ デストラクタ
        public FormSaveImgs()
        {
            InitializeComponent();
            // btnCan_Click closes the dialog: a DialogResult on the button (CancelButton gives it
            // one) closes it before Click under Mono, and FormClosing would run its checks on Cancel.
            btnCan.DialogResult = DialogResult.None;
        }
        #endregion コンストラクタ デストラクタ

        #region フォーム
        private void FormSaveImgs_Load(object sender, EventArgs e)
        {
            // Cleared on each load, so a form shown again after a Cancel validates its input
            // again.
            m_isCancel = false;
        }

        private void FormSaveImgs_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A cancelled dialog closes without any checks, even if the fields are empty or
            // invalid.
            if (m_isCancel) return;

            string strDir_ = txtBDir.Text;
            // An empty directory is rejected. Setting e.Cancel keeps the dialog open, so
            // ShowDialog does not return yet.
            if (strDir_.Length < 1)
            {
                MessageBox.Show(this, FormSaveDcm_str.FormSaveDcm_FormClosing_ODirNotInput, FormMdi_str._VIEWER_NAME);
                txtBDir.Focus();
                e.Cancel = true;
                return;
            }
            if (!MyPath.existDirOrUncComputer(strDir_))
            {
                MessageBox.Show(this, FormSaveDcm_str.FormSaveDcm_FormClosing_ODirNotExist + "\n" + string.Format(FormMdi_str._DIR, strDir_), FormMdi_str._VIEWER_NAME);
                txtBDir.Focus();
                e.Cancel = true;
                return;
            }

            // A fresh list for every close attempt, so commands parsed on an earlier, rejected
            // attempt are not carried over.
            m_lstPCmd = new List<PathCmd>();
            #region ファイル名の解読
            if (chkBChFilename.Checked)
            {
                // The list is filled as a side effect. A non-null return is treated as error text
                // to show, while null lets the close proceed.
                string strAns = PathCmd.analizePathCmd(m_lstPCmd, txtBFilename.Text);
                if (strAns!=null)
                {
                    MessageBox.Show(this, strAns, FormMdi_str._VIEWER_NAME);
                    txtBFilename.Focus();
                    e.Cancel = true;
                }
            }
            #endregion ファイル名の解読
        }
        #endregion フォーム

        // ボタン
        #region btn_Click
        private void btnDirRef_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog dlg = new FolderBrowserDialog();
                dlg.Description = FormSaveImgs_str.btnDirRef_Click_Desc;
                // Seeds the browser with MyPath.strPathDirExistUp applied to the typed text. If
                // the user confirms, the chosen path replaces the text box contents.
                dlg.SelectedPath = MyPath.strPathDirExistUp(txtBDir.Text, false);
                if (DialogResult.OK != dlg.ShowDialog(this))
                {
                    dlg.Dispose(); return;
                }
                txtBDir.Text = dlg.SelectedPath;
            }
            catch (Exception err)
            {
                misc.Share.errMsgBox(this, err);
            }
        }

        private void btnDirOpen_Click(object sender, EventArgs e)
        {
            try
            {
                // Hands the directory text to the shell. Failures, such as an empty or missing
                // path, are reported through misc.Share.errMsgBox instead of being thrown.
                System.Diagnostics.Process.Start(txtBDir.Text);
            }
            catch (Exception err)
            {
                misc.Share.errMsgBox(this, err);
            }
        }
        #endregion btn_Click

        // チェックボックスやリンクのイベント
        #region chk_Changed
        private void chkBChFilename_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The pattern box is editable only while renaming is on. Turning renaming on also
                // moves focus there for immediate typing.
                txtBFilename.Enabled = chkBChFilename.Checked;
                if (txtBFilename.Enabled) txtBFilename.Focus();
            }
            catch (Exception err)
            {
                misc.Share.errMsgBox(this, err);
            }
        }

        private void linkSyntaxFilename_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Opens PathCmd.strManual through the shell. Any exception is shown in a message
                // box.
                System.Diagnostics.Process.Start(PathCmd.strManual);
            }
            catch (Exception err)
            {
                misc.Share.errMsgBox(this, err);
            }
        }
        #endregion chk_Changed

        /// <summary>
        /// The designer gives btnOk DialogResult.OK, so a click closes the dialog by itself, and
        /// FormClosing carries out the checks.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
        }

        private void btnCan_Click(object sender, EventArgs e)
        {
            // The flag must be set before DialogResult. Assigning DialogResult to a modal form
            // starts closing and raises FormClosing, which reads m_isCancel.
            m_isCancel = true;
            DialogResult = DialogResult.Cancel;
        }

    }// FormSaveImgs
}// dcm_viewer
