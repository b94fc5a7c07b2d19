/*
 * Runs the cmd_conv program in-process by invoking its non-public static Main through reflection.
 * Its inputs are DICOM files built with TestDcm in a fresh directory for each test, which Dispose
 * deletes afterwards. The tests cover directory-to-directory PNG output with windowing, resizing,
 * subfolders and multi-frame files. They also check output names built from a path template,
 * logging of a missing input, and the error text for an invalid option.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using Xunit;

namespace tests
{
    public class CmdConvTests : IDisposable
    {
        // Relative: cmd_conv takes every argument that starts with '/' for an option name.
        readonly string m_strDir = "cmdconv_" + Guid.NewGuid().ToString("N");
        readonly string m_strIn, m_strOut;

        public CmdConvTests()
        {
            m_strIn = Path.Combine(m_strDir, "in");
            m_strOut = Path.Combine(m_strDir, "out");
            // Creating in/sub creates in as well.
            Directory.CreateDirectory(Path.Combine(m_strIn, "sub"));
            Directory.CreateDirectory(m_strOut);
        }

        /// <summary>
        /// xUnit makes a new instance for each test and disposes it afterwards, so each test's
        /// whole directory is deleted recursively.
        /// </summary>
        public void Dispose() { Directory.Delete(m_strDir, true); }

        static void runMain(params string[] astrArgs)
        {
            // Main is looked up by name on cmd_conv.Program; an exception thrown inside it reaches
            // the test wrapped in a TargetInvocationException.
            Assembly.Load("cmd_conv").GetType("cmd_conv.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { astrArgs });
        }

        /// <summary>8x8 16-bit image whose quarters are 0, 1000 (top right), 2000, 3000 (bottom right).</summary>
        static TestDcm dcm16(int iFrames)
        {
            // There are 2 bytes per pixel and 64 pixels per frame. Within a frame, i/32 picks the
            // top or bottom half and i%8/4 the left or right half: e.g. i = 45 is row 5, column 5,
            // giving (1*2+1)*1000 = 3000.
            byte[] aby = new byte[128 * iFrames];
            for (int i = 0; i < 64 * iFrames; i++)
                BitConverter.GetBytes((ushort)((i % 64 / 32 * 2 + i % 8 / 4) * 1000)).CopyTo(aby, i * 2);
            TestDcm t = new TestDcm().Str(0x0010, 0x0020, "LO", "ID7").Str(0x0008, 0x0020, "DA", "20200102")
                .Str(0x0008, 0x0060, "CS", "CT").Image(8, 8, 16, 1, false, aby);
            // Number of Frames (0028,0008) is added only for multi-frame data.
            if (iFrames > 1) t.Str(0x0028, 0x0008, "IS", iFrames.ToString());
            return t;
        }

        [Fact]
        public void DirToDirWritesPngsAtWindowAndSize()
        {
            dcm16(1).Save(Path.Combine(m_strIn, "a.dcm"), TestDcm.EX_LIT);
            dcm16(2).Save(Path.Combine(m_strIn, "sub", "m.dcm"), TestDcm.IM_LIT);
            File.WriteAllText(Path.Combine(m_strIn, "note.txt"), "not dicom");
            // A window of level 1000 and width 1000 spans 500 to 1500, so the quarters 0, 1000 and
            // 2000 are expected as black, mid grey and white. At 16x16, pixel (4,4) lies in the
            // top-left quarter, (11,4) in the top-right and (4,11) in the bottom-left.
            runMain("/mode", "dir_dir", "/indir", m_strIn, "/outdir", m_strOut, "/insubdir", "true",
                "/fmt", "png", "/wl", "1000", "/ww", "1000", "/imgw", "16", "/imgh", "16");

            using (Bitmap bmp = new Bitmap(Path.Combine(m_strOut, "a.png"))) {
                Assert.Equal(new Size(16, 16), bmp.Size);
                Assert.Equal(0, bmp.GetPixel(4, 4).R);
                Assert.InRange(bmp.GetPixel(11, 4).R, 120, 135);
                Assert.Equal(255, bmp.GetPixel(4, 11).R);
            }
            // The two-frame file gives one PNG per frame, numbered from 0, under the same
            // subfolder of outdir, and the text file gives no output.
            Assert.True(File.Exists(Path.Combine(m_strOut, "sub", "m.0.png")));
            Assert.True(File.Exists(Path.Combine(m_strOut, "sub", "m.1.png")));
            Assert.False(File.Exists(Path.Combine(m_strOut, "note.png")));
        }

        [Fact]
        public void PathCmdNamesTheOutputAndDcmResaves()
        {
            string strIn = dcm16(1).Save(Path.Combine(m_strIn, "a.dcm"), TestDcm.EX_LIT);
            string strLog = Path.Combine(m_strDir, "log.txt");
            runMain("/mode", "file_dir", "/infile", strIn, Path.Combine(m_strIn, "missing.dcm"), "/outdir", m_strOut,
                "/pathcmd", "{ODIR}/{PTID}_{STDATE}", "/fmt", "dcm", "/logfile", strLog, "/loglevel", "2");

            dcm_lib.dcmFile df = new dcm_lib.dcmFile();
            // loadFile is expected to return false for a good load. The output name comes from
            // {PTID} and {STDATE} filled with ID7 and 20200102, with no extension.
            Assert.False(df.loadFile(Path.Combine(m_strOut, "ID7_20200102")));
            Assert.Equal(8, df.iImgWidth);
            Assert.Contains("FILE: not found: ", File.ReadAllText(strLog));
        }

        [Fact]
        public void WrongOptionIsReportedWithUsage()
        {
            StringWriter swErr = new StringWriter();
            // stderr is captured and restored in finally, so later tests keep the real stream even
            // if Main throws.
            TextWriter twOld = Console.Error;
            Console.SetError(swErr);
            // xyz is not an accepted format, so Main is expected to write the argument error and
            // the usage text to stderr.
            try { runMain("/mode", "dir_dir", "/indir", m_strIn, "/outdir", m_strOut, "/fmt", "xyz"); }
            finally { Console.SetError(twOld); }
            Assert.Contains("Failed to interpret the argument for /fmt.", swErr.ToString());
            Assert.Contains("Usage:", swErr.ToString());
        }
    }
}
