/*
 * Drives dcm_conv's FormMain, its options dialog and the administrator settings form, reaching
 * private fields and handlers by name through reflection, over a temporary folder of generated
 * DICOM files. The constructor saves and resets each administrator setting, writes three files in
 * two series and starts a Windows Forms timer; Dispose restores and saves the settings. The timer
 * ticks on the UI thread's message loop, so it keeps running while a modal dialog or message box
 * blocks a test: it records and dismisses message boxes and runs a queued dialog action once.
 * Tests build a FormMain with form(), then press Run with run(), which expects only the completion
 * message and reloads every output file keyed by its relative path.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using dcm_conv;
using dcm_lib;
using Xunit;

namespace tests
{
    /// <summary>dcm_conv's options dialog, Run with its choices and a tag script, .dcmcc files, and the
    /// administrator settings (FormSetting) against FormMain.</summary>
    public class DcmConvOptionTests : IDisposable
    {
        /// <summary>
        /// Lets the reflection helpers below reach private instance fields and methods of the forms
        /// as well as public ones.
        /// </summary>
        const BindingFlags NP = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        /// <summary>
        /// Every administrator setting these tests may change, so each is saved before and restored
        /// after every test.
        /// </summary>
        static readonly string[] SETTINGS = { "iInputSetting", "strInputDirSetting", "iOutputSetting", "strOutputDirSetting", "iOptSetting",
            "strOptFileSetting", "iLogSetting", "strLogFileSetting", "isReqLog", "strHassedPwd" };
        /// <summary>
        /// A fresh folder for each test instance, so one test's inputs and outputs never meet
        /// another's; Dispose deletes it.
        /// </summary>
        readonly string m_strDir = Path.Combine(Path.GetTempPath(), "opt" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Texts of the message boxes the timer has answered, in order; run() and the tests compare
        /// it and clear it.
        /// </summary>
        readonly List<string> m_lstMsg = new List<string>();
        /// <summary>
        /// A Windows Forms timer ticks through the UI thread's message loop, so it still fires
        /// while ShowDialog or a message box blocks the test's call; 20 ms keeps those waits short.
        /// </summary>
        readonly Timer m_tm = new Timer { Interval = 20 };
        /// <summary>
        /// The dcm_conv settings object, reached by type name through reflection so the test can
        /// reset and restore it.
        /// </summary>
        readonly ApplicationSettingsBase m_set = (ApplicationSettingsBase)typeof(FormMain).Assembly
            .GetType("dcm_conv.Properties.Settings").GetProperty("Default").GetValue(null);
        /// <summary>
        /// Original setting values keyed by name, written back by Dispose.
        /// </summary>
        readonly Dictionary<string, object> m_dicSet = new Dictionary<string, object>();
        /// <summary>
        /// Action to run inside the next modal dialog the timer finds; it is cleared when taken, so
        /// it runs at most once.
        /// </summary>
        Action m_actDlg;
        /// <summary>
        /// Exception thrown by that action inside the dialog; the dialog is then closed so the
        /// blocked call returns and the test can assert this is null.
        /// </summary>
        Exception m_excDlg;

        /// <summary>The administrator settings start from their defaults and are put back afterwards.
        /// Two series of one study (s1: two images, s2: one), each with a private group and a
        /// trial sponsor. A timer notes and answers message boxes and runs m_actDlg once in a modal dialog.</summary>
        public DcmConvOptionTests()
        {
            // The order of checks matters: isReqLog also starts with "i", so "is" is tested first
            // to reset it to false rather than 0; the i-names get 0 and the str-names get "".
            foreach (string str in SETTINGS) {
                m_dicSet[str] = m_set[str];
                m_set[str] = str.StartsWith("is") ? false : str.StartsWith("i") ? (object)0 : "";
            }
            // Two images in series s1 with instance numbers 1 and 2 and one in s2 with 1, all in
            // study 1.2.3; the run tests expect these relative paths back in the output.
            mk("in/s1/a.dcm", "1.2.3.1", "1.2.3.1.1", "1");
            mk("in/s1/b.dcm", "1.2.3.1", "1.2.3.1.2", "2");
            mk("in/s2/c.dcm", "1.2.3.2", "1.2.3.2.1", "1");
            Directory.CreateDirectory(Path.Combine(m_strDir, "out"));
            m_tm.Tick += (s, e) => {
                // Copied with ToArray because pressing a message box button closes it and changes
                // OpenForms during the loop.
                foreach (Form frm in Application.OpenForms.Cast<Form>().ToArray()) {
                    if (frm.GetType().Name == "MessageBoxForm") {
                        m_lstMsg.Add((string)frm.GetType().GetField("msgbox_text", NP).GetValue(frm));
                        // Answers with the first button, which closes the box and lets the blocked
                        // call go on.
                        frm.Controls.OfType<Button>().First().PerformClick();
                    } else if (frm.Modal && m_actDlg != null) {
                        Action act = m_actDlg;
                        Form frmDlg = frm;
                        // Cleared before posting, so later ticks, which keep coming while the
                        // dialog stays open, do not post it again.
                        m_actDlg = null;
                        // BeginInvoke runs the action later on the dialog's own message loop,
                        // after this tick returns. A throw would leave the dialog open and the
                        // test blocked, so the exception is stored and the dialog closed.
                        frm.BeginInvoke((Action)(() => { try { act(); } catch (Exception exc) { m_excDlg = exc; frmDlg.Close(); } }));
                    }
                }
            };
            m_tm.Start();
        }

        /// <summary>
        /// Disposing the timer ends the ticks; the saved values are then written back and persisted
        /// with Save, so these tests leave the settings store as they found it.
        /// </summary>
        public void Dispose()
        {
            m_tm.Dispose();
            foreach (KeyValuePair<string, object> kv in m_dicSet) m_set[kv.Key] = kv.Value;
            m_set.Save();
            Directory.Delete(m_strDir, true);
        }

        /// <summary>
        /// Writes one file in TestDcm.EX_LIT with a private group 0009 and its value, a trial
        /// sponsor (0012,0010), study ID 5, series number 3, study time 12:34:56.5, a content date
        /// with month 13 and a 2 by 2 image of zeros. strSe and strIns set the series and instance
        /// UIDs, and the instance UID also goes into the meta header's (0002,0003).
        /// </summary>
        void mk(string strRel, string strSe, string strIns, string strInNum)
        {
            string strPath = Path.Combine(m_strDir, strRel);
            Directory.CreateDirectory(Path.GetDirectoryName(strPath));
            new TestDcm().Str(0x0002, 0x0003, "UI", strIns).Str(0x0008, 0x0018, "UI", strIns).Str(0x0008, 0x0020, "DA", "20200102")
                .Str(0x0008, 0x0030, "TM", "123456.500000").Str(0x0008, 0x0023, "DA", "20201301").Str(0x0018, 0x1030, "LO", "PROTO")
                .Str(0x0008, 0x0090, "PN", "REF^DOC").Str(0x0009, 0x0010, "LO", "ACME").Str(0x0009, 0x1001, "LO", "SECRET")
                .Str(0x0010, 0x0010, "PN", "DOE^JOHN").Str(0x0010, 0x0020, "LO", "PID1").Str(0x0012, 0x0010, "LO", "SPONSOR")
                .Str(0x0020, 0x000d, "UI", "1.2.3").Str(0x0020, 0x000e, "UI", strSe).Str(0x0020, 0x0010, "SH", "5")
                .Str(0x0020, 0x0011, "IS", "3").Str(0x0020, 0x0013, "IS", strInNum)
                .Image(2, 2, 8, 1, false, new byte[4]).Save(strPath, TestDcm.EX_LIT);
        }

        /// <summary>
        /// Reads any instance field by name and casts it, so controls a form keeps private can be
        /// driven directly.
        /// </summary>
        static T ctl<T>(object o, string strName) => (T)o.GetType().GetField(strName, NP).GetValue(o);
        /// <summary>
        /// Invokes an instance method by name with the given arguments; the result comes back
        /// boxed.
        /// </summary>
        static object call(object o, string strName, params object[] aobj) => o.GetType().GetMethod(strName, NP).Invoke(o, aobj);
        /// <summary>
        /// Calls an event handler as though its control had raised it, with a null sender.
        /// </summary>
        static void click(object o, string strName) => call(o, strName, null, EventArgs.Empty);

        /// <summary>A FormMain (not shown, so no command line) with the input folder's files listed,
        /// the output folder set and the options dialog's choices switched on.</summary>
        FormMain form(string strIn, string strOut)
        {
            FormMain frm = new FormMain();
            // updateIDir and addFilesFromDir return false when they succeed; the files listed here
            // are the ones Run later processes.
            Assert.False((bool)call(frm, "updateIDir", Path.Combine(m_strDir, strIn), true));
            Assert.False((bool)call(frm, "addFilesFromDir", Path.Combine(m_strDir, strIn), true));
            Directory.CreateDirectory(Path.Combine(m_strDir, strOut));
            ctl<TextBox>(frm, "txtBODir").Text = Path.Combine(m_strDir, strOut);
            ctl<CheckBox>(frm, "chkBExt").Checked = true;
            // With this box checked, Run applies the options dialog's choices; the script test
            // unchecks it so only the script applies.
            ctl<CheckBox>(frm, "chkBOptDlg").Checked = true;
            return frm;
        }

        /// <summary>Presses Run and loads the written files by their relative paths.</summary>
        Dictionary<string, dcmFile> run(FormMain frm, string strOut)
        {
            // Message boxes shown while the run proceeds are answered by the timer.
            click(frm, "btnRun_Click");
            int n = ctl<ListBox>(frm, "listBInputFiles").Items.Count;
            // Exactly one message must appear: the completion text with n, the number of listed
            // inputs, filled in twice (3 and 3 for the generated files). Any error box would
            // lengthen the join and fail this.
            Assert.Equal(string.Format(str("btnRun_Click_Done"), n, n), string.Join("|", m_lstMsg));
            m_lstMsg.Clear();
            string strDir = Path.Combine(m_strDir, strOut);
            Dictionary<string, dcmFile> dic = new Dictionary<string, dcmFile>();
            // Every written file, in subfolders too, so the test sees whether Run kept the input's
            // s1/s2 layout.
            foreach (string strPath in Directory.GetFiles(strDir, "*", SearchOption.AllDirectories)) {
                dcmFile df = new dcmFile();
                // Each output must load without error, loadFile returning false.
                Assert.False(df.loadFile(strPath));
                // The key is the path below the output folder (Length + 1 drops the separator)
                // with forward slashes, so it matches on every platform.
                dic[strPath.Substring(strDir.Length + 1).Replace('\\', '/')] = df;
            }
            return dic;
        }

        /// <summary>
        /// Looked up in the current UI culture, so expected messages follow the language the
        /// application shows.
        /// </summary>
        static string str(string strKey) => new System.Resources.ResourceManager("dcm_conv.FormMain-str", typeof(FormMain).Assembly).GetString(strKey);
        /// <summary>
        /// DICOM values are padded to even length with a space or NUL, so both are trimmed before
        /// comparing.
        /// </summary>
        static string tag(dcmFile df, int iGrp, int iEle) => df.getStrDataOfTag(iGrp, iEle).Trim(' ', '\0');

        [Fact]
        public void OptionsDialog_ShowsTheFileAndItsChoicesAnonymiseOnRun()
        {
            FormMain frm = form("in", "out");
            // With a file selected, the dialog shows that file's current values in the Cur boxes
            // read below.
            ctl<ListBox>(frm, "listBInputFiles").SelectedIndex = 0;
            FormOption fo = ctl<FormOption>(frm, "m_FrmOpt");
            string strCur = null;
            // Runs inside the modal dialog: it records the current values, switches the choices
            // on, sets the numbers and leaves with Save and exit.
            m_actDlg = () => {
                strCur = ctl<TextBox>(fo, "txtBNameCur").Text + "|" + ctl<TextBox>(fo, "txtBStIdCur").Text.Trim() + "|" + ctl<TextBox>(fo, "txtBProtoNameCur").Text.Trim()
                    + "|" + ctl<TextBox>(fo, "txtBStTimeCur").Text;
                // CheckBox and RadioButton each declare their own Checked, and ButtonBase has
                // none, so the property is set through reflection on whichever control this is.
                foreach (string strChk in new[] { "chkBVrPn", "chkBPrivate", "chkBDate", "rBtnDateAll", "chkBStId", "rBtnStIdAdd", "chkBSeNum", "chkBInNum", "rBtnInNumSubtr", "chkBProtoName" })
                    ctl<ButtonBase>(fo, strChk).GetType().GetProperty("Checked").SetValue(ctl<ButtonBase>(fo, strChk), true);
                // The boxes just checked must have enabled this number box.
                Assert.True(ctl<NumericUpDown>(fo, "numStId").Enabled);
                // Values for the assertions below: 20 days back from the study date crosses into
                // the previous year, 100 added to study ID 5 gives 105, the series number becomes
                // 7, and subtracting 1 turns instance numbers 1 and 2 into 0 and 1.
                ctl<NumericUpDown>(fo, "numDateShiftAll").Value = -20;
                ctl<NumericUpDown>(fo, "numStId").Value = 100;
                ctl<NumericUpDown>(fo, "numSeNum").Value = 7;
                ctl<NumericUpDown>(fo, "numInNum").Value = 1;
                ctl<TextBox>(fo, "txtBProtoName").Text = "NEWPROTO";
                ctl<Button>(fo, "btnSaveExit").PerformClick();
            };
            // Shows the dialog modally; this returns only after the timer has run the action above
            // and the dialog has closed.
            click(frm, "btnOptDlg_Click");
            Assert.Null(m_excDlg);
            Assert.Equal("", string.Join("|", m_lstMsg));
            // The study time 123456.5 is compared as the long time string of 12:34:56, without its
            // fraction.
            Assert.Equal("DOE^JOHN|5|PROTO|" + new DateTime(1970, 1, 1, 12, 34, 56).ToLongTimeString(), strCur);

            Dictionary<string, dcmFile> dic = run(frm, "out");
            // Run keeps each input's path below the input folder.
            Assert.Equal(new[] { "s1/a.dcm", "s1/b.dcm", "s2/c.dcm" }, dic.Keys.OrderBy(s => s));
            foreach (dcmFile df in dic.Values) {
                // With the person-name option on, every PN value is emptied, the referring
                // physician's as well as the patient's.
                Assert.Equal("", tag(df, 0x0010, 0x0010));
                Assert.Equal("", tag(df, 0x0008, 0x0090));
                Assert.DoesNotContain(df.lstElement, ele => ele.isPrivate());
                Assert.Equal("20191213", tag(df, 0x0008, 0x0020));
                // a date that is no date (month 13) is emptied and the run goes on
                Assert.Equal("", tag(df, 0x0008, 0x0023));
                Assert.Equal("NEWPROTO", tag(df, 0x0018, 0x1030));
                Assert.Equal("105", tag(df, 0x0020, 0x0010));
                Assert.Equal("7", tag(df, 0x0020, 0x0011));
                // Patient ID was not among the choices and is kept.
                Assert.Equal("PID1", tag(df, 0x0010, 0x0020));
            }
            // Instance numbers have 1 subtracted per file, so b (2) becomes 1 and c (1) becomes 0.
            Assert.Equal("1", tag(dic["s1/b.dcm"], 0x0020, 0x0013));
            Assert.Equal("0", tag(dic["s2/c.dcm"], 0x0020, 0x0013));
        }

        [Fact]
        public void Run_MakesNewUidsThatKeepStudyAndSeriesTogether()
        {
            FormMain frm = form("in", "out");
            FormOption fo = ctl<FormOption>(frm, "m_FrmOpt");
            // Options are set directly on the dialog's properties, with no dialog shown, because
            // form() has already checked the options box.
            fo.isStUid = fo.isSeUid = fo.isInUid = fo.isInUidS = true;
            Dictionary<string, dcmFile> dic = run(frm, "out");
            dcmFile a = dic["s1/a.dcm"], b = dic["s1/b.dcm"], c = dic["s2/c.dcm"];
            // New UIDs share one root and differ in the part after it (.2 for study, .3 for
            // series, .4 for instance), as these checks expect.
            Assert.StartsWith("1.2.826.0.1.3680043.8.582.1.2.", tag(a, 0x0020, 0x000d));
            // One new study UID for all three files, since they all shared one study UID.
            Assert.All(new[] { b, c }, df => Assert.Equal(tag(a, 0x0020, 0x000d), tag(df, 0x0020, 0x000d)));
            // Files that shared a series UID still share the new one; s2 gets its own.
            Assert.Equal(tag(a, 0x0020, 0x000e), tag(b, 0x0020, 0x000e));
            Assert.NotEqual(tag(a, 0x0020, 0x000e), tag(c, 0x0020, 0x000e));
            Assert.StartsWith("1.2.826.0.1.3680043.8.582.1.3.", tag(c, 0x0020, 0x000e));
            Assert.Equal(3, dic.Values.Select(df => tag(df, 0x0008, 0x0018)).Distinct().Count(s => s.StartsWith("1.2.826.0.1.3680043.8.582.1.4.")));
            // The meta header's (0002,0003) follows each file's new instance UID.
            Assert.All(dic.Values, df => Assert.Equal(tag(df, 0x0008, 0x0018), tag(df, 0x0002, 0x0003)));
        }

        [Fact]
        public void Run_AppliesTagScriptThatEncryptsAndLaterDecryptsTheId()
        {
            string strScript = Path.Combine(m_strDir, "enc.txt"), strBack = Path.Combine(m_strDir, "dec.txt");
            // Script lines: a comment, encrypting the patient ID with a key, overwriting the
            // patient name, deleting group 0012 and deleting every private element.
            File.WriteAllLines(strScript, new[] { "# anonymise", "TAG 0010 0020=encrypt_text k3y", "TAG 0010 0010=overwrite ANON", "GRP 0012=del", "SET private=del" });
            File.WriteAllLines(strBack, new[] { "TAG 0010 0020=decrypt_text k3y" });
            FormMain frm = form("in", "out");
            // With the options dialog off, only the script changes the files.
            ctl<CheckBox>(frm, "chkBOptDlg").Checked = false;
            ctl<CheckBox>(frm, "chkBOptFile").Checked = true;
            ctl<TextBox>(frm, "txtBOptFile").Text = strScript;
            dcmFile df = run(frm, "out")["s2/c.dcm"];
            Assert.Equal("ANON", tag(df, 0x0010, 0x0010));
            // The encrypted ID is written as 32 uppercase hex digits.
            Assert.Matches("^[0-9A-F]{32}$", tag(df, 0x0010, 0x0020));
            // findAllEleOfGrp may give null once the group is gone, hence the ?.
            Assert.Null(df.findAllEleOfGrp(0x0012)?.FirstOrDefault());
            Assert.DoesNotContain(df.lstElement, ele => ele.isPrivate());

            // The second pass takes the first pass's output as its input; the decrypting script
            // with the same key brings the original ID back.
            frm = form("out", "back");
            ctl<CheckBox>(frm, "chkBOptDlg").Checked = false;
            ctl<CheckBox>(frm, "chkBOptFile").Checked = true;
            ctl<TextBox>(frm, "txtBOptFile").Text = strBack;
            Assert.Equal("PID1", tag(run(frm, "back")["s2/c.dcm"], 0x0010, 0x0020));
        }

        [Fact]
        public void Options_SaveToAndLoadFromDcmccFile_WrongValueReported()
        {
            // The options dialog of a FormMain that is never shown, filled in through its
            // controls.
            FormOption fo = ctl<FormOption>(new FormMain(), "m_FrmOpt");
            ctl<CheckBox>(fo, "chkBName").Checked = true;
            ctl<TextBox>(fo, "txtBName").Text = "ANON";
            ctl<CheckBox>(fo, "chkBDate").Checked = true;
            ctl<RadioButton>(fo, "rBtnDateById").Checked = true;
            ctl<NumericUpDown>(fo, "numDateShiftById").Value = 30;
            ctl<CheckBox>(fo, "chkBSeUid").Checked = true;
            ctl<RadioButton>(fo, "rBtnSeUidReplace").Checked = true;
            ctl<TextBox>(fo, "txtBSeUid").Text = "9.9";
            Assert.True(ctl<Button>(fo, "btnSave").Enabled);
            // After the save, the button is disabled, as the next assertion expects.
            click(fo, "btnSave_Click");
            Assert.False(ctl<Button>(fo, "btnSave").Enabled);

            string strPath = Path.Combine(m_strDir, "a.dcmcc");
            // A .dcmcc file laid out as FormMain reads it: its two header lines, then the options
            // from saveOpt.
            using (StreamWriter sw = new StreamWriter(strPath)) {
                sw.WriteLine(typeof(FormMain).GetField("STR_DCMCC_LINE1", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
                sw.WriteLine(typeof(FormMain).GetField("STR_DCMCC_SPLIT", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
                fo.saveOpt(sw);
            }
            // The file-specific current values shown in the Cur boxes are not saved.
            Assert.DoesNotContain("Cur=", File.ReadAllText(strPath));
            FormMain frm = new FormMain();
            // loadCFile returns false when it loads; any message box text is shown as the failure
            // text.
            Assert.False((bool)call(frm, "loadCFile", strPath, true), string.Join("|", m_lstMsg));
            FormOption fo2 = ctl<FormOption>(frm, "m_FrmOpt");
            Assert.True(fo2.isName && fo2.isSeUid);
            Assert.Equal("ANON", fo2.strName);
            Assert.Equal(FormOption.DateType.shiftById, fo2.typeDate);
            Assert.Equal(30, fo2.iDateShiftById);
            Assert.Equal(FormOption.UidType.replace, fo2.typeSeUid);
            Assert.Equal("9.9", fo2.strSeUid);

            // A number that cannot be parsed, appended after the good lines.
            File.AppendAllText(strPath, "numStId=abc\n");
            // That line makes loadCFile report failure and name the line in a message, while the
            // study ID number stays at 1000.
            Assert.True((bool)call(frm, "loadCFile", strPath, true));
            Assert.Contains(m_lstMsg, s => s.Contains("numStId=abc"));
            Assert.Equal(1000, fo2.iStId);
        }

        [Fact]
        public void Setting_PasswordLocksAndRefusesAWrongOne()
        {
            FormSetting fs = new FormSetting();
            fs.Show();
            ctl<TextBox>(fs, "txtBPass").Text = "s3cret";
            // Sets the password; the settings then hold it as strHassedPwd.
            click(fs, "btnPassSet_Click");
            string strHash = (string)m_set["strHassedPwd"];
            // Two Base64 parts joined by a colon; 24 and 44 characters encode 16 and 32 bytes.
            Assert.Matches("^[A-Za-z0-9+/=]{24}:[A-Za-z0-9+/=]{44}$", strHash);
            fs.Close();

            // A new form finds a password already set and starts with the input group locked.
            fs = new FormSetting();
            fs.Show();
            Assert.False(ctl<GroupBox>(fs, "grpBIn").Enabled);
            ctl<TextBox>(fs, "txtBPass").Text = "wrong";
            click(fs, "btnPass_Click");
            // A wrong password brings this message and keeps the group locked.
            Assert.Equal("The password is wrong.", m_lstMsg.Last());
            Assert.False(ctl<GroupBox>(fs, "grpBIn").Enabled);
            ctl<TextBox>(fs, "txtBPass").Text = "s3cret";
            click(fs, "btnPass_Click");
            // The right password unlocks it without changing the stored value.
            Assert.True(ctl<GroupBox>(fs, "grpBIn").Enabled);
            Assert.Equal(strHash, m_set["strHassedPwd"]);
            fs.Close();
        }

        [Fact]
        public void Setting_FixedFolderAndScriptStopFormMainFromChangingThem()
        {
            string strIn = Path.Combine(m_strDir, "in"), strScript = Path.Combine(m_strDir, "fixed.txt"), strOther = Path.Combine(m_strDir, "other.txt");
            File.WriteAllText(strScript, "TAG 0010 0010=emptify\n");
            File.WriteAllText(strOther, "TAG 0010 0020=emptify\n");
            FormSetting fs = new FormSetting();
            fs.Show();
            // Input folder and script fixed by the administrator, then saved with the form's Save
            // button.
            ctl<RadioButton>(fs, "rBtnInBelowFixed").Checked = true;
            ctl<TextBox>(fs, "txtBIn").Text = strIn;
            ctl<RadioButton>(fs, "rBtnOptBelowFixed").Checked = true;
            ctl<TextBox>(fs, "txtBOpt").Text = strScript;
            ctl<Button>(fs, "btnSave").PerformClick();
            Assert.True(fs.isChanged);
            fs.Close();

            FormMain frm = new FormMain();
            // FormMain accepts the fixed folder but refuses another (true) and its browse button,
            // each refusal showing the not-allowed message.
            Assert.False((bool)call(frm, "updateIDir", strIn, true));
            Assert.True((bool)call(frm, "updateIDir", Path.Combine(m_strDir, "out"), true));
            click(frm, "btnIDirRef_Click");
            Assert.Equal(new[] { str("_NotAllowed"), str("_NotAllowed") }, m_lstMsg);
            // The same holds for the script: the fixed one is accepted and another refused.
            Assert.False((bool)call(frm, "updateOptFile", strScript, true));
            Assert.True((bool)call(frm, "updateOptFile", strOther, true));
            click(frm, "btnOptFile_Click");
            // After every refusal, FormMain still holds the fixed folder and script.
            Assert.Equal(strIn, ctl<string>(frm, "m_strIDir"));
            Assert.Equal(strScript, ctl<string>(frm, "m_strOptFile"));
            // The script refusals add only one message, three in all.
            Assert.Equal(3, m_lstMsg.Count);
        }
    }
}
