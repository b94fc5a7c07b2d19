using System;
using System.Diagnostics;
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
        const BindingFlags NP = BindingFlags.NonPublic | BindingFlags.Instance;
        readonly string m_strDir = Path.Combine(Path.GetTempPath(), "viewer_" + Guid.NewGuid().ToString("N"));

        public ViewerTests() { Directory.CreateDirectory(m_strDir); }

        public void Dispose() { Directory.Delete(m_strDir, true); }

        [Fact]
        public void OpensAFolderIntoAViewWithItsSlicesInOrder()
        {
            foreach (int i in new[] { 2, 1 })
                new TestDcm().Str(0x0010, 0x0010, "PN", "DOE^JOHN").Str(0x0020, 0x000d, "UI", "1.2.3").Str(0x0020, 0x000e, "UI", "1.2.3.4")
                    .Str(0x0008, 0x0018, "UI", "1.2.3.4." + i).Str(0x0020, 0x0013, "IS", i.ToString())
                    .Image(2, 2, 16, 1, false, new byte[8]).Save(Path.Combine(m_strDir, i + ".dcm"), TestDcm.EX_LIT);
            Timer tm = closeMessageBoxes();
            FormMdi frm = new FormMdi();
            Action pump = () => pumpOnce(frm);
            try {
                frm.Show();
                pump();
                Assert.False((bool)typeof(FormMdi).GetMethod("openDirViewer", NP, null, new[] { typeof(string) }, null).Invoke(frm, new object[] { m_strDir }));
                Stopwatch sw = Stopwatch.StartNew();
                while (frm.aFv.Length < 1 && sw.ElapsedMilliseconds < 20000) pump();
                FormView fv = Assert.Single(frm.aFv);
                DirDcm dd = (DirDcm)typeof(FormView).GetField("m_dd", NP).GetValue(fv);
                while (!dd.isAllLoaded && sw.ElapsedMilliseconds < 20000) pump();
                Assert.True(dd.isAllLoaded);
                Assert.Equal(new[] { 1, 2 }, dd.lstlstSliceAll[0].ConvertAll(sl => sl.df.iInstance));
            } finally {
                tm.Dispose();
                frm.Close();
                frm.Dispose();
            }
        }

        [Fact]
        public void KeepsASettingChangedThroughItsMenuItemAfterTheFormIsMadeAgain()
        {
            Timer tm = closeMessageBoxes();
            FormMdi frm = new FormMdi();
            Func<string, ToolStripMenuItem> item = str => (ToolStripMenuItem)typeof(FormMdi).GetField(str, NP).GetValue(frm);
            string[] astrClicked = { "menuIniReadStudyDirDesig", "menuIniLDragWlwwStudyDesig" };
            try {
                frm.Show();
                pumpOnce(frm);
                foreach (string str in astrClicked) { item(str).Checked = false; item(str).PerformClick(); }
                frm.Close();
                frm.Dispose();
                // as a new start: the settings are read again from their file
                ((System.Configuration.ApplicationSettingsBase)typeof(FormMdi).GetField("appSetting", NP).GetValue(frm)).Reload();
                frm = new FormMdi();
                frm.Show();
                pumpOnce(frm);
                foreach (string str in astrClicked) Assert.True(item(str).Checked, str);
                Assert.False(item("menuIniReadDcmFileDesig").Checked);
                Assert.False(item("menuIniLDragWlwwKernelDesig").Checked);
            } finally {
                tm.Dispose();
                frm.Close();
                frm.Dispose();
            }
        }

        /// <summary>The start reads the test host's command line, which names no file: its message boxes (and the menus' questions) are closed.</summary>
        static Timer closeMessageBoxes()
        {
            Timer tm = new Timer { Interval = 50 };
            tm.Tick += (s, e) => {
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
