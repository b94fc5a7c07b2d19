/*
 * xUnit tests for the clut library and the clut_editor form. Each colour-table format is saved and
 * read back, and the built-in palettes are checked at chosen entries. Unreadable bytes must give
 * null with the error flag set, and bit counts come only from powers of two. The editor is driven
 * through its private controls by reflection.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using clut;
using Xunit;

namespace tests
{
    public class ClutTests
    {
        [Theory]
        [InlineData("simple", 768 * 2)]
        [InlineData("siemens", 6 + 6 * 512)]
        [InlineData("bgra", 4 * 512)]
        [InlineData("tab", 0)]
        [InlineData("space", 0)]
        [InlineData("csv", 0)]
        [InlineData("hex", 0)]
        public void EveryFormatSavesAndLoadsBackTheTable(string strFmt, int iLenFile)
        {
            // The three channels follow different formulas, so a format that drops, truncates or
            // reorders entries fails the comparison: e.g. entry 300 is (44, 52, 105).
            Color[] acol = new Color[512];
            for (int i = 0; i < acol.Length; i++)
                acol[i] = Color.FromArgb(i % 256, i * 7 % 256, 255 - i / 2);
            string strPath = Path.GetTempFileName();
            // A successful save is expected to return false.
            bool isErr = strFmt == "simple" ? Clut.saveAcol2ClutSimple(acol, strPath, null)
                : strFmt == "siemens" ? Clut.saveAcol2ClutSiemens(acol, strPath, null)
                : strFmt == "bgra" ? Clut.saveAcol2ClutBGRAn(acol, strPath, null)
                : strFmt == "hex" ? Clut.saveAcolToHexTxt(acol, strPath, null)
                : Clut.saveAcolToTxt(acol, strFmt == "tab" ? '\t' : strFmt == "csv" ? ',' : ' ', strPath, null);
            Assert.False(isErr);
            byte[] aby = Clut.getAbyFromFile(strPath, null);
            File.Delete(strPath);
            // Only the binary formats get a size check, from the InlineData: 768 bytes per 256
            // entries, 6 plus 6 per entry, or 4 per entry. The text formats pass 0.
            if (0 < iLenFile)
                Assert.Equal(iLenFile, aby.Length);
            // Starts true, so the assertion shows that a good read clears the flag, not merely
            // leaves it alone.
            bool isEr = true;
            Assert.Equal(acol, Clut.getAcolFromAby(aby, ref isEr));
            Assert.False(isEr);
        }

        [Fact]
        public void PalettesHaveTheirDefiningColours()
        {
            Assert.Equal(Color.FromArgb(128, 128, 128), Clut.acol8Gray[128]);
            Assert.Equal(Color.FromArgb(255, 0, 255), Clut.acol8Magenta[255]);
            // DICOM PS3.6 Hot Iron: red ramps first, then green, then blue
            Assert.Equal(new[] { Color.FromArgb(0, 0, 0), Color.FromArgb(254, 0, 0), Color.FromArgb(255, 126, 0), Color.FromArgb(255, 255, 255) },
                new[] { Clut.acol8HotIron[0], Clut.acol8HotIron[127], Clut.acol8HotIron[191], Clut.acol8HotIron[255] });
            Assert.Equal(Color.FromArgb(0x60, 0x00, 0x50), Clut.acol8Pet20Step[13]);
            Assert.Equal(Color.FromArgb(0, 0, 0), Clut.acol8Pet20Step[12]);
            Assert.Equal(Color.FromArgb(0, 0, 255), Clut.aCol8B2W2R[0]);
            Assert.Equal(Color.FromArgb(255, 0, 0), Clut.aCol8B2W2RInv[0]);
            Assert.Equal(Color.FromArgb(255, 255, 0), Clut.aCol8R2Y2G2B[85]);
            // Separate: 8 unblended bands of 32 entries
            Assert.Equal(Clut.aCol8Separate[32], Clut.aCol8Separate[63]);
            Assert.Equal(Color.FromArgb(0, 0, 255), Clut.aCol8Separate[63]);
            Assert.Equal(Color.FromArgb(0, 255, 255), Clut.aCol8Separate[64]);
        }

        [Theory]
        [InlineData(new byte[] { 1, 2, 3, 4, 5 })]
        [InlineData(new byte[] { (byte)'1', (byte)'2', (byte)' ', (byte)'3', (byte)'\n' })]
        [InlineData(new byte[] { (byte)'<', (byte)'a', (byte)'/', (byte)'>' })]
        [InlineData(new byte[0])]
        public void UnreadableBytesAreAnError(byte[] aby)
        {
            // Starts false, so the assertion shows the call sets it.
            bool isEr = false;
            Assert.Null(Clut.getAcolFromAby(aby, ref isEr));
            Assert.True(isEr);
        }

        [Fact]
        public void BitsCountOnlyPowersOfTwo()
        {
            Assert.Equal(8, Clut.getIBit(256));
            Assert.Equal(16, Clut.getIBit(65536));
            Assert.Equal(-1, Clut.getIBit(300));
        }

        [Fact]
        public void EditorPicksEditsAndResamplesATable()
        {
            // The private fields are found by name, so renaming tabCMain, btnHotIron, dgvMain,
            // m_aCol or cmbBit breaks this test at run time, not at compile time.
            using (clut_editor.FormMain fm = new clut_editor.FormMain())
            {
                Func<string, object> field = s => typeof(clut_editor.FormMain).GetField(s, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fm);
                fm.Show();
                TabControl tabC = (TabControl)field("tabCMain");
                tabC.SelectedIndex = 1;
                ((Button)field("btnHotIron")).PerformClick();
                tabC.SelectedIndex = 0;
                DataGridView dgv = (DataGridView)field("dgvMain");
                // Editing column 2 of row 0 is expected to set the red of entry 0 in m_aCol, with
                // green and blue kept from Hot Iron's black.
                dgv.Rows[0].Cells[2].Value = (byte)200;
                Color[] acol = (Color[])field("m_aCol");
                Assert.Equal(Color.FromArgb(200, 0, 0), acol[0]);
                Assert.Equal(Clut.acol8HotIron[255], acol[255]);
                // the preset itself stays as it was
                Assert.Equal(Color.FromArgb(0, 0, 0), Clut.acol8HotIron[0]);
                ((ComboBox)field("cmbBit")).SelectedIndex = 1;
                // Index 1 of cmbBit resamples to 512 entries. The red of 101 at new entry 1 can
                // only come from the edited entry 0, since the preset starts at black.
                Assert.Equal(512, dgv.Rows.Count);
                // m_aCol is read again rather than through acol, which would miss a replaced
                // array.
                Assert.Equal(Color.FromArgb(101, 0, 0), ((Color[])field("m_aCol"))[1]);
                fm.Close();
            }
        }
    }
}
