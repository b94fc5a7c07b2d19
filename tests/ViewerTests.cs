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
            openSeries(frm => Assert.False((bool)typeof(FormMdi).GetMethod("openDirViewer", NP, null, new[] { typeof(string) }, null).Invoke(frm, new object[] { m_strDir })));
        }

        [Fact]
        public void OpensAFolderDroppedByItsAbsolutePath()
        {
            // the drop hands the path to the command line's reader, where a leading '/' marks an option
            Assert.StartsWith("/", m_strDir);
            openSeries(frm => typeof(FormMdi).GetMethod("FormMdi_DragDrop", NP).Invoke(frm, new object[] { frm,
                new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { m_strDir }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) }));
        }

        // writes two slices into m_strDir, opens it in a new viewer by open and checks the one view it gets
        void openSeries(Action<FormMdi> open)
        {
            foreach (int i in new[] { 2, 1 })
                new TestDcm().Str(0x0010, 0x0010, "PN", "DOE^JOHN").Str(0x0020, 0x000d, "UI", "1.2.3").Str(0x0020, 0x000e, "UI", "1.2.3.4")
                    .Str(0x0008, 0x0018, "UI", "1.2.3.4." + i).Str(0x0020, 0x0013, "IS", i.ToString())
                    .Image(2, 2, 16, 1, false, new byte[8]).Save(Path.Combine(m_strDir, i + ".dcm"), TestDcm.EX_LIT);
            // the start reads the test host's command line, which names no file: its message boxes are closed
            Timer tm = new Timer { Interval = 50 };
            tm.Tick += (s, e) => {
                foreach (Form f in Application.OpenForms)
                    if (f.GetType().Name == "MessageBoxForm") { f.BeginInvoke((Action)f.Close); break; }
            };
            tm.Start();
            FormMdi frm = new FormMdi();
            // as Program.Main: the idle handler runs the deferred start and the views' idle work
            Action pump = () => { Application.DoEvents(); frm.onIdle(null, EventArgs.Empty); };
            try {
                frm.Show();
                pump();
                open(frm);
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
    }
}
