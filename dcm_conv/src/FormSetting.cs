/*
 * Edits four groups of conversion settings (input, output, opt, log) held in the shared
 * Properties.Settings object, plus a password lock on editing. Each group stores a radio choice as
 * an integer from 0 to 4 and one path string. FormSetting_Load copies the stored values into the
 * controls through the loadXFromReg methods, then clears dirty. From there, any radio change or
 * browse result sets dirty, which enables save, save-and-exit and revert. The saveXToReg methods
 * write the controls back into appSetting. Protection keeps a salted PBKDF2 hash in strHassedPwd;
 * while it is non-empty, the four group boxes stay disabled until btnPass_Click accepts the typed
 * password.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

using misc;
using path_scr;
using my_dx;
using dcm_lib;
using dcm_conv.Properties;

namespace dcm_conv
{
    public partial class FormSetting : Form
    {
        public FormSetting()
        {
            InitializeComponent();
            isChanged = false;
            // Set through the property, not the field, so the save, save-and-exit and clear
            // buttons start disabled. This must follow InitializeComponent, because the setter
            // touches those buttons and they are null before it runs.
            dirty = false;
        }

        #region SettingVar
        /// <summary>
        /// The application-wide Settings.Default instance. Assignments made here are seen at once
        /// by any other code reading Settings.Default, even before Save is called.
        /// </summary>
        private Properties.Settings appSetting = Properties.Settings.Default;
        /// <summary>
        /// Public and set to true by every successful save. It is never reset to false, so code
        /// holding the form can tell afterwards whether any save happened during the form's life.
        /// </summary>
        public bool isChanged = false;
        private bool m_isDirty = false;
        /// <summary>
        /// Unsaved-edit flag. The setter keeps btnSaveExit, btnSave and btnClear enabled exactly
        /// while it is true, and FormSetting_FormClosing uses it to decide whether to ask before
        /// discarding.
        /// </summary>
        private bool dirty
        {
            get
            {
                return m_isDirty;
            }
            set
            {
                m_isDirty = value;
                if (m_isDirty)
                {
                    btnSaveExit.Enabled = true;
                    btnSave.Enabled = true;
                    btnClear.Enabled = true;
                }
                else
                {
                    btnSaveExit.Enabled = false;
                    btnSave.Enabled = false;
                    btnClear.Enabled = false;
                }
            }
        }
        #endregion
        #region enableSetting

        /// <summary>
        /// Enables or disables the four group boxes together. It returns false after a normal pass
        /// and true only when setting Enabled threw and the error was shown. Callers in this form
        /// ignore the result.
        /// </summary>
        private bool enableSetting(bool isEnabled)
        {
            // The loop body runs once. Either the return after the try ends it, or the break in
            // the catch leads to the final return true.
            for (; ; )
            {
                try
                {
                    grpBIn.Enabled = isEnabled;
                    grpBOut.Enabled = isEnabled;
                    grpBOpt.Enabled = isEnabled;
                    grpBLog.Enabled = isEnabled;
                }
                catch (Exception e)
                {
                    MessageBox.Show(this,
                        FormSetting_str.enableSetting_Error + "\n" +
                        string.Format(FormMain_str._EX_MSG, e.Message) + "\n" + e.StackTrace,
                        FormMain_str._CONV_NAME);
                    break;
                }
                return false;
            }
            return true;
        }
        #endregion
        #region パスワード
        /// <summary>
        /// Produces the string stored in strHassedPwd as base64(salt) + ":" + base64(key). A null
        /// password is hashed as zero bytes.
        /// </summary>
        private static string hashPassword(byte[] pwd)
        {
            byte[] salt = new byte[16];
            using (System.Security.Cryptography.RNGCryptoServiceProvider rng =
                new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                rng.GetBytes(salt);
            }
            // PBKDF2 with 10000 iterations and a fresh 16-byte random salt, deriving 32 bytes. The
            // 16-byte salt encodes to 24 base64 characters and the 32-byte key to 44, so the
            // stored string is 69 characters long. Each call gives a different string for the same
            // password because the salt changes.
            using (System.Security.Cryptography.Rfc2898DeriveBytes kdf =
                new System.Security.Cryptography.Rfc2898DeriveBytes(pwd ?? new byte[0], salt, 10000))
            {
                return Convert.ToBase64String(salt) + ":" + Convert.ToBase64String(kdf.GetBytes(32));
            }
        }

        /// <summary>
        /// Checks a password against a string in the hashPassword format. Any malformed input gives
        /// false instead of an exception: null or empty stored text, a part count other than two,
        /// invalid base64, a short salt, or an empty key.
        /// </summary>
        private static bool verifyPassword(byte[] pwd, string stored)
        {
            if (string.IsNullOrEmpty(stored))
            {
                return false;
            }
            string[] parts = stored.Split(':');
            if (parts.Length != 2)
            {
                return false;
            }
            byte[] salt;
            byte[] expected;
            try
            {
                salt = Convert.FromBase64String(parts[0]);
                expected = Convert.FromBase64String(parts[1]);
            }
            catch (FormatException)
            {
                return false;
            }
            // Rfc2898DeriveBytes rejects salts shorter than 8 bytes with an exception, so such
            // values are refused here first.
            if (salt.Length < 8 || expected.Length == 0)
            {
                return false;
            }
            byte[] actual;
            using (System.Security.Cryptography.Rfc2898DeriveBytes kdf =
                new System.Security.Cryptography.Rfc2898DeriveBytes(pwd ?? new byte[0], salt, 10000))
            {
                // Derives as many bytes as the stored key holds, so both arrays have equal length
                // for the loop below. The salt and iteration count must match hashPassword, or
                // correct passwords would fail.
                actual = kdf.GetBytes(expected.Length);
            }
            int diff = 0;
            // ORs together the XOR of every byte pair, so all bytes are examined whatever the
            // position of the first difference. diff ends at zero only if every pair matched.
            for (int i = 0; i < expected.Length; i++)
            {
                diff |= expected[i] ^ actual[i];
            }
            return diff == 0;
        }
        #endregion
        #region イベントハンドラ
        /// <summary>
        /// Fills the controls from appSetting and then applies the protection state. Exceptions go
        /// to FormMain.errMsgBox, leaving the form open.
        /// </summary>
        private void FormSetting_Load(object sender, EventArgs e)
        {
            #region try
            try
            {
                #region 読み込み
                // The || chain stops at the first loader that reports failure by returning true,
                // so later groups are not loaded in that case.
                if (loadInFromReg() ||
                    loadOutFromReg() ||
                    loadOptFromReg() ||
                    loadLogFromReg())
                {
                    MessageBox.Show(this, FormSetting_str.FormSetting_Load_failed,
                        FormMain_str._CONV_NAME);
                    // Cleared before Close so FormSetting_FormClosing does not ask about
                    // discarding changes the user never made.
                    this.dirty = false;
                    this.Close();
                }
                #endregion
                // Setting Checked in the loaders raises CheckedChanged, whose handlers set dirty.
                // This reset makes a freshly loaded form count as unchanged.
                this.dirty = false;
                #region 保護設定反映
                // An empty stored hash means no protection, so the groups are editable and only
                // the "set protection" action is offered. Otherwise the groups stay locked until
                // btnPass_Click verifies the password.
                if (this.appSetting.strHassedPwd == "")
                {
                    enableSetting(true);
                    this.btnPass.Enabled = false;
                    this.btnPassSet.Enabled = true;
                    this.btnPassSet.Text = FormSetting_str._BTN_SetProtection;
                    this.lblLock.Text = FormSetting_str._LBL_UnProtected;
                }
                else
                {
                    enableSetting(false);
                    this.btnPass.Enabled = true;
                    this.btnPassSet.Enabled = false;
                    this.btnPassSet.Text = FormSetting_str._BTN_UnsetProtection;
                    this.lblLock.Text = FormSetting_str._LBL_Protected;
                }
                #endregion
            }
            #endregion
            #region catch(Exception e)
            catch (Exception ee)
            {
                FormMain.errMsgBox(this, ee);
            }
            #endregion
        }
        /// <summary>
        /// Runs for every close path, including btnExit (DialogResult.Cancel), the window's close
        /// box and Close. When edits are unsaved, answering No cancels the close.
        /// </summary>
        private void FormSetting_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            #region try
            try
            {
                #region 変更有りの時の処理
                if (dirty)
                {
                    // MessageBoxDefaultButton.Button2 makes No the default, so pressing Enter
                    // keeps the form open.
                    if (DialogResult.No ==
                        MessageBox.Show(this, FormSetting_str.FormSetting_FormClosing_discarding,
                        FormMain_str._CONV_NAME,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button2))
                    {
                        e.Cancel = true;
                    }
                }
                #endregion
            }
            #endregion
            #region catch(Exception ee)
            catch (Exception ee)
            {
                FormMain.errMsgBox(this, ee);
            }
            #endregion
        }

        /// <summary>
        /// Closes the dialog with DialogResult.OK once saved. dirty is cleared first so the close
        /// runs without the discard prompt. If any save throws, the dialog stays open.
        /// </summary>
        private void btnSaveExit_Click(object sender, EventArgs e)
        {
            #region try
            try
            {
                this.saveInToReg();
                this.saveOutToReg();
                this.saveOptToReg();
                this.saveLogToReg();
                this.dirty = false;
                // Marks that values were written to appSetting, even though the dialog then
                // closes.
                this.isChanged = true;
                this.DialogResult = DialogResult.OK;
            }
            #endregion
            #region catch(Exception ee)
            catch (Exception ee)
            {
                FormMain.errMsgBox(this, ee);
            }
            #endregion
        }

        /// <summary>
        /// Empty on purpose in effect: btnExit has DialogResult.Cancel, so clicking it closes the
        /// modal dialog on its own. The dirty prompt in FormSetting_FormClosing still applies.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Same saves as btnSaveExit_Click, but the form stays open. dirty is cleared only if all
        /// four saves finish without throwing.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            #region try
            try
            {
                this.saveInToReg();
                this.saveOutToReg();
                this.saveOptToReg();
                this.saveLogToReg();
                this.dirty = false;
                this.isChanged = true;
            }
            #endregion
            #region catch(Exception ee)
            catch (Exception ee)
            {
                FormMain.errMsgBox(this, ee);
            }
            #endregion
        }

        /// <summary>
        /// Reverts the controls to the values currently in appSetting, including any written by an
        /// earlier save in this session. The loaders' failure results are ignored here.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            #region try
            try
            {
                #region
                this.loadInFromReg();
                this.loadOutFromReg();
                this.loadOptFromReg();
                this.loadLogFromReg();
                // Needed after the loads, because the loads raise CheckedChanged and that sets
                // dirty again.
                this.dirty = false;
                #endregion
            }
            #endregion
            #region catch(Exception ee)
            catch (Exception ee)
            {
                FormMain.errMsgBox(this, ee);
            }
            #endregion
        }
        #region bIO button
        private void btnImpPrev_Click(object sender, EventArgs e)
        {
            #region try
            try
            {
                if (DialogResult.Yes !=
                    MessageBox.Show(this, FormSetting_str.btnImpPrev_Click_ask,
                        FormMain_str._CONV_NAME,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button2))
                {
                    return;
                }
                // Settings.Upgrade copies user settings from the previous application version into
                // the current settings. The controls here are not reloaded, so they keep showing
                // the values loaded earlier.
                Properties.Settings.Default.Upgrade();
                MessageBox.Show(this, FormSetting_str.btnImpPrev_Click_restart, FormMain_str._CONV_NAME);
            }
            #endregion
            #region catch(Exception ee)
            catch (Exception ee)
            {
                FormMain.errMsgBox(this, ee);
            }
            #endregion
        }

        private void btnPass_Click(object sender, EventArgs e)
        {
            #region try
            try
            {
                // Turns the typed text into bytes through bString.abyData. btnPassSet_Click hashes
                // with the same conversion, so the two must stay in step for verification to
                // succeed.
                bString bstr = new bString(this.txtBPass.Text);
                if (!verifyPassword(bstr.abyData, this.appSetting.strHassedPwd))
                {
                    MessageBox.Show(this, FormSetting_str.btnPass_Click_wrong, FormMain_str._CONV_NAME);
                    return;
                }
                // A correct password unlocks the groups for this form instance only. It also
                // enables btnPassSet, which, with a hash stored, removes protection when clicked.
                this.enableSetting(true);
                this.btnPass.Enabled = false;
                this.btnPassSet.Enabled = true;
            }
            #endregion
            #region catch(Exception ee)
            catch (Exception ee)
            {
                FormMain.errMsgBox(this, ee);
            }
            #endregion
        }

        /// <summary>
        /// Toggles protection based on whether a hash is stored. Unlike the group saves, this
        /// writes to disk at once through appSetting.Save.
        /// </summary>
        private void btnPassSet_Click(object sender, EventArgs e)
        {
            #region try
            try
            {
                if (this.appSetting.strHassedPwd == "")
                {
                    // An empty password is refused when protection is being set, and focus returns
                    // to the box.
                    if (this.txtBPass.Text == "")
                    {
                        MessageBox.Show(this, FormSetting_str.btnPassSet_Click_empty, FormMain_str._CONV_NAME);
                        this.txtBPass.Focus();
                        return;
                    }
                    bString bstr = new bString(this.txtBPass.Text);
                    // Only the hash string is stored; the text box keeps the typed password. The
                    // groups remain enabled until the form is opened again.
                    string buf = hashPassword(bstr.abyData);
                    this.appSetting.strHassedPwd = buf;
                    this.btnPassSet.Text = FormSetting_str._BTN_UnsetProtection;
                    this.lblLock.Text = FormSetting_str._LBL_Protected;
                }
                else
                {
                    // Clearing the hash removes protection. The next FormSetting_Load then leaves
                    // the groups enabled.
                    this.appSetting.strHassedPwd = "";
                    this.btnPassSet.Text = FormSetting_str._BTN_SetProtection;
                    this.lblLock.Text = FormSetting_str._LBL_UnProtected;
                    this.txtBPass.Text = "";
                }
                // ApplicationSettingsBase.Save writes every property of the shared settings
                // object. Values assigned earlier by the saveXToReg methods are therefore
                // persisted here too.
                appSetting.Save();
            }
            #endregion
            #region catch(Exception ee)
            catch (Exception ee)
            {
                FormMain.errMsgBox(this, ee);
            }
            #endregion
        }
        #endregion

        #region b入力設定ラジオボタン
        /// <summary>
        /// Shared by all five input radio handlers. CheckedChanged fires on both the button losing
        /// and the button gaining the check, so one switch runs this twice; the second run sees the
        /// final state.
        /// </summary>
        private void rBtnInChanged()
        {
            #region try
            try
            {
                this.dirty = true;
                // The EmpCh and PrevCh choices use no directory, so the path box and browse button
                // are disabled. Any other choice enables them and moves focus to browse.
                if (this.rBtnInEmpCh.Checked == true || this.rBtnInPrevCh.Checked == true)
                {
                    this.btnIn.Enabled = false;
                    this.txtBIn.Enabled = false;
                }
                else
                {
                    this.btnIn.Enabled = true;
                    this.txtBIn.Enabled = true;
                    this.btnIn.Focus();
                }
            }
            #endregion
            #region catch(Exception ee)
            catch (Exception ee)
            {
                FormMain.errMsgBox(this, ee);
            }
            #endregion
        }

        /// <summary>
        /// Maps the checked radio to a code: PrevCh 1, BelowCh 2, BelowLower 3, BelowFixed 4.
        /// EmpCh, or no check at all, gives 0. It always returns false and only assigns appSetting
        /// properties.
        /// </summary>
        private bool saveInToReg()
        {
            int i = 0;
            if (this.rBtnInPrevCh.Checked == true)
            {
                i = 1;
            }
            else if (this.rBtnInBelowCh.Checked == true)
            {
                i = 2;
            }
            else if (this.rBtnInBelowLower.Checked == true)
            {
                i = 3;
            }
            else if (this.rBtnInBelowFixed.Checked == true)
            {
                i = 4;
            }
            appSetting.iInputSetting = i;
            appSetting.strInputDirSetting = this.txtBIn.Text;
            return false;
        }
        /// <summary>
        /// Reverse of saveInToReg. The value is boxed into an object and unboxed with (int), so a
        /// failed unbox lands in the catch, is reported, and returns true.
        /// </summary>
        private bool loadInFromReg()
        {
            Object o = appSetting.iInputSetting;
            #region try
            try
            {
                // Any code outside 1 to 4 selects EmpCh. For example, a stored 0 or 7 shows as
                // EmpCh and saves back as 0.
                switch ((int)o)
                {
                    case 1:
                        this.rBtnInPrevCh.Checked = true;
                        break;
                    case 2:
                        this.rBtnInBelowCh.Checked = true;
                        break;
                    case 3:
                        this.rBtnInBelowLower.Checked = true;
                        break;
                    case 4:
                        this.rBtnInBelowFixed.Checked = true;
                        break;
                    default:
                        this.rBtnInEmpCh.Checked = true;
                        break;
                }
            }
            #endregion
            #region catch(Exception ee)
            catch (Exception ee)
            {
                MessageBox.Show(this, FormSetting_str.loadInFromReg_Error + "\n" +
                    string.Format(FormMain_str._EX_MSG, ee.Message) + "\n" + ee.StackTrace, FormMain_str._CONV_NAME);
                // Returns true before the path is read, so txtBIn keeps its previous text when the
                // radio step fails.
                return true;
            }
            #endregion
            // Loading the text does not itself set dirty, because no TextChanged handler is
            // attached to txtBIn.
            this.txtBIn.Text = appSetting.strInputDirSetting;
            return false;
        }

        /// <summary>
        /// Each of these five handlers forwards to rBtnInChanged, so the enable and dirty rules sit
        /// in one place.
        /// </summary>
        private void rBtnInEmpCh_CheckedChanged(object sender, EventArgs e)
        {
            rBtnInChanged();
        }
        private void rBtnInPrevCh_CheckedChanged(object sender, EventArgs e)
        {
            rBtnInChanged();
        }
        private void rBtnInBelowCh_CheckedChanged(object sender, EventArgs e)
        {
            rBtnInChanged();
        }
        private void rBtnInBelowLower_CheckedChanged(object sender, EventArgs e)
        {
            rBtnInChanged();
        }
        private void rBtnInBelowFixed_CheckedChanged(object sender, EventArgs e)
        {
            rBtnInChanged();
        }
        private void btnIn_Click(object sender, EventArgs e)
        {
            #region try
            try
            {
                FolderBrowserDialog fib = new FolderBrowserDialog();
                fib.Description = FormSetting_str.btnIn_Click_desc;
                // The dialog starts at the path that MyPath.strPathDirExistUp returns for the
                // current text. Cancelling leaves both the text and dirty untouched.
                fib.SelectedPath = MyPath.strPathDirExistUp(txtBIn.Text, false);
                if (DialogResult.OK != fib.ShowDialog())
                {
                    return;
                }
                this.txtBIn.Text = fib.SelectedPath;
                this.dirty = true;
            }
            #endregion
            #region catch(Exception ee)
            catch (Exception ee)
            {
                FormMain.errMsgBox(this, ee);
            }
            #endregion
        }
        #endregion
        #region b出力ラジオボタン
        /// <summary>
        /// Same rules as rBtnInChanged, applied to the output group's controls.
        /// </summary>
        private void rBtnOutChanged()
        {
            #region try
            try
            {
                this.dirty = true;
                if (this.rBtnOutEmpCh.Checked == true || this.rBtnOutPrevCh.Checked == true)
                {
                    this.btnOut.Enabled = false;
                    this.txtBOut.Enabled = false;
                }
                else
                {
                    this.btnOut.Enabled = true;
                    this.txtBOut.Enabled = true;
                    this.btnOut.Focus();
                }
            }
            #endregion
            #region catch(Exception ee)
            catch (Exception ee)
            {
                FormMain.errMsgBox(this, ee);
            }
            #endregion
        }

        /// <summary>
        /// Uses the same 0 to 4 coding as saveInToReg and writes to the iOutputSetting and
        /// strOutputDirSetting properties.
        /// </summary>
        private bool saveOutToReg()
        {
            int i = 0;
            if (this.rBtnOutPrevCh.Checked == true)
            {
                i = 1;
            }
            else if (this.rBtnOutBelowCh.Checked == true)
            {
                i = 2;
            }
            else if (this.rBtnOutBelowLower.Checked == true)
            {
                i = 3;
            }
            else if (this.rBtnOutBelowFixed.Checked == true)
            {
                i = 4;
            }
            appSetting.iOutputSetting = i;
            appSetting.strOutputDirSetting = this.txtBOut.Text;
            return false;
        }
        /// <summary>
        /// Same decoding and failure handling as loadInFromReg, for the output group.
        /// </summary>
        private bool loadOutFromReg()
        {
            Object o = appSetting.iOutputSetting;
            #region try
            try
            {
                switch ((int)o)
                {
                    case 1:
                        this.rBtnOutPrevCh.Checked = true;
                        break;
                    case 2:
                        this.rBtnOutBelowCh.Checked = true;
                        break;
                    case 3:
                        this.rBtnOutBelowLower.Checked = true;
                        break;
                    case 4:
                        this.rBtnOutBelowFixed.Checked = true;
                        break;
                    default:
                        this.rBtnOutEmpCh.Checked = true;
                        break;
                }
            }
            #endregion
            #region catch(Exception ee)
            catch (Exception ee)
            {
                MessageBox.Show(this, FormSetting_str.loadOutFromReg_Error + "\n" +
                    string.Format(FormMain_str._EX_MSG, ee.Message) + "\n" + ee.StackTrace, FormMain_str._CONV_NAME);
                return true;
            }
            #endregion
            this.txtBOut.Text = appSetting.strOutputDirSetting;
            return false;
        }

        private void rBtnOutEmpCh_CheckedChanged(object sender, EventArgs e)
        {
            rBtnOutChanged();
        }
        private void rBtnOutPrevCh_CheckedChanged(object sender, EventArgs e)
        {
            rBtnOutChanged();
        }
        private void rBtnOutBelowCh_CheckedChanged(object sender, EventArgs e)
        {
            rBtnOutChanged();
        }
        private void rBtnOutBelowLower_CheckedChanged(object sender, EventArgs e)
        {
            rBtnOutChanged();
        }
        private void rBtnOutBelowFixed_CheckedChanged(object sender, EventArgs e)
        {
            rBtnOutChanged();
        }
        /// <summary>
        /// Picks the output folder the same way btnIn_Click picks the input folder.
        /// </summary>
        private void btnOut_Click(object sender, EventArgs e)
        {
            #region try
            try
            {
                FolderBrowserDialog fib = new FolderBrowserDialog();
                fib.Description = FormSetting_str.btnOut_Click_desc;
                fib.SelectedPath = MyPath.strPathDirExistUp(txtBOut.Text, false);
                if (DialogResult.OK != fib.ShowDialog())
                {
                    return;
                }
                this.txtBOut.Text = fib.SelectedPath;
                this.dirty = true;
            }
            #endregion
            #region catch(Exception ee)
            catch (Exception ee)
            {
                FormMain.errMsgBox(this, ee);
            }
            #endregion
        }
        #endregion
        #region b最適化設定ラジオボタン
        /// <summary>
        /// Same rules as rBtnInChanged, applied to the opt group's controls.
        /// </summary>
        private void rBtnOptChanged()
        {
            #region try
            try
            {
                this.dirty = true;
                if (this.rBtnOptEmpCh.Checked == true || this.rBtnOptPrevCh.Checked == true)
                {
                    this.btnOpt.Enabled = false;
                    this.txtBOpt.Enabled = false;
                }
                else
                {
                    this.btnOpt.Enabled = true;
                    this.txtBOpt.Enabled = true;
                    this.btnOpt.Focus();
                }
            }
            #endregion
            #region catch(Exception ee)
            catch (Exception ee)
            {
                FormMain.errMsgBox(this, ee);
            }
            #endregion
        }


        /// <summary>
        /// Uses the same 0 to 4 coding and writes to iOptSetting and strOptFileSetting.
        /// </summary>
        private bool saveOptToReg()
        {
            int i = 0;
            if (this.rBtnOptPrevCh.Checked == true)
            {
                i = 1;
            }
            else if (this.rBtnOptBelowCh.Checked == true)
            {
                i = 2;
            }
            else if (this.rBtnOptBelowLower.Checked == true)
            {
                i = 3;
            }
            else if (this.rBtnOptBelowFixed.Checked == true)
            {
                i = 4;
            }
            appSetting.iOptSetting = i;
            appSetting.strOptFileSetting = this.txtBOpt.Text;
            return false;
        }
        /// <summary>
        /// Same decoding and failure handling as loadInFromReg, for the opt group.
        /// </summary>
        private bool loadOptFromReg()
        {
            Object o = appSetting.iOptSetting;
            #region try
            try
            {
                switch ((int)o)
                {
                    case 1:
                        this.rBtnOptPrevCh.Checked = true;
                        break;
                    case 2:
                        this.rBtnOptBelowCh.Checked = true;
                        break;
                    case 3:
                        this.rBtnOptBelowLower.Checked = true;
                        break;
                    case 4:
                        this.rBtnOptBelowFixed.Checked = true;
                        break;
                    default:
                        this.rBtnOptEmpCh.Checked = true;
                        break;
                }
            }
            #endregion
            #region catch(Exception ee)
            catch (Exception ee)
            {
                MessageBox.Show(this, FormSetting_str.loadOptFromReg_Error + "\n" +
                    string.Format(FormMain_str._EX_MSG, ee.Message) + "\n" + ee.StackTrace, FormMain_str._CONV_NAME);
                return true;
            }
            #endregion
            this.txtBOpt.Text = appSetting.strOptFileSetting;
            return false;
        }
        private void rBtnOptEmpCh_CheckedChanged(object sender, EventArgs e)
        {
            rBtnOptChanged();
        }
        private void rBtnOptPrevCh_CheckedChanged(object sender, EventArgs e)
        {
            rBtnOptChanged();
        }
        private void rBtnOptBelowCh_CheckedChanged(object sender, EventArgs e)
        {
            rBtnOptChanged();
        }
        private void rBtnOptBelowLower_CheckedChanged(object sender, EventArgs e)
        {
            rBtnOptChanged();
        }
        private void BtnOptBelowFixed_CheckedChanged(object sender, EventArgs e)
        {
            rBtnOptChanged();
        }

        /// <summary>
        /// The chosen radio decides what is browsed: BelowLower picks a folder, while BelowCh and
        /// BelowFixed pick a file. For EmpCh or PrevCh the button is disabled, and a click here
        /// would do nothing.
        /// </summary>
        private void btnOpt_Click(object sender, EventArgs e)
        {
            #region try
            try
            {
                if (this.rBtnOptBelowLower.Checked == true)
                {
                    FolderBrowserDialog fib = new FolderBrowserDialog();
                    fib.Description = FormSetting_str.btnOpt_Click_desc;
                    // The folder dialog's start path comes from txtBOut, the output group's text,
                    // not from txtBOpt.
                    fib.SelectedPath = MyPath.strPathDirExistUp(txtBOut.Text, false);
                    if (DialogResult.OK != fib.ShowDialog())
                    {
                        return;
                    }
                    this.txtBOpt.Text = fib.SelectedPath;
                    this.dirty = true;
                }
                else if(this.rBtnOptBelowCh.Checked == true || this.rBtnOptBelowFixed.Checked == true)
                {
                    OpenFileDialog fod = new OpenFileDialog();
                    fod.Multiselect = true;
                    if (DialogResult.OK != fod.ShowDialog())
                    {
                        return;
                    }
                    // Multiselect allows picking several files, but FileName holds only the first
                    // selected file, so only one path is stored.
                    this.txtBOpt.Text = fod.FileName;
                    this.dirty = true;
                }
            }
            #endregion
            #region catch(Exception ee)
            catch (Exception ee)
            {
                FormMain.errMsgBox(this, ee);
            }
            #endregion
        }
        #endregion
        #region bログ設定ラジオボタン
        /// <summary>
        /// Same rules as rBtnInChanged, applied to the log group's controls.
        /// </summary>
        private void rBtnLogChanged()
        {
            #region try
            try
            {
                this.dirty = true;
                if (this.rBtnLogEmpCh.Checked == true || this.rBtnLogPrevCh.Checked == true)
                {
                    this.btnLog.Enabled = false;
                    this.txtBLog.Enabled = false;
                }
                else
                {
                    this.btnLog.Enabled = true;
                    this.txtBLog.Enabled = true;
                    this.btnLog.Focus();
                }
            }
            #endregion
            #region catch(Exception ee)
            catch (Exception ee)
            {
                FormMain.errMsgBox(this, ee);
            }
            #endregion
        }

        /// <summary>
        /// Uses the same 0 to 4 coding as the other groups. It also stores the chkBReqLog state.
        /// </summary>
        private bool saveLogToReg()
        {
            int i = 0;
            if (this.rBtnLogPrevCh.Checked == true)
            {
                i = 1;
            }
            else if (this.rBtnLogBelowCh.Checked == true)
            {
                i = 2;
            }
            else if (this.rBtnLogBelowLower.Checked == true)
            {
                i = 3;
            }
            else if (this.rBtnLogBelowFixed.Checked == true)
            {
                i = 4;
            }
            appSetting.iLogSetting = i;
            appSetting.strLogFileSetting = this.txtBLog.Text;
            appSetting.isReqLog = this.chkBReqLog.Checked;
            return false;
        }
        /// <summary>
        /// Same decoding and failure handling as loadInFromReg. It also restores chkBReqLog, but
        /// only when the radio step succeeds.
        /// </summary>
        private bool loadLogFromReg()
        {
            Object o = appSetting.iLogSetting;
            #region try
            try
            {
                switch ((int)o)
                {
                    case 1:
                        this.rBtnLogPrevCh.Checked = true;
                        break;
                    case 2:
                        this.rBtnLogBelowCh.Checked = true;
                        break;
                    case 3:
                        this.rBtnLogBelowLower.Checked = true;
                        break;
                    case 4:
                        this.rBtnLogBelowFixed.Checked = true;
                        break;
                    default:
                        this.rBtnLogEmpCh.Checked = true;
                        break;
                }
            }
            #endregion
            #region catch(Exception ee)
            catch (Exception ee)
            {
                MessageBox.Show(this, FormSetting_str.loadLogFromReg_Error + "\n" +
                    string.Format(FormMain_str._EX_MSG, ee.Message) + "\n" + ee.StackTrace, FormMain_str._CONV_NAME);
                return true;
            }
            #endregion
            this.txtBLog.Text = appSetting.strLogFileSetting;
            this.chkBReqLog.Checked = appSetting.isReqLog;
            return false;
        }
        private void rBtnLogEmpCh_CheckedChanged(object sender, EventArgs e)
        {
            rBtnLogChanged();
        }
        private void rBtnLogPrevCh_CheckedChanged(object sender, EventArgs e)
        {
            rBtnLogChanged();
        }
        private void rBtnLogBelowCh_CheckedChanged(object sender, EventArgs e)
        {
            rBtnLogChanged();
        }
        private void rBtnLogBelowLower_CheckedChanged(object sender, EventArgs e)
        {
            rBtnLogChanged();
        }
        private void rBtnLogBelowFixed_CheckedChanged(object sender, EventArgs e)
        {
            rBtnLogChanged();
        }

        /// <summary>
        /// Same choice of folder or file dialog as btnOpt_Click, keyed on the log group's radios.
        /// The folder dialog is again seeded from txtBOut's text.
        /// </summary>
        private void btnLog_Click(object sender, EventArgs e)
        {
            #region try
            try
            {
                if (this.rBtnLogBelowLower.Checked == true)
                {
                    FolderBrowserDialog fib = new FolderBrowserDialog();
                    fib.Description = FormSetting_str.btnLog_Click_desc;
                    fib.SelectedPath = MyPath.strPathDirExistUp(txtBOut.Text, false);
                    if (DialogResult.OK != fib.ShowDialog())
                    {
                        return;
                    }
                    this.txtBLog.Text = fib.SelectedPath;
                    this.dirty = true;
                }
                else if (this.rBtnLogBelowCh.Checked == true || this.rBtnLogBelowFixed.Checked == true)
                {
                    OpenFileDialog fod = new OpenFileDialog();
                    fod.Multiselect = true;
                    if (DialogResult.OK != fod.ShowDialog())
                    {
                        return;
                    }
                    this.txtBLog.Text = fod.FileName;
                    this.dirty = true;
                }
            }
            #endregion
            #region catch(Exception ee)
            catch (Exception ee)
            {
                FormMain.errMsgBox(this, ee);
            }
            #endregion
        }
        #endregion

        #endregion
    }
}
