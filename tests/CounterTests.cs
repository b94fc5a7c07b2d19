/*
 * Runs the study counter form over a temporary tree of small DICOM files, reaching its private
 * controls by reflection. Each test calls scan, which starts a timer that records every message
 * box and answers "No" where offered, sets the UID options, presses Start and pumps messages until
 * the form's own timer stops. The test then reads the grid rows, count boxes and recorded
 * messages, and may press filter or pause buttons on the finished or running scan.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using dcm_counter;
using Xunit;

namespace tests
{
    public class CounterTests : IDisposable
    {
        const BindingFlags NP = BindingFlags.NonPublic | BindingFlags.Instance;
        readonly string m_strDir = Path.Combine(Path.GetTempPath(), "ctr" + Guid.NewGuid().ToString("N"));
        readonly List<string> m_lstMsg = new List<string>();
        /// <summary>
        /// Both are created by scan, so Dispose skips them when a test never reached it.
        /// </summary>
        FormMain m_form;
        System.Windows.Forms.Timer m_tmAnswer;

        /// <summary>Three studies in a tree, a text file, a file without study UID, and ST2's second
        /// image sharing ST1's first instance UID.</summary>
        public CounterTests()
        {
            // ST1 has three images, ST2 two, ST3 one; ST2's second image reuses instance UID 1.1
            // of ST1's first, and nost.dcm has no study UID.
            mk("a/s1/1.dcm", "1.1", "ST1", "P1", "DOE^JOHN", "CT", "20200102");
            mk("a/s1/2.dcm", "1.2", "ST1", "P1", "DOE^JOHN", "CT", "20200102");
            mk("a/s1/3.dcm", "1.3", "ST1", "P1", "DOE^JOHN", "CT", "20200102");
            mk("a/s2/1.dcm", "2.1", "ST2", "P2", "ROE^JANE", "MR", "20210305");
            mk("a/s2/2.dcm", "1.1", "ST2", "P2", "ROE^JANE", "MR", "20210305");
            mk("b/1.dcm", "3.1", "ST3", "P1", "DOE^JOHN", "CR", "20220707");
            mk("b/nost.dcm", "4.1", null, "P4", "NO^STUDY", "OT", "20230101");
            File.WriteAllText(Path.Combine(m_strDir, "b/readme.txt"), "not DICOM");
        }

        public void Dispose()
        {
            m_form?.Dispose();
            m_tmAnswer?.Dispose();
            Directory.Delete(m_strDir, true);
        }

        void mk(string strRel, string strIns, string strSt, string strId, string strName, string strMod, string strDate)
        {
            string strPath = Path.Combine(m_strDir, strRel);
            Directory.CreateDirectory(Path.GetDirectoryName(strPath));
            // The instance UID goes into both (0002,0003) and (0008,0018), so both say the same
            // for each file.
            TestDcm dcm = new TestDcm().Str(0x0002, 0x0003, "UI", strIns).Str(0x0008, 0x0018, "UI", strIns)
                .Str(0x0008, 0x0020, "DA", strDate).Str(0x0008, 0x0030, "TM", "101500").Str(0x0008, 0x0060, "CS", strMod)
                .Str(0x0010, 0x0010, "PN", strName).Str(0x0010, 0x0020, "LO", strId);
            if (strSt != null) dcm.Str(0x0020, 0x000d, "UI", strSt);
            dcm.Image(2, 2, 8, 1, false, new byte[4]).Save(strPath, TestDcm.EX_LIT);
        }

        T ctl<T>(string strName) => (T)typeof(FormMain).GetField(strName, NP).GetValue(m_form);
        static string str(string strKey) => new ResourceManager("dcm_counter.FormMain-str", typeof(FormMain).Assembly).GetString(strKey);

        /// <summary>Shows the form with a timer that notes and answers each message box ("No" where
        /// offered: skip the file), sets the options, presses Start and pumps messages until the
        /// form's timer stops.</summary>
        void scan(string strDir, bool isInsUidDup = false, bool isStUid = true, Action actAfterStart = null)
        {
            m_tmAnswer = new System.Windows.Forms.Timer { Interval = 20 };
            m_tmAnswer.Tick += (s, e) => {
                foreach (Form frm in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray()) {
                    m_lstMsg.Add((string)frm.GetType().GetField("msgbox_text", NP).GetValue(frm));
                    Button[] abtn = frm.Controls.OfType<Button>().ToArray();
                    (abtn.FirstOrDefault(b => b.Text == "No") ?? abtn[0]).PerformClick();
                }
            };
            m_tmAnswer.Start();
            m_form = new FormMain();
            m_form.Show();
            ctl<TextBox>("txtBDir").Text = strDir;
            // Error ignoring is turned off so file problems raise message boxes the timer records.
            ctl<CheckBox>("chkBInsUidDup").Checked = isInsUidDup;
            ctl<CheckBox>("chkBStUid").Checked = isStUid;
            ctl<CheckBox>("chkBIgnoreError").Checked = false;
            ctl<Button>("btnStart").PerformClick();
            // Runs right after Start while the scan is still going, so it can pause or stop it.
            actAfterStart?.Invoke();
            // Waits until timerMain is disabled, at most 30 s.
            pump(() => ctl<System.Windows.Forms.Timer>("timerMain").Enabled, 30000);
        }

        static void pump(Func<bool> fnWhile, int iMs)
        {
            for (DateTime dtEnd = DateTime.Now.AddMilliseconds(iMs); fnWhile() && DateTime.Now < dtEnd; Thread.Sleep(2)) Application.DoEvents();
        }

        /// <summary>
        /// Joins the first four cells of each row; the checks read them as name, ID, modality and
        /// image count.
        /// </summary>
        string[] rows() => ctl<DataGridView>("dataGridView1").Rows.Cast<DataGridViewRow>()
            .Select(r => string.Join(" ", r.Cells.Cast<DataGridViewCell>().Take(4).Select(c => c.Value))).ToArray();

        [Fact]
        public void ScanCountsImagesPerStudyAndPauseHoldsIt()
        {
            scan(m_strDir, actAfterStart: () => {
                // While paused for 300 ms the file count stays empty, showing the scan had not
                // counted a file yet; the second click resumes.
                ctl<Button>("btnPause").PerformClick();
                pump(() => true, 300);
                Assert.Equal("", ctl<TextBox>("txtBFileCount").Text);
                ctl<Button>("btnPause").PerformClick();
            });
            // Rows follow the studies' order; the file without study UID adds no row and, with
            // chkBStUid checked, no message.
            Assert.Equal(new[] { "DOE^JOHN P1 CT 3", "ROE^JANE P2 MR 2", "DOE^JOHN P1 CR 1" }, rows());
            Assert.Equal("6", ctl<TextBox>("txtBFileCount").Text);
            Assert.Equal("3", ctl<TextBox>("txtBCount").Text);
            Assert.Equal(new[] { str("findOneFile_finished") }, m_lstMsg);
        }

        [Fact]
        public void StopEndsTheScanWithWhatWasCounted()
        {
            // A second press of Start right after the first stops the scan before anything is
            // counted, so the empty-list notice is the only message.
            scan(m_strDir, actAfterStart: () => ctl<Button>("btnStart").PerformClick());
            Assert.Equal(new[] { str("updateList_empty") }, m_lstMsg);
            Assert.Equal(str("_BTN_START"), ctl<Button>("btnStart").Text);
        }

        [Theory]
        [InlineData(true, true, "DOE^JOHN P1 CT 3|ROE^JANE P2 MR 1|DOE^JOHN P1 CR 1", "processFile_sameUid")]
        [InlineData(false, false, "DOE^JOHN P1 CT 3|ROE^JANE P2 MR 2|DOE^JOHN P1 CR 1", "processFile_noStudyUid")]
        public void UidOptionsRejectDuplicatesOrReportFilesWithoutStudy(bool isInsUidDup, bool isStUid, string strRows, string strKey)
        {
            scan(m_strDir, isInsUidDup, isStUid);
            Assert.Equal(strRows.Split('|'), rows());
            Assert.Contains(m_lstMsg, s => s.StartsWith(str(strKey)));
        }

        [Fact]
        public void FiltersNarrowTheListAndInvert()
        {
            scan(m_strDir);
            // Turns one filter on, sets its invert box and value (a date sets both ends to the
            // same day), updates, then turns the filter off again so filters never add up; returns
            // the modality column.
            Func<string, string, bool, string> filt = (strF, strVal, isInv) => {
                ctl<CheckBox>("chkBFilt" + strF).Checked = true;
                ctl<CheckBox>("chkBFilt" + strF + "Inv").Checked = isInv;
                if (strF == "Date") ctl<DateTimePicker>("dtPickerFrom").Value = ctl<DateTimePicker>("dtPickerTo").Value = DateTime.Parse(strVal);
                else ctl<TextBox>("txtBFilt" + strF).Text = strVal;
                ctl<Button>("btnUpdate").PerformClick();
                ctl<CheckBox>("chkBFilt" + strF).Checked = false;
                return string.Join(",", rows().Select(s => s.Split(' ')[2]));
            };
            // Only the MR study falls on that day; inverting keeps the other two.
            Assert.Equal("MR", filt("Date", "2021-03-05", false));
            Assert.Equal("CT,CR", filt("Date", "2021-03-05", true));
            Assert.Equal("CT,CR", filt("PatName", "DOE^JOHN", false));
            Assert.Equal("MR", filt("PatName", "DOE^JOHN", true));
            Assert.Equal("MR", filt("PatId", "P2", false));
            Assert.Equal("CT,MR", filt("Mod", "CR", true));
            // An unmatched modality empties the list and the last message names it.
            Assert.Equal("", filt("Mod", "US", false));
            Assert.Equal(string.Format(str("updateList_modalityNotFound"), "US"), m_lstMsg.Last());
        }

        [Theory]
        [InlineData(null, "btnOpenDir_Click_notSet")]
        [InlineData("missing", "btnOpenDir_Click_notExist")]
        [InlineData("empty", "findOneFile_finished|updateList_empty")]
        public void EmptyOrMissingBaseFolderIsReported(string strSub, string strKeys)
        {
            if (strSub == "empty") Directory.CreateDirectory(Path.Combine(m_strDir, strSub));
            // A blank path reports notSet, an absent folder notExist, and an existing empty folder
            // finishes the scan and then reports an empty list.
            scan(strSub == null ? " " : Path.Combine(m_strDir, strSub));
            Assert.Equal(strKeys.Split('|').Select(str), m_lstMsg);
        }
    }
}
