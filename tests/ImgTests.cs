/*
 * Exercises the imaging library end to end: 16-bit and 8-bit planes are turned into bitmaps
 * through a window, a colour table and a gamma, with quarter turns, mirroring, inversion,
 * downscaling and cropped parts, and the results are checked pixel by pixel. Other tests
 * round-trip gamma, colour-table and combined presets through files, build menus from a preset
 * folder, blend two bitmaps, read a hand-built shortcut, copy a folder and drive the colour-table
 * editor. Tests that write files work in a fresh temporary folder from newDir and delete it when
 * they finish. One test changes the shared combi folder setting and restores the default in a
 * finally block.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using dcm_lib;
using img_prinerix;
using Xunit;

namespace tests
{
    public class ImgTests
    {
        // 16 x 8, 16 bit: column x holds 1000 + 100 x (so 1000 .. 2500), slope 1, intercept 0
        static Plane newPlane16()
        {
            ushort[] a = new ushort[16 * 8];
            // Every row is the same ramp: index 17 is column 1 and holds 1100, and index 127 is
            // column 15 and holds 2500.
            for (int i = 0; i < a.Length; i++) a[i] = (ushort)(1000 + 100 * (i % 16));
            return new Plane(new plane(a, 8, 16, 16, 1));
        }

        static string newDir()
        {
            // A new GUID without hyphens names the folder, so each call gets a folder that no
            // other call uses.
            string strDir = Path.Combine(Path.GetTempPath(), "img" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            return strDir;
        }

        [Fact]
        public void Plane16RendersAtAWindowWithClutAndGamma()
        {
            Plane pl = newPlane16();
            // Level 1750 and width 1500 span 1000 to 2500, exactly the plane's range, so column 0
            // sits at the bottom of the window and column 15 at the top.
            Wlww wlww = new Wlww(1750, 1500);
            Clut clutRed = new Clut(clut.Clut.acol8Red);
            Gamma gam = new Gamma(2.0);
            string strErr;
            Bitmap bmp = Plane.calcBmpFromPlane(pl, 0, false, false, wlww, clutRed, gam, out strErr);
            Assert.Null(strErr);
            Assert.Equal(new Size(16, 8), bmp.Size);
            // Column 0 holds 1000, the bottom of the window, so it takes the table's first colour,
            // black.
            Assert.Equal(Color.FromArgb(0, 0, 0), bmp.GetPixel(0, 3));
            // Column 15 holds 2500, the top of the window, so it takes full red.
            Assert.Equal(Color.FromArgb(255, 0, 0), bmp.GetPixel(15, 3));
            // 1700 is 700/1500 of the window: linear red would be 119, gamma 2 lifts it to 256*sqrt(0.4667) = 174
            Assert.InRange(bmp.GetPixel(7, 3).R, 173, 175);
            // no CLUT and no gamma: linear grey; inverted: the low end is red
            Assert.InRange(Plane.calcBmpFromPlane(pl, 0, false, false, wlww, null, null, out strErr).GetPixel(7, 3).B, 118, 120);
            // With invert set, column 0's value 1000 takes the top of the table, full red.
            Assert.Equal(Color.FromArgb(255, 0, 0), Plane.calcBmpFromPlane(pl, 0, false, true, wlww, clutRed, gam, out strErr).GetPixel(0, 3));

            // one quarter turn: column x goes to row 15 - x; mirror: column x goes to column 15 - x
            Bitmap bmpSpin = Plane.calcBmpFromPlane(pl, 1, false, false, wlww, clutRed, gam, out strErr);
            // A quarter turn swaps width and height, so 16 x 8 becomes 8 x 16.
            Assert.Equal(new Size(8, 16), bmpSpin.Size);
            // Row 0 of the turned bitmap comes from column 15 (2500), because 15 - x is 0 for x
            // 15, so it is red.
            Assert.Equal(Color.FromArgb(255, 0, 0), bmpSpin.GetPixel(2, 0));
            // Row 15 comes from column 0 (1000), hence black.
            Assert.Equal(Color.FromArgb(0, 0, 0), bmpSpin.GetPixel(2, 15));
            // Mirrored, displayed column 0 shows source column 15, so it is red instead of black.
            Assert.Equal(Color.FromArgb(255, 0, 0), Plane.calcBmpFromPlane(pl, 0, true, false, wlww, clutRed, gam, out strErr).GetPixel(0, 3));

            // a turned plane drawn straight looks like the plane drawn turned
            for (int iCode = 0; iCode < 8; iCode++)
            {
                // iCode runs over all eight orientations: iCode / 2 gives 0 to 3 quarter turns and
                // iCode % 2 the mirror flag, so iCode 5 is two turns, mirrored.
                Bitmap bmpA = Plane.calcBmpFromPlane(pl, iCode / 2, iCode % 2 == 1, false, wlww, clutRed, gam, out strErr);
                // The same orientation is applied to the plane itself by plSpinMirror and then
                // drawn untransformed; equal sizes and pixels tie the two code paths together.
                Bitmap bmpB = Plane.calcBmpFromPlane(pl.plSpinMirror(iCode / 2, iCode % 2 == 1), 0, false, false, wlww, clutRed, gam, out strErr);
                Assert.Equal(bmpA.Size, bmpB.Size);
                for (int y = 0; y < bmpA.Height; y++)
                    for (int x = 0; x < bmpA.Width; x++)
                        Assert.Equal(bmpA.GetPixel(x, y), bmpB.GetPixel(x, y));
            }

            // half, quarter and eighth width and height, red rising to the right
            Bitmap[] abmp = {
                Plane.calcBmpFromPlane4(pl, 0, false, false, wlww, clutRed, gam, out strErr),
                Plane.calcBmpFromPlane16(pl, 0, false, false, wlww, clutRed, gam, out strErr),
                Plane.calcBmpFromPlane64(pl, 0, false, false, wlww, clutRed, gam, out strErr) };
            // The suffixes match the drop in pixel count: 128 pixels become 32 (8 x 4), 8 (4 x 2)
            // and 2 (2 x 1), halving each side per step.
            Assert.Equal(new[] { new Size(8, 4), new Size(4, 2), new Size(2, 1) }, abmp.Select(b => b.Size));
            foreach (Bitmap b in abmp)
            {
                // The window ramp survives downscaling, so the left pixel stays darker than the
                // right one.
                Assert.True(b.GetPixel(0, 0).R < b.GetPixel(b.Width - 1, 0).R);
                Assert.Equal(0, b.GetPixel(b.Width - 1, 0).G);
            }
            // The part covers columns 14 and 15 over all 8 rows, and one quarter turn makes it 8
            // wide and 2 high.
            Bitmap bmpPart = Plane.calcBmpFromPlanePart(pl, new Rectangle(14, 0, 2, 8), 1, false, false, wlww, clutRed, gam, out strErr);
            Assert.Equal(new Size(8, 2), bmpPart.Size);
            // Inside the part, local column 1 is source column 15 (2500); the turn puts it in row
            // 0, so the top-left pixel is full red.
            Assert.Equal(Color.FromArgb(255, 0, 0), bmpPart.GetPixel(0, 0));
        }

        [Fact]
        public void AnRgbPlaneThroughAPaletteAndALongPaletteInvertedDrawWhole()
        {
            string strErr;
            // Level 128 and width 256 span 0 to 256, the whole byte range.
            Wlww wlww = new Wlww(128, 256);
            // every RGB pixel is (0, 120, 240): each one takes the palette colour of the mean 120
            byte[] aby = new byte[6 * 2 * 3];
            // i % 3 picks the channel, so each pixel gets 0, 120 and 240, whose mean is 120.
            for (int i = 0; i < aby.Length; i++) aby[i] = (byte)(120 * (i % 3));
            plane plRgb = new plane(aby, 2, 6, 6, 3);
            // The lower-case plane API takes the colour array itself instead of a Clut object;
            // whole, quarter-size and part renderings are checked alike.
            foreach (Bitmap b in new[] { plane.calcBmpFromPlane(plRgb, 0, false, false, wlww, clut.Clut.acol8Red, null, out strErr),
                plane.calcBmpFromPlane4(plRgb, 0, false, false, wlww, clut.Clut.acol8Red, null, out strErr),
                plane.calcBmpFromPlanePart(plRgb, new Rectangle(0, 0, 6, 2), 0, false, false, wlww, false, clut.Clut.acol8Red, null, out strErr) })
            {
                // 120 in the 0 to 256 window lands near red 120 in the red table, within the
                // allowed 118 to 122.
                Assert.InRange(b.GetPixel(0, 0).R, 118, 122);
                for (int x = 1; x < b.Width; x++) Assert.Equal(b.GetPixel(0, 0), b.GetPixel(x, 0));
            }

            // 512 colours from blue to red over a grey ramp 0, 17 .. 255: inverted, level 0 takes the last colour
            Color[] acolLong = Enumerable.Range(0, 512).Select(i => Color.FromArgb(i / 2, 0, 255 - i / 2)).ToArray();
            byte[] abyGrey = new byte[16 * 2];
            // 17 * 15 = 255, so the 16 columns run 0, 17, ... 255, and both rows repeat them.
            for (int i = 0; i < abyGrey.Length; i++) abyGrey[i] = (byte)(17 * (i % 16));
            plane plGrey = new plane(abyGrey, 2, 16, 16, 1);
            // Inverted, grey 0 takes colour 511, which is (511 / 2, 0, 255 - 511 / 2) = (255, 0,
            // 0).
            Assert.Equal(acolLong[511], plane.calcBmpFromPlane(plGrey, 0, false, true, wlww, acolLong, null, out strErr).GetPixel(0, 0));
            // The downscaled left pixel only has to stay near the red end, 240 to 255, and need
            // not hit colour 511 exactly.
            Assert.InRange(plane.calcBmpFromPlane4(plGrey, 0, false, true, wlww, acolLong, null, out strErr).GetPixel(0, 0).R, 240, 255);
            // a part reaching past the left edge is padded there, not dropped
            Bitmap bmpPart = plane.calcBmpFromPlanePart(plGrey, new Rectangle(-2, 0, 4, 2), 0, false, true, wlww, false, acolLong, null, out strErr);
            Assert.Null(strErr);
            // The padded column shows the same colour as grey 0 inverted.
            Assert.Equal(acolLong[511], bmpPart.GetPixel(0, 0));
            // Image column 0 holds grey 0, so inverted it takes the last colour again.
            Assert.Equal(acolLong[511], bmpPart.GetPixel(2, 0));
        }

        [Fact]
        public void DecodedRangeGivesTheWindowAndRescaleCanBeSet()
        {
            Plane pl = newPlane16();
            // Slope 2 and intercept -1024 are applied and the call returns false; the slope-0 call
            // below returns true and leaves dRS at 2.
            Assert.False(pl.setDRsDRi(2, -1024));
            // The decoded range follows slope and intercept: the top is 2 * 2500 - 1024 = 3976.
            Assert.Equal(2 * 2500 - 1024, pl.dValDecodeMax);
            // The bottom is 2 * 1000 - 1024 = 976.
            Assert.Equal(2 * 1000 - 1024, pl.dValDecodeMin);
            // getValAt takes the column first: column 1 holds raw 1100, which decodes to 2 * 1100
            // - 1024 = 1176.
            Assert.Equal(2 * 1100 - 1024, pl.getValAt(1, 5));
            // packed for a file of slope 1 and intercept 0, a sample keeps its value
            Assert.Equal(2 * 1000 - 1024, BitConverter.ToInt16(pl.bufData(plane.TypData.s16, false, false, 0.0, 1.0).abyData, 0));
            Assert.True(pl.setDRsDRi(0, 5));
            Assert.Equal(2.0, pl.dRS);
            // From max 3976 and min 976 the level is the midpoint (3976 + 976) / 2 = 2476, and the
            // width is the span 3976 - 976 = 3000.
            Wlww wlww = Wlww.wlwwMaxMin(pl.dValDecodeMax, pl.dValDecodeMin);
            Assert.Equal(new[] { 2476.0, 3000.0 }, new[] { wlww.dWl, wlww.dWw });
            // a flat image still gets the narrowest window
            Assert.Equal(2.0, Wlww.wlwwMaxMin(7, 7).dWw);
        }

        [Fact]
        public void PresetsSaveAndLoadBack()
        {
            string strDir = newDir(), strErr, strMsg;
            string strGam = Path.Combine(strDir, "a.gamma"), strClut = Path.Combine(strDir, "a.clut"), strCombi = Path.Combine(strDir, "a.combi");
            // saveAs reports through strMsg rather than a return value; null is expected when the
            // folder exists.
            new Gamma(1.8).saveAs(strGam, out strMsg);
            Assert.Null(strMsg);
            Assert.Equal(1.8, Gamma.loadFromFile(strGam, out strErr).dGamma);
            new Clut(clut.Clut.acol8HotIron).saveAs(strClut, out strMsg);
            Assert.Equal(clut.Clut.acol8HotIron, Clut.loadFromFile(strClut, out strErr).acol);
            // A combi bundles a window, the invert flag, a gamma and a colour table, and all four
            // are compared after loading.
            new Combi(new Wlww(40.5, 400), true, new Gamma(0.5), new Clut(clut.Clut.acol8Pet)).saveAs(strCombi, out strMsg);
            Combi combi = Combi.loadFromFile(strCombi, out strErr);
            Assert.Equal(new[] { 40.5, 400, 0.5 }, new[] { combi.wlww.dWl, combi.wlww.dWw, combi.gamma.dGamma });
            Assert.True(combi.isInv);
            Assert.Equal(clut.Clut.acol8Pet, combi.clut.acol);
            // A combi without a colour table also saves, and it loads back with clut null.
            new Combi(new Wlww(1, 2), false, new Gamma(), null).saveAs(strCombi, out strMsg);
            Assert.Null(Combi.loadFromFile(strCombi, out strErr).clut);

            // unreadable files give null and say which file
            File.WriteAllText(strGam, "0");
            // Five arbitrary bytes are not accepted as a colour table.
            File.WriteAllBytes(strClut, new byte[] { 1, 2, 3, 4, 5 });
            // These three lines are not accepted as a combi file either.
            File.WriteAllText(strCombi, "40\nFalse\n1");
            Assert.Null(Gamma.loadFromFile(strGam, out strErr));
            // The error text starts with the path of the file that failed.
            Assert.StartsWith(strGam, strErr);
            Assert.Null(Clut.loadFromFile(strClut, out strErr));
            Assert.Null(Combi.loadFromFile(strCombi, out strErr));
            // Saving into a folder that does not exist reports a message through strMsg.
            new Gamma().saveAs(Path.Combine(strDir, "none", "a.gamma"), out strMsg);
            Assert.NotNull(strMsg);
            Directory.Delete(strDir, true);
        }

        [Fact]
        public void PresetFolderGivesMenuItemsWhoseGettersReadThePresets()
        {
            string strDir = newDir(), strMsg;
            // The folder gets a subfolder with one window preset, a top-level window preset, a
            // text file with the same content, and one preset of each other kind.
            Directory.CreateDirectory(Path.Combine(strDir, "ct"));
            File.WriteAllText(Path.Combine(strDir, "ct", "lung.wlww"), "-600,1500");
            File.WriteAllText(Path.Combine(strDir, "brain.wlww"), "40,80");
            File.WriteAllText(Path.Combine(strDir, "notes.txt"), "40,80");
            new Gamma(2.2).saveAs(Path.Combine(strDir, "bright.gamma"), out strMsg);
            new Clut(clut.Clut.acol8Blue).saveAs(Path.Combine(strDir, "blue.clut"), out strMsg);
            new Combi(new Wlww(1, 2), false, new Gamma(), null).saveAs(Path.Combine(strDir, "plain.combi"), out strMsg);

            // Only .wlww entries appear here: the ct subfolder becomes a submenu and brain.wlww an
            // item, notes.txt is skipped, and each item's text is the name without its extension.
            ToolStripItem[] ami = MenuItemWlww.getAMenuWlwwFromDir(strDir, null, null);
            Assert.Equal(new[] { "ct", "brain" }, ami.Select(mi => mi.Text));
            MenuItemWlww miLung = (MenuItemWlww)((ToolStripMenuItem)ami[0]).DropDownItems[0];
            Assert.Equal("lung", miLung.Text);
            // The getter parses the file, so "-600,1500" gives level -600.
            Assert.Equal(-600, MenuItemWlww.getWlww(miLung, null).iWl);
            Assert.Equal(80, MenuItemWlww.getWlww((MenuItemWlww)ami[1], null).iWw);
            // The gamma and clut menus pick their own extensions from the same folder, and their
            // last item is read back here.
            Assert.Equal(2.2, MenuItemGam.getGamma((MenuItemGam)MenuItemGam.getAMenuGamFromDir(strDir, null, null).Last(), null).dGamma);
            Assert.Equal(clut.Clut.acol8Blue, MenuItemClut.getClut((MenuItemClut)MenuItemClut.getAMenuClutFromDir(strDir, null, null).Last(), null).acol);

            // the combi folder of the common settings is kept
            common_config.Conf.strDirCombi = strDir;
            // The setting is shared static state, so it is restored in finally even if an
            // assertion fails.
            try
            {
                ToolStripItem miCombi = MenuItemCombi.getAMenuCombiFromDir(common_config.Conf.strDirCombi, null, null).Last();
                Assert.Equal(2, MenuItemCombi.getCombi((MenuItemCombi)miCombi, null).wlww.dWw);
            }
            finally { common_config.Conf.strDirCombi = common_config.Conf.strDirCombiDef; }
            // After the restore, the default combi folder is expected to exist.
            Assert.True(Directory.Exists(common_config.Conf.strDirCombi));
            Directory.Delete(strDir, true);
        }

        [Fact]
        public void BitmapsMix()
        {
            Bitmap bmpA = new Bitmap(2, 2), bmpB = new Bitmap(1, 1);
            using (Graphics g = Graphics.FromImage(bmpA)) g.Clear(Color.FromArgb(200, 0, 100));
            bmpB.SetPixel(0, 0, Color.FromArgb(0, 100, 200));
            // Each channel is 0.25 * A + 0.75 * B: red 0.25 * 200 + 0 = 50, green 0 + 0.75 * 100 =
            // 75, blue 25 + 150 = 175.
            Bitmap bmp = ConvBmp.calcBmpMix(bmpA, 0.25, bmpB, 0.75);
            // The inputs are 32-bit ARGB bitmaps, but the mix comes out as 24-bit RGB.
            Assert.Equal(PixelFormat.Format24bppRgb, bmp.PixelFormat);
            Assert.Equal(Color.FromArgb(50, 75, 175), bmp.GetPixel(0, 0));
            // outside B only A's share is left
            Assert.Equal(Color.FromArgb(50, 0, 25), bmp.GetPixel(1, 1));
        }

        [Fact]
        public void ShortcutGivesItsTargetAndFoldersCopy()
        {
            string strDir = newDir();
            // header (flags: HasLinkInfo), then LinkInfo whose local base path and suffix follow its 0x1C-byte header
            byte[] abyPath = Encoding.ASCII.GetBytes("C:\\dcm\\a.dcm\0\0");
            // Layout: the 0x4C-byte shell link header, then a 0x1C-byte LinkInfo header, then the
            // path with two trailing NULs.
            byte[] aby = new byte[0x4C + 0x1C + abyPath.Length];
            // HeaderSize, the first dword, must be 0x4C.
            aby[0] = 0x4C;
            // LinkFlags sits at offset 0x14; bit value 2 is HasLinkInfo, and with no other flag
            // set nothing comes between the header and LinkInfo.
            aby[0x14] = 2;
            // The seven LinkInfo dwords are: total size, header size 0x1C, flags 1 (volume ID and
            // local base path), volume ID and local base path offsets both 0x1C, no network link,
            // and a suffix offset at the last NUL, so the suffix is empty.
            int[] aiInfo = { aby.Length - 0x4C, 0x1C, 1, 0x1C, 0x1C, 0, 0x1C + abyPath.Length - 1 };
            for (int i = 0; i < aiInfo.Length; i++) BitConverter.GetBytes(aiInfo[i]).CopyTo(aby, 0x4C + 4 * i);
            abyPath.CopyTo(aby, 0x4C + 0x1C);
            string strLnk = Path.Combine(strDir, "a.lnk");
            File.WriteAllBytes(strLnk, aby);
            // The target is the local base path joined with the empty suffix.
            Assert.Equal("C:\\dcm\\a.dcm", new FileSysPrinerix.ShellLink(strLnk).TargetPath);
            File.WriteAllText(strLnk, "not a shortcut");
            // A file that does not parse as a shortcut yields an empty target rather than null.
            Assert.Equal("", new FileSysPrinerix.ShellLink(strLnk).TargetPath);

            Directory.CreateDirectory(Path.Combine(strDir, "sub"));
            File.WriteAllText(Path.Combine(strDir, "sub", "b.txt"), "b");
            // The copy reaches into subfolders, so sub/b.txt appears under the new folder.
            FileSysPrinerix.DirFile.copyDir(strDir, strDir + "2", false);
            Assert.Equal("b", File.ReadAllText(Path.Combine(strDir + "2", "sub", "b.txt")));
            Directory.Delete(strDir, true);
            Directory.Delete(strDir + "2", true);
        }

        [Fact]
        public void ClutEditorAsDialogEditsTheGivenTable()
        {
            // The editor is built around the given table and disposed by the using block.
            using (clut_editor.FormMain fm = new clut_editor.FormMain(new Clut(clut.Clut.acol8HotIron)))
            {
                Clut clutApplied = null;
                fm.deleVoidClutApply = c => clutApplied = c;
                fm.strMsg = "Edit the table";
                fm.Show();
                Assert.Equal(clut.Clut.acol8HotIron, fm.getClut().acol);
                // The last control added to the form holds the buttons and the message label.
                Control flp = fm.Controls[fm.Controls.Count - 1];
                // The one button without a dialog result applies without closing and passes the
                // current table to the delegate.
                flp.Controls.OfType<Button>().Single(b => b.DialogResult == DialogResult.None).PerformClick();
                Assert.Equal(clut.Clut.acol8HotIron, clutApplied.acol);
                // strMsg, set before Show, appears as a label in that panel.
                Assert.Contains(flp.Controls.OfType<Label>(), l => l.Text == "Edit the table");
                ((Button)fm.AcceptButton).PerformClick();
                // The accept button sets the OK result, and the cancel button below sets Cancel.
                Assert.Equal(DialogResult.OK, fm.DialogResult);
                ((Button)fm.CancelButton).PerformClick();
                Assert.Equal(DialogResult.Cancel, fm.DialogResult);
                fm.Close();
            }
        }
    }
}
