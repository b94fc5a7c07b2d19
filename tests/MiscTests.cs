/*
 * Checks small helpers from the misc and pacs_client libraries: study entry columns, path
 * splitting and extensions, percent and backslash escapes, command-line splitting, saving and
 * loading control values, and signed/unsigned array casts with range clamping.
 */
using System;
using System.IO;
using System.Windows.Forms;
using misc;
using pacs_client;
using Xunit;

namespace tests
{
    public class MiscTests
    {
        [Fact]
        public void StudyEntryListsItsColumnsInViewOrder()
        {
            DateTime dt = new DateTime(2020, 1, 2);
            StudyEntry se = new StudyEntry("DOE^JOHN", "ID1", "CT", dt, "HEAD", "ACC9", "/data/st1");
            // The date column is DateTime.ToString, so it follows the current culture.
            Assert.Equal(new[] { "DOE^JOHN", "ID1", "CT", dt.ToString(), "HEAD", "ACC9", "/data/st1" }, se.astrView);
        }

        [Theory]
        [InlineData("C:\\dir\\sub\\img.dcm", "C:\\dir\\sub", "img.dcm")]
        [InlineData("/tmp/dir/img.dcm", "/tmp/dir", "img.dcm")]
        [InlineData("img.dcm", "", "img.dcm")]
        [InlineData("/tmp/dir/", "/tmp/dir", "")]
        public void MyPathSplitsOnEitherSeparator(string strPath, string strDir, string strName)
        {
            string strD, strN;
            MyPath.splitPathToDirFile(strPath, out strD, out strN);
            Assert.Equal(strDir, strD);
            Assert.Equal(strName, strN);
            Assert.Equal(strDir, MyPath.strPathDirFromFile(strPath));
        }

        [Theory]
        [InlineData("/a.b/img", "/a.b/img", "")]
        [InlineData("/a/img.001", "/a/img.001", "")]
        [InlineData("/a/img.dcm", "/a/img", ".dcm")]
        public void MyPathExtensionIgnoresDirsAndDigits(string strPath, string strStem, string strExt)
        {
            Assert.Equal(strStem, MyPath.strPathStemFromFile(strPath));
            Assert.Equal(strExt, MyPath.strExtFromFile(strPath));
        }

        [Fact]
        public void PercentEscapeRoundTripsAFileName()
        {
            string strCmd = "\"/mode\" \"C:\\in dir\\a.dcm\" 50%|*?<>:";
            string strEnc = EncDec.encStrToPerEsc(strCmd);
            // The encoded name holds none of the characters Windows forbids in file names, yet
            // decodes back exactly.
            Assert.Equal(-1, strEnc.IndexOfAny("\\/:*?\"<>|".ToCharArray()));
            Assert.Equal(strCmd, EncDec.decPerEscToStr(strEnc));
            // An escape that isn't a hex pair, like "%NC", is left as it is.
            Assert.Equal("%NC", EncDec.decPerEscToStr("%NC"));
        }

        [Fact]
        public void CommandLineKeepsQuotedSpaces()
        {
            // Quotes keep the space inside a path, the double space yields no empty argument, ""
            // gives an empty array and null gives null.
            Assert.Equal(new[] { "/open", "C:\\a b\\c.dcm", "x" }, EncDec.decodeCmdLine("/open \"C:\\a b\\c.dcm\"  x"));
            Assert.Empty(EncDec.decodeCmdLine(""));
            Assert.Null(EncDec.decodeCmdLine(null));
        }

        [Fact]
        public void BackslashEscapesGiveBytesAndText()
        {
            // \x20 gives one byte 0x20, \0 a zero byte and \\ one backslash.
            Assert.Equal(new byte[] { (byte)'A', 0x20, (byte)'B', 0, (byte)'\\' }, EncDec.convBsEscStrToAby("A\\x20B\\0\\\\"));
            // \n becomes a newline, while an unknown escape such as \q stays as written.
            Assert.Equal("a b\nc\\d\\q", EncDec.decBsEscToStr("a\\x20b\\nc\\\\d\\q"));
        }

        [Fact]
        public void ControlValuesSaveAndLoadBack()
        {
            Panel pnl = new Panel();
            GroupBox grp = new GroupBox { Name = "grp" };
            CheckBox chk = new CheckBox { Name = "chkBA", Checked = true };
            TextBox txt = new TextBox { Name = "txtBA", Multiline = true, Text = "x=1\r\ny\\z" };
            NumericUpDown num = new NumericUpDown { Name = "numA", Maximum = 100, DecimalPlaces = 1, Value = 12.5m };
            grp.Controls.Add(chk); grp.Controls.Add(txt); pnl.Controls.Add(grp); pnl.Controls.Add(num);

            MemoryStream ms = new MemoryStream();
            StreamWriter sw = new StreamWriter(ms);
            // Only the panel's direct children are passed in; the group box's checkbox and text
            // box are saved by recursion, and the group box itself adds no line.
            foreach (Control c in pnl.Controls) EncDec.saveCtrlToFs(c, sw);
            sw.Flush();
            chk.Checked = false; txt.Text = ""; num.Value = 0;

            ms.Position = 0;
            StreamReader sr = new StreamReader(ms);
            string strLine;
            int iLines = 0;
            while ((strLine = sr.ReadLine()) != null) {
                // Split at the first '=' only, since the saved text itself contains "=".
                string[] astr = strLine.Split(new[] { '=' }, 2);
                // loadCtrlFromStr finds the named control anywhere under the panel and returns
                // null on success.
                Assert.Null(EncDec.loadCtrlFromStr(pnl, astr[0], astr[1]));
                iLines++;
            }
            // Three lines: checkbox, multi-line text box and number box.
            Assert.Equal(3, iLines);
            Assert.True(chk.Checked);
            Assert.Equal("x=1\r\ny\\z", txt.Text);
            Assert.Equal(12.5m, num.Value);
            // An unknown name or an unparsable number gives an error string instead of null.
            Assert.NotNull(EncDec.loadCtrlFromStr(pnl, "nothing", "1"));
            Assert.NotNull(EncDec.loadCtrlFromStr(pnl, "numA", "abc"));
        }

        [Fact]
        public void CastConvKeepsBitsAndFlipsTopBit()
        {
            ushort[] au = { 0, 0x8000, 0xFFFF };
            // The bits are kept, so 0x8000 becomes short.MinValue and 0xFFFF becomes −1.
            short[] ai = CastConv.convArray(au);
            Assert.Equal(new short[] { 0, short.MinValue, -1 }, ai);
            // Flipping the top bit in place maps 0 to MinValue, MinValue to 0 and −1 to MaxValue;
            // the ushort array is left unchanged.
            CastConv.invMsb(ai);
            Assert.Equal(new short[] { short.MinValue, 0, short.MaxValue }, ai);
            Assert.Equal(new ushort[] { 0, 0x8000, 0xFFFF }, au);
            // Clamps the first argument between the third and second: 9 becomes 5, −1 becomes 0.
            Assert.Equal(5, Share.withinMaxMin(9, 5, 0));
            Assert.Equal(0, Share.withinMaxMin(-1, 5, 0));
        }
    }
}
