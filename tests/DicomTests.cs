/*
 * Exercises dcm_lib's DICOM reading and writing on files generated into a per-test temporary
 * folder, mostly with TestDcm and, for nested sequences and encapsulated fragments, by hand. ex,
 * item, SEQ_END and cat assemble explicit little-endian elements, sequence items and delimiters,
 * which a test appends after a TestDcm header. A test loads a file, asserts on the parsed values
 * and status, and often saves and compares the bytes or reloads, so parsing and writing are
 * checked together. loadFile, saveFile and the conversion calls checked here return false on
 * success.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using path_scr;
using System.Text;
using dcm_lib;
using Xunit;

namespace tests
{
    /// <summary>dcmElement/bString through dcmFile: parse, values, resave, sequences, edits.</summary>
    public class DicomTests : IDisposable
    {
        /// <summary>
        /// A unique temporary folder per test, deleted with its files in Dispose.
        /// </summary>
        readonly string m_strDir = Path.Combine(Path.GetTempPath(), "dicom_" + Guid.NewGuid().ToString("N"));

        public DicomTests() { Directory.CreateDirectory(m_strDir); }

        public void Dispose() { Directory.Delete(m_strDir, true); }

        string path(string strName) { return Path.Combine(m_strDir, strName); }

        /// <summary>
        /// loadFile's result is ignored here; tests check status instead.
        /// </summary>
        static dcmFile load(string strPath)
        {
            dcmFile df = new dcmFile();
            df.loadFile(strPath);
            return df;
        }

        /// <summary>
        /// Builds one explicit VR little-endian element by hand. SQ and OB take two reserved bytes
        /// and a 32-bit length, 0xFFFFFFFF (undefined) when no value is given; other VRs take a
        /// 16-bit length. For example, PN "DOE " gives 10 00 10 00 'P' 'N' 04 00 and then its four
        /// bytes.
        /// </summary>
        static byte[] ex(int iGrp, int iEle, string strVr, byte[] abyVal)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            bw.Write((ushort)iGrp); bw.Write((ushort)iEle); bw.Write(Encoding.ASCII.GetBytes(strVr));
            if (strVr == "SQ" || strVr == "OB") { bw.Write((ushort)0); bw.Write(abyVal == null ? 0xffffffffu : (uint)abyVal.Length); }
            else bw.Write((ushort)abyVal.Length);
            if (abyVal != null) bw.Write(abyVal);
            return ms.ToArray();
        }

        /// <summary>
        /// A sequence item (FFFE,E000) with its 32-bit length, or with an undefined length followed
        /// by an item delimiter (FFFE,E00D) of length 0.
        /// </summary>
        static byte[] item(byte[] abyVal, bool isUndef)
        {
            byte[] aby = { 0xfe, 0xff, 0x00, 0xe0 };
            aby = cat(aby, BitConverter.GetBytes(isUndef ? 0xffffffffu : (uint)abyVal.Length), abyVal);
            return isUndef ? cat(aby, new byte[] { 0xfe, 0xff, 0x0d, 0xe0, 0, 0, 0, 0 }) : aby;
        }

        /// <summary>
        /// Sequence delimiter (FFFE,E0DD) with length 0, which closes an undefined-length sequence
        /// or encapsulated pixel data.
        /// </summary>
        static readonly byte[] SEQ_END = { 0xfe, 0xff, 0xdd, 0xe0, 0, 0, 0, 0 };

        static byte[] cat(params byte[][] aaby)
        {
            MemoryStream ms = new MemoryStream();
            foreach (byte[] aby in aaby) ms.Write(aby, 0, aby.Length);
            return ms.ToArray();
        }

        /// <summary>
        /// The same content in each of the three syntaxes must parse to the same values and resave
        /// byte for byte.
        /// </summary>
        [Theory]
        [InlineData(TestDcm.EX_LIT)]
        [InlineData(TestDcm.IM_LIT)]
        [InlineData(TestDcm.EX_BIG)]
        public void LoadsValuesAndResavesTheSameBytes(string strTs)
        {
            // As little-endian 16-bit signed words these are 1, 2, 10000 (0x2710) and -1 (0xFFFF);
            // the assertions read 10000 and -1 as the third and fourth pixels.
            byte[] abyPix = { 1, 0, 2, 0, 0x10, 0x27, 0xff, 0xff };
            string strIn = new TestDcm().Str(0x0008, 0x0018, "UI", "1.2.3").Str(0x0020, 0x0013, "IS", "7")
                .Str(0x0028, 0x1050, "DS", "40\\400").Image(2, 2, 16, 1, true, abyPix).Save(path("a.dcm"), strTs);
            dcmFile df = load(strIn);

            Assert.Equal(dcmFile.state.goodDicom, df.status);
            Assert.Equal(strTs, df.fmtDcm.strUid);
            Assert.Equal("1.2.3", df.strInUid);
            Assert.Equal(7, df.iInstance);
            // dWl takes the first of the two window centre values in 40\400.
            Assert.Equal(40, df.dWl);
            Assert.Equal(2, df.iImgWidth);
            Assert.Equal(10000, df.plImgNo(0).getI64Val(1, 0, 0));
            Assert.Equal(-1, df.plImgNo(0).getI64Val(1, 1, 0));
            // saveFile returns false when it writes.
            Assert.False(df.saveFile(path("b.dcm")));
            Assert.Equal(File.ReadAllBytes(strIn), File.ReadAllBytes(path("b.dcm")));
        }

        [Fact]
        public void ReadsNestedSequencesAndEncapsulatedFragments()
        {
            // The first item holds this UI element and a nested undefined-length sequence whose
            // one item is itself undefined; the second item has a defined length, so both item
            // forms and nesting get parsed.
            byte[] abyInner = ex(0x0008, 0x1150, "UI", Encoding.ASCII.GetBytes("1.2\0"));
            byte[] abyNested = cat(ex(0x0040, 0xa730, "SQ", null), item(ex(0x0010, 0x0010, "PN", Encoding.ASCII.GetBytes("IN")), true), SEQ_END);
            // A meta header for a compressed syntax, so the pixel data is encapsulated: an empty
            // offset table item, fragments of 20, 8 and 18 bytes, then a delimiter.
            byte[] aby = cat(new TestDcm().ToBytes("1.2.840.10008.1.2.4.50"),
                ex(0x0008, 0x1140, "SQ", null), item(cat(abyInner, abyNested), true), item(abyInner, false), SEQ_END,
                ex(0x0010, 0x0010, "PN", Encoding.ASCII.GetBytes("DOE ")),
                ex(0x7fe0, 0x0010, "OB", null), item(new byte[0], false), item(new byte[20], false), item(new byte[8], false),
                item(new byte[18], false), SEQ_END);
            File.WriteAllBytes(path("s.dcm"), aby);
            dcmFile df = load(path("s.dcm"));

            Assert.Equal(dcmFile.state.goodDicom, df.status);
            // iCount counts the two items of the outer sequence, not the nested one.
            Assert.Equal(2, df.findOneEleOfTag(0x0008, 0x1140).iCount);
            Assert.Equal("DOE", df.getStrDataOfTag(0x0010, 0x0010).Trim());
            // item 0 (offset table) and the 8-byte fragment are not images
            Assert.Equal(2, df.iImgNoCount);
            // bstrImgNo(1) is the second counted frame, the 18-byte fragment.
            Assert.Equal(18, df.bstrImgNo(1).lLen);
            Assert.False(df.saveFile(path("s2.dcm")));
            // Resaving keeps every length form, delimiter and fragment byte for byte.
            Assert.Equal(aby, File.ReadAllBytes(path("s2.dcm")));
        }

        [Fact]
        public void TruncatedDataIsBadDicom()
        {
            byte[] aby = new TestDcm().Str(0x0010, 0x0010, "PN", "DOE").Image(2, 2, 8, 1, false, new byte[4]).ToBytes(TestDcm.EX_LIT);
            // Cutting 3 bytes off the end leaves the pixel data shorter than its stated length.
            Array.Resize(ref aby, aby.Length - 3);
            File.WriteAllBytes(path("t.dcm"), aby);
            dcmFile df = load(path("t.dcm"));

            // Elements before the cut still load, with the value's padding space, and the error
            // names the element that was cut.
            Assert.Equal(dcmFile.state.badDicom, df.status);
            Assert.Equal("DOE ", df.getStrDataOfTag(0x0010, 0x0010));
            Assert.Contains("(7fe0,0010)", df.strError);
        }

        [Fact]
        public void TagRulesEncryptTextToHexAndBackAndAppendAfterTheNulPadding()
        {
            dcmFile df = load(new TestDcm().Str(0x0010, 0x0020, "LO", "ID12345").Save(path("e.dcm"), TestDcm.EX_LIT));

            // convEle returns false when the rule applies.
            Assert.False(df.convEle("TAG 0010 0020", "encrypt_text k1"));
            string strEnc = df.findOneEleOfTag(0x0010, 0x0020).bstrData.toStringAscii();
            Assert.Matches("^[0-9A-F]{32}$", strEnc);
            Assert.False(df.convEle("TAG 0010 0020", "decrypt_text k1"));
            // Decrypting gives the text back with its padding to even length.
            Assert.Equal("ID12345 ", df.findOneEleOfTag(0x0010, 0x0020).bstrData.toStringAscii());
            // a value with more NUL padding than the text appended
            df = load(new TestDcm().Raw(0x0010, 0x1000, "LO", Encoding.ASCII.GetBytes("AB\0\0\0\0")).Save(path("r.dcm"), TestDcm.EX_LIT));
            Assert.False(df.convEle("TAG 0010 1000", "ins_rt X"));
            // ins_rt appends after the text rather than after the NULs: AB plus X makes three
            // characters, padded with one space to four.
            Assert.Equal("ABX ", df.findOneEleOfTag(0x0010, 0x1000).bstrData.toStringAscii());
        }

        [Fact]
        public void ACopyOfAMultiFrameMonochrome1FileKeepsItsFramesAndReloads()
        {
            // Number of Frames 2 with four one-byte pixels, so each frame holds two, and
            // MONOCHROME1.
            dcmFile df = load(new TestDcm().Str(0x0028, 0x0008, "IS", "2").Image(1, 2, 8, 1, false, new byte[] { 1, 2, 3, 4 })
                .Str(0x0028, 0x0004, "CS", "MONOCHROME1").Save(path("m.dcm"), TestDcm.EX_LIT));
            // The copy must carry the original's frame count, MONOCHROME1 flag and pixel data.
            dcmFile dfCopy = df.duplicateData();
            Assert.Equal(2, dfCopy.iImgNoCount);
            Assert.True(dfCopy.isMono1);
            // The second pixel of frame 1 is the fourth stored byte, 4.
            Assert.Equal(4, dfCopy.plImgNo(1).getI64Val(0, 1, 0));
            // After saveMemDcm, reloadDcm must parse the copy again without error.
            dfCopy.saveMemDcm(false);
            Assert.False(dfCopy.reloadDcm());
        }

        [Fact]
        public void TimesReadTheFractionOfASecondAsMilliseconds()
        {
            // The TM fraction .5 and the DT fraction .250000 become 500 and 250 milliseconds.
            dcmFile df = load(new TestDcm().Str(0x0008, 0x0020, "DA", "20200102").Str(0x0008, 0x0030, "TM", "123456.5")
                .Str(0x0008, 0x002A, "DT", "20200102123456.250000").Save(path("t.dcm"), TestDcm.EX_LIT));
            // Combines the date of (0008,0020) with the time of (0008,0030).
            DateTime dt = df.getDtOfTags(0x0008, 0x0020, 0x0030);
            Assert.Equal(new DateTime(2020, 1, 2, 12, 34, 56, 500), dt);
            Assert.Equal(250, df.getDtOfTag(0x0008, 0x002A, dcmFile.DateTimeType.datetime).Millisecond);
            // Writing a time back gives six fraction digits, so .5 s becomes .500000.
            Assert.Equal("123456.500000", dcmFile.convDt2StrTm(dt));
        }

        [Fact]
        public void ConvertsToBigEndianThenImplicitAndReadsBack()
        {
            // Little-endian 16-bit words 1, 2, 3 and 0x0104 = 260; the last pixel's two bytes
            // differ, so a wrong byte order would show.
            byte[] abyPix = { 1, 0, 2, 0, 3, 0, 4, 1 };
            dcmFile df = load(new TestDcm().Str(0x0020, 0x0013, "IS", "3").Image(2, 2, 16, 1, false, abyPix).Save(path("c.dcm"), TestDcm.EX_LIT));
            // The loop carries the reloaded file forward, so the second pass converts the
            // big-endian file to implicit little-endian.
            foreach (string strTs in new[] { TestDcm.EX_BIG, TestDcm.IM_LIT }) {
                // Byte order and explicit or implicit form are set separately, and the transfer
                // syntax UID (0002,0010) is overwritten to match before the save.
                Assert.False(df.setEndian(strTs == TestDcm.EX_BIG));
                Assert.False(df.setExIm(strTs == TestDcm.EX_BIG));
                df.overWriteTag(0x0002, 0x0010, new bString(20, strTs));
                Assert.False(df.saveFile(path("c2.dcm")));
                df = load(path("c2.dcm"));

                Assert.Equal(strTs, df.fmtDcm.strUid);
                Assert.Equal(3, df.iInstance);
                Assert.Equal(0x104, df.plImgNo(0).getI64Val(1, 1, 0));
            }
        }
        /// <summary>Number of Frames (0028,0008) and (0002,0012) are new to the file: they take the target's
        /// form, group 2 stays explicit, and the loaded data set takes a compressed target's explicit form.</summary>
        [Theory]
        [InlineData(TestDcm.IM_LIT, TestDcm.EX_LIT)]
        [InlineData(TestDcm.EX_LIT, TestDcm.IM_LIT)]
        [InlineData(TestDcm.IM_LIT, "1.2.840.10008.1.2.4.80")]
        public void ChangedSyntaxWritesEveryElementInItsForm(string strTsIn, string strTsOut)
        {
            dcmFile df = load(new TestDcm().Str(0x0020, 0x0013, "IS", "3").Image(2, 2, 8, 1, false, new byte[] { 1, 2, 3, 4 }).Save(path("x.dcm"), strTsIn));
            plane pl = df.plImgNo(0);
            // Pixel data is rewritten for the target syntax, and a new (0002,0012) element is
            // added before the save.
            Assert.False(df.writeAplToImgAll(new[] { pl }, pl.typData, FmtDcm.calcFmtFromUid(strTsOut)));
            Assert.False(df.overWriteTag(0x0002, 0x0012, new bString(4, "1.2")));
            Assert.False(df.saveFile(path("x2.dcm")));
            df = load(path("x2.dcm"));

            Assert.Equal(dcmFile.state.goodDicom, df.status);
            Assert.Equal(strTsOut, df.fmtDcm.strUid);
            Assert.Equal(3, df.iInstance);
            // For each element, the iType check must hold exactly when the element lies outside
            // group 2 and the target is implicit little-endian, so group 2 and every element under
            // a compressed target stay explicit.
            Assert.All(df.lstElement, ele => Assert.Equal(2 < ele.iTag1 && strTsOut == TestDcm.IM_LIT, ele.iType == 3 || 7 <= ele.iType));
        }

        [Fact]
        public void LoadReportsMissingShortAndNonDicomFiles()
        {
            // Ten bytes, which load as unreadable, and 400 'x' characters, which load as
            // non-DICOM.
            File.WriteAllBytes(path("short.dcm"), new byte[10]);
            File.WriteAllText(path("text.dcm"), new string('x', 400));
            dcmFile df = new dcmFile();
            // loadFile returns true on each failure and sets a status that tells which one.
            Assert.True(df.loadFile(path("none.dcm")));
            Assert.Equal(dcmFile.state.nonexistent, df.status);
            df = new dcmFile();
            Assert.True(df.loadFile(path("short.dcm")));
            Assert.Equal(dcmFile.state.unreadable, df.status);
            // the refused file is closed again
            new FileStream(path("short.dcm"), FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
            df = new dcmFile();
            Assert.True(df.loadFile(path("text.dcm")));
            Assert.Equal(dcmFile.state.nonDicom, df.status);
        }

        [Fact]
        public void PlanesTurnIntoBitmapsAtTheWindow()
        {
            // 8-bit signed: -100, 0, 50, 100 at window 0/200 give 0, 127, 191, 255
            dcmFile df = load(new TestDcm().Image(2, 2, 8, 1, true, new byte[] { 156, 0, 50, 100 }).Save(path("s8.dcm"), TestDcm.IM_LIT));
            string strErr;
            // Byte 156 is -100 as a signed byte. Centre 0 and width 200 span -100..100 onto
            // 0..255, so 0 gives 127.5, read as 127, and 50 gives 191.25, read as 191.
            Bitmap bmp = plane.calcBmpFromPlane(df.plImgNo(0), 0, false, false, new Wlww(0, 200), out strErr);
            Assert.Equal(new[] { 0, 127, 191, 255 }, new[] { bmp.GetPixel(0, 0).R, bmp.GetPixel(1, 0).R, bmp.GetPixel(0, 1).R, bmp.GetPixel(1, 1).R }.Select(b => (int)b));
            // 8-bit RGB at the full window keeps its colours
            df = load(new TestDcm().Image(1, 2, 8, 3, false, new byte[] { 255, 0, 0, 0, 0, 255 }).Save(path("rgb.dcm"), TestDcm.EX_LIT));
            // Centre 128 and width 256 span 0..256, so 8-bit values pass almost unchanged.
            bmp = plane.calcBmpFromPlane(df.plImgNo(0), 0, false, false, new Wlww(128, 256), out strErr);
            Color col0 = bmp.GetPixel(0, 0), col1 = bmp.GetPixel(1, 0);
            Assert.True(col0.R > 250 && col0.G < 5 && col0.B < 5 && col1.R < 5 && col1.B > 250, col0 + " " + col1);
            // a picture file's 32-bit ARGB bitmap (as libgdiplus loads every PNG) keeps its colours too
            using (Bitmap bmpArgb = new Bitmap(2, 1, System.Drawing.Imaging.PixelFormat.Format32bppArgb)) {
                bmpArgb.SetPixel(0, 0, Color.FromArgb(255, 200, 100, 0));
                bmpArgb.SetPixel(1, 0, Color.FromArgb(255, 60, 60, 60));
                bmp = plane.calcBmpFromPlane(new plane(bmpArgb), 0, false, false, new Wlww(128, 256), out strErr);
            }
            Color colA = bmp.GetPixel(0, 0), colB = bmp.GetPixel(1, 0);
            Assert.True(Math.Abs(colA.R - 200) < 3 && Math.Abs(colA.G - 100) < 3 && colA.B < 3 && Math.Abs(colB.B - 60) < 3, colA + " " + colB);
            // 32-bit RGB and 8-, 4- and 1-bit indexed pictures, 40 pixels wide: row 0 black, row 1 orange, every pixel read
            foreach (PixelFormat pf in new[] { PixelFormat.Format32bppRgb, PixelFormat.Format8bppIndexed, PixelFormat.Format4bppIndexed, PixelFormat.Format1bppIndexed }) {
                using (Bitmap bmpIn = new Bitmap(40, 2, pf)) {
                    BitmapData bd = bmpIn.LockBits(new Rectangle(0, 0, 40, 2), ImageLockMode.WriteOnly, pf);
                    // Row 0 stays all zeros (black, or palette index 0); only row 1 is filled,
                    // starting at Stride.
                    byte[] aby = new byte[bd.Stride * 2];
                    int iBits = Image.GetPixelFormatSize(pf);
                    // 40 pixels take 160, 40, 20 or 5 bytes. The 32-bit bytes 0, 100, 200, 255 are
                    // B, G, R, A in memory, which is orange 200,100,0; 8-bit 1, 4-bit 0x11 and
                    // 1-bit 0xFF all give each pixel palette index 1.
                    for (int i = 0; i < 40 * iBits / 8; i++) aby[bd.Stride + i] = (byte)(iBits == 32 ? new byte[] { 0, 100, 200, 255 }[i % 4] : iBits == 8 ? 1 : iBits == 4 ? 0x11 : 0xff);
                    System.Runtime.InteropServices.Marshal.Copy(aby, 0, bd.Scan0, aby.Length);
                    bmpIn.UnlockBits(bd);
                    if (iBits < 32) {
                        // Palette returns a copy, so the edited copy must be assigned back to take
                        // effect.
                        ColorPalette pal = bmpIn.Palette;
                        pal.Entries[0] = Color.Black;
                        pal.Entries[1] = Color.FromArgb(200, 100, 0);
                        bmpIn.Palette = pal;
                    }
                    bmp = plane.calcBmpFromPlane(new plane(bmpIn), 0, false, false, new Wlww(128, 256), out strErr);
                }
                // Column 39 checks the last packed pixel of each row, and (39,0) checks that row 0
                // is black.
                foreach (Point pt in new[] { new Point(0, 1), new Point(39, 1), new Point(39, 0) }) {
                    Color col = bmp.GetPixel(pt.X, pt.Y);
                    Assert.True(pt.Y == 0 ? col.R < 3 : Math.Abs(col.R - 200) < 3 && Math.Abs(col.G - 100) < 3 && col.B < 3, pf + " " + pt + " " + col);
                }
            }
        }

        [Fact]
        public void PathScriptNamesAFileFromItsTags()
        {
            dcmFile df = load(new TestDcm().Str(0x0010, 0x0010, "PN", "YAMADA^TARO").Str(0x0008, 0x0020, "DA", "20200102")
                .Save(path("p.dcm"), TestDcm.EX_LIT));
            List<PathCmd> lstCmd = new List<PathCmd>();
            // analizePathCmd returns null on success and fills lstCmd; PTNAME|INITIAL turns the
            // name's two parts into dotted initials, as the expected result shows.
            Assert.Null(PathCmd.analizePathCmd(lstCmd, "{PTNAME|INITIAL}_{STDATE}"));
            Assert.Equal("Y.T._20200102", PathCmd.calcPath(lstCmd, "out", "in", "p.dcm", df));
            // Nested braces and an unclosed brace give a non-null result, even without a list to
            // fill.
            Assert.NotNull(PathCmd.analizePathCmd(null, "{PTNAME{STDATE}}"));
            Assert.NotNull(PathCmd.analizePathCmd(null, "{PTNAME"));
        }
    }
}
