using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using dcm_lib;
using Xunit;

namespace tests
{
    /// <summary>Compressed pixel data: JPEG-LS and JPEG 2000 written and read back, lossless JPEG and
    /// JPEG baseline read.</summary>
    public class CodecTests : IDisposable
    {
        readonly string m_strDir = Path.Combine(Path.GetTempPath(), "codec_" + Guid.NewGuid().ToString("N"));

        public CodecTests() { Directory.CreateDirectory(m_strDir); }

        public void Dispose() { Directory.Delete(m_strDir, true); }

        static byte[] hex(string str)
        {
            byte[] aby = new byte[str.Length / 2];
            for (int i = 0; i < aby.Length; i++) aby[i] = Convert.ToByte(str.Substring(i * 2, 2), 16);
            return aby;
        }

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
            int iLen = 64 * 64 * iSmp * iBits / 8;
            byte[] abyPix = new byte[iLen];
            for (int i = 0; i < iLen; i++) abyPix[i] = (byte)(i * 7 % 251);
            dcmFile df = load(new TestDcm().Image(64, 64, iBits, iSmp, false, abyPix), TestDcm.EX_LIT);
            plane pl = df.plImgNo(0);

            Assert.False(df.writeAplToImgAll(new[] { pl }, pl.typData, FmtDcm.calcFmtFromUid(strTs)));
            string strOut = Path.Combine(m_strDir, "out.dcm");
            Assert.False(df.saveFile(strOut));
            dcmFile df2 = new dcmFile();
            Assert.False(df2.loadFile(strOut));
            Assert.Equal(strTs, df2.fmtDcm.strUid);
            plane pl2 = df2.plImgNo(0);
            for (int y = 0; y < 64; y += 9)
                for (int x = 0; x < 64; x += 5)
                    for (int s = 0; s < iSmp; s++)
                        Assert.Equal(pl.getI64Val(y, x, pl.aiOffbyRgb[s]), pl2.getI64Val(y, x, pl2.aiOffbyRgb[s]));
        }

        [Fact]
        public void LosslessJpegFramesDecode()
        {
            // 4x2 grey 8-bit, predictor 1, a restart each row: 10, 20, ... 80
            dcmFile df = load(new TestDcm().Image(2, 4, 8, 1, false, new byte[0])
                .Encap(hex("ffd8ffc3000b080002000401011100ffc400240000000000110000000000000000000000000102030405060708090a0b0c0d0e0f10ffdd00040004ffda00080101000100003892512895ffd03b12512895ffd9")),
                "1.2.840.10008.1.2.4.70");
            plane pl = df.plImgNo(0);
            Assert.Equal(10, pl.getI64Val(0, 0, 0));
            Assert.Equal(80, pl.getI64Val(1, 3, 0));

            // 2x1 RGB 16-bit, predictor 7
            df = load(new TestDcm().Image(1, 2, 16, 3, false, new byte[0])
                .Encap(hex("ffd8ffc30011100001000203011100021100031100ffc400240000000000110000000000000000000000000102030405060708090a0b0c0d0e0f10ffda000c03010002000300070000783e7787cf78bb7502cb05eb88ff00ffd9")),
                "1.2.840.10008.1.2.4.57");
            pl = df.plImgNo(0);
            Assert.Equal(new long[] { 1000, 2000, 3000, 65535, 0, 4095 },
                new[] { pl.getI64Val(0, 0, 0), pl.getI64Val(0, 0, 1), pl.getI64Val(0, 0, 2), pl.getI64Val(0, 1, 0), pl.getI64Val(0, 1, 1), pl.getI64Val(0, 1, 2) });
        }

        [Fact]
        public void JpegBaselineDecodes()
        {
            MemoryStream ms = new MemoryStream();
            using (Bitmap bmp = new Bitmap(16, 16, PixelFormat.Format24bppRgb)) {
                using (Graphics g = Graphics.FromImage(bmp)) g.Clear(Color.FromArgb(200, 100, 50));
                bmp.Save(ms, ImageFormat.Jpeg);
            }
            dcmFile df = load(new TestDcm().Image(16, 16, 8, 3, false, new byte[0]).Encap(ms.ToArray()), "1.2.840.10008.1.2.4.50");
            plane pl = df.plImgNo(0);
            Assert.InRange(pl.getI64Val(8, 8, pl.aiOffbyRgb[0]), 195, 205);
            Assert.InRange(pl.getI64Val(8, 8, pl.aiOffbyRgb[2]), 45, 55);
        }

        [Fact]
        public void BrokenCompressedFrameGivesNoPlane()
        {
            dcmFile df = load(new TestDcm().Image(2, 4, 8, 1, false, new byte[0]).Encap(new byte[] { 0xff, 0xd8, 1, 2 }), "1.2.840.10008.1.2.4.80");
            Assert.Null(df.plImgNo(0));
            Assert.NotNull(df.strError);
        }
    }
}
