/*
 * Drives the converter form end to end on a temporary tree of small DICOM files, reaching its
 * private controls and handlers by reflection. The constructor builds the input files, starts a
 * WinForms timer that records and dismisses message boxes and fills file dialogs, resets stored
 * settings and shows the form. Tests set controls, drop paths into the private drag-drop handler
 * or call the private command handler, then press buttons and pump the message loop so the timer
 * can answer the dialogs the form opens. Results are checked in the output files, the input list
 * and the recorded message texts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using dcm_conv;
using Xunit;

namespace tests
{
    public class ConvTests : IDisposable
    {
        /// <summary>
        /// Binding flags for the form's private instance fields and methods used by ctl and call.
        /// </summary>
        const BindingFlags NP = BindingFlags.NonPublic | BindingFlags.Instance;
        readonly string m_strDir = Path.Combine(Path.GetTempPath(), "conv" + Guid.NewGuid().ToString("N"));
        readonly List<string> m_lstMsg = new List<string>();
        /// <summary>
        /// A WinForms timer ticks on the UI thread, so it only fires while pump runs DoEvents or a
        /// modal dialog spins its own loop.
        /// </summary>
        readonly System.Windows.Forms.Timer m_tm = new System.Windows.Forms.Timer { Interval = 20 };
        readonly FormMain m_form;
        // ファイルダイアログに入れるパス
        string m_strDlgPath;

        /// <summary>in/a (2020, location 10, ID1), in/b (2021, 20, ID2), in/sub/c (2020, 30, ID3) and a text
        /// file; 4 columns × 3 rows whose value is 10·x + y. The form is shown with a timer that notes and
        /// answers message boxes and fills file dialogs.</summary>
        public ConvTests()
        {
            // a and c share a year and b is a year later; the locations 10, 20 and 30 and IDs ID1
            // to ID3 feed the date, location and path-script tests.
            mk("a.dcm", "20200315", "10", "ID1");
            mk("b.dcm", "20210101", "20", "ID2");
            mk("sub/c.dcm", "20201231", "30", "ID3");
            // A non-DICOM file in the input tree still enters the input list but produces no
            // output file.
            File.WriteAllText(Path.Combine(m_strDir, "in/readme.txt"), "not DICOM");
            // The output folder must exist, since a missing one is reported instead of run.
            Directory.CreateDirectory(Path.Combine(m_strDir, "out"));
            m_tm.Tick += (s, e) => {
                // ToArray takes a snapshot because clicking a button closes forms and changes
                // Application.OpenForms during the loop.
                foreach (Form frm in Application.OpenForms.Cast<Form>().Where(f => f != m_form && f.Visible).ToArray()) {
                    Button[] abtn = all(frm).OfType<Button>().ToArray();
                    if (frm.GetType().Name == "MessageBoxForm") {
                        // The message text is read from the private msgbox_text field of Mono's
                        // message box form, then its first button closes it.
                        m_lstMsg.Add((string)frm.GetType().GetField("msgbox_text", NP).GetValue(frm));
                        abtn[0].PerformClick();
                    } else if (m_strDlgPath != null) {
                        // The path goes into the dialog's editable combo box, and the field is
                        // cleared so that one path answers one dialog only.
                        all(frm).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = m_strDlgPath;
                        m_strDlgPath = null;
                        // after the tick: a message box the dialog opens then gets the next tick
                        Button btn = abtn.First(b => b.Text == "Save" || b.Text == "Open");
                        frm.BeginInvoke((Action)btn.PerformClick);
                    }
                }
            };
            // Started before the form is shown, so message boxes raised during construction and
            // startup are answered too.
            m_tm.Start();
            // Mono's file dialogs start in the desktop folder and refuse to work without it
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            // 前のテストが閉じる時に保存した前回値を消す
            ((System.Configuration.ApplicationSettingsBase)typeof(FormMain).Assembly.GetType("dcm_conv.Properties.Settings").GetProperty("Default").GetValue(null)).Reset();
            m_form = new FormMain();
            m_form.Show();
            // テストホストのコマンドライン引数が「見つからない」と知らされるのは捨てる
            pump(200);
            m_lstMsg.Clear();
        }

        public void Dispose()
        {
            // Closing the form before deleting the folder lets it finish and save its settings
            // while the files still exist.
            m_form.Close();
            m_form.Dispose();
            m_tm.Dispose();
            Directory.Delete(m_strDir, true);
        }

        /// <summary>
        /// Writes one file under in/ with study date, name, ID and slice location set and a 12-byte
        /// 8-bit grey image whose byte at row y, column x is 10·x + y.
        /// </summary>
        void mk(string strRel, string strDate, string strLoc, string strId)
        {
            string strPath = Path.Combine(m_strDir, "in", strRel);
            Directory.CreateDirectory(Path.GetDirectoryName(strPath));
            new TestDcm().Str(0x0008, 0x0020, "DA", strDate).Str(0x0010, 0x0010, "PN", "DOE^JOHN").Str(0x0010, 0x0020, "LO", strId)
                .Str(0x0020, 0x1041, "DS", strLoc).Image(3, 4, 8, 1, false, new byte[] { 0, 10, 20, 30, 1, 11, 21, 31, 2, 12, 22, 32 })
                .Save(strPath, TestDcm.EX_LIT);
        }

        /// <summary>
        /// Depth-first walk of a control tree: each child followed by all of its descendants.
        /// </summary>
        static IEnumerable<Control> all(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(all(x)));
        /// <summary>
        /// Reads a private field of the form by name; a wrong name makes GetField return null and
        /// the test throws.
        /// </summary>
        T ctl<T>(string strName) => (T)typeof(FormMain).GetField(strName, NP).GetValue(m_form);
        /// <summary>
        /// Reflection wraps any exception from the invoked method in a TargetInvocationException.
        /// </summary>
        void call(string strName, params object[] aobj) => typeof(FormMain).GetMethod(strName, NP).Invoke(m_form, aobj);
        /// <summary>
        /// Expected messages come from the form's own resource strings, so the tests follow the UI
        /// culture.
        /// </summary>
        static string str(string strKey) => new ResourceManager("dcm_conv.FormMain-str", typeof(FormMain).Assembly).GetString(strKey);
        static void pump(int iMs, Func<bool> fnWhile = null)
        {
            // DoEvents every 2 ms until the time is up or the condition turns false, whichever
            // comes first.
            for (DateTime dtEnd = DateTime.Now.AddMilliseconds(iMs); (fnWhile == null || fnWhile()) && DateTime.Now < dtEnd; Thread.Sleep(2)) Application.DoEvents();
        }
        /// <summary>
        /// List entries appear relative to the input folder, e.g. "sub/c.dcm".
        /// </summary>
        string[] items() => ctl<ListBox>("listBInputFiles").Items.Cast<string>().ToArray();

        void drop(string strPath)
        {
            // A FileDrop data object with a single path, passed straight to the private handler,
            // so no real drag is needed.
            DragEventArgs e = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { strPath }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
            call("FormMain_DragDrop", m_form, e);
        }

        void run(string strOut)
        {
            ctl<TextBox>("txtBODir").Text = strOut;
            ctl<Button>("btnRun").PerformClick();
            // 100 ms of pumping lets the run finish and its message boxes be answered and
            // recorded.
            pump(100);
        }

        [Fact]
        public void RunWritesDicomInAnotherSyntaxNamedByThePathScriptWithMaskTurnAndOptionFile()
        {
            // Dropping a folder lists its files recursively in sorted order, the text file
            // included.
            drop(Path.Combine(m_strDir, "in"));
            Assert.Equal(new[] { "a.dcm", "b.dcm", "readme.txt", "sub/c.dcm" }, items());
            ctl<CheckBox>("chkBConvFmtDcm").Checked = true;
            // The combo box entries follow FmtDcm.arW, so the index of exBig selects big endian
            // output.
            ctl<ComboBox>("cmBFmtDcm").SelectedIndex = Array.IndexOf(dcm_lib.FmtDcm.arW, dcm_lib.FmtDcm.exBig);
            ctl<CheckBox>("chkBPath").Checked = true;
            // The script nests outputs under the patient ID folder, as the file list checked below
            // shows.
            ctl<TextBox>("txtBPath").Text = "{ODIR}\\{PTID}\\{FILENAME}";
            ctl<CheckBox>("chkBMask").Checked = true;
            // A 2×1 mask with rotation entry 1 blanks the first two pixels of the top row before
            // turning the image.
            ctl<NumericUpDown>("numMaskW").Value = 2;
            ctl<NumericUpDown>("numMaskH").Value = 1;
            ctl<ComboBox>("cmbSpin").SelectedIndex = 1;
            string strOpt = Path.Combine(m_strDir, "opt.txt");
            // The option file has a comment line and one rule that overwrites (0010,0010) with
            // ANON.
            File.WriteAllText(strOpt, "# anonymise\nTAG 0010 0010=overwrite ANON\n");
            ctl<CheckBox>("chkBOptFile").Checked = true;
            ctl<TextBox>("txtBOptFile").Text = strOpt;
            string strLog = Path.Combine(m_strDir, "log.txt");
            ctl<TextBox>("txtBLogFile").Text = strLog;
            run(Path.Combine(m_strDir, "out"));

            // The run ends with exactly one message, the done text formatted with 4 and 4.
            Assert.Equal(new[] { string.Format(str("btnRun_Click_Done"), 4, 4) }, m_lstMsg);
            // Length + 5 strips the temporary folder and "/out/", leaving paths like "ID1/a.dcm";
            // the text file gives no output.
            Assert.Equal(new[] { "ID1/a.dcm", "ID2/b.dcm", "ID3/c.dcm" }, Directory.GetFiles(Path.Combine(m_strDir, "out"), "*", SearchOption.AllDirectories)
                .Select(s => s.Substring(m_strDir.Length + 5)).OrderBy(s => s));
            dcm_lib.dcmFile df = new dcm_lib.dcmFile();
            Assert.False(df.loadFile(Path.Combine(m_strDir, "out/ID1/a.dcm")));
            Assert.True(df.isBigEndian);
            Assert.Equal("ANON", df.getStrDataOfTag(0x0010, 0x0010).Trim());
            // 左へ90度: 元の (x, y) は (行 3-x, 列 y)。元の (0,0) (1,0) は塗られて最小値 0
            dcm_lib.plane pl = df.plImgNo(0);
            Assert.Equal(new[] { 3, 4 }, new[] { pl.iWid, pl.iHei });
            // Index i is row i/3, column i%3 of the turned 3-wide, 4-high image; e.g. i = 6 is row
            // 2, column 0, which holds original (1,0) = 10 but reads 0 because the mask covered
            // it.
            Assert.Equal(new[] { 30, 31, 32, 20, 21, 22, 0, 11, 12, 0, 1, 2 }, Enumerable.Range(0, 12).Select(i => (int)pl.getD64Val(i / 3, i % 3, 0)));
            Assert.EndsWith("# Finished", File.ReadAllText(strLog).Trim());
        }

        [Fact]
        public void RunSavesInvertedImagesAndTheDateAndLocationFiltersSkipFiles()
        {
            drop(Path.Combine(m_strDir, "in"));
            ctl<CheckBox>("chkBToImg").Checked = true;
            // Entry 2 writes PNG files, as the a.png check shows.
            ctl<ComboBox>("cmBConvImg").SelectedIndex = 2;
            ctl<CheckBox>("chkBConvWlww").Checked = true;
            // Level 16 and width 32 span the stored values 0 to 32, so inversion makes the value-0
            // pixel at (0,0) brighter than the value-30 pixel at column 3.
            ctl<NumericUpDown>("numConvWl").Value = 16;
            ctl<NumericUpDown>("numConvWw").Value = 32;
            ctl<CheckBox>("chkBInv").Checked = true;
            // The date range holds a and c but not b; with chkBLocOut checked, c's location 30
            // inside 25–35 is left out, so only a is converted.
            ctl<CheckBox>("chkBDate").Checked = true;
            ctl<DateTimePicker>("dtPkStart").Value = new DateTime(2020, 1, 1);
            ctl<DateTimePicker>("dtPkEnd").Value = new DateTime(2020, 12, 31);
            ctl<CheckBox>("chkBLoc").Checked = ctl<CheckBox>("chkBLocOut").Checked = true;
            ctl<NumericUpDown>("numLocStart").Value = 25;
            ctl<NumericUpDown>("numLocEnd").Value = 35;
            run(Path.Combine(m_strDir, "out"));

            // Image output lands directly in the output folder without the input's sub folders.
            Assert.Equal(new[] { "a.png" }, Directory.GetFiles(Path.Combine(m_strDir, "out"), "*", SearchOption.AllDirectories).Select(Path.GetFileName));
            using (Bitmap bmp = new Bitmap(Path.Combine(m_strDir, "out/a.png"))) {
                Assert.Equal(new Size(4, 3), bmp.Size);
                Assert.True(bmp.GetPixel(0, 0).R > bmp.GetPixel(3, 0).R);
            }
        }

        [Fact]
        public void ARelativeInputFolderIsRunAfterTheCurrentFolderChanges()
        {
            string strCwd = Directory.GetCurrentDirectory();
            // The relative "in" is resolved while the current folder is the temporary folder; the
            // run after it is restored still finds the three DICOM files.
            Directory.SetCurrentDirectory(m_strDir);
            try { call("commander", (object)new[] { "in" }); }
            finally { Directory.SetCurrentDirectory(strCwd); }
            run(Path.Combine(m_strDir, "out"));
            Assert.Equal(3, Directory.GetFiles(Path.Combine(m_strDir, "out"), "*", SearchOption.AllDirectories).Length);
        }

        [Fact]
        public void InputListAndSettingsSaveAndLoadBack()
        {
            // The first drop sets the input folder; a.dcm lies outside it and raises a message
            // whose first line is compared.
            drop(Path.Combine(m_strDir, "in/sub"));
            drop(Path.Combine(m_strDir, "in/a.dcm"));
            Assert.Contains(m_lstMsg, s => s.StartsWith(str("addFile_NotInIDir").Split('\n')[0]));
            // The timer types this path into the save dialog the button opens, and the same again
            // for the load dialog below.
            m_strDlgPath = Path.Combine(m_strDir, "list.dcmci");
            ctl<Button>("btnISave").PerformClick();
            ctl<ListBox>("listBInputFiles").Items.Clear();
            m_strDlgPath = Path.Combine(m_strDir, "list.dcmci");
            ctl<Button>("btnILoad").PerformClick();
            // Reloading the saved list after clearing gives back only c.dcm, as a.dcm was refused.
            Assert.Equal(new[] { "c.dcm" }, items());

            ctl<CheckBox>("chkBMirror").Checked = true;
            ctl<TextBox>("txtBODir").Text = "/out/dir";
            m_strDlgPath = Path.Combine(m_strDir, "set.dcmcc");
            ctl<Button>("btnCSave").PerformClick();
            ctl<CheckBox>("chkBMirror").Checked = false;
            ctl<TextBox>("txtBODir").Text = "";
            // Passing a settings file to the command handler loads it, restoring the checkbox and
            // folder changed after saving.
            call("commander", (object)new[] { Path.Combine(m_strDir, "set.dcmcc") });
            Assert.True(ctl<CheckBox>("chkBMirror").Checked);
            Assert.Equal("/out/dir", ctl<TextBox>("txtBODir").Text);
        }

        [Fact]
        public void ASecondLaunchReachesTheFirstThroughTheMessageFolder()
        {
            string strCmd = "\"" + Path.Combine(m_strDir, "in/b.dcm") + "\"";
            // The file is named by the percent-escaped quoted path and placed in
            // FormMain.strMsgDir, where the running form picks it up as a command.
            File.WriteAllText(Path.Combine(FormMain.strMsgDir, misc.EncDec.encStrToPerEsc(strCmd)), "DICOM Converter Messaging");
            // Waits up to 5 s for the command to add the file to the list.
            pump(5000, () => items().Length < 1);
            Assert.Equal(new[] { "b.dcm" }, items());
            // The form deletes the message file after handling it.
            Assert.Empty(Directory.GetFiles(FormMain.strMsgDir));
        }

        [Fact]
        public void AnEmptyListAndAMissingOutputFolderAreReported()
        {
            // Running with an empty list reports it; the second run reports the missing output
            // folder with its path, and nothing else is shown.
            run(Path.Combine(m_strDir, "out"));
            drop(Path.Combine(m_strDir, "in/a.dcm"));
            run(Path.Combine(m_strDir, "missing"));
            Assert.Equal(new[] { str("checkListNotEmpty_Empty"), string.Format(str("btnRun_Click_NoODir"), Path.Combine(m_strDir, "missing")) }, m_lstMsg);
        }
    }
}
