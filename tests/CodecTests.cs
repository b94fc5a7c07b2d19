/*
 * Round-trips compressed pixel data through dcmFile in three ways: images built by TestDcm are
 * encoded losslessly and read back, stored compressed files are compared pixel by pixel with their
 * uncompressed originals, and a changed or broken frame is checked after saving or loading. Each
 * test instance works in its own temporary folder, which Dispose removes with its contents. The
 * tests rely on loadFile, saveFile and the write methods returning false on success, and on
 * plImgNo(0) giving the first frame as a plane.
 */
using System;
using System.IO;
using dcm_lib;
using Xunit;

namespace tests
{
    /// <summary>Compressed pixel data: every readable transfer syntax against its original, JPEG-LS and
    /// JPEG 2000 written and read back.</summary>
    public class CodecTests : IDisposable
    {
        /// <summary>
        /// The GUID makes the folder unique per instance, so tests that run side by side never
        /// share output files.
        /// </summary>
        readonly string m_strDir = Path.Combine(Path.GetTempPath(), "codec_" + Guid.NewGuid().ToString("N"));

        public CodecTests() { Directory.CreateDirectory(m_strDir); }

        public void Dispose() { Directory.Delete(m_strDir, true); }

        /// <summary>
        /// Saves the built file under a fresh GUID name in the asked transfer syntax and loads it,
        /// failing the test if loading reports an error.
        /// </summary>
        dcmFile load(TestDcm t, string strTs)
        {
            dcmFile df = new dcmFile();
            Assert.False(df.loadFile(t.Save(Path.Combine(m_strDir, Guid.NewGuid() + ".dcm"), strTs)));
            return df;
        }

        [Theory]
        [InlineData("1.2.840.10008.1.2.4.80", 16, 1)]
        [InlineData("1.2.840.10008.1.2.4.80", 8, 3)]
        [InlineData("1.2.840.10008.1.2.4.90", 16, 1)]
        [InlineData("1.2.840.10008.1.2.4.90", 8, 3)]
        public void LosslessWriteReadsBackTheSamePixels(string strTs, int iBits, int iSmp)
        {
            // Byte count of one frame: 64·64·1·16/8 = 8192 for 16-bit grey, 64·64·3·8/8 = 12288
            // for 8-bit colour.
            int iLen = 64 * 64 * iSmp * iBits / 8;
            byte[] abyPix = new byte[iLen];
            // Byte i holds i·7 mod 251, e.g. i = 40 gives 280 − 251 = 29, so neighbouring values
            // differ and the codec has varied data to encode.
            for (int i = 0; i < iLen; i++) abyPix[i] = (byte)(i * 7 % 251);
            dcmFile df = load(new TestDcm().Image(64, 64, iBits, iSmp, false, abyPix), TestDcm.EX_LIT);
            plane pl = df.plImgNo(0);

            // Re-encodes the frame into the syntax whose UID is under test, keeping the plane's
            // own data type.
            Assert.False(df.writeAplToImgAll(new[] { pl }, pl.typData, FmtDcm.calcFmtFromUid(strTs)));
            string strOut = Path.Combine(m_strDir, "out.dcm");
            Assert.False(df.saveFile(strOut));
            dcmFile df2 = new dcmFile();
            Assert.False(df2.loadFile(strOut));
            Assert.Equal(strTs, df2.fmtDcm.strUid);
            plane pl2 = df2.plImgNo(0);
            // Samples rows 0, 9, …, 63 and columns 0, 5, …, 60, and each sample through its
            // channel offset; lossless output must give exactly the original values.
            for (int y = 0; y < 64; y += 9)
                for (int x = 0; x < 64; x += 5)
                    for (int s = 0; s < iSmp; s++)
                        Assert.Equal(pl.getI64Val(y, x, pl.aiOffbyRgb[s]), pl2.getI64Val(y, x, pl2.aiOffbyRgb[s]));
        }

        /// <summary>Files made once with dcmtk (dcmcjpeg, dcmcjpls) and gdcmconv from m8, m16 (12 bits
        /// stored) and rgb; the name's suffix is the transfer syntax's last number.</summary>
        [Theory]
        [InlineData("m8_50", 2)] [InlineData("rgb_50", 2)] [InlineData("m8_51", 2)]
        [InlineData("m8_57", 0)] [InlineData("m16_57", 0)] [InlineData("rgb_57", 0)]
        [InlineData("m8_70", 0)] [InlineData("m16_70", 0)] [InlineData("rgb_70", 0)]
        [InlineData("m8_80", 0)] [InlineData("m16_80", 0)] [InlineData("rgb_80", 0)]
        [InlineData("m8_81", 2)] [InlineData("m16_81", 2)] [InlineData("rgb_81", 2)]
        [InlineData("m8_90", 0)] [InlineData("m16_90", 0)] [InlineData("rgb_90", 0)]
        [InlineData("m8_91", 2)] [InlineData("m16_91", 16)] [InlineData("rgb_91", 2)]
        public void CompressedFilesDecodeLikeTheirOriginal(string strName, int iMaxDiff)
        {
            string strDir = Path.Combine("data", "codec");
            dcmFile dfOrg = new dcmFile(), df = new dcmFile();
            // The part before '_' names the uncompressed original, e.g. "m16_91" is compared with
            // "m16.dcm".
            Assert.False(dfOrg.loadFile(Path.Combine(strDir, strName.Split('_')[0] + ".dcm")));
            Assert.False(df.loadFile(Path.Combine(strDir, strName + ".dcm")));
            // The part after '_' must be the last component of the loaded file's transfer syntax
            // UID.
            Assert.EndsWith("." + strName.Split('_')[1], df.fmtDcm.strUid);
            plane plOrg = dfOrg.plImgNo(0), pl = df.plImgNo(0);
            Assert.NotNull(pl);
            // Only the top-left 16×16 pixels are checked; a limit of 0 demands equal values,
            // larger limits allow that much difference either way.
            for (int y = 0; y < 16; y++)
                for (int x = 0; x < 16; x++)
                    for (int s = 0; s < plOrg.iSmp; s++)
                        Assert.InRange(pl.getI64Val(y, x, pl.aiOffbyRgb[s]) - plOrg.getI64Val(y, x, plOrg.aiOffbyRgb[s]), -iMaxDiff, iMaxDiff);
        }

        [Fact]
        public void ChangedFrameGoesIntoItsOwnFragment()
        {
            dcmFile df = new dcmFile();
            Assert.False(df.loadFile(Path.Combine("data", "codec", "m8_80.dcm")));
            plane pl = df.plImgNo(0);
            pl.setVal((byte)200, 1, 2, 0);
            string strErr;
            // Writes the edited plane back as frame 0; after saving and reloading, the changed
            // pixel must read 200.
            Assert.False(df.writePlToImgNo(0, pl, out strErr));
            string strOut = Path.Combine(m_strDir, "out.dcm");
            Assert.False(df.saveFile(strOut));
            df = new dcmFile();
            Assert.False(df.loadFile(strOut));

            Assert.Equal(200, df.plImgNo(0).getI64Val(1, 2, 0));
        }

        [Fact]
        public void BrokenCompressedFrameGivesNoPlane()
        {
            // The encapsulated frame is four bytes that form no complete image, so loading still
            // succeeds but decoding frame 0 gives null and sets strError.
            dcmFile df = load(new TestDcm().Image(2, 4, 8, 1, false, new byte[0]).Encap(new byte[] { 0xff, 0xd8, 1, 2 }), "1.2.840.10008.1.2.4.80");
            Assert.Null(df.plImgNo(0));
            Assert.NotNull(df.strError);
        }
    }
}
