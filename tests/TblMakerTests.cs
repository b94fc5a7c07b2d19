/*
 * Drives the tbl_maker FormMain end to end through reflection: private handlers are invoked by
 * name and private controls read by field name. A WinForms timer answers the modal file dialogs
 * and message boxes those handlers open. Each test instance gets its own temporary folder with an
 * in/sub tree and points the form's three remembered dialog folders at it; Dispose closes the form
 * and deletes the folder. Tests build DICOM files with TestDcm, add tags through the group and
 * element boxes, and check the saved CSV or tag list.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using tbl_maker;
using Xunit;

namespace tests
{
    public class TblMakerTests : IDisposable
    {
        const BindingFlags NP = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// A fresh GUID per instance keeps repeated or parallel runs from sharing files.
        /// </summary>
        readonly string m_strDir = Path.Combine(Path.GetTempPath(), "tblmaker_" + Guid.NewGuid().ToString("N"));
        readonly FormMain m_form = new FormMain();
        readonly List<string> m_lstMsg = new List<string>();

        public TblMakerTests()
        {
            Directory.CreateDirectory(Path.Combine(m_strDir, "in", "sub"));
            m_form.Show();
            // the dialogs start in the test's folder: Mono's file dialog refuses a start folder that does not exist
            ApplicationSettingsBase set = ctl<ApplicationSettingsBase>("appSetting");
            foreach (string str in new[] { "strFileListDir", "strTagListDir", "strSaveTableDir" }) set[str] = m_strDir;
        }

        public void Dispose() { m_form.Close(); Directory.Delete(m_strDir, true); }

        /// <summary>
        /// Reads a private instance field of FormMain; a wrong name makes GetField return null, and
        /// GetValue then throws.
        /// </summary>
        T ctl<T>(string strName) { return (T)typeof(FormMain).GetField(strName, NP).GetValue(m_form); }

        /// <summary>Calls a handler of the form while a timer answers the modal dialogs that it opens:
        /// file dialogs get the next path (a .csv path picks the second file type), message boxes are
        /// closed and their text kept in m_lstMsg.</summary>
        void call(string strMethod, string[] astrPaths = null, object[] aoArgs = null)
        {
            // Without a path list, every file dialog is cancelled by closing it.
            Queue<string> quePath = new Queue<string>(astrPaths ?? new string[0]);
            Timer tm = new Timer { Interval = 200 };
            // Ticks are still delivered while the invoked handler waits in a dialog's modal loop.
            // Each tick handles every modal form open at that moment, copying the list first
            // because closing a form changes Application.OpenForms.
            tm.Tick += (s, e) => {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray()) {
                    if (f.GetType().Name == "MessageBoxForm") {
                        m_lstMsg.Add((string)f.GetType().GetField("msgbox_text", NP).GetValue(f));
                        f.Close();
                        continue;
                    }
                    if (quePath.Count == 0) { f.Close(); continue; }
                    string strPath = quePath.Dequeue();
                    // Only exact ComboBox instances are considered: the first empty one receives
                    // the path, and for a .csv path another one is switched to index 1.
                    ComboBox[] acb = f.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ToArray();
                    acb.First(c => c.Text == "").Text = strPath;
                    if (strPath.EndsWith(".csv")) acb.First(c => c.Text != strPath).SelectedIndex = 1;
                    // The button press is posted with BeginInvoke, so it runs after this tick
                    // returns rather than inside the loop over open forms.
                    f.BeginInvoke((Action)f.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick);
                }
            };
            tm.Start();
            // Handlers get a null sender and EventArgs.Empty unless arguments are given; the timer
            // stops only after the handler and all its dialogs have returned.
            typeof(FormMain).GetMethod(strMethod, NP).Invoke(m_form, aoArgs ?? new object[] { null, EventArgs.Empty });
            tm.Stop();
        }

        void addTag(string strGrp, string strTag)
        {
            ComboBox cmBGrp = ctl<ComboBox>("cmBGrp"), cmBTag = ctl<ComboBox>("cmBTag");
            cmBGrp.SelectedIndex = 5;   // 0010: Patient, so that the element list is filled
            // Four-digit codes select the entries whose text starts with the code and a colon,
            // such as "0010:"; anything else selects index 1 in both lists and types the raw text
            // into the two text boxes.
            if (strGrp.Length == 4 && strTag.Length == 4) {
                cmBGrp.SelectedIndex = cmBGrp.Items.Cast<string>().ToList().FindIndex(s => s.StartsWith(strGrp + ":"));
                cmBTag.SelectedIndex = cmBTag.Items.Cast<string>().ToList().FindIndex(s => s.StartsWith(strTag + ":"));
            } else {
                cmBTag.SelectedIndex = 1;
                cmBGrp.SelectedIndex = 1;
                ctl<TextBox>("txtBGrp").Text = strGrp;
                ctl<TextBox>("txtBTag").Text = strTag;
            }
            call("btnTagAdd_Click");
        }

        [Fact]
        public void TableOfFilesSavesAsCsv()
        {
            string strIn = Path.Combine(m_strDir, "in");
            new TestDcm().Str(0x0010, 0x0020, "LO", "ID07").Str(0x0008, 0x0060, "CS", "CT")
                .Save(Path.Combine(strIn, "a.dcm"), TestDcm.EX_LIT);
            new TestDcm().Str(0x0010, 0x0020, "LO", "ID08").Save(Path.Combine(strIn, "sub", "b.dcm"), TestDcm.IM_LIT);
            File.WriteAllText(Path.Combine(strIn, "c.txt"), "not dicom");
            string strList = Path.Combine(m_strDir, "files.tbmfl"), strGone = Path.Combine(m_strDir, "gone.dcm");
            // The list names a file that does not exist, and its "# list" line gives no row in the
            // expected table.
            File.WriteAllLines(strList, new[] { "# list", strGone });

            call("btnListFLoad_Click", new[] { strList });
            call("addDirToList", null, new object[] { strIn, true });
            addTag("0010", "0020");
            addTag("8", "60");
            ctl<CheckBox>("chkBTagExp").Checked = true;
            ctl<TabControl>("tabCMain").SelectedIndex = 2;
            string strCsv = Path.Combine(m_strDir, "t.csv");
            // The expected rows list the missing file first, then the folder's files with the sub
            // folder last. Non-DICOM and missing files get empty tag columns, and a DICOM file
            // without the element gets an empty quoted value.
            call("btnTableSave_Click", new[] { strCsv });

            Func<string[], string> csv = astr => string.Join(",", astr.Select(s => "\"" + s + "\""));
            Assert.Equal(new[] {
                csv(new[] { "File Name", "Status", "Patient ID", "Modality" }),
                csv(new[] { strGone, "not found" }) + ",,",
                csv(new[] { Path.Combine(strIn, "a.dcm"), "DICOM", "ID07", "CT" }),
                csv(new[] { Path.Combine(strIn, "c.txt"), "non DICOM" }) + ",,",
                csv(new[] { Path.Combine(strIn, "sub", "b.dcm"), "DICOM", "ID08", "" }),
            }, File.ReadAllLines(strCsv));
        }

        [Fact]
        public void WrongHexInputIsReportedAndTagListReloads()
        {
            addTag("zz", "10");
            // The bad hex is reported once and adds nothing, so only the two valid tags end up
            // listed.
            Assert.Equal(new[] { "Enter a hexadecimal number." }, m_lstMsg);
            addTag("0010", "0010");
            addTag("7fe0", "10");
            ListBox lstBTags = ctl<ListBox>("lstBTags");
            string[] astrTags = lstBTags.Items.Cast<object>().Select(o => o.ToString()).ToArray();
            Assert.Equal(2, astrTags.Length);

            string strList = Path.Combine(m_strDir, "tags.tbmtl");
            call("btnListTSave_Click", new[] { strList });
            lstBTags.Items.Clear();
            call("btnListTLoad_Click", new[] { strList });
            Assert.Equal(astrTags, lstBTags.Items.Cast<object>().Select(o => o.ToString()).ToArray());
        }
    }
}
