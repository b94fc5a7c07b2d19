/*
 * Tests of the viewer, driven through its real forms: each test builds DICOM slices or settings in
 * its own temporary folder, opens a FormMdi, and reaches private fields and methods by reflection
 * to act as the menus, a drop, the command path or log replay would. The forms run without
 * Program.Main, so pumpOnce stands in for its message loop and idle handler, and closeMessageBoxes
 * keeps modal boxes from blocking. withView is the shared setup: it writes two slices, opens them,
 * pumps until the one view has loaded every slice, hands over form, view and pump, and disposes
 * timer and form afterwards.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using dcm_lib;
using dcm_viewer;
using Xunit;

namespace tests
{
    public class ViewerTests : IDisposable
    {
        /// <summary>
        /// Flags for the private instance members the tests read, write or call.
        /// </summary>
        const BindingFlags NP = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// A fresh folder per instance; xUnit makes a new instance for each test, so tests never
        /// share files. It is created in the constructor and deleted with its contents in Dispose.
        /// </summary>
        readonly string m_strDir = Path.Combine(Path.GetTempPath(), "viewer_" + Guid.NewGuid().ToString("N"));

        public ViewerTests() { Directory.CreateDirectory(m_strDir); }

        public void Dispose() { Directory.Delete(m_strDir, true); }

        /// <summary>A series of two slices (files 2, 1) in m_strDir/in, opened in a FormMdi as the start does (or by deleOpen); deleAct gets the form, its view and the pump.</summary>
        void withView(Action<FormMdi, FormView, Action> deleAct, Action<FormMdi, string> deleOpen = null)
        {
            string strIn = Path.Combine(m_strDir, "in");
            Directory.CreateDirectory(strIn);
            // The slices are written in the order 2, 1, with instance numbers matching the file
            // names, so the expected order 1, 2 is not simply the order of writing.
            foreach (int i in new[] { 2, 1 })
                new TestDcm().Str(0x0010, 0x0010, "PN", "DOE^JOHN").Str(0x0020, 0x000d, "UI", "1.2.3").Str(0x0020, 0x000e, "UI", "1.2.3.4")
                    .Str(0x0008, 0x0018, "UI", "1.2.3.4." + i).Str(0x0020, 0x0013, "IS", i.ToString())
                    .Image(2, 2, 16, 1, false, new byte[8]).Save(Path.Combine(strIn, i + ".dcm"), TestDcm.EX_LIT);
            // Started before the form exists, so a message box raised by construction or the first
            // pump is closed as well.
            Timer tm = closeMessageBoxes();
            FormMdi frm = new FormMdi();
            Action pump = () => pumpOnce(frm);
            try {
                frm.Show();
                // The first pump runs the deferred start from the idle handler before any folder
                // is opened.
                pump();
                // Without deleOpen, the folder is opened as the start does, through openDirViewer,
                // whose false result means success.
                if (deleOpen != null) deleOpen(frm, strIn);
                else Assert.False((bool)typeof(FormMdi).GetMethod("openDirViewer", NP, null, new[] { typeof(string) }, null).Invoke(frm, new object[] { strIn }));
                // One 20-second budget is shared by both waits; a timeout shows up in the asserts
                // after them instead of a hang.
                Stopwatch sw = Stopwatch.StartNew();
                while (frm.aFv.Length < 1 && sw.ElapsedMilliseconds < 20000) pump();
                FormView fv = Assert.Single(frm.aFv);
                // Loading is finished by idle work, so the test pumps until the view's DirDcm
                // reports every slice loaded.
                DirDcm dd = (DirDcm)typeof(FormView).GetField("m_dd", NP).GetValue(fv);
                while (!dd.isAllLoaded && sw.ElapsedMilliseconds < 20000) pump();
                Assert.True(dd.isAllLoaded);
                deleAct(frm, fv, pump);
            } finally {
                // Runs even when an assert inside deleAct fails, so no form or timer outlives the
                // test.
                tm.Dispose();
                frm.Close();
                frm.Dispose();
            }
        }

        [Fact]
        public void OpensAFolderIntoAViewWithItsSlicesInOrder()
        {
            withView((frm, fv, pump) => {
                DirDcm dd = (DirDcm)typeof(FormView).GetField("m_dd", NP).GetValue(fv);
                // The view's first slice list must hold both slices, sorted by instance number.
                Assert.Equal(new[] { 1, 2 }, dd.lstlstSliceAll[0].ConvertAll(sl => sl.df.iInstance));
            });
        }

        [Fact]
        public void OpensAFolderDroppedByItsAbsolutePath()
        {
            // the drop hands the path to the command line's reader, where a leading '/' marks an option
            Assert.StartsWith("/", m_strDir);
            // The default open is replaced by a call to the drop handler with a FileDrop holding
            // the folder's absolute path; the empty action relies on withView's wait for exactly
            // one loaded view.
            withView((frm, fv, pump) => { }, (frm, strIn) => typeof(FormMdi).GetMethod("FormMdi_DragDrop", NP).Invoke(frm, new object[] { frm,
                new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { strIn }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) }));
        }

        [Fact]
        public void APictureOpenedAgainUnderAnotherFormOfItsPathKeepsItsOneView()
        {
            // The picture lies in m_strDir, one level above the slice folder, so strIn/../pic.png
            // names the same file by another path.
            string strPng = Path.Combine(m_strDir, "pic.png");
            // Here the slices are not opened: the single view withView waits for is the picture's,
            // opened by commander under both forms of its path, and a further DataView opening the
            // picture must still return false.
            withView((frm, fv, pump) => Assert.False(new DataView(frm) { isReal = true }.setOpenImg(strPng)), (frm, strIn) => {
                using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(4, 4)) bmp.Save(strPng, System.Drawing.Imaging.ImageFormat.Png);
                typeof(FormMdi).GetMethod("commander", NP).Invoke(frm, new object[] { new[] { strPng, Path.Combine(strIn, "..", "pic.png") } });
            });
        }

        [Fact]
        public void SaveAsDicomInAnotherSyntaxWritesThatSyntax()
        {
            withView((frm, fv, pump) => {
                // as menuSaveDcm_Click leaves the dialog's choice: big endian into the folder out
                string strOut = Path.Combine(m_strDir, "out");
                Directory.CreateDirectory(strOut);
                typeof(FormView).GetField("m_strODir_Conv", NP).SetValue(fv, strOut + Path.DirectorySeparatorChar);
                typeof(FormView).GetField("m_isConvFmtDcm_Conv", NP).SetValue(fv, true);
                // The target is the syntax whose UID is TestDcm.EX_BIG, while the source slices
                // were saved as EX_LIT.
                typeof(FormView).GetField("m_fmtDcm_Conv", NP).SetValue(fv, FmtDcm.calcFmtFromUid(TestDcm.EX_BIG));
                object slice = typeof(FormView).GetField("m_slice", NP).GetValue(fv);
                // saveSliceIntoDf on the current slice returns false on success, like loadFile
                // below, and exactly one file must appear in out.
                Assert.False((bool)typeof(FormView).GetMethod("saveSliceIntoDf", NP).Invoke(fv, new[] { slice }));
                dcmFile df = new dcmFile();
                Assert.False(df.loadFile(Assert.Single(Directory.GetFiles(strOut))));
                Assert.Equal(TestDcm.EX_BIG, df.fmtDcm.strUid);
            });
        }

        [Fact]
        public void PlayingALogAgainAppliesItsLinesToTheViewStillOpen()
        {
            withView((frm, fv, pump) => {
                // a second Play: the log's view 7 opened this folder at slice 2 turned once, then changed its window
                string strDir = fv.strDirPath, strTs = "2024-01-01 10:00:00.000\t7\t";
                foreach (string strLine in new[] { strTs + "all\t" + strDir + "\t2.dcm\t40,400\tFalse\t1\tFalse\t0,0\t256\t0,0\t100,100\tNormal\tFalse\tFalse\tSlabAve\t0\t0\t-1",
                        strTs + "wlww\t30,300" })
                    typeof(FormMdi).GetMethod("runLogLine", NP).Invoke(frm, new object[] { new LogLine(strLine, 1) });
                pump();
                // The file, the single turn and the window 30,300 of the second line, not the
                // 40,400 of the first, show that both lines reached the open view.
                Assert.Equal("2.dcm", fv.dv.strFileName);
                Assert.Equal(1, fv.dv.iSpin);
                Assert.Equal("30,300", fv.dv.wlww.ToString());
            });
        }

        [Fact]
        public void KeepsASettingChangedThroughItsMenuItemAfterTheFormIsMadeAgain()
        {
            // The same timer also answers the combination editor through the extra Tick handler
            // added below.
            Timer tm = closeMessageBoxes();
            FormMdi frm = new FormMdi();
            Func<string, ToolStripMenuItem> item = str => (ToolStripMenuItem)typeof(FormMdi).GetField(str, NP).GetValue(frm);
            string[] astrClicked = { "menuIniReadStudyDirDesig", "menuIniLDragWlwwStudyDesig", "menuIniLDragSliceLinkMiniDesig", "menuIniLDragSliceLinkMiniMode" };
            CultureInfo ciPrev = CultureInfo.CurrentCulture;
            try {
                frm.Show();
                pumpOnce(frm);
                // Each item is unchecked and then clicked, so a toggling click leaves it checked;
                // after the restart all four must read checked.
                foreach (string str in astrClicked) { item(str).Checked = false; item(str).PerformClick(); }
                // a combination confirmed in its editor keeps its WL/WW, also where a comma is the decimal separator
                System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                // A WL with a fraction makes the decimal separator matter on the round trip
                // through the editor and the settings file.
                typeof(FormMdi).GetField("m_wlwwDefault", NP).SetValue(frm, new Wlww(40.5, 400));
                // The editor is modal, so the timer presses its accept button from inside its own
                // message loop.
                tm.Tick += (s, e) => { foreach (Form f in Application.OpenForms) if (f is combi_editor.FormMain) { ((Button)f.AcceptButton).PerformClick(); break; } };
                item("menuIniViewCombiEdit").PerformClick();
                frm.Close();
                frm.Dispose();
                // as a new start: the settings are read again from their file
                ((System.Configuration.ApplicationSettingsBase)typeof(FormMdi).GetField("appSetting", NP).GetValue(frm)).Reload();
                frm = new FormMdi();
                frm.Show();
                pumpOnce(frm);
                foreach (string str in astrClicked) Assert.True(item(str).Checked, str);
                // These three items were not clicked: after the restart one must be on and two
                // off, following from the clicked ones.
                Assert.True(item("menuLDragImgSliceOptLinkMini").Checked);
                Assert.False(item("menuIniReadDcmFileDesig").Checked);
                Assert.False(item("menuIniLDragWlwwKernelDesig").Checked);
                Assert.Equal(new[] { 40.5, 400 }, new[] { frm.wlwwDefault.dWl, frm.wlwwDefault.dWw });
            } finally {
                // The culture is restored first so that tests run later keep their own culture.
                System.Threading.Thread.CurrentThread.CurrentCulture = ciPrev;
                tm.Dispose();
                frm.Close();
                frm.Dispose();
            }
        }

        [Fact]
        public void CommentSettingsDiscardBringsBackTheSavedRange()
        {
            FormDrawDlgCfg frm = new FormDrawDlgCfg();
            System.Configuration.ApplicationSettingsBase set = (System.Configuration.ApplicationSettingsBase)typeof(FormDrawDlgCfg).GetField("appSetting", NP).GetValue(frm);
            // The saved values are kept and put back in finally, since the test writes to the
            // shared settings object.
            object objMin = set["decDrawCommentSlideMin"], objMax = set["decDrawCommentSlideMax"];
            Func<string, NumericUpDown> num = str => (NumericUpDown)typeof(FormDrawDlgCfg).GetField(str, NP).GetValue(frm);
            try {
                set["decDrawCommentSlideMin"] = 5m;
                set["decDrawCommentSlideMax"] = 10m;
                frm.Show();
                Application.DoEvents();
                // the maximum lowered below the saved minimum, then Discard
                num("numSlideMin").Value = 2;
                // The new maximum 3 lies below the saved minimum 5; after Discard both controls
                // must read 5 and 10 again.
                num("numSlideMax").Value = 3;
                ((Button)typeof(FormDrawDlgCfg).GetField("btnDiscard", NP).GetValue(frm)).PerformClick();
                Assert.Equal(new[] { 5m, 10m }, new[] { num("numSlideMin").Value, num("numSlideMax").Value });
            } finally {
                set["decDrawCommentSlideMin"] = objMin;
                set["decDrawCommentSlideMax"] = objMax;
                frm.Dispose();
            }
        }

        /// <summary>The start reads the test host's command line, which names no file: its message boxes (and the menus' questions) are closed.</summary>
        static Timer closeMessageBoxes()
        {
            // A Windows Forms timer ticks on the UI thread, also inside a modal box's message
            // loop, every 50 ms here.
            Timer tm = new Timer { Interval = 50 };
            tm.Tick += (s, e) => {
                // Boxes are matched by the type name MessageBoxForm; at most one is closed per
                // tick, and Close is posted with BeginInvoke so it runs after the handler has
                // finished enumerating OpenForms.
                foreach (Form f in Application.OpenForms)
                    if (f.GetType().Name == "MessageBoxForm") { f.BeginInvoke((Action)f.Close); break; }
            };
            tm.Start();
            return tm;
        }

        /// <summary>As Program.Main: the idle handler runs the deferred start and the views' idle work.</summary>
        static void pumpOnce(FormMdi frmArg) { Application.DoEvents(); frmArg.onIdle(null, EventArgs.Empty); }
    }
}
